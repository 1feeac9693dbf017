using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Management.Automation;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows;
using System.Linq;
using System.Diagnostics;
using DAL;
using System.Globalization;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets;

namespace WFSManagementUI
{
    /// <summary>
    /// Provides some helper methods used by ServerTreeView user control class
    /// </summary>
    public class ServerTreeHelpers
    {

        /// <summary>
        /// This is the delay in milliseconds before a new category switches into rename mode.
        /// </summary>
        private int renameTimerInterval = 500;
        private string originalNodeName = "";
        private TextBox lastTextBox;
        private DispatcherTimer renameTimer;
        private MainWindowClass mainWindow;

        /// <summary>
        /// These are static, so drag validation is serialised across all instances.
        /// </summary>
        private static object dragDropLock = new object();
        private static object objectLock = new object();

        /// <summary>
        /// An X of -1 is the "no pending press" mark used by the drag helpers.
        /// </summary>
        private Point lastMouseDown;
        private ServerTreeNode draggingNode;

        private List<ServerCategory> serverCategories;
        private List<Server> servers;

        /// <summary>
        /// Server views are keyed by string. Category views are keyed by category ID, which
        /// DeleteCategoryHelper uses to evict them.
        /// </summary>
        private Dictionary<string, object> serverViewCache;
        private Dictionary<int, object> categoryViewCache;

        private List<ServerTreeNode> bindingList;
        private bool cancelDrag;
        
        public ServerTreeHelpers(MainWindowClass main)
        {
           mainWindow = main;
        }
        
        /// <summary>
        /// Set the view cache to improve performance on populating the
        /// server list
        /// </summary>
        /// <param name="serverCache">Server cache</param>
        /// <param name="categoryCache">Category cache</param>
        public void SetCache(Dictionary<string, object> serverCache, Dictionary<int, object> categoryCache)
        {
            this.serverViewCache = serverCache;
            this.categoryViewCache = categoryCache;
        }

        /// <summary>
        /// List of nodes bound to the treeview
        /// </summary>
        public List<ServerTreeNode> BindingList
        {
            get { return bindingList; }
        }

        /// <summary>
        /// Checks if the mouse drag should be cancelled - this occurs if an item is clicked in edit mode.
        /// </summary>
        public bool CancelDrag
        {
            get { return cancelDrag; }
        }

        /// <summary>
        /// Refreshes the Treeview control
        /// </summary>
        /// <param name="treeView">TreeView control which contains the Categories/Servers to refresh</param>
        /// <param name="rootName">Name of the root node</param>
        /// <param name="statusChangedHandler">Event handler for status change</param>
        public void RefreshTree(TreeView treeView, string rootName, EventHandler statusChangedHandler)
        {
            // This is read before ItemsSource is replaced, because after rebinding the item count
            // no longer says whether this is the first load.
            bool rootNodeExists = false;
            if (treeView.Items.Count > 0)
            {
                rootNodeExists = true;
            }

            // in standalone mode we supply the root node so refreshing the source will cause a loop
            if (mainWindow.Mode == WFSMode.Standalone)
            {
                // In standalone mode the lists are built only once, with just the local machine
                // and no categories. Later refreshes reuse them instead of reading the store.
                if (servers == null)
                {
                    serverCategories = new List<ServerCategory>();
                    Server newServer = new Server(Environment.MachineName, 0);
                    servers = new List<Server>();
                    servers.Add(newServer);
                }
            }
            else 
            {
                serverCategories = mainWindow.WorkflowStore.ServerCategories;
                servers = mainWindow.WorkflowStore.Servers;
            }
            
            // if there are no children then fall back to empty lists
            if (serverCategories == null)
            {
                serverCategories = new List<ServerCategory>();
            }

            if (servers == null)
            {
                servers = new List<Server>();
            }

            // create the root
            ServerCategory root = new ServerCategory() { ID = 0, ParentID = -1, Name = rootName };
            // The root is synthetic, with ID 0, ParentID -1 and no parent node. Elsewhere ID 0 is
            // what blocks renaming, deleting and dragging the root.
            ServerTreeNode rootNode = new ServerTreeNode(root, serverCategories, servers, null, this.serverViewCache, this.categoryViewCache);
            rootNode.IsRoot = true;

            // register for the status changed handler so we can retrieve the TreeViewItem for the node
            treeView.ItemContainerGenerator.StatusChanged += statusChangedHandler;
         
            // create the list to bind to the treeview
            this.bindingList = new List<ServerTreeNode>();
            this.bindingList.Add(rootNode);

            // assign our custom template
            treeView.ItemTemplate = (HierarchicalDataTemplate)treeView.FindResource("CategoryTemplate");
            // The binding list only ever holds the root, at index 0.
            treeView.ItemsSource = bindingList;

            // set the selected item
            string selectedCategory = rootNode.FullPath;                
            TreeViewHelper.SetSelectedItem(treeView, selectedCategory);

            // if there is no root node in the list then this is a fresh refresh.
            // if we have already refreshed and our root node is expanded then we do not want to expand all as
            // this will collapse all the child nodes which we don't want.
            // we only want to do ExpandAll on our first load.
            if (!rootNodeExists)
            {
                // ExpandAll runs only on the first load, so a later refresh keeps the user's
                // expanded and collapsed state.
                TreeViewHelper.ExpandAll(treeView);
            }
        }

