/*
 * Lets the user enter a database server, a SQL Server instance and a database name, test them, and
 * then choose to create, use or remove that database. The page is its own data context, so its
 * dependency properties feed the XAML bindings. The four nullable flags stay null until a test
 * runs, and both text-change handlers put them back to null, which keeps CreateUseCommand disabled
 * until the user tests again. TestCommandExecute fills the flags in order, and each check runs
 * only when the one before it returned true. Refresh loads the names from the local configuration
 * on first load, and again on navigation when RefreshOnNavigate is set.
 */
namespace WFSConfiguration
{
    using System;
    using System.Data.SqlClient;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Navigation;
    
    /// <summary>
    /// Partially implements page that allows configuration of the DB
    /// </summary>
    public partial class DatabaseConfigPage
    {
        #region Dependency Properties
        /// <summary>
        /// Text for the create/use link. Refresh sets it to the create text, and a test switches it
        /// to the use or upgrade text when the database is found.
        /// </summary>
        public static readonly DependencyProperty CreateUseLinkTextProperty =
            DependencyProperty.Register(
                "CreateUseLinkText",
                typeof(string),
                typeof(DatabaseConfigPage));

        /// <summary>
        /// Result of the last ping of the machine. Null means it has not been tested since the last
        /// refresh or text change.
        /// </summary>
        public static readonly DependencyProperty DoesServerExistProperty =
            DependencyProperty.Register(
                "DoesServerExist",
                typeof(bool?),
                typeof(DatabaseConfigPage));

        /// <summary>
        /// Result of the instance check. It can only be true when the ping also returned true.
        /// </summary>
        public static readonly DependencyProperty DoesSQLServerInstanceExistProperty =
            DependencyProperty.Register(
                "DoesSQLServerInstanceExist",
                typeof(bool?),
                typeof(DatabaseConfigPage));

        /// <summary>
        /// Result of the database lookup. A true value is what enables RemoveCommand.
        /// </summary>
        public static readonly DependencyProperty DoesDatabaseExistProperty =
            DependencyProperty.Register(
                "DoesDatabaseExist",
                typeof(bool?),
                typeof(DatabaseConfigPage));

        /// <summary>
        /// Upgrade flag. Refresh sets it to false rather than null, and a test sets it to false
        /// whenever the database was not found.
        /// </summary>
        public static readonly DependencyProperty DoesDatabaseNeedUpgradeProperty =
            DependencyProperty.Register(
                "DoesDatabaseNeedUpgrade",
                typeof(bool?),
                typeof(DatabaseConfigPage));
        #endregion

        #region RoutedCommands
        /// <summary>
        /// RoutedCommand for creating or using the database
        /// </summary>
        public static RoutedUICommand CreateUseCommand = 
            new RoutedUICommand("CreateUse", "CreateUseCommand", typeof(DatabaseConfigPage));

        /// <summary>
        /// RoutedCommand for removing the database
        /// </summary>
        public static RoutedUICommand RemoveCommand =
            new RoutedUICommand("RemoveUse", "RemoveCommand", typeof(DatabaseConfigPage));

        /// <summary>
        /// RoutedCommand for testing the database
        /// </summary>
        public static RoutedUICommand TestCommand =
            new RoutedUICommand("TestUse", "TestCommand", typeof(DatabaseConfigPage));

        #endregion

        #region Fields

        /// <summary>
        /// Links this page to its entry in the window's page list. Page_Loaded,
        /// NavigationService_Navigated and NavigateToNextPage all read it, so it must be set before
        /// the page loads.
        /// </summary>
        private PageWrapper pageWrapper;
        private bool isDirty;

        /// <summary>
        /// When set, the next navigation to this page reloads it. NavigationService_Navigating
        /// clears it after one refresh.
        /// </summary>
        private bool refreshOnNavigate;
        /// <summary>
        /// Marks that Page_Loaded has done its one-time setup. It also backs the IsLoaded property.
        /// </summary>
        private bool isLoaded;

        private bool isRefreshing;

        #endregion

        #region Constructor
        public DatabaseConfigPage()
        {
            InitializeComponent();
            // Makes the page its own data context, so XAML bindings resolve against the dependency
            // properties declared here.
            this.DataContext = this;
        }

