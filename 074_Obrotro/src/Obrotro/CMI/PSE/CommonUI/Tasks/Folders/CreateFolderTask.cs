using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using MetaFrameCOM;
using Obrotro.MfcomClient;

namespace Obrotro.CMI.PSE.CommonUI.Tasks.Folders
{
    /// <summary>
    /// Create folder task.
    /// </summary>
    public class CreateFolderTask : BasicTaskBase
    {
        /// <summary>
        /// CreateFolderTask constructor.
        /// </summary>
        private CreateFolderTask() : base(IsMultiSelectable.No, IsACommonTask.Yes, Core.ServiceManager.Resources.PSESubsystem.CmoCommon, "$CreateFolderTaskName", 
            "$CreateFolderTaskDesc", string.Empty)
        {
            // Runs on the UI thread because ExecuteTask shows a modal dialog.
            InvokeOnUIThread = true;
            LocalizerSubsystem = Core.ServiceManager.Resources.PSESubsystem.CmoCommon;
		    FailureErrorText = "$ErrorFolderCreateFailed";
            FailureErrorTitle = "$ErrorFolderCreateDialogTitle";

            // Show in the new menu
            MenuLocationLocalisedName = Services.ResString.GetGlobal("$NewMenuName");
        }

        /// <summary>
        /// Keyed by CMO type. Repeated calls with the same type return the same task, and each
        /// folder type gets its own.
        /// </summary>
        private static Dictionary<CmoTypeBase, CreateFolderTask> s_instances = new Dictionary<CmoTypeBase, CreateFolderTask>();

        /// <summary>
        /// Get instance of folder task.
        /// </summary>
        /// <param name="cmo">CMO type for folder.</param>
        /// <returns>Folder task.</returns>
        public static CreateFolderTask Instance(CmoTypeBase cmo)
        {
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new CreateFolderTask();
            }
            return s_instances[cmo];
        }

        /// <summary>
        /// Gets name to put in the new menu.
        /// </summary>
        public override string MMCNewMenuName
        {
            get
            {
                return Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.CmoCommon, "$CreateFolderTaskName");
            }
        }


        /// <summary>
        /// Create folder task.
        /// </summary>
        /// <param name="context">Click context.</param>
        /// <exception cref="TaskFailureException">An exception occured due to invalid user input</exception>
        protected override void ExecuteTask(ActivateContext context)
        {
            CreateFolderModel model = new CreateFolderModel();
            CreateFolderDialog view = new CreateFolderDialog(model);

            try
            {
                // Set before launching so failure handling has the parent folder as the current
                // CMO.
                CurrentCmo = context.Cmos[0];

                // Note that if the task is always executed on a specific cmo, this can be done this way.
                LaunchTask((IFolderCmo)context.Cmos[0], model, view);
            }
            catch (TaskFailureException tfe)
            {
                Services.Exception.DumpException(tfe);
                // tfe.Message is used as a format string, with the failing CMO's name as {0}. The
                // message must therefore contain only valid placeholders, or string.Format throws
                // FormatException.
                Services.Message.ShowError(context.CMIExtension, 
                    string.Format(CultureInfo.CurrentCulture, tfe.Message, tfe.FailureCmo.Name), 
                    Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.CmoCommon, "$ErrorFolderCreateDialogTitle"));
            }
        }

        /// <summary>
        /// Helper function for launching the task
        /// </summary>
        /// <param name="parentCmo">the CMO in whose detail list the task was executed</param>
        /// <param name="model">the dialog box model</param>
        /// <param name="view">dialog box view</param>
        /// <exception cref="TaskFailureException">An exception occured due to invalid folder name</exception>
        internal static void LaunchTask(IFolderCmo parentCmo, CreateFolderModel model, IDialogView view)
        {   
            FarmCmo farm = parentCmo.Farm;
            Obrotro.CMI.CmiInterface.ICmo currentCmo = parentCmo;



            // Anything but OK returns without creating a folder.
            if (view.Display(farm.Extension.MainWindow) == System.Windows.Forms.DialogResult.OK)
            {
                StringBuilder sb = new StringBuilder();
                // An invalid name shows an error and returns without throwing. Only duplicate
                // names raise TaskFailureException.
                if (!parentCmo.IsValidFolderName(model.FolderName, sb))
                {
                    Services.Message.ShowError(farm.Extension, sb.ToString(), Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.CmoCommon, "$FailedCreateFolder"));
                    return;
                }
                
                sb = null;
                //See if any of the subfolders and the detaillist children of the parent contain the Name. If so, then raise error
                foreach (IFolderCmo folderCMO in parentCmo.SubFolders)
                {
                    // The comparison uses the current culture and is case-sensitive, so "Apps" and
                    // "apps" count as different names. Subfolders and children are both checked,
                    // so a folder cannot share a name with an app in the same folder.
                    if (folderCMO.FolderName.Equals(model.FolderName, System.StringComparison.CurrentCulture))
                    {
                        // The parent folder is the failing CMO, so its name fills the error
                        // message.
                        throw new TaskFailureException(Core.ServiceManager.Resources.PSESubsystem.CmoCommon, "$ErrorCreateFailedDuplicateName", currentCmo);
                    }
                }

                foreach (Obrotro.CMI.CmiInterface.ICmo detailCMO in parentCmo.Children)
                {
                    if (detailCMO.Name.Equals(model.FolderName, System.StringComparison.CurrentCulture))
                    {
                        throw new TaskFailureException(Core.ServiceManager.Resources.PSESubsystem.CmoCommon, "$ErrorCreateFailedDuplicateName", currentCmo);
                    }
                }

                // No matter what folder type, will always be an MFCOM call
                using (ComMgr comMgr = new ComMgr())
                {
                    // Get MF folder com
                    IMetaFrameFolder6 metaFrameFolder = farm.ComFactory.GetFolderCom(comMgr, 
                        parentCmo.UID);

                    // Make the call to create the sub folder
                    metaFrameFolder.CreateSubFolder(model.FolderName);

                    // Copy the permissions as well if required
                    if (model.CopyPermissions)
                    {
                        // The target path is the parent DN plus "/" plus the new name: a FolderDN
                        // of "X" and a name of "Y" give "X/Y". This runs after CreateSubFolder, so
                        // the folder already exists when permissions are copied.
                        parentCmo.CopyPermissionsTo(parentCmo.FolderDN + "/" + model.FolderName);
                    }
                }
            }
        }
    }
}
