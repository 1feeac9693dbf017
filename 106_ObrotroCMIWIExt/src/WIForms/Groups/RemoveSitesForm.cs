/*
 * Dialog for removing sites from an existing group, acting at once on each Remove click rather
 * than on close. The constructor lists the group's sites and keeps the Remove button enabled only
 * while something is selected. A removal calls RemoveSite on the group for each selected site,
 * drops those rows from the list, and deletes the group through its provider once the list is
 * empty. Removing every remaining site asks for confirmation first and then closes the dialog.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Util;
using System.ComponentModel;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.Groups
{
    /// <summary>
    /// Class to present a dialog offering the user the chance to remove sites from an existing Groups
    /// contained in the Configuration Tree.
    /// </summary>
	public class RemoveSitesForm : Form
	{
		private System.Windows.Forms.Label u_ListLabel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button u_RemoveButton;
        /// <summary>
        /// The close button sets DialogResult to OK and serves as both accept and cancel button, so
        /// Enter and Escape both close the dialog.
        /// </summary>
        private System.Windows.Forms.Button u_CloseButton;
        private LoadBalancedSitesList u_SitesList;
        /// <summary>
        /// Group being edited; only the parameterised constructor sets it.
        /// </summary>
        private GroupCmo m_GroupCmo;

        #region Initialization
        public RemoveSitesForm()
		{
			InitializeComponent();
        }

        public RemoveSitesForm(GroupCmo groupCmo)
            : this()
        {
            // Runs only in this constructor, not in the parameterless one.
            MaintainAccessibility();

            Text = UIStringsHelper.CreateWindowTitle(Text, groupCmo.Name);
            m_GroupCmo = groupCmo;
            // The as-cast gives null for a configurable that is not a group, and reading Sites
            // then throws NullReferenceException.
            IEnumerable sites = (groupCmo.Configurable as IConfigurableGroup).Sites;
            u_SitesList.Populate(sites);
            // The handler is subscribed after Populate. The explicit UpdateControlStates call then
            // makes the button start disabled, since nothing is selected yet.
            u_SitesList.SiteList.SelectedIndexChanged += new EventHandler(SiteList_SelectedIndexChanged);
            UpdateControlStates();
        }

        private void MaintainAccessibility()
        {
            u_SitesList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ListLabel.Text);
        }

        private void UpdateControlStates()
        {
            // Called once at construction and again on every selection change of the list.
            u_RemoveButton.Enabled = u_SitesList.SiteList.SelectedItems.Count > 0;
        }
        #endregion

        #region Disposal & Designer Call
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveSitesForm));
            this.u_ListLabel = new System.Windows.Forms.Label();
            this.u_SitesList = new LoadBalancedSitesList();
            this.u_RemoveButton = new System.Windows.Forms.Button();
            this.u_CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_ListLabel
            // 
            resources.ApplyResources(this.u_ListLabel, "u_ListLabel");
            this.u_ListLabel.Name = "u_ListLabel";
            // 
            // u_SitesList
            // 
            resources.ApplyResources(this.u_SitesList, "u_SitesList");
            this.u_SitesList.Name = "u_SitesList";
            // 
            // u_RemoveButton
            // 
            resources.ApplyResources(this.u_RemoveButton, "u_RemoveButton");
            this.u_RemoveButton.Name = "u_RemoveButton";
            this.u_RemoveButton.Click += new System.EventHandler(this.u_RemoveButton_Click);
            // 
            // u_CloseButton
            // 
            resources.ApplyResources(this.u_CloseButton, "u_CloseButton");
            this.u_CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_CloseButton.Name = "u_CloseButton";
            this.AcceptButton = u_CloseButton;
            // 
            // RemoveSitesForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_CloseButton;
            this.Controls.Add(this.u_CloseButton);
            this.Controls.Add(this.u_RemoveButton);
            this.Controls.Add(this.u_SitesList);
            this.Controls.Add(this.u_ListLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveSitesForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

        private void u_RemoveButton_Click(object sender, EventArgs e)
        {
            ListView list = u_SitesList.SiteList;
            bool doRemove = true;
            bool removingAll = false;
            // Equal counts mean every remaining row is selected, e.g. 3 of 3. Only this case is
            // confirmed; partial removals go ahead without a prompt.
            if (list.SelectedItems.Count == list.Items.Count)
            {
                removingAll = true;
                CtxButton retVal = MessageBoxHelper.YesNoBox("$Group_RemoveAllYN");
                doRemove = (retVal == CtxButton.Yes);
            }
            if (doRemove)
            {
                UpdateConfiguration();
                if (removingAll)
                {
                    //This will close this form when 'Yes' is clicked on the 'Remove sites' form
                    DialogResult = DialogResult.OK;
                }
            }
        }

        #region Update
        private void UpdateConfiguration()
        {
            ListView list = u_SitesList.SiteList;
            // Removed sites are collected so their rows can be taken out after the group has been
            // changed.
            ArrayList removedSites = new ArrayList();

            IConfigurableGroup group = m_GroupCmo.Configurable as IConfigurableGroup;
            foreach (ListViewItem item in list.SelectedItems)
            {
                IConfigurableSite site = item.Tag as IConfigurableSite;
                group.RemoveSite(site);
                removedSites.Add(site);
            }
            RemoveSitesFromList(removedSites);
            // The list can only become empty when all rows were selected, so the group is deleted
            // only on the confirmed remove-all path.
            if (list.Items.Count == 0)
            {
                group.Provider.Delete();
            }
        }

        /// <summary>
        /// Removes items from the displayed list.
        /// <param name="sites">List of IConfigurableSites to remove from the displayed UI list.</param>
        /// </summary>
        private void RemoveSitesFromList(IList sites)
        {
            ListView list = u_SitesList.SiteList;
            ArrayList itemsToRemove = new ArrayList();
            // Rows are gathered first and removed in a second loop, because removing from Items
            // while enumerating it throws InvalidOperationException.
            foreach (ListViewItem item in list.Items)
            {
                IConfigurable thisSite = item.Tag as IConfigurable;
                // Contains matches each row's Tag against the removed sites using Equals.
                if (sites.Contains(thisSite))
                {
                    itemsToRemove.Add(item);
                }
            }
            foreach (ListViewItem item in itemsToRemove)
            {
                list.Items.Remove(item);
            }
        }
        #endregion

        private void SiteList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
