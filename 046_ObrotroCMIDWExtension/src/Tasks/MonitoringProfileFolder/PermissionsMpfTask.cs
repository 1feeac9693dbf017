/*
 * Shows a permissions dialog for a monitoring profile folder, through a provider held by the
 * extension. Activate wraps the first selected folder in PermissionMonitoringProfileFolder and
 * asks extension.PermissionsDialogProvider for a dialog, passing the farm's name. It then shows
 * that dialog modally. When no provider is set, the task does nothing and still returns null.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.InterExtensionCommunication.PSE;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder;


namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder
{
    public class PermissionsMpfTask : CmiBasicTask
    {
        /// <summary>
        /// Both privilege arguments are DWPermissions.None, so this task names no privilege of its
        /// own.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.None,
            DWPermissions.None);

        static PermissionsMpfTask s_instance;

        private PermissionsMpfTask()
            : base(100, // Instance
                 false,
                 false,
                 "$PermissionsMpfTaskName",
                 "$PermissionsMpfTaskDescription")
        { }

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            MonitoringProfileFolderCmo mpf = theObjects[0] as MonitoringProfileFolderCmo;
            IPermissionsDialogProvider provider = extension.PermissionsDialogProvider;
            // A null provider is the only case skipped; no dialog is built then and the user sees
            // nothing.
            if (provider != null)
            {
                // The folder is wrapped in PermissionMonitoringProfileFolder so the dialog
                // receives it as an IMonitoringProfileFolder.
                IMonitoringProfileFolder permissionMpfInstance = new PermissionMonitoringProfileFolder(mpf);
                // The farm is passed by its FarmCmo.Name string, not as an object.
                IPermissionsDialog permissionsDialog = provider.GetPermissionsDialog(mpf.FarmCmo.Name, permissionMpfInstance);
                permissionsDialog.ShowDialog();
            }

            return null;
        }

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions; ;
            }
        }

        public static PermissionsMpfTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PermissionsMpfTask();
                }
                return s_instance;
            }
        }
    }
}
