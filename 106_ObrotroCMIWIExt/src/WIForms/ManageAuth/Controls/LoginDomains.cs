/*
 * Hosts one managed list view of domain names and moves it to and from the explicit authentication
 * configuration in one of two modes chosen by IsDisplayList. In plain mode the list mirrors the
 * configuration's login domains. In display-list mode it holds the 4.5 display domains, and when
 * logon domains are restricted, m_domainSelection keeps the restricted domains not yet in the
 * list, so the add and edit dialogs are handed only those. The add, edit and remove handlers keep
 * that pool in step with the list and raise UpdateDomains so a parent control can recheck its
 * state. PopulateFromData must run before editing, and UpdateConfiguration writes the list back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    public class LoginDomains : UserControl
    {
        internal delegate void DomainsChanged();
        internal event DomainsChanged UpdateDomains;

        private AERUDManagedListView u_domainList;
        private bool m_isDisplayList;
        /// <summary>
        /// Copied from the configuration by BuildDomainDisplayList, and read by the add and edit
        /// handlers to pick the restricted dialogs.
        /// </summary>
        private bool m_restrictedDomains;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Pool of domains that are not in the list. In display-list mode it is filled from the
        /// restricted login domains, shrinks as domains are added, and is refilled as domains are
        /// removed, replaced or cleared.
        /// </summary>
        private StringCollection m_domainSelection = new StringCollection();

        public LoginDomains()
        {
            InitializeComponent();
            MaintainAccessibility();
            u_domainList.UseShortcutKeySet = (int)AERUDManagedListView.ShortcutKeys.DuplicateSupport;
        }

        private void MaintainAccessibility()
        {
            u_domainList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_domainList.ListTitle);
        }

        #region Properties

        internal bool IsDisplayList
        {
            get
            {
                return m_isDisplayList;
            }
            set
            {
                m_isDisplayList = value;
            }
        }

        /// <summary>
        /// Exposes the inner ListView itself, so callers such as the parent controls count or
        /// change its items directly.
        /// </summary>
        internal System.Windows.Forms.ListView Domains
        {
            get
            {
                return u_domainList.ManagedList;
            }
            set
            {
                u_domainList.ManagedList = value;
            }
        }


        internal string Title
        {
            get
            {
                return u_domainList.ListTitle;
            }
            set
            {
                u_domainList.ListTitle = value;
            }
        }

        internal bool ShowUpDown
        {
            get
            {
                return u_domainList.ShowUpDown;
            }
            set
            {
                u_domainList.ShowUpDown = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes the domain collection based on the transaction;
        /// </summary>
        /// <param name="conf"></param>
        internal void PopulateFromData(IExplicitUDPAuth conf)
        {
            if (IsDisplayList)
            {
                BuildDomainDisplayList(conf);
            }
            else
            {
                BuildDomainList(conf);
            }
        }

        private void BuildDomainDisplayList(IExplicitUDPAuth conf)
        {
            //Each time transaction is refreshed if restricted domains is enabled we rebuild the domain selection
            m_restrictedDomains = conf.DomainsRestricted;
            // Without restriction the pool is left as it was, since the add and edit handlers
            // consult it only when restricted.
            if (m_restrictedDomains)
            {
                m_domainSelection.Clear();
                foreach (string domain in conf.Domains)
                {
                    if (domain != null)
                    {
                        m_domainSelection.Add(domain);
                    }
                }
            }

            // There is always a pre-populated list under 4.5, either contain the unrestricted login domains or the display domains
            if (conf is IExplicitUDPAuth45)
            {
                // Only a 4.5 configuration refills the list; for others the list keeps whatever it
                // held. Example: restricted login domains A, B and C with display domains A, an
                // empty string and D give a list of just A. The empty entry is skipped and D is
                // not a login domain, which leaves B and C in the pool.
                u_domainList.ManagedList.Items.Clear();

                foreach (string domain in ((IExplicitUDPAuth45)conf).DisplayDomains)
                {
                    if (domain.Length > 0)
                    {
                        if (conf.DomainsRestricted == false ||
                            conf.Domains.Contains(domain))
                        {
                            u_domainList.ManagedList.Items.Add(domain);

                            //Since the list contains all the login domains default we need to remove an existing domains from the selection
                            m_domainSelection.Remove(domain);
                        }
                    }
                }

                return;
            }
        }

        private void BuildDomainList(IExplicitUDPAuth conf)
        {
            // Plain mode has no pool, so the pool is emptied along with the list before the
            // non-empty login domains are copied in.
            u_domainList.ManagedList.Items.Clear();
            m_domainSelection.Clear();

            foreach (string domain in conf.Domains)
            {
                if (!string.IsNullOrEmpty(domain))
                {
                    u_domainList.ManagedList.Items.Add(domain);
                }
            }
        }

        internal void UpdateConfiguration(IExplicitUDPAuth conf)
        {
            List<string> domains = new List<string>(u_domainList.ManagedList.Items.Count);
            // Control.Enabled also reports false when a parent is disabled, so a disabled list or
            // a disabled LoginDomains saves an empty domain list rather than its visible entries.
            if (u_domainList.Enabled)
            {
                foreach (ListViewItem item in u_domainList.ManagedList.Items)
                {
                    domains.Add(item.Text);
                }
            }

            // In display-list mode only the 4.5 display domains are written, and a configuration
            // without them saves nothing; the login domains are never changed in that mode.
            if (IsDisplayList)
            {
                IExplicitUDPAuth45 conf45 = conf as IExplicitUDPAuth45;
                if (conf45 != null)
                    conf45.DisplayDomains = domains;

                return;
            }
            
            conf.Domains = domains;
        }

        internal void EnableAddButton(bool enable)
        {
            u_domainList.EnableAddButton(enable);
        }

        /// <summary>
        /// Every removed name goes back into the pool before the list is emptied; no UpdateDomains
        /// event is raised, so the caller refreshes its own state.
        /// </summary>
        internal void ClearDomains()
        {
            foreach (ListViewItem domain in u_domainList.ManagedList.Items)
            {
                m_domainSelection.Add(domain.Text);
            }
            u_domainList.ManagedList.Items.Clear();
        }

       
        #endregion Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the Code Editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginDomains));
            this.u_domainList = new AERUDManagedListView();
            this.SuspendLayout();
            // 
            // u_domainList
            // 
            resources.ApplyResources(this.u_domainList, "u_domainList");
            this.u_domainList.Name = "u_domainList";
            this.u_domainList.ShowUpDown = true;
            this.u_domainList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_domainList_Edit);
            this.u_domainList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_domainList_Remove);
            this.u_domainList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_domainList_Add);
            // 
            // LoginDomains
            // 
            this.Controls.Add(this.u_domainList);
            this.Name = "LoginDomains";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion

        #region Event Handlers
        private void u_domainList_Add(object sender, Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Restricted display mode offers only the pooled domains; an empty pool means every
            // restricted domain is already listed, so only an information box is shown.
            if (IsDisplayList && m_restrictedDomains)
            {
                if (m_domainSelection.Count == 0)
                {
                    MessageBoxHelper.InfoBox("$ManageAuth_AllDomainsAlreadyIncluded");
                }
                else
                {
                    AddRestrictedDomainForm frm = new AddRestrictedDomainForm(m_domainSelection);
                    ParentForm.AddOwnedForm(frm);
                    DialogResult result = frm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // Each chosen domain moves from the pool into the list, keeping the two
                        // disjoint.
                        foreach (string newDomain in frm.Domains)
                        {
                            u_domainList.ManagedList.Items.Add(newDomain);
                            m_domainSelection.Remove(newDomain);
                        }
                    }
                }
            } 
            else
            {
                // Otherwise the free-form dialog receives the current list entries, and its single
                // Domain is appended on OK.
                AddDomainForm frm = new AddDomainForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
                DialogResult result = frm.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    u_domainList.ManagedList.Items.Add(frm.Domain);
                }
            }
            
            //Allow the screen to update
            if (UpdateDomains != null)
            {
                // Raised even when the dialog was cancelled, so parents recheck their state after
                // every add attempt.
                UpdateDomains();
            }

            // Set even when the dialog was cancelled or only the information box appeared.
            e.Handled = true;
        }

        private void u_domainList_Edit(object sender, Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Editing needs exactly one selected item; with none or several nothing changes, yet
            // the event is still marked handled below.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem selectedDomain = e.ManagedList.SelectedItems[0];
                if (IsDisplayList && m_restrictedDomains)
                {
                    if (m_domainSelection.Count == 0)
                    {
                        MessageBoxHelper.InfoBox("$ManageAuth_AllDomainsAlreadyIncluded");
                    }
                    else
                    {
                        EditRestrictedDomainForm frm = new EditRestrictedDomainForm(m_domainSelection);
                        ParentForm.AddOwnedForm(frm);
                        DialogResult result = frm.ShowDialog();
                        if (result == DialogResult.OK)
                        {
                            // The old name returns to the pool before the new one leaves it, so a
                            // domain swapped out can be chosen again later. Example: with list A
                            // and pool B, C, replacing A by C leaves list C and pool A, B.
                            m_domainSelection.Add(selectedDomain.Text);
                            m_domainSelection.Remove(frm.Domain);
                            selectedDomain.Text = frm.Domain;
                        }
                    }
                }
                else
                {
                    EditDomainForm frm = new EditDomainForm(UIStringsHelper.ToStringCollection(e.ManagedList),
                            selectedDomain.Text);
                    ParentForm.AddOwnedForm(frm);
                    DialogResult result = frm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        selectedDomain.Text = frm.Domain;
                    }
                }

                //Allow the screen to update
                if (UpdateDomains != null)
                {
                    UpdateDomains();
                }
            }
            e.Handled = true;
        }

        private void u_domainList_Remove(object sender, Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count > 0)
            {
                // Each removed name returns to the pool so the restricted add dialog can offer it
                // again; with nothing selected the event is left unhandled.
                foreach (ListViewItem item in e.ManagedList.SelectedItems)
                {
                    e.ManagedList.Items.Remove(item);
                    m_domainSelection.Add(item.Text);
                }

                //Allow the screen to update
                if (UpdateDomains != null)
                {
                    UpdateDomains();
                }
                e.Handled = true;
            }
        } 
        #endregion
    }
}