        /// <summary>
        /// Displays a dialog prompting to register a server if there are no servers
        /// registered
        /// </summary>
        /// <param name="treeView">TreeView control</param>
        /// <param name="userCtrl">UserControl wrapping the TreeView control (the this pointer)</param>
        public void DoRegisteredServerCheck(TreeView treeView, FrameworkElement userCtrl)
        {
            // this.servers is assigned only in RefreshTree, so this must be called after a
            // refresh.
            if (mainWindow.Mode == WFSMode.Standalone)
            {
                // ignore in standalone mode
                return;
            }

            // prompt to register a server is no servers are registered
            if (this.servers.Count == 0)
            {
                MessageBoxResult registeringServers = MessageBox.Show(Properties.Resources.NoRegisteredServerPrompt, Properties.Resources.NoRegisteredServers, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (registeringServers == MessageBoxResult.Yes)
                {
                    this.AddServerHelper(treeView, userCtrl);
                }
            }
        }

        /// <summary>
        /// Checks if the category name exists (internal)
        /// </summary>
        /// <param name="childCategories">Child categories to check</param>
        /// <param name="newName">Name to check</param>
        /// <returns>True if the name exists, otherwise false</returns>
        public static bool ChildCategoryNameExists(IEnumerable<ServerCategory> childCategories, string newName)
        {
            bool exists = false;

            if (childCategories == null)
            {
                return exists;
            }

            foreach (ServerCategory category in childCategories)
            {
                // The comparison is ordinal and ignores case, so "Web" and "WEB" count as the same
                // name. A null or empty list never matches.
                if (String.Compare(category.Name, newName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Finds a unique name for the category
        /// </summary>
        /// <returns>Unique name</returns>
        public string FindUniqueName()
        {
            string newCategory = Properties.Resources.NewCategory;
            string uniqueName = "";
            int i = 1;

            // Names are checked against every category in the store, not only the siblings of the
            // target. A null list lets the first candidate through.
            IEnumerable<ServerCategory> childCategories = mainWindow.WorkflowStore.ServerCategories;

            bool foundName = false;
            while (!foundName)
            {
                // Numbering starts at 1. With base name X and existing X1 and x2, the result is
                // X3. The loop ends because the list is finite.
                uniqueName = newCategory + i;

                // if name doesn't exist then we have a unique name
                if (!ChildCategoryNameExists(childCategories, uniqueName))
                {
                    foundName = true;
                }

                i++;
            }

            return uniqueName;
        }

        /// <summary>
        /// Stops the rename timer
        /// </summary>
        public void StopRenameTimer()
        {
            if (this.renameTimer != null)
            {
                this.renameTimer.Stop();
            }
        }

        /// <summary>
        /// Adds a category to the currently selected category.  If no category is selected, then the root category is used.
        /// </summary>
        /// <param name="treeView">TreeView control</param>
        /// <param name="userCtrl">User control containing the TreeView</param>
        /// <param name="renameTimerHandler">Rename timer event handler</param>
        public void AddCategoryHelper(TreeView treeView, FrameworkElement userCtrl, EventHandler renameTimerHandler)
        {
            try
            {
                userCtrl.Cursor = Cursors.Wait;
                // With nothing selected, the method only sets and restores the cursor.
                if (treeView.SelectedItem != null)
                {
                    ServerTreeNode node = (ServerTreeNode)treeView.SelectedItem;

                    ServerCategory category = node.Category;

                    // Exactly one name is passed, so at most one new category is expected back.
                    string[] names = { this.FindUniqueName() };

                    IEnumerable<ServerCategory> newCategories = mainWindow.WorkflowStore.AddCategory(names, category);
                    if (newCategories != null)
                    {
                        ServerCategory newCategory = null;
                        string selectedNode = "";

                        // If the store returns an empty list, the selection path stays empty, yet
                        // the rename timer still starts.
                        if (newCategories.Count() > 0)
                        {
                            // assume that only one was created because we only created/pass one name to be create
                            newCategory = newCategories.First();
                            // The node is built with its parent only to obtain its FullPath for
                            // selection. The category is added to the shared list afterwards.
                            ServerTreeNode newNode = new ServerTreeNode(newCategory, this.serverCategories, this.servers, node, this.serverViewCache, this.categoryViewCache);
                            this.serverCategories.Add(newCategory);
                            selectedNode = newNode.FullPath;
                        }
  
                        node.TriggerSubCategoriesDataChange();

                        // need to put a delay on the rename
                        // so that the selection notification completes before switching to rename mode
                        TreeViewHelper.SetSelectedItem(treeView, selectedNode);

                        // start the timer off to switch to rename mode
                        StopRenameTimer();
                        this.renameTimer = new DispatcherTimer();
                        this.renameTimer.Tick += new EventHandler(renameTimerHandler);
                        // The delay lets the selection change finish before rename mode begins.
                        // Each call creates a new timer and stops the one before it.
                        this.renameTimer.Interval = TimeSpan.FromMilliseconds(this.renameTimerInterval);
                        this.renameTimer.Start();
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.AddServerError, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
            
            catch (Exception anyException) // intentionally want to catch/trace any exception here
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, anyException, EventID.GeneralError);
            }
            finally
            {
                userCtrl.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Handle preivew mouse down event
        /// </summary>
        /// <param name="e">Event arguments</param>
        public void PreviewMouseHelper(TreeView treeView, MouseButtonEventArgs e)
        {
            // only do for left mouse
            if (e.ChangedButton == MouseButton.Left)
            {
                // The position is recorded relative to the tree so that later moves can be
                // measured against it.
                lastMouseDown = e.GetPosition(treeView);

                // if we didn't originate from a text block then don't worry about the drag.
                if (!(e.OriginalSource is System.Windows.Controls.TextBlock))
                {
                    cancelDrag = true;
                    // An X of -1 marks "no drag-eligible mouse down". MouseMoveHelper returns
                    // early on it, so pressing on anything but a TextBlock, such as an expander,
                    // never starts a drag.
                    lastMouseDown.X = -1;
                }
            }
        }

        /// <summary>
        /// Mouse move - for drag and drop
        /// </summary>
        /// <param name="e">Event arguments</param>
        public void MouseMoveHelper(TreeView treeView, MouseEventArgs e)
        {
            // if we get a mouse move notification without
            // a corresponding mouse down then don't trigger the drag
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Released)
            {
                // Moving with the button up clears the mark, so a later move with the button down
                // needs a fresh mouse down first.
                lastMouseDown.X = -1;
            }

            if (e.LeftButton == MouseButtonState.Pressed && draggingNode == null)
            {
                // don' do anything if we got a mouse move event without a corresponding mouse down event
                if (lastMouseDown.X == -1)
                {
                    return;
                }

                // A drag starts only once the pointer has moved past the system drag size on
                // either axis. With a 4x4 drag size, a press at (10,10) and a move to (15,11)
                // starts it, because 5 > 4 on X.
                Point currentPosition = e.GetPosition(treeView);

                // Once a pressed move follows a valid mouse down, a drag is possible again, so the
                // flag exposed through CancelDrag is cleared.
                cancelDrag = false;


                // do the drag
                if ((Math.Abs(currentPosition.X - lastMouseDown.X) > System.Windows.Forms.SystemInformation.DragSize.Width ||
                    Math.Abs(currentPosition.Y - lastMouseDown.Y) > System.Windows.Forms.SystemInformation.DragSize.Height))
                {
                    // The dragged node is the current selection, not the element under the
                    // pointer.
                    draggingNode = (ServerTreeNode)treeView.SelectedItem;

                    // ignore drag for root node
                    if (draggingNode.Id != 0)
                    {
                        // DragDrop.DoDragDrop blocks until the drop or cancel completes. So
                        // draggingNode stays set while IsValidDropTarget and TreeviewDropHelper
                        // run, and both rely on it.
                        DragDrop.DoDragDrop(treeView, draggingNode, DragDropEffects.Move);
                        // Register handlers for drag operation.
                        DragDrop.AddQueryContinueDragHandler(treeView, QueryContinueDragHandler);
                    }
                    // Clearing this lets the next mouse move start a new drag, because a drag only
                    // begins while draggingNode is null.
                    draggingNode = null;
                }

            }
        }

        /// <summary>
        /// QueryContinueDrag event handler.
        /// </summary>
        /// <param name="source">Event sender</param>
        /// <param name="e">Event arguments.</param>
        private void QueryContinueDragHandler(Object source, QueryContinueDragEventArgs e)
        {
            // The mouse can only move in this application.
            e.Handled = true;

            // If the ESC key is pressed during a drag, the drag will be canceled.
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
            }
            else
            {
                // Default action: continue the drag.
                e.Action = DragAction.Drop;

                // The drag continues while either the left or the right button is held. Releasing
                // both drops, and Escape cancels.
                DragDropKeyStates lineDrag = DragDropKeyStates.LeftMouseButton;
                if ((e.KeyStates & lineDrag) == lineDrag)
                {
                    e.Action = DragAction.Continue;
                }
                else
                {
                    DragDropKeyStates polygonDrag = DragDropKeyStates.RightMouseButton;
                    if ((e.KeyStates & polygonDrag) == polygonDrag)
                    {
                        e.Action = DragAction.Continue;
                    }
                }
            }
        }

        /// <summary>
        /// Preview mouse down event handler
        /// </summary>
        /// <param name="e">Event arguments</param>
        public void MouseDownHelper(TreeView treeView, MouseButtonEventArgs e)
        {
            // only handle for left mouse
            if (e.ChangedButton == MouseButton.Left)
            {
                // This records the press position again. cancelDrag is left unchanged here.
                lastMouseDown = e.GetPosition(treeView);
            }
        }

        /// <summary>
        /// Checks if the drag and drop occurs over a valid treeview item; the object must be a category
        /// </summary>
        /// <param name="element">UI element to query</param>
        public bool IsOverValidServerTreeviewItem(object element)
        {
            bool isValid = false;
            // These locks are static, so they are shared by every ServerTreeHelpers instance.
            lock (dragDropLock)
            {
                FrameworkElement fe = (FrameworkElement)element;
                if (fe != null)
                {
                    TreeViewItem tvi = GetNearestContainer(fe);
                    if (tvi != null)
                    {    
                        ServerTreeNode node = (ServerTreeNode)tvi.Header;
                        
                        lock (objectLock)
                        {
                            // A server may drop only onto a category other than its current
                            // parent. A category may drop onto a category other than itself and
                            // its parent, and not onto any target for which IsChild returns true.
                            // Each early return inside the lock still releases it.
                            if (draggingNode.IsServer)
                            {
                                if (node.IsServer)
                                {
                                    // A server node can never be a drop target.
                                    return false;
                                }
                                else if (node.Id == draggingNode.Parent.Id)
                                {
                                    return false;
                                }
                                else if (node.Id == draggingNode.Id)
                                {
                                    return false;
                                }
                                else
                                {
                                    isValid = true;
                                }

                            }
                            else
                            {
                                if (node.IsServer)
                                {
                                    return false;
                                }
                                else if (node.Id == draggingNode.Parent.Id)
                                {
                                    return false;
                                }
                                else if (node.Id == draggingNode.Id)
                                {
                                    return false;
                                }
                                else
                                {
                                    // IsChild is given the target category's ID. A true result
                                    // rejects the drop, whatever the other checks say.
                                    bool result = draggingNode.IsChild(draggingNode, node.Category.ID);
                                    if (!result)
                                    {
                                        isValid = true;
                                    }
                                }
                            }
                        }     
                    }
                }
            }
            return isValid;
        }

        public void IsValidDropTarget(Object sender, DragEventArgs e)
        {
            // Only ServerTreeNode payloads are accepted. The effect set here is what the drag
            // cursor shows.
            if (e.Data.GetDataPresent(typeof(ServerTreeNode)))
            {
                bool isValid = IsOverValidServerTreeviewItem(e.OriginalSource);
                if (isValid)
                {
                    e.Effects = DragDropEffects.Move;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            // Marking the event handled keeps later handlers from overriding the effect.
            e.Handled = true;
        }

        /// <summary>
        /// Delete category from parent
        /// </summary>
        /// <param name="treeView">TreeView control</param>
        /// <param name="userCtrl">User control containing the TreeView control</param>
        public void DeleteCategoryHelper(TreeView treeView, FrameworkElement userCtrl)
        {
            try
            {
                if (treeView.SelectedItem != null)
                {
                    userCtrl.Cursor = Cursors.Wait;

                    ServerTreeNode nodeToDelete = (ServerTreeNode)treeView.SelectedItem;
                   
                    if (nodeToDelete.IsServer)
                    {
                        if (nodeToDelete.Server != null)
                        {
                            Server server = nodeToDelete.Server;

                            // The prompt is formatted with the invariant culture, whatever the UI
                            // culture is.
                            string message = string.Format(CultureInfo.InvariantCulture, Properties.Resources.DeletePrompt, server.Name);
                            MessageBoxResult result = MessageBox.Show(message, Properties.Resources.Title, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                            if (result == MessageBoxResult.Yes)
                            {
                                // Servers are removed from the store by name. The local list and
                                // the visuals change only on success.
                                bool success = mainWindow.WorkflowStore.RemoveServer(new string[] { server.Name });
                                if (success)
                                {
                                    this.servers.Remove(server);

                                    // remove visuals
                                    nodeToDelete.Parent.TriggerSubCategoriesDataChange();

                                }
                                else
                                {
                                    MessageBox.Show(Properties.Resources.RemoveServerError, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }
                            }
                        }
                    }
                    else
                    {
                        ServerCategory category = nodeToDelete.Category;
                        // The root category, ID 0, is never deleted.
                        if (category.ID == 0) // cannot remove root
                        {
                            return;
                        }

                        string message = string.Format(CultureInfo.InvariantCulture, Properties.Resources.DeletePrompt, category.Name);
                        MessageBoxResult result = MessageBox.Show(message, Properties.Resources.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {    
                            PSObject[] psCategories = {  new PSObject(category) };
                            bool success = mainWindow.WorkflowStore.RemoveCategory(psCategories, true);
                            if (success)
                            {
                                // The cached view is dropped with the category. Removing a missing
                                // ID from a Dictionary does not throw.
                                this.serverCategories.Remove(category);

                                // clear from cache
                                this.categoryViewCache.Remove(category.ID);

                                // remove visuals
                                nodeToDelete.Parent.TriggerSubCategoriesDataChange();
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resources.RemoveCategoryError, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                    }
                }
            }
            catch (Exception anyException)  // want to catch/trace all exceptions here
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, anyException, EventID.GeneralError);
            }

            userCtrl.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Static helper method to get the nearest container for a UI element
        /// </summary>
        /// <param name="element">UIElement</param>
        /// <returns>TreeViewItem container</returns>
        public static TreeViewItem GetNearestContainer(UIElement element)
        {
            // Walk up the element tree to the nearest tree view item.
            TreeViewItem container = element as TreeViewItem;
            // This walks visual parents until it reaches a TreeViewItem or runs out of parents. It
            // returns the element itself when that is already a TreeViewItem, and null when no
            // container exists.
            while ((container == null) && (element != null))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                container = element as TreeViewItem;
            }
            return container;
        }

        /// <summary>
        /// Retrieves the ServerTreeNode for the DragEventArgs
        /// </summary>
        /// <param name="e">Drag event arguments</param>
        /// <returns>ServerTreeNode for given event or null if not found</returns>
        private ServerTreeNode GetServerTreeNode(DragEventArgs e)
        {
            ServerTreeNode dropOnNode = null;

            FrameworkElement fe = (FrameworkElement)e.OriginalSource;
            if (fe != null)
            {
                TreeViewItem tvi = GetNearestContainer(fe);
                if (tvi != null)
                {
                    ServerTreeNode node = (ServerTreeNode)tvi.Header;
                    // A drop onto the dragged node itself yields null, so TreeviewDropHelper does
                    // nothing in that case.
                    if (draggingNode != null)
                    {
                        if (node.Id != draggingNode.Id)
                        {
                            dropOnNode = node;
                        }
                    }
                    else
                    {
                        dropOnNode = node;
                    }
                }
            }
            return dropOnNode;
        }

        /// <summary>
        /// Sets up the add server dialog
        /// </summary>
        /// <param name="treeView">TreeView control</param>
        /// <param name="userCtrl">User control containing the TreeView control</param>
        public void AddServerHelper(TreeView treeView, FrameworkElement userCtrl)
        {
            try
            {
                userCtrl.Cursor = Cursors.Wait;

                ServerTreeNode node;
                ServerCategory category;

                if (treeView.SelectedItem != null)
                {
                    // When a server is selected, the new server goes into that server's category.
                    node = (ServerTreeNode)treeView.SelectedItem;
                    if (node.IsServer) // if a server is selected then use its category
                    {
                        node = node.Parent;
                    }

                    category = node.Category;
                }
                else
                {
                    // With no selection, the root at index 0 is used.
                    node = (ServerTreeNode)treeView.Items[0];
                    category = node.Category;
                }

                AddServerDialog dialog = new AddServerDialog(mainWindow.WorkflowStore);
                dialog.Owner = mainWindow;

                dialog.ShowDialog();
                if (dialog.DialogResult.Value)
                {
                    string[] names;
                    names = new string[1];
                    names[0] = dialog.Server;
                    // This local list shadows the field. Only its first entry is added to
                    // this.servers.
                    List<Server> servers = mainWindow.WorkflowStore.AddServer(names, category);
                    if (servers != null)
                    {
                        if (servers.Count > 0)
                        {
                            // we can  assume that only one server was created because we are only passing names with a single value
                            if (servers.Count() > 0)
                            {
                                // add to our server cache... which is really not a cache; just storage for the session
                                Server server = servers.First();
                                this.servers.Add(server);
                            }

                            node.TriggerSubCategoriesDataChange();
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.AddServerError, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.AddServerError, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }

            catch (Exception anyException) // want to catch/trace all exceptions here
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, anyException, EventID.GeneralError);
            }
            finally
            {
                userCtrl.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Cancels the editing state of the last text box
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="keyEventHandler">Keyboard event handler, which will subsequently be removed from the textbox</param>
        /// <returns>Reference to the last textbox</returns>
        public TextBox CancelEditHelper(object sender, System.Windows.Input.KeyEventHandler keyEventHandler)
        {
            if (sender == null)
            {
                // A null sender falls back to the text box tracked by RenameHelper.
                sender = lastTextBox;
            }

            if ((lastTextBox != null))
            {
                TextBox tb = (TextBox)sender;

                // UpdateTarget reloads the text from the bound source, which discards the edit.
                tb.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                Grid parentGrid = (Grid)VisualTreeHelper.GetParent(tb);
                // This relies on the template layout: the TextBox sits in a Grid whose child at
                // index 2 is the display TextBlock.
                TextBlock switchTextBlock = (TextBlock)VisualTreeHelper.GetChild(parentGrid, 2);
                tb.Visibility = Visibility.Hidden;
                switchTextBlock.Visibility = Visibility.Visible;
                switchTextBlock.Focus();

                // remove the key event handler
                tb.KeyDown -= keyEventHandler;

                lastTextBox = null;
            }

            // This returns null after a cancel, or the unchanged field when no edit was active.
            return lastTextBox;
        }

        /// <summary>
        /// Event handler for key down events
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        /// <param name="keyEventHandler">Keyboard event handler, which will subsequently be removed from the textbox</param>
        public void KeyDownHelper(TreeView treeView, object sender, KeyEventArgs e, System.Windows.Input.KeyEventHandler keyEventHandler)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Tab:
                    case Key.Return:
                        ServerTreeNode selectedNode = (ServerTreeNode)treeView.SelectedItem;
                        TextBox tb = (TextBox)sender;
                        // UpdateSource pushes the typed text into the binding before the store is
                        // asked to rename.
                        tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                        Grid parentGrid = (Grid)VisualTreeHelper.GetParent(tb);
                        TextBlock switchTextBlock = (TextBlock)VisualTreeHelper.GetChild(parentGrid, 2);
                        tb.Visibility = Visibility.Hidden;
                        switchTextBlock.Visibility = Visibility.Visible;
                        switchTextBlock.Focus();

                        // remove the key event handler
                        tb.KeyDown -= keyEventHandler;

                        bool success = false;
                        // Only categories are renamed in the store. For a server node success
                        // stays false, so the name reverts and LastError is shown.
                        if (!selectedNode.IsServer)
                        {
                            success = mainWindow.WorkflowStore.RenameCategory(tb.Text, new PSObject(selectedNode.Category), true);
                        }

                        if (success)
                        {
                            selectedNode.Name = tb.Text;
                        }
                        else
                        {
                            // This restores the name saved by RenameHelper when editing began.
                            selectedNode.Name = originalNodeName;

                            MessageBox.Show(mainWindow.WorkflowStore.LastError, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }

                        lastTextBox = null;

                        selectedNode.TriggerNameDataChange();

                        break;

                    case Key.Escape:
                        this.CancelEditHelper(sender, keyEventHandler);
                        break;
                }
            }
            catch (ArgumentNullException)
            {
                // intentional nothing
            }
        }

        /// <summary>
        /// Whe the user drops the selected category this helper function handles the move operation
        /// </summary>
        /// <param name="e">Drag event arguments</param>
        public void TreeviewDropHelper(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ServerTreeNode)))
            {
                // Refreshing through bindingList[0], the root, rebuilds every branch. A move can
                // leave one branch and enter another.
                ServerTreeNode dropOnNode = GetServerTreeNode(e);
                if (dropOnNode != null)
                {
                    try
                    {
                        if (draggingNode.IsServer)
                        {
                            // get the category
                            ServerCategory category = dropOnNode.Category;

                            // call helper to do move server
                            string[] names = new string[1];
                            names.SetValue(this.draggingNode.Server.Name, 0);
                            // The store is updated first, and the local model changes only when
                            // the store reports success.
                            bool setB = mainWindow.WorkflowStore.MoveServer(names, category.ID);

                            // A failed server move shows no message, but the tree is still
                            // refreshed below.
                            if (setB)
                            {
                                this.draggingNode.Server.CategoryID = dropOnNode.Category.ID;
                                this.draggingNode.Parent = dropOnNode;
                            }

                            // always refresh
                            this.bindingList[0].TriggerSubCategoriesDataChange();
                        }
                        else
                        {
                            // update the category - only for a category node
                            ServerCategory dropCategory = dropOnNode.Category;

                            // A failed category move shows the store's LastError and returns
                            // without a refresh, so the tree stays as it was.
                            bool b = mainWindow.WorkflowStore.MoveCategory(draggingNode.Category.ID, new PSObject(dropCategory), true);
                            if (b)
                            {
                                this.draggingNode.Category.ParentID = dropOnNode.Category.ID;
                                this.draggingNode.Parent = dropOnNode;
                            }
                            else
                            {
                                MessageBox.Show(mainWindow.WorkflowStore.LastError, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }

                            // always refresh
                            this.bindingList[0].TriggerSubCategoriesDataChange();
                        }

                    }
                    catch (Exception anyException) // want to catch/trace all exceptions here
                    {
                        TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, anyException, EventID.GeneralError);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the rename operation for a category
        /// </summary>
        /// <param name="treeView">TreeView control to process</param>
        /// <param name="keyEventHandler">Key event handler, which will be attached to the textbox being renamed</param>
        public void RenameHelper(TreeView treeView, System.Windows.Input.KeyEventHandler keyEventHandler)
        {
            ServerTreeNode node = (ServerTreeNode)treeView.SelectedItem;

            // ignore rename for the root
            if (node.Id == 0)
            {
                return;
            }

            // This is saved so that a failed rename in KeyDownHelper can revert to it.
            originalNodeName = node.Name;
            // treeView.Tag must already hold the TreeViewItem of the selected node.
            TreeViewItem tvi = (TreeViewItem)treeView.Tag;

            HierarchicalDataTemplate pTemplate = (HierarchicalDataTemplate)tvi.HeaderTemplate;
            // This walks a fixed template layout: child 0 is a Grid, the Grid's child 1 is a
            // Border, and the Border's Child is the ContentPresenter.
            Grid parentGrid = (Grid)VisualTreeHelper.GetChild(tvi, 0);
            Border border = (Border)VisualTreeHelper.GetChild(parentGrid, 1);

            ContentPresenter parentObject = (ContentPresenter)border.Child;
            // These names must match the elements in the header template.
            TextBox tb = (TextBox)pTemplate.FindName("CategoryTextBox", parentObject);
            TextBlock switchTextBlock = (TextBlock)pTemplate.FindName("CategoryTextBlock", parentObject);

            switchTextBlock.Visibility = Visibility.Hidden;
            tb.Visibility = Visibility.Visible;
            tb.Focus();

            // track the last textbox we worked on
            this.lastTextBox = tb;

            // select all text
            tb.SelectAll();

            // subscribe to the key down events
            tb.KeyDown += keyEventHandler;
        }        
    }
}
