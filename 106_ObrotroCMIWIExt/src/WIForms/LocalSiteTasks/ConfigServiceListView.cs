/*
 * Adds one resource-defined column to m_ManagedList. After InitializeComponent sets that list's
 * header to Nonclickable, the constructor sets u_ListView's header style to None.
 */
namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks
{
    using System.Windows.Forms;
    
    using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;

    public class ConfigServiceListView : CustomManagedListView
    {
        private ColumnHeader columnHeader1;
        private System.ComponentModel.IContainer components;

        public ConfigServiceListView()
        {
            InitializeComponent();
            u_ListView.HeaderStyle = ColumnHeaderStyle.None;
        }
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigServiceListView));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // m_ManagedList
            // 
            this.m_ManagedList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader1});
            this.m_ManagedList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_ManagedList.Name = "m_ManagedList";
            this.m_ManagedList.Size = ((System.Drawing.Size)(resources.GetObject("m_ManagedList.Size")));
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
            this.columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader1.TextAlign")));
            this.columnHeader1.Width = ((int)(resources.GetObject("columnHeader1.Width")));
            // 
            // ConfigServiceListView
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.ListTitle = resources.GetString("$this.ListTitle");
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ConfigServiceListView";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
    }
}
