/*
 * Edits the explicit-authentication domain list and UPN suffixes of a PNA site inside a
 * configuration transaction. The credential-format policy decides which of the two lists applies,
 * and the configuration version decides whether the domain list appears at all. OnLoad checkpoints
 * the transaction and fills the child controls. Edits in the child controls raise events that
 * re-run UpdateControlStates. OnClosing validates, writes back and commits on OK, or rolls back
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using UITests.Support;

using Obrotro.CMI.CmiLib;

using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;
using Obrotro.CMI.WIExt.Forms.Controls;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    public partial class PNADomainUPNForm : BasicForm
    {
        private IPNATransaction m_configTransaction;
        
        /// <summary>
        /// True from WI45 on; from then the domain list is never shown, loaded or saved by this
        /// form.
        /// </summary>
        private bool SupportCredentialFormat 
        {
            get
            {
                return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45);
            }
        }

        /// <summary>
        /// Both child change events re-run UpdateControlStates, so visibility follows each edit
        /// immediately.
        /// </summary>
        public PNADomainUPNForm()
        {
            InitializeComponent();
            
            u_domainDisplay.ShowUpDown = false;
            u_domainDisplay.UpdateDomainDisplay += new DomainDisplay.DomainDisplayChanged(UpdateControlStates);
            
            u_upnSuffixes.UpdateUPN += new UPNSuffixes.UPNChanged(UpdateControlStates);
        }

        public PNADomainUPNForm(IPNATransaction configTransaction) : this()
        {
            m_configTransaction = configTransaction;
        }

        private void PopulateFromData()
        {
            IPNAConfiguration configuration = m_configTransaction.Configuration;
            IExplicitUDPAuth authConfig = configuration.AuthenticationConfiguration.ExplicitUDP;

            bool preCredentialFormat = !SupportCredentialFormat;

            bool showDomainDisplay = true;
            bool showUPNDisplay = true;
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();

            // UPN hides the domain list and Domain_User hides the UPN suffixes; Undefined or any
            // other value keeps both. UpdateConfiguration and UpdateControlStates repeat this
            // switch, so all three must stay in step.
            switch (selectedFormat)
            {
                case CredentialFormat.UPN:
                    showDomainDisplay = false;
                    break;
                case CredentialFormat.Domain_User:
                    showUPNDisplay = false;
                    break;
                default:
                    break;
            }

            // The domain list is loaded only before WI45, matching the checks in
            // UpdateConfiguration and UpdateControlStates.
            if(preCredentialFormat)
            {
                if (showDomainDisplay)
                {
                    u_domainDisplay.PopulateFromData(authConfig);
                }
            }

            if (showUPNDisplay)
            {
                u_upnSuffixes.PopulateFromData(authConfig);
            }

            u_credentialPassthru.PopulateFromData(m_configTransaction);

            // Runs last so visibility reflects the values just loaded.
            UpdateControlStates();
        }

        private void UpdateConfiguration()
        {
            IExplicitUDPAuth authConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
            
            bool preCredentialFormat = !SupportCredentialFormat;

            bool showDomainDisplay = true;
            bool showUPNDisplay = true;
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();

            switch (selectedFormat)
            {
                case CredentialFormat.UPN:
                    showDomainDisplay = false;
                    break;
                case CredentialFormat.Domain_User:
                    showUPNDisplay = false;
                    break;
                default:
                    break;
            }

            // A hidden list is not written back, so its earlier values in authConfig stay as they
            // were.
            if (showDomainDisplay)
            {
                if (preCredentialFormat)
                {
                    u_domainDisplay.UpdateConfiguration(authConfig);
                }
            }

            if (showUPNDisplay)
            {
                u_upnSuffixes.UpdateConfiguration(authConfig);
            }

            // The pass-through control is always loaded and saved, even while UpdateControlStates
            // hides it.
            u_credentialPassthru.UpdateConfiguration(m_configTransaction);
        }

        private void UpdateControlStates()
        {
            IExplicitUDPAuth authExplicitConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;

            bool preCredentialFormat = !SupportCredentialFormat;

            bool showDomainDisplay = true;
            bool showUPNDisplay = true;
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();

            switch (selectedFormat)
            {
                case CredentialFormat.UPN:
                    showDomainDisplay = false;
                    break;
                case CredentialFormat.Domain_User:
                    showUPNDisplay = false;
                    break;
                default:
                    break;
            }

            // Example: before WI45 with format Undefined, the form shows the domain list, the UPN
            // list and u_iconMessage. From WI45 with format UPN and DomainsRestricted set, it
            // shows the UPN list and u_iconMessage45 only.
            u_domainDisplay.Visible = showDomainDisplay && preCredentialFormat;
            if (preCredentialFormat)
            {
                u_iconMessage.Visible = showDomainDisplay && showUPNDisplay;
                u_iconMessage45.Visible = false;
            }
            else
            {
                u_iconMessage.Visible = false;
                u_iconMessage45.Visible = showUPNDisplay && authExplicitConfig.DomainsRestricted;
            }
            
            u_upnSuffixes.Visible = showUPNDisplay;

            // This control's visibility follows the client's single sign-on flag, not the
            // credential format.
            ILogon logon = m_configTransaction.ClientConfiguration.LogonConfig;
            bool isPassthroughAuthEnabled = logon.SingleSignOn.Enabled;
            u_credentialPassthru.Visible = isPassthroughAuthEnabled;
        }

        /// <summary>
        /// Returns Undefined when ExplicitUDP is not an IExplicitUDPAuth45, so older configurations
        /// fall into the show-both case.
        /// </summary>
        private CredentialFormat GetSelectedCredentialFormat()
        {
            CredentialFormat selectedFormat = CredentialFormat.Undefined;
            IAuthenticationConfiguration authConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
            IExplicitUDPAuth45 explicitAuth = authConfig.ExplicitUDP as IExplicitUDPAuth45;
            if (explicitAuth != null)
            {
                selectedFormat = explicitAuth.CredentialFormatPolicy;
            }

            return selectedFormat;
        }

        /// <summary>
        /// Only the UPN suffixes are validated, and only when the format is not Domain_User.
        /// </summary>
        private bool ValidateInput()
        {
            bool success = true;

            bool hasUPNDisplay = true;
            hasUPNDisplay = GetSelectedCredentialFormat() != CredentialFormat.Domain_User;
            if (hasUPNDisplay)
            {
                success = u_upnSuffixes.ValidateInput();
            }

            return success;
        }

        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            // Checkpointing before populating lets a later Rollback return the transaction to its
            // state when the dialog opened.
            m_configTransaction.CreateCheckpoint();
			PopulateFromData();
		}

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            bool canSave = true;

            if (this.DialogResult == DialogResult.OK)
            {
                // Validate UPN suffixes.
                canSave = ValidateInput();

                // Cancelling the close keeps the user's edits on screen and writes nothing to the
                // transaction.
                e.Cancel = !canSave;     // If errors in input, keep dialog box open.

                if (canSave)
                {
                    // Update configuration with focus values
                    UpdateConfiguration();
                    m_configTransaction.Commit();
                }
            }
            else //cancel
            {
                // Any result other than OK discards changes back to the checkpoint.
                m_configTransaction.Rollback();
            }

            base.OnClosing(e);
        }
    }
}
