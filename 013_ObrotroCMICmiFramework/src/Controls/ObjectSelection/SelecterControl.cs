/*
 * Lets a user browse a tree of ViewTreeNode objects and pick nodes from it. A look-in combo box
 * holds the current folder, and a list view shows those children of that folder that pass the
 * filters or still have children of their own. Navigation by RootNode, activation, Up, Back and
 * DrillDown all works by setting the combo box's selected node, and the combo's
 * SelectedValueChanged event runs MoveToSelectedNode, which refills the list, extends the history
 * and updates the toolbar buttons. HasAnAppropriateCmo holds the filter rules, built from the
 * inclusion, exclusion and CBO type settings, and list loading, activation and DrillDown all use
 * it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.WinFormsControls;

namespace Obrotro.CMI.CmiFramework.Controls.ObjectSelection
{
	internal class SelecterControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label u_lookInLabel;
		private Obrotro.CMI.CmiFramework.Controls.ViewTreeNodeComboBox.ViewTreeNodeComboBox u_lookInComboBox;
		private System.Windows.Forms.ToolBar u_navigationBar;
		private System.Windows.Forms.ToolBarButton u_backButton;
		private System.Windows.Forms.ToolBarButton u_upButton;
		private System.Windows.Forms.ImageList u_buttonImages;
		private System.Windows.Forms.ListView u_objectsList;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList u_smallImages;
        private System.Windows.Forms.ImageList u_largeImages;
        private System.Windows.Forms.ToolBarButton u_switchViewButton;
        private System.Windows.Forms.ContextMenu u_selectViewMenu;
		private System.Windows.Forms.Panel u_SelecterPanel;
		/// <summary>
		/// Backing delegate for ObjectListLoaded; it stays null until the first handler is added,
		/// so OnObjectListLoaded checks for null before raising.
		/// </summary>
		private System.EventHandler u_eventObjectListLoaded;
		private System.EventHandler u_eventObjectListActivated;

		/// <summary>
		/// The menu items are added in the order large icons, small icons, list, and the toolbar's
		/// view-cycling code depends on that order. The list item starts checked so the menu agrees
		/// with the list view's initial View.List setting from InitializeComponent.
		/// </summary>
		internal SelecterControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // create the context menu
            this.u_selectViewMenu.MenuItems.Add(new MenuItem(_loc("$LargeIcons_MenuItem"), new EventHandler(this.DisplayLargeIcons)));
            this.u_selectViewMenu.MenuItems.Add(new MenuItem(_loc("$SmallIcons_MenuItem"), new EventHandler(this.DisplaySmallIcons)));
            MenuItem listViewMenu = new MenuItem(_loc("$List_MenuItem"), new EventHandler(this.DisplayList));
            this.u_selectViewMenu.MenuItems.Add(listViewMenu);
            listViewMenu.Checked = true;
		}


        internal int ListViewPositionY
        {
            get
            {
                return this.u_objectsList.Location.Y;
            }
        }


		//--------------------
		// Public properties
		//--------------------

		internal ViewTreeNode RootNode
		{
			// The combo box root is set before the selection, so the combo already knows the tree
			// when the root itself becomes the current folder.
			set
			{
				m_root = value;
				u_lookInComboBox.RootViewTreeNode = value;
				this.SetCurrentNode(m_root);
			}
			get
			{
				return m_root;
			}
		}
		ViewTreeNode m_root;

		internal ViewTreeNode SelectedLookInNode
		{
			get
			{
				return u_lookInComboBox.SelectedViewTreeNode;
			}
			set
			{
				u_lookInComboBox.SelectedViewTreeNode = value;
			}
		}

		// Public Setting for the object list's initial selected node
		internal ViewTreeNode SelectedObjectNode
		{
            // Selects each list item whose node is the given one and clears the selection on all
            // the others; a node that is not loaded leaves nothing selected. BeginUpdate and
            // EndUpdate hold back repainting until the loop ends.
            set
            {
                this.u_objectsList.BeginUpdate();
                foreach (ViewTreeListItem listItem in this.u_objectsList.Items)
                {
                    listItem.Selected = (listItem.TreeNode == value);
                }
                this.u_objectsList.EndUpdate();
            }
		}

		// This gets/sets the cbo types that will be allowed for selection.  
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public CollectionOfICboType CboTypes
		{
			// Changing the CBO types re-filters the folder on show at once. Before any folder is
			// selected, only the value is stored.
			set
			{
				m_objectTypes = value;

				if (u_lookInComboBox.SelectedViewTreeNode != null)
				{
					this.UpdateObjectsList(u_lookInComboBox.SelectedViewTreeNode);
				}
			}
			get
			{
				return m_objectTypes;
			}
		}


		// Sorted list of exclusion/inclusion requirements (no duplicates).
		public ArrayList InclusionList
		{
			set
			{
				m_inclusionList = value;

				if (u_lookInComboBox.SelectedViewTreeNode != null)
				{
					this.UpdateObjectsList(u_lookInComboBox.SelectedViewTreeNode);
				}
			}
			get
			{
				return m_inclusionList;
			}
		}


		// Sorted list of exclusion/inclusion requirements (no duplicates).
		public ArrayList ExclusionList
		{
			set
			{
				m_exclusionList = value;

				if (u_lookInComboBox.SelectedViewTreeNode != null)
				{
					this.UpdateObjectsList(u_lookInComboBox.SelectedViewTreeNode);
				}
			}
			get
			{
				return m_exclusionList;
			}
		}


		/// <summary>
		/// Builds a new collection of the nodes behind the list items and skips any node that
		/// appears twice.
		/// </summary>
		internal CollectionOfViewTreeNode LoadedNodes
		{
			get
			{
				CollectionOfViewTreeNode loaded = new CollectionOfViewTreeNode();

                foreach (ViewTreeListItem listItem in u_objectsList.Items)
                {
                    if (!loaded.Contains(listItem.TreeNode))
                        loaded.Add(listItem.TreeNode);
                }
				return loaded;
			}
		}


		/// <summary>
		/// With single selection and nothing picked in the list, the look-in folder itself counts
		/// as the selection, so the result has one entry. With MultiSelect on, an empty selection
		/// gives an empty collection.
		/// </summary>
		internal CollectionOfViewTreeNode SelectedNodes
		{
			get
			{
				// Create a Collection of the selected values
				CollectionOfViewTreeNode selected = new CollectionOfViewTreeNode();

                foreach (ViewTreeListItem listItem in this.u_objectsList.SelectedItems)
                {
                    if (!selected.Contains(listItem.TreeNode))
                        selected.Add(listItem.TreeNode);
                }

                if (selected.Count == 0 && !MultiSelect)
                    selected.Add(u_lookInComboBox.SelectedViewTreeNode);

				return selected;
			}
		}

        internal bool MultiSelect
        {
            set
            {
                u_objectsList.MultiSelect = value;

            }
            get
            {
                return u_objectsList.MultiSelect;
            }
        }

		/// <summary>
		/// Every folder the combo box has shown, in order, including the ones reached with Back;
		/// MoveBackInHistory relies on this shape.
		/// </summary>
		private CollectionOfViewTreeNode m_history = new CollectionOfViewTreeNode();
		/// <summary>
		/// Maps each small icon to its index in both image lists, so an icon is stored only once
		/// however many list items use it.
		/// </summary>
		private System.Collections.Hashtable m_smallImageHash = new System.Collections.Hashtable();

		private CollectionOfICboType m_objectTypes;

		///<summary> Optional requirements for selection - see <ViewTreeNode>InclusionList (but just for control display) </summary>
		private ArrayList m_inclusionList;
		///<summary> Optional requirements for selection (not displayed) - see <ViewTreeNode>ExclusionList </summary>
		private ArrayList m_exclusionList;



		//-----------------
		// Public methods
		//-----------------

		internal void DrillDown()
		{
			// Only a change from the root is pushed to the combo box, so calling this on a tree
			// that cannot be drilled into leaves the current folder and history as they are.
			ViewTreeNode drilledDown = LowestCommonParent(m_root);
			if (drilledDown != m_root)
			{
				SelectedLookInNode = drilledDown;
			}
		}

		//---------------------
		// public events
		//---------------------

		internal event System.EventHandler SelectedNodesChanged
		{
			// Handlers go straight onto the list view's SelectedIndexChanged, so they run on every
			// selection change there with the list view as sender.
			add
			{
				this.u_objectsList.SelectedIndexChanged += value;
			}
			remove
			{
				this.u_objectsList.SelectedIndexChanged -= value;
			}
		}


		internal event System.EventHandler ObjectListLoaded
		{
			add
			{
				u_eventObjectListLoaded += value;
			}
			remove
			{
				u_eventObjectListLoaded -= value;
			}
		}


		protected virtual void OnObjectListLoaded(System.EventArgs args)
		{
			if (u_eventObjectListLoaded != null)
			{
				u_eventObjectListLoaded(this, args);
			}
		}


		internal event System.EventHandler ObjectListActivated
		{
			add
			{
				u_eventObjectListActivated += value;
			}
			remove
			{
				u_eventObjectListActivated -= value;
			}
		}


		protected virtual void OnObjectListActivated(System.EventArgs args)
		{
			if (u_eventObjectListActivated != null)
			{
				u_eventObjectListActivated(this, args);
			}
		}


		//---------------------
		// protected/virtual methods
		//---------------------

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		//---------------------
		// Private methods
		//--------------------

		internal bool HasAnAppropriateCmo(ViewTreeNode node) 
		{
			// The checks run in a fixed order: a transient ExplorerNode, then the inclusion list,
			// the exclusion list and the CBO types. The first failure returns false. A null list
			// or type collection skips that check. A non-null but empty inclusion list matches
			// nothing, so it rejects every node.
			ExplorerNode expNode = node as ExplorerNode;
			if (expNode != null && expNode.IsTransientNode)
				return false; 
			
			if (this.InclusionList != null)
			{
				bool found = false;
				foreach (Type nodeType in InclusionList)
				{
					// This was supposed to check that the node is of right type, but modified
					// while working on bug # 35378 comparisons from 1 level are not acceptable.
					if (nodeType.IsInstanceOfType(node))
					{
						found = true;
						break;
					}

				}
				if (!found)
				{
					return false;
				}
			}

			if (this.ExclusionList != null)
			{
				foreach (Type nodeType in ExclusionList)
				{
					if (nodeType.IsInstanceOfType(node))
					{
						return false;
					}
				}
			}

			if (CboTypes != null)
			{
				bool hasCbo = false;
				// A node with no scope CMOs can never pass when CboTypes is set, because hasCbo
				// stays false.
				CollectionOfICmo scopeCmos = node.ScopeCmos; // This can be null
				if (scopeCmos != null)
				{
					foreach (ICmo scopeCmo in scopeCmos)
					{
						if (this.CboTypes.Contains(scopeCmo.CboType))
						{
							hasCbo = true;
							break;
						}
					}
				}
				if (!hasCbo)
				{
					return false;
				}
			}

			// Empty folders are allowed, because certain inclusion lists
			// require containers that are never the parent of CBOs.
			return true;
		}

		private void SetCurrentNode(ViewTreeNode node)
		{
			u_lookInComboBox.SelectedViewTreeNode = node;
		}

		/// <summary>
		/// A child is listed when it has children and is not a ViewTreeTransientFolderNode, so the
		/// user can still open folders that hold no matching objects, or when it passes
		/// HasAnAppropriateCmo. ObjectListLoaded is raised after EndUpdate, so handlers see the
		/// finished list.
		/// </summary>
		private void UpdateObjectsList(ViewTreeNode node)
		{
			// Fill the list with the items that are an instanceOf the appropriate parent type
			u_objectsList.BeginUpdate();
			this.u_objectsList.Items.Clear();

            foreach (ViewTreeNode child in node.Children)
            {
                if ((child.Children.Count > 0 && !(child is ViewTreeTransientFolderNode)) || HasAnAppropriateCmo(child))
                {
                    ViewTreeListItem item = new ViewTreeListItem(child);
                    this.u_objectsList.Items.Add(item);
                    item.ImageIndex = AddImages(child.SmallIcon, child.LargeIcon);
                }
            }
            u_objectsList.EndUpdate();
            OnObjectListLoaded(new System.EventArgs());
		}

		/// <summary>
		/// The small and large icons are added together, so one index points to the matching pair
		/// in both lists. Example: the first new icon is stored under key 0 and the lists grow to 1
		/// image, which returns 0. A second distinct icon returns 1, and passing the first icon
		/// again returns 0 from the hashtable.
		/// </summary>
		private int AddImages(Image smallIcon, Image largeIcon)
		{
			object imageIndex = m_smallImageHash[smallIcon];
			if (imageIndex != null)
			{
				return (int) imageIndex;
			}

			m_smallImageHash.Add(smallIcon, m_smallImageHash.Count);
			u_smallImages.Images.Add(smallIcon);
			u_largeImages.Images.Add(largeIcon);

			return u_smallImages.Images.Count - 1;
		}

		private void MoveToActivatedNode(object sender, EventArgs args)
		{
			// The event is raised before any navigation, so handlers see the selection as it was
			// when the item was activated.
			this.OnObjectListActivated(args);

			// Navigation happens only for a single selected item, and only if some descendant at
			// any depth would pass the filters; otherwise the folder stays as it is.
			if (u_objectsList.SelectedItems.Count == 1)
			{
				ViewTreeListItem item = (ViewTreeListItem) u_objectsList.SelectedItems[0];
				// ZenBUG 32038 - if nothing to show don't navigate
				if (CheckIfHasValidChildren(item.TreeNode))
				{
					SetCurrentNode(item.TreeNode);
				}

			}
		}


		private bool CheckIfHasValidChildren(ViewTreeNode node)
		{
			// A depth-first search that stops at the first descendant accepted by
			// HasAnAppropriateCmo. A leaf node gives false.
			foreach (ViewTreeNode child in node.Children)
			{
				if (this.HasAnAppropriateCmo(child))
					return true;
				if (CheckIfHasValidChildren(child))
					return true;
			}
			return false;
		}

		/// <summary>
		/// ZenBUG 33162 take start, if there is only one child, set "start" to that child, and call again
		/// </summary>
		/// <param name="start">we are fixing this</param>
		private ViewTreeNode LowestCommonParent(ViewTreeNode start)
		{
			// Counts the children that qualify themselves or through their descendants. If exactly
			// one qualifies and it has children, the search goes down into it. Example: the root
			// has only A qualifying, and A has two qualifying children, so A is returned. With no
			// qualifying children, or two or more, start is returned.
			int count = 0;
			ViewTreeNode nextStart = null;
			
			// check nothing was previously selected
			foreach(ViewTreeNode node in start.Children)
			{
				if (HasAnAppropriateCmo(node) || CheckIfHasValidChildren(node))
				{	
					count++;
					nextStart = node;
				}
			}
				

			if (count == 1 && nextStart.Children.Count > 0)
				return this.LowestCommonParent(nextStart);
			else
				return start;
		}

		private void MoveToSelectedNode(object sender, System.EventArgs args)
		{
			// Adds every shown node to the history, including a repeat of the current one, then
			// updates the Back button from the new count.
			ViewTreeNode node = ((ViewTreeNodeComboBox.ViewTreeNodeComboBoxItem)u_lookInComboBox.SelectedItem).Node;
			UpdateObjectsList(node);
			m_history.Add(node);
			UpdateBackButtonStatus();

			// set the state of the drill-up button
			u_upButton.Enabled = (this.m_root != node && node.Parent != null);
		}



		private void HandleToolbarButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs args)
		{

			if (args.Button == u_upButton)
			{
				MoveToParent();
			}
			else if (args.Button == u_backButton)
			{
				MoveBackInHistory();
			}
            else if (args.Button == u_switchViewButton)
            {
                // Finds the checked view and clicks the next one, wrapping from the last back to
                // the first: list goes to large icons, then small icons, then list again. This
                // relies on exactly one item being checked, which SetDisplayMode keeps.
                for (int i = 0; i < u_selectViewMenu.MenuItems.Count; ++i)
                {
                    if (u_selectViewMenu.MenuItems[i].Checked == true)
                    {
                        if (i < u_selectViewMenu.MenuItems.Count - 1)
                        {
                            u_selectViewMenu.MenuItems[i + 1].PerformClick();
                        }
                        else
                        {
                            u_selectViewMenu.MenuItems[0].PerformClick();
                        }
                        break;
                    }
                }
            }
		}

		private void MoveToParent()
		{
			ViewTreeNode parent = u_lookInComboBox.SelectedViewTreeNode;
            if (parent != null)
            {
                // Stops at the combo box root, so Up and the Backspace key never leave the tree
                // given to the control.
                if (parent != u_lookInComboBox.RootViewTreeNode && parent.HasParent)
                {
                    SetCurrentNode(parent.Parent);
                }
            }
		}

		private void MoveBackInHistory()
		{
			// Both the current entry and the previous one are removed, because showing the
			// previous node appends it again through MoveToSelectedNode. Example: history [R, A,
			// B] becomes [R] and then [R, A] once A is shown.
			if (m_history.Count >= 2)
			{
				// History gives us a trail from the moment our user opened the tree.
				// This includes nodes which directly precede the currently selected node.
				// When moving back in history, we do not want to create a backward trail.
				ViewTreeNode prevNode = m_history[m_history.Count - 2];
				m_history.RemoveAt(m_history.Count - 1);
				m_history.RemoveAt(m_history.Count - 1);
				SetCurrentNode(prevNode);
			}
			UpdateBackButtonStatus();
		}

		private void UpdateBackButtonStatus()
		{
			// Back needs at least two entries, the current folder and one before it.
			u_backButton.Enabled = m_history.Count > 1;
		}

        private void DisplayLargeIcons(Object sender, EventArgs args)
        {
            SetDisplayMode((MenuItem)sender, View.LargeIcon);
        }

        private void DisplaySmallIcons(Object sender, EventArgs args)
        {
            SetDisplayMode((MenuItem)sender, View.SmallIcon);
        }

        private void DisplayList(Object sender, EventArgs args)
        {
            SetDisplayMode((MenuItem)sender, View.List);
        }

        /// <summary>
        /// Unchecking every item before checking the chosen one keeps exactly one view marked, and
        /// the toolbar cycle needs that.
        /// </summary>
        private void SetDisplayMode(MenuItem selectedItem, View mode)
        {
            // uncheck all of the items in the menu
            foreach (MenuItem item in u_selectViewMenu.MenuItems)
                item.Checked = false;

            // check the selected item
            selectedItem.Checked = true;
            u_objectsList.View = mode;
        }



		#region Windows Form Designer generated code



		/// <summary>
		/// Besides layout from the resources, this method wires the behaviour: the combo box's
		/// SelectedValueChanged goes to MoveToSelectedNode, toolbar clicks go to
		/// HandleToolbarButtonClick, list activation goes to MoveToActivatedNode, and KeyDown on
		/// both the list and the control goes to SelecterControl_KeyDown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelecterControl));
			this.u_lookInLabel = new System.Windows.Forms.Label();
			this.u_lookInComboBox = new Obrotro.CMI.CmiFramework.Controls.ViewTreeNodeComboBox.ViewTreeNodeComboBox();
			this.u_navigationBar = new System.Windows.Forms.ToolBar();
			this.u_backButton = new System.Windows.Forms.ToolBarButton();
			this.u_upButton = new System.Windows.Forms.ToolBarButton();
            this.u_switchViewButton = new System.Windows.Forms.ToolBarButton();
			this.u_buttonImages = new System.Windows.Forms.ImageList(this.components);
			this.u_objectsList = new System.Windows.Forms.ListView();
			this.u_SelecterPanel = new System.Windows.Forms.Panel();
            this.u_smallImages = new System.Windows.Forms.ImageList(this.components);
            this.u_largeImages = new System.Windows.Forms.ImageList(this.components);
            this.u_selectViewMenu = new System.Windows.Forms.ContextMenu();
			this.u_SelecterPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_lookInLabel
			// 
			this.u_lookInLabel.AccessibleDescription = ((string)(resources.GetObject("u_lookInLabel.AccessibleDescription")));
			this.u_lookInLabel.AccessibleName = ((string)(resources.GetObject("u_lookInLabel.AccessibleName")));
			this.u_lookInLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_lookInLabel.Anchor")));
			this.u_lookInLabel.AutoSize = ((bool)(resources.GetObject("u_lookInLabel.AutoSize")));
			this.u_lookInLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_lookInLabel.Dock")));
			this.u_lookInLabel.Enabled = ((bool)(resources.GetObject("u_lookInLabel.Enabled")));
			this.u_lookInLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_lookInLabel.Font")));
			this.u_lookInLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_lookInLabel.Image")));
			this.u_lookInLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_lookInLabel.ImageAlign")));
			this.u_lookInLabel.ImageIndex = ((int)(resources.GetObject("u_lookInLabel.ImageIndex")));
			this.u_lookInLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_lookInLabel.ImeMode")));
			this.u_lookInLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_lookInLabel.Location")));
			this.u_lookInLabel.Name = "u_lookInLabel";
			this.u_lookInLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_lookInLabel.RightToLeft")));
			this.u_lookInLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_lookInLabel.Size")));
			this.u_lookInLabel.TabIndex = ((int)(resources.GetObject("u_lookInLabel.TabIndex")));
			this.u_lookInLabel.Text = resources.GetString("u_lookInLabel.Text");
			this.u_lookInLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_lookInLabel.TextAlign")));
			this.u_lookInLabel.Visible = ((bool)(resources.GetObject("u_lookInLabel.Visible")));
			this.u_lookInLabel.Click += new System.EventHandler(this.u_lookInLabel_Click);
			// 
			// u_lookInComboBox
			// 
			this.u_lookInComboBox.AccessibleDescription = ((string)(resources.GetObject("u_lookInComboBox.AccessibleDescription")));
			this.u_lookInComboBox.AccessibleName = ((string)(resources.GetObject("u_lookInComboBox.AccessibleName")));
			this.u_lookInComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_lookInComboBox.Anchor")));
			this.u_lookInComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_lookInComboBox.BackgroundImage")));
			this.u_lookInComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_lookInComboBox.Dock")));
			this.u_lookInComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.u_lookInComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_lookInComboBox.Enabled = ((bool)(resources.GetObject("u_lookInComboBox.Enabled")));
			this.u_lookInComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_lookInComboBox.Font")));
			this.u_lookInComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_lookInComboBox.ImeMode")));
			this.u_lookInComboBox.IntegralHeight = ((bool)(resources.GetObject("u_lookInComboBox.IntegralHeight")));
			this.u_lookInComboBox.ItemHeight = ((int)(resources.GetObject("u_lookInComboBox.ItemHeight")));
			this.u_lookInComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_lookInComboBox.Location")));
			this.u_lookInComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_lookInComboBox.MaxDropDownItems")));
			this.u_lookInComboBox.MaxLength = ((int)(resources.GetObject("u_lookInComboBox.MaxLength")));
			this.u_lookInComboBox.Name = "u_lookInComboBox";
			this.u_lookInComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_lookInComboBox.RightToLeft")));
			this.u_lookInComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_lookInComboBox.Size")));
			this.u_lookInComboBox.TabIndex = ((int)(resources.GetObject("u_lookInComboBox.TabIndex")));
			this.u_lookInComboBox.Text = resources.GetString("u_lookInComboBox.Text");
			this.u_lookInComboBox.Visible = ((bool)(resources.GetObject("u_lookInComboBox.Visible")));
			this.u_lookInComboBox.SelectedValueChanged += new System.EventHandler(this.MoveToSelectedNode);
			// 
			// u_navigationBar
			// 
			this.u_navigationBar.AccessibleDescription = ((string)(resources.GetObject("u_navigationBar.AccessibleDescription")));
			this.u_navigationBar.AccessibleName = ((string)(resources.GetObject("u_navigationBar.AccessibleName")));
			this.u_navigationBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_navigationBar.Anchor")));
			this.u_navigationBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("u_navigationBar.Appearance")));
			this.u_navigationBar.AutoSize = ((bool)(resources.GetObject("u_navigationBar.AutoSize")));
			this.u_navigationBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_navigationBar.BackgroundImage")));
            this.u_navigationBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {this.u_backButton,
																								this.u_upButton,
                                                                                                this.u_switchViewButton});
			this.u_navigationBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("u_navigationBar.ButtonSize")));
			this.u_navigationBar.Divider = false;
			this.u_navigationBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_navigationBar.Dock")));
			this.u_navigationBar.DropDownArrows = ((bool)(resources.GetObject("u_navigationBar.DropDownArrows")));
			this.u_navigationBar.Enabled = ((bool)(resources.GetObject("u_navigationBar.Enabled")));
			this.u_navigationBar.Font = ((System.Drawing.Font)(resources.GetObject("u_navigationBar.Font")));
			this.u_navigationBar.ImageList = this.u_buttonImages;
			this.u_navigationBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_navigationBar.ImeMode")));
			this.u_navigationBar.Location = ((System.Drawing.Point)(resources.GetObject("u_navigationBar.Location")));
			this.u_navigationBar.Name = "u_navigationBar";
			this.u_navigationBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_navigationBar.RightToLeft")));
			this.u_navigationBar.ShowToolTips = ((bool)(resources.GetObject("u_navigationBar.ShowToolTips")));
			this.u_navigationBar.Size = ((System.Drawing.Size)(resources.GetObject("u_navigationBar.Size")));
			this.u_navigationBar.TabIndex = ((int)(resources.GetObject("u_navigationBar.TabIndex")));
			this.u_navigationBar.TabStop = true;
			this.u_navigationBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("u_navigationBar.TextAlign")));
			this.u_navigationBar.Visible = ((bool)(resources.GetObject("u_navigationBar.Visible")));
			this.u_navigationBar.Wrappable = ((bool)(resources.GetObject("u_navigationBar.Wrappable")));
			this.u_navigationBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.HandleToolbarButtonClick);
			// 
			// u_backButton
			// 
			this.u_backButton.Enabled = ((bool)(resources.GetObject("u_backButton.Enabled")));
			this.u_backButton.ImageIndex = ((int)(resources.GetObject("u_backButton.ImageIndex")));
			this.u_backButton.Text = resources.GetString("u_backButton.Text");
			this.u_backButton.ToolTipText = resources.GetString("u_backButton.ToolTipText");
			this.u_backButton.Visible = ((bool)(resources.GetObject("u_backButton.Visible")));
			// 
			// u_upButton
			// 
			this.u_upButton.Enabled = ((bool)(resources.GetObject("u_upButton.Enabled")));
			this.u_upButton.ImageIndex = ((int)(resources.GetObject("u_upButton.ImageIndex")));
			this.u_upButton.Text = resources.GetString("u_upButton.Text");
			this.u_upButton.ToolTipText = resources.GetString("u_upButton.ToolTipText");
			this.u_upButton.Visible = ((bool)(resources.GetObject("u_upButton.Visible")));
            // 
            // u_switchViewButton
            // 
            this.u_switchViewButton.DropDownMenu = this.u_selectViewMenu;
            this.u_switchViewButton.Enabled = ((bool)(resources.GetObject("u_switchViewButton.Enabled")));
            this.u_switchViewButton.ImageIndex = ((int)(resources.GetObject("u_switchViewButton.ImageIndex")));
            this.u_switchViewButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.u_switchViewButton.Text = resources.GetString("u_switchViewButton.Text");
            this.u_switchViewButton.ToolTipText = resources.GetString("u_switchViewButton.ToolTipText");
            this.u_switchViewButton.Visible = ((bool)(resources.GetObject("u_switchViewButton.Visible")));
			// 
			// u_buttonImages
			// 
			this.u_buttonImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("u_buttonImages.ImageSize")));
			this.u_buttonImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_buttonImages.ImageStream")));
			this.u_buttonImages.TransparentColor = System.Drawing.Color.White;
			// 
			// u_objectsList
			// 
            this.u_objectsList.AccessibleDescription = ((string)(resources.GetObject("u_objectsList.AccessibleDescription")));
			this.u_objectsList.AccessibleName = ((string)(resources.GetObject("u_objectsList.AccessibleName")));
			this.u_objectsList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("u_objectsList.Alignment")));
			this.u_objectsList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_objectsList.Anchor")));
			this.u_objectsList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_objectsList.BackgroundImage")));
			this.u_objectsList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_objectsList.Dock")));
			this.u_objectsList.Enabled = ((bool)(resources.GetObject("u_objectsList.Enabled")));
			this.u_objectsList.Font = ((System.Drawing.Font)(resources.GetObject("u_objectsList.Font")));
			this.u_objectsList.FullRowSelect = true;
			this.u_objectsList.HideSelection = false;
			this.u_objectsList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_objectsList.ImeMode")));
			this.u_objectsList.LabelWrap = ((bool)(resources.GetObject("u_objectsList.LabelWrap")));
			this.u_objectsList.LargeImageList = this.u_largeImages;
			this.u_objectsList.Location = ((System.Drawing.Point)(resources.GetObject("u_objectsList.Location")));
			this.u_objectsList.Name = "u_objectsList";
			this.u_objectsList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_objectsList.RightToLeft")));
			this.u_objectsList.Size = ((System.Drawing.Size)(resources.GetObject("u_objectsList.Size")));
			this.u_objectsList.SmallImageList = this.u_smallImages;
			this.u_objectsList.TabIndex = ((int)(resources.GetObject("u_objectsList.TabIndex")));
			this.u_objectsList.Text = resources.GetString("u_objectsList.Text");
			this.u_objectsList.View = System.Windows.Forms.View.List;
			this.u_objectsList.Visible = ((bool)(resources.GetObject("u_objectsList.Visible")));
			this.u_objectsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelecterControl_KeyDown);
			this.u_objectsList.ItemActivate += new System.EventHandler(MoveToActivatedNode);
			// 
			// u_largeImages
			// 
			this.u_largeImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("u_largeImages.ImageSize")));
			this.u_largeImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// u_smallImages
			// 
			this.u_smallImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("u_smallImages.ImageSize")));
			this.u_smallImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// u_selectViewMenu
			//
			this.u_selectViewMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_selectViewMenu.RightToLeft")));
			// 
			// u_SelecterPanel
			// 
			this.u_SelecterPanel.AccessibleDescription = ((string)(resources.GetObject("u_SelecterPanel.AccessibleDescription")));
			this.u_SelecterPanel.AccessibleName = ((string)(resources.GetObject("u_SelecterPanel.AccessibleName")));
			this.u_SelecterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_SelecterPanel.Anchor")));
			this.u_SelecterPanel.AutoScroll = ((bool)(resources.GetObject("u_SelecterPanel.AutoScroll")));
			this.u_SelecterPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_SelecterPanel.AutoScrollMargin")));
			this.u_SelecterPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_SelecterPanel.AutoScrollMinSize")));
			this.u_SelecterPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_SelecterPanel.BackgroundImage")));
			this.u_SelecterPanel.Controls.Add(this.u_lookInComboBox);
			this.u_SelecterPanel.Controls.Add(this.u_objectsList);
			this.u_SelecterPanel.Controls.Add(this.u_navigationBar);
			this.u_SelecterPanel.Controls.Add(this.u_lookInLabel);
			this.u_SelecterPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_SelecterPanel.Dock")));
			this.u_SelecterPanel.Enabled = ((bool)(resources.GetObject("u_SelecterPanel.Enabled")));
			this.u_SelecterPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_SelecterPanel.Font")));
			this.u_SelecterPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_SelecterPanel.ImeMode")));
			this.u_SelecterPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_SelecterPanel.Location")));
			this.u_SelecterPanel.Name = "u_SelecterPanel";
			this.u_SelecterPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_SelecterPanel.RightToLeft")));
			this.u_SelecterPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_SelecterPanel.Size")));
			this.u_SelecterPanel.TabIndex = ((int)(resources.GetObject("u_SelecterPanel.TabIndex")));
			this.u_SelecterPanel.Text = resources.GetString("u_SelecterPanel.Text");
			this.u_SelecterPanel.Visible = ((bool)(resources.GetObject("u_SelecterPanel.Visible")));
			// 
			// SelecterControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_SelecterPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SelecterControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.SelecterControl_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelecterControl_KeyDown);
			this.u_SelecterPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion



		/// <summary>
		/// A helper function that wraps the LocalisedString.Load function.
		/// Normally the string id is prepended with the class name.
		/// </summary>
		internal static string _loc(string id)
		{
			// the namespace of the localisation resource is defined by the csproj file for this assembly
			// in the CmiPlugin_GenerateLoc task
			return LocalisedString.Load("Framework_", id);
		}

		#region Member functions

		private void u_lookInLabel_Click(object sender, System.EventArgs e)
		{
		}

		#endregion

		private void SelecterControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Backspace moves up one level, with the same root limit as the Up button.
			if (e.KeyCode == Keys.Back)
				this.MoveToParent();
		}

		private void SelecterControl_Load(object sender, EventArgs e)
		{
			/* Allow it to announce the correct comboBox name */
			if ( Accessibility.IsScreenReaderOn )
			{
				// When a screen reader is on, the combo box takes the label's text as its
				// accessible name, so the reader announces it by the visible caption.
				u_lookInComboBox.AccessibleName = u_lookInLabel.Text;
			}
		}
	}

}
