/*
 * Wizard page where the user picks SQL Server or Oracle as the audit log database, names the
 * server or service, and enters credentials. Each choice is written straight into the shared
 * DBConfiguration and its DBCredentials. The two radio handlers swap the credentials control shown
 * in the panel, rebuild the combo from the cached server or service list, and retitle the advanced
 * options page. For SQL Server they also insert the database-name page into the wizard, and for
 * Oracle they remove it. Lists are fetched the first time the combo drops down and then kept, and
 * every edit ends in UpdateButtonEnabledState, which gates Next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Controls;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Wizard
{
    [SuppressUTOnFieldAttribute(UTTypes.Label, "Accessible name intentionally doesn't match", "u_dataSourceCmbo")]
    [SuppressUTOnClassAttribute(UTTypes.CrossReference | UTTypes.Accessibility, "")]
    internal class ConnectionTypePage : PageBase
    {
        #region Fields

        /// <summary>
        /// Cached result of the server lookup. Null means not fetched yet, and DropDown only loads
        /// while it is null; the radio handlers rebuild the combo from it on every switch.
        /// </summary>
        private string[] m_SQLServers = null;
        /// <summary>
        /// Same caching rule as m_SQLServers, for the Oracle list.
        /// </summary>
        private string[] m_OracleServiceNames = null;

        /// <summary>
        /// Shared wizard configuration; this page writes the connection type and the server or
        /// service name into it as the user edits.
        /// </summary>
        private DBConfiguration m_DBConfig;
        /// <summary>
        /// Same object as m_DBConfig.DBCredentials and handed to both credentials controls, so
        /// their edits are what UpdateButtonEnabledState checks.
        /// </summary>
        private DBCredentials m_DBCredentials;

        private ComboBox u_dataSourceCmbo;
        private RadioButton u_oracleRadio;
        private RadioButton u_sqlServerRadio;
        private TLabel u_serverNameLbl;
        private Panel u_CredentialsPanel;
        private TLabel u_connectionTypeLbl;
        private SQLServerCredentialsControl u_SqlServerCredentials;
        /// <summary>
        /// Built in the constructor rather than by InitializeComponent, so it is only in the panel
        /// while Oracle is selected.
        /// </summary>
        private OracleCredentials u_OracleCredentials;

        /// <summary>
        /// Inserted into the wizard only while SQL Server is selected; either supplied through
        /// SqlDatabaseNamePage or created on the first SQL Server selection.
        /// </summary>
        private SQLDatabaseNamePage m_SqlDatabasePage;
        private AdvancedOptionsPage m_AdvancedOptionsPage;

        private System.ComponentModel.IContainer components;
        private Label u_serverLbl;
        private StringDictionary u_strings;
        #endregion

        #region Constructors

        protected ConnectionTypePage()
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { this.u_sqlServerRadio, this.u_oracleRadio });
        }

        public ConnectionTypePage(DBConfiguration config, AdvancedOptionsPage advancedOptionsPage) : this()
        {
            m_DBConfig = config;
            m_DBCredentials = config.DBCredentials;
            m_AdvancedOptionsPage = advancedOptionsPage;

            // The Oracle control gets the same credentials object and the same change handler as
            // the SQL Server control, so edits in either one re-run the Next check.
            u_OracleCredentials = new OracleCredentials();
            u_OracleCredentials.DBCredentials = m_DBCredentials;
            u_OracleCredentials.AnythingChanged += new System.EventHandler(this.CredentialsChanged);

            u_SqlServerCredentials.DBCredentials = m_DBCredentials;
        }

        #endregion

        #region Properties

        public SQLDatabaseNamePage SqlDatabaseNamePage
        {
            set { m_SqlDatabasePage = value; }
        }

        #endregion

        /// <summary>
        /// Next is enabled only when the name for the current type is non-empty and both user name
        /// and password are non-empty. For example, SQL Server with server "db1", user "sa" and an
        /// empty password leaves Next disabled. For any other connection type allowNext starts
        /// false, and the &amp;= steps keep it false.
        /// </summary>
        private void UpdateButtonEnabledState()
        {
            bool allowNext = false;
            if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MicrosoftSQLServer)
            {
                allowNext = (!string.IsNullOrEmpty(m_DBConfig.SqlServerName));
            }
            else if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.Oracle)
            {
                allowNext = (!string.IsNullOrEmpty(m_DBConfig.OracleServiceName));
            }
            allowNext &= !string.IsNullOrEmpty(m_DBCredentials.UserName);
            allowNext &= m_DBCredentials.Password.Length > 0;
            HostDialog.EnableButton(EditorButton.Next, allowNext);
        }

        /// <summary>
        /// Handle switches from one radio to another.
        /// </summary>
        private void u_sqlServerRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Checking one radio also unchecks the other, and both raise CheckedChanged, so work
            // is done only in the handler whose radio became checked.
            if (u_sqlServerRadio.Checked)
            {
                m_DBConfig.DBConnectionType = DBConfiguration.ConnectionType.MicrosoftSQLServer;
                u_serverNameLbl.UText = u_strings["SQLServerLabel"];
                u_serverLbl.Text = u_strings["SQLServerNameLabel"];
                // The accessible name reuses the label text without its mnemonic marker; "&Server
                // name" would become "Server name".
                u_dataSourceCmbo.AccessibleName = u_serverLbl.Text.Replace("&", "");
                // Layout is suspended while the panel's single child is swapped, so it is laid out
                // once, with the SQL Server control in place.
                u_CredentialsPanel.SuspendLayout();
                u_CredentialsPanel.Controls.Clear();
                u_CredentialsPanel.Controls.Add(u_SqlServerCredentials);
                u_CredentialsPanel.ResumeLayout(true);

                // Created with step indent 1 when none was supplied, matching the indent the page
                // sets on itself.
                if (m_SqlDatabasePage == null)
                {
                    m_SqlDatabasePage = new SQLDatabaseNamePage(m_DBConfig);
                    m_SqlDatabasePage.PageStepIndent = 1;
                }
                // Inserted only if absent, so repeated switches never add it twice. It goes at the
                // place NextPage(this, true) returns, and UpdateButtonsAndSteps then refreshes the
                // wizard's steps and buttons.
                if (m_SqlDatabasePage != null && !((WizardDialog)HostDialog).ContainsPage(m_SqlDatabasePage))
                {
                    ((WizardDialog)HostDialog).InsertPage(((WizardDialog)HostDialog).NextPage(this, true), m_SqlDatabasePage);
                    ((WizardDialog)HostDialog).UpdateButtonsAndSteps();
                }

                // Both types share one combo, so its items are rebuilt here. A fetched but empty
                // list becomes one blank item. A stored name found in the list is selected;
                // otherwise it is shown as typed text.
                u_dataSourceCmbo.Items.Clear();
                if (m_SQLServers != null)
                {
                    if (m_SQLServers.Length > 0)
                    {
                        u_dataSourceCmbo.Items.AddRange(m_SQLServers);
                    }
                    else
                    {
                        u_dataSourceCmbo.Items.Add(string.Empty);
                    }

                    if (m_DBConfig.SqlServerName != null)
                    {
                        int itemIndex = u_dataSourceCmbo.Items.IndexOf(m_DBConfig.SqlServerName);
                        if (itemIndex != -1)
                        {
                            u_dataSourceCmbo.SelectedIndex = itemIndex;
                        }
                        else
                        {
                            u_dataSourceCmbo.Text = m_DBConfig.SqlServerName;
                        }
                    }
                    else
                    {
                        u_dataSourceCmbo.Text = string.Empty;
                    }
                }
                else
                {
                    // Before any fetch the combo has no items and only shows the stored name,
                    // which may be null.
                    u_dataSourceCmbo.Text = m_DBConfig.SqlServerName;
                }

                // The advanced options page heading follows the chosen connection type.
                m_AdvancedOptionsPage.WizardHeaderDescription = u_strings["SQLServerAdvancedOptionsWizardHeader"];

                UpdateButtonEnabledState();
            }
        }

        private void u_oracleRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (u_oracleRadio.Checked)
            {
                // Mirrors the SQL Server branch with the Oracle control, labels, list and stored
                // service name.
                m_DBConfig.DBConnectionType = DBConfiguration.ConnectionType.Oracle;
                u_serverNameLbl.UText = u_strings["OracleServiceLabel"];
                u_serverLbl.Text = u_strings["OracleServiceNameLabel"];
                u_dataSourceCmbo.AccessibleName = u_serverLbl.Text.Replace("&", "");
                u_CredentialsPanel.SuspendLayout();
                u_CredentialsPanel.Controls.Clear();
                u_CredentialsPanel.Controls.Add(u_OracleCredentials);
                u_CredentialsPanel.ResumeLayout(true);

                // The database-name page applies only to SQL Server, so it is removed whenever one
                // exists.
                if (m_SqlDatabasePage != null)
                {
                    ((WizardDialog)HostDialog).RemovePage(m_SqlDatabasePage);
                    ((WizardDialog)HostDialog).UpdateButtonsAndSteps();
                }

                u_dataSourceCmbo.Items.Clear();
                if (m_OracleServiceNames != null)
                {
                    if (m_OracleServiceNames.Length > 0)
                    {
                        u_dataSourceCmbo.Items.AddRange(m_OracleServiceNames);
                    }
                    else
                    {
                        u_dataSourceCmbo.Items.Add(string.Empty);
                    }

                    if (m_DBConfig.OracleServiceName != null)
                    {
                        int itemIndex = u_dataSourceCmbo.Items.IndexOf(m_DBConfig.OracleServiceName);
                        if (itemIndex != -1)
                        {
                            u_dataSourceCmbo.SelectedIndex = itemIndex;
                        }
                        else
                        {
                            u_dataSourceCmbo.Text = m_DBConfig.OracleServiceName;
                        }
                    }
                    else
                    {
                        u_dataSourceCmbo.Text = string.Empty;
                    }
                }
                else
                {
                    u_dataSourceCmbo.Text = m_DBConfig.OracleServiceName;
                }

                m_AdvancedOptionsPage.WizardHeaderDescription = u_strings["OracleAdvancedOptionsWizardHeader"];
                
                UpdateButtonEnabledState();
            }
        }

        public override void PageActivate(EditorNavigation activationMode)
        {
            // The Next state is re-checked on every activation, whichever way the page was
            // reached.
            Tracer.Main.Info(Name + ":PageActivate:" + activationMode);
            if (activationMode == EditorNavigation.Next)
            {
                m_AdvancedOptionsPage.WizardHeaderDescription = u_strings["SQLServerAdvancedOptionsWizardHeader"];
            }
            UpdateButtonEnabledState();
        }

        public override void SetPageFocus()
        {
            // Focuses the radio matching the stored type; any other type leaves focus where it is.
            if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MicrosoftSQLServer)
            {
                u_sqlServerRadio.Focus();
            }
            else if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.Oracle)
            {
                u_oracleRadio.Focus();
            }
        }

        /// <summary>
        /// Load the list of SQL Servers to be displayed.
        /// </summary>
        public void LoadSQLServers()
        {
            // Stores the fetched list in m_SQLServers so later drop-downs and radio switches reuse
            // it. An empty result becomes one blank item so the drop-down has a row.
            m_SQLServers = m_DBConfig.GetSQLServers();
            if (m_SQLServers.Length > 0)
            {
                u_dataSourceCmbo.Items.AddRange(m_SQLServers);
            }
            else
            {
                u_dataSourceCmbo.Items.Add(string.Empty);
            }
        }

        /// <summary>
        /// Load the list of Oracle service names to be displayed.
        /// </summary>
        public void LoadOracleServiceNames()
        {
            // Same pattern as LoadSQLServers, caching into m_OracleServiceNames.
            m_OracleServiceNames = m_DBConfig.GetOracleServiceNames();
            if (m_OracleServiceNames.Length > 0)
            {
                u_dataSourceCmbo.Items.AddRange(m_OracleServiceNames);
            }
            else
            {
                u_dataSourceCmbo.Items.Add(string.Empty);
            }
        }

        private void u_dataSourceCmbo_TextChanged(object sender, EventArgs e)
        {
            // Typed text goes only into the name field of the current type, so the other type's
            // stored name survives a switch and is restored when switching back.
            if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MicrosoftSQLServer)
            {
                m_DBConfig.SqlServerName = u_dataSourceCmbo.Text;
            }
            else if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.Oracle)
            {
                m_DBConfig.OracleServiceName = u_dataSourceCmbo.Text;
            }
            UpdateButtonEnabledState();
        }

        private void u_dataSourceCmbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the selected item into Text before storing it, so choosing from the list and
            // typing end in the same stored name.
            u_dataSourceCmbo.Text = (string)u_dataSourceCmbo.SelectedItem;
            if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MicrosoftSQLServer)
            {
                m_DBConfig.SqlServerName = u_dataSourceCmbo.Text;
            }
            else if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.Oracle)
            {
                m_DBConfig.OracleServiceName = u_dataSourceCmbo.Text;
            }
            UpdateButtonEnabledState();
        }

        private void u_dataSourceCmbo_DropDown(object sender, EventArgs e)
        {
            // Loads the list for the current type only the first time the combo opens, showing a
            // wait cursor on the host dialog during the call. Once the list is cached, opening
            // does nothing.
            if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MicrosoftSQLServer)
            {
                if (m_SQLServers == null)
                {
                    ((Control)HostDialog).Cursor = Cursors.WaitCursor;
                    LoadSQLServers();
                    ((Control)HostDialog).Cursor = Cursors.Default;
                }
            }
            else if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.Oracle)
            {
                if (m_OracleServiceNames == null)
                {
                    ((Control)HostDialog).Cursor = Cursors.WaitCursor;
                    LoadOracleServiceNames();
                    ((Control)HostDialog).Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Event handler that is called when any credentials have changed.
        /// </summary>
        private void CredentialsChanged(object sender, EventArgs e)
        {
            UpdateButtonEnabledState();
        }

        private void u_dataSourceCmbo_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys can change the selection without opening the list, so they run the same
            // one-time load first.
            if (e.KeyCode==Keys.Up || e.KeyCode==Keys.Down) u_dataSourceCmbo_DropDown(u_dataSourceCmbo, null);            
        }

        private void ConnectionTypePage_Load(object sender, EventArgs e)
        {
            // The SQL Server radio starts checked by the designer, so checking it again would
            // raise no event; its handler is called directly instead.
            if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.MicrosoftSQLServer)
            {
                u_sqlServerRadio_CheckedChanged(null, null);
            }
            else if (m_DBConfig.DBConnectionType == DBConfiguration.ConnectionType.Oracle)
            {
                // A stored Oracle configuration checks its own radio, whose handler runs the Oracle setup.
                u_oracleRadio.Checked = true;
            }
        }
        
        /// <summary>
        /// Dispose of the form.
        /// </summary>
        /// <param name="disposing">Indicates whether we're disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionTypePage));
			this.u_dataSourceCmbo = new System.Windows.Forms.ComboBox();
			this.u_serverNameLbl = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_oracleRadio = new System.Windows.Forms.RadioButton();
			this.u_sqlServerRadio = new System.Windows.Forms.RadioButton();
			this.u_CredentialsPanel = new System.Windows.Forms.Panel();
			this.u_SqlServerCredentials = new Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Controls.SQLServerCredentialsControl();
			this.u_connectionTypeLbl = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_serverLbl = new System.Windows.Forms.Label();
			this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
			this.u_CredentialsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_dataSourceCmbo
			// 
			resources.ApplyResources(this.u_dataSourceCmbo, "u_dataSourceCmbo");
			this.u_dataSourceCmbo.Name = "u_dataSourceCmbo";
			this.u_dataSourceCmbo.SelectedIndexChanged += new System.EventHandler(this.u_dataSourceCmbo_SelectedIndexChanged);
			this.u_dataSourceCmbo.TextChanged += new System.EventHandler(this.u_dataSourceCmbo_TextChanged);
			this.u_dataSourceCmbo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.u_dataSourceCmbo_KeyDown);
			this.u_dataSourceCmbo.DropDown += new System.EventHandler(this.u_dataSourceCmbo_DropDown);
			// 
			// u_serverNameLbl
			// 
			resources.ApplyResources(this.u_serverNameLbl, "u_serverNameLbl");
			this.u_serverNameLbl.BackColor = System.Drawing.SystemColors.Control;
			this.u_serverNameLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_serverNameLbl.Name = "u_serverNameLbl";
			this.u_serverNameLbl.TruncatedToolTipText = null;
			this.u_serverNameLbl.UnTruncatedToolTipText = null;
			// 
			// u_oracleRadio
			// 
			resources.ApplyResources(this.u_oracleRadio, "u_oracleRadio");
			this.u_oracleRadio.Name = "u_oracleRadio";
			this.u_oracleRadio.TabStop = true;
			this.u_oracleRadio.CheckedChanged += new System.EventHandler(this.u_oracleRadio_CheckedChanged);
			// 
			// u_sqlServerRadio
			// 
			resources.ApplyResources(this.u_sqlServerRadio, "u_sqlServerRadio");
			this.u_sqlServerRadio.Checked = true;
			this.u_sqlServerRadio.Name = "u_sqlServerRadio";
			this.u_sqlServerRadio.TabStop = true;
			this.u_sqlServerRadio.CheckedChanged += new System.EventHandler(this.u_sqlServerRadio_CheckedChanged);
			// 
			// u_CredentialsPanel
			// 
			this.u_CredentialsPanel.Controls.Add(this.u_SqlServerCredentials);
			resources.ApplyResources(this.u_CredentialsPanel, "u_CredentialsPanel");
			this.u_CredentialsPanel.Name = "u_CredentialsPanel";
			// 
			// u_SqlServerCredentials
			// 
			resources.ApplyResources(this.u_SqlServerCredentials, "u_SqlServerCredentials");
			this.u_SqlServerCredentials.Name = "u_SqlServerCredentials";
			this.u_SqlServerCredentials.Password = "";
			this.u_SqlServerCredentials.SpecifiedCredentials = false;
			this.u_SqlServerCredentials.UserName = "";
			this.u_SqlServerCredentials.AnythingChanged += new System.EventHandler(this.CredentialsChanged);
			this.u_SqlServerCredentials.SpecifiedCredentialsRadioButtonCheckedChanged += new System.EventHandler(this.CredentialsChanged);
			this.u_SqlServerCredentials.IntegratedSecurityRadioButtonCheckedChanged += new System.EventHandler(this.CredentialsChanged);
			// 
			// u_connectionTypeLbl
			// 
			this.u_connectionTypeLbl.AccessibleName = null;
			this.u_connectionTypeLbl.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_connectionTypeLbl, "u_connectionTypeLbl");
			this.u_connectionTypeLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_connectionTypeLbl.Name = "u_connectionTypeLbl";
			this.u_connectionTypeLbl.TruncatedToolTipText = null;
			this.u_connectionTypeLbl.UnTruncatedToolTipText = null;
			// 
			// u_serverLbl
			// 
			resources.ApplyResources(this.u_serverLbl, "u_serverLbl");
			this.u_serverLbl.Name = "u_serverLbl";
			// 
			// u_strings
			// 
			this.u_strings["SQLServerLabel"] = resources.GetString("SQLServerLabel");
			this.u_strings["OracleServiceLabel"] = resources.GetString("OracleServiceLabel");
			this.u_strings["SQLServerNameLabel"] = resources.GetString("SQLServerNameLabel");
			this.u_strings["OracleServiceNameLabel"] = resources.GetString("OracleServiceNameLabel");
			this.u_strings["SQLServerAdvancedOptionsWizardHeader"] = resources.GetString("SQLServerAdvancedOptionsWizardHeader");
			this.u_strings["OracleAdvancedOptionsWizardHeader"] = resources.GetString("OracleAdvancedOptionsWizardHeader");
			// 
			// ConnectionTypePage
			// 
			this.Controls.Add(this.u_dataSourceCmbo);
			this.Controls.Add(this.u_serverLbl);
			this.Controls.Add(this.u_CredentialsPanel);
			this.Controls.Add(this.u_connectionTypeLbl);
			this.Controls.Add(this.u_oracleRadio);
			this.Controls.Add(this.u_sqlServerRadio);
			this.Controls.Add(this.u_serverNameLbl);
			this.Name = "ConnectionTypePage";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.ConnectionTypePage_Load);
			this.u_CredentialsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Form scaling reaches only controls in the page's control tree, and the Oracle control is
        /// outside it while SQL Server is shown, so it is scaled here by the same factors.
        /// </summary>
        protected override void ScaleCore(float dx, float dy)
        {
            base.ScaleCore(dx, dy);
            SizeF factors = new SizeF(dx, dy);
            u_OracleCredentials.Scale(factors);
        }
    }
}
