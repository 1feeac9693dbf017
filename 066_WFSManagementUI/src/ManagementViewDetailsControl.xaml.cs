/*
 * Shows details of one RuntimeJob in a tab control with a description tab and a job history tab,
 * creating each tab's view the first time that tab is selected. RefreshDetails stores the job,
 * sets the title, shows or hides the tabs and refreshes the current tab's view if it already
 * exists. A tab change builds the view if needed and refreshes it with the stored job. MainWindow
 * and CurrentServer should be set before the job history tab is first opened, because they are
 * passed to that view's constructor.
 */
using System.Windows;
using System.Windows.Controls;
using UIHelper;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for ManagementResultDetailsControl.xaml
    /// </summary>
    public partial class ManagementViewDetailsControl : UserControl
    {
        /// <summary>
        /// The job last passed to RefreshDetails, used by both tab views when they refresh.
        /// </summary>
        private RuntimeJob selectedJob;

        public ManagementViewDetailsControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ManagementViewDetailsControl_Loaded);
            DetailsTab.SelectionChanged += new SelectionChangedEventHandler(DetailsTab_SelectionChanged);
        }

        private void DetailsTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IView ctrl = null;
            // Each tab's Tag string chooses which view to build; a tab with a Tag other than the
            // two handled below is ignored.
            TabItem item = (TabItem)DetailsTab.SelectedItem;

            // When the tab is hidden, a call is made to refresh the control, which previously resulted in a crash.
            if (item.Tag == null)
            {
                return;
            }
            switch ((string)item.Tag)
            {
                case "DESCRIPTION":
                    // The view is created once and kept as the container's first child, then
                    // reused and refreshed on later selections.
                    if (DescriptionContainer.Children.Count == 0)
                    {
                        JobDescriptionViewControl descriptionView = new JobDescriptionViewControl();
                        descriptionView.HorizontalAlignment = HorizontalAlignment.Stretch;
                        descriptionView.VerticalAlignment = VerticalAlignment.Stretch;

                        DescriptionContainer.Children.Add(descriptionView);
                        ctrl = descriptionView;
                    }
                    else
                    {
                        ctrl = (IView)DescriptionContainer.Children[0];
                    }

                    if (ctrl != null)
                    {
                        ctrl.RefreshView(selectedJob);
                    }
                    break;
                
                case "JOBHISTORY":

                    if (JobHistoryContainer.Children.Count == 0)
                    {
                        // MainWindow and CurrentServer are read only here, so changing them later
                        // does not reach an existing history view.
                        JobHistoryViewControl jobhistoryView = new JobHistoryViewControl(MainWindow, CurrentServer);
                        jobhistoryView.HorizontalAlignment = HorizontalAlignment.Stretch;
                        jobhistoryView.VerticalAlignment = VerticalAlignment.Stretch;

                        JobHistoryContainer.Children.Add(jobhistoryView);
                        ctrl = jobhistoryView;
                    }
                    else
                    {
                        ctrl = (IView)JobHistoryContainer.Children[0];
                    }
                    if (ctrl != null)
                    {
                        ctrl.RefreshView(selectedJob);
                    }
                    break;
            }
        }

        void ManagementViewDetailsControl_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        public MainWindowClass MainWindow { get; set; }
        public string CurrentServer { get; set; }

        void EnableTabs(bool enable)
        {
            if(enable)
            {
                DetailsTab.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden keeps the tab area's layout space while hiding it, unlike Collapsed.
                DetailsTab.Visibility = Visibility.Hidden;
            }
        }

        public void RefreshDetails(RuntimeJob job)
        {
            selectedJob = job;

            if (job != null)
            {
                // For a job named Nightly, the title is Nightly followed by a space and the
                // DetailsSuffix text.
                string title = job.Name + " " + Properties.Resources.DetailsSuffix;
                TitleLabel.Content = title;
            }
            else
            {
                TitleLabel.Content = Properties.Resources.DetailsSuffix;
            }

            if (selectedJob != null)
            {
                EnableTabs(true);
                TabItem item = (TabItem)DetailsTab.SelectedItem;
                // Only a view that already exists in the selected tab is refreshed here; a tab not
                // yet opened gets the job when it is selected.
                if (item.Content != null)
                {
                    Grid tabContainer = (Grid)item.Content;
                    if (tabContainer.Children.Count > 0)
                    {
                        if (tabContainer.Children[0] is IView)
                        {
                            IView ctrl = (IView)tabContainer.Children[0];
                            ctrl.RefreshView(selectedJob);
                            
                            return;
                        }
                    }
                }
            }
            else
            {
                EnableTabs(false);
            }
        }
    }
}
