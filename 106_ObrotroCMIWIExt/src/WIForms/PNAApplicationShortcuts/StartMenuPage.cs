/*
 * Property page that edits Start Menu placement for a PNA client configuration. It covers which
 * start menu is used, whether shortcuts are placed there, whether users may change that, and an
 * optional submenu folder name. The runtime constructor fills the controls from the configuration
 * with PopulateFromData and then sets their enabled states. Every control's change event goes
 * through PageDataChanged, which passes it to the base page and refreshes those states. Before
 * saving, ValidateInput checks the folder name, and UpdateConfiguration maps the radio buttons and
 * checkboxes back onto the desktop integration and start menu settings.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.UI;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.PNAApplicationShortcuts
{
    /// <summary>
    /// Class defining the property control for setting Start Menu placement and 
    /// naming policies. 
    /// </summary>
    public class StartMenuPage : BasicPropertyPage
    {
        /// <summary>
        /// Identifier passed to the base page by the runtime constructor.
        /// </summary>
        private const string PAGE_ID = "WIEXT:PNASHORTCUTS:STARTMENUPAGE";
        private IPNAClientConfiguration     m_Config = null;
        private System.Windows.Forms.RadioButton u_UseBoth;
        private Obrotro.WinFormsControls.Forms.TLabel u_displayDesc;
        private System.Windows.Forms.RadioButton u_AllowUserToPlace;
        private System.Windows.Forms.RadioButton u_PlaceNever;
        private System.Windows.Forms.RadioButton u_PlaceAlways;
        private System.Windows.Forms.CheckBox u_PlacementOverride;
        private System.Windows.Forms.CheckBox u_UserSpecifiedSubmenu;
        private System.Windows.Forms.TextBox u_FolderName;
        private System.Windows.Forms.CheckBox u_StartMenuFolderCb;
        private System.Windows.Forms.Panel u_SettingsPanel;
        private System.Windows.Forms.RadioButton u_UseAdmin;
        private System.Windows.Forms.RadioButton u_UseApp;
        private System.Windows.Forms.GroupBox u_ControlGroup;
        private System.Windows.Forms.GroupBox u_DisplayGroup;
        private System.Windows.Forms.GroupBox u_LocationGroup;

        /// <summary>
        /// Parameterless constructor for GUI put-together in the form designer. 
        /// Should not be sufficient for runtime construction.
        /// </summary>
        public StartMenuPage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Construct type for this page, Start Menu.
        /// </summary>
        /// <param name="parent">The Category, or parent, of this page</param>
        public StartMenuPage(CategoryPage parent, IPNAClientConfiguration config)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();
            MaintainAccessibility();
            // The config must be stored before PopulateFromData reads it. UpdateControlsState runs
            // afterwards so enabled states match the loaded values even where no change event
            // fired.
            m_Config = config;
            PopulateFromData();
            UpdateControlsState();
        }

        #region Overridden methods

        protected override bool ValidateInput()
        {
            bool retVal = true;
            // The folder name is checked only when a submenu folder is requested and the admin
            // start menu is in use (Admin or Both). With the application start menu alone, any
            // text is accepted.
            if ( u_StartMenuFolderCb.Checked == true )
            {
                if ( u_UseAdmin.Checked == true || u_UseBoth.Checked == true )
                {
                    // Whitespace-only text counts as empty; otherwise the text must pass
                    // Validator.IsValidPath. Each failure shows its own warning and returns false.
                    if (UIStringsHelper.IsTrimmedEmpty(u_FolderName.Text))
                    {
                        MessageBoxHelper.WarningBox("$PNAAppShortcut_StartSubmenuNameRequired");
                        retVal = false;
                    }
                    else if (Validator.IsValidPath(u_FolderName.Text) == false)
                    {
                        MessageBoxHelper.WarningBox("$PNAAppShortcut_InvalidPath");
                        retVal = false;
                    }
                }
            }
            return retVal;
        }

        protected override void UpdateConfiguration()
        {
            IDesktopIntegration desktopIntegration =
                m_Config.DIConfig;
            IStartMenu startMenuConfig =
                m_Config.ShortcutDisplayConfig.MenuConfig;

            // The final branch maps Admin to AdminStartMenu, and also the case where neither App
            // nor Both is checked.
            if (u_UseApp.Checked)
            {
                desktopIntegration.StartMenu = DesktopIntegrationOptions.ApplicationStartMenu;
            }
            else if (u_UseBoth.Checked)
            {
                desktopIntegration.StartMenu = DesktopIntegrationOptions.Both;
            }
            else
            {
                desktopIntegration.StartMenu = DesktopIntegrationOptions.AdminStartMenu;
            }

            IUserSettableBoolean u_startMenuEnabled = startMenuConfig.Enabled;
            bool isModifiable = u_AllowUserToPlace.Checked;
            u_startMenuEnabled.Modifiable = isModifiable;
            u_startMenuEnabled.ForceDefault      = !isModifiable;
            // With user placement allowed, the value comes from the override checkbox; otherwise
            // it is true for "always" and false for "never". Example: PlaceNever checked gives
            // Modifiable false, ForceDefault true, Value false.
            u_startMenuEnabled.Value              = isModifiable ? u_PlacementOverride.Checked : u_PlaceAlways.Checked;

            IUserSettableString u_startMenuFolder = startMenuConfig.FolderName;
            bool folderNameUserDef = u_UserSpecifiedSubmenu.Checked;
            // An unchecked folder box stores an empty name, which PopulateFromData reads back as
            // no folder. A checked box stores the trimmed text.
            u_startMenuFolder.Value = (u_StartMenuFolderCb.Checked == true) ? u_FolderName.Text.Trim() : "";
            u_startMenuFolder.Modifiable =  folderNameUserDef;
            u_startMenuFolder.ForceDefault = !folderNameUserDef;
        }
        #endregion

        #region Private methods

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources
                 = new System.ComponentModel.ComponentResourceManager(typeof(StartMenuPage));
            this.u_SettingsPanel = new System.Windows.Forms.Panel();
            this.u_ControlGroup = new System.Windows.Forms.GroupBox();
            this.u_UseBoth = new System.Windows.Forms.RadioButton();
            this.u_UseAdmin = new System.Windows.Forms.RadioButton();
            this.u_UseApp = new System.Windows.Forms.RadioButton();
            this.u_LocationGroup = new System.Windows.Forms.GroupBox();
            this.u_StartMenuFolderCb = new System.Windows.Forms.CheckBox();
            this.u_FolderName = new System.Windows.Forms.TextBox();
            this.u_UserSpecifiedSubmenu = new System.Windows.Forms.CheckBox();
            this.u_DisplayGroup = new System.Windows.Forms.GroupBox();
            this.u_displayDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_PlacementOverride = new System.Windows.Forms.CheckBox();
            this.u_PlaceAlways = new System.Windows.Forms.RadioButton();
            this.u_PlaceNever = new System.Windows.Forms.RadioButton();
            this.u_AllowUserToPlace = new System.Windows.Forms.RadioButton();
            this.u_SettingsPanel.SuspendLayout();
            this.u_ControlGroup.SuspendLayout();
            this.u_LocationGroup.SuspendLayout();
            this.u_DisplayGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_SettingsPanel
            // 
            this.u_SettingsPanel.Controls.Add(this.u_ControlGroup);
            this.u_SettingsPanel.Controls.Add(this.u_LocationGroup);
            this.u_SettingsPanel.Controls.Add(this.u_DisplayGroup);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            // 
            // u_ControlGroup
            // 
            resources.ApplyResources(this.u_ControlGroup, "u_ControlGroup");
            this.u_ControlGroup.Controls.Add(this.u_UseBoth);
            this.u_ControlGroup.Controls.Add(this.u_UseAdmin);
            this.u_ControlGroup.Controls.Add(this.u_UseApp);
            this.u_ControlGroup.Name = "u_ControlGroup";
            this.u_ControlGroup.TabStop = false;
            // 
            // u_UseBoth
            // 
            resources.ApplyResources(this.u_UseBoth, "u_UseBoth");
            this.u_UseBoth.Name = "u_UseBoth";
            this.u_UseBoth.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_UseAdmin
            // 
            this.u_UseAdmin.Checked = true;
            resources.ApplyResources(this.u_UseAdmin, "u_UseAdmin");
            this.u_UseAdmin.Name = "u_UseAdmin";
            this.u_UseAdmin.TabStop = true;
            this.u_UseAdmin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_UseApp
            // 
            resources.ApplyResources(this.u_UseApp, "u_UseApp");
            this.u_UseApp.Name = "u_UseApp";
            this.u_UseApp.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_LocationGroup
            // 
            resources.ApplyResources(this.u_LocationGroup, "u_LocationGroup");
            this.u_LocationGroup.Controls.Add(this.u_StartMenuFolderCb);
            this.u_LocationGroup.Controls.Add(this.u_FolderName);
            this.u_LocationGroup.Controls.Add(this.u_UserSpecifiedSubmenu);
            this.u_LocationGroup.Name = "u_LocationGroup";
            this.u_LocationGroup.TabStop = false;
            // 
            // u_StartMenuFolderCb
            // 
            resources.ApplyResources(this.u_StartMenuFolderCb, "u_StartMenuFolderCb");
            this.u_StartMenuFolderCb.Name = "u_StartMenuFolderCb";
            this.u_StartMenuFolderCb.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_FolderName
            // 
            resources.ApplyResources(this.u_FolderName, "u_FolderName");
            this.u_FolderName.Name = "u_FolderName";
            this.u_FolderName.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_UserSpecifiedSubmenu
            // 
            resources.ApplyResources(this.u_UserSpecifiedSubmenu, "u_UserSpecifiedSubmenu");
            this.u_UserSpecifiedSubmenu.Name = "u_UserSpecifiedSubmenu";
            this.u_UserSpecifiedSubmenu.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_DisplayGroup
            // 
            resources.ApplyResources(this.u_DisplayGroup, "u_DisplayGroup");
            this.u_DisplayGroup.Controls.Add(this.u_displayDesc);
            this.u_DisplayGroup.Controls.Add(this.u_PlacementOverride);
            this.u_DisplayGroup.Controls.Add(this.u_PlaceAlways);
            this.u_DisplayGroup.Controls.Add(this.u_PlaceNever);
            this.u_DisplayGroup.Controls.Add(this.u_AllowUserToPlace);
            this.u_DisplayGroup.Name = "u_DisplayGroup";
            this.u_DisplayGroup.TabStop = false;
            // 
            // u_displayDesc
            // 
            this.u_displayDesc.AccessibleName = null;
            this.u_displayDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_displayDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_displayDesc, "u_displayDesc");
            this.u_displayDesc.Name = "u_displayDesc";
            this.u_displayDesc.TruncatedToolTipText = null;
            this.u_displayDesc.UnTruncatedToolTipText = null;
            // 
            // u_PlacementOverride
            // 
            resources.ApplyResources(this.u_PlacementOverride, "u_PlacementOverride");
            this.u_PlacementOverride.Name = "u_PlacementOverride";
            this.u_PlacementOverride.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PlaceAlways
            // 
            this.u_PlaceAlways.Checked = true;
            resources.ApplyResources(this.u_PlaceAlways, "u_PlaceAlways");
            this.u_PlaceAlways.Name = "u_PlaceAlways";
            this.u_PlaceAlways.TabStop = true;
            this.u_PlaceAlways.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PlaceNever
            // 
            resources.ApplyResources(this.u_PlaceNever, "u_PlaceNever");
            this.u_PlaceNever.Name = "u_PlaceNever";
            this.u_PlaceNever.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AllowUserToPlace
            // 
            resources.ApplyResources(this.u_AllowUserToPlace, "u_AllowUserToPlace");
            this.u_AllowUserToPlace.Name = "u_AllowUserToPlace";
            this.u_AllowUserToPlace.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // StartMenuPage
            // 
            this.Controls.Add(this.u_SettingsPanel);
            this.Name = "StartMenuPage";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 10;
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.ItemEditor;
            this.u_SettingsPanel.ResumeLayout(false);
            this.u_ControlGroup.ResumeLayout(false);
            this.u_LocationGroup.ResumeLayout(false);
            this.u_LocationGroup.PerformLayout();
            this.u_DisplayGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void MaintainAccessibility()
        {
            u_FolderName.AccessibleName  = UIStringsHelper.TrimAccessibleName(u_StartMenuFolderCb.Text);
        }

        /// <summary>
        /// Function that populates the GUI controls with the information
        /// from the configuration data object associated with this page. 
        /// </summary>
        private void PopulateFromData() 
        {
            IDesktopIntegration desktopIntegration =
                m_Config.DIConfig;
            IStartMenu startMenu = 
                m_Config.ShortcutDisplayConfig.MenuConfig;

            DesktopIntegrationOptions menuOption = desktopIntegration.StartMenu;
            // Each radio is set from a comparison with the stored option, so the one that matches
            // it ends up checked.
            u_UseAdmin.Checked      = (menuOption == DesktopIntegrationOptions.AdminStartMenu);
            u_UseApp.Checked        = (menuOption == DesktopIntegrationOptions.ApplicationStartMenu);
            u_UseBoth.Checked       = (menuOption == DesktopIntegrationOptions.Both);

            IUserSettableBoolean u_startMenuEnabled = startMenu.Enabled;
            bool isModifiable = u_startMenuEnabled.Modifiable;
            bool value = u_startMenuEnabled.Value;
            // The Value and Modifiable pair selects one placement radio. Not modifiable picks
            // Always or Never by value; modifiable picks AllowUserToPlace, and the override
            // checkbox then carries the value.
            u_PlaceAlways.Checked           = ( value && !isModifiable );
            u_PlaceNever.Checked            = ( !value  && !isModifiable );
            u_AllowUserToPlace.Checked      = isModifiable;
            u_PlacementOverride.Checked     = ( value  && isModifiable );

            IUserSettableString u_startMenuFolder = startMenu.FolderName;
            // Value must be non-null here. A non-empty name checks the folder box and fills the
            // text; an empty one leaves both at their designer defaults.
            if (u_startMenuFolder.Value.Length > 0)
            {
                u_StartMenuFolderCb.Checked = true;
                u_FolderName.Text = u_startMenuFolder.Value;
            }
            u_UserSpecifiedSubmenu.Checked = u_startMenuFolder.Modifiable;
        }

        private void UpdateControlsState() 
        {
            // Display and location settings only apply with the admin start menu, so both group
            // boxes are disabled when only the application start menu is chosen.
            bool adminStartMenuEnabled = u_UseAdmin.Checked || u_UseBoth.Checked;
            // Enable / disable display and location group boxes based on checked state of control type groupbox
            u_DisplayGroup.Enabled = adminStartMenuEnabled;
            // The description label's enabled appearance is updated through UIControlsHelper
            // rather than by setting Enabled directly.
            UIControlsHelper.UpdateEnabledState(u_displayDesc, adminStartMenuEnabled);

            u_LocationGroup.Enabled = adminStartMenuEnabled;

            // The override checkbox follows AllowUserToPlace, and the folder text box follows the
            // folder checkbox.
            u_PlacementOverride.Enabled     = u_AllowUserToPlace.Checked;
            u_FolderName.Enabled            = u_StartMenuFolderCb.Checked;
        }
        #endregion

        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            // The base handler runs first; then enabled states are recomputed for the new control
            // values.
            base.PageDataChanged(sender, e);
            UpdateControlsState();
        }
    }
}
