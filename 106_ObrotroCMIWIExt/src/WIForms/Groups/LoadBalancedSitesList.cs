/*
 * User control listing configurables by their compound display name in a single-column list
 * without checkboxes, so callers work with SelectedItems rather than ticks. Populate replaces the
 * contents and stores each configurable in its row's Tag for later lookup.
 */
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.Groups
{
    /// <summary>
    /// Class which defines a ListView containing a column for Site names.
    /// </summary>
    public class LoadBalancedSitesList : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.ListView u_SiteList;
        private System.Windows.Forms.ColumnHeader SiteName;

		public LoadBalancedSitesList()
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
        /// Exposes the ListView itself; RemoveSitesForm reads its selection and removes rows from
        /// it directly.
        /// </summary>
        internal ListView SiteList
        {
            get
            {
                return u_SiteList;
            }
        }

        internal void Populate(IEnumerable allSites)
        {
            ArrayList items = new ArrayList();
            // The collection is untyped, so each element is cast to IConfigurable. An element of
            // any other type throws InvalidCastException.
            foreach (IConfigurable iSite in allSites)
            {
                ListViewItem item = new SiteListViewItem(iSite);
                items.Add(item);
            }
            // Clearing before AddRange replaces earlier contents instead of appending to them.
            u_SiteList.Items.Clear();
            u_SiteList.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
        }

        /// <summary>
        /// Nested class for LB List View Items.
        /// </summary>
        private class SiteListViewItem : ListViewItem
        {
            internal SiteListViewItem(IConfigurable site)
            {
                Tag = site;
                // The row text comes from CompoundDisplayName, unlike the checkbox list, which
                // uses the site's ToString.
                string displayName = site.CompoundDisplayName;
                SubItems[0].Text = displayName;
                Text = displayName;
            }

            /// <summary>
            /// Gives the display name as the item's string form instead of ListViewItem's default
            /// formatting.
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
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadBalancedSitesList));
            this.u_SiteList = new System.Windows.Forms.ListView();
            this.SiteName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // u_SiteList
            // 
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
            // LoadBalancedSitesList
            // 
            this.Controls.Add(this.u_SiteList);
            this.Name = "LoadBalancedSitesList";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

    }
}
