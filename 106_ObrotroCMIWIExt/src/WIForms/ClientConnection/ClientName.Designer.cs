using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class ClientName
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientName));
            this.u_overrideIcaClientname = new System.Windows.Forms.CheckBox();
            this.u_warning = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_IcaSettingOnlyMessage = new IcaSettingOnlyMessage();
            this.u_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.u_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_overrideIcaClientname
            // 
            resources.ApplyResources(this.u_overrideIcaClientname, "u_overrideIcaClientname");
            this.u_overrideIcaClientname.Name = "u_overrideIcaClientname";
            this.u_overrideIcaClientname.UseVisualStyleBackColor = true;
            this.u_overrideIcaClientname.CheckedChanged += new System.EventHandler(this.u_overrideIcaClientname_CheckedChanged);
            // 
            // u_warning
            // 
            resources.ApplyResources(this.u_warning, "u_warning");
            this.u_warning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_warning.Name = "u_warning";
            // 
            // u_IcaSettingOnlyMessage
            // 
            resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
            this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
            this.u_IcaSettingOnlyMessage.UseSingular = true;
            // 
            // u_tableLayoutPanel
            // 
            resources.ApplyResources(this.u_tableLayoutPanel, "u_tableLayoutPanel");
            this.u_tableLayoutPanel.Controls.Add(this.u_overrideIcaClientname, 0, 0);
            this.u_tableLayoutPanel.Controls.Add(this.u_warning, 0, 1);
            this.u_tableLayoutPanel.Name = "u_tableLayoutPanel";
            // 
            // ClientName
            // 
            this.Controls.Add(this.u_tableLayoutPanel);
            this.Controls.Add(this.u_IcaSettingOnlyMessage);
            this.Name = "ClientName";
            resources.ApplyResources(this, "$this");
            this.ParentSize = EditorSize.Large;
            this.u_tableLayoutPanel.ResumeLayout(false);
            this.u_tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox u_overrideIcaClientname;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_warning;
        private System.Windows.Forms.TableLayoutPanel u_tableLayoutPanel;
    }
}
