/*
 * Binds the search, hint, folder-location and refresh display settings between a configuration
 * transaction and the page's controls. The normal constructor builds the controls, stores the
 * transaction and then copies configuration values in; UpdateConfiguration writes the same seven
 * values back. Every control change event is wired to PageDataChanged, which only defers to the
 * base page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    public partial class DisplaySettingsPage : BasicPropertyPage
    {
        #region Constructors
        /// <summary>
        /// Passed to the base constructor to identify this page.
        /// </summary>
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.DISPLAYSETTINGSPAGE";
        #endregion

        #region Member Fields
        /// <summary>
        /// Stays null when the designer constructor is used.
        /// </summary>
        private ITransaction m_configTransaction;
        #endregion

        /// <summary>
        /// Constructor used only at design time
        /// </summary>
        public DisplaySettingsPage()
        {
            // No transaction here, so no data is loaded.
            InitializeComponent();
        }

        /// <summary>
        /// Normal Constructor
        /// </summary>
        public DisplaySettingsPage(ITransaction configTransaction)
            : base(c_PageID)
        {
            InitializeComponent();
            // The transaction must be stored before PopulateFromData, because UIConfig
            // dereferences it; the controls must already exist from InitializeComponent.
            m_configTransaction = configTransaction;
            // Setting a checkbox from false to true raises CheckedChanged, so PageDataChanged can
            // run during construction.
            PopulateFromData();
        }

        #region Private Methods

        /// <summary>
        /// Populates control UI from the configuration
        /// </summary>
        internal void PopulateFromData()
        {
            // A direct cast: it throws InvalidCastException if the UI configuration is not
            // IWIUIConfiguration50.
            IWIUIConfiguration50 config = (IWIUIConfiguration50)UIConfig;

            // Each BooleanSettingsControl holds a setting and whether users may customise it.
            u_searchControl.EnableBoolean = config.ShowSearch;
            u_searchControl.EnableCustomizeBoolean = config.AllowCustomizeShowSearch;

            u_hintTextControl.EnableBoolean = config.ShowHints;
            u_hintTextControl.EnableCustomizeBoolean = config.AllowCustomizeShowHints;

            // Folder location uses two plain checkboxes for the same value-plus-customise pair.
            u_chkPersistFolderLocation.Checked = config.PersistFolderLocation;
            u_chkAllowCustomizePersistFolderLocation.Checked = config.AllowCustomizePersistFolderLocation;

            // Refresh has no customise counterpart.
            u_chkShowRefresh.Checked = config.ShowRefresh;
        }

        /// <summary>
        /// Convenience method to get the UI from the config
        /// </summary>
        IUIConfiguration UIConfig
        {
            get
            {
                return ((IWIConfiguration50)m_configTransaction.Configuration).UIConfiguration;
            }
        }     

        #endregion

        #region Overridden Methods Used by Setup

        /// <summary>
        /// Validate page data
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
        {
            // Accepts any control state.
            return true;
        }

        /// <summary>
        /// Update configuration with changes
        /// </summary>
        /// <returns></returns>
        protected override void UpdateConfiguration()
        {
            // Same cast as in PopulateFromData.
            IWIUIConfiguration50 config = (IWIUIConfiguration50)UIConfig;

            // Mirrors PopulateFromData property for property; a new setting must be added to both.
            config.ShowSearch = u_searchControl.EnableBoolean;
            config.AllowCustomizeShowSearch = u_searchControl.EnableCustomizeBoolean;

            config.ShowHints = u_hintTextControl.EnableBoolean;
            config.AllowCustomizeShowHints = u_hintTextControl.EnableCustomizeBoolean;

            config.PersistFolderLocation = u_chkPersistFolderLocation.Checked;
            config.AllowCustomizePersistFolderLocation = u_chkAllowCustomizePersistFolderLocation.Checked;
            config.ShowRefresh = u_chkShowRefresh.Checked;
        } 
  
        #endregion

        #region Event Handlers

        /// <summary>
        /// React to change in data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            // Target of every change event wired in InitializeComponent.
            base.PageDataChanged(sender, e);
        }

        #endregion

        #region Dispose & Designer Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components is null unless the designer created container components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        #endregion
    }
}
