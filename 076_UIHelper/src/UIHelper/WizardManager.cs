/*
 * Tracks the state of a multi-page wizard hosted in a WPF Frame and raises property-change
 * notifications for navigation buttons and the current page name. Initialize must be called first
 * to hook the frame's Navigated event and store the data handed to each page. After every
 * navigation, the new content is cast to IWizardPage, initialized with this manager and that data,
 * and the four Can* notifications are raised. GoBack and GoNext check the matching Can* property,
 * let the current page save its state, and move CurrentIndex, which raises only a CurrentPageName
 * notification.
 */
using System.Windows.Controls;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Navigation;

namespace UIHelper
{
    //
    // Wizard Manager class (shared by all pages)
    //
    public class WizardManager : INotifyPropertyChanged
    {
        private Frame wizardFrame = null;
        private StringCollection pages = new StringCollection();
        /// <summary>
        /// -1 means no page has been chosen yet; CurrentPageName and the Can* checks read this
        /// value as an index into pages.
        /// </summary>
        private int currentIndex = -1;
        /// <summary>
        /// Set from each navigation's content. While it is null, every Can* property returns false.
        /// </summary>
        private IWizardPage currentPage = null;
        private object extraData = null;

        private void wizardFrame_Navigated(object sender, NavigationEventArgs e)
        {
            // The direct cast throws if the frame navigates to content that is not an IWizardPage;
            // null content reaches the null check below.
            currentPage = (IWizardPage)e.Content;
            if (currentPage != null)
            {
                currentPage.Initialize(this, this.extraData);
            }
            
            // Raised after the page is initialized, so bound buttons read the new page's answers.
            this.UpdateNavigationBindings();
        }

        #region INotifyChanged members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public void Initialize(Frame frame, object data)
        {
            wizardFrame = frame;
            // Each call adds another handler, so calling Initialize twice makes every navigation
            // initialize the page twice.
            wizardFrame.Navigated += new NavigatedEventHandler(wizardFrame_Navigated);
            extraData = data;
        }

        public StringCollection Pages
        {
            get
            {
                return pages;
            }
        }

        public object ExtraData
        {
            get
            {
                return extraData;
            }
        }

        public string CurrentPageName
        {
            get
            {
                if (pages.Count > 0)
                {
                    return pages[currentIndex];
                }
                return null;
            }
        }

        public int CurrentIndex
        {
            get
            {
                return currentIndex;
            }
            set
            {
                // Only a real change notifies, so assigning the current index again raises
                // nothing.
                if (currentIndex != value)
                {
                    currentIndex = value;
                    this.UpdatePageBindings();
                }
            }
        }

        public void UpdatePageBindings()
        {
            OnPropertyChanged("CurrentPageName");
        }

        //
        // Checks to see whether navigation buttons should be enabled or not
        // And calls property changed event
        //
        public void UpdateNavigationBindings()
        {
            OnPropertyChanged("CanGoBack");
            OnPropertyChanged("CanGoNext");
            OnPropertyChanged("CanFinish");
            OnPropertyChanged("CanCancel");
        }

        /// <summary>
        /// Checks the index before the page: on the first page the answer is false without asking
        /// the page.
        /// </summary>
        public bool CanGoBack
        {
            get
            {
                // If we are at the beginning
                if (currentIndex == 0)
                {
                    return false;
                }

                if (currentPage != null)
                {
                    return currentPage.CanGoBack;
                }

                return false;
            }
        }

        /// <summary>
        /// Example: with three pages, index 2 is the last, so CanGoNext is false there whatever the
        /// page reports.
        /// </summary>
        public bool CanGoNext
        {
            get
            {
                // If we are at the end
                if (currentIndex == (pages.Count - 1))
                {
                    return false;
                }

                // call method to determine if we can or can't
                if (currentPage != null)
                {
                    return currentPage.CanGoNext;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the same last-page rule as CanGoNext and asks the page only before the last index.
        /// </summary>
        public bool CanCancel
        {
            get
            {
                // If we are at the end
                if (currentIndex == (pages.Count - 1))
                {
                    return false;
                }

                // call method to determine if we can or can't
                if (currentPage != null)
                {
                    return currentPage.CanCancel;
                }

                return false;
            }
        }

        /// <summary>
        /// Unlike the other checks, this one ignores the index and asks only the page.
        /// </summary>
        public bool CanFinish
        {
            get
            {
                if (currentPage != null)
                {
                    return currentPage.CanFinish;
                }

                return false;
            }
        }

        public void SaveState()
        {
            if (currentPage != null)
            {
                currentPage.SaveState();
            }
        }

        /// <summary>
        /// The leaving page saves its state before the index changes. The index change then raises
        /// only CurrentPageName, not the Can* notifications.
        /// </summary>
        public void GoBack()
        {
            if (this.CanGoBack)
            {
                this.SaveState();
                this.CurrentIndex--;
            }
        }

        public void GoNext()
        {
            if (this.CanGoNext)
            {
                this.SaveState();
                this.CurrentIndex++;
            }
        }

        /// <summary>
        /// Raises all four Can* notifications, the same as UpdateNavigationBindings.
        /// </summary>
        public void UpdateButtonStates()
        {
            this.UpdateNavigationBindings();
        }
    }
}
