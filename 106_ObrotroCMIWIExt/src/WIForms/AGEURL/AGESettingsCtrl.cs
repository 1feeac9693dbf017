/*
 * A user control that lets the user pick one of two modes with radio buttons, normal or smart
 * access, and edits the matching authentication settings of a configuration object.
 * PopulateFromData copies the configuration into the controls, ValidateInput checks the service
 * URL typed for smart access, and UpdateConfiguration writes the controls back, rebuilding the
 * auth point. Version checks against WI41 and WI45 decide which fields are read, written and
 * shown. UpdateControlStates keeps each control's enabled state in step with the chosen mode and
 * raises UpdateURL so the hosting form can refresh itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.AGEURL
{
    public class AGESettingsCtrl : System.Windows.Forms.UserControl
    {
        #region Design time generated member variables

        /// <summary>
        /// Signature of the UpdateURL event; it carries no arguments, so handlers read
        /// IsSmartAccess or ServiceURL themselves.
        /// </summary>
        internal delegate void URLChanged();

        /// <summary>
        /// The two mode radio buttons share u_FlowLayout, so checking one unchecks the other;
        /// u_normal starts checked in InitializeComponent.
        /// </summary>
        private RadioButton u_normal;
        private RadioButton u_smartAccess;
        private FlowLayoutPanel u_AACPanel;
        private Label u_URLLabel;
        /// <summary>
        /// Its Prefix holds the service URL, and its UpdatePrefix event is hooked in the
        /// constructor.
        /// </summary>
        private Obrotro.CMI.WIExt.Forms.Controls.URLTextBox u_URLTextbox;
        private CheckBox u_PromptPassword;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_AACMessage;
        private CheckBox u_AllowBookmarks;
        private FlowLayoutPanel u_FlowLayout;
        #endregion

        #region Constructors and Desctructors

        //UserControl overrides dispose to clean up the component list.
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

        #endregion // end: Constructors and Desctructors

        #region Member Variables

        /// <summary>
        /// Raised from UpdateControlStates after every refresh of the enabled states.
        /// </summary>
        internal event URLChanged UpdateURL;
        private System.ComponentModel.Container components = null;

        #endregion

        #region Initialisation

        #region Overridden Inherited Properties / Methods
        /// <summary>
        /// InitializeComponent must run first: MaintainAccessibility reads u_URLLabel.Text and the
        /// event hookup needs u_URLTextbox to exist.
        /// </summary>
        public AGESettingsCtrl()
        {
            //Call for the Windows.Forms Designer
            InitializeComponent();

            //Set accessibility tags
            MaintainAccessibility();

            // Ensure we update the State on changes
            this.u_URLTextbox.UpdatePrefix += UpdateControlStates;
        }

        // de-serialise
        internal void PopulateFromData(WI.Configuration.IMajorMinorVersion version, WI.Configuration.IWIConfiguration conf)
        {
            // The explicit cast runs before any version check, so a configuration whose
            // AuthenticationConfiguration is not IAuthenticationConfiguration41 throws
            // InvalidCastException here.
            WI.Configuration.Authentication.IAuthenticationConfiguration41 authupper = (WI.Configuration.Authentication.IAuthenticationConfiguration41)conf.AuthenticationConfiguration;
            // Getting config from WI4.x web.config
            // CTXMF-957 Even if config is from 4.1, still need to carry on with guard clauses
            if (version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI41) && (authupper.AuthPoint is WI.Configuration.Authentication.IAuthPointAG))
            {
                // Smart access is selected only for WI41 or later with an IAuthPointAG auth point;
                // otherwise the radio buttons keep their current state.
                u_smartAccess.Checked = true;
                u_URLTextbox.Prefix = ((WI.Configuration.Authentication.IAuthPointAG)authupper.AuthPoint).AuthServiceURL;
            }

            // Getting config from WI4.5 web.config
            if (version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI45))
            {
                // PromptPassword is read only from the IAuthPointAG45 variant; for other auth
                // points the checkbox keeps its value.
                if (authupper.AuthPoint is WI.Configuration.Authentication.IAuthPointAG45)
                {
                    u_PromptPassword.Checked = ((WI.Configuration.Authentication.IAuthPointAG45)authupper.AuthPoint).PromptPassword;
                }

                // The bookmark setting is read for every WI45 or later configuration, whatever the
                // mode.
                WI.Configuration.IWIConfiguration45 iWIConfiguration = (WI.Configuration.IWIConfiguration45)conf;
                u_AllowBookmarks.Checked = iWIConfiguration.EnablePassthroughURLs;
            }
            
            // This is a WI specifc, user facing feature, so DO NOT change this to Location.XenApp
            u_PromptPassword.Visible = version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI45);       
            // Together with the line above, this hides the options that exist only from WI45 on;
            // UpdateConfiguration also skips saving them below that version.
            u_AllowBookmarks.Visible = version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI45); 

            // Setting Checked raises CheckedChanged only when the value changes, so this explicit
            // call refreshes states even when nothing changed.
            UpdateControlStates();
        }

        /// <summary>
        /// Used when there is no configuration to read: only visibility is set and the check states
        /// stay as they are.
        /// </summary>
        internal void PopulateFromData(WI.Configuration.IMajorMinorVersion version)
        {
            u_PromptPassword.Visible = version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI45);
            u_AllowBookmarks.Visible = version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI45);
            UpdateControlStates();
        }

        /// <summary>
        /// Are the required fields of this control filled in
        /// </summary>
        internal bool RequiredFieldsFilled()
        {
            // Normal mode needs nothing; smart access needs a Prefix that is not blank after
            // trimming.
            return (u_normal.Checked || !UIStringsHelper.IsTrimmedEmpty(u_URLTextbox.Prefix));
        }

        // serialise
        internal void UpdateConfiguration(WI.Configuration.IMajorMinorVersion version, WI.Configuration.IWIConfiguration conf)
        {
            WI.Configuration.Authentication.IAuthenticationConfiguration41 authupper = (WI.Configuration.Authentication.IAuthenticationConfiguration41)conf.AuthenticationConfiguration;
            if (u_normal.Checked)
            {
                // Switch to Normal because pass-through authentication is not selected
                authupper.ExplicitUDP.Enabled = true;
                // Normal mode replaces the auth point with a new AuthPointWI and enables
                // ExplicitUDP; the other methods' flags are left as they were.
                authupper.AuthPoint = new WI.ConfigLibraryImpl.Authentication.AuthPointWI();
                if (version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI45))
                {
                    ((WI.Configuration.IWIConfiguration45)conf).EnablePassthroughURLs = u_AllowBookmarks.Checked;
                }
            }
            else
            {
                // IF WI version is 4.0 or lesser, populate IAuthPointAG
                if (version.LessThan(WI.ConfigLibraryImpl.MajorMinorVersion.WI45))
                {
                    // Below WI45 only the service URL is stored; PromptPassword and the bookmark
                    // setting are not saved.
                    authupper.AuthPoint = new WI.ConfigLibraryImpl.Authentication.AuthPointAG(ServiceURL);
                }
                // IF WI version is 4.5 or Greater populate IAuthPointAG45
                else if (version.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI45))
                {
                    // From WI45 the auth point also carries PromptPassword.
                    authupper.AuthPoint = new WI.ConfigLibraryImpl.Authentication.AuthPointAG45(ServiceURL, u_PromptPassword.Checked);
                    WI.Configuration.IWIConfiguration45 iWIConfiguration = (WI.Configuration.IWIConfiguration45)conf;
                    // The bookmark setting is saved from 4.5 on.
                    iWIConfiguration.EnablePassthroughURLs = u_AllowBookmarks.Checked;
                }

                // Switch to Pass-through Authentication & Other authentication modes are switched off
                authupper.Anonymous.Enabled = false;
                authupper.ExplicitUDP.Enabled = false;
                authupper.ExplicitNDS.Enabled = false;
                authupper.SingleSignOn.Enabled = false;
                authupper.SmartCard.Enabled = false;
                authupper.SmartCardSingleSignOn.Enabled = false;
            }
        } // UpdateConfiguration

        /// <summary>
        /// Only smart access is checked; normal mode always returns true.
        /// </summary>
        internal bool ValidateInput()
        {
            bool valid = true;

            if (u_smartAccess.Checked)
            {
                string prefix = u_URLTextbox.Prefix.Trim().ToLower();
                valid = (prefix.StartsWith("http://") || prefix.StartsWith("https://"))
                        && !(prefix.EndsWith("/"));
                if (!valid)
                {
                    MessageBoxHelper.WarningBox("$ModifyAGE_InvalidServiceUrl");
                }
                else
                {
                    // This second check uses the raw Prefix, not the trimmed lowercase copy, and
                    // needs an absolute http or https URI.
                    valid = Obrotro.CMI.WIExt.Util.Validator.IsValidBaseURL(ServiceURL);
                    if (!valid)
                    {
                        // Same message key as the first check, so the user sees one message for
                        // either failure.
                        MessageBoxHelper.WarningBox("$ModifyAGE_InvalidServiceUrl");
                    }
                }
            }

            return valid;
        }

        #endregion  // end: Overridden Inherited Properties / Methods

        #region Accessiblity

        /// <summary>
        /// Called once from the constructor, after InitializeComponent has applied the label text
        /// from resources.
        /// </summary>
        private void MaintainAccessibility()
        {
            // We use a prefix, so stuff label name in.
            u_URLTextbox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_URLLabel.Text);
        }

        #endregion // end: Accessiblity

        #endregion // end: Initialisation

        #region public Properties

        /// <summary>
        /// Whether to use SmartAccess or not
        /// </summary>
        internal bool IsSmartAccess
        {
            get
            {
                return this.u_smartAccess.Checked;
            }
        }

        /// <summary>
        /// Service URL of SmartAccess
        /// </summary>
        internal string ServiceURL
        {
            get
            {
                // Returned untrimmed, so UpdateConfiguration stores the text as typed, while
                // ValidateInput also checks a trimmed copy.
                return this.u_URLTextbox.Prefix;
            }
        }

        #endregion // public Properties

        #region public Methods

        /// <summary>
        /// Keeps the checkboxes, etc up-to-date
        /// </summary>
        private void UpdateControlStates()
        {
            // The URL label, textbox, message and PromptPassword follow smart access.
            this.u_URLLabel.Enabled = this.u_smartAccess.Checked;
            this.u_URLTextbox.Enabled = this.u_smartAccess.Checked;
            this.u_AACMessage.Enabled = this.u_smartAccess.Checked;
            this.u_URLTextbox.UpdateExampleEnabledState(this.u_smartAccess.Checked);
            this.u_PromptPassword.Enabled = this.u_smartAccess.Checked;
            // Bookmarks can be edited only in normal mode, yet from WI45 on UpdateConfiguration
            // saves its value in both modes.
            this.u_AllowBookmarks.Enabled = this.u_normal.Checked;

            // Used to call back to form to update control states
            if (UpdateURL != null)
            {
                // The null check covers the case with no subscriber; the event is raised on
                // changes to the radio buttons and the URL prefix, and after PopulateFromData.
                UpdateURL();
            }
        }
        #endregion

        #region event handler

        #region Control Event Handlers

        /// <summary>
        /// Update whether the Service URL is enabled
        /// </summary>
        private void u_normal_CheckedChanged(object sender, EventArgs e)
        {
            // Switching modes fires CheckedChanged on both radio buttons, so UpdateControlStates
            // runs, and UpdateURL is raised, twice for each switch.
            UpdateControlStates();
        }

        /// <summary>
        /// Update whether the Service URL is enabled
        /// </summary>
        private void u_smartAccess_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        #endregion    // end: Control Event Handlers
        #endregion    // end: event handler
        
        #region Code Generated by IDE
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGESettingsCtrl));
            this.u_normal = new System.Windows.Forms.RadioButton();
            this.u_smartAccess = new System.Windows.Forms.RadioButton();
            this.u_AACPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_URLLabel = new System.Windows.Forms.Label();
            this.u_URLTextbox = new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox();
            this.u_PromptPassword = new System.Windows.Forms.CheckBox();
            this.u_AACMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_AllowBookmarks = new System.Windows.Forms.CheckBox();
            this.u_FlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.u_AACPanel.SuspendLayout();
            this.u_FlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_normal
            // 
            this.u_normal.Checked = true;
            resources.ApplyResources(this.u_normal, "u_normal");
            this.u_normal.Name = "u_normal";
            this.u_normal.TabStop = true;
            this.u_normal.CheckedChanged += new System.EventHandler(this.u_normal_CheckedChanged);
            // 
            // u_smartAccess
            // 
            resources.ApplyResources(this.u_smartAccess, "u_smartAccess");
            this.u_smartAccess.Name = "u_smartAccess";
            this.u_smartAccess.CheckedChanged += new System.EventHandler(this.u_smartAccess_CheckedChanged);
            // 
            // u_AACPanel
            // 
            resources.ApplyResources(this.u_AACPanel, "u_AACPanel");
            this.u_AACPanel.Controls.Add(this.u_URLLabel);
            this.u_AACPanel.Controls.Add(this.u_URLTextbox);
            this.u_AACPanel.Controls.Add(this.u_PromptPassword);
            this.u_AACPanel.Controls.Add(this.u_AACMessage);
            this.u_AACPanel.Name = "u_AACPanel";
            // 
            // u_URLLabel
            // 
            resources.ApplyResources(this.u_URLLabel, "u_URLLabel");
            this.u_URLLabel.Name = "u_URLLabel";
            // 
            // u_URLTextbox
            // 
            this.u_URLTextbox.CtxAccessibilityName = null;
            resources.ApplyResources(this.u_URLTextbox, "u_URLTextbox");
            this.u_URLTextbox.FullURL = "";
            this.u_URLTextbox.Name = "u_URLTextbox";
            this.u_URLTextbox.Prefix = "";
            // 
            // u_PromptPassword
            // 
            resources.ApplyResources(this.u_PromptPassword, "u_PromptPassword");
            this.u_PromptPassword.Name = "u_PromptPassword";
            this.u_PromptPassword.UseVisualStyleBackColor = true;
            // 
            // u_AACMessage
            // 
            resources.ApplyResources(this.u_AACMessage, "u_AACMessage");
            this.u_AACMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_AACMessage.Name = "u_AACMessage";
            // 
            // u_AllowBookmarks
            // 
            resources.ApplyResources(this.u_AllowBookmarks, "u_AllowBookmarks");
            this.u_AllowBookmarks.Name = "u_AllowBookmarks";
            this.u_AllowBookmarks.UseVisualStyleBackColor = true;
            // 
            // u_FlowLayout
            // 
            resources.ApplyResources(this.u_FlowLayout, "u_FlowLayout");
            this.u_FlowLayout.Controls.Add(this.u_normal);
            this.u_FlowLayout.Controls.Add(this.u_AllowBookmarks);
            this.u_FlowLayout.Controls.Add(this.u_smartAccess);
            this.u_FlowLayout.Controls.Add(this.u_AACPanel);
            this.u_FlowLayout.Name = "u_FlowLayout";
            // 
            // AGESettingsCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_FlowLayout);
            this.Name = "AGESettingsCtrl";
            this.u_AACPanel.ResumeLayout(false);
            this.u_AACPanel.PerformLayout();
            this.u_FlowLayout.ResumeLayout(false);
            this.u_FlowLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
