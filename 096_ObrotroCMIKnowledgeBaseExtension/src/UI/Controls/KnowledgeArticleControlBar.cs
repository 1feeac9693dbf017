/*
 * Provides a header bar for one knowledge article: a title label on the left and four link labels
 * (delete, edit, move down, move up) packed from the right edge leftward. Each link's LinkClicked
 * goes to a private handler, which calls a protected virtual On method that raises the matching
 * public event with this bar as sender. Changing Title, IsTop or IsBottom, or calling
 * VisibleControls, updates text or visibility and then reruns layout. Layout also runs on every
 * OnLayout and once after InitializeComponent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	public class KnowledgeArticleControlBar : System.Windows.Forms.UserControl
	{
		private Obrotro.WinFormsControls.Forms.TLabel u_labelTitle;
		private Obrotro.WinFormsControls.Forms.TLinkLabel u_linkLabelDelete;
		private Obrotro.WinFormsControls.Forms.TLinkLabel u_linkLabelEdit;
		private Obrotro.WinFormsControls.Forms.TLinkLabel u_linkLabelMoveUp;
		private Obrotro.WinFormsControls.Forms.TLinkLabel u_linkLabelMoveDown;
		/// <summary>
		/// Pixel gap between neighbouring links, and between the title and the leftmost visible
		/// link.
		/// </summary>
		private static int c_respectfulDistance = 2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public event EventHandler MoveUp;
		public event EventHandler MoveDown;
		public event EventHandler Edit;
		public event EventHandler Delete;

		public KnowledgeArticleControlBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Runs after InitializeComponent so the link positions use the sizes loaded from
			// resources.
			layout();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KnowledgeArticleControlBar));
            this.u_labelTitle = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_linkLabelDelete = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_linkLabelEdit = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_linkLabelMoveUp = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_linkLabelMoveDown = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.SuspendLayout();
            // 
            // u_labelTitle
            // 
            this.u_labelTitle.AccessibleDescription = resources.GetString("u_labelTitle.AccessibleDescription");
            this.u_labelTitle.AccessibleName = resources.GetString("u_labelTitle.AccessibleName");
            this.u_labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelTitle.Anchor")));
            this.u_labelTitle.AutoScroll = ((bool)(resources.GetObject("u_labelTitle.AutoScroll")));
            this.u_labelTitle.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_labelTitle.AutoScrollMargin")));
            this.u_labelTitle.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_labelTitle.AutoScrollMinSize")));
            this.u_labelTitle.BackColor = System.Drawing.SystemColors.Window;
            this.u_labelTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_labelTitle.BackgroundImage")));
            this.u_labelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelTitle.Dock")));
            this.u_labelTitle.Enabled = ((bool)(resources.GetObject("u_labelTitle.Enabled")));
            this.u_labelTitle.Font = ((System.Drawing.Font)(resources.GetObject("u_labelTitle.Font")));
            this.u_labelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelTitle.ImeMode")));
            this.u_labelTitle.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_labelTitle.Location = ((System.Drawing.Point)(resources.GetObject("u_labelTitle.Location")));
            this.u_labelTitle.Name = "u_labelTitle";
            this.u_labelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelTitle.RightToLeft")));
            this.u_labelTitle.Size = ((System.Drawing.Size)(resources.GetObject("u_labelTitle.Size")));
            this.u_labelTitle.TabIndex = ((int)(resources.GetObject("u_labelTitle.TabIndex")));
            this.u_labelTitle.TruncatedToolTipText = resources.GetString("u_labelTitle.TruncatedToolTipText");
            this.u_labelTitle.UnTruncatedToolTipText = resources.GetString("u_labelTitle.UnTruncatedToolTipText");
            this.u_labelTitle.UText = resources.GetString("u_labelTitle.UText");
            this.u_labelTitle.Visible = ((bool)(resources.GetObject("u_labelTitle.Visible")));
            // 
            // u_linkLabelDelete
            // 
            this.u_linkLabelDelete.AccessibleDescription = resources.GetString("u_linkLabelDelete.AccessibleDescription");
            this.u_linkLabelDelete.AccessibleName = resources.GetString("u_linkLabelDelete.AccessibleName");
            this.u_linkLabelDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.u_linkLabelDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_linkLabelDelete.Anchor")));
            this.u_linkLabelDelete.AutoSize = ((bool)(resources.GetObject("u_linkLabelDelete.AutoSize")));
            this.u_linkLabelDelete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_linkLabelDelete.Dock")));
            this.u_linkLabelDelete.Enabled = ((bool)(resources.GetObject("u_linkLabelDelete.Enabled")));
            this.u_linkLabelDelete.Font = ((System.Drawing.Font)(resources.GetObject("u_linkLabelDelete.Font")));
            this.u_linkLabelDelete.Image = ((System.Drawing.Image)(resources.GetObject("u_linkLabelDelete.Image")));
            this.u_linkLabelDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelDelete.ImageAlign")));
            this.u_linkLabelDelete.ImageIndex = ((int)(resources.GetObject("u_linkLabelDelete.ImageIndex")));
            this.u_linkLabelDelete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_linkLabelDelete.ImeMode")));
            this.u_linkLabelDelete.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_linkLabelDelete.LinkArea")));
            this.u_linkLabelDelete.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_linkLabelDelete.Location = ((System.Drawing.Point)(resources.GetObject("u_linkLabelDelete.Location")));
            this.u_linkLabelDelete.MultiLine = false;
            this.u_linkLabelDelete.Name = "u_linkLabelDelete";
            this.u_linkLabelDelete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_linkLabelDelete.RightToLeft")));
            this.u_linkLabelDelete.ShowTruncatedTextToolTip = true;
            this.u_linkLabelDelete.Size = ((System.Drawing.Size)(resources.GetObject("u_linkLabelDelete.Size")));
            this.u_linkLabelDelete.TabIndex = ((int)(resources.GetObject("u_linkLabelDelete.TabIndex")));
            this.u_linkLabelDelete.TabStop = true;
            this.u_linkLabelDelete.Text = resources.GetString("u_linkLabelDelete.Text");
            this.u_linkLabelDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelDelete.TextAlign")));
            this.u_linkLabelDelete.ToolTip = null;
            this.u_linkLabelDelete.TruncatedToolTipText = resources.GetString("u_linkLabelDelete.TruncatedToolTipText");
            this.u_linkLabelDelete.UnTruncatedToolTipText = resources.GetString("u_linkLabelDelete.UnTruncatedToolTipText");
            this.u_linkLabelDelete.UText = resources.GetString("u_linkLabelDelete.UText");
            this.u_linkLabelDelete.Visible = ((bool)(resources.GetObject("u_linkLabelDelete.Visible")));
            this.u_linkLabelDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnDeleteLinkClickedHandler);
            // 
            // u_linkLabelEdit
            // 
            this.u_linkLabelEdit.AccessibleDescription = resources.GetString("u_linkLabelEdit.AccessibleDescription");
            this.u_linkLabelEdit.AccessibleName = resources.GetString("u_linkLabelEdit.AccessibleName");
            this.u_linkLabelEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.u_linkLabelEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_linkLabelEdit.Anchor")));
            this.u_linkLabelEdit.AutoSize = ((bool)(resources.GetObject("u_linkLabelEdit.AutoSize")));
            this.u_linkLabelEdit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_linkLabelEdit.Dock")));
            this.u_linkLabelEdit.Enabled = ((bool)(resources.GetObject("u_linkLabelEdit.Enabled")));
            this.u_linkLabelEdit.Font = ((System.Drawing.Font)(resources.GetObject("u_linkLabelEdit.Font")));
            this.u_linkLabelEdit.Image = ((System.Drawing.Image)(resources.GetObject("u_linkLabelEdit.Image")));
            this.u_linkLabelEdit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelEdit.ImageAlign")));
            this.u_linkLabelEdit.ImageIndex = ((int)(resources.GetObject("u_linkLabelEdit.ImageIndex")));
            this.u_linkLabelEdit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_linkLabelEdit.ImeMode")));
            this.u_linkLabelEdit.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_linkLabelEdit.LinkArea")));
            this.u_linkLabelEdit.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_linkLabelEdit.Location = ((System.Drawing.Point)(resources.GetObject("u_linkLabelEdit.Location")));
            this.u_linkLabelEdit.MultiLine = false;
            this.u_linkLabelEdit.Name = "u_linkLabelEdit";
            this.u_linkLabelEdit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_linkLabelEdit.RightToLeft")));
            this.u_linkLabelEdit.ShowTruncatedTextToolTip = true;
            this.u_linkLabelEdit.Size = ((System.Drawing.Size)(resources.GetObject("u_linkLabelEdit.Size")));
            this.u_linkLabelEdit.TabIndex = ((int)(resources.GetObject("u_linkLabelEdit.TabIndex")));
            this.u_linkLabelEdit.TabStop = true;
            this.u_linkLabelEdit.Text = resources.GetString("u_linkLabelEdit.Text");
            this.u_linkLabelEdit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelEdit.TextAlign")));
            this.u_linkLabelEdit.ToolTip = null;
            this.u_linkLabelEdit.TruncatedToolTipText = resources.GetString("u_linkLabelEdit.TruncatedToolTipText");
            this.u_linkLabelEdit.UnTruncatedToolTipText = resources.GetString("u_linkLabelEdit.UnTruncatedToolTipText");
            this.u_linkLabelEdit.UText = resources.GetString("u_linkLabelEdit.UText");
            this.u_linkLabelEdit.Visible = ((bool)(resources.GetObject("u_linkLabelEdit.Visible")));
            this.u_linkLabelEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnEditLinkClickedHandler);
            // 
            // u_linkLabelMoveUp
            // 
            this.u_linkLabelMoveUp.AccessibleDescription = resources.GetString("u_linkLabelMoveUp.AccessibleDescription");
            this.u_linkLabelMoveUp.AccessibleName = resources.GetString("u_linkLabelMoveUp.AccessibleName");
            this.u_linkLabelMoveUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.u_linkLabelMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_linkLabelMoveUp.Anchor")));
            this.u_linkLabelMoveUp.AutoSize = ((bool)(resources.GetObject("u_linkLabelMoveUp.AutoSize")));
            this.u_linkLabelMoveUp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_linkLabelMoveUp.Dock")));
            this.u_linkLabelMoveUp.Enabled = ((bool)(resources.GetObject("u_linkLabelMoveUp.Enabled")));
            this.u_linkLabelMoveUp.Font = ((System.Drawing.Font)(resources.GetObject("u_linkLabelMoveUp.Font")));
            this.u_linkLabelMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("u_linkLabelMoveUp.Image")));
            this.u_linkLabelMoveUp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelMoveUp.ImageAlign")));
            this.u_linkLabelMoveUp.ImageIndex = ((int)(resources.GetObject("u_linkLabelMoveUp.ImageIndex")));
            this.u_linkLabelMoveUp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_linkLabelMoveUp.ImeMode")));
            this.u_linkLabelMoveUp.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_linkLabelMoveUp.LinkArea")));
            this.u_linkLabelMoveUp.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_linkLabelMoveUp.Location = ((System.Drawing.Point)(resources.GetObject("u_linkLabelMoveUp.Location")));
            this.u_linkLabelMoveUp.MultiLine = false;
            this.u_linkLabelMoveUp.Name = "u_linkLabelMoveUp";
            this.u_linkLabelMoveUp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_linkLabelMoveUp.RightToLeft")));
            this.u_linkLabelMoveUp.ShowTruncatedTextToolTip = true;
            this.u_linkLabelMoveUp.Size = ((System.Drawing.Size)(resources.GetObject("u_linkLabelMoveUp.Size")));
            this.u_linkLabelMoveUp.TabIndex = ((int)(resources.GetObject("u_linkLabelMoveUp.TabIndex")));
            this.u_linkLabelMoveUp.TabStop = true;
            this.u_linkLabelMoveUp.Text = resources.GetString("u_linkLabelMoveUp.Text");
            this.u_linkLabelMoveUp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelMoveUp.TextAlign")));
            this.u_linkLabelMoveUp.ToolTip = null;
            this.u_linkLabelMoveUp.TruncatedToolTipText = resources.GetString("u_linkLabelMoveUp.TruncatedToolTipText");
            this.u_linkLabelMoveUp.UnTruncatedToolTipText = resources.GetString("u_linkLabelMoveUp.UnTruncatedToolTipText");
            this.u_linkLabelMoveUp.UText = resources.GetString("u_linkLabelMoveUp.UText");
            this.u_linkLabelMoveUp.Visible = ((bool)(resources.GetObject("u_linkLabelMoveUp.Visible")));
            this.u_linkLabelMoveUp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnMoveUpLinkClickedHandler);
            // 
            // u_linkLabelMoveDown
            // 
            this.u_linkLabelMoveDown.AccessibleDescription = resources.GetString("u_linkLabelMoveDown.AccessibleDescription");
            this.u_linkLabelMoveDown.AccessibleName = resources.GetString("u_linkLabelMoveDown.AccessibleName");
            this.u_linkLabelMoveDown.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.u_linkLabelMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_linkLabelMoveDown.Anchor")));
            this.u_linkLabelMoveDown.AutoSize = ((bool)(resources.GetObject("u_linkLabelMoveDown.AutoSize")));
            this.u_linkLabelMoveDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_linkLabelMoveDown.Dock")));
            this.u_linkLabelMoveDown.Enabled = ((bool)(resources.GetObject("u_linkLabelMoveDown.Enabled")));
            this.u_linkLabelMoveDown.Font = ((System.Drawing.Font)(resources.GetObject("u_linkLabelMoveDown.Font")));
            this.u_linkLabelMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("u_linkLabelMoveDown.Image")));
            this.u_linkLabelMoveDown.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelMoveDown.ImageAlign")));
            this.u_linkLabelMoveDown.ImageIndex = ((int)(resources.GetObject("u_linkLabelMoveDown.ImageIndex")));
            this.u_linkLabelMoveDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_linkLabelMoveDown.ImeMode")));
            this.u_linkLabelMoveDown.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_linkLabelMoveDown.LinkArea")));
            this.u_linkLabelMoveDown.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_linkLabelMoveDown.Location = ((System.Drawing.Point)(resources.GetObject("u_linkLabelMoveDown.Location")));
            this.u_linkLabelMoveDown.MultiLine = false;
            this.u_linkLabelMoveDown.Name = "u_linkLabelMoveDown";
            this.u_linkLabelMoveDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_linkLabelMoveDown.RightToLeft")));
            this.u_linkLabelMoveDown.ShowTruncatedTextToolTip = true;
            this.u_linkLabelMoveDown.Size = ((System.Drawing.Size)(resources.GetObject("u_linkLabelMoveDown.Size")));
            this.u_linkLabelMoveDown.TabIndex = ((int)(resources.GetObject("u_linkLabelMoveDown.TabIndex")));
            this.u_linkLabelMoveDown.TabStop = true;
            this.u_linkLabelMoveDown.Text = resources.GetString("u_linkLabelMoveDown.Text");
            this.u_linkLabelMoveDown.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelMoveDown.TextAlign")));
            this.u_linkLabelMoveDown.ToolTip = null;
            this.u_linkLabelMoveDown.TruncatedToolTipText = resources.GetString("u_linkLabelMoveDown.TruncatedToolTipText");
            this.u_linkLabelMoveDown.UnTruncatedToolTipText = resources.GetString("u_linkLabelMoveDown.UnTruncatedToolTipText");
            this.u_linkLabelMoveDown.UText = resources.GetString("u_linkLabelMoveDown.UText");
            this.u_linkLabelMoveDown.Visible = ((bool)(resources.GetObject("u_linkLabelMoveDown.Visible")));
            this.u_linkLabelMoveDown.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnMoveDownLinkClickedHandler);
            // 
            // KnowledgeArticleControlBar
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_linkLabelDelete);
            this.Controls.Add(this.u_linkLabelEdit);
            this.Controls.Add(this.u_linkLabelMoveUp);
            this.Controls.Add(this.u_linkLabelMoveDown);
            this.Controls.Add(this.u_labelTitle);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "KnowledgeArticleControlBar";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
		#endregion

		#region Properties
		public bool Selectable
		{
			get
			{
				return GetStyle(ControlStyles.Selectable);
			}
			set
			{
				SetStyle(ControlStyles.Selectable, value);
			}
		}

		public string Title
		{
			get
			{
				return u_labelTitle.UText;
			}
			set
			{
				u_labelTitle.UText = value;
				layout();
			}
		}

		/// <summary>
		/// IsTop has no field of its own; it is the hidden state of the move-up link, so
		/// VisibleControls(false) also makes IsTop and IsBottom read true.
		/// </summary>
		public bool IsTop
		{
			get
			{
				return (!u_linkLabelMoveUp.Visible);
			}
			set
			{
				u_linkLabelMoveUp.Visible = !value;
				layout();
			}
		}

		public bool IsBottom
		{
			get
			{
				return (!u_linkLabelMoveDown.Visible);
			}
			set
			{
				u_linkLabelMoveDown.Visible = !value;
				layout();
			}
		}
		#endregion

		/// <summary>
		/// Sets all four links to one state, which overwrites whatever IsTop and IsBottom had set.
		/// </summary>
		public void VisibleControls(bool visible)
		{
			u_linkLabelMoveDown.Visible = visible;
			u_linkLabelMoveUp.Visible = visible;
			u_linkLabelEdit.Visible = visible;
			u_linkLabelDelete.Visible = visible;
			layout();
		}


		#region "Overriden Control Methods"
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			layout();
		}
		#endregion


		/// <summary>
		/// Links get fixed slots from the right whether they are visible or not, so a hidden link
		/// still takes up its slot; only the title width depends on visibility. Example: client
		/// width 300, delete 40 wide, edit 30 wide gives delete.Left 260 and edit.Left 260 - 2 - 30
		/// = 228.
		/// </summary>
		private void layout()
		{
			u_linkLabelDelete.Left = ClientSize.Width - u_linkLabelDelete.Width;
			u_linkLabelEdit.Left = u_linkLabelDelete.Left - c_respectfulDistance - u_linkLabelEdit.Width;
			u_linkLabelMoveDown.Left = u_linkLabelEdit.Left - c_respectfulDistance - u_linkLabelMoveDown.Width;
			u_linkLabelMoveUp.Left = u_linkLabelMoveDown.Left - c_respectfulDistance - u_linkLabelMoveUp.Width;

			// If delete is the only visible link in that example, the title is 260 - 2 = 258 wide;
			// with no links visible it is 300 - 2 = 298.
			u_labelTitle.Width = getFirstVisibleLinkLeftCoord() - c_respectfulDistance;
		}


		private int getFirstVisibleLinkLeftCoord()
		{
			// Starting from the client width gives the full width when no link is visible, and
			// Math.Min keeps the smallest Left among the visible links.
			int firstVisibleLinkLeftCoord = ClientSize.Width;
			if (u_linkLabelDelete.Visible)
			{
				firstVisibleLinkLeftCoord = Math.Min(firstVisibleLinkLeftCoord, u_linkLabelDelete.Left);
			}
			if (u_linkLabelEdit.Visible)
			{
				firstVisibleLinkLeftCoord = Math.Min(firstVisibleLinkLeftCoord, u_linkLabelEdit.Left);
			}
			if (u_linkLabelMoveDown.Visible)
			{
				firstVisibleLinkLeftCoord = Math.Min(firstVisibleLinkLeftCoord, u_linkLabelMoveDown.Left);
			}
			if (u_linkLabelMoveUp.Visible)
			{
				firstVisibleLinkLeftCoord = Math.Min(firstVisibleLinkLeftCoord, u_linkLabelMoveUp.Left);
			}

			return firstVisibleLinkLeftCoord;
		}

		/// <summary>
		/// Does nothing when no handler is attached; subclasses can override it to act before or
		/// instead of raising the event.
		/// </summary>
		protected virtual void OnMoveUp(EventArgs e)
		{
			if(this.MoveUp != null)
			{
				MoveUp(this, e);
			}
		}
		/// <summary>
		/// Drops the LinkClicked details and passes EventArgs.Empty, as the other three link
		/// handlers do.
		/// </summary>
		private void OnMoveUpLinkClickedHandler(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OnMoveUp(EventArgs.Empty);
		}


		protected virtual void OnMoveDown(EventArgs e)
		{
			if(this.MoveDown != null)
			{
				MoveDown(this, e);
			}
		}
		private void OnMoveDownLinkClickedHandler(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OnMoveDown(EventArgs.Empty);
		}
	

		protected virtual void OnEdit(EventArgs e)
		{
			if(this.Edit != null)
			{
				Edit(this, e);
			}
		}
		private void OnEditLinkClickedHandler(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OnEdit(EventArgs.Empty);
		}


		protected virtual void OnDelete(EventArgs e)
		{
			if(this.Delete != null)
			{
				Delete(this, e);
			}
		}
		private void OnDeleteLinkClickedHandler(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OnDelete(EventArgs.Empty);
		}
	}
}
