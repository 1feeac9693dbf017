using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class ContentPage
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
      
        /// <summary>
        /// Constructor used by the designer
        /// </summary>
        public ContentPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Normal Constructor
        /// </summary>
        /// <param name="configTransaction">transaction object to use to access configuration data</param>
        public ContentPage(Obrotro.WI.Configuration.ITransaction configTransaction)
            : base(c_PageID)
        {
            InitializeComponent();
            m_configTransaction = configTransaction;
            PopulateFromData();
        }

        /// <summary>
        /// Validate page data, invoked in OnValidated
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
        {
            bool isValid = u_contentLinkBox.ValidateInput();
            return isValid;
        }

        /// <summary>
        /// Update configuration with changes, invoked in OnOk
        /// </summary>
        /// <returns></returns>
        protected override void UpdateConfiguration()
        {

            string contentFontColor;
            bool displayContentBgImage;
            string contentBgImageURL;
            string contentBgHtmlName;

            u_contentLinkBox.UpdateConfiguration(out contentFontColor, out displayContentBgImage,
                                                 out contentBgImageURL, out contentBgHtmlName);

            brandingConfig.ContentFontColor = contentFontColor;
            brandingConfig.DisplayContentBgImage = displayContentBgImage;
            brandingConfig.ContentBgImage = contentBgImageURL;
            brandingConfig.ContentBgColor = contentBgHtmlName;
        }


        /// <summary>
        /// Populate form fields from data from configuration
        /// </summary>
        private void PopulateFromData()
        {
            string contentFontColor = brandingConfig.ContentFontColor;
            bool displayContentBgImage = brandingConfig.DisplayContentBgImage;
            string contentBgImageURL = brandingConfig.ContentBgImage;
            string contentBgHTMLName = brandingConfig.ContentBgColor;

            u_contentLinkBox.PopulateFromData(contentFontColor, displayContentBgImage,
                                              contentBgImageURL, contentBgHTMLName);
        }

        /// <summary>
        /// Convenience method to get the Branding section of config
        /// </summary>
        private WI.Configuration.UI.IBrandingConfiguration50 brandingConfig
        {
            get
            {
                return ((Obrotro.WI.Configuration.IWIConfiguration)m_configTransaction.Configuration).BrandingConfiguration as WI.Configuration.UI.IBrandingConfiguration50;
            }
        }


        /// <summary>
        /// React to change in data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentPage));
            this.u_contentLinkBox = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TextBackgdGroup();
            this.SuspendLayout();
            // 
            // u_contentLinkBox
            // 
            resources.ApplyResources(this.u_contentLinkBox, "u_contentLinkBox");
            this.u_contentLinkBox.Name = "u_contentLinkBox";
            this.u_contentLinkBox.ControlDataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // ContentPage
            // 
            this.Controls.Add(this.u_contentLinkBox);
            this.Name = "ContentPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
        private TextBackgdGroup u_contentLinkBox;

    }
}
