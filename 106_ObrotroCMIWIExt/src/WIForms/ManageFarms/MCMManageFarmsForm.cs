/*
 * Hosts the dialog that edits one site's farm list along with its global network settings. The
 * two-argument constructor hands the configuration to an MCMManageFarmsLeaf, which fills its list.
 * It also builds an owned AdvancedSettingsForm seeded from the global socket pooling, retry and
 * timeout values, and that form is shown whenever the advanced group box raises its button event.
 * Nothing is written back until the dialog closes with OK. OnClosing then validates through the
 * leaf and keeps the dialog open if validation fails; otherwise it stores the farm list and copies
 * the advanced values into the global configuration.
 */
using System;
using Obrotro.WinFormsControls;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// Summary description for ManageFarms form.
    /// </summary>
    public class MCMManageFarmsForm : BasicForm
    {
        #region Data Members

        #region Form Members
        /// <summary>
        /// Set only by the two-argument constructor, from the configuration's GlobalConfig;
        /// UpdateConfiguration writes the advanced values into it.
        /// </summary>
        private IGlobalConfiguration m_GlobalConfig;
        private AdvancedSettingsForm m_AdvancedOptions;
        #endregion
        #region UI Controls
        private MCMManageFarmsLeaf u_mcmManageFarmsLeaf;
        private AdvancedGroupBoxCtrl u_advancedGroupBoxCtrl;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
        private System.ComponentModel.IContainer components;
        #endregion

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// default constructor
        /// </summary>
        public MCMManageFarmsForm()
        {
            // This must be called first
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor first so the designer controls exist before the title,
        /// leaf and advanced dialog are set up.
        /// </summary>
        public MCMManageFarmsForm(string siteName, IConfiguration config) : this()
        {
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            m_GlobalConfig = config.GlobalConfig;

            // populate the form
            u_mcmManageFarmsLeaf.Configuration = config;

            bool useSocketPooling = m_GlobalConfig.SocketPooling;
            int retryCount = m_GlobalConfig.NetworkRetries;
            int timeoutPeriod = m_GlobalConfig.NetworkTimeout;
            // The arguments go in the order pooling, timeout, retries, which differs from the
            // order the values are read above.
            m_AdvancedOptions = new AdvancedSettingsForm(useSocketPooling, timeoutPeriod, retryCount);
            AddOwnedForm(m_AdvancedOptions);

            // Always passes true as the first argument, whereas ManageFarmsForm passes the result
            // of its ADFS check.
            this.u_advancedGroupBoxCtrl.SetAssistiveText(true, config.Version, config.Type);
        }
        #endregion

        #region Helper Funcs
		
        /// <summary>
        /// Validate the input before accepting the change
        /// </summary>
        /// <returns></returns>
        protected bool ValidateInput()
        {
            bool valid = true;
            valid = u_mcmManageFarmsLeaf.ValidateInput();

            return valid;
        }

        /// <summary>
        /// Update the configuration in memory.  
        /// This is done only when all input is valid.
        /// No error checking is done in this function.
        /// </summary>
        protected void UpdateConfiguration()
        {
            // The leaf writes the farm list first; the three global network settings are then
            // taken from the advanced dialog.
            u_mcmManageFarmsLeaf.UpdateConfiguration();
            
            m_GlobalConfig.SocketPooling = m_AdvancedOptions.UseSocketPooling;
            m_GlobalConfig.NetworkRetries = m_AdvancedOptions.RetryCount;
            m_GlobalConfig.NetworkTimeout = m_AdvancedOptions.TimeoutPeriod;
        }
		#endregion

        #region Event Handlers
		/// <summary>
		/// Only an OK result triggers validation. Setting e.Cancel when the leaf rejects the input
		/// keeps the dialog open so the user can correct it, and closing with any other result
		/// writes nothing to the configuration.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				// validate input
				bool valid = ValidateInput();
				// treat the change as a cancel if the data is invalid
				e.Cancel = !valid;
				if (valid)
				{
					// store the changes
					UpdateConfiguration();
				}
			}
			base.OnClosing(e);
		}
        #endregion

		#region Clean up resources
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MCMManageFarmsForm));
            this.u_mcmManageFarmsLeaf = new Obrotro.CMI.WIExt.WIForms.ManageFarms.MCMManageFarmsLeaf();
            this.u_advancedGroupBoxCtrl = new Obrotro.CMI.WIExt.WIForms.ManageFarms.AdvancedGroupBoxCtrl();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_mcmManageFarmsLeaf
            // 
            resources.ApplyResources(this.u_mcmManageFarmsLeaf, "u_mcmManageFarmsLeaf");
            this.u_mcmManageFarmsLeaf.Name = "u_mcmManageFarmsLeaf";
            // 
            // u_advancedGroupBoxCtrl
            // 
            resources.ApplyResources(this.u_advancedGroupBoxCtrl, "u_advancedGroupBoxCtrl");
            this.u_advancedGroupBoxCtrl.Name = "u_advancedGroupBoxCtrl";
            this.u_advancedGroupBoxCtrl.AdvancedButtonClick += new System.EventHandler(this.u_advancedGroupBoxCtrl_AdvancedButtonClick);
            // 
            // u_flowLayoutPanel
            // 
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.Controls.Add(this.u_mcmManageFarmsLeaf);
            this.u_flowLayoutPanel.Controls.Add(this.u_advancedGroupBoxCtrl);
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            // 
            // MCMManageFarmsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.manageFarms);
            this.Name = "MCMManageFarmsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private void u_AdvancedButton_Click(object sender, EventArgs e)
        {
            this.m_AdvancedOptions.ShowDialog();
        }
        /// <summary>
        /// Wired to the group box in InitializeComponent; each click shows the same owned
        /// AdvancedSettingsForm instance modally.
        /// </summary>
        private void u_advancedGroupBoxCtrl_AdvancedButtonClick(object sender, EventArgs e)
        {
            this.m_AdvancedOptions.ShowDialog();
        }
    }
}
