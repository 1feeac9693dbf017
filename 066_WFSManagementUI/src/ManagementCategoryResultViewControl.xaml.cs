/*
 * Lists the child servers of one server tree node in a data grid and lets the user open a row to
 * navigate to that server. The constructor stores the node and the BackgroundWorker resource. The
 * Loaded handler configures the grid and calls RefreshView, which starts the worker and rebuilds
 * the task, help and context menus. DoWork wraps each sub-node in a ServerInfo, and
 * RunWorkerCompleted binds that list through a DataGridCollectionView, lays out the columns,
 * restores the earlier selection by name and loads saved grid settings. Deactivate saves those
 * settings to a per-server file, and Delete removes the file and stops later saves.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;

using Xceed.Wpf.DataGrid;

using Obrotro.WorkflowStudio.Helpers;
using UIHelper;

using WFSDesigner;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for ManagementCategoryResultViewControl.xaml
    /// </summary>
    public partial class ManagementCategoryResultViewControl : UserControl, IView
    {
        /// <summary>
        /// Created on the first InitializeTasks call and reused afterwards; its items are
        /// repopulated on every call.
        /// </summary>
        ContextMenu _contextMenu;
        /// <summary>
        /// Holds the Open and Refresh menu items, which are shared by the Tasks group in the main
        /// window and by the grid's context menu.
        /// </summary>
        ObservableCollection<object> menuItems = new ObservableCollection<object>();
        ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();

        /// <summary>
        /// errorText and hasError are set by DoWork on the worker thread and read by
        /// RunWorkerCompleted.
        /// </summary>
        string errorText = "";
        DataGridCollectionView collectionView;
        BackgroundWorker backgroundWorker;
        MainWindowClass mainWindow;
        ServerTreeNode currentServer;
        /// <summary>
        /// Rebuilt on every successful DoWork run and read in RunWorkerCompleted; it stays null
        /// until the first run with a server node.
        /// </summary>
        List<ServerInfo> servers;
        INavigation navigation;
        /// <summary>
        /// Remembered by RefreshView before a reload and cleared only when the same name is found
        /// again, so a missing server is looked for again on the next refresh.
        /// </summary>
        ServerInfo lastSelectedItem;
        bool hasError;
        bool refreshing;
        /// <summary>
        /// Set by Delete so that a following Deactivate does not write the settings file back.
        /// </summary>
        bool deleting;

        // Used to lock access to the refresh function
        static object refreshLock = new object();

        public ManagementCategoryResultViewControl(MainWindowClass main, INavigation navigation, object data)
        {
            InitializeComponent();

            // a direct reference to the main window
            mainWindow = main;

            // Store the data
            if (data != null)
            {
               // A non-null argument that is not a ServerTreeNode throws InvalidCastException
               // here; a null argument leaves currentServer null, and DoWork then loads nothing.
               currentServer = (ServerTreeNode)data;
            }

            this.navigation = navigation;

            // Get a reference to the background woker
            backgroundWorker = (BackgroundWorker)this.FindResource("backgroundWorker");

            // Hook up the control's load event
            this.Loaded += new System.Windows.RoutedEventHandler(ViewControl_Loaded);
        }

        #region Event Handlers

        /// <summary>
        /// Event Handler for the control's load event
        /// Used to initialize the grid and populate its data source
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Extended lets Ctrl and Shift select several rows, but Open is only enabled when
            // exactly one row is selected.
            GridWrapper.InnerGrid.SelectionMode = System.Windows.Controls.SelectionMode.Extended;

            GridWrapper.EnableFixedColumns();

            // hook up events
            GridWrapper.InnerGrid.PropertyChanged += new PropertyChangedEventHandler(InnerGrid_PropertyChanged);
            GridWrapper.InnerGrid.MouseDoubleClick += new MouseButtonEventHandler(InnerGrid_MouseDoubleClick);
            GridWrapper.InnerGrid.MouseDown += new MouseButtonEventHandler(InnerGrid_MouseDown);

            // populate the grid
            RefreshView(null);
        }

        /// <summary>
        /// Event Handler used where a property on the grid has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InnerGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GlobalSelectedItems":
                    break;
            }
        }

        /// <summary>
        /// Event Handler used to select a row on right mouse down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InnerGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // select the row on right mouse down, to allow context menu to work
            if (e.ChangedButton == MouseButton.Right)
            {
                // IsRowHitTest returns the row under the mouse, or null when the click is not on a
                // data row.
                Xceed.Wpf.DataGrid.DataRow row = GridWrapper.IsRowHitTest();
                if (row != null)
                {
                    GridWrapper.InnerGrid.CurrentItem = row.DataContext;
                    // DoEvents processes pending dispatcher work so the new current row takes
                    // effect before the context menu opens.
                    UIHelper.WPFHelpers.DoEvents();
                }
                // Focus goes to the grid even when no row was hit, so F5 and the menu commands
                // still route through it.
                GridWrapper.InnerGrid.Focus();
            }
        }
        #endregion

        #region RoutedUICommands
        /// <summary>
        /// Zero or several selected rows disable Open; only a single selection enables it.
        /// </summary>
        private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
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

        /// <summary>
        /// Always enabled, because RefreshView itself ignores a request while the worker is still
        /// busy.
        /// </summary>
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

        [SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods")]
        private void GettingStartedCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Drops the first six characters, the URI scheme prefix left at the start of the
                // directory taken from CodeBase, so that a plain file path remains.
                string assemblyPath = exePath.Remove(0, 6);
                string filePath = string.Format(System.Globalization.CultureInfo.InvariantCulture, "file://{0}/Documentation/Jobs.html", assemblyPath);

                System.Diagnostics.Process currentProcess = new System.Diagnostics.Process();

                currentProcess.StartInfo.FileName = filePath;
                // The help page opens in whatever handler the shell has for the file URL.
                currentProcess.Start();
            }
            catch (Exception ex)
            {
                // A failure is only traced; the user sees no message.
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralException);
            }
        }
        #endregion

        #region Collection View Events
        private void InnerGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //only execute if they clicked on an actual row
            Xceed.Wpf.DataGrid.DataRow row = GridWrapper.IsRowHitTest();

            // Double-clicks on headers or empty space are ignored and left unhandled for the grid.
            if (row != null)
            {
                OpenHelper();
                e.Handled = true;
            }
        }

        private void OpenHelper()
        {
            // Same single-selection rule as OpenCommandCanExecute, so a double-click while several
            // rows are selected does nothing.
            if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                try
                {
                    // Items are ServerInfo because the grid source is built from the servers list.
                    ServerInfo srvInfo = (ServerInfo)GridWrapper.InnerGrid.SelectedItem;

                    if (srvInfo != null)
                    {
                        // Navigate to selected Server
                        navigation.SelectItem(srvInfo.Node);
                    }
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralException);
                }
            }
        }

        #endregion

        #region Tasks, Help and Menus

        /// <summary>
        /// Called on every RefreshView. It first removes the groups and command bindings this type
        /// registered and empties both lists, so both blocks below run on every call and create new
        /// commands.
        /// </summary>
        void InitializeTasks()
        {
            // Clear any previous tasks/menus
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings, GetType());
            menuItems.Clear();
            helpMenuItems.Clear();

            if (menuItems.Count == 0)
            {
                // Create command for opening the document
                RoutedUICommand openCommand = new RoutedUICommand(Properties.Resources.Open, "OpenCommand", GetType());
                RoutedUICommand refreshCommand = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCommand", GetType());
                // F5 is bound on this control, so it works only while keyboard focus is inside it.
                this.InputBindings.Add(new KeyBinding(refreshCommand, new KeyGesture(Key.F5)));

                // The bindings go on the main window so that commands invoked from the Actions
                // pane, outside this control, still reach these handlers.
                mainWindow.CommandBindings.Add(new CommandBinding(openCommand, OpenCommandExecute, OpenCommandCanExecute));
                mainWindow.CommandBindings.Add(new CommandBinding(refreshCommand, RefreshCommandExecute, RefreshCommandCanExecute));

                MenuItem openMenu = TaskHelpers.CreateNewMenuItemHelper(openCommand, "Images/folder_open.ico", "");
                menuItems.Add(openMenu);

                MenuItem refreshMenu = TaskHelpers.CreateNewMenuItemHelper(refreshCommand, "Images/Refresh.ico", "");
                menuItems.Add(refreshMenu);
            }

            if (helpMenuItems.Count == 0)
            {
                // Create command for opening the document
                RoutedUICommand gettingStartedCommand = new RoutedUICommand(Properties.Resources.GettingStarted, "GettingStartedCommand", GetType());

                mainWindow.CommandBindings.Add(new CommandBinding(gettingStartedCommand, GettingStartedCommandExecute, GettingStartedCommandCanExecute));

                MenuItem openHelpMenu = TaskHelpers.CreateNewMenuItemHelper(gettingStartedCommand, "Images/GettingStarted.ico", "");
                helpMenuItems.Add(openHelpMenu);
            }

            // The Tasks group uses the fixed id SERVERTASKS, while the Help group uses the
            // localized Help text as both id and title.
            mainWindow.Actions.Items.CreateGroup("SERVERTASKS", Properties.Resources.Tasks, menuItems);
            mainWindow.Actions.Items.CreateGroup(Properties.Resources.Help, Properties.Resources.Help, helpMenuItems);

            // setup the context menu
            if (_contextMenu == null)
            {
                _contextMenu = new ContextMenu();
            }

            // The context menu gets the same Open and Refresh items as the Tasks group, starting
            // from index 0.
            TaskHelpers.PopulateContextMenu(_contextMenu, menuItems, 0);
            GridWrapper.InnerGrid.ContextMenu = _contextMenu;
        }

        #endregion
    
        #region Grid

        /// <summary>
        /// Apply any custom cell templates.  For example, the display for the status
        /// cell is custom
        /// </summary>
        private void ApplyCustomCellTemplates()
        {
            // format grid cells with converters
            if (GridWrapper.InnerGrid != null)
            {
                // The Type column is drawn by ServerStatusColumnConverter acting as a template
                // selector, not shown as plain text.
                GridWrapper.InnerGrid.Columns["Type"].CellContentTemplateSelector = new ServerStatusColumnConverter();
            }
        }

        #endregion

        #region Background Worker

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Guards against overlapping loads, alongside the IsBusy check in RefreshView.
            if (refreshing)
            {
                return;
            }

            // Error state is reset at the start of each run so that an earlier failure does not
            // carry over.
            refreshing = true;
            errorText = "";
            hasError = false;

            // With no node, the method returns before ReportProgress, so no Connecting message
            // appears and servers keeps the last run's list.
            if (currentServer == null)
            {
                // We don't have a currentServer to get data from
                return;
            }

            TraceHelper.TraceEnter(SourceNameConstants.MUI);

            // notify the UI thread it should display the Connecting message
            backgroundWorker.ReportProgress(0);

            try
            {
                // Load data
                servers = new List<ServerInfo>();

                // Each sub-node becomes one row in SubNodes order; for example, three sub-nodes
                // give three ServerInfo rows.
                foreach (ServerTreeNode srvNode in currentServer.SubNodes)
                {
                    ServerInfo srvInfo = new ServerInfo(srvNode);
                    servers.Add(srvInfo);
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
                // The finally block clears the flag even after an exception, so the next refresh
                // can run.
                refreshing = false;
            }

            TraceHelper.TraceExit(SourceNameConstants.MUI);
        }

        /// <summary>
        /// Runs on the UI thread after DoWork, so it may touch the grid directly.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshing = false;

            if (hasError)
            {
                GridWrapper.ItemsSource = null;
            }

            // lock out other threads that might be populating this grid
            lock (refreshLock)
            {
                try
                {
                    if (servers != null)
                    {
                        collectionView = new DataGridCollectionView(servers);
                        // The view is bound only when it found item properties to build columns
                        // from; otherwise the grid is cleared.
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

                    // And requires a row to pass every column filter, and Filtered limits each
                    // auto-filter list to values found in rows that pass the other filters.
                    collectionView.AutoFilterMode = AutoFilterMode.And;
                    collectionView.DistinctValuesConstraint = DistinctValuesConstraint.Filtered;

                    ApplyCustomCellTemplates();

                    // configure the col widths and titles
                    GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                    // Columns are looked up by ServerInfo property name, so Name, Node and Type
                    // must exist. Node is hidden and kept out of the column chooser because it
                    // only carries the tree node used for navigation.
                    GridWrapper.InnerGrid.Columns["Node"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Node"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["Type"].ShowInColumnChooser = false;
                    // The Type column gets no list of distinct values, so it offers no auto-filter
                    // choices.
                    collectionView.ItemProperties["Type"].CalculateDistinctValues = false;
                    GridWrapper.InnerGrid.Columns["Type"].Title = "";   // This is the work around, to push the resize handle of the next column past the edge of the icon. (The right hand edge)
                    // Type is narrowed to 20 pixels to fit its status icon, and Name is set to 350
                    // pixels.
                    GridWrapper.InnerGrid.Columns["Type"].Width = 20;
                    GridWrapper.InnerGrid.Columns["Name"].Width = 350;
                    GridWrapper.InnerGrid.Columns["Type"].Title = "";

                    // Removes the Connecting message shown by backgroundWorker_ProgressChanged.
                    GridWrapper.HideProgress();
                    GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                }
                catch (Exception ex)
                {
                    // Any failure while binding or laying out columns is traced as Critical, and
                    // the grid keeps whatever source was already set.
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Critical, ex, EventID.GeneralException);
                }
            }

            if (collectionView != null && collectionView.Count > 0)
            {
                // having a selection causes the typing to go directly to the row
                // as it was last time we were on this view
                GridWrapper.InnerGrid.Focus(); 

                // The index of the row to make current; it stays 0 unless the remembered server is
                // found.
                int findRow = 0;

                if (lastSelectedItem != null)
                {
                    // For example, if ServerB was selected and now sits at index 2, row 2 becomes
                    // selected and current and the memory is cleared. If ServerB is gone, row 0 is
                    // selected and ServerB is still looked for next time.
                    int j = FindLastSelectedIndex(lastSelectedItem);

                    if (j > -1)
                    {
                        GridWrapper.InnerGrid.SelectedIndex = j;
                        findRow = j;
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
                    GridWrapper.InnerGrid.CurrentItem = collectionView.GetItemAt(findRow);
                }
            }

            if (currentServer != null)
            {
                // Saved settings are loaded after the default layout above, so stored widths and
                // order override those defaults.
                GridWrapper.LoadSettings(SaveFileName);
            }
        }

        /// <summary>
        /// Scans the view row by row and compares names case-insensitively in the current culture.
        /// It returns the first match, so among duplicate names the earliest row wins, and it
        /// returns -1 when none matches.
        /// </summary>
        int FindLastSelectedIndex(ServerInfo srvInfo)
        {
            for (int i = 0; i < collectionView.Count; i++)
            {
                ServerInfo info;

                info = (ServerInfo)collectionView.GetItemAt(i);


                if (string.Compare(srvInfo.Name.ToString(), info.Name, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Property specifying the path to store settings in
        /// </summary>
        public string SaveFileName
        {
            get
            {
                // Reading this property creates the Views folder under Globals.ConfigFilePath if
                // needed. For a server Id of 7, the file is
                // ManagementServerCategoryView7.ViewSettings in that folder. It reads
                // currentServer.Id, so callers check for a null node first.
                string savePath = Globals.ConfigFilePath + @"\Views\";
                if (!Directory.Exists(Path.GetDirectoryName(savePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                }       

                string fileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"{0}\ManagementServerCategoryView{1}.ViewSettings", savePath, currentServer.Id);
                return fileName;
            }
        }

        /// <summary>
        /// Event Handler used to update the UI when a background thread reports progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // set the connecting message
            string connecting = String.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.ConnectingToMessage, currentServer.Name);
            // The formatted Connecting message stays over the grid until RunWorkerCompleted calls
            // HideProgress.
            GridWrapper.ShowProgress(connecting);
        }

        #endregion

        #region IView Members

        public void Activate()
        {
        }

        public void Deactivate()
        {
            // Saving is skipped after Delete or when no server node is set.
            if (!deleting && currentServer != null)
            {
                GridWrapper.SaveSettings(SaveFileName);
            }
        }

        public void Delete()
        {
            // Set before the file is removed so that a later Deactivate does not recreate it; with
            // no node, fileName is null and File.Exists returns false.
            deleting = true;
            string fileName = currentServer != null ? SaveFileName : null;
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Method invoked by clicking refresh button, refreshing after new servers have been added via the wizard (from data),
        /// or after the control's initialization.  Fires off the background worker to refresh asynchronously
        /// </summary>
        /// <param name="data">New data to populate the grid with</param>
        public void RefreshView(object data)
        {
            // New data replaces the node even when the refresh below is dropped.
            if (data != null)
            {
                currentServer = (ServerTreeNode)data;
            }

            // A request that arrives while the worker is busy is dropped, not queued.
            if (backgroundWorker.IsBusy)
            {
                return;
            }

            // Store the last selected item
            if (lastSelectedItem == null && GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                lastSelectedItem = (ServerInfo)GridWrapper.InnerGrid.SelectedItems[0];
            }

            GridWrapper.HideInfoPanel();
            // The node is passed as the worker argument, but DoWork reads the currentServer field
            // instead.
            backgroundWorker.RunWorkerAsync(currentServer);
            // We need to update the tasks
            InitializeTasks();
        }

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
}
