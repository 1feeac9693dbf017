/*
 * Provides dialogs for editing the apply-changes URL of sites. EditApplyChangesForm edits a single
 * URL: it shows the given value, checks the text with Validator.IsValidUpdateUrl on an OK close
 * and, if valid, stores it trimmed for the caller to read through URL. EditGroupApplyChangesURL
 * lists a group's sites and keeps a pending URL per site in each SiteListViewItem. It uses
 * EditApplyChangesForm to change one pending URL. On an OK close it pushes every changed URL to
 * its site, retries after stale-data errors when the group allows it, and reports the sites that
 * failed.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.WIExt.WIForms.ApplyChangesURL
{
    /// <summary>
    /// Summary description for EditApplyChangesForm.
    /// </summary>
    public class EditApplyChangesForm : BasicForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the URL passed in until an OK close succeeds, then the trimmed text, so after a
        /// cancel the caller still reads the original value.
        /// </summary>
        private string m_URL;
        private System.Windows.Forms.Label u_PromptLabel;
        private System.Windows.Forms.TextBox u_URL;

        public EditApplyChangesForm()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Called after InitializeComponent because it reads the resource-applied label text.
            MaintainAccessibility();
        }

        public EditApplyChangesForm(string siteName, string url) : this()
        {
            m_URL = url;
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

            PopulateFromData();
        }

        public string URL
        {
            get
            {
                return m_URL;
            }
        }

        private void MaintainAccessibility()
        {
            u_URL.AccessibleName = UIStringsHelper.TrimAccessibleName(u_PromptLabel.Text);
        }

        private void PopulateFromData()
        {
            u_URL.Text = m_URL;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Validation runs only for OK; on failure e.Cancel keeps the dialog open after the
            // warning. Here e.Cancel is set before base.OnClosing runs.
            if (DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();
                if (isValid)
                {
                    UpdateConfiguration();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }

        internal bool ValidateInput()
        {
            // Checks the text as typed, while UpdateConfiguration stores it trimmed, so the
            // checked and stored values can differ by surrounding whitespace.
            bool isValid = Validator.IsValidUpdateUrl(u_URL.Text);
            if (!isValid)
            {
                MessageBoxHelper.WarningBox("$ApplyChangesURL");
            }

            return isValid;
        }

        private void UpdateConfiguration()
        {
            m_URL = u_URL.Text.Trim();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditApplyChangesForm));
            this.u_URL = new System.Windows.Forms.TextBox();
            this.u_PromptLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_URL
            // 
            resources.ApplyResources(this.u_URL, "u_URL");
            this.u_URL.Name = "u_URL";
            // 
            // u_PromptLabel
            // 
            resources.ApplyResources(this.u_PromptLabel, "u_PromptLabel");
            this.u_PromptLabel.Name = "u_PromptLabel";
            // 
            // EditApplyChangesForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_PromptLabel);
            this.Controls.Add(this.u_URL);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditApplyChangesForm";
            this.Controls.SetChildIndex(this.u_URL, 0);
            this.Controls.SetChildIndex(this.u_PromptLabel, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    public class EditGroupApplyChangesURL : BasicForm
    {
        /// <summary>
        /// A list row that carries its site in Tag and a pending URL. Edits change the pending URL
        /// only; the site is not touched until the parent form's UpdateConfiguration.
        /// </summary>
        private class SiteListViewItem : ListViewItem
        {
            private string                  m_ApplyChangesURL;
            
            internal SiteListViewItem(IConfigurableSite site)
            {
                Tag         = site;
                Text        = site.CompoundDisplayName;

                // The first pending URL comes from the provider's UpdateURL only when the provider
                // is an ISiteProvider; otherwise it stays null.
                ISiteProvider siteProvider = site.Provider as ISiteProvider;
                if(siteProvider != null)
                {
                    m_ApplyChangesURL = siteProvider.UpdateURL;
                }
            }

            internal string ApplyChangesURL
            {
                get
                {
                    return m_ApplyChangesURL;
                }

                set
                {
                    m_ApplyChangesURL = value;
                }
            }

            internal IConfigurableSite Site
            {
                get
                {
                    return (IConfigurableSite)Tag;
                }
            }

            /// <summary>
            /// String != compares by value, so a null pending URL counts as changed against any
            /// non-null site URL.
            /// </summary>
            internal bool HasUpdatedApplyChangesURL
            {
                get
                {
                    // We refresh config before we open this property picker, so if the value here is
                    //  different from the value in the site object, we know we have to update
                    return m_ApplyChangesURL != Site.UpdateUrl;
                }
            }
        }

        /// <summary>
        /// The group whose sites are listed; its HandleStaleDataException also decides whether a
        /// stale-data failure is retried.
        /// </summary>
        private GroupCmo m_GroupCmo;

        private System.Windows.Forms.Label u_PromptLabel;
        private System.Windows.Forms.TextBox u_URL;
        private System.Windows.Forms.GroupBox u_URLGroupbox;
        private TLabel u_ApplyChangesAssistiveText;
        private System.Windows.Forms.ListView u_SitesList;
        private System.Windows.Forms.Label u_SitesLabel;
        private System.Windows.Forms.Button u_EditURL;            
        private System.Windows.Forms.ColumnHeader    u_FirstColumn;            
        private System.ComponentModel.Container components = null;

        public EditGroupApplyChangesURL()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            MaintainAccessibility();
        }

        public EditGroupApplyChangesURL(GroupCmo groupCmo) : this()
        {
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, groupCmo.Name );

            m_GroupCmo = groupCmo;

            PopulateFromData();
        }

        private void PopulateFromData()
        {
            IConfigurableGroup configurableGroup = (IConfigurableGroup)m_GroupCmo.Configurable;
            // Clearing first keeps rows from being added twice if the list is filled again.
            u_SitesList.Items.Clear();

            foreach(IConfigurableSite site in configurableGroup.Sites)
            {
                ListViewItem siteListItem = new SiteListViewItem(site);
                u_SitesList.Items.Add(siteListItem);
            }

            // Gives the list a starting selection; an empty group leaves nothing selected.
            if (u_SitesList.Items.Count > 0)
            {
                u_SitesList.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Writes only rows whose pending URL differs from the site. Each write runs in a loop:
        /// success breaks out, and a StaleDataException asks m_GroupCmo.HandleStaleDataException
        /// whether to try again. Any other exception records the row's text and ends the loop for
        /// that row. A stale-data failure that is not retried is not added to the failure list.
        /// </summary>
        private void UpdateConfiguration()
        {
            StringCollection failedUpdateUrl = new StringCollection();

            foreach (SiteListViewItem item in u_SitesList.Items)
            {
                if (item.HasUpdatedApplyChangesURL)
                {
                    bool bRetryUpdate;
                    do
                    {
                        try
                        {
                            item.Site.UpdateUrl = item.ApplyChangesURL;
                            break;
                        }
                        catch (Obrotro.WI.ConfigLibraryImpl.Management.StaleDataException)
                        {
                            bRetryUpdate = m_GroupCmo.HandleStaleDataException();
                        }
                        catch (Exception)
                        {
                            failedUpdateUrl.Add(item.Text);
                            bRetryUpdate = false;
                        }
                    } while (bRetryUpdate);
                }
            }

            // All failures are reported together in one error box; for example, two failed sites
            // appear as their names joined by CreateCommaSeparatedString.
            if (failedUpdateUrl.Count > 0)
            {
                string addedSites = UIStringsHelper.CreateCommaSeparatedString(failedUpdateUrl);
                MessageBoxHelper.DetailedErrorBox("$Group_CouldNotUpdateAllApplyChangesURL", addedSites);
            }
        }

        protected override void OnClosing(CancelEventArgs e) 
        {
            // Validation covers u_URL, the read-only box showing the selected row's pending URL.
            // On failure e.Cancel keeps the dialog open and no site is written.
            if (DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();
                if (isValid)
                {
                    UpdateConfiguration();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }

        internal bool ValidateInput()
        {
            bool isValid = Validator.IsValidUpdateUrl(u_URL.Text);
            if (!isValid)
            {
                MessageBoxHelper.WarningBox("$ApplyChangesURL");
            }

            return isValid;
        }

        /// <summary>
        /// Make sure various parts of the accessibility are maintained in case
        /// text or other content ever gets changed.
        /// </summary>
        private void MaintainAccessibility()
        {
            // accessible name
            u_URL.AccessibleName = UIStringsHelper.TrimAccessibleName(u_PromptLabel.Text);
            u_SitesList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_SitesLabel.Text);
        }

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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditGroupApplyChangesURL));
            this.u_PromptLabel = new System.Windows.Forms.Label();
            this.u_URL = new System.Windows.Forms.TextBox();
            this.u_URLGroupbox = new System.Windows.Forms.GroupBox();
            this.u_EditURL = new System.Windows.Forms.Button();
            this.u_ApplyChangesAssistiveText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_SitesList = new System.Windows.Forms.ListView();
            this.u_FirstColumn = new System.Windows.Forms.ColumnHeader();
            this.u_SitesLabel = new System.Windows.Forms.Label();
            this.u_URLGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_PromptLabel
            // 
            resources.ApplyResources(this.u_PromptLabel, "u_PromptLabel");
            this.u_PromptLabel.Name = "u_PromptLabel";
            // 
            // u_URL
            // 
            resources.ApplyResources(this.u_URL, "u_URL");
            this.u_URL.Name = "u_URL";
            this.u_URL.ReadOnly = true;
            // 
            // u_URLGroupbox
            // 
            resources.ApplyResources(this.u_URLGroupbox, "u_URLGroupbox");
            this.u_URLGroupbox.Controls.Add(this.u_EditURL);
            this.u_URLGroupbox.Controls.Add(this.u_ApplyChangesAssistiveText);
            this.u_URLGroupbox.Controls.Add(this.u_PromptLabel);
            this.u_URLGroupbox.Controls.Add(this.u_URL);
            this.u_URLGroupbox.Name = "u_URLGroupbox";
            this.u_URLGroupbox.TabStop = false;
            // 
            // u_EditURL
            // 
            resources.ApplyResources(this.u_EditURL, "u_EditURL");
            this.u_EditURL.Name = "u_EditURL";
            this.u_EditURL.Click += new System.EventHandler(this.u_EditURL_Click);
            // 
            // u_ApplyChangesAssistiveText
            // 
            this.u_ApplyChangesAssistiveText.AccessibleName = null;
            ((System.Windows.Forms.Control)(this.u_ApplyChangesAssistiveText)).BackColor = System.Drawing.SystemColors.Control;
            this.u_ApplyChangesAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_ApplyChangesAssistiveText, "u_ApplyChangesAssistiveText");
            ((System.Windows.Forms.Control)(this.u_ApplyChangesAssistiveText)).Name = "u_ApplyChangesAssistiveText";
            this.u_ApplyChangesAssistiveText.TruncatedToolTipText = null;
            this.u_ApplyChangesAssistiveText.UnTruncatedToolTipText = null;
            // 
            // u_SitesList
            // 
            resources.ApplyResources(this.u_SitesList, "u_SitesList");
            this.u_SitesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_FirstColumn});
            this.u_SitesList.FullRowSelect = true;
            this.u_SitesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_SitesList.HideSelection = false;
            this.u_SitesList.MultiSelect = false;
            this.u_SitesList.Name = "u_SitesList";
            this.u_SitesList.UseCompatibleStateImageBehavior = false;
            this.u_SitesList.View = System.Windows.Forms.View.Details;
            this.u_SitesList.SelectedIndexChanged += new System.EventHandler(this.u_SitesList_SelectedIndexChanged);
            // 
            // u_FirstColumn
            // 
            resources.ApplyResources(this.u_FirstColumn, "u_FirstColumn");
            // 
            // u_SitesLabel
            // 
            resources.ApplyResources(this.u_SitesLabel, "u_SitesLabel");
            this.u_SitesLabel.Name = "u_SitesLabel";
            // 
            // EditGroupApplyChangesURL
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_SitesLabel);
            this.Controls.Add(this.u_SitesList);
            this.Controls.Add(this.u_URLGroupbox);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditGroupApplyChangesURL";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_URLGroupbox, 0);
            this.Controls.SetChildIndex(this.u_SitesList, 0);
            this.Controls.SetChildIndex(this.u_SitesLabel, 0);
            this.u_URLGroupbox.ResumeLayout(false);
            this.u_URLGroupbox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private void u_SitesList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With MultiSelect off the count is 0 or 1; with no row selected, Edit is disabled and
            // u_URL keeps its last text.
            bool itemSelected = u_SitesList.SelectedItems.Count == 1;
            u_EditURL.Enabled = itemSelected;

            if (itemSelected)
            {
                SiteListViewItem listItem = (SiteListViewItem)u_SitesList.SelectedItems[0];
                u_URL.Text = listItem.ApplyChangesURL;
            }
        }

        private void u_EditURL_Click(object sender, System.EventArgs e)
        {
            // Opens the single-URL dialog as an owned modal form, seeded with the row's name and
            // pending URL. On OK the trimmed result goes into the row and the display box only;
            // the site itself is updated when this form later closes with OK.
            if (u_SitesList.SelectedItems.Count == 1)
            {
                SiteListViewItem listItem = (SiteListViewItem)u_SitesList.SelectedItems[0];

                EditApplyChangesForm applyChangesDlg = new EditApplyChangesForm(listItem.Text, listItem.ApplyChangesURL);
                AddOwnedForm(applyChangesDlg);

                if (applyChangesDlg.ShowDialog() == DialogResult.OK)
                {
                    listItem.ApplyChangesURL = applyChangesDlg.URL;
                    u_URL.Text = applyChangesDlg.URL;
                }
            }
        }
    }
}
