/*
 * A property page for the site's screen layout, with a drop-down of three UILayout choices
 * (Normal, Compact, Auto), a description of the chosen one and a check box for whether users may
 * customise the layout. PopulateFromData fills the controls from the UI configuration reached
 * through the stored transaction, keeping isInitialized false meanwhile. Every combo selection
 * change or check box toggle goes to PageDataChanged, which refreshes the description and writes
 * both values into the configuration at once.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    public partial class OverallPage : BasicPropertyPage
    {
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.OVERALLPAGE";
        private ITransaction m_configTransaction = null;
        /// <summary>
        /// False while PopulateFromData fills the controls, so change events raised by that filling
        /// do not write back to the configuration.
        /// </summary>
        private bool isInitialized = false;
                      
        #region  Constructor
        
        public OverallPage() 
            : base()
        {                       
            InitializeComponent();
            // Runs after InitializeComponent so the label text from resources is already in place.
            MaintainAccessibility();
        }

        public OverallPage(ITransaction configTransaction) 
            : base(c_PageID)
        {                        
            InitializeComponent();
            MaintainAccessibility();
            m_configTransaction = configTransaction;        
                        
            //View data from Branding Config            
            PopulateFromData();           
        }
        #endregion

        #region Methods

        internal void PopulateFromData()
        {
            isInitialized = false;

            // Populate screen layout combo
            u_screenCombo.Items.Clear();
            u_screenCombo.Items.Add(UILayout.Normal);
            u_screenCombo.Items.Add(UILayout.Compact);
            u_screenCombo.Items.Add(UILayout.Auto);

            // If this changes the selection, SelectedIndexChanged runs PageDataChanged, which
            // updates the description but saves nothing because isInitialized is still false.
            u_screenCombo.SelectedItem = UILayout.FromLayoutType(UIConfig.SiteLayout);

            IWIUIConfiguration WIUIConfig = UIConfig as IWIUIConfiguration;
            u_customScreen.Checked = WIUIConfig.AllowCustomizeLayout;

            isInitialized = true;
        }

        /// <summary>
        /// The combo's accessible name is taken from the label's text after TrimAccessibleName.
        /// </summary>
        private void MaintainAccessibility()
        {
            // combo box loses its accessible name... restore it
            u_screenCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_screenLabel.Text);
        }

        /// <summary>
        /// Nothing to reject: the combo is a drop-down list limited to its items, and the check box
        /// has only two states.
        /// </summary>
        protected override bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// Also called from PageDataChanged, so each change reaches the configuration immediately
        /// once the page is initialised.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // Save Screen Layout settings
            if (isInitialized)
            {
                UILayout layout = (UILayout)u_screenCombo.SelectedItem;
                UIConfig.SiteLayout = layout.Layout;

                IWIUIConfiguration WIUIConfig = (IWIUIConfiguration)UIConfig;
                WIUIConfig.AllowCustomizeLayout = u_customScreen.Checked;
            }
        }

        /// <summary>
        /// Expects a selected item; the description text comes from that layout's getDescription.
        /// </summary>
        private void UpdateControlStates()
        {
            // screen options
            UILayout layout = (UILayout)u_screenCombo.SelectedItem;
            u_screenDesc.Text = layout.getDescription();
        }

        #endregion Methods

        #region Properties

        private IUIConfiguration UIConfig
        {
            get
            {
                
                IUIConfiguration NFConfig = ((IWIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                return NFConfig;
            }            
        }
        #endregion

        /// <summary>
        /// Order matters: the description is refreshed and the values saved before the base page is
        /// notified.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
            UpdateConfiguration();
            base.PageDataChanged(sender, e);
        }

    }
}
