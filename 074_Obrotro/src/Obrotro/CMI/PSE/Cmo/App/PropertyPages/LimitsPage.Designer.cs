namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    partial class LimitsPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LimitsPage));
            this.concurrentGroup = new System.Windows.Forms.GroupBox();
            this.onePerUserCB = new System.Windows.Forms.CheckBox();
            this.maxInstances = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.maxInstancesLbl = new System.Windows.Forms.Label();
            this.limitMaxInstancesCB = new System.Windows.Forms.CheckBox();
            this.cpuPriorityLbl = new System.Windows.Forms.Label();
            this.cpuPriorityCombo = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.concurrentGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxInstances)).BeginInit();
            this.SuspendLayout();
            // 
            // concurrentGroup
            // 
            resources.ApplyResources(this.concurrentGroup, "concurrentGroup");
            this.concurrentGroup.Controls.Add(this.onePerUserCB);
            this.concurrentGroup.Controls.Add(this.maxInstances);
            this.concurrentGroup.Controls.Add(this.maxInstancesLbl);
            this.concurrentGroup.Controls.Add(this.limitMaxInstancesCB);
            this.concurrentGroup.Name = "concurrentGroup";
            this.concurrentGroup.TabStop = false;
            // 
            // onePerUserCB
            // 
            resources.ApplyResources(this.onePerUserCB, "onePerUserCB");
            this.onePerUserCB.Name = "onePerUserCB";
            this.onePerUserCB.UseVisualStyleBackColor = true;
            // 
            // maxInstances
            // 
            resources.ApplyResources(this.maxInstances, "maxInstances");
            this.maxInstances.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.maxInstances.Name = "maxInstances";
            this.maxInstances.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // maxInstancesLbl
            // 
            resources.ApplyResources(this.maxInstancesLbl, "maxInstancesLbl");
            this.maxInstancesLbl.Name = "maxInstancesLbl";
            // 
            // limitMaxInstancesCB
            // 
            resources.ApplyResources(this.limitMaxInstancesCB, "limitMaxInstancesCB");
            this.limitMaxInstancesCB.Name = "limitMaxInstancesCB";
            this.limitMaxInstancesCB.UseVisualStyleBackColor = true;
            // 
            // cpuPriorityLbl
            // 
            resources.ApplyResources(this.cpuPriorityLbl, "cpuPriorityLbl");
            this.cpuPriorityLbl.Name = "cpuPriorityLbl";
            // 
            // cpuPriorityCombo
            // 
            resources.ApplyResources(this.cpuPriorityCombo, "cpuPriorityCombo");
            this.cpuPriorityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cpuPriorityCombo.FormattingEnabled = true;
            this.cpuPriorityCombo.Name = "cpuPriorityCombo";
            // 
            // LimitsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cpuPriorityCombo);
            this.Controls.Add(this.cpuPriorityLbl);
            this.Controls.Add(this.concurrentGroup);
            this.Name = "LimitsPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.concurrentGroup.ResumeLayout(false);
            this.concurrentGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxInstances)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox concurrentGroup;
        private System.Windows.Forms.Label maxInstancesLbl;
        private System.Windows.Forms.CheckBox limitMaxInstancesCB;
        private System.Windows.Forms.CheckBox onePerUserCB;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown maxInstances;
        private System.Windows.Forms.Label cpuPriorityLbl;
        private System.Windows.Forms.ComboBox cpuPriorityCombo;
    }
}
