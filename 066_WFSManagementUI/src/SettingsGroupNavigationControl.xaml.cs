/*
 * Runs the settings navigation tree of servers and server categories. When a node is selected, a
 * result view stored on that node is built or reused and passed to the main window. Editing,
 * dragging, key and mouse input in the tree are handed to the ServerTreeHelpers instance taken
 * from the main window. Add, rename, delete and refresh commands are bound on the main window and
 * shown as a context menu; outside Security mode only Refresh is listed. The host calls
 * ActivateGroup each time the group is shown: the first call also runs a registered-server check,
 * and every call refreshes the tree and redraws the current view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using DAL;
using System.Diagnostics;
using Obrotro.WorkflowStudio.Cmdlets;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSManagementUI
{
    /// <summary>
    /// Navigation View to show security servers and categories.
    /// </summary>
    public partial class SettingsGroupNavigationControl : UserControl, INavigation, IDisposable
    {
        #region Fields

        /// <summary>
        /// Owner window; it supplies the shared tree helpers and the mode, receives the command
        /// bindings, and shows whichever result view UpdateView picks.
        /// </summary>
        private MainWindowClass mainWindow;
        /// <summary>
        /// Tree helpers shared through the main window, not owned by this control; most tree
        /// behaviour in this class is handed off to them.
        /// </summary>
        private ServerTreeHelpers treeHelpers;
        /// <summary>
        /// Task entries built once by InitializeTasks and copied into the tree's context menu.
        /// </summary>
        private ObservableCollection<object> menuItems = new ObservableCollection<object>();
        private ContextMenu _contextMenu;
        /// <summary>
        /// View caches keyed by server name and category ID; ActivateGroup passes them to the
        /// helpers on every activation, so the helpers use this group's caches while it is active.
        /// </summary>
        private Dictionary<string, object> serverViewCache = new Dictionary<string, object>();
        private Dictionary<int, object> categoryViewCache = new Dictionary<int, object>();
        /// <summary>
        /// False until the first ActivateGroup call, which is the only call that runs the
        /// registered-server check.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Kept as fields so the same delegate instances are passed to every helper call that takes
        /// them.
        /// </summary>
        private KeyEventHandler keyEventHandler;
        private EventHandler statusChangedHandler;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handle view changed events.
        /// </summary>
        public event SelectedItemChanged SelectedItemChanged;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainWindow"></param>
        public SettingsGroupNavigationControl(MainWindowClass mainWindow)
        {
            this.mainWindow = mainWindow;
            // Read before InitializeComponent so the helpers are ready before any tree event can
            // fire.
            this.treeHelpers = this.mainWindow.TreeHelpers;
            
            this.InitializeComponent();

            // Analytics doesn't have these options so make them invisible
            if (mainWindow.Mode == WFSMode.RushAnalytics)
            {
                // In RushAnalytics mode the task links are collapsed, so they take no layout
                // space.
                TaskLinks.Visibility = System.Windows.Visibility.Collapsed;
            }
            
            SettingsTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(ManagementGroupNavControl_SelectedItemChanged);
            navSideBar.navigationPaneButton.Click += new RoutedEventHandler(navigationPaneButton_Click);

            SettingsTree.QueryContinueDrag += new QueryContinueDragEventHandler(ServerTree_QueryContinueDrag);

            // Created here, after InitializeComponent, so that SettingsTree exists when the
            // handlers are attached.
            this.statusChangedHandler = new EventHandler(ItemContainerGenerator_StatusChanged);
            this.keyEventHandler = new System.Windows.Input.KeyEventHandler(textBox_KeyDown);
            SettingsTree.PreviewMouseDown += ServerTree_PreviewMouseDown;
            // Runs last because it needs both the tree, which gets the context menu, and the main
            // window's command bindings.
            InitializeTasks();
        }

        #region Cleanup

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion

        /// <summary>
        /// Update the view
        /// </summary>
        void UpdateView()
        {
            // Resets both cursors, so any wait cursor shown during a refresh or selection change
            // ends here.
            this.Cursor = Cursors.Arrow;
            mainWindow.Cursor = Cursors.Arrow;
            ServerTreeNode selectedItem = (ServerTreeNode)SettingsTree.SelectedItem;
            if (selectedItem == null)
            {
                // With nothing selected, the first node of the helpers' binding list is shown
                // instead; this assumes the list is not empty.
                selectedItem = treeHelpers.BindingList[0];
            }

            // The cached view is cast according to IsServer, so a node's View must stay the same
            // control type for its whole life.
            if (selectedItem.IsServer)
            {
                Server server = selectedItem.Server;
                SecurityRolesResultViewControl resultView;

                // A server view is created on the first visit and stored on the node; later visits
                // reuse it and call RefreshView, so a newly created view is not refreshed again
                // right away.
                if (selectedItem.View == null)
                {
                    resultView = new SecurityRolesResultViewControl(mainWindow, selectedItem);
                    selectedItem.View = resultView;
                }
                else
                {
                    resultView = (SecurityRolesResultViewControl)selectedItem.View;
                    resultView.RefreshView(selectedItem);
                }

                // For example, a server named SRV1 gets the title "SRV1" followed by a space and
                // the Roles resource text.
                resultView.Title = server.Name + " " + Properties.Resources.Roles;
                mainWindow.SetResultsView(resultView);
            }
            else // just category
            {
                SecurityCategoryResultViewControl resultView;

                if (selectedItem.View == null)
                {
                    // A category view gets this control as an extra argument and, unlike the
                    // server branch, is refreshed on both paths.
                    resultView = new SecurityCategoryResultViewControl(mainWindow, this, selectedItem);
                    selectedItem.View = resultView;
                    resultView.RefreshView(selectedItem);
                }
                else
                {
                    resultView = (SecurityCategoryResultViewControl)selectedItem.View;
                    resultView.RefreshView(selectedItem);
                }
                // No separator is added here, so the resource text must carry its own leading
                // space if one is needed.
                resultView.Title = selectedItem.Name + Properties.Resources.Items;
                mainWindow.SetResultsView(resultView);
            }
        }

        /// <summary>
        /// Add tasks and context menu options
        /// </summary>
        private void InitializeTasks()
        {
            // --------------------------------------
            // Create some commands for the view
            // --------------------------------------
            RoutedUICommand addServerCommand = new RoutedUICommand(Properties.Resources.AddServer, "AddServerCommand", typeof(ManagementGroupNavigationControl));
            // The RoutedUICommand text comes from the resources and becomes the menu caption that
            // TaskHelpers creates from each command.
            RoutedUICommand addCategoryCommand = new RoutedUICommand(Properties.Resources.CreateCategory, "AddCategoryCommand", typeof(ManagementGroupNavigationControl));
            RoutedUICommand deleteCategoryCommand = new RoutedUICommand(Properties.Resources.Delete, "DeleteCategoryCommand", typeof(ManagementGroupNavigationControl));
            RoutedUICommand renameCategoryCommand = new RoutedUICommand(Properties.Resources.Rename, "RenameCategoryCommand", typeof(ManagementGroupNavigationControl));
            RoutedUICommand refreshCommand = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCategoryCommand", typeof(ManagementGroupNavigationControl));

            // Delete is bound on this control, so the key runs the delete command only while focus
            // is inside this navigation view.
            InputBindings.Add(new KeyBinding(deleteCategoryCommand, new KeyGesture(Key.Delete)));

            // The bindings live on the main window, so the commands resolve and re-query
            // CanExecute from anywhere under it, not only in this tree.
            mainWindow.CommandBindings.Add(new CommandBinding(addServerCommand, AddServerCommandExecute, AddServerCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(addCategoryCommand, AddCategoryCommandExecute, AddCategoryCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(deleteCategoryCommand, DeleteCategoryCommandExecute, DeleteCategoryCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(renameCategoryCommand, RenameCategoryCommandExecute, RenameCategoryCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(refreshCommand, RefreshCommandExecute, RefreshCommandCanExecute));

            // --------------------------------------
            // Create tasks
            // --------------------------------------
            System.Windows.Controls.MenuItem addServerItem;
            System.Windows.Controls.MenuItem addCategoryItem;
            System.Windows.Controls.MenuItem renameCategoryItem;
            System.Windows.Controls.MenuItem deleteCategoryItem;
            // Only Security mode lists add, rename and delete; the bindings above are still
            // registered in every mode.
            if (mainWindow.Mode == WFSMode.Security)
            {
                addServerItem = TaskHelpers.CreateNewMenuItemHelper(addServerCommand, "Images/Computer.ico", "");
                menuItems.Add(addServerItem);

                addCategoryItem = TaskHelpers.CreateNewMenuItemHelper(addCategoryCommand, "Images/AddCategory.ico", "");
                menuItems.Add(addCategoryItem);

                menuItems.Add(new Separator());
                renameCategoryItem = TaskHelpers.CreateNewMenuItemHelper(renameCategoryCommand, "Images/Rename.ico", "");
                menuItems.Add(renameCategoryItem);

                deleteCategoryItem = TaskHelpers.CreateNewMenuItemHelper(deleteCategoryCommand, "Images/Delete.ico", "");
                menuItems.Add(deleteCategoryItem);
                menuItems.Add(new Separator());
            }

            System.Windows.Controls.MenuItem refreshItem = TaskHelpers.CreateNewMenuItemHelper(refreshCommand, "Images/Refresh.ico", "");
            menuItems.Add(refreshItem);

            // The menu is created once and reused; the tree takes it as its ContextMenu.
            if (_contextMenu == null)
            {
                _contextMenu = new ContextMenu();
            }

            TaskHelpers.PopulateContextMenu(_contextMenu, menuItems, -1);
            SettingsTree.ContextMenu = _contextMenu;
        }

        #region Tree

        #region Tree Actions
        /// <summary>
        /// Cancel any modification to the server tree
        /// </summary>
        /// <param name="sender"></param>
        void CancelEdit(object sender)
        {
            // The helper ends any in-place rename; keyEventHandler is passed so the helper gets
            // the same key handler instance this control created.
            treeHelpers.CancelEditHelper(sender, keyEventHandler);
        }

        /// <summary>
        /// Select item and context menu for item at mouse location
        /// </summary>
        private void ManagementGroupNavControl_RightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any pending rename is dropped before the selection moves to the clicked node.
            CancelEdit(null);

            // Get the TreeViewItem that was clicked
            TreeViewItem item = ServerTreeHelpers.GetNearestContainer((UIElement)e.OriginalSource);
            if (item != null)
            {
                ServerTreeNode node = (ServerTreeNode)item.Header;

                if (node != null)
                {
                    string selectedPath = node.FullPath;
                    // Selects the right-clicked node before the context menu opens, so the menu
                    // commands act on that node and not on the earlier selection.
                    TreeViewHelper.SetSelectedItem(SettingsTree, selectedPath);
                    item.IsSelected = true;
                }
            }
        }

        void ManagementGroupNavControl_SelectedItemChanged(object sender, RoutedEventArgs e)
        {
            // Editing ends before the view changes, so a rename box does not stay open over
            // another node.
            CancelEdit(null);

            UpdateView();
        }

        #endregion

        #region Command Handlers

        /// <summary>
        /// Add new server
        /// </summary>
        void AddServerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool isValid = true;

            ServerTreeNode selectedItem = (ServerTreeNode)SettingsTree.SelectedItem;
            if (selectedItem != null)
            {
                // Selecting a server disables adding a server; selecting any category leaves the
                // command enabled.
                if (selectedItem.IsServer == false)
                {
                    ServerCategory selectedCategory = selectedItem.Category;
                    if (selectedCategory.ID == 0)
                        isValid = true;
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }

            e.CanExecute = isValid;
        }

        void AddServerCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            treeHelpers.AddServerHelper(SettingsTree, this);
        }

        /// <summary>
        /// Create a new Server Category
        /// </summary>
        void AddCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool isValid = true;

            ServerTreeNode selectedItem = (ServerTreeNode)SettingsTree.SelectedItem;
            if (selectedItem != null)
            {
                // Same rule as adding a server: enabled for categories, disabled when a server is
                // selected.
                if (selectedItem.IsServer == false)
                {
                    ServerCategory selectedCategory = selectedItem.Category;
                    if (selectedCategory.ID == 0)
                        isValid = true;
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }

            e.CanExecute = isValid;
        }

        void AddCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The helper receives this tick handler; RenameTimerPulse then starts in-place rename
            // on the new category.
            EventHandler timerRenameTick = new EventHandler(RenameTimerPulse);
            treeHelpers.AddCategoryHelper(SettingsTree, this, timerRenameTick);
        }

        public void RenameTimerPulse(object sender, EventArgs e)
        {
            // Stops the timer first, so the tick starts rename once and not again on later ticks.
            treeHelpers.StopRenameTimer();
            try
            {
                treeHelpers.RenameHelper(SettingsTree, keyEventHandler);
            }
            catch (Exception ex)
            {
                // Failures are traced as general errors and not rethrown out of the tick handler.
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);
            }
        }

        /// <summary>
        /// Rename a Server Category
        /// </summary>
        void RenameCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool isValid = true;

            ServerTreeNode selectedItem = (ServerTreeNode)SettingsTree.SelectedItem;
            if (selectedItem != null)
            {
                // Renaming is allowed only for categories, and not for the category with ID 0.
                if (selectedItem.IsServer == false)
                {
                    ServerCategory selectedCategory = selectedItem.Category;
                    if (selectedCategory.ID == 0)
                        isValid = false;
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }

            e.CanExecute = isValid;
        }

        void RenameCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            treeHelpers.RenameHelper(SettingsTree, keyEventHandler);
        }

        /// <summary>
        /// Refresh the tree
        /// </summary>
        void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Refresh is always available, whatever is selected.
            e.CanExecute = true;
        }

        void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Delete a Category
        /// </summary>
        void DeleteCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool isValid = true;

            ServerTreeNode selectedItem = (ServerTreeNode)SettingsTree.SelectedItem;
            if (selectedItem != null)
            {
                // A selected server can always be deleted; a category cannot be deleted if its ID
                // is 0 or if it still has subnodes, so only empty categories are removed.
                if (selectedItem.IsServer)
                {
                    isValid = true;
                }
                else
                {
                    ServerCategory selectedCategory = selectedItem.Category;
                    if (selectedCategory.ID == 0)
                        isValid = false;
                    if (selectedItem.SubNodes.Count > 0)
                        isValid = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }

            e.CanExecute = isValid;
        }

        void DeleteCategoryCommandExecute(object sender,ExecutedRoutedEventArgs e)
        {
            treeHelpers.DeleteCategoryHelper(SettingsTree, this);
        }
        #endregion

        private void TreeViewItem_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                // The expansion state is written to the bound node, so it lasts as long as the
                // node does and is not held by the container.
                ServerTreeNode tmpItem = (ServerTreeNode)item.DataContext;
                if (tmpItem != null)
                    tmpItem.Expanded = true;
            }
        }

        private void TreeViewItem_Collapsed(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                ServerTreeNode tmpItem = (ServerTreeNode)item.DataContext;
                if (tmpItem != null)
                    tmpItem.Expanded = false;
            }
        }
        
        void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {

            // OriginalSource is the TreeViewItem that raised Selected; it is kept in Tag for code
            // that needs the container as well as the data node.
            SettingsTree.Tag = e.OriginalSource;
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (SettingsTree.Items.Count > 0)
            {
                ItemContainerGenerator generator = (ItemContainerGenerator)sender;
                if (generator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    if (SettingsTree.Items[0] is ServerTreeNode)
                    {
                        int count = ((ServerTreeNode)SettingsTree.Items[0]).SubNodes.Count;
                    }
                }
            }
        }

        private void TreeView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Mouse down and move go to the helpers, which decide when a drag starts.
            treeHelpers.MouseDownHelper(SettingsTree, e);
        }

        private void TreeView_MouseMove(object sender, MouseEventArgs e)
        {
            treeHelpers.MouseMoveHelper(SettingsTree, e);
        }

        private void TreeView_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Enter, over and leave all use the same check, which rates the target under the
            // pointer each time.
            treeHelpers.IsValidDropTarget(sender, e);
        }

        private void TreeView_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            treeHelpers.IsValidDropTarget(sender, e);
        }

        private void TreeView_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            treeHelpers.IsValidDropTarget(sender, e);
        }

        private void TreeView_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // The drop itself is carried out entirely by the helpers.
            treeHelpers.TreeviewDropHelper(e);
        }

        void navigationPaneButton_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ExpandNavigationPane();
        }

        private void SettingsTree_SelectedItemChanged(object sender, RoutedEventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Select the specifed item in the tree and display it's view
        /// </summary>
        /// <param name="itemData"></param>
        public void SelectItem(object itemData)
        {
            // Null is ignored; any other object must be a ServerTreeNode or the cast throws
            // InvalidCastException.
            if (itemData != null)
            {
                ServerTreeNode item = (ServerTreeNode)itemData;
                // Expands the item's ancestors before selecting it; the selection change then
                // calls UpdateView to show its view.
                TreeViewHelper.ExpandAndSelectItem(SettingsTree, item);
            }
        }
        #endregion

        /// <summary>
        /// Handle activation of this view
        /// </summary>
        public void ActivateGroup()
        {
            // Points the shared helpers at this group's caches before refreshing, since other
            // groups may have given them different caches.
            treeHelpers.SetCache(serverViewCache, categoryViewCache);
            if (initialized == false)
            {
                Refresh(); // a refresh will try to reconnect to the servers.
                // The registered-server check runs only on the first activation, after the first
                // refresh has filled the tree.
                treeHelpers.DoRegisteredServerCheck(SettingsTree, this);
                initialized = true;
            }
            else
            {
                Refresh(); //refresh will connect to any new server that had just been added
            }

            // Redraws the view for the current selection, or for the first node, after the
            // refresh.
            UpdateView();
        }

        /// <summary>
        /// Handle deactivation of this view
        /// </summary>
        public void DeactivateGroup()
        {
            //Nothing to do
        }

        /// <summary>
        /// Set the expanded/collapsed state
        /// </summary>
        /// <param name="expanded"></param>
        public void SetExpansionState(bool expanded)
        {
            // The tree and the sidebar swap places. Hidden keeps the layout space of the part not
            // shown, where Collapsed would free it.
            if (expanded)
            {
                SidebarControl.Visibility = Visibility.Hidden;
                TreeContainer.Visibility = Visibility.Visible;
            }
            else
            {
                SidebarControl.Visibility = Visibility.Visible;
                TreeContainer.Visibility = Visibility.Hidden;
            }
        }


        /// <summary>
        /// Start Refresh of the TreeView
        /// </summary>
        public void Refresh()
        {
            // The root node label comes from the resources; the status handler goes to the helpers
            // with the rebuild.
            treeHelpers.RefreshTree(SettingsTree, Properties.Resources.SecurityRootNode, statusChangedHandler);
        }

        private void textBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            treeHelpers.KeyDownHelper(SettingsTree, sender, e, keyEventHandler);
        }

        private void ServerTree_QueryContinueDrag(object sender, System.Windows.QueryContinueDragEventArgs e)
        {
            // The helpers set CancelDrag when a drag should stop; the drag is then cancelled and
            // the event marked handled.
            if (treeHelpers.CancelDrag)
            {
                e.Action = System.Windows.DragAction.Cancel;
                e.Handled = true;
            }
        }

        private void ServerTree_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Runs in the preview phase, before the tree's own mouse handling.
            treeHelpers.PreviewMouseHelper(SettingsTree, e);
        }

        /// <summary>
        /// Handle creation of new servers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleCreateServer(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Adds the server through the same helper as the Add Server command, then redraws the
            // view so the main window shows the current selection.
            treeHelpers.AddServerHelper(SettingsTree, this);
            UpdateView();
        }
    }
}
