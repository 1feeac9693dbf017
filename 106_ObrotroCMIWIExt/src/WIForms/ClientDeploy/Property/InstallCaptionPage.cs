/*
 * Shows a property page that wraps a single install caption control for one caption configuration.
 * The config constructor stores the config, fills the control from it, and only then subscribes to
 * the control's OnChange. Because of that order, changes made while filling the control do not
 * reach PageDataChanged. UpdateConfiguration gives the same config back to the control to write
 * into.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    public class InstallCaptionPage : BasicPropertyPage
    {
        #region Constants
        private const string PAGE_ID = "WIEXT:CLIENTDEPLOY:INSTALLCAPTIONPAGE";
        #endregion

        #region Private Members
        private System.ComponentModel.Container components = null;
        private InstallCaptionCtrl u_installCaptionCtrl;

        /// <summary>
        /// Assigned only by the config constructor; UpdateConfiguration uses it without a null
        /// check.
        /// </summary>
        private IInstallCaptionConfiguration m_Config;
        #endregion

        #region Constructors
        public InstallCaptionPage() : base(PAGE_ID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Subscribing after PopulateFromData means only edits made after loading mark the page as
        /// changed.
        /// </summary>
        public InstallCaptionPage(IInstallCaptionConfiguration config) : this()
        {
            m_Config = config;
            u_installCaptionCtrl.PopulateFromData(m_Config);
            u_installCaptionCtrl.OnChange += new EventHandler(PageDataChanged);
        }
        #endregion

        /// <summary>
        /// The control writes straight into the config object it was filled from.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            u_installCaptionCtrl.UpdateConfiguration(m_Config);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallCaptionPage));
            this.u_installCaptionCtrl = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.InstallCaptionCtrl();
            this.SuspendLayout();
            // 
            // u_installCaptionCtrl
            // 
            resources.ApplyResources(this.u_installCaptionCtrl, "u_installCaptionCtrl");
            this.u_installCaptionCtrl.Name = "u_installCaptionCtrl";
            // 
            // InstallCaptionPage
            // 
            this.Controls.Add(this.u_installCaptionCtrl);
            this.Name = "InstallCaptionPage";
            resources.ApplyResources(this, "$this");
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Big;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
