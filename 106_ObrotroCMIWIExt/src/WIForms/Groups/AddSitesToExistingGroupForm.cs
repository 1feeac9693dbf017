/*
 * Lets the user tick sites to add to an existing group, and writes them when the dialog closes
 * with OK. The constructor fills the checkbox list from the sites it is given and puts the group
 * name in the title. OnClosing asks a yes/no question whose wording depends on whether one or
 * several sites are ticked, and only a Yes leads to UpdateConfiguration. UpdateConfiguration adds
 * each ticked site to the group's configurable, retrying on stale data, then applies all changes
 * in one call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.Groups
{
    public class AddSitesToExistingGroupForm : BasicForm
    {
        private Container components = null;

        private LoadBalancedIConfigurableSitesList u_SitesListCtrl;
        /// <summary>
        /// Group being edited. Only the parameterised constructor sets it, and OnClosing and
        /// UpdateConfiguration read it, so the parameterless constructor alone leaves it null.
        /// </summary>
        private GroupCmo m_GroupCmo;

        public AddSitesToExistingGroupForm()
        {
            InitializeComponent();
        }

        public AddSitesToExistingGroupForm(List<IConfigurableSite> availableSites, GroupCmo group)
            :this()
        {
            m_GroupCmo = group;
            u_SitesListCtrl.Populate(availableSites);
            this.FormTitle = UIStringsHelper.CreateWindowTitle(this.FormTitle, group.Name);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // With nothing ticked, OK closes the dialog without a prompt and without writing
                // anything.
                int checkedCount = u_SitesListCtrl.SiteList.CheckedItems.Count;
                if (checkedCount > 0)
                {
                    string groupName = m_GroupCmo.Name;
                    CtxButton retVal;
                    if (checkedCount == 1)
                    {
                        ListViewItem item = u_SitesListCtrl.SiteList.CheckedItems[0];
                        IConfigurableSite site = item.Tag as IConfigurableSite;
                        retVal = Util.MessageBoxHelper.YesNoBox("$Group_AddSiteWarningYN", site.CompoundDisplayName, groupName);
                    }
                    else
                    {
                        retVal = Util.MessageBoxHelper.YesNoBox("$Group_AddMultipleSitesWarningYN", checkedCount, groupName);
                    }
                    
                    if (retVal == CtxButton.Yes)
                    {
                        UpdateConfiguration();
                    }
                    // A No keeps the dialog open so the user can change the ticks. A Yes lets it
                    // close even if the write fails, because UpdateConfiguration reports failures
                    // itself.
                    e.Cancel = (retVal != CtxButton.Yes);
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Write to group configurable and save.
        /// </summary>
        private void UpdateConfiguration()
        {
            try
            {
                foreach (ListViewItem item in u_SitesListCtrl.SiteList.CheckedItems)
                {
                    IConfigurableSite iSite = (IConfigurableSite)item.Tag;
                    bool retryOnStale = true;
                    do
                    {
                        try
                        {
                            // The configurable is fetched again on each attempt rather than once
                            // before the loop, so a retry uses whatever m_GroupCmo holds after
                            // stale handling.
                            IConfigurableGroup group = (IConfigurableGroup)m_GroupCmo.Configurable;
                            group.AddSite(iSite);
                            break;
                        }
                        catch (StaleDataException)
                        {
                            // When stale handling returns false the method returns at once, and
                            // the ApplyChanges call below is skipped for the whole batch.
                            if (!m_GroupCmo.HandleStaleDataException())
                            {
                                return;
                            }
                            else
                                continue;
                        }
                    } while (retryOnStale);   
                }
                // Changes are applied once, after every ticked site has been added, not once per
                // site.
                m_GroupCmo.ApplyChanges();
            }
            catch
            {
                // Any other exception from AddSite or ApplyChanges ends the loop and shows a
                // single write-failure message.
                MessageBoxHelper.ErrorBox("$Discovery_FailedWrite");
            }
        }

        #region Disposal & Designer Call
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSitesToExistingGroupForm));
            this.u_SitesListCtrl = new LoadBalancedIConfigurableSitesList();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_SitesListCtrl
            // 
            resources.ApplyResources(this.u_SitesListCtrl, "u_SitesListCtrl");
            this.u_SitesListCtrl.Name = "u_SitesListCtrl";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_SitesListCtrl);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddSitesToExistingGroupForm";
            this.Controls.SetChildIndex(this.u_SitesListCtrl, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
