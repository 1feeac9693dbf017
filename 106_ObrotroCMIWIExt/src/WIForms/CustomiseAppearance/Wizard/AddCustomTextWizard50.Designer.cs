namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    partial class AddCustomTextWizard50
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddCustomTextWizard));
            this.SuspendLayout();
            // 
            // AddCustomTextWizard
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddCustomTextWizard";
            this.ShowSteps = false;
            this.ResumeLayout(false);
        }
    }
}
