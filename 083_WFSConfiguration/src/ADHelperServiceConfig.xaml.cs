/*
 * Loads the stored settings for the AD helper service into a wizard page, lets the user type and
 * check a service account, and lets them edit whether a local cache is used and how often it
 * refreshes. Refresh fills the controls while isRefreshing is set, so the change handlers and
 * dirty setters ignore the edits it makes itself. Check Account rewrites the typed name into
 * domain, delimiter, user form, then tries a logon and an Administrators role check. Only on
 * success does it set AreCredsValid to true, and that is the only thing that enables the Next
 * command. Navigation handlers keep the main window's page list in step with this page and run a
 * deferred refresh when one is requested.
 */
using System;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Obrotro.WorkflowStudio.WFSResources;
using Obrotro.WorkflowStudio.Helpers;
namespace WFSConfiguration
{
    /// <summary>
    /// Interaction logic for ADHelperServiceConfig.xaml
    /// </summary>
    public partial class ADHelperServiceConfig : Page
    {
        /// <summary>
        /// Links this page to its entry in the main window's page list; Page_Loaded and
        /// NavigateToNextPage dereference it, so it must be set before the page loads.
        /// </summary>
        private PageWrapper pageWrapper;

        /// <summary>
        /// These are dependency properties so that bindings on this page see changes, since its
        /// DataContext is the page itself.
        /// </summary>
        public static readonly DependencyProperty StoreLocationProperty = DependencyProperty.Register("StoreLocation", typeof(string), typeof(ADHelperServiceConfig));
        /// <summary>
        /// Three-state: null after a refresh, false during a check or after a failed one, and true
        /// only after a successful check.
        /// </summary>
        public static readonly DependencyProperty AreCredsValidProperty = DependencyProperty.Register("AreCredsValid", typeof(bool?), typeof(ADHelperServiceConfig));

        /// <summary>
        /// Holds the name from the last check, rewritten to domain, delimiter, user form even when
        /// the check then fails.
        /// </summary>
        private string username;
        private bool refreshOnNavigate = false;
        private bool isLoaded = false;
        private bool isCredDirty = false;
        private bool isUseLocalCacheDirty = false;
        private bool isLocalCacheRefreshIntervalDirty = false;
        /// <summary>
        /// Set only after a successful account check; Refresh clears it.
        /// </summary>
        private string password;
        /// <summary>
        /// True only inside Refresh; the dirty setters and change handlers skip their work while it
        /// is set, so values loaded from storage are not reported as user edits.
        /// </summary>
        private bool isRefreshing = false;

        #region Commands

        /// <summary>
        /// Enabled only when AreCredsValid is true; see NextCommandCanExecute.
        /// </summary>
        public static RoutedUICommand NextCommand = new RoutedUICommand("Next", "NextCommand", typeof(ADHelperServiceConfig));
        public static RoutedUICommand CheckAccountCommand = new RoutedUICommand("CheckAccount", "CheckAccountCommand", typeof(ADHelperServiceConfig));

        #endregion

        #region Accessors
        public PageWrapper PageWrapper
        {
            get { return pageWrapper; }
            set { pageWrapper = value; }
        }

        public string StoreLocation
        {
            get { return GetValue(StoreLocationProperty) as string; }
            set { SetValue(StoreLocationProperty, value); }
        }

        public bool? AreCredsValid
        {
            get { return (bool?)GetValue(AreCredsValidProperty); }
            set { SetValue(AreCredsValidProperty, value); }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public bool RefreshOnNavigate
        {
            get { return refreshOnNavigate; }
            set { refreshOnNavigate = value; }
        }

        public bool IsCredDirty
        {
            get { return isCredDirty; }
            set
            {
                // Every write is dropped while a refresh runs, including false; setting true also
                // flags the main window as having unsaved changes, and setting false never clears
                // that window flag.
                if (!isRefreshing)
                {
                    isCredDirty = value;
                    if (value)
                    {
                        ((Window1)Application.Current.MainWindow).IsDirty = true;
                    }
                }
            }
        }

        public bool IsUseLocalCacheDirty
        {
            get { return isUseLocalCacheDirty; }
            set
            {
                // Same rule as IsCredDirty: ignored during a refresh, and true also marks the main
                // window dirty.
                if (!isRefreshing)
                {
                    isUseLocalCacheDirty = value;
                    if (value)
                    {
                        ((Window1)Application.Current.MainWindow).IsDirty = true;
                    }
                }
            }
        }

        public bool IsLocalCacheRefreshIntervalDirty
        {
            get { return isLocalCacheRefreshIntervalDirty; }
            set
            {
                // Same rule as IsCredDirty: ignored during a refresh, and true also marks the main
                // window dirty.
                if (!isRefreshing)
                {
                    isLocalCacheRefreshIntervalDirty = value;
                    if (value)
                    {
                        ((Window1)Application.Current.MainWindow).IsDirty = true;
                    }
                }
            }
        }

        public bool IsLoaded
        {
            get { return isLoaded; }
        }

        #endregion //Accessors
        #region Construction
        public ADHelperServiceConfig()
        {
            InitializeComponent();
            // Lets the XAML bind to this page's own properties, such as StoreLocation and
            // AreCredsValid.
            this.DataContext = this;
        }
        #endregion //Construction

        // Begin Command Handlers

        #region Page.Loaded Handler
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The guard lets only the first load refresh and subscribe, so the navigation handlers
            // are attached once per page instance.
            if (!isLoaded)
            {
                Refresh();

                NavigationService.Navigating += NavigationService_Navigating;
                NavigationService.Navigated += NavigationService_Navigated;

                isLoaded = true;

                this.PageWrapper.HasBeenNavigatedTo = true;
            }
        }

