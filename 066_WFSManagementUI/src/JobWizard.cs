/*
 * Hosts a wizard window that either deploys a stored workflow to a runtime and optionally
 * schedules it as a job, or modifies an existing job. The first constructor runs three pages
 * (server, schedule, parameters) for a new deployment. The second preloads the job's server,
 * runtime, schedule bytes and parameter values into the shared WizardCache and runs only the
 * schedule and parameters pages. The cache, exposed through Cache, holds the choices that Finish
 * reads. On Finish, the workflow assembly is fetched from the local store and decompressed, then
 * deployed in new mode or taken from the job in update mode, then scheduled, and the main window's
 * deployment cache is refreshed.
 */
namespace WFSManagementUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
    using WFSManagementUI.Properties;
    using UIHelper;
    using DAL;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using System.Globalization;
    
    /// <summary>
    /// Interaction logic for JobWizard.xaml
    /// </summary>
    public partial class JobWizard : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// WizardManager
        /// </summary>
        private UIHelper.WizardManager wizardManager;

        /// <summary>
        /// MainWindow 
        /// </summary>
        private MainWindowClass mainWindow;

        /// <summary>
        /// Title or grid point
        /// </summary>
        private System.Windows.Point lastPoint;

        /// <summary>
        /// Selected Workflow
        /// </summary>
        private DAL.Workflow workflow;

        /// <summary>
        /// Hold error from new/modify flow
        /// </summary>
        private bool hasError;

        /// <summary>
        /// Job being modified
        /// </summary>
        private UIHelper.RuntimeJob job;

        /// <summary>
        /// Runtime helper
        /// </summary>
        private UIHelper.Runtime runtimeHelper = new UIHelper.Runtime();

        /// <summary>
        /// Shared cache for the entire wizard. This includes any information that need to be presevered between the pages. Initial promise is to store any user selection.
        /// </summary>
        private WizardCache wizardCache = new WizardCache();
                
         /// <summary>
        /// Initializes a new instance of the JobWizard class
        /// For deploying a workflow
        /// </summary>
        /// <param name="mainWindow">Main window reference</param>
        /// <param name="workflow">Workflow object reference</param>
        public JobWizard(MainWindowClass mainWindow, DAL.Workflow workflow)
        {
            // InitializeComponent must run first, because WizardFrame, WizardTitle and the
            // "presentation" resource used below come from the XAML.
            InitializeComponent();
            // New-deployment mode makes Deploy call the runtime helper rather than reuse a job's
            // existing deployment instance.
            wizardCache.IsUpdateMode = false;
            this.mainWindow = mainWindow;
            // The workflow must be set before InitHasParameters, which reads its ID; a null
            // workflow is not allowed here.
            this.workflow = workflow;
  
            // The wizard manager is a XAML resource; it drives WizardFrame through the page list
            // added below, starting at CurrentIndex.
            wizardManager = (WizardManager)this.FindResource("presentation");
            wizardManager.Initialize(WizardFrame, this);

            WizardFrame.Navigated += new System.Windows.Navigation.NavigatedEventHandler(WizardFrame_Navigated);
            WizardTitle.Text = Properties.Resources.CreateNewWorkflowJob;

            this.MouseMove += new MouseEventHandler(JobWizard_MouseMove);
            this.MouseDown += new MouseButtonEventHandler(JobWizard_MouseDown);
            this.InitHasParameters();
            Cache.MainWindow = mainWindow;
 
            // Page order sets the step order; index 0 starts the wizard on the server page.
            wizardManager.Pages.Add("ServerPage.xaml");
            wizardManager.Pages.Add("SchedulePage.xaml");
            wizardManager.Pages.Add("ParametersPage.xaml");
            wizardManager.CurrentIndex = 0;
        }

        /// <summary>
        /// Initializes a new instance of the JobWizard class
        /// For updating a workflow job
        /// </summary>
        /// <param name="mainWindow">mainWindow object reference</param>
        /// <param name="job">RuntimeJob object</param>
        /// <param name="server">DS Server</param>
        public JobWizard(MainWindowClass mainWindow, RuntimeJob job, string server)
        {
            InitializeComponent();
            // Subscribed before any early return, so a failed lookup or connection below closes
            // the window once it loads; the constructor itself cannot stop the window from being
            // shown.
            Loaded += JobWizard_Loaded;

            this.mainWindow = mainWindow;
            this.job = job;
            string title = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ModifyProperties, job.Name);
            WizardTitle.Text = title;

            // Make sure we have the workflow in the local db
            string wfname = ParseWorkflowName(job.Name);
            // The stored workflow is looked up by the job name with its prefix removed, plus the
            // job's version.
            List<DAL.Workflow> workflows = mainWindow.WorkflowStore.GetWorkflowWithNameAndVersion(wfname, job.Version);
            // On this exit, and on the one at 127, hasError is set and construction stops:
            // wizardManager and workflow stay null, so Next and Back do nothing and
            // JobWizard_Loaded closes the window.
            if (workflows.Count == 0)
            {
                hasError = true;
                System.Windows.MessageBox.Show(
                    Properties.Resources.JobCannotBeLocatedMessage,
                    Properties.Resources.Error,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            // Connects to the job's server now, so that Finish can find the runtime by name and
            // schedule against it.
            runtimeHelper.Connect(server);
            if (runtimeHelper.HasError)
            {
                hasError = true;
                System.Windows.MessageBox.Show(
                    runtimeHelper.LastErrorMessage,
                    Properties.Resources.Error,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            // Only the first match is used when several stored workflows share the name and
            // version.
            this.workflow = workflows[0];
            wizardCache.IsUpdateMode = true;
            // This value does not last: InitHasParameters at 160 resets the flag and recomputes it
            // from the project file.
            wizardCache.HasParameters = false;
            wizardCache.ScheduleInfo = job.ScheduledDetailBytes;
            wizardCache.Server = server;
            wizardCache.Runtime = job.Runtime;

            // A job with saved schedule bytes is treated as Custom, so Finish reschedules it with
            // the same bytes; a job without them is DeployOnly, so Finish re-registers it with no
            // schedule.
            if (job.ScheduledDetailBytes != null)
            {
                wizardCache.Schedule = ScheduleType.Custom;
            }
            else
            {
                wizardCache.Schedule = ScheduleType.DeployOnly;
            }

            wizardManager = (WizardManager)this.FindResource("presentation");
            wizardManager.Initialize(WizardFrame, this);

            WizardFrame.Navigated += new System.Windows.Navigation.NavigatedEventHandler(WizardFrame_Navigated);
            this.MouseMove += new MouseEventHandler(JobWizard_MouseMove);
            this.MouseDown += new MouseButtonEventHandler(JobWizard_MouseDown);
            this.InitHasParameters();

            // When no project file is stored, PropertyItems stays the empty collection that
            // WizardCache creates, and the parameter copy below is skipped.
            byte[] projectFile = MainWindow.WorkflowStore.GetWorkflowProjectFile(this.WorkFlowObject.ID);

            if (projectFile != null)
            {
                wizardCache.PropertyItems = PropertyGridControl.PopulateFromWorkflowProject(projectFile, false);
            }

            // The job's saved parameter values are copied onto items with matching names, so the
            // parameters page starts from the job's current values.
            if (wizardCache.PropertyItems != null && wizardCache.PropertyItems.Count > 0)
            {
                StringObjectDictionary parameters = job.ScheduledInstance.WorkflowParameterDictionary;
                if (parameters != null)
                {
                    foreach (KeyValuePair<string, object> item in parameters.ObjectDictionary)
                    {
                        this.UpdateParameterValue(item);
                    }
                }
            }

            Cache.MainWindow = mainWindow;
            // Update mode skips the server page; the server and runtime come from the job.
            wizardManager.Pages.Add("SchedulePage.xaml");
            wizardManager.Pages.Add("ParametersPage.xaml");
            wizardManager.CurrentIndex = 0;
        }

        /// <summary>
        /// Subscribed only by the update constructor; it closes the window right after load when
        /// that constructor exited early.
        /// </summary>
        private void JobWizard_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.hasError)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Get workflow name
        /// </summary>
        /// <param name="fullname">Full name</param>
        /// <returns>Name of workflow</returns>
        private static string ParseWorkflowName(string fullname)
        {
            // Strips everything up to and including the first dot: "A.B.C" gives "B.C". A name
            // with no dot, or whose only dot is at position 0, is returned unchanged.
            int index = fullname.IndexOf('.');
            if (index > 0)
            {
                return fullname.Substring(index + 1);
            }

            return fullname;
        }

        /// <summary>
        /// Deploy the workflow
        /// </summary>
        /// <param name="assemblyContent">Byte were of assembly</param>
        /// <param name="runtime">Runtime to use</param>
        /// <returns>Deployment instance</returns>
        private CTXWFDeploymentInstance Deploy(byte[] assemblyContent, GALRETIAWorkflowRuntime runtime)
        {
            CTXWFDeploymentInstance instance = null;
            // Update mode returns the job's existing deployment instance, so Finish can schedule
            // against it in the same way as a fresh deployment. Deployment failures are reported
            // through runtimeHelper.HasError, which the caller checks.
            if (!wizardCache.IsUpdateMode)
            {
                instance = runtimeHelper.DeployWorkflow(runtime, assemblyContent, workflow.Name);
            }
            else
            {
                // Simulate to have Update as a new instance
                instance = job.DeploymentInstance;
            }

            return instance;
        }

        /// <summary>
        /// Check whether the selected wf has parameterera. 
        /// <remarks>Query the db to make sure whether it has parameters everytime the property grid has been loaded. 
        /// Previously, the PropertyGridControl called a PopulateFromWorkflowProject, which causes the property grid to be loaded</remarks>
        /// </summary>
        public void InitHasParameters()
        {
            // Always reset it in case changes have been made to it.
            Cache.HasParameters = false;

            // The flag ends true only when the project XML has a WorkflowParameters element whose
            // first occurrence has at least one child node. A missing file, a missing element or
            // an element with no children leaves it false.
            byte[] sourceData = MainWindow.WorkflowStore.GetWorkflowProjectFile(this.WorkFlowObject.ID);
            if(null != sourceData)
            { 
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver keeps Load from fetching external resources, such as a DTD
                // referenced by the document.
                xmlDocument.XmlResolver = null;
                System.IO.MemoryStream workflowStream = new System.IO.MemoryStream(sourceData);
                xmlDocument.Load(workflowStream);

                // Only the first WorkflowParameters element in document order is examined.
                XmlNodeList paraentNodes = xmlDocument.GetElementsByTagName("WorkflowParameters");
                if (paraentNodes != null)
                {
                    XmlNode parentNode = paraentNodes.Item(0);
                    if (parentNode != null)
                    {
                        if (!parentNode.HasChildNodes)
                        {
                            return;
                        }

                        XmlNodeList parameterNodeList = parentNode.ChildNodes;
                        if (parameterNodeList.Count > 0)
                        {
                            Cache.HasParameters = true;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Names are compared ordinally, ignoring case; every item whose name matches gets the
        /// value, and keys with no matching item are ignored. PropertyItems must not be null.
        /// </summary>
        public void UpdateParameterValue(KeyValuePair<string, object> item)
        {
            foreach (PropertyItem p in wizardCache.PropertyItems)
            {
                if (string.Equals(p.Name, item.Key, StringComparison.OrdinalIgnoreCase))
                {
                    p.Value = item.Value;
                }
            }
        }


        /// <summary>
        /// Gets wizard cache
        /// </summary>
        public WizardCache Cache
        {
            get
            {
                return wizardCache;
            }
        }

        /// <summary>
        /// Gets reference to main windows
        /// </summary>
        public MainWindowClass MainWindow
        {
            get
            {
                return mainWindow;
            }
        }

        /// <summary>
        /// Gets runtime helper
        /// </summary>
        public UIHelper.Runtime RuntimeHelper
        {
            get
            {
                return runtimeHelper;
            }
        }

        /// <summary>
        /// Gets current workflow in the list
        /// </summary>
        public DAL.Workflow WorkFlowObject
        {
            get
            {
                return workflow;
            }
        }

        /// <summary>
        /// Gets a value indicating whether error happened
        /// </summary>
        public bool HasError
        {
            get
            {
                return hasError;
            }
        }

        /// <summary>
        /// Allow user to drag the UI surface
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">MouseEvent</param>
        private void JobWizard_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Records where the left button went down over TitleArea, relative to the window;
            // JobWizard_MouseMove uses this point as the drag origin.
            MouseEventArgs arg = e;
            if (arg.LeftButton == MouseButtonState.Pressed && TitleArea.IsMouseOver)
            {
                this.lastPoint = arg.GetPosition(this);
            }
        }

        /// <summary>
        /// Allow user to drag the UI surface
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">MouseEvent</param>
        private void JobWizard_MouseMove(object sender, MouseEventArgs e)
        {
            MouseEventArgs arg = e;
            // Moves the window by the pointer's offset from lastPoint. Example: lastPoint (50, 10)
            // and pointer at (55, 12) move the window 5 right and 2 down. The pointer then sits at
            // lastPoint again relative to the window, so each event adds only the newest movement.
            if (arg.LeftButton == MouseButtonState.Pressed && TitleArea.IsMouseOver &&
                this.lastPoint.X >= 0 && this.lastPoint.Y >= 0)
            {
                this.Top = this.Top + (arg.GetPosition(this).Y - this.lastPoint.Y);
                this.Left = this.Left + (arg.GetPosition(this).X - this.lastPoint.X);
            }
        }

        /// <summary>
        /// Change wizard title along the way
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        private void WizardFrame_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Shows each navigated page's title as the subtitle; null content is skipped.
            Page page = (Page)e.Content;
            if (page != null)
            {
                this.SubTitle.Text = page.Title;
            }
        }

        /// <summary>
        /// Event handler for the Next button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnNextButtonClick(object sender, RoutedEventArgs e)
        {
            // wizardManager is null after the update constructor exits early, so the null check
            // keeps the button from acting.
            if (wizardManager != null)
            {
                wizardManager.GoNext();
            }
        }

        /// <summary>
        /// Event handler for the Back button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnBackButtonClick(object sender, RoutedEventArgs e)
        {
            if (wizardManager != null)
            {
                wizardManager.GoBack();
            }
        }

        /// <summary>
        /// Event handler for the Cancel button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Event handler for the Finish button click event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnFinishButtonClick(object sender, RoutedEventArgs e)
        {
            // Stays true unless a failure path below clears it; only then does the window close
            // with DialogResult true.
            bool jobSuccessfullyScheduled = true;
            Cursor savedCursor = this.Cursor;
            // The wait cursor is put back in the finally block after the deployment attempt.
            this.Cursor = Cursors.Wait;
            if (runtimeHelper == null)
            {
                return;
            }

            if (workflow == null)
            {
                return;
            }

            // Runs before any Cache value is read below.
            wizardManager.SaveState();
            
            try
            {
                // Chain: stored compressed assembly, extracted bytes, runtime found by the cached
                // name, then deployment; each missing link shows its own error message.
                byte[] assembly = mainWindow.WorkflowStore.GetWorkflowAssembly(this.workflow.ID);
                if (assembly != null)
                {
                    CompressionHelper compressionHelper = new CompressionHelper();
                    byte[] assemblyContent = compressionHelper.ExtractAssemblyFromCompressedStream(assembly);
                    if (assemblyContent != null)
                    {
                        GALRETIAWorkflowRuntime runtime = runtimeHelper.FindRuntimeByName(Cache.Runtime);
                        if (runtime != null)
                        {
                            CTXWFDeploymentInstance instance = Deploy(assemblyContent, runtime);

                            // The HasError check happens after Deploy, so it covers a failed
                            // deployment in new mode.
                            if (runtimeHelper.HasError == false)
                            {
                                if (instance != null)
                                {
                                    // RunNow sets runNow and clears ScheduleInfo. Any other type
                                    // except DeployOnly passes the saved schedule bytes. In both
                                    // cases the property items are exported as a hash table of
                                    // parameters.
                                    if (Cache.Schedule != ScheduleType.DeployOnly)
                                    {
                                        bool runNow = false;
                                        if (Cache.Schedule == ScheduleType.RunNow)
                                        {
                                            runNow = true; 
                                            Cache.ScheduleInfo = null;
                                        }

                                        Hashtable paramTable = PropertyGridControl.ExportToHash(Cache.PropertyItems);
                                        // A new job gets an empty ID; update mode passes the
                                        // existing job's ID.
                                        string jobID = string.Empty;

                                        if (wizardCache.IsUpdateMode && job != null)
                                        {
                                            jobID = job.ID.ToString();
                                        }

                                        runtimeHelper.ScheduleWorkflow(runtime, instance, runNow, Cache.ScheduleInfo, paramTable, jobID);
                                    }
                                    else if (wizardCache.IsUpdateMode)
                                    {
                                        // DeployOnly in update mode passes the existing job with
                                        // no schedule and no parameters. DeployOnly in new mode
                                        // schedules nothing.
                                        runtimeHelper.ScheduleWorkflow(runtime, instance, false, null, null, job.ID.ToString());
                                    }

                                    // HasError was false before the scheduling calls, so it is
                                    // set only by the one above, if any.
                                    if (runtimeHelper.HasError)
                                    {
                                        jobSuccessfullyScheduled = false;
                                        MessageBox.Show(
                                            runtimeHelper.LastErrorMessage,
                                            Properties.Resources.Error,
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Exclamation);
                                    }

                                    // The refresh runs even when scheduling failed, as long as a
                                    // deployment instance exists.
                                    this.mainWindow.RefreshDeploymentCache(this.runtimeHelper, Cache.Server);
                                }
                            }
                            else
                            {
                                jobSuccessfullyScheduled = false;
                                MessageBox.Show(
                                    runtimeHelper.LastErrorMessage,
                                    Properties.Resources.Error,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Exclamation);
                            }
                        }
                        else
                        {
                            jobSuccessfullyScheduled = false;
                            MessageBox.Show(
                                Properties.Resources.InvalidRuntime,
                                Properties.Resources.Error,
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
                        }
                    }
                    else
                    {
                        jobSuccessfullyScheduled = false;
                        MessageBox.Show(
                            Properties.Resources.ProjectNotCompiledError,
                            Properties.Resources.Error,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    jobSuccessfullyScheduled = false;
                    MessageBox.Show(
                        Properties.Resources.InvalidWorkflowProject,
                        Properties.Resources.Error,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the chain is shown with its message, and the window stays open.
                jobSuccessfullyScheduled = false;
                MessageBox.Show(
                    ex.Message,
                    Properties.Resources.Error,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
            finally 
            {
                this.Cursor = savedCursor;
            }

            // After any failure the window remains open, so the user can change settings and
            // retry, or cancel.
            if (jobSuccessfullyScheduled)
            {
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