        #endregion

        #region Properties

        public PageWrapper PageWrapper
        {
            get { return pageWrapper; }
            set { pageWrapper = value; }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // Only a true value is passed on to the main window. Setting false, as Refresh
                // does, clears the page flag but leaves the window's flag as it was.
                isDirty = value;
                // Propagate the dirty flag to the window
                if (isDirty)
                {
                    Window1 applicationWindow = Application.Current.MainWindow as Window1;
                    applicationWindow.IsDirty = true;
                }
            }
        }

        public string CreateUseLinkText
        {
            get
            {
                return GetValue(CreateUseLinkTextProperty) as string;
            }
            set
            {
                SetValue(CreateUseLinkTextProperty, value);
            }
        }

        public bool? DoesServerExist
        {
            get
            {
                return ((bool?)GetValue(DoesServerExistProperty));
            }
            set
            {
                SetValue(DoesServerExistProperty, value);
            }
        }

        public bool? DoesSQLServerInstanceExist
        {
            get
            {
                return ((bool?)GetValue(DoesSQLServerInstanceExistProperty));
            }
            set
            {
                SetValue(DoesSQLServerInstanceExistProperty, value);
            }
        }

        public bool? DoesDatabaseExist
        {
            get
            {
                return ((bool?)GetValue(DoesDatabaseExistProperty));
            }
            set
            {
                SetValue(DoesDatabaseExistProperty, value);
            }
        }

        public bool? DoesDatabaseNeedUpgrade
        {
            get
            {
                return ((bool?)GetValue(DoesDatabaseNeedUpgradeProperty));
            }
            set
            {
                SetValue(DoesDatabaseNeedUpgradeProperty, value);
            }
        }

        /// <summary>
        /// Used to determine whether the page should refresh if the user navigates to it.
        /// </summary>
        public bool RefreshOnNavigate
        {
            get { return refreshOnNavigate; }
            set { refreshOnNavigate = value; }
        }

        /// <summary>
        /// Used to determine whether the page has been loaded.
        /// </summary>
        public new bool IsLoaded
        {
            // Hides FrameworkElement.IsLoaded with this page's own flag. The flag becomes true on
            // first load and is never set back to false, even after the page is unloaded.
            get { return isLoaded; }
        }

        #endregion


        #region Command handlers
        private void CreateUseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both the ping and the instance check must have returned true. A null flag after a
            // text change counts as false here, so the user has to rerun the test first.
            if ((DoesServerExist == true) && (DoesSQLServerInstanceExist == true))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void CreateUseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Either action only marks the page as changed. In wizard display mode it also moves
            // on to the next page; the mode comparison ignores case.
            IsDirty = true;

