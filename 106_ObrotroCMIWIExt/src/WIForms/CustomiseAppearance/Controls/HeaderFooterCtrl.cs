/*
 * Lets the user edit header and footer branding: whether header and footer are shown, the header
 * and logo image URLs, an optional logo link, an optional site logo and the branding color.
 * PopulateFromData reads the branding settings from whichever of the two configuration kinds the
 * transaction holds and loads them into the controls. ValidateInput checks the URL fields and
 * shows a warning for each bad one. UpdateConfiguration then writes the control values back.
 * Whenever a checkbox changes, UpdateControlStates runs again, so fields that depend on a checkbox
 * are enabled only while it applies.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;

using Obrotro.CMI.WIExt.WIForms.Controls;
using static Obrotro.CMI.WIExt.Resources.IconLibrary;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{

    /// <summary>
    /// The attribute names the color button so that UI tests skip it under the button hot-key
    /// category.
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_colorButton", UITests.Support.IgnoreCategory.ButtonHotKey)]
    public class HeaderFooterCtrl : UserControl
    {
        /// <summary>
        /// Holds the last value given to the SiteType property. The property setter also swaps the
        /// site logo icon, so assign through the property rather than this field.
        /// </summary>
        private SiteType    m_siteType;
        private System.ComponentModel.IContainer components;
        private CheckBox u_displayFooter;
        private CheckBox u_displaySiteLogo;
        private Label u_brandingColorLabel;
        private Label u_logoLocationLabel;
        private Label u_headerLocationLabel;
        private GroupBox u_HFGroup;
        private ColorButton u_colorButton;
        private TextBox u_linkLocationValue;
        private CheckBox u_logoLinkCheckbox;
        private CheckBox u_displayHeader;
        private IconLibraryHolder u_siteLogo;
        private TextBox u_headerLocationValue;
        private TextBox u_logoLocationValue;

        public HeaderFooterCtrl()
        {
            // MaintainAccessibility reads label texts, which ApplyResources sets inside
            // InitializeComponent, so it must run afterwards.
            InitializeComponent();

            MaintainAccessibility();
        }

        internal void PopulateFromData( ITransaction configTransaction )
        {
            // Only the two configuration kinds below are handled; any other configuration leaves
            // the controls as they are.
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration config = (IWIConfiguration)configTransaction.Configuration;
                PopulateFromData(config.BrandingConfiguration);
            }
            else if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration config = (IMCMConfiguration)configTransaction.Configuration;
                PopulateFromData(config.BrandingConfiguration);
            }
        }

        private void PopulateFromData(IBrandingConfiguration config)
        {
            u_displayHeader.Checked     = config.DisplayHeader;             
            u_logoLocationValue.Text    = config.CorpLogoURL;      
            u_headerLocationValue.Text  = config.HeadingImageURL;   

            // The checkbox is ticked for any non-null URL, including an empty string; in that case
            // ValidateInput later reports the link as required.
            u_logoLinkCheckbox.Checked  = config.CorpHomePageURL != null;

            u_linkLocationValue.Text    = config.CorpHomePageURL;   

            // Only branding configurations that also implement IBrandingConfiguration45 carry the
            // site-logo setting, so for the rest the checkbox and icon are hidden.
            IBrandingConfiguration45 siteConfig = config as IBrandingConfiguration45;
            if (siteConfig == null)
            {
                u_displaySiteLogo.Visible   = false;
                u_siteLogo.Visible          = false;
            }
            else
            {
                u_displaySiteLogo.Visible   = true;
                u_siteLogo.Visible          = true;

                u_displaySiteLogo.Checked = siteConfig.DisplaySiteLogo;
            }

            u_displayFooter.Checked     = config.DisplayFooter;            

            // BrandingColor maybe 0 length string if user selected transparency
            // but not applied yet (commited).
            //
            try
            { 
                u_colorButton.HtmlName = config.BrandingColor;
            }
            catch(Exception)
            {
                // Any exception from assigning the stored color falls back to the configuration's
                // default color, so the button never keeps the previous value.
                u_colorButton.HtmlName = config.DefaultBrandingColor;
            }

            // CheckedChanged fires only when a value actually changes, so this call is needed to
            // set enabled states when the loaded values match the current ones.
            UpdateControlStates();
        }


        /// <summary>
        /// Every field is checked even after a failure, so the user may see several warning boxes
        /// in a row; the result is false if any check failed.
        /// </summary>
        internal bool ValidateInput()
        {
            bool valid = true;

            // Check Header & Logo Image URL
            //
            string headerText = u_headerLocationValue.Text.Trim();
            // Header and logo URLs are checked whether or not the header is displayed. A URL
            // passes only if it both contains a file name and is a valid base or relative URL.
            if (!Validator.IsFileNameInURL(headerText) || !Validator.IsValidBaseOrRelativeURL(headerText))
            {
                MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidHeaderImgURL");
                valid = false;
            }

            string logoText = u_logoLocationValue.Text.Trim();
            if (!Validator.IsFileNameInURL(logoText) || !Validator.IsValidBaseOrRelativeURL(logoText))
            {
                MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidLogoImgURL");
                valid = false;
            }  

            // Check Link Url
            //
            if (u_logoLinkCheckbox.Checked)
            {
                // Example: with the link box ticked and text "   ", trimming gives length 0, so
                // the required-link warning shows rather than the invalid-URL one.
                string linkText = u_linkLocationValue.Text.Trim();
                if (linkText.Length == 0)
                {
                    MessageBoxHelper.WarningBox("$CustomiseAppearance_LogoLinkRequired");
                    valid = false;
                }
                else if (!Validator.IsFileNameInURL(linkText) || !Validator.IsValidBaseOrRelativeURL(linkText))
                {
                    MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidLogoLinkURL");
                    valid = false;
                }
            }

            return valid;
        }


        internal void UpdateConfiguration( ITransaction configTransaction )
        {
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration config = (IWIConfiguration)configTransaction.Configuration;
                UpdateConfiguration(config.BrandingConfiguration);
            }
            else if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration config = (IMCMConfiguration)configTransaction.Configuration;
                UpdateConfiguration(config.BrandingConfiguration);
            }
        }

        private void UpdateConfiguration(IBrandingConfiguration config)
        {
            config.DisplayHeader    = u_displayHeader.Checked;  

            // Blank or whitespace-only text is stored as null; for example, "  " trims to length 0
            // and becomes null. Other text is stored trimmed.
            config.CorpLogoURL      = u_logoLocationValue.Text.Trim().Length > 0     // null or not empty
                                    ? u_logoLocationValue.Text.Trim() 
                                    : null;
            config.HeadingImageURL  = u_headerLocationValue.Text.Trim().Length > 0   // null or not empty
                                    ? u_headerLocationValue.Text.Trim()
                                    : null;

            // Unticking the link box clears the stored home page URL, so PopulateFromData will
            // later show the box unticked.
            if (u_logoLinkCheckbox.Checked)
            {
                config.CorpHomePageURL= u_linkLocationValue.Text;
            }
            else
            {
                config.CorpHomePageURL= null;
            }

            IBrandingConfiguration45 siteConfig = config as IBrandingConfiguration45;
            // The site-logo setting is written only when the configuration supports it, matching
            // the controls hidden in PopulateFromData.
            if (siteConfig != null)
            {
                siteConfig.DisplaySiteLogo = u_displaySiteLogo.Checked;  
            }

            config.DisplayFooter    = u_displayFooter.Checked;  

            config.BrandingColor    = u_colorButton.HtmlName;
        }

        internal SiteType SiteType
        {
            get
            {
                return m_siteType;
            }
            set
            {
                m_siteType = value;
                // Values other than WI and MCM update the stored site type but keep the icon
                // already shown, which starts as the WI site image from the designer.
                switch (value)
                {
                    case SiteType.WI:
                        u_siteLogo.ImageID = ImageID.WISite;
                        break;
                    case SiteType.MCM:
                        u_siteLogo.ImageID = ImageID.MCMSite;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies each neighbouring label's text, trimmed by UIStringsHelper, into the accessible
        /// name of the control that label describes; the link box takes the link checkbox's
        /// caption.
        /// </summary>
        private void MaintainAccessibility()
        {
            // Buttons
            //
            u_colorButton.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_brandingColorLabel.Text);

            // Textbox
            //
            u_headerLocationValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_headerLocationLabel.Text);
            u_logoLocationValue.AccessibleName   = UIStringsHelper.TrimAccessibleName(u_logoLocationLabel.Text);
            u_linkLocationValue.AccessibleName   = UIStringsHelper.TrimAccessibleName(u_logoLinkCheckbox.Text);
        }

        private void UpdateControlStates()
        {
            // Header-related fields follow the header checkbox, and the link field and site icon
            // also need their own checkbox ticked. Example: with the header on and the link box
            // off, the link checkbox is enabled but the link text box is disabled.
            bool headerOn = u_displayHeader.Checked;
            bool footerOn = u_displayFooter.Checked;

            u_headerLocationLabel.Enabled   = headerOn;
            u_headerLocationValue.Enabled   = headerOn;

            u_logoLocationLabel.Enabled     = headerOn;
            u_logoLocationValue.Enabled     = headerOn;

            u_logoLinkCheckbox.Enabled      = headerOn;
            u_linkLocationValue.Enabled     = headerOn  && u_logoLinkCheckbox.Checked;

            u_displaySiteLogo.Enabled       = headerOn;
            u_siteLogo.Enabled              = headerOn && u_displaySiteLogo.Checked;

            // The branding color applies while either the header or the footer is shown, so it is
            // disabled only when both are off.
            u_brandingColorLabel.Enabled    = headerOn || footerOn;
            u_colorButton.Enabled           = headerOn || footerOn;
        }

        /// <summary>
        /// Each CheckedChanged handler below just recomputes every enabled state, so the order in
        /// which boxes change does not matter.
        /// </summary>
        private void u_displayHeader_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_displaySiteiLogo_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_logoLinkCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_displayFooter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    #region WinForm Desinger generated

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {

                // components starts null, so the check guards the Dispose call.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderFooterCtrl));
            this.u_displayFooter = new System.Windows.Forms.CheckBox();
            this.u_displaySiteLogo = new System.Windows.Forms.CheckBox();
            this.u_brandingColorLabel = new System.Windows.Forms.Label();
            this.u_logoLocationLabel = new System.Windows.Forms.Label();
            this.u_headerLocationLabel = new System.Windows.Forms.Label();
            this.u_HFGroup = new System.Windows.Forms.GroupBox();
            this.u_siteLogo = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_colorButton = new Obrotro.CMI.WIExt.Forms.Controls.ColorButton();
            this.u_linkLocationValue = new System.Windows.Forms.TextBox();
            this.u_logoLinkCheckbox = new System.Windows.Forms.CheckBox();
            this.u_displayHeader = new System.Windows.Forms.CheckBox();
            this.u_logoLocationValue = new System.Windows.Forms.TextBox();
            this.u_headerLocationValue = new System.Windows.Forms.TextBox();
            this.u_HFGroup.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.u_displayFooter, "u_displayFooter");
            this.u_displayFooter.Name = "u_displayFooter";
            this.u_displayFooter.CheckedChanged += new System.EventHandler(this.u_displayFooter_CheckedChanged);
            resources.ApplyResources(this.u_displaySiteLogo, "u_displaySiteLogo");
            this.u_displaySiteLogo.Name = "u_displaySiteLogo";
            this.u_displaySiteLogo.CheckedChanged += new System.EventHandler(this.u_displaySiteiLogo_CheckedChanged);
            resources.ApplyResources(this.u_brandingColorLabel, "u_brandingColorLabel");
            this.u_brandingColorLabel.Name = "u_brandingColorLabel";
            resources.ApplyResources(this.u_logoLocationLabel, "u_logoLocationLabel");
            this.u_logoLocationLabel.Name = "u_logoLocationLabel";
            resources.ApplyResources(this.u_headerLocationLabel, "u_headerLocationLabel");
            this.u_headerLocationLabel.Name = "u_headerLocationLabel";
            this.u_HFGroup.Controls.Add(this.u_headerLocationValue);
            this.u_HFGroup.Controls.Add(this.u_logoLocationValue);
            this.u_HFGroup.Controls.Add(this.u_siteLogo);
            this.u_HFGroup.Controls.Add(this.u_displayFooter);
            this.u_HFGroup.Controls.Add(this.u_displaySiteLogo);
            this.u_HFGroup.Controls.Add(this.u_brandingColorLabel);
            this.u_HFGroup.Controls.Add(this.u_logoLocationLabel);
            this.u_HFGroup.Controls.Add(this.u_headerLocationLabel);
            this.u_HFGroup.Controls.Add(this.u_colorButton);
            this.u_HFGroup.Controls.Add(this.u_linkLocationValue);
            this.u_HFGroup.Controls.Add(this.u_logoLinkCheckbox);
            this.u_HFGroup.Controls.Add(this.u_displayHeader);
            resources.ApplyResources(this.u_HFGroup, "u_HFGroup");
            this.u_HFGroup.Name = "u_HFGroup";
            this.u_HFGroup.TabStop = false;
            resources.ApplyResources(this.u_siteLogo, "u_siteLogo");
            this.u_siteLogo.BackColor = System.Drawing.Color.Transparent;
            this.u_siteLogo.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.WISite;
            this.u_siteLogo.Name = "u_siteLogo";
            this.u_colorButton.ButtonColor = System.Drawing.Color.IndianRed;
            this.u_colorButton.CtxAccessibleName = "";
            this.u_colorButton.HtmlName = "IndianRed";
            resources.ApplyResources(this.u_colorButton, "u_colorButton");
            this.u_colorButton.Name = "u_colorButton";
            resources.ApplyResources(this.u_linkLocationValue, "u_linkLocationValue");
            this.u_linkLocationValue.Name = "u_linkLocationValue";
            this.u_logoLinkCheckbox.Checked = true;
            this.u_logoLinkCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_logoLinkCheckbox, "u_logoLinkCheckbox");
            this.u_logoLinkCheckbox.Name = "u_logoLinkCheckbox";
            this.u_logoLinkCheckbox.CheckedChanged += new System.EventHandler(this.u_logoLinkCheckbox_CheckedChanged);
            resources.ApplyResources(this.u_displayHeader, "u_displayHeader");
            this.u_displayHeader.Name = "u_displayHeader";
            this.u_displayHeader.CheckedChanged += new System.EventHandler(this.u_displayHeader_CheckedChanged);
            resources.ApplyResources(this.u_logoLocationValue, "u_logoLocationValue");
            this.u_logoLocationValue.Name = "u_logoLocationValue";
            resources.ApplyResources(this.u_headerLocationValue, "u_headerLocationValue");
            this.u_headerLocationValue.Name = "u_headerLocationValue";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_HFGroup);
            this.Name = "HeaderFooterCtrl";
            this.u_HFGroup.ResumeLayout(false);
            this.u_HFGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    #endregion
	}
}
