/*
 * Shows the versions (providers) of the given sites and groups as a checkable tree, with site
 * nodes above their version nodes, and deletes the versions the user ticks. When more than one
 * site is involved, the constructor picks a starting state filter; changing the filter rebuilds
 * the tree through PopulateFromData. Check changes cascade down to child nodes and up to the site
 * node, and keep the Select All box and the OK button in step. Closing with OK asks for
 * confirmation. DeleteSelectedSiteVersions deletes the providers stored in the node tags, then
 * deletes any group left with no sites.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WinFormsControls.Forms;
using UITests.Support;
using Obrotro.WI.ConfigLibraryImpl.Management;

namespace Obrotro.CMI.WIExt.WIForms.DeleteSiteVersions
{
	// Suppress specific UI Tests to avoid "false alerts" for :-
	//   Tab Order - the form does not lend itself to a good tab order arrangement
	//   Set Accessible Name - those controls that do not have an ALT label have been optimized for use in the UI
	[UITestsIgnoreClass(IgnoreCategory.TabOrder)]
	[UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Name matches the context better")]
	public partial class DeleteSiteVersionsForm : BasicForm
	{
		#region Private fields

		/// <summary>
		/// Holds IConfigurable items, each either a site or a group of sites.
		/// </summary>
		private ArrayList m_configurables;

		private int m_filter;
		/// <summary>
		/// These values double as combo indices, since SetFilterIndex writes m_filter as
		/// SelectedIndex and the change handler reads it back. Their order must match the
		/// designer's four filter strings.
		/// </summary>
		private const int FILTER_NONE = 0;
		private const int FILTER_UPGRADED = 1;
		private const int FILTER_MISCONFIGURED = 2;
		private const int FILTER_UNCONFIGURED = 3;

		/// <summary>
		/// Raised around changes made from code, so the matching event handler returns without
		/// acting.
		/// </summary>
		private bool m_updatingSelectAllCheckBox;
		private bool m_updatingFilterComboBox;
		private readonly string m_noneFoundFormatString;

		#endregion

		#region Public methods

		public DeleteSiteVersionsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The list must hold at least one entry, because MultipleSites reads its first element
		/// when the count is not above one. SetFilterIndex runs with its guard raised, so no
		/// rebuild happens before m_noneFoundFormatString is captured.
		/// </summary>
		public DeleteSiteVersionsForm(ArrayList configurables) : this()
		{
			m_configurables = configurables;

			// Image list from Manage Farms
			ImageList imageList = IconLibrary.GetStandardImageList();
			u_sitesTree.ImageList = imageList;

			if (MultipleSites(configurables))
			{
				InitializeFilterState();
				SetFilterIndex(m_filter);
				u_singleSiteLabel.Visible = false;
			}
			else
			{
				m_filter = FILTER_NONE;
				u_filterComboBox.Visible = false;
				u_filterLabel.Visible = false;
				u_singleSiteLabel.Visible = true;
			}

			m_noneFoundFormatString = u_noneFoundLabel.UText;
			OkButton.Enabled = false;

			MaintainAccessibility();
			PopulateFromData();
		}

		public void DeleteSelectedSiteVersions()
		{
			foreach (TreeNode node in u_sitesTree.Nodes)
			{
				if (node.Checked)
				{
					// Failures are gathered per site, so each site with a failed delete shows one
					// error box while its other checked versions are still attempted.
					bool exceptionCaught = false;
					foreach (TreeNode subNode in node.Nodes)
					{
						if (subNode.Checked)
						{
							IConfigurableProvider provider = (IConfigurableProvider)subNode.Tag;

							try
							{
								provider.Delete();
							}
							catch (Exception)
							{
								exceptionCaught = true;
							}
						}
					}

					if (exceptionCaught)
					{
						MessageBoxHelper.ErrorBox("$DeleteSiteFailed");
					}
				}
			}

			// Check for any empty groups
			foreach (IConfigurable configurable in m_configurables)
			{
				// A group whose Sites enumeration counts zero after the deletes has its own
				// provider deleted, outside any try block.
				IConfigurableGroup group = configurable as IConfigurableGroup;
				if (group != null && IEnumerableHelper.Count(group.Sites) == 0)
				{
					group.Provider.Delete();
				}
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// A site stays checked whenever any of its versions is, so this equals the number of
		/// versions the user picked.
		/// </summary>
		private int NumSelectedSiteVersions()
		{
			int count = 0;

			foreach (TreeNode siteNode in u_sitesTree.Nodes)
			{
				if (siteNode.Checked)
				{
					foreach (TreeNode versionNode in siteNode.Nodes)
					{
						if (versionNode.Checked)
						{
							count++;
						}
					}
				}
			}

			return count;
		}

		private bool MultipleSites(ArrayList configurables)
		{
			bool multiple;

			if (configurables.Count > 1)
			{
				multiple = true;
			}
			else
			{
				// A single entry counts as multiple only when it is a group with more than one
				// site.
				IConfigurableGroup group = configurables[0] as IConfigurableGroup;
				multiple = group != null && IEnumerableHelper.Count(group.Sites) > 1;
			}

			return multiple;
		}

		private void InitializeFilterState()
		{
			// Find the best filter to start with

			m_filter = FILTER_NONE;
			// Misconfigured takes priority and stops the scan, Upgraded overrides Unconfigured,
			// and Unconfigured is used only if nothing else was found. Example: Unconfigured then
			// Upgraded gives FILTER_UPGRADED, and so does Upgraded then Unconfigured. Only
			// top-level items are inspected.
			foreach (IConfigurable configurable in m_configurables)
			{
				if (configurable.State == State.Misconfigured)
				{
					m_filter = FILTER_MISCONFIGURED;
					break;
				}
				else if (configurable.State == State.Upgraded)
				{
					m_filter = FILTER_UPGRADED;
				}
				else if (configurable.State == State.Unconfigured)
				{
					if (m_filter == FILTER_NONE)
					{
						m_filter = FILTER_UNCONFIGURED;
					}
				}
			}
		}

		private void MaintainAccessibility()
		{
			if (!MultipleSites(m_configurables))
			{
				u_sitesTree.AccessibleName = UIStringsHelper.TrimAccessibleName(u_singleSiteLabel.Text);
			}
		}

		private void PopulateFromData()
		{
			u_sitesTree.BeginUpdate();
			u_sitesTree.Nodes.Clear();

			foreach (IConfigurable configurable in m_configurables)
			{
				// A top-level site is filtered directly. A group is never filtered itself, only
				// its member sites are.
				if (configurable is IConfigurableSite && MatchesFilter(configurable))
				{
					AddSiteProvidersToTree((IConfigurableSite)configurable);
				}
				else if (configurable is IConfigurableGroup)
				{
					IConfigurableGroup group = (IConfigurableGroup)configurable;
					foreach (IConfigurableSite site in group.Sites)
					{
						if (MatchesFilter(site))
						{
							AddSiteProvidersToTree(site);
						}
					}
				}
			}

			u_sitesTree.ExpandAll();

			u_sitesTree.EndUpdate();

			// Rebuilding discards all checks, so OK stays disabled until something is ticked
			// again.
			OkButton.Enabled = false;

			if (u_sitesTree.Nodes.Count == 0)
			{
				string filterString = FilterToLocalizedString();
				u_noneFoundLabel.UText = string.Format(m_noneFoundFormatString, filterString);
				u_noneFoundLabel.Visible = true;
				u_selectAllCheckBox.Enabled = false;
			}
			else
			{
				u_noneFoundLabel.Visible = false;
				u_selectAllCheckBox.Enabled = true;
			}
		}

		private bool MatchesFilter(IConfigurable configurable)
		{
			// States other than the three named ones map to FILTER_NONE, so such items appear only
			// when no filter is active.
			int toFilterIndex = StateToFilterIndex(configurable.State);
			return m_filter == FILTER_NONE || m_filter == toFilterIndex;
		}

		private string FilterToLocalizedString()
		{
			string localKey = null;
			switch (m_filter)
			{
				case FILTER_MISCONFIGURED:
					localKey = "$DeleteSiteVersions_Misconfigured";
					break;

				case FILTER_UPGRADED:
					localKey = "$DeleteSiteVersions_Upgraded";
					break;

				case FILTER_UNCONFIGURED:
					localKey = "$DeleteSiteVersions_Unconfigured";
					break;

				// Default handled further down
				case FILTER_NONE:
					break;

				default:
					break;
			}

			if (localKey != null)
			{
				return Localizer.Load("WIForms_", localKey);
			}
			else
			{
				return string.Empty;
			}
		}

		private void AddSiteProvidersToTree(IConfigurableSite site)
		{
			string siteName = site.CompoundDisplayName;
			TreeNode siteTreeNode = new TreeNode(siteName);
			siteTreeNode.ImageIndex = IconLibrary.ImageListIndex(site);
			siteTreeNode.SelectedImageIndex = IconLibrary.ImageListIndex(site);

			foreach (IConfigurableProvider provider in site.AllProviders)
			{
				string version = provider.Version.Version;
				// Uses the first service of the provider's configuration source, so each provider
				// needs at least one service.
				string addr = provider.ConfigurationSource.Services[0].ToString();

				string subString = Localizer.Load("WIForms_", "$DeleteSiteVersions_SiteSpec", version, addr);
				TreeNode providerNode = new TreeNode(subString);
				// DeleteSelectedSiteVersions casts this tag back to the provider and deletes it.
				providerNode.Tag = provider;
				providerNode.ImageIndex = IconLibrary.TransparentImageListIndex();
				providerNode.SelectedImageIndex = IconLibrary.TransparentImageListIndex();

				siteTreeNode.Nodes.Add(providerNode);
			}

			// Sites without providers get no node, so the tree can be empty even when sites match
			// the filter.
			if (siteTreeNode.Nodes.Count != 0)
			{
				u_sitesTree.Nodes.Add(siteTreeNode);
			}
		}

		private void u_selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (m_updatingSelectAllCheckBox)
			{
				return;
			}
			
			bool check = (u_selectAllCheckBox.CheckState == CheckState.Checked);
			SetCheckState(u_sitesTree.Nodes, check);

			OkButton.Enabled = check;
		}

		/// <summary>
		/// Checks set from code raise AfterCheck with TreeViewAction.Unknown, which the handler
		/// ignores, so this recursion does not re-enter it.
		/// </summary>
		private void SetCheckState(TreeNodeCollection nodes, bool checkState)
		{
			foreach (TreeNode treeNode in nodes)
			{
				treeNode.Checked = checkState;
				SetCheckState(treeNode.Nodes, checkState);
			}
		}

		private void SetSelectAllCheckBoxState(bool check)
		{
			m_updatingSelectAllCheckBox = true;
			u_selectAllCheckBox.Checked = check;
			m_updatingSelectAllCheckBox = false;
		}

		private void SetFilterIndex(int index)
		{
			m_updatingFilterComboBox = true;
			u_filterComboBox.SelectedIndex = index;
			m_updatingFilterComboBox = false;
		}

		private bool AnyChecked(TreeNodeCollection nodes)
		{
			bool anyCheckedYet = false;

			foreach (TreeNode treeNode in nodes)
			{
				if (treeNode.Checked)
				{
					anyCheckedYet = true;
					break;
				}
			}

			return anyCheckedYet;
		}

		private bool AllChecked(TreeNodeCollection nodes)
		{
			// Starts true, so an empty collection counts as all checked. A node counts only if it
			// and every descendant are checked.
			bool allCheckedYet = true;

			foreach (TreeNode treeNode in nodes)
			{
				if (!treeNode.Checked)
				{
					allCheckedYet = false;
					break;
				}

				// Check subnodes
				allCheckedYet = AllChecked(treeNode.Nodes);
				if (!allCheckedYet)
				{
					break;
				}
			}

			return allCheckedYet;
		}

		private int StateToFilterIndex(State state)
		{
			int filterIndex = FILTER_NONE;

			switch (state)
			{
				case State.Misconfigured:
					filterIndex = FILTER_MISCONFIGURED;
					break;

				case State.Upgraded:
					filterIndex = FILTER_UPGRADED;
					break;

				case State.Unconfigured:
					filterIndex = FILTER_UNCONFIGURED;
					break;

				default:
					break;
			}

			return filterIndex;
		}

		private void u_sitesTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Only user clicks cascade. This also stops the parent update below from pushing its
			// state back down to its siblings.
			if (e.Action == TreeViewAction.Unknown)
			{
				return;
			}

			TreeNode node = e.Node;

			// Set each node below as the same check state
			SetCheckState(node.Nodes, node.Checked);

			// Not top-level nodes
			TreeNode parent = node.Parent;
			if (parent != null)
			{
				// Example: a site with two versions where the user ticks one becomes checked,
				// while AllChecked stays false and Select All is cleared.
				parent.Checked = AnyChecked(parent.Nodes);
			}

			// Update the Select All checkbox
			SetSelectAllCheckBoxState(AllChecked(u_sitesTree.Nodes));
			// Looks only at site nodes, which is enough because a site is checked whenever any of
			// its versions is.
			OkButton.Enabled = AnyChecked(u_sitesTree.Nodes);
		}

		private void u_filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_updatingFilterComboBox)
			{
				return;
			}

			m_filter = u_filterComboBox.SelectedIndex;
			PopulateFromData();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Any answer but Yes cancels the close. One or zero selected versions use the
			// single-item message without arguments.
			if (DialogResult == DialogResult.OK)
			{
				int numSelectedSites = NumSelectedSiteVersions();

				string message;
				object[] numSites = null;

				if (numSelectedSites > 1)
				{
					message = "$DeleteSiteConfMultiple";
					numSites = new object[] { numSelectedSites };
				}
				else
				{
					message = "$DeleteSiteConfSingle";
				}

				CtxButton result = MessageBoxHelper.YesNoBox(message, numSites);
				if (result != CtxButton.Yes)
				{
					e.Cancel = true;
				}
			}

			base.OnClosing(e);
		}

		#endregion
	}
}
