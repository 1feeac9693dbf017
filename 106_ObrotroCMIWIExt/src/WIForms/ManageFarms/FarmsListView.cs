/*
 * Defines the farm list control that ManageFarmsLeaf hosts. It extends CustomManagedListView and,
 * while it is being built, adds five clickable headers to the inherited u_ListView: farm name, XML
 * port, XML transport, SSL relay port and XML servers, in that order. Header captions and sizes
 * come from the class resources.
 */
using Obrotro.WinFormsControls;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// list view of farms to show in the ManageFarmsForm
    /// </summary>
    public class FarmsListView : Obrotro.CMI.WIExt.Forms.Controls.ManagedList.CustomManagedListView
    {
        #region Data Members

        //FarmsColumnHeaders
        private System.Windows.Forms.ColumnHeader FarmName;
        private System.Windows.Forms.ColumnHeader XMLPort;
        private System.Windows.Forms.ColumnHeader XMLTransport;
        private System.Windows.Forms.ColumnHeader SSLRelayPort;
        private System.Windows.Forms.ColumnHeader XMLServers;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor	/ Dispose

        public FarmsListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Sub-items show under these headers by position, so adding, removing or reordering a
        /// header shifts which value appears in which column.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FarmsListView));
            this.FarmName = new System.Windows.Forms.ColumnHeader();
            this.XMLPort = new System.Windows.Forms.ColumnHeader();
            this.XMLTransport = new System.Windows.Forms.ColumnHeader();
            this.SSLRelayPort = new System.Windows.Forms.ColumnHeader();
            this.XMLServers = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // u_ListView
            // 
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FarmName,
            this.XMLPort,
            this.XMLTransport,
            this.SSLRelayPort,
            this.XMLServers});
            this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            // 
            // FarmName
            // 
            resources.ApplyResources(this.FarmName, "FarmName");
            // 
            // XMLPort
            // 
            resources.ApplyResources(this.XMLPort, "XMLPort");
            // 
            // XMLTransport
            // 
            resources.ApplyResources(this.XMLTransport, "XMLTransport");
            // 
            // SSLRelayPort
            // 
            resources.ApplyResources(this.SSLRelayPort, "SSLRelayPort");
            // 
            // XMLServers
            // 
            resources.ApplyResources(this.XMLServers, "XMLServers");
            // 
            // FarmsListView
            // 
            this.Name = "FarmsListView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
