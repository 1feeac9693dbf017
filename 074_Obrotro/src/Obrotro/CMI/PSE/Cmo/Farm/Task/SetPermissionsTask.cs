/*
 * Adds a single-selection farm task that opens a folder selection dialog for the farm with
 * ShowDialog, instead of a page-based property dialog.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Farm.Task
{
    public class SetPermissionsTask : BasicTaskBase
    {
        /// <summary>
        /// Created by the first read of Instance and reused afterwards.
        /// </summary>
        private static SetPermissionsTask s_instance;

        private SetPermissionsTask() : base(IsMultiSelectable.No, IsACommonTask.No,
                    PSESubsystem.Farm, "$FarmSetPermissions", "$FarmSetPermissionsDesc", "")
        {
            InvokeOnUIThread = true;
        }
        
        protected override void ExecuteTask(ActivateContext context)
        {
            // This is a special task that doesnt follow the current pattern of pages etc.
            FarmCmo farmCmo = (FarmCmo)context.Cmos[0];
            // Only the first selected item is used, which matches the single-selection setting in
            // the constructor.
            FolderSelectDialog folderSelectDialog = new FolderSelectDialog(farmCmo);
            folderSelectDialog.ShowDialog(context.CMIExtension.MainWindow);
        }

        public static SetPermissionsTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SetPermissionsTask();
                }
                return s_instance;
            }
        }
    }
}
