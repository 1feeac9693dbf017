/*
 * A wizard page that holds one advanced-options panel for SQL Server and one for Oracle, and shows
 * only the panel that matches the configuration's connection type. The constructor that takes a
 * configuration builds both panels from the option objects of the same DBConfiguration. It also
 * routes their ContentsChanged events to mark the page dirty. On activation the page puts the
 * matching panel into u_OptionsPanel unless that panel is already shown there. When moving forward
 * it syncs only that panel before base validation runs. The parameterless constructor leaves both
 * panels null, so activation, PageChanged, validation and scaling need the configuration
 * constructor.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Controls;

#endregion using directives

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    /// <summary>
    /// This page shows advanced options for the database connection.
    /// </summary>
    internal class AdvancedOptionsPage : PageBase
    {
        /// <summary>
        /// Its DBConnectionType is read again at each activation and validation, so a type changed
        /// on an earlier page selects the other panel on the next visit.
        /// </summary>
        DBConfiguration m_DBConfig;
        /// <summary>
        /// Both panels live as long as the page, even while detached from u_OptionsPanel, so their
        /// state is kept when the type switches back and forth.
        /// </summary>
        SQLAdvancedOptionsPage u_SQLAdvancedOptions;
        OracleAdvancedOptionsPage u_OracleAdvancedOptions;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel u_OptionsPanel;

        /// <summary>
        /// We want an empty constructor here since we don't want to create
        /// this object without a real DB configuration object.
        /// </summary>
        protected AdvancedOptionsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the protected constructor so u_OptionsPanel exists first; config must be
        /// non-null because both option objects are read from it here.
        /// </summary>
        public AdvancedOptionsPage(
            DBConfiguration config) : this()
        {
            m_DBConfig = config;
            u_SQLAdvancedOptions = new SQLAdvancedOptionsPage(
                m_DBConfig.SqlServerAdvancedOptions);
            // Edits in either panel set IsDirty through SetDirty, whether or not that panel is
            // currently shown.
            u_SQLAdvancedOptions.ContentsChanged += new EventHandler(SetDirty);

            u_OracleAdvancedOptions = new OracleAdvancedOptionsPage(
                m_DBConfig.OracleAdvancedOptions);
            u_OracleAdvancedOptions.ContentsChanged += new EventHandler(SetDirty);
        }

        private void SetDirty(Object sender, EventArgs e)
        {
            IsDirty = true;
        }

        public override void PageActivate(EditorNavigation activationMode)
        {
            Tracer.Main.Info("{0}:PageActivate:{1}", Name, activationMode);
            // Only arriving forward or by direct activation can rebuild the panel; any other
            // navigation mode leaves the current content as it is.
            if (activationMode == EditorNavigation.Next
             || activationMode == EditorNavigation.Activated)
            {
                // Rebuilds only when the panel does not already hold exactly the matching control,
                // which avoids clearing and re-adding it on every visit.
                if (!ValidateConfiguration())
                {
                    u_OptionsPanel.SuspendLayout();
                    // The removed panel is still referenced by its field and can be added again
                    // later; for a type that is neither MsSQL nor Oracle the panel stays empty.
                    u_OptionsPanel.Controls.Clear();
                    if (m_DBConfig.DBConnectionType ==
                        DBConfiguration.ConnectionType.MsSQL)
                    {
                        u_OptionsPanel.Controls.Add(u_SQLAdvancedOptions);
                    }
                    else if (m_DBConfig.DBConnectionType ==
                        DBConfiguration.ConnectionType.Oracle)
                    {
                        u_OptionsPanel.Controls.Add(u_OracleAdvancedOptions);
                    }
                        
                    u_OptionsPanel.ResumeLayout(true);
                }
            }
        }

        /// <summary>
        /// True only when the options panel holds exactly one control and its type fits the
        /// connection type. For example, MsSQL with the Oracle panel showing gives false, as does
        /// an empty panel or any other connection type.
        /// </summary>
        private bool ValidateConfiguration()
        {
            if (u_OptionsPanel.Controls.Count == 1)
            {
                if (m_DBConfig.DBConnectionType ==
                   DBConfiguration.ConnectionType.MsSQL)
                    return (u_OptionsPanel.Controls[0] is
                            SQLAdvancedOptionsPage);
                
                else if (m_DBConfig.DBConnectionType ==
                   DBConfiguration.ConnectionType.Oracle)
                    return (u_OptionsPanel.Controls[0] is
                            OracleAdvancedOptionsPage);
                
            }
            return false;
        }

        /// <summary>
        /// Set focus to first control of the page.
        /// </summary>
        public override void SetPageFocus()
        {
            // At most one of the two casts succeeds, so only the visible panel gets focus; an
            // empty panel focuses nothing.
            if (u_OptionsPanel.Controls.Count == 1)
            {
                SQLAdvancedOptionsPage sqlPanel =
                    u_OptionsPanel.Controls[0] as SQLAdvancedOptionsPage;

                if (sqlPanel != null)
                    sqlPanel.FocusFirstControl();

                OracleAdvancedOptionsPage oraclePanel =
                    u_OptionsPanel.Controls[0] as OracleAdvancedOptionsPage;

                if (oraclePanel != null)
                    oraclePanel.FocusFirstControl();
            }
        }

        /// <summary>
        /// A handler is attached to both panels, so subscribers hear changes from whichever panel
        /// is shown; removing it needs the same delegate instance.
        /// </summary>
        public event EventHandler PageChanged
        {
            add
            {
                u_SQLAdvancedOptions.AnythingChanged += value;
                u_OracleAdvancedOptions.AnythingChanged += value;
            }
            remove
            {
                u_SQLAdvancedOptions.AnythingChanged -= value;
                u_OracleAdvancedOptions.AnythingChanged -= value;
            }
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            // Syncing happens only on forward navigation and only for the panel matching the
            // current type; going back skips it.
            if (navigation == EditorNavigation.Next)
            {
                if (m_DBConfig.DBConnectionType ==
                    DBConfiguration.ConnectionType.MsSQL)
                    u_SQLAdvancedOptions.SyncData();

                else if (m_DBConfig.DBConnectionType ==
                    DBConfiguration.ConnectionType.Oracle)
                    u_OracleAdvancedOptions.SyncData();
            }

            return base.PageValidate(navigation);
        }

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

        #region Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new ComponentResourceManager(typeof(AdvancedOptionsPage));
            this.u_OptionsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // u_OptionsPanel
            // 
            resources.ApplyResources(
                this.u_OptionsPanel,
                "u_OptionsPanel");
            this.u_OptionsPanel.Name = "u_OptionsPanel";            
            // 
            // AdvancedOptionsPage
            // 
            this.Controls.Add(this.u_OptionsPanel);
            this.Name = "AdvancedOptionsPage";
            this.PagePriority = 2;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The hidden panel is not a child control and would not be scaled with the page, so both
        /// panels are scaled here to keep them consistent when swapped in.
        /// </summary>
        protected override void ScaleCore(float dx, float dy)
        {
            base.ScaleCore(dx, dy);
            SizeF scaleValue = new SizeF(dx, dy);
            u_SQLAdvancedOptions.Scale(scaleValue);
            u_OracleAdvancedOptions.Scale(scaleValue);
        }
        #endregion
    }
}
