/*
 * A dialog that edits a site's workspace control settings: an enable box, the embedded reconnect
 * options, and two log-off boxes. The two-argument constructor stores the configuration, adds the
 * site name to the title and fills the controls. Closing with OK writes every choice back into
 * that same configuration object. Clearing the enable box disables everything beneath it and hides
 * the warning.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Forms.Wizard;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration.Client;

namespace Obrotro.CMI.WIExt.WIForms.WorkspaceCtrl
{
    public class WorkspaceCtrlForm : BasicForm
    {
        /// <summary>
        /// Set only by the two-argument constructor, and read and written in place by every
        /// populate and update step.
        /// </summary>
        private IWIConfiguration m_config;

        private IconMessage u_warning;

        private ReconnectOptions u_reconnectOptions;
        private System.Windows.Forms.CheckBox u_enableWorkspaceCtrl;
        private System.Windows.Forms.Panel u_bodyPanel;
        private System.Windows.Forms.GroupBox u_logOffGroup;
        private System.Windows.Forms.CheckBox u_logoffCustomise;
        private System.Windows.Forms.CheckBox u_logoffAll;
        private System.ComponentModel.IContainer components = null;

        public WorkspaceCtrlForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() builds the controls before PopulateFromData touches them.
        /// </summary>
        public WorkspaceCtrlForm(string siteName, IWIConfiguration siteConfig) : this()
        {
            m_config = siteConfig;

            this.FormTitle = UIStringsHelper.CreateWindowTitle(this.FormTitle, siteName);

            PopulateFromData();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceCtrlForm));
            this.u_warning = new IconMessage();
            this.u_reconnectOptions = new ReconnectOptions();
            this.u_enableWorkspaceCtrl = new System.Windows.Forms.CheckBox();
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_logOffGroup = new System.Windows.Forms.GroupBox();
            this.u_logoffCustomise = new System.Windows.Forms.CheckBox();
            this.u_logoffAll = new System.Windows.Forms.CheckBox();
            this.u_bodyPanel.SuspendLayout();
            this.u_logOffGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_warning
            // 
            resources.ApplyResources(this.u_warning, "u_warning");
            this.u_warning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_warning.Name = "u_warning";
            // 
            // u_reconnectOptions
            // 
            resources.ApplyResources(this.u_reconnectOptions, "u_reconnectOptions");
            this.u_reconnectOptions.Name = "u_reconnectOptions";
            // 
            // u_enableWorkspaceCtrl
            // 
            this.u_enableWorkspaceCtrl.Checked = true;
            this.u_enableWorkspaceCtrl.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_enableWorkspaceCtrl, "u_enableWorkspaceCtrl");
            this.u_enableWorkspaceCtrl.Name = "u_enableWorkspaceCtrl";
            this.u_enableWorkspaceCtrl.CheckedChanged += new System.EventHandler(this.u_enableWorkspaceCtrl_CheckedChanged);
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_logOffGroup);
            this.u_bodyPanel.Controls.Add(this.u_enableWorkspaceCtrl);
            this.u_bodyPanel.Controls.Add(this.u_reconnectOptions);
            this.u_bodyPanel.Controls.Add(this.u_warning);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_logOffGroup
            // 
            this.u_logOffGroup.Controls.Add(this.u_logoffCustomise);
            this.u_logOffGroup.Controls.Add(this.u_logoffAll);
            resources.ApplyResources(this.u_logOffGroup, "u_logOffGroup");
            this.u_logOffGroup.Name = "u_logOffGroup";
            this.u_logOffGroup.TabStop = false;
            // 
            // u_logoffCustomise
            // 
            this.u_logoffCustomise.Checked = true;
            this.u_logoffCustomise.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_logoffCustomise, "u_logoffCustomise");
            this.u_logoffCustomise.Name = "u_logoffCustomise";
            // 
            // u_logoffAll
            // 
            this.u_logoffAll.Checked = true;
            this.u_logoffAll.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_logoffAll, "u_logoffAll");
            this.u_logoffAll.Name = "u_logoffAll";
            // 
            // WorkspaceCtrlForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.workspaceControl);
            this.Name = "WorkspaceCtrlForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_logOffGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion 

        /// <summary>
        /// UpdateControlsState is called explicitly, because setting the enable box raises
        /// CheckedChanged only when its value actually changes.
        /// </summary>
        private void PopulateFromData()
        {
            u_enableWorkspaceCtrl.Checked = WorkspaceCtrlConfig.Enabled;
            u_reconnectOptions.PopulateFromData(m_config);
            u_logoffAll.Checked = WorkspaceCtrlConfig.LogOffAppsEnabled;
            u_logoffCustomise.Checked = WorkspaceCtrlConfig.AllowCustomizeLogOff;

            UpdateControlsState();
        }

        private bool ValidateInput()
        {
            return true;
        }

        private void UpdateConfiguration()
        {
            // update workspace ctrl
            WorkspaceCtrlConfig.Enabled = u_enableWorkspaceCtrl.Checked;
            u_reconnectOptions.UpdateConfiguration(m_config);
            WorkspaceCtrlConfig.LogOffAppsEnabled = u_logoffAll.Checked;
            WorkspaceCtrlConfig.AllowCustomizeLogOff = u_logoffCustomise.Checked;
        }

        private void UpdateControlsState()
        {
            bool enableWSCtrl = u_enableWorkspaceCtrl.Checked;
            u_reconnectOptions.Enabled = enableWSCtrl;
            u_logOffGroup.Enabled = enableWSCtrl;
            // The log-off customise box also needs the site to allow customized settings, the same
            // rule the reconnect options apply to their customise boxes.
            u_logoffCustomise.Enabled = enableWSCtrl && m_config.AllowCustomizeSettings;

            // whether wsc iis setting is missing warning icon should displayed 
            bool showWarning = (ClientConnectionConfig != null) && enableWSCtrl && !ClientConnectionConfig.OverrideIcaClientname;

            u_warning.Visible = showWarning;
        }

        private IWorkspaceControlConfiguration WorkspaceCtrlConfig
        {
            get { return m_config.WorkspaceControlConfiguration; }
        }
   
        /// <summary>
        /// Returns null when the client connection configuration is not an
        /// IClientConnectionConfiguration45. UpdateControlsState treats that null as no warning.
        /// </summary>
        private IClientConnectionConfiguration45 ClientConnectionConfig
        {
            get
            {
                IRemoteClientDeploymentConfiguration rcdConfig = m_config.ApplicationDeployment.RemoteClientDeploymentConfiguration;

                return rcdConfig.ClientConnectionConfiguration as IClientConnectionConfiguration45;
            }
        }

        private void u_enableWorkspaceCtrl_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        /// <summary>
        /// Only an OK close validates and saves. ValidateInput returns true unconditionally, so OK
        /// always writes the controls back. Any other close leaves the configuration unchanged.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                bool result = ValidateInput();
                e.Cancel = !result;

                if (result)
                {
                    this.UpdateConfiguration();
                }
            }

            base.OnClosing(e);
        }
	}
}
