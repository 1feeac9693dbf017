/*
 * Filters keys for the SMS number box and copies task permissions from a folder node down to all
 * of its subfolders. CopyToSubfolder reads the checked state of each task from the node's Tag.
 * SetLeafTasks then walks every descendant folder depth-first and applies those states.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    public class AdminController : IAdminController
    {
        #region Members
        /// <summary>
        /// Digits and dialing symbols, with backspace included so deleting in the box is not
        /// blocked by AcceptKey.
        /// </summary>
        public const string ValidSmsChars = "1234567890+()*#,-wW\b \t";
        #endregion
        #region Implementation
        public AdminController()
        {
        }
        #endregion
        #region Methods
        public bool AcceptKey(char key)
        {
            return ValidSmsChars.IndexOf(key) >= 0;
        }

        public void CopyToSubfolder(TreeNode treeNode)
        {
            // Get mapping of tasks to status
            Dictionary<AdminTask, bool> tasks = new Dictionary<AdminTask, bool>();
            // Tag must hold an IEnumerable of PermissionNode; otherwise the as cast yields null
            // and the foreach throws. A task that appears twice keeps its last checked state.
            foreach (PermissionNode rootFolderPerm in treeNode.Tag as IEnumerable<PermissionNode>)
            {
                foreach (PermissionNode taskPerm in rootFolderPerm.Nodes)
                {
                    tasks[taskPerm.Priv] = taskPerm.Checked;
                }
            }

            foreach (TreeNode node in treeNode.Nodes)
            {
                SetLeafTasks(tasks, node);
            }
        }
        private void SetLeafTasks(Dictionary<AdminTask, bool> template, TreeNode folder)
        {
            Collection<PermissionNode> permNodes = new Collection<PermissionNode>();
            FolderLibrary.CollectTasks(folder, permNodes);

            foreach (PermissionNode parentNode in folder.Tag as IEnumerable<PermissionNode>)
            {
                foreach (PermissionNode childNode in parentNode.Nodes)
                {
                    // Every task under a subfolder must appear in the template, or the indexer
                    // throws KeyNotFoundException.
                    childNode.UpdatedChecked(template[childNode.Priv]);
                }
            }

            foreach (TreeNode node in folder.Nodes)
            {
                SetLeafTasks(template, node);
            }
        }
        #endregion
    }
}
