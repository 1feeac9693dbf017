/*
 * Draws a small preview of the compact page layout: a header strip with a site logo and labels, a
 * left panel with a title bar, icon grid and scroll bar, a messages area, and a footer strip.
 * PopulateFromData runs the base PopulateFromData first, picks the header logo from the site type,
 * and then calls UpdateThumbnail. UpdateThumbnail recolours the parts and shows or hides them from
 * the base-class display properties. It can also be called on its own to refresh the preview after
 * those properties change.
 */
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using IconLibraryRes = Obrotro.CMI.WIExt.Resources.IconLibrary;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
	/// <summary>
	/// Definition for Thumbnail for Compact Layout
	/// </summary>
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class CompactLayoutThumbnail : ThumbnailBase
	{
		#region Member data

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel u_overallPanel;
		private System.Windows.Forms.Panel u_footerPanel;
		private System.Windows.Forms.Label u_footerBar;
		private System.Windows.Forms.Label u_footerLabel;
		private System.Windows.Forms.Panel u_leftPanel;
		private SmallAppIcons u_icons;
		private System.Windows.Forms.HScrollBar u_hScrollBar;
		private System.Windows.Forms.Label u_leftTitleBar;
		private System.Windows.Forms.Label u_MessagesDisplayLabel;
		private System.Windows.Forms.Panel u_headerPanel;
		private Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder u_siteLogo;
		private System.Windows.Forms.Label u_headerLabel;
		private System.Windows.Forms.Panel u_vertHeaderBar;
		private System.Windows.Forms.Label u_logoLabel;
		private System.Windows.Forms.Label u_headerBar;

		#endregion

		#region Constructor

		/// <summary>
		///  Default constructor
		/// </summary>
		public CompactLayoutThumbnail()
		{
			InitializeComponent();
		}

		#endregion

		#region Overridden Functions

		internal override void PopulateFromData(IBrandingConfiguration brandingConfig)
		{
			base.PopulateFromData(brandingConfig);

			// Any other site type leaves ImageID as it was: WISite from InitializeComponent, or
			// whatever an earlier call set.
			switch (SiteType)
			{
				case SiteType.ProgramNeighborhood:
					u_siteLogo.ImageID = IconLibraryRes.ImageID.WISite;
					break;

				case SiteType.MessageCenter:
					u_siteLogo.ImageID = IconLibraryRes.ImageID.MCMSite;
					break;
			}

			// Runs last so the chosen logo and the base-class values are shown together.
			UpdateThumbnail();
		}        

		internal override void UpdateThumbnail() 
		{
			// A disabled header or footer stays on screen but is greyed out, with its bars and its
			// text both LightGray. For example, DisplayHeader false makes the header bar, vertical
			// bar, logo label and header label all LightGray.
			Color headerColor = DisplayHeader ? BrandingColor : Color.LightGray;
			Color footerColor = DisplayFooter ? BrandingColor : Color.LightGray;
			Color headerTextColor = DisplayHeader ? Color.Black : Color.LightGray;
			Color footerTextColor = DisplayFooter ? Color.Black : Color.LightGray;

			u_siteLogo.Visible = DisplaySiteLogo;

			u_headerBar.BackColor = headerColor;
			u_vertHeaderBar.BackColor = headerColor;
			u_footerBar.BackColor = footerColor;

			u_logoLabel.ForeColor = headerTextColor;
			u_headerLabel.ForeColor = headerTextColor;
			u_footerLabel.ForeColor = footerTextColor;

			u_leftTitleBar.BackColor = LeftBackColor;
			u_leftTitleBar.ForeColor = LeftTextColor;

			u_leftTitleBar.Text = LeftTitleText;
			u_icons.Columns = IconsColumn;
			// The scroll bar appears only for more than three columns: IconsColumn 4 shows it, 3
			// hides it.
			u_hScrollBar.Visible = (IconsColumn > 3);
		}

		/// <summary>
		/// Trivially dispose of resources being used by the control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so the null check is what keeps this
			// from throwing.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Layout is suspended while children are added and ApplyResources loads each control's
		/// size, position and text by name, then resumed once everything is in place.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompactLayoutThumbnail));
            this.u_overallPanel = new System.Windows.Forms.Panel();
            this.u_footerPanel = new System.Windows.Forms.Panel();
            this.u_footerBar = new System.Windows.Forms.Label();
            this.u_footerLabel = new System.Windows.Forms.Label();
            this.u_leftPanel = new System.Windows.Forms.Panel();
            this.u_icons = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.SmallAppIcons();
            this.u_hScrollBar = new System.Windows.Forms.HScrollBar();
            this.u_leftTitleBar = new System.Windows.Forms.Label();
            this.u_MessagesDisplayLabel = new System.Windows.Forms.Label();
            this.u_headerPanel = new System.Windows.Forms.Panel();
            this.u_siteLogo = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_headerLabel = new System.Windows.Forms.Label();
            this.u_vertHeaderBar = new System.Windows.Forms.Panel();
            this.u_logoLabel = new System.Windows.Forms.Label();
            this.u_headerBar = new System.Windows.Forms.Label();
            this.u_overallPanel.SuspendLayout();
            this.u_footerPanel.SuspendLayout();
            this.u_leftPanel.SuspendLayout();
            this.u_headerPanel.SuspendLayout();
            this.SuspendLayout();
            // u_overallPanel
            this.u_overallPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_overallPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_overallPanel.Controls.Add(this.u_footerPanel);
            this.u_overallPanel.Controls.Add(this.u_leftPanel);
            this.u_overallPanel.Controls.Add(this.u_MessagesDisplayLabel);
            this.u_overallPanel.Controls.Add(this.u_headerPanel);
            resources.ApplyResources(this.u_overallPanel, "u_overallPanel");
            this.u_overallPanel.Name = "u_overallPanel";
            // u_footerPanel
            this.u_footerPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_footerPanel.Controls.Add(this.u_footerBar);
            this.u_footerPanel.Controls.Add(this.u_footerLabel);
            resources.ApplyResources(this.u_footerPanel, "u_footerPanel");
            this.u_footerPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_footerPanel.Name = "u_footerPanel";
            // u_footerBar
            this.u_footerBar.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.u_footerBar, "u_footerBar");
            this.u_footerBar.Name = "u_footerBar";
            // u_footerLabel
            this.u_footerLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.u_footerLabel, "u_footerLabel");
            this.u_footerLabel.Name = "u_footerLabel";
            // u_leftPanel
            this.u_leftPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_leftPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_leftPanel.Controls.Add(this.u_icons);
            this.u_leftPanel.Controls.Add(this.u_hScrollBar);
            this.u_leftPanel.Controls.Add(this.u_leftTitleBar);
            this.u_leftPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.u_leftPanel, "u_leftPanel");
            this.u_leftPanel.Name = "u_leftPanel";
            // u_icons
            this.u_icons.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.u_icons, "u_icons");
            this.u_icons.Name = "u_icons";
            this.u_icons.TabStop = false;
            // u_hScrollBar
            resources.ApplyResources(this.u_hScrollBar, "u_hScrollBar");
            this.u_hScrollBar.Name = "u_hScrollBar";
            // u_leftTitleBar
            this.u_leftTitleBar.BackColor = System.Drawing.SystemColors.ActiveBorder;
            resources.ApplyResources(this.u_leftTitleBar, "u_leftTitleBar");
            this.u_leftTitleBar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_leftTitleBar.Name = "u_leftTitleBar";
            // u_MessagesDisplayLabel
            resources.ApplyResources(this.u_MessagesDisplayLabel, "u_MessagesDisplayLabel");
            this.u_MessagesDisplayLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_MessagesDisplayLabel.Name = "u_MessagesDisplayLabel";
            // u_headerPanel
            this.u_headerPanel.Controls.Add(this.u_siteLogo);
            this.u_headerPanel.Controls.Add(this.u_headerLabel);
            this.u_headerPanel.Controls.Add(this.u_vertHeaderBar);
            this.u_headerPanel.Controls.Add(this.u_logoLabel);
            this.u_headerPanel.Controls.Add(this.u_headerBar);
            resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
            this.u_headerPanel.Name = "u_headerPanel";
            // u_siteLogo
            resources.ApplyResources(this.u_siteLogo, "u_siteLogo");
            this.u_siteLogo.BackColor = System.Drawing.Color.Transparent;
            this.u_siteLogo.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.WISite;
            this.u_siteLogo.ImageSize = Obrotro.CMI.WIExt.Resources.IconLibrary.IconSize.Size_24;
            this.u_siteLogo.Name = "u_siteLogo";
            // u_headerLabel
            resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
            this.u_headerLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_headerLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_headerLabel.Name = "u_headerLabel";
            // u_vertHeaderBar
            this.u_vertHeaderBar.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.u_vertHeaderBar, "u_vertHeaderBar");
            this.u_vertHeaderBar.Name = "u_vertHeaderBar";
            // u_logoLabel
            this.u_logoLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_logoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.u_logoLabel, "u_logoLabel");
            this.u_logoLabel.Name = "u_logoLabel";
            // u_headerBar
            this.u_headerBar.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.u_headerBar, "u_headerBar");
            this.u_headerBar.Name = "u_headerBar";
            // CompactLayoutThumbnail
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.u_overallPanel);
            this.Name = "CompactLayoutThumbnail";
            this.u_overallPanel.ResumeLayout(false);
            this.u_overallPanel.PerformLayout();
            this.u_footerPanel.ResumeLayout(false);
            this.u_leftPanel.ResumeLayout(false);
            this.u_headerPanel.ResumeLayout(false);
            this.u_headerPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
	}
}
