/*
 * Shows a property page that edits one application deployment configuration: a checkbox holds
 * EnableWizardAutoMode, and a caption control holds the install caption settings nested inside
 * that same configuration. The config constructor loads the UI first and only then subscribes to
 * the caption control's OnChange event, so loading cannot reach PageDataChanged through that
 * subscription. The checkbox is wired to Click rather than CheckedChanged, and setting Checked in
 * code does not raise Click. UpdateConfiguration copies both values back when the host asks the
 * page to save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class ClientDetectionPage46 : BasicPropertyPage
    {
        private const string PAGE_ID = "WIEXT:CLIENTDEPLOY:INSTALLCAPTIONPAGE";

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel panel1;
        private InstallCaptionCtrl46 u_installCaptionCtrl46;

        /// <summary>
        /// Set only by the config constructor; PopulateFromData, UpdateConfiguration and
        /// InstallCaptionConfiguration read it without a null check, so a page built with the
        /// designer constructor cannot load or save.
        /// </summary>
        private IApplicationDeploymentConfiguration46 m_Config;
        private System.Windows.Forms.CheckBox u_detectionCheckBox;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_clientDetectionCaptionDesc;

        #region Constructors
        public ClientDetectionPage46() : base(PAGE_ID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The order is fixed: store the config, fill the controls, then attach the change handler.
        /// </summary>
        public ClientDetectionPage46(IApplicationDeploymentConfiguration46 config) : this()
        {
            m_Config = config;

            //Populate the UI
            PopulateFromData();

            // Subscribe to the change event from the install caption control
            u_installCaptionCtrl46.OnChange += new EventHandler(PageDataChanged);
            MaintainAccessibility();
        }
        #endregion
        
        /// <summary>
        /// Writes the checkbox straight into the deployment config, then has the caption control
        /// write into the caption node of that same config.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            m_Config.EnableWizardAutoMode = u_detectionCheckBox.Checked;
            u_installCaptionCtrl46.UpdateConfiguration(this.InstallCaptionConfiguration);
        }

        #region Private Methods    
        private void MaintainAccessibility()
        {}

        private void PopulateFromData()
        {
            u_detectionCheckBox.Checked = m_Config.EnableWizardAutoMode;
            u_installCaptionCtrl46.PopulateFromData(this.InstallCaptionConfiguration);
        }

        /// <summary>
        /// The caption settings are a child of the deployment config, so one m_Config feeds both
        /// the checkbox and the caption control.
        /// </summary>
        private IInstallCaptionConfiguration InstallCaptionConfiguration
        {
            get
            {
                //Since 46 the InstallationCaption page is a child one for ApplicationDeployment one.
                return m_Config.InstallCaptionConfig;
            }
        }
        #endregion

        /// <summary>
        /// Both the checkbox Click and the caption control's OnChange arrive here and are passed on
        /// unchanged to the base page.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientDetectionPage46));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_installCaptionCtrl46 = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.InstallCaptionCtrl46();
            this.u_detectionCheckBox = new System.Windows.Forms.CheckBox();
            this.u_clientDetectionCaptionDesc = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_installCaptionCtrl46);
            this.panel1.Controls.Add(this.u_detectionCheckBox);
            this.panel1.Controls.Add(this.u_clientDetectionCaptionDesc);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_installCaptionCtrl46
            // 
            resources.ApplyResources(this.u_installCaptionCtrl46, "u_installCaptionCtrl46");
            this.u_installCaptionCtrl46.Name = "u_installCaptionCtrl46";
            // 
            // u_detectionCheckBox
            // 
            resources.ApplyResources(this.u_detectionCheckBox, "u_detectionCheckBox");
            this.u_detectionCheckBox.Name = "u_detectionCheckBox";
            this.u_detectionCheckBox.UseVisualStyleBackColor = true;
            this.u_detectionCheckBox.Click += new System.EventHandler(this.PageDataChanged);
            // 
            // u_clientDetectionCaptionDesc
            // 
            resources.ApplyResources(this.u_clientDetectionCaptionDesc, "u_clientDetectionCaptionDesc");
            this.u_clientDetectionCaptionDesc.Name = "u_clientDetectionCaptionDesc";
            this.u_clientDetectionCaptionDesc.TabStop = false;
            // 
            // ClientDetectionPage46
            // 
            this.Controls.Add(panel1);
            this.Name = "ClientDetectionPage46";
            resources.ApplyResources(this, "$this");
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Big;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
