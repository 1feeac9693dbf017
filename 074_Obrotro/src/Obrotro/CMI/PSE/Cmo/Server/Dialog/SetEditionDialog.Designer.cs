namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    partial class SetEditionDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetEditionDialog));
            this.instructionsLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.multiSelectLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.advRB = new System.Windows.Forms.RadioButton();
            this.entRB = new System.Windows.Forms.RadioButton();
            this.pltRB = new System.Windows.Forms.RadioButton();
            this.otherRB = new System.Windows.Forms.RadioButton();
            this.otherTB = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // instructionsLabel
            // 
            this.instructionsLabel.AccessibleName = null;
            resources.ApplyResources(this.instructionsLabel, "instructionsLabel");
            this.instructionsLabel.BackColor = System.Drawing.SystemColors.Control;
            this.instructionsLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.instructionsLabel.MultiLine = true;
            this.instructionsLabel.Name = "instructionsLabel";
            this.instructionsLabel.TruncatedToolTipText = null;
            this.instructionsLabel.UnTruncatedToolTipText = null;
            // 
            // multiSelectLabel
            // 
            this.multiSelectLabel.AccessibleName = null;
            resources.ApplyResources(this.multiSelectLabel, "multiSelectLabel");
            this.multiSelectLabel.BackColor = System.Drawing.SystemColors.Control;
            this.multiSelectLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.multiSelectLabel.MultiLine = true;
            this.multiSelectLabel.Name = "multiSelectLabel";
            this.multiSelectLabel.TruncatedToolTipText = null;
            this.multiSelectLabel.UnTruncatedToolTipText = null;
            // 
            // advRB
            // 
            resources.ApplyResources(this.advRB, "advRB");
            this.advRB.Name = "advRB";
            this.advRB.TabStop = true;
            this.advRB.UseVisualStyleBackColor = true;
            // 
            // entRB
            // 
            resources.ApplyResources(this.entRB, "entRB");
            this.entRB.Name = "entRB";
            this.entRB.TabStop = true;
            this.entRB.UseVisualStyleBackColor = true;
            // 
            // pltRB
            // 
            resources.ApplyResources(this.pltRB, "pltRB");
            this.pltRB.Name = "pltRB";
            this.pltRB.TabStop = true;
            this.pltRB.UseVisualStyleBackColor = true;
            // 
            // otherRB
            // 
            resources.ApplyResources(this.otherRB, "otherRB");
            this.otherRB.Name = "otherRB";
            this.otherRB.TabStop = true;
            this.otherRB.UseVisualStyleBackColor = true;
            this.otherRB.CheckedChanged += new System.EventHandler(this.EditionChanged);
            // 
            // otherTB
            // 
            resources.ApplyResources(this.otherTB, "otherTB");
            this.otherTB.Name = "otherTB";
            this.otherTB.TextChanged += new System.EventHandler(this.EditionChanged);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // SetEditionDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.otherTB);
            this.Controls.Add(this.otherRB);
            this.Controls.Add(this.pltRB);
            this.Controls.Add(this.entRB);
            this.Controls.Add(this.advRB);
            this.Controls.Add(this.multiSelectLabel);
            this.Controls.Add(this.instructionsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetEditionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Obrotro.WinFormsControls.Forms.TLabel instructionsLabel;
        private Obrotro.WinFormsControls.Forms.TLabel multiSelectLabel;
        private System.Windows.Forms.RadioButton advRB;
        private System.Windows.Forms.RadioButton entRB;
        private System.Windows.Forms.RadioButton pltRB;
        private System.Windows.Forms.RadioButton otherRB;
        private System.Windows.Forms.TextBox otherTB;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
