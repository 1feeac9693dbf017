/*
 * Shows whether TCP/IP port sharing is enabled and offers a port-sharing action and a continue
 * action. IsTcpipSharingEnabled is read from InstallHelpers.IsTcpipPortSharingEnabled on the first
 * load and again on every navigation to the page. That re-read is a full Refresh when
 * RefreshOnNavigate is set, or a status-only refresh otherwise. The PortSharing command marks the
 * main window dirty, then either advances in wizard mode or enables the runtime configuration
 * page's entry. Continue picks the next page from the current state, runtime configuration when
 * sharing is on and security configuration when it is off, keeping the lbPages list box selection
 * in step.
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
    /// Interaction logic for PortSharingConfigPage.xaml
    /// </summary>
    public partial class PortSharingConfigPage : Page
    {
        public PortSharingConfigPage()
        {
            this.InitializeComponent();
            // XAML bindings resolve against this page, so IsTcpipSharingEnabled drives the
            // controls and command state.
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
        /// A plain bool, so there is no unknown state: false stands both for disabled and for the
        /// reset value during Refresh.
        /// </summary>
        public bool IsTcpipSharingEnabled
        {
            get
            {
                return (bool)GetValue(IsTcpipSharingEnabledProperty);
            }
            set
            {
                SetValue(IsTcpipSharingEnabledProperty, value);
            }
        }

        public static readonly DependencyProperty IsTcpipSharingEnabledProperty =
            DependencyProperty.Register("IsTcpipSharingEnabled", typeof(bool), typeof(PortSharingConfigPage));

        /// <summary>
        /// One-shot flag: the next navigation here does a full Refresh and clears it; otherwise
        /// only the status is re-read.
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
        /// Loaded fires again on a revisit.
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

        public static RoutedUICommand PortSharingCommand = new RoutedUICommand("PortSharing", "PortSharingCommand", typeof(PortSharingConfigPage));

        void PortSharingCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            // Enabled only while sharing is reported off. Once the status reads true, the action
            // cannot run again.
            if (!this.IsTcpipSharingEnabled)
            {
                e.CanExecute = true;
            }
        }

        void PortSharingCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            ((Window1)(System.Windows.Application.Current.MainWindow)).IsDirty = true;
            // In wizard mode the next page follows. Otherwise the user stays here and the
            // RuntimeConfigPage entry in the window's page list is switched on, if the window has
            // one.
            if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, System.StringComparison.InvariantCultureIgnoreCase))
            {
                this.NavigateToNextPage();
            }
            else
            {
                Window1 window = System.Windows.Application.Current.MainWindow as Window1;
                if (window != null)
                {
                    PageWrapper wrapper = window.GetPageWrapperByType(typeof(RuntimeConfigPage));
                    if (wrapper != null)
                    {
                        wrapper.IsEnabled = true;
                    }
                }
            }
        }

        public static RoutedUICommand ContinueCommand = new RoutedUICommand("Continue", "ContinueCommand", typeof(PortSharingConfigPage));

        void ContinueCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; the destination is chosen at execution time from
            // IsTcpipSharingEnabled.
            e.CanExecute = true;
        }

        void ContinueCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Window1 window = System.Windows.Application.Current.MainWindow as Window1;
            if (window != null)
            {
                PageWrapper wrapperToNavigateTo = null;
                // Example: sharing on leads to the first RuntimeConfigPage in window.Pages, and
                // sharing off leads to the first SecurityConfigPage. The first match wins.
                if (this.IsTcpipSharingEnabled)
                {
                    foreach (PageWrapper wrapperItem in window.Pages)
                    {
                        if (wrapperItem.Page is RuntimeConfigPage)
                        {
                            wrapperToNavigateTo = wrapperItem;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (PageWrapper wrapperItem in window.Pages)
                    {
                        if (wrapperItem.Page is SecurityConfigPage)
                        {
                            wrapperToNavigateTo = wrapperItem;
                            break;
                        }
                    }
                }

                // With no matching page in window.Pages the command does nothing. Otherwise the
                // list box selection moves before navigating, so it matches the destination.
                if (wrapperToNavigateTo != null)
                {
                    object lb = window.Template.FindName("lbPages", window);
                    ListBox listbox = lb as ListBox;
                    if (listbox != null)
                    {
                        listbox.SelectedItem = wrapperToNavigateTo;
                    }
                    NavigationService.Navigate(wrapperToNavigateTo.Page);
                }
            }
        }

        #endregion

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
            // Acts only for navigations that land on a PortSharingConfigPage. It reselects this
            // wrapper when the list shows another page, as after back navigation.
            if (e.Content is PortSharingConfigPage)
            {
                Window1 window = System.Windows.Application.Current.MainWindow as Window1;
                object lb = window.Template.FindName("lbPages", window);
                ListBox listbox = lb as ListBox;
                if (listbox != null && ((PageWrapper)listbox.SelectedItem).Page != this.NavigationService.Content)
                {
                    listbox.SelectedItem = this.PageWrapper;
                }
            }
        }

        void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Content is PortSharingConfigPage)
            {
                // Arriving here always re-reads the sharing status: a full Refresh with the wait
                // cursor when flagged, otherwise just the status query.
                if (this.RefreshOnNavigate)
                {
                    this.Refresh();
                    this.RefreshOnNavigate = false;
                }
                else
                {
                    this.RefreshPortSharingStatus();
                }
            }
        }

        private void RefreshPortSharingStatus()
        {
            // The single query point shared by Refresh and the Navigating handler.
            this.IsTcpipSharingEnabled = InstallHelpers.IsTcpipPortSharingEnabled();
        }

        private void NavigateToNextPage()
        {
            Window1 window = System.Windows.Application.Current.MainWindow as Window1;
            if (window != null)
            {
                object lb = window.Template.FindName("lbPages", window);
                ListBox listbox = lb as ListBox;
                if (listbox != null)
                {
                    listbox.SelectedItem = this.PageWrapper.NextPageWrapper;
                }
            }
            // NextPageWrapper must be set; navigation happens even when the window or list box
            // lookup fails.
            this.NavigationService.Navigate(this.PageWrapper.NextPageWrapper.Page);
        }

        public void Refresh()
        {
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                clEnablePorts.IsChecked = null;
                // The status is set to false before InstallHelpers is queried, so until the query
                // returns the page shows sharing as off.
                this.IsTcpipSharingEnabled = false;
                clEnablePorts.IsChecked = null;
                this.RefreshPortSharingStatus();
            }
            finally
            {
                // Null restores the window's inherited cursor, even if the status query throws.
                System.Windows.Application.Current.MainWindow.Cursor = null;
            }
        }
    }
}
