/*
 * Shows the subcategories of one workflow category node as rows in an Xceed data grid, and lets
 * the user open a row through the navigation service, refresh the list, or open the help page.
 * After the control loads, RefreshView starts the background worker and then InitializeTasks
 * registers the commands, task-pane groups and context menu on the main window. DoWork builds the
 * row list off the UI thread. RunWorkerCompleted binds that list, sets up the columns, restores
 * the earlier selection, and then either runs a queued refresh or loads the saved grid layout. The
 * worker handlers and the UI thread share items, hasError, errorText and the refreshing and
 * refreshPending flags, and the grid layout is kept in one settings file per node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using Obrotro.WorkflowStudio.Helpers;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Globalization;
using System.Diagnostics;
using WFSManagementUI;
using System.Resources;
using System.IO;
using UIHelper;
using System.Reflection;


namespace WFSManagementUI
{
    public partial class WFRootResultResultViewControl : UserControl,IView
    {
        #region local variables
        /// <summary>
        /// Static, so one lock is shared by every instance of this control; it guards the grid
        /// rebinding in RunWorkerCompleted.
        /// </summary>
        private static object refreshLock = new object();
        /// <summary>
        /// The Open and Refresh items shared by the general task group and the grid's context menu;
        /// InitializeTasks rebuilds the list on each call.
        /// </summary>
        private ObservableCollection<object> menuItems = new ObservableCollection<object>();
        private ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();
        private ContextMenu _contextMenu;
        private DataGridCollectionView collectionView;
        /// <summary>
        /// Set by DoWork when building the rows throws, and reset at the start of each run together
        /// with hasError.
        /// </summary>
        private string errorText = "";
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Remembered by RefreshView before a reload and matched by name once the load finishes; it
        /// is cleared only when a match is found.
        /// </summary>
        private NodeInfo lastSelectedItem;
        private MainWindowClass mainWindow;
        private WorkflowCategoryNode currentNode;
        /// <summary>
        /// Filled on the worker thread and read on the UI thread in RunWorkerCompleted; each run
        /// replaces it with a new list.
        /// </summary>
        private List<NodeInfo> items;
        private INavigation navigation;
        private bool hasError;
        private bool refreshing;
        /// <summary>
        /// Once Delete sets this, Deactivate stops saving, for the rest of this instance's life.
        /// </summary>
        private bool deleting;
        /// <summary>
        /// Set when a refresh is asked for while the worker is busy; RunWorkerCompleted then starts
        /// one more run.
        /// </summary>
        private bool refreshPending;
        #endregion

        /// <summary>
        /// A null data leaves currentNode unset until RefreshView receives a node; any other type
        /// makes the cast throw. FindResource throws if the "backgroundWorker" resource key is
        /// missing.
        /// </summary>
        public WFRootResultResultViewControl(MainWindowClass main, INavigation navigation, object data)
        {
            InitializeComponent();
            mainWindow = main;
            if (data != null)
            {
                currentNode = (WorkflowCategoryNode)data;
            }
            this.navigation = navigation;
            backgroundWorker = (BackgroundWorker)this.FindResource("backgroundWorker");
            this.Loaded += new RoutedEventHandler(ViewControl_Loaded);
        }

        void ViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Extended selection allows several rows to be selected, but Open is enabled only
            // while exactly one row is selected.
            GridWrapper.InnerGrid.SelectionMode = SelectionMode.Extended;
            GridWrapper.EnableFixedColumns();
            GridWrapper.InnerGrid.PropertyChanged += new PropertyChangedEventHandler(InnerGrid_PropertyChanged);
            GridWrapper.InnerGrid.MouseDoubleClick += new MouseButtonEventHandler(InnerGrid_MouseDoubleClick);
            GridWrapper.InnerGrid.MouseDown += new MouseButtonEventHandler(InnerGrid_MouseDown);
            RefreshView(null);
        }

        /// <summary>
        /// A right-click on a row first makes that row current, so the context menu commands act on
        /// the row under the cursor.
        /// </summary>
        void InnerGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                DataRow row = GridWrapper.IsRowHitTest();
                if (row != null)
                {
                    ////ISSUE: 2003-06-26-Right click context menu is not working properly.
                    ////explicitly setting the CurrentItem to the row's DataContext in case the row was 
                    ////out of focus or selected
                    GridWrapper.InnerGrid.CurrentItem = row.DataContext;

                    ////WORKAROUND: This DoEvents is needed because the SelectedItem is currently being set via MVVM.
                    ////It takes some time for this refresh, and this code executes before the new selection
                    ////actually happens. This causes bugs where the context menu appears for the wrong item.
                    WPFHelpers.DoEvents();
                }

                ////Processing the focus on the gird boosts the context menu.
                this.GridWrapper.InnerGrid.Focus();
            }
        }

        private void InnerGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GlobalSelectedItems":
                    break;
            }

        }

        ////Handle Open command
        private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Zero or several selected rows leave Open disabled; WPF asks again whenever the
            // command state is re-queried.
            e.CanExecute = false;
            if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                e.CanExecute = true;
            }
        }

        private void OpenCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            OpenHelper();
        }

        ////Handle Refresh command
        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Refresh is always enabled; if a load is already running, RefreshView queues another
            // run instead of starting one.
            e.CanExecute = true;
        }

        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RefreshView(null);              
        }

        ////Handle Help
        private void GettingStartedCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void GettingStartedCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                string docPath = dllPath.Remove(0, 6);//remove "file:\" from the path 
                // The help page is expected in a Documentation folder beside the assembly; any
                // failure to launch it is only traced.
                string docLocation = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Workflows.html", docPath);

                System.Diagnostics.Process prc = new System.Diagnostics.Process();
                prc.StartInfo.FileName = docLocation;
                prc.Start();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralException);
            }
        }

        ////common open code which will be used by open command and double click event
        private void OpenHelper()
        {
            // The single-row check is repeated here because the double-click path does not pass
            // through OpenCommandCanExecute.
            if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                try
                {
                    NodeInfo selectedItem = (NodeInfo)GridWrapper.InnerGrid.SelectedItem;
                    if (null != selectedItem)
                    {
                        // Passing the underlying WorkflowCategoryNode makes the navigation move
                        // into that subcategory; a selected item that is not a NodeInfo makes the
                        // cast throw, and that exception is traced.
                        navigation.SelectItem(selectedItem.Node);
                    }        
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralException);
                }
            }
        }

        private void InnerGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // IsRowHitTest returns null when the click is not on a data row, for example on a
            // header or on empty space; the event is then left unhandled and nothing opens.
            DataRow row = GridWrapper.IsRowHitTest();
            if (row != null)
            {
                ////Handle the same way as "open" command
                OpenHelper();
                e.Handled = true;
            }            
        }

        void InitializeTasks()
        {
            // Removes this type's groups and command bindings from the main window before they are
            // added again, so the bindings do not pile up across refreshes.
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings,this.GetType());
            menuItems.Clear();
            helpMenuItems.Clear();
            // Both lists are cleared just above, so this check and the one for helpMenuItems are
            // always true, and the commands are recreated on every call.
            if (menuItems.Count == 0)
            {

                RoutedUICommand Open = new RoutedUICommand(Properties.Resources.Open, "OpenCommand", this.GetType());
                RoutedUICommand Refresh = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCommand", this.GetType());

                // F5 triggers Refresh only while keyboard focus is inside this control.
                this.InputBindings.Add(new KeyBinding(Refresh, new KeyGesture(Key.F5)));
                // The bindings go on the main window because the task-pane menu items live outside
                // this control and have to route to these handlers.
                mainWindow.CommandBindings.Add(
                    new CommandBinding(
                    Open,
                    this.OpenCommandExecute,
                    this.OpenCommandCanExecute));


                mainWindow.CommandBindings.Add(
                    new CommandBinding(
                    Refresh,
                    this.RefreshCommandExecute,
                    this.RefreshCommandCanExecute));

                MenuItem mnuOpen = TaskHelpers.CreateNewMenuItemHelper(Open, "Images/folder_open.ico", "");
                menuItems.Add(mnuOpen);

                MenuItem mnuRefresh = TaskHelpers.CreateNewMenuItemHelper(Refresh, "Images/Refresh.ico", "");
                menuItems.Add(mnuRefresh);

            }

            if (helpMenuItems.Count == 0)
            {

                RoutedUICommand GettingStarted = new RoutedUICommand(Properties.Resources.GettingStarted, "GettingStartedCommand", this.GetType());

                mainWindow.CommandBindings.Add(
                    new CommandBinding(
                    GettingStarted,
                    this.GettingStartedCommandExecute,
                    this.GettingStartedCommandCanExecute));

                MenuItem mnuGettingStarted = TaskHelpers.CreateNewMenuItemHelper(GettingStarted, "Images/GettingStarted.ico", "");
                helpMenuItems.Add(mnuGettingStarted);

            }

            mainWindow.Actions.Items.CreateGroup("GENERALTASKS", Properties.Resources.GeneralTasks, menuItems);
            mainWindow.Actions.Items.CreateGroup(Properties.Resources.Help, Properties.Resources.Help, helpMenuItems);

            if (_contextMenu == null)
            {
                _contextMenu = new ContextMenu();
            }

            // The context menu is filled from menuItems only, so a right-click offers Open and
            // Refresh but not the help entry.
            TaskHelpers.PopulateContextMenu(_contextMenu, menuItems, 0);
            GridWrapper.InnerGrid.ContextMenu = _contextMenu;

        }

        ////method for custom cell templates
        private void ApplyCustomCellTemplates()
        {
            if (GridWrapper.InnerGrid != null)
            {
                // The Type column gets its cell content from a ServerStatusColumnConverter
                // template selector.
                GridWrapper.InnerGrid.Columns["Type"].CellContentTemplateSelector = new ServerStatusColumnConverter();
                GridWrapper.InnerGrid.Columns["Type"].CellContentTemplateSelector = new ServerStatusColumnConverter();
            }
        }

        /// <summary>
        /// Runs on a worker thread and must not touch the grid; it wraps each subcategory in a
        /// NodeInfo. ReportProgress marshals to ProgressChanged on the UI thread.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (refreshing)
            {
                return;
            }

            refreshing = true;
            errorText = "";
            hasError = false;
            // With no node, the method returns early and items keeps its previous value.
            if (null == currentNode)
            {
                return;
            }
            TraceHelper.TraceEnter(SourceNameConstants.MUI);

            backgroundWorker.ReportProgress(0);

            try
            {
                try
                {
                    // If the third of three subcategories throws, items keeps the first two and
                    // hasError is set. The completion handler first clears the grid, then binds
                    // those two rows.
                    items = new List<NodeInfo>();

                    foreach (WorkflowCategoryNode node in currentNode.SubCategories)
                    {
                        NodeInfo item = new NodeInfo(node);
                        items.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralException);
                    hasError = true;
                    errorText = ex.Message;
                }
            }            
            finally
            {
                refreshing = false;
            }

            TraceHelper.TraceExit(SourceNameConstants.MUI);
        }

        /// <summary>
        /// Runs on the UI thread after DoWork has finished, so the grid can be rebound here.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshing = false;
            if (hasError)
            {
                GridWrapper.ItemsSource = null;
            }
            lock (refreshLock)
            {
                try
                {
                    if (items != null)
                    {
                        collectionView = new DataGridCollectionView(items);

                        // With no item properties there are no columns to build, so the grid is
                        // left empty.
                        if (collectionView.ItemProperties.Count > 0)
                        {
                            GridWrapper.ItemsSource = collectionView;
                        }
                        else
                        {
                            GridWrapper.ItemsSource = null;
                        }
                    }
                    else
                    {
                        GridWrapper.ItemsSource = null;
                    }

                    collectionView.AutoFilterMode = AutoFilterMode.And;
                    collectionView.DistinctValuesConstraint = DistinctValuesConstraint.Filtered;

                    ApplyCustomCellTemplates();

                    // Node is hidden and kept out of the column chooser because it holds the raw
                    // node that OpenHelper navigates to. Type is a narrow, untitled icon column
                    // that is left out of distinct-value filtering. An exception on any of these
                    // lines skips the rest of this block, including HideProgress.
                    GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                    GridWrapper.InnerGrid.Columns["Node"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Node"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["Type"].ShowInColumnChooser = false;
                    collectionView.ItemProperties["Type"].CalculateDistinctValues = false;
                    GridWrapper.InnerGrid.Columns["Type"].Title = "";
                    GridWrapper.InnerGrid.Columns["Type"].Width = 20;
                    GridWrapper.InnerGrid.Columns["Name"].Width = 350;
                    GridWrapper.InnerGrid.Columns["Type"].Title = "";
                    GridWrapper.HideProgress();
                    GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, ex, EventID.GeneralException);
                }
            }

            // Row 0 is selected by default. If the remembered item is found, for example "Billing"
            // at index 3, row 3 is selected and made current and the memory is cleared. If it is
            // not found, the item stays remembered for the next refresh.
            if (collectionView != null && collectionView.Count > 0)
            {
                ////Issue Fixed: 2003-06-27 Focus issue with right click selection.
                ////It seems as if the grid control is not focused anymore to receive WPF selection events.
                ////After setting the focus explicitly the right-click-selection event is received again.
                GridWrapper.InnerGrid.Focus();

                GridWrapper.InnerGrid.SelectedIndex = 0;
                int index = 0;
                if (lastSelectedItem != null)
                {
                    int lastIndex = FindLastSelectedIndex(lastSelectedItem);
                    if (lastIndex > -1)
                    {
                        GridWrapper.InnerGrid.SelectedIndex = lastIndex;
                        index = lastIndex;
                        lastSelectedItem = null;
                    }
                    else
                    {
                        GridWrapper.InnerGrid.SelectedIndex = 0;
                    }
                }
                else
                {
                    GridWrapper.InnerGrid.SelectedIndex = 0;
                }
                if (collectionView.Count > 0)
                {
                    GridWrapper.InnerGrid.CurrentItem = collectionView.GetItemAt(index);
                }
            }

            // A queued refresh starts at once and skips LoadSettings in this pass; the layout is
            // loaded when the last run completes.
            if (refreshPending)
            {
                refreshPending = false;
                RefreshView(null);
                return;
            }
            if (null != currentNode)
            {
                // Loaded after the columns are configured, so the saved layout overrides the
                // defaults set above.
                GridWrapper.LoadSettings(SaveFileName);
            }
        }

        /// <summary>
        /// Scans the rows in the view's current order, comparing names without regard to case under
        /// the current culture. The first match wins, so among duplicate names the earliest index
        /// is returned; the result is -1 when nothing matches.
        /// </summary>
        private int FindLastSelectedIndex(NodeInfo nodeInfo)
        {
            for (int index = 0; index < collectionView.Count; index++)
            {
                NodeInfo item = (NodeInfo)collectionView.GetItemAt(index);
                if (String.Compare(nodeInfo.Name.ToString(), item.Name, true, CultureInfo.CurrentCulture) == 0)
                {
                    return index;
                }
            }
            return -1;
        }

        public string SaveFileName
        {
            get
            {
                // Because folder ends with a backslash, Path.GetDirectoryName returns the Views
                // folder itself, and the getter creates that folder if it is missing.
                string folder = WFSDesigner.Globals.ConfigFilePath + "\\Views\\";
                if (!Directory.Exists(Path.GetDirectoryName(folder)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(folder));
                }
                // Needs a non-null currentNode. For a node whose ID is 42, the path is the Views
                // folder plus WFServerView42.ViewSettings.
                string path = string.Format(CultureInfo.InvariantCulture, "{0}\\WFServerView{1}.ViewSettings", folder, currentNode.ID);
                return path;
            }
        }


        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Shows the localized connecting message with the current node's name while DoWork
            // builds the rows.
            string message = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ConnectingToMessage, currentNode.Name);
            GridWrapper.ShowProgress(message);
        }

        #region IView Members

        public void Activate()
        {}

        /// <summary>
        /// Stores the grid layout in the node's settings file each time the view is left, unless
        /// Delete has run.
        /// </summary>
        public void Deactivate()
        {
            ////dont save when delete is being called, save will recreate the file just deleted
            if (!deleting)
            {
                GridWrapper.SaveSettings(SaveFileName);
            }
        }

        /// <summary>
        /// Sets deleting before removing the file, so a later Deactivate does not write the file
        /// again; nothing happens if the file does not exist.
        /// </summary>
        public void Delete()
        {
            deleting = true;
            string path = SaveFileName;
            if (File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }

        /// <summary>
        /// A new node given while the worker is busy is stored now and used by the queued follow-up
        /// run.
        /// </summary>
        public void RefreshView(object data)
        {
            if (null != data)
            {
                currentNode = (WorkflowCategoryNode)data;
            }

            if (backgroundWorker.IsBusy)
            {
                refreshPending = true;
                return;
            }
            ////remember the selected item
            if (lastSelectedItem == null && GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                lastSelectedItem = (NodeInfo)GridWrapper.InnerGrid.SelectedItems[0];
            }
            GridWrapper.HideInfoPanel();
            // DoWork reads the currentNode field rather than the argument. InitializeTasks runs on
            // the UI thread while the worker builds the rows.
            backgroundWorker.RunWorkerAsync(currentNode);
            InitializeTasks();
        }

        /// <summary>
        /// Passes the title through to the grid wrapper, which holds the actual value.
        /// </summary>
        public string Title
        {
            get
            {
                return GridWrapper.Title;
            }
            set
            {
                GridWrapper.Title = value;
            }
        }

        #endregion


    }


    /// <summary>
    /// The row model for the grid, whose properties become the Type, Name and Node columns. Name is
    /// copied once in the constructor, and Type always starts at 0.
    /// </summary>
    public class NodeInfo
    {
        public NodeInfo(WorkflowCategoryNode node)
        {
            Node = node;
            Name = node.Name;
            Type = 0;
        }
        public int Type { get; set; }
        public string Name { get; set; }
        public WorkflowCategoryNode Node { get; set; }
    }
}
