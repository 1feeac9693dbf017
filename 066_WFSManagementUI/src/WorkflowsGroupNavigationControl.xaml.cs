/*
 * Shows the workflow categories as a tree under a synthetic root node and drives the main window's
 * results pane from the selected node. RefreshTree reads the categories from the main window's
 * WorkflowStore, wraps them in WorkflowCategoryNode objects under a root with ID 0, and binds that
 * root to WorkflowTree; UpdateView then builds or reuses the view stored on the selected node and
 * hands it to the main window. Add, rename, delete and refresh are routed commands bound on the
 * main window and offered through a context menu; rename swaps a template TextBlock for a TextBox,
 * and the edit is confirmed or cancelled by keys, focus loss or selection changes. Dragging a
 * category moves it under another node, and dropping a list of workflows moves each one into the
 * target category, both through WorkflowStore. bindingList and workflowData stay null until
 * RefreshTree runs, which ActivateGroup does on its first call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Management.Automation;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;

namespace WFSManagementUI
{
    using System.Windows.Input;
    using System.Windows.Navigation;

    using Obrotro.WorkflowStudio.Helpers;

    using System.Linq;

    using TraceHelper = Obrotro.WorkflowStudio.Helpers.TraceHelper;

    /// <summary>
    /// Interaction logic for WorkflowsGroupNavigationControl.xaml
    /// </summary>
    #region class WorkflowsGroupNavigationControl
    public partial class WorkflowsGroupNavigationControl : System.Windows.Controls.UserControl, INavigation
    {

        #region private vars

        /// <summary>
        /// Handed to every WorkflowCategoryNode built here, including each new root from
        /// RefreshTree, so all nodes share one dictionary that outlives tree rebuilds.
        /// </summary>
        private Dictionary<int, Object> viewCache = new Dictionary<int, object>();

        /// <summary>
        /// Flat list of every category, as read from the store in RefreshTree; each node receives
        /// it, and add and delete keep it in step with successful store calls.
        /// </summary>
        private List<DAL.WorkflowCategory> workflowData;

        /// <summary>
        /// Items source of WorkflowTree; after RefreshTree it holds only the synthetic root, and
        /// index 0 serves as the fallback selection and as the node notified after a category move.
        /// </summary>
        private List<WorkflowCategoryNode> bindingList;

        /// <summary>
        /// Source of the WorkflowStore, the command bindings and the results pane; the constructor
        /// needs it before InitializeTasks runs.
        /// </summary>
        private MainWindowClass mainWindow;

        /// <summary>
        /// Non-null exactly while an inline rename is open; isEditing tests it, MouseMove refuses
        /// to start a drag while it is set, and ConfirmEdit and CancelEdit clear it.
        /// </summary>
        private TextBox lastTextBox = null;

        /// <summary>
        /// Set after the first RefreshTree in ActivateGroup, so later activations only update the
        /// view.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Holds the selected node only while DragDrop.DoDragDrop runs in MouseMove; the drop and
        /// validity checks read it during that call, and it is reset to null afterwards.
        /// </summary>
        private WorkflowCategoryNode draggingCategoryNode;

        /// <summary>
        /// Position of the last left press relative to WorkflowTree; an X of -1 is the marker that
        /// blocks a drag from starting in MouseMove.
        /// </summary>
        private Point lastMouseDown;

        /// <summary>
        /// Started once per added category and stopped on its first tick, so RenameHelper runs for
        /// the new node after the selection has moved to it.
        /// </summary>
        private DispatcherTimer renameTimer;
        private int renameTimerInterval = 500; // in ms

        /// <summary>
        /// Name captured when a rename begins; ConfirmEdit compares the typed text against it and
        /// restores it on empty input or a failed store rename.
        /// </summary>
        private String originalNodeName = "";

        /// <summary>
        /// Built once in InitializeTasks from menuItems and assigned to WorkflowTree.
        /// </summary>
        private ContextMenu _contextMenu = null;
        private ObservableCollection<Object> menuItems = new ObservableCollection<object>();

        /// <summary>
        /// Set by PreviewMouseDown when a press lands outside a TextBlock and cleared by MouseMove
        /// just before a drag may start; WorkflowTree_QueryContinueDrag cancels any drag while it
        /// is true.
        /// </summary>
        private bool cancelDrag;

        /// <summary>
        /// We keep our own lock object in order to avoid problems in case
        /// the client locks on 'this'
        /// </summary>
        private static Object wfGroupContentLock = new object();

        #endregion //private vars

        #region SelectedItemChanged  Event Handling and members

        public event SelectedItemChanged SelectedItemChanged;

        #endregion

        #region constructor
        /// <summary>
        /// Registers tree event handlers, builds the commands and context menu, and stores the main
        /// window that InitializeTasks and all store calls rely on.
        /// </summary>
        public WorkflowsGroupNavigationControl(MainWindowClass mainWindow)
        {

            InitializeComponent();

            // Must be assigned before InitializeTasks, which adds command bindings to mainWindow.
            this.mainWindow = mainWindow;

            // Losing focus commits a pending rename, so clicking away saves the typed name.
            this.WorkflowTree.LostFocus += new RoutedEventHandler(WorkflowTree_LostFocus);
            this.WorkflowTree.QueryContinueDrag += new QueryContinueDragEventHandler(WorkflowTree_QueryContinueDrag);

            // The sidebar's button expands the navigation pane through the main window.
            this.navSideBar.navigationPaneButton.Click += new RoutedEventHandler(navigationPaneButton_Click);

            //Create routed commands
            InitializeTasks();


            // A preview handler sees the press before the tree items do, so it can decide whether
            // a later mouse move may start a drag.
            WorkflowTree.PreviewMouseDown += new MouseButtonEventHandler(WorkflowTree_PreviewMouseDown);

        }



        /// <summary>
        /// Creates four routed commands whose handlers are bound on the main window, and builds the
        /// context menu in the order Add, separator, Rename, Delete, separator, Refresh. Only
        /// Delete gets a key gesture.
        /// </summary>
        void InitializeTasks()
        {
            // Input bindings

            // Add Category
            RoutedUICommand AddCategoryCommand = new RoutedUICommand(Properties.Resources.CreateCategory, "AddCategoryCommand", typeof(WorkflowsGroupNavigationControl));

            // Delete Category
            RoutedUICommand DeleteCategoryCommand = new RoutedUICommand(Properties.Resources.Delete, "DeleteCategoryCommand", typeof(WorkflowsGroupNavigationControl));
            // The Delete key binding lives on this control's InputBindings, so it applies while
            // keyboard focus is inside this control.
            this.InputBindings.Add(new KeyBinding(DeleteCategoryCommand, new KeyGesture(Key.Delete)));

            // Rename Category
            RoutedUICommand RenameCategoryCommand = new RoutedUICommand(Properties.Resources.Rename, "RenameCategoryCommand", typeof(WorkflowsGroupNavigationControl));

            // Refresh Workflows view
            RoutedUICommand RefreshCategoryCommand = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCategoryCommand", typeof(WorkflowsGroupNavigationControl));

            // Command bindings
            mainWindow.CommandBindings.Add(new CommandBinding(AddCategoryCommand, AddCategoryCommandExecute, AddCategoryCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(DeleteCategoryCommand, DeleteCategoryCommandExecute, DeleteCategoryCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(RenameCategoryCommand, RenameCategoryCommandExecute, RenameCategoryCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(RefreshCategoryCommand, RefreshCategoryCommandExecute, RefreshCategoryCommandCanExecute));

            // Menu options
            MenuItem addCategoryMenuItem = TaskHelpers.CreateNewMenuItemHelper(AddCategoryCommand, "Images/AddCategory.ico", "");
            menuItems.Add(addCategoryMenuItem);
            // Seperator
            menuItems.Add(new Separator());

            MenuItem renameCategoryMenuItem = TaskHelpers.CreateNewMenuItemHelper(RenameCategoryCommand, "Images/Rename.ico", "");
            menuItems.Add(renameCategoryMenuItem);

            MenuItem deleteCategoryMenuItem = TaskHelpers.CreateNewMenuItemHelper(DeleteCategoryCommand, "Images/Delete.ico", "");
            menuItems.Add(deleteCategoryMenuItem);

            // Seperator
            menuItems.Add(new Separator());

            MenuItem refreshCategoryMenuItem = TaskHelpers.CreateNewMenuItemHelper(RefreshCategoryCommand, "Images/Refresh.ico", "");
            menuItems.Add(refreshCategoryMenuItem);

            // Reuses an existing menu if one was already created and fills it from menuItems.
            if (_contextMenu == null)
            {
                _contextMenu = new System.Windows.Controls.ContextMenu();
            }
            TaskHelpers.PopulateContextMenu(_contextMenu, menuItems, -1);
            WorkflowTree.ContextMenu = _contextMenu;
        }

        /// <summary>
        /// Same action as the Add command, reached from a navigation link.
        /// </summary>
        private void HandleCreateWorkflowCategory(object sender, RequestNavigateEventArgs e)
        {
            this.AddCategoryHelper();
            return;
        }

        /// <summary>
        /// Refresh is always available, even with no selection.
        /// </summary>
        private void RefreshCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Rebuilds the whole tree from the store rather than refreshing only the current view.
        /// </summary>
        private void RefreshCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.RefreshTree();
        }

        private void AddCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            Boolean canExecute = true;
            WorkflowCategoryNode workflowNode = (WorkflowCategoryNode)WorkflowTree.SelectedItem;
            if (workflowNode == null)
            {
                e.CanExecute = false;
            }
            e.CanExecute = canExecute;
        }

        /// <summary>
        /// Find out if a child category has a specific name
        /// </summary>
        /// <param name="childCategories">List of categories</param>
        /// <param name="newName">category name</param>
        /// <returns>True if category name exists</returns>
        private static bool ChildCategoryNameExists(IEnumerable<DAL.WorkflowCategory> childCategories, string newName)
        {
            bool childCategoryNameExists = false;
            foreach (DAL.WorkflowCategory childCategory in childCategories)
            {
                // The comparison ignores letter case, so a child named the same as newName apart
                // from case already counts as taken; the loop stops at the first match.
                if (String.Compare(childCategory.Name, newName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    childCategoryNameExists = true;
                    break;
                }
            }
            return childCategoryNameExists;
        }

        /// <summary>
        /// Find a unique category name
        /// </summary>
        /// <param name="parentCategory">Parent category </param>
        /// <returns>a unique category name using the pattern "New Category" + number, 
        /// where the number is the first that provides a unique name</returns>
        private string FindUniqueName(DAL.WorkflowCategory parentCategory)
        {
            // Ensure unique name
            String baseName = Properties.Resources.NewCategory;
            String newName = "";
            int myCount = 1;

            // Children are fetched once and then searched repeatedly. For example, if the parent
            // already holds the base name followed by 1 and by 2, the loop tests 1, then 2, then
            // returns the base name followed by 3; the number is appended with no separator.
            IEnumerable<DAL.WorkflowCategory> childCategories = this.mainWindow.WorkflowStore.GetWorkflowCategoriesByParent(parentCategory);

            bool foundName = false;
            while (foundName == false)
            {
                newName = baseName + myCount;
                if (!ChildCategoryNameExists(childCategories, newName))
                {
                    foundName = true;
                    break;
                }
                myCount++;
            }

            return newName;
        }

        /// <summary>
        /// Creates a child of the selected category with a unique name, adds a node for it, selects
        /// it and schedules an inline rename. Does nothing without a selection; any exception is
        /// traced, and the cursor is restored after the try block either way.
        /// </summary>
        private void AddCategoryHelper()
        {
            try
            {
                this.Cursor = Cursors.Wait;

                if (WorkflowTree.SelectedItem != null)
                {

                    // Create category under selected node 
                    WorkflowCategoryNode selectedNode = (WorkflowCategoryNode)WorkflowTree.SelectedItem;
                    DAL.WorkflowCategory selectedCategory = selectedNode.Category;

                    // The store takes an array of names and returns the created categories; only
                    // the first one is used here.
                    IEnumerable<DAL.WorkflowCategory> createdCategory = this.mainWindow.WorkflowStore.AddWorkflowCategory(new String[] { this.FindUniqueName(selectedCategory) }, selectedCategory);
                    DAL.WorkflowCategory newCategory = null;
                    string workItemPath = "";
                    if (createdCategory.Count()>0)
                    {
                        newCategory = createdCategory.First<DAL.WorkflowCategory>();
                        // The new node gets selectedNode as its parent; workflowData is updated
                        // right after so the flat list includes the new category.
                        var newNode = new WorkflowCategoryNode(this.viewCache, newCategory, this.workflowData, selectedNode);

                        this.workflowData.Add(newCategory);

                        workItemPath = newNode.Path;
                    }

                    // Signals the selected node that its subcategories changed, after workflowData
                    // already contains the new category.
                    selectedNode.TriggerSubCategoriesDataChange();

                    // Selects the new node by its path so that RenameHelper, run later by the
                    // timer, acts on it.
                    TreeViewHelper.SetSelectedItem(WorkflowTree, workItemPath);

                    // A fresh timer is created per add; RenameTimerPulse stops it on the first
                    // tick, so it fires only once after renameTimerInterval milliseconds.
                    this.renameTimer = new DispatcherTimer();
                    this.renameTimer.Tick += new EventHandler(RenameTimerPulse);
                    this.renameTimer.Interval = TimeSpan.FromMilliseconds(renameTimerInterval);
                    this.renameTimer.Start();

                }
            }
            catch (Exception MyException)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, MyException, EventID.GeneralError);
            }
            // Placed after the try block so the wait cursor is cleared even after an exception.
            this.Cursor = Cursors.Arrow;
        }

        private void AddCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.AddCategoryHelper();
        }

        /// <summary>
        /// Stops the timer first so the rename starts only once; exceptions are traced here because
        /// this runs from a dispatcher tick with no caller to catch them.
        /// </summary>
        private void RenameTimerPulse(Object sender, EventArgs e)
        {
            ((DispatcherTimer)sender).Stop();
            {
                try
                {
                    RenameHelper();
                }
                catch (Exception MyException)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, MyException, EventID.GeneralError);
                }

            }
        
        }

        /// <summary>
        /// Rename is enabled only for a selected node whose category ID is nonzero; ID 0 is the
        /// synthetic root built in RefreshTree.
        /// </summary>
        private void RenameCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            Boolean canExecute = true;
            WorkflowCategoryNode workflowNode = (WorkflowCategoryNode)WorkflowTree.SelectedItem;
            if (workflowNode != null)
            {
                DAL.WorkflowCategory category = workflowNode.Category;
                if (category.ID == 0)
                {
                    canExecute = false;
                }
            }
            else
            {
                canExecute = false;
            }
            e.CanExecute = canExecute;

        }

        /// <summary>
        /// Opens inline editing on the selected node. It reads the selected TreeViewItem from
        /// WorkflowTree.Tag, which OnItemSelected sets, then walks the item's visual tree (child 0
        /// Grid, its child 1 Border, the Border's ContentPresenter) to find the named TextBox and
        /// TextBlock in the header template. The casts depend on that exact layout of the item
        /// template.
        /// </summary>
        private void RenameHelper()
        {
            WorkflowCategoryNode myObject = (WorkflowCategoryNode)WorkflowTree.SelectedItem;

            // Captured before the root check, so it holds the current name even when the root ends
            // the method early.
            originalNodeName = myObject.Name;
            if (myObject.ID == 0)
            {
                return;
            }

            // Needs a prior Selected event; without it Tag holds no TreeViewItem and the cast or
            // template lookup fails.
            TreeViewItem tvi = (TreeViewItem)WorkflowTree.Tag;

            // Get the HierarchicalDataTemplate
            HierarchicalDataTemplate hdt = (HierarchicalDataTemplate)tvi.HeaderTemplate;

            // Get HierarchicalDataTemplate's child Grid
            Grid grd = (Grid)VisualTreeHelper.GetChild(tvi, 0);

            // Get second column Border - that is where the Header info is rendered
            Border brd = (Border)VisualTreeHelper.GetChild(grd, 1);

            // Get the content presenter
            ContentPresenter cp = (ContentPresenter)brd.Child;

            // Geth the textbox off the HierarchicalDataTemplate
            TextBox myTextBox = (TextBox)hdt.FindName("CategoryTextBox", cp);
            TextBlock myTextBlock = (TextBlock)hdt.FindName("CategoryTextBlock", cp);

            // Hiding the TextBlock and showing the TextBox in the same cell turns the label into
            // an editor in place.
            myTextBlock.Visibility = Visibility.Hidden;
            myTextBox.Visibility = Visibility.Visible;

            // Limits names typed here to 25 characters.
            myTextBox.MaxLength = 25;

            myTextBox.Focus();

            // Keep track of this text box so we can "cancel" it if requested
            lastTextBox = myTextBox;
            // Selecting all text means the first keystroke replaces the old name.
            myTextBox.SelectAll();

            // add keydown event for TextBox so that esc, enter(etc.) can be used.
            myTextBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
        }

        private void RenameCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RenameHelper();
            return;
        }

        /// <summary>
        /// Same rule as rename: a selected node whose category ID is not 0.
        /// </summary>
        private void DeleteCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            Boolean canExecute = true;
            WorkflowCategoryNode workflowNode = (WorkflowCategoryNode)WorkflowTree.SelectedItem;
            if (workflowNode != null)
            {
                DAL.WorkflowCategory category = workflowNode.Category;
                if (category.ID == 0)
                {
                    canExecute = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }
            e.CanExecute = canExecute;
        }

        /// <summary>
        /// Asks for confirmation, deletes the node's view, removes the category through the store,
        /// and drops it from workflowData only when the store reports success; the parent is
        /// notified in both cases.
        /// </summary>
        private void DeleteCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (WorkflowTree.SelectedItem != null)
                {
                    this.Cursor = Cursors.Wait;

                    // Delete the category of the selected node 
                    WorkflowCategoryNode selectedNode = (WorkflowCategoryNode)WorkflowTree.SelectedItem;
                    DAL.WorkflowCategory selectedCategory = selectedNode.Category;

                    // The synthetic root cannot be deleted.
                    if (selectedCategory.ID == 0)
                    {
                        return;
                    }

                    // The category name is inserted into the DeletePrompt resource with
                    // string.Format.
                    string msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.DeletePrompt, selectedCategory.Name);
                    MessageBoxResult result = MessageBox.Show(msg, Properties.Resources.Title, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.Yes)
                    {
                        // The view is deleted before the store call, whatever the store then
                        // reports.
                        selectedNode.View.Delete();
                        bool removed = this.mainWindow.WorkflowStore.RemoveCategory(new PSObject[] { new PSObject(selectedCategory) }, false);

                        // On failure the category stays in workflowData and an error box is shown.
                        if (removed)
                        {
                            this.workflowData.Remove(selectedCategory);
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.CouldNotRemoveCategoryError, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        // Every node reached here was created with a parent, since only the root,
                        // ID 0, has none and it is excluded above.
                        selectedNode.Parent.TriggerSubCategoriesDataChange();

                    }

                }
            }
            catch (Exception MyException)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, MyException, EventID.GeneralError);
            }
            this.Cursor = Cursors.Arrow;
        }

        #endregion //Data Binding and Command Declarations

      #region Helpers
        /// <summary>
        /// Get the treeview item that is the point of reference for the (mouse) event.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static TreeViewItem GetNearestContainer(UIElement element)
        {
            // Walk up the element tree to the nearest tree view item.
            TreeViewItem container = element as TreeViewItem;
            while ((container == null) && (element != null))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                container = element as TreeViewItem;
            }
            return container;
        }

        /// <summary>
        /// A dragged category may drop on a node only if the node is not the dragged one, is not a
        /// descendant of it, and has no child with the same name ignoring case. For example,
        /// dragging a category named Reports over a node that already has a child reports is
        /// refused.
        /// </summary>
        private bool IsCategoryOverValidTreeviewItem(object element)
        {
            bool isValidTreeviewPosition = false;
            FrameworkElement fe = (FrameworkElement)element;
            if (fe != null)
            {
                WorkflowCategoryNode targetNode;

                TreeViewItem targetParent = GetNearestContainer(fe);
                if (targetParent != null)
                {
                    WorkflowCategoryNode node = (WorkflowCategoryNode)targetParent.Header;

                    // Dropping a node onto itself is refused by skipping every check, leaving the
                    // result false.
                    if (node.ID != this.draggingCategoryNode.ID)
                    {
                        lock (wfGroupContentLock)
                        {
                            //check for self, child as target
                            bool isChild = this.draggingCategoryNode.IsChild(this.draggingCategoryNode, node.Category);
                            if (isChild == false)
                            {
                                isValidTreeviewPosition = true;
                            }

                            //check for sibling name match
                            bool nameMatch = false;
                            targetNode = (WorkflowCategoryNode)targetParent.Header;
                            // The name check runs after the descendant check and can overturn it.
                            // Whenever the dragged node is listed among the target's
                            // SubCategories, its own name matches and the drop is refused.
                            foreach (WorkflowCategoryNode sibling in targetNode.SubCategories)
                            {
                                if (String.Compare(sibling.Name, this.draggingCategoryNode.Name, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    nameMatch = true;
                                }
                            }


                            if (nameMatch)
                            {
                                isValidTreeviewPosition = false;
                            }
                        }
                    }
                }
            }
            return isValidTreeviewPosition;
        }

        /// <summary>
        /// Workflows may drop on any category node except the synthetic root with ID 0.
        /// </summary>
        private static bool IsWorkflowOverValidTreeviewItem(object element)
        {
            bool isValidTreeviewPosition = false;
            FrameworkElement fe = (FrameworkElement)element;
            if (fe != null)
            {
                TreeViewItem targetParent = GetNearestContainer(fe);
                if (targetParent != null)
                {
                    WorkflowCategoryNode node = (WorkflowCategoryNode)targetParent.Header;
                    if (node != null && node.ID != 0)
                    {
                        isValidTreeviewPosition = true;
                    }
                }
            }
            return isValidTreeviewPosition;
        }

        /// <summary>
        /// Returns the node under the drop point; during a category drag the dragged node itself is
        /// excluded, while for other drags any node under the pointer qualifies.
        /// </summary>
        private WorkflowCategoryNode GetCategoryNode(DragEventArgs e)
        {
            WorkflowCategoryNode targetNode = null;
            FrameworkElement fe = (FrameworkElement)e.OriginalSource;
            if (fe != null)
            {
                TreeViewItem targetParent = GetNearestContainer(fe);
                if (targetParent != null)
                {
                    WorkflowCategoryNode tempNode = (WorkflowCategoryNode)targetParent.Header;
                    if (this.draggingCategoryNode != null)
                    {
                        if (tempNode.ID != this.draggingCategoryNode.ID)
                        {
                            targetNode = tempNode;
                        }
                    }
                    else
                    {
                        targetNode = tempNode;
                    }
                }
            }
            return targetNode;
        }
        #endregion //Helpers

        #region Renaming and controlling events

        /// <summary>
        /// True while an inline rename is open, judged only by lastTextBox.
        /// </summary>
        private bool isEditing()
        {
            if (this.lastTextBox != null)
            {
                return true;
            }
            return false;
        }

        void navigationPaneButton_Click(object sender, RoutedEventArgs e)
        {
            this.mainWindow.ExpandNavigationPane();
        }
        #endregion

        #region Treeview Event Handling
        /// <summary>
        /// Copies the item's expanded state into its node so the data model knows which branches
        /// are open.
        /// </summary>
        private void TreeViewItem_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = sender as TreeViewItem;
            if (tvi != null)
            {
                WorkflowCategoryNode category = (WorkflowCategoryNode)tvi.DataContext;
                if (category != null)
                {
                    category.Expanded = true;
                }
            }
        }
        private void TreeViewItem_Collapsed(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = sender as TreeViewItem;
            if (tvi != null)
            {
                WorkflowCategoryNode category = (WorkflowCategoryNode)tvi.DataContext;
                if (category != null)
                {
                    category.Expanded = false;
                }
            }
        }
        /// <summary>
        /// Nothing to commit unless a rename is open.
        /// </summary>
        private void WorkflowTree_LostFocus(object sender, RoutedEventArgs e)
        {

            if (this.lastTextBox == null)
            {
                return;
            }
            this.ConfirmEdit(this.lastTextBox);
        }

        /// <summary>
        /// Cancels the drag while cancelDrag is set, meaning the press did not start on a node's
        /// text.
        /// </summary>
        private void WorkflowTree_QueryContinueDrag(object source, QueryContinueDragEventArgs e)
        {
            if (cancelDrag)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }
        private void WorkflowTree_MouseDown(object source, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.lastMouseDown = e.GetPosition(this.WorkflowTree);
            }
        }
        /// <summary>
        /// A left press is recorded as a possible drag start only when it lands on a TextBlock, the
        /// node's header text; presses on the expander, the edit box or empty space set the -1
        /// marker and cancelDrag, so drags start only from a label.
        /// </summary>
        private void WorkflowTree_PreviewMouseDown(object source, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.lastMouseDown = e.GetPosition(this.WorkflowTree);

                if (!(e.OriginalSource is System.Windows.Controls.TextBlock))

                {
                    this.cancelDrag = true;
                    this.lastMouseDown.X = -1;
                }


            }
        }
        /// <summary>
        /// A drag starts when the left button is held, no drag is running, the -1 marker is not
        /// set, no rename is open, and the pointer has moved beyond the system drag size plus 5
        /// along either axis. If the system drag size were 4 by 4, the limit would be 9, so a move
        /// from X 10 to X 20 starts a drag.
        /// </summary>
        private void WorkflowTree_MouseMove(object sender, MouseEventArgs e)
        {

            if (e.LeftButton == MouseButtonState.Released)
            {
                // A released button clears the drag start, so returning from a dialog with the
                // button up cannot resume a stale drag.
                this.lastMouseDown.X = -1;  // capture mouse state changes from dialog to drag resume
            }

            // We're dragging nodes
            if (e.LeftButton == MouseButtonState.Pressed && this.draggingCategoryNode == null)
            {
                // Ignore mouse movements over textbox in editing state

                if (this.lastMouseDown.X == -1) return;

                if (this.lastTextBox != null) return;


                // Cleared here so WorkflowTree_QueryContinueDrag does not cancel the drag about to
                // begin.
                cancelDrag = false;

                Point position = e.GetPosition(this.WorkflowTree);
                System.Drawing.Size dragMinimum = System.Windows.Forms.SystemInformation.DragSize;

                // plus a buffer for goodness sake
                dragMinimum.Width += 5;
                dragMinimum.Height += 5;

                if (System.Math.Abs(position.X - lastMouseDown.X) > dragMinimum.Width ||
                    System.Math.Abs(position.Y - lastMouseDown.Y) > dragMinimum.Height)
                {

                    // The dragged node is the tree's selected item, which the press on its label
                    // has just selected.
                    draggingCategoryNode = (WorkflowCategoryNode)WorkflowTree.SelectedItem;

                    // Limit the dragging of sample workspace
                    if (draggingCategoryNode.ID != 0)
                    {
                        // Lets Escape cancel and keeps the drag going while either mouse button is
                        // held.
                        DragDrop.AddQueryContinueDragHandler(this, QueryContinueDragHandler);

                        // DoDragDrop blocks until the drop or cancel completes, so the Drop
                        // handler still sees draggingCategoryNode set, and the reset below runs
                        // afterwards.
                        DragDrop.DoDragDrop(WorkflowTree, draggingCategoryNode, System.Windows.DragDropEffects.Move);
                    }

                    this.draggingCategoryNode = null;
                }
            }
        }

        /// <summary>
        /// Escape cancels; while the left or right button is still down the drag continues; once
        /// both are released the action is Drop.
        /// </summary>
        private void QueryContinueDragHandler(object source, QueryContinueDragEventArgs e)
        {
            e.Handled = true;

            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                return;
            }

            e.Action = DragAction.Drop;

            if ((e.KeyStates & DragDropKeyStates.LeftMouseButton) != 0)
            {
                e.Action = DragAction.Continue;
                return;
            }

            if ((e.KeyStates & DragDropKeyStates.RightMouseButton) != 0)
            {
                e.Action = DragAction.Continue;
                return;
            }
        }

        /// <summary>
        /// A right-click closes any rename, clears the drag start and selects the node under the
        /// pointer so the context menu commands act on that node.
        /// </summary>
        private void WorkflowTree_RightButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (this.isEditing())
            {
                this.CancelEdit(null);
            }

            this.lastMouseDown.X = -1;  // Must reset lastmouse down to avoid stale selection drag initiation


            this.draggingCategoryNode = null;



            //Menus and command execs need to know which node was selected, so select the node on the right-click.
            TreeViewItem tvi = GetNearestContainer((UIElement)e.OriginalSource);
            if (tvi != null)
            {
                WorkflowCategoryNode mw = (WorkflowCategoryNode)tvi.Header;
                if (mw != null)
                {
                    // Set Tree selected item
                    string workItemPath = mw.Path;

                    TreeViewHelper.SetSelectedItem(this.WorkflowTree, workItemPath);

                    // Set selected state
                    tvi.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Changing the selection discards an open rename rather than saving it, then shows the
        /// view for the new node.
        /// </summary>
        private void WorkflowTree_SelectedItemChanged(object sender, RoutedEventArgs e)
        {

            if (this.isEditing())
            {
                this.CancelEdit(null);
            }

            this.UpdateView();
        }



        /// <summary>
        /// Remembers the TreeViewItem that raised Selected; RenameHelper reads it from Tag.
        /// </summary>
        private void OnItemSelected(object source, RoutedEventArgs e)
        {
            WorkflowTree.Tag = e.OriginalSource;
        }
        #endregion //Treeview Event Handling

        #region Update View method
        /// <summary>
        /// Refreshes the view of the selected node, or of the root if nothing is selected; it
        /// requires RefreshTree to have filled bindingList.
        /// </summary>
        public void Refresh()
        {
            WorkflowCategoryNode value = (WorkflowCategoryNode)WorkflowTree.SelectedItem;// Get the active selection
            if (value == null)
            {
                value = this.bindingList[0]; // Select root if none
            }
            if (value.View != null)
            {
                IView view = value.View;
                view.RefreshView(value);
            }
        }
        /// <summary>
        /// Shows the view for the selected node, falling back to the root. Each node's view is
        /// created once, stored in node.View and reused on later visits. The root uses
        /// WFRootResultResultViewControl titled with its name plus the Items resource; other nodes
        /// use WorkflowsGroupResultViewControl titled with the category name.
        /// </summary>
        private void UpdateView()
        {
            this.Cursor = Cursors.Arrow;
            this.mainWindow.Cursor = Cursors.Arrow;

            // Get the active selection
            WorkflowCategoryNode value = (WorkflowCategoryNode)WorkflowTree.SelectedItem;
            if (value == null)
            {
                // Select root if none
                value = this.bindingList[0];
            }


            // ID 0 marks the synthetic root built in RefreshTree; every real category takes the
            // default branch.
            switch (value.ID)
            {
                case 0: // Roor Node
                    {
                        WFRootResultResultViewControl view;
                        if (value.View == null)
                        {
                            view = new WFRootResultResultViewControl(this.mainWindow, this, value);
                            value.View = view;
                        }
                        else
                        {
                            view = (WFRootResultResultViewControl)value.View;
                        }
                        view.Title = value.Name + Properties.Resources.Items;
                        this.mainWindow.SetResultsView(view);
                        // The root view is refreshed on every visit, whether new or reused.
                        view.RefreshView(value);// Refresh in case being restored from cache

                        break;
                    }
                default:
                    {
                        DAL.WorkflowCategory workflowCategory = value.Category;

                        WorkflowsGroupResultViewControl view;
                        if (value.View == null)
                        {
                            view = new WorkflowsGroupResultViewControl(this.mainWindow, this, value);
                            value.View = view;
                        }
                        else
                        {
                            view = (WorkflowsGroupResultViewControl)value.View;
                            // A category view is refreshed only when reused; a new one is handed
                            // the node in its constructor.
                            view.RefreshView(value); // Refresh in case being restored from cache
                        }
                        IView iView = value.View;
                        if (iView != null)
                        {
                            iView.Title = workflowCategory.Name;
                        }
                        this.mainWindow.SetResultsView(view);

                    }
                    break;

            }

        }
        #endregion //Update View method

        #region inline editing callbacks

        /// <summary>
        /// Closes an open rename without saving. A null sender means the current edit box.
        /// UpdateTarget reloads the text from its binding source, dropping what was typed; the
        /// TextBlock is child 2 of the box's parent Grid. Nothing happens unless lastTextBox is
        /// set.
        /// </summary>
        private void CancelEdit(Object sender)
        {
            if (sender == null)
            {
                sender = this.lastTextBox;
            }

            if (this.lastTextBox != null)
            {
                TextBox tb = (TextBox)sender;

                tb.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                Grid grid = (Grid)VisualTreeHelper.GetParent(tb);
                TextBlock tbi = (TextBlock)VisualTreeHelper.GetChild(grid, 2);

                tb.Visibility = System.Windows.Visibility.Hidden;
                tbi.Visibility = System.Windows.Visibility.Visible;
                tbi.Focus();

                // Detaching the key handler stops edit boxes from gathering one handler per
                // rename.
                tb.KeyDown -= textBox_KeyDown;
                this.lastTextBox = null;

            }

        }
        /// <summary>
        /// Commits the typed name: pushes the text through its binding, restores the original name
        /// when empty, and calls the store only when the text differs from the original ignoring
        /// case, so a case-only change is not sent to the store. A failed rename restores the node
        /// name, shows the store's LastError and returns early, leaving the edit box open and
        /// lastTextBox set.
        /// </summary>
        private void ConfirmEdit(TextBox textBox)
        {
            WorkflowCategoryNode myObject = (WorkflowCategoryNode)WorkflowTree.SelectedItem;

            // Update binding
            textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            // An empty name is not allowed; it falls back to the name captured in RenameHelper.
            if (textBox.Text.Length == 0)
            {
                textBox.Text = this.originalNodeName;
                myObject.Name = this.originalNodeName;
            }

            // Get the Parent Grid
            Grid grid = (Grid)VisualTreeHelper.GetParent(textBox);

            if (string.Compare(textBox.Text, this.originalNodeName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                bool result = this.mainWindow.WorkflowStore.RenameCategory(textBox.Text, new PSObject(myObject.Category), false);

                if (result)
                {
                    myObject.Name = textBox.Text;
                }
                else
                {
                    myObject.Name = this.originalNodeName;
                    MessageBox.Show(mainWindow.WorkflowStore.LastError, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);

                    return;
                }
            }

            // Get TextBlock
            

            // Swap
            TextBlock header = (TextBlock)VisualTreeHelper.GetChild(grid, 2);
            // Same swap as in CancelEdit, found through the same Grid child index 2.
            textBox.Visibility = Visibility.Hidden;
            header.Visibility = Visibility.Visible;
            header.Focus();

            // remove keydown event for TextBox.
            textBox.KeyDown -= new KeyEventHandler(textBox_KeyDown);

            IView iView = myObject.View;
            if (iView != null)
            {
                // Keeps the results view title in step with the new name.
                iView.Title = textBox.Text;
            }

            this.lastTextBox = null;

            // Raised last, after the edit state has been cleared.
            myObject.TriggerNameDataChange();
        }

        /// <summary>
        /// Tab and Return commit the rename, Escape cancels it; other keys reach the box normally.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Tab:
                    case Key.Return:
                        {
                            // Get Sender
                            TextBox SendTB = (TextBox)sender;
                            this.ConfirmEdit(SendTB);
                            break;
                        }
                    case Key.Escape:
                        this.CancelEdit(sender);
                        break;
                }
            }
            catch (ArgumentNullException) { }
        }

        /// <summary>
        /// Decides the drop effect by what is dragged: a WorkflowCategoryNode may move, a List of
        /// workflows may copy, anything else is refused; the event is always marked handled.
        /// </summary>
        private void IsValidDropTarget(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(WorkflowCategoryNode)))
            {
                // WorkflowCategoryNode is being dragged
                Boolean rv = this.IsCategoryOverValidTreeviewItem(e.OriginalSource);
                if (rv)
                {
                    // Moving items is allow
                    e.Effects = DragDropEffects.Move;
                }
                else
                {
                    // Moving items not allow
                    e.Effects = DragDropEffects.None;
                }
            }
            else if (e.Data.GetDataPresent(typeof(List<DAL.Workflow>)))
            {

                Boolean rv = IsWorkflowOverValidTreeviewItem(e.OriginalSource);
                if (rv)
                {
                    // Moving items is allow
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    // Moving items not allow
                    e.Effects = DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Entering, moving over and leaving the tree all recompute the effect through
        /// IsValidDropTarget.
        /// </summary>
        private void WorkflowTree_DragEnter(object sender, DragEventArgs e)
        {
            this.IsValidDropTarget(sender, e);
        }

        private void WorkflowTree_DragOver(object sender, DragEventArgs e)
        {
            this.IsValidDropTarget(sender, e);
        }


        private void WorkflowTree_DragLeave(object sender, DragEventArgs e)
        {
            this.IsValidDropTarget(sender, e);
        }


        /// <summary>
        /// Category drops move the dragged category under the target through the store and, on
        /// success, update the node's ParentID and Parent; the root is notified either way.
        /// Workflow drops move each workflow into the target category and then refresh the current
        /// view.
        /// </summary>
        private void WorkflowTree_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(WorkflowCategoryNode)))
            {
                WorkflowCategoryNode targetParent = this.GetCategoryNode(e);
                if (targetParent != null)
                {
                    try
                    {
                        DAL.WorkflowCategory category = targetParent.Category;

                        // draggingCategoryNode is still set here because DoDragDrop has not yet
                        // returned in MouseMove.
                        Boolean result = this.mainWindow.WorkflowStore.MoveCategory(this.draggingCategoryNode.Category.ID, new PSObject(category), false);
                        if (result)
                        {
                            this.draggingCategoryNode.Category.ParentID = targetParent.Category.ID;
                            this.draggingCategoryNode.Parent = targetParent;
                        }

                        // Notifying the root lets the whole tree pick up the moved branch.
                        this.bindingList[0].TriggerSubCategoriesDataChange();
                    }
                    catch (Exception MyException)
                    {
                        TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, MyException, EventID.GeneralError);
                    }
                }
            }
            else if (e.Data.GetDataPresent(typeof(List<DAL.Workflow>)))
            {
                try
                {
                    WorkflowCategoryNode targetNode = GetCategoryNode(e);
                    if (targetNode != null)
                    {
                        DAL.WorkflowCategory category = targetNode.Category;
                        List<DAL.Workflow> workflowIds = (List<DAL.Workflow>)e.Data.GetData(typeof(List<DAL.Workflow>));

                        // A null or empty list skips the moves, but the view is still refreshed.
                        if (workflowIds != null && workflowIds.Count > 0)
                        {
                            string errorMessage = "";
                            foreach (DAL.Workflow id in workflowIds)
                            {
                                bool result = this.mainWindow.WorkflowStore.MoveWorkflow(id, category);
                                if (!result)
                                {
                                    // Each failure overwrites the message, so only the last error
                                    // is shown, once, after all moves.
                                    errorMessage = this.mainWindow.WorkflowStore.LastError;
                                }
                            }
                            if (errorMessage.Length > 0)
                            {
                                MessageBox.Show(errorMessage);
                            }
                        }
                        this.Refresh();
                    }
                }
                catch (Exception MyException)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, MyException, EventID.GeneralError);
                }
            }
        }
        #endregion        

        #region INavigation Members

        /// <summary>
        /// Null is ignored; any other value must be a WorkflowCategoryNode.
        /// </summary>
        public void SelectItem(object itemData)
        {

            if (itemData == null) return;

            WorkflowCategoryNode data = (WorkflowCategoryNode)itemData;
            TreeViewHelper.ExpandAndSelectItem(this.WorkflowTree, data);
        }

        /// <summary>
        /// Loads the tree on first activation only, then shows the selected node's view every time.
        /// </summary>
        public void ActivateGroup()
        {
            if (!this.initialized)
            {
                this.RefreshTree();
                this.initialized = true;
            }
            this.UpdateView();
        }

        /// <summary>
        /// Lets the selected node's view know that this group is no longer active.
        /// </summary>
        public void DeactivateGroup()
        {
            WorkflowCategoryNode value = (WorkflowCategoryNode)WorkflowTree.SelectedItem;
            if (value != null)
            {
                IView view = value.View;
                view.Deactivate();
            }
        }

        /// <summary>
        /// Expanded shows the tree and hides the sidebar; collapsed does the reverse.
        /// </summary>
        public void SetExpansionState(Boolean expanded)
        {
            if (expanded)
            {
                this.SidebarControl.Visibility = Visibility.Hidden;
                this.TreeContainer.Visibility = Visibility.Visible;
            }
            else
            {
                this.SidebarControl.Visibility = Visibility.Visible;
                this.TreeContainer.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Rebuilds the tree from the store: takes the store's category list, or an empty list when
        /// it is null, builds a new synthetic root with ID 0 and ParentID -1, binds it through the
        /// CategoryTemplate resource and selects it. Previous nodes are discarded, but viewCache is
        /// reused.
        /// </summary>
        public void RefreshTree()
        {

            this.workflowData = this.mainWindow.WorkflowStore.WorkflowCategeories;
            if (this.workflowData == null)
            {
                this.workflowData = new List<DAL.WorkflowCategory>();
            }

            // This root exists only in the UI; ID 0 marks it in every CanExecute check and in
            // UpdateView.
            DAL.WorkflowCategory myData = new DAL.WorkflowCategory() { ID = 0, ParentID = -1, Name = WFSManagementUI.Properties.Resources.Workflows };

            // The Category Tree
            WorkflowCategoryNode rootNode = new WorkflowCategoryNode(this.viewCache, myData, this.workflowData, null);

            this.bindingList = new List<WorkflowCategoryNode>();
            this.bindingList.Add(rootNode);

            WorkflowTree.ItemTemplate = (HierarchicalDataTemplate)this.FindResource("CategoryTemplate");
            WorkflowTree.ItemsSource = this.bindingList;

            string workItemPath = rootNode.Path;
            // Selecting the root triggers SelectedItemChanged, which shows the root view.
            TreeViewHelper.SetSelectedItem(WorkflowTree, workItemPath);
        }
        #endregion
    }
    #endregion // class WorkflowsGroupNavigationControl
}