            if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, StringComparison.InvariantCultureIgnoreCase))
            {
                NavigateToNextPage();
            }
        }

        private void RemoveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only a database that the last test found can be removed.
            if ((DoesDatabaseExist == true))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void RemoveCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            IsDirty = true;

            if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, StringComparison.InvariantCultureIgnoreCase))
            {
                NavigateToNextPage();
            }
        }

        private void TestCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Testing needs both a server name and a database name; the instance part is optional.
            if (!string.IsNullOrEmpty(tbDatabase.Text) && !string.IsNullOrEmpty(tbServer.Text))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void TestCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Show the wait cursor while testing
            Window1 applicationWindow = Application.Current.MainWindow as Window1;
            if (applicationWindow != null)
            {
                // The finally block restores the cursor even if one of the checks throws. If the
                // main window is not a Window1, no test runs at all.
                applicationWindow.Cursor = Cursors.Wait;
                try
                {
                    string server = "";
                    string sqlInstance = "";
                    string database = "";
                    // The server box may hold a machine name and an instance joined by
                    // SQL_DELIMITER_CHAR. The text before the first delimiter is the server and
                    // everything after it is the instance. For example, "db01" + delimiter +
                    // "inst" gives server "db01" and instance "inst", while plain "db01" leaves
                    // the instance empty.
                    int instanceDelimiter = tbServer.Text.IndexOf(EnglishOnly.SQL_DELIMITER_CHAR);
                    if (instanceDelimiter >= 0)
                    {
                        server = tbServer.Text.Substring(0, instanceDelimiter);
                        sqlInstance = tbServer.Text.Substring(instanceDelimiter + 1);
                    }
                    else
                    {
                        server = tbServer.Text;
                    }

                    // Convert "." to "localhost"
                    if (server.Equals(".", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only a server part that is exactly "." is replaced, so "." followed by
                        // an instance becomes LOCALHOST with that same instance.
                        server = EnglishOnly.LOCALHOST;
                    }

                    database = tbDatabase.Text;

                    // Check whether there is a machine with the given name.
                    DoesServerExist = Helpers.PingServer(server);
                    // Each stage runs only if the one before it returned true. When a stage fails,
                    // every later flag is set to false, so none of them stays null from an earlier
                    // reset.
                    if (DoesServerExist == true)
                    {
                        // Check whether the SQL Server instance is running 
                        DoesSQLServerInstanceExist = Helpers.IsSQLServerInstanceRunning(server, sqlInstance, 5);
                        if (DoesSQLServerInstanceExist == true)
                        {
                            DoesDatabaseExist = Helpers.DoesDatabaseExist(server, sqlInstance, database, 5);
                            if (DoesDatabaseExist == true)
                            {
                                // A database that exists switches the link from create to use, or
                                // to the upgrade text if the upgrade check returns true.
                                CreateUseLinkText = Properties.Resources.UseDatabase;
                                DoesDatabaseNeedUpgrade = Helpers.DoesDatabaseNeedUpgrade(server, sqlInstance, database);
                                if (DoesDatabaseNeedUpgrade == true)
                                {
                                    CreateUseLinkText = Properties.Resources.CmdLinkTextForDBUpgrade;
                                }
                            }
                            else
                            {
                                // The database was not found on a running instance, so the link
                                // offers to create it and no upgrade applies.
                                CreateUseLinkText = Properties.Resources.CreateDatabase;
                                DoesDatabaseNeedUpgrade = false;
                            }
                        }
                        else
                        {
                            DoesDatabaseExist = false;
                            DoesDatabaseNeedUpgrade = false;
                        }
                    }
                    else 
                    {
                        DoesSQLServerInstanceExist = false;
                        DoesDatabaseExist = false;
                        DoesDatabaseNeedUpgrade = false;
                    }
                }
                finally
                {
                    // Restore the default cursor
                    applicationWindow.Cursor = null;
                }
            }
        }
        #endregion


        #region Event handlers
        /// <summary>
        /// Called when the Page has been loaded.
        /// </summary>
        private void Page_Loaded(
            object sender,
            RoutedEventArgs e)
        {
            // Loaded can fire again each time the page re-enters the visual tree, for example on
            // navigating back. The flag makes the refresh and the event subscriptions happen only
            // once, so the handlers are not attached twice. PageWrapper must already be set when
            // this runs.
            if (!isLoaded)
            {
                Refresh();
                NavigationService.Navigating += NavigationService_Navigating;
                NavigationService.Navigated += NavigationService_Navigated;
                isLoaded = true;
                PageWrapper.HasBeenNavigatedTo = true;
            }
        }

        /// <summary>
        /// Maintains the selected item in the page navigation list
        /// </summary>
        private void NavigationService_Navigated(
            object sender,
            NavigationEventArgs e)
        {
            // Navigated fires for every navigation of this service. Only arrivals at a
            // DatabaseConfigPage re-select this page's entry in the "lbPages" list box from the
            // window template, and only when the selected entry holds a different page.
            if (e.Content is DatabaseConfigPage)
            {
                Window1 applicationWindow = Application.Current.MainWindow as Window1;
                object template = applicationWindow.Template.FindName("lbPages", applicationWindow);
                ListBox listBox = template as ListBox;
                if ((listBox != null) && (((PageWrapper)listBox.SelectedItem).Page != NavigationService.Content))
                {
                    listBox.SelectedItem = this.PageWrapper;
                }
            }
        }

        /// <summary>
        /// Refreshes if there have been changes made elsewhere
        /// </summary>
        private void NavigationService_Navigating(
            object sender,
            NavigatingCancelEventArgs e)
        {
            // The reload runs before the navigation completes, so the page shows the current
            // configuration when it appears. Clearing the flag means one request gives exactly one
            // refresh.
            if ((e.Content is DatabaseConfigPage) && (this.RefreshOnNavigate))
            {
                Refresh();
                this.RefreshOnNavigate = false;
            }
        }

        /// <summary>
        /// Processes changes made to the Server name TextBox within the Page.
        /// </summary>
        private void tbServer_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Require a test if the name changes.
            DoesServerExist = null;
            // Resetting the flags to null disables CreateUseCommand until a new test runs. This
            // also fires when Refresh writes the server text.
            DoesSQLServerInstanceExist = null;
            DoesDatabaseExist = null;
            DoesDatabaseNeedUpgrade = null;
        }

        /// <summary>
        /// Processes changes made to the Database name TextBox within the Page.
        /// </summary>
        private void tbDatabase_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Require a test if the name changes.
            DoesServerExist = null;
            // This is the same reset as for the server box, because a different database name
            // makes the last database and upgrade results stale.
            DoesSQLServerInstanceExist = null;
            DoesDatabaseExist = null;
            DoesDatabaseNeedUpgrade = null;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// This method navigates to the next page in the wizard experience.
        /// </summary>
        private void NavigateToNextPage()
        {
            Window1 applicationWindow = Application.Current.MainWindow as Window1;
            if (applicationWindow != null)
            {
                object template = applicationWindow.Template.FindName("lbPages", applicationWindow);
                ListBox listBox = template as ListBox;
                if (listBox != null)
                {
                    // Selects the next entry in the list before navigating, so the list matches
                    // the page shown. The navigation below runs even without a Window1 or a list
                    // box, so NextPageWrapper must not be null.
                    listBox.SelectedItem = PageWrapper.NextPageWrapper;
                }
            }
            NavigationService.Navigate(PageWrapper.NextPageWrapper.Page);
        }

        /// <summary>
        /// This method is called to refresh the page.
        /// </summary>
        public void Refresh()
        {
            // The wait cursor is set first; the finally block restores it even if reading the
            // configuration throws.
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            isRefreshing = true;
            try
            {
                // Puts the page back into its untested state: the link offers to create, the three
                // existence flags are null, and upgrade is false.
                CreateUseLinkText = WFSConfiguration.Properties.Resources.CreateDatabase;
                DoesServerExist = null;
                DoesDatabaseExist = null;
                DoesDatabaseNeedUpgrade = false;
                DoesSQLServerInstanceExist = null;

                IsDirty = false;
                // Clears both choice controls to null, so no action is selected after a reload.
                clCreateUse.IsChecked = null;
                clRemoveDatabase.IsChecked = null;
                
                System.Configuration.Configuration configuration = WFSDesigner.Globals.LocalConfiguration;
                // Settings come from the "UserSettings/UserAppSettings" section of the local
                // configuration. If that section is missing, the text boxes keep whatever they
                // already held.
                WFSDesignerLibrary.UserInfoConfigurationSection userSection = configuration.GetSection("UserSettings/UserAppSettings") as WFSDesignerLibrary.UserInfoConfigurationSection;
                if (userSection != null)
                {
                    if (!string.IsNullOrEmpty(userSection.DataSource))
                    {
                        // Writing the text boxes fires their TextChanged handlers, which reset the
                        // flags to null again when the text actually changes.
                        tbServer.Text = userSection.DataSource;
                    }
                    else
                    {
                        // The default server text is built as server + delimiter + instance, the
                        // same form that TestCommandExecute splits apart.
                        tbServer.Text = Properties.Resources.DEFAULT_DATABASE_SERVER + EnglishOnly.SQL_DELIMITER_CHAR + Properties.Resources.DEFAULT_DATABASE_INSTANCE;
                    }

                    if (!string.IsNullOrEmpty(userSection.Database))
                    {
                        tbDatabase.Text = userSection.Database;
                    }
                    else
                    {
                        tbDatabase.Text = Properties.Resources.DEFAULT_DATABASE;
                    }
                }
            }
            finally
            {
                isRefreshing = false;
                Application.Current.MainWindow.Cursor = null;
            }
        }
        #endregion

    }
}
