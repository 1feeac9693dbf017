/*
 * Shows a property page that picks the default application type (Remote or Streaming) and whether
 * users may change it. Every read and write goes through ApplicationDeployment on the given
 * configuration. Two radio buttons map onto the type: Remote when the remote radio is checked,
 * Streaming otherwise. The "user may choose" checkbox is enabled only when the configuration's
 * AllowCustomizeSettings is true. Changes to either radio or the checkbox raise PageDataChanged,
 * and UpdateConfiguration writes both settings back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    public class DefaultLaunchMethodPage : BasicPropertyPage
    {
        #region Constants
        private const string PAGE_ID = "WIEXT:CLIENTDEPLOY:LAUNCHMETHODPAGE";
        #endregion

        #region Private Members
        private IWIConfiguration m_Config = null;

        /// <summary>
        /// Both radios sit in u_FlowLayoutPanel, so WinForms treats them as one group: checking one
        /// during loading unchecks the other.
        /// </summary>
        private System.Windows.Forms.RadioButton u_DefaultStreamingRadio;
        private System.Windows.Forms.RadioButton u_DefaultRemoteRadio;
        private CheckBox u_UserChooseCheckbox;
        private TLabel u_PageText;
        private FlowLayoutPanel u_FlowLayoutPanel;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_PageDescription;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructors
        public DefaultLaunchMethodPage() : base(PAGE_ID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Loading here also sets the checkbox's enabled state, which is not recalculated anywhere
        /// else on the page.
        /// </summary>
        public DefaultLaunchMethodPage(IWIConfiguration config) : this()
        {
            m_Config = config;
            //Populate the UI
            PopulateFromData();
        }
        #endregion

        #region Private Methods
        private void PopulateFromData()
        {
            // Any type other than Remote checks the streaming radio. Saving without changes
            // therefore stores Streaming for such a value.
            if ( AppDeployConfig.DefaultAppType == ApplicationType.Remote )
            {
                u_DefaultRemoteRadio.Checked = true;
            }
            else
            {
                u_DefaultStreamingRadio.Checked = true;
            }

            u_UserChooseCheckbox.Checked = AppDeployConfig.AllowCustomiseAppType;
            UpdateControlStates();
        }

        /// <summary>
        /// Updates the states of the controls.
        /// </summary>
        private void UpdateControlStates()
        {
            // Depends only on the configuration, not on the page's own controls, and runs only
            // from PopulateFromData. A later change to AllowCustomizeSettings is not shown until
            // the page is built again.
            u_UserChooseCheckbox.Enabled = m_Config.AllowCustomizeSettings;
        }

        /// <summary>
        /// Reads m_Config each time, so it needs the config constructor to have run.
        /// </summary>
        private IApplicationDeploymentConfiguration AppDeployConfig
        {
            get
            {
                return m_Config.ApplicationDeployment;
            }
        }
        #endregion

        protected override void UpdateConfiguration()
        {
            // Only the remote radio is tested; if it is unchecked, the type is saved as Streaming.
            if (u_DefaultRemoteRadio.Checked )
            {
                AppDeployConfig.DefaultAppType = ApplicationType.Remote;
            }
            else
            {
                AppDeployConfig.DefaultAppType = ApplicationType.Streaming;
            }

            // Saved even when the checkbox is disabled. A disabled box cannot be changed by the
            // user, so it keeps the value that was loaded.
            AppDeployConfig.AllowCustomiseAppType = u_UserChooseCheckbox.Checked;
        }

        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }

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

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultLaunchMethodPage));
            this.u_UserChooseCheckbox = new System.Windows.Forms.CheckBox();
            this.u_DefaultStreamingRadio = new System.Windows.Forms.RadioButton();
            this.u_DefaultRemoteRadio = new System.Windows.Forms.RadioButton();
            this.u_PageText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_PageDescription = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_UserChooseCheckbox
            // 
            resources.ApplyResources(this.u_UserChooseCheckbox, "u_UserChooseCheckbox");
            this.u_UserChooseCheckbox.Name = "u_UserChooseCheckbox";
            this.u_UserChooseCheckbox.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_DefaultStreamingRadio
            // 
            resources.ApplyResources(this.u_DefaultStreamingRadio, "u_DefaultStreamingRadio");
            this.u_DefaultStreamingRadio.Name = "u_DefaultStreamingRadio";
            this.u_DefaultStreamingRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_DefaultRemoteRadio
            // 
            resources.ApplyResources(this.u_DefaultRemoteRadio, "u_DefaultRemoteRadio");
            this.u_DefaultRemoteRadio.Name = "u_DefaultRemoteRadio";
            this.u_DefaultRemoteRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PageText
            // 
            this.u_PageText.AccessibleName = null;
            resources.ApplyResources(this.u_PageText, "u_PageText");
            this.u_PageText.BackColor = System.Drawing.SystemColors.Control;
            this.u_PageText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_PageText.MultiLine = true;
            this.u_PageText.Name = "u_PageText";
            this.u_PageText.TruncatedToolTipText = null;
            this.u_PageText.UnTruncatedToolTipText = null;
            this.u_PageText.WordWarp = false;
            // 
            // u_FlowLayoutPanel
            // 
            this.u_FlowLayoutPanel.Controls.Add(u_PageDescription);
            this.u_FlowLayoutPanel.Controls.Add(u_UserChooseCheckbox);
            this.u_FlowLayoutPanel.Controls.Add(u_PageText);
            this.u_FlowLayoutPanel.Controls.Add(u_DefaultRemoteRadio);
            this.u_FlowLayoutPanel.Controls.Add(u_DefaultStreamingRadio);
            resources.ApplyResources(this.u_FlowLayoutPanel, "u_FlowLayoutPanel");
            this.u_FlowLayoutPanel.Name = "u_FlowLayoutPanel";
            // 
            // u_PageDescription
            // 
            resources.ApplyResources(this.u_PageDescription, "u_PageDescription");
            this.u_PageDescription.Name = "u_PageDescription";
            // 
            // DefaultLaunchMethodPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_FlowLayoutPanel);
            this.Name = "DefaultLaunchMethodPage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Big;
            this.u_FlowLayoutPanel.ResumeLayout(false);
            this.u_FlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
