/*
 * Lets the user pick a folder in a tree built from the framework's custom view tree, give a name
 * and description, and turn an explorer node into a saved view node. Frame must be set before the
 * control loads, or the tree is never built. Valid checks the name against the chosen parent
 * folder, and CloneNode then copies or builds the target node. New folders and renames go through
 * the ViewTreeNode objects, and the tree is rebuilt after a folder is created.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.SaveAsMyView
{
	internal class SaveMyViewControl : UserControl
	{
		#region / / / : m y   c l a s s: / / / / / / / / / / / / / / / / / / / / / / / / /
		/// <summary>
		/// Pairs a tree node with its ViewTreeNode; the node shows the localised name and uses one
		/// image index for both its normal and selected states.
		/// </summary>
		private class MyTreeNode : TreeNode
		{
			private Obrotro.CMI.CmiFramework.Types.ViewTreeNode m_vtn;
			internal Obrotro.CMI.CmiFramework.Types.ViewTreeNode ViewTreeNode
			{
				get
				{
					return this.m_vtn;
				}
			}
			internal MyTreeNode(Obrotro.CMI.CmiFramework.Types.ViewTreeNode vtn, int indx) : base(vtn.LocalisedName, indx, indx)
			{
				m_vtn = vtn;
			}
		}

		#endregion

		private System.Windows.Forms.TreeView u_myViewTree;
		private System.Windows.Forms.TextBox u_viewDescription;
		private System.Windows.Forms.TextBox u_viewName;
		private System.Windows.Forms.Button u_newFolder;
		private System.Windows.Forms.Label u_locationLbl;
		private System.Windows.Forms.Label u_descriptionLbl;
		private System.Windows.Forms.Label u_nameLbl;
		private System.Windows.Forms.ContextMenu u_contextMenu;
		private System.Windows.Forms.MenuItem u_newFolderItem;
		private System.Windows.Forms.MenuItem u_renameItem;
		private System.Windows.Forms.ImageList u_imageList;
		private System.ComponentModel.IContainer components;


		#region  / / / : t o p   l e v e l : / / / / / / / / / / / / / / / / / / / / / / /

		public SaveMyViewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Read without a null check by BuildMyViewTree, CloneNode and CreateNewExplorerNode, so it
		/// has to be assigned before any of them run.
		/// </summary>
		private Obrotro.CMI.CmiFramework.Types.IFrame m_frame;
		public Obrotro.CMI.CmiFramework.Types.IFrame Frame
		{
			set
			{
				m_frame = value;
			}
		}

		public string ViewName
		{
			get
			{
				return this.u_viewName.Text;
			}
			set
			{
				this.u_viewName.Text = value;
			}
		}

		public string ViewDescription
		{
			get
			{
				return this.u_viewDescription.Text;
			}
		}

		
		/// <summary>
		/// Searches depth-first from the top node and selects the first node whose ViewTreeNode is
		/// the given one, without starting an edit; if nothing matches, the selection stays as it
		/// was.
		/// </summary>
		public Obrotro.CMI.CmiFramework.Types.ViewTreeNode SelectedNode
		{
			set
			{
				SelectMyViewTreeNode((MyTreeNode)this.u_myViewTree.TopNode, value, false);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SaveMyViewControl));
			this.u_myViewTree = new System.Windows.Forms.TreeView();
			this.u_contextMenu = new System.Windows.Forms.ContextMenu();
			this.u_newFolderItem = new System.Windows.Forms.MenuItem();
			this.u_renameItem = new System.Windows.Forms.MenuItem();
			this.u_imageList = new System.Windows.Forms.ImageList(this.components);
			this.u_viewDescription = new System.Windows.Forms.TextBox();
			this.u_viewName = new System.Windows.Forms.TextBox();
			this.u_newFolder = new System.Windows.Forms.Button();
			this.u_locationLbl = new System.Windows.Forms.Label();
			this.u_descriptionLbl = new System.Windows.Forms.Label();
			this.u_nameLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_myViewTree
			// 
			this.u_myViewTree.AccessibleDescription = resources.GetString("u_myViewTree.AccessibleDescription");
			this.u_myViewTree.AccessibleName = resources.GetString("u_myViewTree.AccessibleName");
			this.u_myViewTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_myViewTree.Anchor")));
			this.u_myViewTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_myViewTree.BackgroundImage")));
			this.u_myViewTree.ContextMenu = this.u_contextMenu;
			this.u_myViewTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_myViewTree.Dock")));
			this.u_myViewTree.Enabled = ((bool)(resources.GetObject("u_myViewTree.Enabled")));
			this.u_myViewTree.Font = ((System.Drawing.Font)(resources.GetObject("u_myViewTree.Font")));
			this.u_myViewTree.HideSelection = false;
			this.u_myViewTree.ImageIndex = ((int)(resources.GetObject("u_myViewTree.ImageIndex")));
			this.u_myViewTree.ImageList = this.u_imageList;
			this.u_myViewTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_myViewTree.ImeMode")));
			this.u_myViewTree.Indent = ((int)(resources.GetObject("u_myViewTree.Indent")));
			this.u_myViewTree.ItemHeight = ((int)(resources.GetObject("u_myViewTree.ItemHeight")));
			this.u_myViewTree.LabelEdit = true;
			this.u_myViewTree.Location = ((System.Drawing.Point)(resources.GetObject("u_myViewTree.Location")));
			this.u_myViewTree.Name = "u_myViewTree";
			this.u_myViewTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_myViewTree.RightToLeft")));
			this.u_myViewTree.SelectedImageIndex = ((int)(resources.GetObject("u_myViewTree.SelectedImageIndex")));
			this.u_myViewTree.Size = ((System.Drawing.Size)(resources.GetObject("u_myViewTree.Size")));
			this.u_myViewTree.TabIndex = ((int)(resources.GetObject("u_myViewTree.TabIndex")));
			this.u_myViewTree.Text = resources.GetString("u_myViewTree.Text");
			this.u_myViewTree.Visible = ((bool)(resources.GetObject("u_myViewTree.Visible")));
			this.u_myViewTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.u_myViewTree_AfterLabelEdit);
			this.u_myViewTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.u_myViewTree_BeforeLabelEdit);
			// 
			// u_contextMenu
			// 
			this.u_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.u_newFolderItem,
																						  this.u_renameItem});
			this.u_contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_contextMenu.RightToLeft")));
			// 
			// u_newFolderItem
			// 
			this.u_newFolderItem.Enabled = ((bool)(resources.GetObject("u_newFolderItem.Enabled")));
			this.u_newFolderItem.Index = 0;
			this.u_newFolderItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("u_newFolderItem.Shortcut")));
			this.u_newFolderItem.ShowShortcut = ((bool)(resources.GetObject("u_newFolderItem.ShowShortcut")));
			this.u_newFolderItem.Text = resources.GetString("u_newFolderItem.Text");
			this.u_newFolderItem.Visible = ((bool)(resources.GetObject("u_newFolderItem.Visible")));
			this.u_newFolderItem.Click += new System.EventHandler(this.u_newFolderItem_Click);
			// 
			// u_renameItem
			// 
			this.u_renameItem.Enabled = ((bool)(resources.GetObject("u_renameItem.Enabled")));
			this.u_renameItem.Index = 1;
			this.u_renameItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("u_renameItem.Shortcut")));
			this.u_renameItem.ShowShortcut = ((bool)(resources.GetObject("u_renameItem.ShowShortcut")));
			this.u_renameItem.Text = resources.GetString("u_renameItem.Text");
			this.u_renameItem.Visible = ((bool)(resources.GetObject("u_renameItem.Visible")));
			this.u_renameItem.Click += new System.EventHandler(this.u_renameItem_Click);
			// 
			// u_imageList
			// 
			this.u_imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("u_imageList.ImageSize")));
			this.u_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_imageList.ImageStream")));
			this.u_imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// u_viewDescription
			// 
			this.u_viewDescription.AcceptsReturn = true;
			this.u_viewDescription.AccessibleDescription = resources.GetString("u_viewDescription.AccessibleDescription");
			this.u_viewDescription.AccessibleName = resources.GetString("u_viewDescription.AccessibleName");
			this.u_viewDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_viewDescription.Anchor")));
			this.u_viewDescription.AutoSize = ((bool)(resources.GetObject("u_viewDescription.AutoSize")));
			this.u_viewDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_viewDescription.BackgroundImage")));
			this.u_viewDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_viewDescription.Dock")));
			this.u_viewDescription.Enabled = ((bool)(resources.GetObject("u_viewDescription.Enabled")));
			this.u_viewDescription.Font = ((System.Drawing.Font)(resources.GetObject("u_viewDescription.Font")));
			this.u_viewDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_viewDescription.ImeMode")));
			this.u_viewDescription.Location = ((System.Drawing.Point)(resources.GetObject("u_viewDescription.Location")));
			this.u_viewDescription.MaxLength = ((int)(resources.GetObject("u_viewDescription.MaxLength")));
			this.u_viewDescription.Multiline = ((bool)(resources.GetObject("u_viewDescription.Multiline")));
			this.u_viewDescription.Name = "u_viewDescription";
			this.u_viewDescription.PasswordChar = ((char)(resources.GetObject("u_viewDescription.PasswordChar")));
			this.u_viewDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_viewDescription.RightToLeft")));
			this.u_viewDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_viewDescription.ScrollBars")));
			this.u_viewDescription.Size = ((System.Drawing.Size)(resources.GetObject("u_viewDescription.Size")));
			this.u_viewDescription.TabIndex = ((int)(resources.GetObject("u_viewDescription.TabIndex")));
			this.u_viewDescription.Text = resources.GetString("u_viewDescription.Text");
			this.u_viewDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_viewDescription.TextAlign")));
			this.u_viewDescription.Visible = ((bool)(resources.GetObject("u_viewDescription.Visible")));
			this.u_viewDescription.WordWrap = ((bool)(resources.GetObject("u_viewDescription.WordWrap")));
			// 
			// u_viewName
			// 
			this.u_viewName.AccessibleDescription = resources.GetString("u_viewName.AccessibleDescription");
			this.u_viewName.AccessibleName = resources.GetString("u_viewName.AccessibleName");
			this.u_viewName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_viewName.Anchor")));
			this.u_viewName.AutoSize = ((bool)(resources.GetObject("u_viewName.AutoSize")));
			this.u_viewName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_viewName.BackgroundImage")));
			this.u_viewName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_viewName.Dock")));
			this.u_viewName.Enabled = ((bool)(resources.GetObject("u_viewName.Enabled")));
			this.u_viewName.Font = ((System.Drawing.Font)(resources.GetObject("u_viewName.Font")));
			this.u_viewName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_viewName.ImeMode")));
			this.u_viewName.Location = ((System.Drawing.Point)(resources.GetObject("u_viewName.Location")));
			this.u_viewName.MaxLength = ((int)(resources.GetObject("u_viewName.MaxLength")));
			this.u_viewName.Multiline = ((bool)(resources.GetObject("u_viewName.Multiline")));
			this.u_viewName.Name = "u_viewName";
			this.u_viewName.PasswordChar = ((char)(resources.GetObject("u_viewName.PasswordChar")));
			this.u_viewName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_viewName.RightToLeft")));
			this.u_viewName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_viewName.ScrollBars")));
			this.u_viewName.Size = ((System.Drawing.Size)(resources.GetObject("u_viewName.Size")));
			this.u_viewName.TabIndex = ((int)(resources.GetObject("u_viewName.TabIndex")));
			this.u_viewName.Text = resources.GetString("u_viewName.Text");
			this.u_viewName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_viewName.TextAlign")));
			this.u_viewName.Visible = ((bool)(resources.GetObject("u_viewName.Visible")));
			this.u_viewName.WordWrap = ((bool)(resources.GetObject("u_viewName.WordWrap")));
			// 
			// u_newFolder
			// 
			this.u_newFolder.AccessibleDescription = resources.GetString("u_newFolder.AccessibleDescription");
			this.u_newFolder.AccessibleName = resources.GetString("u_newFolder.AccessibleName");
			this.u_newFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_newFolder.Anchor")));
			this.u_newFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_newFolder.BackgroundImage")));
			this.u_newFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_newFolder.Dock")));
			this.u_newFolder.Enabled = ((bool)(resources.GetObject("u_newFolder.Enabled")));
			this.u_newFolder.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_newFolder.FlatStyle")));
			this.u_newFolder.Font = ((System.Drawing.Font)(resources.GetObject("u_newFolder.Font")));
			this.u_newFolder.Image = ((System.Drawing.Image)(resources.GetObject("u_newFolder.Image")));
			this.u_newFolder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_newFolder.ImageAlign")));
			this.u_newFolder.ImageIndex = ((int)(resources.GetObject("u_newFolder.ImageIndex")));
			this.u_newFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_newFolder.ImeMode")));
			this.u_newFolder.Location = ((System.Drawing.Point)(resources.GetObject("u_newFolder.Location")));
			this.u_newFolder.Name = "u_newFolder";
			this.u_newFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_newFolder.RightToLeft")));
			this.u_newFolder.Size = ((System.Drawing.Size)(resources.GetObject("u_newFolder.Size")));
			this.u_newFolder.TabIndex = ((int)(resources.GetObject("u_newFolder.TabIndex")));
			this.u_newFolder.Text = resources.GetString("u_newFolder.Text");
			this.u_newFolder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_newFolder.TextAlign")));
			this.u_newFolder.Visible = ((bool)(resources.GetObject("u_newFolder.Visible")));
			this.u_newFolder.Click += new System.EventHandler(this.u_newFolder_Click);
			// 
			// u_locationLbl
			// 
			this.u_locationLbl.AccessibleDescription = resources.GetString("u_locationLbl.AccessibleDescription");
			this.u_locationLbl.AccessibleName = resources.GetString("u_locationLbl.AccessibleName");
			this.u_locationLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_locationLbl.Anchor")));
			this.u_locationLbl.AutoSize = ((bool)(resources.GetObject("u_locationLbl.AutoSize")));
			this.u_locationLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_locationLbl.Dock")));
			this.u_locationLbl.Enabled = ((bool)(resources.GetObject("u_locationLbl.Enabled")));
			this.u_locationLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_locationLbl.Font")));
			this.u_locationLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_locationLbl.Image")));
			this.u_locationLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_locationLbl.ImageAlign")));
			this.u_locationLbl.ImageIndex = ((int)(resources.GetObject("u_locationLbl.ImageIndex")));
			this.u_locationLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_locationLbl.ImeMode")));
			this.u_locationLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_locationLbl.Location")));
			this.u_locationLbl.Name = "u_locationLbl";
			this.u_locationLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_locationLbl.RightToLeft")));
			this.u_locationLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_locationLbl.Size")));
			this.u_locationLbl.TabIndex = ((int)(resources.GetObject("u_locationLbl.TabIndex")));
			this.u_locationLbl.Text = resources.GetString("u_locationLbl.Text");
			this.u_locationLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_locationLbl.TextAlign")));
			this.u_locationLbl.Visible = ((bool)(resources.GetObject("u_locationLbl.Visible")));
			// 
			// u_descriptionLbl
			// 
			this.u_descriptionLbl.AccessibleDescription = resources.GetString("u_descriptionLbl.AccessibleDescription");
			this.u_descriptionLbl.AccessibleName = resources.GetString("u_descriptionLbl.AccessibleName");
			this.u_descriptionLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionLbl.Anchor")));
			this.u_descriptionLbl.AutoSize = ((bool)(resources.GetObject("u_descriptionLbl.AutoSize")));
			this.u_descriptionLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionLbl.Dock")));
			this.u_descriptionLbl.Enabled = ((bool)(resources.GetObject("u_descriptionLbl.Enabled")));
			this.u_descriptionLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionLbl.Font")));
			this.u_descriptionLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_descriptionLbl.Image")));
			this.u_descriptionLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLbl.ImageAlign")));
			this.u_descriptionLbl.ImageIndex = ((int)(resources.GetObject("u_descriptionLbl.ImageIndex")));
			this.u_descriptionLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionLbl.ImeMode")));
			this.u_descriptionLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionLbl.Location")));
			this.u_descriptionLbl.Name = "u_descriptionLbl";
			this.u_descriptionLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionLbl.RightToLeft")));
			this.u_descriptionLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionLbl.Size")));
			this.u_descriptionLbl.TabIndex = ((int)(resources.GetObject("u_descriptionLbl.TabIndex")));
			this.u_descriptionLbl.Text = resources.GetString("u_descriptionLbl.Text");
			this.u_descriptionLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLbl.TextAlign")));
			this.u_descriptionLbl.Visible = ((bool)(resources.GetObject("u_descriptionLbl.Visible")));
			// 
			// u_nameLbl
			// 
			this.u_nameLbl.AccessibleDescription = resources.GetString("u_nameLbl.AccessibleDescription");
			this.u_nameLbl.AccessibleName = resources.GetString("u_nameLbl.AccessibleName");
			this.u_nameLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_nameLbl.Anchor")));
			this.u_nameLbl.AutoSize = ((bool)(resources.GetObject("u_nameLbl.AutoSize")));
			this.u_nameLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_nameLbl.Dock")));
			this.u_nameLbl.Enabled = ((bool)(resources.GetObject("u_nameLbl.Enabled")));
			this.u_nameLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_nameLbl.Font")));
			this.u_nameLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_nameLbl.Image")));
			this.u_nameLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLbl.ImageAlign")));
			this.u_nameLbl.ImageIndex = ((int)(resources.GetObject("u_nameLbl.ImageIndex")));
			this.u_nameLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_nameLbl.ImeMode")));
			this.u_nameLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_nameLbl.Location")));
			this.u_nameLbl.Name = "u_nameLbl";
			this.u_nameLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_nameLbl.RightToLeft")));
			this.u_nameLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_nameLbl.Size")));
			this.u_nameLbl.TabIndex = ((int)(resources.GetObject("u_nameLbl.TabIndex")));
			this.u_nameLbl.Text = resources.GetString("u_nameLbl.Text");
			this.u_nameLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLbl.TextAlign")));
			this.u_nameLbl.Visible = ((bool)(resources.GetObject("u_nameLbl.Visible")));
			// 
			// SaveMyViewControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_myViewTree);
			this.Controls.Add(this.u_viewDescription);
			this.Controls.Add(this.u_viewName);
			this.Controls.Add(this.u_newFolder);
			this.Controls.Add(this.u_descriptionLbl);
			this.Controls.Add(this.u_nameLbl);
			this.Controls.Add(this.u_locationLbl);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SaveMyViewControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.SaveMyViewControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region  / / / : b e h a v i o u r : / / / / / / / / / / / / / / / / / / / / / / /

		
		/// <summary>
		/// The parent is the selected node, or the top node when nothing is selected. A blank or
		/// whitespace-only name shows the no-name error and puts focus in the name box; a name
		/// already under that parent shows the duplicate error. The untrimmed text is what gets
		/// checked for duplicates.
		/// </summary>
		public virtual bool Valid()
		{
			MyTreeNode pn = this.ParentNode();
            if (u_viewName.Text.Trim().Length > 0)
			{
				if (pn.ViewTreeNode.NameExists(pn.ViewTreeNode, null,  u_viewName.Text))
                {
					pn.ViewTreeNode.DisplayDuplicateNameError(u_viewName.Text);
					return false;
				}
				return true;
			}
			pn.ViewTreeNode.DisplayNoNameError();
			u_viewName.Select();
			return false;
		}

		/// <summary>
		/// Returns null only when the tree has no nodes, and callers use the result without
		/// checking.
		/// </summary>
		private MyTreeNode ParentNode()
		{
			MyTreeNode tn = (MyTreeNode) this.u_myViewTree.SelectedNode;
			if (tn == null) 
			{
				tn = (MyTreeNode)this.u_myViewTree.TopNode;
			}
			return tn;
		}

		/// <summary>
		/// Same fallback as ParentNode, so it also fails on an empty tree.
		/// </summary>
		public Obrotro.CMI.CmiFramework.Types.ViewTreeNode ParentViewTreeNode
		{
			get
			{
				MyTreeNode tn = (MyTreeNode) this.u_myViewTree.SelectedNode;
				if (tn == null) 
				{
					tn = (MyTreeNode)this.u_myViewTree.TopNode;
				}
				return tn.ViewTreeNode;
			}
		}

		/// <summary>
		/// A null label means the edit ended without a change. OnRename decides whether the new
		/// name is accepted. On rejection the edit is cancelled and the old name restored, and if a
		/// label was typed, editing restarts so the user can correct it.
		/// </summary>
		private void u_myViewTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			MyTreeNode tn = (MyTreeNode)e.Node;
			if (tn != null)
			{
				bool renamed = false;
				if (e.Label != null)
				{
					renamed = tn.ViewTreeNode.OnRename(e.Label);
				}
				if (renamed)
				{
					tn.ViewTreeNode.BaseLocalisedName = e.Label;
				}
				else
				{
					e.CancelEdit = true;
					e.Node.Text = tn.ViewTreeNode.LocalisedName;
					if (e.Label != null)
					{
						e.Node.BeginEdit();
					}
				}
			}
		}

		/// <summary>
		/// The root folder cannot be renamed, so any edit on the top node is cancelled at once.
		/// </summary>
		private void u_myViewTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			MyTreeNode tn = (MyTreeNode)e.Node;
			if (tn == (MyTreeNode)this.u_myViewTree.TopNode)
			{
				tn.EndEdit(true);
			}
		}

		/// <summary>
		/// The folder is created without a prompt under the selected node, or under the root. The
		/// tree is then rebuilt so it includes the new folder, and the new node is found and put
		/// into edit mode so the user can name it.
		/// </summary>
		private void u_newFolder_Click(object sender, System.EventArgs e)
		{
			MyTreeNode tn = (MyTreeNode)this.u_myViewTree.SelectedNode;
			if (tn == null) 
			{
				tn = (MyTreeNode)this.u_myViewTree.TopNode;
			}
			Obrotro.CMI.CmiFramework.Tasks.CreateMyViewFolderTask cmfTask = new Obrotro.CMI.CmiFramework.Tasks.CreateMyViewFolderTask(tn.ViewTreeNode);
			cmfTask.Activate(false); // don't prompt - just do it.
			this.BuildMyViewTree();
			this.SelectMyViewTreeNode((MyTreeNode)this.u_myViewTree.TopNode, cmfTask.CreatedViewTreeNode, true);
			this.u_myViewTree.Select();
		}

		/// <summary>
		/// Returns true at the first match so the callers' loops stop. For root → A → B with B
		/// wanted: root and A do not match, B matches, and true passes back up through A and root.
		/// </summary>
		private bool SelectMyViewTreeNode(MyTreeNode mtn, Obrotro.CMI.CmiFramework.Types.ViewTreeNode vtn, bool edit)
		{
			if (mtn != null && vtn != null)
			{
				if (mtn.ViewTreeNode == vtn)
				{
					this.u_myViewTree.SelectedNode = mtn;
                    if (edit)
                    {
                        mtn.BeginEdit();
                    }
					return true;

				} 
				foreach (MyTreeNode childTn in mtn.Nodes)
				{
					bool t = this.SelectMyViewTreeNode(childTn, vtn, edit);
					if (t) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// If getTreeNode prunes everything, the tree is left empty after the clear.
		/// </summary>
		private void BuildMyViewTree()
		{
			if (m_frame.Framework.CustomViewTree != null)
			{
				m_frame.Framework.CustomViewTree.OnExpand();
				this.u_myViewTree.Nodes.Clear();
				MyTreeNode myTn = this.getTreeNode(m_frame.Framework.CustomViewTree);
				if (myTn != null)
				{
					this.u_myViewTree.Nodes.Add(myTn);
					myTn.Expand();
				}
			}
		}

		/// <summary>
		/// Builds bottom-up and keeps a node only if it is a folder or has a kept descendant. For a
		/// root holding folder F and non-folder view V with no children: V returns null, F is kept,
		/// and root is kept with F as its only child.
		/// </summary>
		private MyTreeNode getTreeNode(Obrotro.CMI.CmiFramework.Types.ViewTreeNode vtn)
		{
			System.Collections.ArrayList tnl = new ArrayList();
			foreach (Obrotro.CMI.CmiFramework.Types.ViewTreeNode childVtn in vtn.Children)
			{
				MyTreeNode childTn = this.getTreeNode(childVtn);
				if (childTn != null)
				{
					tnl.Add(childTn);
				}
			}
			if (tnl.Count > 0 || vtn is Obrotro.CMI.CmiFramework.Types.ViewTreeFolderNode)
			{
				// The icon is appended, so Count - 1 is the index of the image just added.
				this.u_imageList.Images.Add(vtn.SmallIcon);
				int indx = this.u_imageList.Images.Count - 1;
				MyTreeNode myTn = new MyTreeNode(vtn, indx);
				foreach (MyTreeNode ctn in tnl)
				{
					myTn.Nodes.Add(ctn);
				}
				return myTn;
			}
			return null;
		}

		/// <summary>
		/// Only a selected, non-root node that is not already being edited enters edit mode.
		/// </summary>
		private void u_renameItem_Click(object sender, System.EventArgs e)
		{
			MyTreeNode tn = (MyTreeNode)this.u_myViewTree.SelectedNode;
			if (tn != null && tn != this.u_myViewTree.TopNode && !tn.IsEditing)
			{
				tn.BeginEdit();
			}
		}

		private void u_newFolderItem_Click(object sender, System.EventArgs e)
		{
			this.u_newFolder_Click(sender, e);
		}

		/// <summary>
		/// The tree takes the location label's text as its accessible name; it is built only if
		/// Frame was already set.
		/// </summary>
		private void SaveMyViewControl_Load(object sender, System.EventArgs e)
		{
			this.u_myViewTree.AccessibleName = this.u_locationLbl.Text;
			if (m_frame != null)
			{
				this.BuildMyViewTree();
			}
		}

		/// <summary>
		/// A source that is already a MyViewExplorerNode is cloned, renamed, given the new
		/// description and returned at once, so its content objects are not added again. Any other
		/// source gets a new node with a cloned column configuration, from the view or else from
		/// the global default, so the target does not share it.
		/// </summary>
		public virtual Obrotro.CMI.CmiFramework.Types.MyViewExplorerNode CloneNode(Obrotro.CMI.CmiFramework.Types.ExplorerNode source)
		{
			Obrotro.CMI.CmiFramework.Types.MyViewExplorerNode target;
			if (source is Obrotro.CMI.CmiFramework.Types.MyViewExplorerNode)
			{
				target = (Obrotro.CMI.CmiFramework.Types.MyViewExplorerNode)source.CloneView();
				target.Description = this.ViewDescription;
				target.LocalisedName = this.ViewName;
				target.MyViewsCmo.Name = this.ViewName;
				return target;
			}
			else
			{
				target = this.CreateNewExplorerNode();
				Obrotro.CMI.CmiInterface.IColumnConfig cc = m_frame.GetColumnConfigForView(source);
				if (cc == null) cc = m_frame.Framework.GlobalColMerger.DefaultColumnConfig;
				if (cc != null) target.ColumnConfiguration = (Obrotro.CMI.CmiInterface.IColumnConfig)((System.ICloneable)cc).Clone();
			}
			if (source.ContentCmos != null)
			{
				System.Collections.Hashtable ht = new Hashtable();
				Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer l_layoutHelper = m_frame.GetDisplayedView() as Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer;
				foreach (Obrotro.CMI.CmiInterface.ICmo cmo in source.ContentCmos)
				{
					// Objects are keyed by global identifier, so an identifier seen twice is added
					// once. Its key is recorded even if no global object is found for it.
					if (!cmo.IsTransient && !ht.ContainsKey(cmo.GlobalObjectIdentifier))
					{
						ht.Add(cmo.GlobalObjectIdentifier, cmo);
						Obrotro.CMI.CmiInterface.IGlobalObject go = m_frame.Framework.GetGlobalObject(cmo.GlobalObjectIdentifier);
						if (go != null)
						{
							Obrotro.CMI.CmiFramework.Types.GoglOptions gogl = new Obrotro.CMI.CmiFramework.Types.GoglOptions(go, cmo.CboType.Name, cmo.CboType.LocalisedName);
							target.ViewTreeNodeCustomisation.CollectionOfGoglOptions.Add(gogl);
							// Icon positions are recorded only when the displayed view is a
							// CmoExplorer in icon view.
							if (l_layoutHelper != null && l_layoutHelper.CmoExplorerViewType == Obrotro.CMI.CmiInterface.ICmoExplorerView.IconView)
							{
								Obrotro.CMI.CmiLib.CustomControls.Explorer.ExplorerItem ei =
									l_layoutHelper.GetExplorerItem(cmo);
								gogl.Location = ei.ImageLocation;
							}
						}
					}
				}
			}
			return target;
		}

		/// <summary>
		/// Takes a copy of the console node's customisation when that node is an ExplorerNode. It
		/// then clears the copied options, so the only options left are the ones CloneNode adds.
		/// </summary>
		private Obrotro.CMI.CmiFramework.Types.MyViewExplorerNode CreateNewExplorerNode()
		{
			Obrotro.CMI.CmiFramework.Types.MyViewExplorerNode target = new Obrotro.CMI.CmiFramework.Types.MyViewExplorerNode(this.ViewName, this.ViewDescription);
			if (m_frame.ConsoleVTN is Obrotro.CMI.CmiFramework.Types.ExplorerNode)
			{
				target.ViewTreeNodeCustomisation = 
					(Obrotro.CMI.CmiFramework.Types.ViewTreeNodeCustomisation) m_frame.ConsoleVTN.ViewTreeNodeCustomisation.Clone();
			}
			target.ViewTreeNodeCustomisation.CollectionOfGoglOptions.Clear();
			target.Description = this.ViewDescription;
			target.ViewTreeNodeCustomisation.AutoArrangeOnDisplay = false;
			return target;
		}

		#endregion


	}
}
