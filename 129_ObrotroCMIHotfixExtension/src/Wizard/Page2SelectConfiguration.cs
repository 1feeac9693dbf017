/*
 * Lets the user choose where the hotfix configuration for a comparison comes from: a server picked
 * from a list, an existing file, or a new list typed in. Activation by Next fills the server list
 * and shows the scope name; leaving by Next or Finish loads the chosen configuration into the host
 * CompareWizard's HotfixConfigurations. The radio button and checkbox handlers call the wizard's
 * AddPage3ToWizard and RemovePage3FromWizard, which decide whether the editor page comes next.
 * Every handler casts the host dialog to CompareWizard, so this page works only inside that
 * wizard.
 */
namespace Obrotro.CMI.HotfixExtension.Wizard
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
    using Obrotro.CMI.HotfixExtension.Localisation;
    using Obrotro.WinFormsControls.Forms;

    /// <summary>
    /// Wizard page for selecting hotfix configuration to compare
    /// </summary>
    public class Page2SelectConfiguration : PageBase
    {
        #region Controls.

        private RadioButton m_rdoServer;
        private RadioButton m_rdoConfig;
        private RadioButton m_rdoNewConfig;
        private ComboBox m_cmboServer;
        private CheckBox m_chkServerEdit;
        private CheckBox m_chkConfigEdit;
        private TextBox m_txtConfigFile;
        private Button m_bttnConfigBrowse;
        private OpenFileDialog m_openFileDialog;
        private TLabel m_tlblScope;
        private TLabel m_tlblDescription;
        private Label m_labelServers;
        private Label m_labelHotfixListPath;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;

        #endregion

        #region Construction.

        /// <summary>
        /// Default constructor
        /// </summary>
        public Page2SelectConfiguration()
            : base()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that the page's buttons already exist when they
            // are hooked.
            ButtonHandler.HookAllButtons(this);
        }
        #endregion

        #region Private members.

        /// <summary>
        /// Get the wizard associated with this page.
        /// </summary>
        private WizardDialog WizardDialog
        {
            // Returns null until the page is hosted, and the casts in the handlers then give null,
            // so the handlers below must not run before hosting.
            get { return HostDialog as WizardDialog; }
        }

        /// <summary>
        /// Called when a page is activated.
        /// </summary>
        /// <param name="navigation">The EditorNavigation value that describes the reason for activation.</param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Only activation by Next refreshes the page, so coming back from the editor page with
            // Previous keeps the current server selection.
            if (EditorNavigation.Next == navigation)
            {
                // Clearing first stops duplicate entries when the page is entered by Next more
                // than once, for example after going back to the scope page.
                m_cmboServer.Items.Clear();

                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                // A null result leaves the list empty, so choosing the server option then fails
                // validation with the no-server message.
                string[] serverPath = HotfixExtension.Extension.HotfixLibrary.GetAllServers();
                if (serverPath != null)
                {
                    foreach (string server in serverPath)
                    {
                        m_cmboServer.Items.Add(server);
                    }
                }

                string scopeFormat = LocalisedString.Load("Hotfix_Global_", "$ScopeFormatString");
                // Uses the first node of the wizard's scope tree, which holds exactly one node
                // once the scope page has stored the user's choice.
                m_tlblScope.UText = string.Format(scopeFormat, m_compareWizard.ScopeTree[0].Cmo.Name);
                return;
            }

            base.PageActivate(navigation);
        }

        /// <summary>
        /// Called just before the page is exited to validate the page.
        /// </summary>
        /// <param name="navigation">The navigation action, Next, Previous, Enter, or Exit.</param>
        /// <returns>True to allow the page navigation to proceed.</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Finish as well as Next is checked, since without the editor page this is the last page
            // the wizard leaves from.
            if (EditorNavigation.Finish == navigation || EditorNavigation.Next == navigation)
            {
                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                // When the new-configuration option is chosen, neither branch runs: validation
                // passes and the editor page supplies the list on Finish.
                if (m_rdoServer.Checked)
                {
                    // With the DropDownList style, Text stays empty until an item is picked, so
                    // this catches the case where no server is selected.
                    if (m_cmboServer.Text.Length == 0)
                    {
                        string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                        string error = LocalisedString.Load("Hotfix_Global_", "$ErrorNoServerSelected");
                        CtxMessageBox.Show(error, title, CtxButton.Button_OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                    // A null result means the server's configuration could not be read; the wizard
                    // keeps its earlier collection.
                    CollectionOfHotfixConfiguration cfgs = HotfixConfiguration.GetHotfixConfiguration(m_cmboServer.Text);
                    if (cfgs == null)
                    {
                        string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                        string error = LocalisedString.Load("Hotfix_Global_", "$ErrorHotfixConfigurationFromServer");
                        CtxMessageBox.Show(error, title, CtxButton.Button_OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                    m_compareWizard.HotfixConfigurations = cfgs;
                }
                else if (m_rdoConfig.Checked)
                {
                    // Trimming makes a path made only of spaces count as empty, so it shows the
                    // same message as a missing file.
                    string file = m_txtConfigFile.Text.Trim();
                    if (file.Length == 0)
                    {
                        string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                        string error = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileNotFound");
                        CtxMessageBox.Show(error, title, CtxButton.Button_OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                    if (!File.Exists(file))
                    {
                        string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                        string error = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileNotFound");
                        CtxMessageBox.Show(error, title, CtxButton.Button_OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                    // A file that exists but gives no configuration fails here with its own
                    // message.
                    CollectionOfHotfixConfiguration cfgs = HotfixConfiguration.GetHotfixConfigurationFromFile(file);
                    if (cfgs == null)
                    {
                        string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                        string error = LocalisedString.Load("Hotfix_Global_", "$ErrorHotfixConfigurationFromFile");
                        CtxMessageBox.Show(error, title, CtxButton.Button_OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                    m_compareWizard.HotfixConfigurations = cfgs;
                }

                // Only this return lets the wizard move on; every failure above returns false and
                // keeps the page open.
                return true;
            }

            return base.PageValidate(navigation);
        }
        #endregion

        #region Dispose.

        /// <summary>
        /// Called as the form is places so we can clean up.
        /// </summary>
        /// <param name="disposing">True if the resources need to be freed.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets m_rdoServer.Checked before attaching its CheckedChanged handler, so that handler
        /// does not run during construction, when there is no host wizard yet.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page2SelectConfiguration));
            this.m_rdoServer = new System.Windows.Forms.RadioButton();
            this.m_rdoConfig = new System.Windows.Forms.RadioButton();
            this.m_rdoNewConfig = new System.Windows.Forms.RadioButton();
            this.m_cmboServer = new System.Windows.Forms.ComboBox();
            this.m_chkServerEdit = new System.Windows.Forms.CheckBox();
            this.m_chkConfigEdit = new System.Windows.Forms.CheckBox();
            this.m_txtConfigFile = new System.Windows.Forms.TextBox();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_bttnConfigBrowse = new System.Windows.Forms.Button();
            this.m_tlblScope = new Obrotro.WinFormsControls.Forms.TLabel();
            this.m_tlblDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.m_labelServers = new System.Windows.Forms.Label();
            this.m_labelHotfixListPath = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_rdoServer
            // 
            resources.ApplyResources(this.m_rdoServer, "m_rdoServer");
            this.m_rdoServer.Checked = true;
            this.m_rdoServer.Name = "m_rdoServer";
            this.m_rdoServer.TabStop = true;
            this.m_rdoServer.CheckedChanged += new System.EventHandler(this.m_rdoServer_CheckedChanged);
            // 
            // m_rdoConfig
            // 
            resources.ApplyResources(this.m_rdoConfig, "m_rdoConfig");
            this.m_rdoConfig.Name = "m_rdoConfig";
            this.m_rdoConfig.CheckedChanged += new System.EventHandler(this.m_rdoConfig_CheckedChanged);
            // 
            // m_rdoNewConfig
            // 
            resources.ApplyResources(this.m_rdoNewConfig, "m_rdoNewConfig");
            this.m_rdoNewConfig.Name = "m_rdoNewConfig";
            this.m_rdoNewConfig.CheckedChanged += new System.EventHandler(this.m_rdoNewConfig_CheckedChanged);
            // 
            // m_cmboServer
            // 
            resources.ApplyResources(this.m_cmboServer, "m_cmboServer");
            this.m_cmboServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmboServer.Name = "m_cmboServer";
            // 
            // m_chkServerEdit
            // 
            resources.ApplyResources(this.m_chkServerEdit, "m_chkServerEdit");
            this.m_chkServerEdit.Name = "m_chkServerEdit";
            this.m_chkServerEdit.CheckedChanged += new System.EventHandler(this.m_chkServerEdit_CheckedChanged);
            // 
            // m_chkConfigEdit
            // 
            resources.ApplyResources(this.m_chkConfigEdit, "m_chkConfigEdit");
            this.m_chkConfigEdit.Name = "m_chkConfigEdit";
            this.m_chkConfigEdit.CheckedChanged += new System.EventHandler(this.m_chkConfigEdit_CheckedChanged);
            // 
            // m_txtConfigFile
            // 
            resources.ApplyResources(this.m_txtConfigFile, "m_txtConfigFile");
            this.m_txtConfigFile.Name = "m_txtConfigFile";
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.m_openFileDialog, "m_openFileDialog");
            // 
            // m_bttnConfigBrowse
            // 
            resources.ApplyResources(this.m_bttnConfigBrowse, "m_bttnConfigBrowse");
            this.m_bttnConfigBrowse.Name = "m_bttnConfigBrowse";
            this.m_bttnConfigBrowse.Click += new System.EventHandler(this.m_bttnConfigBrowse_Click);
            // 
            // m_tlblScope
            // 
            this.m_tlblScope.AccessibleName = null;
            this.m_tlblScope.BackColor = System.Drawing.SystemColors.Control;
            this.m_tlblScope.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.m_tlblScope, "m_tlblScope");
            this.m_tlblScope.Name = "m_tlblScope";
            this.m_tlblScope.TruncatedToolTipText = null;
            this.m_tlblScope.UnTruncatedToolTipText = null;
            // 
            // m_tlblDescription
            // 
            this.m_tlblDescription.AccessibleName = null;
            this.m_tlblDescription.BackColor = System.Drawing.SystemColors.Control;
            this.m_tlblDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.m_tlblDescription, "m_tlblDescription");
            this.m_tlblDescription.Name = "m_tlblDescription";
            this.m_tlblDescription.TruncatedToolTipText = null;
            this.m_tlblDescription.UnTruncatedToolTipText = null;
            // 
            // m_labelServers
            // 
            resources.ApplyResources(this.m_labelServers, "m_labelServers");
            this.m_labelServers.Name = "m_labelServers";
            // 
            // m_labelHotfixListPath
            // 
            resources.ApplyResources(this.m_labelHotfixListPath, "m_labelHotfixListPath");
            this.m_labelHotfixListPath.Name = "m_labelHotfixListPath";
            // 
            // Page2SelectConfiguration
            // 
            this.Controls.Add(this.m_tlblDescription);
            this.Controls.Add(this.m_tlblScope);
            this.Controls.Add(this.m_bttnConfigBrowse);
            this.Controls.Add(this.m_txtConfigFile);
            this.Controls.Add(this.m_chkConfigEdit);
            this.Controls.Add(this.m_chkServerEdit);
            this.Controls.Add(this.m_cmboServer);
            this.Controls.Add(this.m_rdoNewConfig);
            this.Controls.Add(this.m_rdoConfig);
            this.Controls.Add(this.m_rdoServer);
            this.Controls.Add(this.m_labelServers);
            this.Controls.Add(this.m_labelHotfixListPath);
            this.Name = "Page2SelectConfiguration";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events.

        /// <summary>
        /// Only OK copies the chosen path; Cancel leaves the text box as it was.
        /// </summary>
        private void m_bttnConfigBrowse_Click(object sender, EventArgs e)
        {
            DialogResult result = m_openFileDialog.ShowDialog();
            if (DialogResult.OK == result)
            {
                m_txtConfigFile.Text = m_openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Switching options raises CheckedChanged on both radio buttons. The one being cleared
        /// only disables its controls, and the newly checked one decides about the editor page. For
        /// example, moving from server with edit ticked to file with edit unticked removes the
        /// page.
        /// </summary>
        private void m_rdoServer_CheckedChanged(object sender, EventArgs e)
        {
            m_cmboServer.Enabled = m_rdoServer.Checked;
            m_chkServerEdit.Enabled = m_rdoServer.Checked;

            if (m_rdoServer.Checked)
            {
                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                if (m_chkServerEdit.Checked)
                {
                    m_compareWizard.AddPage3ToWizard();
                }
                else
                {
                    m_compareWizard.RemovePage3FromWizard();
                }
            }
        }

        /// <summary>
        /// Enables the path box, the browse button and the edit checkbox only while this option is
        /// chosen.
        /// </summary>
        private void m_rdoConfig_CheckedChanged(object sender, EventArgs e)
        {
            m_txtConfigFile.Enabled = m_rdoConfig.Checked;
            m_bttnConfigBrowse.Enabled = m_rdoConfig.Checked;
            m_chkConfigEdit.Enabled = m_rdoConfig.Checked;

            if (m_rdoConfig.Checked)
            {
                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                if (m_chkConfigEdit.Checked)
                {
                    m_compareWizard.AddPage3ToWizard();
                }
                else
                {
                    m_compareWizard.RemovePage3FromWizard();
                }
            }
        }

        /// <summary>
        /// The editor page is always added for a new configuration, since there is no other source.
        /// Clearing this option removes nothing here; the newly checked option's handler decides.
        /// </summary>
        private void m_rdoNewConfig_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoNewConfig.Checked)
            {
                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                m_compareWizard.AddPage3ToWizard();
            }
        }

        /// <summary>
        /// Add and Remove each check the wizard's m_page3Added flag, so calling them repeatedly
        /// never adds the page twice or removes a page that is absent.
        /// </summary>
        private void m_chkServerEdit_CheckedChanged(object sender, EventArgs e)
        {
            CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
            if (m_chkServerEdit.Checked)
            {
                m_compareWizard.AddPage3ToWizard();
            }
            else
            {
                m_compareWizard.RemovePage3FromWizard();
            }
        }

        /// <summary>
        /// Ticking this box makes the editor page follow, so a configuration loaded from a file can
        /// be changed before Finish.
        /// </summary>
        private void m_chkConfigEdit_CheckedChanged(object sender, EventArgs e)
        {
            CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
            if (m_chkConfigEdit.Checked)
            {
                m_compareWizard.AddPage3ToWizard();
            }
            else
            {
                m_compareWizard.RemovePage3FromWizard();
            }
        }
        #endregion

        #region Help

        /// <summary>
        /// Handle help requests for this page.
        /// </summary>
        /// <param name="helpEvent">Event args.</param>
        public override void OnHelp(HelpEventArgs helpEvent)
        {
            // Uses the same help call as the other wizard pages.
            HotfixExtension.Framework.ShowHelp(null);
        }
        #endregion
    }
}
