/*
 * A property page that edits the farm's virtual IP ranges as a tree. Each root node holds a
 * VirtualIPRange in its Tag and has child nodes for the servers assigned to it, each showing the
 * server name and its address count. CreateBindings fills the tree from the model and binds only
 * the logging checkbox. The add, edit, remove and servers buttons change the tree and set IsDirty,
 * and PostSyncValidate copies the root node Tags back into the model when the page is dirty.
 * Between load and save, the node Tags are the page's working copy of the ranges.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm.Dialogs;
using Obrotro.CMI.PSE.Cmo.Server;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Resources;

using Obrotro.CMI.PSE.Interfaces;

using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;

using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.ServiceManager;


namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    internal class VirtualIPAddressPage 
        : ValidatingPageBase
    {
        #region '  Constructors  '

        /// <summary>
        /// Constructor
        /// </summary>
        public VirtualIPAddressPage() 
            : base("PSE:VIP:Address")
        {
            InitializeComponent();

            // The warning icon goes into pictureBox1 next to the descriptive label.
            pictureBox1.Image = Services.ResIcon.GetCachedImage(IconId.Warning, IconType.Small);

            // The order of these three adds fixes the image indices used by the tree nodes: 0 for
            // a range, 1 for a server with VIP enabled, 2 for a server without it.
            u_treeImageList.Images.Add(Services.ResIcon.GetCachedImage(IconId.IPRange, IconType.Small, IconColorDepth.Color_16_Bit));
            u_treeImageList.Images.Add(Services.ResIcon.GetCachedImage(IconId.Server, IconType.Small, IconColorDepth.Color_16_Bit));
            u_treeImageList.Images.Add(Services.ResIcon.GetCachedImage(IconId.ServerError, IconType.Small, IconColorDepth.Color_16_Bit));
        }

        #endregion '  Constructors  '


        #region "  Methods  "

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if(dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // A model that cannot edit settings gets no page, and the licensing check is then
            // skipped.
            if (((IUseFarmSettings)dataModel).CanEditSettings == false)
            {
                return false;
            }

            // The page is offered only where the virtual IP address feature is licensed for the
            // model.
            return Utils.LicensableFeature.VirtualIPAddress.IsSupportedOn(dataModel);
        }

        // public method of the base class, can be overwritten from derived classes,
        // this method is called when it's time to create the binding of control with 
        // his corresponding controls property in the data model
        // Input : none
        // Output: Pointer of type DataSourceBinding to object create by CreateBindings
        protected override DataSourceBindings CreateBindings()
        {
            // Assumes the page is bound to a FarmPropertyModel; any other model type makes this
            // cast throw.
            FarmPropertyModel farmModel = ((FarmPropertyModel)DataModel);

            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));
            
            // The logging checkbox is the only real binding; the ranges are loaded into the tree
            // by hand and written back in PostSyncValidate.
            bindings.Add("VirtualIPLoggingEnabled",         u_logging, "Checked");

            // Each range becomes a root node with image 0 and keeps the range object in its Tag,
            // which is where Ranges later reads it back from.
            foreach (VirtualIPRange ipRange in farmModel.VirtualIPRanges)
            {
                TreeNode rangeNode = new TreeNode(ipRange.ToString(), 0, 0);
                rangeNode.Tag = ipRange;
                foreach (string serverName in ipRange.ServerNames)
                {
                    // A server name that the farm lookup cannot resolve yields null and gets no
                    // child node, so the tree can list fewer servers than the range names.
                    ServerCmo server = farmModel.Farm.Servers[serverName];
                    if (server != null)
                    {
                        // For example, a server "A" with VIP enabled and 3 addresses in the range
                        // shows as "A (3)" with image 1; the same server with VIP disabled uses
                        // image 2.
                        int serverImage = server.EnableVIPForServer ? 1 : 2;
                        rangeNode.Nodes.Add(new TreeNode(serverName + " (" + ipRange.GetAddressCountFor(serverName).ToString(CultureInfo.CurrentCulture) + ")", serverImage, serverImage));
                    }
                }
                u_tree.Nodes.Add(rangeNode);
                rangeNode.Expand();
            }

            // Selecting the first range raises AfterSelect, which runs EnableButtons; with an
            // empty tree the buttons keep their designer state.
            if (u_tree.Nodes.Count > 0)
            {
                u_tree.SelectedNode = u_tree.Nodes[0];
            }

            return bindings;
        }

        protected override bool PostSyncValidate()
        {
            // The model is replaced only after an edit on this page; otherwise its existing range
            // collection is left untouched.
            if (IsDirty == true)
            {
                FarmPropertyModel farmModel = ((FarmPropertyModel)DataModel);
                // The model gets a new read-only collection of the root node Tags, in tree order.
                farmModel.VirtualIPRanges = new ReadOnlyCollection<VirtualIPRange>(Ranges);                
            }

            return base.PostSyncValidate();
        }

        /// <summary>
        /// Builds a new list on each call from the top-level nodes only, so server child nodes are
        /// never included, and callers may change the list without affecting the tree.
        /// </summary>
        private List<VirtualIPRange> Ranges
        {
            get
            {
                List<VirtualIPRange> ranges = new List<VirtualIPRange>();

                foreach (TreeNode node in u_tree.Nodes)
                {
                    ranges.Add((VirtualIPRange)node.Tag);
                }

                return ranges;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion "  Methods  "


        #region "  Event handling  "

        /// <summary>
        /// Re-evaluates the range buttons whenever the selection changes, including when a server
        /// child node is selected.
        /// </summary>
        private void u_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            EnableButtons();
        }

        private void u_addButton_Click(object sender, EventArgs e)
        {
            VipRangeDialog rangeDlg = new VipRangeDialog();
            // All current ranges are passed as UsedRanges, so the dialog can check the new range
            // against them.
            rangeDlg.UsedRanges = new ReadOnlyCollection<VirtualIPRange>(Ranges);

            if (rangeDlg.ShowDialog(this) == DialogResult.OK)
            {
                VirtualIPRange ipRange = rangeDlg.IPRange;                

                TreeNode rangeNode = new TreeNode(ipRange.ToString(), 0, 0);
                rangeNode.Tag = ipRange;
                u_tree.Nodes.Add(rangeNode);

                // The new node must be selected before the servers handler runs, because that
                // handler works on SelectedNode.
                u_tree.SelectedNode = rangeNode;

                if (Services.Message.ShowConfirm(this, u_strings["AddVipServers"]))
                {
                    // The handler ignores its arguments, so null is passed for both.
                    u_serversButton_Click(null, null);
                }

                IsDirty = true;
            }
        }

        private void u_removeButton_Click(object sender, EventArgs e)
        {
            if (Services.Message.ShowConfirm(this, u_strings["ConfirmDeleteVIPRange"], Obrotro.WinFormsControls.Forms.CtxButton.Yes))
            {
                // Relies on a root node being selected, which EnableButtons guarantees by enabling
                // Remove only in that case.
                u_tree.Nodes.Remove(u_tree.SelectedNode);

                // When the last range is removed, the buttons are refreshed here, so with nothing
                // selected edit, remove and servers turn disabled.
                if (u_tree.Nodes.Count == 0)
                {
                    EnableButtons();
                }

                IsDirty = true;
            }
        }

        private void u_editRange_Click(object sender, EventArgs e)
        {
            // SelectedNode is assumed to be a root node with a range in its Tag, as EnableButtons
            // allows this button only then.
            VirtualIPRange range = (VirtualIPRange)u_tree.SelectedNode.Tag;

            VipRangeDialog rangeDlg = new VipRangeDialog();
            rangeDlg.IPRange = range;

            // Ranges returns a fresh list, so removing the edited range here leaves the tree alone
            // and keeps the dialog from comparing the range with its own old value.
            List<VirtualIPRange> rangeList = Ranges;
            rangeList.Remove(range);
            rangeDlg.UsedRanges = new ReadOnlyCollection<VirtualIPRange>(rangeList);

            if (rangeDlg.ShowDialog(this) == DialogResult.OK)
            {
                VirtualIPRange ipRange = rangeDlg.IPRange;

                // Only the root node's text and Tag are replaced; its server child nodes are left
                // as they were.
                u_tree.SelectedNode.Text = ipRange.ToString();
                u_tree.SelectedNode.Tag = ipRange;

                IsDirty = true;
            }
        }

        private void u_serversButton_Click(object sender, EventArgs e)
        {
            VipServersDialog serversDlg = new VipServersDialog();
            serversDlg.Farm = ((FarmPropertyModel)DataModel).Farm;
            // The selected range is handed in, and after OK the dialog's IPRange is read back as
            // the updated range.
            serversDlg.IPRange = (VirtualIPRange)u_tree.SelectedNode.Tag;

            if (serversDlg.ShowDialog(this) == DialogResult.OK)
            {
                TreeNode node = u_tree.SelectedNode;
                VirtualIPRange ipRange = serversDlg.IPRange;

                // The child nodes are rebuilt from the returned range in the same way as in
                // CreateBindings, so the server names and address counts shown match the new
                // assignment.
                node.Nodes.Clear();
                foreach (string serverName in ipRange.ServerNames)
                {
                    ServerCmo server = ((FarmPropertyModel)DataModel).Farm.Servers[serverName];
                    if (server != null)
                    {
                        int serverImage = server.EnableVIPForServer ? 1 : 2;
                        node.Nodes.Add(new TreeNode(serverName + " (" + ipRange.GetAddressCountFor(serverName).ToString(CultureInfo.CurrentCulture) + ")", serverImage, serverImage));
                    }
                }
                node.Expand();
                // The Tag is replaced with the dialog's range, so Ranges and PostSyncValidate pick
                // up the new server assignment.
                node.Tag = ipRange;

                IsDirty = true;
            }
        }

        private void EnableButtons()
        {
            // True only for a selected top-level node; with a server child or nothing selected,
            // all three range buttons are disabled.
            bool rootNodeSelected = u_tree.SelectedNode != null && u_tree.SelectedNode.Parent == null;
            u_editRange.Enabled = rootNodeSelected;
            u_removeButton.Enabled = rootNodeSelected;
            u_serversButton.Enabled = rootNodeSelected;
        }

        #endregion "  Event handling  "

        #region Designer Generated Code

        /// <summary>
        /// The ImageList is created with the components container, so Dispose releases it through
        /// components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualIPAddressPage));
            this.u_tree = new System.Windows.Forms.TreeView();
            this.u_treeImageList = new System.Windows.Forms.ImageList(this.components);
            this.u_addButton = new System.Windows.Forms.Button();
            this.u_removeButton = new System.Windows.Forms.Button();
            this.u_editRange = new System.Windows.Forms.Button();
            this.u_serversButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_logging = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();

            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // u_tree
            // 
            resources.ApplyResources(this.u_tree, "u_tree");
            this.u_tree.HideSelection = false;
            this.u_tree.ImageList = this.u_treeImageList;
            this.u_tree.Name = "u_tree";
            this.u_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.u_tree_AfterSelect);
            // 
            // u_treeImageList
            // 
            this.u_treeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            resources.ApplyResources(this.u_treeImageList, "u_treeImageList");
            this.u_treeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // u_addButton
            // 
            resources.ApplyResources(this.u_addButton, "u_addButton");
            this.u_addButton.Name = "u_addButton";
            this.u_addButton.UseVisualStyleBackColor = true;
            this.u_addButton.Click += new System.EventHandler(this.u_addButton_Click);
            // 
            // u_removeButton
            // 
            resources.ApplyResources(this.u_removeButton, "u_removeButton");
            this.u_removeButton.Name = "u_removeButton";
            this.u_removeButton.UseVisualStyleBackColor = true;
            this.u_removeButton.Click += new System.EventHandler(this.u_removeButton_Click);
            // 
            // u_editRange
            // 
            resources.ApplyResources(this.u_editRange, "u_editRange");
            this.u_editRange.Name = "u_editRange";
            this.u_editRange.UseVisualStyleBackColor = true;
            this.u_editRange.Click += new System.EventHandler(this.u_editRange_Click);
            // 
            // u_serversButton
            // 
            resources.ApplyResources(this.u_serversButton, "u_serversButton");
            this.u_serversButton.Name = "u_serversButton";
            this.u_serversButton.UseVisualStyleBackColor = true;
            this.u_serversButton.Click += new System.EventHandler(this.u_serversButton_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label2.MultiLine = true;
            this.label2.Name = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.TruncatedToolTipText = null;
            this.label2.UnTruncatedToolTipText = null;
            // 
            // u_logging
            // 
            resources.ApplyResources(this.u_logging, "u_logging");
            this.u_logging.Name = "u_logging";
            this.u_logging.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_strings
            // 
            this.u_strings["ConfirmDeleteVIPRange"] = resources.GetString("ConfirmDeleteVIPRange");
            this.u_strings["AddVipServers"] = resources.GetString("AddVipServers");
            // 
            // VirtualIPAddressPage
            // 
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.u_logging);
            this.Controls.Add(this.u_serversButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_removeButton);
            this.Controls.Add(this.u_tree);
            this.Controls.Add(this.u_addButton);
            this.Controls.Add(this.u_editRange);
            resources.ApplyResources(this, "$this");
            this.Name = "VirtualIPAddressPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.TreeView u_tree;
        private System.Windows.Forms.Button u_addButton;
        private System.Windows.Forms.Button u_removeButton;
        private System.Windows.Forms.Button u_editRange;
        private System.Windows.Forms.Button u_serversButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Obrotro.WinFormsControls.Forms.TLabel label2;
        private System.Windows.Forms.CheckBox u_logging;
        private System.Windows.Forms.ImageList u_treeImageList;
        /// <summary>
        /// Holds the delete and add-servers confirmation texts loaded from the resources in
        /// InitializeComponent and read by key in the button handlers.
        /// </summary>
        private StringDictionary u_strings;


        #region '  Data Members  '

        /// <summary>
        /// Container for all Controls 
        /// </summary>
        private IContainer components;

        #endregion '  Data Members  '
    }
}
