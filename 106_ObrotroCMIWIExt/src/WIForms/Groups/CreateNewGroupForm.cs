/*
 * Dialog that creates a new group from a source site, adds the ticked compatible sites to it and
 * marks it for reload. The drop-down lists candidate source sites sorted by display name. Changing
 * the selection refills the checkbox list with the source's group-compatible sites, unless the new
 * source matches the old one in technology and version. On OK, OnClosing validates the name and
 * selection, asks for confirmation when two or more sites are ticked, and then UpdateConfiguration
 * creates the group, retrying on stale data. Any failed validation or declined confirmation
 * cancels the close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Discovery;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WinFormsControls.Forms;
using System.Drawing;

namespace Obrotro.CMI.WIExt.WIForms.Groups
{
	public class CreateNewGroupForm : BasicForm
	{
		private System.Windows.Forms.ComboBox u_UseConfigFrom;
		private System.Windows.Forms.Label u_UseConfigFromLabel;
        private LoadBalancedIConfigurableSitesList u_SitesListCtrl;
		private System.Windows.Forms.TextBox u_GroupNameTextBox;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private TLabel u_AssistiveTextLabel;
        private Label u_GroupNameLabel;
        private List<IConfigurableSite> m_AvailableSites;
        private WIExtension m_wiExtension;
        /// <summary>
        /// Source site the list was last filled for. u_UseConfigFrom_SelectedIndexChanged compares
        /// against it to skip refilling when an equivalent source is picked.
        /// </summary>
        private IConfigurableSite m_CurrentSourceSite;

        #region Initialization
        public CreateNewGroupForm()
        {
            InitializeComponent();
            MaintainAccessibility();
        }
        
        /// <summary>
        /// You should already have selected one site to base the new group on from the main tree.
        /// </summary>
        /// <param name="wiExt"></param>
        /// <param name="selectedSite"></param>
        public CreateNewGroupForm(WIExtension wiExt, IConfigurableSite selectedSite)
            : this()
        {
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, selectedSite.CompoundDisplayName);
            m_wiExtension = wiExt;
            // The drop-down offers only sites that are group-compatible with the chosen one.
            List<IConfigurableSite> availableSites = selectedSite.GetGroupCompatibleSites();
            PopulateFromData(availableSites);
            // Setting SelectedItem raises SelectedIndexChanged, which fills the checkbox list. It
            // must come before CheckmarkSite, which can only tick an item already in the list.
            u_UseConfigFrom.SelectedItem = selectedSite;
            u_SitesListCtrl.CheckmarkSite(selectedSite);
        }

        public CreateNewGroupForm(WIExtension wiExt, List<IConfigurableSite> configurableSites)
            : this()
        {
            m_wiExtension = wiExt;
            PopulateFromData(configurableSites);
            // Selecting index 0 fills the list from the first site in sort order. An empty site
            // list makes this assignment throw ArgumentOutOfRangeException.
            u_UseConfigFrom.SelectedIndex = 0;
        }
        private void PopulateFromData(List<IConfigurableSite> availableSites)
        {
            m_AvailableSites = availableSites;
            SortedList sortedList = new SortedList();
            if (availableSites != null)
            {
                foreach (IConfigurableSite iSite in availableSites)
                {
                    // The key is the display name, a colon, then the component id, e.g.
                    // "Alpha:12". Entries therefore sort by name, and same-named sites stay
                    // distinct. Two sites with the same name and id would make Add throw.
                    sortedList.Add(iSite.CompoundDisplayName + ":" + iSite.ComponentId, iSite);
                }
            }
            object[] sortedSites = new object[sortedList.Count];
            sortedList.Values.CopyTo(sortedSites, 0);
            // Clearing first also drops the entry that InitializeComponent loads from resources.
            u_UseConfigFrom.Items.Clear();
            u_UseConfigFrom.Items.AddRange(sortedSites);
        }

        private void RepopulateList(IConfigurableSite site)
        {
            // Clearing happens before the null check, so the list is left empty when no source is
            // selected.
            u_SitesListCtrl.SiteList.Items.Clear();
            if (site != null)
            {
                List<IConfigurableSite> sites = site.GetGroupCompatibleSites();
                u_SitesListCtrl.Populate(sites);
            }
        }
        #endregion

        #region Closing
        protected override void OnClosing(CancelEventArgs e) 
        {
            if (DialogResult == DialogResult.OK)
            {
                if(ValidateInput())
                {
                    CtxButton retVal = CtxButton.Yes;
                    // A single ticked site needs no confirmation, so retVal stays Yes.
                    if (u_SitesListCtrl.SiteList.CheckedItems.Count >= 2)
                    {
                        // Concatenating with an empty string turns the selected site into its
                        // ToString text, and a null selection into an empty string.
                        string s = "" + u_UseConfigFrom.SelectedItem;
                        retVal = MessageBoxHelper.YesNoBox("$Group_CreateGroupWarningYN", s);
                    }
                    if(retVal == CtxButton.Yes)
                    {
                        UpdateConfiguration();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // ValidateInput has already shown its own error box. Cancelling keeps the
                    // dialog open with the user's input intact.
                    e.Cancel = true;
                }
            }
            base.OnClosing (e);
        }

        private void MaintainAccessibility()
        {
            // Screen readers get the label texts, trimmed by TrimAccessibleName, as the names of
            // the drop-down and the text box.
            u_UseConfigFrom.AccessibleName = UIStringsHelper.TrimAccessibleName(u_UseConfigFromLabel.Text);
            u_GroupNameTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_GroupNameLabel.Text);
        }

        /// <summary>
        /// Check that some system is selected and the group name provided is unique across the farm.
        /// </summary>
        /// <returns></returns>
        private bool ValidateInput()
        {
            bool retVal = true;
            ListView list = u_SitesListCtrl.SiteList;
            string groupName = u_GroupNameTextBox.Text.Trim();
            // The trimmed name is written back so that the text box and the later read in
            // UpdateConfiguration use the same value.
            u_GroupNameTextBox.Text = groupName;
            // Each later check runs only if the earlier ones passed, so the user sees at most one
            // error box per attempt.
            if (retVal && groupName.Length == 0)
            {
                MessageBoxHelper.ErrorBox("$Group_InvalidName");
                retVal = false;
            }
            if (retVal)
            {
                // SelectedItem is tested by type, which also rejects a null selection.
                if (list.CheckedItems.Count == 0 || !(u_UseConfigFrom.SelectedItem is IConfigurableSite))
                {
                    MessageBoxHelper.ErrorBox("$Group_NoSitesSelected");
                    retVal = false;
                }
            }
            if (retVal)
            {
                // Existing groups come from the extension's discovery controller, so m_wiExtension
                // must have been set by one of the parameterised constructors.
                DiscoveryController discController = m_wiExtension.WIDiscoveryController;
                System.Collections.Generic.IList<IConfigurableGroup> groups = discController.GetGroups();
                foreach (IConfigurableGroup group in groups)
                {
                    // The comparison is exact and case-sensitive against each existing group's
                    // display name, so "Web" and "web" count as different names.
                    if (groupName == group.CompoundDisplayName)
                    {
                        MessageBoxHelper.ErrorBox("$Group_DuplicateName");
                        retVal = false;
                        break;
                    }
                }
            }
            
            return retVal;
        }
        #endregion
        #region Update
        private void UpdateConfiguration()
        {
            // add the selected sites to the new group
            // mark the new group as PendingReloadConfiguration = true so that the configViewTree will display the 
            // newly created group even though the config view is currently showing some other configuration other 
            // than 'all components'.
            ListView list = u_SitesListCtrl.SiteList;
            // ValidateInput has already ensured at least one ticked site and a site source before
            // this runs.
            if(list.CheckedItems.Count > 0)
            {
                string groupName = u_GroupNameTextBox.Text;
                IConfigurableSite iSite = u_UseConfigFrom.SelectedItem as IConfigurableSite;
                IConfigurableGroup newGroup = null;

                try
                {
                    // Starts false, so the group is created in a single attempt unless stale
                    // handling asks for a retry.
                    bool retryOnStale = false;
                    do
                    {
                        try
                        {
                            newGroup = iSite.CreateGroup(groupName);
                            break;
                        }
                        catch (StaleDataException)
                        {
                            // If the handler returns false, the loop ends with newGroup still null
                            // and no sites are added.
                            retryOnStale = ConfigurableCmo.HandleStaleDataException(m_wiExtension);
                        }
                    } while (retryOnStale);

                    if (newGroup != null)
                    {
                        foreach (ListViewItem item in list.CheckedItems)
                        {
                            IConfigurableSite site = item.Tag as IConfigurableSite;
                            newGroup.AddSite(site);
                        }
                        newGroup.PendingReloadConfiguration = true;
                    }
                }
                catch 
                {
                    // Any exception from creating the group or adding a site shows one
                    // write-failure message, and the dialog still closes.
                    MessageBoxHelper.ErrorBox("$Discovery_FailedWrite");
                }
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNewGroupForm));
            this.u_UseConfigFrom = new System.Windows.Forms.ComboBox();
            this.u_UseConfigFromLabel = new System.Windows.Forms.Label();
            this.u_SitesListCtrl = new LoadBalancedIConfigurableSitesList();
            this.u_GroupNameLabel = new System.Windows.Forms.Label();
            this.u_GroupNameTextBox = new System.Windows.Forms.TextBox();
            this.u_AssistiveTextLabel = new TLabel();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_UseConfigFrom
            // 
            this.u_UseConfigFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_UseConfigFrom, "u_UseConfigFrom");
            this.u_UseConfigFrom.Items.AddRange(new object[] {
            resources.GetString("u_UseConfigFrom.Items")});
            this.u_UseConfigFrom.Name = "u_UseConfigFrom";
            this.u_UseConfigFrom.SelectedIndexChanged += new System.EventHandler(this.u_UseConfigFrom_SelectedIndexChanged);
            // 
            // u_UseConfigFromLabel
            // 
            resources.ApplyResources(this.u_UseConfigFromLabel, "u_UseConfigFromLabel");
            this.u_UseConfigFromLabel.Name = "u_UseConfigFromLabel";
            // 
            // u_SitesListCtrl
            // 
            resources.ApplyResources(this.u_SitesListCtrl, "u_SitesListCtrl");
            this.u_SitesListCtrl.Name = "u_SitesListCtrl";
            // 
            // u_GroupNameLabel
            // 
            resources.ApplyResources(this.u_GroupNameLabel, "u_GroupNameLabel");
            this.u_GroupNameLabel.Name = "u_GroupNameLabel";
            // 
            // u_GroupNameTextBox
            // 
            resources.ApplyResources(this.u_GroupNameTextBox, "u_GroupNameTextBox");
            this.u_GroupNameTextBox.Name = "u_GroupNameTextBox";
            // 
            // u_AssistiveTextLabel
            // 
            this.u_AssistiveTextLabel.AccessibleName = null;
            this.u_AssistiveTextLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_AssistiveTextLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_AssistiveTextLabel, "u_AssistiveTextLabel");
            this.u_AssistiveTextLabel.MultiLine = true;
            this.u_AssistiveTextLabel.Name = "u_AssistiveTextLabel";
            this.u_AssistiveTextLabel.TruncatedToolTipText = null;
            this.u_AssistiveTextLabel.UnTruncatedToolTipText = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AssistiveTextLabel);
            this.Controls.Add(this.u_GroupNameTextBox);
            this.Controls.Add(this.u_GroupNameLabel);
            this.Controls.Add(this.u_SitesListCtrl);
            this.Controls.Add(this.u_UseConfigFromLabel);
            this.Controls.Add(this.u_UseConfigFrom);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "CreateNewGroupForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_UseConfigFrom, 0);
            this.Controls.SetChildIndex(this.u_UseConfigFromLabel, 0);
            this.Controls.SetChildIndex(this.u_SitesListCtrl, 0);
            this.Controls.SetChildIndex(this.u_GroupNameLabel, 0);
            this.Controls.SetChildIndex(this.u_GroupNameTextBox, 0);
            this.Controls.SetChildIndex(this.u_AssistiveTextLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion

        private void u_UseConfigFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            IConfigurableSite selectedSite = u_UseConfigFrom.SelectedItem as IConfigurableSite;

            // Example: with A selected, picking B of the same technology and version keeps the
            // list and its ticks, while picking C of another version refills it. The first
            // selection has no previous source, so it always refills.
            bool needToRepopulate = selectedSite == null || (m_CurrentSourceSite != selectedSite);
            if (selectedSite != null && m_CurrentSourceSite != null)
            {
                needToRepopulate = needToRepopulate && ((selectedSite.Technology != m_CurrentSourceSite.Technology) ||
                                                        (!selectedSite.Version.Equals(m_CurrentSourceSite.Version)));
            }
            if (needToRepopulate)
            {
                RepopulateList(selectedSite); 
            }
            // The source is remembered even when no refill happened, so later comparisons use the
            // latest selection.
            m_CurrentSourceSite = selectedSite;
        }
	}
}
