namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    partial class CpuUtilizationPage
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
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CpuUtilizationPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_rbUserPreferentialCpu = new System.Windows.Forms.RadioButton();
            this.u_rbFairShareCpuMgmt = new System.Windows.Forms.RadioButton();
            this.u_rbNoCpuMgmt = new System.Windows.Forms.RadioButton();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_rbUserPreferentialCpu);
            this.panel1.Controls.Add(this.u_rbFairShareCpuMgmt);
            this.panel1.Controls.Add(this.u_rbNoCpuMgmt);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_rbUserPreferentialCpu
            // 
            resources.ApplyResources(this.u_rbUserPreferentialCpu, "u_rbUserPreferentialCpu");
            this.u_rbUserPreferentialCpu.Name = "u_rbUserPreferentialCpu";
            this.u_rbUserPreferentialCpu.TabStop = true;
            this.u_rbUserPreferentialCpu.UseVisualStyleBackColor = true;
            // 
            // u_rbFairShareCpuMgmt
            // 
            resources.ApplyResources(this.u_rbFairShareCpuMgmt, "u_rbFairShareCpuMgmt");
            this.u_rbFairShareCpuMgmt.Name = "u_rbFairShareCpuMgmt";
            this.u_rbFairShareCpuMgmt.TabStop = true;
            this.u_rbFairShareCpuMgmt.UseVisualStyleBackColor = true;
            // 
            // u_rbNoCpuMgmt
            // 
            resources.ApplyResources(this.u_rbNoCpuMgmt, "u_rbNoCpuMgmt");
            this.u_rbNoCpuMgmt.Name = "u_rbNoCpuMgmt";
            this.u_rbNoCpuMgmt.TabStop = true;
            this.u_rbNoCpuMgmt.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // CpuUtilizationPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "CpuUtilizationPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private System.Windows.Forms.RadioButton u_rbNoCpuMgmt;
        private System.Windows.Forms.RadioButton u_rbFairShareCpuMgmt;
        private System.Windows.Forms.RadioButton u_rbUserPreferentialCpu;
    }
}
