/*
 * Wizard sub-page, inserted only for SQL Server, where the user picks or types the audit log
 * database name, which is written straight into the shared DBConfiguration. The name list is
 * fetched from the server on the first drop-down and is not fetched again while
 * m_GetComboBoxContents is false. On each forward activation, the current server and credentials
 * are compared with snapshots taken at the last reset. If they differ, the list and error are
 * cleared so the next drop-down queries again. Next is enabled only while a non-empty database
 * name is stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Wizard
{
    internal class SQLDatabaseNamePage : PageBase
    {
        #region Fields

        private DBConfiguration m_DBConfig;
        /// <summary>
        /// Clones taken at the last reset; ValidateConfiguration compares the live objects with
        /// them to tell whether the cached database list still fits the server and login.
        /// </summary>
        private DBConfiguration m_LastDBConfig;
        private DBCredentials m_DBCredentials;
        private DBCredentials m_LastDBCredentials;

        private ComboBox u_SQLDatabaseNameCombo;
        private System.ComponentModel.IContainer components;
        private TLabel u_ConnectionErrorLabel;
        private System.Windows.Forms.Label u_ComboLabel;
        /// <summary>
        /// True while the database list still has to be fetched. Cleared after the first drop-down
        /// attempt, whether it succeeds or not, and set again on reset.
        /// </summary>
        private System.Boolean m_GetComboBoxContents = true;
        private StringDictionary u_strings;

        #endregion
        
        #region Constructors

        protected SQLDatabaseNamePage()
        {
            InitializeComponent();
        }

        public SQLDatabaseNamePage(DBConfiguration config) : this ()
        {
            m_DBConfig = config;
            m_DBCredentials = config.DBCredentials;
            PageStepIndent = 1;
            // ConnectionTypePage keeps this instance and may re-insert it after removing it from
            // the wizard.
            DisposeOnClose = false;
        }

        #endregion

        public override void PageActivate(EditorNavigation activationMode)
        {
            Tracer.Main.Info(Name + ":PageActivate:" + activationMode);
            if (activationMode == EditorNavigation.Next)
            {
                // validate configuration
                if (m_LastDBConfig == null && m_LastDBCredentials == null || !ValidateConfiguration())
                {
                    // Reached on the first forward visit, when both snapshots are null, or when
                    // the server or login changed. It hides the old error, empties the list,
                    // re-arms the fetch and takes new snapshots.
                    u_ConnectionErrorLabel.Visible = false;
                    u_SQLDatabaseNameCombo.Items.Clear();
                    u_SQLDatabaseNameCombo.SelectedIndex = -1;
                    m_GetComboBoxContents = true;

                    m_LastDBConfig = m_DBConfig.Clone();
                    m_LastDBCredentials = m_DBCredentials.Clone();
                }
                AdjustNextButtonState();
            }
            // Runs on every activation; setting Text raises TextChanged when the text differs,
            // which stores the name back and re-checks Next.
            u_SQLDatabaseNameCombo.Text = m_DBConfig.SqlDatabaseName;
        }

        /// <summary>
        /// Validate the DB configuration since it last connected to a SQL Server.
        /// </summary>
        private bool ValidateConfiguration()
        {
            // Returns true only if the login mode, the server name and, without integrated
            // security, the user name and password all match the snapshots. Any mismatch means the
            // cached list is stale.
            if (m_DBCredentials.UseIntegratedSecurity != m_LastDBCredentials.UseIntegratedSecurity)
            {
                return false;
            }

            // With integrated security, user name and password are not compared.
            if (!m_DBCredentials.UseIntegratedSecurity)
            {
                if (!m_DBCredentials.UserName.Equals(m_LastDBCredentials.UserName))
                {
                    return false;
                }

                if ((object)m_DBCredentials.Password != (m_LastDBCredentials.Password))
                {
                    return false;
                }
            }
            if (!m_DBConfig.SqlServerName.Equals(m_LastDBConfig.SqlServerName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set the control focus upon entry.
        /// </summary>
        public override void SetPageFocus()
        {
            u_SQLDatabaseNameCombo.Focus();
        }

        private void u_SQLDatabaseNameCombo_TextChanged(object sender, EventArgs e)
        {
            m_DBConfig.SqlDatabaseName = u_SQLDatabaseNameCombo.Text;
            AdjustNextButtonState();
        }

        private void u_SQLDatabaseNameCombo_DropDown(object sender, EventArgs arg)
        {
            // Fetches once per reset. Both an empty result and a DBConfigurationException leave
            // one blank item, so the opened list always has a row.
            if (m_GetComboBoxContents)
            {
                ((Control)HostDialog).Cursor = Cursors.WaitCursor;
                // populate the combo box
                try
                {
                    string[] names = m_DBConfig.GetSQLDatabaseNames();
                    //it can happen that if credentials are wrong, no exceptions are thrown, but names is empty:
                    //in this case we need to do like when exception is thown: put an empty item into combobox
                    if (names.Length > 0)
                    {
                        u_SQLDatabaseNameCombo.Items.AddRange(names);
                    }
                    else
                    {
                        u_SQLDatabaseNameCombo.Items.Add(string.Empty);
                    }
                }
                catch (Obrotro.CMI.PSE.Core.ServiceManager.Database.DBConfigurationException exc)
                {
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(exc);
                    // display the connection error
                    string serverName = m_DBConfig.SqlServerName;
                    // limit length of servername as it will be displayed in MessageBox
                    if (serverName.Length > 100)
                    {
                        // A 150-character server name becomes its first 100 characters followed by
                        // "...".
                        serverName = serverName.Substring(0, 100) + "...";
                    }
                    u_ConnectionErrorLabel.UText = u_strings.Format("SQLDatabaseNameError", serverName);
                    u_ConnectionErrorLabel.Visible = true;
                    // With a screen reader active, focus moves to the error label so the message
                    // is announced.
                    if (Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
                    {
                        u_ConnectionErrorLabel.Focus();
                    }
                    // put an emtpty line in the list
                    u_SQLDatabaseNameCombo.Items.Add(string.Empty);
                }

                // Cleared after success or a caught failure, so a failed query is not repeated
                // until PageActivate re-arms the fetch.
                m_GetComboBoxContents = false;
                ((Control)HostDialog).Cursor = Cursors.Default;
            }
        }

        private void u_SQLDatabaseNameCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection is copied into Text and the stored name; Next is re-checked by the
            // TextChanged handler when the text actually changes.
            u_SQLDatabaseNameCombo.Text = (string) u_SQLDatabaseNameCombo.SelectedItem;
            m_DBConfig.SqlDatabaseName = u_SQLDatabaseNameCombo.Text;
        }

        private void u_SQLDatabaseNameCombo_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys can pick an item without opening the list, so the one-time load runs
            // first.
            if (e.KeyCode==Keys.Up || e.KeyCode==Keys.Down) u_SQLDatabaseNameCombo_DropDown(u_SQLDatabaseNameCombo, null);
        }

        private void AdjustNextButtonState()
        {
            // A null or empty stored name disables Next; any name of at least one character
            // enables it.
            HostDialog.EnableButton(EditorButton.Next, m_DBConfig.SqlDatabaseName != null &&
                m_DBConfig.SqlDatabaseName.Length > 0);
        }
        
        /// <summary>
        /// Dispose of the form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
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
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // u_SQLDatabaseNameCombo
            // 
            resources.ApplyResources(this.u_SQLDatabaseNameCombo, "u_SQLDatabaseNameCombo");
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
            // u_strings
            // 
            this.u_strings["SQLDatabaseNameError"] = resources.GetString("SQLDatabaseNameError");
            // 
            // SQLDatabaseNamePage
            // 
            this.Controls.Add(this.u_ConnectionErrorLabel);
            this.Controls.Add(this.u_SQLDatabaseNameCombo);
            this.Controls.Add(this.u_ComboLabel);
            this.Name = "SQLDatabaseNamePage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
