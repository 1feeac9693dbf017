/*
 * Collects the primary farm for the site wizard: a farm name, a list of XML service server
 * addresses, the transport and port, and, for VDI sites, an ECS URL. UpdateControlStates runs
 * after every name edit, server list change, ECS URL change and forward activation. It enables
 * Next and Finish only when the name is non-blank, at least one server is listed and, on VDI, the
 * ECS URL is non-blank. Moving forward or finishing validates the name, then the ECS settings on
 * VDI, then the transport chooser, stopping at the first failure. As an IPageSummary it lists
 * these values for the summary and writes them into the configuration as one farm.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Resources;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Wizard;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;

using System.Text;
using Obrotro.WI.Configuration;
using System.Collections;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.WIForms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    /// <summary>
    /// Primary Farm Page within the Configure Site Wizard
    /// </summary>
    public partial class PrimaryFarmPage : PageBase, IPageSummary
    {
        /// <summary>
        /// Set only by the public constructor. It decides whether the ECS control is shown,
        /// validated and listed in the summary.
        /// </summary>
        private SiteType m_SiteType;

        // Intended only for GUI designer
        private PrimaryFarmPage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public PrimaryFarmPage(IConfigurationSource src, SiteType siteType)
        {
            InitializeComponent();
            // Must follow InitializeComponent because it reads the label text created there.
            MaintainAccessibility();
            m_SiteType = siteType;
            // Only VDI sites have ECS
            u_ECSSettingsCtrl.UpdateURL += new ECSSettingsCtrl.URLChanged(UpdateControlStates);
        }

        /// <summary>
        /// Validate the page
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Backward and any other navigation pass without validation.
            bool pageValid = true;
            switch (navigation)
            {
                case EditorNavigation.Forward:
                case EditorNavigation.Finish:
                    pageValid = ValidateInput();
                    break;
            }
            return pageValid;
        }

        /// <summary>
        /// Activate the page
        /// </summary>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Only arriving by Forward refreshes the button states and marks the host wizard as
            // requiring confirmation. The host is cast to WizardBase here.
            switch (navigation)
            {
                case EditorNavigation.Forward:
                    UpdateControlStates();
                    if (HostDialog != null)
                    {
                        WizardBase wizardBase = (WizardBase)HostDialog;
                        wizardBase.RequiresConfirmation = true;
                    }
                    break;
                default:
                    break;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose this control and all of its children.
        /// </summary>
        /// <param name="disposing"></param>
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
        #region MaintainAccessibility
        /// <summary>
        /// There are controls which will have label but no name. So accessibility tools 
        /// will not able to figure it out. Here We are using this MaintainAccessibility 
        /// function to set the existing text of Labels as Name to the text box.
        /// </summary>
        ///
        private void MaintainAccessibility()
        {
            // Gives the farm name text box the label's trimmed text as its accessible name, so
            // screen readers can announce it.
            this.u_FarmName.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_FarmNameLabel.Text);
        }
        #endregion
        #region ValidateInput

        private bool ValidateInput()
        {
            bool validEntry = true;
            // An invalid name shows a warning and returns false without checking the ECS or
            // transport settings.
            if (!Validator.IsValidFarmName(this.u_FarmName.Text))
            {
                MessageBoxHelper.WarningBox("$ManageFarms_InvalidFarmName");
                validEntry = false;
            }
            if (validEntry)
            {
                // The ECS settings are validated only for VDI sites. The transport chooser is
                // checked only if everything before it passed.
                if (m_SiteType == SiteType.VDI)
                {
                    validEntry = u_ECSSettingsCtrl.ValidateInput();
                }
                if (validEntry)
                {
                    validEntry = u_xmlTransportChooser.ValidateInput();
                }
            }
            return validEntry;
        }
        #endregion
        #region UpdateControlStates

        private void UpdateControlStates()
        {
            bool ecsURLisValid = true;
            if (m_SiteType == SiteType.VDI)
            {
                u_ECSSettingsCtrl.Visible = true;
                // A URL that is blank after trimming counts as missing and blocks the buttons.
                ecsURLisValid = !UIStringsHelper.IsTrimmedEmpty(u_ECSSettingsCtrl.ECSURL);
            }
            else
            {
                u_ECSSettingsCtrl.Visible = false;
            }

            bool farmNameisValid = !UIStringsHelper.IsTrimmedEmpty(this.u_FarmName.Text);
            bool serviceListEntered = (u_ServersList.ManagedList.Items.Count > 0);

            if (HostDialog != null)
            {
                // Both buttons share one state. For example, name "Farm1" with no servers disables
                // them, a name of only spaces with servers disables them, and name "Farm1" with
                // one server enables them.
                bool enableButton = !farmNameisValid || !ecsURLisValid ? false : serviceListEntered;
                this.HostDialog.EnableButton(EditorButton.NEXT, enableButton);
                this.HostDialog.EnableButton(EditorButton.FINISH, enableButton);
            }
        }
        #endregion
        #region EventHandling
        private void u_FarmName_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_ServersList_Add(object sender, ItemManagementEventArgs e)
        {
            // The dialog gets the current entries and an empty starting address. The address is
            // added only when the user confirms with OK, but the button states are refreshed
            // either way.
            AddServerForm activityDlg = new AddServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            this.ParentForm.AddOwnedForm(activityDlg);
            if (activityDlg.ShowDialog() == DialogResult.OK)
            {
                this.u_ServersList.ManagedList.Items.Add(activityDlg.Address);
                e.Handled = true;
            }
            UpdateControlStates();
        }

        private void u_ServersList_Edit(object sender, ItemManagementEventArgs e)
        {
            // Editing is done only when exactly one item is selected. Otherwise the handler only
            // refreshes the button states.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem selectedListViewItem = e.ManagedList.SelectedItems[0];

                EditServerForm activityDlg = new EditServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), selectedListViewItem.Text);
                this.ParentForm.AddOwnedForm(activityDlg);
                if (activityDlg.ShowDialog() == DialogResult.OK)
                {
                    selectedListViewItem.Text = activityDlg.Address;
                    e.Handled = true;
                }
            }
            UpdateControlStates();
        }

        private void u_ServersList_Remove(object sender, ItemManagementEventArgs e)
        {
            // Selected items are removed without a prompt, and the buttons are refreshed, so
            // removing the last server disables Next and Finish.
            this.u_ServersList.RemoveSelectedItems();
            e.Handled = true;
            UpdateControlStates();
        }
        #endregion
        #endregion

        #region IPageSummary Members

        public void AddPageSummary(SummaryBox box)
        {
            box.AddEntry("$CreateSiteSummary_FarmName", u_FarmName.Text);

            if (m_SiteType == SiteType.VDI)
            {
                box.AddEntry("$CreateSiteSummary_ECSURL", this.u_ECSSettingsCtrl.ECSURL);
            }

            // Joins the addresses with "; ". For example, srv1 and srv2 give "srv1; srv2", and an
            // empty list gives an empty string.
            StringBuilder items = new StringBuilder();
            string separator = "; ";
            bool firstItem = true;
            foreach (ListViewItem lvItem in u_ServersList.ManagedList.Items)
            {
                if (!firstItem)
                {
                    items.Append(separator);
                }
                items.Append(lvItem.Text);
                firstItem = false;
            }
            box.AddEntry("$CreateSiteSummary_XMLServices", items.ToString());

            box.AddEntry("$CreateSiteSummary_XMLPort", u_xmlTransportChooser.Port.ToString());
            // The transport is shown through its XMLTransportType text, not the raw enum value.
            XMLTransportType xmlTransportType = XMLTransportType.FromXMLServiceTransport(u_xmlTransportChooser.TransportType);
            box.AddEntry("$CreateSiteSummary_XMLTransport", xmlTransportType.ToString());

            // The SSL relay port is listed only when the transport is SCRelay_HTTP.
            if (u_xmlTransportChooser.TransportType == XMLServiceTransport.SCRelay_HTTP)
                box.AddEntry("$CreateSiteSummary_XMLSSLRelayPort", u_xmlTransportChooser.SSLRelayPort.ToString());
        }

        public void UpdateConfiguration(IConfiguration config)
        {
            // Exactly one farm config goes into this list, and the list replaces the
            // configuration's MPSFarmConfigs.
            IList connectionConfigs = new ArrayList(1);

            IMPSFarmConfig c = config.CreateMPSFarmConfig();
            connectionConfigs.Add(c);

            //Name
            c.Name = u_FarmName.Text;

            //Server
            int port = u_xmlTransportChooser.Port;
            XMLServiceTransport xmlTransport = u_xmlTransportChooser.TransportType;
            IList rv = new ArrayList();
            // Each listed address becomes one connection sharing the same port and transport. The
            // SSL relay port is set only when the chooser reports it is using SSL relay.
            foreach (ListViewItem lvItem in u_ServersList.ManagedList.Items)
            {
                IMPSConnectionConfig cfg = c.CreateMPSConnectionConfig(lvItem.Text);
                cfg.Port = port;
                cfg.Transport = xmlTransport;
                if (u_xmlTransportChooser.IsUsingSSLRelay == true)
                {
                    cfg.SSLRelayPort = u_xmlTransportChooser.SSLRelayPort;
                }
                rv.Add(cfg);
            }
            c.Connections = rv;

            config.MPSFarmConfigs = connectionConfigs;

            //ECS
            IMCMConfiguration cfgSvr = config as IMCMConfiguration;
            // The ECS URL is written only when the configuration is an IMCMConfiguration.
            if (cfgSvr != null)
            {
                c.ECSURL = u_ECSSettingsCtrl.ECSURL;
            }
        }

        #endregion
    }
}
