/*
 * Provides the property page that limits explicit logon to a list of domains. Two radio buttons
 * choose between any domain and a restricted list, and the LoginDomains control edits that list.
 * The list is enabled only while the restrict option is checked. The explicit-authentication
 * settings come from either a WI or a PNA configuration, found by type test. Validation rejects a
 * restricted setting with no domains, and a valid page is written back to the transaction when the
 * user navigates on, but not on cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    public class DomainRestrictionPage : BasicPropertyPage
    {
        /// <summary>
        /// Record the page ID for this property page. 
        /// </summary>
        private const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.DOMAINRESTRICTIONPAGE"; // not localized

        private ITransaction m_configTransaction;

        #region Constructors, Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public DomainRestrictionPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="categoryPage">The parent category page.</param>
        /// <param name="configTransaction">The current configuration data.</param>
        public DomainRestrictionPage(CategoryPage categoryPage, ITransaction configTransaction) :
            base(categoryPage, c_PageID)
        {
            // InitializeComponent runs first so u_domainList exists before it is configured and
            // subscribed to.
            InitializeComponent();

            // The domain list can't support up/down arrows for the ordering.
            u_domainList.ShowUpDown = false;
            
            m_configTransaction = configTransaction;
            // Changes made inside the domain list reach this page through this event, which
            // re-evaluates control states and marks the page dirty.
            u_domainList.UpdateDomains += new LoginDomains.DomainsChanged(OnDomainsChanged);
            PopulateFromData();
        }

        #endregion Constructors, Destructors

        #region Page Control

        /// <summary>
        /// Called when the page needs to be validated.
        /// </summary>
        /// <param name="navigation">The action the user wants to perform (tab to next page, tab to previous page, etc.)</param>
        /// <returns>True if the page has valid data, otherwise false.</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool valid = false;

            // Cancel returns false at once, so nothing is validated and nothing is written to the
            // transaction.
            if (navigation != EditorNavigation.Cancel)
            {
                valid = ValidateInput();

                if (valid)
                {
                    UpdateConfiguration();
                }
            }

            return valid;
        }

        /// <summary>
        /// Validates the user input to make sure that it is set properly and internally consistent.
        /// </summary>
        /// <returns>True if the configuration is valid, false otherwise.</returns>
        protected override bool ValidateInput()
        {
            bool valid = true;

            // A restricted setting needs at least one domain: checking restrict with an empty list
            // shows the warning box and blocks navigation.
            if ( u_restrictDomains.Checked && u_domainList.Domains.Items.Count == 0)
            {
                MessageBoxHelper.WarningBox("$ManageAuth_RestrictedDomainRequired");
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Updates the configuration with the user-entered data.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            IConfiguration config = m_configTransaction.Configuration;

            IExplicitUDPAuth explicitUDP;
            // A non-WI configuration is cast to IPNAConfiguration, and that cast throws if it is
            // neither.
            if (config is IWIConfiguration)
            {
                explicitUDP = ((IWIConfiguration)config).AuthenticationConfiguration.ExplicitUDP;
            }
            else
            {
                explicitUDP = ((IPNAConfiguration)config).AuthenticationConfiguration.ExplicitUDP;
            }

            // The two radio buttons share one panel, so "not allow any" is the same as the
            // restrict option being checked.
            explicitUDP.DomainsRestricted = !u_allowAny.Checked;

            // Set the list of domains
            u_domainList.UpdateConfiguration(explicitUDP);
        }

        /// <summary>
        /// Same WI/PNA dispatch as UpdateConfiguration, used when populating the page.
        /// </summary>
        IExplicitUDPAuth ExplicitUDP {
            get
            {
                IConfiguration config = m_configTransaction.Configuration;

                if (config is IWIConfiguration)
                {
                    return ((IWIConfiguration)config).AuthenticationConfiguration.ExplicitUDP;
                }
                else
                {
                    return ((IPNAConfiguration)config).AuthenticationConfiguration.ExplicitUDP;
                }
            }
        }

        #region Initialization

        /// <summary>
        /// Fills the page components with the configuration data.
        /// </summary>
        private void PopulateFromData()
        {
            // Set the displayed data
            
            IExplicitUDPAuth explicitUDP = ExplicitUDP;

            // Setting the restrict option automatically clears u_allowAny, because both radio
            // buttons share one container.
            u_restrictDomains.Checked = explicitUDP.DomainsRestricted;
        
            u_domainList.PopulateFromData(explicitUDP);

            // show warning message if explicit authentication is enabled
            u_tLinkLabel.Visible = m_configTransaction.Configuration.Type == SiteType.Server && explicitUDP.Enabled;
            // The restriction warning is shown exactly when the link label is: on a server-type
            // site with explicit authentication enabled.
            u_restrictionWarning.Visible = u_tLinkLabel.Visible;

            // Finally, update the controls state.
            UpdateControlStates();
        }

        /// <summary>
        /// Updates control states based on current user input.  Should be called
        /// whenever the user changes any of the input for this page.
        /// </summary>
        private void UpdateControlStates()
        {
            // The domain list can only be edited while the restrict option is selected.
            u_domainList.Enabled = u_restrictDomains.Checked;
        }

        #endregion Initialization

        #endregion Page Control

        #region User Controls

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainRestrictionPage));
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_allowAny = new System.Windows.Forms.RadioButton();
            this.u_restrictDomains = new System.Windows.Forms.RadioButton();
            this.u_domainList = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.LoginDomains();
            this.u_restrictionWarning = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_tLinkLabel = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_pageDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_allowAny);
            this.u_bodyPanel.Controls.Add(this.u_restrictDomains);
            this.u_bodyPanel.Controls.Add(this.u_domainList);
            this.u_bodyPanel.Controls.Add(this.u_restrictionWarning);
            this.u_bodyPanel.Controls.Add(this.u_tLinkLabel);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_allowAny
            // 
            resources.ApplyResources(this.u_allowAny, "u_allowAny");
            this.u_allowAny.Checked = true;
            this.u_allowAny.Name = "u_allowAny";
            this.u_allowAny.TabStop = true;
            this.u_allowAny.UseVisualStyleBackColor = true;
            this.u_allowAny.CheckedChanged += new System.EventHandler(this.OnRadioButtonsChanged);
            // 
            // u_restrictDomains
            // 
            resources.ApplyResources(this.u_restrictDomains, "u_restrictDomains");
            this.u_restrictDomains.Name = "u_restrictDomains";
            this.u_restrictDomains.UseVisualStyleBackColor = true;
            this.u_restrictDomains.CheckedChanged += new System.EventHandler(this.OnRadioButtonsChanged);
            // 
            // u_domainList
            // 
            resources.ApplyResources(this.u_domainList, "u_domainList");
            this.u_domainList.Name = "u_domainList";
            // 
            // u_restrictionWarning
            // 
            this.u_restrictionWarning.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            resources.ApplyResources(this.u_restrictionWarning, "u_restrictionWarning");
            this.u_restrictionWarning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_restrictionWarning.Name = "u_restrictionWarning";
            // 
            // u_tLinkLabel
            // 
            this.u_tLinkLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            resources.ApplyResources(this.u_tLinkLabel, "u_tLinkLabel");
            this.u_tLinkLabel.KeyHandlingMode = global::Obrotro.WinFormsControls.Forms.TLinkLabel.KeyHandling.InLink;
            this.u_tLinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_tLinkLabel.Name = "u_tLinkLabel";
            this.u_tLinkLabel.ShowTruncatedTextToolTip = true;
            this.u_tLinkLabel.TabStop = true;
            this.u_tLinkLabel.ToolTip = null;
            this.u_tLinkLabel.TruncatedToolTipText = null;
            this.u_tLinkLabel.UnTruncatedToolTipText = null;
            this.u_tLinkLabel.UseCompatibleTextRendering = true;
            this.u_tLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_tLinkLabel_LinkClicked);
            // 
            // u_pageDescription
            // 
            this.u_pageDescription.AccessibleName = null;
            this.u_pageDescription.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_pageDescription, "u_pageDescription");
            this.u_pageDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_pageDescription.MultiLine = true;
            this.u_pageDescription.Name = "u_pageDescription";
            this.u_pageDescription.TruncatedToolTipText = null;
            this.u_pageDescription.UnTruncatedToolTipText = null;
            // 
            // DomainRestrictionPage
            // 
            this.Controls.Add(this.u_pageDescription);
            this.Controls.Add(this.u_bodyPanel);
            this.Name = "DomainRestrictionPage";
            resources.ApplyResources(this, "$this");
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private Obrotro.WinFormsControls.Forms.TLabel u_pageDescription;
        private System.Windows.Forms.RadioButton u_allowAny;
        private System.Windows.Forms.RadioButton u_restrictDomains;
        private Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.LoginDomains u_domainList;
        private Obrotro.WinFormsControls.Forms.TLinkLabel u_tLinkLabel;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_restrictionWarning;
        private System.ComponentModel.IContainer components;

        #endregion
        #endregion User Controls

        #region Callbacks
        /// <summary>
        /// Handle the "Learn about it" link.
        /// </summary>
        internal event LinkClickHandler OnLinkClick;
        internal delegate void LinkClickHandler();

        /// <summary>
        /// A toggle changes both radio buttons, and each raises this event. Only the restrict
        /// button's event refreshes states, since its Checked value alone decides whether the list
        /// is enabled.
        /// </summary>
        private void OnRadioButtonsChanged(object sender, EventArgs e)
        {
            if (sender == u_restrictDomains)
            {
                UpdateControlStates();
            }
            // Every radio change marks the page dirty, including the change made to the unchecked
            // button.
            IsDirty = true;
        }

        private void OnDomainsChanged()
        {
            // Control states are refreshed here too, before the page is marked dirty.
            UpdateControlStates();
            IsDirty = true;
        }

        private void u_tLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Raised only when a handler is attached.
            if (OnLinkClick != null)
                OnLinkClick();
        }
        #endregion Callbacks
    }
}
