namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    partial class ImaIconProviderUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox fileGroup;
        private System.Windows.Forms.Label hostLbl;
        private System.Windows.Forms.ComboBox hostCombo;
        private System.Windows.Forms.Label fileLbl;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.TextBox fileNameTB;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImaIconProviderUI));
            this.fileGroup = new System.Windows.Forms.GroupBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.fileNameTB = new System.Windows.Forms.TextBox();
            this.fileLbl = new System.Windows.Forms.Label();
            this.hostCombo = new System.Windows.Forms.ComboBox();
            this.hostLbl = new System.Windows.Forms.Label();
            this.fileGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileGroup
            // 
            resources.ApplyResources(this.fileGroup, "fileGroup");
            this.fileGroup.Controls.Add(this.browseButton);
            this.fileGroup.Controls.Add(this.fileNameTB);
            this.fileGroup.Controls.Add(this.fileLbl);
            this.fileGroup.Controls.Add(this.hostCombo);
            this.fileGroup.Controls.Add(this.hostLbl);
            this.fileGroup.Name = "fileGroup";
            this.fileGroup.TabStop = false;
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // fileNameTB
            // 
            resources.ApplyResources(this.fileNameTB, "fileNameTB");
            this.fileNameTB.Name = "fileNameTB";
            this.fileNameTB.ReadOnly = true;
            // 
            // fileLbl
            // 
            resources.ApplyResources(this.fileLbl, "fileLbl");
            this.fileLbl.Name = "fileLbl";
            // 
            // hostCombo
            // 
            resources.ApplyResources(this.hostCombo, "hostCombo");
            this.hostCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hostCombo.FormattingEnabled = true;
            this.hostCombo.Name = "hostCombo";
            this.hostCombo.Sorted = true;
            this.hostCombo.SelectedIndexChanged += new System.EventHandler(this.hostCombo_SelectedIndexChanged);
            // 
            // hostLbl
            // 
            resources.ApplyResources(this.hostLbl, "hostLbl");
            this.hostLbl.Name = "hostLbl";
            // 
            // ImaIconProviderUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.fileGroup);
            this.Name = "ImaIconProviderUI";
            resources.ApplyResources(this, "$this");
            this.fileGroup.ResumeLayout(false);
            this.fileGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
