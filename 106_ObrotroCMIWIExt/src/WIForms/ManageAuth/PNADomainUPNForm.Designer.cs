namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    partial class PNADomainUPNForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNADomainUPNForm));
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_iconMessage = new global::Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_iconMessage45 = new global::Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_domainDisplay = new global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.DomainDisplay();
            this.u_upnSuffixes = new global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.UPNSuffixes();
            this.u_credentialPassthru = new global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.PNAPassthruCredentialType();
            this.u_bar = new global::Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_iconMessage);
            this.u_bodyPanel.Controls.Add(this.u_iconMessage45);
            this.u_bodyPanel.Controls.Add(this.u_domainDisplay);
            this.u_bodyPanel.Controls.Add(this.u_upnSuffixes);
            this.u_bodyPanel.Controls.Add(this.u_credentialPassthru);
            this.u_bodyPanel.Controls.Add(this.u_bar);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_iconMessage
            // 
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = global::Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            // 
            // u_iconMessage45
            // 
            resources.ApplyResources(this.u_iconMessage45, "u_iconMessage45");
            this.u_iconMessage45.InfoIcon = global::Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage45.Name = "u_iconMessage45";
            // 
            // u_domainDisplay
            // 
            resources.ApplyResources(this.u_domainDisplay, "u_domainDisplay");
            this.u_domainDisplay.Name = "u_domainDisplay";
            // 
            // u_upnSuffixes
            // 
            resources.ApplyResources(this.u_upnSuffixes, "u_upnSuffixes");
            this.u_upnSuffixes.Name = "u_upnSuffixes";
            // 
            // u_credentialPassthru
            // 
            resources.ApplyResources(this.u_credentialPassthru, "u_credentialPassthru");
            this.u_credentialPassthru.Name = "u_credentialPassthru";
            // 
            // u_bar
            // 
            resources.ApplyResources(this.u_bar, "u_bar");
            this.u_bar.Name = "u_bar";
            this.u_bar.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "PNADomainUPNForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.DomainDisplay u_domainDisplay;
        private global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.UPNSuffixes u_upnSuffixes;
        private global::Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_bar;
        private global::Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_iconMessage;
        private global::Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_iconMessage45;
        private global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.PNAPassthruCredentialType u_credentialPassthru;
    }
}
