/*
 * Lets the user pick one compatible group for a site and, after confirmation, adds the site to
 * that group. The constructor loads the groups into the drop-down, sorted by display name, and
 * preselects the first; OnClosing handles the confirmation and the write.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.WinFormsControls.Forms;
using System.Diagnostics.CodeAnalysis;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.WIForms.Groups
{
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Name matches the context better")]
	public partial class AddSingleSiteToGroupForm : BasicForm
	{
		/// <summary>
		/// Supplies the site's name for the title and messages, its configurable for AddSite, and
		/// the stale-data handling.
		/// </summary>
		private SiteCmo m_SiteCmo;

		public AddSingleSiteToGroupForm()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		public AddSingleSiteToGroupForm(IEnumerable compatibleGroups, SiteCmo siteCmo) : this()
		{
			FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteCmo.Name);
			m_SiteCmo = siteCmo;

			SortedList sortedGroups = new SortedList();
			foreach (IConfigurableGroup g in compatibleGroups)
			{
				// SortedList is keyed by display name, so two groups with the same
				// CompoundDisplayName make Add throw.
				sortedGroups.Add(g.CompoundDisplayName, g);
			}

			object[] ar = new object[sortedGroups.Count];
			sortedGroups.Values.CopyTo(ar, 0);

			u_GroupName.DisplayMember = "CompoundDisplayName";

			u_GroupName.Items.AddRange(ar);

			if (u_GroupName.Items.Count > 0)
			{
				u_GroupName.SelectedIndex = 0;
			}
		}


        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                IConfigurableGroup configurableGroup = (IConfigurableGroup)u_GroupName.SelectedItem;

                CtxButton result = MessageBoxHelper.YesNoBox(
                    "$Group_AddSiteWarningYN", new object[2] { m_SiteCmo.Name, configurableGroup.CompoundDisplayName });
                if (result == CtxButton.Yes)
                {
                    bool retry = false;
                    try
                    {
                        // AddSite is retried after each StaleDataException for as long as
                        // HandleStaleDataException returns true. A false result ends the loop
                        // without an error box.
                        do
                        {
                            try
                            {
                                configurableGroup.AddSite(m_SiteCmo.Configurable as IConfigurableSite);
                                break;
                            }
                            catch (WI.ConfigLibraryImpl.Management.StaleDataException)
                            {
                                retry = m_SiteCmo.HandleStaleDataException();
                            }
                        } while (retry == true);
                    }
                    catch
                    {
                        // Any other exception, including one from HandleStaleDataException, shows
                        // the write error. The close is not cancelled, so the dialog still closes.
                        MessageBoxHelper.ErrorBox("$Discovery_FailedWrite");
                    }
                }
                else
                {
                    // Declining keeps the dialog open so another group can be chosen.
                    e.Cancel = true;
                }
            }

            base.OnClosing(e);
        }

		private void MaintainAccessibility()
		{
			u_GroupName.AccessibleName = UIStringsHelper.TrimAccessibleName(u_GroupNameLabel.Text);
		}
	}
}
