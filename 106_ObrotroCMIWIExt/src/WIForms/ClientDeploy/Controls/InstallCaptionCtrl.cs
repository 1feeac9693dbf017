/*
 * Lets the user pick one of three install-caption modes with radio buttons. It maps that choice to
 * and from the string ShowInstallCaption of an install-caption configuration. PopulateFromData
 * checks a radio based on the stored string. UpdateConfiguration writes a string back based on
 * whichever radio is checked. Every radio change raises OnChange through PageDataChanged, so an
 * owning page can react.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.WI.Configuration.Client;
using UITests.Support;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class InstallCaptionCtrl : UserControl
    {
        /// <summary>Fired when the selection changes</summary>
        [Category("Action")]
        [Description("Fired when the selection changes")]
        public event EventHandler OnChange;

        private System.Windows.Forms.Label u_installCaptionLabel;
        private System.Windows.Forms.RadioButton u_AutoRadio;
        private System.Windows.Forms.RadioButton u_AlwaysRadio;
        private System.Windows.Forms.RadioButton u_NeverRadio;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_installCaptionDesc;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;


        public InstallCaptionCtrl()
        {
            InitializeComponent();

            MaintainAccessibility();
        }

        /// <summary>
        /// Comparison is exact and case-sensitive, so any value other than "Off" or "On" checks the
        /// auto radio, for example "Auto", "off" or null. Setting Checked raises CheckedChanged, so
        /// populating can itself fire OnChange.
        /// </summary>
        internal void PopulateFromData(Obrotro.WI.Configuration.Client.IInstallCaptionConfiguration config)
        {
            if (config.ShowInstallCaption == "Off")
            {
                u_NeverRadio.Checked = true;
            }
            else if (config.ShowInstallCaption == "On")
            {
                u_AlwaysRadio.Checked = true;
            }
            else
            {
                u_AutoRadio.Checked = true;
            }
        }

        /// <summary>
        /// InitializeComponent checks no radio, so with nothing chosen the final branch writes
        /// "Auto". A stored "off" therefore comes back as "Auto" after PopulateFromData and then
        /// UpdateConfiguration.
        /// </summary>
        internal void UpdateConfiguration(Obrotro.WI.Configuration.Client.IInstallCaptionConfiguration config)
        {
            if (u_NeverRadio.Checked)
            {
                config.ShowInstallCaption = "Off";
            }
            else if (u_AlwaysRadio.Checked)
            {
                config.ShowInstallCaption = "On";
            }
            else
            {
                config.ShowInstallCaption = "Auto";
            }
        }

        private void MaintainAccessibility()
        {
        }

        /// <summary>
        /// All three radios are wired here. Switching from one radio to another raises
        /// CheckedChanged on both the old and the new radio, so owners see OnChange twice per
        /// switch, with each radio as sender.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e)
        {
            // Notify any owners of a change.
            if (OnChange != null)
            {
                OnChange(sender, e);
            }
        }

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallCaptionCtrl));
            this.u_installCaptionLabel = new System.Windows.Forms.Label();
            this.u_AutoRadio = new System.Windows.Forms.RadioButton();
            this.u_AlwaysRadio = new System.Windows.Forms.RadioButton();
            this.u_NeverRadio = new System.Windows.Forms.RadioButton();
            this.u_installCaptionDesc = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.SuspendLayout();
            // 
            // u_installCaptionLabel
            // 
            resources.ApplyResources(this.u_installCaptionLabel, "u_installCaptionLabel");
            this.u_installCaptionLabel.Name = "u_installCaptionLabel";
            // 
            // u_AutoRadio
            // 
            resources.ApplyResources(this.u_AutoRadio, "u_AutoRadio");
            this.u_AutoRadio.Name = "u_AutoRadio";
            this.u_AutoRadio.UseVisualStyleBackColor = true;
            this.u_AutoRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AlwaysRadio
            // 
            resources.ApplyResources(this.u_AlwaysRadio, "u_AlwaysRadio");
            this.u_AlwaysRadio.Name = "u_AlwaysRadio";
            this.u_AlwaysRadio.UseVisualStyleBackColor = true;
            this.u_AlwaysRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_NeverRadio
            // 
            resources.ApplyResources(this.u_NeverRadio, "u_NeverRadio");
            this.u_NeverRadio.Name = "u_NeverRadio";
            this.u_NeverRadio.UseVisualStyleBackColor = true;
            this.u_NeverRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_installCaptionDesc
            // 
            resources.ApplyResources(this.u_installCaptionDesc, "u_installCaptionDesc");
            this.u_installCaptionDesc.Name = "u_installCaptionDesc";
            // 
            // InstallCaptionCtrl
            // 
            this.Controls.Add(this.u_installCaptionDesc);
            this.Controls.Add(this.u_NeverRadio);
            this.Controls.Add(this.u_AlwaysRadio);
            this.Controls.Add(this.u_AutoRadio);
            this.Controls.Add(this.u_installCaptionLabel);
            this.Name = "InstallCaptionCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
