namespace Obrotro.CMI.PSE.Cmo.Farm.Dialogs
{
    internal partial class VipCountDialog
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VipCountDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.u_field = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.u_field)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_field
            // 
            resources.ApplyResources(this.u_field, "u_field");
            this.u_field.Name = "u_field";
            // 
            // u_ok
            // 
            this.u_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            // 
            // u_cancel
            // 
            this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            // 
            // VipCountDialog
            // 
            this.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancel;
            this.Controls.Add(this.u_cancel);
            this.Controls.Add(this.u_ok);
            this.Controls.Add(this.u_field);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VipCountDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.u_field)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_field;
        private System.Windows.Forms.Button u_ok;
        private System.Windows.Forms.Button u_cancel;
    }
}
