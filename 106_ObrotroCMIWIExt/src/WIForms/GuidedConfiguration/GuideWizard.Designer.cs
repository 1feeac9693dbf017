namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    partial class GuideWizard
    {
        private System.ComponentModel.IContainer components = null;

        internal enum PageKey
        {
            WELCOME = 0,
            PrimaryFarm,
            AuthenticationMethod,
            DomainRestriction,
            SiteLayout,
            RADE,           // Remote Application and Desktop Enabled
            AGE,            // Authenticated Application Enumeration
            Summary,
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuideWizard));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "GuideWizard";
            this.ShowSteps = false;
            this.ResumeLayout(false);
        }
    }
}
