/*
 * Lists the child nodes of one server tree node as rows in a grid, loading them on a
 * BackgroundWorker and binding them when the worker completes. RefreshView starts the worker and
 * rebuilds the task menu, context menu and command bindings on the main window. DoWork fills the
 * shared servers field from currentServer.SubNodes. RunWorkerCompleted wraps that list in a
 * DataGridCollectionView, sets up the columns, restores the previous selection and loads grid
 * settings from a file named per server. Deactivate writes those settings back unless Delete has
 * already run, which removes the file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets;

using UIHelper;

using Xceed.Wpf.DataGrid;

namespace WFSManagementUI
{
    public partial class SecurityCategoryResultViewControl : UserControl,IView
    {
        ContextMenu _contextMenu;
        DataGridCollectionView collectionView;

        /// <summary>
        /// Task entries for the SERVERTASKS group, also copied into the grid's context menu;
        /// cleared and refilled by InitializeTasks on each refresh.
        /// </summary>
        readonly ObservableCollection<object> menuItems = new ObservableCollection<object>();

        readonly ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();
        
        private BackgroundWorker backgroundWorker;
        Runtime runtimeHelper = new Runtime();

        private MainWindowClass mainWindow;

        /// <summary>
        /// Node whose SubNodes become the rows; set by the constructor or by RefreshView data, and
        /// dereferenced by SaveFileName and the progress message.
        /// </summary>
        ServerTreeNode currentServer;
        /// <summary>
        /// Written on the worker thread in DoWork and read on the UI thread in RunWorkerCompleted.
        /// </summary>
        List<ServerInfo> servers;
        INavigation navigation;
        string errorText = "";
        /// <summary>
        /// Selection captured before a reload and matched by name afterwards; cleared only once a
        /// match is found.
        /// </summary>
        ServerInfo lastSelectedItem;
        bool hasError = false;
        /// <summary>
        /// DoWork returns at once while this is set; RunWorkerCompleted resets it in every case.
        /// </summary>
        bool refreshing = false;
        /// <summary>
        /// Set by Delete so that Deactivate does not write the settings file again.
        /// </summary>
        bool deleting = false;
        /// <summary>
        /// Static, so all instances of this control share one lock around binding results.
        /// </summary>
        static object refreshLock = new object();

        public SecurityCategoryResultViewControl(MainWindowClass main, INavigation navigation, object data)
        {
            InitializeComponent();
            mainWindow = main;

            if (data != null) //initial startup.
            {
                currentServer = (ServerTreeNode)data;
            }
            this.navigation = navigation;

            // FindResource throws if no resource with this key exists.
            backgroundWorker = (BackgroundWorker)this.FindResource("backgroundWorker");
            this.Loaded += new RoutedEventHandler(SecurityServerResultViewControl_Loaded);

        }

        void SecurityServerResultViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Extended selection lets the role commands act on several servers at once.
            GridWrapper.InnerGrid.SelectionMode = SelectionMode.Extended;
            GridWrapper.EnableFixedColumns();
            GridWrapper.InnerGrid.PropertyChanged += new PropertyChangedEventHandler(InnerGrid_PropertyChanged);
            GridWrapper.InnerGrid.MouseDoubleClick += new MouseButtonEventHandler(InnerGrid_MouseDoubleClick);
            GridWrapper.InnerGrid.MouseDown += new MouseButtonEventHandler(InnerGrid_MouseDown);
            RefreshView(null);
        }

        void InnerGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                // Right-clicking an unselected row makes it current so the context menu's commands
                // act on the clicked row.
                DataRow row = GridWrapper.IsRowHitTest();
                if (row != null)
                {
                    if (!row.IsSelected)
                    {
                        GridWrapper.InnerGrid.CurrentItem = row.DataContext;
                    }
                    // Pumps pending dispatcher work so the new current item is applied before the
                    // context menu opens.
                    WPFHelpers.DoEvents();
                }
                GridWrapper.InnerGrid.Focus();
            }
        }

        void InnerGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GlobalSelectedItems":
                    break;
            }
        }

        private void AddRoleAssignmentCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled when at least one row is selected.
            e.CanExecute = false;
            if (GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                e.CanExecute = true;
            }
        }

        private void AddRoleAssignmentCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes the Node of each selected ServerInfo to a modal SecurityRoleWizard; true here
            // and false in the remove handler is the only difference between the two commands.
            var Nodes = new List<ServerTreeNode>();
            foreach (ServerInfo item in GridWrapper.InnerGrid.SelectedItems)
            {
                Nodes.Add(item.Node);
            }
            SecurityRoleWizard wiz = new SecurityRoleWizard(mainWindow, Nodes, true);
            wiz.Owner = mainWindow;
            wiz.ShowDialog();
        }

        private void RemoveRoleAssignmentCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                e.CanExecute = true;
            }
        }

        private void RemoveRoleAssignmentCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var Nodes = new List<ServerTreeNode>();
            foreach (ServerInfo item in GridWrapper.InnerGrid.SelectedItems)
            {
                Nodes.Add(item.Node);
            }
            SecurityRoleWizard wiz = new SecurityRoleWizard(mainWindow, Nodes, false);
            wiz.Owner = mainWindow;
            wiz.ShowDialog();
        }

        private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            // Open needs exactly one selected row, the same test OpenHelper makes.
            if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                e.CanExecute = true;
            }
        }

        private void OpenCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            OpenHelper();
        }

        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RefreshView(null);
        }

        private void GettingStartedCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void GettingStartedCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // CodeBase is a file URI, so the directory name still carries a "file:" prefix
                // followed by a separator.
                var path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase); 
                // Drops those first six characters, so a directory such as file:\C:\app becomes
                // C:\app.
                var newpath = path.Remove(0, 6);

                var docaddress = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Security.html", newpath);

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = docaddress;
                process.Start();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralException);
            }
        }
        void InnerGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Opens only when the double-click lands on a row, and marks the event handled.
            DataRow row = GridWrapper.IsRowHitTest();
            if (row != null)
            {
                OpenHelper();

                e.Handled = true;
            }
        }
        /// <summary>
        /// Navigates to the selected server's tree node through INavigation; exceptions are traced
        /// rather than shown.
        /// </summary>
        void OpenHelper()
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                try
                {
                    ServerInfo item = (ServerInfo)GridWrapper.InnerGrid.SelectedItem;
                    if (item != null)
                    {
                        navigation.SelectItem(item.Node);
                    }
                }
                catch (System.Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralException);
                }
            }
        }

        void InitializeTasks()
        {
            // Removes this type's earlier action groups before rebuilding them, because
            // InitializeTasks runs on every RefreshView.
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings, GetType());
            menuItems.Clear();
            helpMenuItems.Clear();

            
            if (menuItems.Count == 0)
            {
                //server tasks
                RoutedUICommand openCommand = new RoutedUICommand(Properties.Resources.Open, "OpenCommand", GetType());
                RoutedUICommand addRole = new RoutedUICommand(Properties.Resources.AddRoleAssignment, "AddRoleAssignment", GetType());
                RoutedUICommand removeRole = new RoutedUICommand(Properties.Resources.RemoveRoleAssignment, "RemoveRoleAssignment", GetType());
                RoutedUICommand refreshCommand = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCommand", GetType());

                InputBindings.Add(new KeyBinding(refreshCommand, new KeyGesture(Key.F5)));


                // Bindings are added to the main window so that commands raised from its Actions
                // pane reach these handlers.
                mainWindow.CommandBindings.Add(new CommandBinding(openCommand, OpenCommandExecute, OpenCommandCanExecute));
                mainWindow.CommandBindings.Add(new CommandBinding(refreshCommand, RefreshCommandExecute, RefreshCommandCanExecute));
                mainWindow.CommandBindings.Add(new CommandBinding(addRole, AddRoleAssignmentCommandExecute, AddRoleAssignmentCommandCanExecute));
                mainWindow.CommandBindings.Add(new CommandBinding(removeRole, RemoveRoleAssignmentCommandExecute, RemoveRoleAssignmentCommandCanExecute));

                var itemOpen = TaskHelpers.CreateNewMenuItemHelper(openCommand, "Images/folder_open.ico", "");
                menuItems.Add(itemOpen);

                // The add and remove role tasks appear only in WFSFull mode; in other modes only
                // Open and Refresh are offered.
                if (mainWindow.Mode == WFSMode.WFSFull)
                {
                    var assignRole = TaskHelpers.CreateNewMenuItemHelper(addRole, "Images/EnableJob.ico", "");
                    menuItems.Add(assignRole);

                    var revokeRole = TaskHelpers.CreateNewMenuItemHelper(removeRole, "Images/DisableJob.ico", "");
                    menuItems.Add(revokeRole);
                }

                var itemRefresh = TaskHelpers.CreateNewMenuItemHelper(refreshCommand, "Images/Refresh.ico", "");
                menuItems.Add(itemRefresh);
            }

            if (helpMenuItems.Count == 0)
            {
                RoutedUICommand gettingStartedCommand = new RoutedUICommand(Properties.Resources.GettingStarted, "GettingStartedCommand", GetType());

                mainWindow.CommandBindings.Add(new CommandBinding(gettingStartedCommand, GettingStartedCommandExecute, GettingStartedCommandCanExecute));

                var itemGettingStarted = TaskHelpers.CreateNewMenuItemHelper(gettingStartedCommand, "Images/GettingStarted.ico", "");
                helpMenuItems.Add(itemGettingStarted);
            }
            
            // The server group uses a fixed key, while the Help group uses the localized string as
            // both key and caption.
            mainWindow.Actions.Items.CreateGroup("SERVERTASKS", Properties.Resources.ServerTasks, menuItems);
            mainWindow.Actions.Items.CreateGroup(Properties.Resources.Help, Properties.Resources.Help, helpMenuItems);

            if (_contextMenu == null)
            {
                _contextMenu = new ContextMenu();
            }
            // The context menu is built only from menuItems, so it holds the server tasks and not
            // Help.
            TaskHelpers.PopulateContextMenu(_contextMenu, menuItems, 0);
            GridWrapper.InnerGrid.ContextMenu = _contextMenu;
        }
        void ApplyCustomCellTemplates()
        {
            if (GridWrapper.InnerGrid != null)
            {
                // The Type column draws its cells through ServerStatusColumnConverter as a
                // template selector.
                GridWrapper.InnerGrid.Columns["Type"].CellContentTemplateSelector = new ServerStatusColumnConverter();
            }
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (refreshing)
            {
                return;
            }
            // Resetting the error state here means a run that fails leaves only its own message
            // behind.
            refreshing = true;
            errorText = "";
            hasError = false;
            if (currentServer == null)
            {
                // Returning here leaves refreshing set until RunWorkerCompleted clears it.
                return;
            }

            TraceHelper.TraceEnter(SourceNameConstants.MUI);

            // Raises ProgressChanged on the UI thread, which shows the connecting message over the
            // grid.
            backgroundWorker.ReportProgress(0);
            try
            {
                // A new list on each run; if an exception stops the loop, servers keeps the rows
                // added so far and hasError is set.
                servers = new List<ServerInfo>();
                foreach (ServerTreeNode n in currentServer.SubNodes)
                {
                    ServerInfo s = new ServerInfo(n);
                    servers.Add(s);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralException);
                hasError = true;
                errorText = ex.Message;
            }
            finally
            {
                refreshing = false;
            }
            TraceHelper.TraceExit(SourceNameConstants.MUI);
        }

        /// <summary>
        /// Runs on the UI thread once DoWork has finished, whether or not it failed.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshing = false;

            if (hasError)
            {
                // Clears the grid on error, although the block below still binds servers if the
                // list is non-null.
                GridWrapper.ItemsSource = null;
            }
            lock (refreshLock)
            {
                try
                {
                    if (servers != null)
                    {
                        collectionView = new DataGridCollectionView(servers);
                        // A view with no item properties is not bound, leaving the grid empty.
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
                    // AND-combined auto filters, with distinct filter values drawn from the rows
                    // already filtered.
                    collectionView.AutoFilterMode = AutoFilterMode.And;
                    collectionView.DistinctValuesConstraint = DistinctValuesConstraint.Filtered;
                    ApplyCustomCellTemplates();

                    GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                    // Node holds the tree node for navigation and the role wizard; it stays hidden
                    // and cannot be chosen in the column chooser.
                    GridWrapper.InnerGrid.Columns["Node"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Node"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["Type"].ShowInColumnChooser = false;

                    // Type is an untitled 20-pixel icon column with no distinct values offered for
                    // filtering.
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
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Critical, ex, EventID.GeneralException);
                }
            }
            // Restores the selection; for example, if the server saved before the reload is found
            // at index 3, row 3 becomes selected and current and the saved item is cleared,
            // otherwise row 0 is selected and the saved item is kept.
            if (collectionView != null && collectionView.Count > 0)
            {
                GridWrapper.InnerGrid.Focus();
                GridWrapper.InnerGrid.SelectedIndex = 0;
                int selectedIndex = 0;
                if (lastSelectedItem != null)
                {
                    int index = FindLastSelectedIndex(lastSelectedItem);
                    if (index > -1)
                    {
                        GridWrapper.InnerGrid.SelectedIndex = index;
                        selectedIndex = index;
                        lastSelectedItem = null;  //NLS only on initial loading...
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
                    GridWrapper.InnerGrid.CurrentItem = collectionView.GetItemAt(selectedIndex);
                }
            }
            if (currentServer != null)
            {
                // Saved grid settings are applied after the columns have been configured above.
                GridWrapper.LoadSettings(SaveFileName);
            }
        }

        /// <summary>
        /// Returns the index of the first row whose Name matches ignoring case in the current
        /// culture, or -1 when no row matches.
        /// </summary>
        private int FindLastSelectedIndex(ServerInfo srvInfo)
        {
            for (int i = 0; i < collectionView.Count; i++)
            {
                ServerInfo info = (ServerInfo)collectionView.GetItemAt(i);
                if (string.Compare(srvInfo.Name.ToString(), info.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Reading this property creates the Views folder under ConfigFilePath if it is missing; it
        /// throws when currentServer is null.
        /// </summary>
        public string SaveFileName
        {
            get
            {
                string viewsPath = WFSDesigner.Globals.ConfigFilePath+"\\Views\\";

                if (!Directory.Exists(Path.GetDirectoryName(viewsPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(viewsPath));
                }
                // The file name is keyed by server Id; for example, Id 7 gives
                // SecurityServerView7.ViewSettings inside the Views folder.
                string fileName = string.Format(CultureInfo.InvariantCulture, "{0}\\SecurityServerView{1}.ViewSettings", viewsPath, currentServer.Id);
                return fileName;
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Fills the resource's format placeholder with the server name.
            string connectingMessage = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ConnectingToMessage, currentServer.Name);
            GridWrapper.ShowProgress(connectingMessage);
        }

        #region IView Members

        public void Activate()
        {
        }

        public void Deactivate()
        {
            // Skipped after Delete, so a deleted view does not recreate its settings file.
            if (!deleting)
            {
                GridWrapper.SaveSettings(SaveFileName);
            }
        }

        public void Delete()
        {
            // Set before deleting so that any later Deactivate leaves the removed file alone.
            deleting = true;
            string fileName = SaveFileName;
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        public void RefreshView(object data)
        {
            // New data replaces the node even if the busy check below then stops the refresh.
            if (data != null) //initial startup.
            {
                currentServer = (ServerTreeNode)data;
            }

            // A refresh requested while the worker is busy is dropped and does not rebuild the
            // tasks.
            if (backgroundWorker.IsBusy)
            {
                return;
            }

            // Captures a single selected row only when no earlier capture is still waiting to be
            // matched.
            if (lastSelectedItem == null)
            {
                if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
                {
                    lastSelectedItem = (ServerInfo)GridWrapper.InnerGrid.SelectedItems[0];
                }
            }

            GridWrapper.HideInfoPanel();
            backgroundWorker.RunWorkerAsync(currentServer);
	     // Tasks are rebuilt on the UI thread while the worker loads, so the menu is ready before
	     // the rows arrive.
	     InitializeTasks();
        }

        public string Title
        {
            // Title is stored in and read from GridWrapper.
            get { return GridWrapper.Title; }
            set { GridWrapper.Title = value;}
        }
        #endregion
    }
}
