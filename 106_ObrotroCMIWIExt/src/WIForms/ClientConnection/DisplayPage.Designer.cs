namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class DisplayPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayPage));
            this.u_FlowPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_AllowCustomWindowSize = new System.Windows.Forms.CheckBox();
            this.u_AllowFontSmoothing = new System.Windows.Forms.CheckBox();
            this.u_IcaSettingOnlyMessage = new IcaSettingOnlyMessage();
            this.u_FlowPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_FlowPane
            // 
            this.u_FlowPane.Controls.Add(this.u_AllowCustomWindowSize);
            this.u_FlowPane.Controls.Add(this.u_AllowFontSmoothing);
            resources.ApplyResources(this.u_FlowPane, "u_FlowPane");
            this.u_FlowPane.Name = "u_FlowPane";
            // 
            // u_AllowCustomWindowSize
            // 
            resources.ApplyResources(this.u_AllowCustomWindowSize, "u_AllowCustomWindowSize");
            this.u_AllowCustomWindowSize.Name = "u_AllowCustomWindowSize";
            this.u_AllowCustomWindowSize.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_AllowFontSmoothing
            // 
            resources.ApplyResources(this.u_AllowFontSmoothing, "u_AllowFontSmoothing");
            this.u_AllowFontSmoothing.Name = "u_AllowFontSmoothing";
            this.u_AllowFontSmoothing.UseVisualStyleBackColor = true;
            this.u_AllowFontSmoothing.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_IcaSettingOnlyMessage
            // 
            resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
            this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
            this.u_IcaSettingOnlyMessage.UseSingular = false;
            // 
            // DisplayPage
            // 
            this.Controls.Add(this.u_FlowPane);
            this.Controls.Add(this.u_IcaSettingOnlyMessage);
            this.Name = "DisplayPage";
            resources.ApplyResources(this, "$this");
            this.u_FlowPane.ResumeLayout(false);
            this.u_FlowPane.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel u_FlowPane;
        private System.Windows.Forms.CheckBox u_AllowCustomWindowSize;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
        private System.Windows.Forms.CheckBox u_AllowFontSmoothing;
    }
}
