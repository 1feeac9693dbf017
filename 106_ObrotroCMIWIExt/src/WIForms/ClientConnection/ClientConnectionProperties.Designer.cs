using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class ClientConnectionProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientConnectionProperties));
            ((System.Windows.Forms.Control)this.u_topPanel).SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_topPanel
            // 
            resources.ApplyResources(this.u_topPanel, "u_topPanel");
            // 
            // u_navPanel
            // 
            resources.ApplyResources(this.u_navPanel, "u_navPanel");
            // 
            // u_rightPanel
            // 
            resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
            // 
            // u_pageDescriptionPanel
            // 
            resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
            // 
            // u_pagePanel
            // 
            resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
            // 
            // u_treeView
            // 
            resources.ApplyResources(this.u_treeView, "u_treeView");
            // 
            // ClientConnectionProperties
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ClientConnectionProperties";
            ((System.Windows.Forms.Control)this.u_topPanel).ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
