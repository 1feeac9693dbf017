namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    partial class JobInspectionDesignerViewControl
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
            this.panelWorkflowView = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelWorkflowView
            // 
            this.panelWorkflowView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWorkflowView.Location = new System.Drawing.Point(0, 0);
            this.panelWorkflowView.Name = "panelWorkflowView";
            this.panelWorkflowView.Size = new System.Drawing.Size(150, 150);
            this.panelWorkflowView.TabIndex = 0;
            // 
            // JobInspectionDesignerViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelWorkflowView);
            this.Name = "JobInspectionDesignerViewControl";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelWorkflowView;
    }
}
