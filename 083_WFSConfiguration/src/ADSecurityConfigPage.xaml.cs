/*
 * Drives a configuration page where the user picks or names an Active Directory role store on a
 * domain controller. Refresh reads the configured store location, works out a domain controller
 * from it or from the default, reloads RoleStores and selects the matching entry or a fallback.
 * SetDoesSelectedStoreExist and SetLinkText then derive the bound flags and the link caption from
 * the combo box state, and they run again on every selection change or key press. The Use/Create
 * and Remove commands only mark the page dirty and, in wizard display mode, move on to the next
 * page. Browse lets the user pick a domain controller through the object picker and reloads the
 * list from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using Obrotro.WorkflowStudio.Helpers;
using System.Runtime.InteropServices;
using System.Globalization;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.Collections.ObjectModel;
using Obrotro.WorkflowStudio.WFSResources;

namespace WFSConfiguration
{
    /// <summary>
    /// Interaction logic for ADSecurityConfigPage.xaml
    /// </summary>
    /// 
    public partial class ADSecurityConfigPage : Page
    {
        public ADSecurityConfigPage()
        {
            InitializeComponent();
            this.DataContext = this;
            // DataContext is the page itself, so XAML bindings reach the dependency properties
            // below. RoleStores is created here once because RefreshRoleStores clears and refills
            // this same instance instead of replacing it.
            RoleStores = new ObservableCollection<ADRoleStore>();
        }
        /// <summary>
        /// Set by the owner before the page loads; Page_Loaded and NavigateToNextPage dereference
        /// it without a null check.
        /// </summary>
        PageWrapper pageWrapper;
        /// <summary>
        /// Set from outside to ask for one Refresh the next time navigation heads to this page;
        /// NavigationService_Navigating clears it after that refresh.
        /// </summary>
        private bool refreshOnNavigate;
        /// <summary>
        /// Guards Page_Loaded so the first Refresh and the navigation event subscriptions happen
        /// once, even though Loaded can fire again when the page is shown again.
        /// </summary>
        private bool isLoaded;
        public PageWrapper PageWrapper
        {
            get { return pageWrapper; }
            set { pageWrapper = value; }
        }

        #region Dependency Properties

        /// <summary>
        /// Path of the configured role store as returned by Helpers.GetRoleStoreLocation. It is
        /// compared case-insensitively with each store's StorePath, and Refresh parses it as a Uri
        /// to get its host.
        /// </summary>
        public static readonly DependencyProperty StoreLocationProperty =
            DependencyProperty.Register("StoreLocation", typeof(string), typeof(ADSecurityConfigPage));

        public string StoreLocation
        {
            set
            {
                SetValue(StoreLocationProperty, value);
            }
            get
            {
                return GetValue(StoreLocationProperty) as string;
            }
        }


        /// <summary>
        /// Stores found on the current domain controller, bound to the combo box list.
        /// </summary>
        public static readonly DependencyProperty RoleStoresProperty =
            DependencyProperty.Register("RoleStores", typeof(ObservableCollection<ADRoleStore>), typeof(ADSecurityConfigPage));

        public ObservableCollection<ADRoleStore> RoleStores
        {
            set
            {
                SetValue(RoleStoresProperty, value);
            }
            get
            {
                return GetValue(RoleStoresProperty) as ObservableCollection<ADRoleStore>;
            }
        }


        /// <summary>
        /// Caption set by SetLinkText, either "Use role store" or "Create role store".
        /// </summary>
        public static readonly DependencyProperty LinkTextProperty =
            DependencyProperty.Register("LinkText", typeof(string), typeof(ADSecurityConfigPage));

        public string LinkText
        {
            set
            {
                SetValue(LinkTextProperty, value);
            }
            get
            {
                return GetValue(LinkTextProperty) as string;
            }
        }

        /// <summary>
        /// Three states: true when the selected list item's path equals StoreLocation, false when
        /// it differs, null when no list item is selected (a typed name, or the start of Refresh).
        /// </summary>
        public static readonly DependencyProperty IsSelectedStoreSameAsCurrentProperty =
            DependencyProperty.Register("IsSelectedStoreSameAsCurrent", typeof(bool?), typeof(ADSecurityConfigPage));

        public bool? IsSelectedStoreSameAsCurrent
        {
            get
            {
                return (bool?)GetValue(IsSelectedStoreSameAsCurrentProperty);
            }
            set
            {
                SetValue(IsSelectedStoreSameAsCurrentProperty, value);
            }
        }

        /// <summary>
        /// True when the selected list item is found in RoleStores, false when it is not or when
        /// only a name was typed, null when neither a selection nor text is present.
        /// </summary>
        public static readonly DependencyProperty DoesSelectedStoreExistProperty =
            DependencyProperty.Register("DoesSelectedStoreExist", typeof(bool?), typeof(ADSecurityConfigPage));

        public bool? DoesSelectedStoreExist
        {
            get
            {
                return (bool?)GetValue(DoesSelectedStoreExistProperty);
            }
            set
            {
                SetValue(DoesSelectedStoreExistProperty, value);
            }
        }

        public bool RefreshOnNavigate
        {
            get { return refreshOnNavigate; }
            set { refreshOnNavigate = value; }
        }

        public bool IsLoaded
        {
            get { return isLoaded; }
        }
        #endregion

        #region Helper properties
        /// <summary>
        /// For an existing store this is the selected item's path. Otherwise a container path is
        /// built from the typed store name, a fixed program-data part and the domain naming
        /// context, and then wrapped as an LDAP path with the server from tbServer or, when that
        /// box is blank, in the local format.
        /// </summary>
        public string DesiredStoreLocation
        {
            get
            {
                string storeLocation;
                if (DoesSelectedStoreExist == true)
                {
                    // DoesSelectedStoreExist is true only when SetDoesSelectedStoreExist found a
                    // selected ADRoleStore, so this cast matches the state from the last time that
                    // flag was computed.
                    storeLocation = ((ADRoleStore)cbRoleStores.SelectedItem).StorePath;
                }
                else
                {
                    string location;
                    location = (string.Format(
                        EnglishOnly.ADSTORE_CONTAINER_PROGDATA_PART_CUSTOM,
                        cbRoleStores.Text
                         )
                         + EnglishOnly.OBROTRO_WFS_PROGDATA_PART
                         + ADHelper.GetDomainNC(null));

                    string host = tbServer.Text;
                    // A null or empty server falls through to the local format, which takes only
                    // the location and no host.
                    if (host != null && host.Length > 0)
                    {
                        storeLocation = string.Format(
                            CultureInfo.InvariantCulture, EnglishOnly.LDAP_PATH_FORMAT, new object[]{host,location});
                    }
                    else
                    {
                        storeLocation = string.Format(
                            CultureInfo.InvariantCulture,EnglishOnly.LDAP_PATH_LOCAL_FORMAT ,  new object[]{location});
                    }   
                }
                return storeLocation;
            }
        }

        private bool isDirty = false;
        public bool IsDirty
        {
            get { return isDirty; }
            // Setting true also marks the main window dirty; setting false clears only this page
            // and leaves the window's flag unchanged.
            set
            {
                isDirty = value;
                if (value)
                {
                    ((Window1)(Application.Current.MainWindow)).IsDirty = true;
                }
            }
        }
        #endregion
        #region Event handlers
        /// <summary>
        /// Both the store name and the server box must be non-empty for Use/Create to run.
        /// </summary>
        private void UseCreateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            //  Need this for keyboard entry; otherwise this button is always enabled
            //  and the Use command can be executed with help from the keyboard only.
            if (!string.IsNullOrEmpty(cbRoleStores.Text) &&
                !string.IsNullOrEmpty(tbServer.Text))
            {
                e.CanExecute = true;
            }
        }

        private void UseCreateCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Any choice other than the current store, including a typed name with no list
            // selection, marks the setup dirty; re-choosing the current store does not.
            if (IsSelectedStoreSameAsCurrent != true)
            {
                IsDirty = true;
            }

            // Outside wizard display mode the command only records the change; in wizard mode it
            // also advances to the next page at once.
            if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, StringComparison.InvariantCultureIgnoreCase))
            {
                NavigateToNextPage();
            }
        }


        /// <summary>
        /// Remove is offered only for a store that is present in the loaded list.
        /// </summary>
        private void RemoveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (DoesSelectedStoreExist == true)
            {
                e.CanExecute = true;
            }
        }

        private void RemoveCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The removal is recorded only as a dirty change; this method deletes nothing itself.
            IsDirty = true;

            if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, StringComparison.InvariantCultureIgnoreCase))
            {
                NavigateToNextPage();
            }
        }


        private void BrowseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void BrowseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Prepare the array of types and scopes.
                // This will be hard coded to look for domain controllers.
                // Build a constant array of DSOP_SCOPE_INIT_INFO structures.
                // First element of the array specifies the domain that contains the current computer
                // and domains trusted by it.
                List<DSOP_SCOPE_INIT_INFO> scopes = new List<DSOP_SCOPE_INIT_INFO>();
                DSOP_SCOPE_INIT_INFO scope;
                scope = new DSOP_SCOPE_INIT_INFO();
                scope = new DSOP_SCOPE_INIT_INFO();

                scope.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                scope.flType = 0x6;
                scope.flScope = 0x101;
                scope.FilterFlags.Uplevel.flBothModes = 0x801;
                scope.FilterFlags.flDownlevel = 0x80000008;
                scope.pwzADsPath = null;
                scope.pwzDcName = null;
                scope.hr = 0;

                // The first scope entry is added; the second one below is built the same way with
                // different type and scope values.
                scopes.Add(scope);

                scope = new DSOP_SCOPE_INIT_INFO();
                scope.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                scope.flType = 0xF8;
                scope.flScope = 0x100;
                scope.FilterFlags.Uplevel.flBothModes = 0x801;
                scope.FilterFlags.flDownlevel = 0x80000008;
                scope.pwzADsPath = null;
                scope.pwzDcName = null;
                scope.hr = 0;

                scopes.Add(scope);

                // Call the DsObjectPicker component
                IntPtr handle = new System.Windows.Interop.WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
                ADObject[] result;
                ObjectPickerWrapper objectPicker = new ObjectPickerWrapper(scopes);

                // The picker opens as a child of the main window; a null result skips everything
                // and leaves the page unchanged.
                result = objectPicker.ShowObjectPicker(handle);
                if (result != null)
                {
                    // Only the first picked object is used.
                    System.DirectoryServices.DirectoryEntry entry = new System.DirectoryServices.DirectoryEntry(result[0].ADsPath);
                    // When the access test flags the entry, PromptIfRequired decides whether to go
                    // on; false abandons the browse without touching the server box.
                    if (Helpers.TestForAccessViolation(entry))
                    {
                        if (!Helpers.PromptIfRequired(entry))
                        {
                            return;
                        }
                    }

                    // call DNS to get the FQDN
                    string hostName = System.Net.Dns.GetHostEntry(result[0].Name).HostName;

                    // The picked computer counts as a domain controller only when its ADsPath
                    // contains the domain controllers OU name from resources, compared
                    // case-insensitively. In that case the DNS host name fills the server box and
                    // the store list is reloaded from that host.
                    if (result[0].ADsPath.IndexOf(Properties.Resources.OU_NAME_DOMAIN_CONTROLLERS, 0, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        // Contains the string
                        tbServer.Text = hostName;
                        Refresh(hostName);
                    }
                    else
                    {
                       // Any other computer is rejected with an error naming its host, and the
                       // page stays as it was.
                       string message = string.Format(Properties.Resources.ERR_COMPUTER_NOT_DC, hostName);

                    MessageBox.Show(message,
                         Properties.Resources.ERR_GENERIC_MSG_TITLE,
                         MessageBoxButton.OK,
                         MessageBoxImage.Error
                         );
                    }
                }
            }
            catch (Exception ex)
            {

                // Failures in picking, binding or the DNS lookup are all reported with the
                // exception message under the browse error title.
                MessageBox.Show(ex.Message,
                    Properties.Resources.ERR_BROWSE_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error
                    );
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Selects the next page's wrapper in the main window's lbPages list so the side list stays
        /// in step, then navigates to that page. The navigation still happens when the window or
        /// list cannot be found.
        /// </summary>
        private void NavigateToNextPage()
        {
            Window1 window = (Application.Current.MainWindow as Window1);
            if (window != null)
            {
                FrameworkElement element = window.Template.FindName("lbPages", window) as FrameworkElement;
                if (element != null)
                {
                    ListBox listBox = element as ListBox;
                    if (listBox != null)
                    {
                        listBox.SelectedItem = this.PageWrapper.NextPageWrapper;
                    }
                }
            }
            this.NavigationService.Navigate(this.PageWrapper.NextPageWrapper.Page);
        }

        /// <summary>
        /// Each path returned by GetADRoleStores becomes one ADRoleStore. A null array leaves the
        /// list empty after the clear.
        /// </summary>
        private void RefreshRoleStores(string domainController)
        {
            // refresh the list of items the combobox has
            RoleStores.Clear();

            string [] roleStores = Helpers.GetADRoleStores(domainController);
            if (roleStores != null)
            {
                foreach (string s in roleStores)
                {
                    RoleStores.Add(new ADRoleStore(s));   
                }
            }
        }
        /// <summary>
        /// Reads DoesSelectedStoreExist, so it must run after that flag has been updated. Example:
        /// a list item whose path equals StoreLocation gives same-as-current true and "Use role
        /// store"; a typed name with no selection gives null and "Create role store".
        /// </summary>
        private void SetLinkText()
        {
            ADRoleStore selectedAdRoleStore;
            selectedAdRoleStore = cbRoleStores.SelectedItem as ADRoleStore;
            if (selectedAdRoleStore != null)
            {
                if (StoreLocation.Equals(selectedAdRoleStore.StorePath, StringComparison.InvariantCultureIgnoreCase))
                {
                    IsSelectedStoreSameAsCurrent = true;
                }
                else
                {
                    IsSelectedStoreSameAsCurrent = false;
                }

                if (DoesSelectedStoreExist == true)
                {
                    LinkText = "Use role store";
                }
                else
                {
                    LinkText = "Create role store";
                }

            }
            else
            {
                IsSelectedStoreSameAsCurrent = null;
                LinkText = "Create role store";
            }
        }
        /// <summary>
        /// Example: a selected list item found in RoleStores gives true, and a selected item
        /// missing from it gives false. No selection with typed text gives false, and no selection
        /// with empty text gives null.
        /// </summary>
        private bool? SetDoesSelectedStoreExist()
        {
            bool? doesSelectedStoreExist;
            doesSelectedStoreExist = null;

            ADRoleStore selectedAdRoleStore = cbRoleStores.SelectedItem as ADRoleStore;
            if (selectedAdRoleStore != null)
            {
                foreach (ADRoleStore ars in RoleStores)
                {
                    if (ars.StorePath.Equals(selectedAdRoleStore.StorePath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        doesSelectedStoreExist = true;
                        break;
                    }
                }

                if (!doesSelectedStoreExist.HasValue)
                {
                    doesSelectedStoreExist = false;
                }
            }
            else if (!string.IsNullOrEmpty(cbRoleStores.Text))
            {
                doesSelectedStoreExist = false;
            }
           
            return doesSelectedStoreExist;
        }
        #endregion

        #region Public Methods
        public void Refresh()
        {
            //  initialize the controls and their Dependency properties from the data source
            Refresh(null);
        }

        /// <summary>
        /// Refresh runs in a fixed order: clear the same-as-current flag, read the configured
        /// location, choose a controller, reload the stores, select a store, then recompute the
        /// existence flag and link text. The wait cursor is cleared in finally even when a step
        /// throws.
        /// </summary>
        public void Refresh(string domainController)
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            try
            {
                IsSelectedStoreSameAsCurrent = null;

                StoreLocation = Helpers.GetRoleStoreLocation();
                // With no controller given, the host part of the configured store's URI is used.
                // When nothing is configured, the default controller is looked up with the current
                // user's credentials.
                if (domainController == null)
                {
                    if (!string.IsNullOrEmpty(StoreLocation))
                    {
                        Uri uri = new Uri(StoreLocation);
                        domainController = uri.Host;
                    }
                    else
                    {
                        domainController = ADHelper.GetDefaultDC(Helpers.FullUserName, Helpers.Password);
                    }
                }
                RefreshRoleStores(domainController);

                // Both check-state controls are reset to null before the selection is rebuilt.
                clUseCreate.IsChecked = null;
                clRecreate.IsChecked = null;

                // Determine if the current role store is the same as the one in the text box
                bool found = false;
                foreach (ADRoleStore ars in RoleStores)
                {
                    if (ars.StorePath.Equals(StoreLocation, StringComparison.InvariantCultureIgnoreCase))
                    {
                        cbRoleStores.SelectedItem = ars;
                        found = true;
                        break;
                    }
                }

                // Fallback when the configured store is not in the list. With no stores at all,
                // the server box and the default store name for that controller are shown, or a
                // blank server and the resource default name if that lookup throws. Otherwise the
                // first store is selected.
                if (!found) 
                {
                    if (RoleStores.Count == 0) 
                    {
                        try 
                        { 
                            ADRoleStore defaultADRS = new ADRoleStore(Helpers.GetDefaultADRoleStorePath(domainController));
                            tbServer.Text = domainController;
                            cbRoleStores.Text = defaultADRS.StoreSimpleName;
                        } 
                        catch (Exception) 
                        { 
                            tbServer.Text = "";
                            cbRoleStores.Text = Properties.Resources.RoleStore;
                        }
                    }
                    else
                    {
                        cbRoleStores.SelectedIndex = 0;
                    }
                }
                DoesSelectedStoreExist = SetDoesSelectedStoreExist();
                SetLinkText();
                // Set last, so a refresh always leaves the page clean.
                IsDirty = false;
            }
            finally
            {
                Application.Current.MainWindow.Cursor = null;
            }
        }
        #endregion

        /// <summary>
        /// Static commands that the page's XAML bindings route to the CanExecute and Execute
        /// handlers above.
        /// </summary>
        public static RoutedUICommand UseCreateCommand =
            new RoutedUICommand("UseCreate", "UseCreateCommand", typeof(ADSecurityConfigPage));

        public static RoutedUICommand RemoveCommand =
            new RoutedUICommand("Remove", "RemoveCommand", typeof(ADSecurityConfigPage));

        public static RoutedUICommand BrowseCommand =
            new RoutedUICommand("Browse", "BrowseCommand", typeof(ADSecurityConfigPage));

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isLoaded)
            {
                this.Refresh();
                // NavigationService is available only once the page is hosted, so the
                // subscriptions are made here and, through isLoaded, made once.
                NavigationService.Navigating += new NavigatingCancelEventHandler(NavigationService_Navigating);
                NavigationService.Navigated += new NavigatedEventHandler(NavigationService_Navigated);
                isLoaded = true;
                // Tells the owner's wrapper that this page has been visited.
                this.PageWrapper.HasBeenNavigatedTo = true;
            }
        }

        /// <summary>
        /// When navigation lands on an ADSecurityConfigPage, for example through back or forward,
        /// and the side list's selected wrapper does not hold the displayed content, this page's
        /// wrapper is selected again.
        /// </summary>
        void NavigationService_Navigated(object sender, NavigationEventArgs e)
        {
            if (e.Content is ADSecurityConfigPage)
            {
                Window1 window = (Application.Current.MainWindow as Window1);
                FrameworkElement element = window.Template.FindName("lbPages", window) as FrameworkElement;
                if (element != null)
                {
                    ListBox listBox = element as ListBox;
                    if (listBox != null)
                    {
                        if (((PageWrapper)listBox.SelectedItem).Page != NavigationService.Content)
                        {
                            listBox.SelectedItem = this.PageWrapper;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs a pending refresh just before this page is shown, then clears the request so it
        /// happens once.
        /// </summary>
        void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Content is ADSecurityConfigPage)
            {
                if (RefreshOnNavigate)
                {
                    this.Refresh();
                    RefreshOnNavigate = false;
                }
            }
        }

        /// <summary>
        /// Flags and caption are recomputed first. Then, when exactly one ADRoleStore was added,
        /// the host of its StorePath URI is copied into the server box.
        /// </summary>
        private void cbRoleStores_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DoesSelectedStoreExist = SetDoesSelectedStoreExist();
            SetLinkText();

            // if a new item is selected, use the URL to get the server name out
            // and put it in the textbox
            if (e.AddedItems.Count == 1)
            {
                ADRoleStore selectedAdRoleStore = e.AddedItems[0] as ADRoleStore;
                if (selectedAdRoleStore != null)
                {
                    Uri uri = new Uri(selectedAdRoleStore.StorePath);
                    tbServer.Text = uri.Host;
                }
            }
        }

        /// <summary>
        /// PreviewKeyDown fires before the key changes the text, so the flags reflect the text as
        /// it was before this keystroke.
        /// </summary>
        private void cbRoleStores_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            DoesSelectedStoreExist = SetDoesSelectedStoreExist();
            SetLinkText();
        }
    }
}
