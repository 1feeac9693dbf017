/*
 * A property page choosing between full and minimal site layout modes through a
 * FullMinimalLayoutControl, beside a thumbnail that previews the chosen mode. The transaction
 * constructor loads the mode from the UI configuration and then sets the thumbnail. Later option
 * changes go to PageDataChanged, which swaps the thumbnail, and UpdateConfiguration writes the
 * selected mode back.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Properties;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    public partial class SiteLayoutModePage : BasicPropertyPage
    {
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.SITELAYOUTMODEPAGE";

        private ITransaction m_configTransaction = null;

        #region  Constructor

        
        /// <summary>
        /// With no transaction stored, the thumbnail keeps the image set in the designer.
        /// </summary>
        public SiteLayoutModePage()
            : base()
        {
            
            InitializeComponent();
        }

        public SiteLayoutModePage(ITransaction configTransaction) 
            : base(c_PageID)
        {
            InitializeComponent();    
            m_configTransaction = configTransaction;
                        
            // View data from Branding Config            
            PopulateFromData();                        
            // Sets the thumbnail for the loaded mode directly instead of relying on a change event
            // from PopulateFromData.
            UpdateControlStates();
        }
        #endregion

        protected override void UpdateConfiguration()
        {            
            UIConfig.SiteLayoutMode = u_fullMinimalLayout.SelectedOption;
        }

        
        private void PopulateFromData()
        {            
            u_fullMinimalLayout.SelectedOption = UIConfig.SiteLayoutMode;
        }


        /// <summary>
        /// A mode other than FULL or MINIMAL leaves the current image in place.
        /// </summary>
        private void UpdateControlStates()
        {    
            if (u_fullMinimalLayout.SelectedOption == LayoutMode.FULL)
            {
                u_previewThumbnail.Image = Resources.IconLibrary.GetImage(IconLibrary.ImageID.FullLayout);
            }
            else if (u_fullMinimalLayout.SelectedOption == LayoutMode.MINIMAL)
            {
                u_previewThumbnail.Image = Resources.IconLibrary.GetImage(IconLibrary.ImageID.MinimalLayout);
            }
        }


        private IWIUIConfiguration50 UIConfig
        {
            get
            {                
                // The outer `as` gives null if the configuration is not IWIConfiguration50, and
                // the member access then throws; the inner one gives null for a UI configuration
                // that is not IWIUIConfiguration50.
                return (m_configTransaction.Configuration as IWIConfiguration50).UIConfiguration as IWIUIConfiguration50;
            }            
        }


        /// <summary>
        /// The thumbnail is updated before the base page is notified.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();            
            base.PageDataChanged(sender, e);
        }
    }
}
