namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WI.Configuration.Authentication;
    using Obrotro.WinFormsControls.Forms;

    /// <summary>
    /// Display settings for secure Access Plaform Authentication
    /// </summary>
    public class ASPExplicitSettingsCtrl : UserControl
    {
        #region Designer fields

        // Icon and label for the informational message for RSA users
        private PictureBox u_infoRequiresRSAIcon;
        private TLabel u_infoRequiresRSALabel;

        private CheckBox u_PasswordIntegration;
        private CheckBox u_SendDomain;
        private ComboBox u_2factorCombo;
        private System.Windows.Forms.Label u_2factorLabel;                    

        private Container components = null;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ASPExplicitSettingsCtrl()
        {
            InitializeComponent();
            MaintainAccessibility();

            // Replace the picture box by a system image as a work around for .Net 1.1's inefficient image transfer.
            u_infoRequiresRSAIcon.Image = SystemIcons.Information.ToBitmap();
        }

        /// <summary>
        /// Setup the controls based on the settings in the configuration object.
        /// </summary>
        internal void PopulateFromData(IExplicitAuth explicitAuth)
        {
            // Clearing first keeps repeated calls from listing the options twice. The order of the
            // adds is the order in the drop-down.
            u_2factorCombo.Items.Clear();
            u_2factorCombo.Items.Add(TwoFactorAuthOption.Disable);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.SecurID);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.SafeWord);

            TwoFactorAuthOption twoFactor = TwoFactorAuthOption.FromExplicitAuth(explicitAuth);

            // Enable custom always if a custom provider has been set, even if it isn't activated.
            if (explicitAuth.CustomTwoFactor.Name != null)
            {
                // Custom is reached through the type, so it is one shared instance, and this Text
                // change is seen wherever that instance is shown.
                TwoFactorAuthOption.Custom.Text = explicitAuth.CustomTwoFactor.Name;
                u_2factorCombo.Items.Add(TwoFactorAuthOption.Custom);
                // The editable style lets the administrator type a provider name. Otherwise the
                // designer's DropDownList keeps the list fixed.
                u_2factorCombo.DropDownStyle = ComboBoxStyle.DropDown;
            }

            // This raises SelectedIndexChanged when the selection changes, which refreshes control
            // states and fires DataChanged during loading.
            u_2factorCombo.SelectedItem = twoFactor;
            // Like the other check box, this assignment fires DataChanged when the value changes.
            u_SendDomain.Checked = explicitAuth.SecurID.UseFullyQualifiedUserNames;
            u_PasswordIntegration.Checked = explicitAuth.SecurID.PasswordIntegration;
        }

        /// <summary>
        /// Update the configuration settings based on the settings in the control.
        /// </summary>
        internal void UpdateConfiguration(IAuthenticationConfiguration siteConfig, IExplicitAuth explicitAuth)
        {
            // SafeWord and RSA are exclusive in WI; so enable the currently
            // selected option.
            TwoFactorAuthOption selectedTwoFactor = (TwoFactorAuthOption)u_2factorCombo.SelectedItem;
            // Blank or whitespace text means there is no usable custom name. It is only consulted
            // once SafeWord and SecurID are ruled out.
            bool customTwoFactorNameIsEmpty = UIStringsHelper.IsTrimmedEmpty(u_2factorCombo.Text);

            if (selectedTwoFactor == TwoFactorAuthOption.SafeWord)
            {
                explicitAuth.SafeWord.Enabled = true;
            }
            else if (selectedTwoFactor == TwoFactorAuthOption.SecurID)
            {
                explicitAuth.SecurID.Enabled = true;
            }
            else if (selectedTwoFactor == TwoFactorAuthOption.Disable || customTwoFactorNameIsEmpty)
            {
                explicitAuth.DisableTwoFactor();
            }
            else  // custom
            {
                // The typed text is stored as is, without trimming.
                explicitAuth.CustomTwoFactor.Name = u_2factorCombo.Text;
                explicitAuth.CustomTwoFactor.Enabled = true;
            }

            // These SecurID flags are saved whichever option is selected.
            explicitAuth.SecurID.UseFullyQualifiedUserNames = u_SendDomain.Checked;
            explicitAuth.SecurID.PasswordIntegration = u_PasswordIntegration.Checked;

            // RSA Integration requires explicit UDP authentication.
            if (IsUsingWindowsPasswordIntegration)
            {
                // This only ever turns explicit UDP on; nothing here turns it off.
                siteConfig.ExplicitUDP.Enabled = true;
            }
        }

        /// <summary>
        /// The currently selected TwoFactor option.
        /// </summary>
        internal TwoFactorAuthOption TwoFactorOption
        {
            get { return (TwoFactorAuthOption)u_2factorCombo.SelectedItem; }
        }

        /// <summary>
        /// True if the user has chosen to integrate the RSA secure ID with Windows Credentials.
        /// </summary>
        internal bool IsUsingWindowsPasswordIntegration
        {
            // UpdateControlStates disables the box when SecurID is not selected, so a leftover
            // tick then counts as false.
            get { return u_PasswordIntegration.Checked && u_PasswordIntegration.Enabled; }
        }

        #region IDispose implementation

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASPExplicitSettingsCtrl));
            this.u_infoRequiresRSAIcon = new System.Windows.Forms.PictureBox();
            this.u_infoRequiresRSALabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_PasswordIntegration = new System.Windows.Forms.CheckBox();
            this.u_SendDomain = new System.Windows.Forms.CheckBox();
            this.u_2factorCombo = new System.Windows.Forms.ComboBox();
            this.u_2factorLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.u_infoRequiresRSAIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // u_infoRequiresRSAIcon
            // 
            resources.ApplyResources(this.u_infoRequiresRSAIcon, "u_infoRequiresRSAIcon");
            this.u_infoRequiresRSAIcon.Name = "u_infoRequiresRSAIcon";
            this.u_infoRequiresRSAIcon.TabStop = false;
            // 
            // u_infoRequiresRSALabel
            // 
            this.u_infoRequiresRSALabel.AccessibleName = null;
            this.u_infoRequiresRSALabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_infoRequiresRSALabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_infoRequiresRSALabel, "u_infoRequiresRSALabel");
            this.u_infoRequiresRSALabel.MultiLine = true;
            this.u_infoRequiresRSALabel.Name = "u_infoRequiresRSALabel";
            this.u_infoRequiresRSALabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.u_infoRequiresRSALabel.TruncatedToolTipText = null;
            this.u_infoRequiresRSALabel.UnTruncatedToolTipText = null;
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
            // u_2factorCombo
            // 
            resources.ApplyResources(this.u_2factorCombo, "u_2factorCombo");
            this.u_2factorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_2factorCombo.Name = "u_2factorCombo";
            this.u_2factorCombo.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_2FactorLabel
            // 
            resources.ApplyResources(this.u_2factorLabel, "u_2factorLabel");
            this.u_2factorLabel.Name = "u_2factorLabel";
            // 
            // ASPExplicitSettingsCtrl
            // 
            this.Controls.Add(this.u_infoRequiresRSAIcon);
            this.Controls.Add(this.u_infoRequiresRSALabel);
            this.Controls.Add(this.u_PasswordIntegration);
            this.Controls.Add(this.u_SendDomain);
            this.Controls.Add(this.u_2factorCombo);
            this.Controls.Add(this.u_2factorLabel);
            this.Name = "ASPExplicitSettingsCtrl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.u_infoRequiresRSAIcon)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Customize the accessibility properties that for some reason WinForms Designer can't handle.
        /// </summary>
        private void MaintainAccessibility()
        {
            // Custom provider is the only text-based option here which also requires extra
            // text entry, other than the checkboxes and standard text entry.
            u_2factorCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_2factorLabel.Text);
        }

        /// <summary>
        /// Update the control can be enabled based on the values of other controls.
        /// </summary>
        private void UpdateControlStates()
        {
            bool isSecurIDSelected = (u_2factorCombo.SelectedItem == TwoFactorAuthOption.SecurID);

            u_PasswordIntegration.Enabled = isSecurIDSelected;
            u_SendDomain.Enabled = isSecurIDSelected;

            // The RSA note shows only while password integration would actually apply.
            bool isPasswordIntegrationEnabled = isSecurIDSelected && u_PasswordIntegration.Checked;
            u_infoRequiresRSAIcon.Visible = isPasswordIntegrationEnabled;
            u_infoRequiresRSALabel.Visible = isPasswordIntegrationEnabled;
        }

        #endregion

        #region Data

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
            // States are refreshed before notifying, so handlers reading
            // IsUsingWindowsPasswordIntegration see the new Enabled value.
            UpdateControlStates();

            if (this.DataChanged != null)
            {
                this.DataChanged(sender, e);
            }
        }
        #endregion
    }
}
