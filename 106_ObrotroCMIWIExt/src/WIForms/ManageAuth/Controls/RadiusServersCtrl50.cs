/*
 * Edits a RADIUS authentication configuration: an ordered server list, a load balancing flag, a
 * failed-server bypass duration and a request timeout. PopulateFromData fills the controls from
 * the configuration's RADIUS settings. UpdateConfiguration writes all four settings back,
 * replacing the server list with one built from the list view. The add, edit and remove handlers
 * of the server list open dialogs or remove items, then raise DataChanged through PageDataChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms;
    using Obrotro.WI.Configuration.Authentication;
    using Obrotro.WI.Configuration.Routing.Server;


    public partial class RadiusServersCtrl50 : UserControl
    {
        /// <summary>
        /// Adding is refused once the list holds this many servers.
        /// </summary>
        private const int RadiusServerCountMax = 512;

        public RadiusServersCtrl50()
        {
            InitializeComponent();

            u_timeoutValue.SmallestUnit = DurationPicker.Unit.Seconds;
            u_timeoutValue.Minimum = 1;
            u_timeoutValue.Maximum = int.MaxValue;

            u_timeoutValue.SmallestUnit = DurationPicker.Unit.Seconds;
            // Raises the designer's minimum of 0 to 1, so the pickers accept 1 up to int.MaxValue.
            u_bypassDurationValue.Minimum = 1;
            u_bypassDurationValue.Maximum = int.MaxValue;
        }

        #region PopulateFromData and Updateconfiguration
        internal void PopulateFromData(IExplicitAuth explicitAuth)
        {
            IRADIUSAuth radiusConfig    = explicitAuth.RADIUS;

            // The list is cleared first so that repeated calls replace entries rather than append
            // them; items keep the configuration's server order.
            this.u_radiusServers.ManagedList.Items.Clear();
            foreach (IServiceAddress address in radiusConfig.Servers)
            {
                this.u_radiusServers.ManagedList.Items.Add(new RadiusServerListViewItem(address));
            }

            this.u_loadBalLabel.Checked = radiusConfig.LoadBalancingEnabled;
            this.u_bypassDurationValue.Duration = radiusConfig.FailedServerDuration;
            this.u_timeoutValue.Duration = radiusConfig.RequestTimeout;

            UpdateControlStates();
        }

        internal void UpdateConfiguration(IAuthenticationConfiguration siteConfig, IExplicitAuth explicitAuth)
        {
            IRADIUSAuth radiusConfig    = explicitAuth.RADIUS;

            // Save to Radius settings.
            System.Collections.ArrayList arrylst = new System.Collections.ArrayList();
            // Server order in the saved list follows the list view's current item order.
            foreach (RadiusServerListViewItem item in this.u_radiusServers.ManagedList.Items)
            {
                arrylst.Add(radiusConfig.CreateServiceAddress(item.Host, item.Port));
            }
            // The whole server list is replaced, so an empty list view saves no servers.
            radiusConfig.Servers                = arrylst;
            radiusConfig.LoadBalancingEnabled   = this.u_loadBalLabel.Checked;
            radiusConfig.FailedServerDuration   = this.u_bypassDurationValue.Duration;
            radiusConfig.RequestTimeout         = this.u_timeoutValue.Duration;
        }
        #endregion

        #region Region - Event Handlers.
        #region General UI events
        /// <summary>
        /// DataChanged
        /// </summary>
        [Localizable(true)]
        [Category("Action")]
        [Description("Fires an event when a UI control value has changed by the user")]
        public event EventHandler DataChanged;
        private void PageDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(sender, e);

            UpdateControlStates();
        }
        #endregion
        #region Auth Host

        private void u_radiusServers_Add(object sender, ItemManagementEventArgs e)
        {
            // The count is compared for equality, so with 512 entries the warning shows and no
            // dialog opens.
            if (e.ManagedList.Items.Count == RadiusServerCountMax)
            {
                MessageBoxHelper.WarningBox("$ManageAuth_ReachesRadiusServersMax");
            }
            else
            {
                // The template item carries an empty host and port 1812. The list gets a fresh
                // item built from the dialog's Host and Port, with the port converted by
                // Convert.ToInt32.
                RadiusServerListViewItem newItem = new RadiusServerListViewItem("", 1812);
                AddRadiusServerForm form = new AddRadiusServerForm(e.ManagedList, newItem);
                // ParentForm must be non-null, so the control has to sit on a form when this
                // handler runs.
                ParentForm.AddOwnedForm(form);
                DialogResult dlgResult = form.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    this.u_radiusServers.ManagedList.Items.Add(new RadiusServerListViewItem(form.Host, Convert.ToInt32(form.Port)));
                    e.Handled = true;
                }
            }
            // DataChanged is raised here whether the dialog was accepted, cancelled or skipped at
            // the limit.
            PageDataChanged(sender, new System.EventArgs());
        }

        private void u_radiusServers_Edit(object sender, ItemManagementEventArgs e)
        {
            // Editing works only on a single selection; with none or several selected nothing
            // opens, yet DataChanged still fires.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                RadiusServerListViewItem selectedItem = (RadiusServerListViewItem)e.ManagedList.SelectedItems[0];

                EditRadiusServerForm form = new EditRadiusServerForm(e.ManagedList, selectedItem);
                ParentForm.AddOwnedForm(form);
                DialogResult dlgResult = form.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    e.Handled = true;
                }
            }

            PageDataChanged(sender, new System.EventArgs());
        }

        private void u_radiusServers_Remove(object sender, ItemManagementEventArgs e)
        {
            this.u_radiusServers.RemoveSelectedItems();
            PageDataChanged(sender, new System.EventArgs());
            // Remove always reports the event handled, after removing every selected item.
            e.Handled = true;
        }
        #endregion
        #endregion

        #region Helpers
        private void MaintainAccessibility()
        {
            u_timeoutValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_timeoutLabel.Text);
            u_bypassDurationValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_bypassDurationLabel.Text);
        }

        private void UpdateControlStates()
        {
        }
        #endregion
    }
}
