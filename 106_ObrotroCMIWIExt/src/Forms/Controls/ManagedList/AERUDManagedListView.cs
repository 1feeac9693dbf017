/*
 * Two list controls each combine a ListView, a title label, an add-edit-remove button panel and a
 * move up/down panel, and an event-argument type carries a ListView with a Handled flag. Each
 * constructor must run InitializeComponent first, because it then hands the designer-built list
 * and buttons to the inherited ManagedList, AddButton, EditButton, RemoveButton, MoveUpButton and
 * MoveDownButton properties. The designer properties forward to the child controls: the title
 * drives label visibility and the list's accessible name, the show flags toggle panel visibility,
 * and the shortcut set goes to both panels. A SizeChanged handler keeps a lone column as wide as
 * the list's client area.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.Forms.Controls.ManagedList
{
	/// <summary>
	/// The ViewControl for managing a set of items in a ListView.
	/// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
    public class AERUDManagedListView : ManagedListViewBase
    {
	    #region Member data
        private System.ComponentModel.IContainer components;

        private UpDownButtonPanel u_UpDownButtonPanel;
        private AERButtonPanel u_AERButtonPanel;
        private Label u_ListTitle;
        /// <summary>
        /// Protected, so derived classes can reach the list directly as well as through the
        /// inherited ManagedList.
        /// </summary>
        protected ListView u_ListView;
        /// <summary>
        /// The only column; with the header hidden and Details view, its width is kept equal to the
        /// list's client width so rows span the control.
        /// </summary>
        private System.Windows.Forms.ColumnHeader singleColumn;
	    #endregion

        #region Constructor & Initialization
        public AERUDManagedListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Needed once here: the designer applies the list's resource size before it subscribes
			// u_ListView_SizeChanged, so that first size never reaches the handler.
			this.singleColumn.Width = u_ListView.ClientRectangle.Width;

			//
			// Intialize button references (these items were set in Designer)
			//
			this.ManagedList = u_ListView;

			// These must follow InitializeComponent, which creates the panels whose buttons are
			// read here.
			this.AddButton = u_AERButtonPanel.AddButton;
			this.EditButton = u_AERButtonPanel.EditButton;
			this.RemoveButton = u_AERButtonPanel.RemoveButton;

			this.MoveUpButton = u_UpDownButtonPanel.MoveUpButton;
			this.MoveDownButton = u_UpDownButtonPanel.MoveDownButton;
		}
		#endregion

        #region Designer Properties
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Title label text for list")]
        public String ListTitle
        {
            get { return u_ListTitle.Text; }
            // The value must not be null, since its Length is read. An empty title hides the
            // label, e.g. "" gives Visible false while "Items" shows it; either way the list's
            // accessible name is refreshed from the new text.
            set
            {
                u_ListTitle.Text = value;
                u_ListTitle.Visible = value.Length > 0;
                MaintainAccessibility();
            }
        }

        [Category("Appearance")]
        [Description("Whether to display the Move up/Move down panel")]
		[Localizable(false)]
        public bool ShowUpDown
        {
            // Reads the panel's own Visible flag, which WinForms reports as false while this
            // control is not shown, even if true was set.
            get	{return u_UpDownButtonPanel.Visible; }
            set { u_UpDownButtonPanel.Visible = value; }
        }

        [Category("Appearance")]
        [Description("Whether to display the Add-Edit-Remove panel")]
		[Localizable(false)]
        public bool ShowAddEditRemove
        {
            get	{return u_AERButtonPanel.Visible; }
            set { u_AERButtonPanel.Visible = value; }
        }
        #endregion

		#region Public methods
		/// <summary>
		/// Changes only the add button, which is the one the constructor took from the
		/// add-edit-remove panel.
		/// </summary>
		public void EnableAddButton(bool enable)
		{
			this.AddButton.Enabled = enable;
		}
		#endregion

        #region Windows Form Designer generated code
        [Category("Appearance")]
        [Description("Use an alternative set of shortcut keys. For when this control is used twice on the same form")]
        public int UseShortcutKeySet
        {
            // Write-only; the same number goes to both panels, so both pick the same text set. On
            // the up/down panel 0 selects the first pair of texts and any other value the second.
            set
            {
                //
                // we must update the values for the panels contained within
                //
                u_AERButtonPanel.UseShortcutKeySet = value;
                u_UpDownButtonPanel.UseShortcutKeySet = value;
            }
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AERUDManagedListView));
            this.u_UpDownButtonPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.UpDownButtonPanel();
            this.u_AERButtonPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERButtonPanel();
            this.u_ListView = new System.Windows.Forms.ListView();
            this.singleColumn = new System.Windows.Forms.ColumnHeader();
            this.u_ListTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_UpDownButtonPanel
            // 
            resources.ApplyResources(this.u_UpDownButtonPanel, "u_UpDownButtonPanel");
            this.u_UpDownButtonPanel.Name = "u_UpDownButtonPanel";
            // 
            // u_AERButtonPanel
            // 
            resources.ApplyResources(this.u_AERButtonPanel, "u_AERButtonPanel");
            this.u_AERButtonPanel.Name = "u_AERButtonPanel";
            // 
            // u_ListView
            // 
            this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.singleColumn});
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.FullRowSelect = true;
            this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_ListView.HideSelection = false;
            this.u_ListView.Name = "u_ListView";
            this.u_ListView.UseCompatibleStateImageBehavior = false;
            this.u_ListView.View = System.Windows.Forms.View.Details;
            this.u_ListView.SizeChanged += new System.EventHandler(this.u_ListView_SizeChanged);
            // 
            // singleColumn
            // 
            resources.ApplyResources(this.singleColumn, "singleColumn");
            // 
            // u_ListTitle
            // 
            resources.ApplyResources(this.u_ListTitle, "u_ListTitle");
            this.u_ListTitle.Name = "u_ListTitle";
            // 
            // AERUDManagedListView
            // 
            this.Controls.Add(this.u_ListView);
            this.Controls.Add(this.u_UpDownButtonPanel);
            this.Controls.Add(this.u_AERButtonPanel);
            this.Controls.Add(this.u_ListTitle);
            this.Name = "AERUDManagedListView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		/// <summary>
		/// Called only from the ListTitle setter, so the list's accessible name follows the title
		/// only when it is changed through that property.
		/// </summary>
		private void MaintainAccessibility()
		{
      u_ListView.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ListTitle.Text);
		}

        private void u_ListView_SizeChanged(object sender, EventArgs e)
        {
            // Only a list with exactly one column is stretched; if a caller adds more columns,
            // their widths are left alone.
            if (u_ListView.Columns.Count == 1)
            {
                u_ListView.Columns[0].Width = u_ListView.ClientRectangle.Width;
            }
        }

	}

    /// <summary>
    /// Same arrangement as AERUDManagedListView, but its designer adds no column, so the resize
    /// handler has nothing to stretch until a caller adds exactly one column.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
    public class CustomManagedListView : ManagedListViewBase
    {
        #region Member data
        private System.ComponentModel.IContainer components;

        private UpDownButtonPanel u_UpDownButtonPanel;
        private AERButtonPanel u_AERButtonPanel;
        private Label u_ListTitle;
        protected ListView u_ListView;
        #endregion

        /// <summary>
        /// Unlike AERUDManagedListView, no column width is set here, because the list starts
        /// without columns.
        /// </summary>
        public CustomManagedListView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //
            // Intialize button references (these items were set in Designer)
            //
            this.ManagedList = u_ListView;

            this.AddButton = u_AERButtonPanel.AddButton;
            this.EditButton = u_AERButtonPanel.EditButton;
            this.RemoveButton = u_AERButtonPanel.RemoveButton;

            this.MoveUpButton = u_UpDownButtonPanel.MoveUpButton;
            this.MoveDownButton = u_UpDownButtonPanel.MoveDownButton;
        }

        #region Designer Properties
        [Category("Appearance")]
        [Description("Title label text for list")]
        [Localizable(true)]
        public String ListTitle
        {
            get { return u_ListTitle.Text; }
            set
            {
                u_ListTitle.Text = value;
                u_ListTitle.Visible = value.Length > 0;
                MaintainAccessibility();
            }
        }
        [Category("Appearance")]
        [Description("Whether to display the Move up/Move down panel")]
        [Localizable(false)]
        public bool ShowUpDown
        {
            get { return u_UpDownButtonPanel.Visible; }
            set { u_UpDownButtonPanel.Visible = value; }
        }

        [Category("Appearance")]
        [Description("Whether to display the Add-Edit-Remove panel")]
        [Localizable(false)]
        public bool ShowAddEditRemove
        {
            get { return u_AERButtonPanel.Visible; }
            set { u_AERButtonPanel.Visible = value; }
        }

        [Category("Appearance")]
        [Description("Use an alternative set of shortcut keys. For when this control is used twice on the same form")]
        public int UseShortcutKeySet
        {
            set
            {
                //
                // we must update the values for the panels contained within
                //
                u_AERButtonPanel.UseShortcutKeySet = value;
                u_UpDownButtonPanel.UseShortcutKeySet = value;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomManagedListView));
            this.u_UpDownButtonPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.UpDownButtonPanel();
            this.u_AERButtonPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERButtonPanel();
            this.u_ListView = new System.Windows.Forms.ListView();
            this.u_ListTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_UpDownButtonPanel
            // 
            resources.ApplyResources(this.u_UpDownButtonPanel, "u_UpDownButtonPanel");
            this.u_UpDownButtonPanel.DownButtonAlternativeText0 = null;
            this.u_UpDownButtonPanel.DownButtonAlternativeText1 = null;
            this.u_UpDownButtonPanel.Name = "u_UpDownButtonPanel";
            this.u_UpDownButtonPanel.UpButtonAlternativeText0 = null;
            this.u_UpDownButtonPanel.UpButtonAlternativeText1 = null;
            // 
            // u_AERButtonPanel
            // 
            this.u_AERButtonPanel.AddButtonAlternativeText0 = null;
            this.u_AERButtonPanel.AddButtonAlternativeText1 = null;
            resources.ApplyResources(this.u_AERButtonPanel, "u_AERButtonPanel");
            this.u_AERButtonPanel.EditButtonAlternativeText0 = null;
            this.u_AERButtonPanel.EditButtonAlternativeText1 = null;
            this.u_AERButtonPanel.Name = "u_AERButtonPanel";
            this.u_AERButtonPanel.RemoveButtonAlternativeText0 = null;
            this.u_AERButtonPanel.RemoveButtonAlternativeText1 = null;
            // 
            // u_ListView
            // 
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.FullRowSelect = true;
            this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_ListView.HideSelection = false;
            this.u_ListView.Name = "u_ListView";
            this.u_ListView.UseCompatibleStateImageBehavior = false;
            this.u_ListView.View = System.Windows.Forms.View.Details;
            this.u_ListView.SizeChanged += new System.EventHandler(this.u_ListView_SizeChanged);
            // 
            // u_ListTitle
            // 
            resources.ApplyResources(this.u_ListTitle, "u_ListTitle");
            this.u_ListTitle.Name = "u_ListTitle";
            // 
            // CustomManagedListView
            // 
            this.Controls.Add(this.u_ListView);
            this.Controls.Add(this.u_UpDownButtonPanel);
            this.Controls.Add(this.u_AERButtonPanel);
            this.Controls.Add(this.u_ListTitle);
            this.Name = "CustomManagedListView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void MaintainAccessibility()
        {
            u_ListView.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ListTitle.Text);
        }

        private void u_ListView_SizeChanged(object sender, EventArgs e)
        {
            if (u_ListView.Columns.Count == 1)
            {
                u_ListView.Columns[0].Width = u_ListView.ClientRectangle.Width;
            }
        }

    }

    /// <summary>
    /// Does not derive from EventArgs; Handled starts false, and the list can be replaced after
    /// construction.
    /// </summary>
    public class ItemManagementEventArgs
    {
        #region Member data
        private ListView m_ListView;
        private bool m_Handled;
        #endregion

        #region Constructors
        public ItemManagementEventArgs(ListView listview)
        {
            m_ListView = listview;
        }
        #endregion

        #region Properties
        public bool Handled
        {
            get { return m_Handled; }
            set { m_Handled = value; }
        }

        public ListView ManagedList
        {
            get { return m_ListView; }
            set { m_ListView = value; }
        }
        #endregion
    }
}
