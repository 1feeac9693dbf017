using System;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
     /// <summary>
    /// This form has a list of farms and servers and content redirection and 
    /// fault tolerance.
    /// </summary>
    public class PNAManageFarmsForm42 : BasicForm
    {
        #region Private variables


        private IPNAConfiguration42 m_Configuration; 
        private PNAAdvancedSettingsForm42 m_AdvancedOptions;

        #endregion Private variables

    #region UI variable declarations
        private Obrotro.CMI.WIExt.WIForms.ManageFarms.ManageFarmsLeaf u_ManageFarmsLeaf;
        private AdvancedGroupBoxCtrl u_advancedGroupBoxCtrl;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
    #endregion UI variable declarations

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Constructors for use by Designer
        /// </summary>
        public PNAManageFarmsForm42()
        {
            // This constructor leaves m_Configuration and m_AdvancedOptions null. Closing with OK
            // and the advanced button both need the constructor that takes a configuration.
            InitializeComponent();
        }

        /// <summary>
        /// Constructors for use by ConfigsLeaf
        /// </summary>
        /// <param name="config">
        /// Configuration this form represents
        /// </param>
        public PNAManageFarmsForm42(string siteName, IConfiguration config) : this()
        {
            // The cast throws InvalidCastException when config is not an IPNAConfiguration42, so
            // this form accepts only that configuration type.
            m_Configuration = (IPNAConfiguration42)config;

            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
                               
            u_ManageFarmsLeaf.Configuration = config;
           
            IGlobalConfiguration globalConfig = config.GlobalConfig;

            bool enableCR = m_Configuration.EnableFileTypeAssociation;

            bool UseConnPool = globalConfig.SocketPooling;
            int UseRetries = globalConfig.NetworkRetries;
            int UseTimeout = globalConfig.NetworkTimeout;

            // The advanced form is built once from the current global settings and reused on every
            // click. Note the argument order: timeout comes before retries.
            m_AdvancedOptions = new PNAAdvancedSettingsForm42(enableCR, UseConnPool, UseTimeout, UseRetries);

            // own the advanced options form for modality
            AddOwnedForm(m_AdvancedOptions);

            u_advancedGroupBoxCtrl.SetAssistiveText(true, config.Version, config.Type);

        }


        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region UI code - PNAManageFarmsForm42 
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAManageFarmsForm42));
            this.u_ManageFarmsLeaf = new Obrotro.CMI.WIExt.WIForms.ManageFarms.ManageFarmsLeaf();
            this.u_advancedGroupBoxCtrl = new Obrotro.CMI.WIExt.WIForms.ManageFarms.AdvancedGroupBoxCtrl();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // u_bottomPanel
            //
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            //
            // u_ManageFarmsLeaf
            //
            resources.ApplyResources(this.u_ManageFarmsLeaf, "u_ManageFarmsLeaf");
            this.u_ManageFarmsLeaf.Name = "u_ManageFarmsLeaf";
            //
            // u_advancedGroupBoxCtrl
            //
            resources.ApplyResources(this.u_advancedGroupBoxCtrl, "u_advancedGroupBoxCtrl");
            this.u_advancedGroupBoxCtrl.Name = "u_advancedGroupBoxCtrl";
            this.u_advancedGroupBoxCtrl.AdvancedButtonClick += new System.EventHandler(this.u_advancedGroupBoxCtrl_AdvancedButtonCallback);
            //
            // u_flowLayoutPanel
            //
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.Controls.Add(this.u_ManageFarmsLeaf);
            this.u_flowLayoutPanel.Controls.Add(this.u_advancedGroupBoxCtrl);
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            //
            // $this
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.manageFarms);
            this.Name = "PNAManageFarmsForm42";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
		#endregion UI code - PNAManageFarmsForm42 
    #endregion Windows Form Designer generated code

        #region Protected methods


        /// <summary>
        /// Validates the name and paths entered by the user.
        /// </summary>
        /// <returns>
        /// Returns true when all entries are valid otherwise returns false.
        /// </returns>
        protected bool ValidateInput()
        {
            return u_ManageFarmsLeaf.ValidateInput();
        }


        /// <summary>
        /// Update the configuration with IPNAConfiguration from UI.
        /// </summary>
        protected void UpdateConfiguration()
        {
            u_ManageFarmsLeaf.UpdateConfiguration();

            IGlobalConfiguration globalConfig = m_Configuration.GlobalConfig;
            
            // Socket pooling, retries and timeout are global settings, so they change every
            // configuration that shares this GlobalConfig.
            globalConfig.SocketPooling = m_AdvancedOptions.UseSocketPooling;
            globalConfig.NetworkRetries = m_AdvancedOptions.RetryCount;
            globalConfig.NetworkTimeout = m_AdvancedOptions.TimeoutPeriod;

            m_Configuration.EnableFileTypeAssociation = m_AdvancedOptions.EnableContentRedirection;
        }
        #endregion


        /// <summary>
        /// Overrides the behaviour of Close button.
        /// </summary>
        /// <param name="e">
        /// e contains the event for OnClosing.
        /// </param>
        /// <remarks>Closing is done either by Close button or by the Application menu.</remarks>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only an OK close validates and writes back. Any other close leaves the configuration
            // untouched, including changes made in the advanced dialog.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                bool bOkToClose = ValidateInput();
                // Cancelling the close keeps the dialog open so the user can correct the entries.
                e.Cancel = !bOkToClose;

                if(bOkToClose)
                {
                    UpdateConfiguration();
                }
            }
            base.OnClosing(e);
        }


        private void u_advancedGroupBoxCtrl_AdvancedButtonCallback(object sender, EventArgs e)
        {
            // The dialog result is not checked here. Its values are read back only in
            // UpdateConfiguration, when this form closes with OK.
            m_AdvancedOptions.ShowDialog();
        }

    }
   
}
