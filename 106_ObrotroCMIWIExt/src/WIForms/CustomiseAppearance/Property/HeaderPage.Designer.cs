using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class HeaderPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Constructor (used only by the designer)
        /// </summary>
        public HeaderPage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Constructor to initialize configuration data 
        /// </summary>
        /// <param name="configTransaction"></param>
        public HeaderPage(Obrotro.WI.Configuration.ITransaction configTransaction) 
            : base(c_PageID)
        {
            InitializeComponent();
            MaintainAccessibility();
            m_configTransaction = configTransaction;
            PopulateFromData();
        }

        /// <summary>
        /// Validate data in the page
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
        {
            bool isValid = true;

            if(u_displayHeader.Checked)
            {
                if (SiteLayout != WI.Configuration.UI.LayoutType.Compact)
                {
                    string headerImageVal = u_headerImageVal.Text.Trim();
                    if (!Validator.IsFileNameInURL(headerImageVal)
                        || !Validator.IsValidBaseOrRelativeURL(headerImageVal))
                    {
                        MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidHeaderImgURL");
                        isValid = false;
                    }
                }

                if (isValid && SiteLayout != WI.Configuration.UI.LayoutType.Full)
                {
                    string compactHeaderImageVal = u_compactHeaderImageVal.Text.Trim();
                    if (!Validator.IsFileNameInURL(compactHeaderImageVal)
                        || !Validator.IsValidBaseOrRelativeURL(compactHeaderImageVal))
                    {
                        MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidCompactHeaderImgURL");
                        isValid = false;
                    }
                }

                if (isValid && u_linkCheckbox.Checked)
                {
                    string linkLocation = u_linkLocationValue.Text.Trim();
                    if (!Validator.IsFileNameInURL(linkLocation)
                        || !Validator.IsValidBaseOrRelativeURL(linkLocation))
                    {
                        MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidHeaderLink");
                        isValid = false;
                    }
                }

                if (isValid && u_imageRadio.Checked)
                {
                    string bkgndImageVal = u_imageVal.Text.Trim();
                    if (!Validator.IsFileNameInURL(bkgndImageVal)
                        || !Validator.IsValidBaseOrRelativeURL(bkgndImageVal))
                    {
                        MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidBrandingBgImgURL");
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Update configuration with changes
        /// </summary>
        /// <returns></returns>
        protected override void UpdateConfiguration()
        {
            //General Section
            BrandingConfig.DisplayHeader = u_displayHeader.Checked;
            string headerImgURL = u_headerImageVal.Text.Trim();
            BrandingConfig.HeadingImageURL = (headerImgURL.Length > 0)? headerImgURL : null;
            string compactHeaderImgURL = u_compactHeaderImageVal.Text.Trim();
            BrandingConfig.CompactHeaderImageURL = (compactHeaderImgURL.Length > 0) ? compactHeaderImgURL : null;
            string linkLocation = u_linkLocationValue.Text.Trim();
            BrandingConfig.HeadingHomePageURL = u_linkCheckbox.Checked ? linkLocation : null;

            //Background Section
            BrandingConfig.DisplayBrandingImage = !u_colorRadio.Checked;
            BrandingConfig.BrandingImageURL = u_imageVal.Text;                      
            BrandingConfig.BrandingColor = u_colorVal.HtmlName;
        }
        #region Member Fields
        /// <summary>
        /// Accessibility is maintained through accessibility names
        /// </summary>
        private void MaintainAccessibility()
        {
            u_headerImageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_headerImageLabel.Text);
            u_compactHeaderImageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_compactHeaderImageLabel.Text);
            u_linkLocationValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_linkCheckbox.Text);
            u_imageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_imageRadio.Text);
            u_colorVal.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_colorRadio.Text);
        }
        #endregion

        #region Configuration Data <-> Ui

        /// <summary>
        /// Populate form fields from configuration
        /// </summary>
        private void PopulateFromData()
        {
            //Populate data on General Section

            u_displayHeader.Checked = BrandingConfig.DisplayHeader;
            
            string headerImgURL = BrandingConfig.HeadingImageURL;
            u_headerImageVal.Text = (headerImgURL != null) ? headerImgURL : "";

            string compactHeaderImgURL = BrandingConfig.CompactHeaderImageURL;
            u_compactHeaderImageVal.Text = (compactHeaderImgURL != null) ? compactHeaderImgURL : "";

            string linkLocation = BrandingConfig.HeadingHomePageURL;
            u_linkCheckbox.Checked = (linkLocation != null);
            u_linkLocationValue.Text = (linkLocation != null) ? linkLocation : "";

            //Populate data on Background Section
            u_colorRadio.Checked = !(BrandingConfig.DisplayBrandingImage);
            u_imageVal.Text = BrandingConfig.BrandingImageURL;
            u_colorVal.HtmlName = BrandingConfig.BrandingColor;

        }

        /// <summary>
        /// Enables or disables controls according to the current selections
        /// </summary>
        private void UpdateControlStates()
        {
            u_logoGroup.Enabled = u_displayHeader.Checked;
            u_backgroundGroup.Enabled = u_displayHeader.Checked;
            u_linkLocationValue.Enabled = u_linkCheckbox.Checked;
            u_imageVal.Enabled = u_imageRadio.Checked;
            u_colorVal.Enabled = u_colorRadio.Checked;
        }

        /// <summary>
        /// Convenience method to get the branding config
        /// </summary>
        WI.Configuration.UI.IBrandingConfiguration50 BrandingConfig
        {
            get
            {
                return ((Obrotro.WI.Configuration.IWIConfiguration)m_configTransaction.Configuration).BrandingConfiguration as WI.Configuration.UI.IBrandingConfiguration50;
            }
        }
       
        /// <summary>
        /// Convenience method to get the site layout
        /// </summary>
        Obrotro.WI.Configuration.UI.LayoutType SiteLayout
        {
            get
            {
                WI.Configuration.UI.IUIConfiguration uiConfig = ((Obrotro.WI.Configuration.IWIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                return uiConfig.SiteLayout;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// stores the modified state of the data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
            base.PageDataChanged(sender, e);
        }

        #endregion


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderPage));
            this.u_displayHeader = new System.Windows.Forms.CheckBox();
            this.u_logoGroup = new System.Windows.Forms.GroupBox();
            this.u_logoPane = new System.Windows.Forms.Panel();
            this.u_compactHeaderImageVal = new System.Windows.Forms.TextBox();
            this.u_compactHeaderImageLabel = new System.Windows.Forms.Label();
            this.u_linkLocationValue = new System.Windows.Forms.TextBox();
            this.u_linkCheckbox = new System.Windows.Forms.CheckBox();
            this.u_headerImageVal = new System.Windows.Forms.TextBox();
            this.u_headerImageLabel = new System.Windows.Forms.Label();
            this.u_backgroundGroup = new System.Windows.Forms.GroupBox();
            this.u_colorVal = new Obrotro.CMI.WIExt.Forms.Controls.ColorButton();
            this.u_imageVal = new System.Windows.Forms.TextBox();
            this.u_colorRadio = new System.Windows.Forms.RadioButton();
            this.u_imageRadio = new System.Windows.Forms.RadioButton();
            this.u_logoGroup.SuspendLayout();
            this.u_logoPane.SuspendLayout();
            this.u_backgroundGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_displayHeader
            // 
            resources.ApplyResources(this.u_displayHeader, "u_displayHeader");
            this.u_displayHeader.Name = "u_displayHeader";
            this.u_displayHeader.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_logoGroup
            // 
            this.u_logoGroup.Controls.Add(this.u_logoPane);
            resources.ApplyResources(this.u_logoGroup, "u_logoGroup");
            this.u_logoGroup.Name = "u_logoGroup";
            this.u_logoGroup.TabStop = false;
            // 
            // u_logoPane
            // 
            this.u_logoPane.Controls.Add(this.u_compactHeaderImageVal);
            this.u_logoPane.Controls.Add(this.u_compactHeaderImageLabel);
            this.u_logoPane.Controls.Add(this.u_linkLocationValue);
            this.u_logoPane.Controls.Add(this.u_linkCheckbox);
            this.u_logoPane.Controls.Add(this.u_headerImageVal);
            this.u_logoPane.Controls.Add(this.u_headerImageLabel);
            resources.ApplyResources(this.u_logoPane, "u_logoPane");
            this.u_logoPane.Name = "u_logoPane";
            // 
            // u_compactHeaderImageVal
            // 
            resources.ApplyResources(this.u_compactHeaderImageVal, "u_compactHeaderImageVal");
            this.u_compactHeaderImageVal.Name = "u_compactHeaderImageVal";
            this.u_compactHeaderImageVal.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_compactHeaderImageLabel
            // 
            resources.ApplyResources(this.u_compactHeaderImageLabel, "u_compactHeaderImageLabel");
            this.u_compactHeaderImageLabel.Name = "u_compactHeaderImageLabel";
            // 
            // u_linkLocationValue
            // 
            resources.ApplyResources(this.u_linkLocationValue, "u_linkLocationValue");
            this.u_linkLocationValue.Name = "u_linkLocationValue";
            this.u_linkLocationValue.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_linkCheckbox
            // 
            this.u_linkCheckbox.Checked = true;
            this.u_linkCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_linkCheckbox, "u_linkCheckbox");
            this.u_linkCheckbox.Name = "u_linkCheckbox";
            this.u_linkCheckbox.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_headerImageVal
            // 
            resources.ApplyResources(this.u_headerImageVal, "u_headerImageVal");
            this.u_headerImageVal.Name = "u_headerImageVal";
            this.u_headerImageVal.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_headerImageLabel
            // 
            resources.ApplyResources(this.u_headerImageLabel, "u_headerImageLabel");
            this.u_headerImageLabel.Name = "u_headerImageLabel";
            // 
            // u_backgroundGroup
            // 
            this.u_backgroundGroup.Controls.Add(this.u_colorVal);
            this.u_backgroundGroup.Controls.Add(this.u_imageVal);
            this.u_backgroundGroup.Controls.Add(this.u_colorRadio);
            this.u_backgroundGroup.Controls.Add(this.u_imageRadio);
            resources.ApplyResources(this.u_backgroundGroup, "u_backgroundGroup");
            this.u_backgroundGroup.Name = "u_backgroundGroup";
            this.u_backgroundGroup.TabStop = false;
            // 
            // u_colorVal
            // 
            this.u_colorVal.ButtonColor = System.Drawing.Color.IndianRed;
            this.u_colorVal.CtxAccessibleName = "";
            this.u_colorVal.HtmlName = "IndianRed";
            resources.ApplyResources(this.u_colorVal, "u_colorVal");
            this.u_colorVal.Name = "u_colorVal";
            this.u_colorVal.ColorChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_imageVal
            // 
            resources.ApplyResources(this.u_imageVal, "u_imageVal");
            this.u_imageVal.Name = "u_imageVal";
            this.u_imageVal.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_colorRadio
            // 
            resources.ApplyResources(this.u_colorRadio, "u_colorRadio");
            this.u_colorRadio.Name = "u_colorRadio";
            this.u_colorRadio.UseVisualStyleBackColor = true;
            this.u_colorRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_imageRadio
            // 
            resources.ApplyResources(this.u_imageRadio, "u_imageRadio");
            this.u_imageRadio.Checked = true;
            this.u_imageRadio.Name = "u_imageRadio";
            this.u_imageRadio.TabStop = true;
            this.u_imageRadio.UseVisualStyleBackColor = true;
            this.u_imageRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // HeaderPage
            // 
            this.Controls.Add(this.u_displayHeader);
            this.Controls.Add(this.u_logoGroup);
            this.Controls.Add(this.u_backgroundGroup);
            this.Name = "HeaderPage";
            resources.ApplyResources(this, "$this");
            this.u_logoGroup.ResumeLayout(false);
            this.u_logoPane.ResumeLayout(false);
            this.u_logoPane.PerformLayout();
            this.u_backgroundGroup.ResumeLayout(false);
            this.u_backgroundGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox u_displayHeader;
        private GroupBox u_logoGroup;
        private Panel u_logoPane;
        private TextBox u_compactHeaderImageVal;
        private Label u_compactHeaderImageLabel;
        private TextBox u_linkLocationValue;
        private CheckBox u_linkCheckbox;
        private TextBox u_headerImageVal;
        private Label u_headerImageLabel;
        private GroupBox u_backgroundGroup;
        private ColorButton u_colorVal;
        private TextBox u_imageVal;
        private RadioButton u_colorRadio;
        private RadioButton u_imageRadio;
    }
}
