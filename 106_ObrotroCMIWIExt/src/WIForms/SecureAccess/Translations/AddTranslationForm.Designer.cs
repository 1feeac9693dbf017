#pragma warning disable 1591, 1587

using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations {
    partial class AddTranslationForm {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddTranslationForm));
            this.u_ExtAddress = new System.Windows.Forms.TextBox();
            this.u_ExtAddressLabel = new System.Windows.Forms.Label();
            this.u_IntPortLabel = new System.Windows.Forms.Label();
            this.u_ExtPort = new System.Windows.Forms.TextBox();
            this.u_AccessTypeGroup = new System.Windows.Forms.GroupBox();
            this.u_AllRoutesRadio = new System.Windows.Forms.RadioButton();
            this.u_ClientRouteRadio = new System.Windows.Forms.RadioButton();
            this.u_SGRouteRadio = new System.Windows.Forms.RadioButton();
            this.u_IntAddrLabel = new System.Windows.Forms.Label();
            this.u_ExtPortLabel = new System.Windows.Forms.Label();
            this.u_IntPort = new System.Windows.Forms.TextBox();
            this.u_BottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_IntAddress = new System.Windows.Forms.TextBox();
            this.u_AccessTypeGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ExtAddress
            // 
            resources.ApplyResources(this.u_ExtAddress, "u_ExtAddress");
            this.u_ExtAddress.Name = "u_ExtAddress";
            // 
            // u_ExtAddressLabel
            // 
            resources.ApplyResources(this.u_ExtAddressLabel, "u_ExtAddressLabel");
            this.u_ExtAddressLabel.Name = "u_ExtAddressLabel";
            // 
            // u_IntPortLabel
            // 
            resources.ApplyResources(this.u_IntPortLabel, "u_IntPortLabel");
            this.u_IntPortLabel.Name = "u_IntPortLabel";
            // 
            // u_ExtPort
            // 
            resources.ApplyResources(this.u_ExtPort, "u_ExtPort");
            this.u_ExtPort.Name = "u_ExtPort";
            // 
            // u_AccessTypeGroup
            // 
            this.u_AccessTypeGroup.Controls.Add(this.u_AllRoutesRadio);
            this.u_AccessTypeGroup.Controls.Add(this.u_ClientRouteRadio);
            this.u_AccessTypeGroup.Controls.Add(this.u_SGRouteRadio);
            resources.ApplyResources(this.u_AccessTypeGroup, "u_AccessTypeGroup");
            this.u_AccessTypeGroup.Name = "u_AccessTypeGroup";
            this.u_AccessTypeGroup.TabStop = false;
            // 
            // u_AllRoutesRadio
            // 
            resources.ApplyResources(this.u_AllRoutesRadio, "u_AllRoutesRadio");
            this.u_AllRoutesRadio.Name = "u_AllRoutesRadio";
            // 
            // u_ClientRouteRadio
            // 
            this.u_ClientRouteRadio.Checked = true;
            resources.ApplyResources(this.u_ClientRouteRadio, "u_ClientRouteRadio");
            this.u_ClientRouteRadio.Name = "u_ClientRouteRadio";
            this.u_ClientRouteRadio.TabStop = true;
            // 
            // u_SGRouteRadio
            // 
            resources.ApplyResources(this.u_SGRouteRadio, "u_SGRouteRadio");
            this.u_SGRouteRadio.Name = "u_SGRouteRadio";
            // 
            // u_IntAddrLabel
            // 
            resources.ApplyResources(this.u_IntAddrLabel, "u_IntAddrLabel");
            this.u_IntAddrLabel.Name = "u_IntAddrLabel";
            // 
            // u_ExtPortLabel
            // 
            resources.ApplyResources(this.u_ExtPortLabel, "u_ExtPortLabel");
            this.u_ExtPortLabel.Name = "u_ExtPortLabel";
            // 
            // u_IntPort
            // 
            resources.ApplyResources(this.u_IntPort, "u_IntPort");
            this.u_IntPort.Name = "u_IntPort";
            // 
            // u_BottomBar
            // 
            resources.ApplyResources(this.u_BottomBar, "u_BottomBar");
            this.u_BottomBar.Name = "u_BottomBar";
            this.u_BottomBar.TabStop = false;
            // 
            // u_IntAddress
            // 
            resources.ApplyResources(this.u_IntAddress, "u_IntAddress");
            this.u_IntAddress.Name = "u_IntAddress";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_IntAddress);
            this.Controls.Add(this.u_BottomBar);
            this.Controls.Add(this.u_ExtAddress);
            this.Controls.Add(this.u_IntPortLabel);
            this.Controls.Add(this.u_ExtPort);
            this.Controls.Add(this.u_AccessTypeGroup);
            this.Controls.Add(this.u_IntAddrLabel);
            this.Controls.Add(this.u_ExtPortLabel);
            this.Controls.Add(this.u_IntPort);
            this.Controls.Add(this.u_ExtAddressLabel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.alternateAddress);
            this.Name = "AddTranslationForm";
            this.Controls.SetChildIndex(this.u_ExtAddressLabel, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_IntPort, 0);
            this.Controls.SetChildIndex(this.u_ExtPortLabel, 0);
            this.Controls.SetChildIndex(this.u_IntAddrLabel, 0);
            this.Controls.SetChildIndex(this.u_AccessTypeGroup, 0);
            this.Controls.SetChildIndex(this.u_ExtPort, 0);
            this.Controls.SetChildIndex(this.u_IntPortLabel, 0);
            this.Controls.SetChildIndex(this.u_ExtAddress, 0);
            this.Controls.SetChildIndex(this.u_BottomBar, 0);
            this.Controls.SetChildIndex(this.u_IntAddress, 0);
            this.u_AccessTypeGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.TextBox u_ExtAddress;
        protected System.Windows.Forms.TextBox u_ExtPort;
        private System.Windows.Forms.GroupBox u_AccessTypeGroup;
        protected System.Windows.Forms.RadioButton u_AllRoutesRadio;
        protected System.Windows.Forms.RadioButton u_ClientRouteRadio;
        protected System.Windows.Forms.RadioButton u_SGRouteRadio;
        protected System.Windows.Forms.TextBox u_IntPort;
        private Label u_ExtAddressLabel;
        private Label u_IntPortLabel;
        private Label u_IntAddrLabel;
        private Label u_ExtPortLabel;
        private SeparatorBar u_BottomBar;
        protected TextBox u_IntAddress;
        protected TranslationRuleListViewItem m_Item;
        private StringCollection m_OtherRules;
    }
}
