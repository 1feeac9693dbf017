/*
 * A user control for two reconnect settings, one at login and one for the reconnect button, each
 * with an enable box, an all-sessions or disconnected-only radio pair, and a customise box.
 * Callers fill it with a PopulateFromData overload, for either a site or a client reconnect
 * object, and read it back with the matching UpdateConfiguration overload. Every check change
 * refreshes which controls are enabled and then notifies updateApplyButton subscribers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.Forms;

namespace Obrotro.CMI.WIExt.WIForms.WorkspaceCtrl
{
    public class ReconnectOptions : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Decides whether the customise boxes can be used. It stays false until PopulateFromData
        /// runs, so an unpopulated control shows both customise boxes disabled.
        /// </summary>
        private bool m_allowCustom;
        private System.Windows.Forms.GroupBox u_reconnectAtLoginGroup;
        private System.Windows.Forms.Panel u_atLoginPanel;
        private System.Windows.Forms.RadioButton u_atLoginDisconnect;
        private System.Windows.Forms.RadioButton u_atLoginAll;
        private System.Windows.Forms.CheckBox u_atLoginCustomise;
        private System.Windows.Forms.CheckBox u_atLogin;
        private System.Windows.Forms.GroupBox u_ReconnectButtonGroup;
        private System.Windows.Forms.Panel u_afterLoginPanel;
        private System.Windows.Forms.RadioButton u_afterLoginAll;
        private System.Windows.Forms.RadioButton u_afterLoginDisconnect;
        private System.Windows.Forms.CheckBox u_afterLoginCustomise;
        private System.Windows.Forms.CheckBox u_afterLogin;
        private System.ComponentModel.Container components = null;

        public ReconnectOptions()
        {
            InitializeComponent();
        }

        public delegate void ControlsDataChanged (Object sender, EventArgs e);
        private ReconnectOptions.ControlsDataChanged bo;
        /// <summary>
        /// Handlers are kept in the private delegate bo, which PageDataChanged invokes after each
        /// check change.
        /// </summary>
        public event ReconnectOptions.ControlsDataChanged updateApplyButton
        {
            add {
                bo += value;
            }
            remove {
                bo -= value;
            }
        }

        /// <summary>
        /// For a site, AllowCustomizeSettings on the site configuration decides whether the
        /// customise boxes are usable.
        /// </summary>
        public void PopulateFromData(IWIConfiguration siteConfig)
        {
            IWorkspaceControlConfiguration wsCtrlConfig = siteConfig.WorkspaceControlConfiguration;

            PopulateReconnectStatus(wsCtrlConfig.ReconnectAtLogin, wsCtrlConfig.ReconnectButton);
            PopulateCustomiseStatus(wsCtrlConfig.AllowCustomizeReconnectAtLogin, wsCtrlConfig.AllowCustomizeReconnectButton);

            m_allowCustom = siteConfig.AllowCustomizeSettings;
        }

        /// <summary>
        /// For a client, each option and its Modifiable flag come from FromLogon and FromButton,
        /// and customising is always allowed.
        /// </summary>
        public void PopulateFromData(IReconnect clientConfig)
        {
            PopulateReconnectStatus(clientConfig.FromLogon.Value, clientConfig.FromButton.Value);
            PopulateCustomiseStatus(clientConfig.FromLogon.Modifiable, clientConfig.FromButton.Modifiable);

            // the client always allows customization
            m_allowCustom = true;
        }

        /// <summary>
        /// An option other than DoNotReconnect checks the enable box and selects the matching
        /// radio. DoNotReconnect clears the box and resets the pair to All. For example,
        /// ReconnectDisconnectedOnly checks the enable box and selects Disconnect.
        /// </summary>
        private void PopulateReconnectStatus(ReconnectOption configAtLogin, ReconnectOption configAfterLogin)
        {
            u_atLogin.Checked = (configAtLogin != ReconnectOption.DoNotReconnect);
            if (u_atLogin.Checked)
            {
                u_atLoginAll.Checked = (configAtLogin == ReconnectOption.ReconnectAllSessions);
                u_atLoginDisconnect.Checked = (configAtLogin == ReconnectOption.ReconnectDisconnectedOnly);
            }
            else
            {
                u_atLoginAll.Checked = true;
            }

            u_afterLogin.Checked = (configAfterLogin != ReconnectOption.DoNotReconnect);
            if (u_afterLogin.Checked)
            {
                u_afterLoginAll.Checked = (configAfterLogin == ReconnectOption.ReconnectAllSessions);
                u_afterLoginDisconnect.Checked = (configAfterLogin == ReconnectOption.ReconnectDisconnectedOnly);
            }
            else
            {
                u_afterLoginAll.Checked = true;
            }
        }

        private void PopulateCustomiseStatus(bool atLogin, bool afterLogin)
        {
            u_atLoginCustomise.Checked = atLogin;
            u_afterLoginCustomise.Checked = afterLogin;
        }

        public void UpdateConfiguration (IWIConfiguration siteConfig)
        {
            IWorkspaceControlConfiguration wsCtrlConfig = siteConfig.WorkspaceControlConfiguration;

            wsCtrlConfig.ReconnectAtLogin = ReconnectStatus(u_atLogin.Checked, u_atLoginAll.Checked);
            wsCtrlConfig.AllowCustomizeReconnectAtLogin = u_atLoginCustomise.Checked;

            wsCtrlConfig.ReconnectButton = ReconnectStatus(u_afterLogin.Checked, u_afterLoginAll.Checked);
            wsCtrlConfig.AllowCustomizeReconnectButton = u_afterLoginCustomise.Checked;
        }

        /// <summary>
        /// Modifiable follows the customise box, and ForceDefault is always set to its opposite.
        /// </summary>
        public void UpdateConfiguration(IReconnect clientConfig)
        {
            IUserSettableReconnectOption fromLogon = clientConfig.FromLogon;
            fromLogon.Value = ReconnectStatus(u_atLogin.Checked, u_atLoginAll.Checked);
            fromLogon.Modifiable = u_atLoginCustomise.Checked;
            fromLogon.ForceDefault = !u_atLoginCustomise.Checked;

            IUserSettableReconnectOption fromButton = clientConfig.FromButton;
            fromButton.Value = ReconnectStatus(u_afterLogin.Checked, u_afterLoginAll.Checked);
            fromButton.Modifiable = u_afterLoginCustomise.Checked;
            fromButton.ForceDefault = !u_afterLoginCustomise.Checked;
        }

        /// <summary>
        /// Enable off gives DoNotReconnect whatever the radios show. Enable on gives
        /// ReconnectAllSessions when All is selected and ReconnectDisconnectedOnly otherwise. Only
        /// the All radio is read.
        /// </summary>
        private ReconnectOption ReconnectStatus(bool enableReconnect, bool enableAllSessions)
        {
            ReconnectOption reconnectOp;
            if (enableReconnect)
                reconnectOp = (enableAllSessions) ? ReconnectOption.ReconnectAllSessions : ReconnectOption.ReconnectDisconnectedOnly;
            else
                reconnectOp = ReconnectOption.DoNotReconnect;
            return reconnectOp;
        }

        #region Component Designer generated code
        /// <summary> Clean up any resources being used.</summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// All four check boxes and both All radios start checked, and every check box and radio is
		/// wired to PageDataChanged.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReconnectOptions));
            this.u_reconnectAtLoginGroup = new System.Windows.Forms.GroupBox();
            this.u_atLoginPanel = new System.Windows.Forms.Panel();
            this.u_atLoginDisconnect = new System.Windows.Forms.RadioButton();
            this.u_atLoginAll = new System.Windows.Forms.RadioButton();
            this.u_atLoginCustomise = new System.Windows.Forms.CheckBox();
            this.u_atLogin = new System.Windows.Forms.CheckBox();
            this.u_ReconnectButtonGroup = new System.Windows.Forms.GroupBox();
            this.u_afterLoginPanel = new System.Windows.Forms.Panel();
            this.u_afterLoginAll = new System.Windows.Forms.RadioButton();
            this.u_afterLoginDisconnect = new System.Windows.Forms.RadioButton();
            this.u_afterLoginCustomise = new System.Windows.Forms.CheckBox();
            this.u_afterLogin = new System.Windows.Forms.CheckBox();
            this.u_reconnectAtLoginGroup.SuspendLayout();
            this.u_atLoginPanel.SuspendLayout();
            this.u_ReconnectButtonGroup.SuspendLayout();
            this.u_afterLoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_reconnectAtLoginGroup
            // 
            resources.ApplyResources(this.u_reconnectAtLoginGroup, "u_reconnectAtLoginGroup");
            this.u_reconnectAtLoginGroup.Controls.Add(this.u_atLoginPanel);
            this.u_reconnectAtLoginGroup.Controls.Add(this.u_atLoginCustomise);
            this.u_reconnectAtLoginGroup.Controls.Add(this.u_atLogin);
            this.u_reconnectAtLoginGroup.Name = "u_reconnectAtLoginGroup";
            this.u_reconnectAtLoginGroup.TabStop = false;
            // 
            // u_atLoginPanel
            // 
            this.u_atLoginPanel.Controls.Add(this.u_atLoginDisconnect);
            this.u_atLoginPanel.Controls.Add(this.u_atLoginAll);
            resources.ApplyResources(this.u_atLoginPanel, "u_atLoginPanel");
            this.u_atLoginPanel.Name = "u_atLoginPanel";
            // 
            // u_atLoginDisconnect
            // 
            resources.ApplyResources(this.u_atLoginDisconnect, "u_atLoginDisconnect");
            this.u_atLoginDisconnect.Name = "u_atLoginDisconnect";
            this.u_atLoginDisconnect.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_atLoginAll
            // 
            this.u_atLoginAll.Checked = true;
            resources.ApplyResources(this.u_atLoginAll, "u_atLoginAll");
            this.u_atLoginAll.Name = "u_atLoginAll";
            this.u_atLoginAll.TabStop = true;
            this.u_atLoginAll.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_atLoginCustomise
            // 
            this.u_atLoginCustomise.Checked = true;
            this.u_atLoginCustomise.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_atLoginCustomise, "u_atLoginCustomise");
            this.u_atLoginCustomise.Name = "u_atLoginCustomise";
            this.u_atLoginCustomise.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_atLogin
            // 
            this.u_atLogin.Checked = true;
            this.u_atLogin.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_atLogin, "u_atLogin");
            this.u_atLogin.Name = "u_atLogin";
            this.u_atLogin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReconnectButtonGroup
            // 
            resources.ApplyResources(this.u_ReconnectButtonGroup, "u_ReconnectButtonGroup");
            this.u_ReconnectButtonGroup.Controls.Add(this.u_afterLoginPanel);
            this.u_ReconnectButtonGroup.Controls.Add(this.u_afterLoginCustomise);
            this.u_ReconnectButtonGroup.Controls.Add(this.u_afterLogin);
            this.u_ReconnectButtonGroup.Name = "u_ReconnectButtonGroup";
            this.u_ReconnectButtonGroup.TabStop = false;
            // 
            // u_afterLoginPanel
            // 
            this.u_afterLoginPanel.Controls.Add(this.u_afterLoginAll);
            this.u_afterLoginPanel.Controls.Add(this.u_afterLoginDisconnect);
            resources.ApplyResources(this.u_afterLoginPanel, "u_afterLoginPanel");
            this.u_afterLoginPanel.Name = "u_afterLoginPanel";
            // 
            // u_afterLoginAll
            // 
            this.u_afterLoginAll.Checked = true;
            resources.ApplyResources(this.u_afterLoginAll, "u_afterLoginAll");
            this.u_afterLoginAll.Name = "u_afterLoginAll";
            this.u_afterLoginAll.TabStop = true;
            this.u_afterLoginAll.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_afterLoginDisconnect
            // 
            resources.ApplyResources(this.u_afterLoginDisconnect, "u_afterLoginDisconnect");
            this.u_afterLoginDisconnect.Name = "u_afterLoginDisconnect";
            this.u_afterLoginDisconnect.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_afterLoginCustomise
            // 
            this.u_afterLoginCustomise.Checked = true;
            this.u_afterLoginCustomise.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_afterLoginCustomise, "u_afterLoginCustomise");
            this.u_afterLoginCustomise.Name = "u_afterLoginCustomise";
            this.u_afterLoginCustomise.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_afterLogin
            // 
            this.u_afterLogin.Checked = true;
            this.u_afterLogin.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_afterLogin, "u_afterLogin");
            this.u_afterLogin.Name = "u_afterLogin";
            this.u_afterLogin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // ReconnectOptions
            // 
            this.Controls.Add(this.u_ReconnectButtonGroup);
            this.Controls.Add(this.u_reconnectAtLoginGroup);
            this.Name = "ReconnectOptions";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ReconnectOptions_Load);
            this.u_reconnectAtLoginGroup.ResumeLayout(false);
            this.u_atLoginPanel.ResumeLayout(false);
            this.u_ReconnectButtonGroup.ResumeLayout(false);
            this.u_afterLoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// A radio pair is enabled only while its enable box is checked. The customise boxes follow
        /// m_allowCustom.
        /// </summary>
        private void UpdateControlsState()
        {

            u_atLoginAll.Enabled = u_atLogin.Checked;
            u_atLoginDisconnect.Enabled = u_atLogin.Checked;

            u_afterLoginAll.Enabled = u_afterLogin.Checked;
            u_afterLoginDisconnect.Enabled = u_afterLogin.Checked;

            u_atLoginCustomise.Enabled = m_allowCustom;
            u_afterLoginCustomise.Enabled = m_allowCustom;
        }

        /// <summary>
        /// Applies the enable rules on load, because populating raises no CheckedChanged when it
        /// leaves a check state unchanged.
        /// </summary>
        private void ReconnectOptions_Load(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        /// <summary>
        /// A radio switch fires this for both radios in the pair, so subscribers can be called
        /// twice per click.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlsState();
            if (bo != null)
            {
                bo(sender, e);
            }
        }
    } // end of class ReconnectOptions
} // end of namespace WIForms.WorkspaceCtrl
