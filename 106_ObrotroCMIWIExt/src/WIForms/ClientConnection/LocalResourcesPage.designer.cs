namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class LocalResourcesPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalResourcesPage));
            this.grpKeyboard = new System.Windows.Forms.GroupBox();
            this.u_WindowsKeysLabel = new System.Windows.Forms.Label();
            this.u_ApplyKeysWhen = new System.Windows.Forms.ComboBox();
            this.u_AllowCustomWindowsKeys = new System.Windows.Forms.CheckBox();
            this.grpPDASettings = new System.Windows.Forms.GroupBox();
            this.u_PDAnote = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_EnablePDASync = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomPDA = new System.Windows.Forms.CheckBox();
            this.grpSFRSettings = new System.Windows.Forms.GroupBox();
            this.u_SFRnote = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_ProvideToAll = new System.Windows.Forms.CheckBox();
            this.u_AllowCustom = new System.Windows.Forms.CheckBox();
            this.u_IcaSettingOnlyMessage = new Obrotro.CMI.WIExt.WIForms.ClientConnection.IcaSettingOnlyMessage();
            this.grpKeyboard.SuspendLayout();
            this.grpPDASettings.SuspendLayout();
            this.grpSFRSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpKeyboard
            // 
            this.grpKeyboard.Controls.Add(this.u_WindowsKeysLabel);
            this.grpKeyboard.Controls.Add(this.u_ApplyKeysWhen);
            this.grpKeyboard.Controls.Add(this.u_AllowCustomWindowsKeys);
            resources.ApplyResources(this.grpKeyboard, "grpKeyboard");
            this.grpKeyboard.Name = "grpKeyboard";
            this.grpKeyboard.TabStop = false;
            // 
            // u_WindowsKeysLabel
            // 
            resources.ApplyResources(this.u_WindowsKeysLabel, "u_WindowsKeysLabel");
            this.u_WindowsKeysLabel.Name = "u_WindowsKeysLabel";
            // 
            // u_ApplyKeysWhen
            // 
            resources.ApplyResources(this.u_ApplyKeysWhen, "u_ApplyKeysWhen");
            this.u_ApplyKeysWhen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_ApplyKeysWhen.Name = "u_ApplyKeysWhen";
            this.u_ApplyKeysWhen.SelectedIndexChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // u_AllowCustomWindowsKeys
            // 
            resources.ApplyResources(this.u_AllowCustomWindowsKeys, "u_AllowCustomWindowsKeys");
            this.u_AllowCustomWindowsKeys.Name = "u_AllowCustomWindowsKeys";
            this.u_AllowCustomWindowsKeys.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // grpPDASettings
            // 
            this.grpPDASettings.Controls.Add(this.u_PDAnote);
            this.grpPDASettings.Controls.Add(this.u_EnablePDASync);
            this.grpPDASettings.Controls.Add(this.u_AllowCustomPDA);
            resources.ApplyResources(this.grpPDASettings, "grpPDASettings");
            this.grpPDASettings.Name = "grpPDASettings";
            this.grpPDASettings.TabStop = false;
            // 
            // u_PDAnote
            // 
            resources.ApplyResources(this.u_PDAnote, "u_PDAnote");
            ((System.Windows.Forms.Control)(this.u_PDAnote)).Name = "u_PDAnote";
            // 
            // u_EnablePDASync
            // 
            resources.ApplyResources(this.u_EnablePDASync, "u_EnablePDASync");
            this.u_EnablePDASync.Name = "u_EnablePDASync";
            this.u_EnablePDASync.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // u_AllowCustomPDA
            // 
            resources.ApplyResources(this.u_AllowCustomPDA, "u_AllowCustomPDA");
            this.u_AllowCustomPDA.Name = "u_AllowCustomPDA";
            this.u_AllowCustomPDA.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // grpSFRSettings
            // 
            this.grpSFRSettings.Controls.Add(this.u_SFRnote);
            this.grpSFRSettings.Controls.Add(this.u_ProvideToAll);
            this.grpSFRSettings.Controls.Add(this.u_AllowCustom);
            resources.ApplyResources(this.grpSFRSettings, "grpSFRSettings");
            this.grpSFRSettings.Name = "grpSFRSettings";
            this.grpSFRSettings.TabStop = false;
            // 
            // u_SFRnote
            // 
            resources.ApplyResources(this.u_SFRnote, "u_SFRnote");
            ((System.Windows.Forms.Control)(this.u_SFRnote)).Name = "u_SFRnote";
            // 
            // u_ProvideToAll
            // 
            resources.ApplyResources(this.u_ProvideToAll, "u_ProvideToAll");
            this.u_ProvideToAll.Name = "u_ProvideToAll";
            this.u_ProvideToAll.UseVisualStyleBackColor = true;
            this.u_ProvideToAll.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // u_AllowCustom
            // 
            resources.ApplyResources(this.u_AllowCustom, "u_AllowCustom");
            this.u_AllowCustom.Name = "u_AllowCustom";
            this.u_AllowCustom.UseVisualStyleBackColor = true;
            this.u_AllowCustom.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // IcaSettingOnlyMessage
            // 
            resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
            this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
            this.u_IcaSettingOnlyMessage.UseSingular = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_IcaSettingOnlyMessage);
            this.Controls.Add(this.grpPDASettings);
            this.Controls.Add(this.grpSFRSettings);
            this.Controls.Add(this.grpKeyboard);
            this.Name = "LocalResourcesPage";
            this.grpKeyboard.ResumeLayout(false);
            this.grpKeyboard.PerformLayout();
            this.grpPDASettings.ResumeLayout(false);
            this.grpPDASettings.PerformLayout();
            this.grpSFRSettings.ResumeLayout(false);
            this.grpSFRSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpKeyboard;
        private System.Windows.Forms.GroupBox grpPDASettings;
        private System.Windows.Forms.GroupBox grpSFRSettings;
        private System.Windows.Forms.Label u_WindowsKeysLabel;
        private System.Windows.Forms.ComboBox u_ApplyKeysWhen;
        private System.Windows.Forms.CheckBox u_AllowCustomWindowsKeys;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
        private System.Windows.Forms.CheckBox u_EnablePDASync;
        private System.Windows.Forms.CheckBox u_AllowCustomPDA;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_SFRnote;
        private System.Windows.Forms.CheckBox u_ProvideToAll;
        private System.Windows.Forms.CheckBox u_AllowCustom;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_PDAnote;
    }
}
