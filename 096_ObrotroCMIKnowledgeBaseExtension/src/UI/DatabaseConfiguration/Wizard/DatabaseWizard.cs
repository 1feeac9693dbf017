using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard
{
    #region SQLDatabaseNamePage

    /// <summary>
    /// This class provides a WizardPane for selecting the SQL Server Database name
    /// to which the Knowledge Base will connect.
    /// </summary>
    internal class SQLDatabaseNamePage : Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase
    {
        #region Private Variables
        /// <summary>
        /// The combo box where users select which database to connect to.
        /// </summary>
        private System.Windows.Forms.ComboBox u_SQLDatabaseNameCombo;

        /// <summary>
        /// Container for the controls on this page
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Label for connection error message
        /// </summary>
        private Obrotro.WinFormsControls.Forms.TLabel u_ConnectionErrorLabel;
        /// <summary>
        /// Label for combo box.
        /// </summary>
        private System.Windows.Forms.Label u_ComboLabel;

        /// <summary>
        /// <code>m_DBConfig</code> represents the currently selected configuration of the
        /// Knowledge Base.
        /// </summary>
        private DBConfiguration m_DBConfig;

        /// <summary>
        /// Last DBConfiguration that was verified against the profile
        /// </summary>
        private DBConfiguration m_LastDBConfig;

        /// <summary>
        /// A container to store database access credentials. 
        /// </summary>
        private DBCredentials m_DBCredentials;

        /// <summary>
        /// Last credentials that were verified against the profile
        /// </summary>
        private DBCredentials m_LastDBCredentials;

        /// <summary>
        /// this flag let's us know if the contents of the combo box in this item need to
        /// be refreshed.
        /// </summary>
        private bool m_GetComboBoxContents = true;
        #endregion

        /// <summary>
        /// Creates a new instance of the <code>SQLDatabaseNamePage</code>
        /// </summary>
        protected SQLDatabaseNamePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new instance of the <code>SQLDatabaseNamePage</code> that will be
        /// associated with the currently selected database type setting.
        /// </summary>
        /// <param name="config">The current database configuration.</param>
        /// <param name="credentials">The database credentials used to populate the selectable
        /// databases.</param>
        public SQLDatabaseNamePage(DBConfiguration config, DBCredentials credentials)
            : this()
        {
            // These are the wizard's own instances, shared with the other pages, not copies.
            m_DBConfig = config;
            m_DBCredentials = credentials;

            PageStepIndent = 1;

            DisposeOnClose = false;
        }

        /// <summary>
        /// Implementation for <code>System.ComponentModel.IDisposable.Dispose()</code>
        /// </summary>
        /// <param name="disposing"></param>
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLDatabaseNamePage));
            this.u_SQLDatabaseNameCombo = new System.Windows.Forms.ComboBox();
            this.u_ComboLabel = new System.Windows.Forms.Label();
            this.u_ConnectionErrorLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            //
            // u_SQLDatabaseNameCombo
            //
            resources.ApplyResources(this.u_SQLDatabaseNameCombo, "u_SQLDatabaseNameCombo");
            this.u_SQLDatabaseNameCombo.AllowDrop = true;
            this.u_SQLDatabaseNameCombo.Name = "u_SQLDatabaseNameCombo";
            this.u_SQLDatabaseNameCombo.SelectedIndexChanged += new System.EventHandler(this.u_SQLDatabaseNameCombo_SelectedIndexChanged);
            this.u_SQLDatabaseNameCombo.TextChanged += new System.EventHandler(this.u_SQLDatabaseNameCombo_TextChanged);
            this.u_SQLDatabaseNameCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.u_SQLDatabaseNameCombo_KeyDown);
            this.u_SQLDatabaseNameCombo.DropDown += new System.EventHandler(this.u_SQLDatabaseNameCombo_DropDown);
            //
            // u_ComboLabel
            //
            resources.ApplyResources(this.u_ComboLabel, "u_ComboLabel");
            this.u_ComboLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_ComboLabel.Name = "u_ComboLabel";
            //
            // u_ConnectionErrorLabel
            //
            this.u_ConnectionErrorLabel.AccessibleName = null;
            this.u_ConnectionErrorLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_ConnectionErrorLabel, "u_ConnectionErrorLabel");
            this.u_ConnectionErrorLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_ConnectionErrorLabel.MultiLine = true;
            this.u_ConnectionErrorLabel.Name = "u_ConnectionErrorLabel";
            this.u_ConnectionErrorLabel.TruncatedToolTipText = null;
            this.u_ConnectionErrorLabel.UnTruncatedToolTipText = null;
            //
            // Controls
            //
            this.Controls.Add(this.u_ConnectionErrorLabel);
            this.Controls.Add(this.u_SQLDatabaseNameCombo);
            this.Controls.Add(this.u_ComboLabel);
            this.Name = "SQLDatabaseNamePage";
            resources.ApplyResources(this, "$this");
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SQLDatabaseNamePage_HelpRequested);
            this.ResumeLayout(false);
        }
        #endregion

        #region IWizardPage and PageBase implementations
        /// <summary>
        /// This method will refresh the value of the SQL Database name combo box.
        /// </summary>
        /// <param name="activationMode">determines if it's activating from Back or Next</param>
        public override void PageActivate(EditorNavigation activationMode)
        {
            if (activationMode == EditorNavigation.Next)
            {
                // When going into this page for the first time or the first time coming
                // from the next page, we want to reset contents in the box.
                if (m_LastDBConfig == null && m_LastDBCredentials == null
                    || !ValidateConfiguration())
                {
                    u_ConnectionErrorLabel.Visible = false;

                    u_SQLDatabaseNameCombo.Items.Clear();
                    u_SQLDatabaseNameCombo.SelectedIndex = -1;
                    u_SQLDatabaseNameCombo.Text = "";
                    // Setting the flag makes the next drop-down open query the server again for
                    // the new settings.
                    m_GetComboBoxContents = true;
                    // Clones are kept because m_DBConfig and m_DBCredentials are shared and edited
                    // in place by other pages. Comparing against the same references would always
                    // match.
                    m_LastDBConfig = m_DBConfig.Clone();
                    m_LastDBCredentials = m_DBCredentials.Clone();
                }

                AdjustNextButtonState();
            }
        }

        /// <summary>
        /// This is the exception handler for <code>GetSQLDatabaseNames</code>.
        /// </summary>
        /// <param name="e">the exception that was thrown.</param>
        public void GetSQLDatabaseNamesExceptionHandler(Exception e)
        {
            string toDisplay = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLDatabaseNameError");

            // The localised message is a format string that takes the server name.
            u_ConnectionErrorLabel.UText = string.Format(toDisplay, m_DBConfig.SqlServerName);
            u_ConnectionErrorLabel.Visible = true;

            if (WizardDialog != null)
            {
                // Unlike AdjustNextButtonState, this enables Next whatever the current database
                // name is.
                WizardDialog.EnableButton(EditorButton.Next, true);

                WizardDialog.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Private Helper Methods
        /// <summary>
        /// This method will determine if the current DB Config and Credentials, both connection
        /// settings and selected database are the same as the last DB Config and Credentials
        /// that were verified against the profile being edited.
        /// </summary>
        /// <returns></returns>
        private bool ValidateConfiguration()
        {
            // Verify that we're using/not using integrated security
            if (m_DBCredentials.UseIntegratedSecurity ^ 
                m_LastDBCredentials.UseIntegratedSecurity)
            {
                return false;
            }

            // User name and password only matter for SQL authentication. With integrated security,
            // only the server name is compared.
            if (!m_DBCredentials.UseIntegratedSecurity)
            {
                // Check for a username match
                if(!m_DBCredentials.UserName.Equals(m_LastDBCredentials.UserName))
                {
                    return false;
                }
                // Check for a password match
                string dbpassword = (m_DBCredentials.Password == null ?
                    (String.Empty) :m_DBCredentials.Password);
                string lastDBPassword = (m_LastDBCredentials.Password == null ?
                    (String.Empty) : m_LastDBCredentials.Password);
                if (!dbpassword.Equals(lastDBPassword))
                {
                    return false;
                }
            }
            // Check for a server name match
            if (!m_DBConfig.SqlServerName.Equals(m_LastDBConfig.SqlServerName))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region PageBase overrides
        /// <summary>
        /// Override of PageBase.SetPageFocus.
        /// <see cref="Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase.SetPageFocus"/>
        /// </summary>
        public override void SetPageFocus()
        {
            u_SQLDatabaseNameCombo.Focus();
        }
        #endregion

        #region u_SQLDatabaseName Event Handlers
        /// <summary>
        /// Used for manually-entered database names.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_SQLDatabaseNameCombo_TextChanged(object sender, System.EventArgs e)
        {
            // Typed names go straight into the shared configuration, so a name not on the server's
            // list is accepted.
            m_DBConfig.SqlDatabaseName = u_SQLDatabaseNameCombo.Text;
            AdjustNextButtonState();
        }
        /// <summary>
        /// Call command that queries the databases on the selected SQL server to
        /// fill the database name combo box when the user first opens the dropdown
        /// list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void u_SQLDatabaseNameCombo_DropDown(object sender, System.EventArgs arg)
        {
            if (m_GetComboBoxContents)
            {
                WizardDialog.Cursor = Cursors.WaitCursor;

                try
                {

                    string[] dbNames = SQLDatabaseNames.GetDatabaseNames(
                        this.m_DBConfig, this.m_DBCredentials);

                    if (dbNames.Length > 0)
                    {
                        u_SQLDatabaseNameCombo.Items.AddRange(dbNames);
                    }
                    else
                    {
                        // An empty result still gets one blank item so the list has something to
                        // open. Picking it leaves the name empty, which keeps Next disabled.
                        u_SQLDatabaseNameCombo.Items.Add(string.Empty);
                    }

                }
                catch (Exception)
                {
                    // If the target server isn't accessible, we will catch this exception
                    // and display this message.
                    u_ConnectionErrorLabel.UText = LocalisedString.Load("KnowledgeCenterExtension_Global_",
                        "$SQLDatabaseNameError", m_DBConfig.SqlServerName);
                    u_ConnectionErrorLabel.Visible = true;

                    // Moving focus to the error label lets a screen reader announce the failure.
                    if (Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
                    {
                        u_ConnectionErrorLabel.Focus();
                    }

                    // A blank item is added after a failure too, so the drop-down still opens.
                    u_SQLDatabaseNameCombo.Items.Add(string.Empty);
                }

                // The flag is cleared after failure as well as success. An unreachable server is
                // then not queried again on every open until PageActivate resets it.
                m_GetComboBoxContents = false;

                WizardDialog.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Method that populates the database name with the selection from the combo box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_SQLDatabaseNameCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Setting Text also raises TextChanged, which writes the name again and updates the
            // Next button.
            u_SQLDatabaseNameCombo.Text = (string)u_SQLDatabaseNameCombo.SelectedItem;
            m_DBConfig.SqlDatabaseName = u_SQLDatabaseNameCombo.Text;
        }

        /// <summary>
        /// This method is a work-around for the unexpected event 
        /// sequence when the text of combo box is NOT selected.
        /// 
        /// DropDown will not be received on the first click.
        /// KeyDown will receive arrow key event with KeyEventArgs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void u_SQLDatabaseNameCombo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down))
            {
                // Arrow keys can change the selection without a DropDown event, so the list is
                // filled here first. The handler ignores its event argument, so passing null is
                // fine.
                u_SQLDatabaseNameCombo_DropDown(this.u_SQLDatabaseNameCombo, null);
            }
        }
        #endregion

        #region Miscellaneous methods
        /// <summary>
        /// Helper method for enabling/disabling the "Next" button.
        /// </summary>
        private void AdjustNextButtonState()
        {
            // Next is enabled only while a non-empty database name is set.
            WizardDialog.EnableButton(EditorButton.Next,
                (m_DBConfig.SqlDatabaseName != null) && 
                (m_DBConfig.SqlDatabaseName.Length > 0));
        }

        /// <summary>
        /// This property returns the hosting host dialog as a <code>WizardDialog</code>.
        /// </summary>
        private WizardDialog WizardDialog 
        {
            get
            {
                return this.HostDialog as WizardDialog;
            }
        }

        /// <summary>
        /// This property returns the hosting host dialog as a <code>PropertyDialog</code>.
        /// </summary>
        private Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog PropertyDialog 
        {
            get
            {
                return this.HostDialog as Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog;
            }
        }

        private void SQLDatabaseNamePage_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Help is forwarded only when the page is hosted in this Wizard. In any other host the
            // request is dropped.
            if (ParentForm is Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard.Wizard)
            {
                // Forward the help request to the hosting wizard.
                ((Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard.Wizard)ParentForm).HandleHelpRequest(hlpevent);
            }
        }
        #endregion
    }
    #endregion

    #region Extension Wizard
    /// <summary>
    /// This class represents the Database Configuration Wizard that comes up if the current
    /// database is null or the user requests it.
    /// </summary>
    internal class Wizard : Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.WizardDialog
    {
        #region Private Variables
        /// <summary>
        /// Container for the controls on this dialog.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DBConfiguration m_DBConfig;
        private DBCredentials m_DBCredentials;
        CMIExtension m_extension; 
        #endregion

        /// <summary>
        /// Create a new instance of the <code>Wizard</code>.
        /// </summary>
        public Wizard(CMIExtension extension)
        {
            InitializeComponent();
            m_extension = extension;
            m_DBConfig = new DBConfiguration();
            m_DBCredentials = new DBCredentials();
            AdvancedOptionsPage advancedPage = new AdvancedOptionsPage(m_DBConfig);
            // The advanced page is built first because the connection-type page takes a reference
            // to it.
            ConnectionTypePage connectionTypePage = new ConnectionTypePage(m_DBConfig, m_DBCredentials, advancedPage);

            // Pages are shown in the order added: connection type, database name, advanced
            // options, summary.
            AddPage(connectionTypePage);

            // This test runs on a freshly created DBConfiguration, so the database-name page is
            // added only when that default type is SQLSERVER.
            if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
            {
                SQLDatabaseNamePage sqlDBNamePage = new SQLDatabaseNamePage(m_DBConfig, m_DBCredentials);
                sqlDBNamePage.PageStepIndent = 1;
                // The connection-type page is handed this page so it can reach it later.
                connectionTypePage.SqlDatabaseNamePage = sqlDBNamePage;
                AddPage(sqlDBNamePage);
            }

            AddPage(advancedPage);
            AddPage(new ConnectionSummaryPage(m_extension, m_DBConfig, m_DBCredentials));
        }

        /// <summary>
        /// Implements <code>System.ComponentModel.IDisposable.Dispose()</code>
        /// <seealso cref="System.ComponentModel.IDisposable.Dispose"/>
        /// </summary>
        /// <param name="disposing"></param>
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wizard));
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.CustomHeaderImage = ((System.Drawing.Image)(resources.GetObject("$this.CustomHeaderImage")));
            this.CustomIntroImage = ((System.Drawing.Image)(resources.GetObject("$this.CustomIntroImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "Wizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Title = resources.GetString("$this.Title");

        }
        #endregion

        #region Public properties
        /// <summary>
        /// This property returns the current database configuration.
        /// </summary>
        public DBConfiguration DBConfiguration{ get{ return m_DBConfig; } }
        /// <summary>
        /// This property returns the current database credentials.
        /// </summary>
        public DBCredentials DBCredentials{ get{ return m_DBCredentials; } }
        #endregion

        #region Overrides
        /// <summary>
        /// This method returns true to confirm cancel.
        /// </summary>
        protected override bool ConfirmCancel()
        {
            return true;
        }
        /// <summary>
        /// This method is called when the user clicks "Finish."
        /// </summary>
        protected override bool OnFinish(EventArgs e)
        {
            // ORACLE does not use integrated security
            if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
            {
                // Oracle connections never keep the integrated-security flag. It is cleared before
                // base.OnFinish so the finish logic sees the corrected credentials.
                m_DBCredentials.UseIntegratedSecurity = false;
            }

            return base.OnFinish(e);
        }        
        /// <summary>
        /// Handle the help request.
        /// </summary>
        /// <param name="helpEvent">an instance of <code>HelpEventArgs</code></param>
        protected override void OnHelp(HelpEventArgs helpEvent)
        {
            m_extension.ShowHelp();

            // The request is marked handled so it is not passed on to parent controls after the
            // extension's help is shown.
            helpEvent.Handled = true;

            base.OnHelp(helpEvent);
        }
        // add for advanced properties to use
        internal void HandleHelpRequest(HelpEventArgs helpEvent)
        {
            // OnHelp is protected, so pages forward their help requests through this method.
            OnHelp(helpEvent);
        }

        #endregion
    }
    #endregion
}
