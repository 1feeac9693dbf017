/*
 * Edits the desktop shortcut settings of a client configuration: the integration mode, whether the
 * shortcut is placed and whether users may change that, a custom folder name and a folder icon
 * URL. The config constructor loads the stored values into the controls, then sets which controls
 * are enabled. Every control's change event goes to PageDataChanged, which recomputes those
 * enabled states. ValidateInput and UpdateConfiguration override base hooks: the first checks the
 * folder and icon entries, and the second writes the controls back into the configuration.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.CMI.WIExt.WIForms.PNAApplicationShortcuts {
  public class DesktopPage : BasicPropertyPage {
    private const String PAGE_ID = "WIEXT:PNASHORTCUTS:DESKTOPPAGE";

    private global::Obrotro.WI.Configuration.IPNAClientConfiguration m_Config;

    private System.Windows.Forms.RadioButton u_UseBoth;
    private System.Windows.Forms.Panel u_SettingsPanel;
    private global::Obrotro.WinFormsControls.Forms.TLabel u_displayDesc;
    private System.Windows.Forms.RadioButton u_AllowUserToPlace;
    private System.Windows.Forms.RadioButton u_PlaceNever;
    private System.Windows.Forms.RadioButton u_PlaceAlways;
    private System.Windows.Forms.CheckBox u_PlacementOverride;
    private System.Windows.Forms.CheckBox u_UseCustomIcon;
    private System.Windows.Forms.TextBox u_IconURL;
    private System.Windows.Forms.CheckBox u_UseCustomFolder;
    private System.Windows.Forms.CheckBox u_AllowUserToChooseFolder;
    private System.Windows.Forms.RadioButton u_UseApp;
    private System.Windows.Forms.RadioButton u_UseAdmin;
    private System.Windows.Forms.ComboBox u_IconURLProtocol;
    private System.Windows.Forms.TextBox u_FolderName;
    private System.Windows.Forms.GroupBox u_FolderGroup;
    private System.Windows.Forms.GroupBox u_displayGroup;
    private System.Windows.Forms.GroupBox u_ControlGroup;
    private global::Obrotro.WinFormsControls.Forms.AssistiveText u_FolderDesc;

    #region Constructors
    /// <summary>
    /// This constructor loads no data, so m_Config stays null here.
    /// </summary>
    public DesktopPage() {
      InitializeComponent();
      MaintainAccessibility();
    }

    public DesktopPage(CategoryPage parent, global::Obrotro.WI.Configuration.IPNAClientConfiguration config) :
      base(parent, PAGE_ID) {
      InitializeComponent();
      MaintainAccessibility();
      m_Config = config;
      // Population must run before UpdateControlStates, because the enabled states are derived
      // from the checked values it sets.
      PopulateFromData();
      UpdateControlStates();
    }
    #endregion

    #region Form Designer Generated Code
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(typeof(DesktopPage));
      this.u_UseBoth = new System.Windows.Forms.RadioButton();
      this.u_UseApp = new System.Windows.Forms.RadioButton();
      this.u_UseAdmin = new System.Windows.Forms.RadioButton();
      this.u_SettingsPanel = new Panel();
      this.u_FolderGroup = new System.Windows.Forms.GroupBox();
      this.u_FolderDesc = new global::Obrotro.WinFormsControls.Forms.AssistiveText();
      this.u_AllowUserToChooseFolder = new System.Windows.Forms.CheckBox();
      this.u_FolderName = new System.Windows.Forms.TextBox();
      this.u_UseCustomFolder = new System.Windows.Forms.CheckBox();
      this.u_IconURLProtocol = new System.Windows.Forms.ComboBox();
      this.u_IconURL = new System.Windows.Forms.TextBox();
      this.u_UseCustomIcon = new System.Windows.Forms.CheckBox();
      this.u_displayGroup = new System.Windows.Forms.GroupBox();
      this.u_displayDesc = new global::Obrotro.WinFormsControls.Forms.TLabel();
      this.u_PlacementOverride = new System.Windows.Forms.CheckBox();
      this.u_PlaceAlways = new System.Windows.Forms.RadioButton();
      this.u_PlaceNever = new System.Windows.Forms.RadioButton();
      this.u_AllowUserToPlace = new System.Windows.Forms.RadioButton();
      this.u_ControlGroup = new System.Windows.Forms.GroupBox();
      this.u_SettingsPanel.SuspendLayout();
      this.u_FolderGroup.SuspendLayout();
      this.u_displayGroup.SuspendLayout();
      this.u_ControlGroup.SuspendLayout();
      this.SuspendLayout();
      // 
      // u_UseBoth
      // 
      resources.ApplyResources(this.u_UseBoth, "u_UseBoth");
      this.u_UseBoth.Name = "u_UseBoth";
      this.u_UseBoth.TabStop = true;
      this.u_UseBoth.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_UseApp
      // 
      resources.ApplyResources(this.u_UseApp, "u_UseApp");
      this.u_UseApp.Name = "u_UseApp";
      this.u_UseApp.TabStop = true;
      this.u_UseApp.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_UseAdmin
      // 
      this.u_UseAdmin.Checked = true;
      resources.ApplyResources(this.u_UseAdmin, "u_UseAdmin");
      this.u_UseAdmin.Name = "u_UseAdmin";
      this.u_UseAdmin.TabStop = true;
      this.u_UseAdmin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_SettingsPanel
      // 
      this.u_SettingsPanel.Controls.Add(this.u_FolderGroup);
      this.u_SettingsPanel.Controls.Add(this.u_displayGroup);
      this.u_SettingsPanel.Controls.Add(this.u_ControlGroup);
      resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
      this.u_SettingsPanel.Name = "u_SettingsPanel";
      // 
      // u_FolderGroup
      // 
      resources.ApplyResources(this.u_FolderGroup, "u_FolderGroup");
      this.u_FolderGroup.Controls.Add(this.u_FolderDesc);
      this.u_FolderGroup.Controls.Add(this.u_AllowUserToChooseFolder);
      this.u_FolderGroup.Controls.Add(this.u_FolderName);
      this.u_FolderGroup.Controls.Add(this.u_UseCustomFolder);
      this.u_FolderGroup.Controls.Add(this.u_IconURLProtocol);
      this.u_FolderGroup.Controls.Add(this.u_IconURL);
      this.u_FolderGroup.Controls.Add(this.u_UseCustomIcon);
      this.u_FolderGroup.Name = "u_FolderGroup";
      this.u_FolderGroup.TabStop = false;
      // 
      // u_FolderDesc
      // 
      resources.ApplyResources(this.u_FolderDesc, "u_FolderDesc");
      this.u_FolderDesc.Name = "u_FolderDesc";
      // 
      // u_AllowUserToChooseFolder
      // 
      resources.ApplyResources(this.u_AllowUserToChooseFolder, "u_AllowUserToChooseFolder");
      this.u_AllowUserToChooseFolder.Name = "u_AllowUserToChooseFolder";
      this.u_AllowUserToChooseFolder.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_FolderName
      // 
      resources.ApplyResources(this.u_FolderName, "u_FolderName");
      this.u_FolderName.Name = "u_FolderName";
      this.u_FolderName.TextChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_UseCustomFolder
      // 
      resources.ApplyResources(this.u_UseCustomFolder, "u_UseCustomFolder");
      this.u_UseCustomFolder.Name = "u_UseCustomFolder";
      this.u_UseCustomFolder.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_IconURLProtocol
      // 
      this.u_IconURLProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.u_IconURLProtocol, "u_IconURLProtocol");
      this.u_IconURLProtocol.Items.AddRange(new object[] {
            resources.GetString("u_IconURLProtocol.Items"),
            resources.GetString("u_IconURLProtocol.Items1"),
            resources.GetString("u_IconURLProtocol.Items2")});
      this.u_IconURLProtocol.Name = "u_IconURLProtocol";
      this.u_IconURLProtocol.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_IconURL
      // 
      resources.ApplyResources(this.u_IconURL, "u_IconURL");
      this.u_IconURL.Name = "u_IconURL";
      this.u_IconURL.TextChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_UseCustomIcon
      // 
      resources.ApplyResources(this.u_UseCustomIcon, "u_UseCustomIcon");
      this.u_UseCustomIcon.Name = "u_UseCustomIcon";
      this.u_UseCustomIcon.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_displayGroup
      // 
      resources.ApplyResources(this.u_displayGroup, "u_displayGroup");
      this.u_displayGroup.Controls.Add(this.u_displayDesc);
      this.u_displayGroup.Controls.Add(this.u_PlacementOverride);
      this.u_displayGroup.Controls.Add(this.u_PlaceAlways);
      this.u_displayGroup.Controls.Add(this.u_PlaceNever);
      this.u_displayGroup.Controls.Add(this.u_AllowUserToPlace);
      this.u_displayGroup.Name = "u_displayGroup";
      this.u_displayGroup.TabStop = false;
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
      this.u_PlaceNever.TabStop = true;
      this.u_PlaceNever.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_AllowUserToPlace
      // 
      resources.ApplyResources(this.u_AllowUserToPlace, "u_AllowUserToPlace");
      this.u_AllowUserToPlace.Name = "u_AllowUserToPlace";
      this.u_AllowUserToPlace.TabStop = true;
      this.u_AllowUserToPlace.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_ControlGroup
      // 
      resources.ApplyResources(this.u_ControlGroup, "u_ControlGroup");
      this.u_ControlGroup.Controls.Add(this.u_UseAdmin);
      this.u_ControlGroup.Controls.Add(this.u_UseApp);
      this.u_ControlGroup.Controls.Add(this.u_UseBoth);
      this.u_ControlGroup.Name = "u_ControlGroup";
      this.u_ControlGroup.TabStop = false;
      // 
      // DesktopPage
      // 
      this.Controls.Add(this.u_SettingsPanel);
      this.Name = "DesktopPage";
      resources.ApplyResources(this, "$this");
      base.PagePriority = 20;
      this.u_SettingsPanel.ResumeLayout(false);
      this.u_FolderGroup.ResumeLayout(false);
      this.u_FolderGroup.PerformLayout();
      this.u_displayGroup.ResumeLayout(false);
      this.u_ControlGroup.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// The folder and icon text fields have no label of their own, so they take the trimmed text of
    /// the checkbox that enables them.
    /// </summary>
    private void MaintainAccessibility() {
      this.u_FolderName.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_UseCustomFolder.Text);
      this.u_IconURLProtocol.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_UseCustomIcon.Text);
      this.u_IconURL.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_UseCustomIcon.Text);
    }
    #endregion

    #region Form Element Data

    private void PopulateFromData() {
      IDesktopIntegration di = m_Config.DIConfig;
      IDesktop config = m_Config.ShortcutDisplayConfig.DesktopConfig;

      // Each radio is set from an equality test, so a mode matching none of the three leaves all
      // three unchecked, and UpdateConfiguration would then write Published.
      DesktopIntegrationOptions mode = di.Desktop;
      this.u_UseAdmin.Checked = (mode == DesktopIntegrationOptions.Published);
      this.u_UseApp.Checked = (mode == DesktopIntegrationOptions.Personal);
      this.u_UseBoth.Checked = (mode == DesktopIntegrationOptions.Both);

      IUserSettableBoolean enabled = config.Enabled;
      bool modifiable = enabled.Modifiable;
      bool status = enabled.Value;
      // Locked true gives Always, locked false gives Never, and modifiable gives AllowUserToPlace
      // with the override box holding the stored value. For example, Value true with Modifiable
      // true checks AllowUserToPlace and PlacementOverride.
      u_PlaceAlways.Checked = (status && !modifiable);
      u_PlaceNever.Checked = (!status && !modifiable);
      u_AllowUserToPlace.Checked = modifiable;
      u_PlacementOverride.Checked = (!status) ? false : modifiable;

      IUserSettableString folderName = config.FolderName;
      bool folderModifiable = folderName.Modifiable;
      String folderText = folderName.Value;
      u_AllowUserToChooseFolder.Checked = folderModifiable;
      // Concatenating with "" turns a null folder name into an empty string, so the length test
      // below cannot fail on null.
      u_FolderName.Text = "" + folderText;
      u_UseCustomFolder.Checked = (u_FolderName.Text.Length > 0);

      // now grope the url
      this.u_IconURLProtocol.Items.Clear();
      this.u_IconURLProtocol.Items.Add(URLProtocol.Http);
      this.u_IconURLProtocol.Items.Add(URLProtocol.Https);
      this.u_IconURLProtocol.Items.Add(URLProtocol.Relative);
      // Http with empty text is the default; if the stored URL is empty and not relative, it stays
      // that way and the icon box is left unchecked.
      this.u_IconURLProtocol.SelectedItem = URLProtocol.Http;
      this.u_IconURL.Text = "";

      IRedirectableURL url = config.FolderIconLocation;
      bool isRelative = url.IsRelative;
      if (isRelative) {
        this.u_IconURLProtocol.SelectedItem = URLProtocol.Relative;
        this.u_IconURL.Text = url.FileName;
      } else {
        String urlText = url.FullUrl;
        if (!UIStringsHelper.IsTrimmedEmpty(urlText)) {
          // Any non-relative URL that does not start with the Https string is treated as Http. The
          // length of the chosen protocol's string is then cut from the front, so only the
          // remainder is shown.
          if (urlText.StartsWith(URLProtocol.Https.ToString()))
            this.u_IconURLProtocol.SelectedItem = URLProtocol.Https;
          else
            this.u_IconURLProtocol.SelectedItem = URLProtocol.Http;
          int protocolLength = this.u_IconURLProtocol.SelectedItem.ToString().Length;
          this.u_IconURL.Text = urlText.Substring(protocolLength);
        }
      }
      this.u_UseCustomIcon.Checked = (u_IconURL.Text.Length > 0);
    }

    private void UpdateControlStates() {
      // The folder and display groups are enabled only for the Published or Both modes. Inside
      // them, each text entry is enabled only by its own checkbox.
      bool enable = u_UseAdmin.Checked || u_UseBoth.Checked;
      u_FolderGroup.Enabled = enable;
      UIControlsHelper.UpdateEnabledState(u_FolderDesc, enable);
      UIControlsHelper.UpdateEnabledState(u_displayDesc, enable);
      u_displayGroup.Enabled = enable;
      u_PlacementOverride.Enabled = u_AllowUserToPlace.Checked;
      u_IconURLProtocol.Enabled = u_UseCustomIcon.Checked;
      u_IconURL.Enabled = u_UseCustomIcon.Checked;
      u_FolderName.Enabled = u_UseCustomFolder.Checked;
    }

    protected override void UpdateConfiguration() {
      IDesktopIntegration nativeConfig = m_Config.DIConfig;
      IDesktop config = m_Config.ShortcutDisplayConfig.DesktopConfig;

      // update the desktop integration mode
      if (u_UseApp.Checked)
        nativeConfig.Desktop = DesktopIntegrationOptions.Personal;
      else if (u_UseBoth.Checked)
        nativeConfig.Desktop = DesktopIntegrationOptions.Both;
      else
        nativeConfig.Desktop = DesktopIntegrationOptions.Published;

      // update the rest
      IUserSettableBoolean enabled = config.Enabled;
      // When users may not choose, the stored value comes from PlaceAlways and ForceDefault is
      // set. Otherwise PlacementOverride supplies the default that users can change.
      bool locked = !u_AllowUserToPlace.Checked;
      enabled.Modifiable = !locked;
      enabled.ForceDefault = locked;
      enabled.Value = (locked) ? u_PlaceAlways.Checked : u_PlacementOverride.Checked;

      IUserSettableString folderName = config.FolderName;
      bool modifiable = u_AllowUserToChooseFolder.Checked;
      // An unchecked custom folder stores an empty name; a checked one stores the trimmed text.
      folderName.Value = (u_UseCustomFolder.Checked) ? u_FolderName.Text.Trim() : "";
      folderName.Modifiable = modifiable;
      folderName.ForceDefault = !modifiable;

      IRedirectableURL url = config.FolderIconLocation;
      if (u_UseCustomIcon.Checked && u_IconURL.Text.Length > 0) {
        // The object cast makes this a reference comparison. It matches because PopulateFromData
        // adds these same URLProtocol instances as the items.
        if (u_IconURLProtocol.SelectedItem == (object)URLProtocol.Relative) {
          url.FileName = u_IconURL.Text;
        } else {
          // Text that already begins with a protocol string is stored unchanged. Otherwise the
          // selected protocol is prefixed, so Https with "host/i.ico" stores the Https string
          // followed by "host/i.ico".
          if (u_IconURL.Text.StartsWith(URLProtocol.Http.ToString()) ||
              u_IconURL.Text.StartsWith(URLProtocol.Https.ToString())) {
            url.FullUrl = u_IconURL.Text;
          } else {
            String protocol = u_IconURLProtocol.SelectedItem.ToString();
            url.FullUrl = protocol + u_IconURL.Text;
          }
        }
      } else {
        // An unchecked icon box, or an empty one, clears the stored URL.
        url.FullUrl = "";
      }
    }
    #endregion

    #region Validation
    /// <summary>
    /// Checks run only while the folder and display groups are enabled. A folder error still lets
    /// the empty-icon check run, but the later icon checks are skipped.
    /// </summary>
    protected override bool ValidateInput() {
      bool isValid = true;

      if (u_UseAdmin.Checked || u_UseBoth.Checked) {
        // verify the folder values
        if (u_UseCustomFolder.Checked) {
          if (UIStringsHelper.IsTrimmedEmpty(u_FolderName.Text)) {
            MessageBoxHelper.WarningBox("$PNAAppShortcut_DesktopFolderNameRequired");
            isValid = false;
          } else if (!Validator.IsValidPath(u_FolderName.Text)) {
            MessageBoxHelper.WarningBox("$PNAAppShortcut_InvalidPath");
            isValid = false;
          }
        }
        // verify the icon value, the rest we'll just trim/ignore
        if (u_UseCustomIcon.Checked) {
          String url = u_IconURL.Text.Trim();
          if (UIStringsHelper.IsTrimmedEmpty(url)) {
            MessageBoxHelper.WarningBox("$PNAAppShortcut_DesktopIconURLRequired");
            isValid = false;
          }
          // A "://" after the first character marks the URL as absolute. It is then rejected if
          // Relative is selected or if it does not begin with the selected protocol's string.
          if (isValid && url.IndexOf("://") > 0) {
            URLProtocol sel = (URLProtocol)u_IconURLProtocol.SelectedItem;
            if ((object)sel == (object)URLProtocol.Relative) {
              MessageBoxHelper.WarningBox("$PNAAppShortcut_InvalidDesktopIconURL");
              isValid = false;
            } else if (!url.StartsWith(sel.ToString())) {
              MessageBoxHelper.WarningBox("$PNAAppShortcut_InvalidDesktopIconURL");
              isValid = false;
            }
          }
          // The URL is checked as an absolute URI when it contains "://" and as a relative one
          // otherwise, so "icons/a.ico" passes as relative.
          if (isValid && !Uri.IsWellFormedUriString(url, (url.IndexOf("://") > 0) ? UriKind.Absolute : UriKind.Relative)) {
            MessageBoxHelper.WarningBox("$PNAAppShortcut_InvalidDesktopIconURL");
            isValid = false;
          }
        }
      }

      return isValid;
    }
    #endregion

    #region Event handling
    /// <summary>
    /// Runs the base handling first, then recomputes the enabled states from the new control
    /// values.
    /// </summary>
    protected override void PageDataChanged(object sender, EventArgs e) {
      base.PageDataChanged(sender, e);
      UpdateControlStates();
    }
    #endregion
  }
}
