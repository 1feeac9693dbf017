/*
 * Defines the farm list control that MCMManageFarmsLeaf hosts. It is a CustomManagedListView whose
 * inherited u_ListView gets six clickable headers: farm name, ECS URL, XML port, transport, SSL
 * relay port and servers, in that order. Header text and layout are read from resources.
 */
using Obrotro.WinFormsControls;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// list view of farms to show in the MCMManageFarmsForm
    /// </summary>
    public class MCMFarmsListView : Obrotro.CMI.WIExt.Forms.Controls.ManagedList.CustomManagedListView
    {
        #region Data Members

		//FarmsColumnHeaders
        private System.Windows.Forms.ColumnHeader FarmName;
        private System.Windows.Forms.ColumnHeader ECSUrl;
        private System.Windows.Forms.ColumnHeader XMLPort;
        private System.Windows.Forms.ColumnHeader Transport;
		private System.Windows.Forms.ColumnHeader SSLRelayPort;
        private System.Windows.Forms.ColumnHeader Servers;
        private System.ComponentModel.IContainer components;

		#endregion

		#region Constructor	/ Dispose

		public MCMFarmsListView()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// The header order must match the indices that MCMFarmListViewItem.UpdateSubItems writes,
		/// from 0 for the name through 5 for the servers, or values land under the wrong column.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MCMFarmsListView));
            this.FarmName = new System.Windows.Forms.ColumnHeader();
            this.ECSUrl = new System.Windows.Forms.ColumnHeader();
            this.XMLPort = new System.Windows.Forms.ColumnHeader();
            this.Transport = new System.Windows.Forms.ColumnHeader();
            this.SSLRelayPort = new System.Windows.Forms.ColumnHeader();
            this.Servers = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // u_ListView
            // 
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FarmName,
            this.ECSUrl,
            this.XMLPort,
            this.Transport,
            this.SSLRelayPort,
            this.Servers});
            this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            // 
            // FarmName
            // 
            resources.ApplyResources(this.FarmName, "FarmName");
            // 
            // ECSUrl
            // 
            resources.ApplyResources(this.ECSUrl, "ECSUrl");
            // 
            // XMLPort
            // 
            resources.ApplyResources(this.XMLPort, "XMLPort");
            // 
            // Transport
            // 
            resources.ApplyResources(this.Transport, "Transport");
            // 
            // SSLRelayPort
            // 
            resources.ApplyResources(this.SSLRelayPort, "SSLRelayPort");
            // 
            // Servers
            // 
            resources.ApplyResources(this.Servers, "Servers");
            // 
            // MCMFarmsListView
            // 
            this.Name = "MCMFarmsListView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

	}
}
