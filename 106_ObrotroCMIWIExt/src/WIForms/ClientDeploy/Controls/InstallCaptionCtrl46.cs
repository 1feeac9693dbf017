/*
 * Lets the user pick one of three install-caption modes (auto, quiet or never) with radio buttons.
 * It maps that choice to and from the string ShowInstallCaption of an install-caption
 * configuration. PopulateFromData checks a radio from the stored string, and UpdateConfiguration
 * writes a string back from whichever radio is checked. Every radio change raises OnChange through
 * PageDataChanged for an owning page.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.WI.Configuration.Client;
using UITests.Support;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class InstallCaptionCtrl46 : UserControl
    {
        /// <summary>Fired when the selection changes</summary>
        [Category("Action")]
        [Description("Fired when the selection changes")]
        public event EventHandler OnChange;

        private System.Windows.Forms.Label u_installCaptionLabel;
        private System.Windows.Forms.RadioButton u_AutoRadio;
        private System.Windows.Forms.RadioButton u_QuietRadio;
        private System.Windows.Forms.RadioButton u_NeverRadio;
        private System.Windows.Forms.Label u_automaticDescriptionLabel;
        private System.Windows.Forms.Label u_quietDescriptionLabel;
        private System.Windows.Forms.Label u_neverdescriptionLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public InstallCaptionCtrl46()
        {
            InitializeComponent();

            MaintainAccessibility();
        }

        /// <summary>
        /// Only the exact, case-sensitive strings "Off" and "Quiet" check their radios. Anything
        /// else checks the auto radio, including "On", "quiet" or null. Setting Checked raises
        /// CheckedChanged, so this can fire OnChange while populating.
        /// </summary>
        internal void PopulateFromData(Obrotro.WI.Configuration.Client.IInstallCaptionConfiguration config)
        {
            if (config.ShowInstallCaption == "Off")
            {
                u_NeverRadio.Checked = true;
            }
            else if (config.ShowInstallCaption == "Quiet")
            {
                u_QuietRadio.Checked = true;
            }
            else
            {
                u_AutoRadio.Checked = true;
            }
        }

        /// <summary>
        /// A config that held "On" is written back as "Auto" after PopulateFromData and then
        /// UpdateConfiguration. Because InitializeComponent checks no radio, a control that was
        /// never populated also yields "Auto".
        /// </summary>
        internal void UpdateConfiguration(Obrotro.WI.Configuration.Client.IInstallCaptionConfiguration config)
        {
            if (u_NeverRadio.Checked)
            {
                config.ShowInstallCaption = "Off";
            }
            else if (u_QuietRadio.Checked)
            {
                config.ShowInstallCaption = "Quiet";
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
        /// All three radios are wired here. Moving the selection raises CheckedChanged on the radio
        /// being cleared and on the one being checked, so owners get OnChange twice per switch.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallCaptionCtrl46));
            this.u_installCaptionLabel = new System.Windows.Forms.Label();
            this.u_AutoRadio = new System.Windows.Forms.RadioButton();
            this.u_QuietRadio = new System.Windows.Forms.RadioButton();
            this.u_NeverRadio = new System.Windows.Forms.RadioButton();
            this.u_automaticDescriptionLabel = new System.Windows.Forms.Label();
            this.u_quietDescriptionLabel = new System.Windows.Forms.Label();
            this.u_neverdescriptionLabel = new System.Windows.Forms.Label();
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
            // u_QuietRadio
            // 
            resources.ApplyResources(this.u_QuietRadio, "u_QuietRadio");
            this.u_QuietRadio.Name = "u_QuietRadio";
            this.u_QuietRadio.UseVisualStyleBackColor = true;
            this.u_QuietRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_NeverRadio
            // 
            resources.ApplyResources(this.u_NeverRadio, "u_NeverRadio");
            this.u_NeverRadio.Name = "u_NeverRadio";
            this.u_NeverRadio.UseVisualStyleBackColor = true;
            this.u_NeverRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_automaticDescriptionLabel
            // 
            resources.ApplyResources(this.u_automaticDescriptionLabel, "u_automaticDescriptionLabel");
            this.u_automaticDescriptionLabel.Name = "u_automaticDescriptionLabel";
            // 
            // u_quietDescriptionLabel
            // 
            resources.ApplyResources(this.u_quietDescriptionLabel, "u_quietDescriptionLabel");
            this.u_quietDescriptionLabel.Name = "u_quietDescriptionLabel";
            // 
            // u_neverdescriptionLabel
            // 
            resources.ApplyResources(this.u_neverdescriptionLabel, "u_neverdescriptionLabel");
            this.u_neverdescriptionLabel.Name = "u_neverdescriptionLabel";
            // 
            // InstallCaptionCtrl46
            // 
            this.Controls.Add(this.u_neverdescriptionLabel);
            this.Controls.Add(this.u_quietDescriptionLabel);
            this.Controls.Add(this.u_automaticDescriptionLabel);
            this.Controls.Add(this.u_NeverRadio);
            this.Controls.Add(this.u_QuietRadio);
            this.Controls.Add(this.u_AutoRadio);
            this.Controls.Add(this.u_installCaptionLabel);
            this.Name = "InstallCaptionCtrl46";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
