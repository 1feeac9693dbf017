/*
 * Navigation pane that shows servers and server categories in a tree and drives the main window's
 * results pane from the selection. Most tree work is delegated to the ServerTreeHelpers owned by
 * the main window: refreshing, rename, drag and drop, adding and deleting. The constructor
 * registers routed commands on the main window, along with CanExecute rules that depend on the
 * selected node and the main window's mode. When the selection changes, UpdateView builds a result
 * view for the node, or reuses the one already stored on it, and hands it to the main window.
 * ActivateGroup must run before the tree has content: it loads the tree and, the first time only,
 * runs the registered-server check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.ComponentModel;
using WFSManagementUI.Properties;
using System.Diagnostics;
using System.Windows.Threading;
using Obrotro.WorkflowStudio.Cmdlets;
using Obrotro.WorkflowStudio.Helpers;
using DAL;
using UIHelper;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for ManagementGroupNavigationControl.xaml
    /// </summary>
    public partial class ManagementGroupNavigationControl : UserControl, INavigation
    {
        /// <summary>
        /// Owning window. It supplies TreeHelpers, Mode and CommandBindings, and it receives the
        /// results view.
        /// </summary>
        private MainWindowClass mainWindow;
        
        /// <summary>
        /// Task items built in InitializeTasks and copied into the tree's context menu.
        /// </summary>
        private ObservableCollection<Object> menuItems = new ObservableCollection<Object>();
        /// <summary>
        /// View caches passed to the tree helpers by SetCache in ActivateGroup; this class never
        /// reads them itself.
        /// </summary>
        private Dictionary<string, Object> serverViewCache = new Dictionary<string, Object>();
        private Dictionary<int, Object> categoryViewCache = new Dictionary<int, Object>();
        private ServerTreeHelpers treeHelpers = null;
        /// <summary>
        /// Lets ActivateGroup run DoRegisteredServerCheck only on its first call.
        /// </summary>
        private bool initialized = false;
        private ContextMenu _contextMenu;
        /// <summary>
        /// These two delegates are created once in the constructor and reused for every call into
        /// the helpers.
        /// </summary>
        private KeyEventHandler keyEventHandler;
        private EventHandler statusChangedHandler;
      
        public event SelectedItemChanged SelectedItemChanged;

        public ManagementGroupNavigationControl(MainWindowClass mainWindow)
        {
            this.mainWindow = mainWindow;
            // treeHelpers is taken from the main window before InitializeComponent, so the XAML
            // event handlers below can use it as soon as they fire.
            treeHelpers = this.mainWindow.TreeHelpers;
           
            InitializeComponent();

            // In Viewer mode the task links are collapsed and take no layout space.
            if (mainWindow.Mode == WFSMode.Viewer)
            {
                TaskLinks.Visibility = System.Windows.Visibility.Collapsed;
            }

            this.ServerTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(ManagementGroupNavControl_SelectedItemChanged);

            // handle pane expanding event on sideBar
            this.navSideBar.navigationPaneButton.Click += new System.Windows.RoutedEventHandler(this.navigationPaneButton_Click);
            this.ServerTree.QueryContinueDrag += new QueryContinueDragEventHandler(ServerTree_QueryContinueDrag);

            statusChangedHandler = new EventHandler(this.ItemContainerGenerator_StatusChanged);
            keyEventHandler = new KeyEventHandler(this.textBox_KeyDown);

            this.ServerTree.PreviewMouseDown +=new MouseButtonEventHandler(ServerTree_PreviewMouseDown);
            // Runs last because it reads Mode, binds commands on the main window and sets
            // ServerTree.ContextMenu, which needs ServerTree created by InitializeComponent.
            this.InitializeTasks();
        }

        /// <summary>
        /// Creates the routed commands and binds them on the main window so their handlers here
        /// apply anywhere in that window. Administrator mode gets add server, add category, rename
        /// and delete items. Every mode gets Refresh.
        /// </summary>
        private void InitializeTasks() {
            RoutedUICommand addServerCommand = new RoutedUICommand(Properties.Resources.AddServer, "AddServerCommand", typeof(ManagementGroupNavigationControl));
            RoutedUICommand addCategoryCommand = new RoutedUICommand(Properties.Resources.CreateCategory, "AddCategoryCommand", typeof(ManagementGroupNavigationControl));
            RoutedUICommand removeCategoryCommand = new RoutedUICommand(Properties.Resources.Delete, "DeleteCategoryCommand", typeof(ManagementGroupNavigationControl));
            RoutedUICommand renameCategoryCommand = new RoutedUICommand(Properties.Resources.Rename, "RenameCategoryCommand", typeof(ManagementGroupNavigationControl));
            RoutedUICommand refreshCommand = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCategoryCommand", typeof(ManagementGroupNavigationControl));
            // The Delete key is bound only on this control, so it raises the delete command only
            // while focus is inside the navigation pane; the command then bubbles up to the main
            // window's binding.
            this.InputBindings.Add(new KeyBinding(removeCategoryCommand, new KeyGesture(Key.Delete)));

            this.mainWindow.CommandBindings.Add(new CommandBinding(addServerCommand, AddServerCommandExecute, AddServerCommandCanExecute));
            this.mainWindow.CommandBindings.Add(new CommandBinding(addCategoryCommand, AddCategoryCommandExecute, AddCategoryCommandCanExecute));
            this.mainWindow.CommandBindings.Add(new CommandBinding(removeCategoryCommand, DeleteCategoryCommandExecute, DeleteCategoryCommandCanExecute));
            this.mainWindow.CommandBindings.Add(new CommandBinding(renameCategoryCommand, RenameCategoryCommandExecute, RenameCategoryCommandCanExecute));
            this.mainWindow.CommandBindings.Add(new CommandBinding(refreshCommand, RefreshCommandExecute, RefreshCommandCanExecute));

            // Admin Tasks Menu
            if (this.mainWindow.Mode == WFSMode.Administrator)
            {
                MenuItem computerMenuItem;
                computerMenuItem = TaskHelpers.CreateNewMenuItemHelper(addServerCommand, @"Images/Computer.ico", "");
                menuItems.Add(computerMenuItem);
                MenuItem categoryMenuItem;
                categoryMenuItem = TaskHelpers.CreateNewMenuItemHelper(addCategoryCommand, @"Images/AddCategory.ico", "");
                menuItems.Add(categoryMenuItem);
                menuItems.Add(new Separator());
                MenuItem renameCategoryMenuItem;
                renameCategoryMenuItem = TaskHelpers.CreateNewMenuItemHelper(renameCategoryCommand, @"Images/Rename.ico", "");
                menuItems.Add(renameCategoryMenuItem);
                MenuItem removeCategoryMenuItem;
                removeCategoryMenuItem = TaskHelpers.CreateNewMenuItemHelper(removeCategoryCommand, @"Images/Delete.ico", "");
                menuItems.Add(removeCategoryMenuItem);
                menuItems.Add(new Separator());
            }

            // Common Tasks Menu
            MenuItem refreshMenuItem;
            refreshMenuItem = TaskHelpers.CreateNewMenuItemHelper(refreshCommand, @"Images/Refresh.ico", "");
            menuItems.Add(refreshMenuItem);

            if (_contextMenu == null)
            {
                    _contextMenu = new ContextMenu();
            }
            TaskHelpers.PopulateContextMenu(_contextMenu, menuItems, -1);
            this.ServerTree.ContextMenu = _contextMenu;

        }

        /// <summary>
        /// A selected server disables the command. Every other case ends with result true,
        /// including a category of any ID and no selection, because the last line overwrites
        /// e.CanExecute.
        /// </summary>
        private void AddServerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        { 
            bool result = true;
            ServerTreeNode selectedItem = (ServerTreeNode)this.ServerTree.SelectedItem;
            if (selectedItem != null)
            {
                ServerCategory category;
                if (selectedItem.IsServer == false)
                {                    
                    category = selectedItem.Category;
                    if (category.ID == 0)
                    {
                        result = true;
                    }                    
                }
                else
                {                    
                    result = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }
            e.CanExecute = result;

        }

        private void AddServerCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            treeHelpers.AddServerHelper(this.ServerTree, this);
        }

        /// <summary>
        /// Same rule as AddServerCommandCanExecute: only a selected server makes the result false.
        /// </summary>
        private void AddCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool result = true;
            
            ServerTreeNode selectedItem = (ServerTreeNode)this.ServerTree.SelectedItem;
            
            if (selectedItem != null)
            {
                ServerCategory category;
                if (selectedItem.IsServer == false)
                {                    
                    category = selectedItem.Category;
                    if (category.ID == 0)
                    {
                        result = true;
                    }
                }
                else
                {                    
                    result = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }
            e.CanExecute = result;
        }

        private void AddCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // RenameTimerPulse is handed over as the timer handler, so the new category can be put
            // into rename mode once the timer fires.
            EventHandler renameHandler = new EventHandler(RenameTimerPulse);             
            treeHelpers.AddCategoryHelper(this.ServerTree, this, renameHandler);
           
        }
        

        /// <summary>
        /// Enabled only when the selected node is a category with a nonzero ID. Servers, category
        /// ID 0 and no selection are all disabled.
        /// </summary>
        private void RenameCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool result = true;
            ServerTreeNode selectedItem = (ServerTreeNode)this.ServerTree.SelectedItem;
            if (selectedItem != null)
                {
                if (selectedItem.IsServer == false)
                {
                    ServerCategory category = selectedItem.Category;
                    if (category.ID == 0)
                    {
                        result = false;
                    }
                }
                else
                {
                   
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            e.CanExecute = result;
        }

        private void RenameCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            treeHelpers.RenameHelper(this.ServerTree, this.keyEventHandler);
        }

       
        /// <summary>
        /// Timer callback. The timer is stopped first so the rename starts once per pulse.
        /// Exceptions from RenameHelper are traced under the MUI source and then swallowed.
        /// </summary>
        public void RenameTimerPulse(Object sender, EventArgs e)
        {            
            treeHelpers.StopRenameTimer();
            try
            {
                treeHelpers.RenameHelper(this.ServerTree, this.keyEventHandler);
            }
            catch (Exception exc)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exc, EventID.GeneralError);
            }            
        }

        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Viewer mode allows no deleting; otherwise servers can always be deleted. A category needs a nonzero ID and no sub nodes, so a
        /// category holding even one node stays undeletable until it is emptied.
        /// </summary>
        private void DeleteCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool result = true;
            ServerTreeNode selectedItem = (ServerTreeNode)this.ServerTree.SelectedItem;
            if (selectedItem != null)
            {
                if (selectedItem.IsServer == true)
                {                    
                    result = true;
                }
                else
                {
                    ServerCategory category = selectedItem.Category;
                    if (category.ID == 0)
                    {
                        result = false;
                    }
                    // Checked after the ID test, so either condition alone disables the command.
                    // For example, a category with ID 5 and two sub nodes gives false.
                    if (selectedItem.SubNodes.Count > 0)
                    {
                        result = false;
                    }
                }
            }
            else
            {
                e.CanExecute = false;
            }
            // The Viewer check is applied last, so it overrides every branch above.
            e.CanExecute = result && this.mainWindow.Mode != WFSMode.Viewer;
        }

        private void DeleteCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            treeHelpers.DeleteCategoryHelper(this.ServerTree, this);
        }

        private void navigationPaneButton_Click(object sender, RoutedEventArgs e)
        {
            this.mainWindow.ExpandNavigationPane();
        }

        /// <summary>
        /// Cancels any rename in progress and selects the node under the pointer, both by its full
        /// path and through IsSelected, so that a right click acts on that node.
        /// </summary>
        private void ManagementGroupNavControl_RightButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.CancelEdit(null);
            TreeViewItem tvi = ServerTreeHelpers.GetNearestContainer(e.OriginalSource as UIElement);
            
            if (tvi != null)
            {
                ServerTreeNode item = (ServerTreeNode)tvi.Header;
                if (item != null)
                {
                    string path = item.FullPath;
                    TreeViewHelper.SetSelectedItem(this.ServerTree, path);
                    tvi.IsSelected = true;
                }

            }
        }

        /// <summary>
        /// A pending rename is cancelled before the results pane switches to the new node.
        /// </summary>
        void ManagementGroupNavControl_SelectedItemChanged(object sender, RoutedEventArgs e)
        {           
            this.CancelEdit(null);
            this.UpdateView();
        }

        /// <summary>
        /// Shows the results view for the selected node, or for BindingList[0] when nothing is
        /// selected, which requires that list to hold at least one node. A server node gets a
        /// ManagementGroupResultViewControl and a category node gets a
        /// ManagementCategoryResultViewControl. Each view is stored in node.View and reused on
        /// later selections.
        /// </summary>
        private void UpdateView()
        {
            this.Cursor = Cursors.Arrow;
            this.mainWindow.Cursor = Cursors.Arrow;
            ServerTreeNode current = (ServerTreeNode)this.ServerTree.SelectedItem;
            if (current == null)
            {
                current = this.treeHelpers.BindingList[0];
            }

            if (current.IsServer)
            {
                Server serverData = current.Server;
                ManagementGroupResultViewControl serverView;
                // A new server view gets the node through its constructor and is not refreshed
                // here. Only a reused view is refreshed with the node.
                if (current.View == null)
                {
                    serverView = new ManagementGroupResultViewControl(this.mainWindow, current);
                    current.View = serverView;
                }
                else
                {
                    // The cast relies on View having been created by this method for the same kind
                    // of node.
                    serverView = (ManagementGroupResultViewControl)current.View;
                    serverView.RefreshView(current);
                }
                // Example: a server named DB01 gets "DB01 " followed by JobsTitleSuffix. Category
                // titles below join the name and Items with no space.
                serverView.Title = serverData.Name + " " + Properties.Resources.JobsTitleSuffix;
                this.mainWindow.SetResultsView(serverView);
            }
            else
            {
                ManagementCategoryResultViewControl category;
                if (current.View == null)
                {
                    category = new ManagementCategoryResultViewControl(this.mainWindow, this, current);
                    current.View = category;
                    category.RefreshView(current);
                }
                else
                {
                    category = (ManagementCategoryResultViewControl)current.View;
                    category.RefreshView(current);
                }
                category.Title = current.Name + Properties.Resources.Items; ;
                this.mainWindow.SetResultsView(category);
            }
            
        }

        
        private void CancelEdit(object sender)
        {
            treeHelpers.CancelEditHelper(sender, keyEventHandler);
        }

        /// <summary>
        /// Copies the item's expanded state onto its ServerTreeNode, so the state lives on the data
        /// node as well as on the container.
        /// </summary>
        private void TreeViewItem_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = sender as TreeViewItem;
            if (tvi != null)
            {
                ServerTreeNode item = (ServerTreeNode)tvi.DataContext;

                if (item != null)
                {
                    item.Expanded = true;
                }
            }
        }

        private void TreeViewItem_Collapsed(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = sender as TreeViewItem;
            if (tvi != null) 
            {
                
                ServerTreeNode item = (ServerTreeNode)tvi.DataContext;
                if (item != null)
                {
                    item.Expanded = false;
                }
            }
        }

        /// <summary>
        /// Keeps the element that raised the Selected event in the tree's Tag.
        /// </summary>
        private void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            this.ServerTree.Tag = e.OriginalSource;
        }

        /// <summary>
        /// Mouse down and move are forwarded to the helpers. The null check covers a main window
        /// whose TreeHelpers is null.
        /// </summary>
        private void TreeView_MouseDown(object sender, MouseButtonEventArgs e)
        {

            if (treeHelpers != null)
            {
                treeHelpers.MouseDownHelper(this.ServerTree, e);
            }
            
        }

        private void TreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (treeHelpers != null)
            {
                treeHelpers.MouseMoveHelper(this.ServerTree, e);
            } 
        }

        /// <summary>
        /// Delegate for this method is created in the constructor and handed to RefreshTree by
        /// Refresh.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(Object sender, EventArgs e)
        {
            if (this.ServerTree.Items.Count > 0)
            {
                ItemContainerGenerator myItemContainerGenerator = (ItemContainerGenerator)sender;
                if (myItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated &&
                    this.ServerTree.Items[0] is ServerTreeNode)
                {
                    int subNodeCount = ((ServerTreeNode)this.ServerTree.Items[0]).SubNodes.Count;
                }
            }
        }

        /// <summary>
        /// Enter, over and leave all go to IsValidDropTarget with the event args, so the helper
        /// decides the drag state on each event.
        /// </summary>
        private void TreeView_DragEnter(object sender, DragEventArgs e)
        {

            if (treeHelpers != null)
            {
                treeHelpers.IsValidDropTarget(sender, e);
            }            
        }

        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            if (treeHelpers != null)
            {
                treeHelpers.IsValidDropTarget(sender, e);
            }
        }

        private void TreeView_DragLeave(object sender, DragEventArgs e)
        {

            if (treeHelpers != null)
            {
                treeHelpers.IsValidDropTarget(sender, e);
            }

        }

        /// <summary>
        /// The drop itself is done by TreeviewDropHelper.
        /// </summary>
        private void TreeView_Drop( object sender, DragEventArgs e)
        {
            if (treeHelpers != null)
            {
                treeHelpers.TreeviewDropHelper(e);
            }            
        }

        /// <summary>
        /// Method which is called when user selects or drops an item in the workspace.
        ///	</summary>
        ///	<param name="itemData">Data corresponding to a selected item</param>
        public void SelectItem(Object itemData)
        {
            if (itemData == null)
            {
                return;
            }
            // itemData must be a ServerTreeNode, or the cast throws. If this changes the
            // selection, the tree's SelectedItemChanged handler then runs UpdateView.
            ServerTreeNode itemNode = (ServerTreeNode)itemData;
                        
            TreeViewHelper.ExpandAndSelectItem(this.ServerTree, itemNode);
        }

        public void ActivateGroup()
        {            
            // The caches are set before Refresh, so the helpers use this group's caches while
            // rebuilding.
            this.treeHelpers.SetCache(this.serverViewCache, this.categoryViewCache);
            if (initialized == false)
            {
                Refresh();
                // Runs only once, after the first Refresh has loaded the tree.
                treeHelpers.DoRegisteredServerCheck(this.ServerTree, this);
                initialized = true;
            }
            else
            {
                Refresh();
            }
            // Ends by showing the view for the current selection, or for the first node when
            // nothing is selected.
            UpdateView();

        }

        /// <summary>
        /// Only the selected node's view is told to deactivate; views cached on other nodes are
        /// left alone.
        /// </summary>
        public void DeactivateGroup()
        {  
            ServerTreeNode current = (ServerTreeNode)this.ServerTree.SelectedItem;
            if (current != null)
            {
                IView currentView = current.View;
                currentView.Deactivate();
            }
            
        }

        /// <summary>
        /// Expanded shows the tree and hides the sidebar, and collapsed does the reverse. Hidden
        /// still reserves layout space, so the pane keeps its size.
        /// </summary>
        public void SetExpansionState(bool expanded)
        {
            if (expanded == true)
            {
                this.SidebarControl.Visibility = System.Windows.Visibility.Hidden;
                this.TreeContainer.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.SidebarControl.Visibility = System.Windows.Visibility.Visible;
                this.TreeContainer.Visibility = System.Windows.Visibility.Hidden;
            }
        }
   
        /// <summary>
        /// The handler delegate itself is passed to KeyDownHelper together with the key event.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            treeHelpers.KeyDownHelper(this.ServerTree, sender, e, keyEventHandler);
        }

        /// <summary>
        /// Rebuilds the tree under the JobsRootNode caption and passes the status handler along to
        /// RefreshTree.
        /// </summary>
        public void Refresh()
        {
            treeHelpers.RefreshTree(this.ServerTree, Properties.Resources.JobsRootNode, this.statusChangedHandler);
        }
        
        private void ServerTree_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.treeHelpers.PreviewMouseHelper(this.ServerTree, e);
           
        }

        private void ServerTree_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // CancelDrag is read from the helpers on every drag query, so a drag already in
            // progress is cancelled as soon as the flag is true.
            if (treeHelpers.CancelDrag == true)
            {
               // Treat the key as though it had been relased.
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
            
        }
        /// <summary>
        /// Hyperlink handler. It adds a server through the same helper as the command, then runs
        /// UpdateView so the results pane matches whatever is selected afterwards.
        /// </summary>
        private void HandleCreateServer(object sender, RequestNavigateEventArgs e)
        {
            this.treeHelpers.AddServerHelper(this.ServerTree, this);
            this.UpdateView();

        }  

    }
}
