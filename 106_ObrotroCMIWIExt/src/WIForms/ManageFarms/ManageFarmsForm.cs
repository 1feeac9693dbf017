/*
 * Hosts the dialog that edits one site's farm list and global network settings, adjusting the
 * advanced options to the configuration's authentication point. The two-argument constructor keeps
 * the configuration and gives it to a ManageFarmsLeaf, which fills its list. It also builds an
 * owned AdvancedSettingsForm from the global socket pooling, retry and timeout values, and
 * ShowSocketPooling decides the form's extra flag. The authentication point is read only for
 * configurations at version 4.5 or later; older ones are treated as having none. On an OK close,
 * input is validated through the leaf and, if it passes, the farms and advanced values are written
 * back.
 */
using System;
using Obrotro.WinFormsControls;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// Summary description for ManageFarms form.
    /// </summary>
    public class ManageFarmsForm : BasicForm
    {
        #region Data Members

        #region Form Members
        /// <summary>
        /// The whole configuration from the constructor; UpdateConfiguration reads its GlobalConfig
        /// when the dialog is accepted.
        /// </summary>
        private IConfiguration m_Configuration;
        private AdvancedSettingsForm m_AdvancedOptions;
        #endregion
        #region UI Controls
        private ManageFarmsLeaf u_ManageFarmsLeaf;
        private AdvancedGroupBoxCtrl u_advancedGroupBoxCtrl;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
        private System.ComponentModel.IContainer components;
        #endregion

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// default constructor
        /// </summary>
        public ManageFarmsForm()
        {
            // This must be called first
            InitializeComponent();
        }

        public ManageFarmsForm(string siteName, IConfiguration config) : this()
        {
            m_Configuration = config;

            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

            // check if we shall show the socket pooling checkbox
            bool showSocketPooling = ShowSocketPooling(config);

            // populate the form
            u_ManageFarmsLeaf.Configuration = config;

            IGlobalConfiguration globalConfig = config.GlobalConfig;
            bool useSocketPooling = globalConfig.SocketPooling;
            int retryCount = globalConfig.NetworkRetries;
            int timeoutPeriod = globalConfig.NetworkTimeout;
            // Unlike the MCM form, this passes the socket pooling visibility flag as a fourth
            // argument.
            m_AdvancedOptions =
                new AdvancedSettingsForm(useSocketPooling, timeoutPeriod, retryCount, showSocketPooling);
            AddOwnedForm(m_AdvancedOptions);

            // The ADFS check supplies the first argument, alongside the configuration's version
            // and type.
            this.u_advancedGroupBoxCtrl.SetAssistiveText(IsADFS(config), config.Version, config.Type);
        }

        /// <summary>
        /// Should we show the socketpooling checkbox
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        private bool ShowSocketPooling(IConfiguration config)
        {
            // Examples: a pre-4.5 configuration has a null point and returns true; an ADFS,
            // third-party or web server point returns false; any other point type returns true.
            IAuthPoint authPoint = GetAuthenticationPoint(config);

            if (authPoint == null)
            {
                return true;
            }

            if (IsADFS(config)
                || (authPoint is IAuthPoint3rdParty)
                || (authPoint is IAuthPointWebServer)) 
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether the given config has ADFS authentication type set
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        private bool IsADFS(IConfiguration config)
        {
            // A null point, as for versions before 4.5, is not IAuthPointADFS, so the result is
            // false.
            IAuthPoint authPoint = GetAuthenticationPoint(config);

            return authPoint is IAuthPointADFS;
        }

        /// <summary>
        /// Return auth point configuration.
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        private IAuthPoint GetAuthenticationPoint(IConfiguration config)
        {
            // Only configurations at 4.5 or later supply a point. Anything older returns null,
            // which makes ShowSocketPooling return true and IsADFS return false.
            if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                // Both casts assume a configuration at this version implements IWIConfiguration45
                // and that its authentication configuration implements
                // IAuthenticationConfiguration45; if not, an InvalidCastException is thrown.
                IAuthenticationConfiguration45 authCfg45 = (IAuthenticationConfiguration45)((IWIConfiguration45)config).AuthenticationConfiguration;
                return authCfg45.AuthPoint;
            }
            return null;
        }

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing"></param>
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

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageFarmsForm));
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
            // ManageFarmsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.manageFarms);
            this.Name = "ManageFarmsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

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
            valid = u_ManageFarmsLeaf.ValidateInput();

            return valid;
        }

        /// <summary>
        /// Update the configuration in memory.  
        /// This is done only when all input is valid.
        /// No error checking is done in this function.
        /// </summary>
        protected void UpdateConfiguration()
        {
            // The farms are written first; the three network values are then copied from the
            // advanced dialog into the global settings.
            u_ManageFarmsLeaf.UpdateConfiguration();

            IGlobalConfiguration globalConfig = m_Configuration.GlobalConfig;
            globalConfig.SocketPooling = m_AdvancedOptions.UseSocketPooling;
            globalConfig.NetworkRetries = m_AdvancedOptions.RetryCount;
            globalConfig.NetworkTimeout = m_AdvancedOptions.TimeoutPeriod;
        }
		#endregion

        #region Event Handlers
		/// <summary>
		/// Only an OK result validates. When the leaf rejects the input, e.Cancel keeps the dialog
		/// open, and closing any other way writes nothing to the configuration.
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
        /// <summary>
        /// Each click shows the same owned advanced dialog instance modally.
        /// </summary>
        private void u_advancedGroupBoxCtrl_AdvancedButtonCallback(object sender, EventArgs e)
        {
            this.m_AdvancedOptions.ShowDialog();
        }
        #endregion
    }
}
