/*
 * Edits a client session's window-size settings: full-screen and seamless modes, five standard
 * resolutions, a list of custom fixed sizes or screen-percentage areas, and a font-smoothing flag.
 * The configuring constructor sets control ranges and defaults. It then copies the stored
 * configuration into the controls with PopulateFromData, sorts the custom list with the page
 * itself as comparer, and syncs which controls are enabled. UpdateConfiguration clears the stored
 * sizes and areas and rebuilds them from the controls, so what the page shows is what gets saved.
 * Control changes route through PageDataChanged, which notifies the base page and re-runs
 * UpdateControlsState.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;
using Obrotro.WI;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.PNASessionDisplayOptions
{

    /// <summary> 
    /// Winform for choosing the displayed size of a seamless session
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_PercentLabel", UITests.Support.IgnoreCategory.TabOrder)]
    public class DisplayPage : BasicPropertyPage, IComparer
    {

        /// <summary>
        /// Starting values for the custom-size inputs; DEFAULT_WIDTH and DEFAULT_HEIGHT also supply
        /// the pair saved when the 800x600 box is ticked.
        /// </summary>
        private const int DEFAULT_WIDTH    = 800;
        private const int DEFAULT_HEIGHT   = 600;
        private const int DEFAULT_PERCENT  = 80;

        /// <summary>
        /// Page identifier handed to the base class by the configuring constructor.
        /// </summary>
        private const string PAGE_ID = "WIEXT:PNASESSIONDISPLAY:DISPLAYPAGE";

        /// <summary>
        /// Window-size section of the client configuration. PopulateFromData reads it and
        /// UpdateConfiguration rewrites its sizes, areas, modes and Customizable flag.
        /// </summary>
        private IWindowSize m_WindowConfig = null;
        /// <summary>
        /// Session configuration, used for the streaming flag and, when it is an
        /// IPNAConfiguration50, for font smoothing.
        /// </summary>
        private IPNAConfiguration m_Config = null;

       
#region DesignerFields

        IconMessage     u_iconMessage;
        GroupBox        u_CustomSizesGroup;
        IntegerUpDown   u_Percent;
        IntegerUpDown   u_Height;
        IntegerUpDown   u_Width;
        System.Windows.Forms.Label u_CustomListTitle;
        System.Windows.Forms.Label u_PercentLabel;
        System.Windows.Forms.RadioButton u_PercentRadio;
        System.Windows.Forms.RadioButton u_FixedRadio;
        System.Windows.Forms.ListView u_CustomSizeList;
        System.Windows.Forms.ColumnHeader columnHeader1;
        System.Windows.Forms.Button u_Add;
        System.Windows.Forms.Button u_Remove;
        System.Windows.Forms.Label u_WidthLabel;
        System.Windows.Forms.Label u_HeightLabel;
        System.Windows.Forms.GroupBox u_WindowSizesGroup;
        System.Windows.Forms.CheckBox u_1600x1200;
        System.Windows.Forms.CheckBox u_1280x1024;
        System.Windows.Forms.CheckBox u_1024x768;
        System.Windows.Forms.CheckBox u_800x600;
        System.Windows.Forms.CheckBox u_640x480;
        System.Windows.Forms.CheckBox u_ICASeamless;
        System.Windows.Forms.CheckBox u_FullScreen;
        private System.Windows.Forms.GroupBox grpFontSmoothing;
        private System.Windows.Forms.CheckBox u_AllowFontSmoothing;

#endregion DesignerFields

        /// <summary>
        /// Default constructor
        /// </summary>
        public DisplayPage() : base()
	    {
		    // Builds the controls only; no configuration is loaded, so both configuration fields
		    // stay null.
		    InitializeComponent();
            MaintainAccessibility();
	    }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clientConfig">Web interface client configuration</param>
        /// <param name="config">Client session configuration data</param>
        public DisplayPage(IPNAClientConfiguration clientConfig, IPNAConfiguration config) 
            : base(PAGE_ID)
        {
		    InitializeComponent();
            MaintainAccessibility();

            u_iconMessage.Message = Localizer.Load("WIForms_", "$PNA_SettingsApplyToIcaOnly");
		
            // Ranges are set before the defaults are assigned so that 800, 600 and 80 fall inside
            // them; the designer sets only a minimum of 1.
            u_Width.Minimum = 1;
            u_Width.Maximum = 32767;
            u_Height.Minimum = 1;
            u_Height.Maximum = 32767;
            u_Percent.Minimum = 1;
            u_Percent.Maximum = 100;

            u_Width.Value   = DEFAULT_WIDTH;
            u_Height.Value  = DEFAULT_HEIGHT;
            u_Percent.Value = DEFAULT_PERCENT;

            // Both fields must be assigned before PopulateFromData, which reads them.
            m_WindowConfig = clientConfig.SessionConfig.WindowSizeConfig;
            m_Config = config;
            PopulateFromData();

            // The page's own Compare orders the list; Sort applies it to the items just loaded.
            u_CustomSizeList.ListViewItemSorter = this;
            u_CustomSizeList.Sort();

            // Runs after population so the Width/Height/Percent and Remove enabled states match
            // the loaded data.
            UpdateControlsState();
        }

        /// <summary>
        /// See BasicPropertyPage
        /// </summary>
        protected override bool ValidateInput()
        {
            // Every combination is accepted, including one with nothing selected.
            return true;
        }
        
        /// <summary>
        /// See BasicPropertyPage
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // Existing sizes and areas are cleared first so that unticked boxes and removed list
            // items do not survive in the configuration.
            m_WindowConfig.Sizes.RemoveAllSizes();
            m_WindowConfig.Areas.RemoveAllAreas();
            m_WindowConfig.Modes.Fullscreen = u_FullScreen.Checked;
            m_WindowConfig.Modes.Seamless = u_ICASeamless.Checked;
            
            if (u_640x480.Checked)
            {
                m_WindowConfig.Sizes.AddSize(640, 480);
            }
            if (u_800x600.Checked)
            {
                m_WindowConfig.Sizes.AddSize(DEFAULT_WIDTH, DEFAULT_HEIGHT);
            }
            if (u_1024x768.Checked)
            {
                m_WindowConfig.Sizes.AddSize(1024, 768);
            }
            if (u_1280x1024.Checked)
            {
                m_WindowConfig.Sizes.AddSize(1280, 1024);
            }
            if (u_1600x1200.Checked)
            {
                m_WindowConfig.Sizes.AddSize(1600, 1200);
            }

            // Each list item is saved either as a fixed size or as a percentage area, in the
            // list's sorted order.
            foreach (DimensionListViewItem item in u_CustomSizeList.Items)
            {
                if (item.isFixedSize)
                {
                    m_WindowConfig.Sizes.AddSize(item.FixedSize.Width, item.FixedSize.Height);
                }
                else
                {
                    m_WindowConfig.Areas.AddArea(item.Percent);
                }
            }
            // True when at least one mode, standard size or custom entry is present; see
            // allowCustomise.
            m_WindowConfig.Customizable = allowCustomise();

            // Skipped when the session configuration is not an IPNAConfiguration50.
            if (FontSmoothingConfiguration != null)
            {
                FontSmoothingConfiguration.AllowFontSmoothing = u_AllowFontSmoothing.Checked;
            }
            
        }
        
        /// <summary>
        /// Null unless m_Config is an IPNAConfiguration50; both PopulateFromData and
        /// UpdateConfiguration test for null before using it.
        /// </summary>
        private IClearTypeRemotingConfiguration FontSmoothingConfiguration
        {
            get 
            {
                return m_Config is IPNAConfiguration50 ?
                    (m_Config as IPNAConfiguration50).ClearTypeRemotingConfiguration : null; 
            }
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayPage));
            this.u_iconMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_CustomSizesGroup = new System.Windows.Forms.GroupBox();
            this.u_Percent = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_Height = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_Width = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_CustomListTitle = new System.Windows.Forms.Label();
            this.u_PercentLabel = new System.Windows.Forms.Label();
            this.u_PercentRadio = new System.Windows.Forms.RadioButton();
            this.u_FixedRadio = new System.Windows.Forms.RadioButton();
            this.u_CustomSizeList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_Add = new System.Windows.Forms.Button();
            this.u_Remove = new System.Windows.Forms.Button();
            this.u_WidthLabel = new System.Windows.Forms.Label();
            this.u_HeightLabel = new System.Windows.Forms.Label();
            this.u_WindowSizesGroup = new System.Windows.Forms.GroupBox();
            this.u_1600x1200 = new System.Windows.Forms.CheckBox();
            this.u_1280x1024 = new System.Windows.Forms.CheckBox();
            this.u_1024x768 = new System.Windows.Forms.CheckBox();
            this.u_800x600 = new System.Windows.Forms.CheckBox();
            this.u_640x480 = new System.Windows.Forms.CheckBox();
            this.u_ICASeamless = new System.Windows.Forms.CheckBox();
            this.u_FullScreen = new System.Windows.Forms.CheckBox();
            this.grpFontSmoothing = new System.Windows.Forms.GroupBox();
            this.u_AllowFontSmoothing = new System.Windows.Forms.CheckBox();
            this.u_CustomSizesGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_Percent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_Width)).BeginInit();
            this.u_WindowSizesGroup.SuspendLayout();
            this.grpFontSmoothing.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_iconMessage
            // 
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            // 
            // u_CustomSizesGroup
            // 
            resources.ApplyResources(this.u_CustomSizesGroup, "u_CustomSizesGroup");
            this.u_CustomSizesGroup.Controls.Add(this.u_Percent);
            this.u_CustomSizesGroup.Controls.Add(this.u_Height);
            this.u_CustomSizesGroup.Controls.Add(this.u_Width);
            this.u_CustomSizesGroup.Controls.Add(this.u_CustomListTitle);
            this.u_CustomSizesGroup.Controls.Add(this.u_PercentLabel);
            this.u_CustomSizesGroup.Controls.Add(this.u_PercentRadio);
            this.u_CustomSizesGroup.Controls.Add(this.u_FixedRadio);
            this.u_CustomSizesGroup.Controls.Add(this.u_CustomSizeList);
            this.u_CustomSizesGroup.Controls.Add(this.u_Add);
            this.u_CustomSizesGroup.Controls.Add(this.u_Remove);
            this.u_CustomSizesGroup.Controls.Add(this.u_WidthLabel);
            this.u_CustomSizesGroup.Controls.Add(this.u_HeightLabel);
            this.u_CustomSizesGroup.Name = "u_CustomSizesGroup";
            this.u_CustomSizesGroup.TabStop = false;
            // 
            // u_Percent
            // 
            resources.ApplyResources(this.u_Percent, "u_Percent");
            this.u_Percent.CtxAccessibilityName = "";
            this.u_Percent.Name = "u_Percent";
            this.u_Percent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // u_Height
            // 
            resources.ApplyResources(this.u_Height, "u_Height");
            this.u_Height.CtxAccessibilityName = "";
            this.u_Height.Name = "u_Height";
            this.u_Height.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // u_Width
            // 
            resources.ApplyResources(this.u_Width, "u_Width");
            this.u_Width.CtxAccessibilityName = "";
            this.u_Width.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_Width.Name = "u_Width";
            this.u_Width.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // u_CustomListTitle
            // 
            resources.ApplyResources(this.u_CustomListTitle, "u_CustomListTitle");
            this.u_CustomListTitle.Name = "u_CustomListTitle";
            // 
            // u_PercentLabel
            // 
            resources.ApplyResources(this.u_PercentLabel, "u_PercentLabel");
            this.u_PercentLabel.Name = "u_PercentLabel";
            // 
            // u_PercentRadio
            // 
            resources.ApplyResources(this.u_PercentRadio, "u_PercentRadio");
            this.u_PercentRadio.Name = "u_PercentRadio";
            this.u_PercentRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_FixedRadio
            // 
            this.u_FixedRadio.Checked = true;
            resources.ApplyResources(this.u_FixedRadio, "u_FixedRadio");
            this.u_FixedRadio.Name = "u_FixedRadio";
            this.u_FixedRadio.TabStop = true;
            this.u_FixedRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_CustomSizeList
            // 
            this.u_CustomSizeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.u_CustomSizeList.FullRowSelect = true;
            this.u_CustomSizeList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.u_CustomSizeList, "u_CustomSizeList");
            this.u_CustomSizeList.Name = "u_CustomSizeList";
            this.u_CustomSizeList.UseCompatibleStateImageBehavior = false;
            this.u_CustomSizeList.View = System.Windows.Forms.View.Details;
            this.u_CustomSizeList.SelectedIndexChanged += new System.EventHandler(this.u_CustomSizeList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // u_Add
            // 
            resources.ApplyResources(this.u_Add, "u_Add");
            this.u_Add.Name = "u_Add";
            this.u_Add.Click += new System.EventHandler(this.u_Add_Click);
            // 
            // u_Remove
            // 
            resources.ApplyResources(this.u_Remove, "u_Remove");
            this.u_Remove.Name = "u_Remove";
            this.u_Remove.Click += new System.EventHandler(this.u_Remove_Click);
            // 
            // u_WidthLabel
            // 
            resources.ApplyResources(this.u_WidthLabel, "u_WidthLabel");
            this.u_WidthLabel.Name = "u_WidthLabel";
            // 
            // u_HeightLabel
            // 
            resources.ApplyResources(this.u_HeightLabel, "u_HeightLabel");
            this.u_HeightLabel.Name = "u_HeightLabel";
            // 
            // u_WindowSizesGroup
            // 
            resources.ApplyResources(this.u_WindowSizesGroup, "u_WindowSizesGroup");
            this.u_WindowSizesGroup.Controls.Add(this.u_1600x1200);
            this.u_WindowSizesGroup.Controls.Add(this.u_1280x1024);
            this.u_WindowSizesGroup.Controls.Add(this.u_1024x768);
            this.u_WindowSizesGroup.Controls.Add(this.u_800x600);
            this.u_WindowSizesGroup.Controls.Add(this.u_640x480);
            this.u_WindowSizesGroup.Controls.Add(this.u_ICASeamless);
            this.u_WindowSizesGroup.Controls.Add(this.u_FullScreen);
            this.u_WindowSizesGroup.Name = "u_WindowSizesGroup";
            this.u_WindowSizesGroup.TabStop = false;
            // 
            // u_1600x1200
            // 
            resources.ApplyResources(this.u_1600x1200, "u_1600x1200");
            this.u_1600x1200.Name = "u_1600x1200";
            this.u_1600x1200.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_1280x1024
            // 
            resources.ApplyResources(this.u_1280x1024, "u_1280x1024");
            this.u_1280x1024.Name = "u_1280x1024";
            this.u_1280x1024.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_1024x768
            // 
            resources.ApplyResources(this.u_1024x768, "u_1024x768");
            this.u_1024x768.Name = "u_1024x768";
            this.u_1024x768.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_800x600
            // 
            resources.ApplyResources(this.u_800x600, "u_800x600");
            this.u_800x600.Name = "u_800x600";
            this.u_800x600.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_640x480
            // 
            resources.ApplyResources(this.u_640x480, "u_640x480");
            this.u_640x480.Name = "u_640x480";
            this.u_640x480.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ICASeamless
            // 
            resources.ApplyResources(this.u_ICASeamless, "u_ICASeamless");
            this.u_ICASeamless.Name = "u_ICASeamless";
            this.u_ICASeamless.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_FullScreen
            // 
            resources.ApplyResources(this.u_FullScreen, "u_FullScreen");
            this.u_FullScreen.Name = "u_FullScreen";
            this.u_FullScreen.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // grpFontSmoothing
            // 
            this.grpFontSmoothing.Controls.Add(this.u_AllowFontSmoothing);
            resources.ApplyResources(this.grpFontSmoothing, "grpFontSmoothing");
            this.grpFontSmoothing.Name = "grpFontSmoothing";
            this.grpFontSmoothing.TabStop = false;
            // 
            // u_AllowFontSmoothing
            // 
            resources.ApplyResources(this.u_AllowFontSmoothing, "u_AllowFontSmoothing");
            this.u_AllowFontSmoothing.Name = "u_AllowFontSmoothing";
            this.u_AllowFontSmoothing.UseVisualStyleBackColor = true;
            this.u_AllowFontSmoothing.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // DisplayPage
            // 
            this.Controls.Add(this.grpFontSmoothing);
            this.Controls.Add(this.u_CustomSizesGroup);
            this.Controls.Add(this.u_WindowSizesGroup);
            this.Controls.Add(this.u_iconMessage);
            this.Name = "DisplayPage";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 10;
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.MediumSize;
            this.u_CustomSizesGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_Percent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_Width)).EndInit();
            this.u_WindowSizesGroup.ResumeLayout(false);
            this.grpFontSmoothing.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Cleaning up UI strings for accessibility
        /// </summary>
        private void MaintainAccessibility()
        {
            // Accessible names come from the visible label text. This must run after
            // InitializeComponent, which applies that text from resources.
            u_CustomSizeList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_CustomListTitle.Text);  
            u_Width.AccessibleName = UIStringsHelper.TrimAccessibleName(u_WidthLabel.Text);
            u_Height.AccessibleName = UIStringsHelper.TrimAccessibleName(u_HeightLabel.Text);
            u_Percent.AccessibleName = UIStringsHelper.TrimAccessibleName(u_PercentLabel.Text);
        }

        /// <summary>
        /// Populates the webinterface configuration data into the form
        /// </summary>
        private void PopulateFromData()
        {
            IMode mode = m_WindowConfig.Modes;
            IDimensionsList sizesList;
            IAreaList areasList;

            // The two mode checkboxes mirror the stored flags directly.
            u_FullScreen.Checked = mode.Fullscreen;
            u_ICASeamless.Checked = mode.Seamless;

            sizesList = m_WindowConfig.Sizes;
            
            // A stored size that matches one of the five standard pairs ticks its checkbox; any
            // other size becomes a custom item. For example, 800x600 ticks u_800x600, while
            // 1152x864 is added to the list.
            foreach (IDimensions dim in sizesList.List)
            {
                if (dim.Width == 640 && dim.Height == 480)
                {
                    u_640x480.Checked = true;
                }
                else if (dim.Width == 800 && dim.Height == 600)
                {
                    u_800x600.Checked = true;
                }
                else if (dim.Width == 1024 && dim.Height == 768)
                {
                    u_1024x768.Checked = true;
                }
                else if (dim.Width == 1280 && dim.Height == 1024)
                {
                    u_1280x1024.Checked = true;
                }
                else if (dim.Width == 1600 && dim.Height == 1200)
                {
                    u_1600x1200.Checked = true;
                }
                else
                {
                    AddCustomItem(new DimensionListViewItem(new Size(dim.Width, dim.Height)));
                }
            }


            areasList = m_WindowConfig.Areas;

            // Each stored area is added as a percentage item after the fixed sizes; AddCustomItem
            // drops duplicates.
            foreach (IArea area in areasList.List)
            {
                AddCustomItem(new DimensionListViewItem(area.Percentage));
            }

            if (FontSmoothingConfiguration != null)
            {
                u_AllowFontSmoothing.Checked = FontSmoothingConfiguration.AllowFontSmoothing;
            }
            else
            {
                // Without a font-smoothing configuration, only the checkbox is hidden, and it is
                // left unchecked.
                u_AllowFontSmoothing.Checked = false;
                u_AllowFontSmoothing.Visible = false;
            }

            // The information message is visible only when application streaming is enabled.
            u_iconMessage.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
        }

        /// <summary>
        /// Check if any options are selected
        /// </summary>
        /// <returns></returns>
        private bool allowCustomise()
        {

            // Returns true if full screen or seamless is ticked, any standard size is ticked, or
            // the custom list has at least one item. With everything unticked and an empty list,
            // it returns false.
            bool fullScreen   = false;
            bool seamless     = false;
            bool sizeStandard = false;
            bool sizeCustom   = false;
            bool allow        = false;

            fullScreen = u_FullScreen.Checked;
            seamless   = u_ICASeamless.Checked;
            
            if (u_1024x768.Checked
                || u_1280x1024.Checked
                || u_1600x1200.Checked
                || u_640x480.Checked
                || u_800x600.Checked
                )
            {
                sizeStandard = true;
            }
            if (u_CustomSizeList.Items.Count > 0)
            {
                sizeCustom = true;
            }

            if (fullScreen || seamless || sizeStandard || sizeCustom)
            {
                allow = true;
            }


            return allow;

        }

        /// <summary>
        /// Adds item to ListView only if it's unique. 
        /// </summary>
        /// <param name="item"></param>
        /// <returns>True if it's unique and added</returns>
        private bool AddCustomItem(DimensionListViewItem item)
        {
            // Linear scan: an item counts as a duplicate when DimensionListViewItem.CompareTo
            // returns 0 against any existing item.
            bool duplicate = false;

            foreach (DimensionListViewItem olditem in u_CustomSizeList.Items)
            {
                if (olditem.CompareTo(item) == 0)
                {
                    duplicate = true;
                    break;
                }
            }
            if (!duplicate)
            {
                // The list is re-sorted after each addition so the order set by Compare holds.
                u_CustomSizeList.Items.Add(item); 
                u_CustomSizeList.Sort();
            }

            return !duplicate;
        }

        /// <summary>
        /// Updates dynamically changing controls
        /// </summary>
        private void UpdateControlsState()
        {
            // The Fixed radio enables Width and Height; otherwise only Percent is enabled. Remove
            // is enabled only while at least one list item is selected.
            bool enableFixedSizes = u_FixedRadio.Checked;
            u_Width.Enabled = enableFixedSizes;
            u_Height.Enabled = enableFixedSizes;
            u_Percent.Enabled = !enableFixedSizes;

            u_Remove.Enabled = u_CustomSizeList.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Adds custom size or percent to the custom size list 
        /// </summary>
        private void u_Add_Click(object sender, EventArgs e)
        {
            DimensionListViewItem newItem;
            // The spin-box values are decimals and are cast to int here. Their ranges (1–32767 and
            // 1–100) are set in the constructor.
            if (u_FixedRadio.Checked)
            {
                // Fixed sizes
                newItem = new DimensionListViewItem(new Size((int) u_Width.Value, (int) u_Height.Value));
            }
            else
            {
                // percentage values
                newItem = new DimensionListViewItem((int) u_Percent.Value);
            }

            // The page is marked changed only when the item was actually added, so adding a
            // duplicate changes nothing.
            if (AddCustomItem(newItem))
            {
                PageDataChanged(sender, e);
            }
        }

        /// <summary>
        /// Fires when the selection changes
        /// </summary>
        private void u_CustomSizeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Routing the selection change through PageDataChanged refreshes the Remove button's
            // enabled state.
            PageDataChanged(sender, e);
        }

        /// <summary>
        /// Remove custom size or percentage from the custom size list
        /// </summary>
        private void u_Remove_Click(object sender, EventArgs e)
        {
            // The selection is copied first because removing items from the list alters the live
            // SelectedItems collection that would otherwise be enumerated.
            System.Collections.IList selectedItems = new System.Collections.ArrayList(u_CustomSizeList.SelectedItems);
            foreach (DimensionListViewItem itemRecall in selectedItems)
            {
                u_CustomSizeList.Items.Remove(itemRecall);
            }

            PageDataChanged(sender, e);
        }

        #region Base Class and Inter face Overrides

        /// <summary>
        /// See BasicPropertyPage
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // The base page is notified first, then the dependent control states are recomputed.
            base.PageDataChanged(sender, e);
            UpdateControlsState();
        }


        /// <summary>
        /// Combined for Dimensions and areas, dimensions in front
        /// </summary>
        public int Compare(object x, object y)
        {
            // Ordering is delegated to DimensionListViewItem.CompareTo. If x is not such an item,
            // the result is 1 whatever y is.
            if (x is DimensionListViewItem)
            {
                return ((DimensionListViewItem)x).CompareTo(y);
            }
            else
            {
                return 1;
            }
        }

        #endregion Base Class and Inter face Overrides

    }//class

} //namespace
