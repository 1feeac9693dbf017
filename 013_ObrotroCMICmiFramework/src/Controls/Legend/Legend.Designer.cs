using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.Legend {
	/// <summary>
	/// Summary description for Legend.
	/// </summary>
	public class Legend : System.Windows.Forms.UserControl{
		
		private Obrotro.WinFormsControls.Forms.TLinkLabel u_LinkLabel;
		private Panel u_LegendPanel;
		private Control m_CurrentExtensionLegend = null;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The default constructor
		/// </summary>
		/// 
		public Legend()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Property to set the ToolTip for this control
		/// </summary>
		///
		public ToolTip ToolTip
		{
			set
			{
				u_toolTip = value;
				u_LinkLabel.ToolTip = value;
			}
			get
			{
				return u_toolTip;
			}
		}

		private ToolTip u_toolTip;

		/// <summary>
		/// Clean up any resources the user has allocated
		/// </summary>
		/// 
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - don't modify
		/// the contents of this method with the code editor
		/// </summary>
		/// 
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Legend));
			this.u_LinkLabel = new Obrotro.WinFormsControls.Forms.TLinkLabel();
			this.u_LegendPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// u_LinkLabel
			// 
			this.u_LinkLabel.AccessibleDescription = resources.GetString("u_LinkLabel.AccessibleDescription");
			this.u_LinkLabel.AccessibleName = resources.GetString("u_LinkLabel.AccessibleName");
			this.u_LinkLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.u_LinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_LinkLabel.Anchor")));
			this.u_LinkLabel.AutoSize = ((bool)(resources.GetObject("u_LinkLabel.AutoSize")));
			this.u_LinkLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_LinkLabel.Dock")));
			this.u_LinkLabel.Enabled = ((bool)(resources.GetObject("u_LinkLabel.Enabled")));
			this.u_LinkLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_LinkLabel.Font")));
			this.u_LinkLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_LinkLabel.Image")));
			this.u_LinkLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_LinkLabel.ImageAlign")));
			this.u_LinkLabel.ImageIndex = ((int)(resources.GetObject("u_LinkLabel.ImageIndex")));
			this.u_LinkLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_LinkLabel.ImeMode")));
			this.u_LinkLabel.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_LinkLabel.LinkArea")));
			this.u_LinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.u_LinkLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_LinkLabel.Location")));
			this.u_LinkLabel.MultiLine = false;
			this.u_LinkLabel.Name = "u_LinkLabel";
			this.u_LinkLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_LinkLabel.RightToLeft")));
			this.u_LinkLabel.ShowTruncatedTextToolTip = true;
			this.u_LinkLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_LinkLabel.Size")));
			this.u_LinkLabel.TabIndex = ((int)(resources.GetObject("u_LinkLabel.TabIndex")));
			this.u_LinkLabel.TabStop = true;
			this.u_LinkLabel.Text = resources.GetString("u_LinkLabel.Text");
			this.u_LinkLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_LinkLabel.TextAlign")));
			this.u_LinkLabel.ToolTip = null;
			this.u_LinkLabel.TruncatedToolTipText = resources.GetString("u_LinkLabel.TruncatedToolTipText");
			this.u_LinkLabel.UnTruncatedToolTipText = resources.GetString("u_LinkLabel.UnTruncatedToolTipText");
			this.u_LinkLabel.UText = resources.GetString("u_LinkLabel.UText");
			this.u_LinkLabel.Visible = ((bool)(resources.GetObject("u_LinkLabel.Visible")));
			// 
			// u_LegendPanel
			// 
			this.u_LegendPanel.AccessibleDescription = resources.GetString("u_LegendPanel.AccessibleDescription");
			this.u_LegendPanel.AccessibleName = resources.GetString("u_LegendPanel.AccessibleName");
			this.u_LegendPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_LegendPanel.Anchor")));
			this.u_LegendPanel.AutoScroll = ((bool)(resources.GetObject("u_LegendPanel.AutoScroll")));
			this.u_LegendPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_LegendPanel.AutoScrollMargin")));
			this.u_LegendPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_LegendPanel.AutoScrollMinSize")));
			this.u_LegendPanel.BackColor = System.Drawing.SystemColors.Window;
			this.u_LegendPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_LegendPanel.BackgroundImage")));
			this.u_LegendPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_LegendPanel.Dock")));
			this.u_LegendPanel.Enabled = ((bool)(resources.GetObject("u_LegendPanel.Enabled")));
			this.u_LegendPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_LegendPanel.Font")));
			this.u_LegendPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_LegendPanel.ImeMode")));
			this.u_LegendPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_LegendPanel.Location")));
			this.u_LegendPanel.Name = "u_LegendPanel";
			this.u_LegendPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_LegendPanel.RightToLeft")));
			this.u_LegendPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_LegendPanel.Size")));
			this.u_LegendPanel.TabIndex = ((int)(resources.GetObject("u_LegendPanel.TabIndex")));
			this.u_LegendPanel.Text = resources.GetString("u_LegendPanel.Text");
			this.u_LegendPanel.Visible = ((bool)(resources.GetObject("u_LegendPanel.Visible")));
			// 
			// Legend
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_LegendPanel);
			this.Controls.Add(this.u_LinkLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Legend";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		public void AddLinkLabelClickEvent(System.Windows.Forms.LinkLabelLinkClickedEventHandler clickDelegate)
		{
			u_LinkLabel.LinkClicked += clickDelegate;
		}

		public void RemoveLinkLabelClickEvent(System.Windows.Forms.LinkLabelLinkClickedEventHandler clickDelegate)
		{
			u_LinkLabel.LinkClicked -= clickDelegate;
		}

		public void AddLinkLabelTabKeyDownEvent(System.EventHandler tabDelegate)
		{
			u_LinkLabel.TabKeyDown += tabDelegate;
		}

		public void RemoveLinkLabelTabKeyDownEvent(System.EventHandler tabDelegate)
		{
			u_LinkLabel.TabKeyDown -= tabDelegate;
		}

		//----------------------------------------------------------------

		/// <summary>
		/// Get/Set the extension legend
		/// </summary>
		public Control ExtensionLegend
		{
			set
			{
				if (m_CurrentExtensionLegend != null)
					u_LegendPanel.Controls.Remove(m_CurrentExtensionLegend);
				if (value != null) {
					value.Size = u_LegendPanel.Size;
					u_LegendPanel.Controls.Add(value);
				}
				m_CurrentExtensionLegend = value;
				
			}
			get
			{
				return m_CurrentExtensionLegend;
			}
		}

		/// <summary>
		/// Get/Set whether the edit link displays or not.  It is the 
		/// edit link that changes the Legend to the edit view that 
		/// allows for the Legend display to be configured.
		/// </summary>
		public bool ShowEditLink
		{
			get
			{
				return u_LinkLabel.Visible;
			}
			set
			{
				u_LinkLabel.Visible = value;
			}
		}

		protected override void OnFontChanged(System.EventArgs e) {
			base.OnFontChanged(e);
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs levent) {			
			int totalWidth = this.Width;
			int totalHeight = this.Height;
			int linkWidth = 0;
			int linkHeight = 0;
			int linkOffset = 0;

			if (this.u_LinkLabel.Visible) {
                Graphics graphics = CreateGraphics();                
                this.u_LinkLabel.Font = Obrotro.WinFormsControls.SystemFonts.IconFont;
				SizeF linkSize = graphics.MeasureString(this.u_LinkLabel.UText, Obrotro.WinFormsControls.SystemFonts.IconFont);
				graphics.Dispose();

				// Calculate required width for the link
				linkWidth = (int)Math.Ceiling(linkSize.Width);

				// Set desired height for the extension legend
				linkHeight = this.Height;

				if (linkHeight < linkSize.Height)
				{
					linkHeight = (int) Math.Ceiling(linkSize.Height);
					totalHeight = linkHeight;
				}

				// Determine if the width can stand in the control
				int newWidth = (this.Width - linkWidth);
				if (newWidth < 0)
				{
					// Force the control to grow
					totalWidth = ((newWidth * -1) + linkWidth + 10);
				}
			}

			int x_bound = 0;
			int y_bound = 0;
			int extWidth = totalWidth - linkWidth;
			int extHeight = totalHeight;

			// Place the extension
			if (m_CurrentExtensionLegend != null)
			{
				m_CurrentExtensionLegend.Size = new Size(extWidth, extHeight);

				if (m_CurrentExtensionLegend.Width > extWidth)
					totalWidth += (m_CurrentExtensionLegend.Width - extWidth);

				m_CurrentExtensionLegend.Location = new Point(x_bound, y_bound);

				this.u_LegendPanel.Location = new Point(x_bound, y_bound);
				this.u_LegendPanel.Size = new Size(m_CurrentExtensionLegend.Width, extHeight);
			}	

			if (this.u_LinkLabel.Visible) {
				// Place the link
				this.u_LinkLabel.Location = new Point((totalWidth - linkWidth), linkOffset);
				this.u_LinkLabel.Size = new Size(linkWidth, totalHeight);
			}

			this.Width = totalWidth;

			Invalidate();
		}
	}
}
