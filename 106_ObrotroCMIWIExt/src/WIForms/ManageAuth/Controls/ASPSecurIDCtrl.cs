namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.WI.Configuration.Authentication;

    /// <summary>
    /// Edits only the SecurID options. This control has no provider picker and never changes the
    /// selected two-factor provider.
    /// </summary>
    public class ASPSecurIDCtrl : UserControl
    {
        #region Designer fields

        private CheckBox u_PasswordIntegration;
        private IconMessage u_RequiresRSAMessage;
        private CheckBox u_SendDomain;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ASPSecurIDCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setup the controls based on the settings in the configuration object.
        /// </summary>
        internal void PopulateFromData(IExplicitAuth explicitAuth)
        {
            // Twofactor auth is ignored since dialog is only provided for RSA.
            TwoFactorAuthOption.FromExplicitAuth(explicitAuth);

            u_SendDomain.Checked = explicitAuth.SecurID.UseFullyQualifiedUserNames;
            u_PasswordIntegration.Checked = explicitAuth.SecurID.PasswordIntegration;

            // Called explicitly because assigning Checked raises CheckedChanged only when the
            // value actually changes.
            UpdateControlStates();
        }

        /// <summary>
        /// Update the configuration settings based on the settings in the control.
        /// </summary>
        internal void UpdateConfiguration(IAuthenticationConfiguration siteConfig, IExplicitAuth explicitAuth)
        {
            // Twofactor is left as is since picker resets it to the default state (SecurID).
            explicitAuth.SecurID.UseFullyQualifiedUserNames = u_SendDomain.Checked;
            explicitAuth.SecurID.PasswordIntegration = u_PasswordIntegration.Checked;

            // RSA Integration requires explicit UDP authentication.
            if (explicitAuth.SafeWord.Enabled || IsUsingWindowsPasswordIntegration)
            {
                // Explicit UDP is also required when SafeWord is enabled in the configuration,
                // which is read directly since there is no picker. It is only ever turned on.
                siteConfig.ExplicitUDP.Enabled = true;
            }
        }

        /// <summary>
        /// True if the user has chosen to integrate the RSA secure ID with
        /// Windows Credentials.
        /// </summary>
        internal bool IsUsingWindowsPasswordIntegration
        {
            // Enabled tracks this control's own Enabled as of the last UpdateControlStates, so a
            // disabled control reports false.
            get { return u_PasswordIntegration.Checked && u_PasswordIntegration.Enabled; }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASPSecurIDCtrl));
            this.u_PasswordIntegration = new System.Windows.Forms.CheckBox();
            this.u_SendDomain = new System.Windows.Forms.CheckBox();
            this.u_RequiresRSAMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.SuspendLayout();
            // 
            // u_PasswordIntegration
            // 
            resources.ApplyResources(this.u_PasswordIntegration, "u_PasswordIntegration");
            this.u_PasswordIntegration.Name = "u_PasswordIntegration";
            this.u_PasswordIntegration.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_SendDomain
            // 
            resources.ApplyResources(this.u_SendDomain, "u_SendDomain");
            this.u_SendDomain.Name = "u_SendDomain";
            this.u_SendDomain.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_RequiresRSAMessage
            // 
            resources.ApplyResources(this.u_RequiresRSAMessage, "u_RequiresRSAMessage");
            this.u_RequiresRSAMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_RequiresRSAMessage.Name = "u_RequiresRSAMessage";
            // 
            // ASPSecurIDCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_RequiresRSAMessage);
            this.Controls.Add(this.u_PasswordIntegration);
            this.Controls.Add(this.u_SendDomain);
            this.Name = "ASPSecurIDCtrl";
            this.ResumeLayout(false);
        }
        #endregion

        #region Data

        /// <summary>
        /// Update the control can be enabled based on the values of other controls.
        /// </summary>
        private void UpdateControlStates()
        {
            // Children follow the control's Enabled only when this runs, after populating or a
            // checkbox change. Nothing here reacts to EnabledChanged.
            bool isSecurIDEnabled = this.Enabled;

            u_PasswordIntegration.Enabled = isSecurIDEnabled;
            u_SendDomain.Enabled = isSecurIDEnabled;

            bool isPasswordIntegrationEnabled = isSecurIDEnabled && u_PasswordIntegration.Checked;
            u_RequiresRSAMessage.Visible = isPasswordIntegrationEnabled;
        }

        /// <summary>
        /// Event generated when the control's data changes.
        /// </summary>
        [Category("Action"), Description("Fires an event when a UI control value has changed by the user"), Localizable(true)]
        public event EventHandler DataChanged;

        /// <summary>
        /// Event handler for changes made to elements on the page, to fire
        /// DataChanged event.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e)
        {
            // Refreshed before notifying so listeners see the current states.
            UpdateControlStates();

            if (this.DataChanged != null)
            {
                this.DataChanged(sender, e);
            }
        }
        #endregion
    }
}
