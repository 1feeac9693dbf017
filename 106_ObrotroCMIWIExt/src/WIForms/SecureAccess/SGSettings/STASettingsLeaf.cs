/*
 * Edits the ticket-authority part of a connection routing policy's gateway route: an ordered list
 * of authority URLs, a load-balancing flag and a bypass duration. Setting Configuration fills the
 * controls from the policy. The owner then calls ValidateInput and UpdateConfiguration to check
 * the edited values and write them back into that same policy object. Add and Edit open modal
 * dialogs owned by the parent form, and user changes from the checkbox, the duration picker and
 * the list (add, edit, remove, up, down) are funnelled into the DataChanged event.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Routing.Server;
using System.Collections.Specialized;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard;
#endregion

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings
{
    public partial class STASettingsLeaf : UserControl {
        /// <summary>
        /// Policy kept from the Configuration setter; ValidateInput and UpdateConfiguration both
        /// read it, so the setter must run before either is called.
        /// </summary>
        private IConnectionRoutingPolicy m_Policy;

        public STASettingsLeaf() {
            InitializeComponent();
            // Runs after InitializeComponent because the accessible name comes from the label text
            // that the resources apply there.
            MaintainAccessibility();
            // Overrides the designer's minimum of 0 with 1.
            u_BypassDuration.Minimum = 1;
            u_BypassDuration.Maximum = Int32.MaxValue;
        }

        /// <summary>
        /// Sets the configuration.
        /// </summary>
        public IConnectionRoutingPolicy Configuration {
            set {
                this.m_Policy = value;
                PopulateFromData(value.CreateSGRoute());
            }
        }

        private void MaintainAccessibility() {
            u_BypassDuration.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_BypassDurationLabel.Text);
        }

        private void PopulateFromData(ISGConnectionRoute sgRoute) {
            ISTAGroup stas = sgRoute.TicketAuthorities;
            // URLs are appended in their stored order; the list is not cleared first.
            foreach(string url in stas.STAURLs) {
                u_STAManagedList.ManagedList.Items.Add(url);
            }
            u_UseForLoadBalancingCB.Checked = stas.UseLoadBalancing;
            u_BypassDuration.Duration = stas.BypassDuration;
        }

        internal bool ValidateInput(bool silent)
        {
            bool bRetVal = true;
            // Three outcomes: authorities listed but no gateway rule in the policy fails; a
            // gateway rule with an empty list fails; anything else passes, including no rule and
            // no list. The silent flag only suppresses the warning boxes, never the result.
            bool hasSG = SecureClientAccessConfigHelpers.HasSGRule(m_Policy);
            bool hasSTALines = u_STAManagedList.ManagedList.Items.Count > 0;

            if(hasSTALines && !hasSG)
            {
                if(!silent) {
                    MessageBoxHelper.WarningBox("$SecureAccess_NotConfiguredGatewayRoute");
                }
                bRetVal = false;
            } else if(hasSG)
            {
                // there is an sg rule, it must specify ticket authorities.
                bRetVal = u_STAManagedList.ManagedList.Items.Count > 0;
                if(!bRetVal && !silent) {
                    MessageBoxHelper.WarningBox("$SecureAccess_NoSTADefined");
                }
            }

            return bRetVal;
        }

        internal void UpdateConfiguration()
        {
            // The URL collection is rebuilt from the list in display order, so Up and Down moves
            // decide the stored order.
            ISGConnectionRoute sgRoute = m_Policy.CreateSGRoute();
            ISTAGroup stas = sgRoute.TicketAuthorities;

            StringCollection urls = new StringCollection();
            foreach(ListViewItem lvi in u_STAManagedList.ManagedList.Items) {
                urls.Add(lvi.Text);
            }
            stas.STAURLs = urls;
            stas.UseLoadBalancing = u_UseForLoadBalancingCB.Checked;
            stas.BypassDuration = u_BypassDuration.Duration;
        }

        /// <summary>
        /// Passes the texts of all current entries and a blank item to the dialog. The item is
        /// added only if the dialog returns OK, but DataChanged is raised either way.
        /// </summary>
        private void AddItem(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e) {
            StringCollection currentRules = new StringCollection();
            foreach(ListViewItem lvi in u_STAManagedList.ManagedList.Items) {
                currentRules.Add(lvi.Text);
            }
            ListViewItem newItem = new ListViewItem();
            AddSTAForm afsf = new AddSTAForm(currentRules, newItem);
            ParentForm.AddOwnedForm(afsf);
            if(afsf.ShowDialog() == DialogResult.OK) {
                u_STAManagedList.ManagedList.Items.Add(newItem);
            }
            PageDataChanged(this, new EventArgs());
        }

        private void EditItem(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e) {
            // Acts only when exactly one row is selected; the dialog receives that row's
            // ListViewItem and works on it in place.
            if(u_STAManagedList.ManagedList.SelectedItems.Count == 1) {
                ListViewItem lvi = u_STAManagedList.ManagedList.SelectedItems[0];
                StringCollection currentRules = new StringCollection();
                foreach(ListViewItem stalvi in u_STAManagedList.ManagedList.Items) {
                    currentRules.Add(stalvi.Text);
                }
                EditSTAForm afsf = new EditSTAForm(currentRules, lvi);
                ParentForm.AddOwnedForm(afsf);
                afsf.ShowDialog();
            }
            PageDataChanged(this, new EventArgs());
        }

        #region DataChanged event handling
        //create an event to fire when data has been changed
        //also create an event handler

        [Description("Fires an event when a UI control value has changed by the user")]
        [Localizable(true)]
        [Category("Action")]
        public event EventHandler DataChanged;

        /// <summary>
        /// Re-raises the change to DataChanged subscribers, if there are any, keeping the original
        /// sender.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e) {
            if(DataChanged != null) {
                DataChanged(sender, e);
            }
        }
        /// <summary>
        /// Adapts the list's item-management event signature to the plain EventHandler form, so Up,
        /// Down and Remove also reach DataChanged.
        /// </summary>
        private void PageDataChanged(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e) {
            PageDataChanged(sender, new EventArgs());
        }

        #endregion
    }
}
