/*
 * Draws a small preview of the Full layout from panels and labels, recoloured from branding
 * settings. PopulateFromData reads the right-hand colours and picks the site logo, then calls
 * UpdateThumbnail. UpdateThumbnail pushes the current state into the child controls: the header
 * and footer flags, the left and right colours and the icon column count. The RightBackColor and
 * RightTextColor setters also redraw straight away, so each change shows without another call.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;

using Obrotro.CMI.WIExt.WIForms.Controls;
using static Obrotro.CMI.WIExt.Resources.IconLibrary;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// A thumbnail that displays an approximation of the Full cosmetic layout.
    /// </summary>
    [UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class FullLayoutThumbnail : ThumbnailBase
    {
        #region Fields
        private Panel u_overallPanel;
        private Panel u_footerPanel;
        private Label u_footerBar;
        private Label u_footerLabel;
        private Panel u_headerPanel;
        private Label u_headerLabel;
        private Label u_logoLabel;
        private Label u_headerBar;
        private Panel u_leftPanel;
        private Panel u_rightPanel;
        private Label u_welcomeTitleBar;
        private Label u_messageTitleBar;
        private Panel u_vertHeaderBar;
        private Label u_leftTitleBar;
        private HScrollBar u_hScrollBar;
        private SmallAppIcons u_icons;
        private System.ComponentModel.Container components = null;

        private IconLibraryHolder u_siteLogo;

        /// <summary>
        /// Light grey background and black text are shown until PopulateFromData or the
        /// RightBackColor setter replaces them.
        /// </summary>
        private Color m_rightBackColor = Color.LightGray;
        private Color m_rightTextColor = Color.Black;
        #endregion
        #region Constructor

        /// <summary>
        /// Initialises the instance.
        /// </summary>
        public FullLayoutThumbnail()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the background colour for the right panel of the thumbnail.
        /// </summary>
        public Color RightBackColor
        {
            get
            {
                return m_rightBackColor;
            }
            set
            {
                m_rightBackColor = value;
                // Redraws at once; every child control is recoloured, not just the right panel.
                UpdateThumbnail();
            }
        }

        /// <summary>
        /// Gets or sets the colour for text on the right panel of the thumbnail.
        /// </summary>
        public Color RightTextColor
        {
            get
            {
                return m_rightTextColor;
            }
            set
            {
                m_rightTextColor = value;
                UpdateThumbnail();
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Updates thumbnail with new branding configuration. The data is
        /// converted from Strings to Colors as needed.
        /// </summary>
        /// <param name="brandingConfig">Interface which provides access to the branding config items.</param>
        internal override void PopulateFromData(IBrandingConfiguration brandingConfig)
        {
            // Runs first; SiteType, read further down, comes from the base class.
            base.PopulateFromData(brandingConfig);

            // Set the message heading background color
            try
            {
                // ColorTranslator.FromHtml throws on text it cannot parse, so the catch falls back
                // to the default colour. If the default also fails to parse, the exception escapes
                // this method.
                m_rightBackColor = ColorTranslator.FromHtml(brandingConfig.MsgHeadingColor);
            }
            catch
            {
                // Writing the field rather than the property skips the setter's redraw; the single
                // UpdateThumbnail at the end does it once.
                m_rightBackColor = ColorTranslator.FromHtml(brandingConfig.DefaultMsgHeadingColor);
            }

            // Set the message heading text color
            try
            {
                m_rightTextColor = ColorTranslator.FromHtml(brandingConfig.MsgHeadingTextColor);
            }
            catch
            {
                m_rightTextColor = ColorTranslator.FromHtml(brandingConfig.DefaultMsgHeadingTextColor);
            }

            // Site types other than these two leave ImageID as it was, which starts as WISite from
            // the designer.
            switch (this.SiteType)
            {
                case SiteType.Web:
                    u_siteLogo.ImageID = ImageID.WISite;
                    break;
                case SiteType.MobilePhoneManager:
                    u_siteLogo.ImageID = ImageID.MCMSite;
                    break;
            }

            // Needed because the colour fields above were set without going through the property
            // setters.
            UpdateThumbnail();
        }

        /// <summary>
        /// Updates the thumbnail's appearance based on the current internal configuration.
        /// </summary>
        internal override void UpdateThumbnail()
        {
            // A disabled header or footer is drawn in light grey, and its text is light grey too,
            // so it blends in. For example, with DisplayHeader false, both header bars and both
            // header labels turn LightGray.
            Color headerColor = (DisplayHeader ? BrandingColor : Color.LightGray);
            Color footerColor = (DisplayFooter ? BrandingColor : Color.LightGray);
            Color headerText = (DisplayHeader ? Color.Black : Color.LightGray);
            Color footerText = (DisplayFooter ? Color.Black : Color.LightGray);

            // The logo is hidden rather than removed, so the header keeps its layout.
            u_siteLogo.Visible = DisplaySiteLogo;

            u_headerBar.BackColor = headerColor;
            u_vertHeaderBar.BackColor = headerColor;
            u_footerBar.BackColor = footerColor;

            u_logoLabel.ForeColor = headerText;
            u_headerLabel.ForeColor = headerText;
            u_footerLabel.ForeColor = footerText;

            u_leftTitleBar.BackColor = LeftBackColor;
            u_leftTitleBar.ForeColor = LeftTextColor;
            u_leftTitleBar.Text = LeftTitleText;

            // The welcome bar and the message bar share the same right-panel colours.
            u_welcomeTitleBar.BackColor = m_rightBackColor;
            u_welcomeTitleBar.ForeColor = m_rightTextColor;

            u_messageTitleBar.BackColor = m_rightBackColor;
            u_messageTitleBar.ForeColor = m_rightTextColor;

            u_icons.Columns = IconsColumn;
            // The scroll bar appears only above three columns. With 4 columns it is shown; with 3
            // it is hidden.
            u_hScrollBar.Visible = IconsColumn > 3;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullLayoutThumbnail));
            this.u_overallPanel = new System.Windows.Forms.Panel();
            this.u_footerPanel = new System.Windows.Forms.Panel();
            this.u_footerBar = new System.Windows.Forms.Label();
            this.u_footerLabel = new System.Windows.Forms.Label();
            this.u_headerPanel = new System.Windows.Forms.Panel();
            this.u_siteLogo = new IconLibraryHolder();
            this.u_headerLabel = new System.Windows.Forms.Label();
            this.u_vertHeaderBar = new System.Windows.Forms.Panel();
            this.u_logoLabel = new System.Windows.Forms.Label();
            this.u_headerBar = new System.Windows.Forms.Label();
            this.u_leftPanel = new System.Windows.Forms.Panel();
            this.u_icons = new SmallAppIcons();
            this.u_hScrollBar = new System.Windows.Forms.HScrollBar();
            this.u_leftTitleBar = new System.Windows.Forms.Label();
            this.u_rightPanel = new System.Windows.Forms.Panel();
            this.u_welcomeTitleBar = new System.Windows.Forms.Label();
            this.u_messageTitleBar = new System.Windows.Forms.Label();
            this.u_overallPanel.SuspendLayout();
            this.u_footerPanel.SuspendLayout();
            this.u_headerPanel.SuspendLayout();
            this.u_leftPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_overallPanel
            // 
            this.u_overallPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_overallPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_overallPanel.Controls.Add(this.u_footerPanel);
            this.u_overallPanel.Controls.Add(this.u_headerPanel);
            this.u_overallPanel.Controls.Add(this.u_leftPanel);
            this.u_overallPanel.Controls.Add(this.u_rightPanel);
            resources.ApplyResources(this.u_overallPanel, "u_overallPanel");
            this.u_overallPanel.Name = "u_overallPanel";
            // 
            // u_footerPanel
            // 
            this.u_footerPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_footerPanel.Controls.Add(this.u_footerBar);
            this.u_footerPanel.Controls.Add(this.u_footerLabel);
            resources.ApplyResources(this.u_footerPanel, "u_footerPanel");
            this.u_footerPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_footerPanel.Name = "u_footerPanel";
            // 
            // u_footerBar
            // 
            this.u_footerBar.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.u_footerBar, "u_footerBar");
            this.u_footerBar.Name = "u_footerBar";
            // 
            // u_footerLabel
            // 
            this.u_footerLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.u_footerLabel, "u_footerLabel");
            this.u_footerLabel.Name = "u_footerLabel";
            // 
            // u_headerPanel
            // 
            this.u_headerPanel.Controls.Add(this.u_siteLogo);
            this.u_headerPanel.Controls.Add(this.u_headerLabel);
            this.u_headerPanel.Controls.Add(this.u_vertHeaderBar);
            this.u_headerPanel.Controls.Add(this.u_logoLabel);
            this.u_headerPanel.Controls.Add(this.u_headerBar);
            resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
            this.u_headerPanel.Name = "u_headerPanel";
            // 
            // u_siteLogo
            // 
            resources.ApplyResources(this.u_siteLogo, "u_siteLogo");
            this.u_siteLogo.BackColor = System.Drawing.Color.Transparent;
            this.u_siteLogo.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.WISite;
            this.u_siteLogo.ImageSize = Obrotro.CMI.WIExt.Resources.IconLibrary.IconSize.Size_24;
            this.u_siteLogo.Name = "u_siteLogo";
            // 
            // u_headerLabel
            // 
            resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
            this.u_headerLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_headerLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_headerLabel.Name = "u_headerLabel";
            // 
            // u_vertHeaderBar
            // 
            this.u_vertHeaderBar.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.u_vertHeaderBar, "u_vertHeaderBar");
            this.u_vertHeaderBar.Name = "u_vertHeaderBar";
            // 
            // u_logoLabel
            // 
            this.u_logoLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_logoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.u_logoLabel, "u_logoLabel");
            this.u_logoLabel.Name = "u_logoLabel";
            // 
            // u_headerBar
            // 
            this.u_headerBar.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.u_headerBar, "u_headerBar");
            this.u_headerBar.Name = "u_headerBar";
            // 
            // u_leftPanel
            // 
            this.u_leftPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_leftPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_leftPanel.Controls.Add(this.u_icons);
            this.u_leftPanel.Controls.Add(this.u_hScrollBar);
            this.u_leftPanel.Controls.Add(this.u_leftTitleBar);
            this.u_leftPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.u_leftPanel, "u_leftPanel");
            this.u_leftPanel.Name = "u_leftPanel";
            // 
            // u_icons
            // 
            this.u_icons.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.u_icons, "u_icons");
            this.u_icons.Name = "u_icons";
            this.u_icons.TabStop = false;
            // 
            // u_hScrollBar
            // 
            resources.ApplyResources(this.u_hScrollBar, "u_hScrollBar");
            this.u_hScrollBar.Name = "u_hScrollBar";
            // 
            // u_leftTitleBar
            // 
            this.u_leftTitleBar.BackColor = System.Drawing.SystemColors.ActiveBorder;
            resources.ApplyResources(this.u_leftTitleBar, "u_leftTitleBar");
            this.u_leftTitleBar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_leftTitleBar.Name = "u_leftTitleBar";
            // 
            // u_rightPanel
            // 
            this.u_rightPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_rightPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_rightPanel.Controls.Add(this.u_welcomeTitleBar);
            this.u_rightPanel.Controls.Add(this.u_messageTitleBar);
            this.u_rightPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
            this.u_rightPanel.Name = "u_rightPanel";
            // 
            // u_welcomeTitleBar
            // 
            this.u_welcomeTitleBar.BackColor = System.Drawing.SystemColors.ActiveBorder;
            resources.ApplyResources(this.u_welcomeTitleBar, "u_welcomeTitleBar");
            this.u_welcomeTitleBar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_welcomeTitleBar.Name = "u_welcomeTitleBar";
            // 
            // u_messageTitleBar
            // 
            resources.ApplyResources(this.u_messageTitleBar, "u_messageTitleBar");
            this.u_messageTitleBar.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.u_messageTitleBar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.u_messageTitleBar.Name = "u_messageTitleBar";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.u_overallPanel);
            this.Name = "FullLayoutThumbnail";
            this.u_overallPanel.ResumeLayout(false);
            this.u_footerPanel.ResumeLayout(false);
            this.u_headerPanel.ResumeLayout(false);
            this.u_headerPanel.PerformLayout();
            this.u_leftPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
