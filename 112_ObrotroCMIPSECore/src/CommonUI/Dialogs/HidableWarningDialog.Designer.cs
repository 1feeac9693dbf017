namespace Obrotro.CMI.PSE.Core.CommonUI.Dialogs
{
    partial class HidableWarningDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox dontShowCB;
        private Obrotro.WinFormsControls.Forms.TLabel warningLbl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HidableWarningDialog));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.okButton = new System.Windows.Forms.Button();
            this.dontShowCB = new System.Windows.Forms.CheckBox();
            this.warningLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // dontShowCB
            // 
            resources.ApplyResources(this.dontShowCB, "dontShowCB");
            this.dontShowCB.Name = "dontShowCB";
            this.dontShowCB.UseVisualStyleBackColor = true;
            // 
            // warningLbl
            // 
            this.warningLbl.AccessibleName = null;
            resources.ApplyResources(this.warningLbl, "warningLbl");
            ((System.Windows.Forms.Control)this.warningLbl).BackColor = System.Drawing.SystemColors.Control;
            this.warningLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.warningLbl.MultiLine = true;
            ((System.Windows.Forms.Control)this.warningLbl).Name = "warningLbl";
            this.warningLbl.TruncatedToolTipText = null;
            this.warningLbl.UnTruncatedToolTipText = null;
            // 
            // HidableWarningDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dontShowCB);
            this.Controls.Add(this.warningLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HidableWarningDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
