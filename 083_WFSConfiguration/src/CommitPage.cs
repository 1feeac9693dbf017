/*
 * Shows the pending configuration changes gathered from the other wizard pages and applies them.
 * Each time the page is shown, RefreshTasks reads the database, port sharing, runtime, security
 * and firewall pages and adds one task, with a readable message, for each area that has changes.
 * Apply then starts one BackgroundWorker per task; a shared lock makes the workers run Execute one
 * at a time. Each completion recomputes the executing and completed flags and refreshes the page
 * that task changed. Navigation handlers keep the page list selection, the unsaved-changes banner
 * and the journal in step with this page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using WFSConfiguration.Properties;

namespace WFSConfiguration
{
    /// <summary>
    /// Interaction logic for CommitPage.xaml
    /// </summary>
    public partial class CommitPage : Page
    {
        /// <summary>
        /// Holds the wrapper for this page in the main window's page list. It must be assigned
        /// before the page loads, because Page_Loaded sets HasBeenNavigatedTo on it.
        /// </summary>
        PageWrapper pageWrapper;
        /// <summary>
        /// Set on the first Loaded event, so that setup and the Navigated subscription happen only
        /// once even though Loaded fires on every visit.
        /// </summary>
        bool isLoaded;

        /// <summary>
        /// These dependency properties feed the XAML bindings through DataContext = this. They are
        /// registered without metadata, so the bools start false and Tasks starts null until the
        /// constructor fills it.
        /// </summary>
        public static readonly DependencyProperty TasksProperty = DependencyProperty.Register("Tasks", typeof(ObservableCollection<WFSConfigTaskBase>), typeof(CommitPage));
        public static readonly DependencyProperty TasksExistProperty = DependencyProperty.Register("TasksExist", typeof(bool), typeof(CommitPage));
        public static readonly DependencyProperty AreTasksCompletedProperty = DependencyProperty.Register("AreTasksCompleted", typeof(bool), typeof(CommitPage));
        public static readonly DependencyProperty AreTasksExecutingProperty = DependencyProperty.Register("AreTasksExecuting", typeof(bool), typeof(CommitPage));

        /// <summary>
        /// Routed commands bound in the page markup. Their CanExecute and Executed handlers are
        /// defined below.
        /// </summary>
        public static RoutedUICommand ApplyCommand = new RoutedUICommand("Apply", "ApplyCommand", typeof(CommitPage));
        public static RoutedUICommand CloseCommand = new RoutedUICommand("Close", "CloseCommand", typeof(CommitPage));

        /// <summary>
        /// One lock object shared by every background worker. Because each DoWork takes it around
        /// Execute, only one task runs at a time, even though all workers start together.
        /// </summary>
        object extLock = new Object();

        public CommitPage()
        {
            this.InitializeComponent();

            // Binding to the page itself lets the XAML reach Tasks and the flags directly.
            this.DataContext = this;
            this.Tasks = new ObservableCollection<WFSConfigTaskBase>();
            this.TasksExist = false;

            // Tasks is empty here, so AreTasksCompleted starts true.
            SetAreTasksCompleted();
        }

        public PageWrapper PageWrapper
        {
            get
            {
                return this.pageWrapper;
            }

            set
            {
                this.pageWrapper = value;
            }
        }

        public ObservableCollection<WFSConfigTaskBase> Tasks
        {
            get
            {
                return GetValue(TasksProperty) as ObservableCollection<WFSConfigTaskBase>;
            }
            set
            {
                SetValue(TasksProperty, value);
            }
        }

        public bool AreTasksCompleted
        {
            get
            {
                return (bool)GetValue(AreTasksCompletedProperty);
            }
            set
            {
                SetValue(AreTasksCompletedProperty, value);
            }
        }

        public bool AreTasksExecuting
        {
            get
            {
                return (bool)GetValue(AreTasksExecutingProperty);
            }
            set
            {
                SetValue(AreTasksExecutingProperty, value);
            }
        }

        public bool TasksExist
        {
            get
            {
                return (bool)GetValue(TasksExistProperty);
            }
            set
            {
                SetValue(TasksExistProperty, value);
            }
        }

        public bool IsLoaded
        {
            get
            {
                return this.isLoaded;
            }
        }

        private void ApplyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Apply is allowed only when there is something to apply, nothing is running and the
            // main window still reports unsaved changes. For example, with 2 tasks, no run in
            // progress and IsDirty true, the command is enabled. After ExecuteTasks clears
            // IsDirty, it is disabled until a page marks the window dirty again.
            Window1 mainWindow = Application.Current.MainWindow as Window1;

            if (this.Tasks != null
            && this.Tasks.Count > 0
            && !this.AreTasksExecuting
            && mainWindow != null
            && mainWindow.IsDirty)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ApplyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            ExecuteTasks();
        }

        private void CloseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Close acts on the whole application window, not only this page.
            Application.Current.MainWindow.Close();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the page is shown. After the first time, the Navigated
            // handler refreshes the task list instead.
            if (false == this.isLoaded)
            {
                Window1 mainWindow = Application.Current.MainWindow as  Window1;
                // The unsaved-changes banner lives in the main window's template. It is hidden
                // while this page is shown, because this page is where those changes are applied.
                Grid isDirtyMessageGrid = mainWindow.Template.FindName("IsDirtyMessageGrid", mainWindow) as Grid;
                if (null != isDirtyMessageGrid)
                {
                    isDirtyMessageGrid.Visibility = Visibility.Hidden;
                }

                // One subscription for the life of the page. The handler runs for every
                // navigation, including navigations away from this page.
                NavigationService.Navigated += new NavigatedEventHandler(NavigationService_Navigated);
                this.isLoaded = true;
                this.PageWrapper.HasBeenNavigatedTo = true;

                // The Navigated event for this first navigation has already passed, so the list is
                // built directly here.
                this.RefreshTasks();
            }
        }

        private void NavigationService_Navigated(object sender, NavigationEventArgs e)
        {
            // Arriving at this page, for example by Back or Forward: hide the banner, resync the
            // sidebar and rebuild the tasks from the other pages' current state.
            if (e.Content is CommitPage)
            {
                Window1 mainWindow = Application.Current.MainWindow as Window1;
                Grid isDirtyMessageGrid = mainWindow.Template.FindName("IsDirtyMessageGrid", mainWindow) as Grid;
                if (null != isDirtyMessageGrid)
                {
                    isDirtyMessageGrid.Visibility = Visibility.Hidden;
                }

                object lbObj = mainWindow.Template.FindName("lbPages", mainWindow);
                ListBox lb = lbObj as ListBox;
                // If the sidebar's selection points at some other page while this page is the
                // current content, the selection is moved to this page's wrapper so the list
                // matches what is shown.
                if (null != lb && null != lb.SelectedItem && ((PageWrapper)lb.SelectedItem).Page != this.NavigationService.Content)
                {
                    lb.SelectedItem = this.PageWrapper;
                }

                this.RefreshTasks();
            }
            else
            {
                // Leaving for another page: show the banner again if changes are still unapplied.
                Window1 w = e.Navigator as Window1;
                if (true == w.IsDirty)
                {
                    Grid isDirtyMessageGrid = w.Template.FindName("IsDirtyMessageGrid", w) as Grid;
                    if (null != isDirtyMessageGrid)
                    {
                        isDirtyMessageGrid.Visibility = Visibility.Visible;
                    }
                }
                if (null != w)
                {
                    // BackStack lists journal entries with the most recent first. If that entry is
                    // the one named by the ApplyChanges resource, it is removed, so Back does not
                    // return to this page.
                    System.Collections.IEnumerator backStackEnum = w.BackStack.GetEnumerator();
                    if (null != backStackEnum)
                    {
                        backStackEnum.MoveNext();
                        if (null != backStackEnum.Current)
                        {
                            JournalEntry entry = backStackEnum.Current as JournalEntry;
                            if (null != entry && entry.Name.Equals(Properties.Resources.ApplyChanges))
                            {
                                w.NavigationService.RemoveBackEntry();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the task list from scratch, in the fixed order database, port sharing,
        /// runtimes, security, firewall. Clearing first keeps repeated visits from adding the same
        /// task twice.
        /// </summary>
        private void RefreshTasks()
        {
            // A wait cursor is shown while the pages are queried. The finally block resets it even
            // if a query throws.
            Application.Current.MainWindow.Cursor = Cursors.Wait;

            try
            {
                this.Tasks.Clear();

                Window1 mainWindow = Application.Current.MainWindow as Window1;
                if (null != mainWindow)
                {
                    // Database tasks are skipped entirely when the display mode equals the runtime
                    // display-mode value.
                    if (false == Helpers.DisplayModeOption.Equals(EnglishOnly.DISPLAYMODE_VALUE_RUNTIME))
                    {
                        DatabaseConfigPage databaseConfigPage = mainWindow.GetPageWrapperByType(typeof(DatabaseConfigPage)).Page as DatabaseConfigPage;
                        if (null != databaseConfigPage &&
                             (
                                true == databaseConfigPage.clCreateUse.IsChecked
                                || true == databaseConfigPage.clRemoveDatabase.IsChecked
                             )
                           )
                        {
                            string server = "";
                            string instance = "";
                            string database = "";
                            // Splits the server box at the delimiter. For text 'abcd', then the
                            // delimiter, then 'efg', index is 4, so server is 'abcd' and instance
                            // is 'efg'. With no delimiter, IndexOf returns -1, the whole text
                            // becomes the server and the instance stays empty.
                            int index = databaseConfigPage.tbServer.Text.IndexOf(EnglishOnly.SQL_DELIMITER_CHAR);
                            if (0 <= index)
                            {
                                server = databaseConfigPage.tbServer.Text.Substring(0, index);
                                instance = databaseConfigPage.tbServer.Text.Substring(index + 1);
                            }
                            else
                            {
                                server = databaseConfigPage.tbServer.Text;
                            }
                            database = databaseConfigPage.tbDatabase.Text;

                            // Remove-database is passed as replace-existing. When only Create/Use
                            // is checked, it stays false.
                            bool replaceExistingDatabase = false;
                            if (true == databaseConfigPage.clRemoveDatabase.IsChecked)
                            {
                                replaceExistingDatabase = true;
                            }

                            WFSConfigTaskDatabase task = new WFSConfigTaskDatabase(server, instance, database, replaceExistingDatabase, databaseConfigPage.DoesDatabaseNeedUpgrade);
                            this.Tasks.Add(task);

                            // The message is only display text for the task list; the task itself
                            // gets the values through its constructor.
                            string msg = "Set Server to '{0}', Instance to '{1}', and Database to '{2}'.";
                            msg = string.Format(msg, server, instance, database);
                            if (replaceExistingDatabase)
                            {
                                msg += Environment.NewLine;
                                msg += "Replace the existing database.";
                            }
                            if (true == databaseConfigPage.DoesDatabaseNeedUpgrade)
                            {
                                msg += Environment.NewLine;
                                msg += "Upgrade the database";

                            }
                            task.Message = msg;
                        }
                    }

                    PortSharingConfigPage portSharingConfigPage = mainWindow.GetPageWrapperByType(typeof(PortSharingConfigPage)).Page as PortSharingConfigPage;
                    if (null != portSharingConfigPage &&
                         (
                            true == portSharingConfigPage.clEnablePorts.IsChecked
                         )
                       )
                    {
                        WFSConfigTaskPortSharing task = new WFSConfigTaskPortSharing();
                        this.Tasks.Add(task);

                        task.Message = "Enable NET.tcp port sharing service";
                    }

                    RuntimeConfigPage runtimeConfigPage = mainWindow.GetPageWrapperByType(typeof(RuntimeConfigPage)).Page as RuntimeConfigPage;
                    if (null != runtimeConfigPage)
                    {
                        // One task covers both lists. It is created if either the added or the
                        // removed list is non-empty.
                        if (runtimeConfigPage.AddedRuntimes.Count > 0 || runtimeConfigPage.RemovedRuntimes.Count > 0)
                        {
                            WFSConfigTaskRuntimes task = new WFSConfigTaskRuntimes(runtimeConfigPage.AddedRuntimes, runtimeConfigPage.RemovedRuntimes);
                            this.Tasks.Add(task);

                            string taskMsg = "";

                            // Removals are listed before additions, one service name per line.
                            if (runtimeConfigPage.RemovedRuntimes.Count > 0)
                            {
                                taskMsg += "Runtimes to remove:";
                                taskMsg += Environment.NewLine;
                                foreach (var info in runtimeConfigPage.RemovedRuntimes)
                                {
                                    taskMsg += info.ServiceName + Environment.NewLine;
                                }
                            }

                            if (runtimeConfigPage.AddedRuntimes.Count > 0)
                            {
                                taskMsg += "Runtimes to add:";
                                taskMsg += Environment.NewLine;
                                foreach (var info in runtimeConfigPage.AddedRuntimes)
                                {
                                    taskMsg += info.ServiceName + Environment.NewLine;
                                }
                            }

                            task.Message = taskMsg;
                        }
                    }

                    SecurityConfigPage securityConfigPage = mainWindow.GetPageWrapperByType(typeof(SecurityConfigPage)).Page as SecurityConfigPage;
                    ADSecurityConfigPage adSecurityConfigPage = mainWindow.GetPageWrapperByType(typeof(ADSecurityConfigPage)).Page as ADSecurityConfigPage;
                    ADHelperServiceConfig adHelperServiceConfig = mainWindow.GetPageWrapperByType(typeof(ADHelperServiceConfig)).Page as ADHelperServiceConfig;

                    if (null != securityConfigPage)
                    {
                        // Pages that have never been shown may not hold the current settings yet,
                        // so they are refreshed before their state is read.
                        if(!securityConfigPage.IsLoaded)
                        {
                            securityConfigPage.Refresh();
                        }

                        Helpers.DoesADHelperServiceExist();

                        // File store chosen: a parameterless security task is added, and only when
                        // the security page has unsaved changes. The AD pages are then not
                        // consulted.
                        if (true == securityConfigPage.clStoreInFile.IsChecked)
                        {
                            if (true == securityConfigPage.IsDirty)
                            {
                                WFSConfigTaskSecurity task = new WFSConfigTaskSecurity();
                                this.Tasks.Add(task);

                                task.Message = "Set security role store to local XML file.";
                            }
                        }
                        else
                        {
                            if (null != adSecurityConfigPage
                            && null != adHelperServiceConfig)
                            {
                                if (false == adSecurityConfigPage.IsLoaded)
                                {
                                    adSecurityConfigPage.Refresh();
                                }
                                if (false == adHelperServiceConfig.IsLoaded)
                                {
                                    adHelperServiceConfig.Refresh();
                                }

                                // Taken together, the checks below request a task when the AD page
                                // is dirty and either Recreate is checked or the selected store is
                                // not the same as the current one, or when any helper-service
                                // credential, cache or interval setting changed.
                                bool performSettingsSecurity = false;

                                if (true == adSecurityConfigPage.IsDirty)
                                {
                                    if (true == adSecurityConfigPage.clRecreate.IsChecked)
                                    {
                                        performSettingsSecurity = true;
                                    }
                                    else if (true == adSecurityConfigPage.clUseCreate.IsChecked
                                    && false == adSecurityConfigPage.IsSelectedStoreSameAsCurrent)
                                    {
                                        performSettingsSecurity = true;
                                    }
                                }
                         
                                if (true == adSecurityConfigPage.IsDirty
                                && true != adSecurityConfigPage.IsSelectedStoreSameAsCurrent)
                                {
                                    performSettingsSecurity = true;
                                }

                                if (true == adHelperServiceConfig.IsCredDirty
                                || true == adHelperServiceConfig.IsUseLocalCacheDirty
                                || true == adHelperServiceConfig.IsLocalCacheRefreshIntervalDirty)
                                {
                                    performSettingsSecurity = true;
                                }

                                if (performSettingsSecurity)
                                {
                                    string desiredStoreLocation = adSecurityConfigPage.DesiredStoreLocation;
                                    // The checkbox and property values are turned into plain
                                    // bools, so an unset or null state counts as false.
                                    bool useCreate = false;
                                    if (true == adSecurityConfigPage.clUseCreate.IsChecked)
                                    {
                                        useCreate = true;
                                    }
                                    bool reCreate = false;
                                    if (true == adSecurityConfigPage.clRecreate.IsChecked)
                                    {
                                        reCreate = true;
                                    }
                                    bool doesStoreExist = false;
                                    if (true == adSecurityConfigPage.DoesSelectedStoreExist)
                                    {
                                        doesStoreExist = true;
                                    }
                                    bool isStoreSame = false;
                                    if (true == adSecurityConfigPage.IsSelectedStoreSameAsCurrent)
                                    {
                                        isStoreSame = true;
                                    }
                                    string username = adHelperServiceConfig.Username;
                                    string password = adHelperServiceConfig.Password;
                                    bool useLocalCache = false;
                                    if (true == adHelperServiceConfig.cbUseLocalCache.IsChecked)
                                    {
                                        useLocalCache = true;
                                    }
                                    // If the interval text does not parse as an integer, the
                                    // exception is swallowed and the task receives 0.
                                    int refreshCache = 0;
                                    try
                                    {
                                        refreshCache = Int32.Parse(adHelperServiceConfig.tbRefreshInterval.Text);
                                    }
                                    catch
                                    {
                                    }

                                    // The three dirty flags go to the task, so it can tell which
                                    // helper-service settings to apply. AreCredsValid == true
                                    // turns a null or false value into false.
                                    WFSConfigTaskSecurity task = new WFSConfigTaskSecurity(
                                        desiredStoreLocation
                                        , useCreate
                                        , reCreate
                                        , doesStoreExist
                                        , isStoreSame
                                        , username
                                        , password
                                        , useLocalCache
                                        , refreshCache
                                        , adHelperServiceConfig.IsCredDirty
                                        , adHelperServiceConfig.IsUseLocalCacheDirty
                                        , adHelperServiceConfig.IsLocalCacheRefreshIntervalDirty
                                        , adHelperServiceConfig.AreCredsValid == true );
                                    this.Tasks.Add(task);

                                    string taskMsg = "";
                                    taskMsg += "Desired role store location - " + desiredStoreLocation  + Environment.NewLine;

                                    // The user name appears only when it changed and was
                                    // validated. The password goes to the task but never into the
                                    // message.
                                    if (true == adHelperServiceConfig.IsCredDirty && true == adHelperServiceConfig.AreCredsValid)
                                    {
                                        taskMsg += "AD helper service user account - " + username + "." + Environment.NewLine;
                                    }

                                    if (true == adHelperServiceConfig.IsUseLocalCacheDirty)
                                    {
                                        if (true == useLocalCache)
                                        {
                                            taskMsg += "AD helper service - use local cache" + Environment.NewLine;
                                        }
                                        else
                                        {
                                            taskMsg += "AD helper service - do not use local cache." + Environment.NewLine;
                                        }
                                    }

                                    if (true == adHelperServiceConfig.IsLocalCacheRefreshIntervalDirty)
                                    {
                                        taskMsg += "AD helper service - set local cache interval to " + refreshCache.ToString() + "." + Environment.NewLine;
                                    }

                                    task.Message = taskMsg;
                                }
                            }
                        }
                    }

                    FirewallConfigPage firewallConfigPage = mainWindow.GetPageWrapperByType(typeof(FirewallConfigPage)).Page as FirewallConfigPage;
                    if (null != firewallConfigPage)
                    {
                        if (true == firewallConfigPage.clOpenFirewallPort.IsChecked)
                        {
                            // IsChecked is always true at this point, so the task is built with
                            // true.
                            WFSConfigTaskFirewall task = new WFSConfigTaskFirewall(firewallConfigPage.clOpenFirewallPort.IsChecked);
                            this.Tasks.Add(task);

                            task.Message = "Open firewall port 8010.";
                        }
                    }
                }

                // Selecting the first entry shows its details as soon as the list is non-empty.
                // TasksExist drives what the page shows for an empty list.
                if (this.Tasks.Count > 0)
                {
                    this.TasksExist = true;
                    this.TaskListView.SelectedIndex = 0;
                }
                else
                {
                    this.TasksExist = false;
                }

                // Newly built tasks are assumed to start as Pending. If any does, the completed
                // flag turns false.
                SetAreTasksCompleted();
            }
            finally
            {
                Application.Current.MainWindow.Cursor = null;
            }
        }

        /// <summary>
        /// Tasks count as completed when none is Pending or Running. Any other status counts as
        /// done. An empty list counts as completed.
        /// </summary>
        private void SetAreTasksCompleted()
        {
            bool taskStillWorking = false;
            foreach (WFSConfigTaskBase task in this.Tasks)
            {
                if (WFSConfigTaskBase.Status.Pending == task.TaskStatus
                || WFSConfigTaskBase.Status.Running == task.TaskStatus)
                {
                    taskStillWorking = true;
                    break;
                }
            }

            if (taskStillWorking)
            {
                AreTasksCompleted = false;
            }
            else
            {
                AreTasksCompleted = true;
            }
        }

        /// <summary>
        /// Uses the same Pending-or-Running test as SetAreTasksCompleted but stores the opposite
        /// meaning. The completion handler calls it after each worker finishes to decide whether
        /// the run is over.
        /// </summary>
        private void SetAreTasksExecuting()
        {
            bool taskStillWorking = false;
            foreach (WFSConfigTaskBase task in this.Tasks)
            {
                if (WFSConfigTaskBase.Status.Pending == task.TaskStatus
                || WFSConfigTaskBase.Status.Running == task.TaskStatus)
                {
                    taskStillWorking = true;
                    break;
                }
            }

            if (taskStillWorking)
            {
                AreTasksExecuting = true;
            }
            else
            {
                AreTasksExecuting = false;
            }
        }

        private void ExecuteTasks()
        {
            Window1 mainWindow = Application.Current.MainWindow as Window1;
            // Clearing IsDirty first disables Apply, through ApplyCommandCanExecute, so a second
            // click cannot start the tasks again.
            mainWindow.IsDirty = false;
            foreach (PageWrapper pageWrapper in mainWindow.Pages)
            {
                // Every page is disabled during the run, so no settings can be changed or
                // navigated to while tasks apply them.
                pageWrapper.IsEnabled = false;
            }

            this.Cursor = Cursors.Wait;

            // Set before any worker starts, so Apply's CanExecute already sees a run in progress.
            AreTasksExecuting = true;
            foreach (WFSConfigTaskBase task in this.Tasks)
            {
                try
                {
                    System.ComponentModel.BackgroundWorker backgroundWorker;
                    backgroundWorker = new System.ComponentModel.BackgroundWorker();
                    backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                    // Each task gets its own worker and is passed as the argument. The handlers
                    // are the same for all workers, and the shared lock keeps their Execute calls
                    // one at a time.
                    backgroundWorker.RunWorkerAsync(task);
                }
                catch
                {
                }
            }

        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread. The lock makes later workers wait here until the earlier
            // task's Execute returns.
            lock (this.extLock)
            {
                WFSConfigTaskBase task = e.Argument as WFSConfigTaskBase;
                // The task is stored as the result before Execute, so the completion handler can
                // see which kind of task finished and refresh the matching page.
                e.Result = task;
                if (null != task)
                {
                    task.Execute();
                }
            }

        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This handler runs on the UI thread because the workers were started from it, so it
            // can change dependency properties and pages. Each worker calls it once. Pages are
            // enabled again and the cursor is restored only after the last task has left the
            // Pending and Running states.
            this.SetAreTasksExecuting();
            if (false == this.AreTasksExecuting)
            {
                Window1 mainWindow = Application.Current.MainWindow as Window1;
                foreach (PageWrapper pageWrapper in mainWindow.Pages)
                {
                    pageWrapper.IsEnabled = true;
                }

                this.Cursor = null;
            }
            SetAreTasksCompleted();
            // When Execute throws, the exception is in e.Error, and reading e.Result would throw.
            // So the page refreshes below are skipped for failed tasks, but the flags above are
            // still updated.
            if (null != e.Error)
            {
                return;
            }
            // Each task type refreshes only the page whose settings it changed, so that page shows
            // the applied state.
            if (e.Result is WFSConfigTaskDatabase)
            {
                Window1 mainWindow = Application.Current.MainWindow as Window1;
                if (null != mainWindow)
                {
                    DatabaseConfigPage databaseConfigPage = mainWindow.GetPageWrapperByType(typeof(DatabaseConfigPage)).Page as DatabaseConfigPage;
                    if (null != databaseConfigPage)
                    {
                        databaseConfigPage.Refresh();
                    }
                }
            }

            if (e.Result is WFSConfigTaskPortSharing)
            {
                Window1 mainWindow = Application.Current.MainWindow as Window1;
                if (null != mainWindow)
                {
                    PortSharingConfigPage portSharingConfigPage = mainWindow.GetPageWrapperByType(typeof(PortSharingConfigPage)).Page as PortSharingConfigPage;
                    if (null != portSharingConfigPage)
                    {
                        portSharingConfigPage.Refresh();
                    }
                }
            }

            if (e.Result is WFSConfigTaskRuntimes)
            {
                Window1 mainWindow = Application.Current.MainWindow as Window1;
                if (null != mainWindow)
                {
                    RuntimeConfigPage runtimeConfigPage = mainWindow.GetPageWrapperByType(typeof(RuntimeConfigPage)).Page as RuntimeConfigPage;
                    if (null != runtimeConfigPage)
                    {
                        runtimeConfigPage.Refresh();
                    }
                }
            }

            if (e.Result is WFSConfigTaskSecurity)
            {
                Window1 mainWindow = Application.Current.MainWindow as Window1;
                if (null != mainWindow)
                {
                    SecurityConfigPage securityConfigPage = mainWindow.GetPageWrapperByType(typeof(SecurityConfigPage)).Page as SecurityConfigPage;
                    ADSecurityConfigPage adSecurityConfigPage = mainWindow.GetPageWrapperByType(typeof(ADSecurityConfigPage)).Page as ADSecurityConfigPage;
                    ADHelperServiceConfig adHelperServiceConfig = mainWindow.GetPageWrapperByType(typeof(ADHelperServiceConfig)).Page as ADHelperServiceConfig;
       
                    if (null != securityConfigPage)
                    {
                        securityConfigPage.Refresh();
                    }
                    // After a security change, the AD pages are refreshed and then disabled in the
                    // page list if the AD helper service is not installed. They stay disabled even
                    // though the run's end re-enabled every page.
                    bool adHelperServiceExists = Helpers.DoesADHelperServiceExist();
                    if (null != adSecurityConfigPage)
                    {
                        adSecurityConfigPage.Refresh();
                        if (!adHelperServiceExists)
                        {
                            adSecurityConfigPage.PageWrapper.IsEnabled = false;
                        }
                    }
                    if (null != adHelperServiceConfig)
                    {
                        adHelperServiceConfig.Refresh();
                        if (!adHelperServiceExists)
                        {
                            adHelperServiceConfig.PageWrapper.IsEnabled = false;
                        }
                    } 
                }
            }

            if (e.Result is WFSConfigTaskFirewall)
            {
                Window1 mainWindow = Application.Current.MainWindow as Window1;
                if (null != mainWindow)
                {
                    FirewallConfigPage firewallConfigPage = mainWindow.GetPageWrapperByType(typeof(FirewallConfigPage)).Page as FirewallConfigPage;
                    if (null != firewallConfigPage)
                    {
                        firewallConfigPage.Refresh();
                    }
                }
            }
        }
    }
}
