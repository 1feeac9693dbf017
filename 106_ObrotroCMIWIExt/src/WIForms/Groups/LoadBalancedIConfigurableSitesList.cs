/*
 * User control holding a checkbox list of sites. Each row shows the site's ToString text and
 * carries the site in its Tag. Callers fill it with Populate, tick a given site with
 * CheckmarkSite, and read the ticks through SiteList. The group dialogs turn CheckedItems back
 * into sites through each item's Tag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.Groups
{
	public class LoadBalancedIConfigurableSitesList : UserControl
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.ListView u_SiteList;
        private System.Windows.Forms.ColumnHeader SiteName;

		public LoadBalancedIConfigurableSitesList()
		{
			// Required for Designer support.
            InitializeComponent();
            MaintainAccessibility();	
		}
        private void MaintainAccessibility()
        {
            // The list's accessible name is the column header text, trimmed.
            u_SiteList.AccessibleName = UIStringsHelper.TrimAccessibleName(SiteName.Text);
        }

        /// <summary>
        /// Exposes the ListView itself, so callers in this assembly read and clear its items
        /// directly.
        /// </summary>
        internal ListView SiteList
        {
            get
            {
                return u_SiteList;
            }
        }
        /// <summary>
        /// Find site in the list and select it.
        /// </summary>
        /// <param name="site"></param>
        public void CheckmarkSite(IConfigurableSite site)
        {
            // Items are compared by reference. Every item holding that exact object is ticked, and
            // nothing happens if none does.
            foreach (ListViewItem item in u_SiteList.Items)
            {
                if (site == item.Tag)
                {
                    item.Checked = true;
                }
            }
        }
        internal void Populate(List<IConfigurableSite> allSites)
        {
            ArrayList items = new ArrayList();
            foreach (IConfigurableSite iSite in allSites)
            {
                ListViewItem item = new IConfigurableSiteListViewItem(iSite);
                items.Add(item);
            }
            // Items are built first and swapped in with one AddRange, replacing anything shown
            // before. A null allSites throws at the foreach.
            u_SiteList.Items.Clear();
            u_SiteList.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
        }

        /// <summary>
        /// Nested class for LB List View Items.
        /// </summary>
        private class IConfigurableSiteListViewItem : ListViewItem
        {
            internal IConfigurableSiteListViewItem(IConfigurableSite site)
                : base(site.ToString())
            {
                Tag = site;
            }

            /// <summary>
            /// Returns the row text instead of ListViewItem's default formatting, so turning an
            /// item into a string gives the site's display text.
            /// </summary>
            public override string ToString()
            {
                return SubItems[0].Text;
            }
        }

        #region Disposal & Designer Call
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
            base.Dispose(disposing);
        }
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadBalancedIConfigurableSitesList));
            this.u_SiteList = new System.Windows.Forms.ListView();
            this.SiteName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // u_SiteList
            // 
            this.u_SiteList.CheckBoxes = true;
            this.u_SiteList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.SiteName});
            resources.ApplyResources(this.u_SiteList, "u_SiteList");
            this.u_SiteList.FullRowSelect = true;
            this.u_SiteList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_SiteList.Name = "u_SiteList";
            this.u_SiteList.UseCompatibleStateImageBehavior = false;
            this.u_SiteList.View = System.Windows.Forms.View.Details;
            // 
            // SiteName
            // 
            resources.ApplyResources(this.SiteName, "SiteName");
            // 
            // LoadBalancedIConfigurableSitesList
            // 
            this.Controls.Add(this.u_SiteList);
            this.Name = "LoadBalancedIConfigurableSitesList";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion
	}
}
