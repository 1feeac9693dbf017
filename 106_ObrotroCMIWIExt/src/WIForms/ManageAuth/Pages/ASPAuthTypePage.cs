/*
 * Builds the property page where an administrator picks the authentication type for a WI or PNA
 * site and opens the matching settings dialog. The constructor finds the configuration version and
 * shows one of two auth-type controls: the 4.5 control if the version is WI45 or later, the older
 * one otherwise. That visible control reads from and writes to the shared transaction. Every data
 * change rebuilds a resource key from three inputs: site kind (WI or PNA), whether single sign-on
 * passthrough is on, and whether NDS or a credential format is chosen. The resolved text shows
 * under the settings button, and an empty key hides it and disables the button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;
using Obrotro.WinFormsControls.Forms;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    [UITestsIgnoreClass(IgnoreCategory.HotKey)]
    public class ASPAuthTypePage : BasicPropertyPage
    {
        /// <summary>
        /// Record the page ID for this property page. 
        /// </summary>
        private const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.ASPAUTHTYPEPAGE"; // not localized

        /// <summary>
        /// Transaction shared with the auth-type control and both settings dialogs; it is set only
        /// by the two-argument constructor.
        /// </summary>
        private ITransaction m_configTransaction;
        /// <summary>
        /// Whichever of u_AuthTypeCtrl or u_AuthTypeCtrl45 PopulateFromData made visible;
        /// validation, saving and the settings button all go through it.
        /// </summary>
        private AuthTypeControl m_AuthTypeControl;
        /// <summary>
        /// Domain/UPN dialog, built on the first settings click and reused afterwards; its concrete
        /// type is fixed by the configuration type at that first click.
        /// </summary>
        private Form m_UPNForm;
        /// <summary>
        /// NDS settings dialog, created lazily on the first settings click in NDS mode and kept for
        /// later clicks.
        /// </summary>
        private NDSSettingsForm m_NDSSettingsForm;

        /// <summary>
        /// Designer constructor: it leaves the transaction and active control null, so the data
        /// members need the other constructor.
        /// </summary>
        public ASPAuthTypePage() : base()
        {
            InitializeComponent();
        }

        public ASPAuthTypePage(CategoryPage categoryPage, ITransaction configTransaction)
            : base(categoryPage, c_PageID)
        {
            // Controls must exist before PopulateFromData touches them, and the transaction is
            // assigned first because data-change handlers wired here read it.
            InitializeComponent();

            m_configTransaction = configTransaction;

            PopulateFromData();
        }

        /// <summary>
        /// Updates the configuration with the user-entered data.
        /// </summary>
        override protected void UpdateConfiguration()
        {
            m_AuthTypeControl.UpdateConfiguration(m_configTransaction);
        }

        /// <summary>
        /// Validates the user input to make sure that it is set properly and internally consistent.
        /// </summary>
        /// <returns>True if the configuration is valid, false otherwise.</returns>
        override protected bool ValidateInput()
        {
            bool valid = true;
            // Only the active auth-type control is consulted.
            valid = valid && m_AuthTypeControl.ValidateInput();

            if (valid)
            {
                // A valid page writes its values straight into the transaction as part of
                // validation.
                UpdateConfiguration();
            }

            return valid;
        }

        private Boolean IsNormalLoginType
        {
            get
            {
                // The NDS flag is read from the control matching the configuration version, the
                // same choice PopulateFromData makes.
                if (SupportCredentialFormat)
                {
                    return !u_AuthTypeCtrl45.NDS;
                }
                else
                {
                    return !u_AuthTypeCtrl.NDS;
                }
            }
        }

        /// <summary>
        /// Check if the configuration version supports credential formats.
        /// </summary>
        private Boolean SupportCredentialFormat
        {
            get
            {
                // Same WI45 threshold that PopulateFromData uses to pick the visible control.
                return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);
            }
        }

        /// <summary>
        /// Access to the CredentialFormat selected in the ComboBox.
        /// </summary>
        private CredentialFormat SelectedCredentialFormat
        {
            get
            {
                // Below WI45 the format is always NoCredentialFormat. A pre-4.5 WI site therefore
                // resolves to the WindowsNoCredentialFormat key, through the default branch of
                // GetWISettingsDesc.
                CredentialFormat credentialFormat = SupportCredentialFormat ? u_AuthTypeCtrl45.SelectedCredentialFormat :CredentialFormat.NoCredentialFormat;
                return credentialFormat;
            }
        }

        /// <summary>
        /// Check if support credential passthru
        /// </summary>
        private bool SupportCredentialPassthru
        {
            get
            {
                bool supportCredentialPassthru = false;
                // Only a PNA transaction carries client logon settings, so every other transaction
                // reports no passthrough.
                if (m_configTransaction is IPNATransaction)
                {
                    ILogon logon = ((IPNATransaction)m_configTransaction).ClientConfiguration.LogonConfig;
                    supportCredentialPassthru = logon.SingleSignOn.Enabled;
                }
                return supportCredentialPassthru;
            }
        }


        /// <summary>
        /// Display the current auth type configuration
        /// </summary>
        private void PopulateFromData()
        {
            AuthTypeControl ctrlInUse, ctrlUnused;
            if (m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                ctrlInUse = u_AuthTypeCtrl45;
                ctrlUnused = u_AuthTypeCtrl;
            }
            else
            {
                ctrlInUse = u_AuthTypeCtrl;
                ctrlUnused = u_AuthTypeCtrl45;
            }
            ctrlInUse.Visible = true;
            ctrlUnused.Visible = false;
            // Stored before UpdateControlStates and before any save, because those later paths
            // route through m_AuthTypeControl.
            m_AuthTypeControl = ctrlInUse;
            m_AuthTypeControl.PopulateFromData(m_configTransaction);

            UpdateControlStates();
        }

        /// <summary>
        /// Updates control states based on login type
        /// </summary>
        private void UpdateControlStates()
        {
            UpdateSettingsDesc();
            // The description hides and the Settings button disables whenever the key is empty.
            // For example, a PNA site in prompt mode with DomainAndUsernameOnly gets an empty key:
            // its Domains and UPN Suffixes dialog would show nothing.
            bool visible = u_SettingsDesc.UText.Length > 0;
            u_SettingsDesc.Visible = visible;
            u_SettingsButton.Enabled = visible;

            bool isCFEnabled = (SelectedCredentialFormat == CredentialFormat.DomainAndUsernameOnly || SelectedCredentialFormat == CredentialFormat.DomainAndUPN);
            // The link to the Domain Restriction page shows only for PNA sites whose format takes
            // domain user names.
            bool showSmartcardWarning = m_configTransaction.Configuration is IPNAConfiguration && isCFEnabled;

            u_tLinkLabel.Visible = showSmartcardWarning;

            // The NDS warning follows the 4.5 control's NDS flag, and is shown and enabled
            // together.
            u_explicitAuthNDSnotSuppDesktop.Visible = u_AuthTypeCtrl45.NDS;
            u_explicitAuthNDSnotSuppDesktop.Enabled = u_AuthTypeCtrl45.NDS;
        }
        
        /// <summary>
        /// Update <see cref="u_SettingsDesc"/>
        /// </summary>
        private void UpdateSettingsDesc()
        {
            string settings = string.Empty;

            // PNA sites pick between the passthrough and prompt key sets; any other configuration
            // uses the WI key set.
            if (m_configTransaction.Configuration is IPNAConfiguration) 
            {
                if (SupportCredentialPassthru) 
                {
                    settings = GetPNAPassthruSettingsDesc();
                }
                else 
                {
                    settings = GetPNAPromptSettingsDesc();
                }
            } 
            else 
            {
                settings = GetWISettingsDesc();
            }

            // An empty key is passed through unchanged, which UpdateControlStates reads as "hide
            // the description and disable Settings".
            if (settings.Length > 0) 
            {
                u_SettingsDesc.UText = Localizer.Load("ManageAuth_", settings);
            }
            else 
            {
                u_SettingsDesc.UText = settings;
            }
        }

        /// <summary>
        /// PNA description keys without credential passthru. UPNOnly and DomainAndUPN share one key,
        /// and DomainAndUsernameOnly yields no description.
        /// </summary>
        private string GetPNAPromptSettingsDesc() 
        {
            // Each branch appends a suffix to this prefix. For example, UPNOnly under a normal
            // login yields "$SettingsDesc_WindowsUPN", and NDS yields "$SettingsDesc_PNA_NDS".
            string descKey = "$SettingsDesc_";

            if (IsNormalLoginType) {    

                switch (SelectedCredentialFormat) 
                {
                    case CredentialFormat.UPNOnly:
                    case CredentialFormat.DomainAndUPN:
                        descKey = descKey + "WindowsUPN";
                        break;
                        
                    case CredentialFormat.DomainAndUsernameOnly:
                        descKey = string.Empty;
                        break;
                    
                    case CredentialFormat.NoCredentialFormat:
                        descKey = descKey + "WindowsNoCredentialFormat";
                        break;
                }
            } else {
                descKey = descKey + "PNA_NDS";
            }

            return descKey;
        }

        /// <summary>
        /// Passthrough variant of the PNA keys. Both UPN formats map to the
        /// WindowsUPN_CredentialPassthru suffix, and the two formats without UPN share the plain
        /// CredentialPassthru suffix.
        /// </summary>
        private string GetPNAPassthruSettingsDesc() 
        {
            string descKey = "$SettingsDesc_";

            if (IsNormalLoginType) {
                switch (SelectedCredentialFormat) 
                {
                    case CredentialFormat.UPNOnly:
                    case CredentialFormat.DomainAndUPN: 
                        descKey = descKey + "WindowsUPN_CredentialPassthru";
                        break;
                    
                    case CredentialFormat.DomainAndUsernameOnly:
                    case CredentialFormat.NoCredentialFormat:
                        descKey = descKey + "CredentialPassthru";
                        break;
                }
            } else {
                descKey = descKey + "PNA_NDS_CredentialPassthru";
            }

            return descKey;
        }

        /// <summary>
        /// WI keys give each credential format its own suffix. For example, DomainAndUPN yields
        /// "$SettingsDesc_WindowsAll" and DomainAndUsernameOnly yields
        /// "$SettingsDesc_WindowsDomain"; NDS overrides the format and yields
        /// "$SettingsDesc_WI_NDS".
        /// </summary>
        private string GetWISettingsDesc()
        {
            string descKey = "$SettingsDesc_";

            if (IsNormalLoginType) {
                switch (SelectedCredentialFormat) {
                    case CredentialFormat.DomainAndUPN:
                        descKey = descKey + "WindowsAll";
                        break;
                        
                    case CredentialFormat.DomainAndUsernameOnly:
                        descKey = descKey + "WindowsDomain";
                        break;
                    
                    case CredentialFormat.UPNOnly:
                        descKey = descKey + "WindowsUPN";
                        break;

                    default:
                        descKey = descKey + "WindowsNoCredentialFormat"; // enum NoCredentialFormat = 0, 
                        break;
                }
            } else {
                descKey = descKey + "WI_NDS";
            }

            return descKey;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASPAuthTypePage));
            this.u_AuthTypeCtrl = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AuthTypeCtrl();
            this.u_AuthTypeCtrl45 = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AuthTypeCtrl45();
            this.u_BodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_bar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_SettingsPanel = new System.Windows.Forms.Panel();
            this.u_SettingsDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_SettingsButton = new System.Windows.Forms.Button();
            this.u_tLinkLabel = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_explicitAuthNDSnotSuppDesktop = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_AuthTypeDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_BodyPanel.SuspendLayout();
            this.u_SettingsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_AuthTypeCtrl
            // 
            resources.ApplyResources(this.u_AuthTypeCtrl, "u_AuthTypeCtrl");
            this.u_AuthTypeCtrl.Name = "u_AuthTypeCtrl";
            this.u_AuthTypeCtrl.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AuthTypeCtrl45
            // 
            resources.ApplyResources(this.u_AuthTypeCtrl45, "u_AuthTypeCtrl45");
            this.u_AuthTypeCtrl45.Name = "u_AuthTypeCtrl45";
            this.u_AuthTypeCtrl45.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_AuthTypeCtrl);
            this.u_BodyPanel.Controls.Add(this.u_AuthTypeCtrl45);
            this.u_BodyPanel.Controls.Add(this.u_bar);
            this.u_BodyPanel.Controls.Add(this.u_SettingsPanel);
            this.u_BodyPanel.Controls.Add(this.u_tLinkLabel);
            this.u_BodyPanel.Controls.Add(this.u_explicitAuthNDSnotSuppDesktop);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_bar
            // 
            resources.ApplyResources(this.u_bar, "u_bar");
            this.u_bar.Name = "u_bar";
            this.u_bar.TabStop = false;
            // 
            // u_SettingsPanel
            // 
            this.u_SettingsPanel.Controls.Add(this.u_SettingsDesc);
            this.u_SettingsPanel.Controls.Add(this.u_SettingsButton);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            // 
            // u_SettingsDesc
            // 
            this.u_SettingsDesc.AccessibleName = null;
            this.u_SettingsDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_SettingsDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_SettingsDesc, "u_SettingsDesc");
            this.u_SettingsDesc.MultiLine = true;
            this.u_SettingsDesc.Name = "u_SettingsDesc";
            this.u_SettingsDesc.TruncatedToolTipText = null;
            this.u_SettingsDesc.UnTruncatedToolTipText = null;
            // 
            // u_SettingsButton
            // 
            resources.ApplyResources(this.u_SettingsButton, "u_SettingsButton");
            this.u_SettingsButton.Name = "u_SettingsButton";
            this.u_SettingsButton.UseVisualStyleBackColor = true;
            this.u_SettingsButton.Click += new System.EventHandler(this.u_SettingsButton_Click);
            // 
            // u_tLinkLabel
            // 
            this.u_tLinkLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            resources.ApplyResources(this.u_tLinkLabel, "u_tLinkLabel");
            this.u_tLinkLabel.KeyHandlingMode = Obrotro.WinFormsControls.Forms.TLinkLabel.KeyHandling.InLink;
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
            // u_explicitAuthNDSnotSuppDesktop
            // 
            resources.ApplyResources(this.u_explicitAuthNDSnotSuppDesktop, "u_explicitAuthNDSnotSuppDesktop");
            this.u_explicitAuthNDSnotSuppDesktop.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_explicitAuthNDSnotSuppDesktop.Name = "u_explicitAuthNDSnotSuppDesktop";
            // 
            // u_AuthTypeDesc
            // 
            this.u_AuthTypeDesc.AccessibleName = null;
            this.u_AuthTypeDesc.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_AuthTypeDesc, "u_AuthTypeDesc");
            this.u_AuthTypeDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_AuthTypeDesc.MultiLine = true;
            this.u_AuthTypeDesc.Name = "u_AuthTypeDesc";
            this.u_AuthTypeDesc.TruncatedToolTipText = null;
            this.u_AuthTypeDesc.UnTruncatedToolTipText = null;
            // 
            // ASPAuthTypePage
            // 
            this.Controls.Add(this.u_BodyPanel);
            this.Controls.Add(this.u_AuthTypeDesc);
            this.Name = "ASPAuthTypePage";
            resources.ApplyResources(this, "$this");
            this.u_BodyPanel.ResumeLayout(false);
            this.u_BodyPanel.PerformLayout();
            this.u_SettingsPanel.ResumeLayout(false);
            this.u_SettingsPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AuthTypeCtrl u_AuthTypeCtrl;
        private Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AuthTypeCtrl45 u_AuthTypeCtrl45;
        private System.Windows.Forms.FlowLayoutPanel u_BodyPanel;
        private System.Windows.Forms.Panel u_SettingsPanel;
        private Obrotro.WinFormsControls.Forms.TLabel u_SettingsDesc;
        private System.Windows.Forms.Button u_SettingsButton;
        private Obrotro.WinFormsControls.Forms.TLabel u_AuthTypeDesc;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_bar;
        private Obrotro.WinFormsControls.Forms.TLinkLabel u_tLinkLabel;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_explicitAuthNDSnotSuppDesktop;
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Handle the "Learn about it" link.
        /// </summary>
        internal event LinkClickHandler OnLinkClick;
        /// <summary>
        /// Parameterless callback raised when the link label is clicked.
        /// </summary>
        internal delegate void LinkClickHandler();

        private void u_tLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no subscriber, the click is ignored rather than invoking a null delegate.
            if (OnLinkClick != null)
            {
                OnLinkClick();
            }
        }

        /// <summary>
        /// Click on the "<see cref="u_SettingsButton"/>" and open an associated form
        /// </summary>
        private void u_SettingsButton_Click(object sender, EventArgs e)
        {
            //first, we need to do an update on the configuration because 
            //UPN forms and NDS forms need the informations there.
            UpdateConfiguration();

            // The control's NDS flag decides which dialog opens, so NDS and non-NDS settings are
            // edited in separate forms.
            if (m_AuthTypeControl.NDS)
            {
                if (m_NDSSettingsForm == null)
                {
                    m_NDSSettingsForm = new NDSSettingsForm(m_configTransaction);
                    // Making the dialog owned by the parent form ties its lifetime and z-order to
                    // that window.
                    ParentForm.AddOwnedForm(m_NDSSettingsForm);
                }
                
                m_NDSSettingsForm.ShowDialog();
            }
            else
            {
                if (m_UPNForm == null)
                {
                    // A WI configuration gets the WI domain/UPN form, and any other configuration
                    // is cast to a PNA transaction.
                    if (m_configTransaction.Configuration is IWIConfiguration)
                    {
                        m_UPNForm = new WIDomainUPNForm((ITransaction<IWIConfiguration>)m_configTransaction);
                    }
                    else
                    {
                        m_UPNForm = new PNADomainUPNForm((IPNATransaction)m_configTransaction);
                    }
                    ParentForm.AddOwnedForm(m_UPNForm);
                }
                m_UPNForm.ShowDialog();
            }
            // Runs after the modal dialog closes, so edits made in it refresh the description and
            // reach the base page.
            PageDataChanged(sender, e);
        }

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // Control states are refreshed before the base handler runs, so the description and
            // links already reflect the new choice.
            UpdateControlStates();
            base.PageDataChanged(sender, e);
        }
    }
}
