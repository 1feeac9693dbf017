/*
 * Shows a common-settings control for the remote client deployment configuration. The configured
 * constructor fills the control from the config and forwards its changes to PageDataChanged.
 * PageActivate enables the control only while the Java or local client is enabled in the parent's
 * shared client collection. UpdateConfiguration writes the control's values back into the same
 * config object it was filled from.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    using System;
    using System.Windows.Forms;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;

    /// <summary>
    /// Summary description for VersionSupportPage.
    /// </summary>
    public class VersionSupportPage : BasicPropertyPage
    {
		private const string PAGE_ID = "WIEXT:CLIENTDEPLOY:VERSIONSUPPORTPAGE";

        private Obrotro.WI.Configuration.Client.IRemoteClientDeploymentConfiguration m_Config;
        private WIClientDeployProperty m_Parent;
		private CommonSettingsCtrl u_commonSettingsCtrl;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Builds only the designer layout; m_Config and m_Parent stay unset.
        /// </summary>
        public VersionSupportPage()
            :base(PAGE_ID)
        {
            InitializeComponent();
        }


        public VersionSupportPage(WIClientDeployProperty parent, 
            Obrotro.WI.Configuration.Client.IRemoteClientDeploymentConfiguration config)
            : base(PAGE_ID)
        {
            InitializeComponent();

            m_Config = config;
            m_Parent = parent;

			// The control is filled before the OnChange handler is attached, so any change it
			// raises while loading is not reported as an edit.
			u_commonSettingsCtrl.PopulateFromData(config);

			u_commonSettingsCtrl.OnChange += new System.EventHandler(this.PageDataChanged);
        }


        /// <summary>
        /// Invoked by the UI framework.
        /// </summary>
        /// <param name="navigation"></param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // This is read again on every activation because the remote client page can change the
            // shared collection's Enabled flags between visits. For example, if only the embedded
            // client is enabled, the result is false and the settings are greyed out.
            bool clientEnabled = m_Parent.AllClientsCollection.JavaClient.Enabled ||
                m_Parent.AllClientsCollection.LocalClient.Enabled;
			u_commonSettingsCtrl.Enabled = clientEnabled;
            base.PageActivate(navigation);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionSupportPage));
			this.u_commonSettingsCtrl = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.CommonSettingsCtrl();
			this.SuspendLayout();
			// 
			// u_commonSettingsCtrl
			// 
			resources.ApplyResources(this.u_commonSettingsCtrl, "u_commonSettingsCtrl");
			this.u_commonSettingsCtrl.Name = "u_commonSettingsCtrl";
			// 
			// VersionSupportPage
			// 
			this.Controls.Add(this.u_commonSettingsCtrl);
			this.Name = "VersionSupportPage";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Apply changes to configuration.
        /// </summary>
        protected override void UpdateConfiguration()
		{
			// Writes into the same config instance passed to the constructor, not a copy.
			u_commonSettingsCtrl.UpdateConfiguration(m_Config);
		}
    }
}
