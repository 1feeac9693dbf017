using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace WFSConfiguration
{
    /// <summary>
    /// The main window: the list of configuration pages beside the page shown. In wizard display
    /// the pages follow each other through their NextPageWrapper; in full display any page can be
    /// picked from the list. IsDirty tells that a page holds changes not yet applied.
    /// </summary>
    public partial class Window1 : NavigationWindow
    {
        public static readonly DependencyProperty IsDirtyProperty =
            DependencyProperty.Register("IsDirty", typeof(bool), typeof(Window1), new PropertyMetadata(false, OnIsDirtyChanged));

        private readonly ObservableCollection<PageWrapper> pages = new ObservableCollection<PageWrapper>();

        public Window1()
        {
            InitializeComponent();

            bool runtimeMode = Helpers.DisplayModeOption.Equals(EnglishOnly.DISPLAYMODE_VALUE_RUNTIME, StringComparison.InvariantCultureIgnoreCase);
            PageWrapper database = AddPage(new DatabaseConfigPage(), "Database");
            // In runtime display mode there is no database to configure.
            database.HideInList = runtimeMode;
            AddPage(new FirewallConfigPage(), "Firewall");
            AddPage(new PortSharingConfigPage(), "Port Sharing");
            AddPage(new RuntimeConfigPage(), "Runtimes");
            AddPage(new SecurityConfigPage(), "Security");
            AddPage(new ADSecurityConfigPage(), "Active Directory Store");
            AddPage(new ADHelperServiceConfig(), "AD Helper Service");
            AddPage(new CommitPage(), Properties.Resources.ApplyChanges);

            PageWrapper first = runtimeMode ? pages[1] : pages[0];
            this.Navigate(first.Page);
            this.Loaded += delegate
            {
                ListBox listBox = this.Template.FindName("lbPages", this) as ListBox;
                if (listBox != null)
                    listBox.SelectedItem = first;
            };
        }

        /// <summary>Wraps the page, links it after the previous one and hands the page its wrapper.</summary>
        private PageWrapper AddPage(Page page, string title)
        {
            page.Title = title;
            PageWrapper wrapper = new PageWrapper(page);
            if (pages.Count > 0)
                pages[pages.Count - 1].NextPageWrapper = wrapper;
            pages.Add(wrapper);
            page.GetType().GetProperty("PageWrapper").SetValue(page, wrapper, null);
            return wrapper;
        }

        public ObservableCollection<PageWrapper> Pages
        {
            get { return pages; }
        }

        public bool IsDirty
        {
            get { return (bool)GetValue(IsDirtyProperty); }
            set { SetValue(IsDirtyProperty, value); }
        }

        /// <summary>
        /// Shows the banner of changes not applied, or hides it. The banner's visibility is set
        /// here and by the commit page rather than bound, since the commit page sets it too.
        /// </summary>
        private static void OnIsDirtyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window1 window = (Window1)d;
            Grid banner = window.Template == null ? null : window.Template.FindName("IsDirtyMessageGrid", window) as Grid;
            if (banner != null && !(window.Content is CommitPage))
                banner.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>The wrapper of the page of that type, or null.</summary>
        public PageWrapper GetPageWrapperByType(Type pageType)
        {
            foreach (PageWrapper wrapper in pages)
            {
                if (wrapper.Page.GetType() == pageType)
                    return wrapper;
            }
            return null;
        }

        private void lbPages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PageWrapper wrapper = ((ListBox)sender).SelectedItem as PageWrapper;
            if (wrapper != null && this.Content != wrapper.Page)
                this.Navigate(wrapper.Page);
        }

        /// <summary>
        /// Closing with changes not applied asks first: Yes goes to the commit page instead of
        /// closing, No closes, Cancel stays.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (IsDirty)
            {
                bool wizard = Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, StringComparison.InvariantCultureIgnoreCase);
                MessageBoxResult result = MessageBox.Show(this,
                    wizard ? Properties.Resources.CloseWithPendingChangesMsgWizard : Properties.Resources.CloseWithPendingChangesMsgFull,
                    Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    PageWrapper commit = GetPageWrapperByType(typeof(CommitPage));
                    ListBox listBox = this.Template.FindName("lbPages", this) as ListBox;
                    if (listBox != null)
                        listBox.SelectedItem = commit;
                    this.Navigate(commit.Page);
                    e.Cancel = true;
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }
    }
}
