/*
 * Defines two fixed-size dialogs. FolderSelectDialog shows a farm's folder tree, and its
 * Permissions button opens a shared ObjectPermissionsDialog for the currently selected folder. Any
 * exception from building or showing that dialog is reported with localized text taken from the
 * resources. SelectSubfolderDialog shows a message with three buttons that close it with Yes, No
 * or Cancel.
 */
using System;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    [SuppressUTOnField(UTTypes.AccessName, "Accessible name intentionally doesn't match", "u_folderTree")] 
    [SuppressUTOnClass(UTTypes.ResourceDesigner, "")]
    public class FolderSelectDialog : Form
    {
        /// <summary>
        /// Builds only the controls. The farm constructor below adds the tree and creates the
        /// permissions dialog.
        /// </summary>
        public FolderSelectDialog()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(u_permissionsButton, u_closeButton);
        }

        public FolderSelectDialog(FarmCmo farm)
            : this()
        {
            m_farm = farm;
            u_folderTree.Nodes.Add(FolderLibrary.CreateTree(farm));
            // Selecting the root node up front gives the Permissions button a folder to work on.
            u_folderTree.SelectedNode = u_folderTree.Nodes[0];
            // One ObjectPermissionsDialog is reused for every click, and the tree borrows its icon
            // list.
            m_objectDialog = new ObjectPermissionsDialog();
            u_folderTree.ImageList = m_objectDialog.TreeIcons;
        }

        private void u_permissionsButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A new model is built on each click from whichever node is selected at that
                // moment.
                ObjectPermissionModel objectModel =
                    new ObjectPermissionModel(m_farm, u_folderTree.SelectedNode);
                m_objectDialog.Model = objectModel;
                m_objectDialog.ShowDialog(this);
            }
            catch (Exception ex)
            {
                // Failures are shown to the user here and are not passed on to the caller.
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this, ex,
                    u_strings["FailedReadPermissionsText"],
                    u_strings["FailedReadPermissionsTitle"]
                    );
            }
        }

        private ObjectPermissionsDialog m_objectDialog;
        private FarmCmo m_farm;

        private void u_folderTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The Permissions button is enabled only while a node is selected.
            u_permissionsButton.Enabled = u_folderTree.SelectedNode != null;
        }

        private System.ComponentModel.IContainer components;
        private HelpLinkLabel u_linkLabel1;
        private TreeView u_folderTree;
        private Button u_permissionsButton;
        private Button u_closeButton;
        /// <summary>
        /// Filled in InitializeComponent with the two error strings used when reading permissions
        /// fails.
        /// </summary>
        private StringDictionary u_strings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The close button returns Cancel and is also the form's CancelButton, so pressing Esc
        /// closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderSelectDialog));
            this.u_linkLabel1 = new HelpLinkLabel(this.components);
            this.u_folderTree = new TreeView();
            this.u_permissionsButton = new Button();
            this.u_closeButton = new Button();
            this.u_strings = new StringDictionary();
            this.SuspendLayout();
            // 
            // u_linkLabel1
            // 
            resources.ApplyResources(this.u_linkLabel1, "u_linkLabel1");
            this.u_linkLabel1.Name = "u_linkLabel1";
            this.u_linkLabel1.TabStop = true;
            this.u_linkLabel1.UseCompatibleTextRendering = true;
            this.u_linkLabel1.UseMnemonic = false;
            // 
            // u_folderTree
            // 
            resources.ApplyResources(this.u_folderTree, "u_folderTree");
            this.u_folderTree.HideSelection = false;
            this.u_folderTree.Name = "u_folderTree";
            this.u_folderTree.AfterSelect += new TreeViewEventHandler(this.u_folderTree_AfterSelect);
            // 
            // u_permissionsButton
            // 
            resources.ApplyResources(this.u_permissionsButton, "u_permissionsButton");
            this.u_permissionsButton.Name = "u_permissionsButton";
            this.u_permissionsButton.UseVisualStyleBackColor = true;
            this.u_permissionsButton.Click += new EventHandler(this.u_permissionsButton_Click);
            // 
            // u_closeButton
            // 
            resources.ApplyResources(this.u_closeButton, "u_closeButton");
            this.u_closeButton.DialogResult = DialogResult.Cancel;
            this.u_closeButton.Name = "u_closeButton";
            this.u_closeButton.UseVisualStyleBackColor = true;
            // 
            // u_strings
            // 
            this.u_strings["FailedReadPermissionsText"] = resources.GetString("FailedReadPermissionsText");
            this.u_strings["FailedReadPermissionsTitle"] = resources.GetString("FailedReadPermissionsTitle");
            // 
            // FolderSelectDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.u_closeButton;
            this.Controls.Add(this.u_closeButton);
            this.Controls.Add(this.u_permissionsButton);
            this.Controls.Add(this.u_folderTree);
            this.Controls.Add(this.u_linkLabel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderSelectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.ResumeLayout(false);
        }
    }

    [SuppressUTOnClass(UTTypes.ResourceDesigner, "")]
    class SelectSubfolderDialog : Form
    {
        public SelectSubfolderDialog()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(button1, button2, button3);
        }

        public SelectSubfolderDialog(string message) : this()
        {
            // The caller's message replaces the label text. The label is multi-line so longer text
            // can wrap.
            label1.UText = message;
        }

        private System.ComponentModel.IContainer components;
        private TLabel label1;
        private Button button1;
        private Button button2;
        private Button button3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons one to three close the dialog with Yes, No and Cancel. The third is the
        /// CancelButton, so Esc also gives Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSubfolderDialog));
            this.label1 = new TLabel();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = DialogResult.Yes;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.DialogResult = DialogResult.No;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.DialogResult = DialogResult.Cancel;
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // SelectSubfolderDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectSubfolderDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.ResumeLayout(false);
        }
    }
}
