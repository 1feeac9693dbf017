/*
 * Shows a full-size preview of the pre-login screen in one of two modes. Wireframe mode uses bars
 * and text labels, while example mode uses a background image and four transparent panels that
 * carry tooltips over its regions. UpdateControlStates sets both modes from one flag, so exactly
 * one set of controls is visible.
 */
namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
	using System.Drawing;
	using System.Windows.Forms;
	using Obrotro.CMI.WIExt.Forms.Controls;
	using System.Resources;
	using System.ComponentModel;
	using Obrotro.CMI.WIExt.Resources;

	using Screen = Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Screen;

	public class PreLogonFullOverview : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel u_overview;
		private SeparatorBar u_footerBar;
		private System.Windows.Forms.Label u_messageLabel;
		private SeparatorBar u_headerBar;
		private System.Windows.Forms.ToolTip u_toolTips;
		private System.Windows.Forms.Panel u_titlePanel;
		private System.Windows.Forms.Panel u_headerPanel;
		private System.Windows.Forms.Panel u_footerPanel;
		private System.Windows.Forms.Label u_headerLabel;
		private System.Windows.Forms.Label u_mainLabel;
		private System.Windows.Forms.Panel u_messagePanel;
		private Label u_footerTextLabel;

		public PreLogonFullOverview()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			 // Runs after InitializeComponent because the label text comes from the resources
			 // applied there; each example panel reuses the matching wireframe label text as its
			 // tooltip.
			 u_toolTips.SetToolTip( u_headerPanel, u_headerLabel.Text );
			 u_toolTips.SetToolTip( u_titlePanel, u_mainLabel.Text );
			 u_toolTips.SetToolTip( u_messagePanel, u_messageLabel.Text );
			 u_toolTips.SetToolTip( u_footerPanel, u_footerTextLabel.Text );
			 u_toolTips.SetToolTip( u_titlePanel, u_mainLabel.Text );
		}

		internal void UpdateControlStates( Screen screen, bool showExample )
		{
			ShowExample( showExample, screen );
			ShowWireFrameModel( !showExample, screen );
		}


		private void ShowExample( bool showExample, Screen screen )
		{
			Image backgroundImage = null;
			// Only the PreLogin screen has an example image; other screens in example mode get the
			// panels over a blank background.
			if( showExample && screen == Screen.PreLogin )
			{
				backgroundImage = IconLibrary.GetImage( IconLibrary.ImageID.FullPreLogin);
			}

			u_titlePanel.Visible = showExample;
			u_footerPanel.Visible = showExample;
			u_headerPanel.Visible = showExample;
			// u_messagePanel sits inside u_titlePanel, so it is only seen when both are visible.
			u_messagePanel.Visible = showExample;
			u_overview.BackgroundImage = backgroundImage;
		}
		
		private void ShowWireFrameModel( bool show, Screen screen )
		{
			u_footerBar.Visible = show;
			u_footerTextLabel.Visible = show;
			u_headerBar.Visible = show;
			u_headerLabel.Visible = show;
			u_mainLabel.Visible = show;
			u_messageLabel.Visible = show;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds the ToolTip, so disposing it also releases the tooltips.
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(PreLogonFullOverview));
			this.u_overview = new System.Windows.Forms.Panel();
			this.u_footerTextLabel = new System.Windows.Forms.Label();
			this.u_headerLabel = new System.Windows.Forms.Label();
			this.u_mainLabel = new System.Windows.Forms.Label();
			this.u_headerBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_footerBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_messageLabel = new System.Windows.Forms.Label();
			this.u_headerPanel = new System.Windows.Forms.Panel();
			this.u_footerPanel = new System.Windows.Forms.Panel();
			this.u_titlePanel = new System.Windows.Forms.Panel();
			this.u_messagePanel = new System.Windows.Forms.Panel();
			this.u_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.u_overview.SuspendLayout();
			this.u_titlePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_overview
			// 
			this.u_overview.BackColor = System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources(this.u_overview, "u_overview");
			this.u_overview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.u_overview.Controls.Add(this.u_footerTextLabel);
			this.u_overview.Controls.Add(this.u_headerLabel);
			this.u_overview.Controls.Add(this.u_mainLabel);
			this.u_overview.Controls.Add(this.u_headerBar);
			this.u_overview.Controls.Add(this.u_footerBar);
			this.u_overview.Controls.Add(this.u_messageLabel);
			this.u_overview.Controls.Add(this.u_headerPanel);
			this.u_overview.Controls.Add(this.u_footerPanel);
			this.u_overview.Controls.Add(this.u_titlePanel);
			this.u_overview.Name = "u_overview";
			// 
			// u_footerTextLabel
			// 
			resources.ApplyResources(this.u_footerTextLabel, "u_footerTextLabel");
			this.u_footerTextLabel.BackColor = System.Drawing.Color.Transparent;
			this.u_footerTextLabel.Name = "u_footerTextLabel";
			// 
			// u_headerLabel
			// 
			resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
			this.u_headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.u_headerLabel.Name = "u_headerLabel";
			// 
			// u_mainLabel
			// 
			resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
			this.u_mainLabel.BackColor = System.Drawing.Color.Transparent;
			this.u_mainLabel.Name = "u_mainLabel";
			// 
			// u_headerBar
			// 
			this.u_headerBar.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_headerBar, "u_headerBar");
			this.u_headerBar.Name = "u_headerBar";
			this.u_headerBar.TabStop = false;
			// 
			// u_footerBar
			// 
			this.u_footerBar.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_footerBar, "u_footerBar");
			this.u_footerBar.Name = "u_footerBar";
			this.u_footerBar.TabStop = false;
			// 
			// u_messageLabel
			// 
			resources.ApplyResources(this.u_messageLabel, "u_messageLabel");
			this.u_messageLabel.BackColor = System.Drawing.Color.Transparent;
			this.u_messageLabel.Name = "u_messageLabel";
			// 
			// u_headerPanel
			// 
			this.u_headerPanel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
			this.u_headerPanel.Name = "u_headerPanel";
			// 
			// u_footerPanel
			// 
			this.u_footerPanel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_footerPanel, "u_footerPanel");
			this.u_footerPanel.Name = "u_footerPanel";
			// 
			// u_titlePanel
			// 
			this.u_titlePanel.BackColor = System.Drawing.Color.Transparent;
			this.u_titlePanel.Controls.Add(this.u_messagePanel);
			resources.ApplyResources(this.u_titlePanel, "u_titlePanel");
			this.u_titlePanel.Name = "u_titlePanel";
			// 
			// u_messagePanel
			// 
			resources.ApplyResources(this.u_messagePanel, "u_messagePanel");
			this.u_messagePanel.Name = "u_messagePanel";
			// 
			// PreLogonFullOverview
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.u_overview);
			this.Name = "PreLogonFullOverview";
			this.u_overview.ResumeLayout(false);
			this.u_overview.PerformLayout();
			this.u_titlePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
