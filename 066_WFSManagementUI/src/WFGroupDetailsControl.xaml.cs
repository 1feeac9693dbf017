/*
 * Manages a two-tab details pane for one workflow. RefreshDetails stores the workflow, sets the
 * title and hides the tabs when there is none; the tab views are built lazily, so a tab gets its
 * view only the first time it is selected. Both paths end in IView.RefreshView with the stored
 * workflow, so whichever view is visible always shows the last workflow passed in.
 */
using System.Windows;
using System.Windows.Controls;
using DAL;

namespace WFSManagementUI
{
    /// <summary>
    /// The details pane under the workflow list: the selected workflow's description and its
    /// history, each tab's view made on first selection and refreshed with the workflow.
    /// </summary>
    public partial class WFGroupDetailsControl : UserControl
    {
        private Workflow selectedWorkflow;

        public WFGroupDetailsControl()
        {
            InitializeComponent();
            // Hooked here rather than in XAML so lazy view creation starts once the tabs exist.
            DetailsTab.SelectionChanged += new SelectionChangedEventHandler(DetailsTab_SelectionChanged);
        }

        /// <summary>
        /// Handed to each view when it is made, so it must be set before a tab with a Tag is first
        /// selected.
        /// </summary>
        public MainWindowClass MainWindow { get; set; }

        private void DetailsTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem item = DetailsTab.SelectedItem as TabItem;
            // SelectionChanged bubbles up from selectors inside the tabs too; checking
            // OriginalSource keeps a list selection inside a view from rebuilding or refreshing
            // it. Tabs without a Tag are ignored.
            if (item == null || item.Tag == null || e.OriginalSource != DetailsTab)
            {
                return;
            }
            // Each tagged tab's content must be a Grid; anything else throws here.
            Grid container = (Grid)item.Content;
            if (container.Children.Count == 0)
            {
                UserControl view;
                // Only the tag "DESCRIPTION" gives the description view; any other tag gives the
                // history view.
                if ((string)item.Tag == "DESCRIPTION")
                    view = new WorkflowDescriptionViewControl(MainWindow);
                else
                    view = new WorkflowHistoryViewControl(MainWindow);
                view.HorizontalAlignment = HorizontalAlignment.Stretch;
                view.VerticalAlignment = VerticalAlignment.Stretch;
                container.Children.Add(view);
            }
            ((IView)container.Children[0]).RefreshView(selectedWorkflow);
        }

        /// <summary>A null workflow hides the tabs; otherwise the visible tab's view shows the workflow.</summary>
        public void RefreshDetails(Workflow workflow)
        {
            selectedWorkflow = workflow;
            // With no workflow the title is the suffix alone, for example a workflow named Import
            // shows "Import" followed by a space and the suffix.
            TitleLabel.Content = workflow != null ? workflow.Name + " " + Properties.Resources.DetailsSuffix : Properties.Resources.DetailsSuffix;
            DetailsTab.Visibility = workflow != null ? Visibility.Visible : Visibility.Hidden;
            if (workflow == null)
            {
                return;
            }
            // Only a view already built is refreshed; a tab not yet opened will pick up
            // selectedWorkflow when its view is created on selection.
            TabItem item = DetailsTab.SelectedItem as TabItem;
            Grid container = item == null ? null : item.Content as Grid;
            if (container != null && container.Children.Count > 0)
            {
                ((IView)container.Children[0]).RefreshView(selectedWorkflow);
            }
        }
    }
}
