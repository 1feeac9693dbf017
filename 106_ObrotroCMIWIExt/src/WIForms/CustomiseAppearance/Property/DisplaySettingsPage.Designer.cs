using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class DisplaySettingsPage
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplaySettingsPage));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_grpApplicationDisplay = new System.Windows.Forms.GroupBox();
            this.u_chkAllowCustomizePersistFolderLocation = new System.Windows.Forms.CheckBox();
            this.u_chkPersistFolderLocation = new System.Windows.Forms.CheckBox();
            this.u_chkShowRefresh = new System.Windows.Forms.CheckBox();
            this.u_hintTextControl = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.BooleanSettingsControl();
            this.u_searchControl = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.BooleanSettingsControl();
            this.u_bodyPanel.SuspendLayout();
            this.u_grpApplicationDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_grpApplicationDisplay);
            this.u_bodyPanel.Controls.Add(this.u_hintTextControl);
            this.u_bodyPanel.Controls.Add(this.u_searchControl);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_grpApplicationDisplay
            // 
            resources.ApplyResources(this.u_grpApplicationDisplay, "u_grpApplicationDisplay");
            this.u_grpApplicationDisplay.Controls.Add(this.u_chkAllowCustomizePersistFolderLocation);
            this.u_grpApplicationDisplay.Controls.Add(this.u_chkPersistFolderLocation);
            this.u_grpApplicationDisplay.Controls.Add(this.u_chkShowRefresh);
            this.u_grpApplicationDisplay.Name = "u_grpApplicationDisplay";
            this.u_grpApplicationDisplay.TabStop = false;
            // 
            // u_chkAllowCustomizePersistFolderLocation
            // 
            resources.ApplyResources(this.u_chkAllowCustomizePersistFolderLocation, "u_chkAllowCustomizePersistFolderLocation");
            this.u_chkAllowCustomizePersistFolderLocation.Name = "u_chkAllowCustomizePersistFolderLocation";
            this.u_chkAllowCustomizePersistFolderLocation.UseVisualStyleBackColor = true;
            this.u_chkAllowCustomizePersistFolderLocation.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_chkPersistFolderLocation
            // 
            resources.ApplyResources(this.u_chkPersistFolderLocation, "u_chkPersistFolderLocation");
            this.u_chkPersistFolderLocation.Name = "u_chkPersistFolderLocation";
            this.u_chkPersistFolderLocation.UseVisualStyleBackColor = true;
            this.u_chkPersistFolderLocation.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_chkShowRefresh
            // 
            resources.ApplyResources(this.u_chkShowRefresh, "u_chkShowRefresh");
            this.u_chkShowRefresh.Name = "u_chkShowRefresh";
            this.u_chkShowRefresh.UseVisualStyleBackColor = true;
            this.u_chkShowRefresh.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_hintTextControl
            // 
            resources.ApplyResources(this.u_hintTextControl, "u_hintTextControl");
            this.u_hintTextControl.EnableBoolean = false;
            this.u_hintTextControl.EnableCustomizeBoolean = false;
            this.u_hintTextControl.Name = "u_hintTextControl";
            this.u_hintTextControl.OnBooleanStateChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_searchControl
            // 
            resources.ApplyResources(this.u_searchControl, "u_searchControl");
            this.u_searchControl.EnableBoolean = false;
            this.u_searchControl.EnableCustomizeBoolean = false;
            this.u_searchControl.Name = "u_searchControl";
            this.u_searchControl.OnBooleanStateChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // DisplaySettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_bodyPanel);
            this.Name = "DisplaySettingsPage";
            this.u_bodyPanel.ResumeLayout(false);
            this.u_grpApplicationDisplay.ResumeLayout(false);
            this.u_grpApplicationDisplay.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel u_bodyPanel;
        private BooleanSettingsControl u_searchControl;
        private BooleanSettingsControl u_hintTextControl;
        private System.Windows.Forms.GroupBox u_grpApplicationDisplay;
        private System.Windows.Forms.CheckBox u_chkAllowCustomizePersistFolderLocation;
        private System.Windows.Forms.CheckBox u_chkPersistFolderLocation;
        private System.Windows.Forms.CheckBox u_chkShowRefresh;
    }
}
