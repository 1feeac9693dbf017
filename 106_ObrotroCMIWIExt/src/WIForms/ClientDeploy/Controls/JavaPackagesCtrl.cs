/*
 * Shows nine check boxes for the Java client's package switches and its user-customization flag.
 * It keeps a committed copy of each value in the m_ fields so that edits can be undone.
 * PopulateFromData copies the Java client configuration into those fields, then calls RollBack to
 * push them into the check boxes. Commit makes the check boxes the new committed copy, and
 * RollBack restores the last one. UpdateConfiguration writes the check boxes straight to the
 * configuration. No check box has an event handler, so edits raise no change notification.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.ComponentModel;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
    /// <summary>
    /// Control for the Java Client Package - enable/disable packages.
    /// </summary>
    public class JavaPackagesCtrl : System.Windows.Forms.UserControl
    {
        #region Private members
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_packagesBar;
        /// <summary>
        /// Each check box here is paired with one m_ field and one boolean of the Java client
        /// configuration. PopulateFromData, UpdateConfiguration, RollBack and Commit must all list
        /// the same pairs, or a flag is lost on save or undo.
        /// </summary>
        private System.Windows.Forms.CheckBox u_configUI;
        private System.Windows.Forms.CheckBox u_printerMapping;
        private System.Windows.Forms.CheckBox u_driveMapping;
        private System.Windows.Forms.CheckBox u_Encryption;
        private System.Windows.Forms.CheckBox u_sslTls;
        /// <summary>
        /// This box is paired with ZeroLatenceyPackageEnabled, and u_Encryption with
        /// SecureICAPackageEnabled.
        /// </summary>
        private System.Windows.Forms.CheckBox u_localTextEcho;
        private System.Windows.Forms.CheckBox u_clipboard;
        private System.Windows.Forms.CheckBox u_audio;
        
        /// <summary>
        /// PopulateFromData enables or hides this box depending on the site type, but its checked
        /// state is loaded and saved either way.
        /// </summary>
        private System.Windows.Forms.CheckBox u_allowUser;
        private Obrotro.WinFormsControls.Forms.TLabel u_packageDesc;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

       // Internal for roolback/commit
        bool m_configUI;
        bool m_printerMapping;
        bool m_driveMapping;
        bool m_encryption;
        bool m_sslTls;
        bool m_localTextEcho;
        bool m_clipboard;
        bool m_audio;
        bool m_allowUser;
        #endregion


        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public JavaPackagesCtrl()
        {
             // This call is required by the Windows.Forms Designer.
            // AFter this is called - all the component inatiallizations are done.
            InitializeComponent();
        }

        // Gets the Java Client Configuration from CXA, puts it into local
        // data elements, 
        internal void PopulateFromData(Obrotro.WI.Configuration.IConfiguration config)
        {
            // Each link of
            // config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig is
            // dereferenced without a check, and the same chain is used by UpdateConfiguration.
            Obrotro.WI.Configuration.Client.IJavaClient jcc;

            // get the client config object
            jcc = config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig;

            m_audio = jcc.AudioPackageEnabled;
            m_clipboard = jcc.ClipboardPackageEnabled;
            m_localTextEcho = jcc.ZeroLatenceyPackageEnabled;
            m_sslTls = jcc.SSLPackageEnabled;
            m_encryption = jcc.SecureICAPackageEnabled;
            m_driveMapping = jcc.ClientDriveMappingPackageEnabled;
            m_printerMapping = jcc.PrinterMappingPackageEnabled;
            m_configUI = jcc.ConfigUIPackageEnabled;
            m_allowUser = jcc.AllowCustomizeJavaPackages;

            // The fields are filled before RollBack runs, so the check boxes show the loaded
            // values. The loaded state also becomes the committed one that a later RollBack
            // returns to.
            this.RollBack();

            // if this isn't a PN config
            if (config.Type == SiteType.Web)
            {
                // If settings can be customized, then propogate to enabling.
                u_allowUser.Enabled = ((IWIConfiguration)config).AllowCustomizeSettings;
            }
            else
            {
                // For non-Web sites the box is only hidden. UpdateConfiguration still writes its
                // checked state, so AllowCustomizeJavaPackages is saved back as it was loaded.
                u_allowUser.Visible = false;
            }
        }


        // Changes the parameter config based on the UI settings.
        internal void UpdateConfiguration(Obrotro.WI.Configuration.IConfiguration config)
        {
            // The current check boxes are saved, not the m_ fields, so edits that were never
            // committed are saved too. Calling RollBack first saves only the committed values.
            Obrotro.WI.Configuration.Client.IJavaClient jcc;
            
            // get the client config object
            jcc = config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig;

            // Commit the new settings to the config.
            jcc.AudioPackageEnabled = u_audio.Checked;
            jcc.ClipboardPackageEnabled = u_clipboard.Checked;
            jcc.ZeroLatenceyPackageEnabled = u_localTextEcho.Checked;
            jcc.SSLPackageEnabled = u_sslTls.Checked;
            jcc.SecureICAPackageEnabled = u_Encryption.Checked;
            jcc.ClientDriveMappingPackageEnabled = u_driveMapping.Checked;
            jcc.PrinterMappingPackageEnabled = u_printerMapping.Checked;
            jcc.ConfigUIPackageEnabled = u_configUI.Checked;
            jcc.AllowCustomizeJavaPackages = u_allowUser.Checked;
        }


        /// <summary>
        /// Example: after audio loads as true and the user clears it, RollBack checks it again.
        /// Since no handlers are attached, restoring is silent.
        /// </summary>
        internal void RollBack()
        {
            u_audio.Checked = m_audio;
            u_clipboard.Checked = m_clipboard;
            u_localTextEcho.Checked = m_localTextEcho;
            u_sslTls.Checked = m_sslTls;
            u_Encryption.Checked = m_encryption;
            u_driveMapping.Checked = m_driveMapping;
            u_printerMapping.Checked = m_printerMapping;
            u_configUI.Checked = m_configUI;
            u_allowUser.Checked = m_allowUser;
        }

        /// <summary>
        /// The current check boxes become the new restore point, so a later RollBack returns to
        /// these values rather than to those loaded by PopulateFromData.
        /// </summary>
        internal void Commit()
        {
            m_audio = u_audio.Checked;
            m_clipboard = u_clipboard.Checked;
            m_localTextEcho = u_localTextEcho.Checked;
            m_sslTls = u_sslTls.Checked;
            m_encryption = u_Encryption.Checked;
            m_driveMapping = u_driveMapping.Checked;
            m_printerMapping = u_printerMapping.Checked;
            m_configUI = u_configUI.Checked;
            m_allowUser = u_allowUser.Checked;
        }



        #endregion



        #region Windows.Forms generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Create 'n' Destroy
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JavaPackagesCtrl));
            this.u_configUI = new System.Windows.Forms.CheckBox();
            this.u_printerMapping = new System.Windows.Forms.CheckBox();
            this.u_driveMapping = new System.Windows.Forms.CheckBox();
            this.u_Encryption = new System.Windows.Forms.CheckBox();
            this.u_sslTls = new System.Windows.Forms.CheckBox();
            this.u_localTextEcho = new System.Windows.Forms.CheckBox();
            this.u_clipboard = new System.Windows.Forms.CheckBox();
            this.u_audio = new System.Windows.Forms.CheckBox();
            this.u_packageDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_allowUser = new System.Windows.Forms.CheckBox();
            this.u_packagesBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.SuspendLayout();
            // 
            // u_configUI
            // 
            resources.ApplyResources(this.u_configUI, "u_configUI");
            this.u_configUI.Name = "u_configUI";
            // 
            // u_printerMapping
            // 
            resources.ApplyResources(this.u_printerMapping, "u_printerMapping");
            this.u_printerMapping.Name = "u_printerMapping";
            // 
            // u_driveMapping
            // 
            resources.ApplyResources(this.u_driveMapping, "u_driveMapping");
            this.u_driveMapping.Name = "u_driveMapping";
            // 
            // u_Encryption
            // 
            resources.ApplyResources(this.u_Encryption, "u_Encryption");
            this.u_Encryption.Name = "u_Encryption";
            // 
            // u_sslTls
            // 
            resources.ApplyResources(this.u_sslTls, "u_sslTls");
            this.u_sslTls.Name = "u_sslTls";
            // 
            // u_localTextEcho
            // 
            resources.ApplyResources(this.u_localTextEcho, "u_localTextEcho");
            this.u_localTextEcho.Name = "u_localTextEcho";
            // 
            // u_clipboard
            // 
            resources.ApplyResources(this.u_clipboard, "u_clipboard");
            this.u_clipboard.Name = "u_clipboard";
            // 
            // u_audio
            // 
            resources.ApplyResources(this.u_audio, "u_audio");
            this.u_audio.Name = "u_audio";
            // 
            // u_packageDesc
            // 
            this.u_packageDesc.AccessibleName = null;
            resources.ApplyResources(this.u_packageDesc, "u_packageDesc");
            this.u_packageDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_packageDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_packageDesc.MultiLine = true;
            this.u_packageDesc.Name = "u_packageDesc";
            this.u_packageDesc.TruncatedToolTipText = null;
            this.u_packageDesc.UnTruncatedToolTipText = null;
            // 
            // u_allowUser
            // 
            resources.ApplyResources(this.u_allowUser, "u_allowUser");
            this.u_allowUser.Name = "u_allowUser";
            // 
            // u_packagesBar
            // 
            resources.ApplyResources(this.u_packagesBar, "u_packagesBar");
            this.u_packagesBar.Name = "u_packagesBar";
            this.u_packagesBar.TabStop = false;
            // 
            // JavaPackagesCtrl
            // 
            this.Controls.Add(this.u_allowUser);
            this.Controls.Add(this.u_packagesBar);
            this.Controls.Add(this.u_configUI);
            this.Controls.Add(this.u_printerMapping);
            this.Controls.Add(this.u_driveMapping);
            this.Controls.Add(this.u_Encryption);
            this.Controls.Add(this.u_sslTls);
            this.Controls.Add(this.u_localTextEcho);
            this.Controls.Add(this.u_clipboard);
            this.Controls.Add(this.u_audio);
            this.Controls.Add(this.u_packageDesc);
            this.Name = "JavaPackagesCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion 
        #endregion 
    }
}
