/*
 * Deletes the selected performance monitor metrics from the profile that owns them after the user
 * confirms. Activate removes each metric's SDK object from the profile's ServerPerformanceMetrics
 * and then commits with a single Save. If the save fails with anything other than a connection
 * error, it redisplays the parent's metric list through the search task matching the parent type.
 * The constructor is protected so the server-default variant can inherit this logic and supply its
 * own permissions.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics
{
    public class DeletePerfmonMetricTask : CmiBasicTask
    {
        /// <summary>
        /// Initializes a new instance of the DeletePerfmonMetricTask class.
        /// </summary>
        protected DeletePerfmonMetricTask()
            : base(MMCMenus.CONTEXT, true, true, "$DeletePerfmonMetricTaskName", "$MpDeletePerfmonMetricTaskDescription")
        {
        }

        /// <summary>
        /// Gets the PLV permissions for this task
        /// </summary>
        public override IPLVPermissions Permissions
        {
            get { return plvPermissions; }
        }

        /// <summary>
        /// Performs the task - deletes the selected metrics from their profile
        /// </summary>
        public override ICmiTask Activate(object context,
            DWCmiExtension extension,
            CollectionOfICmo theObjects,
            System.Collections.Specialized.StringCollection path,
            ICmiFramework3 framework)
        {
            CtxButton result = CtxMessageBox.Show(
                LocalisedString.Load("$MpConfirmDeleteMessage"),
                LocalisedString.Load("$MpConfirmDeleteCaption"),
                CtxButton.OkCancel,
                MessageBoxIcon.Warning);

            // Any answer other than OK ends the task with nothing removed.
            if (result != CtxButton.Ok)
                return null;

            Obrotro.CpsSdk.MonitoringProfile perfMonProfile = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                foreach (ICmo cmo in theObjects)
                {
                    PerfmonMetricCmo svrPerfmonCmo = (PerfmonMetricCmo)cmo;
                    // The profile is taken from the first metric only and reused for every later
                    // one, so all selected metrics are removed from that one profile object.
                    if (perfMonProfile == null)
                        perfMonProfile = ((PerfmonMetricCmo)cmo).ParentProfileCmo.SdkObject;
                    try
                    {
                        perfMonProfile.ServerPerformanceMetrics.Remove(svrPerfmonCmo.SdkObject);
                    }
                    catch (Exception ex)
                    {
                        // A failed removal returns at once, before Save is called, and the finally
                        // block still restores the cursor.
                        extension.SDKErrorHandler.HandleSdkException(ex);
                        return null;
                    }
                }
                // commit changes
                try
                {
                    perfMonProfile.Save();
                }
                catch (Exception ex)
                {
                    extension.SDKErrorHandler.HandleSdkException(ex);
                    // A connection failure skips the refresh. Otherwise the view is refreshed from
                    // the first selected metric's parent, using the monitoring profile search task
                    // when the parent is a MonitoringProfileCmo and the server-default search task
                    // for any other parent type.
                    if (!(ex is ConnectionException) && theObjects != null && theObjects.Count > 0)
                    {
                        MonitoringProfileCmoBase parentCmo = ((PerfmonMetricCmo)theObjects[0]).ParentProfileCmo;
                        if (parentCmo is MonitoringProfileCmo)
                        {
                            parentCmo.Extension.Framework.RefreshView(parentCmo,
                                Tasks.MonitoringProfile.PerfmonMetricsTask.Instance);
                        }
                        else
                        {
                            parentCmo.Extension.Framework.RefreshView(parentCmo,
                                Tasks.ServerDefaultMonitoring.PerfmonMetricsTask.Instance);
                        }
                    }
                    return null;
                }
            }
            finally
            {
                // Reached on every return inside the try, so the wait cursor is always cleared.
                Cursor.Current = Cursors.Default;
            }
            return null;
        }

        #region members

        private static DeletePerfmonMetricTask s_instance;

        /// <summary>
        /// Hidden by a field of the same name in the server-default subclass, which overrides
        /// Permissions to return its own field.
        /// </summary>
        private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio,
             CpsVersion.Ohio,
             DWPermissions.MFPrivilegeEditMonProfiles,
             DWPermissions.None);


        /// <summary>
        /// Singleton instance retrieval
        /// </summary>
        public static DeletePerfmonMetricTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DeletePerfmonMetricTask();
                }
                return s_instance;
            }
        }


        #endregion
    }
}
