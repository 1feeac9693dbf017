/*
 * Property page that edits one user-settable flag of a system tray configuration: whether the tray
 * display is on and whether users may change it. The runtime constructor loads the flag's Value
 * and Modifiable into two checkboxes. UpdateConfiguration writes them back and sets ForceDefault
 * to the inverse of Modifiable. Both checkboxes route their changes through PageDataChanged to the
 * base page.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.UI;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.PNAApplicationShortcuts
{
    /// <summary>
    /// Class defining the property control for setting System Tray placement 
    /// policies. 
    /// </summary>
    public class SystemTrayPage : BasicPropertyPage
    {
        private const string PAGE_ID = "WIEXT:PNASHORTCUTS:SYSTEMTRAYPAGE";
        private ISystemTray m_Config = null;
        private System.Windows.Forms.CheckBox u_DisplayInSyssTray;
        private System.Windows.Forms.CheckBox u_PlacementOverride;

        public SystemTrayPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Construct type for this page, System Tray.
        /// </summary>
        public SystemTrayPage(CategoryPage parent, ISystemTray config)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();
            // The config is stored before PopulateFromData reads its Enabled flag; the
            // parameterless constructor leaves it null.
            m_Config = config;
            PopulateFromData();
        }

        #region Overridden methods
        protected override bool ValidateInput()
        {
            // Every combination of the two checkboxes is accepted.
            return true;
        }

        protected override void UpdateConfiguration()
        {
            IUserSettableBoolean u_DisplayInTray = m_Config.Enabled;
            u_DisplayInTray.Value = this.u_DisplayInSyssTray.Checked;
            u_DisplayInTray.Modifiable = this.u_PlacementOverride.Checked;
            // When users may not modify the flag, it is written with ForceDefault set.
            u_DisplayInTray.ForceDefault = !u_PlacementOverride.Checked;
        }
        #endregion

        #region Private methods

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager
                resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemTrayPage));
            this.u_DisplayInSyssTray = new System.Windows.Forms.CheckBox();
            this.u_PlacementOverride = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // u_DisplayInSyssTray
            // 
            this.u_DisplayInSyssTray.Checked = true;
            this.u_DisplayInSyssTray.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_DisplayInSyssTray, "u_DisplayInSyssTray");
            this.u_DisplayInSyssTray.Name = "u_DisplayInSyssTray";
            this.u_DisplayInSyssTray.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PlacementOverride
            // 
            resources.ApplyResources(this.u_PlacementOverride, "u_PlacementOverride");
            this.u_PlacementOverride.Name = "u_PlacementOverride";
            this.u_PlacementOverride.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // SystemTrayPage
            // 
            this.Controls.Add(this.u_DisplayInSyssTray);
            this.Controls.Add(this.u_PlacementOverride);
            this.Name = "SystemTrayPage";
            this.PagePriority = 40;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Function that populates the GUI controls with the information
        /// from the configuration data object associated with this page. 
        /// </summary>
        private void PopulateFromData()
        {
            IUserSettableBoolean u_FromToStartMenu = m_Config.Enabled;
            // Overrides the designer default, which starts the display checkbox checked.
            u_DisplayInSyssTray.Checked = u_FromToStartMenu.Value;
            u_PlacementOverride.Checked = u_FromToStartMenu.Modifiable;
        }
        
        private void UpdateControlsState()
        {
        }

        #endregion
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            base.PageDataChanged(sender, e);
            UpdateControlsState();
        }
    }
}
