using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.WinFormsControls.Forms;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring
{
    /// <summary>
    /// Server default monitoring restore task class
    /// </summary>
    public class RestoreTask : CmiBasicTask
    {

        #region private members

        private static RestoreTask s_instance;

        private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditKcAlertConfig,
            DWPermissions.None);
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the RestoreTask class.
        /// </summary>
        private RestoreTask()
            : base(MMCMenus.CONTEXT, false, false, "$RestoreServerDefaultsTaskName", "$RestoreServerDefaultsTaskDescription")
        {
        }
        #endregion

        #region override methods

        /// <summary>
        /// Gets the PLV permissions for this task
        /// </summary>
        public override IPLVPermissions Permissions
        {
            get { return plvPermissions; }
        }

        /// <summary>
        /// Performs the task - executes the restore task by replacing custom server defaults performance counter
        /// settings and schedule with the factory default settings
        /// </summary>
        /// <param name="context">should be an MMCFrameworkContext param object</param>
        /// <param name="extension">the DW CMI extension instance</param>
        /// <param name="theObjects">the objects (should be a single perfmon monitoring folder cmo)</param>
        /// <param name="path">the navigation path</param>
        /// <param name="framework">the CMI framework interface instance</param>
        /// <returns>The launched child task - always null in this case</returns>
        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
        {
            // The first selected object must be a ServerDefaultMonitoringConfigCmo. Any other type
            // throws before the confirmation is shown.
            ServerDefaultMonitoringConfigCmo sdcCmo = (ServerDefaultMonitoringConfigCmo)theObjects[0];
            // Restoring overwrites the custom defaults, so it needs confirmation. Anything but Yes
            // ends the task with nothing changed.
            CtxButton result = CtxMessageBox.Show(LocalisedString.Load("$RestoreServerDefaultsVerificationMessage"),
                LocalisedString.Load("$RestoreServerDefaultsVerificationCaption"),
                CtxButton.Yes | CtxButton.No,
                MessageBoxIcon.Warning);

            if (result != CtxButton.Yes)
                return null;


            FarmConnection conn = sdcCmo.FarmCmo.SdkObject;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Both profiles are fetched by the typed keys held in the farm's monitoring
                // settings. The server default copy is edited and saved, and the factory copy is
                // only read.
                Obrotro.CpsSdk.MonitoringProfile factoryDefaultProfile = conn.GetObject<Obrotro.CpsSdk.MonitoringProfile>(conn.GetFarm().Monitoring.FactoryDefaultMonitoringProfileTypedKey);
                Obrotro.CpsSdk.MonitoringProfile serverDefaultProfile = conn.GetObject<Obrotro.CpsSdk.MonitoringProfile>(conn.GetFarm().Monitoring.ServerDefaultMonitoringProfileTypedKey);

                // The list is emptied first, so no custom metric is left beside the copied factory
                // metrics.
                serverDefaultProfile.ServerPerformanceMetrics.Clear();
                serverDefaultProfile.ServerPerformanceMetrics.CopyFrom(factoryDefaultProfile.ServerPerformanceMetrics);
                // The summary schedule and the ignored processes are reset as well. A failure at
                // any step before Save means Save is never called.
                serverDefaultProfile.MetricSummarySchedule.CopyFrom(factoryDefaultProfile.MetricSummarySchedule);
                serverDefaultProfile.IgnoredProcesses.CopyFrom(factoryDefaultProfile.IgnoredProcesses);
                serverDefaultProfile.Save();
            }
            catch (Exception ex)
            {
                // Every exception type goes to the shared SDK handler here, not only SDK
                // exceptions.
                extension.SDKErrorHandler.HandleSdkException(ex);
                return null;
            }
            finally
            {
                // Restores the cursor on success and on failure.
                Cursor.Current = Cursors.Default;
            }

            return null;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Singleton instance retrieval
        /// </summary>
        public static RestoreTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    // Created on first use, and the same instance is then returned each time.
                    s_instance = new RestoreTask();
                }
                return s_instance;
            }
        }
        #endregion
    }
}
