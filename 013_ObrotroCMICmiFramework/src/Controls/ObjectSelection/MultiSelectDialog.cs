/*
 * Runs a modal dialog in which the user picks nodes in an embedded selecter control and moves them
 * into a sortable two-column list of chosen items. Every add goes through AddItems, which skips
 * product nodes, the root, nodes without an appropriate object and, unless duplicates are allowed,
 * nodes whose first global object identifier is already in m_selectedGOIdHash. Removal takes
 * identifiers back out of that table, so the list and the table must always change together,
 * because DuplicateItem reads only the table. After each change the OK, Remove All, Add and Add
 * All buttons are recomputed, and SelectedNodes reads or replaces the chosen nodes.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.WinFormsControls;//For Accessibility properties

namespace Obrotro.CMI.CmiFramework.Controls.ObjectSelection
{
    /// <summary>
    /// <para>This dialog allows the user to select multiple values from a tree.</para>
    /// </summary>
    internal class MultiSelectDialog : Form
    {
        /// <summary>
        /// InitializeComponent must run first so the controls exist before they are configured. The
        /// inclusion and exclusion lists and the types go straight to the selecter, and the three
        /// subscribed handlers keep the Add and Add All buttons in step with what it shows.
        /// </summary>
        internal MultiSelectDialog(string title, ViewTreeNode root, CollectionOfICboType cboTypes, ArrayList inclusionList, ArrayList exclusionList, bool allowDuplicates)
        {
            InitializeComponent();
            if (title == null)
            {
                // With no title, the text is built by TypeSelectionString from the types, and
                // "$SelectItems" is used only when cboTypes is null.
                this.Text = TypeSelectionString.Get(cboTypes, "$SelectItems");
            }
            else
            {
                this.Text = title;
            }
            u_objectSelecter.CboTypes = cboTypes;
            u_objectSelecter.InclusionList = inclusionList;
            u_objectSelecter.ExclusionList = exclusionList;
            u_objectSelecter.RootNode = root;
            u_objectSelecter.SelectedNodesChanged += new EventHandler(u_objectSelecter_SelectedNodesChanged);
            u_objectSelecter.ObjectListLoaded += new EventHandler(u_objectSelecter_ObjectListLoaded);
            u_objectSelecter.ObjectListActivated += new EventHandler(u_objectSelecter_ObjectListActivated);
            m_allowDuplicates = allowDuplicates;
            // Column 0 is the name column, so the chosen list starts sorted by name ascending;
            // this one comparer instance is reused by AddItems and by column clicks.
            m_listComparer = new ListViewComparer(0, SortOrder.Ascending);
            u_selectedObjectsList.ListViewItemSorter = m_listComparer;
        }

        /// <summary>
        /// Same as the full constructor with duplicates disallowed.
        /// </summary>
        internal MultiSelectDialog(string title, ViewTreeNode root, CollectionOfICboType cboTypes, ArrayList inclusionList, ArrayList exclusionList) : this(title, root, cboTypes, inclusionList, exclusionList, false)
        {
        }
    
        /// <summary>
        /// No inclusion or exclusion list, and no duplicates.
        /// </summary>
        internal MultiSelectDialog(string title, ViewTreeNode root, CollectionOfICboType cboTypes) : this(title, root, cboTypes, null, null, false)
        {
        }

        /// <summary>
        /// With null types the title falls back to the localised "$SelectItems" string whenever
        /// title is also null.
        /// </summary>
        internal MultiSelectDialog(string title, ViewTreeNode root) : this(title, root, null)
        {
        }

        /// <summary>
        /// <para>Clean up any resources being used.</para>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Forwards to the selecter control unchanged.
        /// </summary>
        internal void DrillDown()
        {
            u_objectSelecter.DrillDown();
        }

        /// <summary>
        /// This "initialize code" has to be moved here after the normal InitializeComponent call so that it happens
        /// "after" all controls have been moved around by layout logic.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Base layout runs first so the selecter's position is final before the buttons are
            // placed. For example, with the selecter at Y 10 and a list offset of 30, Add lands at
            // 40, and Add All lands at 40 plus Add's height plus 8.
            base.OnLayout(levent);
            // Move the Add button level with the object list
            u_addButton.Location = new Point(u_addButton.Location.X, u_objectSelecter.Location.Y + u_objectSelecter.ListViewPositionY);
            // Move the Add All button below the Add button
            u_addAllButton.Location = new Point(u_addAllButton.Location.X, u_addButton.Location.Y + u_addButton.Height + VERTICAL_BUTTON_GAP);
        }
        
        /// <summary>
        /// Take an image, add it to the small image list, and return the index.
        /// </summary>
        /// <param name="smallImage">The small image to add to the list.</param>
        /// <returns>The index corresponding to the image name in the small image list.</returns>
        internal int GetImageId(Image smallImage)
        {
            // The Hashtable indexer yields null for an unknown image, which marks a new entry. The
            // first new image gets index 0 and the next gets 1, which matches its position in
            // m_selectedItemImages as long as images enter that list only here. Identical Image
            // instances share one entry.
            object key = m_selectedItemImageHash[smallImage];
            if (key == null)
            {
                key = m_selectedItemImageHash.Count;
                m_selectedItemImageHash.Add(smallImage, key);
                m_selectedItemImages.Images.Add(smallImage);
            }
            return (int)key;
        }

        /// <summary>
        /// Gets and sets the list of selected nodes.  The list of nodes returned and supplied both are a CollectionOfViewTreeNodes.
        /// </summary>
        internal CollectionOfViewTreeNode SelectedNodes
        {
            get
            {
                // A new collection is built on each read, in the list's current display order.
                CollectionOfViewTreeNode nodes = new CollectionOfViewTreeNode();
                foreach (SelectedViewTreeNodeItem item in u_selectedObjectsList.Items)
                {
                    nodes.Add(item.Node);
                }
                return nodes;
            }
            set
            {
                // Both the list and the identifier table are cleared, so the old selection is
                // replaced rather than merged, and a null value leaves it empty. Unlike AddItems,
                // no filter or duplicate check runs here and no button state is updated.
                u_selectedObjectsList.Items.Clear();
                m_selectedGOIdHash.Clear();
                if (value != null)
                {
                    foreach (ViewTreeNode curNode in value)
                    {
                        u_selectedObjectsList.Items.Add(new SelectedViewTreeNodeItem(curNode, u_objectSelecter.RootNode, this));
                        // Each node must have at least one global object; an identifier that is
                        // already present is simply overwritten.
                        m_selectedGOIdHash[curNode.GlobalObjectsForNode[0].GlobalObjectIdentifier] = curNode;
                    }
                }
            }
        }
        
        /// <summary>
        /// Methods to handle the events in the objectSelectObjectControl.
        /// </summary>
        private void u_objectSelecter_ObjectListLoaded(object sender, EventArgs args)
        {
            // A freshly loaded list has nothing picked in it yet, so Add stays off until
            // SelectedNodesChanged re-evaluates it, while Add All depends on the loaded nodes.
            u_addButton.Enabled = false;
            UpdateAddAllButtonState();
        }

        /// <summary>
        /// Add selected items to selected items list if the items can be added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void u_objectSelecter_ObjectListActivated(object sender, EventArgs args)
        {
            // The add happens only if every selected node has a first scope object whose type is
            // not a collection. One such node blocks the whole add, and an empty selection passes
            // but adds nothing.
            bool canAdd = true;
            foreach (ViewTreeNode node in u_objectSelecter.SelectedNodes)
            {
                // Don't add more than one item one by one
                if (node.ScopeCmos == null ||
                    node.ScopeCmos.Count<=0 ||
                    node.ScopeCmos[0].CboType.IsCollection)
                {
                    canAdd = false;
                    break;
                }
            }

            if(canAdd)
            {
                // Goes through AddSelectedItems so Remove All is updated as well.
                AddSelectedItems(sender, args);
            }
        }
        
        private void u_objectSelecter_SelectedNodesChanged(object sender, EventArgs args)
        {
            UpdateAddButtonState();
        }

        private void AddSelectedItems(object sender, EventArgs args)
        {
            // Remove All follows from whether anything is in the list after the add.
            AddItems(u_objectSelecter.SelectedNodes);
            u_removeAllButton.Enabled = u_selectedObjectsList.Items.Count > 0;
        }

        /// <summary>
        /// Add nodes to be selected to selected items list
        /// </summary>
        /// <param name="nodes">CollectionOfViewTreeNode</param>
        private void AddItems(CollectionOfViewTreeNode nodes)
        {
            // Sorting and the sorter are detached during the bulk insert so each Add does not
            // re-sort. The saved order is restored afterwards and the list is sorted once.
            SortOrder order = u_selectedObjectsList.Sorting;
            u_selectedObjectsList.Sorting = SortOrder.None;
            u_selectedObjectsList.ListViewItemSorter = null;
            u_selectedObjectsList.BeginUpdate();

            foreach (ViewTreeNode node in nodes)
            {
                // This test must stay identical to the ones in UpdateAddAllButtonState and
                // UpdateAddButtonState, or a button could be enabled for nodes that add nothing.
                // Because the table is updated inside the loop, a node repeated in the same batch
                // is caught as a duplicate.
                if (!(node is ViewTreeProductNode)
                    && u_objectSelecter.HasAnAppropriateCmo(node)
                    && node != u_objectSelecter.RootNode
                    && !DuplicateItem(node))
                {
                    u_selectedObjectsList.Items.Add(new SelectedViewTreeNodeItem(node, u_objectSelecter.RootNode, this));
                    // The key is the first global object's identifier, which is the same key
                    // DuplicateItem and RemoveSelectedItems use.
                    m_selectedGOIdHash[node.GlobalObjectsForNode[0].GlobalObjectIdentifier] = node;
                }
            }

            u_selectedObjectsList.EndUpdate();
            u_selectedObjectsList.ListViewItemSorter = m_listComparer;
            u_selectedObjectsList.Sorting = order;
            // Sorting here places newly added items in the current sort order.
            u_selectedObjectsList.Sort();

            // Now enable OK        
            if (u_selectedObjectsList.Items.Count > 0)
            {
                // OK becomes the default button once the list holds anything; this method never
                // turns it off.
                u_okButton.Enabled = true;
                this.AcceptButton = u_okButton;
            }

            // If duplicates are not allowed, the add button is disabled because it will always just add
            // nodes that are already in the selected items list, thanks to the DuplicateItem(node) function.
            if (!m_allowDuplicates)
            {
                u_addButton.Enabled = false;
            }

            // Add All is recomputed because newly added nodes may leave no loaded node left to
            // add.
            UpdateAddAllButtonState();
        }

        /// <summary>
        /// This function checks if the node has already been added to the addLIst
        /// </summary>
        /// <param name="node">Thye node to be checked</param>
        /// <returns>True if the node already exists in the list</returns>
        private bool DuplicateItem(ViewTreeNode node)
        {
            // With duplicates allowed, nothing counts as a duplicate. Otherwise membership is by
            // the first global object's identifier, so two distinct nodes sharing that identifier
            // count as the same item.
            if (m_allowDuplicates == true)
            {
                return (false);
            }
            else
            {
                return (m_selectedGOIdHash.ContainsKey(node.GlobalObjectsForNode[0].GlobalObjectIdentifier));
            }
        }
        
        private void RemoveSelectedItems(object sender, EventArgs args)
        {
            // Copy selected items into an array as we cannot remove items
            // from selected items collection list.
            SelectedViewTreeNodeItem[] selectedItems = 
                new SelectedViewTreeNodeItem[u_selectedObjectsList.SelectedItems.Count];
            // Copying the selection first avoids changing SelectedItems while it is being
            // iterated.
            u_selectedObjectsList.SelectedItems.CopyTo(selectedItems, 0);

            u_selectedObjectsList.BeginUpdate();
            foreach (SelectedViewTreeNodeItem item in selectedItems)
            {
                u_selectedObjectsList.Items.Remove(item);
                // Dropping the identifier lets the same node pass DuplicateItem and be added
                // again.
                m_selectedGOIdHash.Remove(item.Node.GlobalObjectsForNode[0].GlobalObjectIdentifier);
            }
            u_selectedObjectsList.EndUpdate();

            // With the list empty, OK and Remove All are turned off, and clearing AcceptButton
            // stops Enter from closing the dialog with OK.
            if (u_selectedObjectsList.Items.Count == 0)
            {
                u_okButton.Enabled = false;
                u_removeAllButton.Enabled = false;
                // update render of cancel button
                this.AcceptButton = null;
            }

            // Removed nodes may be addable again, so both Add buttons are recomputed.
            UpdateAddAllButtonState();
            UpdateAddButtonState();
        }
        
        private void UpdateAddAllButtonState()
        {
            // Enabled when at least one loaded node would pass AddItems' filter; the loop stops at
            // the first such node.
            bool enable = false;
            foreach (ViewTreeNode node in u_objectSelecter.LoadedNodes)
            {
                if (!(node is ViewTreeProductNode)
                    && u_objectSelecter.HasAnAppropriateCmo(node)
                    && node != u_objectSelecter.RootNode
                    && !DuplicateItem(node))
                {
                    enable = true;
                    break;
                }
            }
            u_addAllButton.Enabled = enable;
        }

        private void UpdateAddButtonState()
        {
            // Same test as Add All, but applied to the nodes picked in the selecter.
            bool enable = false;
            foreach (ViewTreeNode node in u_objectSelecter.SelectedNodes)
            {
                if (!(node is ViewTreeProductNode)
                    && u_objectSelecter.HasAnAppropriateCmo(node)
                    && node != u_objectSelecter.RootNode
                    && !DuplicateItem(node))
                {
                    enable = true;
                    break;
                }
            }
            u_addButton.Enabled = enable;
        }
        
        private void HandleSelectedItemsKeyPress(object sender, KeyEventArgs args)
        {
            // Only Back and Delete are consumed; every other key is left for the control to
            // handle.
            args.Handled = false;
            if ((args.KeyCode == Keys.Back) ||
                (args.KeyCode == Keys.Delete))
            {
                RemoveSelectedItems(sender, args);
                args.Handled = true;
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiSelectDialog));
            this.u_objectSelecter = new SelecterControl();
            this.u_addButton = new System.Windows.Forms.Button();
            this.u_selectedObjectsList = new System.Windows.Forms.ListView();
            this.u_nameColumn = new System.Windows.Forms.ColumnHeader();
            this.u_locationColumn = new System.Windows.Forms.ColumnHeader();
            this.m_selectedItemImages = new System.Windows.Forms.ImageList(this.components);
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_removeButton = new System.Windows.Forms.Button();
            this.u_selectedObjectsLabel = new System.Windows.Forms.Label();
            this.u_addAllButton = new System.Windows.Forms.Button();
            this.u_removeAllButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_objectSelecter
            // 
            resources.ApplyResources(this.u_objectSelecter, "u_objectSelecter");
            this.u_objectSelecter.ExclusionList = null;
            this.u_objectSelecter.InclusionList = null;
            this.u_objectSelecter.Name = "u_objectSelecter";
            // 
            // u_addButton
            // 
            resources.ApplyResources(this.u_addButton, "u_addButton");
            this.u_addButton.Name = "u_addButton";
            this.u_addButton.Click += new System.EventHandler(this.AddSelectedItems);
            // 
            // u_selectedObjectsList
            // 
            resources.ApplyResources(this.u_selectedObjectsList, "u_selectedObjectsList");
            this.u_selectedObjectsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_nameColumn,
            this.u_locationColumn});
            this.u_selectedObjectsList.FullRowSelect = true;
            this.u_selectedObjectsList.HideSelection = false;
            this.u_selectedObjectsList.Name = "u_selectedObjectsList";
            this.u_selectedObjectsList.SmallImageList = this.m_selectedItemImages;
            this.u_selectedObjectsList.UseCompatibleStateImageBehavior = false;
            this.u_selectedObjectsList.View = System.Windows.Forms.View.Details;
            this.u_selectedObjectsList.ItemActivate += new System.EventHandler(this.u_selectedObjectsList_ItemActivate);
            this.u_selectedObjectsList.SelectedIndexChanged += new System.EventHandler(this.u_selectedObjectsList_SelectedIndexChanged);
            this.u_selectedObjectsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.u_selectedObjectsList_ColumnClick);
            this.u_selectedObjectsList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.HandleSelectedItemsKeyPress);
            // 
            // u_nameColumn
            // 
            resources.ApplyResources(this.u_nameColumn, "u_nameColumn");
            // 
            // u_locationColumn
            // 
            resources.ApplyResources(this.u_locationColumn, "u_locationColumn");
            // 
            // m_selectedItemImages
            // 
            this.m_selectedItemImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_selectedItemImages, "m_selectedItemImages");
            this.m_selectedItemImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_removeButton
            // 
            resources.ApplyResources(this.u_removeButton, "u_removeButton");
            this.u_removeButton.Name = "u_removeButton";
            this.u_removeButton.Click += new System.EventHandler(this.RemoveSelectedItems);
            // 
            // u_selectedObjectsLabel
            // 
            resources.ApplyResources(this.u_selectedObjectsLabel, "u_selectedObjectsLabel");
            this.u_selectedObjectsLabel.Name = "u_selectedObjectsLabel";
            // 
            // u_addAllButton
            // 
            resources.ApplyResources(this.u_addAllButton, "u_addAllButton");
            this.u_addAllButton.Name = "u_addAllButton";
            this.u_addAllButton.Click += new System.EventHandler(this.u_addAllButton_Click);
            // 
            // u_removeAllButton
            // 
            resources.ApplyResources(this.u_removeAllButton, "u_removeAllButton");
            this.u_removeAllButton.Name = "u_removeAllButton";
            this.u_removeAllButton.Click += new System.EventHandler(this.u_removeAllButton_Click);
            // 
            // MultiSelectDialog
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_selectedObjectsList);
            this.Controls.Add(this.u_removeAllButton);
            this.Controls.Add(this.u_addAllButton);
            this.Controls.Add(this.u_removeButton);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_addButton);
            this.Controls.Add(this.u_objectSelecter);
            this.Controls.Add(this.u_selectedObjectsLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiSelectDialog";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MultiSelectDialog_HelpRequested);
            this.Load += new System.EventHandler(this.MultiSelectDialog_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// <para>The entry for each selected object in the list box.</para>
        /// </summary>
        private class SelectedViewTreeNodeItem : ListViewItem
        {
            /// <summary>
            /// The first column is the node's name. The second is the path of its ancestors below
            /// the root, each followed by "/". For root R, then A, then B, then node N, the path is
            /// "A/B/"; a child of the root gets "". If the root is not an ancestor, the walk runs
            /// up to the top of the tree.
            /// </summary>
            internal SelectedViewTreeNodeItem(ViewTreeNode node, ViewTreeNode root, MultiSelectDialog dialog)
            {
                m_root = root;
                m_node = node;
                // The image index comes from the dialog's shared table, so items with the same
                // icon reuse one image list slot.
                this.ImageIndex = dialog.GetImageId(m_node.SmallIcon);
                this.Text = node.LocalisedName;
                string s = "";
                node = node.Parent;
                while (node != m_root && node != null)
                {
                    s = node.LocalisedName + "/" + s;
                    node = node.Parent;
                }
                this.SubItems.Add(s);
            }

            internal ViewTreeNode Node
            {
                get { return m_node; }
            }

            private ViewTreeNode m_root;
            private ViewTreeNode m_node;
        } // class SelectedObject
        
        internal class ListViewComparer : IComparer
        {
            /* This comparer is used to compare two items in the listview.  It first
             * compares the text of the sort column of the two items, then if an
             * equality occurs.. it compares the other column.
             */
            private int m_sortColumnId;
            private SortOrder m_sortOrder;

            /// <summary>
            /// Leaves column 0 and SortOrder.None, the enum's zero value; None is never negated, so
            /// it sorts like ascending.
            /// </summary>
            internal ListViewComparer()
            {
            }

            internal ListViewComparer(int column, SortOrder order)
            {
                m_sortColumnId = column;
                m_sortOrder = order;
            }

            public int Column
            {
                get { return m_sortColumnId; }
                set { m_sortColumnId = value; }
            }

            public SortOrder SortOrd
            {
                get { return m_sortOrder; }
                set { m_sortOrder = value; }
            }

            /// <summary>
            /// When the sort column ties, the other column breaks the tie: sorting by name falls
            /// back to location, and any other column falls back to name. For example, two items
            /// named "Pump" sorted by name are ordered by their paths "A/" and "B/", in the same
            /// direction as the main sort.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnVal = 0;
                returnVal = CompareColumns(x as ListViewItem, y as ListViewItem,
                    m_sortColumnId, m_sortOrder);

                /*A little tricky... if the sorting id is the same then we should sort
                 * based on the first column  so all items are sorted equally as far as
                 * the first column goes
                 */
                if (returnVal == 0)
                {
                    int newCol = 0; //the 'name' column
                    if (m_sortColumnId == 0)
                    {
                        newCol = 1; //the other column.
                    }
                    returnVal = CompareColumns(x as ListViewItem, y as ListViewItem,
                        newCol, m_sortOrder);
                }
                return returnVal;
            }
            /// <summary>
            /// Items are cast to SelectedViewTreeNodeItem, and the compared values are subitem
            /// texts, so the string CompareTo branch normally applies. That comparison is
            /// culture-sensitive, and Descending negates its result.
            /// </summary>
            protected int CompareColumns(ListViewItem x, ListViewItem y,
                int column, SortOrder order)
            {
                int returnVal = -1;
                object xSubItem = ((SelectedViewTreeNodeItem)x).SubItems[column].Text;
                object ySubItem = ((SelectedViewTreeNodeItem)y).SubItems[column].Text;
                // if it is non-comparable, then no biggy   
                if ((xSubItem == null) || (ySubItem == null) || (xSubItem.GetType() != ySubItem.GetType()))
                {
                    // Null text sorts after non-null text whatever the order, and two nulls
                    // compare equal.
                    if (ySubItem == null)
                    {
                        returnVal = -1;
                    }
                    if (xSubItem == null)
                    {
                        returnVal = 1;
                    }
                    if ((xSubItem == null) && (ySubItem == null))
                    {
                        returnVal = 0;
                    }
                }
                // are they comparable
                else if (xSubItem is System.IComparable)
                {
                    //The CompareTo method returns a signed number indicating the position of strValue1
                    returnVal = (xSubItem as System.IComparable).CompareTo(ySubItem);
                    // if they don't want ascending order, flip the sign
                    if (order == SortOrder.Descending)
                    {
                        returnVal = -1 * returnVal;
                    }
                }
                else
                {
                    // as a fallback, if it is not a type we can deal with, pretend it is an equal (otherwise we end up deep in some broken sorting logic)
                    returnVal = 0;
                }
                return returnVal;
            }
        }
        
        #region Private controls
        /// <summary>
        /// Pixel gap between the Add and Add All buttons, used in OnLayout.
        /// </summary>
        private const int VERTICAL_BUTTON_GAP = 8;


        private System.Windows.Forms.Button u_addButton;
        private System.Windows.Forms.ListView u_selectedObjectsList;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;
        private SelecterControl u_objectSelecter;
        private System.Windows.Forms.Button u_removeButton;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label u_selectedObjectsLabel;
        /// <summary>
        /// Fixed at construction; when true, DuplicateItem always returns false and Add stays
        /// enabled after an add.
        /// </summary>
        private bool m_allowDuplicates;
        /// <summary>
        /// Maps each Image to its index in m_selectedItemImages; GetImageId is the only code that
        /// writes to it.
        /// </summary>
        private Hashtable m_selectedItemImageHash = new Hashtable();
        /// <summary>
        /// Maps the first global object identifier to the node for every chosen item; it must
        /// mirror the list's contents.
        /// </summary>
        private Hashtable m_selectedGOIdHash = new Hashtable();
        private System.Windows.Forms.Button u_addAllButton;
        private System.Windows.Forms.Button u_removeAllButton;
        private System.Windows.Forms.ColumnHeader u_nameColumn;
        private System.Windows.Forms.ColumnHeader u_locationColumn;
        private ListViewComparer m_listComparer;
        private System.Windows.Forms.ImageList m_selectedItemImages;
        #endregion

        private void u_selectedObjectsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Remove is enabled only while at least one chosen item is selected.
            u_removeButton.Enabled = u_selectedObjectsList.SelectedIndices.Count > 0;
        }

        private void u_addAllButton_Click(object sender, EventArgs e)
        {
            // Adds every loaded node through the same filter, then forces Add All off even though
            // AddItems has just recomputed it.
            AddItems(u_objectSelecter.LoadedNodes);
            u_removeAllButton.Enabled = u_selectedObjectsList.Items.Count > 0;
            u_addAllButton.Enabled = false;
        }

        private void u_removeAllButton_Click(object sender, EventArgs e)
        {
            // The list and the identifier table are cleared together so DuplicateItem stops
            // reporting anything as present.
            u_selectedObjectsList.Items.Clear();
            // reset the hashtable item to ensure nothing selected
            m_selectedGOIdHash.Clear();
            u_okButton.Enabled = false;
            // update render of cancel button
            this.AcceptButton = null;

            // Everything is addable again once the list is empty, so both Add buttons are
            // recomputed.
            UpdateAddButtonState();
            UpdateAddAllButtonState();

            u_removeAllButton.Enabled = false;
            u_removeButton.Enabled = false;
        }

        private void u_selectedObjectsList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current column toggles the direction, while clicking another column
            // switches to it and keeps the direction. For example, from name ascending, a click on
            // Location sorts by location ascending, and a second click sorts it descending.
            if (m_listComparer.Column == e.Column)
            {
                if (m_listComparer.SortOrd == SortOrder.Ascending)
                {
                    m_listComparer.SortOrd = SortOrder.Descending;
                }
                else
                {
                    m_listComparer.SortOrd = SortOrder.Ascending;
                }
            }
            else
            {
                m_listComparer.Column = e.Column;
            }
            u_selectedObjectsList.Sort();
        }

        private void u_selectedObjectsList_ItemActivate(object sender, EventArgs e)
        {
            // Activating an item in the chosen list removes the selected items, as the Remove
            // button does.
            RemoveSelectedItems(sender, e);
        }

        private void MultiSelectDialog_Load(object sender, EventArgs e)
        {
            if (Accessibility.IsScreenReaderOn)
            {
                // A screen reader announces the list with the label's text.
                u_selectedObjectsList.AccessibleName = u_selectedObjectsLabel.Text;
            }
        }

        private void MultiSelectDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // A null topic is passed, and Handled stops further help processing of the F1 request.
            CmiFramework.ShowHelpTopic(null);
            hlpevent.Handled = true;
        }
    }
}
