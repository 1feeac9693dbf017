/*
 * A settings page with a folder tree on one side and, for the selected folder, its permission
 * tasks in a PermissionTree. Each folder node's Tag holds a ReadOnlyCollection of PermissionNode
 * that is pushed into the task tree when the folder is selected. Edits in the task tree, the reset
 * menu's actions and copy-to-subfolders all set IsDirty. Dispose is overridden to do nothing, so
 * the page's resources are released only by DisposeForReal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    internal class PermissionsPage : PageBase
    {
        /// <summary>
        /// Set only by the controller constructor and used only to copy tasks to subfolders.
        /// </summary>
        private IAdminController m_controller;
        private IContainer components;
        private TreeView u_folderTree;
        private Button u_subfolderButton;
        private Label label1;
        private Label label2;
        private Button u_resetButton;
        private PermissionTree u_taskTree;
        private ContextMenu u_resetMenu;
        private MenuItem u_clearTasks;
        private MenuItem u_setViewTasks;
        private MenuItem u_selectAllTasks;
        private HelpLinkLabel helpLinkLabel1;
        private Panel panel1;
        private Panel panel2;
        private StringDictionary u_strings;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermissionsPage));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.u_subfolderButton = new System.Windows.Forms.Button();
            this.u_resetButton = new System.Windows.Forms.Button();
            this.u_folderTree = new System.Windows.Forms.TreeView();
            this.u_resetMenu = new System.Windows.Forms.ContextMenu();
            this.u_clearTasks = new System.Windows.Forms.MenuItem();
            this.u_setViewTasks = new System.Windows.Forms.MenuItem();
            this.u_selectAllTasks = new System.Windows.Forms.MenuItem();
            this.helpLinkLabel1 = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.u_taskTree = new Obrotro.CMI.PSE.Cmo.Admin.View.PermissionTree();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // u_subfolderButton
            // 
            resources.ApplyResources(this.u_subfolderButton, "u_subfolderButton");
            this.u_subfolderButton.Name = "u_subfolderButton";
            this.u_subfolderButton.UseVisualStyleBackColor = true;
            this.u_subfolderButton.Click += new System.EventHandler(this.u_subfolderButton_Click);
            // 
            // u_resetButton
            // 
            resources.ApplyResources(this.u_resetButton, "u_resetButton");
            this.u_resetButton.Name = "u_resetButton";
            this.u_resetButton.UseVisualStyleBackColor = true;
            this.u_resetButton.Click += new System.EventHandler(this.u_resetButton_Click);
            // 
            // u_folderTree
            // 
            resources.ApplyResources(this.u_folderTree, "u_folderTree");
            this.u_folderTree.HideSelection = false;
            this.u_folderTree.Name = "u_folderTree";
            this.u_folderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.u_folderTree_AfterSelect);
            // 
            // u_resetMenu
            // 
            this.u_resetMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.u_clearTasks,
            this.u_setViewTasks,
            this.u_selectAllTasks});
            // 
            // u_clearTasks
            // 
            this.u_clearTasks.Index = 0;
            resources.ApplyResources(this.u_clearTasks, "u_clearTasks");
            this.u_clearTasks.Click += new System.EventHandler(this.u_clearTasks_Click);
            // 
            // u_setViewTasks
            // 
            this.u_setViewTasks.Index = 1;
            resources.ApplyResources(this.u_setViewTasks, "u_setViewTasks");
            this.u_setViewTasks.Click += new System.EventHandler(this.u_setViewTasks_Click);
            // 
            // u_selectAllTasks
            // 
            this.u_selectAllTasks.Index = 2;
            resources.ApplyResources(this.u_selectAllTasks, "u_selectAllTasks");
            this.u_selectAllTasks.Click += new System.EventHandler(this.u_selectAllTasks_Click);
            // 
            // helpLinkLabel1
            // 
            resources.ApplyResources(this.helpLinkLabel1, "helpLinkLabel1");
            this.helpLinkLabel1.Name = "helpLinkLabel1";
            this.helpLinkLabel1.TabStop = true;
            this.helpLinkLabel1.UseCompatibleTextRendering = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.u_folderTree);
            this.panel1.Controls.Add(this.u_subfolderButton);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.u_taskTree);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.u_resetButton);
            this.panel2.Name = "panel2";
            // 
            // u_strings
            // 
            this.u_strings["CopyToSubfolders"] = resources.GetString("CopyToSubfolders");
            // 
            // u_taskTree
            // 
            resources.ApplyResources(this.u_taskTree, "u_taskTree");
            this.u_taskTree.CheckBoxes = true;
            this.u_taskTree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_taskTree.Name = "u_taskTree";
            this.u_taskTree.ReadOnly = false;
            this.u_taskTree.ShowPlusMinus = false;
            this.u_taskTree.ShowRootLines = false;
            this.u_taskTree.PermissionsChanged += new System.EventHandler(this.u_taskTree_PermissionsChanged);
            // 
            // PermissionsPage
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.helpLinkLabel1);
            this.Controls.Add(this.panel1);
            this.Name = "PermissionsPage";
            this.PageStepIndent = 1;
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Medium;
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        public PermissionsPage()
        {
            InitializeComponent();

            ButtonHandler.HookAllButtons(this);

            // Craft a Focus Fence to better control tab behavior
            Panel tabFence = new Panel();
            // The panel takes the help link's tab index but is not a tab stop itself.
            tabFence.TabIndex = helpLinkLabel1.TabIndex;
            tabFence.TabStop = false;
            this.Controls.Add(tabFence);

            // These are mostly for accessiblity
            panel1.AccessibleName = label1.Text.Replace("&", "").Replace(":", "");
            panel2.AccessibleName = label2.Text.Replace("&", "").Replace(":", "");

            // Set up the subtree folders
            u_folderTree.ImageList = u_taskTree.FolderIcons;
        }

        public PermissionsPage(IAdminController controller, FarmCmo farm) : this()
        {
            m_controller = controller;
            // Put items in proper alphabetical order
            u_taskTree.TreeViewNodeSorter = new CaseInsensitiveComparer(CultureInfo.CurrentCulture);

            // The folder hierarchy is built from the farm as a single root node, which RootFolder
            // reads as Nodes[0].
            u_folderTree.Nodes.Add(FolderLibrary.CreateTree(farm));
            u_folderTree.SelectedNode = RootFolder;
        }

        public TreeNode RootFolder
        {
            // Assumes the tree holds a root node; the setter ignores its value.
            get { return u_folderTree.Nodes[0]; }
            set { }
        }

        public ReadOnlyCollection<PermissionNode> PermissionTasks
        {
            get
            {
                return u_taskTree.PermissionTasks;
            }
            set
            {
                u_taskTree.PermissionTasks = value;
            }
        }

        public bool ReadOnly
        {
            // There is no separate field; the read-only state is read back from the reset button's
            // Enabled flag.
            get { return !u_resetButton.Enabled; }
            set
            {
                u_resetButton.Enabled = !value;
                u_taskTree.ReadOnly = value;
                // Reselects the root folder after the mode changes.
                u_folderTree.SelectedNode = RootFolder;
            }
        }
        #region Event Handlers

        private void u_folderTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node's Tag supplies the task collection shown for that folder.
            PermissionTasks = e.Node.Tag as ReadOnlyCollection<PermissionNode>;

            // Support updating subtree tasks
            u_subfolderButton.Enabled = !u_taskTree.ReadOnly && e.Node.Parent != null &&
                e.Node.Nodes.Count > 0 && !String.IsNullOrEmpty(PermissionTasks[0].FolderDN);
        }

        private void u_subfolderButton_Click(object sender, EventArgs e)
        {
            // The confirmation text is built from the "CopyToSubfolders" format string and the
            // selected folder's name.
            String msg = u_strings.Format("CopyToSubfolders", u_folderTree.SelectedNode.Text);
            if (Services.Message.ShowConfirm(this, msg, CtxButton.Yes))
            {
                m_controller.CopyToSubfolder(u_folderTree.SelectedNode);
                IsDirty = true;
            }
        }

        private void u_clearTasks_Click(object sender, EventArgs e)
        {
            // Each reset-menu action starts at RootFolder rather than the selected folder, so it
            // applies to the whole tree.
            FolderLibrary.ClearSelectedTasks(RootFolder);
            IsDirty = true;
        }

        private void u_setViewTasks_Click(object sender, EventArgs e)
        {
            FolderLibrary.SelectViewTasks(RootFolder);
            IsDirty = true;
        }

        private void u_selectAllTasks_Click(object sender, EventArgs e)
        {
            FolderLibrary.SelectAllTasks(RootFolder);
            IsDirty = true;
        }

        private void u_resetButton_Click(object sender, EventArgs e)
        {
            // The point is in button coordinates, so the menu opens just below the reset button's
            // bottom-left corner.
            u_resetMenu.Show(u_resetButton, new Point(0, u_resetButton.Height));
        }

        private void u_taskTree_PermissionsChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }
        #endregion // End Event Handlers

        #region Using standard cleanup pattern

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public virtual void DisposeForReal()
        {
            // This is the only path that frees the components container and runs the base
            // disposal, because Dispose(bool) is empty.
            if (components != null)
            {
                components.Dispose();
            }
            base.Dispose(true);
        }

        // Ordinary disposal does nothing; cleanup happens in DisposeForReal.
        protected override void Dispose(bool disposing)
        {
           
        }
        #endregion
    }

}
