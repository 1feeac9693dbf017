using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
    /// <summary>
    /// Page showing the advanced options for the selected database type.
    /// </summary>
    internal class AdvancedOptionsPage : PageBase
    {
        #region UI Components
        private System.ComponentModel.IContainer components = null;
        private Panel u_OptionsPanel;
        #endregion

        #region Member Variables
        private DBConfiguration m_DBConfig = null;        
        private SQLAdvancedOptions u_SQLAdvancedOptions = null;
        private OracleAdvancedOptions u_OracleAdvancedOptions = null;
        #endregion Member Variables

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected AdvancedOptionsPage() : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public AdvancedOptionsPage(DBConfiguration config) : this()
        {
            // assign
            m_DBConfig = config;


            //
            // create each of the advanced options that you want to show
            //
            u_SQLAdvancedOptions = new SQLAdvancedOptions(m_DBConfig.SQLServerAdvancedOptions);
            // Both option controls are built once, whatever the type, and swapped into the panel
            // as the type changes, so each keeps its state. ScaleCore and PageChanged use both
            // without null checks, so a live page must come from this constructor.
            u_OracleAdvancedOptions = new OracleAdvancedOptions(m_DBConfig.OracleAdvancedOptions);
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

            // let's go
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// screen layout and design
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedOptionsPage));
            this.u_OptionsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // u_OptionsPanel
            // 
            resources.ApplyResources(this.u_OptionsPanel, "u_OptionsPanel");
            this.u_OptionsPanel.Name = "u_OptionsPanel";
            // 
            // AdvancedOptionsPage
            // 
            this.Controls.Add(this.u_OptionsPanel);
            this.Name = "AdvancedOptionsPage";
            this.PagePriority = 2;
            resources.ApplyResources(this, "$this");
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AdvancedOptionsPage_HelpRequested);
            this.ResumeLayout(false);

        }
        #endregion

        #region Base Class overrides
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
                    // Rebuilt only on NEW or REPEAT entry, and only when the panel does not
                    // already hold the control for the current type. Otherwise the existing
                    // instance is kept as it is.
                    u_OptionsPanel.SuspendLayout();
                    // Clear only detaches. The removed control lives on in its field for reuse
                    // when the type changes back.
                    u_OptionsPanel.Controls.Clear();
                    if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
                    {
                        u_OptionsPanel.Controls.Add(u_SQLAdvancedOptions);
                    }
                    else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                    {
                        u_OptionsPanel.Controls.Add(u_OracleAdvancedOptions);
                    }
                    u_OptionsPanel.ResumeLayout(true);
                }
            }
        }

        /// <summary>
        /// method to validate if the config is of the correct type
        /// </summary>
        /// <returns></returns>
        private bool ValidateConfiguration()
        {
            // Returns false for an empty panel and for any type other than SQL Server or Oracle,
            // which makes PageActivate rebuild. With any other type the panel stays empty.
            if (u_OptionsPanel.Controls.Count == 1)
            {
                if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
                {
                    return u_OptionsPanel.Controls[0] is SQLAdvancedOptions;
                }       
                else if (m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
                {
                    return u_OptionsPanel.Controls[0] is OracleAdvancedOptions;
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
            if (u_OptionsPanel.Controls.Count == 1)
            {
                // Focus goes to whichever of the two controls is in the panel. An empty panel
                // leaves focus where it is.
                SQLAdvancedOptions sqlOptions = u_OptionsPanel.Controls[0] as SQLAdvancedOptions;
                if (sqlOptions != null)
                {
                    sqlOptions.FocusFirstControl();
                }
                else
                {
                    OracleAdvancedOptions oracleOptions = u_OptionsPanel.Controls[0] as OracleAdvancedOptions;
                    if (oracleOptions != null)
                    {
                        oracleOptions.FocusFirstControl();
                    }    
                }
            }
        }
        #endregion

        #region Scaling event and method overrides
        /// <summary>
        /// Scale the Page controls
        /// </summary>
        protected override void ScaleCore( float dx, float dy )
        {
            // The control not in the panel is scaled too, so it matches when it is swapped in.
            base.ScaleCore(dx, dy);
            u_SQLAdvancedOptions.Scale(dx, dy);
            u_OracleAdvancedOptions.Scale(dx, dy);
        }

        /// <summary>
        /// Event being raised when the user interafce for this page has been changed
        /// </summary>
        public event System.EventHandler PageChanged
        {
            add
            {
                // Subscribed to both controls, so the handler stays attached whichever one is
                // shown.
                u_SQLAdvancedOptions.AnythingChanged += value;
                u_OracleAdvancedOptions.AnythingChanged += value;
            }
            remove
            {
                u_SQLAdvancedOptions.AnythingChanged -= value;
                u_OracleAdvancedOptions.AnythingChanged -= value;
            }
        }
        #endregion

        #region Events - Control Handler
        /// <summary>
        /// Help handler
        /// </summary>
        private void AdvancedOptionsPage_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Help is only forwarded when the page sits in a Wizard form; otherwise it is not
            // handled here.
            if ( ParentForm is Wizard.Wizard)
            {
                ((Wizard.Wizard)ParentForm).HandleHelpRequest(hlpevent);
            }
        }
        #endregion
    }
}
