using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class ConnectionPerformance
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionPerformance));
            this.u_FlowPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_EnBandwidth = new System.Windows.Forms.CheckBox();
            this.u_AllowCustColor = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomAudio = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomPrinting = new System.Windows.Forms.CheckBox();
            this.u_IcaSettingOnlyMessage = new IcaSettingOnlyMessage();
            this.u_FlowPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_FlowPane
            // 
            this.u_FlowPane.Controls.Add(this.u_EnBandwidth);
            this.u_FlowPane.Controls.Add(this.u_AllowCustColor);
            this.u_FlowPane.Controls.Add(this.u_AllowCustomAudio);
            this.u_FlowPane.Controls.Add(this.u_AllowCustomPrinting);
            resources.ApplyResources(this.u_FlowPane, "u_FlowPane");
            this.u_FlowPane.Name = "u_FlowPane";
            // 
            // u_EnBandwidth
            // 
            resources.ApplyResources(this.u_EnBandwidth, "u_EnBandwidth");
            this.u_EnBandwidth.Name = "u_EnBandwidth";
            this.u_EnBandwidth.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_AllowCustColor
            // 
            resources.ApplyResources(this.u_AllowCustColor, "u_AllowCustColor");
            this.u_AllowCustColor.Name = "u_AllowCustColor";
            this.u_AllowCustColor.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_AllowCustomAudio
            // 
            resources.ApplyResources(this.u_AllowCustomAudio, "u_AllowCustomAudio");
            this.u_AllowCustomAudio.Name = "u_AllowCustomAudio";
            this.u_AllowCustomAudio.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_AllowCustomPrinting
            // 
            resources.ApplyResources(this.u_AllowCustomPrinting, "u_AllowCustomPrinting");
            this.u_AllowCustomPrinting.Name = "u_AllowCustomPrinting";
            this.u_AllowCustomPrinting.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // u_IcaSettingOnlyMessage
            // 
            resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
            this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
            this.u_IcaSettingOnlyMessage.UseSingular = false;
            // 
            // ConnectionPerformance
            // 
            this.Controls.Add(this.u_FlowPane);
            this.Controls.Add(this.u_IcaSettingOnlyMessage);
            this.Name = "ConnectionPerformance";
            resources.ApplyResources(this, "$this");
            this.ParentSize = EditorSize.Large;
            this.u_FlowPane.ResumeLayout(false);
            this.u_FlowPane.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel u_FlowPane;
        private System.Windows.Forms.CheckBox u_AllowCustomAudio;
        private System.Windows.Forms.CheckBox u_AllowCustomPrinting;
        private System.Windows.Forms.CheckBox u_AllowCustColor;
        private System.Windows.Forms.CheckBox u_EnBandwidth;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
    }
}
