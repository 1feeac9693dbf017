namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    partial class RADEPage
    {
        private System.Windows.Forms.FlowLayoutPanel u_flowLayout;
        private Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.ApplicationTypeCtrl u_applicationTypeCtrl1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RADEPage));
            this.u_flowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.u_applicationTypeCtrl1 = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.ApplicationTypeCtrl();
            this.u_flowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_flowLayout
            // 
            this.u_flowLayout.Controls.Add(this.u_applicationTypeCtrl1);
            resources.ApplyResources(this.u_flowLayout, "u_flowLayout");
            this.u_flowLayout.Name = "u_flowLayout";
            // 
            // u_applicationTypeCtrl1
            // 
            resources.ApplyResources(this.u_applicationTypeCtrl1, "u_applicationTypeCtrl1");
            this.u_applicationTypeCtrl1.Name = "u_applicationTypeCtrl1";
            // 
            // RADEPage
            // 
            this.Controls.Add(this.u_flowLayout);
            this.Name = "RADEPage";
            resources.ApplyResources(this, "$this");
            this.u_flowLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
