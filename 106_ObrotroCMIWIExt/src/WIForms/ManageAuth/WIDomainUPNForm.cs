/*
 * Edits the explicit authentication settings of a web configuration (the domain list and the UPN
 * suffixes) inside a transaction passed in by the caller. OnLoad sets a checkpoint and fills the
 * child controls. On OK, OnClosing validates, writes back and commits; any other result rolls
 * back. The transaction must therefore come through the second constructor before the form loads.
 * Each time, GetShownPanels and SupportCredentialFormat decide from the configuration which panels
 * appear and which are read or written. The child controls call UpdateControlStates whenever they
 * change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    /// <summary>
    /// The web site's counterpart of PNADomainUPNForm: the domain list (before 4.5) and the UPN
    /// suffixes of explicit sign-in, shown and saved by the same credential format rule. A web site
    /// has no client pass-through settings.
    /// </summary>
    public class WIDomainUPNForm : BasicForm
    {
        /// <summary>
        /// Null after the parameterless constructor, yet every other member dereferences it, so
        /// only the second constructor gives a form that can load.
        /// </summary>
        private ITransaction<IWIConfiguration> m_configTransaction;
        private FlowLayoutPanel u_bodyPanel;
        private IconMessage u_iconMessage;
        private IconMessage u_iconMessage45;
        private DomainDisplay u_domainDisplay;
        private UPNSuffixes u_upnSuffixes;

        public WIDomainUPNForm()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WIDomainUPNForm));
            this.u_bodyPanel = new FlowLayoutPanel();
            this.u_iconMessage = new IconMessage();
            this.u_iconMessage45 = new IconMessage();
            this.u_domainDisplay = new DomainDisplay();
            this.u_upnSuffixes = new UPNSuffixes();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            resources.ApplyResources(this.u_iconMessage45, "u_iconMessage45");
            this.u_iconMessage45.InfoIcon = IconMessage.IconType.Information;
            this.u_iconMessage45.Name = "u_iconMessage45";
            resources.ApplyResources(this.u_domainDisplay, "u_domainDisplay");
            this.u_domainDisplay.Name = "u_domainDisplay";
            resources.ApplyResources(this.u_upnSuffixes, "u_upnSuffixes");
            this.u_upnSuffixes.Name = "u_upnSuffixes";
            this.u_bodyPanel.Controls.Add(this.u_iconMessage);
            this.u_bodyPanel.Controls.Add(this.u_iconMessage45);
            this.u_bodyPanel.Controls.Add(this.u_domainDisplay);
            this.u_bodyPanel.Controls.Add(this.u_upnSuffixes);
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            // Both calls use index 0, so the body panel, set last, ends in front: the bottom panel
            // docks first and the body panel fills what remains.
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "WIDomainUPNForm";
            this.u_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

            u_domainDisplay.ShowUpDown = false;
            // Both child controls report edits through these events, so the visibility rules are
            // re-applied after every change.
            u_domainDisplay.UpdateDomainDisplay += new DomainDisplay.DomainDisplayChanged(UpdateControlStates);
            u_upnSuffixes.UpdateUPN += new UPNSuffixes.UPNChanged(UpdateControlStates);
        }

        public WIDomainUPNForm(ITransaction<IWIConfiguration> configTransaction) : this()
        {
            m_configTransaction = configTransaction;
        }

        /// <summary>
        /// True for version 4.5 configurations and later, which have no domain list here.
        /// </summary>
        private bool SupportCredentialFormat
        {
            get
            {
                // Compares only major and minor numbers, so every build of a given major.minor
                // version gets the same answer.
                return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45);
            }
        }

        /// <summary>
        /// UPN format hides the domain list and Domain_User the UPN suffixes.
        /// </summary>
        private void GetShownPanels(out bool showDomainDisplay, out bool showUPNDisplay)
        {
            // Undefined, which is returned for configurations lacking the 4.5 interface, matches
            // neither test, so both panels count as shown.
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();
            showDomainDisplay = selectedFormat != CredentialFormat.UPN;
            showUPNDisplay = selectedFormat != CredentialFormat.Domain_User;
        }

        private void PopulateFromData()
        {
            IExplicitUDPAuth authConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
            bool showDomainDisplay, showUPNDisplay;
            GetShownPanels(out showDomainDisplay, out showUPNDisplay);

            // Before 4.5 the domain list loads unless the format is UPN; from 4.5 on it is never
            // loaded here.
            if (!SupportCredentialFormat && showDomainDisplay)
            {
                u_domainDisplay.PopulateFromData(authConfig);
            }
            if (showUPNDisplay)
            {
                u_upnSuffixes.PopulateFromData(authConfig);
            }
            // Runs after loading so visibility matches the data even if neither child's change
            // event has fired.
            UpdateControlStates();
        }

        /// <summary>
        /// Only panels the user could see are written back.
        /// </summary>
        private void UpdateConfiguration()
        {
            IExplicitUDPAuth authConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
            bool showDomainDisplay, showUPNDisplay;
            // Recomputed from the configuration rather than taken from the controls' Visible
            // flags.
            GetShownPanels(out showDomainDisplay, out showUPNDisplay);

            if (!SupportCredentialFormat && showDomainDisplay)
            {
                u_domainDisplay.UpdateConfiguration(authConfig);
            }
            if (showUPNDisplay)
            {
                u_upnSuffixes.UpdateConfiguration(authConfig);
            }
        }

        private void UpdateControlStates()
        {
            IExplicitUDPAuth authExplicitConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
            bool preCredentialFormat = !SupportCredentialFormat;
            bool showDomainDisplay, showUPNDisplay;
            GetShownPanels(out showDomainDisplay, out showUPNDisplay);

            // Example: a pre-4.5 configuration with format Undefined shows the domain list, the
            // suffixes and u_iconMessage. With Domain_User, only the domain list shows and both
            // messages hide.
            u_domainDisplay.Visible = showDomainDisplay && preCredentialFormat;
            u_iconMessage.Visible = preCredentialFormat && showDomainDisplay && showUPNDisplay;
            // From 4.5 on, this message appears only while the suffixes are shown and the
            // configuration restricts domains.
            u_iconMessage45.Visible = !preCredentialFormat && showUPNDisplay && authExplicitConfig.DomainsRestricted;
            u_upnSuffixes.Visible = showUPNDisplay;
        }

        private CredentialFormat GetSelectedCredentialFormat()
        {
            // The as-cast yields null for a configuration without the 4.5 interface, which selects
            // Undefined below.
            IExplicitUDPAuth45 explicitAuth = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP as IExplicitUDPAuth45;
            return explicitAuth != null ? explicitAuth.CredentialFormatPolicy : CredentialFormat.Undefined;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Set before any control reads the configuration, marking the point that Commit or
            // Rollback in OnClosing works against.
            m_configTransaction.CreateCheckpoint();
            PopulateFromData();
        }

        /// <summary>
        /// OK validates the UPN suffixes (unless hidden) and commits; anything else rolls back.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // With Domain_User the suffix panel is hidden and not validated; for every other
                // format the suffixes' ValidateInput decides.
                bool canSave = GetSelectedCredentialFormat() == CredentialFormat.Domain_User || u_upnSuffixes.ValidateInput();
                // When validation fails, the form stays open and nothing is written or committed.
                e.Cancel = !canSave;
                if (canSave)
                {
                    UpdateConfiguration();
                    m_configTransaction.Commit();
                }
            }
            else
            {
                // Every non-OK result, including closing the window, rolls back.
                m_configTransaction.Rollback();
            }
            // The base handler runs after e.Cancel is set, so it sees the final decision.
            base.OnClosing(e);
        }
    }
}
