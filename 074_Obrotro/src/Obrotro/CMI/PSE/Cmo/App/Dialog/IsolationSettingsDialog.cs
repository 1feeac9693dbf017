/*
 * Dialog for choosing an isolation environment from a tree and, optionally, an installed isolated
 * application inside it, exposing the chosen application's quoted command line, working directory
 * and icon to the caller. When shown, it loads the tree from the model and sorts it with itself as
 * comparer. It then reselects the initial environment and application. Selecting a tree node
 * refills the application combo box, and EnableControls switches dependent controls on in a
 * cascade. Tree nodes whose Tag is null or zero count as folders. The New button creates an
 * environment through COM, stores its uid as the initial selection, and reruns the Shown handler
 * to reload the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using Obrotro.CMI.PSE.Core.Classes;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.MfcomClient;
using MetaFrameCOM;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;

namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    /// <summary>
    /// Implements IComparer so the dialog itself can be assigned as the tree's TreeViewNodeSorter.
    /// </summary>
    internal class IsolationSettingsDialog : Form, IComparer
    {
        #region Constants

        /// <summary>
        /// Text of the designer's placeholder root node and the first segment of every path built
        /// by SelectedDN.
        /// </summary>
        const string s_TopDN = "Isolation Environments";

        #endregion

        #region Fields
      
        private AppDataModel m_model;
        /// <summary>
        /// Application whose default arguments were last put into the arguments box, used to tell
        /// default text apart from text the user typed.
        /// </summary>
        private IsolatedApp m_oldSelectedApp;
        private Int64 m_initialApp;
        /// <summary>
        /// Zero means no initial environment; u_newButton_Click overwrites this with the new
        /// environment's uid so the reload selects it.
        /// </summary>
        private Int64 m_initialAie;

        #endregion

        #region Constructors
        public IsolationSettingsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The model must be set before the dialog is shown, since the Shown handler reads the tree
        /// from it; commandLine goes through the CommandLine setter only to prefill the arguments
        /// box.
        /// </summary>
        public IsolationSettingsDialog(AppDataModel model, Int64 selectedAie, Int64 selectedApp, string commandLine)
            : this()
        {
            m_model = model;         
            m_initialAie = selectedAie;
            m_initialApp = selectedApp;
            this.CommandLine = commandLine;
        }

        #endregion

        #region  Properties

        /// <summary>
        /// Zero when nothing is selected or the selected node is a folder; OK is enabled only for a
        /// non-zero value.
        /// </summary>
        public Int64 SelectedUid
        {
            get
            {
                return UidFromNode(u_tree.SelectedNode);
            }
        }

        /// <summary>
        /// Reads Text of the selected node directly, so callers need a node to be selected.
        /// </summary>
        public string SelectedName
        {
            get
            {
                return NameFromNode(u_tree.SelectedNode);
            }
        }
        public IsolatedApp SelectedApp
        {
            get
            {
                // An unchecked box means no application even if the combo box still holds a
                // selection.
                if (!u_useInstalledCB.Checked)
                    return null;
                return (IsolatedApp)u_installedBox.SelectedItem;
            }
        }

        public Int64 SelectedAppUid
        {
            get
            {
                Int64 selectedAppUid = 0;
                if( SelectedApp != null ) selectedAppUid = SelectedApp.Uid;
                return selectedAppUid;
            }
        }

        public string CommandLine
        {
            get
            {
                if( SelectedApp == null ) return string.Empty;

                // Example: application command line C:\App\a.exe with arguments -x gives
                // "C:\App\a.exe" -x wrapped in quotes around the path; with empty arguments the
                // result keeps the trailing space.
                return '"' + SelectedApp.CommandLine + "\" " + u_argumentsBox.Text;
            }
            
            set
            {
                string arguments = string.Empty;
                
                //To remove application name from command line and display only arguments
                if (value.StartsWith("\""))
                {
                    // Skips the closing quote and the single character after it. For "C:\x.exe" -a
                    // b with quotes at 0 and 9, index is 11 and the arguments are -a b. With no
                    // closing quote, IndexOf gives -1 and index 1 fails the test. A value not
                    // starting with a quote also leaves the arguments empty.
                    int index = value.IndexOf("\"", 1) + 2;

                    if (index > 1 && index < value.Length)
                    {
                        arguments = value.Substring(index);
                    }
                }

                this.u_argumentsBox.Text = arguments;
            }
        }

        public string WorkingDirectory
        {
            get
            {
                string workingDirectory = string.Empty;
                if( this.SelectedApp != null ) workingDirectory = SelectedApp.WorkingDirectory;
                return workingDirectory;
            }
        }

        public Image AppIcon
        {
            get
            {
                Image appIcon = null;
                if( this.SelectedApp != null ) appIcon = this.SelectedApp.Icon;
                return appIcon;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Depth-first search that selects and stops at the first node with the wanted uid,
        /// descending only into folder nodes; setting SelectedNode raises AfterSelect, which fills
        /// the combo box.
        /// </summary>
        private bool SetInitialTreeSelection(TreeNode parent, Int64 uid)
        {
            // for each child node
            foreach (TreeNode child in parent.Nodes)
            {
                // is it the initial aie?
                Int64 childUid = UidFromNode(child);
                if (childUid == uid)
                {
                    // mark it
                    u_tree.SelectedNode = child;
                    return true;
                }

                // is it a folder?
                if (childUid == 0)
                {
                    // descend
                    if (SetInitialTreeSelection(child, uid)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// If no item matches, the checkbox and the combo selection are left as they were.
        /// </summary>
        private void SetInitialAppSelection(Int64 appUid)
        {
            // look for selection
            foreach (IsolatedApp app in this.u_installedBox.Items)
            {
                if (app.Uid.Equals(appUid))
                {
                    // got it
                    this.u_useInstalledCB.Checked = true;
                    this.u_installedBox.SelectedItem = app;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the combo box for the environment with this uid and reconciles the arguments
        /// box through the selection handler.
        /// </summary>
        private void FillAppBox(Int64 uid)
        {
            this.u_installedBox.Items.Clear();

            // With the items cleared, SelectedItem is null, so the handler forgets the previous
            // application and clears its default arguments.
            if (uid == 0)
            {
                // folder
                this.u_installedBox_SelectedIndexChanged(null, null);
                return;
            }

          
            try
            {
                this.u_installedBox.Items.AddRange(new List<IsolatedApp>(m_model.AppsForAie(uid)).ToArray());
            }
            catch (System.Exception ex)
            {
                // A read failure is shown to the user and the dialog carries on with an empty
                // list.
                PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    this,
                    ex,
                    ResString.Get(PSESubsystem.PSE, "$ErrorReadIsolatedApps"),
                    ResString.GetGlobal("$ProductSuiteName"));
            }

            if( u_installedBox.Items.Count > 0)
            {
                // After Clear the index is -1, so this raises the selection handler; the explicit
                // call below runs it again, which clears and refills the same default arguments.
                this.u_installedBox.SelectedIndex = 0;
            }
            else
            {
                // can't check if no application to select
                this.u_useInstalledCB.Checked = false;
            }

            this.u_installedBox_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Each control depends on the previous condition: OK needs an environment, the checkbox
        /// also needs at least one application, and the combo box and argument controls also need
        /// the box checked.
        /// </summary>
        private void EnableControls()
        {
            bool enabled = (this.SelectedUid != 0);
            this.u_okButton.Enabled = enabled;

            enabled = (enabled && u_installedBox.Items.Count > 0);
            this.u_useInstalledCB.Enabled = enabled;

            enabled = (enabled && u_useInstalledCB.Checked);
            this.u_installedBox.Enabled = enabled;
            this.u_installedLbl.Enabled = enabled;
            this.u_commandLineLbl.Enabled = enabled;
            this.u_argumentsBox.Enabled = enabled;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Tag is expected to hold a boxed long; a null node or null Tag gives 0, which the dialog
        /// treats as a folder.
        /// </summary>
        static long UidFromNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                return (long)node.Tag;
            }
            return 0;
        }

        static string NameFromNode(TreeNode node)
        {
            return node.Text;
        }

        #endregion

        #region Accessors

        // contruct path (DN) from the root down to the selected node
        string SelectedDN
        {
            // Builds the container path for a new environment. With root, folder Dept and selected
            // environment Env1 (ImageIndex 1), Env1 is skipped, Dept is inserted and then the '/'
            // and s_TopDN, giving Isolation Environments/Dept. Selecting Dept itself (ImageIndex
            // 0) gives the same path. The root gives s_TopDN even though its displayed text is
            // replaced on load.
            get
            {
                StringBuilder dn = new StringBuilder();

                TreeNode node = u_tree.SelectedNode;
                if (node == null)
                {
                    return s_TopDN;
                }

                if (node.Parent == null)
                {
                    return s_TopDN;
                }
                if (node.ImageIndex == 0)
                {
                    // append last container
                    dn.Append(node.Text);
                }
                while (node.Parent != null)
                {
                    if (dn.Length > 0)
                    {
                        dn.Insert(0, '/');
                    }
                    node = node.Parent;
                    if (node.Parent == null)
                    {
                        // top level
                        dn.Insert(0, s_TopDN);
                    }
                    else
                    {
                        // append parent name
                        dn.Insert(0, node.Text);
                    }
                }
                return dn.ToString();
            }
        }

        #endregion

        #region IComparer

        // custom comparer to sort folder containers alphabetically first, then sort AIE nodes alphabetically
        public int Compare(object x, object y)
        {
            // Null nodes sort first. Otherwise lower ImageIndex comes first, so folders (0)
            // precede environments (1), and ties fall back to culture-sensitive Text order.
            TreeNode taskA = x as TreeNode;
            TreeNode taskB = y as TreeNode;

            // If x is null and y is not
            if (taskA == null && taskB != null)
                return -1; // ... y is greater

            // If x is null and y is null, they're
            // equal.
            if (taskA == null && taskB == null)
                return 0; // ... x is equal to y

            // If x is not null and y is null, x is greater.
            if (taskB == null)
                return 1; // ... x is greater

            int diff = taskA.ImageIndex - taskB.ImageIndex;
            if (diff != 0)
                return diff;

            return taskA.Text.CompareTo(taskB.Text);
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Also called after creating an environment to reload everything; if reading the tree
        /// throws, the existing nodes stay, so Nodes[0] still exists below.
        /// </summary>
        private void IsolationSettingsDialog_Shown(object sender, EventArgs args)
        {
            Cursor.Current = Cursors.WaitCursor;
            
            // read farm isolation subtree
            try
            {
                TreeNode root = m_model.IsolationEnvironmentTree;
                root.Text = ResString.Get(PSESubsystem.Isolation, "$FolderAIE");
                u_tree.Nodes.Clear();
                u_tree.Nodes.Add(root);
            }
            catch (System.Exception ex)
            {
                PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    this,
                    ex,
                    ResString.Get(PSESubsystem.PSE, "$ErrorReadIsolationEnvironments"), 
                    ResString.GetGlobal("$ProductSuiteName"));
            }
            

            // custom sort folders first
            u_tree.TreeViewNodeSorter = this;
            // Sorting happens before selection so the selected node and scroll position refer to
            // the final order.
            u_tree.Sort();

            // set selection
            if (m_initialAie != 0 && SetInitialTreeSelection(u_tree.Nodes[0], m_initialAie))
            {
                // Runs only after the environment node was selected, because that selection's
                // AfterSelect has already filled the combo box being searched.
                SetInitialAppSelection(m_initialApp);
            }
                        
            if (u_tree.SelectedNode == null)
            {
                // Falls back to the root; selecting it raises AfterSelect, which clears the combo
                // box because the root is a folder.
                u_tree.SelectedNode = u_tree.Nodes[0];
            }
          
            // ensure tree root node expansion 
            u_tree.Nodes[0].Expand();
            u_tree.SelectedNode.EnsureVisible(); // set scroll position to make initial selection as visible as it can

            Cursor.Current = Cursors.Default;
        }


        private void u_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // FillAppBox must run first because EnableControls depends on the item count it
            // produces.
            this.FillAppBox(this.SelectedUid);
            this.EnableControls();
        }
 

        private void u_useInstalledCB_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableControls();
        }

        /// <summary>
        /// Example: application A with defaults -x leaves -x in the box. Switching to B with -y
        /// finds the text equal to A's defaults, clears it and fills -y. Text the user typed, such
        /// as -z, is kept.
        /// </summary>
        private void u_installedBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // don't override custom arg entry
            if( this.m_oldSelectedApp != null && 
                this.u_argumentsBox.Text.Equals( this.m_oldSelectedApp.Arguments ))
            {
                this.u_argumentsBox.Text = string.Empty;
            }

            this.m_oldSelectedApp = (IsolatedApp)this.u_installedBox.SelectedItem;

            if (this.u_argumentsBox.Text.Length == 0 && this.m_oldSelectedApp != null)
            {
                this.u_argumentsBox.Text = this.m_oldSelectedApp.Arguments;
            }
        }

        private void u_newButton_Click(object sender, EventArgs e)
        {
            TextEntryBoxModel m = new TextEntryBoxModel(
                ResString.Get(PSESubsystem.PSE, "$NewIsolationEnvironment"),
                ResString.Get(PSESubsystem.PSE, "$NewIsolationEnvironmentName"),
                string.Empty,
                true);
            using( TextEntryBox box = new TextEntryBox( m ) )
            {
                // Cancelling the name prompt leaves the tree unchanged.
                if (box.Display( this ) != DialogResult.OK)
                    return;
            }

            string isolationEnvironmentName = m.Text;

            try
            {
                TreeNode parent = u_tree.SelectedNode;

                if (parent == null)
                {
                    parent = u_tree.Nodes[0];
                }

                // If an environment node is selected, its parent folder is the container checked
                // for duplicates, matching the container SelectedDN computes.
                if (parent.ImageIndex > 0 && parent.Parent != null)
                {
                    parent = parent.Parent;
                }

                // firstly, make sure no sibling already has the given name
                foreach (TreeNode node in parent.Nodes)
                {
                    // The comparison ignores case, so Env1 and ENV1 count as the same name.
                    if (node.Text.Equals(isolationEnvironmentName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        throw new PSE.Core.Classes.PseException(ResString.Get(PSESubsystem.PSE, "$AIEAlreadyExists"));
                    }
                }

                // secondly, if AIE with given name does not already exist, create it in the selected container
                using (ComMgr mgr = new ComMgr())
                {
                    // The environment is created under SelectedDN and saved. Its uid then becomes
                    // the initial selection for the reload below.
                    IMetaFrameAIE2 aie = m_model.Farm.ComFactory.CreateIsolationEnvironment(mgr, isolationEnvironmentName, this.SelectedDN);
                    aie.SaveData();
                    m_initialAie = m_model.Farm.ComFactory.GetIsolationEnvironmentUid( mgr, aie ).ID64;
                }
            }
            catch( System.Exception ex )
            {
                PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    this,
                    ex,
                    ResString.Get(PSESubsystem.PSE, "$FailedCreateAIEText"),
                    ResString.Get(PSESubsystem.PSE, "$FailedCreateAIETitle"));
                // On failure the error is shown and the tree is not reloaded.
                return;
            }

            // Reuses the load logic, which rebuilds, sorts and selects the new environment through
            // m_initialAie.
            IsolationSettingsDialog_Shown( null, null );

            u_tree.Focus();
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView u_tree;
        private System.Windows.Forms.CheckBox u_useInstalledCB;
        private System.Windows.Forms.Label u_installedLbl;
        private System.Windows.Forms.ComboBox u_installedBox;
        private System.Windows.Forms.Label u_commandLineLbl;
        private System.Windows.Forms.TextBox u_argumentsBox;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;
        private System.Windows.Forms.ImageList u_icons;
        private System.Windows.Forms.Button u_newButton;

        /// <summary>
        /// Disposes the designer container, which owns the image list, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The single placeholder root node added here is replaced when the Shown handler loads the
        /// real tree; image index 0 is the folder icon and 1 the environment icon, matching the
        /// comparer and SelectedDN.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IsolationSettingsDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.u_tree = new System.Windows.Forms.TreeView();
            this.u_icons = new System.Windows.Forms.ImageList(this.components);
            this.u_useInstalledCB = new System.Windows.Forms.CheckBox();
            this.u_installedLbl = new System.Windows.Forms.Label();
            this.u_installedBox = new System.Windows.Forms.ComboBox();
            this.u_commandLineLbl = new System.Windows.Forms.Label();
            this.u_argumentsBox = new System.Windows.Forms.TextBox();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_newButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_tree
            // 
            resources.ApplyResources(this.u_tree, "u_tree");
            this.u_tree.HideSelection = false;
            this.u_tree.ImageList = this.u_icons;
            this.u_tree.Name = "u_tree";
            this.u_tree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                new System.Windows.Forms.TreeNode(s_TopDN)});
            this.u_tree.PathSeparator = "/";
            this.u_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.u_tree_AfterSelect);
            // 
            // u_icons
            // 
            this.u_icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_icons.ImageStream")));
            this.u_icons.TransparentColor = System.Drawing.Color.Transparent;
            this.u_icons.Images.SetKeyName(0, "005_ACSII_AIEFolder_h256_16.ico");
            this.u_icons.Images.SetKeyName(1, "005_ACSII_AIE_h256_16.ico");
            // 
            // u_useInstalledCB
            // 
            resources.ApplyResources(this.u_useInstalledCB, "u_useInstalledCB");
            this.u_useInstalledCB.Name = "u_useInstalledCB";
            this.u_useInstalledCB.UseVisualStyleBackColor = true;
            this.u_useInstalledCB.CheckedChanged += new System.EventHandler(this.u_useInstalledCB_CheckedChanged);
            // 
            // u_installedLbl
            // 
            resources.ApplyResources(this.u_installedLbl, "u_installedLbl");
            this.u_installedLbl.Name = "u_installedLbl";
            // 
            // u_installedBox
            // 
            resources.ApplyResources(this.u_installedBox, "u_installedBox");
            this.u_installedBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_installedBox.FormattingEnabled = true;
            this.u_installedBox.Name = "u_installedBox";
            this.u_installedBox.SelectedIndexChanged += new System.EventHandler(this.u_installedBox_SelectedIndexChanged);
            // 
            // u_commandLineLbl
            // 
            resources.ApplyResources(this.u_commandLineLbl, "u_commandLineLbl");
            this.u_commandLineLbl.Name = "u_commandLineLbl";
            // 
            // u_argumentsBox
            // 
            resources.ApplyResources(this.u_argumentsBox, "u_argumentsBox");
            this.u_argumentsBox.Name = "u_argumentsBox";
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.UseVisualStyleBackColor = true;
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.UseVisualStyleBackColor = true;
            // 
            // u_newButton
            // 
            resources.ApplyResources(this.u_newButton, "u_newButton");
            this.u_newButton.Name = "u_newButton";
            this.u_newButton.UseVisualStyleBackColor = true;
            this.u_newButton.Click += new System.EventHandler(this.u_newButton_Click);
            // 
            // IsolationSettingsDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_newButton);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_argumentsBox);
            this.Controls.Add(this.u_commandLineLbl);
            this.Controls.Add(this.u_installedBox);
            this.Controls.Add(this.u_installedLbl);
            this.Controls.Add(this.u_useInstalledCB);
            this.Controls.Add(this.u_tree);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IsolationSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Shown += new System.EventHandler(this.IsolationSettingsDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
