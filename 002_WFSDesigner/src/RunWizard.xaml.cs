using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using UIHelper;
using WFSDesignerLibrary;
using System.Collections.Generic;
using System.Collections;

namespace WFSDesigner
{
    /// <summary>
    /// RunWizard.xaml
    /// </summary>
    public partial class RunWizard : Window
    {
        /// <summary>
        /// Taken from the "presentation" resource declared in the XAML; it drives page navigation
        /// inside WizardFrame.
        /// </summary>
        WizardManager wizardManager;
        MainWindow mainWindow;
        /// <summary>
        /// Cursor offset inside the window at the last left press on the title area; it stays (0,0)
        /// until the first such press.
        /// </summary>
        Point lastPoint;

        WorkflowProject workflow;
        bool hasError = false;

        UIHelper.Runtime runtimeHelper = new UIHelper.Runtime();

        DuiWizardCache wizardCache = new DuiWizardCache();

        RuntimeJob job;

        /// <summary>
        /// The constructor of the RunWizard
        /// </summary>
        /// <param name="mainWindow">The main window of the WFSDesigner</param>
        /// <param name="workflow">The current workfow</param>
        public RunWizard(MainWindow mainWindow, WorkflowProject workflow)
        {
            InitializeComponent();

            wizardCache.IsUpdateMode = false;  // this wizard is for run workflow.

            this.mainWindow = mainWindow;
            this.workflow = workflow;
            // FindResource throws if no resource with this key exists, so the key must match the
            // x:Key in RunWizard.xaml.
            wizardManager = (WizardManager)this.FindResource("presentation");
            wizardManager.Initialize(WizardFrame, this);

            WizardFrame.Navigated += new NavigatedEventHandler(WizardFrame_Navigated);
            this.MouseMove += new MouseEventHandler(RunWizard_MouseMove);
            this.MouseDown += new MouseButtonEventHandler(RunWizard_MouseDown);

            // Must run after the workflow field is assigned, because it reads
            // workflow.WorkflowParameters.
            InitHasParameters();
            Cache.MainWindow = mainWindow;

            // add pages for wizard
            wizardManager.Pages.Add("RunWizardParametersPage.xaml");

            // Set only after the page list is filled, so that index 0 refers to an existing page.
            wizardManager.CurrentIndex = 0;
        }

        /// <summary>
        /// Check whether the workflow has parameters.
        /// </summary>
        public void InitHasParameters()
        {
            Cache.HasParameters = false;
            // check parameters of workflows.
            if (workflow.WorkflowParameters.Count > 0)
            {
                Cache.HasParameters = true;
            }
        }

        /// <summary>
        /// Every cached item whose name matches the key, ignoring case, gets the value, not only
        /// the first. If no name matches, nothing changes.
        /// </summary>
        public void UpdateParameterValue(KeyValuePair<string, object> item)
        {
            // replace property value with new value from Assign Parameter Value.

            foreach (PropertyItem propItem in (this.wizardCache.PropertyItems))
            {
                if (string.Compare(propItem.Name, item.Key, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    propItem.Value = item.Value;
                }
            }

        }

        public DuiWizardCache Cache { get { return wizardCache; } }
        public MainWindow MainWindow { get { return this.mainWindow; } }
        public UIHelper.Runtime RuntimeHelper { get { return this.runtimeHelper; } }

        /// <summary>
        /// Returns the Workflow object of this wizard.
        /// </summary>
        public WorkflowProject WorkFlowObject
        {
            get { return this.workflow; }
        }

        /// <summary>
        /// Whether there are any errors in the last page.
        /// </summary>
        public bool HasError
        {
            get { return this.hasError; }
        }

        public Hashtable ParametersHashtable
        {
            get
            {
                // Built from the cache items at each read, so values set through
                // UpdateParameterValue show up on the next read.
                return PropertyGridControl.ExportToHash(Cache.PropertyItems);
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the RunWizard control.
        /// The function used to change the start point of Mouse hovering.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void RunWizard_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // MouseButtonEventArgs derives from MouseEventArgs, so this cast always succeeds.
            MouseEventArgs mouseEvent = e as MouseEventArgs;

            if (mouseEvent.LeftButton == MouseButtonState.Pressed && this.TitleArea.IsMouseOver == true)
            {
                lastPoint = mouseEvent.GetPosition(this);
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the RunWizard control.
        /// This function is used to handle the moving issue of the wizard window.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void RunWizard_MouseMove(object sender, MouseEventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;

            // The window moves by the cursor's drift from lastPoint, which keeps the grab offset
            // fixed. Example: pressed at (100,20), cursor now at (130,15): Left += 30, Top -= 5.
            if (mouseEvent.LeftButton == MouseButtonState.Pressed && this.TitleArea.IsMouseOver == true && lastPoint.X >= 0 && lastPoint.Y >= 0)
            {
                this.Top = this.Top + (mouseEvent.GetPosition(this).Y - lastPoint.Y);
                this.Left = this.Left + (mouseEvent.GetPosition(this).X - lastPoint.X);
            }
        }

        private void WizardFrame_Navigated(object sender, NavigationEventArgs e)
        {
            // A non-null content that is not a Page makes this cast throw. Null content leaves the
            // subtitle unchanged.
            Page page = (Page)e.Content;

            if (page != null)
                SubTitle.Text = page.Title;
        }

        #region Buttons

        /// <summary>
        /// This is the handler of the NEXT button, it's not moved to xaml
        /// because WizardManager is a input from xaml
        /// </summary>
        private void OnNextButtonClick(object sender, RoutedEventArgs e)
        {
            if (wizardManager != null)
                wizardManager.GoNext();
        }

        /// <summary>
        /// This is the handler of the BACK button, it's not moved to xaml
        /// because WizardManager is a input from xaml
        /// </summary>
        private void OnBackButtonClick(object sender, RoutedEventArgs e)
        {
            if (wizardManager != null)
                wizardManager.GoBack();
        }

        /// <summary>
        /// Called when [cancel button click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // DialogResult can only be set on a window opened with ShowDialog; otherwise WPF
            // throws InvalidOperationException.
            this.DialogResult = false;
            this.Close();
        }


        /// <summary>
        /// Called when [finish button click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnFinishButtonClick(object sender, RoutedEventArgs e)
        {
            // Makes ShowDialog return true to the caller. Cancel returns false.
            this.DialogResult = true;
            this.Close();
        }

        #endregion
    }
}
