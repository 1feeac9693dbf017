/*
 * Builds a page that edits an app's window size, color depth and startup window options, and it is
 * included only for ICA data models. The constructor lays out the controls. A UIController then
 * watches the window size combo and shows either the width/height panel or the percent panel.
 * CreateBindings ties each control to a named AppDataModel property. The window size index passes
 * through WindowSize_Parse, and edits to the three number boxes also mark the page dirty directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class AppearancePage : ValidatingPageBase
    {
        public AppearancePage()
            : base(Id)
        {
            this.InitializeComponent();

            // Both panels are placed at the same left edge, since the combo handler shows at most
            // one of them at a time.
            this.percentPanel.Left = this.widthHeightPanel.Left;

            // CreateUIController assigns uiController, so it must run before InitializeController
            // is called on that field.
            this.CreateUIController();
            this.uiController.InitializeController();
        }

        public static string Id { get { return "Appearance"; } }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel appData = (AppDataModel)dataModel;
            return appData.IsIca;
        }

        /// <summary>
        /// Chooses the parent page by how many app types the model holds: with 0 or 1 the page sits
        /// under AdvancedCategoryPage, and with 2 or more it sits under
        /// AdvancedServerAccessCategoryPage.
        /// </summary>
        public override string DynamicParentId
        {
            get
            {
                if (this.AppDataModel.AppTypes.Count < 2)
                {
                    return AdvancedCategoryPage.Id;
                }
                return AdvancedServerAccessCategoryPage.Id;
            }
        }
        private void CreateUIController()
        {
            this.uiController = new UIController();

            this.uiController.Add(this.windowSizeCombo, "SelectedIndex",
                (sender, args) =>
                {
                    ComboBox cb = (ComboBox)args.Master;
                    // Index 5 shows the custom width/height panel and index 6 shows the percent
                    // panel; any other index, such as 0 or 7, hides both.
                    this.widthHeightPanel.Visible = (cb.SelectedIndex == 5);
                    this.percentPanel.Visible = (cb.SelectedIndex == 6);
                    args.Processed = true;
                });
        }

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));

            // windowSize map selected index <-> WindowSize
            IBinding windowSizeBinding = bindings.Add("WindowSize", windowSizeCombo, "SelectedIndex");
            // The combo index and the WindowSize enum are matched by number, so the order of the
            // eight combo items must follow the enum's numeric values.
            windowSizeBinding.Parse += this.WindowSize_Parse;

            bindings.Add("CustomWindowWidth", widthVal);
            // Each number box flags the page dirty on every text change, separately from its
            // binding.
            widthVal.TextChanged += this.SetDirty;
            bindings.Add("CustomWindowHeight", heightVal);
            heightVal.TextChanged += this.SetDirty;
            bindings.Add("PercentWindowSize", percentVal);
            percentVal.TextChanged += this.SetDirty;
            bindings.Add("ColorDepthsIdx", colorsCombo, "SelectedIndex");
            bindings.Add("HideTitleBar", hideTitleBarCB, true, false);
            bindings.Add("MaximizeAtStartup", maximizeAtStartupCB, true, false);
            return bindings;
        }

        private void SetDirty(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Converts by number in both directions. For a WindowSize target, selected index 5 becomes
        /// the WindowSize whose value is 5. For any other target, it writes the enum's integer
        /// straight into the combo's SelectedIndex rather than into e.Value.
        /// </summary>
        private void WindowSize_Parse(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType == typeof(WindowSize))
            {
                e.Value = (WindowSize)Enum.ToObject(typeof(WindowSize), this.windowSizeCombo.SelectedIndex);
            }
            else
            {
                this.windowSizeCombo.SelectedIndex = (int)(WindowSize)e.Value;
            }
        }

        private AppDataModel AppDataModel
        {
            get { return (AppDataModel)this.DataModel; }
        }

        private UIController uiController;

        #region windows
        private IContainer components = null;

        private Label windowSizeLbl;
        private ComboBox windowSizeCombo;
        private System.Windows.Forms.Panel widthHeightPanel;
        private System.Windows.Forms.Label widthLbl;
        private System.Windows.Forms.Label heightLbl;
        private System.Windows.Forms.Panel percentPanel;
        private System.Windows.Forms.Label percentLbl;
        private System.Windows.Forms.Label colorsLbl;
        private System.Windows.Forms.ComboBox colorsCombo;
        private System.Windows.Forms.GroupBox startupSettingsGroup;
        private Obrotro.WinFormsControls.Forms.TLabel settingsIgnoredLbl;
        private System.Windows.Forms.CheckBox maximizeAtStartupCB;
        private System.Windows.Forms.CheckBox hideTitleBarCB;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown widthVal;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown heightVal;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown percentVal;


        /// <summary>
        /// Disposes the components container only when called with disposing true and when a
        /// container exists, then lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized text and layout from the page's resources, and
        /// sets the number limits: width and height run from 1 to 10000 and start at 1024 by 768,
        /// and percent is at least 1 and starts at 75. Layout is suspended while controls are added
        /// and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearancePage));
            this.windowSizeLbl = new System.Windows.Forms.Label();
            this.windowSizeCombo = new System.Windows.Forms.ComboBox();
            this.widthHeightPanel = new System.Windows.Forms.Panel();
            this.heightVal = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.widthVal = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.heightLbl = new System.Windows.Forms.Label();
            this.widthLbl = new System.Windows.Forms.Label();
            this.percentPanel = new System.Windows.Forms.Panel();
            this.percentVal = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.percentLbl = new System.Windows.Forms.Label();
            this.colorsLbl = new System.Windows.Forms.Label();
            this.colorsCombo = new System.Windows.Forms.ComboBox();
            this.startupSettingsGroup = new System.Windows.Forms.GroupBox();
            this.settingsIgnoredLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.maximizeAtStartupCB = new System.Windows.Forms.CheckBox();
            this.hideTitleBarCB = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.widthHeightPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthVal)).BeginInit();
            this.percentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.percentVal)).BeginInit();
            this.startupSettingsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // windowSizeLbl
            // 
            resources.ApplyResources(this.windowSizeLbl, "windowSizeLbl");
            this.windowSizeLbl.Name = "windowSizeLbl";
            // 
            // windowSizeCombo
            // 
            resources.ApplyResources(this.windowSizeCombo, "windowSizeCombo");
            this.windowSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.windowSizeCombo.FormattingEnabled = true;
            this.windowSizeCombo.Items.AddRange(new object[] {
                                resources.GetString("windowSizeCombo.Items"),
                                resources.GetString("windowSizeCombo.Items1"),
                                resources.GetString("windowSizeCombo.Items2"),
                                resources.GetString("windowSizeCombo.Items3"),
                                resources.GetString("windowSizeCombo.Items4"),
                                resources.GetString("windowSizeCombo.Items5"),
                                resources.GetString("windowSizeCombo.Items6"),
                                resources.GetString("windowSizeCombo.Items7")});
            this.windowSizeCombo.Name = "windowSizeCombo";
            // 
            // widthHeightPanel
            // 
            this.widthHeightPanel.Controls.Add(this.heightVal);
            this.widthHeightPanel.Controls.Add(this.widthVal);
            this.widthHeightPanel.Controls.Add(this.heightLbl);
            this.widthHeightPanel.Controls.Add(this.widthLbl);
            resources.ApplyResources(this.widthHeightPanel, "widthHeightPanel");
            this.widthHeightPanel.Name = "widthHeightPanel";
            // 
            // heightVal
            // 
            resources.ApplyResources(this.heightVal, "heightVal");
            this.heightVal.Maximum = new decimal(new int[] {
                                10000,
                                0,
                                0,
                                0});
            this.heightVal.Minimum = new decimal(new int[] {
                                1,
                                0,
                                0,
                                0});
            this.heightVal.Name = "heightVal";
            this.heightVal.Value = new decimal(new int[] {
                                768,
                                0,
                                0,
                                0});
            // 
            // widthVal
            // 
            resources.ApplyResources(this.widthVal, "widthVal");
            this.widthVal.Maximum = new decimal(new int[] {
                                10000,
                                0,
                                0,
                                0});
            this.widthVal.Minimum = new decimal(new int[] {
                                1,
                                0,
                                0,
                                0});
            this.widthVal.Name = "widthVal";
            this.widthVal.Value = new decimal(new int[] {
                                1024,
                                0,
                                0,
                                0});
            // 
            // heightLbl
            // 
            resources.ApplyResources(this.heightLbl, "heightLbl");
            this.heightLbl.Name = "heightLbl";
            // 
            // widthLbl
            // 
            resources.ApplyResources(this.widthLbl, "widthLbl");
            this.widthLbl.Name = "widthLbl";
            // 
            // percentPanel
            // 
            this.percentPanel.Controls.Add(this.percentVal);
            this.percentPanel.Controls.Add(this.percentLbl);
            resources.ApplyResources(this.percentPanel, "percentPanel");
            this.percentPanel.Name = "percentPanel";
            // 
            // percentVal
            // 
            resources.ApplyResources(this.percentVal, "percentVal");
            this.percentVal.Minimum = new decimal(new int[] {
                                1,
                                0,
                                0,
                                0});
            this.percentVal.Name = "percentVal";
            this.percentVal.Value = new decimal(new int[] {
                                75,
                                0,
                                0,
                                0});
            // 
            // percentLbl
            // 
            resources.ApplyResources(this.percentLbl, "percentLbl");
            this.percentLbl.Name = "percentLbl";
            // 
            // colorsLbl
            // 
            resources.ApplyResources(this.colorsLbl, "colorsLbl");
            this.colorsLbl.Name = "colorsLbl";
            // 
            // colorsCombo
            // 
            resources.ApplyResources(this.colorsCombo, "colorsCombo");
            this.colorsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorsCombo.FormattingEnabled = true;
            this.colorsCombo.Items.AddRange(new object[] {
                                resources.GetString("colorsCombo.Items"),
                                resources.GetString("colorsCombo.Items1"),
                                resources.GetString("colorsCombo.Items2"),
                                resources.GetString("colorsCombo.Items3")});
            this.colorsCombo.Name = "colorsCombo";
            // 
            // startupSettingsGroup
            // 
            resources.ApplyResources(this.startupSettingsGroup, "startupSettingsGroup");
            this.startupSettingsGroup.Controls.Add(this.settingsIgnoredLbl);
            this.startupSettingsGroup.Controls.Add(this.maximizeAtStartupCB);
            this.startupSettingsGroup.Controls.Add(this.hideTitleBarCB);
            this.startupSettingsGroup.Name = "startupSettingsGroup";
            this.startupSettingsGroup.TabStop = false;
            // 
            // settingsIgnoredLbl
            // 
            this.settingsIgnoredLbl.AccessibleName = null;
            this.settingsIgnoredLbl.BackColor = System.Drawing.SystemColors.Control;
            this.settingsIgnoredLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.settingsIgnoredLbl, "settingsIgnoredLbl");
            this.settingsIgnoredLbl.MultiLine = true;
            this.settingsIgnoredLbl.Name = "settingsIgnoredLbl";
            this.settingsIgnoredLbl.TruncatedToolTipText = null;
            this.settingsIgnoredLbl.UnTruncatedToolTipText = null;
            // 
            // maximizeAtStartupCB
            // 
            resources.ApplyResources(this.maximizeAtStartupCB, "maximizeAtStartupCB");
            this.maximizeAtStartupCB.Name = "maximizeAtStartupCB";
            this.maximizeAtStartupCB.UseVisualStyleBackColor = true;
            // 
            // hideTitleBarCB
            // 
            resources.ApplyResources(this.hideTitleBarCB, "hideTitleBarCB");
            this.hideTitleBarCB.Name = "hideTitleBarCB";
            this.hideTitleBarCB.UseVisualStyleBackColor = true;
            // 
            // AppearancePage
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.startupSettingsGroup);
            this.Controls.Add(this.colorsCombo);
            this.Controls.Add(this.colorsLbl);
            this.Controls.Add(this.percentPanel);
            this.Controls.Add(this.widthHeightPanel);
            this.Controls.Add(this.windowSizeCombo);
            this.Controls.Add(this.windowSizeLbl);
            resources.ApplyResources(this, "$this");
            this.Name = "AppearancePage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.widthHeightPanel.ResumeLayout(false);
            this.widthHeightPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthVal)).EndInit();
            this.percentPanel.ResumeLayout(false);
            this.percentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.percentVal)).EndInit();
            this.startupSettingsGroup.ResumeLayout(false);
            this.startupSettingsGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
