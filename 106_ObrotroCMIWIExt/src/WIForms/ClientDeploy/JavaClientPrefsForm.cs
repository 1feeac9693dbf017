/*
 * Shows a dialog that edits Java client preferences through two child controls, one for packages
 * and one for the certificate. The config constructor fills both controls from the configuration.
 * The certificate control only gets the Java client node under
 * ApplicationDeployment.RemoteClientDeploymentConfiguration. When the user presses OK, the form
 * checks the certificate's required fields; if they are filled, both controls commit, and if not,
 * a warning is shown. Cancel rolls both controls back. UpdateConfiguration is a separate step that
 * copies the controls' current state into a configuration.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy
{
    public class JavaClientPrefsForm : Obrotro.CMI.WIExt.WIForms.BasicForm
    {
        #region Private Members
        private System.Windows.Forms.Panel u_bodyPanel;

        private JavaCertificateCtrl u_javaCertificate;
        private JavaPackagesCtrl u_javaPackages;
        private SeparatorBar u_buttomBar;
        private System.ComponentModel.Container components = null;
        #endregion
        
        #region Constructors
        public JavaClientPrefsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The package control reads the whole configuration, while the certificate control reads
        /// only the Java client node. The config and every step of that property chain must
        /// therefore be non-null.
        /// </summary>
        public JavaClientPrefsForm(IConfiguration config) : this()
        {
            u_javaPackages.PopulateFromData(config);
            IJavaClient javaClient = config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig;
            u_javaCertificate.PopulateFromData(javaClient);
        }
        #endregion
        
        /// <summary>
        /// Writes through the same paths the constructor read from, so a config passed here is
        /// updated in the same places it was loaded from.
        /// </summary>
        public void UpdateConfiguration(IConfiguration config)
        {
            u_javaPackages.UpdateConfiguration(config);
            u_javaCertificate.UpdateConfiguration(config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig);
        }

        /// <summary>
        /// Only the certificate control is checked; the package control commits without any
        /// validation. When the check passes, the certificate commits before the packages and the
        /// method returns before the warning code.
        /// </summary>
        protected override void OnOK()
        {
            if (u_javaCertificate.RequiredFieldsFilled())
            {
                u_javaCertificate.Commit();
                u_javaPackages.Commit();
                return;
            }

            // Resets the result from OK to None before warning, so the dialog does not report OK
            // while the certificate is incomplete.
            this.DialogResult = DialogResult.None;
            MessageBoxHelper.WarningBox("$JavaClientPrefsForm_InvalidCertificate");
        }

        /// <summary>
        /// Rolls back both controls, so neither control keeps edits made during this session.
        /// </summary>
        protected override void OnCancel()
        {
            u_javaCertificate.RollBack();
            u_javaPackages.RollBack();
        }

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

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JavaClientPrefsForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_buttomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_javaCertificate = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.JavaCertificateCtrl();
            this.u_javaPackages = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.JavaPackagesCtrl();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(u_buttomBar);
            this.u_bodyPanel.Controls.Add(this.u_javaCertificate);
            this.u_bodyPanel.Controls.Add(this.u_javaPackages);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_buttomBar
            // 
            resources.ApplyResources(this.u_buttomBar, "u_buttomBar");
            this.u_buttomBar.Name = "u_buttomBar";
            this.u_buttomBar.TabStop = false;
            // 
            // u_javaCertificate
            // 
            resources.ApplyResources(this.u_javaCertificate, "u_javaCertificate");
            this.u_javaCertificate.Name = "u_javaCertificate";
            // 
            // u_javaPackages
            // 
            resources.ApplyResources(this.u_javaPackages, "u_javaPackages");
            this.u_javaPackages.Name = "u_javaPackages";
            // 
            // JavaClientPrefsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(u_bodyPanel);
            u_helpExtender.SetHelpTopic(this, HelpTopic.manageClientDeployment);
            this.Name = "JavaClientPrefsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
