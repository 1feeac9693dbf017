/*
 * Shows the Full layout either as a sample screenshot for a chosen screen or as a wireframe of
 * labelled bars. UpdateControlStates switches between the two views: exactly one of them is
 * visible, and parts that do not apply to a screen are hidden in both. In example mode, tooltips
 * on transparent panels over the screenshot name each region, using the wireframe label texts.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Resources;
using static Obrotro.CMI.WIExt.Resources.IconLibrary;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// Representation of the Full Layout overview
    /// </summary>
    [UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class FullOverview : System.Windows.Forms.UserControl
    {
        #region Controls
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel u_overview;
        private SeparatorBar u_footerBar;
        private SeparatorBar u_mainBottomBar;
        private System.Windows.Forms.Label u_welcomeLabel;
        private SeparatorBar u_mainTopBar;
        private SeparatorBar u_headerBar;
        private System.Windows.Forms.ToolTip u_toolTips;

        private System.Windows.Forms.Panel u_NavPanel;
        private System.Windows.Forms.Panel u_titlePanel;
        private System.Windows.Forms.Panel u_systemPanel;
        private System.Windows.Forms.Panel u_headerPanel;
        private System.Windows.Forms.Panel u_footerPanel;
        private System.Windows.Forms.Label u_headerLabel;
        private System.Windows.Forms.Label u_navLabel;
        private System.Windows.Forms.Label u_mainLabel;
        private System.Windows.Forms.Label u_sysMessageLabel;
        private System.Windows.Forms.Panel u_welcomePanel;
        private System.Windows.Forms.Label u_footerTextLabel;
        #endregion
        #region Construction
        /// <summary>
        /// Constructs the Full Layout Overview
        /// </summary>
        public FullOverview()
        {
            // Must come first: the labels get their text from resources here, and the tooltips
            // below copy that text.
            InitializeComponent();

            // Each transparent panel lies over a region of the screenshot and shows the name of
            // that region as a tooltip.
            u_toolTips.SetToolTip(u_headerPanel, u_headerLabel.Text);
            u_toolTips.SetToolTip(u_NavPanel, u_navLabel.Text);
            u_toolTips.SetToolTip(u_titlePanel, u_mainLabel.Text);
            u_toolTips.SetToolTip(u_welcomePanel, u_welcomeLabel.Text);
            u_toolTips.SetToolTip(u_systemPanel, u_sysMessageLabel.Text);
            u_toolTips.SetToolTip(u_footerPanel, u_footerTextLabel.Text);
            u_toolTips.SetToolTip(u_titlePanel, u_mainLabel.Text);
        }

        /// <summary>
        /// The showExample flag is negated for the wireframe, so the example and the wireframe are
        /// never visible together.
        /// </summary>
        internal void UpdateControlStates(Screen screen, bool showExample)
        {
            ShowExample(showExample, screen);
            ShowWireFrameModel(!showExample, screen);
        }

        #endregion

        #region Show hide controls

        private void ShowExample(bool showExample, Screen screen)
        {
            // Stays null when the example is off or the screen is not one of the four below, which
            // clears the background image.
            Image image = null;
            if (showExample)
            {
                if (screen == Screen.App)
                {
                    image = IconLibrary.GetImage(ImageID.FullApp);
                }
                else if (screen == Screen.Messages)
                {
                    image = IconLibrary.GetImage(ImageID.FullMessages);
                }
                else if (screen == Screen.Login)
                {
                    image = IconLibrary.GetImage(ImageID.FullAdvancedLogin);
                }
                else if (screen == Screen.SimpleLogin)
                {
                    image = IconLibrary.GetImage(ImageID.FullSimpleLogin);
                }
            }

            // Example
            u_titlePanel.Visible = showExample;
            u_footerPanel.Visible = showExample;
            // The simple login screen has no header or navigation area, so those panels stay
            // hidden there.
            u_headerPanel.Visible = showExample && (screen != Screen.SimpleLogin);
            u_NavPanel.Visible = showExample && (screen != Screen.SimpleLogin);
            // The Messages screen has no separate system-message area.
            u_systemPanel.Visible = showExample && (screen != Screen.Messages);
            u_welcomePanel.Visible = showExample;
            // Assigned even when null, so switching to the wireframe removes any screenshot left
            // from before.
            u_overview.BackgroundImage = image;
        }

        /// <summary>
        /// Uses the same screen rules as ShowExample, so both views hide the same regions for each
        /// screen.
        /// </summary>
        private void ShowWireFrameModel(bool show, Screen screen)
        {
            // WireFrame
            u_footerBar.Visible = show;
            u_footerTextLabel.Visible = show;
            u_welcomeLabel.Visible = show;
            u_mainBottomBar.Visible = show;
            u_mainTopBar.Visible = show;
            u_mainLabel.Visible = show;
            u_headerBar.Visible = show &&  (screen != Screen.SimpleLogin);
            u_headerLabel.Visible = show &&  (screen != Screen.SimpleLogin);
            u_navLabel.Visible = show &&  (screen != Screen.SimpleLogin);
            u_sysMessageLabel.Visible = show && (screen != Screen.Messages);
            // This later value is the one that holds, so the bottom bar also stays hidden on the
            // Messages screen.
            u_mainBottomBar.Visible = show && (screen != Screen.Messages);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullOverview));
            this.u_overview = new System.Windows.Forms.Panel();
            this.u_footerTextLabel = new System.Windows.Forms.Label();
            this.u_headerLabel = new System.Windows.Forms.Label();
            this.u_navLabel = new System.Windows.Forms.Label();
            this.u_NavPanel = new System.Windows.Forms.Panel();
            this.u_mainLabel = new System.Windows.Forms.Label();
            this.u_sysMessageLabel = new System.Windows.Forms.Label();
            this.u_headerBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_footerBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_mainBottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_welcomeLabel = new System.Windows.Forms.Label();
            this.u_mainTopBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_headerPanel = new System.Windows.Forms.Panel();
            this.u_systemPanel = new System.Windows.Forms.Panel();
            this.u_footerPanel = new System.Windows.Forms.Panel();
            this.u_titlePanel = new System.Windows.Forms.Panel();
            this.u_welcomePanel = new System.Windows.Forms.Panel();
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
            this.u_overview.Controls.Add(this.u_navLabel);
            this.u_overview.Controls.Add(this.u_mainLabel);
            this.u_overview.Controls.Add(this.u_sysMessageLabel);
            this.u_overview.Controls.Add(this.u_headerBar);
            this.u_overview.Controls.Add(this.u_footerBar);
            this.u_overview.Controls.Add(this.u_mainBottomBar);
            this.u_overview.Controls.Add(this.u_welcomeLabel);
            this.u_overview.Controls.Add(this.u_mainTopBar);
            this.u_overview.Controls.Add(this.u_systemPanel);
            this.u_overview.Controls.Add(this.u_footerPanel);
            this.u_overview.Controls.Add(this.u_titlePanel);
            this.u_overview.Controls.Add(this.u_NavPanel);
            this.u_overview.Controls.Add(this.u_headerPanel);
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
            // u_navLabel
            // 
            resources.ApplyResources(this.u_navLabel, "u_navLabel");
            this.u_navLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_navLabel.Name = "u_navLabel";
            // 
            // u_NavPanel
            // 
            this.u_NavPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_NavPanel, "u_NavPanel");
            this.u_NavPanel.Name = "u_NavPanel";
            // 
            // u_mainLabel
            // 
            resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
            this.u_mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_mainLabel.Name = "u_mainLabel";
            // 
            // u_sysMessageLabel
            // 
            resources.ApplyResources(this.u_sysMessageLabel, "u_sysMessageLabel");
            this.u_sysMessageLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_sysMessageLabel.Name = "u_sysMessageLabel";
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
            // u_mainBottomBar
            // 
            this.u_mainBottomBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainBottomBar, "u_mainBottomBar");
            this.u_mainBottomBar.Name = "u_mainBottomBar";
            this.u_mainBottomBar.TabStop = false;
            // 
            // u_welcomeLabel
            // 
            resources.ApplyResources(this.u_welcomeLabel, "u_welcomeLabel");
            this.u_welcomeLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_welcomeLabel.Name = "u_welcomeLabel";
            // 
            // u_mainTopBar
            // 
            this.u_mainTopBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainTopBar, "u_mainTopBar");
            this.u_mainTopBar.Name = "u_mainTopBar";
            this.u_mainTopBar.TabStop = false;
            // 
            // u_headerPanel
            // 
            this.u_headerPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
            this.u_headerPanel.Name = "u_headerPanel";
            // 
            // u_systemPanel
            // 
            this.u_systemPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_systemPanel, "u_systemPanel");
            this.u_systemPanel.Name = "u_systemPanel";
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
            this.u_titlePanel.Controls.Add(this.u_welcomePanel);
            resources.ApplyResources(this.u_titlePanel, "u_titlePanel");
            this.u_titlePanel.Name = "u_titlePanel";
            // 
            // u_welcomePanel
            // 
            resources.ApplyResources(this.u_welcomePanel, "u_welcomePanel");
            this.u_welcomePanel.Name = "u_welcomePanel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_overview);
            this.Name = "FullOverview";
            this.u_overview.ResumeLayout(false);
            this.u_overview.PerformLayout();
            this.u_titlePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

    }
}
