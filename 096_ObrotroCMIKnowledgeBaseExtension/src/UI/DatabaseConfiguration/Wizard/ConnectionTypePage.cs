/*
 * Drives the first page of database-connection editing, where the user picks SQL Server or Oracle,
 * names a server or service and enters credentials. Each radio switch writes the type into the
 * shared DBConfiguration and swaps the matching credentials control into the panel. It also
 * inserts or removes the optional SQL database page, rebuilds the combo from the cached name list
 * and retitles the advanced-options page. Combo edits go to SqlServerName or OracleServiceName
 * according to the current type, and name lists are fetched lazily on the first drop-down or arrow
 * key. After each change UpdateButtonEnabledState recomputes whether Next may be enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard
{
	internal class ConnectionTypePage : PageBase
	{
		#region Member Variables
		System.Windows.Forms.ComboBox u_dataSourceCmbo;		
		System.Windows.Forms.RadioButton u_oracleRadio;
		System.Windows.Forms.RadioButton u_sqlServerRadio;
		private System.ComponentModel.IContainer components = null;
		System.Windows.Forms.Label u_serverNameLbl;
		private System.Windows.Forms.Panel u_CredentialsPanel;
		
		/// <summary>
		/// Cached name lists: null means not fetched yet, which makes the drop-down fetch them; an
		/// empty array means fetched with no results, shown as one empty combo item.
		/// </summary>
		private string[] m_SQLServers = null;
		private string[] m_OracleServiceNames = null;

		/// <summary>
		/// Optional; when never set, switching type leaves the wizard's page list untouched.
		/// </summary>
		private SQLDatabaseNamePage m_SqlDatabasePage;
		
		private DBConfiguration m_DBConfig;
		private DBCredentials m_DBCredentials;
		private AdvancedOptionsPage m_AdvancedOptionsPage;
		
		private SQLServerCredentialsControl u_SqlServerCredentials;
		private System.Windows.Forms.Label u_connectionTypeLbl;
		private System.Windows.Forms.Label u_credentialsLbl;
		/// <summary>
		/// Built in the constructor, not by the designer, and placed in the panel only while Oracle
		/// is selected.
		/// </summary>
		private OracleCredentials u_OracleCredentials;

		// Used to set the Accessible Context of the credentials control the first time 
		// the page is activated
		bool m_setAccessibleContext = true;


		#endregion

		#region Constructor/Destructor
		protected ConnectionTypePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ConnectionTypePage(DBConfiguration config, 
			DBCredentials credentials, AdvancedOptionsPage advancedOptionsPage) :
			this()
		{
			m_DBConfig = config;
			m_DBCredentials = credentials;
			m_AdvancedOptionsPage = advancedOptionsPage;

            // The SQL Server control's events are wired in InitializeComponent, so this control
            // needs its own UserNameChanged hookup for Oracle user-name edits to recheck Next.
            // Both controls get the same DBCredentials instance, so credentials entered in either
            // land in one object.
            u_OracleCredentials = new OracleCredentials();
            u_OracleCredentials.DBCredentials = credentials;
			u_OracleCredentials.UserNameChanged += new EventHandler(CredentialsChanged);
            u_SqlServerCredentials.DBCredentials = credentials;
		}
		#endregion
		#region Dispose/InitializeComponent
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionTypePage));
			this.u_dataSourceCmbo = new System.Windows.Forms.ComboBox();
			this.u_serverNameLbl = new System.Windows.Forms.Label();
			this.u_oracleRadio = new System.Windows.Forms.RadioButton();
			this.u_sqlServerRadio = new System.Windows.Forms.RadioButton();
			this.u_CredentialsPanel = new System.Windows.Forms.Panel();
			this.u_SqlServerCredentials = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.SQLServerCredentialsControl();
			this.u_connectionTypeLbl = new System.Windows.Forms.Label();
			this.u_credentialsLbl = new System.Windows.Forms.Label();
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
			this.u_SqlServerCredentials.UserNameChanged += new System.EventHandler(this.CredentialsChanged);
			this.u_SqlServerCredentials.SpecifiedCredentialsRadioButtonCheckedChanged += new System.EventHandler(this.CredentialsChanged);
			this.u_SqlServerCredentials.IntegratedSecurityRadioButtonCheckedChanged += new System.EventHandler(this.CredentialsChanged);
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
			this.u_credentialsLbl.Name = "u_credentialsLbl";
			this.Controls.Add(this.u_credentialsLbl);
			this.Controls.Add(this.u_connectionTypeLbl);
			this.Controls.Add(this.u_CredentialsPanel);
			this.Controls.Add(this.u_dataSourceCmbo);
			this.Controls.Add(this.u_serverNameLbl);
			this.Controls.Add(this.u_oracleRadio);
			this.Controls.Add(this.u_sqlServerRadio);
			this.Name = "ConnectionTypePage";
			resources.ApplyResources(this, "$this");
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConnectionTypePage_HelpRequested);
			this.u_CredentialsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Public Properties
		public SQLDatabaseNamePage SqlDatabaseNamePage
		{
			set { m_SqlDatabasePage = value; }
		}
		#endregion

		#region Public Methods
		protected override void ScaleCore(float dx, float dy)
		{
			base.ScaleCore(dx, dy);
			// While SQL Server is selected the Oracle control is outside the control tree, so base
			// scaling would miss it; scaling it here keeps it matched for when it is swapped in.
			u_OracleCredentials.Scale(dx, dy);
		}
		#endregion
		#region  Private Methods
		/// <summary>
		/// Updates the enabled state of the Next button.
		/// </summary>
		private void UpdateButtonEnabledState()
		{
			// SQL Server needs a server name, plus a user name unless integrated security is on.
			// Oracle always needs both a service name and a user name, whatever the
			// integrated-security flag says. Any other type leaves Next disabled. Example: SQL
			// Server, server typed, integrated security off and an empty user name gives false.
			bool enableButton = false;
			if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
			{
				enableButton = (m_DBConfig.SqlServerName != null && m_DBConfig.SqlServerName.Length > 0);
				if(!m_DBCredentials.UseIntegratedSecurity)
				{
					enableButton &=  (m_DBCredentials.UserName != null && m_DBCredentials.UserName.Length > 0);
				}
			}
			else if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				enableButton = (m_DBConfig.OracleServiceName != null && m_DBConfig.OracleServiceName.Length > 0);
				enableButton &= ((m_DBCredentials.UserName != null) && (m_DBCredentials.UserName.Length > 0));
			}
			WizardDialog.EnableButton(EditorButton.Next, enableButton);
		}

		private void u_sqlServerRadio_CheckedChanged(object sender, EventArgs e)
		{
			if(u_sqlServerRadio.Checked)
			{
				// The type is set before the combo is refilled below, because setting
				// SelectedIndex or Text raises the combo handlers, which store the value into the
				// field for the current type.
				m_DBConfig.DBConnectionType = DBConnection.DatabaseType.SQLSERVER;

				u_serverNameLbl.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLServerLabel");
				u_dataSourceCmbo.AccessibleName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLServerComboAccessibleName");

				u_CredentialsPanel.SuspendLayout();
				// Controls.Clear detaches the Oracle control without disposing it, so switching
				// back re-adds the same instance with whatever it still holds.
				u_CredentialsPanel.Controls.Clear();
				u_CredentialsPanel.Controls.Add(u_SqlServerCredentials);
				u_CredentialsPanel.ResumeLayout(true);

				// Insert the SQL Server database page if this page exists, need to insert it in order to set correct accelerators
				if (m_SqlDatabasePage != null)
				{
					WizardDialog.InsertPage(WizardDialog.NextPage(this, true), m_SqlDatabasePage);
					WizardDialog.UpdateButtonsAndSteps();
				}

				u_dataSourceCmbo.Items.Clear();
				// With no cached list only the text is restored, leaving the items empty until a
				// drop-down triggers the fetch. With a list, the configured name is selected if
				// present, otherwise it is typed as free text.
				if(m_SQLServers != null)
				{
					if(m_SQLServers.Length > 0)
					{
						u_dataSourceCmbo.Items.AddRange(m_SQLServers);
					}
					else
					{
						u_dataSourceCmbo.Items.Add(String.Empty);					
					}
				
					if (m_DBConfig.SqlServerName != null)
					{
						int index = u_dataSourceCmbo.Items.IndexOf(m_DBConfig.SqlServerName);
						if (index != -1)
						{
							u_dataSourceCmbo.SelectedIndex = index;
						}
						else
						{
							u_dataSourceCmbo.Text = m_DBConfig.SqlServerName;
						}
					}
					else
					{
						u_dataSourceCmbo.Text = "";
					}
				}
				else
				{
					u_dataSourceCmbo.Text = m_DBConfig.SqlServerName;
				}

				m_AdvancedOptionsPage.WizardHeaderDescription = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLServerAdvancedOptionsWizardHeader");
				UpdateButtonEnabledState();
			}
		}

		private void u_oracleRadio_CheckedChanged(object sender, EventArgs e)
		{
			if(u_oracleRadio.Checked)
			{
				m_DBConfig.DBConnectionType = DBConnection.DatabaseType.ORACLE8I;

				u_serverNameLbl.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$OracleServiceNameLabel");
				u_dataSourceCmbo.AccessibleName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$OracleServiceNameComboAccessibleName");

				u_CredentialsPanel.SuspendLayout();
				u_CredentialsPanel.Controls.Clear();
				u_CredentialsPanel.Controls.Add(u_OracleCredentials);
				u_CredentialsPanel.ResumeLayout(true);

				// Remove the SQL Server database page if this page exists
				if (m_SqlDatabasePage != null)
				{
					WizardDialog.RemovePage(m_SqlDatabasePage);
					WizardDialog.UpdateButtonsAndSteps();
				}

				u_dataSourceCmbo.Items.Clear();
				if(m_OracleServiceNames != null)
				{
					if(m_OracleServiceNames.Length > 0)
					{
						u_dataSourceCmbo.Items.AddRange(m_OracleServiceNames);
					}
					else
					{
						u_dataSourceCmbo.Items.Add(String.Empty);					
					}
				
					//try to match the combo box content with value from config
					if (m_DBConfig.OracleServiceName != null)
					{
						int index = u_dataSourceCmbo.Items.IndexOf(m_DBConfig.OracleServiceName);
						if(index != -1)
						{
							u_dataSourceCmbo.SelectedIndex = index;
						}
						else
						{
							u_dataSourceCmbo.Text = m_DBConfig.OracleServiceName;
						}
					}
					else
					{
						u_dataSourceCmbo.Text = "";

					}
				}
				else
				{
					u_dataSourceCmbo.Text = m_DBConfig.OracleServiceName;
				}

				m_AdvancedOptionsPage.WizardHeaderDescription = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$OracleAdvancedOptionsWizardHeader");
				UpdateButtonEnabledState();
			}   
		}

		public override void PageActivate(EditorNavigation activationMode)
		{
			// Forward arrival always sets the SQL Server header, even with Oracle selected; only
			// the Oracle radio handler sets the Oracle header.
			if (activationMode == EditorNavigation.Forward)
			{
				m_AdvancedOptionsPage.WizardHeaderDescription = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLServerAdvancedOptionsWizardHeader");
			}

			UpdateButtonEnabledState();

			// Runs once, on first activation, copying the credentials label text into both
			// controls' AccessibleContext.
			if (m_setAccessibleContext)
			{
				u_OracleCredentials.AccessibleContext = u_credentialsLbl.Text;
				u_SqlServerCredentials.AccessibleContext = u_credentialsLbl.Text;
				m_setAccessibleContext = false;
			}
		}

		public override void SetPageFocus()
		{
			if(m_DBConfig.DBConnectionType  == DBConnection.DatabaseType.SQLSERVER)
			{
				u_sqlServerRadio.Focus();
			}
			else if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				u_oracleRadio.Focus();
			}
		}
		
		public void LoadSQLServers()
		{
			// Appends to the combo's current items without clearing them; the DropDown handler
			// calls this only while the cache is still null.
			m_SQLServers = SQLServers.GetSQLServers();
			if(m_SQLServers.Length > 0)
			{
				u_dataSourceCmbo.Items.AddRange(m_SQLServers);
			}
			else
			{
				u_dataSourceCmbo.Items.Add(String.Empty);					
			}

		}

		public void LoadOracleServiceNames()
		{
			// Same pattern as LoadSQLServers, for Oracle service names.
			m_OracleServiceNames = OracleServiceNames.GetServiceNames();
			if(m_OracleServiceNames.Length > 0)
			{
				u_dataSourceCmbo.Items.AddRange(m_OracleServiceNames);
			}
			else
			{
				u_dataSourceCmbo.Items.Add(String.Empty);					
			}
		}
		
		private void u_dataSourceCmbo_TextChanged(object sender, EventArgs e)
		{
      // Routes typed text to the field for the current type, so text typed under SQL Server never
      // changes OracleServiceName, and the reverse.
      if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
			{
				m_DBConfig.SqlServerName = u_dataSourceCmbo.Text;
			}
			else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				m_DBConfig.OracleServiceName = u_dataSourceCmbo.Text;
			}
			UpdateButtonEnabledState();
		}

		private void u_dataSourceCmbo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Assigning Text raises TextChanged, which already stores the value; the branch below
			// stores the same value again and rechecks Next.
			u_dataSourceCmbo.Text =(string)u_dataSourceCmbo.SelectedItem;
			if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
			{
				m_DBConfig.SqlServerName = u_dataSourceCmbo.Text;
			}
			else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				m_DBConfig.OracleServiceName = u_dataSourceCmbo.Text ;
			}
			UpdateButtonEnabledState();
		}
		 
		private void u_dataSourceCmbo_DropDown(object sender, EventArgs e)
		{
			// Fetches at most once per type while the cache stays non-null; the wait cursor covers
			// the synchronous fetch.
			if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)				
			{
				if(m_SQLServers == null)
				{
					WizardDialog.Cursor = Cursors.WaitCursor;
					LoadSQLServers();
					WizardDialog.Cursor = Cursors.Default;
				}
			}
			else if(m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				if (m_OracleServiceNames == null)
				{
					WizardDialog.Cursor = Cursors.WaitCursor;
					LoadOracleServiceNames();
					WizardDialog.Cursor = Cursors.Default;
				}
			}
		}
	
		private void CredentialsChanged(object sender, EventArgs e)
		{
			UpdateButtonEnabledState();		
		}
		#endregion
   
		private void u_dataSourceCmbo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Up and Down change the selection without opening the list, so the lazy fetch is
			// triggered here as well; the DropDown handler never reads its EventArgs, so null is
			// passed.
			if ( (e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down) )
			{
				// Force the drop-down to be initialized
				u_dataSourceCmbo_DropDown(u_dataSourceCmbo, null);
			}
		}


		#region Property Accessors

		WizardDialog WizardDialog
		{
			get 
			{
				// Null when the host is not a WizardDialog; the as-cast does not throw.
				return HostDialog as WizardDialog;
			}
		}

		PropertyDialog PropertyDialog
		{
			get 
			{
				return HostDialog as PropertyDialog;
			}
		}

		#endregion

		private void ConnectionTypePage_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Help is forwarded only when the parent form is a Wizard; in any other host the
			// request is left unhandled here.
			Wizard kb_wizard = ParentForm as Wizard;
			if (kb_wizard != null)
			{
				kb_wizard.HandleHelpRequest(hlpevent);	
			}
		}

	}
}
