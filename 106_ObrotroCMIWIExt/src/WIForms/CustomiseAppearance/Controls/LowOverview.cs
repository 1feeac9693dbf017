/*
 * Draws a small preview of a screen layout in one of two modes. One mode is a wireframe of
 * separator bars, dot labels and placeholder panes. The other is a per-screen example image
 * painted as the background of the bordered panel. Callers drive it through UpdateControlStates,
 * which picks the image and then hands the visibility switch to ShowWireFrameModel.
 */
namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
	using System.Drawing;
	using System.Windows.Forms;
	using Obrotro.CMI.WIExt.Forms.Controls;
	using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance;
	using System.Resources;
	using System.ComponentModel;

	using Obrotro.CMI.WIExt.Resources;

	using UITests.Support;

	using Screen = Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Screen;

	[UITestsIgnoreClass( IgnoreCategory.TabOrder )]
	public class LowOverview : UserControl
	{
		private IContainer components;
		private SeparatorBar u_mainBottomBar;
		private Label u_headerLabel;
		private SeparatorBar u_mainTopBar;
		private SeparatorBar u_headerBar;
		/// <summary>
		/// Bordered panel that hosts every wireframe control; its background image is the example
		/// picture, or none in wireframe mode.
		/// </summary>
		private Panel u_overview;
		private Label u_mainLabel;
		private SeparatorBar u_mainBar2;
		private SeparatorBar u_mainBar1;
		private Label u_mainDots;
		private SeparatorBar u_mainBar3;
		private SeparatorBar u_bottomBar;
		private Panel u_mainPlaceholderPane;
		private Panel u_navLinksPane;
		private SeparatorBar u_navBar1;
		private Label u_navDots;

		public LowOverview()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		internal void UpdateControlStates( Screen screen, bool showExample )
		{
			// Set in both modes, so the label already names the screen when the wireframe is shown
			// again later.
			u_mainLabel.Text = screen.ToString();

			Image backgroundImage;

			if( showExample )
			{
				if( screen == Screen.App )
				{
					backgroundImage = IconLibrary.GetImage( IconLibrary.ImageID.LowApp );
				}
				else if( screen == Screen.Messages )
				{
					backgroundImage = IconLibrary.GetImage( IconLibrary.ImageID.LowMessages );
				}
				else if( screen == Screen.PreLogin )
				{
					backgroundImage = IconLibrary.GetImage( IconLibrary.ImageID.LowPreLogin );
				}
				else
				{
					// Any screen other than App, Messages and PreLogin, Login included, falls
					// through to the login image.
					backgroundImage = IconLibrary.GetImage( IconLibrary.ImageID.LowLogin );
				}

				ShowWireFrameModel( false );
			}
			else
			{
				ShowWireFrameModel( true );
				// Cleared so the wireframe is not drawn over a leftover example image.
				backgroundImage = null;
			}

			u_overview.BackgroundImage = backgroundImage;
		}

		/// <summary>
		/// Sets the same visibility on all fourteen wireframe controls; the u_overview panel itself
		/// stays visible in both modes.
		/// </summary>
		private void ShowWireFrameModel( bool show )
		{
			u_bottomBar.Visible = show;
			u_headerBar.Visible = show;
			u_headerLabel.Visible = show;
			u_mainBar1.Visible = show;
			u_mainBar2.Visible = show;
			u_mainBar3.Visible = show;
			u_mainBottomBar.Visible = show;
			u_mainDots.Visible = show;
			u_mainLabel.Visible = show;
			u_mainPlaceholderPane.Visible = show;
			u_mainTopBar.Visible = show;
			u_navBar1.Visible = show;
			u_navDots.Visible = show;
			u_navLinksPane.Visible = show;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LowOverview));
			this.u_headerLabel = new System.Windows.Forms.Label();
			this.u_overview = new System.Windows.Forms.Panel();
			this.u_navLinksPane = new System.Windows.Forms.Panel();
			this.u_navDots = new System.Windows.Forms.Label();
			this.u_mainPlaceholderPane = new System.Windows.Forms.Panel();
			this.u_mainDots = new System.Windows.Forms.Label();
			this.u_mainLabel = new System.Windows.Forms.Label();
			this.u_navBar1 = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_mainBar2 = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_mainBar1 = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_mainBar3 = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_bottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_mainBottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_mainTopBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_headerBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
			this.u_overview.SuspendLayout();
			this.u_navLinksPane.SuspendLayout();
			this.u_mainPlaceholderPane.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_headerLabel
			// 
			this.u_headerLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
			this.u_headerLabel.Name = "u_headerLabel";
			// 
			// u_overview
			// 
			this.u_overview.BackColor = System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources(this.u_overview, "u_overview");
			this.u_overview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.u_overview.Controls.Add(this.u_navLinksPane);
			this.u_overview.Controls.Add(this.u_mainPlaceholderPane);
			this.u_overview.Controls.Add(this.u_bottomBar);
			this.u_overview.Controls.Add(this.u_mainBottomBar);
			this.u_overview.Controls.Add(this.u_mainLabel);
			this.u_overview.Controls.Add(this.u_headerLabel);
			this.u_overview.Controls.Add(this.u_mainTopBar);
			this.u_overview.Controls.Add(this.u_headerBar);
			this.u_overview.Name = "u_overview";
			// 
			// u_navLinksPane
			// 
			this.u_navLinksPane.Controls.Add(this.u_navBar1);
			this.u_navLinksPane.Controls.Add(this.u_navDots);
			resources.ApplyResources(this.u_navLinksPane, "u_navLinksPane");
			this.u_navLinksPane.Name = "u_navLinksPane";
			// 
			// u_navDots
			// 
			this.u_navDots.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_navDots, "u_navDots");
			this.u_navDots.Name = "u_navDots";
			// 
			// u_mainPlaceholderPane
			// 
			this.u_mainPlaceholderPane.Controls.Add(this.u_mainBar2);
			this.u_mainPlaceholderPane.Controls.Add(this.u_mainBar1);
			this.u_mainPlaceholderPane.Controls.Add(this.u_mainDots);
			this.u_mainPlaceholderPane.Controls.Add(this.u_mainBar3);
			resources.ApplyResources(this.u_mainPlaceholderPane, "u_mainPlaceholderPane");
			this.u_mainPlaceholderPane.Name = "u_mainPlaceholderPane";
			// 
			// u_mainDots
			// 
			this.u_mainDots.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_mainDots, "u_mainDots");
			this.u_mainDots.Name = "u_mainDots";
			// 
			// u_mainLabel
			// 
			resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
			this.u_mainLabel.BackColor = System.Drawing.Color.Transparent;
			this.u_mainLabel.Name = "u_mainLabel";
			// 
			// u_navBar1
			// 
			this.u_navBar1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_navBar1, "u_navBar1");
			this.u_navBar1.Name = "u_navBar1";
			this.u_navBar1.TabStop = false;
			// 
			// u_mainBar2
			// 
			this.u_mainBar2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_mainBar2, "u_mainBar2");
			this.u_mainBar2.Name = "u_mainBar2";
			this.u_mainBar2.TabStop = false;
			// 
			// u_mainBar1
			// 
			this.u_mainBar1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_mainBar1, "u_mainBar1");
			this.u_mainBar1.Name = "u_mainBar1";
			this.u_mainBar1.TabStop = false;
			// 
			// u_mainBar3
			// 
			this.u_mainBar3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_mainBar3, "u_mainBar3");
			this.u_mainBar3.Name = "u_mainBar3";
			this.u_mainBar3.TabStop = false;
			// 
			// u_bottomBar
			// 
			this.u_bottomBar.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
			this.u_bottomBar.Name = "u_bottomBar";
			this.u_bottomBar.TabStop = false;
			// 
			// u_mainBottomBar
			// 
			this.u_mainBottomBar.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_mainBottomBar, "u_mainBottomBar");
			this.u_mainBottomBar.Name = "u_mainBottomBar";
			this.u_mainBottomBar.TabStop = false;
			// 
			// u_mainTopBar
			// 
			this.u_mainTopBar.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_mainTopBar, "u_mainTopBar");
			this.u_mainTopBar.Name = "u_mainTopBar";
			this.u_mainTopBar.TabStop = false;
			// 
			// u_headerBar
			// 
			this.u_headerBar.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.u_headerBar, "u_headerBar");
			this.u_headerBar.Name = "u_headerBar";
			this.u_headerBar.TabStop = false;
			// 
			// LowOverview
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.u_overview);
			this.Name = "LowOverview";
			this.u_overview.ResumeLayout(false);
			this.u_overview.PerformLayout();
			this.u_navLinksPane.ResumeLayout(false);
			this.u_mainPlaceholderPane.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
