/*
 * A property page choosing between single and multiple tab layouts and setting the order of the
 * standard tabs in a list that shows only Up and Down buttons. The transaction constructor stores
 * the transaction, names the list for accessibility and loads the layout and tab order from the UI
 * configuration. Radio button changes and list moves all end in PageDataChanged, which notifies
 * the base page and then enables the list only while the multi option is checked.
 * UpdateConfiguration saves the layout from the radio buttons and the tab order from the list
 * items' tags, top to bottom.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    public partial class TabSettingsPage : BasicPropertyPage
    {
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.TABSETTINGSPAGE";

        private ITransaction m_configTransaction = null;        

        /// <summary>
        /// The setter refreshes the list's enabled state only when the value changes, and that
        /// state is read from u_multiRB rather than from the new value.
        /// </summary>
        private TabLayout TabLayout
        {
            get { return m_tabLayout; }
            set { if (m_tabLayout != value) { m_tabLayout = value; UpdateControlsState(); } }
        }

        private IUIConfiguration UIConfig
        {
            get
            { 
                // get UI...
                return ((IWIConfiguration50)m_configTransaction.Configuration).UIConfiguration;
            }
        }

        /// <summary>
        /// Starts at the enum's default value, so the setter skips the refresh when the
        /// configuration holds that same value.
        /// </summary>
        private TabLayout m_tabLayout;

        #region  Constructor
        
        public TabSettingsPage()
            : base()
        {
            InitializeComponent();
        }

        public TabSettingsPage(ITransaction configTransaction) 
            : base(c_PageID)
        {
            InitializeComponent();

            m_configTransaction = configTransaction;

            // Needs the designer-built list, so it follows InitializeComponent.
            MaintainAccessibility();
            PopulateData();
        }
        #endregion Constructor


        #region Methods

        private void MaintainAccessibility()
        {
            // The inner list view takes its accessible name from the list title after
            // TrimAccessibleName.
            u_aerudManagedList.ManagedList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_aerudManagedList.ListTitle);
        }


        private void PopulateData()
        {
            IWIUIConfiguration50 WIUIConfig = UIConfig as IWIUIConfiguration50;

            // At this point the radio buttons still hold their previous state, so the refresh this
            // may trigger is based on them.
            this.TabLayout = WIUIConfig.TabLayout;

            IList<StandardTab> tabs = WIUIConfig.TabOrder;

            // populate radio buttons
            u_singleRB.Checked = this.TabLayout == TabLayout.SINGLE;
            // Setting Checked raises CheckedChanged when the value changes, which runs
            // PageDataChanged and brings the list's enabled state in line with the loaded layout.
            u_multiRB.Checked = this.TabLayout == TabLayout.MULTI;

            // populate list view
            u_aerudManagedList.ManagedList.Items.Clear();
            // The list was cleared just before, so the configured order appears once, top to
            // bottom.
            foreach (StandardTab tab in tabs)
            {
                u_aerudManagedList.ManagedList.Items.Add(CreateLvItem(tab));
            }
        }

        


        /// <summary>
        /// The localised name is the item text and also its first sub-item; Tag keeps the
        /// StandardTab so GetTabOrderFromList can rebuild the order.
        /// </summary>
        private static ListViewItem CreateLvItem(StandardTab tab)
        {
            ListViewItem lvItem;

            string key = GetL10nKey(tab);
            string localisedKey = Localizer.Load("CustomiseAppearance_", key);

            lvItem = new ListViewItem(localisedKey);
            lvItem.Text = localisedKey;
            lvItem.SubItems.Add(localisedKey);
            lvItem.Tag = tab;

            return lvItem;
        }

       

        /// <summary>
        /// Only the four tabs below have keys; any other value throws InvalidEnumArgumentException,
        /// which would stop PopulateData partway through filling the list.
        /// </summary>
        private static string GetL10nKey(StandardTab tab)
        {
            switch (tab)
            {
                case StandardTab.ALL:
                    return "$TabAllResources";

                case StandardTab.APPLICATIONS:
                    return "$TabApps";

                case StandardTab.DESKTOPS:
                    return "$TabDesktops";

                case StandardTab.CONTENT:
                    return "$TabContent";

                default:                                        
                    throw new System.ComponentModel.InvalidEnumArgumentException("No localisation key for this tab type.");
            }
        }


        private void UpdateControlsState()
        {
            if (!u_multiRB.Checked)
            {
                u_aerudManagedList.Enabled = false;
            }
            else
            {
                u_aerudManagedList.Enabled = true;
            }
        }


        protected override void UpdateConfiguration()
        {
            IWIUIConfiguration50 WIUIConfig = UIConfig as IWIUIConfiguration50;
            
            // Anything other than single being checked is saved as MULTI, including neither button
            // checked.
            WIUIConfig.TabLayout = u_singleRB.Checked ? TabLayout.SINGLE : TabLayout.MULTI;

            IList<StandardTab> tabOrder = GetTabOrderFromList();
            WIUIConfig.TabOrder = tabOrder;            
        }
        

        private IList<StandardTab> GetTabOrderFromList()
        {
            // The 3 is only the starting capacity; a fourth item makes the list grow.
            IList<StandardTab> retList = new List<StandardTab>(3);
            foreach (ListViewItem lvItem in u_aerudManagedList.ManagedList.Items)
            {
                // Every item must carry a StandardTab tag, as CreateLvItem sets, or this cast
                // throws.
                retList.Add((StandardTab)lvItem.Tag);
            }
            return retList;
        }


        #endregion Methods


        #region Event Handlers

        /// <summary>
        /// The base page is notified first, then the list is enabled or disabled from u_multiRB.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
            this.UpdateControlsState();
        }


        /// <summary>
        /// Up and Down moves are reported as a plain page change; the item-management arguments are
        /// not used.
        /// </summary>
        public void TabOrderChanged(object sender, Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            PageDataChanged(sender, new EventArgs());
        }
        #endregion Event Handlers

    }
}
