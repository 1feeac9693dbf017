namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    partial class BooleanSettingsControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BooleanSettingsControl));
            this.u_groupBox = new System.Windows.Forms.GroupBox();
            this.u_customizeBooleanCB = new System.Windows.Forms.CheckBox();
            this.u_booleanCB = new System.Windows.Forms.CheckBox();
            this.u_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_groupBox
            // 
            resources.ApplyResources(this.u_groupBox, "u_groupBox");
            this.u_groupBox.Controls.Add(this.u_customizeBooleanCB);
            this.u_groupBox.Controls.Add(this.u_booleanCB);
            this.u_groupBox.Name = "u_groupBox";
            this.u_groupBox.TabStop = false;
            // 
            // u_customizeBooleanCB
            // 
            resources.ApplyResources(this.u_customizeBooleanCB, "u_customizeBooleanCB");
            this.u_customizeBooleanCB.Name = "u_customizeBooleanCB";
            this.u_customizeBooleanCB.UseVisualStyleBackColor = true;
            this.u_customizeBooleanCB.CheckedChanged += new System.EventHandler(this.u_checkboxStateChanged);
            // 
            // u_booleanCB
            // 
            resources.ApplyResources(this.u_booleanCB, "u_booleanCB");
            this.u_booleanCB.Name = "u_booleanCB";
            this.u_booleanCB.UseVisualStyleBackColor = true;
            this.u_booleanCB.CheckedChanged += new System.EventHandler(this.u_checkboxStateChanged);
            // 
            // BooleanSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_groupBox);
            this.Name = "BooleanSettingsControl";
            this.u_groupBox.ResumeLayout(false);
            this.u_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox u_groupBox;
        private System.Windows.Forms.CheckBox u_customizeBooleanCB;
        private System.Windows.Forms.CheckBox u_booleanCB;
    }
}
