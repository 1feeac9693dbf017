/*
 * A property page that edits how navigation links look, with one TextBackgdGroup for the current
 * link and one for the other links. Each group carries a font color, a flag for using a background
 * image, the image URL and a background color. The transaction constructor stores the transaction,
 * then fills both groups from the branding configuration reached through BrandingConfig.
 * UpdateConfiguration copies each group's four values back to its own branding properties. Both
 * groups' ControlDataChanged events are wired in the designer to PageDataChanged.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration;
using UITests.Support;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    [UITestsIgnoreMember("u_backgdLabel", UITests.Support.IgnoreCategory.TabOrder)]
    public partial class NavPage : BasicPropertyPage
    {
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.NAVPAGE";

        private ITransaction m_configTransaction = null;

        #region  Constructor

        /// <summary>
        /// The parameterless constructor only builds the controls and leaves m_configTransaction
        /// null, so BrandingConfig has no configuration to read on a page built this way.
        /// </summary>
        public NavPage() : base()
        {
            
            InitializeComponent();
        }

        public NavPage(ITransaction configTransaction) : base(c_PageID)
        {
            
            InitializeComponent();    

            // This must happen before PopulateFromData, which reads the branding configuration
            // through this transaction.
            m_configTransaction = configTransaction;        
                        
            //View data from Branding Config            
            PopulateFromData();            
        }
        #endregion

        /// <summary>
        /// Validation stops at the first failure: if the current-link group fails, the other-links
        /// group is not checked and false is returned.
        /// </summary>
        protected override bool ValidateInput()
        {
            bool valid = u_currentLinkBox.ValidateInput();
            if (valid)
            {
                valid = u_OtherLinksBox.ValidateInput();
            }
            return valid;
        }


        protected override void UpdateConfiguration()
        {
            string fontColor;
            bool bgImageUse;
            string bgURL;
            string bgColor;

            // The same four out variables serve both groups; each group's values are copied to
            // their properties before the next call overwrites them.
            u_currentLinkBox.UpdateConfiguration(out fontColor, out bgImageUse, out bgURL, out bgColor);
            BrandingConfig.NavCurrentLinkFontColor = fontColor;
            BrandingConfig.DisplayNavCurrentLinkBgImage = bgImageUse;
            BrandingConfig.NavCurrentLinkBgImageURL = bgURL;
            BrandingConfig.NavCurrentLinkBgColor = bgColor;

            u_OtherLinksBox.UpdateConfiguration(out fontColor, out bgImageUse, out bgURL, out bgColor);
            BrandingConfig.NavLinkFontColor = fontColor;
            BrandingConfig.DisplayNavLinkBgImage = bgImageUse;
            BrandingConfig.NavLinkBgImageURL = bgURL;
            BrandingConfig.NavLinkBgColor = bgColor;                 
        }

        
        private void PopulateFromData()
        {                    
            string fontColor;
            bool bgImageUse;
            string bgURL;
            string bgColor;

            fontColor = BrandingConfig.NavCurrentLinkFontColor;
            bgImageUse = BrandingConfig.DisplayNavCurrentLinkBgImage;
            bgURL = BrandingConfig.NavCurrentLinkBgImageURL;
            bgColor = BrandingConfig.NavCurrentLinkBgColor;
            u_currentLinkBox.PopulateFromData(fontColor, bgImageUse, bgURL, bgColor);
            
            fontColor = BrandingConfig.NavLinkFontColor;
            bgImageUse = BrandingConfig.DisplayNavLinkBgImage;
            bgURL = BrandingConfig.NavLinkBgImageURL;
            bgColor = BrandingConfig.NavLinkBgColor;

            u_OtherLinksBox.PopulateFromData(fontColor, bgImageUse, bgURL, bgColor);
        }


        private IBrandingConfiguration50 BrandingConfig
        {
            get
            {
                // The branding configuration is looked up again on every access; the `as`
                // conversion gives null rather than throwing when it is not an
                // IBrandingConfiguration50.
                return ((IWIConfiguration)m_configTransaction.Configuration).BrandingConfiguration as IBrandingConfiguration50;
            }
        }


        /// <summary>
        /// Both groups' change events land here and are passed unchanged to the base page.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }
    }
}
