namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
    using Obrotro.CMI.WIExt.Forms.Property;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms;
    using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Authentication;
    using Obrotro.WI.Configuration.Routing.Server;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// UI for configuring RADIUS two-factor authentication settings.
    /// </summary>
    public class WIJSP2FactorPage : WI2FactorPage
    {
        /// <summary>
        /// Designer constructor: no transaction is stored and PopulateFromData is not called, so
        /// UpdateConfiguration on such an instance would dereference a null transaction.
        /// </summary>
        public WIJSP2FactorPage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Constructor of WIJSP2FactorPage.
        /// </summary>
        /// <param name="categoryPage">CategoryPage - to store page's title and sequence</param>
        /// <param name="configTransaction">The transaction object defined per page.</param>
        public WIJSP2FactorPage(CategoryPage categoryPage, ITransaction<IWIConfiguration> configTransaction)
            : base(categoryPage, c_PageID)
        {
            InitializeComponent();

            // Store the given transaction object.
            m_configTransaction = configTransaction;

            // Runs after InitializeComponent because the label texts it copies are applied from
            // resources there.
            MaintainAccessibility();

            // These limits replace the designer's minimum of 0 and are in place before
            // PopulateFromData assigns the stored durations.
            u_timeoutValue.SmallestUnit = DurationPicker.Unit.Seconds; // In Seconds
            u_timeoutValue.Minimum = 1; // 1 sec
            u_timeoutValue.Maximum = Int32.MaxValue;
            u_timeoutValue.SmallestUnit = DurationPicker.Unit.Seconds;
            u_bypassDurationValue.Minimum = 1;
            u_bypassDurationValue.Maximum = Int32.MaxValue;

            // Initialize the page with data from the configuration
            PopulateFromData();
        }

        /// <summary>
        /// Validates the data supplied on the page.
        /// </summary>
        /// <returns>Should be the outcome of all internal validation operations.</returns>
        protected override bool ValidateInput()
        {
            // Validation writes the page into the transaction and always passes; range checks rely
            // on the pickers' Minimum and Maximum.
            UpdateConfiguration();

            // Note: All the controls should have restricted the input values on the UI itself
            // to allow the page to pass all page level validations.

            return true;
        }

        /// <summary>
        /// Invoked when widget's editor page receives the focus from another page.
        /// </summary>
        /// <param name="navigation">Guides visiting a next editor page on a wizard traversal.</param>
        public override void PageActivate(Obrotro.CMI.CmiInterface.EditorNavigation navigation)
        {
            // Refreshes the panel state in case the page is shown again after its controls were
            // changed.
            UpdateControlStates();
        }

        /// <summary>
        /// Updates the Configuration Transaction object
        /// </summary>
        protected override void UpdateConfiguration()
        {
            IRADIUSAuth authRADIUS = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP.RADIUS;

            // Update whether RADIUS is enabled
            authRADIUS.Enabled = u_radiusCheckbox.Checked;

            // Update the list of RADIUS servers
            ArrayList addressList = new ArrayList();
            // Items are read in list-view order, so reordering with the up/down buttons is saved.
            // Every item must be a RadiusServerListViewItem, or the cast throws.
            foreach (RadiusServerListViewItem item in u_radiusServers.ManagedList.Items)
            {
                addressList.Add(authRADIUS.CreateServiceAddress(item.Host, item.Port));
            }
            // The stored server list is replaced as a whole; an empty list view saves an empty
            // list.
            authRADIUS.Servers = addressList;

            // Update whether load-balancing is enabled
            authRADIUS.LoadBalancingEnabled = u_loadBalLabel.Checked;

            // Update the bypass duration
            authRADIUS.FailedServerDuration = u_bypassDurationValue.Duration;

            // Update the request timeout
            authRADIUS.RequestTimeout = u_timeoutValue.Duration;
        }        

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIJSP2FactorPage));
            this.u_radiusCheckbox = new System.Windows.Forms.CheckBox();
            this.u_RadiusPanel = new System.Windows.Forms.Panel();
            this.u_timeoutLabel = new System.Windows.Forms.Label();
            this.u_bypassDurationValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_timeoutValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_bypassDurationLabel = new System.Windows.Forms.Label();
            this.u_loadBalLabel = new System.Windows.Forms.CheckBox();
            this.u_radiusServers = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.RadiusServers();
            this.u_RadiusPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_radiusCheckbox
            // 
            resources.ApplyResources(this.u_radiusCheckbox, "u_radiusCheckbox");
            this.u_radiusCheckbox.Name = "u_radiusCheckbox";
            this.u_radiusCheckbox.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_RadiusPanel
            // 
            this.u_RadiusPanel.Controls.Add(this.u_timeoutLabel);
            this.u_RadiusPanel.Controls.Add(this.u_bypassDurationValue);
            this.u_RadiusPanel.Controls.Add(this.u_timeoutValue);
            this.u_RadiusPanel.Controls.Add(this.u_bypassDurationLabel);
            this.u_RadiusPanel.Controls.Add(this.u_loadBalLabel);
            this.u_RadiusPanel.Controls.Add(this.u_radiusServers);
            resources.ApplyResources(this.u_RadiusPanel, "u_RadiusPanel");
            this.u_RadiusPanel.Name = "u_RadiusPanel";
            // 
            // u_timeoutLabel
            // 
            resources.ApplyResources(this.u_timeoutLabel, "u_timeoutLabel");
            this.u_timeoutLabel.Name = "u_timeoutLabel";
            // 
            // u_bypassDurationValue
            // 
            this.u_bypassDurationValue.CtxAccessibilityName = "";
            this.u_bypassDurationValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_bypassDurationValue.Duration = 0;
            resources.ApplyResources(this.u_bypassDurationValue, "u_bypassDurationValue");
            this.u_bypassDurationValue.Maximum = 2147483647;
            this.u_bypassDurationValue.Minimum = 0;
            this.u_bypassDurationValue.Name = "u_bypassDurationValue";
            this.u_bypassDurationValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_bypassDurationValue.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_timeoutValue
            // 
            this.u_timeoutValue.CtxAccessibilityName = "";
            this.u_timeoutValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_timeoutValue.Duration = 0;
            resources.ApplyResources(this.u_timeoutValue, "u_timeoutValue");
            this.u_timeoutValue.Maximum = 2147483647;
            this.u_timeoutValue.Minimum = 0;
            this.u_timeoutValue.Name = "u_timeoutValue";
            this.u_timeoutValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_timeoutValue.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_bypassDurationLabel
            // 
            resources.ApplyResources(this.u_bypassDurationLabel, "u_bypassDurationLabel");
            this.u_bypassDurationLabel.Name = "u_bypassDurationLabel";
            // 
            // u_loadBalLabel
            // 
            this.u_loadBalLabel.Checked = true;
            this.u_loadBalLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_loadBalLabel, "u_loadBalLabel");
            this.u_loadBalLabel.Name = "u_loadBalLabel";
            this.u_loadBalLabel.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_radiusServers
            // 
            resources.ApplyResources(this.u_radiusServers, "u_radiusServers");
            this.u_radiusServers.Name = "u_radiusServers";
            this.u_radiusServers.ShowUpDown = true;
            this.u_radiusServers.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Edit);
            this.u_radiusServers.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Remove);
            this.u_radiusServers.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Add);
            // 
            // WIJSP2FactorPage
            // 
            this.Controls.Add(this.u_radiusCheckbox);
            this.Controls.Add(this.u_RadiusPanel);
            this.Name = "WIJSP2FactorPage";
            resources.ApplyResources(this, "$this");
            this.u_RadiusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }        
        #endregion

        /// <summary>
        /// The unique identifier for this page
        /// </summary>
        private const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.WIJSP2FACTORPAGE";

        private ITransaction<IWIConfiguration> m_configTransaction;

        private System.Windows.Forms.CheckBox u_radiusCheckbox;
        private System.Windows.Forms.Panel u_RadiusPanel;
        private DurationPicker u_bypassDurationValue;
        private DurationPicker u_timeoutValue;
        private RadiusServers u_radiusServers;
        private System.Windows.Forms.Label u_bypassDurationLabel;
        private System.Windows.Forms.CheckBox u_loadBalLabel;
        private System.Windows.Forms.Label u_timeoutLabel;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Maintains the accessibility by setting appropriate attributes
        /// to the controls on the page.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_timeoutValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_timeoutLabel.Text);
            u_bypassDurationValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_bypassDurationLabel.Text);
        }

        /// <summary>
        /// Populates the controls on the page with appropriate data
        /// from the config object.
        /// </summary>
        private void PopulateFromData()
        {
            // Loads in the same order UpdateConfiguration saves, so a load followed by a save
            // keeps the server order.
            IRADIUSAuth authRADIUS = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP.RADIUS;

            // Determines whether RADIUS is enabled
            u_radiusCheckbox.Checked = authRADIUS.Enabled;

            // Clears the listview items
            u_radiusServers.ManagedList.Items.Clear();

            // Populates the RADIUS servers configured list
            foreach (IServiceAddress address in authRADIUS.Servers)
            {
                // Clearing first means a repeated populate does not duplicate servers.
                u_radiusServers.ManagedList.Items.Add(new RadiusServerListViewItem(address));
            }

            // Determines whether load balancing is enabled
            u_loadBalLabel.Checked = authRADIUS.LoadBalancingEnabled;

            // Determines the bypass duration
            u_bypassDurationValue.Duration = authRADIUS.FailedServerDuration;

            // Determines the request timeout
            u_timeoutValue.Duration = authRADIUS.RequestTimeout;

            // The assignments above may raise CheckedChanged or DataChanged, but only when a value
            // changes, so the panel state is set explicitly here.
            UpdateControlStates();
        }

        /// <summary>
        /// Updates the states such as enabled/disabled state of various controls on the page.
        /// </summary>
        private void UpdateControlStates()
        {
            u_RadiusPanel.Enabled = u_radiusCheckbox.Checked;
        }

        private void u_radiusServers_Add(object sender, ItemManagementEventArgs e)
        {
            // Limit the number of RADIUS servers in the list
            if (e.ManagedList.Items.Count == 512)
            {
                MessageBoxHelper.WarningBox("$ManageAuth_ReachesRadiusServersMax");
            }
            else
            {
                // Template entry with an empty host and the standard RADIUS authentication port
                // 1812.
                RadiusServerListViewItem item = new RadiusServerListViewItem("", 1812);
                AddRadiusServerForm dialog =
                    new AddRadiusServerForm(e.ManagedList,
                        item);
                // Requires the page to be hosted in a form; ParentForm is null otherwise.
                this.ParentForm.AddOwnedForm(dialog);

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // A new item is built from the dialog's Host and Port rather than from the
                    // template. Port must be numeric text within Int32 range, or Convert.ToInt32
                    // throws.
                    u_radiusServers.ManagedList.Items.Add(new RadiusServerListViewItem(dialog.Host, Convert.ToInt32(dialog.Port)));
                    e.Handled = true;
                }
            }
            // Raised even when the dialog is cancelled or the cap was reached.
            PageDataChanged(sender, new System.EventArgs());
        }

        private void u_radiusServers_Edit(object sender, ItemManagementEventArgs e)
        {
            // Editing is only allowed for a single selection
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                // Nothing is copied back after the dialog closes, so any change must already be on
                // this item for UpdateConfiguration to save it.
                RadiusServerListViewItem item = (RadiusServerListViewItem)e.ManagedList.SelectedItems[0];
                EditRadiusServerForm dialog =
                    new EditRadiusServerForm(e.ManagedList, item);
                this.ParentForm.AddOwnedForm(dialog);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    e.Handled = true;
                }
            }
            PageDataChanged(sender, new System.EventArgs());
        }

        private void u_radiusServers_Remove(object sender, ItemManagementEventArgs e)
        {
            u_radiusServers.RemoveSelectedItems();
            PageDataChanged(sender, new System.EventArgs());
            e.Handled = true;
        }

        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            // The base handler runs before the panel's enabled state is refreshed.
            base.PageDataChanged(sender, e);
            UpdateControlStates();
        }
    }
}
