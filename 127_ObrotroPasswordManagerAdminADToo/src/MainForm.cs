/*
 * Runs the main window of a desktop admin tool: a tree with one root folder of application nodes,
 * a list view showing what belongs to the selected node, and a side panel of task links. On load
 * it restores a serialized data container from a per-user registry value, checks that its store
 * exists and initializes it, then either loads the applications or opens the configuration task;
 * on close it writes the container back, but only while it is fully configured. Application lists
 * are read on a thread-pool thread and handed back to the UI thread, which rebuilds the tree;
 * RefreshADTool then rebuilds the task links, header labels, list view and context menus for the
 * chosen node. Menu items, context-menu items and task links all end in an ADTTask's Activate with
 * this form as the argument. The shared Globals.DataContainer.FullyConfigured flag decides which
 * commands are offered.
 */
using System;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;
using Obrotro.PasswordManager.Admin.ADTool.Tasks;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.Utilities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Microsoft.Win32;
using System.Threading;

namespace Obrotro.PasswordManager.Admin.ADTool
{
    /// <summary>
    /// The root node, the main menu, the root context menu and the task links all use one set of
    /// task instances held in fields. Several item-level menu handlers instead create a new task
    /// object on each click.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        #region Controls

        #region ContextMenu


        private System.Windows.Forms.MenuItem createAppMenuItem;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;


        #endregion


        #region TreeView

        /// <summary>
        /// Internal rather than private, like contentListView and toolTip1, so other code in the
        /// same assembly can reach the tree directly.
        /// </summary>
        internal System.Windows.Forms.TreeView applicationTreeView;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelTasks;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox u_logoPictureBox;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label entityNameLabel;
        private System.Windows.Forms.Label entityDescLabel;
        private System.Windows.Forms.Panel listViewPanel;
        private System.Windows.Forms.Label listViewLabel;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader descColumnHeader;
        private System.Windows.Forms.Panel panelBrand;
        private System.Windows.Forms.Label labelCommonTasks;
        internal System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.MenuItem menuItemExit;
        /// <summary>
        /// The constructor fills this list in a fixed order, and the index constants below are
        /// positions in it. The tree gets the list in InitializeComponent and then uses those
        /// indices for its node icons.
        /// </summary>
        private System.Windows.Forms.ImageList IconsImageList;

        #endregion

        #region ListView

        private System.Windows.Forms.MenuItem menuItemFile;
        internal System.Windows.Forms.ListView contentListView;
        private System.Windows.Forms.MenuItem editFormMenuItem;
        private System.Windows.Forms.MenuItem deleteFormMenuItem;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label descriptionLabel;

        #endregion

        private System.Windows.Forms.MenuItem menuItemCreateApp;
        private System.Windows.Forms.MenuItem createAppFromTemplateMenuItem;
        private System.Windows.Forms.ContextMenu appConfigContextMenu;

        #region MenuItem
        private System.Windows.Forms.MenuItem menuItemConfigureAndLoadData;
        private System.Windows.Forms.MenuItem menuItemView;
        private System.Windows.Forms.MenuItem menuItemRefreshData;
        #endregion

        private System.Windows.Forms.MenuItem menuItemHelp;

        private System.Windows.Forms.MenuItem menuItemAboutBox;


        private System.Windows.Forms.MenuItem editAppMenuItem;
        private System.Windows.Forms.MenuItem deleteAppMenuItem;
        private System.Windows.Forms.ContextMenu rootContextMenu;
        private System.Windows.Forms.MenuItem createAppContextMenuItem;


        private System.Windows.Forms.ContextMenu appFormContextMenu;

        private System.Windows.Forms.MenuItem helpTopicsMenuItem;


        #region Labels
        private System.Windows.Forms.Label itemCountLabel;
        #endregion
        #region PictureBox

        #endregion

        #endregion

        #region Dialog

        /// <summary>
        /// Created once in the constructor. Every About click shows this same instance modally.
        /// </summary>
        private HelpAboutBox dlgHelpAbout;
        #endregion

        #region Constants

        

        /// <summary>
        /// Not a constant despite its casing. It holds the localized caption of the root node,
        /// loaded in the constructor, and the same text is reused as the list-view caption whenever
        /// the root is shown.
        /// </summary>
        private string APPLICATION_FOLDER;
        /// <summary>
        /// These are image indices into IconsImageList. They stay valid only while the constructor
        /// adds the folder, desktop, web and host images in exactly this order.
        /// </summary>
        private const int APPLICATIONS_FOLDER = 0;
        private const int APPLICATION_DESKTOP = 1;
        private const int APPLICATION_WEB = 2;
        private const int APPLICATION_HOST = 3;

        #endregion

        // Margin constants
        private const int DISTANCE_BET_LABELS = 5;

        private System.Windows.Forms.MenuItem saveAppAppAsTemplateMenuItem;
        private System.Windows.Forms.MenuItem copyAppMenuItem;
        private System.Windows.Forms.MenuItem menuItemManageTemplate;
        private System.Windows.Forms.MenuItem refreshDataContextMenuItem;
        private System.Windows.Forms.MenuItem configureEnvContextMenuItem;
        private System.Windows.Forms.MenuItem manageTemplatesContextMenuItem;

        private System.Windows.Forms.PictureBox u_logoBottomPictureBox;

        #region AD Nodes

        /// <summary>
        /// Always node 0 of the tree. The constructor adds this single root node right after
        /// InitializeComponent, and every application node is added beneath it, never beside it.
        /// </summary>
        public System.Windows.Forms.TreeNode ApplicationFolder
        {
            get
            {
                return applicationTreeView.Nodes[0];
            }
        }
				#endregion

				#region Tasks

				/// <summary>
				/// These long-lived task instances supply the DisplayName texts that the
				/// constructor copies onto menu items. They are also the objects that task links
				/// and most click handlers activate.
				/// </summary>
				private ADTTask configAndLoadDataTask = new ConfigAndLoadDataTask();
				private ADTTask refreshDataTask = new RefreshDataTask();

        private ADTTask createAppTask = new CreateApplicationTask();
        private ADTTask editApplicationTask = new EditApplicationTask();
        private ADTTask deleteApplicationTask = new DeleteApplicationTask();
        private ADTTask renameApplicationTask = new RenameApplicationTask();
        private ADTTask saveAppAsTemplateTask = new SaveAppAsTemplateTask();
        private ADTTask copyApplicationTask = new CopyApplicationTask();
				private ADTTask manageTemplateTask = new ManageTemplateTask();

				#endregion

        private System.Windows.Forms.Panel panelNameDescription;
        private System.Windows.Forms.Panel panel2; // used to Draw the BLACK border of picture Box
        private System.Windows.Forms.MenuItem renameAppMenuItem;

        #region Constructor
        /// <summary>
        /// The order of steps matters here. InitializeComponent must create the controls before the
        /// root node and the menu texts are set, and Globals.LocalizedStrings must be assigned
        /// before the root caption is looked up through it.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            SetIcon();

            // Installs the global source of localized strings. The root caption below and every
            // later Load call in this form read through it.
            Globals.LocalizedStrings = new Obrotro.PasswordManager.Admin.Utilities.Localisation.ResourceManagerLocalizedStrings();
            dlgHelpAbout = new HelpAboutBox();

