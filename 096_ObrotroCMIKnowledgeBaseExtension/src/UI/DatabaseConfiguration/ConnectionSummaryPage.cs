/*
 * A wizard or property page shows a summary of the database configuration and offers a connection
 * test. It keeps one SQL Server summary and one Oracle summary for its whole life. On activation
 * it puts whichever matches the configuration's database type into the panel and refreshes that
 * summary's configuration, plus the credentials for Oracle. The test button puts a wait cursor on
 * the hosting dialog, then opens and closes a connection built from the configuration and
 * credentials. It shows a localised error box on failure and a success dialog otherwise.
 * Write-only properties replace the configuration or credentials and forward them to the matching
 * summary.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
    /// <summary>
    /// Page showing the connection summary and allowing a connection test.
    /// </summary>
    internal class ConnectionSummaryPage : PageBase
    {
        #region UI Components
        /// <summary>
        /// Holds at most one summary control at a time, which ValidateConfiguration relies on.
        /// </summary>
        private System.Windows.Forms.Panel u_SummaryPanel;
        private System.Windows.Forms.Button u_TestConnectionButton;
        private System.ComponentModel.IContainer components = null;
        #endregion
        
        #region Member Variables
        /// <summary>
        /// Stays null when the parameterless constructor is used, until the DBCredentials setter
        /// supplies a value.
        /// </summary>
        private DBCredentials m_DBCredentials = null;
        /// <summary>
        /// Starts as an empty configuration so PageActivate can read DBConnectionType even before a
        /// configuration is assigned.
        /// </summary>
        private DBConfiguration m_DBConfig = new DBConfiguration();
        /// <summary>
        /// Both summaries are created up front and reused across activations. Only the one matching
        /// the database type is placed in the panel.
        /// </summary>
        private SQLSummary u_SQLSummary = null;
        private OracleSummary u_OracleSummary = null;
        /// <summary>
        /// Passed to the success dialog after a good connection test.
        /// </summary>
        private CMIExtension m_extension = null;		
        #endregion Member Variables

        #region Constructors 
        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionSummaryPage() 
        {
            InitializeComponent();
            // assign
            u_SQLSummary = new SQLSummary();
            // These summaries start without a configuration; PageActivate or the DBConfiguartion
            // setter supplies one later.
            u_OracleSummary = new OracleSummary();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionSummaryPage(CMIExtension extension, DBConfiguration config, DBCredentials credentials) 
        {
            // This constructor does not chain to the parameterless one, so it must build the
            // designer controls itself.
            InitializeComponent();
            // assign
            m_extension = extension;
            m_DBConfig = config;
            m_DBCredentials = credentials;
            u_SQLSummary = new SQLSummary(config);
            // Only the Oracle summary takes credentials; the SQL Server summary is given only the
            // configuration throughout this class.
            u_OracleSummary = new OracleSummary(config,credentials);
        }
        #endregion

        #region Clean up
        /// <summary>
        /// Dispose method overide
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
                if (components != null) 
                    components.Dispose();
            base.Dispose( disposing );
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// screen layout and design
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionSummaryPage));
            this.u_SummaryPanel = new System.Windows.Forms.Panel();
            this.u_TestConnectionButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_SummaryPanel
            // 
            resources.ApplyResources(this.u_SummaryPanel, "u_SummaryPanel");
            this.u_SummaryPanel.Name = "u_SummaryPanel";
            // 
            // u_TestConnectionButton
            // 
            resources.ApplyResources(this.u_TestConnectionButton, "u_TestConnectionButton");
            this.u_TestConnectionButton.Name = "u_TestConnectionButton";
            this.u_TestConnectionButton.Click += new System.EventHandler(this.u_TestConnectionButton_Click);
            // 
            // ConnectionSummaryPage
            // 
            this.Controls.Add(this.u_SummaryPanel);
            this.Controls.Add(this.u_TestConnectionButton);
            this.Name = "ConnectionSummaryPage";
            this.PagePriority = 3;
            resources.ApplyResources(this, "$this");
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConnectionSummaryPage_HelpRequested);
            this.ResumeLayout(false);

        }
        #endregion

        #region Base Class Overrides
        /// <summary>
        /// Method called when ever this page is step into
        /// </summary>
        /// <param name="activationMode">Active mode either NEW/REPEAT/PREV/HELP</param>
        public override void PageActivate(EditorNavigation activationMode)
        {            
            // when we come in from the back or from next page, perform the validations 
            if (activationMode == EditorNavigation.NEW  || activationMode == EditorNavigation.REPEAT)
            {
                // if the configuration is not valid at all, reload the control with the latest configuration
                if (!ValidateConfiguration())
                {
                    // Rebuilds the panel only when it does not already hold the summary matching
                    // the current type. For a type other than SQL Server or Oracle 8i, the panel
                    // is left empty.
                    u_SummaryPanel.SuspendLayout();
                    u_SummaryPanel.Controls.Clear();
                    if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
                    {
                        u_SummaryPanel.Controls.Add(u_SQLSummary);
                        // The configuration is assigned after adding the summary, so the summary
                        // shows the current object even if it was replaced since construction.
                        u_SQLSummary.DBConfiguartion = m_DBConfig;
                    }
                    else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                    {
                        u_SummaryPanel.Controls.Add(u_OracleSummary);
                        u_OracleSummary.DBConfiguartion = m_DBConfig;
                        u_OracleSummary.DBCredentials = m_DBCredentials;
                    }
                    u_SummaryPanel.ResumeLayout(true);
                }
                else
                {
                    // The matching summary is already shown, but the configuration or credentials
                    // object may have been replaced since, so only its data is refreshed.
                    if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
                    {
                        u_SQLSummary.DBConfiguartion = m_DBConfig;
                    }
                    else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                    {
                        u_OracleSummary.DBConfiguartion = m_DBConfig;
                        u_OracleSummary.DBCredentials = m_DBCredentials;
                    }

                }
            }
        }

        /// <summary>
        /// method to validate if the config is of the correct type
        /// </summary>
        /// <returns></returns>
        private bool ValidateConfiguration()
        {
            // Valid only when exactly one child matches the type. For example, a panel holding
            // SQLSummary after the type changed to ORACLE8I returns false, which forces a rebuild.
            // Any other type also returns false.
            if (u_SummaryPanel.Controls.Count == 1)
            {
                if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
                {
                    return u_SummaryPanel.Controls[0] is SQLSummary;
                }       
                else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                {
                    return u_SummaryPanel.Controls[0] is OracleSummary;
                }
            }
            return false;
        }

        /// <summary>
        /// Method called to set the focus of the page
        /// </summary>
        /// <remarks>
        /// The sets the focus to the first control that is visible in the hosed dialog
        /// </remarks>
        public override void SetPageFocus() 
        {
            // ### set the focus to the control that should always be visible
            u_TestConnectionButton.Focus();
        }
        #endregion

        #region Test Connection from host dialog/Specified Database connection overrides 

        /// <summary>
        /// Click handler
        /// </summary>
        private void u_TestConnectionButton_Click(object sender, System.EventArgs args) 
        {
            #region set cursor here
            // The host is taken to be either a WizardDialog or a PropertyDialog, and the wait
            // cursor goes on whichever it is.
            if ( WizardDialog != null )
            {
                WizardDialog.Cursor = Cursors.WaitCursor;
            }
            else
            {
                PropertyDialog.Cursor = Cursors.WaitCursor;
            }
            #endregion set cursor here
        
            // try the connection
            TestConnection();

            #region set cursor here
            // TestConnection catches its own exceptions, so this reset runs after both outcomes.
            // Both message boxes are shown modally inside TestConnection, so the wait cursor stays
            // until they are closed.
            if ( WizardDialog != null )
            {
                WizardDialog.Cursor = Cursors.Default;
            }
            else
            {
                PropertyDialog.Cursor = Cursors.Default;
            }
            #endregion set cursor here
        }
        
        /// <summary>
        /// test connection
        /// </summary>
        private void TestConnection() 
        {
            // Declared outside the try so the catch block can close a connection that opened
            // partway.
            System.Data.IDbConnection testConnection = null;
            try 
            {
                if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER) 
                {                        
                    // Opening and immediately closing only checks that the server accepts this
                    // connection string and credentials; no command is run.
                    testConnection = new System.Data.SqlClient.SqlConnection(m_DBConfig.GetConnectionString(m_DBCredentials));
                    testConnection.Open();
                    testConnection.Close();
                }
                else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                {
                    // Same check through the System.Data.OracleClient provider.
                    testConnection = new System.Data.OracleClient.OracleConnection(m_DBConfig.GetConnectionString(m_DBCredentials));
                    testConnection.Open();
                    testConnection.Close();
                }
            } 
            catch (System.Exception sqlException) 
            {
                // an exception has occured while trying to connect to the database.
                // this could mean that the credentials specified are incorrect or some
                // other factor has affected the connection

                // close the connection ASAP
                if (testConnection != null)
                {
                    // Closes the connection before the modal error box so it is not held open
                    // while the user reads it.
                    testConnection.Close();
                }


                // message
                string errormessage = LocalisedString.Load("KnowledgeCenterExtension_Global_",
                                                           "$TestConnectionBAD",
                                                            sqlException.Message);
                // The error text embeds the exception's message through the $TestConnectionBAD
                // resource.
                string messageCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", 
                                                             "$ConsoleCaption");

                // SQL error 20 (new encryption key installed on database) gets an extra hint for the user
                if (sqlException is System.Data.SqlClient.SqlException && ((System.Data.SqlClient.SqlException)sqlException).Number == 20)
                {
                    // Only a SqlException carries Number, so Oracle failures never get this hint.
                    // The hint is appended after a blank line.
                    errormessage = errormessage + "\r\n\r\n" + LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Useful_Encryption_Message_In_Test_Connection");
                }


                // spawn up the message box
                CtxMessageBox.Show(errormessage, messageCaption, CtxButton.OK, MessageBoxIcon.Error);
                // Returning here skips the success dialog.
                return;
            }

            // message dialog that shows up the success of the event
            TestDBConnectionOK dlg = new TestDBConnectionOK(m_extension);

            // show the message
            dlg.ShowDialog();
        }
        #endregion Test Connection from host dialog/DB connection overrides

        #region External Properties

        /// <summary>
        /// Sets window database configuration
        /// </summary>
        public DBConfiguration DBConfiguartion
        {
            set 
            { 
                // Null is ignored. Only the summary for the new type is updated; the other keeps
                // its old configuration until it is next shown through PageActivate.
                if (value != null)
                {
                    m_DBConfig = value ;
                    if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER) 
                    {
                        u_SQLSummary.DBConfiguartion = value;
                    }
                    else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                    {
                        u_OracleSummary.DBConfiguartion = value;
                    }
                }
            }

        }

        /// <summary>
        /// Sets window database credentials
        /// </summary>
        public DBCredentials DBCredentials
        {
            set 
            { 
                if (value != null)
                {
                    m_DBCredentials = value ;
                    // Forwarded only when the current type is Oracle. The current configuration
                    // must therefore be set before the credentials for the forward to happen.
                    if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                    {
                        u_OracleSummary.DBCredentials = value;
                    }
                }
            }
        }

        #endregion External Properties

        #region Private Properties

        private WizardDialog WizardDialog
        {
            get
            {
                // Null when the page is hosted by anything other than a WizardDialog.
                return HostDialog as WizardDialog;
            }
        }

        private PropertyDialog PropertyDialog
        {
            get
            {
                // Null when the page is hosted by anything other than a PropertyDialog.
                return HostDialog as PropertyDialog;
            }
        }

        #endregion Private Properties


        #region Scaling event and method overrides
        /// <summary>
        /// Scale the Page controls
        /// </summary>
        protected override void ScaleCore( float dx, float dy )
        {
            base.ScaleCore(dx, dy);
            // Both summaries are scaled, even the one not in the panel, so a summary swapped in
            // later already matches the page's scale.
            u_SQLSummary.Scale(dx, dy);
            u_OracleSummary.Scale(dx, dy);
        }
        #endregion

        #region Events - Control Handler
        /// <summary>
        /// Help handler
        /// </summary>
        private void ConnectionSummaryPage_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Help is forwarded only when the parent form is the configuration Wizard; in any
            // other host the request is not handled here.
            if ( ParentForm is Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard.Wizard)
            {
                ((Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard.Wizard)ParentForm).HandleHelpRequest(hlpevent);
            }
        }
        #endregion
    }
}
