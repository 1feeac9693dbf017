/*
 * Shows whether the firewall is enabled and whether the port is open, and offers an open-port
 * action and a finish action. Refresh queries Helpers for both states into nullable dependency
 * properties, where null stands for not yet known. Page_Loaded runs the first Refresh and
 * subscribes to the frame's navigation events once. After that, a refresh on return happens only
 * when RefreshOnNavigate was set. In wizard mode both commands move to the page after this one and
 * keep the main window's lbPages list box selection in step with the shown page.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Controls.Primitives;
using Obrotro.WorkflowStudio.WFSResources;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSConfiguration
{
    /// <summary>
    /// Interaction logic for FirewallConfigPage.xaml
    /// </summary>
    public partial class FirewallConfigPage : Page
    {
        public FirewallConfigPage()
        {
            this.InitializeComponent();
            // XAML bindings resolve against this page's own properties, so the dependency
            // properties below drive the controls and command state.
            this.DataContext = this;
        }

        #region Properties

        /// <summary>
        /// Must be set before the page loads, because Page_Loaded and NavigateToNextPage
        /// dereference it and its NextPageWrapper.
        /// </summary>
        private PageWrapper pageWrapper = null;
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

        /// <summary>
        /// Null means the port state is unknown, as during Refresh. OpenPortCommand is enabled only
        /// when this is exactly false.
        /// </summary>
        public bool? IsFirewallPortOpen
        {
            get
            {
                return (bool?)GetValue(IsFirewallPortOpenProperty);
            }
            set
            {
                SetValue(IsFirewallPortOpenProperty, value);
            }
        }

        public static readonly DependencyProperty IsFirewallPortOpenProperty =
            DependencyProperty.Register("IsFirewallPortOpen", typeof(bool?), typeof(FirewallConfigPage));

        public bool? IsFirewallEnabled
        {
            get
            {
                return (bool?)GetValue(IsFirewallEnabledProperty);
            }
            set
            {
                SetValue(IsFirewallEnabledProperty, value);
            }
        }

        public static readonly DependencyProperty IsFirewallEnabledProperty =
            DependencyProperty.Register("IsFirewallEnabled", typeof(bool?), typeof(FirewallConfigPage));

        /// <summary>
        /// One-shot flag: the next navigation to this page refreshes and then clears it.
        /// </summary>
        bool refreshOnNavigate = false;
        public bool RefreshOnNavigate
        {
            get
            {
                return this.refreshOnNavigate;
            }
            set
            {
                this.refreshOnNavigate = value;
            }
        }

        /// <summary>
        /// Guards Page_Loaded so the first refresh and the event subscriptions happen once, even if
        /// Loaded fires again when the page is revisited.
        /// </summary>
        bool isLoaded;
        public bool IsLoaded
        {
            get
            {
                return this.isLoaded;
            }
        }

        #endregion

        #region Commands

        public static RoutedUICommand OpenPortCommand = new RoutedUICommand("OpenPort", "OpenPortCommand", typeof(FirewallConfigPage));

        void OpenPortCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            // Both values must be known, so a null in either, as mid-Refresh, keeps the command
            // disabled. Example: firewall true and port false enable it, while firewall false
            // disables it.
            if (this.IsFirewallPortOpen == false && this.IsFirewallEnabled == true)
            {
                e.CanExecute = true;
            }
        }

        void OpenPortCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            ((Window1)(System.Windows.Application.Current.MainWindow)).IsDirty = true;
            // The dirty flag is set in every mode; only in wizard mode does the command also move
            // on to the next page.
            if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, System.StringComparison.InvariantCultureIgnoreCase))
            {
                this.NavigateToNextPage();
            }
        }

        public static RoutedUICommand FinishCommand = new RoutedUICommand("Finish", "FinishCommand", typeof(FirewallConfigPage));

        void FinishCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, but outside wizard mode executing it does nothing.
            e.CanExecute = true;
            
        }

        void FinishCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, System.StringComparison.InvariantCultureIgnoreCase))
            {
                this.NavigateToNextPage();
            }
        }

        #endregion

        private void NavigateToNextPage()
        {
            Window1 window = System.Windows.Application.Current.MainWindow as Window1;
            if (window != null)
            {
                // The page list lives in the window template, so it is looked up by name. When it
                // is found, its selection moves first so the list matches the page navigated to
                // next.
                object lb = window.Template.FindName("lbPages", window);
                ListBox listbox = lb as ListBox;
                if (listbox != null)
                {
                    listbox.SelectedItem = this.PageWrapper.NextPageWrapper;
                }
            }
            // Runs even if the window or list box is not found; NextPageWrapper must be non-null
            // here.
            this.NavigationService.Navigate(this.PageWrapper.NextPageWrapper.Page);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.isLoaded)
            {
                this.Refresh();

                // Subscribed only once behind the isLoaded guard, so each navigation raises each
                // handler a single time for this page.
                this.NavigationService.Navigating += new NavigatingCancelEventHandler(NavigationService_Navigating);
                this.NavigationService.Navigated += new NavigatedEventHandler(NavigationService_Navigated);
                this.isLoaded = true;
                this.PageWrapper.HasBeenNavigatedTo = true;
            }
        }

        void NavigationService_Navigated(object sender, NavigationEventArgs e)
        {
            // Fires for navigations to any page in the frame, so it acts only when the content is
            // a FirewallConfigPage.
            if (e.Content is FirewallConfigPage)
            {
                Window1 window = System.Windows.Application.Current.MainWindow as Window1;
                object lb = window.Template.FindName("lbPages", window);
                ListBox listbox = lb as ListBox;
                // Reselects this page's wrapper only when the list's selected page differs from
                // what the frame shows, as after back or forward navigation.
                if (listbox != null && ((PageWrapper)listbox.SelectedItem).Page != this.NavigationService.Content)
                {
                    listbox.SelectedItem = this.PageWrapper;
                }
            }
        }

        void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Content is FirewallConfigPage)
            {
                // Without the flag, returning to the page keeps the firewall states from the last
                // refresh.
                if (this.RefreshOnNavigate)
                {
                    this.Refresh();
                    this.RefreshOnNavigate = false;
                }
            }
        }

        public void Refresh()
        {
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                // Clearing the check boxes and both properties to null first keeps the open-port
                // command disabled while Helpers is queried.
                clOpenFirewallPort.IsChecked = null;
                clFinish.IsChecked = null;
                this.IsFirewallPortOpen = null;
                this.IsFirewallEnabled = null;
                this.IsFirewallEnabled = Helpers.IsFirewallEnabled();
                this.IsFirewallPortOpen = Helpers.IsFirewallPortOpen();
            }
            finally
            {
                // Null restores the cursor the window would otherwise inherit, even if a Helpers
                // query throws.
                System.Windows.Application.Current.MainWindow.Cursor = null;
            }
        }
    }
}
