using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
    /// <summary>
    /// User Control for choosing the Heartbeat URL.
    /// </summary>
    public class HeartbeatUrlCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>Fired when the checkbox changes</summary>
        [Category("Action")]
        [Description("Fired when the checkbox changes")]
        public event System.EventHandler OnChange;

        #region Private members
        private System.Windows.Forms.RadioButton u_ManualRadio;
        private System.Windows.Forms.RadioButton u_AutoRadio;
        private Obrotro.CMI.WIExt.Forms.Controls.URLTextBox u_URLTextbox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public HeartbeatUrlCtrl() : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Initialize accessibility-related setup.
            MaintainAccessibility();

            u_URLTextbox.UpdateExampleEnabledState(true);

            // Initial states.
            UpdateControlStates();
        }

        /// <summary>
        /// Manually sets the display name of the URL control to permit
        /// usable screen reader output. Must be called after all other
        /// labels are initialized.
        /// </summary>
        private void MaintainAccessibility()
        {
            // The text box borrows the manual radio's localized caption. That caption exists only
            // after InitializeComponent has applied the resources.
            u_URLTextbox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_ManualRadio.Text);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Populates the UI from the configuration.
        /// </summary>
        /// <param name="config">The client configuration.</param>
        /// <param name="technology">Indicates whether the configuration contains ASP/.Net or JSP code.</param>
        public void PopulateFromData(Obrotro.WI.Configuration.Client.IRADEClient config, Obrotro.WI.Configuration.SiteTechnology technology)
        {
            // We need to figure out whether we should show ASP or JSP in the
            //   URL Text control.

            string skeleton = (technology == SiteTechnology.JSP)
                ? "jsp"
                : "aspx";
            // URLFormat is overwritten with its own formatted result, so any {0} placeholder is
            // filled by the first call only. A later call formats a string with no placeholder
            // left and keeps the extension chosen the first time. Example: JSP gives "jsp"; every
            // other technology gives "aspx".
            u_URLTextbox.URLFormat = String.Format(this.u_URLTextbox.URLFormat, skeleton);

            // "auto" is a sentinel compared exactly and case-sensitively. Any other value,
            // including an empty string or null, selects manual mode and is shown as the URL.
            if (config.HeartbeatURL == "auto")
            {
                u_AutoRadio.Checked = true;
            }
            else
            {
                u_ManualRadio.Checked = true;
                u_URLTextbox.FullURL = config.HeartbeatURL;
            }
            UpdateControlStates();
        }

        /// <summary>
        /// Validates the screen input.
        /// </summary>
        /// <returns>true, if input valid; otherwise, false.</returns>
        public bool ValidateInput()
        {
            // Auto mode is always valid. Manual mode must pass the base-URL check.
            return u_AutoRadio.Checked || Validator.IsValidBaseURL(u_URLTextbox.FullURL);
        }

        /// <summary>
        /// Update the configuration based on the screen input.
        /// </summary>
        /// <param name="config">The client configuration.</param>
        public void UpdateConfiguration(Obrotro.WI.Configuration.Client.IRADEClient config)
        {
            if (u_AutoRadio.Checked)
            {
                // This must be the same literal that PopulateFromData tests for, or the choice
                // will not round-trip.
                config.HeartbeatURL = "auto";
            }
            else
            {
                config.HeartbeatURL = u_URLTextbox.FullURL;
            }
        }
        #endregion

        #region Other protected methods
        /// <summary>
        /// Updates the states of all controls based on the current state of
        /// the radio buttons.
        /// </summary>
        protected void UpdateControlStates()
        {
            // If neither radio is checked, Enabled is left as it is. The designer checks the auto
            // radio, so the box starts disabled.
            if (u_AutoRadio.Checked)
            {
                u_URLTextbox.Enabled = false;
            }
            else if (u_ManualRadio.Checked)
            {
                u_URLTextbox.Enabled = true;
            }
               
        }
        #endregion

        #region Windows.Forms generated code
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeartbeatUrlCtrl));
            u_ManualRadio = new System.Windows.Forms.RadioButton();
            u_AutoRadio = new System.Windows.Forms.RadioButton();
            u_URLTextbox = new URLTextBox();
            this.SuspendLayout();
            // 
            // u_ManualRadio
            // 
            resources.ApplyResources(u_ManualRadio, "u_ManualRadio");
            u_ManualRadio.Name = "u_ManualRadio";
            u_ManualRadio.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // u_AutoRadio
            // 
            u_AutoRadio.Checked = true;
            resources.ApplyResources(u_AutoRadio, "u_AutoRadio");
            u_AutoRadio.Name = "u_AutoRadio";
            u_AutoRadio.TabStop = true;
            u_AutoRadio.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // u_URLTextbox
            // 
            u_URLTextbox.CtxAccessibilityName = null;
            u_URLTextbox.FullURL = "";
            resources.ApplyResources(u_URLTextbox, "u_URLTextbox");
            u_URLTextbox.Name = "u_URLTextbox";
            u_URLTextbox.Prefix = "";
            u_URLTextbox.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // HeartbeatUrlCtrl
            // 
            this.Controls.Add(u_ManualRadio);
            this.Controls.Add(u_AutoRadio);
            this.Controls.Add(u_URLTextbox);
            this.Name = "HeartbeatUrlCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

        #region Event handlers for controls
        // Radio buttons.
        private void CheckedChanged(object sender, System.EventArgs e)
        {
            // A switch between the radios raises CheckedChanged twice, once for the radio being
            // cleared and once for the one being checked, so owners get OnChange twice and can
            // tell them apart by sender. Setting Checked in PopulateFromData also lands here
            // whenever the value actually changes.
            UpdateControlStates();
            // Notify any owners of a change.
            if (OnChange != null)
            {
                OnChange(sender, e);
            }
        }

        // Data.
        private void DataChanged(object sender, System.EventArgs e)
        {
            // Notify any owners of a change.
            if (OnChange != null)
            {
                OnChange(sender, e);
            }
        }
        #endregion
    }
}
