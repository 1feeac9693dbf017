/*
 * Lets the user choose how explicit logon credentials must be entered (domain and user name, UPN,
 * or either) with three radio buttons in one group box. PopulateFromData checks a button from the
 * credential format policy in the transaction's explicit authentication settings.
 * UpdateConfiguration writes the checked button back and also switches explicit authentication on
 * or off depending on the transaction kind. Each button's CheckedChanged feeds the DataChanged
 * event, so a host page learns of user edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    public class CredentialFormatCtrl : UserControl
    {
        public CredentialFormatCtrl()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Populate the controls from the configuration object
        /// </summary>
        /// <param name="configTransaction"></param> 
        internal void PopulateFromData(ITransaction configTransaction)
        {
            // A configuration that passes the WI test is read as WI, and any other is treated as
            // PNA; both expose authentication settings, viewed here through the 4.5 interface.
            IAuthenticationConfiguration45 auth = (configTransaction.Configuration is IWIConfiguration) ?
                    ((IWIConfiguration)configTransaction.Configuration).AuthenticationConfiguration as IAuthenticationConfiguration45 :
                    ((IPNAConfiguration)configTransaction.Configuration).AuthenticationConfiguration as IAuthenticationConfiguration45;

            IExplicitUDPAuth45 explicitConfig = auth.ExplicitUDP as IExplicitUDPAuth45;
            // When the explicit settings are not the 4.5 kind, the buttons keep their current
            // state, which after construction is the both button.
            if (explicitConfig != null)
            {
                if (explicitConfig.CredentialFormatPolicy == CredentialFormat.DomainAndUsernameOnly)
                {
                    u_domainUsernameValue.Checked = true;
                } else if (explicitConfig.CredentialFormatPolicy == CredentialFormat.UPNOnly)
                {
                    u_UPNvalue.Checked = true;
                } else
                {
                    // Any policy other than the two single formats, such as DomainAndUPN, maps to
                    // the both button.
                    u_bothValue.Checked = true;
                }
            }
        }

        internal void UpdateConfiguration(ITransaction transaction)
        {
            IAuthenticationConfiguration45 auth =
                transaction.Configuration is IWIConfiguration45 ?
                    ((IWIConfiguration45)transaction.Configuration).AuthenticationConfiguration
                        as IAuthenticationConfiguration45 :
                    ((IPNAConfiguration)transaction.Configuration).AuthenticationConfiguration
                        as IAuthenticationConfiguration45;

            // For a PNA transaction, explicit authentication follows the client logon prompt. With
            // the prompt enabled it is on only when the prompt does not support NDS; with the
            // prompt disabled the current setting is left unchanged.
            if (transaction is IPNATransaction)
            {
                ILogon logon = ((IPNATransaction)transaction).ClientConfiguration.LogonConfig;
                if (logon.Prompt.Enabled)
                {
                    auth.ExplicitUDP.Enabled = !logon.Prompt.SupportNDS;
                }
            }
            else
            {
                // WI and NFuse proxy mode
                auth.ExplicitUDP.Enabled = true;
            }

            IExplicitUDPAuth45 explicitConfig = (IExplicitUDPAuth45)auth.ExplicitUDP;
            // DomainAndUPN is the fallback, so with the both button checked the policy ends as
            // DomainAndUPN, and only the two single-format buttons override it.
            explicitConfig.CredentialFormatPolicy = CredentialFormat.DomainAndUPN;
            if (u_domainUsernameValue.Checked)
            {
                explicitConfig.CredentialFormatPolicy = CredentialFormat.DomainAndUsernameOnly;
            }
            else if (u_UPNvalue.Checked)
            {
                explicitConfig.CredentialFormatPolicy = CredentialFormat.UPNOnly;
            }
        }

        #endregion Methods

        /// <summary>
        /// Reads the choice straight from the buttons: both gives DomainAndUPN, domain and user
        /// name gives DomainAndUsernameOnly, and anything else, including no checked button, gives
        /// UPNOnly.
        /// </summary>
        internal CredentialFormat SelectedCredentialFormat
        {
            get 
            {
                CredentialFormat credFormat = default(CredentialFormat);
                if (u_bothValue.Checked)
                {
                    credFormat = CredentialFormat.DomainAndUPN;
                } 
                else if (u_domainUsernameValue.Checked)
                {
                    credFormat = CredentialFormat.DomainAndUsernameOnly;
                } 
                else
                {
                    credFormat = CredentialFormat.UPNOnly;
                }
                return credFormat;
            }
        }

        /// <summary>
        /// Raised through PageDataChanged with the radio button as sender; switching buttons raises
        /// it twice, once for the button being cleared and once for the button being checked.
        /// </summary>
        [Description("Fires an event when a UI control value has changed by the user"),
        Localizable(true), Category("Action")]
        public event EventHandler DataChanged;
        private void PageDataChanged(object sender, EventArgs e)
        {
            if (this.DataChanged != null)
                DataChanged(sender, e);
        }

        #region UserControl overrides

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

        #endregion

        #region Windows Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CredentialFormatCtrl));
            this.u_bothValue = new System.Windows.Forms.RadioButton();
            this.u_UPNvalue = new System.Windows.Forms.RadioButton();
            this.u_domainUsernameValue = new System.Windows.Forms.RadioButton();
            this.u_credentialFormatGroup = new System.Windows.Forms.GroupBox();
            this.u_credentialFormatGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bothValue
            // 
            this.u_bothValue.Checked = true;
            resources.ApplyResources(this.u_bothValue, "u_bothValue");
            this.u_bothValue.Name = "u_bothValue";
            this.u_bothValue.TabStop = true;
            this.u_bothValue.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_UPNvalue
            // 
            resources.ApplyResources(this.u_UPNvalue, "u_UPNvalue");
            this.u_UPNvalue.Name = "u_UPNvalue";
            this.u_UPNvalue.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_domainUsernameValue
            // 
            resources.ApplyResources(this.u_domainUsernameValue, "u_domainUsernameValue");
            this.u_domainUsernameValue.Name = "u_domainUsernameValue";
            this.u_domainUsernameValue.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_credentialFormatGroup
            // 
            this.u_credentialFormatGroup.Controls.Add(this.u_bothValue);
            this.u_credentialFormatGroup.Controls.Add(this.u_domainUsernameValue);
            this.u_credentialFormatGroup.Controls.Add(this.u_UPNvalue);
            resources.ApplyResources(this.u_credentialFormatGroup, "u_credentialFormatGroup");
            this.u_credentialFormatGroup.Name = "u_credentialFormatGroup";
            this.u_credentialFormatGroup.TabStop = false;
            // 
            // CredentialFormatCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_credentialFormatGroup);
            this.Name = "CredentialFormatCtrl";
            this.u_credentialFormatGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton u_bothValue;
        private System.Windows.Forms.RadioButton u_UPNvalue;
        private System.Windows.Forms.RadioButton u_domainUsernameValue;
        private System.Windows.Forms.GroupBox u_credentialFormatGroup;
    }
}
