using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    /// <summary>
    /// This control lists available authentication methods.
    /// </summary>
    public class AllMethodsCtrl : UserControl
    {   
        private System.Windows.Forms.Label u_methodsLabel;
        private System.Windows.Forms.ListView u_methodsList;

        /// <summary>
        /// True only while AddRange runs. ItemCheck events raised by the new items are then
        /// ignored, so they neither change the AuthMethod objects nor notify subscribers.
        /// </summary>
        private bool m_AddingItems = false;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
    
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AllMethodsCtrl()
        {
            // Required designer variable.
            InitializeComponent();
            
            // Runs after InitializeComponent because the list's accessible name comes from the
            // label text applied by the resources.
            MaintainAccessibility();
        }

        #region Populater methods

        /// <summary>
        /// Populates UI from SiteConfiguration data.
        /// </summary>
        /// <param name="authConfig">Authentication configuration.</param>
        /// <param name="authsCollection">A wrapper over the AuthMethod instances shown in this control.</param> 
        /// <param name="tech">Gets or sets the technology associated with the node, either XenApp or streamed desktop.</param>
        internal void PopulateFromData(IAuthenticationConfiguration authConfig, AuthsCollection authsCollection, SiteTechnology tech)
        {
            // Clear all items in the methods list
            u_methodsList.Items.Clear();
            u_methodsList.Columns.Add(new ColumnHeader());
            // The width is taken when the list is populated. Resizing the list later does not
            // change it.
            u_methodsList.Columns[0].Width = u_methodsList.Width;

            // If the technology is neither XenApp nor StreamedDesktop, the list stays empty and no
            // AuthMethod is populated.
            ArrayList allItems = new ArrayList();

            if (SiteTechnology.XenApp == tech)
            {
                // Populate the AuthMethod objects from the site configuration data
                IExplicitAuth explicitAuth = (authConfig.ExplicitUDP.Enabled)
                    ? (IExplicitAuth)authConfig.ExplicitUDP
                    : (IExplicitAuth)authConfig.ExplicitNDS;
                // Explicit shows UDP when UDP is enabled and NDS otherwise. With both disabled, it
                // reflects NDS.
                authsCollection.Explicit.PopulateFromData(explicitAuth);
                authsCollection.Passthru.PopulateFromData(authConfig.SingleSignOn);
                authsCollection.PassthruSmartcard.PopulateFromData(authConfig.SmartCardSingleSignOn);
                authsCollection.Smartcard.PopulateFromData(authConfig.SmartCard);
                authsCollection.Anonymous.PopulateFromData(authConfig.Anonymous);

                // Populate methods list with auth methods
                allItems = new ArrayList();
                // The order of these additions is the list order. UpdateDefaultMethod uses it to
                // pick the first enabled method when none is marked default. For example, with
                // Explicit off and Passthru on, Passthru becomes the default.
                allItems.Add(new AuthMethodListViewItem(authsCollection.Explicit));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Passthru));
                allItems.Add(new AuthMethodListViewItem(authsCollection.PassthruSmartcard));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Smartcard));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Anonymous));
            }
            else if (SiteTechnology.StreamedDesktop == tech)
            {
                // Populate the AuthMethod objects from the site configuration data
                authsCollection.Explicit.PopulateFromData(authConfig.ExplicitUDP);
                // Streamed desktop lists only Explicit, always backed by UDP, and Anonymous. The
                // other AuthMethod objects are left as they were.
                authsCollection.Anonymous.PopulateFromData(authConfig.Anonymous);

                // Populate methods list with auth methods
                allItems = new ArrayList();
                allItems.Add(new AuthMethodListViewItem(authsCollection.Explicit));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Anonymous));
            }

            // The items are added while check events are suppressed, so their initial check states
            // are not written back as user changes.
            AddItemsToMethodsList(allItems);

            // Select the enabled items
            SetSelectedMethod();
        }

        /// <summary>
        /// Populate the dialog using data from client hive.
        /// </summary>
        /// <param name="clientConfig">Logon object.</param>
        /// <param name="authsCollection">A wrapper over the AuthMethod instances shown in this control.</param>        
        internal void PopulateFromData(ILogon clientConfig, AuthsCollection authsCollection, SiteTechnology tech)
        {
            // Clear all items in the methods list
            u_methodsList.Items.Clear();
            u_methodsList.Columns.Add(new ColumnHeader());
            u_methodsList.Columns[0].Width = u_methodsList.Width;

            ArrayList allItems = new ArrayList();

            if (SiteTechnology.XenApp == tech)
            {
                // Populate the AuthMethod objects from the site configuration data
                authsCollection.Prompt.PopulateFromData(clientConfig.Prompt);
                // Client sites use Prompt in place of Explicit. The rest of the order matches the
                // web site list.
                authsCollection.Passthru.PopulateFromData(clientConfig.SingleSignOn);
                authsCollection.PassthruSmartcard.PopulateFromData(clientConfig.SmartcardSingleSignOn);
                authsCollection.Smartcard.PopulateFromData(clientConfig.SmartcardPrompt);
                authsCollection.Anonymous.PopulateFromData(clientConfig.Anonymous);

                // Populate methods list with auth methods
                allItems = new ArrayList();
                allItems.Add(new AuthMethodListViewItem(authsCollection.Prompt));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Passthru));
                allItems.Add(new AuthMethodListViewItem(authsCollection.PassthruSmartcard));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Smartcard));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Anonymous));
            }
            else if (SiteTechnology.StreamedDesktop == tech)
            {
                // Populate the AuthMethod objects from the site configuration data
                authsCollection.Prompt.PopulateFromData(clientConfig.Prompt);
                authsCollection.Anonymous.PopulateFromData(clientConfig.Anonymous);

                // Populate methods list with auth methods
                allItems = new ArrayList();
                allItems.Add(new AuthMethodListViewItem(authsCollection.Prompt));
                allItems.Add(new AuthMethodListViewItem(authsCollection.Anonymous));
            }

            // Check events are suppressed here, as for web sites, so loading does not count as
            // user changes.
            AddItemsToMethodsList(allItems);

            // Select the enabled items
            SetSelectedMethod();
        }

        #endregion

        #region Configuration update methods

        /// <summary>
        /// Update the Configuration data.
        /// </summary>
        /// <param name="siteConfig">Site configuration.</param>
        /// <param name="authsCollection">A wrapper over the AuthMethod instances shown in this control.</param>
        /// <param name="tech">Gets or sets the technology associated with the node, either XenApp or streamed desktop.</param>
        internal void UpdateConfiguration(IWIConfiguration siteConfig, AuthsCollection authsCollection, SiteTechnology tech)
        {            
            IAuthenticationConfiguration authConfig = siteConfig.AuthenticationConfiguration;

            // Update configuration with checkbox values
            if (SiteTechnology.XenApp == tech)
            {
                // If Explicit is enabled and if auth methods were unchecked from a "Web Interface 3.0 post migrated" state, 
                // then set Enabled as the default explicit auth method.
                if (authsCollection.Explicit.Enabled)
                {
                    // UDP is forced on only when neither explicit variant is on. An existing NDS
                    // or UDP choice is kept; for example, with NDS on, NDS stays on.
                    if (!authConfig.ExplicitNDS.Enabled && !authConfig.ExplicitUDP.Enabled)
                    {
                        authConfig.ExplicitUDP.Enabled = true;
                    }
                }
                else
                {
                    // Unchecking Explicit turns off both variants, so Explicit reads as disabled
                    // on the next populate.
                    authConfig.ExplicitNDS.Enabled = false;
                    authConfig.ExplicitUDP.Enabled = false;
                }

                authConfig.SingleSignOn.Enabled = authsCollection.Passthru.Enabled;
                authConfig.SmartCardSingleSignOn.Enabled = authsCollection.PassthruSmartcard.Enabled;
                authConfig.SmartCard.Enabled = authsCollection.Smartcard.Enabled;
                authConfig.Anonymous.Enabled = authsCollection.Anonymous.Enabled;

                // Server publishing needs Passthru with Kerberos. This method only ever sets
                // address resolution to Advanced and never resets it, so an earlier Advanced
                // setting stays.
                bool serverPublishing = (authsCollection.Passthru.Enabled &&
                    authConfig.SingleSignOn.UseKerberos);
                if (serverPublishing)
                {
                    siteConfig.GlobalConfig.MPSAddressResolutionType = MPSAddressingType.Advanced; // Enabled               
                }
            }
            else if (SiteTechnology.StreamedDesktop == tech)
            {
                // Only the UDP variant is written for streamed desktop. NDS is left untouched.
                authConfig.ExplicitUDP.Enabled = authsCollection.Explicit.Enabled;
                authConfig.Anonymous.Enabled = authsCollection.Anonymous.Enabled;

                // disable the other methods for streamed desktop sites
                authConfig.SingleSignOn.Enabled = false;
                // Methods not shown for streamed desktop are forced off, so nothing hidden stays
                // enabled.
                authConfig.SmartCardSingleSignOn.Enabled = false;
                authConfig.SmartCard.Enabled = false;                
            }
        }

        /// <summary>
        /// Updates the Configuration from client hive.
        /// </summary>
        /// <param name="siteConfig">Site configuration.</param>
        /// <param name="clientConfig">Logon configuration object.</param>
        /// <param name="authsCollection">A wrapper over the AuthMethod instances shown in this control.</param>
        internal void UpdateConfiguration(IPNAConfiguration siteConfig, ILogon clientConfig, AuthsCollection authsCollection, SiteTechnology tech)
        {
            // Update configuration with checkbox values
            if (SiteTechnology.XenApp == tech)
            {
                clientConfig.Prompt.Enabled = authsCollection.Prompt.Enabled;
                clientConfig.SingleSignOn.Enabled = authsCollection.Passthru.Enabled;
                clientConfig.SmartcardSingleSignOn.Enabled = authsCollection.PassthruSmartcard.Enabled;
                clientConfig.SmartcardPrompt.Enabled = authsCollection.Smartcard.Enabled;
                clientConfig.Anonymous.Enabled = authsCollection.Anonymous.Enabled;

                // Here either pass-through method counts, while the web site side checks only
                // Passthru. Kerberos use is read from the site's SingleSignOn settings.
                bool serverPublishing = (authsCollection.Passthru.Enabled || authsCollection.PassthruSmartcard.Enabled) &&
                    siteConfig.AuthenticationConfiguration.SingleSignOn.UseKerberos;

                if (!serverPublishing)
                {
                    // Without server publishing, Kerberos enforcement is cleared on both
                    // pass-through methods, even if they are enabled.
                    clientConfig.SingleSignOn.EnforceKerberos = false;
                    clientConfig.SmartcardSingleSignOn.EnforceKerberos = false;
                }

                if (serverPublishing)
                {
                    // As on the web side, this is never reset when publishing is off.
                    siteConfig.GlobalConfig.MPSAddressResolutionType = MPSAddressingType.Advanced; // Enabled
                }
            }
            else if (SiteTechnology.StreamedDesktop == tech)
            {
                // Streamed desktop client sites keep only Prompt and Anonymous. The methods not
                // listed are forced off below.
                clientConfig.Prompt.Enabled = authsCollection.Prompt.Enabled;
                clientConfig.Anonymous.Enabled = authsCollection.Anonymous.Enabled;

                // disable the other methods for streamed desktop sites
                clientConfig.SingleSignOn.Enabled = false;
                clientConfig.SmartcardSingleSignOn.Enabled = false;
                clientConfig.SmartcardPrompt.Enabled = false;       
            }
        }

        /// <summary>
        /// Update the default authentication method.
        /// </summary>
        internal void UpdateDefaultMethod()
        {
            // The rules are: a disabled method loses the default mark, and if no enabled method is
            // marked, the first enabled one in list order gets it. With nothing enabled, no
            // default is set.
            AuthMethod firstEnabledItem = null;
            AuthMethod selectedDefaultItem = null;
            AuthMethod currentItem;

            #region Find default authentication method
            foreach (AuthMethodListViewItem listViewItem in u_methodsList.Items)
            {
                // Each item's Tag must hold its AuthMethod, or this cast throws.
                currentItem = (AuthMethod)listViewItem.Tag;
                
                // Save if this is the first enabled item
                if (firstEnabledItem == null && currentItem.Enabled)
                {
                    firstEnabledItem = currentItem;
                }

                // Save if the enable item is marked as the selected default item
                if (currentItem.PNAIsDefault)
                {
                    // If several enabled items are marked, the last one in list order is the one
                    // remembered. The others keep their marks.
                    if (currentItem.Enabled)
                    {
                        selectedDefaultItem = currentItem;
                    }
                    else
                    {
                        // Disabled items cannot be default authentication methods
                        currentItem.PNAIsDefault = false;
                    }
                }
            }
            #endregion

            #region Assign default authentication method

            // If no default selected item was found, mark the first enabled
            // item as the default authentication method.
			 
			if (selectedDefaultItem == null && firstEnabledItem != null)
            {
                // For example, with Explicit disabled but marked and Anonymous enabled, Explicit
                // loses the mark and Anonymous becomes the default.
                firstEnabledItem.PNAIsDefault = true;
            }            
            
          #endregion                       
            
            // For support of default PNA auth selection
            foreach (AuthMethodListViewItem listViewItem in u_methodsList.Items)
            {
                // The text is refreshed only after all default flags are settled, so every item
                // shows the final marking.
                listViewItem.UpdateText();
            }
        }

        /// <summary>
        /// Count the number of enabled methods.
        /// </summary>
        internal int EnabledMethodsCount()
        {
            // The count comes from AuthMethod.Enabled, not from the ListView check state. An empty
            // list gives 0.
            int count = 0;

            if (u_methodsList.Items != null)
            {
                foreach (AuthMethodListViewItem listViewItem in u_methodsList.Items)
                {
                    AuthMethod currentItem = (AuthMethod)listViewItem.Tag;
                    if (currentItem.Enabled)
                    {
                        ++count;
                    }
                }
            }

            return count;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Exposes the list of methods.
        /// </summary>
        internal ListView MethodsList
        {
            // Callers get the live control. Check changes made through it go through the ItemCheck
            // handler.
            get { return u_methodsList; }
        }

        /// <summary>
        /// Gets the currently selected authentication method.
        /// </summary>
        internal AuthMethod SelectedMethod
        {
            get
            {
                AuthMethod selectedItem = null;
				 
            // MultiSelect is off, so there is at most one selected item. The result is null when
            // nothing is selected.
            if (u_methodsList.SelectedItems.Count > 0)
                {
                AuthMethodListViewItem item = (AuthMethodListViewItem)u_methodsList.SelectedItems[0];
					selectedItem = (AuthMethod)item.Tag;
                }

                return selectedItem;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllMethodsCtrl));
            this.u_methodsLabel = new System.Windows.Forms.Label();
            this.u_methodsList = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // u_methodsLabel
            // 
            resources.ApplyResources(this.u_methodsLabel, "u_methodsLabel");
            this.u_methodsLabel.Name = "u_methodsLabel";
            // 
            // u_methodsList
            // 
            this.u_methodsList.CheckBoxes = true;
            resources.ApplyResources(this.u_methodsList, "u_methodsList");
            this.u_methodsList.MultiSelect = false;
            this.u_methodsList.Name = "u_methodsList";
            this.u_methodsList.UseCompatibleStateImageBehavior = false;
            this.u_methodsList.View = System.Windows.Forms.View.List;
            this.u_methodsList.DoubleClick += new System.EventHandler(this.u_methodsList_DoubleClick);
            this.u_methodsList.SelectedIndexChanged += new System.EventHandler(this.u_methodsList_SelectedIndexChanged);
            this.u_methodsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.u_methodsList_ItemCheck);
            // 
            // AllMethodsCtrl
            // 
            this.Controls.Add(this.u_methodsList);
            this.Controls.Add(this.u_methodsLabel);
            this.Name = "AllMethodsCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Assures that controls are accessible.
        /// </summary>
        private void MaintainAccessibility()
        {
            // The list gets its accessible name from the label, so both share one resource string.
            u_methodsList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_methodsLabel.Text);
        }

        /// <summary>
        /// Selects an item in the methods list.
        /// </summary>
        private void SetSelectedMethod()
        {
            // Select the first item, if no item is currently selected.
            if (u_methodsList.Items.Count > 0 && u_methodsList.SelectedItems.Count == 0)
            {
                // Prefer the first checked method so that its check box is shown as selected.
                ListViewItem itemToSelect = (u_methodsList.CheckedItems.Count > 0) 
                    ? u_methodsList.CheckedItems[0] 
                    : u_methodsList.Items[0];
                
                // Selecting raises SelectedIndexChanged, which notifies UpdateMethods subscribers.
                itemToSelect.Selected = true;	
            }
        }

        /// <summary>
        /// Adds items to the methods list.
        /// </summary>
        /// <param name="list">AuthMethodListViewItems to be added.</param>
        private void AddItemsToMethodsList(ArrayList list)
        {
            ListViewItem[] methodsAllItems = new ListViewItem[list.Count];
            // The preallocated array is replaced by the result of ToArray. Every element must be a
            // ListViewItem, or ToArray throws InvalidCastException.
            methodsAllItems = (ListViewItem[])list.ToArray(typeof(ListViewItem));

            m_AddingItems = true;
            // Check events raised by these items are ignored while the flag is set.
            u_methodsList.Items.AddRange(methodsAllItems);
            m_AddingItems = false;
        }        
        #endregion

        #region Custom events
        
        internal delegate void MethodsChanged();

        /// <summary>
        /// Handlers receive no arguments. They must read the new state through SelectedMethod,
        /// MethodsList or EnabledMethodsCount.
        /// </summary>
        private MethodsChanged Methods;

        internal event MethodsChanged UpdateMethods
        {
            add
            {
                Methods += value;
            }
            remove
            {
                Methods -= value;
            }
        }

        /// <summary>
        /// The sender passed on is the ListView, not this control.
        /// </summary>
        internal delegate void MethodDoubleClicked(object sender, EventArgs e);

        private MethodDoubleClicked MethodDoubleClickedEvent;

        internal event MethodDoubleClicked UpdateMethodDoubleClick
        {
            add
            {
                MethodDoubleClickedEvent += value;
            }
            remove
            {
                MethodDoubleClickedEvent -= value;
            }
        }

        private void UpdateControlStates()
        {
            // The delegate is null when there are no subscribers.
            if (Methods != null)
            {
                // Updates the state of other UI controls in the page
                Methods();
            }
        }

        #endregion

        #region Event handlers

        private void u_methodsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes notify subscribers too, not just check changes.
            UpdateControlStates();
        }

        private void u_methodsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Ignore ItemCheck events that result from the initial population of the 
            // listView control
            if (m_AddingItems)
            {
                return;
            }

            // Items is indexed only for a non-negative index.
            if (e.Index >= 0)
            {
                AuthMethodListViewItem selectedItem = (AuthMethodListViewItem)u_methodsList.Items[e.Index];
                // ItemCheck fires before the check state changes, so NewValue holds the state to
                // store, not item.Checked.
                AuthMethod selectedMethod = (AuthMethod)selectedItem.Tag;

                // Update the instance of the AuthMethod
                selectedMethod.Enabled = (e.NewValue == CheckState.Checked);

                // Work-around: Selecting the item so that the check box gets enabled 
                // when the list view loses and gains focus               
                selectedItem.Selected = true;	

                // Subscribers run after Enabled is updated. The item's Checked property still
                // shows the old value at this point.
                UpdateControlStates();
            }
        }

        private void u_methodsList_DoubleClick(object sender, EventArgs e)
        {
            if (MethodDoubleClickedEvent != null)
            {
                // The ListView is passed on as the sender, not this control.
                MethodDoubleClickedEvent(sender, e);
            }
        }
        #endregion
    }
}
