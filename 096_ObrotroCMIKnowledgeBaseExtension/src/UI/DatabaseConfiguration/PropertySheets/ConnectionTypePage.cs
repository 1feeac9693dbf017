#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;

#endregion

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.PropertySheets
{
  /// <summary>
  /// This class is the first page in the KB Setup Wizard where users will specify the
  /// KB Database type and credentials
  /// </summary>
  internal class ConnectionTypePage : PageBase
  {
    #region Designer variables

    private System.Windows.Forms.Label u_DatabaseNameLabel;
    private System.Windows.Forms.ComboBox u_SQLDatabaseNameCombo;
    private TLabel u_ConnectionErrorLabel;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ComboBox u_dataSourceCmbo;
    private System.Windows.Forms.Label u_serverNameLbl;
    private System.Windows.Forms.RadioButton u_oracleRadio;
    private System.Windows.Forms.RadioButton u_sqlServerRadio;
    private System.Windows.Forms.Panel u_CredentialsPanel;
    private System.Windows.Forms.Label u_connectionTypeLbl;
    private System.Windows.Forms.Label u_credentialsLbl;

    #endregion

    #region Private variables

    /// <summary>
    /// A null array means the list has not been enumerated yet. An empty array means it was
    /// enumerated and nothing was found; the drop-down handler treats both "loaded" states alike
    /// and never queries again.
    /// </summary>
    private String[] m_SQLServers;
    private String[] m_OracleServiceNames;

    private DBConfiguration m_DBConfig;
    private DBCredentials m_DBCredentials;

    private OracleCredentials u_OracleCredentials;
    private SQLServerCredentialsControl u_SqlServerCredentials;

    // This flag is used to indicate whether to repopulate the sql database names combobox.  The database
    // names combo must be repopulated if anything that affects which databases are available changes.  This
    // flag is also used to minimize the number of times the combobox needs to be repopulated.
    private bool m_GetDatabaseNameComboBoxContents = true;

    private AdvancedOptionsPage m_AdvancedOptionsPage;

    #endregion

    # region Constructors

    /// <summary>
    /// protected constructor for windows generated code constructor usage only
    /// </summary>
    protected ConnectionTypePage()
    {
      InitializeComponent();
    }

    /// <summary>
		/// ConnectionTypePage constructor
		/// </summary>
		/// <param name="config">DBConfiguration object that is passed to this page</param>		
		public ConnectionTypePage(DBConfiguration config, DBCredentials credentials, AdvancedOptionsPage advancedOptionsPage): this()
    {      
			m_DBConfig = config;
      m_DBCredentials = credentials;
      m_AdvancedOptionsPage = advancedOptionsPage;

      // The credential controls are built here, not by the designer, so neither is in components.
      // Each enters the panel only when its radio is checked.
      this.u_SqlServerCredentials = new SQLServerCredentialsControl();
      // Both credential controls share one DBCredentials instance, so values entered under one
      // type stay in place after switching. This is why PageValidate clears UseIntegratedSecurity
      // for Oracle.
      this.u_SqlServerCredentials.DBCredentials = credentials;
      // Any SQL credential change marks the database list as stale. For Oracle only user-name
      // changes reach CredentialsChanged.
      this.u_SqlServerCredentials.AnythingChanged += new EventHandler(this.CredentialsChanged);

      this.u_OracleCredentials = new OracleCredentials();
      this.u_OracleCredentials.DBCredentials = credentials;
      this.u_OracleCredentials.UserNameChanged += new EventHandler(this.CredentialsChanged);
    }
    #endregion

    #region Overridden Methods

    // Clean up any resources being used.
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionTypePage));
      this.u_DatabaseNameLabel = new System.Windows.Forms.Label();
      this.u_SQLDatabaseNameCombo = new System.Windows.Forms.ComboBox();
      this.u_ConnectionErrorLabel = new TLabel();
      this.u_dataSourceCmbo = new System.Windows.Forms.ComboBox();
      this.u_serverNameLbl = new System.Windows.Forms.Label();
      this.u_oracleRadio = new System.Windows.Forms.RadioButton();
      this.u_sqlServerRadio = new System.Windows.Forms.RadioButton();
      this.u_CredentialsPanel = new System.Windows.Forms.Panel();
      this.u_connectionTypeLbl = new System.Windows.Forms.Label();
      this.u_credentialsLbl = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // u_DatabaseNameLabel
      // 
      this.u_DatabaseNameLabel.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.u_DatabaseNameLabel, "u_DatabaseNameLabel");
      this.u_DatabaseNameLabel.Name = "u_DatabaseNameLabel";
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
      this.u_serverNameLbl.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.u_serverNameLbl, "u_serverNameLbl");
      this.u_serverNameLbl.Name = "u_serverNameLbl";
      // 
      // u_oracleRadio
      // 
      resources.ApplyResources(this.u_oracleRadio, "u_oracleRadio");
      this.u_oracleRadio.Name = "u_oracleRadio";
      this.u_oracleRadio.CheckedChanged += new System.EventHandler(this.u_oracleRadio_CheckedChanged);
      // 
      // u_sqlServerRadio
      // 
      resources.ApplyResources(this.u_sqlServerRadio, "u_sqlServerRadio");
      this.u_sqlServerRadio.Name = "u_sqlServerRadio";
      this.u_sqlServerRadio.CheckedChanged += new System.EventHandler(this.u_sqlServerRadio_CheckedChanged);
      // 
      // u_CredentialsPanel
      // 
      resources.ApplyResources(this.u_CredentialsPanel, "u_CredentialsPanel");
      this.u_CredentialsPanel.Name = "u_CredentialsPanel";
      // 
      // u_connectionTypeLbl
      // 
      this.u_connectionTypeLbl.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.u_connectionTypeLbl, "u_connectionTypeLbl");
      this.u_connectionTypeLbl.Name = "u_connectionTypeLbl";
      // 
      // u_credentialsLbl
      // 
      resources.ApplyResources(this.u_credentialsLbl, "u_credentialsLbl");
      this.u_credentialsLbl.BackColor = System.Drawing.SystemColors.Control;
      this.u_credentialsLbl.Name = "u_credentialsLbl";
      // 
      // ConnectionTypePage
      // 
      this.Controls.Add(this.u_credentialsLbl);
      this.Controls.Add(this.u_connectionTypeLbl);
      this.Controls.Add(this.u_dataSourceCmbo);
      this.Controls.Add(this.u_serverNameLbl);
      this.Controls.Add(this.u_oracleRadio);
      this.Controls.Add(this.u_sqlServerRadio);
      this.Controls.Add(this.u_ConnectionErrorLabel);
      this.Controls.Add(this.u_SQLDatabaseNameCombo);
      this.Controls.Add(this.u_DatabaseNameLabel);
      this.Controls.Add(this.u_CredentialsPanel);
      this.Name = "ConnectionTypePage";
      this.PagePriority = 1;
      resources.ApplyResources(this, "$this");
      this.Load += new System.EventHandler(this.ConnectionTypePage_Load);
      this.ResumeLayout(false);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Show or Hide the SQL Database Name Combobox and Label
    /// </summary>
    private void ShowHideSqlDatabaseNameContorls()
    {
      // Any other connection type leaves the visibility as it is.
      if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
      {
        this.u_SQLDatabaseNameCombo.Visible = true;
        this.u_DatabaseNameLabel.Visible = true;
        this.u_ConnectionErrorLabel.Visible = false;
      }
      else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
      {
        this.u_SQLDatabaseNameCombo.Visible = false;
        this.u_DatabaseNameLabel.Visible = false;
        this.u_ConnectionErrorLabel.Visible = false;
      }
    }

    #endregion

    #region Properties

		/// <summary>
		/// WizardDialog property, used to get the wizard dialog containing the page.
		/// This property must not be set.
		/// </summary>
		/// <value>Wizard diaglog containing page.</value>
		private WizardDialog WizardDialog
		{
			get
			{
				// Null when the page is hosted by anything other than a WizardDialog.
				return base.HostDialog as WizardDialog;
			}
    }

    /// <summary>
    /// PropertyDialog property, used to get the property dialog containing the page.
    /// This property must not be set.
    /// </summary>
    /// <value>Property diaglog containing page.</value>
    private PropertyDialog PropertyDialog
    {
      get
      {
        // Null when the page is hosted by anything other than a PropertyDialog, as in wizard mode.
        return base.HostDialog as PropertyDialog;
      }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Override method called after user has pressed either the Cancel, Finish, or Next(for property
    /// dialog apply) button.
    /// </summary>
    /// <param name="navigation">indicates the navigation button pressed</param>
    /// <returns>Returns true if it is ok for the wizard or properties dialog to navigate.</returns>
    public override bool PageValidate(EditorNavigation navigation)
    {
      // The values entered by the user are validated by the KB.DBTool.exe, not the 
      // setup extension.  Integrated security is not used for an Oracle connection,
      // so the UseIntegratedSecurity flag is cleared when the wizard finishes.
      if (navigation == EditorNavigation.Finish)
      {
        if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
        {
          // Runs only on Finish, so switching types mid-wizard does not alter the stored flag.
          m_DBCredentials.UseIntegratedSecurity = false;
        }
      }
      return base.PageValidate(navigation);
    }

    #endregion

    #region Events
    
    #region Connection Type Radio Button Events
    /// <summary>
    /// method called when SQL server radio button is clicked
    /// appropriates labels, and sets up page for proper validation for SQL server.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void u_sqlServerRadio_CheckedChanged(object sender, EventArgs e)
    {
      if (u_sqlServerRadio.Checked)
      {
        // The connection type is set before the combo is repopulated because the combo's
        // TextChanged and SelectedIndexChanged handlers branch on it. Setting it afterwards would
        // write the SQL Server name into OracleServiceName, or the reverse.
        m_DBConfig.DBConnectionType = DBConnection.DatabaseType.SQLSERVER;
        u_serverNameLbl.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLServerLabel");
        u_dataSourceCmbo.AccessibleName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLServerComboAccessibleName");

        this.u_CredentialsPanel.SuspendLayout();
        // Controls.Clear removes the Oracle control from the panel without disposing it. Both
        // controls live in fields and are reused on every switch.
        this.u_CredentialsPanel.Controls.Clear();
        this.u_CredentialsPanel.Controls.Add(this.u_SqlServerCredentials);
        this.u_CredentialsPanel.ResumeLayout(true);

        // Populate the server names
        this.u_dataSourceCmbo.Items.Clear();

        // Null means the servers were never enumerated, so only the configured name is shown as
        // free text. Enumeration is left to the drop-down handler.
        if (this.m_SQLServers != null)
        {
          if (this.m_SQLServers.Length > 0)
          {
            this.u_dataSourceCmbo.Items.AddRange(this.m_SQLServers);
          }
          else
          {
            // An empty result still gets one blank entry. m_SQLServers stays non-null, so the list
            // is not fetched again.
            this.u_dataSourceCmbo.Items.Add(String.Empty);
          }

          if (this.m_DBConfig.SqlServerName != null)
          {
            // IndexOf needs an exact, case-sensitive match. A name that is not in the list is kept
            // as typed text.
            int serverIndex = this.u_dataSourceCmbo.Items.IndexOf(this.m_DBConfig.SqlServerName);

            if (serverIndex != -1)
            {
              this.u_dataSourceCmbo.SelectedIndex = serverIndex;
            }
            else
            {
              this.u_dataSourceCmbo.Text = this.m_DBConfig.SqlServerName;
            }
          }
          else
          {
            this.u_dataSourceCmbo.Text = "";
          }
        }
        else
        {
          // The data sources have not been loaded, try and select the one
          // supplied by the database configuration object
          this.u_dataSourceCmbo.Text = this.m_DBConfig.SqlServerName;
        }

        this.ShowHideSqlDatabaseNameContorls();
        // The advanced options page header follows the chosen database type.
        m_AdvancedOptionsPage.PropertyPageDescription = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLServerAdvancedOptionsWizardHeader");
      }
    }    
    
    
    /// <summary>
    /// method called when Oracle radio button is clicked
    /// appropriates labels, and sets up page for proper validation for Oracle.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void u_oracleRadio_CheckedChanged(object sender, EventArgs e)
    {
      if (u_oracleRadio.Checked)
      {
        // Set before the combo is refilled so the text and selection changes below are stored as
        // the Oracle service name, not the SQL Server name.
        m_DBConfig.DBConnectionType = DBConnection.DatabaseType.ORACLE8I;
        u_serverNameLbl.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$OracleServiceNameLabel");
        u_dataSourceCmbo.AccessibleName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$OracleServiceNameComboAccessibleName");

        // Display the correct credentials option
        this.u_CredentialsPanel.SuspendLayout();
        this.u_CredentialsPanel.Controls.Clear();
        this.u_CredentialsPanel.Controls.Add(this.u_OracleCredentials);
        this.u_CredentialsPanel.ResumeLayout(true);

        // Populate the service names
        this.u_dataSourceCmbo.Items.Clear();

        if (this.m_OracleServiceNames != null)
        {
          // The data sources have been loaded, try and select the one supplied by
          // the database configuration object
          if (this.m_OracleServiceNames.Length > 0)
          {
            this.u_dataSourceCmbo.Items.AddRange(this.m_OracleServiceNames);
          }
          else
          {
            this.u_dataSourceCmbo.Items.Add(String.Empty);
          }

          if (this.m_DBConfig.OracleServiceName != null)
          {
            int serviceNameIndex = this.u_dataSourceCmbo.Items.IndexOf(this.m_DBConfig.OracleServiceName);

            if (serviceNameIndex != -1)
            {
              this.u_dataSourceCmbo.SelectedIndex = serviceNameIndex;
            }
            else
            {
              this.u_dataSourceCmbo.Text = this.m_DBConfig.OracleServiceName;
            }
          }
          else
          {
            this.u_dataSourceCmbo.Text = "";
          }
        }
        else
        {
          // The data sources have not been loaded, try and select the one
          // supplied by the database configuration object
          this.u_dataSourceCmbo.Text = this.m_DBConfig.OracleServiceName;
        }

        this.ShowHideSqlDatabaseNameContorls();
        m_AdvancedOptionsPage.PropertyPageDescription = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$OracleAdvancedOptionsWizardHeader");
      }
    }
    #endregion

    #region Other Events
    /// <summary>
    /// When the page loads, intialize the radio buttons.  This should happen here, but
    /// not when the radio button changed handler for both of the radio buttons is called,
    /// because we need to make sure the sql databases and server names are
    /// loaded for the SQL Server radio button.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ConnectionTypePage_Load(object sender, EventArgs e)
    {
      // This runs before the radios are set so the controls match the saved type even when no
      // radio handler fires.
      this.ShowHideSqlDatabaseNameContorls();

      // Initialize Connection Type Radio Buttons
      if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
      {
        // Setting Checked raises the radio's CheckedChanged handler, which swaps the credentials
        // control and fills the server combo. If the type is neither value, no radio is checked
        // and the credentials panel stays empty.
        u_sqlServerRadio.Checked = true;
        // The unchecked radio's handler does nothing, so only the checked one configures the page.
        u_oracleRadio.Checked = false;

        // Server name combo
        u_dataSourceCmbo.Text = m_DBConfig.SqlServerName;
        // The database combo has no items until it is first dropped down, so the saved name is
        // shown as plain text.
        this.u_SQLDatabaseNameCombo.Text = this.m_DBConfig.SqlDatabaseName;
      }
      else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
      {
        u_sqlServerRadio.Checked = false;
        u_oracleRadio.Checked = true;

        // Server name combo
        u_dataSourceCmbo.Text = m_DBConfig.OracleServiceName;
      }

      // PropertyDialog is null when the page is hosted by a wizard. Apply starts disabled until
      // something changes.
      if (this.PropertyDialog != null)
      {
        this.PropertyDialog.EnableApplyButton(false);
      }

      // This reads the label text after resources have been applied, so both credential controls
      // get the localised caption.
      this.u_OracleCredentials.AccessibleContext = this.u_credentialsLbl.Text;
      this.u_SqlServerCredentials.AccessibleContext = this.u_credentialsLbl.Text;
    }
    
    /// <summary>
    /// Sets the focus to whichever radio button is selected
    /// </summary>
    public override void SetPageFocus()
    {
      if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
      {
        u_sqlServerRadio.Focus();
      }
      else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
      {
        u_oracleRadio.Focus();
      }
    }
    #endregion
    #endregion
    
    #region SQL Server Events

    /// <summary>
    /// If a name in the Sql server name box is selected from the dropdown box it doesn't raise
    /// any TextChanged events.  Therefore, call this function on both the selected index and the
    /// text changed events to catch all user input.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void u_dataSourceCmbo_TextChanged(object sender, System.EventArgs e)
    {
      if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
      {
        m_DBConfig.SqlServerName = this.u_dataSourceCmbo.Text;

        // The contents of the database name combo should be retrieved when the user
        // selects the combobox.  Setting this flag tells the DropDown event handler
        // of the combo box to re-query the SQlServer for the available databases
        // because the server has changed.
        m_GetDatabaseNameComboBoxContents = true;
        // The error label names the previous server, so it is hidden once the server changes.
        u_ConnectionErrorLabel.Visible = false;
      }
      else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
      {
        // Oracle has no database list to invalidate, so only the name is stored.
        m_DBConfig.OracleServiceName = u_dataSourceCmbo.Text;
      }
    }

    /// <summary>
    /// If a name in the Sql server name box is selected from the dropdown box it doesn't raise
    /// any TextChanged events.  Therefore, call this function on both the selected index and the
    /// text changed events to catch all user input.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void u_dataSourceCmbo_SelectedIndexChanged(object sender, EventArgs e)
		{
      // SelectedItem is a string, or String.Empty for the blank placeholder. Copying it to Text
      // keeps the stored name in step with the chosen item.
      this.u_dataSourceCmbo.Text = (string)this.u_dataSourceCmbo.SelectedItem;

      if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
      {
        m_DBConfig.SqlServerName = u_dataSourceCmbo.Text;        

        // The contents of the database name combo should be retrieved when the user
        // selects the combobox.  Setting this flag tells the DropDown event handler
        // of the combo box to re-query the SQlServer for the available databases
        // because the server has changed.
        m_GetDatabaseNameComboBoxContents = true;
        u_ConnectionErrorLabel.Visible = false;
      }
      else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
      {
        m_DBConfig.OracleServiceName = u_dataSourceCmbo.Text;
      }
		}

    /// <summary>
    /// If the user has selected SQL Server connection type, this function handles populating the combo box
    /// with a list of the SQL Server instances on the machine they are installing.
		/// if the user is doing an upgrade, the setup program must populate the SQL server combobox
		/// so that it can find the database that should be upgraded.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void u_dataSourceCmbo_DropDown(object sender, EventArgs e)
		{
      if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
      {
        // populate the dropdown box with available Servers
				if (this.m_SQLServers == null)
				{
					// The wait cursor covers the enumeration, which blocks the UI thread.
					this.FindForm().Cursor = Cursors.WaitCursor;
          LoadSQLServers();
          this.FindForm().Cursor = Cursors.Default;
				}
      }
      else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
      {
				// if the user is doing an upgrade, the setup program must populate the Oracle server combobox
				// so that it can find the oracle_sid that should be upgraded.
				if (this.m_OracleServiceNames == null)
				{
					this.FindForm().Cursor = Cursors.WaitCursor;
					LoadOracleServiceNames();
					this.FindForm().Cursor = Cursors.Default;
				}
			}
		}

    private void u_SQLDatabaseNameCombo_TextChanged(object sender, System.EventArgs e)
    {
      m_DBConfig.SqlDatabaseName = u_SQLDatabaseNameCombo.Text;
    }


    /// <summary>
    /// This method is called if the user clicks in the Sql database combobox.  Calling this
    /// method ensures that the list of available databases is obtained from the Sql server
    /// the user has currently selected
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="arg"></param>
    private void u_SQLDatabaseNameCombo_DropDown(object sender, EventArgs arg)
    {
      // The available databases only need to be queried when the contents of the combobox need
      // to be refreshed from scratch.  This flag is set whenever the selected Sql server changes
      if (m_GetDatabaseNameComboBoxContents)
      {
        // The database query runs on the UI thread, so the wait cursor stays up until it returns
        // or fails.
        this.FindForm().Cursor = Cursors.WaitCursor;
        u_ConnectionErrorLabel.Visible = false;

        // The list is cleared before the query so a failed query cannot leave the previous
        // server's databases on show.
        u_SQLDatabaseNameCombo.Items.Clear();
        try
        {
          // The query uses the current server name and credentials, which is why a change to
          // either sets m_GetDatabaseNameComboBoxContents.
          String[] databaseNames = SQLDatabaseNames.GetDatabaseNames(m_DBConfig, m_DBCredentials);
          if (databaseNames.Length > 0)
          {
            u_SQLDatabaseNameCombo.Items.AddRange(databaseNames);

            // Database names have been loaded, try and select the one supplied by
            // the database configuration object
            SelectNameInCombo(u_SQLDatabaseNameCombo, m_DBConfig.SqlDatabaseName);
          }
          else
          {
            u_SQLDatabaseNameCombo.Items.Add(String.Empty);
          }
        }
        catch (Exception)
        {
          // After a failure the flag is still cleared, so opening the list again does not retry
          // until the server name or credentials change.
          this.u_ConnectionErrorLabel.UText = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$EditSQLDatabaseNameError", this.m_DBConfig.SqlServerName);
          this.u_ConnectionErrorLabel.Visible = true;
          u_SQLDatabaseNameCombo.Items.Add(String.Empty);
        }

        // We're done, there's no need to refresh the contents until the
        // name in the sql server combobox changes
        m_GetDatabaseNameComboBoxContents = false;
        this.FindForm().Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Updates the DBConfiguration object when the SQL server database name selection
    /// has changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void u_SQLDatabaseNameCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The blank placeholder item stores an empty database name.
      this.u_SQLDatabaseNameCombo.Text = (string) this.u_SQLDatabaseNameCombo.SelectedItem;
      this.m_DBConfig.SqlDatabaseName = this.u_SQLDatabaseNameCombo.Text;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Calls the overriden ScaleCore method and does the child controls as well
    /// </summary>
    /// <param name="dx">Horizontal scale factor</param>
    /// <param name="dy">Vertical scale factor</param>
    protected override void ScaleCore(float dx, float dy)
    {
      base.ScaleCore(dx, dy);
      // Only one credential control is in the panel at a time. Both are scaled here so whichever
      // is swapped in later matches the page's scale.
      this.u_OracleCredentials.Scale(dx, dy);
      this.u_SqlServerCredentials.Scale(dx, dy);
    }

    #endregion

    #region Private Methods

    private void CredentialsChanged(object sender, EventArgs e)
    {
      // Must re-query DB for the available databases if the credentials ever change
      this.m_GetDatabaseNameComboBoxContents = true;
      // The error came from the old credentials, so it no longer applies.
      this.u_ConnectionErrorLabel.Visible = false;
    }

    /// <summary>
    /// If a given name is found in a combo, the name is selected
    /// </summary>
    /// <param name="comboBox">The combo box</param>
    /// <param name="name">The name to search for</param>
    /// <returns>True is the name was found</returns>
    private bool SelectNameInCombo(ComboBox comboBox, string name)
    {
      // A null or empty name selects nothing and leaves the current selection unchanged.
      if ((name != null) && (name.Length > 0))
      {
        // IndexOf returns -1 for a missing name, which clears any existing selection.
        comboBox.SelectedIndex = comboBox.Items.IndexOf(name);
        return comboBox.SelectedIndex > -1;
      }

      return false;
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// This method can be called to populate the u_dataSourceCmbo 
    /// with the installed SQL server names
    /// </summary>
    public void LoadSQLServers()
    {
      // The array is cached for the page's lifetime. The drop-down handler calls this only while
      // it is null.
      this.m_SQLServers = SQLServers.GetSQLServers();

      // Some versions of MDAC can return success, but don't populate the
      // result array, so wrap this in an if
      if (this.m_SQLServers.Length > 0)
      {
        this.u_dataSourceCmbo.Items.AddRange(m_SQLServers);

        // Server name has been loaded, try and select the one supplied by
        // the database configuration object
        SelectNameInCombo(u_dataSourceCmbo, this.m_DBConfig.SqlServerName);
      }
      else
      {
        this.u_dataSourceCmbo.Items.Add(String.Empty);
      }
    }

    /// <summary>
    /// This method can be called to populate the u_dataSourceCmbo
    /// with the Oracle service names found in the tnsnames.ora file
    /// </summary>
    public void LoadOracleServiceNames()
    {
      // Cached like the SQL server list. An empty result leaves one blank entry and prevents
      // another lookup.
      this.m_OracleServiceNames = OracleServiceNames.GetServiceNames();

      // Add the service names to the combo box
      if (this.m_OracleServiceNames.Length > 0)
      {
        this.u_dataSourceCmbo.Items.AddRange(m_OracleServiceNames);

        // The service names have been loaded, try and select the one supplied by
        // the database configuration object
        SelectNameInCombo(u_dataSourceCmbo, this.m_DBConfig.OracleServiceName);
      }
      else
      {
        this.u_dataSourceCmbo.Items.Add(String.Empty);
      }
    }

    /// <summary>
    /// Determines whether an alert to the user verifying all information is validated
    /// </summary>
    public bool IsValid
    {
      get
      {
        if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
        {
          // SQL Server needs a server and a database name, plus a user name only when explicit
          // credentials are chosen.
          if (m_DBConfig.SqlDatabaseName == null || m_DBConfig.SqlDatabaseName.Equals("") ||
            m_DBConfig.SqlServerName == null || m_DBConfig.SqlServerName.Equals("") || (u_SqlServerCredentials.SpecifiedCredentials && u_SqlServerCredentials.UserName.Equals("")))
          {
            return false;
          }
          else
            return true;
        }
        else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
        {
          // Oracle always needs a service name and a user name because integrated security is not
          // offered for it.
          if (m_DBConfig.OracleServiceName == null || m_DBConfig.OracleServiceName.Equals("") ||
            (u_OracleCredentials.UserName == null || u_OracleCredentials.UserName.Equals("")))
          {
            return false;
          }
          else
            return true;
        }
        else
          return false;
      }
    }
    #endregion

    #region Event handlers
    /// <summary>
    /// Called when the page has changed in some manner
    /// </summary>
    public event EventHandler PageChanged
    {
        // Subscribers are attached straight to the control events, so the sender is the control,
        // not this page. Switching type raises PageChanged at least twice (one radio unchecked,
        // one checked), and typing raises it once per keystroke.
        add
        {
            u_dataSourceCmbo.SelectedIndexChanged += value;
            u_dataSourceCmbo.TextChanged += value;
            u_SQLDatabaseNameCombo.SelectedIndexChanged += value;
            u_SQLDatabaseNameCombo.TextChanged += value;
            u_oracleRadio.CheckedChanged += value;
            u_sqlServerRadio.CheckedChanged += value;
            u_OracleCredentials.AnythingChanged += value;
            u_SqlServerCredentials.AnythingChanged += value;
        }
        remove
        {
            u_dataSourceCmbo.SelectedIndexChanged -= value;
            u_dataSourceCmbo.TextChanged -= value;
            u_SQLDatabaseNameCombo.SelectedIndexChanged -= value;
            u_SQLDatabaseNameCombo.TextChanged -= value;
            u_oracleRadio.CheckedChanged -= value;
            u_sqlServerRadio.CheckedChanged -= value;
            u_OracleCredentials.AnythingChanged -= value;
            u_SqlServerCredentials.AnythingChanged -= value;

        }
    }
    #endregion

    private void u_dataSourceCmbo_KeyDown(object sender, KeyEventArgs e)
    {
      // Any other key does not trigger loading.
      if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
      {
        // Up and Down change the selection without raising DropDown, so the list is loaded first
        // to give the arrows items to move through.
        this.u_dataSourceCmbo_DropDown(u_dataSourceCmbo, null);
      }
    }

    private void u_SQLDatabaseNameCombo_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
      {
        this.u_SQLDatabaseNameCombo_DropDown(u_dataSourceCmbo, null);
      }
    }      
  }
}
