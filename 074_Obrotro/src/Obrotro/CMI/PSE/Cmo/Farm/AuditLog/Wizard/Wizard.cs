using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;


namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Wizard
{
    /// <summary>
    /// Builds the wizard pages in a fixed order: connection type, an optional SQL database name
    /// page, advanced options, then summary.
    /// </summary>
    [SuppressUTOnClassAttribute(UTTypes.Condition)]
    internal class Wizard
        : WizardDialog
    {
        #region --- Private fields ---

        private IContainer        components = null;
        private DBConfiguration   m_DBConfig;
        private DBCredentials     m_DBCredentials;
        private ConnectionSummaryPage m_Summary;
        private IConfigurationLoggingInfo m_ConfigInfo;

        #endregion --- Private fields ---


        #region --- Public methods ---

        public Wizard(IConfigurationLoggingInfo info)
        {
            InitializeComponent();

            m_ConfigInfo  = info;
            m_DBConfig      = Services.Database.GetDBConfiguration(m_ConfigInfo);
            // The credentials are read once here. OnFinish passes this same object to the update
            // check and to the save.
            m_DBCredentials = m_DBConfig.DBCredentials;

            // create the additional advanced options page
            AdvancedOptionsPage advancedPage = new AdvancedOptionsPage(m_DBConfig);

            // add the MS SQL connection type dialog page and link it to advanced options page
            ConnectionTypePage connectionTypePage = new ConnectionTypePage(m_DBConfig, advancedPage);

            // add it
            AddPage(connectionTypePage);

            // if wanted add database name page
            if(m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MSSQL)
            {
                // create dialog
                SQLDatabaseNamePage dbPage = new SQLDatabaseNamePage(m_DBConfig);

                // for formating add a page step intent to show the hierarchic
                dbPage.PageStepIndent = 1;

                // link it to connection page
                connectionTypePage.SqlDatabaseNamePage      = dbPage;

                // add it
                AddPage(dbPage);
            }

            // add the advanced option page (build above)
            AddPage(advancedPage);

            // add the summary page
            m_Summary = new ConnectionSummaryPage(m_DBConfig, m_ConfigInfo);
            AddPage(m_Summary);
        }
         
        #endregion --- Public methods ---

        #region --- Overridden methods ---

        protected override bool ConfirmCancel()
        {
            // Cancel always proceeds. Nothing is written to the configuration before OnFinish.
            return true;
        }

        /// <summary>
        /// Returning false keeps the wizard open and nothing is saved. The test prompt appears when
        /// no test has been recorded or when IsConfigurationUpdated returns false.
        /// </summary>
        protected override bool OnFinish(EventArgs e)
        {
            // if user has not done a connection test until now, ask here
            if(!m_DBConfig.ConnectionTested  ||  !DBConfiguration.IsConfigurationUpdated(m_ConfigInfo, m_DBConfig, m_DBCredentials))
            {
                // ask user
                string question = Services.ResString.Get(PSESubsystem.Audit_Logging, "$TestConnectionNow");

                // No is the default button. If the user declines, the finish continues and the
                // untested settings are saved.
                if(Services.Message.ShowConfirm(this, PSESubsystem.Audit_Logging, question, Obrotro.WinFormsControls.Forms.CtxButton.No) == true)
                {
                    Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // yes, test connection
                    m_Summary.TestConnection();

                    // reset the cursor
                    Cursor = System.Windows.Forms.Cursors.Default;

                    // user has seen the messages, so if test failed here abort the finish processing
                    if(m_DBConfig.ConnectionTested == false)
                    {
                        // A failed test ends the finish here, before UpdateConfiguration, so the
                        // stored configuration stays unchanged.
                        return false;
                    }
                }
            }

            // reset unused fields to default values
            if(m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MSDATABASE)
            {
                // Credentials saved for the MSDATABASE type never carry integrated security,
                // whatever the earlier pages set.
                m_DBCredentials.UseIntegratedSecurity = false;
            }

            // if this point reached all user specfied configurations are valid, so update them in registry
            // make also sure integrated security is false if ODBC type is selected, do this here to avoid user confusion
            DBConfiguration.UpdateConfiguration(m_ConfigInfo, m_DBConfig, m_DBCredentials);

            // This is reached only after the configuration has been written.
            return base.OnFinish(e);
        }
        
        #endregion --- Overridden methods ---


        #region --- Auto generated code ---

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.SuspendLayout();
            // 
            // Wizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "Wizard";
            this.ResumeLayout(false);
        }

        #endregion --- Auto generated code ---
    }
}
