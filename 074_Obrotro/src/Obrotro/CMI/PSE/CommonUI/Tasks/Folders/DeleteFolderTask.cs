/*
 * Provides two folder tasks. DeleteFolderTask deletes the selected folders through their COM
 * objects. MoveTask moves the selected objects into a folder the user picks in a browser dialog.
 * Each task keeps one instance per CmoTypeBase in a static dictionary, created on first request.
 * MoveTask sets up the browser from the first selected object, excludes the selection, and
 * soft-excludes the parent folder when all objects share it. After OK, it drops objects that are
 * already in the destination and then either moves the rest or reports an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

using Obrotro.MfcomClient;

namespace Obrotro.CMI.PSE.CommonUI.Tasks.Folders
{
    public class DeleteFolderTask : Obrotro.CMI.PSE.BaseClasses.BasicTaskBase
    {
        /// <summary>
        /// Accepts several selected folders and supplies a confirmation key, unlike MoveTask, which
        /// passes an empty one.
        /// </summary>
        private DeleteFolderTask() : base(IsMultiSelectable.Yes, IsACommonTask.Yes,
                    PSESubsystem.Folder, "$DeleteFolderTaskName", "$DeleteFolderTaskDesc", "$DeleteFolderTaskConfirm")
        {
            LocalizerSubsystem = PSESubsystem.Folder;
            FailureErrorText = "$ErrorFolderDeleteFailedText";
            FailureErrorTitle = "$ErrorFolderDeleteFailedTitle";
        }

        /// <summary>
        /// Keeps one task per object type: the first call for a type creates it and later calls
        /// return the same task. A null type makes the dictionary throw ArgumentNullException.
        /// </summary>
        public static DeleteFolderTask Instance(CmoTypeBase cmo)
        {
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new DeleteFolderTask();
            }

            return s_instances[cmo];
        }
        
        protected override void ExecuteTask(ActivateContext context)
        {
            this.LaunchTask(context.Cmos);
        }

        internal void LaunchTask(CollectionOfICmo cmos)
        {
            // One COM manager serves all the deletions and is disposed after the loop, whether the
            // loop ends normally or by an exception.
            using (ComMgr mgr = new ComMgr())
            {
                foreach (ICmo t in cmos)
                {
                    // Every selected item must be a folder; any other item throws
                    // InvalidCastException.
                    IFolderCmo folder = (IFolderCmo)t;

                    // Updated before each deletion, so if Delete throws, CurrentCmo is the failing
                    // folder, and folders earlier in the loop remain deleted.
                    this.CurrentCmo = folder;

                    // Finds the folder's COM object by UID through the farm's COM factory.
                    MetaFrameCOM.IMetaFrameFolder6 comFolder = folder.Farm.ComFactory.GetFolderCom(mgr, folder.UID);
                    comFolder.Delete();
                }
            }
        }

        private static Dictionary<CmoTypeBase, DeleteFolderTask> s_instances = new Dictionary<CmoTypeBase, DeleteFolderTask>();
    }

    public class MoveTask : Obrotro.CMI.PSE.BaseClasses.BasicTaskBase
    {
        private MoveTask() : base(IsMultiSelectable.Yes, IsACommonTask.Yes,
                 PSESubsystem.Folder, "$MoveFolderTaskName", "$MoveFolderTaskDesc", string.Empty)
        {
            InvokeOnUIThread = true;
            LocalizerSubsystem = PSESubsystem.Folder;
            FailureErrorText = "$FailedMoveText";
            FailureErrorTitle = "$ErrorMoveFailedTitle";
        }

        public static MoveTask Instance(CmoTypeBase cmo)
        {
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new MoveTask();
            }

            return s_instances[cmo];
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers.SingleSelectBrowserModel model
                    = new Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers.SingleSelectBrowserModel(context.Framework);
            Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers.SingleSelectBrowser view
                    = new Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers.SingleSelectBrowser(model);
            // ExecuteTask only creates the browser model and view; LaunchTask receives them as
            // arguments.
            LaunchTask(context.Cmos, model, view);
        }

        internal static void LaunchTask(CmiInterface.CollectionOfICmo cmos,
                    Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers.SingleSelectBrowserModel model, IDialogView view)
        {
            // The first selected object supplies the folder type, farm and extension used for the
            // whole dialog.
            IFolderChild cmo = (IFolderChild)(object)cmos[0];

            model.Title = ResString.Get(PSESubsystem.Folder, "$MoveSelectDestinationDialogTitle");

            // Add folder to type to display in the tree view
            model.AddCboType(cmo.ParentFolderType);

            // Add container to type to be used to get the top level path
            model.AddContainerCboType(cmo.ParentFolderType);

            // Add Root node
            model.AddRootTreeNode(cmo.Farm.Node);

            // Exclude the objects to be moved and determine their parent folders
            bool useSoExclude = true;           // can make assumption that all cmos are in the same folder
            IFolderCmo folder = null;
            foreach (ICmo iCmo in cmos)
            {
                IFolderChild child = (IFolderChild)(object)iCmo;

                // An object from a different farm than the first aborts with TaskFailureException
                // before the dialog opens.
                if (cmo.Farm != child.Farm)
                {
                    // it should be impossible to get here because cmos from different farms
                    // would not have two entries in the same cmo browser list
                    // but check it anyway ;-)
                    throw new TaskFailureException(PSESubsystem.Folder, "$ErrorMoveFailedMultiFarm", iCmo);
                }
                model.ExcludeCmos.Add(iCmo);
                if (null == folder)
                {
                    folder = child.ParentFolder;
                }
                else if (useSoExclude && folder.GlobalObjectIdentifier != child.ParentFolder.GlobalObjectIdentifier)
                {
                    useSoExclude = false;
                }
            }
            // The parent is soft-excluded only when it is shared. For example, two objects in one
            // folder add that folder, while one object in each of two folders adds none.
            if (useSoExclude && folder != null)
            {
                model.SoftExcludeCmos.Add(folder);
            }

            // Launch the dialog with the cmo as the initial value
            if (DialogResult.OK == view.Display(cmo.Farm.Extension.MainWindow))
            {
                // The selected node's Cmo is cast to a folder, so the destination is always
                // handled as a folder.
                IFolderCmo folderDest = (IFolderCmo)(object)model.SelectedNode.Cmo;

                // Determine if the destination folder is the same as the source folder
                bool isSameFolder = false;
                // Walks the collection by index because matching objects are removed in place, and
                // index-- makes the next pass recheck the slot the following object shifted into.
                // The removal changes the caller's collection; for example, selecting A, which is
                // already in the destination, and B, which is elsewhere, moves only B.
                for (int index = 0; index < cmos.Count; index++)
                {
                    IFolderChild iCmo = (IFolderChild)(object)cmos[index];
                    IFolderChild child = iCmo;

                    // True when the destination is one of the selected folders itself;
                    // GetFolderCmoName gives null for non-folder children.
                    if (folderDest.FolderDN == GetFolderCmoName(child))
                    {
                        isSameFolder = true;
                        break;
                    }
                    // Determine if any of the objects to be moved are already in the destination folder
                    if (folderDest.FolderDN == child.ParentFolder.FolderDN)
                    {
                        // Remove executable objects within the same folder as the destination
                        cmos.RemoveAt(index--);
                    }
                }

                // Move if we have valid objects to move
                if (!isSameFolder && cmos.Count > 0)
                {
                    folderDest.MoveCmos(cmos);
                }
                else
                {
                    // Report an error
                    IMessageBoxService messageService = Services.Message;
                    // This branch also runs when every object was already in the destination and
                    // the count fell to zero, so an empty move is never attempted.
                    Assembly.Extension extension = cmo.Farm.Extension;
                    // The error texts use the first object's type name, lowercased in the current
                    // culture.
                    string msg = ResString.Get(PSESubsystem.Folder,
                        "$FailedMoveToSameFolderText",
                        cmo.CboType.LocalisedName.ToLower(CultureInfo.CurrentCulture));

                    messageService.ShowError(extension, msg,
                        ResString.Get(PSESubsystem.Folder,
                        "$ErrorMoveFailedObject",
                        cmo.CboType.LocalisedName.ToLower(CultureInfo.CurrentCulture)));
                }
            }
        }

        /// <summary>
        /// Returns the child's own FolderDN when the child is a folder, and null otherwise.
        /// </summary>
        private static string GetFolderCmoName(IFolderChild child)
        {
            if (child is IFolderCmo)
            {
                return ((IFolderCmo)child).FolderDN;
            }
            else
            {
                return null;
            }
        }

        private static Dictionary<CmoTypeBase, MoveTask> s_instances = new Dictionary<CmoTypeBase, MoveTask>();
    }   
}