        #endregion // Page.Loaded Handler

        #region NavigationService.Navigated Handler

        private void NavigationService_Navigated(object sender, NavigationEventArgs e)
        {
            // Runs for every navigation of the shared NavigationService; it acts only when this
            // page type is the new content and the list box selects a different page, then selects
            // this page's wrapper so the list matches the frame.
            if (e.Content is ADHelperServiceConfig)
            {
                Window1 window = Application.Current.MainWindow as Window1;
                object lb = window.Template.FindName("lbPages", window);
                ListBox listBox = lb as ListBox;

                if ((listBox != null) && (((PageWrapper)listBox.SelectedItem).Page != NavigationService.Content))
                {
                    listBox.SelectedItem = PageWrapper;
                }
            }
        }

        #endregion // NavigationService.Navigated Handler

        #region NavigationService.Navigating Handler

        private void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Content is ADHelperServiceConfig)
            {
                // When RefreshOnNavigate has been set, the next navigation to this page type
                // reloads the stored settings once, then clears the flag so later visits keep the
                // user's edits.
                if (RefreshOnNavigate)
                {
                    Refresh();
                    RefreshOnNavigate = false;
                }
            }
        }

        #endregion //NavigationService.Navigating Handler

        #region Next Command
        private void NextCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            bool? areCredsValid = AreCredsValid;
            // A bool? compared with true is false for both null and false, so Next stays disabled
            // until a check succeeds.
            if (areCredsValid == true)  // NOTE: this is a special case due to the nullable type
            {
                e.CanExecute = true;
            }
        }

        private void NextCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            NavigateToNextPage();
        }

        #endregion //Next Command

        #region CheckAccount Command
        private void CheckAccountCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CheckAccountCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Cursor = Cursors.Wait;

            // Starts as false, so every early return below leaves Next disabled, while the finally
            // block still restores the cursor.
            this.AreCredsValid = false;

            try
            {
                Username = tbUsername.Text;

                // With delimiter D and machine HOST, '.Dsvc' becomes 'HOSTDsvc'; Substring(1)
                // drops only the period.
                if (Username.StartsWith(EnglishOnly.PERIOD_CHAR + EnglishOnly.USERNAME_DELIMITER_CHAR,
                    StringComparison.Ordinal))
                {
                    Username = Environment.MachineName + Username.Substring(1);
                }
                // A name starting with the LOCALHOST prefix in any case, followed by D, also
                // becomes HOST followed by the rest.
                if (Username.StartsWith(EnglishOnly.LOCALHOST + EnglishOnly.USERNAME_DELIMITER_CHAR,
                    StringComparison.OrdinalIgnoreCase))
                {
                    Username = Environment.MachineName + Username.Substring(EnglishOnly.LOCALHOST.Length);
                }
                // A name that starts with D gets the machine name in front, so 'Dsvc' becomes
                // 'HOSTDsvc'.
                if (Username.StartsWith(EnglishOnly.USERNAME_DELIMITER_CHAR, StringComparison.Ordinal))
                {
                    Username = Environment.MachineName + Username;
                }

                int indexPos = Username.IndexOf(EnglishOnly.USERNAME_DELIMITER_CHAR);
                string username, domain;

                // A delimiter after the first character splits the domain from the user, and only
                // the first delimiter splits, so any later ones stay in the user part; a bare name
                // such as 'svc' is taken as an account on this machine.
                if (indexPos > 0)
                {
                    domain = Username.Substring(0, indexPos);
                    username = Username.Substring(indexPos + 1);
                }
                else
                {
                    username = Username;
                    domain = Environment.MachineName;
                }

                // The check then works on the canonical form, e.g. 'svc' ends as 'HOSTDsvc'.
                Username = domain + EnglishOnly.USERNAME_DELIMITER_CHAR + username;

                IntPtr handle = IntPtr.Zero;


                // The first attempt uses the Impersonator logon with the arguments shown; a
                // principal that is not an administrator ends the check with AreCredsValid left
                // false.
                if (Obrotro.WorkflowStudio.Helpers.Impersonator.LogonUser(username, domain, tbPassword.Password, 3, 0, out handle))
                {
                    WindowsPrincipal multi = new WindowsPrincipal(new WindowsIdentity(handle));
                    if (!multi.IsInRole(WindowsBuiltInRole.Administrator))
                    {
                        return;
                    }
                }
                else
                {
                    try
                    {
                        // Fallback when that logon fails. A null principal or identity, a
                        // non-administrator, or any exception from the helper ends the check with
                        // AreCredsValid false, and no message is shown on these paths.
                        WindowsPrincipal digi = SSPIHelper.LogonUser(username, domain, tbPassword.Password);
                        if (digi != null && digi.Identity != null)
                        {
                            if (!digi.IsInRole(WindowsBuiltInRole.Administrator))
                            {
                                return;
                            }
                        }    
                        else
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                

                // The handle is non-zero only when the first logon succeeded; it is closed once
                // the role check has passed.
                if (handle != IntPtr.Zero)
                {
                    Obrotro.WorkflowStudio.Helpers.Impersonator.CloseHandle(handle);
                }

                // The check succeeds only here: Next becomes enabled, the typed password is kept,
                // and the credentials are marked dirty, which also marks the main window dirty.
                AreCredsValid = true;
                Password = tbPassword.Password;
                IsCredDirty = true;
            }
            catch (Exception ex)
            {
                // Exceptions from outside the fallback's own try, such as the first logon or its
                // role check, arrive here and are shown with the exception text after a blank
                // line.
                string message = string.Format(
                    "Failed to validate username and password.{0}{0}{1}",
                    Environment.NewLine,
                    ex.Message);

                MessageBox.Show(
                    message,
                    WFSConfiguration.Properties.Resources.ERR_WFRUNTIMECONFIG_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            finally
            {
                Cursor = null;
            }
        }

        #endregion //CheckAccount Command
        #region tbUsername Event Handlers
        private void tbUsername_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        #endregion //tbUsername Event Handlers

        // End Command Handlers

        #region tbPassword Event Handlers
        private void tbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }
        #endregion //tbPassword Event Handlers

        #region cbUseLocalCache Event Handler
        private void cbUseLocalCache_Click(object sender, RoutedEventArgs e)
        {
            if (!isRefreshing)
            {
                IsUseLocalCacheDirty = true;
            }
        }
        #endregion //cbUseLocalCache Event Handler

        #region tbRefreshInterval Event Handler
        private void tbRefreshInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting tbRefreshInterval.Text in Refresh raises TextChanged; this guard keeps that
            // load from counting as a user edit.
            if (!isRefreshing)
            {
                IsLocalCacheRefreshIntervalDirty = true;
            }
        }
        #endregion //tbRefreshInterval Event Handler
        #region Private methods

        #region NavigateToNextPage
        private void NavigateToNextPage()
        {
            // Selects the next wrapper in the main window's page list before navigating, to keep
            // the list in step; NextPageWrapper must not be null, or the navigation line throws.
            Window1 window = Application.Current.MainWindow as Window1;
            if (window != null)
            {
                object lb = window.Template.FindName("lbPages", window);
                ListBox listBox = lb as ListBox;

                if (listBox != null)
                {
                    listBox.SelectedItem = this.PageWrapper.NextPageWrapper;
                }
            }

            NavigationService.Navigate(this.PageWrapper.NextPageWrapper.Page);
        }
        #endregion // NavigateToNextPage

        #endregion //Private methods

        #region Public methods
        #region Refresh
        public void Refresh()
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;

            try
            {
                // Set before any control is touched, so every handler and dirty setter triggered
                // below ignores the changes.
                isRefreshing = true;
                username = "";
                password = "";
                AreCredsValid = null;
                IsCredDirty = false;
                IsUseLocalCacheDirty = false;
                IsLocalCacheRefreshIntervalDirty = false;

                StoreLocation = Helpers.GetRoleStoreLocation();
                int refreshInterval = Helpers.GetADHelperServiceCacheRefreshInterval();

                // A positive value, e.g. 30, turns the cache on and shows '30'. A value of -1
                // turns it on with 15 and marks both cache flags and the window dirty, so that
                // default counts as a pending change. Zero or any other negative value turns the
                // cache off and empties the box.
                if (refreshInterval > 0)
                {
                    cbUseLocalCache.IsChecked = true;
                    tbRefreshInterval.Text = refreshInterval.ToString();
                }
                else if (refreshInterval == -1)
                {
                    cbUseLocalCache.IsChecked = true;
                    tbRefreshInterval.Text = "15";

                    // Assigned to the fields directly, because the property setters drop writes
                    // while isRefreshing is true.
                    isUseLocalCacheDirty = true;
                    isLocalCacheRefreshIntervalDirty = true;
                    ((Window1)Application.Current.MainWindow).IsDirty = true;
                }
                else
                {
                    cbUseLocalCache.IsChecked = false;
                    tbRefreshInterval.Text = "";
                }

                tbUsername.Text = Helpers.GetADHelperServiceAccountName();
                // When an account name is stored, a fixed string fills the password box so it is
                // not blank; the stored password itself is not read here.
                if (!string.IsNullOrEmpty(tbUsername.Text))
                {
                    tbPassword.Password = "12345678";
                }

                // Ends as null, so Next stays disabled until the account is checked again.
                AreCredsValid = null;
            }
            finally
            {
                // Cleared in finally, so an exception from a helper call cannot leave dirty
                // tracking switched off.
                isRefreshing = false;
                Application.Current.MainWindow.Cursor = null;
            }
        }
        #endregion // Refresh

        #endregion //Public methods
    }
}
