namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class UserCustomizations
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserCustomizations));
            this.u_FlowPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_KioskLabel = new System.Windows.Forms.Label();
            this.u_EnableKiosk = new System.Windows.Forms.RadioButton();
            this.u_DisableKiosk = new System.Windows.Forms.RadioButton();
            this.u_SettingsLabel = new System.Windows.Forms.Label();
            this.u_DisplaySettings = new System.Windows.Forms.CheckBox();
            this.u_FlowPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_FlowPane
            // 
            this.u_FlowPane.Controls.Add(this.u_KioskLabel);
            this.u_FlowPane.Controls.Add(this.u_EnableKiosk);
            this.u_FlowPane.Controls.Add(this.u_DisableKiosk);
            this.u_FlowPane.Controls.Add(this.u_SettingsLabel);
            this.u_FlowPane.Controls.Add(this.u_DisplaySettings);
            resources.ApplyResources(this.u_FlowPane, "u_FlowPane");
            this.u_FlowPane.Name = "u_FlowPane";
            // 
            // u_KioskLabel
            // 
            resources.ApplyResources(this.u_KioskLabel, "u_KioskLabel");
            this.u_KioskLabel.Name = "u_KioskLabel";
            // 
            // u_EnableKiosk
            // 
            resources.ApplyResources(this.u_EnableKiosk, "u_EnableKiosk");
            this.u_EnableKiosk.Name = "u_EnableKiosk";
            this.u_EnableKiosk.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_DisableKiosk
            // 
            resources.ApplyResources(this.u_DisableKiosk, "u_DisableKiosk");
            this.u_DisableKiosk.Checked = true;
            this.u_DisableKiosk.Name = "u_DisableKiosk";
            this.u_DisableKiosk.TabStop = true;
            this.u_DisableKiosk.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_SettingsLabel
            // 
            resources.ApplyResources(this.u_SettingsLabel, "u_SettingsLabel");
            this.u_SettingsLabel.Name = "u_SettingsLabel";
            // 
            // u_DisplaySettings
            // 
            resources.ApplyResources(this.u_DisplaySettings, "u_DisplaySettings");
            this.u_DisplaySettings.Checked = true;
            this.u_DisplaySettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_DisplaySettings.Name = "u_DisplaySettings";
            this.u_DisplaySettings.UseVisualStyleBackColor = true;
            this.u_DisplaySettings.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // UserCustomizations
            // 
            this.Controls.Add(this.u_FlowPane);
            this.Name = "UserCustomizations";
            resources.ApplyResources(this, "$this");
            this.u_FlowPane.ResumeLayout(false);
            this.u_FlowPane.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel u_FlowPane;
        private System.Windows.Forms.CheckBox u_DisplaySettings;
        private System.Windows.Forms.Label u_KioskLabel;
        private System.Windows.Forms.Label u_SettingsLabel;
        private System.Windows.Forms.RadioButton u_EnableKiosk;
        private System.Windows.Forms.RadioButton u_DisableKiosk;


    }
}
