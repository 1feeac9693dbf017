namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    partial class WelcomePage
    {
        private System.ComponentModel.IContainer components = null;
        private Obrotro.WinFormsControls.Forms.TLabel u_welcomeMessage;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this.u_welcomeMessage = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_welcomeMessage
            // 
            this.u_welcomeMessage.AccessibleName = null;
            this.u_welcomeMessage.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_welcomeMessage, "u_welcomeMessage");
            this.u_welcomeMessage.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_welcomeMessage.MultiLine = true;
            this.u_welcomeMessage.Name = "u_welcomeMessage";
            this.u_welcomeMessage.TruncatedToolTipText = null;
            this.u_welcomeMessage.UnTruncatedToolTipText = null;
            // 
            // WelcomePage
            // 
            this.Controls.Add(this.u_welcomeMessage);
            this.Name = "WelcomePage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
