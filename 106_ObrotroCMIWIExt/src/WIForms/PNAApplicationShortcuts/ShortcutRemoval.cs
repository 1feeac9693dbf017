/*
 * Edits when PNA shortcuts are removed: whether removal happens at all, on exit or on logoff,
 * whether user shortcuts are removed as well, and a subfolder depth from 0 to 255. The config
 * constructor copies the settings into the controls, then sets their enabled states. Control
 * changes, including each keypress in the depth box, go through PageDataChanged to refresh those
 * states. UpdateConfiguration writes the values back, and ValidateInput accepts every input.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.CMI.WIExt.WIForms.PNAApplicationShortcuts {
  public class ShortcutRemoval : BasicPropertyPage {
    private const String PAGE_ID = "WIEXT:PNASHORTCUTS:SHORTCUTREMOVALPAGE";

    private IShortcutRemoval m_Config;

    private System.Windows.Forms.CheckBox u_RemovePNAShortcuts;
    private System.Windows.Forms.GroupBox u_settingsGroup;
    private System.Windows.Forms.RadioButton u_PNAOnly;
    private Obrotro.WinFormsControls.Forms.TLabel u_WhatLabel;
    private System.Windows.Forms.RadioButton u_PNAAndUser;
    private System.Windows.Forms.Label u_SubfolderDepth;
    private System.Windows.Forms.RadioButton u_OnExit;
    private System.Windows.Forms.NumericUpDown u_FolderDepth;
    private Obrotro.WinFormsControls.Forms.TLabel u_FolderDepthAssistiveLabel;
    private System.Windows.Forms.RadioButton u_OnLogoff;
    private Obrotro.WinFormsControls.Forms.TLabel u_WhenLabel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_RemovalShortcutInfo;

    #region Constructors
    public ShortcutRemoval() {
      InitializeComponent();
      MaintainAccessibility();
    }

    /// <summary>
    /// Unlike DesktopPage, this constructor passes no parent category to the base.
    /// </summary>
    public ShortcutRemoval(IShortcutRemoval config)
      : base(PAGE_ID) {
      InitializeComponent();
      MaintainAccessibility();
      m_Config = config;
      PopulateFromData();
      UpdateControlsState();
    }
    #endregion

    #region Form Components and Layout
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(typeof(ShortcutRemoval));
      this.u_RemovePNAShortcuts = new System.Windows.Forms.CheckBox();
      this.u_settingsGroup = new System.Windows.Forms.GroupBox();
      this.panel2 = new Panel();
      this.u_PNAOnly = new System.Windows.Forms.RadioButton();
      this.u_PNAAndUser = new System.Windows.Forms.RadioButton();
      this.panel1 = new Panel();
      this.u_OnExit = new System.Windows.Forms.RadioButton();
      this.u_OnLogoff = new System.Windows.Forms.RadioButton();
      this.u_WhatLabel = new Obrotro.WinFormsControls.Forms.TLabel();
      this.u_SubfolderDepth = new System.Windows.Forms.Label();
      this.u_FolderDepth = new System.Windows.Forms.NumericUpDown();
      this.u_FolderDepthAssistiveLabel = new Obrotro.WinFormsControls.Forms.TLabel();
      this.u_WhenLabel = new Obrotro.WinFormsControls.Forms.TLabel();
      this.u_RemovalShortcutInfo = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
      this.u_settingsGroup.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.u_FolderDepth)).BeginInit();
      this.SuspendLayout();
      // 
      // u_RemovePNAShortcuts
      // 
      resources.ApplyResources(this.u_RemovePNAShortcuts, "u_RemovePNAShortcuts");
      this.u_RemovePNAShortcuts.Checked = true;
      this.u_RemovePNAShortcuts.CheckState = System.Windows.Forms.CheckState.Checked;
      this.u_RemovePNAShortcuts.Name = "u_RemovePNAShortcuts";
      this.u_RemovePNAShortcuts.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_settingsGroup
      // 
      resources.ApplyResources(this.u_settingsGroup, "u_settingsGroup");
      this.u_settingsGroup.Controls.Add(this.panel2);
      this.u_settingsGroup.Controls.Add(this.panel1);
      this.u_settingsGroup.Controls.Add(this.u_WhatLabel);
      this.u_settingsGroup.Controls.Add(this.u_SubfolderDepth);
      this.u_settingsGroup.Controls.Add(this.u_FolderDepth);
      this.u_settingsGroup.Controls.Add(this.u_FolderDepthAssistiveLabel);
      this.u_settingsGroup.Controls.Add(this.u_WhenLabel);
      this.u_settingsGroup.Name = "u_settingsGroup";
      this.u_settingsGroup.TabStop = false;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.u_PNAOnly);
      this.panel2.Controls.Add(this.u_PNAAndUser);
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Name = "panel2";
      // 
      // u_PNAOnly
      // 
      resources.ApplyResources(this.u_PNAOnly, "u_PNAOnly");
      this.u_PNAOnly.Name = "u_PNAOnly";
      this.u_PNAOnly.TabStop = true;
      this.u_PNAOnly.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_PNAAndUser
      // 
      this.u_PNAAndUser.Checked = true;
      resources.ApplyResources(this.u_PNAAndUser, "u_PNAAndUser");
      this.u_PNAAndUser.Name = "u_PNAAndUser";
      this.u_PNAAndUser.TabStop = true;
      this.u_PNAAndUser.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.u_OnExit);
      this.panel1.Controls.Add(this.u_OnLogoff);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // u_OnExit
      // 
      resources.ApplyResources(this.u_OnExit, "u_OnExit");
      this.u_OnExit.Name = "u_OnExit";
      this.u_OnExit.TabStop = true;
      this.u_OnExit.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_OnLogoff
      // 
      this.u_OnLogoff.Checked = true;
      resources.ApplyResources(this.u_OnLogoff, "u_OnLogoff");
      this.u_OnLogoff.Name = "u_OnLogoff";
      this.u_OnLogoff.TabStop = true;
      this.u_OnLogoff.CheckedChanged += new System.EventHandler(this.PageDataChanged);
      // 
      // u_WhatLabel
      // 
      this.u_WhatLabel.AccessibleName = null;
      this.u_WhatLabel.BackColor = System.Drawing.SystemColors.Control;
      this.u_WhatLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
      resources.ApplyResources(this.u_WhatLabel, "u_WhatLabel");
      this.u_WhatLabel.MultiLine = true;
      this.u_WhatLabel.Name = "u_WhatLabel";
      this.u_WhatLabel.TruncatedToolTipText = null;
      this.u_WhatLabel.UnTruncatedToolTipText = null;
      // 
      // u_SubfolderDepth
      // 
      resources.ApplyResources(this.u_SubfolderDepth, "u_SubfolderDepth");
      this.u_SubfolderDepth.Name = "u_SubfolderDepth";
      // 
      // u_FolderDepth
      // 
      resources.ApplyResources(this.u_FolderDepth, "u_FolderDepth");
      this.u_FolderDepth.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.u_FolderDepth.Name = "u_FolderDepth";
      this.u_FolderDepth.ValueChanged += new System.EventHandler(this.PageDataChanged);
      this.u_FolderDepth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.u_FolderDepth_KeyPress);
      // 
      // u_FolderDepthAssistiveLabel
      // 
      this.u_FolderDepthAssistiveLabel.AccessibleName = null;
      this.u_FolderDepthAssistiveLabel.BackColor = System.Drawing.SystemColors.Control;
      this.u_FolderDepthAssistiveLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
      resources.ApplyResources(this.u_FolderDepthAssistiveLabel, "u_FolderDepthAssistiveLabel");
      this.u_FolderDepthAssistiveLabel.MultiLine = true;
      this.u_FolderDepthAssistiveLabel.Name = "u_FolderDepthAssistiveLabel";
      this.u_FolderDepthAssistiveLabel.TruncatedToolTipText = null;
      this.u_FolderDepthAssistiveLabel.UnTruncatedToolTipText = null;
      // 
      // u_WhenLabel
      // 
      this.u_WhenLabel.AccessibleName = null;
      this.u_WhenLabel.BackColor = System.Drawing.SystemColors.Control;
      this.u_WhenLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
      resources.ApplyResources(this.u_WhenLabel, "u_WhenLabel");
      this.u_WhenLabel.MultiLine = true;
      this.u_WhenLabel.Name = "u_WhenLabel";
      this.u_WhenLabel.TruncatedToolTipText = null;
      this.u_WhenLabel.UnTruncatedToolTipText = null;
      // 
      // u_RemovalShortcutInfo
      // 
      resources.ApplyResources(this.u_RemovalShortcutInfo, "u_RemovalShortcutInfo");
      this.u_RemovalShortcutInfo.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
      this.u_RemovalShortcutInfo.Name = "u_RemovalShortcutInfo";
      // 
      // ShortcutRemoval
      // 
      this.Controls.Add(this.u_RemovalShortcutInfo);
      this.Controls.Add(this.u_settingsGroup);
      this.Controls.Add(this.u_RemovePNAShortcuts);
      this.Name = "ShortcutRemoval";
      resources.ApplyResources(this, "$this");
      base.PagePriority = 30;
      this.u_settingsGroup.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.u_FolderDepth)).EndInit();
      this.ResumeLayout(false);
    }

    private void MaintainAccessibility() {
      this.u_FolderDepth.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_SubfolderDepth.Text);
    }

    #endregion

    #region Form Data
    private void PopulateFromData() {
      // Removal shows as on if either flag is set. The logoff radio is the complement of OnExit,
      // so with both flags true OnExit wins, and saving would then clear OnLogoff.
      this.u_RemovePNAShortcuts.Checked = (m_Config.OnExit || m_Config.OnLogoff);
      this.u_OnExit.Checked = m_Config.OnExit;
      this.u_OnLogoff.Checked = (!this.u_OnExit.Checked);
      this.u_PNAAndUser.Checked = m_Config.DeleteUserShortcuts;
      this.u_PNAOnly.Checked = (!this.u_PNAAndUser.Checked);
      // NumericUpDown throws if the stored depth is outside its 0 to 255 range.
      this.u_FolderDepth.Value = m_Config.FolderDepth;
    }

    private void UpdateControlsState() {
      var enable = this.u_RemovePNAShortcuts.Checked;
      // radio buttons
      UIControlsHelper.UpdateEnabledState(this.u_WhenLabel, enable);
      UIControlsHelper.UpdateEnabledState(this.u_WhatLabel, enable);
      // the specification wants the individual elements to look less enabled, so disable
      // each one of them for maintainability.
      this.u_settingsGroup.Enabled = enable;

      // The depth controls are enabled only when removal is on and user shortcuts are deleted too.
      enable = this.u_PNAAndUser.Checked;
      this.u_FolderDepth.Enabled = (enable) && this.u_RemovePNAShortcuts.Checked;
      this.u_SubfolderDepth.Enabled = (enable) && this.u_RemovePNAShortcuts.Checked;
      UIControlsHelper.UpdateEnabledState(this.u_FolderDepthAssistiveLabel,
                                           (enable) && this.u_RemovePNAShortcuts.Checked);
    }

    protected override void UpdateConfiguration() {
      // Unchecking removal writes both flags false. DeleteUserShortcuts and FolderDepth are still
      // written, whatever the removal state.
      m_Config.OnExit = u_RemovePNAShortcuts.Checked && u_OnExit.Checked;
      m_Config.OnLogoff = u_RemovePNAShortcuts.Checked && u_OnLogoff.Checked;
      m_Config.DeleteUserShortcuts = u_PNAAndUser.Checked;
      m_Config.FolderDepth = (int)u_FolderDepth.Value;
    }
    #endregion

    #region Validation
    protected override bool ValidateInput() {
      return true;
    }
    #endregion

    #region Event handling
    protected override void PageDataChanged(object sender, EventArgs e) {
      base.PageDataChanged(sender, e);
      UpdateControlsState();
    }
    #endregion

    /// <summary>
    /// Raises the change notification on each key typed, rather than only when the control commits
    /// a new value.
    /// </summary>
    private void u_FolderDepth_KeyPress(object sender, KeyPressEventArgs e) {
      PageDataChanged(sender, e);
    }
  }
}
