/*
 * Opens the object permissions dialog for an administrators node. The task is a lazily created
 * singleton, single-select and not a common task; ExecuteTask takes the first selected CMO, wraps
 * it in an ObjectPermissionModel and shows the dialog modally over the main window.
 */
using Obrotro.CMI.CmiInterface;

using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.BaseClasses;

using Obrotro.WinFormsControls.PropertyGrid;

using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Cmo.Admin;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Administrators.Task
{
    public class PermissionsTask : BasicTaskBase
    {
        private static PermissionsTask s_instance;

        private PermissionsTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.AdminsFolder, "$ObjectPermissions", "$ObjectPermissionsDesc", "")
        {
            // ExecuteTask shows a modal WinForms dialog, so the task is set to run on the UI
            // thread.
            InvokeOnUIThread = true;
            LocalizerSubsystem = PSESubsystem.AdminsFolder;

            // errors
            FailureErrorText = "$FailedSetObjectPermissionsText";
            FailureErrorTitle = "$FailedSetObjectPermissionsTitle";
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            // Single selection only; the direct cast throws InvalidCastException if the selected
            // CMO is not an AdministratorsCmo.
            AdministratorsCmo cmo = (AdministratorsCmo)context.Cmos[0];
            ObjectPermissionsDialog dlg = new ObjectPermissionsDialog();
            ObjectPermissionModel model = new ObjectPermissionModel(cmo);
            dlg.Model = model;
            dlg.ShowDialog(context.CMIExtension.MainWindow);
        }

        public static PermissionsTask Instance {
            get
            {
                // Created on first access and then reused.
                if (s_instance == null)
                {
                    s_instance = new PermissionsTask();
                }
                return s_instance;
            }
        }
    }
}
