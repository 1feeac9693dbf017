/*
 * A wizard page that summarises the configured database connection and lets the user test it. It
 * holds a SQL Server summary and an Oracle summary and puts the one matching DBConnectionType into
 * u_SummaryPanel on activation. It hands that summary the current configuration, plus the
 * credentials for Oracle, so the summary reflects edits made on earlier pages. The test button
 * pushes the configuration and credentials into the logging-info object through
 * DBConfiguration.UpdateConfiguration. It then runs that object's TestConnection and stores the
 * outcome in the configuration's ConnectionTested flag.
 */
#region using directives

using System.Windows.Forms;
using System;
using System.Drawing;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Wizard;
using Obrotro.CMI.CmiInterface;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

#endregion using directives

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    [SuppressUTOnClass(UTTypes.HINT, "Problem is in subcomponents")]
    internal class ConnectionSummaryPage : PageBase
    {
        /// <summary>
        /// The object the test runs against; it receives the configuration and credentials just
        /// before each test.
        /// </summary>
        IConfigurationLoggingInfo m_ConfigInfo;
        DBConfiguration m_DBConfig;
        /// <summary>
        /// Taken once from config.DBCredentials at construction and reused for the Oracle summary
        /// and for every test.
        /// </summary>
        DBCredentials m_DBCredentials;
        SQLSummaryPage u_SQLSummary;
        OracleSummaryPage u_OracleSummary;
        private System.Windows.Forms.Panel u_SummaryPanel;
        private System.Windows.Forms.Button u_TestConnectionButton;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the summaries without a configuration and leaves m_DBConfig null. PageActivate
        /// and TestConnection read it, so they need a page built with the configuration
        /// constructor.
        /// </summary>
        public ConnectionSummaryPage()
        {
            InitializeComponent();
            u_SQLSummary = new SQLSummaryPage();
            u_OracleSummary = new OracleSummaryPage();
        }

        /// <summary>
        /// Only config is checked for null, and the check comes before any control is built;
        /// configurationLoggingInfo is stored as given.
        /// </summary>
        public ConnectionSummaryPage(DBConfiguration config,
        IConfigurationLoggingInfo configurationLoggingInfo)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            
            InitializeComponent();

            m_DBConfig = config;
            m_DBCredentials = config.DBCredentials;
            m_ConfigInfo = configurationLoggingInfo;

            u_SQLSummary = new SQLSummaryPage(config);
            u_OracleSummary = new OracleSummaryPage(config);
        }

        public override void PageActivate(EditorNavigation activationMode)
        {
            Tracer.Main.Info("{0}:PageActivate:{1}", Name, activationMode);
            if (activationMode == EditorNavigation.Next ||
                activationMode == EditorNavigation.Activated)
            {
                // When the panel lacks the matching summary it is rebuilt; otherwise the existing
                // summary is only refreshed. Either way it receives the current configuration on
                // each forward or activated visit.
                if (!ValidateConfiguration())
                {
                    u_SummaryPanel.SuspendLayout();
                    u_SummaryPanel.Controls.Clear();

                    if (m_DBConfig.DBConnectionType ==
                        DBConfiguration.ConnectionType.MsSQL)
                    {
                        u_SummaryPanel.Controls.Add(u_SQLSummary);
                        u_SQLSummary.DBConfiguartion = m_DBConfig;
                    }
                    else if (m_DBConfig.DBConnectionType ==
                        DBConfiguration.ConnectionType.Oracle)
                    {
                        u_SummaryPanel.Controls.Add(u_OracleSummary);
                        u_OracleSummary.DBConfiguartion = m_DBConfig;
                        // Only the Oracle summary is given the credentials.
                        u_OracleSummary.DBCredentials = m_DBCredentials;
                    }
                    else
                    {
                        // An unknown connection type leaves the panel empty and only raises a
                        // tracer assertion.
                        Tracer.Main.Assert(
                           false, "unknown database type");
                    }                    

                    u_SummaryPanel.ResumeLayout(true);
                }
                else
                {
                    if (m_DBConfig.DBConnectionType ==
                        DBConfiguration.ConnectionType.MsSQL)
                    {
                        u_SQLSummary.DBConfiguartion = m_DBConfig;
                    }
                    else if (m_DBConfig.DBConnectionType ==
                        DBConfiguration.ConnectionType.Oracle)
                    {
                        u_OracleSummary.DBConfiguartion = m_DBConfig;
                        u_OracleSummary.DBCredentials = m_DBCredentials;
                    }
                    else
                    {
                        Tracer.Main.Assert(
                           false, "unknown database type");
                    }      
                }
            }
        }

        /// <summary>
        /// True only for a single control whose type fits the connection type. With one control and
        /// an unknown type it asserts and returns false, so activation clears the panel and asserts
        /// again.
        /// </summary>
        private bool ValidateConfiguration()
        {
            if (u_SummaryPanel.Controls.Count == 1)
            {
                if (m_DBConfig.DBConnectionType ==
                       DBConfiguration.ConnectionType.MsSQL)

                    return (u_SummaryPanel.Controls[0] is
                            SQLSummaryPage);

                if (m_DBConfig.DBConnectionType ==
                       DBConfiguration.ConnectionType.Oracle)

                    return (u_SummaryPanel.Controls[0] is
                            OracleSummaryPage);

                Tracer.Main.Assert(
                    false, "unknown summary control type");
            }
            return false;
        }

        public override void SetPageFocus()
        {
            u_TestConnectionButton.Focus();
        }

        /// <summary>
        /// The host dialog, cast to Control, shows the wait cursor while the test runs
        /// synchronously on the UI thread.
        /// </summary>
        private void u_TestConnectionButton_Click(
            Object sender,
            System.EventArgs args)
        {
            ((System.Windows.Forms.Control)HostDialog).Cursor = System.Windows.Forms.Cursors.WaitCursor;
            
            TestConnection();
            
            ((System.Windows.Forms.Control)HostDialog).Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// UpdateConfiguration runs first so the test uses the values edited on the wizard's pages.
        /// Success shows a modal confirmation, while failure shows nothing here. ConnectionTested
        /// takes the result either way, so a failed test clears an earlier success.
        /// </summary>
        public void TestConnection()
        {
            bool result = false;
            DBConfiguration.UpdateConfiguration(m_ConfigInfo,m_DBConfig, m_DBCredentials);
            result = m_ConfigInfo.TestConnection();

            if (result == true)
            {
                TestDBConnectionOk tdbcOk = new TestDBConnectionOk();
                tdbcOk.ShowDialog(this);
            }
            m_DBConfig.ConnectionTested = result;
        }

        #region Dispose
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
        #endregion

        #region Windows Designer Generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(ConnectionSummaryPage));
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
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Only the visible summary is a child of the panel, so both are scaled explicitly to stay
        /// consistent when swapped in.
        /// </summary>
        protected override void ScaleCore(float dx, float dy)
        {
            base.ScaleCore(dx, dy);
            SizeF scaleValue = new SizeF(dx, dy);
            u_SQLSummary.Scale(scaleValue);
            u_OracleSummary.Scale(scaleValue);
        }
    }
}
