using StringCollection = System.Collections.Specialized.StringCollection;
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder;
using CtxMessageBoxButtons = Obrotro.WinFormsControls.Forms.CtxButton;
using FarmCmo = Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder
{
    /// <summary>
    /// Moves one or more monitoring profile folders under a folder that the user picks in a
    /// single-object dialog. All the folders must belong to the same farm.
    /// </summary>
    public class MoveMpfTask : CmiBasicTask
    {
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditMonProfiles,
            DWPermissions.None);

        static MoveMpfTask s_instance;
        ExcludeCmoTreeNodeDelegate m_Filter;
        /// <summary>
        /// Holds the tree nodes of the folders being moved and is rebuilt on each Activate. Both
        /// ExcludeNode and the name check read it, so it must be filled before the dialog is shown.
        /// </summary>
        CollectionOfCmoTreeNode m_NodesToMove;

        private MoveMpfTask() :
            base(0, // Instance
                 true,
                 false,
                 "$MoveMpfTaskName",
                 "$MoveMpfTaskDescription")
        { 
            // This delegate is bound once. The dialog calls it for every candidate node.
            m_Filter = this.ExcludeNode;
            m_NodesToMove = null;
        }

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions; ;
            }
        }

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            // get objects
            FarmCmo theSelFarm = null;

            m_NodesToMove = new CollectionOfCmoTreeNode();

            // check all the objects are from the same farm and are 
            // monitoring profile folders
            foreach (ICmo cmo in theObjects)
            {
                // The cast throws if the selection holds anything other than a profile folder.
                MonitoringProfileFolderCmo mpf = (MonitoringProfileFolderCmo)cmo;
                if (theSelFarm == null)
                {
                    theSelFarm = mpf.FarmCmo;
                }
                else if (theSelFarm != mpf.FarmCmo)
                {
                    // A selection that spans farms is rejected before any dialog is shown or
                    // anything is saved.
                    CtxMessageBox.Show(LocalisedString.Load("$NoCrossFarmFolderMoveText"),
                                                       LocalisedString.Load("$NoCrossFarmFolderMoveCaption"),
                                                       CtxMessageBoxButtons.OK,
                                                       MessageBoxIcon.Asterisk);
                    return null;
                }

                m_NodesToMove.Add(mpf.CmoTreeNode);
            }

            // select single folder cmo to go underneath
            SelectSingleObjectDialog selectDialog = new SelectSingleObjectDialog(
                extension,
                new CollectionOfCmoTreeNode(new CmoTreeNode[] { theSelFarm.DiscoveredObjectsLookup.TopLevelMonitoringProfileFolderCmo.CmoTreeNode.Parent }),
                new CollectionOfICboType(new ICboType[]
                {
                    MonitoringProfileFolderCmoType.Instance
                }));

            // exclude the folders we're attempting to move and folders underneath them
            selectDialog.AddFilter(m_Filter);

            // filter node below farm so that only profile folders that our selected folders can be parented under are allowed.
            selectDialog.ApplyFiltersToFolderCmos = true;

            // disable OK button initially
            selectDialog.OKButtonEnabled = false;
            // attach an event handler so when the user selects a node we can determine what to do with the OK button.
            selectDialog.SelectedNodeChanged += new EventHandler(selectDialog_SelectedNodeChanged);

            // The dialog is rooted at the parent of the farm's top-level folder, so the top-level
            // folder can itself be a target.
            if (selectDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // OK is only enabled on a folder node, so this cast holds.
                    MonitoringProfileFolderCmo targetMPF = (MonitoringProfileFolderCmo)selectDialog.SelectedNode.Cmo;

                    // Every moved folder is added to one collection, which is saved with a single
                    // Save call.
                    MonitoringProfileFolderCollection mpfsToUpdate = new MonitoringProfileFolderCollection();
                    foreach (ICmo cmo in theObjects)
                    {
                        MonitoringProfileFolderCmo cmoToMove = (MonitoringProfileFolderCmo)cmo;

                        // clone this carefully, otherwise the client doesn't recognise the change
                        Obrotro.CpsSdk.MonitoringProfileFolder mpf = cmoToMove.SdkObject.Clone();
                        // The clone is the object that is changed and saved. The node's own SDK
                        // object is not edited.
                        mpfsToUpdate.Add(mpf);

                        // set parent
                        mpf.ParentFolderTypedKey = targetMPF.SdkObject.TypedKey;
                    }

                    mpfsToUpdate.Save();
                }
                catch (Exception ex)
                {
                    // On failure the error is reported and no further work is done. The finally
                    // block still resets the cursor.
                    extension.SDKErrorHandler.HandleSdkException(ex);
                    return null;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            return null;
        }

        /// <summary>
        /// This runs on every selection change. OK is enabled only when the target is a folder and
        /// none of its direct child folders has the same name as a folder being moved. Names are
        /// compared with ==, so the match is exact: moving "Web" under a folder that already holds
        /// "Web" disables OK, but "web" does not.
        /// </summary>
        void selectDialog_SelectedNodeChanged(object sender, EventArgs e)
        {
            // this method handles event SelectSingleObjectDialog.SelectedNodeChanged

            // ok, we need to check whether the proposed parent directory has a direct child folder called the same as any
            // of our folders to be moved.
            SelectSingleObjectDialog dialog = sender as SelectSingleObjectDialog;
            CmoTreeNode node = dialog.SelectedNode;
            
            // get violiation out of the way first
            bool nodeIsFolder = (node.Cmo is MonitoringProfileFolderCmo);
            // Any node that is not a folder, such as the root above the top-level folder, keeps OK
            // disabled.
            if(nodeIsFolder)
            {
                foreach (CmoTreeNode childNode in node.Children)
                {
                    ICmo cmo = childNode.Cmo;
                    if (cmo is MonitoringProfileFolderCmo)
                    {
                        foreach (CmoTreeNode cfNode in m_NodesToMove)
                        {
                            if (cfNode.Cmo.Name == cmo.Name)
                            {
                                dialog.OKButtonEnabled = false;
                                return;
                            }
                        }
                    }

                    
                }
                // If our control flow has gotten this far then the OK button should be enabled.
                dialog.OKButtonEnabled = true;
            }
            else
            {
                dialog.OKButtonEnabled = false;
            }
        }

        public static MoveMpfTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new MoveMpfTask();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Returns true if the node is one of the moved folders or lies anywhere below one.
        /// Allowing such a target would make a folder its own ancestor.
        /// </summary>
        private bool ExcludeNode(CmoTreeNode node)
        {
            // select single object dialog passes a 'potential' parent node for the object to be moved to.

            // we need to exlude:
            // 1) this node, if the selected node is any of the nodes to move
            // 2) the child, grandchild etc. of node if in the same way
            //      we wish to exlude ourselves if we're a descendant of a node that we're moving  
            //      (otherwise we're introducing a cyclic relationship.)

            foreach (CmoTreeNode cmoTreeNode in m_NodesToMove)
            {
                if (cmoTreeNode == node || cmoTreeNode.Descendents.Contains(node))
                    return true;
            }

            return false;
        }
    }
}
