/*
 * Lets the user choose between normal and NDS authentication, with an NDS tree name and an
 * embedded CredentialFormatCtrl, and moves these values between the form and either a WI
 * configuration or a PNA transaction. PopulateFromData reads the NDS settings, passes the same
 * transaction to the child control, then refreshes enabled states; UpdateConfiguration writes them
 * back, with the order depending on the branch. Changes from the radio buttons, the tree text box
 * and the child control all go through PageDataChanged, which refreshes enabled states and
 * re-raises DataChanged. ValidateInput rejects a blank tree name under NDS; UpdateConfiguration
 * does not check it.
 */
using System;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration;
using System.ComponentModel;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
	/// <summary>
    /// User controls that sets the authentication type (PN or legacy WI).
	/// </summary>
    public class AuthTypeCtrl45 : AuthTypeControl
	{
        #region Designer Fields
        private System.Windows.Forms.Label u_treeLabel;
        private System.Windows.Forms.TextBox u_treeValue;
        private System.Windows.Forms.RadioButton u_nds;
        private System.Windows.Forms.RadioButton u_normal;
        /// <summary>
        /// Child control for the credential format; it is enabled only while the normal option is
        /// checked, and its DataChanged is routed into PageDataChanged.
        /// </summary>
        private CredentialFormatCtrl u_CredentialFormatCtrl;
        private System.Windows.Forms.FlowLayoutPanel u_subPanel;
        /// <summary>
        /// Holds the normal button, the credential sub-panel, the NDS button and the tree-name
        /// panel in that order, so each option's details sit below it; both radio buttons share
        /// this parent, which makes them one exclusive group.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel u_mainPanel;
        private System.Windows.Forms.Panel u_treeNamePanel;

		private System.ComponentModel.Container components = null;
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
        public AuthTypeCtrl45()
		{
			InitializeComponent();

            // Runs after InitializeComponent because it reads the tree label text that the
            // resources have just applied.
            MaintainAccessibility();
		}

        /// <summary>
        /// Loads the values from the data configuration into the UI control.
        /// </summary>
        /// <param name="configTransaction">The configuration transaction.</param>
        public override void PopulateFromData(ITransaction configTransaction)
        {
            // A WI configuration is detected from the configuration object; anything else must be
            // a PNA transaction and is cast to one.
            if (configTransaction.Configuration is IWIConfiguration)
            {
                PopulateFromData((IWIConfiguration)configTransaction.Configuration);
            }
            else
            {
                PopulateFromData((IPNATransaction)configTransaction);
            }

            // Populate CredentialFormatCtrl
            // We assume that the configuration passed is correct for this control
            u_CredentialFormatCtrl.PopulateFromData(configTransaction);

            // Needed because assigning u_nds.Checked its current value raises no CheckedChanged,
            // so the enabled states would otherwise stay at their designer defaults.
            UpdateControlStates();
        }

        /// <summary>
        /// Validates the user input in the control.
        /// </summary>
        /// <returns> </returns>
        public override bool ValidateInput()
        {
            bool b = true;

            if (u_nds.Checked)
            {
                // Whitespace-only names count as empty; the normal option never requires a tree
                // name.
                if (UIStringsHelper.IsTrimmedEmpty(u_treeValue.Text))
                {
                    MessageBoxHelper.WarningBox("$ManageAuth_NDSTreeNameRequired");
                    // Only the NDS case can fail, and the warning has already been shown when
                    // false is returned.
                    b = false;
                }
            }

            return b;
        }

        /// <summary>
        /// Updates the configuration data with the value from the UI controls.
        /// </summary>
        /// <param name="transaction">The configuration transaction.</param>
        public override void UpdateConfiguration(ITransaction transaction)
        {
            Obrotro.WI.Configuration.PNAClient.Authentication.ILogon logon;

            // This branch tests the transaction type, whereas PopulateFromData tests whether the
            // configuration is a WI configuration.
            if (transaction is IPNATransaction)
            {
                // show NDS
                logon = ((IPNATransaction)transaction).ClientConfiguration.LogonConfig;
                // Only Prompt.SupportNDS is written, although PopulateFromData also reads
                // SingleSignOn.SupportNDS; the tree name is stored even when NDS is unchecked.
                logon.Prompt.SupportNDS = u_nds.Checked;
                logon.Prompt.NDSDefaultTree = u_treeValue.Text;

                // Update CredentialFormatCtrl
                u_CredentialFormatCtrl.UpdateConfiguration(transaction);
            }
            else
            {
                // Must update CredentialFormatCtrl first to populate the credentialFormat object
                u_CredentialFormatCtrl.UpdateConfiguration(transaction);

                // new DefaultAuthType selection page
                IExplicitNDSAuth explicitAuth = ((IWIConfiguration)transaction.Configuration).AuthenticationConfiguration.ExplicitNDS;
                // Enabled mirrors the NDS button, so choosing normal turns explicit NDS off; the
                // tree name is written in either case.
                explicitAuth.Enabled = u_nds.Checked;
                explicitAuth.TreeName = u_treeValue.Text;
            }
        }

		/// <summary>
		/// Is NDS currently used for authentication
		/// </summary>
        public override bool NDS { get { return u_nds.Checked; } }

        /// <summary>
        /// Gets the selected credential option which is in the control.
        /// </summary>
        public CredentialFormat SelectedCredentialFormat
        {
            // Reads the child control's current selection on each access.
            get { return u_CredentialFormatCtrl.SelectedCredentialFormat; }
        }
		#endregion

		#region Private
        /// <summary>
        /// Disposes of the control.
        /// </summary>
        /// <param name="disposing"></param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthTypeCtrl45));
            this.u_treeLabel = new System.Windows.Forms.Label();
            this.u_treeValue = new System.Windows.Forms.TextBox();
            this.u_nds = new System.Windows.Forms.RadioButton();
            this.u_normal = new System.Windows.Forms.RadioButton();
            this.u_CredentialFormatCtrl = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.CredentialFormatCtrl();
            this.u_subPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_mainPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_treeNamePanel = new System.Windows.Forms.Panel();
            this.u_subPanel.SuspendLayout();
            this.u_mainPanel.SuspendLayout();
            this.u_treeNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_treeLabel
            // 
            resources.ApplyResources(this.u_treeLabel, "u_treeLabel");
            this.u_treeLabel.Name = "u_treeLabel";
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
            // u_CredentialFormatCtrl
            // 
            resources.ApplyResources(this.u_CredentialFormatCtrl, "u_CredentialFormatCtrl");
            this.u_CredentialFormatCtrl.Name = "u_CredentialFormatCtrl";
            this.u_CredentialFormatCtrl.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_subPanel
            // 
            resources.ApplyResources(this.u_subPanel, "u_subPanel");
            this.u_subPanel.Controls.Add(this.u_CredentialFormatCtrl);
            this.u_subPanel.Name = "u_subPanel";
            // 
            // u_mainPanel
            // 
            resources.ApplyResources(this.u_mainPanel, "u_mainPanel");
            this.u_mainPanel.Controls.Add(this.u_normal);
            this.u_mainPanel.Controls.Add(this.u_subPanel);
            this.u_mainPanel.Controls.Add(this.u_nds);
            this.u_mainPanel.Controls.Add(this.u_treeNamePanel);
            this.u_mainPanel.Name = "u_mainPanel";
            // 
            // u_treeNamePanel
            // 
            this.u_treeNamePanel.Controls.Add(this.u_treeValue);
            this.u_treeNamePanel.Controls.Add(this.u_treeLabel);
            resources.ApplyResources(this.u_treeNamePanel, "u_treeNamePanel");
            this.u_treeNamePanel.Name = "u_treeNamePanel";
            // 
            // AuthTypeCtrl45
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_mainPanel);
            this.Name = "AuthTypeCtrl45";
            this.u_subPanel.ResumeLayout(false);
            this.u_mainPanel.ResumeLayout(false);
            this.u_mainPanel.PerformLayout();
            this.u_treeNamePanel.ResumeLayout(false);
            this.u_treeNamePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


		/// <summary>
		/// Populate control from configuration
		/// </summary>
		/// <param name="config">Configuration</param>
        private void PopulateFromData(IWIConfiguration config)
        {
            // Uses the IAuthenticationConfiguration45 view of the authentication configuration;
            // only its explicit NDS settings are read.
            IAuthenticationConfiguration45 c = config.AuthenticationConfiguration as IAuthenticationConfiguration45;
            u_nds.Checked = c.ExplicitNDS.Enabled;
            u_treeValue.Text = c.ExplicitNDS.TreeName;
        }

        /// <summary>
        /// Populate control from a PN configuration.
        /// </summary>
        private void PopulateFromData(IPNATransaction configTransaction)
        {
            Obrotro.WI.Configuration.PNAClient.Authentication.ILogon logon = configTransaction.ClientConfiguration.LogonConfig;
            // NDS counts as on if either the prompt or single sign-on supports it.
            u_nds.Checked = logon.Prompt.SupportNDS || logon.SingleSignOn.SupportNDS;
            u_treeValue.Text = logon.Prompt.NDSDefaultTree;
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
		/// Automatically enable and disable controls based on user input
		/// </summary>
		private void PageDataChanged(object sender, System.EventArgs e)
		{
			// Refreshes enabled states before listeners run, so DataChanged handlers see the
			// updated controls.
			UpdateControlStates();

			if (DataChanged != null)
				DataChanged(sender, e);
		}

        /// <summary>
        /// Update control enabled state
        /// </summary>
        private void UpdateControlStates()
        {
            u_treeLabel.Enabled = u_nds.Checked;
            u_treeValue.Enabled = u_nds.Checked;
            // The credential format applies only to the normal option, so it is disabled while NDS
            // is chosen.
            u_CredentialFormatCtrl.Enabled = u_normal.Checked;
        }
		#endregion
	}
}
