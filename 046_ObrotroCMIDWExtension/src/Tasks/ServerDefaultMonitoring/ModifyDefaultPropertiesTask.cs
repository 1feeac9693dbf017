/*
 * Opens the property dialog for a server default monitoring profile. Activate loads the profile's
 * property groups from the SDK under a wait cursor and stops with an error report if that fails.
 * It then checks the edit permission and hands the profile to EditProfilePropertiesHandler, which
 * shows the dialog and saves on commit. The shared instance is created eagerly in a static
 * readonly field.
 */
using System;
using System.Collections.Specialized;

using CmiInterface = Obrotro.CMI.CmiInterface;

using Obrotro.CMI.DWExtension.BaseTypes;

using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.Controls.PropertyPages;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;


namespace Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring
{
    public class ModifyDefaultPropertiesTask : CmiBasicTask
    {
        public ModifyDefaultPropertiesTask()
            : base(4, false, true, "$ModifyServerDefaultMonitoringProfilePropertiesTaskName", "$ModifyServerDefaultMonitoringProfilePropertiesTaskDescription")
        {

        }
        /// <summary>
        /// Returns the eagerly built static instance; the constructor is public, so other code can
        /// still create further instances.
        /// </summary>
        public static ModifyDefaultPropertiesTask Instance
        {
            get
            {
                return s_instance;
            }
        }


        public override IPLVPermissions Permissions
        {
            get { return plvPermissions; }
        }
        public override CmiInterface.ICmiTask Activate(object context, DWCmiExtension extension, CmiInterface.CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, CmiInterface.ICmiFramework3 framework)
        {
            MonitoringProfileCmoBase profile = theObjects[0] as MonitoringProfileCmoBase;

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Loading happens before any dialog is created; an exception is passed to the SDK
                // error handler and Activate returns without showing the dialog.
                profile.SdkObject.LoadPropertyGroups(96, true);
            }
            catch (Exception ex)
            {
                extension.SDKErrorHandler.HandleSdkException(ex);
                return null;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            // Users who may view but not edit get the same dialog in read-only mode, judged by
            // this task's permissions and the profile's PLV context.
            bool readOnly = !PLVCheck.PermittedToEdit(Permissions, profile.PLVContext);

            string title = LocalisedString.Load("$ModifyServerDefaultMPPropertiesDialog_Title");


            // The handler's constructor shows the dialog modally, so when it returns the user has
            // already closed it; the object itself is not kept.
            new EditProfilePropertiesHandler(extension, profile, readOnly, title);

            return null;
        }

        readonly static ModifyDefaultPropertiesTask s_instance = new ModifyDefaultPropertiesTask();
       
        /// <summary>
        /// Holds both the view and the edit privilege; the readOnly check above reads this object
        /// through Permissions.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeViewKcAlertConfig, DWPermissions.MFPrivilegeEditKcAlertConfig);
    }

}
