namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    partial class StaggerPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel u_mainPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StaggerPage));
            this.u_mainPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // u_mainPanel
            // 
            resources.ApplyResources(this.u_mainPanel, "u_mainPanel");
            this.u_mainPanel.Name = "u_mainPanel";
            // 
            // StaggerPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_mainPanel);
            this.Name = "StaggerPage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.MediumTall;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
