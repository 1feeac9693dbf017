using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using System.ComponentModel;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
	/// <summary>
	/// User controls that sets the authentication type (PN or legacy WI).
	/// </summary>
	public class AuthTypeCtrl : AuthTypeControl
	{
		#region Designer
		private System.Windows.Forms.TextBox u_treeValue;
		private System.Windows.Forms.RadioButton u_nds;
		private System.Windows.Forms.RadioButton u_normal;
        private System.Windows.Forms.Label u_treeLabel;
        private Container components = null;
		#endregion

		#region Data

        /// <summary>
        /// Event generated when the control's data changes.
        /// </summary>
        [Category("Action"), Description("Fires an event when a UI control value has changed by the user"), Localizable(true)]
        public event System.EventHandler DataChanged;
		#endregion

		#region Public
		/// <summary>
		/// Default constructor, required by designer
		/// </summary>
		public AuthTypeCtrl()
		{
			InitializeComponent();
            MaintainAccessibility();
		}

        /// <summary>
        /// Loads the values from the data configuration into the UI control.
        /// </summary>
        /// <param name="configTransaction">The configuration transaction.</param>
        public override void PopulateFromData(ITransaction configTransaction)
        {
            // Any configuration that is not a WI one is assumed to come from a PN transaction; the
            // cast throws otherwise.
            if (configTransaction.Configuration is IWIConfiguration)
            {
                PopulateFromData((IWIConfiguration)configTransaction.Configuration);
            }
            else
            {
                PopulateFromData(((IPNATransaction)configTransaction).ClientConfiguration);
            }
        }

        /// <summary>
        /// Validates the user input in the control.
        /// </summary>
        /// <returns> </returns>
        public override bool ValidateInput()
        {
            bool b = true;

            // A tree name is required only for NDS, and whitespace alone counts as empty.
            if (u_nds.Checked)
            {
                if (UIStringsHelper.IsTrimmedEmpty(u_treeValue.Text))
                {
                    // Warns the user and returns false so the caller can refuse to save.
                    MessageBoxHelper.WarningBox("$ManageAuth_NDSTreeNameRequired");
                    b = false;
                }
            }

            return b;
        }

        /// <summary>
        /// Updates the configuration data with the value from the UI controls.
        /// </summary>
        /// <param name="configTransaction">The configuration transaction.</param>
        public override void UpdateConfiguration(ITransaction configTransaction)
        {
            if (configTransaction.Configuration is IWIConfiguration)
            {
                UpdateConfiguration((IWIConfiguration)configTransaction.Configuration);
            }
            else
            {
                UpdateConfiguration(((IPNATransaction)configTransaction).ClientConfiguration);
            }
        }

		/// <summary>
		/// Is NDS currently used for authentication
		/// </summary>
		public override bool NDS { get { return u_nds.Checked; } }
		#endregion

		#region Private
        /// <summary>
        /// Disposes of the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthTypeCtrl));
            this.u_treeValue = new System.Windows.Forms.TextBox();
            this.u_nds = new System.Windows.Forms.RadioButton();
            this.u_normal = new System.Windows.Forms.RadioButton();
            this.u_treeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_treeValue
            // 
            resources.ApplyResources(this.u_treeValue, "u_treeValue");
            this.u_treeValue.Name = "u_treeValue";
            this.u_treeValue.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_nds
            // 
            resources.ApplyResources(this.u_nds, "u_nds");
            this.u_nds.Name = "u_nds";
            this.u_nds.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_normal
            // 
            this.u_normal.Checked = true;
            resources.ApplyResources(this.u_normal, "u_normal");
            this.u_normal.Name = "u_normal";
            this.u_normal.TabStop = true;
            this.u_normal.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_treeLabel
            // 
            resources.ApplyResources(this.u_treeLabel, "u_treeLabel");
            this.u_treeLabel.Name = "u_treeLabel";
            // 
            // AuthTypeCtrl
            // 
            this.Controls.Add(this.u_treeLabel);
            this.Controls.Add(this.u_treeValue);
            this.Controls.Add(this.u_nds);
            this.Controls.Add(this.u_normal);
            this.Name = "AuthTypeCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		/// <summary>
		/// Populate control from configuration
		/// </summary>
		/// <param name="config">Configuration</param>
        private void PopulateFromData(IWIConfiguration config)
        {
            IAuthenticationConfiguration c  = config.AuthenticationConfiguration;
            // Both radio buttons share a parent, so checking u_nds clears u_normal.
            u_nds.Checked   = c.ExplicitNDS.Enabled;
            // The tree name is loaded even when NDS is off, so it is kept if NDS is chosen later.
            u_treeValue.Text= c.ExplicitNDS.TreeName;
        }

        /// <summary>
        /// Populate control from a PN configuration.
        /// </summary>
        private void PopulateFromData(IPNAClientConfiguration clientConfig)
        {
            Obrotro.WI.Configuration.PNAClient.Authentication.ILogon logon = clientConfig.LogonConfig;
            // NDS shows as chosen if either prompt or single sign-on supports it. Only the prompt
            // setting is written back.
            u_nds.Checked = logon.Prompt.SupportNDS || logon.SingleSignOn.SupportNDS;
            u_treeValue.Text = logon.Prompt.NDSDefaultTree;
        }
        
        /// <summary>
        /// Update configuration from control
        /// </summary>
        /// <param name="config">Configuration</param>
		private void UpdateConfiguration(IWIConfiguration config)
		{
            IAuthenticationConfiguration c = config.AuthenticationConfiguration;
			// Only the chosen method's Enabled is set true; the other method's flag is not touched
			// here.
			if (u_normal.Checked)
				c.ExplicitUDP.Enabled = true;
			else
			{
				c.ExplicitNDS.Enabled	= true;
				// The tree name is saved untrimmed and only for NDS.
				c.ExplicitNDS.TreeName	= u_treeValue.Text;
			}
		}

        /// <summary>
        /// Updates the PN configuration from control
        /// </summary>
        /// <param name="clientConfig">The configuration</param>
        private void UpdateConfiguration(IPNAClientConfiguration clientConfig)
        {
            Obrotro.WI.Configuration.PNAClient.Authentication.ILogon logon = clientConfig.LogonConfig;
            // SupportNDS is written both ways, but the single sign-on setting is left alone.
            logon.Prompt.SupportNDS = u_nds.Checked;

            // The default tree is kept when NDS is off, so clearing the box then does not erase
            // it.
            if (u_nds.Checked)
            {
                logon.Prompt.NDSDefaultTree = u_treeValue.Text;
            }
        }

        /// <summary>
        /// Customize the accessibility properties that for some reason WinForms Designer can't handle.
        /// </summary>
        private void MaintainAccessibility()
        {
            // Controls with visible labels.
            u_treeValue.AccessibleName          = UIStringsHelper.TrimAccessibleName(this.u_treeLabel.Text);
        }
        #endregion
		#region UI interaction
		/// <summary>
		/// Automatically enable and diable controls based on user input
		/// </summary>
		private void PageDataChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();

			if (DataChanged != null)
				DataChanged(sender, e);
		}

		/// <summary>
		/// Update control enabled state
		/// </summary>
		private void UpdateControlStates()
		{
			// Runs only from change events, so the enabled states follow the last event raised.
			u_treeLabel.Enabled = u_nds.Checked;
			u_treeValue.Enabled = u_nds.Checked;
		}
		#endregion
	}
}
