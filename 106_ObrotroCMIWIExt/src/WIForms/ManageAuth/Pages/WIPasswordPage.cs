/*
 * Binds the explicit UDP password settings of a configuration transaction to a property page:
 * whether users may change their password, and how they are warned before it expires. The
 * constructor records whether the configuration version supports expiry warnings and then loads
 * the controls from the configuration. Each control change runs PageDataChanged, which recomputes
 * which controls are enabled. Validation writes the control values back into the same transaction.
 * The warning controls are loaded, shown and saved only when the version check passed and the
 * authentication object also implements IExplicitUDPAuth45.
 */
namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Property;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.WIForms.Controls;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Authentication;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.WinFormsControls.Forms;
    using Obrotro.WI.ConfigLibraryImpl;
    
    /// <summary>
    /// Summary description for PasswordPage.
    /// </summary>
    public class WIPasswordPage : BasicPropertyPage
    {
        #region Private Fields ====================================================

        private const string c_PageID = "WIEXT:MANAGEAUTH.PAGE.WIPASSWORDPAGE";

        private ITransaction<IWIConfiguration>       m_configTransaction;

        /// <summary>
        /// Set once in the constructor; PopulateFromData, UpdateConfiguration and
        /// UpdateControlStates all branch on it.
        /// </summary>
        private bool m_SupportShowWarning = false;
        #endregion

        #region User Interface Elements ==========================================
        private System.Windows.Forms.CheckBox u_ChangePassword;
        private System.Windows.Forms.RadioButton u_Expiry;
        private System.Windows.Forms.RadioButton u_Always;
        private WIHelpExtender u_HelpExtender;
        private Panel u_ReminderPanel;
        private FlowLayoutPanel u_WarningPanel;
        private IconMessage u_CustomWarning;
        private IconMessage u_PSWarning;
        private DurationPicker u_ReminderDuration;
        private System.Windows.Forms.Label u_ReminderLabel1;
        private System.Windows.Forms.RadioButton u_Custom;
        private System.Windows.Forms.RadioButton u_NoReminder;
        private System.Windows.Forms.RadioButton u_PresentationServer;
        private TLabel u_ReminderDesc;
        private Obrotro.WinFormsControls.Forms.AssistiveText assistiveText1;
        private TLabel u_ReminderLabel2;
        #endregion

        #region WIPasswordPage ==========================================================

        /// <summary>
        /// Builds the controls only: no transaction is stored and no configuration data is loaded.
        /// </summary>
        public WIPasswordPage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Constructor of WIPasswordPage.
        /// </summary>
        public WIPasswordPage(CategoryPage categoryPage, ITransaction<IWIConfiguration> configTransaction)
            : base(categoryPage, c_PageID)
        {
            InitializeComponent();
            // Routes help-link clicks in the assistive text to the help extender.
            assistiveText1.HelpLinkClicked += u_HelpExtender.AssistiveTextHelpLinkClicked;
            MaintainAccessibility();

            // Store the given transaction object.
            m_configTransaction = configTransaction;

            // This must be assigned before PopulateFromData runs, because loading and the
            // control-state pass both read it. It is true when the configuration's major.minor
            // version is at least WI45.
            m_SupportShowWarning = m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);

            // Initialize the page with data from the configuration
            PopulateFromData();
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the container that owns the help extender.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIPasswordPage));
            this.u_ChangePassword = new System.Windows.Forms.CheckBox();
            this.u_Expiry = new System.Windows.Forms.RadioButton();
            this.u_Always = new System.Windows.Forms.RadioButton();
            this.u_HelpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.u_ReminderPanel = new System.Windows.Forms.Panel();
            this.u_WarningPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_CustomWarning = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_PSWarning = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_ReminderLabel2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ReminderDuration = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_ReminderLabel1 = new System.Windows.Forms.Label();
            this.u_Custom = new System.Windows.Forms.RadioButton();
            this.u_NoReminder = new System.Windows.Forms.RadioButton();
            this.u_PresentationServer = new System.Windows.Forms.RadioButton();
            this.u_ReminderDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.assistiveText1 = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_ReminderPanel.SuspendLayout();
            this.u_WarningPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ChangePassword
            // 
            resources.ApplyResources(this.u_ChangePassword, "u_ChangePassword");
            this.u_ChangePassword.Name = "u_ChangePassword";
            this.u_ChangePassword.UseVisualStyleBackColor = true;
            this.u_ChangePassword.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Expiry
            // 
            resources.ApplyResources(this.u_Expiry, "u_Expiry");
            this.u_Expiry.Checked = true;
            this.u_Expiry.Name = "u_Expiry";
            this.u_Expiry.TabStop = true;
            this.u_Expiry.UseVisualStyleBackColor = true;
            this.u_Expiry.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Always
            // 
            resources.ApplyResources(this.u_Always, "u_Always");
            this.u_Always.Name = "u_Always";
            this.u_Always.UseVisualStyleBackColor = true;
            this.u_Always.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReminderPanel
            // 
            resources.ApplyResources(this.u_ReminderPanel, "u_ReminderPanel");
            this.u_ReminderPanel.Controls.Add(this.u_WarningPanel);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderLabel2);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderDuration);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderLabel1);
            this.u_ReminderPanel.Controls.Add(this.u_Custom);
            this.u_ReminderPanel.Controls.Add(this.u_NoReminder);
            this.u_ReminderPanel.Controls.Add(this.u_PresentationServer);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderDesc);
            this.u_ReminderPanel.Name = "u_ReminderPanel";
            // 
            // u_WarningPanel
            // 
            resources.ApplyResources(this.u_WarningPanel, "u_WarningPanel");
            this.u_WarningPanel.Controls.Add(this.u_CustomWarning);
            this.u_WarningPanel.Controls.Add(this.u_PSWarning);
            this.u_WarningPanel.Name = "u_WarningPanel";
            // 
            // u_CustomWarning
            // 
            resources.ApplyResources(this.u_CustomWarning, "u_CustomWarning");
            this.u_CustomWarning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_CustomWarning.Name = "u_CustomWarning";
            // 
            // u_PSWarning
            // 
            resources.ApplyResources(this.u_PSWarning, "u_PSWarning");
            this.u_PSWarning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_PSWarning.Name = "u_PSWarning";
            // 
            // u_ReminderLabel2
            // 
            this.u_ReminderLabel2.AccessibleName = null;
            this.u_ReminderLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.u_ReminderLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_ReminderLabel2, "u_ReminderLabel2");
            this.u_ReminderLabel2.Name = "u_ReminderLabel2";
            this.u_ReminderLabel2.TruncatedToolTipText = null;
            this.u_ReminderLabel2.UnTruncatedToolTipText = null;
            // 
            // u_ReminderDuration
            // 
            this.u_ReminderDuration.CtxAccessibilityName = "";
            this.u_ReminderDuration.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Weeks;
            this.u_ReminderDuration.Duration = 1209600;
            this.u_ReminderDuration.GreatestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_ReminderDuration, "u_ReminderDuration");
            this.u_ReminderDuration.Maximum = 2147483647;
            this.u_ReminderDuration.Minimum = 1;
            this.u_ReminderDuration.Name = "u_ReminderDuration";
            this.u_ReminderDuration.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_ReminderDuration.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReminderLabel1
            // 
            resources.ApplyResources(this.u_ReminderLabel1, "u_ReminderLabel1");
            this.u_ReminderLabel1.Name = "u_ReminderLabel1";
            // 
            // u_Custom
            // 
            resources.ApplyResources(this.u_Custom, "u_Custom");
            this.u_Custom.Name = "u_Custom";
            this.u_Custom.UseVisualStyleBackColor = true;
            this.u_Custom.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_NoReminder
            // 
            resources.ApplyResources(this.u_NoReminder, "u_NoReminder");
            this.u_NoReminder.Checked = true;
            this.u_NoReminder.Name = "u_NoReminder";
            this.u_NoReminder.TabStop = true;
            this.u_NoReminder.UseVisualStyleBackColor = true;
            this.u_NoReminder.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PresentationServer
            // 
            resources.ApplyResources(this.u_PresentationServer, "u_PresentationServer");
            this.u_PresentationServer.Name = "u_PresentationServer";
            this.u_PresentationServer.UseVisualStyleBackColor = true;
            this.u_PresentationServer.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReminderDesc
            // 
            this.u_ReminderDesc.AccessibleName = null;
            this.u_ReminderDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_ReminderDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_ReminderDesc, "u_ReminderDesc");
            this.u_ReminderDesc.MultiLine = true;
            this.u_ReminderDesc.Name = "u_ReminderDesc";
            this.u_ReminderDesc.TruncatedToolTipText = null;
            this.u_ReminderDesc.UnTruncatedToolTipText = null;
            // 
            // assistiveText1
            // 
            resources.ApplyResources(this.assistiveText1, "assistiveText1");
            this.assistiveText1.Name = "assistiveText1";
            // 
            // WIPasswordPage
            // 
            this.Controls.Add(this.assistiveText1);
            this.Controls.Add(this.u_ReminderPanel);
            this.Controls.Add(this.u_Always);
            this.Controls.Add(this.u_Expiry);
            this.Controls.Add(this.u_ChangePassword);
            this.Name = "WIPasswordPage";
            resources.ApplyResources(this, "$this");
            this.u_ReminderPanel.ResumeLayout(false);
            this.u_ReminderPanel.PerformLayout();
            this.u_WarningPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// The change password setting, which is determined by the various configuration
        /// switches applicable.
        /// </summary>
        Obrotro.WI.Configuration.Authentication.AllowChangePassword ChangePassword
        {
            get
            {
                // Start from Never, which stays the result while the change-password box is
                // unchecked.
                Obrotro.WI.Configuration.Authentication.AllowChangePassword val = AllowChangePassword.Never;
                if( u_ChangePassword.Checked )
                {
                    // When changes are allowed, the selected radio button decides: Expiry gives
                    // OnlyForExpiredPasswords, and Always gives Always.
                    val = u_Expiry.Checked ? AllowChangePassword.OnlyForExpiredPasswords : AllowChangePassword.Always;
                }        
                return val;
            }
        }

        #endregion

        /// <summary>
        /// Invoked when widget's editor page receives the focus from another page.
        /// </summary>
        /// <param name="navigation">Guides visiting a next editor page on a wizard traversal.</param>
        public override void PageActivate(EditorNavigation navigation)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// Validates the data supplied on the page.
        /// </summary>
        /// <returns>Outcome of overall validation operation.</returns>
        protected override bool ValidateInput()
        {
            // The controls limit their own input, so validation consists only of writing the
            // values back and always passes.
            UpdateConfiguration();

            return true;
        }

        /// <summary>
        /// Updates the Configuration Transaction object
        /// </summary>
        protected override void UpdateConfiguration()
        {
            IExplicitUDPAuth authUDP = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;

            authUDP.PasswordChangePolicy = ChangePassword;

            if(m_SupportShowWarning)
            {
                // A configuration that passed the version check but lacks the 4.5 interface leaves
                // the warning settings unchanged.
                IExplicitUDPAuth45 auth = authUDP as IExplicitUDPAuth45;
                if(auth != null)
                {
                    ShowPasswordExpiryWarning expiryWarning = ShowPasswordExpiryWarning.Off;
                    if( u_NoReminder.Checked)
                    {
                        expiryWarning = ShowPasswordExpiryWarning.Off;
                    }
                    else
                    {
                        // With reminders on, Presentation Server maps to PresentationServer and
                        // the Custom choice maps to WIAttribute.
                        expiryWarning = u_PresentationServer.Checked ? ShowPasswordExpiryWarning.PresentationServer : ShowPasswordExpiryWarning.WIAttribute;
                    }

                    auth.PasswordExpiryWarning = expiryWarning;

                    int multiple = 86400; //unit is seconds
                    // The picker holds seconds but the configuration stores whole days, and
                    // integer division drops any remainder: 1209600 seconds / 86400 = 14 days.
                    auth.PasswordExpiryWarningPeriod = u_ReminderDuration.Duration / multiple;
                }

            }
        }

        void MaintainAccessibility()
        {
            u_ReminderDuration.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_ReminderLabel1.Text);
        }

        void PopulateFromData()
        {
            IExplicitUDPAuth authUDP = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;

            AllowChangePassword changePW = authUDP.PasswordChangePolicy;
            // Never leaves the checkbox cleared but still selects Expiry, so the disabled radio
            // pair keeps a valid choice for when changes are turned back on.
            u_ChangePassword.Checked = (changePW != AllowChangePassword.Never);
            u_Expiry.Checked = (changePW == AllowChangePassword.OnlyForExpiredPasswords
                || changePW == AllowChangePassword.Never);
            u_Always.Checked = (changePW == AllowChangePassword.Always);

            if(m_SupportShowWarning)
            {
                IExplicitUDPAuth45 auth = authUDP as IExplicitUDPAuth45;

                if(auth != null)
                {
                    ShowPasswordExpiryWarning expiryWarning = auth.PasswordExpiryWarning; 
                    u_NoReminder.Checked = (expiryWarning == ShowPasswordExpiryWarning.Off);
                    u_Custom.Checked = (expiryWarning == ShowPasswordExpiryWarning.WIAttribute);
                    u_PresentationServer.Checked = (expiryWarning == ShowPasswordExpiryWarning.PresentationServer);


                    // The picker is restricted to days, matching the day-based period that
                    // UpdateConfiguration saves.
                    u_ReminderDuration.CurrentUnit = DurationPicker.Unit.Days;
                    u_ReminderDuration.SmallestUnit = DurationPicker.Unit.Days;
                    int multiple = 86400; //unit is seconds
                    // The bounds are set before the value: a 14-day period with limits of 1 to 30
                    // days gives Minimum 86400, Maximum 2592000 and Duration 1209600.
                    u_ReminderDuration.Minimum = auth.MinimumPasswordExpiryWarningPeriod  * multiple;
                    u_ReminderDuration.Maximum = auth.MaximumPasswordExpiryWarningPeriod * multiple;

                    u_ReminderDuration.Duration = auth.PasswordExpiryWarningPeriod * multiple;

                }
            }

            UpdateControlStates();
        }

        bool UsePasswordIntegration
        {
            get
            {
                bool result = false;
                // Only Secure sites consult the setting, and only when SecurID is enabled with
                // password integration turned on.
                if(m_configTransaction.Configuration.Technology == SiteTechnology.Secure)
                {
                    IExplicitUDPAuth authUDP = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
                    result = authUDP.SecurID.Enabled && authUDP.SecurID.PasswordIntegration;
                }
                return result;
            }
        }

        void UpdateControlStates()
        {
            u_Expiry.Enabled = u_ChangePassword.Checked;

            // The Always option is allowed only when password changes are on and SecurID password
            // integration is not in use.
            bool enableAlways = this.u_ChangePassword.Checked && !UsePasswordIntegration;
            if(enableAlways)
            {
                u_Always.Enabled = true;
            }
            else
            {
                u_Always.Enabled = false;
                // Forcing Expiry raises CheckedChanged, which calls PageDataChanged and this
                // method again. The second call stops because the value no longer changes.
                u_Expiry.Checked = true;
            }

            if(m_SupportShowWarning)
            {
                u_ReminderPanel.Visible = true;
                // Reminders apply only when users may always change their password. The
                // non-short-circuit & gives the same result here because both operands are plain
                // booleans.
                u_ReminderPanel.Enabled = u_ChangePassword.Checked & u_Always.Checked;
                UIControlsHelper.UpdateEnabledState(u_ReminderDesc, u_ChangePassword.Checked & u_Always.Checked);

                // The Presentation Server warning appears only while the panel is enabled and that
                // option is selected.
                u_PSWarning.Visible = u_ReminderPanel.Enabled && u_PresentationServer.Checked;
                // The custom duration and its labels are editable only when the Custom option is
                // chosen.
                u_ReminderLabel1.Enabled = u_Custom.Checked;
                UIControlsHelper.UpdateEnabledState(u_ReminderLabel2, u_Custom.Checked);
                u_ReminderDuration.Enabled = u_Custom.Checked;
                u_CustomWarning.Enabled = u_ReminderPanel.Enabled && u_Custom.Checked;
            }
            else
            {
                u_ReminderPanel.Visible = false;
            }
        }

        /// <summary>
        /// Invoked when page is data is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            // Control states are refreshed before the base class is told about the change.
            UpdateControlStates();

            base.PageDataChanged(sender, e);
        }
    }
}
