namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class IcaSettingOnlyMessage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IcaSettingOnlyMessage));
            this.iconMessage1 = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.SuspendLayout();
            // 
            // iconMessage1
            // 
            resources.ApplyResources(this.iconMessage1, "iconMessage1");
            this.iconMessage1.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.iconMessage1.Name = "iconMessage1";
            // 
            // IcaSettingOnlyMessage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.iconMessage1);
            this.Name = "IcaSettingOnlyMessage";
            this.ResumeLayout(false);
        }

        #endregion

        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage iconMessage1;
    }
}
