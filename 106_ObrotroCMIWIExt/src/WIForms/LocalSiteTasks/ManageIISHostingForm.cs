/*
 * Lets the user move a site to a different web server site or virtual path and optionally make it
 * the default site, then applies the change on a worker thread. The constructor fills the site
 * list from the deployment manager, loads the current path and default flag, and shows the form
 * modally; a LocalSiteManagerException is reported in an error box. On OK, OnClosing validates and
 * normalises the path and asks for confirmation when the site or path has changed.
 * DisplayProgressDialog then copies the choices into fields before DoWork runs. DoWork calls
 * ChangeWebHosting and, for a remote configuration source, repoints the provider URLs, then posts
 * WorkDone to close the progress dialog and show any error.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.ConfigLibraryImpl.Management.Local;
using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.CMI.WIExt.Util;

using Obrotro.CMI.WIExt.Resources;

using Obrotro.WI.Configuration;
using Obrotro.WI.Management.Deployer;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Validator = Obrotro.CMI.WIExt.Util.Validator;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks
{
    /// <summary>
    /// Makes debugger windows show this fixed text for instances instead of evaluating the form's
    /// members.
    /// </summary>
    [DebuggerDisplay("Do not funceval")]
    public class ManageIISHostingForm : BasicForm
    {
        private delegate void WorkDoneRoutine(LocalSiteManagerError error, string warnings);
        private IConfigurableSite m_Configurable;
        private IISHostInProgress m_ProgressDialog;
        /// <summary>
        /// The user's choices, written by DisplayProgressDialog on the UI thread and read by DoWork
        /// on the worker thread.
        /// </summary>
        private IWebServerSite m_WebServerSite = null;
        private string m_SitePath = "";
        private bool m_DefaultSite = false;
        private TextBox u_iisPathTextBox;
        private CheckBox u_defaultPageCheckBox;
        private Label u_iisPathLabel;
        private ComboBox u_iisSiteComboBox;
        private Label u_iisSiteLabel;

        private ManageIISHostingForm()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because the accessible names are copied from the
            // label texts it loads from resources.
            MaintainAccessibility();
        }

        public ManageIISHostingForm(Cmo.Site.SiteCmo siteCmo, ICmiFramework2 framework)
        {
            m_Configurable = siteCmo.Configurable as IConfigurableSite;

            this.InitializeComponent();
            MaintainAccessibility();

            this.FormTitle = UIStringsHelper.CreateWindowTitle(this.FormTitle, siteCmo.Name);

            try
            {
                // Populate combobox with the available web server sites
                LocalDeploymentManager depMgr = WIManagement.GetInstance().DeploymentManager;
                ComboBox.ObjectCollection coll = u_iisSiteComboBox.Items;
                coll.Clear();
                u_iisSiteComboBox.DisplayMember = "Description";
                foreach (IWebServerSite webServerSite in depMgr.WebSites)
                {
                    u_iisSiteComboBox.Items.Add(webServerSite);
                    // Selects the entry whose ID matches the web site the site is deployed to now.
                    // If none matches, the first entry is selected below; an empty list leaves
                    // nothing selected.
                    if (webServerSite.ID == m_Configurable.Deployer.WebServerSite.ID)
                    {
                        this.u_iisSiteComboBox.SelectedItem = webServerSite;
                    }
                }
                if (u_iisSiteComboBox.SelectedItem == null && u_iisSiteComboBox.Items.Count > 0)
                {
                    u_iisSiteComboBox.SelectedIndex = 0;
                }

                // Setup the rest of the UI
                this.u_iisPathTextBox.Text = m_Configurable.Deployer.SitePath;

                // The default page option applies only to SiteType.NFuse sites; for other types
                // the box is disabled and unchecked.
                bool isDWISite = (SiteType.NFuse == m_Configurable.Type);
                this.u_defaultPageCheckBox.Enabled = isDWISite;
                this.u_defaultPageCheckBox.Checked = (isDWISite) ? m_Configurable.Deployer.IsDefaultSite : false;

                Obrotro.CMI.WIExt.Forms.Controls.HelpExtender<HelpTopic>.RegisterActiveForm(this, framework);

                this.ShowDialog();
            }
            catch (LocalSiteManagerException lsme)
            {
                string md = Localizer.Localize(lsme.Error);
                MessageBoxHelper.ErrorBox("$LocalSiteTask_Error", md);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageIISHostingForm));
            this.u_iisPathTextBox = new TextBox();
            this.u_defaultPageCheckBox = new CheckBox();
            this.u_iisPathLabel = new Label();
            this.u_iisSiteComboBox = new ComboBox();
            this.u_iisSiteLabel = new Label();
            this.SuspendLayout();

            // u_bottomPanel
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");

            // u_iisPathTextBox
            resources.ApplyResources(this.u_iisPathTextBox, "u_iisPathTextBox");
            this.u_iisPathTextBox.Name = "u_iisPathTextBox";

            // u_defaultPageCheckBox
            resources.ApplyResources(this.u_defaultPageCheckBox, "u_defaultPageCheckBox");
            this.u_defaultPageCheckBox.Name = "u_defaultPageCheckBox";

            // u_iisPathLabel
            resources.ApplyResources(this.u_iisPathLabel, "u_iisPathLabel");
            this.u_iisPathLabel.Name = "u_iisPathLabel";

            // u_iisSiteComboBox
            this.u_iisSiteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_iisSiteComboBox, "u_iisSiteComboBox");
            this.u_iisSiteComboBox.Name = "u_iisSiteComboBox";

            // u_iisSiteLabel
            resources.ApplyResources(this.u_iisSiteLabel, "u_iisSiteLabel");
            this.u_iisSiteLabel.Name = "u_iisSiteLabel";

            // ManageIISHostingForm
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_iisPathTextBox);
            this.Controls.Add(this.u_defaultPageCheckBox);
            this.Controls.Add(this.u_iisPathLabel);
            this.Controls.Add(this.u_iisSiteComboBox);
            this.Controls.Add(this.u_iisSiteLabel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ManageIISHostingForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_iisSiteLabel, 0);
            this.Controls.SetChildIndex(this.u_iisSiteComboBox, 0);
            this.Controls.SetChildIndex(this.u_iisPathLabel, 0);
            this.Controls.SetChildIndex(this.u_defaultPageCheckBox, 0);
            this.Controls.SetChildIndex(this.u_iisPathTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// Runs on the worker thread and reads only the fields set by DisplayProgressDialog. A
        /// LocalSiteManagerException becomes the error passed to WorkDone.
        /// </summary>
        private void DoWork()
        {
            LocalSiteManagerError error = null;
            string warnings = null;

            ISiteDeployment deployer = m_Configurable.Deployer;

            try
            {
                // 1. Change Stratclient web hosting config
                deployer.ChangeWebHosting(m_WebServerSite, m_SitePath, m_DefaultSite);

                // 2. Update Stratclient '.provider' configuration
                if (deployer.ConfigurationSource.Remote)
                {
                    ISiteProvider provider = m_Configurable.Provider as ISiteProvider;
                    if (provider != null)
                    {
                        // just in case the folder/site was renamed
                        LocalDeploymentManager depMgr = WIManagement.GetInstance().DeploymentManager;
                        // The URLs are rebuilt from the new web site and path. For ASP technology,
                        // UpdateURL becomes the base URL plus "/reloadConfiguration.aspx";
                        // otherwise it gets "/reloadConfiguration.jsp".
                        string baseURL = depMgr.SuggestFullURL(m_WebServerSite, m_SitePath);

                        string aspx = (SiteTechnology.ASP == deployer.Technology) ? "reloadConfiguration.aspx" : "reloadConfiguration.jsp";
                        try
                        {
                            // Failures setting either URL are ignored, so the hosting change still
                            // counts as done.
                            provider.LoginURL = baseURL;
                            provider.UpdateURL = baseURL + "/" + aspx;
                            // don't save yet, because CWC will do it.
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (LocalSiteManagerException lsme)
            {
                error = lsme.Error;
            }

            WorkDoneRoutine wd = WorkDone;
            this.BeginInvoke(wd, error, warnings);
        }

        /// <summary>
        /// Runs on the UI thread. It closes the progress dialog so DisplayProgressDialog returns,
        /// then localizes and shows any error.
        /// </summary>
        private void WorkDone(LocalSiteManagerError error, string warnings)
        {
            m_ProgressDialog.Close();
            if (error == null)
            {
                if (warnings != null)
                {
                    MessageBoxHelper.WarningBox("$LocalSiteTask_Warning", warnings);
                }
                return;
            }
            else
            {
                string md = Localizer.Localize(error);
                MessageBoxHelper.ErrorBox("$LocalSiteTask_Error", md);
            }
        }

        private void MaintainAccessibility()
        {
            this.u_iisPathTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisPathLabel.Text);
            this.u_iisSiteComboBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisSiteLabel.Text);
        }

        /// <summary>
        /// Rejects a blank path, then writes the normalised path back into the text box so
        /// OnClosing and DisplayProgressDialog see the normalised form. An invalid result shows a
        /// warning.
        /// </summary>
        private bool ValidateInput()
        {
            bool isValid = true;

            // IIS Path cannot be empty
            if (UIStringsHelper.IsTrimmedEmpty(u_iisPathTextBox.Text))
            {
                MessageBoxHelper.WarningBox("$LocalSiteTask_PathRequired");
                isValid = false;
            }

            // IIS Path must be valid
            if (isValid)
            {
                string normalisedPath = Validator.NormaliseSitePath(u_iisPathTextBox.Text);
                u_iisPathTextBox.Text = normalisedPath;
                isValid = Validator.IsValidSitePath(normalisedPath);
                if (!isValid)
                {
                    MessageBoxHelper.WarningBox("$LocalSiteTask_InvalidSitePathName");
                }
            }
            return isValid;
        }

        private void DisplayProgressDialog()
        {
            m_WebServerSite = u_iisSiteComboBox.SelectedItem as IWebServerSite;
            m_SitePath = u_iisPathTextBox.Text;
            // A checked but disabled box counts as false.
            m_DefaultSite = u_defaultPageCheckBox.Checked && u_defaultPageCheckBox.Enabled;

            m_ProgressDialog = new IISHostInProgress();
            Thread thread = new Thread(new ThreadStart(DoWork));
            thread.Start();
            m_ProgressDialog.ShowDialog();
        }

        /// <summary>
        /// On OK, invalid input keeps the form open. Paths are compared with trailing slashes
        /// removed, so "/apps/site/" equals "/apps/site". A changed web site or path asks the user
        /// first; answering No sets DialogResult to Cancel and the form closes without doing the
        /// work. Otherwise the work runs before the form closes.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {

            // Ensure that no work gets done if the window has been canceled
            if (this.DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();
                e.Cancel = !isValid;
               
                if (isValid)
                {
                    IWebServerSite newWebServerSite = u_iisSiteComboBox.SelectedItem as IWebServerSite;
                    string newSitePath = u_iisPathTextBox.Text;

                    // a change to the virtual web path or website needs a new deployment (that includes backup/restore) 

                    bool sitePathChange = false;
                    bool webServerSiteChange = newWebServerSite.ID != m_Configurable.Deployer.WebServerSite.ID;
                    char[] charsToTrim = { '/' };
                    if (m_Configurable.Deployer.SitePath.TrimEnd(charsToTrim) != newSitePath.TrimEnd(charsToTrim))
                    {
                        sitePathChange = true;
                    }
                    bool sitePerformRewrite = true;
                    if (sitePathChange || webServerSiteChange)
                    {
                        CtxButton button = MessageBoxHelper.YesNoBox("$LocalSiteTask_BackupCustomisations");
                        if (button == CtxButton.No) // no rewrite
                        {
                            sitePerformRewrite = false;
                        }
                    }
                    if (sitePerformRewrite)
                    {
                        this.DisplayProgressDialog();
                    }

                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                    }
                }
            }
        }
    }
}
