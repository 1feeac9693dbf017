/*
 * Runs a property-sheet dialog that edits a farm's company database connection. Three pages are
 * built: connection type, advanced options and summary. All three work on the same DBConfiguration
 * and DBCredentials instances, and clones of both are kept as a baseline. Whenever the first two
 * pages report a change, the live objects are compared with that baseline to decide whether Apply
 * is enabled. OK and Apply both require the connection-type page to be valid. Apply then hands
 * clones to the farm, asks its company database to update and takes a fresh baseline.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Farm = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;


using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.PropertySheets
{
	internal class PropertyEditor : PropertyDialog
	{
	    #region Member Variables
	    private System.ComponentModel.IContainer components = null;

	    private Farm.Cmo m_Farm;
	    private DBConfiguration m_DBConfig;
	    private DBCredentials m_DBCredentials;
		
		//For detecting when changes were made
		DBCredentials m_origDBCred;
	  /// <summary>
	  /// Baseline for change detection, cloned in the constructor and again after each Apply, and
	  /// compared with the live objects by OnPageChangedHandler.
	  /// </summary>
	  DBConfiguration m_origDBConfig;

	    private ConnectionTypePage m_connectionType;
	    private CMIExtension m_cmiExtension;
	    #endregion

		#region Construction/Destruction
		protected PropertyEditor()
		{			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public PropertyEditor(Farm.Cmo farm, 
			DBConfiguration config, DBCredentials credentials, 
			CMIExtension cmiExtension) : this()	
		{
            m_Farm = farm;
            m_DBConfig = config;
			m_DBCredentials = credentials;
		    m_cmiExtension = cmiExtension;

			// Taken before any page exists, so the baseline holds the values the dialog opened
			// with rather than anything a page writes during setup.
			m_origDBCred = credentials.Clone();
			m_origDBConfig = config.Clone();
            
		    AdvancedOptionsPage advPg = new AdvancedOptionsPage(m_DBConfig);
            // The advanced page is handed to the connection-type page, which rewrites its header
            // text whenever the database type changes.
            m_connectionType = new ConnectionTypePage(m_DBConfig, m_DBCredentials, advPg);
			// Only these two pages feed OnPageChangedHandler, so edits on the summary page never
			// re-evaluate Apply.
			advPg.PageChanged += new EventHandler(OnPageChangedHandler);
			m_connectionType.PageChanged += new EventHandler(OnPageChangedHandler);

            ConnectionSummaryPage summaryPage = new ConnectionSummaryPage(m_cmiExtension, m_DBConfig, m_DBCredentials);

			//set parent
			m_connectionType.SetParent(this);
           	advPg.SetParent(this);
           	summaryPage.SetParent(this);

			//add the pages
			AddPage(m_connectionType);
			AddPage(advPg);
			AddPage(summaryPage);

			StartingPageID = m_connectionType.PageID;
			ExpandPages = ExpandPropertyPages.Compact;
        }
			 
		//Display alert message when the connection to the database is not valid 
		private void DisplayErrorDialog()
		{
			CtxMessageBox.Show(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Invalid_Database_Connection_Form"),
				LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Invalid_Database_Connection_Form_Title"),
				CtxButton.OK, MessageBoxIcon.Error);
		}

		protected override bool OnOk()
		{
			// Only the connection-type page's IsValid decides; when it fails the user sees the
			// error and false is returned without calling the base handler.
			if (m_connectionType.IsValid)
			{
				return base.OnOk();
			}
			else
			{
				DisplayErrorDialog();
				return false;
			}
		}
	
		private void OnPageChangedHandler(object sender,EventArgs e)
		{
			// Apply is enabled only when the configuration or credentials differ from the baseline
			// and the credentials are usable: integrated security on, or a non-empty user name.
			// Example: switching database type with integrated security off and an empty user name
			// leaves Apply disabled even though the configuration changed.
			if (m_DBConfig.CompareTo(m_origDBConfig) != 0 || m_DBCredentials.CompareTo(m_origDBCred) != 0)
			{
        		if (m_DBCredentials.UseIntegratedSecurity || !m_DBCredentials.UserName.Equals(""))
        		{
					this.EnableApplyButton(true);
					return;
				}
			}
			this.EnableApplyButton(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertyEditor));
			// 
			// PropertyDialog
			// 

			this.u_bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_bottomPanel.Location")));
			this.u_bottomPanel.Name = "u_bottomPanel";
			this.u_bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_bottomPanel.Size")));
			this.u_topPanel.DockPadding.Bottom = 10;
			this.u_topPanel.DockPadding.Left = 4;
			this.u_topPanel.DockPadding.Right = 10;
			this.u_topPanel.DockPadding.Top = 4;
			this.u_topPanel.Name = "u_topPanel";
			this.u_topPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_topPanel.Size")));
	    
			this.u_navPanel.DockPadding.Left = 4;
			this.u_navPanel.DockPadding.Right = 8;
			this.u_navPanel.DockPadding.Top = 8;
			this.u_navPanel.Name = "u_navPanel";
			this.u_navPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_navPanel.Size")));
			this.u_rightPanel.Name = "u_rightPanel";
			this.u_rightPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_rightPanel.Size")));
			this.u_pageDescriptionPanel.DockPadding.Top = 8;
			this.u_pageDescriptionPanel.Name = "u_pageDescriptionPanel";
			this.u_pageDescriptionPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_pageDescriptionPanel.Size")));
			this.u_pagePanel.Name = "u_pagePanel";
			this.u_pagePanel.Size = ((System.Drawing.Size)(resources.GetObject("u_pagePanel.Size")));
			this.u_treeView.Name = "u_treeView";
			this.u_treeView.ShowLines = false;
			this.u_treeView.ShowPlusMinus = false;
			this.u_treeView.ShowRootLines = false;
			this.u_treeView.Size = ((System.Drawing.Size)(resources.GetObject("u_treeView.Size")));
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.DockPadding.Left = 4;
			this.DockPadding.Right = 8;
			this.DockPadding.Top = 4;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "PropertyEditor";
			this.NavBarTitle = resources.GetString("$this.NavBarTitle");
			this.PrefixToCurrentPageTitle = resources.GetString("$this.PrefixToCurrentPageTitle");
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Title = resources.GetString("$this.Title");
		}
		#endregion
		#endregion
		
		#region Public Function
		public DBConfiguration DBConfiguartion
		{
			get
			{
				return m_DBConfig;
			}
		}

		public DBCredentials DBCredentials
		{
			get
			{
				return m_DBCredentials;
			}
		}

        protected override bool OnApply()
        {
            // Validates exactly as OnOk does, then stores Clone() results rather than the live
            // instances on the farm's company database.
            if (m_connectionType.IsValid)
            {
                //save temp copy to PSE
				m_Farm.AlertScope.CompanyDatabase.DBConfig = this.DBConfiguartion.Clone();
				m_Farm.AlertScope.CompanyDatabase.DBCredentials = this.DBCredentials.Clone();

                //do not use integrated security for oracle
                if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                {
                    // The override touches only the farm's credentials; m_DBCredentials keeps its
                    // own flag, and the new baseline below is cloned from it.
                    m_Farm.AlertScope.CompanyDatabase.DBCredentials.UseIntegratedSecurity = false;
                }
				
                //update PSE
                try
                {
                    // Failures are shown through the framework's error box and not rethrown, so
                    // the steps after this block still run: Apply is disabled and the baseline
                    // replaced even when the update threw.
                    m_Farm.AlertScope.CompanyDatabase.UpdateSmaSubsystem();

                }
                catch (SmaException ex)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string editTask = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$EditDatabaseTask");
                    m_cmiExtension.Framework.ShowErrorMessageBox(editTask, consoleCaption, ex.Details);
                }
                catch (Exception ex)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string editTask = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$EditDatabaseTask");
                    m_cmiExtension.Framework.ShowErrorMessageBox(editTask, consoleCaption, ex.Message);
                }
				this.EnableApplyButton(false);
				// Re-baselining makes the settings just applied the new reference, so Apply stays
				// off until something differs from them again.
				m_origDBCred = this.DBCredentials.Clone();
				m_origDBConfig = this.DBConfiguartion.Clone();
                return base.OnApply();
            }
            else
            {
                DisplayErrorDialog();
                return false;
            }

        }
		#endregion

		#region Help
    /// <summary>
    /// Handler for the KnowledgeCenter console help
    /// </summary>
    protected override void OnHelp(HelpEventArgs helpEvent)
    {
      m_cmiExtension.ShowHelp();
      //Notify the help system that the help event has been handled 
      helpEvent.Handled = true;
      base.OnHelp(helpEvent);
    }
	#endregion
	}
}
