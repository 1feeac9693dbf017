namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    partial class PrimaryFarmPage
    {
        protected System.Windows.Forms.Label u_FarmNameLabel;
        protected System.Windows.Forms.TextBox u_FarmName;
        private System.Windows.Forms.Panel u_SettingsPanel;
        private System.Windows.Forms.Panel u_ServersPanel;
        private Obrotro.CMI.WIExt.WIForms.ManageFarms.ECSSettingsCtrl u_ECSSettingsCtrl;
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView u_ServersList;
        private Obrotro.CMI.WIExt.WIForms.Controls.XMLTransportChooser u_xmlTransportChooser;
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrimaryFarmPage));
            this.u_FarmNameLabel = new System.Windows.Forms.Label();
            this.u_FarmName = new System.Windows.Forms.TextBox();
            this.u_SettingsPanel = new System.Windows.Forms.Panel();
            this.u_ServersPanel = new System.Windows.Forms.Panel();
            this.u_xmlTransportChooser = new Obrotro.CMI.WIExt.WIForms.Controls.XMLTransportChooser();
            this.u_ServersList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_ECSSettingsCtrl = new Obrotro.CMI.WIExt.WIForms.ManageFarms.ECSSettingsCtrl();
            this.u_SettingsPanel.SuspendLayout();
            this.u_ServersPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_FarmNameLabel
            // 
            resources.ApplyResources(this.u_FarmNameLabel, "u_FarmNameLabel");
            this.u_FarmNameLabel.Name = "u_FarmNameLabel";
            // 
            // u_FarmName
            // 
            resources.ApplyResources(this.u_FarmName, "u_FarmName");
            this.u_FarmName.Name = "u_FarmName";
            this.u_FarmName.TextChanged += new System.EventHandler(this.u_FarmName_TextChanged);
            // 
            // u_SettingsPanel
            // 
            this.u_SettingsPanel.Controls.Add(this.u_ServersPanel);
            this.u_SettingsPanel.Controls.Add(this.u_ECSSettingsCtrl);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            // 
            // u_ServersPanel
            // 
            this.u_ServersPanel.Controls.Add(this.u_xmlTransportChooser);
            this.u_ServersPanel.Controls.Add(this.u_ServersList);
            resources.ApplyResources(this.u_ServersPanel, "u_ServersPanel");
            this.u_ServersPanel.Name = "u_ServersPanel";
            // 
            // u_xmlTransportChooser
            // 
            resources.ApplyResources(this.u_xmlTransportChooser, "u_xmlTransportChooser");
            this.u_xmlTransportChooser.Name = "u_xmlTransportChooser";
            this.u_xmlTransportChooser.Port = 80;
            this.u_xmlTransportChooser.SSLRelayPort = 443;
            this.u_xmlTransportChooser.TransportType = Obrotro.WI.Configuration.Routing.Server.XMLServiceTransport.HTTP;
            // 
            // u_ServersList
            // 
            resources.ApplyResources(this.u_ServersList, "u_ServersList");
            this.u_ServersList.Name = "u_ServersList";
            this.u_ServersList.ShowUpDown = true;
            this.u_ServersList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ServersList_Edit);
            this.u_ServersList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ServersList_Remove);
            this.u_ServersList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ServersList_Add);
            // 
            // u_ECSSettingsCtrl
            // 
            resources.ApplyResources(this.u_ECSSettingsCtrl, "u_ECSSettingsCtrl");
            this.u_ECSSettingsCtrl.Name = "u_ECSSettingsCtrl";
            // 
            // PrimaryFarmPage
            // 
            this.Controls.Add(this.u_FarmNameLabel);
            this.Controls.Add(this.u_FarmName);
            this.Controls.Add(this.u_SettingsPanel);
            this.Name = "PrimaryFarmPage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            resources.ApplyResources(this, "$this");
            this.u_SettingsPanel.ResumeLayout(false);
            this.u_ServersPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