            Obrotro.PasswordManager.Admin.CommonControls.PropertyGrid.PropertyGridResManager.Register(Globals.CommonUIResourceManager, "PasswordManager_");		
            APPLICATION_FOLDER = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "ApplicationFolder_Name");

            // Adds the single root node, which ApplicationFolder then relies on being Nodes[0].
            this.applicationTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { new System.Windows.Forms.TreeNode(APPLICATION_FOLDER) });

            // The chained assignment gives the context-menu item and the main-menu item the same
            // task display name. It replaces the text that InitializeComponent applied from
            // resources.
            this.createAppContextMenuItem.Text = this.menuItemCreateApp.Text = this.createAppTask.DisplayName;
            this.configureEnvContextMenuItem.Text = this.menuItemConfigureAndLoadData.Text = this.configAndLoadDataTask.DisplayName;
            this.refreshDataContextMenuItem.Text = this.menuItemRefreshData.Text = this.refreshDataTask.DisplayName;
						this.manageTemplatesContextMenuItem.Text = this.menuItemManageTemplate.Text = this.manageTemplateTask.DisplayName;


            // Context Menu items
            this.editAppMenuItem.Text = this.editApplicationTask.DisplayName;
            this.copyAppMenuItem.Text = this.copyApplicationTask.DisplayName;
			this.deleteAppMenuItem.Text = this.deleteApplicationTask.DisplayName;
			this.renameAppMenuItem.Text = this.renameApplicationTask.DisplayName;
			this.saveAppAppAsTemplateMenuItem.Text = this.saveAppAsTemplateTask.DisplayName;

			// Logging is set up here in the constructor, so Log is ready when MainForm_Load writes
			// warnings or errors.
			InitializeLogAdapter();

			//	Add images in Image List to Icons
			IconsImageList.Images.Add(Obrotro.PasswordManager.Admin.CommonControls.IconLibrary.GetSmallImage(CommonControls.IconLibrary.IconId.APPLICATIONS_FOLDER, false));

			//  Add Application Instance Images
			IconsImageList.Images.Add(Obrotro.PasswordManager.Admin.CommonControls.IconLibrary.GetSmallImage(CommonControls.IconLibrary.IconId.APPLICATION_DESKTOP, false));
		 	// These images are appended after the folder image in the same order as the
		 	// APPLICATION_DESKTOP, APPLICATION_WEB and APPLICATION_HOST constants. AssignImages
		 	// uses those constants as indices, so reordering these lines would give node types the
		 	// wrong icons.
		 	IconsImageList.Images.Add(Obrotro.PasswordManager.Admin.CommonControls.IconLibrary.GetSmallImage(CommonControls.IconLibrary.IconId.APPLICATION_WEB, false));
		 	IconsImageList.Images.Add(Obrotro.PasswordManager.Admin.CommonControls.IconLibrary.GetSmallImage(CommonControls.IconLibrary.IconId.APPLICATION_HOST, false));
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer components are released only on an explicit dispose. The container owns
            // the main menu, image list and tooltip that were constructed with it.
            if( disposing )
            {
                if( this.components != null )
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.createAppFromTemplateMenuItem = new System.Windows.Forms.MenuItem();
			this.createAppMenuItem = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemConfigureAndLoadData = new System.Windows.Forms.MenuItem();
			this.menuItemManageTemplate = new System.Windows.Forms.MenuItem();
			this.menuItemCreateApp = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemRefreshData = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.helpTopicsMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItemAboutBox = new System.Windows.Forms.MenuItem();
			this.applicationTreeView = new System.Windows.Forms.TreeView();
			this.IconsImageList = new System.Windows.Forms.ImageList(this.components);
			this.appConfigContextMenu = new System.Windows.Forms.ContextMenu();
			this.editAppMenuItem = new System.Windows.Forms.MenuItem();
			this.copyAppMenuItem = new System.Windows.Forms.MenuItem();
			this.deleteAppMenuItem = new System.Windows.Forms.MenuItem();
			this.renameAppMenuItem = new System.Windows.Forms.MenuItem();
			this.saveAppAppAsTemplateMenuItem = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelTasks = new System.Windows.Forms.Panel();
			this.labelCommonTasks = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelNameDescription = new System.Windows.Forms.Panel();
			this.entityNameLabel = new System.Windows.Forms.Label();
			this.entityDescLabel = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.nameLabel = new System.Windows.Forms.Label();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.panelBrand = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.u_logoPictureBox = new System.Windows.Forms.PictureBox();
			this.u_logoBottomPictureBox = new System.Windows.Forms.PictureBox();
			this.listViewPanel = new System.Windows.Forms.Panel();
			this.contentListView = new System.Windows.Forms.ListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.descColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.listViewLabel = new System.Windows.Forms.Label();
			this.itemCountLabel = new System.Windows.Forms.Label();
			this.appFormContextMenu = new System.Windows.Forms.ContextMenu();
			this.editFormMenuItem = new System.Windows.Forms.MenuItem();
			this.deleteFormMenuItem = new System.Windows.Forms.MenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.rootContextMenu = new System.Windows.Forms.ContextMenu();
			this.configureEnvContextMenuItem = new System.Windows.Forms.MenuItem();
			this.refreshDataContextMenuItem = new System.Windows.Forms.MenuItem();
			this.manageTemplatesContextMenuItem = new System.Windows.Forms.MenuItem();
			this.createAppContextMenuItem = new System.Windows.Forms.MenuItem();
			this.panelTasks.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelNameDescription.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panelBrand.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_logoPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_logoBottomPictureBox)).BeginInit();
			this.listViewPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// createAppFromTemplateMenuItem
			// 
			this.createAppFromTemplateMenuItem.Index = -1;
			resources.ApplyResources(this.createAppFromTemplateMenuItem, "createAppFromTemplateMenuItem");
			// 
			// createAppMenuItem
			// 
			this.createAppMenuItem.Index = -1;
			resources.ApplyResources(this.createAppMenuItem, "createAppMenuItem");
			this.createAppMenuItem.Click += new System.EventHandler(this.createApp_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemFile,
																					  this.menuItemView,
																					  this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemConfigureAndLoadData,
																						 this.menuItemManageTemplate,
																						 this.menuItemCreateApp,
																						 this.menuItemExit});
			resources.ApplyResources(this.menuItemFile, "menuItemFile");
			// 
			// menuItemConfigureAndLoadData
			// 
			this.menuItemConfigureAndLoadData.Index = 0;
			resources.ApplyResources(this.menuItemConfigureAndLoadData, "menuItemConfigureAndLoadData");
			this.menuItemConfigureAndLoadData.Click += new System.EventHandler(this.configureAndLoadDataMenuItem_Click);
			// 
			// menuItemManageTemplate
			// 
			this.menuItemManageTemplate.Index = 1;
			resources.ApplyResources(this.menuItemManageTemplate, "menuItemManageTemplate");
			this.menuItemManageTemplate.Click += new System.EventHandler(this.menuItemManageTemplate_Click);
			// 
			// menuItemCreateApp
			// 
			this.menuItemCreateApp.Index = 2;
			resources.ApplyResources(this.menuItemCreateApp, "menuItemCreateApp");
			this.menuItemCreateApp.Click += new System.EventHandler(this.menuItemCreateApp_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 3;
			resources.ApplyResources(this.menuItemExit, "menuItemExit");
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 1;
			this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemRefreshData});
			resources.ApplyResources(this.menuItemView, "menuItemView");
			// 
			// menuItemRefreshData
			// 
			this.menuItemRefreshData.Index = 0;
			resources.ApplyResources(this.menuItemRefreshData, "menuItemRefreshData");
			this.menuItemRefreshData.Click += new System.EventHandler(this.menuItemRefresh_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 2;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.helpTopicsMenuItem,
																						 this.menuItemAboutBox});
			resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
			// 
			// helpTopicsMenuItem
			// 
			this.helpTopicsMenuItem.Index = 0;
			resources.ApplyResources(this.helpTopicsMenuItem, "helpTopicsMenuItem");
			this.helpTopicsMenuItem.Click += new System.EventHandler(this.helpTopicsMenuItem_Click);
			// 
			// menuItemAboutBox
			// 
			this.menuItemAboutBox.Index = 1;
			resources.ApplyResources(this.menuItemAboutBox, "menuItemAboutBox");
			this.menuItemAboutBox.Click += new System.EventHandler(this.menuItemAboutBox_Click);
			// 
			// applicationTreeView
			// 
			this.applicationTreeView.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.applicationTreeView, "applicationTreeView");
			this.applicationTreeView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.applicationTreeView.HideSelection = false;
			this.applicationTreeView.ImageList = this.IconsImageList;
			this.applicationTreeView.ItemHeight = 16;
			this.applicationTreeView.Name = "applicationTreeView";
			this.applicationTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.applicationTreeView_AfterSelect);
			this.applicationTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.applicationTreeView_KeyUp);
			this.applicationTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.applicationTreeView_KeyDown);
			this.applicationTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.applicationTreeView_MouseDown);
			// 
			// IconsImageList
			// 
			this.IconsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.IconsImageList, "IconsImageList");
			this.IconsImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// appConfigContextMenu
			// 
			this.appConfigContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.editAppMenuItem,
																								 this.copyAppMenuItem,
																								 this.deleteAppMenuItem,
																								 this.renameAppMenuItem,
																								 this.saveAppAppAsTemplateMenuItem});
			this.appConfigContextMenu.Popup += new System.EventHandler(this.appConfigContextMenu_Popup);
			// 
			// editAppMenuItem
			// 
			this.editAppMenuItem.Index = 0;
			resources.ApplyResources(this.editAppMenuItem, "editAppMenuItem");
			this.editAppMenuItem.Click += new System.EventHandler(this.editAppMenuItem_Click);
			// 
			// copyAppMenuItem
			// 
			this.copyAppMenuItem.Index = 1;
			resources.ApplyResources(this.copyAppMenuItem, "copyAppMenuItem");
			this.copyAppMenuItem.Click += new System.EventHandler(this.copyAppMenuItem_Click);
			// 
			// deleteAppMenuItem
			// 
			this.deleteAppMenuItem.Index = 2;
			resources.ApplyResources(this.deleteAppMenuItem, "deleteAppMenuItem");
			this.deleteAppMenuItem.Click += new System.EventHandler(this.deleteAppMenuItem_Click);
			// 
			// renameAppMenuItem
			// 
			this.renameAppMenuItem.Index = 3;
			resources.ApplyResources(this.renameAppMenuItem, "renameAppMenuItem");
			this.renameAppMenuItem.Click += new System.EventHandler(this.renameAppMenuItem_Click);
			// 
			// saveAppAppAsTemplateMenuItem
			// 
			this.saveAppAppAsTemplateMenuItem.Index = 4;
			resources.ApplyResources(this.saveAppAppAsTemplateMenuItem, "saveAppAppAsTemplateMenuItem");
			this.saveAppAppAsTemplateMenuItem.Click += new System.EventHandler(this.saveAppAppAsTemplateMenuItem_Click);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// panelTasks
			// 
			this.panelTasks.BackColor = System.Drawing.SystemColors.Window;
			this.panelTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelTasks.Controls.Add(this.labelCommonTasks);
			resources.ApplyResources(this.panelTasks, "panelTasks");
			this.panelTasks.ForeColor = System.Drawing.SystemColors.ControlText;
			this.panelTasks.Name = "panelTasks";
			this.panelTasks.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTasks_Paint);
			// 
			// labelCommonTasks
			// 
			resources.ApplyResources(this.labelCommonTasks, "labelCommonTasks");
			this.labelCommonTasks.BackColor = System.Drawing.SystemColors.Control;
			this.labelCommonTasks.Name = "labelCommonTasks";
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panelNameDescription);
			this.panel1.Controls.Add(this.panelBrand);
			this.panel1.Controls.Add(this.listViewPanel);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panelNameDescription
			// 
			resources.ApplyResources(this.panelNameDescription, "panelNameDescription");
			this.panelNameDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelNameDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelNameDescription.Controls.Add(this.entityNameLabel);
			this.panelNameDescription.Controls.Add(this.entityDescLabel);
			this.panelNameDescription.Controls.Add(this.panel3);
			this.panelNameDescription.Name = "panelNameDescription";
			// 
			// entityNameLabel
			// 
			resources.ApplyResources(this.entityNameLabel, "entityNameLabel");
			this.entityNameLabel.Name = "entityNameLabel";
			// 
			// entityDescLabel
			// 
			resources.ApplyResources(this.entityDescLabel, "entityDescLabel");
			this.entityDescLabel.Name = "entityDescLabel";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.Control;
			this.panel3.Controls.Add(this.nameLabel);
			this.panel3.Controls.Add(this.descriptionLabel);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// descriptionLabel
			// 
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.Name = "descriptionLabel";
			// 
			// panelBrand
			// 
			resources.ApplyResources(this.panelBrand, "panelBrand");
			this.panelBrand.BackColor = System.Drawing.SystemColors.Control;
			this.panelBrand.Controls.Add(this.panel2);
			this.panelBrand.Controls.Add(this.u_logoBottomPictureBox);
			this.panelBrand.Name = "panelBrand";
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.u_logoPictureBox);
			this.panel2.Name = "panel2";
			// 
			// u_logoPictureBox
			// 
			resources.ApplyResources(this.u_logoPictureBox, "u_logoPictureBox");
			this.u_logoPictureBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.u_logoPictureBox.Image = Obrotro.PasswordManager.Admin.ADTool.Properties.Resources.OBROTRO_LOGO;
			this.u_logoPictureBox.Name = "u_logoPictureBox";
			this.u_logoPictureBox.TabStop = false;
			// 
			// u_logoBottomPictureBox
			// 
			resources.ApplyResources(this.u_logoBottomPictureBox, "u_logoBottomPictureBox");
			this.u_logoBottomPictureBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(115)), ((System.Byte)(156)));
			this.u_logoBottomPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.u_logoBottomPictureBox.Name = "u_logoBottomPictureBox";
			this.u_logoBottomPictureBox.TabStop = false;
			// 
			// listViewPanel
			// 
			resources.ApplyResources(this.listViewPanel, "listViewPanel");
			this.listViewPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.listViewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listViewPanel.Controls.Add(this.contentListView);
			this.listViewPanel.Controls.Add(this.listViewLabel);
			this.listViewPanel.Controls.Add(this.itemCountLabel);
			this.listViewPanel.Name = "listViewPanel";
			// 
			// contentListView
			// 
			resources.ApplyResources(this.contentListView, "contentListView");
			this.contentListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.nameColumnHeader,
																							  this.descColumnHeader});
			this.contentListView.FullRowSelect = true;
			this.contentListView.MultiSelect = false;
			this.contentListView.Name = "contentListView";
			this.contentListView.UseCompatibleStateImageBehavior = false;
			this.contentListView.View = System.Windows.Forms.View.Details;
			// 
			// nameColumnHeader
			// 
			resources.ApplyResources(this.nameColumnHeader, "nameColumnHeader");
			// 
			// descColumnHeader
			// 
			resources.ApplyResources(this.descColumnHeader, "descColumnHeader");
			// 
			// listViewLabel
			// 
			resources.ApplyResources(this.listViewLabel, "listViewLabel");
			this.listViewLabel.Name = "listViewLabel";
			// 
			// itemCountLabel
			// 
			resources.ApplyResources(this.itemCountLabel, "itemCountLabel");
			this.itemCountLabel.Name = "itemCountLabel";
			// 
			// appFormContextMenu
			// 
			this.appFormContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.editFormMenuItem,
																							   this.deleteFormMenuItem});
			this.appFormContextMenu.Popup += new System.EventHandler(this.contentListViewMenu_Popup);
			// 
			// editFormMenuItem
			// 
			this.editFormMenuItem.Index = 0;
			resources.ApplyResources(this.editFormMenuItem, "editFormMenuItem");
			this.editFormMenuItem.Click += new System.EventHandler(this.editFormMenuItem_Click);
			// 
			// deleteFormMenuItem
			// 
			this.deleteFormMenuItem.Index = 1;
			resources.ApplyResources(this.deleteFormMenuItem, "deleteFormMenuItem");
			this.deleteFormMenuItem.Click += new System.EventHandler(this.deleteFormMenuItem_Click);
			// 
			// rootContextMenu
			// 
			this.rootContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.configureEnvContextMenuItem,
																							this.refreshDataContextMenuItem,
																							this.manageTemplatesContextMenuItem,
																							this.createAppContextMenuItem});
			// 
			// configureEnvContextMenuItem
			// 
			this.configureEnvContextMenuItem.Index = 0;
			resources.ApplyResources(this.configureEnvContextMenuItem, "configureEnvContextMenuItem");
			this.configureEnvContextMenuItem.Click += new System.EventHandler(this.configureEnvContextMenuItem_Click);
			// 
			// refreshDataContextMenuItem
			// 
			this.refreshDataContextMenuItem.Index = 1;
			resources.ApplyResources(this.refreshDataContextMenuItem, "refreshDataContextMenuItem");
			this.refreshDataContextMenuItem.Click += new System.EventHandler(this.refreshDataContextMenuItem_Click);
			// 
			// manageTemplatesContextMenuItem
			// 
			this.manageTemplatesContextMenuItem.Index = 2;
			resources.ApplyResources(this.manageTemplatesContextMenuItem, "manageTemplatesContextMenuItem");
			this.manageTemplatesContextMenuItem.Click += new System.EventHandler(this.manageTemplatesContextMenuItem_Click);
			// 
			// createAppContextMenuItem
			// 
			this.createAppContextMenuItem.Index = 3;
			resources.ApplyResources(this.createAppContextMenuItem, "createAppContextMenuItem");
			this.createAppContextMenuItem.Click += new System.EventHandler(this.createAppContextMenuItem_Click);
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panelTasks);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.applicationTreeView);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.panelTasks.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelNameDescription.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panelBrand.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_logoPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_logoBottomPictureBox)).EndInit();
			this.listViewPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region Main
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs the message loop on this STA thread until the form closes. All setup happens in
            // the form's constructor and its Load handler.
            System.Windows.Forms.Application.Run(new MainForm());
        }
        #endregion

        #region Form Loaded

		private void MainForm_Load(object sender, System.EventArgs e)
		{
            // Restores what MainForm_Closed saved. If the key or the value is missing, the global
            // container is left as it is, and the method goes straight on to RefreshTasks and the
            // FullyConfigured check.
            RegistryKey reg = Registry.CurrentUser;
            RegistryKey subreg = reg.OpenSubKey("Software\\Obrotro\\ADTool");

			if (subreg != null)
			{
				// The cast to byte[] below assumes the stored value is the byte array that
				// MainForm_Closed wrote.
				Object regRefObject = subreg.GetValue("DataReference");
				if (regRefObject != null)
				{
					// Deserialize the Object into DataContainer
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter deserializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					// The custom binder is given the full name of the assembly that defines
					// DataContainer, for use while the serialized types are resolved.
					deserializer.Binder = new CommonUI.Serialization.CommonUIFlexibleSerializationBinder(typeof(Obrotro.PasswordManager.Admin.CommonUI.Data.DataContainer).Assembly.FullName);
					using (System.IO.MemoryStream refStream = new System.IO.MemoryStream((byte[])regRefObject))
					{
						try
						{
							// The deserialized container goes to the existing global's Load
							// method; Globals.DataContainer itself is not replaced.
							Obrotro.PasswordManager.Admin.CommonUI.Data.DataContainer dataContainer = (Obrotro.PasswordManager.Admin.CommonUI.Data.DataContainer) deserializer.Deserialize(refStream);
							Globals.DataContainer.Load(dataContainer);
							// now validate (ie: make sure that the datastore exists in the DB - may not be the case if the config
							// was changed outside of the ADTool.
							bool envIsValid = CommonUI.Helpers.Helper.CheckDataStore(ValueData.StoreInfo, false);
							// When the stored environment no longer matches the database,
							// CheckDataStore is relied on to have alerted the user, and the tool
							// shuts down.
							if (envIsValid)
							{
								// datastore did exist, now try to initialize
								bool didInit = Obrotro.PasswordManager.Admin.CommonUI.Data.DataManagement.InitializeAfterLoadingPersistedData();
								// A failed initialization does not stop the tool. Clearing
								// FullyConfigured makes the end of this method open the
								// configuration task instead of loading data.
								if (!didInit)
								{
									Globals.DataContainer.FullyConfigured = false;
									Log.Warning("Initialization failed while trying to get the persisted state of the ADTool. See details below...");
								}
							}
							else
							{   // environment is not valid. close the ADTool. an alert should already be shown.
                                // Returning right after Close skips the task panel and the data
                                // load below, so nothing more runs for a form that is closing.
                                Close();
                                return;
							}
						}
						catch(System.Runtime.Serialization.SerializationException se )
						{
							// A stored blob that cannot be deserialized is only logged. With
							// FullyConfigured cleared, Load continues into the configuration task,
							// and Closed writes nothing back unless the container becomes
							// configured again.
							if (Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.DataContainer != null)
							{
								Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.DataContainer.FullyConfigured = false;
							}
							Log.Warning("Serialization Exception while trying to get the persisted state of the ADTool. See details below...");
							Log.Warning(se);
						}
						catch (Obrotro.PasswordManager.Admin.Entities.Exceptions.DataVersionException ve)
						{
							// A data-version mismatch is logged as an error and also sent to
							// ProcessGeneralException, unlike the serialization case, which only
							// logs a warning.
							if (Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.DataContainer != null)
							{
								Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.DataContainer.FullyConfigured = false;
							}
							Log.Error(ve);
							// We don't want to catch this here. Exit the console such that a message is shown before quitting the console.
							CommonUI.Helpers.Helper.ProcessGeneralException(ve);
						}
						catch (System.Exception context)
						{
							// Any other failure while restoring takes the same route as a version
							// mismatch: the flag is cleared, the error is logged and it is then
							// passed to the general handler.
							if (Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.DataContainer != null)
							{
								Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.DataContainer.FullyConfigured = false;
							}
							
							Log.Error(context);
							CommonUI.Helpers.Helper.ProcessGeneralException(context);   // Exit the console
						}
					}
				}
			}

			// Runs on every path except the invalid-store exit, so the task links match
			// FullyConfigured as it was restored or cleared above.
			RefreshTasks();
			
			// Set Icons
			ApplicationFolder.ImageIndex = APPLICATIONS_FOLDER;
			ApplicationFolder.SelectedImageIndex = APPLICATIONS_FOLDER;
	
			// A configured container starts an asynchronous application load. An unconfigured one
			// sends the user straight into the configuration task.
			if (Globals.DataContainer.FullyConfigured)
			{
				RefreshData();
			}
			else
			{
				configAndLoadDataTask.Activate(this);
			}
		}

		#endregion
        
		#region RefreshData
		/// <summary>
		/// Reloads the application list from the store and, once the worker finishes, reselects the
		/// root node by its caption.
		/// </summary>
		internal void RefreshData()
		{
			RefreshApplications();
		}
		#endregion

		/// <summary>
		/// Enables or disables the commands that need a loaded environment, in both the main menu
		/// and the root context menu. Configure-and-load is never touched here, so it stays
		/// available in either state.
		/// </summary>
		private void SetRefreshMenuItemsState()
		{
			if (Globals.DataContainer.FullyConfigured) 
			{
                menuItemCreateApp.Enabled = true;
                menuItemRefreshData.Enabled = true;
                menuItemManageTemplate.Enabled = true;

                createAppContextMenuItem.Enabled = true;
                refreshDataContextMenuItem.Enabled = true;
                manageTemplatesContextMenuItem.Enabled = true;
			}
			else
			{
                menuItemCreateApp.Enabled = false;
                menuItemRefreshData.Enabled = false;
                menuItemManageTemplate.Enabled = false;

                createAppContextMenuItem.Enabled = false;
                refreshDataContextMenuItem.Enabled = false;
                manageTemplatesContextMenuItem.Enabled = false;
			}
		}
        

		private void SetAppConfigContextMenuItemsState()
		{
			if( this.contentListView.Items.Count > 0 )
			{
				this.editAppMenuItem.Enabled = true;
				this.copyAppMenuItem.Enabled = true;
				this.deleteAppMenuItem.Enabled = true;
				this.renameAppMenuItem.Enabled = true;
			}
			else
			{
				this.editAppMenuItem.Enabled = false;
				this.copyAppMenuItem.Enabled = false;
				this.deleteAppMenuItem.Enabled = false;
				this.renameAppMenuItem.Enabled = false;
			}
		}

        #region TasksManager

		private enum NodeType
		{
			Applications,
			Application
		}

		/// <summary>
		/// Rebuilds the task-link panel from scratch for the current selection and configuration
		/// state. Links are stacked from the top: each is placed at YStart, and YStart then grows
		/// by the link's height plus DISTANCE_BET_LABELS. For example, with 20-pixel links the
		/// second link starts 25 pixels below the first.
		/// </summary>
		public void RefreshTasks()
		{
            SetRefreshMenuItemsState();
			int YStart = DISTANCE_BET_LABELS + 28;
			panelTasks.SuspendLayout();
            
			// We have not removed the first 
			//   control from the array because
			//   it's the default "Task" label

			while (panelTasks.Controls.Count > 1)
				panelTasks.Controls.RemoveAt(1);
			// The selection decides which links appear. No selection or the root shows the
			// environment-level tasks, an application node shows the per-application tasks, and
			// any other node leaves only the header label.
			System.Windows.Forms.TreeNode selectedNode = applicationTreeView.SelectedNode;


			if (Globals.DataContainer.FullyConfigured) 
			{
				if (selectedNode == null || selectedNode == ApplicationFolder) 
				{
					// TaskLink receives the task, its top coordinate and this form. TaskLabelClick
					// later expects to find the task in the link's Tag.
					TaskLink configureAndLoadEnvLink = new TaskLink(configAndLoadDataTask, YStart, this);
					
					configureAndLoadEnvLink.TabIndex = 0;
					panelTasks.Controls.Add(configureAndLoadEnvLink);                                
					YStart += DISTANCE_BET_LABELS + configureAndLoadEnvLink.Height;

                    TaskLink refreshDataLink = new TaskLink(refreshDataTask, YStart, this);
					refreshDataLink.TabIndex = 1;
					panelTasks.Controls.Add(refreshDataLink);                                
					YStart += DISTANCE_BET_LABELS + refreshDataLink.Height;

					TaskLink manageTemplateLink = new TaskLink(manageTemplateTask, YStart, this);
						manageTemplateLink.TabIndex = 2;
						panelTasks.Controls.Add(manageTemplateLink);
						YStart += DISTANCE_BET_LABELS + manageTemplateLink.Height;

                    TaskLink createAppLink = new TaskLink(createAppTask, YStart, this);
					createAppLink.TabIndex = 3;
					panelTasks.Controls.Add(createAppLink);                                
					YStart += DISTANCE_BET_LABELS + createAppLink.Height;
				}
				else
				{
					// Only nodes tagged with an application get per-application links.
					// UpdateTreeView tags every child of the root this way.
					if ( (selectedNode.Tag != null) && (selectedNode.Tag is Obrotro.PasswordManager.Admin.Entities.IApplication) ) 
					{
						TaskLink editAppLink = new TaskLink(editApplicationTask, YStart, this);
						editAppLink.TabIndex = 0;
						panelTasks.Controls.Add(editAppLink);                                
						YStart += DISTANCE_BET_LABELS + editAppLink.Height;

						TaskLink copyAppLink = new TaskLink(this.copyApplicationTask, YStart, this);
						copyAppLink.TabIndex = 1;
						panelTasks.Controls.Add(copyAppLink);                                
						YStart += DISTANCE_BET_LABELS + copyAppLink.Height;
							
						TaskLink deleteAppLink = new TaskLink(this.deleteApplicationTask, YStart, this);
						deleteAppLink.TabIndex = 2;
						panelTasks.Controls.Add(deleteAppLink);                                
						YStart += DISTANCE_BET_LABELS + deleteAppLink.Height;

						TaskLink renameAppLink = new TaskLink(this.renameApplicationTask, YStart, this);
						renameAppLink.TabIndex = 3;
						panelTasks.Controls.Add(renameAppLink);                                
						YStart += DISTANCE_BET_LABELS + renameAppLink.Height;

						TaskLink saveAppAsTempAppLink = new TaskLink(this.saveAppAsTemplateTask, YStart, this);
						saveAppAsTempAppLink.TabIndex = 3;
						panelTasks.Controls.Add(saveAppAsTempAppLink);                                
						YStart += DISTANCE_BET_LABELS + saveAppAsTempAppLink.Height;
					}
				}
			} 
			else 
			{
				// Until the environment is configured, only the configure-and-load link is
				// offered, whichever node is selected.
				TaskLink configureAndLoadEnvLink = new TaskLink(configAndLoadDataTask, YStart, this);
                
				configureAndLoadEnvLink.TabIndex = 0;
				panelTasks.Controls.Add(configureAndLoadEnvLink);                                
				YStart += DISTANCE_BET_LABELS + configureAndLoadEnvLink.Height;
			}

			// Pairs with the SuspendLayout above, so all the removals and additions are laid out
			// in one pass.
			panelTasks.ResumeLayout();
		}
		#endregion

		#region DeleteApplication
		/// <summary>
		/// Called from the Delete-key handler. It activates the shared delete task with this form
		/// as context.
		/// </summary>
		private void DeleteApplication()
		{
			this.deleteApplicationTask.Activate( this );
		}
		#endregion

		#region AssignImages
		/// <summary>
		/// Reads the application from the node's Tag, so the Tag must be set before this call. A
		/// type other than Desktop, Web or Host leaves the node's image indices unchanged. The same
		/// node is returned so the caller can reassign it.
		/// </summary>
		private System.Windows.Forms.TreeNode AssignImages(System.Windows.Forms.TreeNode appNode)
		{
			Obrotro.PasswordManager.Admin.Entities.IApplication application = (Obrotro.PasswordManager.Admin.Entities.IApplication) appNode.Tag;

			switch(application.Type)
			{
				case Obrotro.PasswordManager.Admin.Entities.AppType.Desktop:
					appNode.ImageIndex = APPLICATION_DESKTOP;
					appNode.SelectedImageIndex = APPLICATION_DESKTOP;
					break;

				case Obrotro.PasswordManager.Admin.Entities.AppType.Web:
					appNode.ImageIndex = APPLICATION_WEB;
					appNode.SelectedImageIndex = APPLICATION_WEB;
					break;

				case Obrotro.PasswordManager.Admin.Entities.AppType.Host:
					appNode.ImageIndex = APPLICATION_HOST;
					appNode.SelectedImageIndex = APPLICATION_HOST;
					break;
			}
			return appNode;
		}
		#endregion

		#region GetApplications
		/// <summary>
		/// Reads all applications for the given store. If enumeration partly fails, the error is
		/// reported and the entities that did load are returned, so the tree still shows what could
		/// be read. Any other exception goes back to the caller.
		/// </summary>
		private Obrotro.PasswordManager.Admin.Entities.IApplicationList GetApplications(Obrotro.PasswordManager.Admin.BusinessLayer.IStorageReference sRef)
		{
            Obrotro.PasswordManager.Admin.BusinessLayer.IApplicationManager applicationManager =  new ApplicationManager();									   
            Obrotro.PasswordManager.Admin.Entities.IApplicationList result = null;
				
			try
			{
				result = applicationManager.ReadAllApplications(sRef, true);									   
					
			}
			catch (Obrotro.PasswordManager.Admin.Entities.Exceptions.EntityEnumerationException ex)
			{
				CommonUI.Helpers.Helper.ProcessGeneralException(ex);
				result = (Obrotro.PasswordManager.Admin.Entities.IApplicationList) ex.ValidEntities; 
			}

			return result;
		}
		#endregion

		private void createApp_Click(object sender, System.EventArgs e)
		{
			this.createAppTask.Activate( this );
		}
		
				 
		 #region RefreshApplications

		/// <summary>
		/// Lets the worker thread change a control's cursor by re-running SetCursor on the thread
		/// that owns the control.
		/// </summary>
		private delegate void SetCursorCallback(System.Windows.Forms.Control control, System.Windows.Forms.Cursor cursor);
		
		/// <summary>
		/// Invoke blocks until the UI thread has run the callback, so the cursor has been changed
		/// before the worker moves on to the store read.
		/// </summary>
		private void SetCursor(System.Windows.Forms.Control control, System.Windows.Forms.Cursor cursor)
		{
			if (control.InvokeRequired == true)
			{
				SetCursorCallback callback = new SetCursorCallback(SetCursor);
				control.Invoke(callback, new object[]{control, cursor});
			}
			else
			{
				control.Cursor = cursor;
			}
		}

		private delegate void TreeUpdater(Obrotro.PasswordManager.Admin.Entities.IApplicationList apps, string nodeToSelect);

		/// <summary>
		/// Runs on a thread-pool thread. The store read happens here, off the UI thread, and only
		/// the tree rebuild goes back through Invoke. nodeToSelect arrives as an object from
		/// QueueUserWorkItem and is passed on as the string that UpdateTreeView expects.
		/// </summary>
		private void RefreshApplicationsImp(object nodeToSelect)
		{
			try
			{
				SetCursor(applicationTreeView, System.Windows.Forms.Cursors.WaitCursor);
				Obrotro.PasswordManager.Admin.Entities.IApplicationList apps = GetApplications(ValueData.StoreInfo);
			
				// Update tree
				applicationTreeView.Invoke(new TreeUpdater(this.UpdateTreeView), new object[]{apps, nodeToSelect});
			}
			catch (System.Exception ex)
			{
				// Exceptions on this worker thread are only logged, because an exception escaping
				// a thread-pool callback would end the process.
				Log.Error(ex);
			}
			finally
			{
				// The cursor reset has its own guard because Invoke throws once the tree's handle
				// is gone, for example if the form closed during the read.
				try
				{
					SetCursor(applicationTreeView, System.Windows.Forms.Cursors.Default);
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Runs on the UI thread. It rebuilds the root's children in the order the list returns
		/// them, expands the root, refreshes the rest of the window for the root, and then
		/// reselects the requested node by its text.
		/// </summary>
		private void UpdateTreeView(Obrotro.PasswordManager.Admin.Entities.IApplicationList apps, string nodeToSelect)
		{
			// The root is cleared before the null check, so a null list leaves it empty rather
			// than still showing the old applications.
			ApplicationFolder.Nodes.Clear();

			try
			{
				if( apps != null )
				{
					this.applicationTreeView.BeginUpdate();

					foreach (Obrotro.PasswordManager.Admin.Entities.IApplication application in apps) 
					{
						System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode( application.Name );
						node.Tag = application;
						node = AssignImages(node);
						ApplicationFolder.Nodes.Add(node);
					}
					this.applicationTreeView.EndUpdate();
				}

				ApplicationFolder.Expand();
				applicationTreeView.Refresh();

				// RefreshADTool is given the root explicitly, so the list view and the task links
				// show the new set of applications even when the selection itself does not change.
				RefreshADTool(ApplicationFolder);

				if( nodeToSelect != null )
				{
					// Utility.GetNode looks up a node under the root by the given text;
					// RefreshApplications() passes the root's own caption. Selecting a node other
					// than the current one raises AfterSelect, which runs RefreshADTool again for
					// it.
					System.Windows.Forms.TreeNode nodeForSelection = Utility.GetNode( ApplicationFolder, nodeToSelect );
					applicationTreeView.SelectedNode = nodeForSelection;
				}
			}
			catch (System.Exception ex)
			{
				CommonUI.Helpers.Helper.ProcessGeneralException(ex); 
			}
			finally
			{
				// Set cursor to default
				applicationTreeView.Cursor = System.Windows.Forms.Cursors.Default;
				// DoEvents lets pending messages, such as repaints, run now, so the rebuilt tree
				// and the restored cursor show without waiting.
				System.Windows.Forms.Application.DoEvents();
			}
		}

		internal void RefreshApplications()
		{
			// Passing the root's caption makes the root the selected node after the reload.
			RefreshApplications(ApplicationFolder.Text);
		}

		/// <summary>
		/// Returns as soon as the load is queued. The tree has not been updated yet when this
		/// method returns, so callers must not read it expecting the new data.
		/// </summary>
		internal void RefreshApplications(string nodeToSelect)
		{
		
			try
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.RefreshApplicationsImp), nodeToSelect);

			}
			catch (System.Exception ex)
			{
				// Only queuing the work can fail here. Errors during the load itself are handled
				// inside RefreshApplicationsImp.
				CommonUI.Helpers.Helper.ProcessGeneralException(ex);
			}
			finally
			{
				// Set cursor to default
				this.Cursor = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.Application.DoEvents();
			}

		}
		#endregion


        #region TreeView Events

        private void applicationTreeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete on an application node starts the delete task. On the root, or with nothing
			// selected, the key does nothing.
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				System.Windows.Forms.TreeNode selectedNode  = applicationTreeView.SelectedNode;

				if( (selectedNode != null) && (selectedNode.Tag is Obrotro.PasswordManager.Admin.Entities.IApplication) )
				{  
					DeleteApplication();
				}

			}

		}
        #endregion
	
		#region ShowApplication

		/// <summary>
		/// Fills the list view with the pages of one application. Only the name of the application
		/// passed in is used: a fresh copy is read from the store so the pages match current data.
		/// If the application no longer exists, an error is shown and the tree is reloaded, which
		/// drops the stale node.
		/// </summary>
		private void ShowApplication(Obrotro.PasswordManager.Admin.Entities.IApplication application)
		{
			try
			{
				Obrotro.PasswordManager.Admin.BusinessLayer.IApplicationManager applicationManager =  new ApplicationManager();

				application = applicationManager.ReadApplicationByName(ValueData.StoreInfo, application.Name, false);
								
				contentListView.BeginUpdate();
				contentListView.ContextMenu = this.appFormContextMenu;
				contentListView.Items.Clear();
				// Column 1 holds the form type here, while ShowApplications puts the description
				// in the same column.
				contentListView.Columns[1].Text = Globals.LocalizedStrings.Load("PasswordManager_ADTool_", "FormType");
				if (application.Pages != null)
				{

					Obrotro.PasswordManager.Admin.CommonUI.Utilities helperMethods = new CommonUI.Utilities();
					System.Windows.Forms.ListViewItem contentItem;
	
					foreach( Obrotro.PasswordManager.Admin.Entities.IPage appPage in application.Pages )
					{
						contentItem = new System.Windows.Forms.ListViewItem( appPage.Name );
                        // The second column shows the enum description of the window action that
                        // the helper derives from the page's form type.
                        contentItem.SubItems.Add(helperMethods.GetEnumDescription(helperMethods.ConvertFormTypeIntoWindowAction(appPage)));
						contentItem.Tag = appPage;
						contentListView.Items.Add(contentItem);
					}
				}

				contentListView.EndUpdate();

				listViewLabel.Text = Globals.LocalizedStrings.Load("PasswordManager_ADTool_", "ApplicationForms");
				SetListViewItemCount(contentListView.Items.Count);
			}
			catch(Obrotro.PasswordManager.Admin.Entities.Exceptions.EntityNotFoundException et)
			{
				CommonUI.Helpers.Display.Error( et.ExceptionId );
				RefreshApplications();
				return;
			}			
			catch (System.Exception ex)
			{
				CommonUI.Helpers.Helper.ProcessGeneralException(ex);
			}
		}
		#endregion
		
		#region ShowApplications

		/// <summary>
		/// Lists the applications already in the tree rather than reading the store, so it shows
		/// the result of the last completed refresh. Each list item carries, in its Tag, the same
		/// application object as its tree node.
		/// </summary>
		private void ShowApplications()
		{
			try
			{
				contentListView.BeginUpdate();
				contentListView.ContextMenu = this.appConfigContextMenu;
				contentListView.Items.Clear();
				// Uses the description label's caption minus its last character as the column
				// header, so that caption must be at least one character long; for example
				// "Description:" would become "Description".
				contentListView.Columns[1].Text = descriptionLabel.Text.Substring(0, descriptionLabel.Text.Length - 1);

				System.Windows.Forms.TreeNode appFolder		= ApplicationFolder;
				if( (appFolder.Nodes != null) && (appFolder.Nodes.Count > 0) )
				{
					Obrotro.PasswordManager.Admin.Entities.IApplication appInstance;

					System.Windows.Forms.ListViewItem contentItem;
					foreach( System.Windows.Forms.TreeNode applicationNode in appFolder.Nodes )
					{
						appInstance = (Obrotro.PasswordManager.Admin.Entities.IApplication) applicationNode.Tag;
						contentItem = new System.Windows.Forms.ListViewItem( appInstance.Name );
						contentItem.SubItems.Add( appInstance.Description );
						contentItem.Tag = appInstance;
						contentListView.Items.Add( contentItem );
					}
				}
				contentListView.EndUpdate();

				listViewLabel.Text = APPLICATION_FOLDER;
				SetListViewItemCount(contentListView.Items.Count);
			}
			catch (System.Exception ex)
			{
				CommonUI.Helpers.Helper.ProcessGeneralException(ex);
			}
		}
		#endregion

		#region SetItemCount
		private void SetListViewItemCount( int itemCount )
		{
			// Exactly one item gets the singular caption; every other count, zero included, gets
			// the plural caption formatted with the count. So 0 and 3 items use the multiple-items
			// text, and 1 uses the one-item text.
			string strItemCount = contentListView.Items.Count != 1 ? Globals.LocalizedStrings.Load( "PasswordManager_ADTool_", "List_MultipleItemsCaption",contentListView.Items.Count ) : Globals.LocalizedStrings.Load("PasswordManager_ADTool_", "List_OneItemCaption");
			itemCountLabel.Text = strItemCount;
		}
		#endregion

		#region RefreshADTool
		/// <summary>
		/// The central refresh for a node. It sets the tree's context menu, the name and
		/// description header, the task links and the list contents. It is called on selection, on
		/// mouse-down, on the menu key and after every tree rebuild.
		/// </summary>
		public void RefreshADTool( System.Windows.Forms.TreeNode selectedNode )
		{
			if (selectedNode == ApplicationFolder) 
			{
				applicationTreeView.ContextMenu = this.rootContextMenu;
				listViewLabel.Text = APPLICATION_FOLDER;
				this.entityNameLabel.Text = listViewLabel.Text;
				this.entityDescLabel.Text = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "ApplicationFolder_Description");

				RefreshTasks();
				ShowApplications();

				// An empty list gets no context menu at all, since every application command needs
				// an item to act on.
				if( contentListView.Items.Count > 0 )
				{
					contentListView.ContextMenu = this.appConfigContextMenu;
				}
				else
				{
					contentListView.ContextMenu = null;
				}
			} 
			else 
			{
				if (selectedNode.Tag != null) 
				{
					if (selectedNode.Tag is Obrotro.PasswordManager.Admin.Entities.IApplication)
					{
						applicationTreeView.ContextMenu = this.appConfigContextMenu;
						this.entityNameLabel.Text = ((Obrotro.PasswordManager.Admin.Entities.IApplication)selectedNode.Tag).Name;
						this.entityDescLabel.Text = ((Obrotro.PasswordManager.Admin.Entities.IApplication)selectedNode.Tag).Description;

						RefreshTasks();
						ShowApplication ( (Obrotro.PasswordManager.Admin.Entities.IApplication) selectedNode.Tag );
						
						if( contentListView.Items.Count > 0 )
						{
							contentListView.ContextMenu = this.appFormContextMenu;
							// A single remaining page cannot be deleted from this menu. The list
							// view's Popup handler applies the same rule again each time the menu
							// opens.
							if (contentListView.Items.Count == 1)
							{
								this.deleteFormMenuItem.Enabled = false;
							}
							else
							{
								this.deleteFormMenuItem.Enabled = true;
							}
						}
						else
						{
							contentListView.ContextMenu = null;
						}
					}
				} else {

					if (selectedNode == ApplicationFolder) 
					{
						applicationTreeView.ContextMenu = this.rootContextMenu;
					}
				}
			}
		}
		#endregion

		#region applicationTreeView_AfterSelect
		private void applicationTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{

			// Runs whenever the selection changes, whether by keyboard or in code. Mouse-down also
			// calls RefreshADTool directly.
			RefreshADTool( e.Node );
		}

		#endregion

		#region TaskLabelClick
		public void TaskLabelClick( TaskLink sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
		{
			// The callback for the task links. A link whose Tag is not a task is ignored.
			Obrotro.PasswordManager.Admin.ADTool.Tasks.ADTTask relatedTask = sender.Tag as Obrotro.PasswordManager.Admin.ADTool.Tasks.ADTTask;

			if( relatedTask != null )
			{
				relatedTask.Activate( this );
			}
		}
		#endregion

		#region ResetLinkLabel_MouseEnter
		private void ResetLinkLabel_MouseEnter(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.LinkLabel)sender).BackColor = System.Drawing.SystemColors.Control;
		}
		#endregion

		#region menuItemExit_Click
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region menuItemRefresh_Click
		private void menuItemRefresh_Click(object sender, System.EventArgs e)
		{
			// The View-menu Refresh reloads directly, without going through the refresh task that
			// the root context menu and the task link use.
			this.RefreshData();
		}
		#endregion


		#region configureAndLoadDataMenuItem_Click
		private void configureAndLoadDataMenuItem_Click(object sender, System.EventArgs e)
		{
			this.configAndLoadDataTask.Activate( this );
		}
		#endregion


		private void panelTasks_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
        
				#region Init Logger

				/// <summary>
				/// Builds the logger from up to two adapters. It first tries to load a trace module
				/// assembly and add the adapter returned by its static GetCDFLogAdapter method; any
				/// failure there is swallowed, and the tool runs without it. The event-log adapter
				/// is always added and accepts only warnings and errors.
				/// </summary>
				private void InitializeLogAdapter()
				{
					Obrotro.PasswordManager.Admin.Utilities.EnhancedLogAdapterCollection adapters = new Obrotro.PasswordManager.Admin.Utilities.EnhancedLogAdapterCollection();
					                                    
					// load the ADToolTraceModule
					try
					{
					System.Reflection.AssemblyName reportsAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
					System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName();
					assemblyName.Version = reportsAssemblyName.Version;
					assemblyName.CultureInfo = reportsAssemblyName.CultureInfo;
					assemblyName.SetPublicKeyToken(reportsAssemblyName.GetPublicKeyToken());
					// The module's identity copies this assembly's version, culture and public key
					// token, changing only the simple name, so a module built with a different
					// version or key will not load.
					assemblyName.Name = "ADToolTraceModule";
					System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(assemblyName.ToString());
					Type adTraceLoggerType = assembly.GetType("Obrotro.PasswordManager.Admin.ADTool.ADToolTraceModule");
					System.Reflection.MethodInfo getLogAdapter = adTraceLoggerType.GetMethod("GetCDFLogAdapter");
					// The method is invoked with a null target, so GetCDFLogAdapter must be static
					// for this call to succeed.
					Obrotro.PasswordManager.Admin.Utilities.IEnhancedLogAdapter cdfAdapter = (Obrotro.PasswordManager.Admin.Utilities.IEnhancedLogAdapter)getLogAdapter.Invoke(null, null);
					cdfAdapter.LCID = 1033;
					adapters.Add(cdfAdapter);
					}
					catch (System.Exception)
					{
					}
                
					// initialize the fall-back LogAdapter
                
					Obrotro.PasswordManager.Admin.Utilities.IEnhancedLogAdapter eventLogAdapter = new Obrotro.PasswordManager.Admin.Utilities.EventLogAdapter("Application", ".", "Obrotro Password Manager Console");
					eventLogAdapter.SeverityFilter = Obrotro.PasswordManager.Admin.Utilities.SeverityFilter.Warning | Obrotro.PasswordManager.Admin.Utilities.SeverityFilter.Error;
					adapters.Add(eventLogAdapter);
					// Log.Initialize runs last, so it receives the complete collection of
					// adapters.
					Log.Initialize(adapters);
				}

				#endregion

		/// <summary>
		/// On FormClosed: 
		/// Persist stateful information about this instance of the console such that on load
		/// (see MainForm_Load), we can preserve Environment data
		/// across different instances of the console on the machine.
		/// </summary>
		private void MainForm_Closed(object sender, System.EventArgs e)
		{
			// Nothing is written while the container is unconfigured. Any value stored earlier
			// stays in the registry and is read again on the next start.
			if( Globals.DataContainer.FullyConfigured)
			{
				
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				System.IO.MemoryStream refStream = new System.IO.MemoryStream();
				serializer.Serialize(refStream, Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.DataContainer);
					
				RegistryKey reg				= Registry.CurrentUser;
				// CreateSubKey opens the current-user key if it exists and creates it otherwise,
				// at the same path that MainForm_Load opens.
				RegistryKey subreg	        = reg.CreateSubKey("Software\\Obrotro\\ADTool");
				
				subreg.SetValue("DataReference", refStream.GetBuffer());
			}
		}

		#region contentListViewMenu_Popup
		/// <summary>
		/// The page menu is rebuilt on every popup. It starts empty and gets edit and delete only
		/// when a page item is selected and the list caption is the application-forms text that
		/// ShowApplication sets. A right-click with nothing selected therefore shows an empty menu.
		/// </summary>
		private void contentListViewMenu_Popup(object sender, System.EventArgs e)
		{
			this.appFormContextMenu.MenuItems.Clear();
			if(this.contentListView.SelectedItems.Count >  0 )
			{
				System.Windows.Forms.ListViewItem selectedItem = this.contentListView.SelectedItems[0];
				if( (selectedItem != null) &&
					(selectedItem.Tag is Obrotro.PasswordManager.Admin.Entities.IPage ) 
					&& (this.listViewLabel.Text == Globals.LocalizedStrings.Load("PasswordManager_ADTool_", "ApplicationForms")) )
				{
					this.appFormContextMenu.MenuItems.AddRange( new System.Windows.Forms.MenuItem [] { editFormMenuItem, deleteFormMenuItem } );
					// Delete is disabled when the application has only one page, so at least one
					// page always remains.
					if ( this.contentListView.Items.Count == 1 )
					{
						this.deleteFormMenuItem.Enabled = false;
					}
					else
					{
						this.deleteFormMenuItem.Enabled = true;
					}
				}
			}
		}
		#endregion

		#region editFormMenuItem_Click
		private void editFormMenuItem_Click(object sender, System.EventArgs e)
		{
			EditApplicationFormTask editAppFormTask = new EditApplicationFormTask();
			editAppFormTask.Activate(this);
		}
		#endregion

		#region deleteFormMenuItem_Click
		private void deleteFormMenuItem_Click(object sender, System.EventArgs e)
		{
			// Assumes a selected list item and a selected application node. The popup handler
			// offers this item only when a page is selected in an application's list.
			System.Windows.Forms.ListViewItem selectedItem = this.contentListView.SelectedItems[0];
			Obrotro.PasswordManager.Admin.Entities.IApplication parentApplication = this.applicationTreeView.SelectedNode.Tag as Obrotro.PasswordManager.Admin.Entities.IApplication;

			Obrotro.PasswordManager.Admin.ADTool.HelperForms.ADToolDeleteAppPageForm deleteAppPageForm = new Obrotro.PasswordManager.Admin.ADTool.HelperForms.ADToolDeleteAppPageForm();
						deleteAppPageForm.Text = Globals.LocalizedStrings.Load("PasswordManager", "_Task_Delete_ApplicationForm");
			deleteAppPageForm.StorageReference = ValueData.StoreInfo;
			deleteAppPageForm.DataObject = selectedItem.Tag as Obrotro.PasswordManager.Admin.Entities.IEntityInfo;
						deleteAppPageForm.Prompt = Globals.LocalizedStrings.Load("PasswordManager", "_Task_Delete_ApplicationForm_Prompt");
			deleteAppPageForm.ObjectName = ((Obrotro.PasswordManager.Admin.Entities.IPage)selectedItem.Tag).Name;
			deleteAppPageForm.ParentApplication = parentApplication;
			deleteAppPageForm.ShowDialog();

			// Only the list view is refreshed when the dialog reports a change. ShowApplication
			// rereads the application by name, so the removed page disappears, while the tree
			// stays as it is.
			if (deleteAppPageForm.RefreshTree == true)
			{
				//Refreshing the right panel only.
				this.ShowApplication(parentApplication);
			}
		}
		#endregion

		/// <summary>
		/// Acts only when the menu opens over the list view. With no selection the menu is emptied;
		/// with an application selected and the menu empty, it is refilled with the item-level
		/// commands. Opening the menu from the tree leaves its items unchanged.
		/// </summary>
		private void appConfigContextMenu_Popup(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ContextMenu contextMenu = sender as System.Windows.Forms.ContextMenu;
			if( contextMenu.SourceControl == this.contentListView )
			{
				if( this.contentListView.SelectedItems.Count > 0 )
				{
					if( (this.contentListView.SelectedItems[0].Tag is Obrotro.PasswordManager.Admin.Entities.IApplication ) &&
						(appConfigContextMenu.MenuItems.Count == 0) )
					{
						appConfigContextMenu.MenuItems.AddRange( GetApplicationMenuItems() );
					}
				}
				else
				{
					appConfigContextMenu.MenuItems.Clear();
				}
			}

		}

		private System.Windows.Forms.MenuItem[] GetApplicationMenuItems()
		{
			// Omits renameAppMenuItem, so once the menu has been cleared and refilled it no longer
			// offers rename.
			return new System.Windows.Forms.MenuItem[] { editAppMenuItem, copyAppMenuItem, deleteAppMenuItem, this.saveAppAppAsTemplateMenuItem };
		}

		private System.Windows.Forms.MenuItem[] GetApplicationFolderMenuItems()
		{
			return new System.Windows.Forms.MenuItem[] { editAppMenuItem, copyAppMenuItem, deleteAppMenuItem, this.saveAppAppAsTemplateMenuItem };
		}

		private void menuItemAboutBox_Click(object sender, System.EventArgs e)
		{
			this.dlgHelpAbout.ShowDialog();
		}

		#region editAppMenuItem_Click
		private void editAppMenuItem_Click(object sender, System.EventArgs e)
		{
			// Uses a new EditApplicationTask here instead of the shared editApplicationTask field
			// that the task link activates.
			EditApplicationTask editAppTask = new EditApplicationTask();
			editAppTask.Activate(this);
		}
		#endregion

		#region deleteAppMenuItem_Click
		private void deleteAppMenuItem_Click(object sender, System.EventArgs e)
		{
			DeleteApplicationTask deleteAppTask = new DeleteApplicationTask();
			deleteAppTask.Activate(this);
		}
		#endregion

		#region renameAppMenuItem_Click
		private void renameAppMenuItem_Click(object sender, System.EventArgs e)
		{
						RenameApplicationTask renameAppTask = new RenameApplicationTask();
						renameAppTask.Activate(this);
		}
		#endregion

		#region createAppMenuItem_Click
		private void menuItemCreateApp_Click(object sender, System.EventArgs e)
		{
			CreateApplicationTask createAppTask = new CreateApplicationTask();
			createAppTask.Activate(this);
		}
		#endregion

		#region refreshDataMenuItem_Click
		private void refreshDataMenuItem_Click(object sender, System.EventArgs e)
		{
			RefreshDataTask refreshData = new RefreshDataTask();
            refreshData.Activate(this);
		}
		#endregion

		#region createAppContextMenuItem_Click
		private void createAppContextMenuItem_Click(object sender, System.EventArgs e)
		{
			this.createAppTask.Activate(this);
		}
		#endregion

		#region helpTopicsMenuItem_Click
		private void helpTopicsMenuItem_Click(object sender, System.EventArgs e)
		{
			// Opens the help file at a fixed topic. F1 reaches the same topic through
			// MainForm_HelpRequested.
			System.Windows.Forms.Help.ShowHelp(this, CommonUI.Data.Globals.HelpFile, System.Windows.Forms.HelpNavigator.Topic, 
				"Defined_Applications.html" );
		}
        #endregion

        private void copyAppMenuItem_Click(object sender, System.EventArgs e)
        {
            this.copyApplicationTask.Activate(this);
        }


	private void saveAppAppAsTemplateMenuItem_Click(object sender, System.EventArgs e)
    {
        this.saveAppAsTemplateTask.Activate(this);
    }

    private void menuItemManageTemplate_Click(object sender, System.EventArgs e)
    {
        this.manageTemplateTask.Activate(this);
    }

    #region Context Menu


    private void refreshDataContextMenuItem_Click(object sender, System.EventArgs e)
    {
        this.refreshDataTask.Activate(this);
    }

    private void configureEnvContextMenuItem_Click(object sender, System.EventArgs e)
    {
        this.configAndLoadDataTask.Activate(this);
    }

    private void manageTemplatesContextMenuItem_Click(object sender, System.EventArgs e)
    {
        this.manageTemplateTask.Activate(this);
    }
    #endregion

    private void MainForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
        // Marking the request handled stops the default help processing from also running. The
        // same topic as the Help menu is then shown.
        hlpevent.Handled = true;
        this.helpTopicsMenuItem_Click(sender, hlpevent);
    }

    #region SetIcon

    private void SetIcon()
    {
        this.Icon = CommonUI.Helpers.Display.GetLargeIcon(CommonControls.IconLibrary.IconId.ADT_TOOL);
    }
    #endregion

    #region Backup MouseUp Event
    private void applicationTreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Need to backup MouseUp event - when a node not partially selected then he Clicked event is no longer raised
        System.Windows.Forms.TreeNode item = applicationTreeView.GetNodeAt(e.X, e.Y);
        // The node under the pointer is selected for any mouse button, so a right-click updates
        // the view and the context menu for that node before the menu appears. Selecting a
        // different node also raises AfterSelect, so RefreshADTool runs twice in that case.
        // Clicking empty space removes the tree's context menu.
        if( item != null )
        {
            this.applicationTreeView.SelectedNode = item;
            RefreshADTool( item );
        }
        else
            this.applicationTreeView.ContextMenu = null;
    }

    private void applicationTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        System.Windows.Forms.TreeNode selectedNode;
        // Perform the popup here as the TreeView will not perform the default action based on it's interpretation
        if( e.KeyCode == System.Windows.Forms.Keys.Apps )
        {
            // The Apps key refreshes the view for the selected node, so the tree's ContextMenu
            // matches that node before the menu opens.
            selectedNode = this.applicationTreeView.SelectedNode;
            if( selectedNode != null )
                RefreshADTool( selectedNode );
        }
    }
    #endregion

}
}
