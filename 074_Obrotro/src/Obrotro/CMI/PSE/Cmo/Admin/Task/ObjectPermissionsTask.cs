/*
 * Opens the object permissions dialog for a selected folder. Instance keeps one task object per
 * CMO in a static dictionary, so repeated requests for the same CMO reuse it. Execution takes the
 * first selected CMO as a folder, builds an ObjectPermissionModel from that folder's task tree and
 * shows the dialog modally over the main window.
 */
using System.Collections.Generic;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.Admin.Task
{
    public class ObjectPermissionsTask : BasicTaskBase
    {
        public static ObjectPermissionsTask Instance(CmoTypeBase cmo)
        {
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new ObjectPermissionsTask();
            }
            return s_instances[cmo];
        }
        private static readonly Dictionary<CmoTypeBase, ObjectPermissionsTask> s_instances = new Dictionary<CmoTypeBase, ObjectPermissionsTask>();

        private ObjectPermissionsTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.ADMINISTRATOR, "$ObjectPermissions", "$ObjectPermissionsDesc", "")
        {
            InvokeOnUIThread = true;
            LocalizerSubsystem = PSESubsystem.ADMINISTRATOR;
            FailureErrorText = "$FailedSetObjectPermissionsText";
            FailureErrorTitle = "$FailedSetObjectPermissionsTitle";
        }

        protected override void ExecuteTask(Core.Classes.ActivateContext context)
        {
            // The first selected CMO must implement IFolderCmo, since the cast throws otherwise.
            var folder = ((IFolderCmo)context.Cmos[0]);
            CurrentCmo = folder;
            var objPermModel = new ObjectPermissionModel(folder, FolderLibrary.FolderTasks(folder));
            var dlg = new ObjectPermissionsDialog
            {
                Model = objPermModel
            };
            dlg.ShowDialog(context.CMIExtension.MainWindow);
        }
    }
}
