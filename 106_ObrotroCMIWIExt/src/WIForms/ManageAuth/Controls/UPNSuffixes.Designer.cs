namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    partial class UPNSuffixes
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UPNSuffixes));
            this.u_upnSuffixesList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_upnBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_anyUPN = new System.Windows.Forms.RadioButton();
            this.u_restrictUPN = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // u_upnSuffixesList
            // 
            resources.ApplyResources(this.u_upnSuffixesList, "u_upnSuffixesList");
            this.u_upnSuffixesList.Name = "u_upnSuffixesList";
            this.u_upnSuffixesList.ShowUpDown = false;
            this.u_upnSuffixesList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_upnSuffixesList_Edit);
            this.u_upnSuffixesList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_upnSuffixesList_Remove);
            this.u_upnSuffixesList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_upnSuffixesList_Add);
            // 
            // u_upnBar
            // 
            resources.ApplyResources(this.u_upnBar, "u_upnBar");
            this.u_upnBar.Name = "u_upnBar";
            this.u_upnBar.TabStop = false;
            // 
            // u_anyUPN
            // 
            this.u_anyUPN.Checked = true;
            resources.ApplyResources(this.u_anyUPN, "u_anyUPN");
            this.u_anyUPN.Name = "u_anyUPN";
            this.u_anyUPN.TabStop = true;
            // 
            // u_restrictUPN
            // 
            resources.ApplyResources(this.u_restrictUPN, "u_restrictUPN");
            this.u_restrictUPN.Name = "u_restrictUPN";
            this.u_restrictUPN.TabStop = true;
            this.u_restrictUPN.CheckedChanged += new System.EventHandler(this.u_restrictUPN_CheckedChanged);
            // 
            // UPNSuffixes
            // 
            this.Controls.Add(this.u_restrictUPN);
            this.Controls.Add(this.u_anyUPN);
            this.Controls.Add(this.u_upnSuffixesList);
            this.Controls.Add(this.u_upnBar);
            this.Name = "UPNSuffixes";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView u_upnSuffixesList;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_upnBar;
        private System.Windows.Forms.RadioButton u_anyUPN;
        private System.Windows.Forms.RadioButton u_restrictUPN;



    }
}
