/*
 * Wraps a wizard page with the state the page list shows for it and a link to the page that
 * follows it, so wrappers form a singly linked chain that is walked through NextPageWrapper. The
 * flags are dependency properties so the UI can bind to them.
 */
using System.Windows;
using System.Windows.Controls;

namespace WFSConfiguration
{
    public class PageWrapper : DependencyObject
    {
        private System.Windows.Controls.Page page;
        /// <summary>
        /// The constructor leaves this null; it is linked only through the setter, and callers that
        /// navigate forward need it set.
        /// </summary>
        private PageWrapper nextPageWrapper;

        public static readonly DependencyProperty HasBeenNavigatedToProperty = DependencyProperty.Register("HasBeenNavigatedTo", typeof(bool), typeof(PageWrapper));
        /// <summary>
        /// These are registered without metadata, so each one defaults to false.
        /// </summary>
        public static readonly DependencyProperty HideInListProperty = DependencyProperty.Register("HideInList", typeof(bool), typeof(PageWrapper));
        // IsEnabled has no default WPF semantic meaning.
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(PageWrapper));

        /// <summary>
        /// Writes all three flags as local values; IsEnabled is set to true explicitly, because its
        /// registered default is false.
        /// </summary>
        public PageWrapper(System.Windows.Controls.Page page)
        {
            this.page = page;
            this.HasBeenNavigatedTo = false;
            this.HideInList = false;
            this.IsEnabled = true;
        }

        public System.Windows.Controls.Page Page
        {
            get { return page; }
            set { page = value; }
        }

        public PageWrapper NextPageWrapper
        {
            get { return nextPageWrapper; }
            set { nextPageWrapper = value; }
        }

        public bool HasBeenNavigatedTo
        {
            get { return (bool)GetValue(HasBeenNavigatedToProperty); }
            set { SetValue(HasBeenNavigatedToProperty, value); }
        }

        public bool HideInList
        {
            get { return (bool)GetValue(HideInListProperty); }
            set { SetValue(HideInListProperty, value); }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }
    }
}
