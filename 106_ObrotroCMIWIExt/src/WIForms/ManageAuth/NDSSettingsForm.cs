/*
 * Edits the explicit NDS authentication settings held in a configuration transaction. These are an
 * optional list of search contexts, an optional list of LDAP lookup servers with a load-balancing
 * flag, and, for PNA transactions, credential passthrough. OnLoad takes a checkpoint on the
 * transaction and copies the stored values into the controls. When the dialog closes with OK and
 * input validates, OnClosing writes the controls back and commits; any other result rolls back to
 * that checkpoint. Each radio pair decides whether its list is saved or cleared to null, and
 * UpdateControlStates enables each list only while its "use" radio button is checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    /// <summary>
    /// Derives from BasicForm, whose inherited u_bottomPanel and u_helpExtender are configured in
    /// InitializeComponent below.
    /// </summary>
    [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    public class NDSSettingsForm : BasicForm
    {
        #region Private Members

        /// <summary>
        /// Every read and write goes through this transaction. It is assigned only by the
        /// transaction constructor, and OnLoad, OnClosing, AuthConfig and both Support properties
        /// dereference it, so the form needs that constructor to work.
        /// </summary>
        private ITransaction m_configTransaction;
        /// <summary>
        /// Holds the lookup-server radio pair, the load-balance box and the server list, and the
        /// whole panel is hidden for non-WI configurations. WinForms makes radio buttons that share
        /// a container one exclusive group, which is why each radio pair sits in its own panel.
        /// </summary>
        private System.Windows.Forms.Panel u_contextlessPanel;
        private System.Windows.Forms.RadioButton u_contextless;
        private System.Windows.Forms.RadioButton u_ignoreContextless;
        private System.Windows.Forms.CheckBox u_lookupLoadbalance;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_contextLessBar;
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView u_ldapServersList;
        private System.Windows.Forms.Panel u_contextPanel;
        /// <summary>
        /// Checking this enables the search-context list and makes UpdateConfiguration save its
        /// items; its partner u_ignoreContext starts checked and makes it save null instead.
        /// </summary>
        private System.Windows.Forms.RadioButton u_context;
        private System.Windows.Forms.RadioButton u_ignoreContext;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_searchContextBar;
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView u_searchContextList;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_bottomBar;
        private System.Windows.Forms.FlowLayoutPanel u_flowPanel;
        private Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.PNAPassthruCredentialType u_credentialPassthru;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor/Destructor

        public NDSSettingsForm()
        {
            InitializeComponent();

            // Both lists are created in InitializeComponent, so these shortcut-key sets can only
            // be assigned after it; the enum values are cast because the property takes an int.
            u_searchContextList.UseShortcutKeySet = (int)Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ShortcutKeys.DuplicateSupport;
            u_ldapServersList.UseShortcutKeySet = (int)Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ShortcutKeys.NoChanges;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so every control exists before its
        /// visibility is set from the transaction here.
        /// </summary>
        public NDSSettingsForm(ITransaction configTransaction) : this()
        {
            m_configTransaction = configTransaction;

            //LDAP is supported only for WI and not for PNA
            u_contextlessPanel.Visible = SupportLDAP;

			// The passthrough control is shown only for a PNA transaction whose client logon
			// configuration has single sign-on enabled.
			u_credentialPassthru.Visible = SupportCredentialPassthru;
        }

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

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the controls from resources; both "ignore" radios and the load-balance box start
        /// checked. The flow panel stacks the context panel, lookup-server panel, passthrough
        /// control and bottom bar in that order. u_ignoreContext's CheckedChanged shares the
        /// u_ignoreContextless handler, which only refreshes control states.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NDSSettingsForm));
            this.u_contextlessPanel = new System.Windows.Forms.Panel();
            this.u_contextless = new System.Windows.Forms.RadioButton();
            this.u_ignoreContextless = new System.Windows.Forms.RadioButton();
            this.u_lookupLoadbalance = new System.Windows.Forms.CheckBox();
            this.u_contextLessBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_ldapServersList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_contextPanel = new System.Windows.Forms.Panel();
            this.u_context = new System.Windows.Forms.RadioButton();
            this.u_ignoreContext = new System.Windows.Forms.RadioButton();
            this.u_searchContextBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_searchContextList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_bottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_credentialPassthru = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.PNAPassthruCredentialType();
            this.u_contextlessPanel.SuspendLayout();
            this.u_contextPanel.SuspendLayout();
            this.u_flowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_contextlessPanel
            // 
            this.u_contextlessPanel.Controls.Add(this.u_contextless);
            this.u_contextlessPanel.Controls.Add(this.u_ignoreContextless);
            this.u_contextlessPanel.Controls.Add(this.u_lookupLoadbalance);
            this.u_contextlessPanel.Controls.Add(this.u_contextLessBar);
            this.u_contextlessPanel.Controls.Add(this.u_ldapServersList);
            resources.ApplyResources(this.u_contextlessPanel, "u_contextlessPanel");
            this.u_contextlessPanel.Name = "u_contextlessPanel";
            // 
            // u_contextless
            // 
            resources.ApplyResources(this.u_contextless, "u_contextless");
            this.u_contextless.Name = "u_contextless";
            this.u_contextless.CheckedChanged += new System.EventHandler(this.u_contextless_CheckedChanged);
            // 
            // u_ignoreContextless
            // 
            this.u_ignoreContextless.Checked = true;
            resources.ApplyResources(this.u_ignoreContextless, "u_ignoreContextless");
            this.u_ignoreContextless.Name = "u_ignoreContextless";
            this.u_ignoreContextless.TabStop = true;
            this.u_ignoreContextless.CheckedChanged += new System.EventHandler(this.u_ignoreContextless_CheckedChanged);
            // 
            // u_lookupLoadbalance
            // 
            this.u_lookupLoadbalance.Checked = true;
            this.u_lookupLoadbalance.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_lookupLoadbalance, "u_lookupLoadbalance");
            this.u_lookupLoadbalance.Name = "u_lookupLoadbalance";
            // 
            // u_contextLessBar
            // 
            resources.ApplyResources(this.u_contextLessBar, "u_contextLessBar");
            this.u_contextLessBar.Name = "u_contextLessBar";
            this.u_contextLessBar.TabStop = false;
            // 
            // u_ldapServersList
            // 
            resources.ApplyResources(this.u_ldapServersList, "u_ldapServersList");
            this.u_ldapServersList.Name = "u_ldapServersList";
            this.u_ldapServersList.ShowUpDown = true;
            this.u_ldapServersList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ldapServersList_Edit);
            this.u_ldapServersList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ldapServersList_Remove);
            this.u_ldapServersList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ldapServersList_Add);
            // 
            // u_contextPanel
            // 
            this.u_contextPanel.Controls.Add(this.u_context);
            this.u_contextPanel.Controls.Add(this.u_ignoreContext);
            this.u_contextPanel.Controls.Add(this.u_searchContextBar);
            this.u_contextPanel.Controls.Add(this.u_searchContextList);
            resources.ApplyResources(this.u_contextPanel, "u_contextPanel");
            this.u_contextPanel.Name = "u_contextPanel";
            // 
            // u_context
            // 
            resources.ApplyResources(this.u_context, "u_context");
            this.u_context.Name = "u_context";
            this.u_context.CheckedChanged += new System.EventHandler(this.u_context_CheckedChanged);
            // 
            // u_ignoreContext
            // 
            this.u_ignoreContext.Checked = true;
            resources.ApplyResources(this.u_ignoreContext, "u_ignoreContext");
            this.u_ignoreContext.Name = "u_ignoreContext";
            this.u_ignoreContext.TabStop = true;
            this.u_ignoreContext.CheckedChanged += new System.EventHandler(this.u_ignoreContextless_CheckedChanged);
            // 
            // u_searchContextBar
            // 
            resources.ApplyResources(this.u_searchContextBar, "u_searchContextBar");
            this.u_searchContextBar.Name = "u_searchContextBar";
            this.u_searchContextBar.TabStop = false;
            // 
            // u_searchContextList
            // 
            resources.ApplyResources(this.u_searchContextList, "u_searchContextList");
            this.u_searchContextList.Name = "u_searchContextList";
            this.u_searchContextList.ShowUpDown = false;
            this.u_searchContextList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_searchContextList_Edit);
            this.u_searchContextList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_searchContextList_Remove);
            this.u_searchContextList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_searchContextList_Add);
            // 
            // u_bottomBar
            // 
            resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
            this.u_bottomBar.Name = "u_bottomBar";
            this.u_bottomBar.TabStop = false;
            // 
            // u_flowPanel
            // 
            resources.ApplyResources(this.u_flowPanel, "u_flowPanel");
            this.u_flowPanel.Controls.Add(this.u_contextPanel);
            this.u_flowPanel.Controls.Add(this.u_contextlessPanel);
            this.u_flowPanel.Controls.Add(this.u_credentialPassthru);
            this.u_flowPanel.Controls.Add(this.u_bottomBar);
            this.u_flowPanel.Name = "u_flowPanel";
            // 
            // u_credentialPassthru
            // 
            resources.ApplyResources(this.u_credentialPassthru, "u_credentialPassthru");
            this.u_credentialPassthru.Name = "u_credentialPassthru";
            // 
            // NDSSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "NDSSettingsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowPanel, 0);
            this.u_contextlessPanel.ResumeLayout(false);
            this.u_contextPanel.ResumeLayout(false);
            this.u_flowPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal bool ValidateInput()
        {
            bool valid = true;

            return valid;
        }

        /// <summary>
        /// Writes the controls back into the transaction's NDS settings; OnClosing calls it only
        /// after validation and commits right afterwards.
        /// </summary>
        private void UpdateConfiguration()
        {
            IExplicitNDSAuth ndsAuth = AuthConfig.ExplicitNDS;
            if (u_ignoreContext.Checked)
            {
                ndsAuth.ContextList = null;
            }
            else
            {
                // Item texts are copied in display order into an ArrayList sized to the item
                // count. If the "use" option is chosen but the list has no items, an empty list is
                // stored rather than null.
                System.Collections.ArrayList contextList = new System.Collections.ArrayList(u_searchContextList.ManagedList.Items.Count);
                foreach (ListViewItem _item in u_searchContextList.ManagedList.Items)
                {
                    contextList.Add(_item.Text);
                }
                ndsAuth.ContextList = contextList;
            }

            if (u_ignoreContextless.Checked)
            {
                ndsAuth.ContextServerList = null;
            }
            else
            {
                System.Collections.ArrayList serverList = new System.Collections.ArrayList(u_ldapServersList.ManagedList.Items.Count);
                foreach (ListViewItem _item in u_ldapServersList.ManagedList.Items)
                {
                    serverList.Add(_item.Text);
                }
                ndsAuth.ContextServerList = serverList;
            }

            // The load-balance flag is saved even when lookup servers are ignored and the checkbox
            // is disabled.
            ndsAuth.ContextServerLoadBalance = u_lookupLoadbalance.Checked;

			// Only a PNA transaction carries passthrough settings, so for any other transaction
			// this step is skipped.
			if (m_configTransaction is IPNATransaction)
			{
				u_credentialPassthru.UpdateConfiguration((IPNATransaction)m_configTransaction);
			}
        }

        /// <summary>
        /// Returns the authentication section of whichever configuration the transaction holds.
        /// Anything that is not IWIConfiguration is cast to IPNAConfiguration, so a configuration
        /// that is neither throws InvalidCastException here.
        /// </summary>
        private IAuthenticationConfiguration AuthConfig
        {
            get
            {
                if (m_configTransaction.Configuration is IWIConfiguration)
                {
                    return ((IWIConfiguration)m_configTransaction.Configuration).AuthenticationConfiguration;
                }
                else
                {
                    return ((IPNAConfiguration)m_configTransaction.Configuration).AuthenticationConfiguration;
                }
            }
        }

        /// <summary>
        /// Loads the stored NDS values into the controls; each list is cleared first so that
        /// repeated loads do not duplicate rows.
        /// </summary>
        private void PopulateFromData()
        {
            IExplicitNDSAuth ndsAuth = AuthConfig.ExplicitNDS;

            //search context
            u_searchContextList.ManagedList.Items.Clear();
            // When the helper reports no contexts, "ignore" is selected. Otherwise the "use" radio
            // is checked and each stored context becomes one row, in stored order.
            if (IEnumerableHelper.IsEmpty(ndsAuth.ContextList))
            {
                u_ignoreContext.Checked = true;
            }
            else
            {
                u_context.Checked = true;
                foreach (String context in ndsAuth.ContextList)
                {
                    u_searchContextList.ManagedList.Items.Add(context);
                }
            }

            u_ldapServersList.ManagedList.Items.Clear();
            // Same rule for lookup servers: no servers selects "ignore", otherwise each server
            // becomes one row.
            if (IEnumerableHelper.IsEmpty(ndsAuth.ContextServerList))
            {
                u_ignoreContextless.Checked = true;
            }
            else
            {
                u_contextless.Checked = true;
                foreach (String server in ndsAuth.ContextServerList)
                {
                    u_ldapServersList.ManagedList.Items.Add(server);
                }
            }

            u_lookupLoadbalance.Checked = ndsAuth.ContextServerLoadBalance;

			if (m_configTransaction is IPNATransaction)
			{
				u_credentialPassthru.PopulateFromData((IPNATransaction)m_configTransaction);
			}

			// Checking a radio that is already checked raises no CheckedChanged, so states are
			// refreshed explicitly. For example, on a load with no contexts, u_ignoreContext was
			// already checked by the designer and no handler would run.
			UpdateControlStates();
        }

        /// <summary>
        /// Each list follows its own "use" radio, and the load-balance box follows the
        /// lookup-server one. It is called from the radio handlers, after adds and removes, and at
        /// the end of loading.
        /// </summary>
        private void UpdateControlStates()
        {
            u_searchContextList.Enabled = u_context.Checked;
            u_ldapServersList.Enabled = u_contextless.Checked;
            u_lookupLoadbalance.Enabled = u_contextless.Checked;
        }

        /// <summary>
        /// True only when the transaction's configuration is a WI configuration; it decides whether
        /// the lookup-server panel is shown.
        /// </summary>
        private bool SupportLDAP
        {
            get
            {
                return m_configTransaction.Configuration is IWIConfiguration;
            }
        }

		private bool SupportCredentialPassthru
		{
			get
			{
				bool retval = false;
				if (m_configTransaction is IPNATransaction)
				{
					ILogon logonMethod = ((IPNATransaction)m_configTransaction).ClientConfiguration.LogonConfig;
					retval = logonMethod.SingleSignOn.Enabled;
				}
				return retval;
			}
		}

		#endregion

		#region Overridden Methods

		protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The checkpoint is taken before the controls are filled, so Rollback in OnClosing
            // returns the transaction to its state at load.
            m_configTransaction.CreateCheckpoint();

            PopulateFromData();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Any result other than OK, including closing from the title bar, rolls the
            // transaction back.
            if (DialogResult == DialogResult.OK)
            {
                bool validate = ValidateInput();
                // Setting Cancel keeps the dialog open when validation fails, and in that case
                // nothing is written or committed.
                e.Cancel = !validate;

                if (validate)
                {
                    UpdateConfiguration();
                    // commit configuration change
                    m_configTransaction.Commit();
                }
            }
            else
            {
                m_configTransaction.Rollback();
            }

            base.OnClosing(e);
        }

        #endregion

        #region UIEventHandler

        private void u_ignoreContextless_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_context_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_searchContextList_Add(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // The dialog receives the list's current entries and an empty starting value. The new
            // context is appended only when the dialog returns OK, and Handled is set only then.
            AddContextForm form = new AddContextForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            // Launch the form
            AddOwnedForm(form);
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {
                this.u_searchContextList.ManagedList.Items.Add(form.Context);
                e.Handled = true;
            }

            UpdateControlStates();
        }

        private void u_searchContextList_Edit(object sender,
            Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Editing acts only when exactly one row is selected; with none or several selected,
            // nothing happens and Handled stays unset.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem item = e.ManagedList.SelectedItems[0];
                EditContextForm form = new EditContextForm(UIStringsHelper.ToStringCollection(e.ManagedList),
                    item.Text);
                // Launch the form
                AddOwnedForm(form);
                DialogResult result = form.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // The selected row's text is replaced in place, so its position in the list,
                    // and therefore in the saved order, is kept.
                    item.Text = form.Context;
                    e.Handled = true;
                }
            }
        }

        private void u_searchContextList_Remove(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Removes every selected row, not just one, then refreshes states and marks the event
            // handled.
            u_searchContextList.RemoveSelectedItems();
            UpdateControlStates();
            e.Handled = true;
        }

        private void u_contextless_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_ldapServersList_Add(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Follows the same flow as adding a search context, but appends the dialog's URL to
            // the lookup-server list.
            AddLookupServerForm form = new AddLookupServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            // Launch the form
            AddOwnedForm(form);
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {
                this.u_ldapServersList.ManagedList.Items.Add(form.URL);
                e.Handled = true;
            }

            UpdateControlStates();
        }

        private void u_ldapServersList_Edit(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem item = e.ManagedList.SelectedItems[0];
                EditLookupServerForm form = new EditLookupServerForm(UIStringsHelper.ToStringCollection(e.ManagedList),
                    item.Text);
                // Launch the form
                AddOwnedForm(form);
                DialogResult result = form.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // Replaces the selected server row's text with the edited URL, keeping the
                    // row's position in the list.
                    item.Text = form.URL;
                    e.Handled = true;
                }
            }
        }

        private void u_ldapServersList_Remove(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Removes all selected server rows, then re-applies enablement and marks the event
            // handled.
            u_ldapServersList.RemoveSelectedItems();
            UpdateControlStates();
            e.Handled = true;
        }

        #endregion
    }
}
