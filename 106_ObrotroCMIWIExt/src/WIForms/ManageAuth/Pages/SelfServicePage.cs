/*
 * Edits the account self-service settings held in a configuration transaction: a password-reset
 * check box, an account-unlock check box and a self-service URL. The constructor that takes a
 * transaction loads the three values from the configuration. UpdateControlStates then enables each
 * box only when the current authentication settings allow it, and enables the URL fields only when
 * an enabled box is ticked. Every box or URL change goes through PageDataChanged, which recomputes
 * these states before notifying the base page. ValidateInput checks the URL and writes the
 * controls back to the configuration only when the checks pass.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.WIForms.Controls;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Authentication=Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    public class SelfServicePage : BasicPropertyPage
    {
        /// <summary>
        /// Page identifier passed to the base page by the constructor that takes a transaction.
        /// </summary>
        private const string c_PageID        = "WIEXT:MANAGEAUTH.PAGE.SELFSERVICEPAGE";
        /// <summary>
        /// Source of both the self-service values and the authentication settings that decide which
        /// boxes are enabled; it stays null when the parameterless constructor is used.
        /// </summary>
        private ITransaction<IWIConfiguration> m_configTransaction;

        #region Control Members
        private CheckBox u_PwdReset;
        private CheckBox u_Unlock;
        private Obrotro.CMI.WIExt.Forms.Controls.URLTextBox u_URLTextbox;
        private System.Windows.Forms.Label u_URLLabel;
        private WIHelpExtender u_HelpExtender;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_assistiveText;
        private System.ComponentModel.IContainer components;
        
		#endregion

        /// <summary>
        /// Builds the controls and sets the accessible name but loads no data, so the members that
        /// read the transaction cannot be used on a page built this way.
        /// </summary>
        public SelfServicePage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }
        private void MaintainAccessibility()
        {
            // The URL box takes its accessible name from its label's text, trimmed by
            // UIStringsHelper.
            u_URLTextbox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_URLLabel.Text);        
        }

        public SelfServicePage(CategoryPage categoryPage, ITransaction<IWIConfiguration> configTransaction)
            : base(categoryPage, c_PageID)
        {
            InitializeComponent();
            // Clicking the help link in the assistive text is handled by the help extender.
            u_assistiveText.HelpLinkClicked += u_HelpExtender.AssistiveTextHelpLinkClicked;
            m_configTransaction = configTransaction;
            // Must run after the transaction is stored, because every value it reads goes through
            // m_configTransaction.
            PopulateFromData();
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // The enable rules read the authentication settings live from the configuration, so
            // states are recomputed each time the page is shown.
            UpdateControlStates();
        }

        /// <summary>
        /// A URL is required only when a box is ticked. An empty prefix is reported first and the
        /// full URL is checked only when a prefix exists, so at most one warning appears. A box
        /// counts only while it is enabled, so a disabled but ticked box does not demand a URL.
        /// </summary>
        protected override bool ValidateInput()
        {
            bool dataValid = true;

            if ((u_PwdReset.Enabled && u_PwdReset.Checked) || (u_Unlock.Enabled && u_Unlock.Checked))
            {
                if (UIStringsHelper.IsTrimmedEmpty(u_URLTextbox.Prefix))
                {
                    MessageBoxHelper.WarningBox("$ManageAuth_AccountSelfServiceURLRequired");
                    dataValid = false;
                }
                if(dataValid)
                {
                    if (!Validator.IsValidAccountSelfServiceURL(u_URLTextbox.FullURL))
                    {
                        MessageBoxHelper.WarningBox("$ManageAuth_InvalidAccountSelfServiceURL");
                        dataValid = false;
                    }
                }
            }

            if (dataValid)
            {
                // Only valid input is written, so a missing or rejected URL leaves the
                // transaction's self-service values unchanged.
                UpdateConfiguration();
            }

            return dataValid;
        }

        protected override void UpdateConfiguration()
        {
            // The Checked state is stored even when the box is disabled, so a ticked but disabled
            // box is saved as true.
            SelfServiceConfiguration.AllowUserPasswordReset = u_PwdReset.Checked;
            SelfServiceConfiguration.AllowUserAccountUnlock = u_Unlock.Checked;
            SelfServiceConfiguration.AccountSelfServiceUrl = u_URLTextbox.FullURL;
        }

        IAccountSelfServiceConfiguration SelfServiceConfiguration
        {
            get
            {
                // The page needs a configuration that implements IWIConfiguration45 to reach the
                // self-service section.
                IWIConfiguration45 iWIConfig = m_configTransaction.Configuration as IWIConfiguration45;
                return iWIConfig.AccountSelfServiceConfiguration;
            }
        }

        #region Dependencies
        /// <summary>
        /// True unless the site technology is PNAgent with explicit NDS authentication enabled; for
        /// example, PNAgent with NDS enabled gives false and disables both boxes.
        /// </summary>
        private bool SelectedNormal
        {
            get
            {
                bool NormalMode = true;
                if (m_configTransaction.Configuration.Technology == SiteTechnology.PNAgent)
                {
                    Authentication.IExplicitNDSAuth ExpNDSAuth = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitNDS;
                    NormalMode = ! ExpNDSAuth.Enabled;
                }
                return NormalMode;
            }
        }

        private Authentication.AllowChangePassword SelectedChangePassword 
        {
            get
            {
                return m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP.PasswordChangePolicy;
            }
        }

		/// <summary>
		/// Stays Classic unless the configuration version is WI45 or later and its explicit UDP
		/// settings implement IExplicitUDPAuth45, in which case that object's credential format
		/// policy is used.
		/// </summary>
		private Authentication.CredentialFormat SelectedCredentialFormat 
        {
            get
            {
                Authentication.CredentialFormat format = Authentication.CredentialFormat.Classic;
				if(m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
				{
					Authentication.IAuthenticationConfiguration45 AuthConfig = m_configTransaction.Configuration.AuthenticationConfiguration as Authentication.IAuthenticationConfiguration45;
					if(AuthConfig.ExplicitUDP is Authentication.IExplicitUDPAuth45)
					{
                        Authentication.IExplicitUDPAuth45 ExpUDPAuth = (Authentication.IExplicitUDPAuth45)AuthConfig.ExplicitUDP;
                        format = ExpUDPAuth.CredentialFormatPolicy;
					}
				}

                return format;
            }
        }
        
        #endregion

        #region Data Population

        private void PopulateFromData()
        {
            u_PwdReset.Checked = SelfServiceConfiguration.AllowUserPasswordReset;
            u_Unlock.Checked = SelfServiceConfiguration.AllowUserAccountUnlock;
            // Setting Checked can raise CheckedChanged and so run PageDataChanged while loading;
            // the final call below leaves the enabled states matching all three loaded values.
            u_URLTextbox.FullURL = SelfServiceConfiguration.AccountSelfServiceUrl;
            UpdateControlStates();
        }

        #endregion

        #region Control State Handling

        private void UpdateControlStates()
        {
            // Example: non-PNAgent site, change-password policy Never, Classic format gives both
            // boxes enabled; any other policy disables only password reset; the SmartCard format
            // disables both.
            bool normalChecked = SelectedNormal && (SelectedChangePassword == Authentication.AllowChangePassword.Never) && (SelectedCredentialFormat != Authentication.CredentialFormat.SmartCard);
            bool unlockChecked = SelectedNormal && (SelectedCredentialFormat != Authentication.CredentialFormat.SmartCard);

            u_PwdReset.Enabled = normalChecked;
            u_Unlock.Enabled = unlockChecked;

            // The URL fields follow the same rule ValidateInput uses: a box counts only while it
            // is both enabled and ticked.
            bool enableURLFields = (normalChecked && u_PwdReset.Checked) || (unlockChecked && u_Unlock.Checked);

            u_URLLabel.Enabled = enableURLFields;
            u_URLTextbox.Enabled = enableURLFields;
            u_URLTextbox.UpdateExampleEnabledState(enableURLFields);
        }
        
        #endregion

        #region Auto-Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelfServicePage));
            this.u_PwdReset = new System.Windows.Forms.CheckBox();
            this.u_Unlock = new System.Windows.Forms.CheckBox();
            this.u_URLTextbox = new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox();
            this.u_URLLabel = new System.Windows.Forms.Label();
            this.u_HelpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender( this.components );
            this.u_assistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.SuspendLayout();
            // 
            // u_PwdReset
            // 
            resources.ApplyResources(this.u_PwdReset, "u_PwdReset");
            this.u_PwdReset.Name = "u_PwdReset";
            this.u_PwdReset.UseVisualStyleBackColor = true;
            this.u_PwdReset.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Unlock
            // 
            resources.ApplyResources(this.u_Unlock, "u_Unlock");
            this.u_Unlock.Name = "u_Unlock";
            this.u_Unlock.UseVisualStyleBackColor = true;
            this.u_Unlock.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_URLTextbox
            // 
            this.u_URLTextbox.CtxAccessibilityName = null;
            this.u_URLTextbox.FullURL = "";
            resources.ApplyResources(this.u_URLTextbox, "u_URLTextbox");
            this.u_URLTextbox.Name = "u_URLTextbox";
            this.u_URLTextbox.Prefix = "";
            this.u_URLTextbox.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_URLLabel
            // 
            resources.ApplyResources(this.u_URLLabel, "u_URLLabel");
            this.u_URLLabel.Name = "u_URLLabel";
            // 
            // u_assistiveText
            // 
            resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
            this.u_assistiveText.Name = "u_assistiveText";
            // 
            // SelfServicePage
            // 
            this.Controls.Add(this.u_assistiveText);
            this.Controls.Add(this.u_URLLabel);
            this.Controls.Add(this.u_URLTextbox);
            this.Controls.Add(this.u_Unlock);
            this.Controls.Add(this.u_PwdReset);
            this.Name = "SelfServicePage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Normal;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
		
        #endregion

        /// <summary>
        /// States are recomputed before the base page is told of the change.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
            base.PageDataChanged(sender, e);
        }
    }
}
