/*
 * Shows one scheduled job in a WPF window: a tree of its workflow instances, with child-job
 * instances grouped under the instance that invoked them, the job's parameters, a read-only
 * workflow designer for the selected instance, and a log of tracking events. Instances and
 * deployments are fetched by running PowerShell commands in a runspace that loads a snap-in, and
 * each job's workflow project is fetched into a folder that is cached per job id. Selecting an
 * instance first rebuilds the designer, then replays the instance's stored events and, for live
 * instances, subscribes to new ones. Live callbacks are moved onto the UI thread and pass through
 * the same tracking-profile filter, which feeds the log and the per-activity and per-workflow
 * status queues held by the designer core. Those queues drive the status glyphs and, together with
 * a permission check against the runtime, decide whether Resume, Pause and Stop are enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Diagnostics;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using WFSDesignerLibrary;
using UISecurityHelper = Obrotro.WorkflowStudio.Helpers.UISecurityHelper;

namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// Interaction logic for JobInspectionWindow.xaml
    /// </summary>
    public partial class JobInspectionWindow : Window, IWorkflowEventClientCallback
    {
        #region Fields

        /// <summary>
        /// Backs ScheduleInstance. It is registered without metadata, so its default is null. The
        /// refresh methods read JobId, WorkflowRuntime and the parameter dictionary from it without
        /// null checks, so the constructor's assignment must be a real instance.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ScheduleInstanceProperty = System.Windows.DependencyProperty.Register(
                                                                                "ScheduleInstance",
                                                                                typeof(CTXWFScheduleInstance),
                                                                                typeof(JobInspectionWindow));

        /// <summary>
        /// Used only for the schedule's own job. When the selected instance belongs to a child job,
        /// that job's deployment is fetched with Get-DeployedWorkflow instead.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DeploymentInstanceProperty = System.Windows.DependencyProperty.Register(
                                                                                "DeploymentInstance",
                                                                                typeof(CTXWFDeploymentInstance),
                                                                                typeof(JobInspectionWindow));

        /// <summary>
        /// Holds only the instances whose JobId equals the schedule's JobId. Instances of child
        /// jobs are attached beneath these in named groups and are not added here.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WorkflowInstancesProperty = System.Windows.DependencyProperty.Register(
                                                                                "WorkflowInstances",
                                                                                typeof(ObservableCollection<TrackingWorkflowInstanceWrapper>),
                                                                                typeof(JobInspectionWindow));

        /// <summary>
        /// Mirrors the tree view's selection and is set on every selection change. It becomes null
        /// when the newly selected item is not a TrackingWorkflowInstanceWrapper.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedWorkflowInstanceProperty = System.Windows.DependencyProperty.Register(
                                                                                "SelectedWorkflowInstance",
                                                                                typeof(TrackingWorkflowInstanceWrapper),
                                                                                typeof(JobInspectionWindow));

        /// <summary>
        /// Name and value pairs copied from the schedule's parameter dictionary by
        /// RefreshWorkflowParameters, rebuilt on construction and on refresh.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WorkflowParametersProperty = System.Windows.DependencyProperty.Register(
                                                                                "WorkflowParameters",
                                                                                typeof(ObservableCollection<WorkflowParameter>),
                                                                                typeof(JobInspectionWindow));

        /// <summary>
        /// Rows of the log pane. Its CollectionChanged handler widens the description column, and
        /// replay compares entries by EventOrder so the same tracking record is not logged twice.
        /// </summary>
        public static readonly System.Windows.DependencyProperty LogEntriesProperty = System.Windows.DependencyProperty.Register(
                                                                                "LogEntries",
                                                                                typeof(ObservableCollection<LogEntry>),
                                                                                typeof(JobInspectionWindow));

        public static readonly System.Windows.DependencyProperty JobNameProperty = System.Windows.DependencyProperty.Register(
                                                                                "JobName",
                                                                                typeof(string),
                                                                                typeof(JobInspectionWindow));

        /// <summary>
        /// Built once in the constructor from the JobInspection resource, a spaced hyphen and the
        /// job name, so changing JobName later does not update the title.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WindowTitleProperty = System.Windows.DependencyProperty.Register(
                                                                                "WindowTitle",
                                                                                typeof(string),
                                                                                typeof(JobInspectionWindow));

        /// <summary>
        /// Each routed command takes its menu text from the resources; the handlers named after
        /// each command, ending in CanExecute and Execute, are in the command handler region below.
        /// </summary>
        public static RoutedUICommand FilePageSetupCommand = new RoutedUICommand(WFSResources.Properties.Resources.FilePageSetupCommandText, "FilePageSetupCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand FilePrintCommand = new RoutedUICommand(WFSResources.Properties.Resources.FilePrintCommandText, "FilePrintCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand FileExitCommand = new RoutedUICommand(WFSResources.Properties.Resources.FileExitCommandText, "FileExitCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand EditCopyCommand = new RoutedUICommand(WFSResources.Properties.Resources.EditCopyCommandText, "EditCopyCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand ViewRefreshCommand = new RoutedUICommand(WFSResources.Properties.Resources.ViewRefreshCommandText, "ViewRefreshCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand WorkflowResumeCommand = new RoutedUICommand(WFSResources.Properties.Resources.WorkflowResumeCommandText, "WorkflowResumeCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand WorkflowPauseCommand = new RoutedUICommand(WFSResources.Properties.Resources.WorkflowPauseCommandText, "WorkflowPauseCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand WorkflowStopCommand = new RoutedUICommand(WFSResources.Properties.Resources.WorkflowStopCommandText, "WorkflowStopCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand WorkflowOpenCommand = new RoutedUICommand(WFSResources.Properties.Resources.WorkflowOpenCommandText, "WorkflowOpenCommand", typeof(JobInspectionWindow));
        public static RoutedUICommand HelpUserGuideCommand = new RoutedUICommand(WFSResources.Properties.Resources.HelpUserGuideCommandText, "HelpUserGuideCommand", typeof(JobInspectionWindow));
        /// <summary>
        /// Shows or hides the log's event-order column by switching the column width between 0 and
        /// 100.
        /// </summary>
        public static RoutedUICommand ToggleEventOrderLogColumnVisibilityCommand = new RoutedUICommand(WFSResources.Properties.Resources.ToggleEventOrderLogColumnVisibilityCommandText, "ToggleEventOrderLogColumnVisibilityCommand", typeof(JobInspectionWindow));

        /// <summary>
        /// Library object used here to open workflow project files, to subscribe to and unsubscribe
        /// from runtime events, and to resume, suspend or stop instances.
        /// </summary>
        WFSDesignerLibrary.WFSDesignerLib designerLib = new WFSDesignerLibrary.WFSDesignerLib();

        /// <summary>
        /// Host application interface. It supplies local configuration, fetches workflow projects
        /// from the store, opens designer windows and is told when this window closes. The main
        /// constructor calls it without a null check, so it must be supplied there.
        /// </summary>
        IMUIInterface muiInterface;

        /// <summary>
        /// Project last opened by ShowWorkflowInDesigner. AddLogEntry for workflow events reads its
        /// Name as the entry source, so it must be set before any workflow event is logged.
        /// </summary>
        WorkflowProject workflowProject;

        /// <summary>
        /// Designer core for the current selection, disposed and replaced each time an instance is
        /// selected. Its ActivityStatus and WorkflowStatus dictionaries hold the event queues that
        /// drive glyphs and command enabling, and every event is dropped while this field is null.
        /// </summary>
        JobInspectionWorkflowCore workflowCore;

        string lastSelectedWorkflowProjectDirectory;

        /// <summary>
        /// These three fields describe the active event subscription. A non-empty service name
        /// means one exists, and UnsubscribeFromEvents needs all three to cancel it before
        /// RefreshEvents makes a new one.
        /// </summary>
        string SubscriptionServiceName;
        object SubscriptionServiceImpl;
        string SubsriptionServer;

        /// <summary>
        /// Upper bound, in device-independent pixels, for the measured description width. The
        /// column itself is set 20 wider than the measured value to leave room beside the text.
        /// </summary>
        private double maxLogEntryLength = 400;
        /// <summary>
        /// Widest description measured so far, with 0 meaning not yet measured. Because it is
        /// static, one value is shared by every JobInspectionWindow in the process.
        /// </summary>
        private static double logEntryLength = 0;

        /// <summary>
        /// Guards EventNotificationDelegateMethod so that one event is fully filtered, queued and
        /// logged before the next begins.
        /// </summary>
        private object eventNotificationLock = new object();

        /// <summary>
        /// Must match EventNotificationDelegateMethod's parameters exactly, because
        /// EventNotification binds the delegate to that method by name at run time.
        /// </summary>
        private delegate void EventNotificationDelegate(EventNotificationRequest eventNotificationRequest, bool scrollLogWindow);

        /// <summary>
        /// Read-only name and value pair shown in the parameters grid; both members are fixed at
        /// construction.
        /// </summary>
        public class WorkflowParameter
        {
            public WorkflowParameter(string name, Object paramValue)
            {
                this.name = name;
                this.paramValue = paramValue;
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
            }

            public Object ParamValue
            {
                get
                {
                    return this.paramValue;
                }
            }

            private string name;
            private Object paramValue;
        }

        /// <summary>
        /// Tracking profile from the user's configuration. When it is null every activity, workflow
        /// and user event is logged and recorded; when it is set, its track points filter them. The
        /// same profile is also handed to each TrackingWorkflowInstanceWrapper.
        /// </summary>
        TrackingProfile uiTrackingProfile = null;

        /// <summary>
        /// Context menu for the log list, created on the first Loaded event and filled from
        /// contextMenuItems.
        /// </summary>
        ContextMenu _contextMenu;
        ObservableCollection<Object> contextMenuItems = new ObservableCollection<Object>();
        #endregion

        #region Construction

        /// <summary>
        /// Leaves ScheduleInstance, muiInterface and the three collections unset, so the refresh,
        /// log and event methods can only run after they have been assigned.
        /// </summary>
        public JobInspectionWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the window as its own DataContext so XAML bindings resolve to its dependency
        /// properties, then creates the collections before the initial refresh. The order matters:
        /// the log collection and the tracking profile must exist before RefreshWorkflowInstances
        /// runs, because it may add warning entries and builds each wrapper with the profile.
        /// </summary>
        public JobInspectionWindow(string name, CTXWFScheduleInstance scheduleInstance, CTXWFDeploymentInstance deploymentInstance, IMUIInterface muiInterface)
        {
            InitializeComponent();
            this.DataContext = this;

            // Assign constructor variables
            this.ScheduleInstance = scheduleInstance;
            this.DeploymentInstance = deploymentInstance;
            this.muiInterface = muiInterface;

            // Initialize
            this.JobName = name;
            this.WindowTitle = WFSResources.Properties.Resources.JobInspection + " - " + this.JobName;

            this.Loaded += new RoutedEventHandler(JobInspectionWindow_Loaded);

            this.WorkflowInstances = new ObservableCollection<TrackingWorkflowInstanceWrapper>();
            this.WorkflowParameters = new ObservableCollection<WorkflowParameter>();
            this.LogEntries = new ObservableCollection<LogEntry>();

            // The selection handler is attached in code here. Every change of selection rebuilds
            // the designer and replays that instance's events.
            this.WorkflowInstanceTreeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(this.WorkflowInstanceTreeView_SelectedItemChanged);

            // Extracting data collections ready for binding
            System.Configuration.Configuration config = muiInterface.GetLocalConfiguration();
            // If the section is absent or of another type, the as cast yields null, which leaves
            // uiTrackingProfile null so that nothing is filtered.
            UserInfoConfigurationSection userInfoSection = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            if (userInfoSection != null)
            {
                // Configure Tracking runtime and service
                uiTrackingProfile = userInfoSection.TrackingData.UITrackingProfile;
            }

            // The first load runs synchronously inside the constructor, so the Get-Workflow call
            // finishes before the window can be shown.
            RefreshWorkflowInstances();
            RefreshWorkflowParameters();
        }

        /// <summary>
        /// Makes sure the log list has a context menu, then adds a Copy item bound to
        /// EditCopyCommand. The item is appended to contextMenuItems each time Loaded fires, and
        /// PopulateContextMenu builds the menu from that collection.
        /// </summary>
        void JobInspectionWindow_Loaded(object sender, RoutedEventArgs e)
        {

            if (_contextMenu == null)
            {
                _contextMenu = new ContextMenu();
            }
            var pasteItem = TaskHelpers.CreateNewMenuItemHelper(EditCopyCommand, "pack://application:,,,/WFSResources;component\\images\\CopyHS.png", "");
            
            contextMenuItems.Add(pasteItem);
            TaskHelpers.PopulateContextMenu(_contextMenu, contextMenuItems, 4);
            DebugListView.ContextMenu =  _contextMenu;
        }

        #endregion

        #region Properties

        public string JobName
        {
            get
            {
                return GetValue(JobNameProperty) as string;
            }
            set
            {
                SetValue(JobNameProperty, value);
            }
        }

        public string WindowTitle
        {
            get
            {
                return GetValue(WindowTitleProperty) as string;
            }
            set
            {
                SetValue(WindowTitleProperty, value);
            }
        }

        public CTXWFScheduleInstance ScheduleInstance
        {
            get
            {
                return GetValue(ScheduleInstanceProperty) as CTXWFScheduleInstance;
            }
            set
            {
                SetValue(ScheduleInstanceProperty, value);
            }
        }

        public CTXWFDeploymentInstance DeploymentInstance
        {
            get
            {
                return GetValue(DeploymentInstanceProperty) as CTXWFDeploymentInstance;
            }
            set
            {
                SetValue(DeploymentInstanceProperty, value);
            }
        }

        public ObservableCollection<TrackingWorkflowInstanceWrapper> WorkflowInstances
        {
            get
            {
                return GetValue(WorkflowInstancesProperty) as ObservableCollection<TrackingWorkflowInstanceWrapper>;
            }
            set
            {
                SetValue(WorkflowInstancesProperty, value);
            }
        }

        public TrackingWorkflowInstanceWrapper SelectedWorkflowInstance
        {
            get
            {
                return GetValue(SelectedWorkflowInstanceProperty) as TrackingWorkflowInstanceWrapper;
            }
            set
            {
                SetValue(SelectedWorkflowInstanceProperty, value);
            }
        }

        public ObservableCollection<WorkflowParameter> WorkflowParameters
        {
            get
            {
                return GetValue(WorkflowParametersProperty) as ObservableCollection<WorkflowParameter>;
            }
            set
            {
                SetValue(WorkflowParametersProperty, value);
            }
        }

        public ObservableCollection<LogEntry> LogEntries
        {
            get
            {
                return GetValue(LogEntriesProperty) as ObservableCollection<LogEntry>;
            }
            set
            {
                SetValue(LogEntriesProperty, value);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Rebuilds WorkflowParameters from ScheduleInstance.WorkflowParameterDictionary. A null
        /// dictionary leaves the list empty; ScheduleInstance itself must be non-null. Each
        /// dictionary entry becomes one WorkflowParameter, in the dictionary's enumeration order.
        /// </summary>
        private void RefreshWorkflowParameters()
        {
            this.WorkflowParameters.Clear();

            // Only fill when there is data
            if (ScheduleInstance.WorkflowParameterDictionary != null)
            {
                // Get the dictionary from the ScheduleInstance
                foreach (var parameter in ScheduleInstance.WorkflowParameterDictionary.ObjectDictionary)
                {
                    WorkflowParameter workflowParameter = new WorkflowParameter(parameter.Key, parameter.Value);
                    // Values are shown as returned by the dictionary, with no conversion or
                    // formatting here.
                    this.WorkflowParameters.Add(workflowParameter);
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reloads the instance tree from the runtime. Get-Workflow returns the job's instances
        /// and, with IncludeChildJobs, instances of the jobs it invoked. The schedule's own
        /// instances become top-level entries; every other instance is attached to the top-level
        /// entry whose WorkflowInstanceId equals its InvokingWorkflowInstanceId, grouped by
        /// WorkflowType. The invoker search covers top-level entries only, so an instance invoked
        /// by a child instance is not placed and is reported as a warning log entry instead.
        /// </summary>
        private void RefreshWorkflowInstances()
        {
            // Dispose all existing TrackingWorkflowInstanceWrappers
            DisposeTrackingWorkflowInstanceWrappers();

            // Clear out all existing TrackingWorkflowInstanceWrappers
            WorkflowInstances.Clear();

            // Execute Get-Workflow
            Collection<PSObject> getWorkflowInstanceResults;
            // A fresh runspace with the snap-in is opened for this single call. It is disposed
            // with its pipeline when the using blocks end, and only the results collection is
            // kept.
            using (System.Management.Automation.Runspaces.Runspace getWorkflowInstanceRunspace = CreateRunspace())
            {
                getWorkflowInstanceRunspace.Open();

                using (System.Management.Automation.Runspaces.Pipeline getWorkflowInstancePipeline = getWorkflowInstanceRunspace.CreatePipeline())
                {
                    System.Management.Automation.Runspaces.Command getWorkflowInstanceCommand = new System.Management.Automation.Runspaces.Command("Get-Workflow");
                    // The schedule's runtime tells Get-Workflow where to query; child-job
                    // instances are looked up on the same runtime.
                    getWorkflowInstanceCommand.Parameters.Add("WorkflowRuntime", ScheduleInstance.WorkflowRuntime);

                    string[] jobIds = new string[] { ScheduleInstance.JobId.ToString() };
                    // Only the single job id, as a string, is passed as JobIds.
                    getWorkflowInstanceCommand.Parameters.Add("JobIds", jobIds[0]);

                    // IncludeChildJobs brings back child-job instances in the same call, so no
                    // second query is needed to build the tree.
                    getWorkflowInstanceCommand.Parameters.Add("IncludeChildJobs", true);
                    getWorkflowInstancePipeline.Commands.Add(getWorkflowInstanceCommand);

                    // Invoke runs synchronously on the calling thread, which here is the UI
                    // thread. A terminating error from the command propagates out of this method.
                    getWorkflowInstanceResults = getWorkflowInstancePipeline.Invoke();
                }
            }

            // Take temporary list so that we can add child workflow instances after all of the main workflow instances have been added
            List<TrackingWorkflowInstanceWrapper> tempWorkflowInstances = new List<TrackingWorkflowInstanceWrapper>();

            // Process GALRETIATrackingWorkflowInstance results
            foreach (PSObject returnObject in getWorkflowInstanceResults)
            {
                // Each result's BaseObject is cast directly, so a result of any other type throws
                // InvalidCastException and ends the refresh part way through.
                GALRETIATrackingWorkflowInstance galretiaTrackingWorkflowInstance = (GALRETIATrackingWorkflowInstance)returnObject.BaseObject;
                TrackingWorkflowInstanceWrapper trackingWorkflowInstanceWrapper = new TrackingWorkflowInstanceWrapper(galretiaTrackingWorkflowInstance, uiTrackingProfile);

                // Example: with schedule JobId A, an instance of job A goes straight into
                // WorkflowInstances, while an instance of child job B waits in the temporary list
                // until every job-A instance is present.
                if (this.ScheduleInstance.JobId == trackingWorkflowInstanceWrapper.GALRETIATrackingWorkflowInstance.JobId)
                {
                    WorkflowInstances.Add(trackingWorkflowInstanceWrapper);
                }
                else
                {
                    tempWorkflowInstances.Add(trackingWorkflowInstanceWrapper);
                }
            }

            // Iterate through the list of child workflow instances and add them to the grouping child collections within the invoking workflow instances
            foreach (TrackingWorkflowInstanceWrapper childTrackingWorkflowInstanceWrapper in tempWorkflowInstances)
            {
                TrackingWorkflowInstanceWrapper invokingTrackingWorkflowInstanceWrapper = null;

                // Find the invoking TrackingWorkflowInstanceWrapper
                foreach (TrackingWorkflowInstanceWrapper tempTrackingWorkflowInstanceWrapper in this.WorkflowInstances)
                {
                    // A child matches the first top-level instance whose WorkflowInstanceId equals
                    // the child's InvokingWorkflowInstanceId; the search stops at the first match.
                    if (childTrackingWorkflowInstanceWrapper.GALRETIATrackingWorkflowInstance.InvokingWorkflowInstanceId == tempTrackingWorkflowInstanceWrapper.GALRETIATrackingWorkflowInstance.WorkflowInstanceId)
                    {
                        invokingTrackingWorkflowInstanceWrapper = tempTrackingWorkflowInstanceWrapper;
                        break;
                    }
                }

                if (invokingTrackingWorkflowInstanceWrapper == null)
                {
                    // The warning carries no activity name and uses the current time rather than
                    // any event time.
                    LogEntry logEntry = new LogEntry(LogEntry.Status.Warning, "", "Invoking workflow instance for workflow instance ID = " + childTrackingWorkflowInstanceWrapper.GALRETIATrackingWorkflowInstance.InvokingWorkflowInstanceId + " was not found", System.DateTime.Now);
                    AddLogEntry(logEntry);
                }
                else
                {
                    // Children of the same WorkflowType share one NamedObservableCollection under
                    // their invoker. For example, three children of type X and one of type Y give
                    // two groups, one with three members and one with one.
                    NamedObservableCollection namedChildTrackingWorkflowInstanceWrappers = null;

                    // See if a NamedObservableCollection name for this workflow type already exists within the list of ChildWorkflowCollections
                    foreach (NamedObservableCollection namedTrackingWorkflowInstanceWrappers in invokingTrackingWorkflowInstanceWrapper.ChildWorkflowCollections)
                    {
                        if (namedTrackingWorkflowInstanceWrappers.Name == childTrackingWorkflowInstanceWrapper.GALRETIATrackingWorkflowInstance.WorkflowType)
                        {
                            namedChildTrackingWorkflowInstanceWrappers = namedTrackingWorkflowInstanceWrappers;
                            break;
                        }
                    }

                    if (namedChildTrackingWorkflowInstanceWrappers == null)
                    {
                        // create new NamedObservableCollection for this Workflow Type
                        namedChildTrackingWorkflowInstanceWrappers = new NamedObservableCollection(childTrackingWorkflowInstanceWrapper.GALRETIATrackingWorkflowInstance.WorkflowType);

                        // A group is created and added to the invoker the first time a child of
                        // that type is seen; later children of the type reuse it.
                        invokingTrackingWorkflowInstanceWrapper.ChildWorkflowCollections.Add(namedChildTrackingWorkflowInstanceWrappers);
                    }

                    // add TrackingWorkflowInstanceWrapper to NamedObservableCollection of child workflow instances
                    namedChildTrackingWorkflowInstanceWrappers.Add(childTrackingWorkflowInstanceWrapper);
                }
            }
        }

        // Get the deployment instance for a job
        private CTXWFDeploymentInstance GetDeploymentInstanceFromJobId(Guid JobId)
        {
            // Runs Get-DeployedWorkflow for the job id on the schedule's runtime. It returns the
            // last result's BaseObject as a CTXWFDeploymentInstance, so the result is null when
            // the command returns nothing or when the last result is of another type.
            CTXWFDeploymentInstance returnValue = null;
            // Execute Get-DeployedWorkflow
            Collection<PSObject> getDeploymentInstanceResults;
            using (System.Management.Automation.Runspaces.Runspace getDeploymentInstanceRunspace = CreateRunspace())
            {
                getDeploymentInstanceRunspace.Open();

                using (System.Management.Automation.Runspaces.Pipeline getDeploymentInstancePipeline = getDeploymentInstanceRunspace.CreatePipeline())
                {
                    System.Management.Automation.Runspaces.Command getDeploymentInstanceCommand = new System.Management.Automation.Runspaces.Command("Get-DeployedWorkflow");
                    getDeploymentInstanceCommand.Parameters.Add("WorkflowRuntime", ScheduleInstance.WorkflowRuntime);
                    string[] jid = new string[] { JobId.ToString() };
                    getDeploymentInstanceCommand.Parameters.Add("jid", jid[0]);
                    getDeploymentInstancePipeline.Commands.Add(getDeploymentInstanceCommand);

                    getDeploymentInstanceResults = getDeploymentInstancePipeline.Invoke();
                }
            }
            foreach (PSObject returnObject in getDeploymentInstanceResults)
            {
                // The as cast turns a result of another type into null, and that null still
                // overwrites any earlier match.
                CTXWFDeploymentInstance deploymentInstance = returnObject.BaseObject as CTXWFDeploymentInstance;
                returnValue = deploymentInstance;
            }
            return returnValue;
        }
        
        /// <summary>
        /// Create Invoke Command Runspace to load PS snapin
        /// </summary>
        /// <returns></returns>
        private System.Management.Automation.Runspaces.Runspace CreateRunspace()
        {
            // Builds a runspace configuration with the snap-in added so that the commands invoked
            // by the callers can resolve. The warning output is received but not examined. The
            // runspace is returned unopened; each caller opens it and disposes of it.
            System.Management.Automation.Runspaces.RunspaceConfiguration rsConfig = System.Management.Automation.Runspaces.RunspaceConfiguration.Create();
            System.Management.Automation.PSSnapInException warning;
            rsConfig.AddPSSnapIn("Obrotro.WorkflowStudio.Core", out warning);
            return System.Management.Automation.Runspaces.RunspaceFactory.CreateRunspace(rsConfig);
        }

        private void WorkflowInstanceTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Setting the cursor back to null in the finally block restores the inherited cursor
            // even if the designer or replay throws.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                // Replace selection
                TrackingWorkflowInstanceWrapper currentTrackingWorkflowInstance = e.NewValue as TrackingWorkflowInstanceWrapper;
                // The selection is stored before the log is cleared. Clearing raises a Reset,
                // which also resets the column width measurement in LogEntries_CollectionChanged.
                this.SelectedWorkflowInstance = currentTrackingWorkflowInstance;

                // Clear the log pane
                this.LogEntries.Clear();

                // ShowWorkflowInDesigner must run first. It replaces workflowCore, so the status
                // queues start empty, and EventNotificationDelegateMethod drops every event while
                // workflowCore is null. RefreshEvents then fills the cleared log and the fresh
                // queues together.
                if (this.SelectedWorkflowInstance != null)
                {
                    ShowWorkflowInDesigner();

                    RefreshEvents();
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }

        /// <summary>
        /// Cancels the current subscription, if there is one, on the server that RefreshEvents
        /// recorded. The server name is resolved through DNS, and the first IPv4 address is used
        /// when one exists, otherwise the name itself. If DNS returns no addresses, the unsubscribe
        /// call is skipped but the subscription is still treated as gone. If the lookup throws, the
        /// exception leaves the method and the name stays set.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            // Unsubscribe to any existing event subscriptions
            if (!String.IsNullOrEmpty(this.SubscriptionServiceName))
            {
                IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(this.SubsriptionServer);
                if (hostEntry != null && hostEntry.AddressList.Length > 0)
                {
                    string host = this.SubsriptionServer;

                    // try to locate the first IPv4 address
                    foreach (System.Net.IPAddress ipaddress in hostEntry.AddressList)
                    {
                        // Example: an address list with an IPv6 entry first and an IPv4 entry
                        // second yields the IPv4 address as text.
                        if (ipaddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            host = ipaddress.ToString();
                            break;
                        }
                    }

                    // unsubscribe from workflow events on the subscription server
                    designerLib.UnSubscribeToWorkflowEvents(this.SubscriptionServiceName, this.SubscriptionServiceImpl, host);
                }
                // Clearing the name is what marks the subscription as gone, so a second call does
                // nothing.
                this.SubscriptionServiceName = null;
            }
        }

        /// <summary>
        /// Subscribes to the newly selected instance and replays its stored history. Any earlier
        /// subscription is cancelled first, so the window listens to at most one instance at a
        /// time. Only instances that are Running, Created or Suspended get a live subscription;
        /// instances in other states show history only.
        /// </summary>
        private void RefreshEvents()
        {
            UnsubscribeFromEvents();

            if (this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowStatus == System.Workflow.Runtime.WorkflowStatus.Running ||
                this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowStatus == System.Workflow.Runtime.WorkflowStatus.Created ||
                this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowStatus == System.Workflow.Runtime.WorkflowStatus.Suspended)
            {
                // If DNS returns no addresses for the runtime's server, no subscription is made,
                // but the history below is still replayed.
                IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                if (hostEntry != null && hostEntry.AddressList.Length > 0)
                {
                    string host = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName;

                    foreach (System.Net.IPAddress ipaddress in hostEntry.AddressList)
                    {
                        if (ipaddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            host = ipaddress.ToString();
                            break;
                        }
                    }

                    // This window is passed as the callback target and its Dispatcher is passed
                    // for marshalling. The fields set next record what UnsubscribeFromEvents
                    // needs, and they store the server name rather than the resolved address.
                    designerLib.SubscribeToWorkflowEvents(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId, this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServiceName, this, host, this.Dispatcher);
                    this.SubscriptionServiceName = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServiceName;
                    this.SubscriptionServiceImpl = this;
                    this.SubsriptionServer = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName;
                }
            }

            // Process all historical workflow events
            foreach (WorkflowEventNotificationRecord workflowRecord in this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowEvents)
            {
                // Historical records take the same path as live ones, with scrolling turned off so
                // the list scrolls only once at the end. The EventOrder check skips records
                // already logged. Workflow, activity and user records are replayed in three
                // passes, so the log groups them by kind rather than by EventOrder.
                if (!IsEventInLog(workflowRecord.EventOrder))
                {
                    EventNotificationRequest eventNotificationRequest = new EventNotificationRequest(null);
                    eventNotificationRequest.EventNotificationRecord = workflowRecord;
                    EventNotificationDelegateMethod(eventNotificationRequest, false);
                }
            }

            // Process all historical activity events
            foreach (ActivityEventNotificationRecord activityRecord in this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.ActivityEvents)
            {
                if (!IsEventInLog(activityRecord.EventOrder))
                {
                    EventNotificationRequest eventNotificationRequest = new EventNotificationRequest(null);
                    eventNotificationRequest.EventNotificationRecord = activityRecord;
                    EventNotificationDelegateMethod(eventNotificationRequest, false);
                }
            }

            // Process all historical user events
            foreach (UserEventNotificationRecord userRecord in this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.UserEvents)
            {
                if (!IsEventInLog(userRecord.EventOrder))
                {
                    EventNotificationRequest eventNotificationRequest = new EventNotificationRequest(null);
                    eventNotificationRequest.EventNotificationRecord = userRecord;
                    EventNotificationDelegateMethod(eventNotificationRequest, false);
                }
            }

            // This method runs on the UI thread and live callbacks use Dispatcher.Invoke, so no
            // live event is handled until the replay has finished.
            ScrollLogToEnd();
        }

        /// <summary>
        /// Searches the log linearly for an entry with the given EventOrder and returns false for
        /// an empty log. Each replayed record scans the whole log, so replay cost grows with the
        /// square of its size: 1,000 records need up to about 500,000 comparisons.
        /// </summary>
        private bool IsEventInLog(int eventOrder)
        {
            bool eventInLog = false;
            foreach (LogEntry logEntry in this.LogEntries)
            {
                if (logEntry.EventOrder == eventOrder)
                {
                    eventInLog = true;
                    break;
                }
            }

            return (eventInLog);
        }

        /// <summary>
        /// Finds the workflow project for the selected instance's job and rebuilds the designer
        /// from it. The project folder is looked up in JobInspectionGlobals.JobIdToTempPathDict,
        /// which is reached through the type and is therefore shared by every window. On a miss,
        /// the project is fetched from the store by the deployed workflow's name and version, and
        /// it is cached under the job id only when a folder comes back.
        /// </summary>
        private void ShowWorkflowInDesigner()
        {
            string workflowProjectDirectory = null;
            if (JobInspectionGlobals.JobIdToTempPathDict.ContainsKey
                (this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId))
            {
                // On a cache hit the folder is reused without contacting the store; the designer
                // below is still rebuilt.
                workflowProjectDirectory = JobInspectionGlobals.JobIdToTempPathDict[this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId];
                // The cached project is reused, but the designer is built again so that each
                // instance starts with empty recorded statuses.
                lastSelectedWorkflowProjectDirectory = workflowProjectDirectory;
            }
            else
            {
                CTXWFDeploymentInstance check = null;
                // The schedule's own job uses the deployment passed to the constructor; a child
                // job's deployment is queried from the runtime.
                if (this.ScheduleInstance.JobId == this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId)
                {
                    check = this.DeploymentInstance;
                }
                else
                {
                    check = this.GetDeploymentInstanceFromJobId(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId);
                }
                AssemblyName assemblyName = new AssemblyName(check.WorkflowStrongName);
                // Only the text after the last dot is sent as the name, so "A.B.Flow" becomes
                // "Flow". A name without a dot is sent whole.
                int lastDot = check.WorkflowName.LastIndexOf(".");

                // Download project to temporary directory from the Workflow Workflow Store for a given product
                if (lastDot >= 0)
                {
                    string workflowSimpleName = check.WorkflowName.Substring(lastDot + 1);
                    workflowProjectDirectory = muiInterface.GetWorkflowProjectFromStoreForInspection(workflowSimpleName, assemblyName.Version.ToString());
                }
                else
                {
                    workflowProjectDirectory = muiInterface.GetWorkflowProjectFromStoreForInspection(check.WorkflowName, assemblyName.Version.ToString());
                }
                // An empty result is not cached, so the next selection of the same job asks the
                // store again.
                if (!string.IsNullOrEmpty(workflowProjectDirectory))
                {
                    JobInspectionGlobals.JobIdToTempPathDict.Add(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId, workflowProjectDirectory);
                }

                lastSelectedWorkflowProjectDirectory = workflowProjectDirectory;
            }

            // When the folder is empty, workflowProject is not reassigned, so the designer below
            // is built from the project the field already holds.
            if (!string.IsNullOrEmpty(workflowProjectDirectory))
            {
                // Get workflow project for a given project directory
                string[] workflowProjectFileList = Directory.GetFiles(workflowProjectDirectory, "*" + WFSResources.Properties.Resources.WfsProjectExtension, SearchOption.AllDirectories);
                // The folder is searched recursively for files with the project extension.
                // Anything other than exactly one match returns early, leaving the previous
                // designer and workflowCore in place.
                if (workflowProjectFileList.Count() != 1)
                {
                    return;
                }
                workflowProject = designerLib.OpenWorkflowProject(workflowProjectFileList[0]);
            }

            // Create new design surface each time
            if (workflowCore != null)
            {
                // The previous core is disposed before its replacement is built, so only one
                // design surface exists at a time.
                workflowCore.Dispose();
                workflowCore = null;
            }

            workflowCore = new JobInspectionWorkflowCore(workflowProject);
            // Loader errors are traced rather than thrown, so the designer still shows whatever
            // part of the workflow did load.
            if (workflowCore.WorkflowLoader.HasLoaderErrors)
            {
                Exception e = new Exception(workflowCore.WorkflowLoader.LoaderErrorMessage);
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, e, 8307);
            }

            JobInspectionDesignerViewControl designerViewControl = new JobInspectionDesignerViewControl(workflowCore);
            // The Windows Forms designer control is placed inside the WPF window through the
            // WindowsFormsHost.
            DesignSurfaceWindowsFormsHost.Child = designerViewControl;

            IComponentChangeService service = workflowCore.DesignSurface.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (service != null)
            {
                // Every attempted edit on the design surface reaches
                // componentChangeService_ComponentChanging, which throws to block it and keeps the
                // inspected workflow unchanged.
                service.ComponentChanging += new ComponentChangingEventHandler(componentChangeService_ComponentChanging);
            }

            // The selection service is taken from workflowCore, whereas the change service above
            // comes from its DesignSurface.
            ISelectionService selectionService = workflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                selectionService.SelectionChanged += new EventHandler(selectionService_SelectionChanged);
            }
        }

        /// <summary>
        /// Copies the designer's selection into the log list. All rows are unselected, then every
        /// log entry whose ActivityName equals a selected activity's Name is selected. Components
        /// that are not activities are ignored. ContainerFromItem returns null for rows that have
        /// no generated container, such as virtualized rows scrolled out of view, so those rows
        /// stay unselected.
        /// </summary>
        private void selectionService_SelectionChanged(object sender, EventArgs e)
        {
            ISelectionService selectionService = workflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                ICollection selectedObjs = selectionService.GetSelectedComponents();
                DebugListView.UnselectAll();
                foreach (object sel in selectedObjs)
                {
                    if (sel is Activity)
                    {
                        foreach(LogEntry log in LogEntries)
                        {
                            if (((Activity)sel).Name == log.ActivityName)
                            {
                                System.Windows.DependencyObject dObj = DebugListView.ItemContainerGenerator.ContainerFromItem(log);
                                if (dObj != null && dObj is ListViewItem)
                                {
                                    ((ListViewItem)dObj).IsSelected = true;
                                }
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Raised before any component on the inspection surface changes. Throwing here stops the
        /// change, because the exception propagates to whatever started the edit.
        /// </summary>
        private void componentChangeService_ComponentChanging(object sender, ComponentChangingEventArgs e)
        {
            // Reject any change to the inspected workflow
            throw new Exception();
        }

        /// <summary>
        /// Adds a ready-made entry, such as a warning or a command error, after tracing its
        /// description at Information level.
        /// </summary>
        private void AddLogEntry(LogEntry logEntry, bool scrollLogWindow)
        {
            TraceHelper.TraceMessage(SourceNameConstants.DUI, TraceEventType.Information, EventID.DebugMessage, logEntry.LogDescription);
            this.LogEntries.Add(logEntry);
            if (scrollLogWindow)
            {
                ScrollLogToEnd();
            }
        }

        /// <summary>
        /// The overloads without a scroll flag always scroll, which suits single entries. Replay
        /// passes false and scrolls once at the end.
        /// </summary>
        private void AddLogEntry(LogEntry logEntry)
        {
            AddLogEntry(logEntry, true);
        }

        /// <summary>
        /// Turns an activity record into a log entry. A Closed record is refined by looking back
        /// through every status recorded for the same QualifiedName, so UpdateActivityFromEvent
        /// must have queued the record first; otherwise the dictionary lookup throws
        /// KeyNotFoundException. Records with any other status are logged as they stand.
        /// </summary>
        private void AddLogEntry(ActivityEventNotificationRecord activityRecord, bool scrollLogWindow)
        {
            LogEntry logEntry = null;

            // Work out how a closed activity ended from its recorded statuses
            if (activityRecord.ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                LogEntry.Status status = LogEntry.Status.ActivityExecutionStatus_Closed;

                Queue<ActivityEventNotificationRecord> activityInstanceStatuses = workflowCore.ActivityStatus[activityRecord.QualifiedName];
                // Records are scanned newest first. The first Closed found is normally the record
                // being logged, so the scan only stops at a second, earlier Closed. Example:
                // orders 5 Executing, 6 Faulting, 7 Closed read as 7, which sets the flag, then 6
                // Faulting, giving Closed_Faulted.
                List<ActivityEventNotificationRecord> sortedActivityInstanceStatuses = activityInstanceStatuses.OrderByDescending(s => s.EventOrder).ToList();

                // Example of the stop rule: orders 3 Executing, 4 Closed, 8 Executing, 9 Closed
                // stop at 4, so a Faulting at order 2 from the first run does not mark the later
                // close.
                bool firstClosedRecordEncountered = false;

                // order by descending
                foreach (ActivityEventNotificationRecord activityInstanceStatusRecord in sortedActivityInstanceStatuses)
                {
                    if (activityInstanceStatusRecord.ExecutionStatus == ActivityExecutionStatus.Faulting)
                    {
                        status = LogEntry.Status.ActivityExecutionStatus_Closed_Faulted;
                        break;
                    }
                    else if (activityInstanceStatusRecord.ExecutionStatus == ActivityExecutionStatus.Compensating)
                    {
                        status = LogEntry.Status.ActivityExecutionStatus_Closed_Compensated;
                        break;
                    }
                    else if (activityInstanceStatusRecord.ExecutionStatus == ActivityExecutionStatus.Canceling)
                    {
                        status = LogEntry.Status.ActivityExecutionStatus_Closed_Cancelled;
                        break;
                    }
                    else if (activityInstanceStatusRecord.ExecutionStatus == ActivityExecutionStatus.Closed)
                    {
                        // An earlier close of the same activity ends the search with a plain close
                        if (firstClosedRecordEncountered)
                        {
                            status = LogEntry.Status.ActivityExecutionStatus_Closed;
                            break;
                        }

                        firstClosedRecordEncountered = true;
                    }
                }
                // The description is only the status name, such as "Closed"; the refined value is
                // carried in the entry's status.
                string logDescription = activityRecord.ExecutionStatus.ToString();

                logEntry = new LogEntry(status, activityRecord.QualifiedName, logDescription, activityRecord.EventDateTime.ToLocalTime(), activityRecord.EventOrder);
            }
            else
            {
                string logDescription = activityRecord.ExecutionStatus.ToString();
                // For records that are not Closed, the execution status itself is passed as the
                // entry's status, and the time is converted with ToLocalTime.
                logEntry = new LogEntry(activityRecord.ExecutionStatus, activityRecord.QualifiedName, logDescription, activityRecord.EventDateTime.ToLocalTime(), activityRecord.EventOrder);
            }

            TraceHelper.TraceMessage(SourceNameConstants.DUI, TraceEventType.Information, EventID.DebugMessage, logEntry.LogDescription);
            this.LogEntries.Add(logEntry);
            if (scrollLogWindow)
            {
                ScrollLogToEnd();
            }
        }

        private void AddLogEntry(ActivityEventNotificationRecord activityRecord)
        {
            AddLogEntry(activityRecord, true);
        }

        /// <summary>
        /// Maps a user tracking record to a log entry by its DataName key. The error, information
        /// and warning keys, and the user-prefixed keys, each select a matching status; any other
        /// key stays Information. The description is DataValue.ToString(), so DataValue must not be
        /// null. Unlike the other overloads, this one writes no trace message.
        /// </summary>
        private void AddLogEntry(UserEventNotificationRecord userRecord, bool scrollLogWindow)
        {
            LogEntry logEntry = null;

            string logDescription = userRecord.DataValue.ToString();

            string logEntryDescription = logDescription;
            LogEntry.Status logEntryStatus = LogEntry.Status.Information;

            // The keys are tested in this order and the first match wins.
            if (userRecord.DataName == ActivityBase.TrackDataKeyError)
            {
                logEntryStatus = LogEntry.Status.Error;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyInformation)
            {
                logEntryStatus = LogEntry.Status.Information;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUser)
            {
                logEntryStatus = LogEntry.Status.UserTrackingData;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUserError)
            {
                logEntryStatus = LogEntry.Status.UserTrackingDataError;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUserInformation)
            {
                logEntryStatus = LogEntry.Status.UserTrackingDataInformation;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUserWarning)
            {
                logEntryStatus = LogEntry.Status.UserTrackingDataWarning;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyWarning)
            {
                logEntryStatus = LogEntry.Status.Warning;
            }

            logEntry = new LogEntry(logEntryStatus, userRecord.QualifiedName, logEntryDescription, userRecord.EventDateTime.ToLocalTime(), userRecord.EventOrder);
            LogEntries.Add(logEntry);
            if (scrollLogWindow)
            {
                ScrollLogToEnd();
            }
        }

        private void AddLogEntry(UserEventNotificationRecord userRecord)
        {
            AddLogEntry(userRecord, true);
        }

        /// <summary>
        /// Logs a workflow-level event with the project's Name as its source. A non-blank ErrorMsg
        /// is appended to the event name, as in "Terminated - timeout", and the trace is written at
        /// Error level. Otherwise Started and Completed get their local time appended, and other
        /// events show only their name.
        /// </summary>
        private void AddLogEntry(WorkflowEventNotificationRecord workflowRecord, bool scrollLogWindow)
        {
            // Because of the Trim test, a message made only of whitespace takes the plain branch.
            if (!string.IsNullOrEmpty(workflowRecord.ErrorMsg) && workflowRecord.ErrorMsg.Trim().Length > 0)
            {
                string logDescription = workflowRecord.WorkflowEvent.ToString() + " - " + workflowRecord.ErrorMsg;
                LogEntry logEntry = new LogEntry(workflowRecord.WorkflowEvent, this.workflowProject.Name, logDescription, workflowRecord.EventDateTime.ToLocalTime(), workflowRecord.EventOrder);

                TraceHelper.TraceMessage(SourceNameConstants.DUI, TraceEventType.Error, EventID.DebugMessage, logEntry.LogDescription);
                LogEntries.Add(logEntry);
            }
            else
            {
                string logDescription = workflowRecord.WorkflowEvent.ToString();
                if (workflowRecord.WorkflowEvent == TrackingWorkflowEvent.Started || workflowRecord.WorkflowEvent == TrackingWorkflowEvent.Completed)
                {
                    // Example: a Started event produces "Started - " followed by the local date
                    // and time in the current culture's default format.
                    logDescription = logDescription + " - " + workflowRecord.EventDateTime.ToLocalTime();
                }

                LogEntry logEntry = new LogEntry(workflowRecord.WorkflowEvent, this.workflowProject.Name, logDescription, workflowRecord.EventDateTime.ToLocalTime(), workflowRecord.EventOrder);
                LogEntries.Add(logEntry);

                TraceHelper.TraceMessage(SourceNameConstants.DUI, TraceEventType.Information, EventID.DebugMessage, logEntry.LogDescription);
            }

            if (scrollLogWindow)
            {
                ScrollLogToEnd();
            }
        }

        private void AddLogEntry(WorkflowEventNotificationRecord workflowRecord)
        {
            AddLogEntry(workflowRecord, true);
        }

        /// <summary>
        /// Scrolls to the last row, then UpdateLayout forces layout immediately so the new position
        /// takes effect before further work. Nothing happens on an empty list.
        /// </summary>
        private void ScrollLogToEnd()
        {
            if (DebugListView.Items.Count > 0)
            {
                DebugListView.ScrollIntoView(DebugListView.Items[DebugListView.Items.Count - 1]);
                DebugListView.UpdateLayout();
            }
        }

        /// <summary>
        /// Appends the record to the queue for its QualifiedName, creating the queue the first time
        /// that name is seen, then refreshes the designer view so the status glyphs redraw. Queues
        /// keep arrival order, and AddLogEntry sorts by EventOrder itself. workflowCore must be
        /// set, which the caller checks.
        /// </summary>
        private void UpdateActivityFromEvent(ActivityEventNotificationRecord record)
        {
            if (!workflowCore.ActivityStatus.ContainsKey(record.QualifiedName))
            {
                Queue<ActivityEventNotificationRecord> activityStatuses = new Queue<ActivityEventNotificationRecord>();
                activityStatuses.Enqueue(record);
                workflowCore.ActivityStatus[record.QualifiedName] = activityStatuses;
            }
            else
            {
                workflowCore.ActivityStatus[record.QualifiedName].Enqueue(record);
            }
            // The view is cast to WorkflowView, and a null view skips the redraw.
            WorkflowView currentDesignView = (System.Workflow.ComponentModel.Design.WorkflowView)workflowCore.DesignSurface.View;
            if (currentDesignView != null)
                currentDesignView.Refresh();
        }

        /// <summary>
        /// Follows the same pattern for workflow events, keyed by the source instance id as a
        /// string. The command handlers use the same string form of the id to look up
        /// WorkflowStatus.
        /// </summary>
        private void UpdateWorkflowFromEvent(WorkflowEventNotificationRecord record)
        {
            if (workflowCore == null)
                return;

            string workflowInstanceId = record.SourceWFInstanceId.ToString();
            if (!workflowCore.WorkflowStatus.ContainsKey(workflowInstanceId))
            {
                Queue<WorkflowEventNotificationRecord> workflowInstanceStatuses = new Queue<WorkflowEventNotificationRecord>();
                workflowInstanceStatuses.Enqueue(record);
                workflowCore.WorkflowStatus[workflowInstanceId] = workflowInstanceStatuses;
            }
            else
            {
                workflowCore.WorkflowStatus[workflowInstanceId].Enqueue(record);
            }

            WorkflowView currentDesignView = (System.Workflow.ComponentModel.Design.WorkflowView)workflowCore.DesignSurface.View;
            if (currentDesignView != null)
                currentDesignView.Refresh();

            // Asks WPF to re-run every CanExecute so that Resume, Pause and Stop follow the new
            // state at once.
            CommandManager.InvalidateRequerySuggested();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // On close the live subscription is cancelled and the instance wrappers are disposed.
            UnsubscribeFromEvents();
            DisposeTrackingWorkflowInstanceWrappers();
        }

        private void DisposeTrackingWorkflowInstanceWrappers()
        {
            foreach (TrackingWorkflowInstanceWrapper trackingWorkflowInstanceWrapper in this.WorkflowInstances)
            {
                trackingWorkflowInstanceWrapper.Dispose();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing runs before Closed. The host is told this window is going away; muiInterface
            // is null when the parameterless constructor was used.
            if (this.muiInterface != null)
            {
                muiInterface.JobInspectionWindowClosed(this);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The width handler is attached only after the window has loaded, so entries added
            // during construction, such as warnings from the first refresh, do not widen the
            // column.
            this.LogEntries.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.LogEntries_CollectionChanged);
        }

        /// <summary>
        /// Keeps the description column wide enough for the widest entry seen, from its starting
        /// width up to maxLogEntryLength. A Reset, which clearing the log raises, switches the
        /// column to automatic width, forgets the measurement and then fixes the width again.
        /// </summary>
        private void LogEntries_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            //Recalculate the width of the description column from the widest new entry, up to a maximum.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                this.gvcLogEntryDescription.Width = Double.NaN;
                JobInspectionWindow.logEntryLength = 0;
                this.gvcLogEntryDescription.Width = this.gvcLogEntryDescription.ActualWidth;
            }

            //this will calculate the length of the header so we know the minimum width to set 
            if (JobInspectionWindow.logEntryLength == 0)
            {
                // With nothing measured yet, the column's current width becomes the baseline, so
                // the column never narrows below it. Example: baseline 150 and new entries
                // measuring 260 and 90 give 260 and a column width of 280; a later 520-wide entry
                // is capped at 400 with a width of 420.
                JobInspectionWindow.logEntryLength = this.gvcLogEntryDescription.ActualWidth;
            }

            double newLength = JobInspectionWindow.logEntryLength;

            if (e.NewItems != null)
            {
                // Each added description is measured with FormattedText in the list's font family,
                // style, weight, stretch and size, so the measurement follows font changes.
                foreach (LogEntry logEntry in e.NewItems)
                {
                    //Uses the list view's font face, size, and style to get the pixel length of the new item
                    FormattedText ft = new FormattedText(logEntry.LogDescription,
                        Thread.CurrentThread.CurrentUICulture,
                        System.Windows.FlowDirection.LeftToRight,
                        new Typeface(DebugListView.FontFamily, DebugListView.FontStyle,
                        DebugListView.FontWeight,
                        DebugListView.FontStretch),
                        DebugListView.FontSize, DebugListView.Foreground);

                    if (ft.Width > newLength)
                    {
                        newLength = ft.Width;
                    }
                }

                // Only growth changes the width; entries narrower than the current measure leave
                // the column alone.
                if (newLength > JobInspectionWindow.logEntryLength)
                {
                    if (newLength > this.maxLogEntryLength)
                    {
                        JobInspectionWindow.logEntryLength = this.maxLogEntryLength;
                        this.gvcLogEntryDescription.Width = JobInspectionWindow.logEntryLength + 20;
                    }
                    else
                    {
                        JobInspectionWindow.logEntryLength = newLength;
                        this.gvcLogEntryDescription.Width = JobInspectionWindow.logEntryLength + 20;
                    }
                }
            }
        }

        #endregion

        #region Command event handlers

        /// <summary>
        /// Copy Command Can Execute Routed Event Handler - Allow copy when the log has entries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy is enabled whenever the log has any entry, even when no row is selected, in
            // which case CopyRows receives an empty selection.
            if (this.LogEntries.Count > 0)
            {
                e.CanExecute = true;
                return;
            }
            e.CanExecute = false;
        }
        /// <summary>
        /// Copy Command Execute Routed Event Handler - Copy the selected log rows to the clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCopyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {

            UIHelper.ClipboardHelper.CopyRows(DebugListView.SelectedItems);

        }

        /// <summary>
        /// Refresh Command Can Execute Routed Event Handler - Always allow refresh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewRefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Refresh is always available, even before any instance is selected.
            e.CanExecute = true;
        }

        /// <summary>
        /// Refresh Tree and Output data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewRefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Instances and parameters are reloaded and the designer host is emptied so no diagram
            // from before remains. workflowCore itself is kept, so commands that test it stay
            // enabled until the next selection.
            this.RefreshWorkflowInstances();

            this.RefreshWorkflowParameters();

            this.DesignSurfaceWindowsFormsHost.Child = null;
            lastSelectedWorkflowProjectDirectory = "";
        }

        /// <summary>
        /// Page Setup Command Can Execute Routed Event Handler - Check whether selected workflow has been open in the designer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilePageSetupCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Page setup is available once a designer has been built and has a view.
            if (workflowCore != null && workflowCore.WorkflowView != null)
            {
                e.CanExecute = true;
                return;
            }

            e.CanExecute = false;
        }

        /// <summary>
        /// Page Setup Command Execute Routed Event Handler - Show Workflow Page Setup window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilePageSetupCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Get print stuffs ready
            if (workflowCore.WorkflowView != null)
            {
                // The page setup dialog edits the view's print settings, and on OK the view is
                // laid out again to reflect them.
                System.Workflow.ComponentModel.Design.WorkflowPageSetupDialog dialog =
                    new System.Workflow.ComponentModel.Design.WorkflowPageSetupDialog(workflowCore.WorkflowView);
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                if (System.Windows.Forms.DialogResult.OK == result)
                    workflowCore.WorkflowView.PerformLayout();
            }
        }

        /// <summary>
        /// Print Command Can Execute Routed Event Handler - Check whether the selected workflow has been open in the designer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilePrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Print uses the same test as page setup: a built designer with a view.
            if (workflowCore != null && workflowCore.WorkflowView != null)
            {
                e.CanExecute = true;
                return;
            }

            e.CanExecute = false;
        }

        /// <summary>
        /// Print Command Execute Routed Event Handler - Show Print window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilePrintCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            System.Workflow.ComponentModel.Design.WorkflowView wfView = workflowCore.WorkflowView;
            if (wfView != null)
            {
                // Print stuffs
                System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog();
                // Printing to file is turned off and the extended dialog style is requested.
                dialog.AllowPrintToFile = false;
                dialog.Document = wfView.PrintDocument;
                dialog.UseEXDialog = true;
                try
                {
                    // correctly set this so the printdialog appears as a child of the main window.
                    WindowInteropHelper helper = new WindowInteropHelper(this);
                    Win32Window parentForm = new Win32Window(helper.Handle);
                    System.Windows.Forms.DialogResult result = dialog.ShowDialog(parentForm);
                    if (System.Windows.Forms.DialogResult.OK == result)
                    {
                        wfView.PrintDocument.Print();
                    }
                }
                catch (Exception ex)
                {
                    // The PrintError format receives two line breaks and then the exception
                    // message. Any failure while showing the dialog or printing ends up in this
                    // message box.
                    string message = String.Format(WFSResources.Properties.Resources.PrintError, Environment.NewLine, Environment.NewLine, ex.Message);
                    MessageBox.Show(message, WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Exit Command Can Execute Routed Event Handler - Always allow Exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileExitCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Exit Command Execute Routed Event Handler - Close the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileExitCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Close raises Closing and Closed, which notify the host, cancel the subscription and
            // dispose the wrappers.
            Close();
        }

        /// <summary>
        /// Workflow Resume Command Can Execute Routed Event Handler - Check whether the selected workflow instance has been open in the designer and can be resumed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowResumeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Resume needs a designer, a selected instance, at least one workflow event recorded
            // for it in WorkflowStatus, and CanResumeWorkflow permission on its runtime. The
            // runtime's server is looked up in UISecurityHelper's list by name. If that fails, it
            // is tried as the localhost entry or the loopback literal when the name resolves to
            // the local host name, and then by each resolved address.
            if (workflowCore != null && this.SelectedWorkflowInstance != null)
            {
                if (!workflowCore.WorkflowStatus.ContainsKey(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId.ToString()))
                {
                    e.CanExecute = false;
                    return;
                }

                // The result starts as false so that every path below must set it to true on
                // purpose.
                e.CanExecute = false;

                UISecurityHelper.Server server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                if (server == null)
                {
                    // DNS runs here every time CanExecute is evaluated without a match by name,
                    // and WPF re-evaluates commands often, for example after each
                    // InvalidateRequerySuggested. A failed lookup throws out of the handler.
                    IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                    if (hostEntry != null)
                    {
                        string hostEntryName = System.Net.Dns.GetHostEntry(Obrotro.WorkflowStudio.WFSJobInspection.Properties.Resources.localhost).HostName;
                        // The host names are compared without regard to case, so the same machine
                        // written in different case is still recognised as local.
                        if (hostEntryName.Equals(hostEntry.HostName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // localhost resolution
                            server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(Obrotro.WorkflowStudio.WFSJobInspection.Properties.Resources.localhost);
                            if (server == null)
                            {
                                server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName("127.0.0.1");
                            }
                        }

                        // Example: a server registered under an IP address is found when the
                        // runtime's server name resolves to that address.
                        if (server == null && hostEntry.AddressList.Count() > 0)
                        {
                            foreach (System.Net.IPAddress ipaddress in hostEntry.AddressList)
                            {
                                server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(ipaddress.ToString());
                                if (server != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                if (server != null)
                {
                    // The runtime is matched on that server by its ServiceName, and
                    // CheckPermission then decides whether resuming is allowed.
                    UISecurityHelper.Runtime runtime = server.Runtimes.FindRuntimeByName(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServiceName);
                    if (runtime != null
                        && UISecurityHelper.UISecurityHelper.Instance.CheckPermission(UISecurityHelper.UISecurityHelper.Permissions.CanResumeWorkflow, runtime))
                    {
                        e.CanExecute = true;
                    }
                }

                // With permission granted, the instance's history decides. Any Aborted, Completed
                // or Terminated event disables Resume. Otherwise it is enabled only when the
                // newest event is Suspended, or is Persisted directly after a Suspended. Example:
                // 10 Suspended then 11 Persisted enables it; 10 Suspended then 11 Resumed does
                // not.
                if (e.CanExecute)
                {
                    Queue<WorkflowEventNotificationRecord> wfRecords = workflowCore.WorkflowStatus[this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId.ToString()];
                    e.CanExecute = true;
                    foreach (WorkflowEventNotificationRecord record in wfRecords)
                    {
                        if (record.WorkflowEvent == TrackingWorkflowEvent.Aborted
                            || record.WorkflowEvent == TrackingWorkflowEvent.Completed
                            || record.WorkflowEvent == TrackingWorkflowEvent.Terminated)
                        {
                            e.CanExecute = false;
                            break;
                        }
                    }
                    if (e.CanExecute)
                    {
                        // The newest record is the one with the largest EventOrder, not the one
                        // queued last.
                        WorkflowEventNotificationRecord status = wfRecords.Where(s => s.EventOrder == (wfRecords.Max(x => x.EventOrder))).First();
                        if (status.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                        {
                            e.CanExecute = true;
                            return;
                        }
                        else
                        {
                            e.CanExecute = false;
                            if (status.WorkflowEvent == TrackingWorkflowEvent.Persisted)
                            {
                                // "Directly after" means the record whose EventOrder is exactly
                                // one less than the newest.
                                WorkflowEventNotificationRecord prevStatus = wfRecords.Where(s => s.EventOrder == (status.EventOrder - 1)).FirstOrDefault();
                                if (prevStatus != null && prevStatus.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                                {
                                    e.CanExecute = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Workflow Resume Command Execute Routed Event Handler - Resume and refresh selected workflow instance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowResumeCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Sends a resume request for the selected instance through designerLib, using its job
            // id, instance id and runtime. A failure becomes an error entry in the log instead of
            // propagating, and the finally block restores the cursor either way. Nothing is
            // refreshed here; the command states change only when a new workflow event is
            // recorded.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                try
                {
                    // Resume workflow using selected workflow instance
                    GALRETIAWorkflowInstance workflowInstance = new GALRETIAWorkflowInstance();
                    workflowInstance.JobId = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId;
                    workflowInstance.WorkflowInstanceId = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId;
                    workflowInstance.WorkflowRuntime = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime;
                    designerLib.ResumeWorkflow(workflowInstance);
                }
                catch (Exception exc)
                {
                    // The error text is the LogErrorPrefix resource followed by the exception
                    // message, with no activity name and the current time.
                    LogEntry errorLog = new LogEntry(LogEntry.Status.Error, "", WFSResources.Properties.Resources.LogErrorPrefix + exc.Message, System.DateTime.Now);
                    AddLogEntry(errorLog);
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }

        /// <summary>
        /// Workflow Pause Command Can Execute Routed Event Handler - Check whether the selected workflow instance has been open in the designer and can be paused
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowPauseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Pause uses the same server lookup as Resume but checks CanSuspendWorkflow. After the
            // terminal-event test, it is disabled when the newest event is Suspended, or is
            // Persisted directly after a Suspended, and enabled otherwise; for example, a newest
            // event of Started leaves it enabled.
            if (workflowCore != null && this.SelectedWorkflowInstance != null)
            {
                if (!workflowCore.WorkflowStatus.ContainsKey(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId.ToString()))
                {
                    e.CanExecute = false;
                    return;
                }

                e.CanExecute = false;

                UISecurityHelper.Server server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                if (server == null)
                {
                    IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                    if (hostEntry != null)
                    {
                        string hostEntryName = System.Net.Dns.GetHostEntry(Obrotro.WorkflowStudio.WFSJobInspection.Properties.Resources.localhost).HostName;
                        if (hostEntryName.Equals(hostEntry.HostName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // localhost resolution
                            server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(Obrotro.WorkflowStudio.WFSJobInspection.Properties.Resources.localhost);
                            if (server == null)
                            {
                                server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName("127.0.0.1");
                            }
                        }

                        if (server == null && hostEntry.AddressList.Count() > 0)
                        {
                            foreach (System.Net.IPAddress ipaddress in hostEntry.AddressList)
                            {
                                server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(ipaddress.ToString());
                                if (server != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                if (server != null)
                {
                    UISecurityHelper.Runtime runtime = server.Runtimes.FindRuntimeByName(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServiceName);
                    if (runtime != null
                        && UISecurityHelper.UISecurityHelper.Instance.CheckPermission(UISecurityHelper.UISecurityHelper.Permissions.CanSuspendWorkflow, runtime))
                    {
                        e.CanExecute = true;
                    }
                }

                // Unlike Resume, this handler returns early when permission is not granted.
                if (!e.CanExecute)
                {
                    return;
                }

                // The key is present, because the ContainsKey test above returned early otherwise.
                Queue<WorkflowEventNotificationRecord> wfRecords = workflowCore.WorkflowStatus[this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId.ToString()];
                e.CanExecute = true;
                foreach (WorkflowEventNotificationRecord record in wfRecords)
                {
                    if (record.WorkflowEvent == TrackingWorkflowEvent.Aborted
                        || record.WorkflowEvent == TrackingWorkflowEvent.Completed
                        || record.WorkflowEvent == TrackingWorkflowEvent.Terminated)
                    {
                        e.CanExecute = false;
                        break;
                    }
                }

                if (e.CanExecute)
                {
                    WorkflowEventNotificationRecord status = wfRecords.Where(s => s.EventOrder == (wfRecords.Max(x => x.EventOrder))).First();
                    if (status.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                    {
                        e.CanExecute = false;
                    }
                    if (status.WorkflowEvent == TrackingWorkflowEvent.Persisted)
                    {
                        WorkflowEventNotificationRecord prevStatus = wfRecords.Where(s => s.EventOrder == (status.EventOrder - 1)).FirstOrDefault();
                        if (prevStatus != null && prevStatus.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                        {
                            e.CanExecute = false;
                            return;
                        }
                    }
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Workflow Pause Command Execute Routed Event Handler - Pause and refresh selected workflow instance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowPauseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Suspends the selected instance through designerLib, passing a single space as the
            // second argument. A failure is logged as an error entry in the same way as for
            // Resume.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                try
                {
                    // Suspend workflow using selected workflow instance
                    GALRETIAWorkflowInstance workflowInstance = new GALRETIAWorkflowInstance();
                    workflowInstance.JobId = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId;
                    workflowInstance.WorkflowInstanceId = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId;
                    workflowInstance.WorkflowRuntime = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime;
                    designerLib.SuspendWorkflow(workflowInstance, " ");
                }
                catch (Exception exc)
                {
                    LogEntry errorLog = new LogEntry(LogEntry.Status.Error, "", WFSResources.Properties.Resources.LogErrorPrefix + exc.Message, System.DateTime.Now);
                    AddLogEntry(errorLog);
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }

        /// <summary>
        /// Workflow Stop Command Can Execute Routed Event Handler - Check whether the selected workflow instance has been open in the designer and can be stopped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowStopCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Stop uses the same server lookup and checks CanStopWorkflow. The only state test is
            // that no Aborted, Completed or Terminated event has been recorded, so a suspended
            // instance can also be stopped.
            if (workflowCore != null && this.SelectedWorkflowInstance != null)
            {
                if (!workflowCore.WorkflowStatus.ContainsKey(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId.ToString()))
                {
                    e.CanExecute = false;
                    return;
                }

                e.CanExecute = false;

                UISecurityHelper.Server server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                if (server == null)
                {
                    IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                    if (hostEntry != null)
                    {
                        string hostEntryName = System.Net.Dns.GetHostEntry(Obrotro.WorkflowStudio.WFSJobInspection.Properties.Resources.localhost).HostName;
                        if (hostEntryName.Equals(hostEntry.HostName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // localhost resolution
                            server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(Obrotro.WorkflowStudio.WFSJobInspection.Properties.Resources.localhost);
                            if (server == null)
                            {
                                server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName("127.0.0.1");
                            }
                        }

                        if (server == null && hostEntry.AddressList.Count() > 0)
                        {
                            foreach (System.Net.IPAddress ipaddress in hostEntry.AddressList)
                            {
                                server = UISecurityHelper.UISecurityHelper.Instance.Servers.FindByName(ipaddress.ToString());
                                if (server != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                if (server != null)
                {
                    UISecurityHelper.Runtime runtime = server.Runtimes.FindRuntimeByName(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServiceName);
                    if (runtime != null
                        && UISecurityHelper.UISecurityHelper.Instance.CheckPermission(UISecurityHelper.UISecurityHelper.Permissions.CanStopWorkflow, runtime))
                    {
                        e.CanExecute = true;
                    }
                }

                if (!e.CanExecute)
                {
                    return;
                }

                Queue<WorkflowEventNotificationRecord> wfRecords = workflowCore.WorkflowStatus[this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId.ToString()];
                e.CanExecute = true;
                foreach (WorkflowEventNotificationRecord record in wfRecords)
                {
                    if (record.WorkflowEvent == TrackingWorkflowEvent.Aborted
                        || record.WorkflowEvent == TrackingWorkflowEvent.Completed
                        || record.WorkflowEvent == TrackingWorkflowEvent.Terminated)
                    {
                        e.CanExecute = false;
                        break;
                    }
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Workflow Stop Command Execute Routed Event Handler - Stop and refresh selected workflow instance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowStopCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Stops the selected instance through designerLib's StopWorkflow with the same
            // instance fields. A failure becomes an error entry in the log.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                try
                {
                    // Terminate workflow using selected workflow instance
                    GALRETIAWorkflowInstance workflowInstance = new GALRETIAWorkflowInstance();
                    workflowInstance.JobId = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId;
                    workflowInstance.WorkflowInstanceId = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowInstanceId;
                    workflowInstance.WorkflowRuntime = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowRuntime;
                    designerLib.StopWorkflow(workflowInstance, " ");
                }
                catch (Exception exc)
                {
                    LogEntry errorLog = new LogEntry(LogEntry.Status.Error, "", WFSResources.Properties.Resources.LogErrorPrefix + exc.Message, System.DateTime.Now);
                    AddLogEntry(errorLog);
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }

        /// <summary>
        /// Workflow Open Command Can Execute Routed Event Handler - Check whether the selected workflow can be opened in the designer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowOpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Open is enabled as soon as any designer has been built.
            if (workflowCore != null)
            {
                e.CanExecute = true;
                return;
            }

            e.CanExecute = false;
        }

        /// <summary>
        /// Workflow Open Command Execute Routed Event Handler - Open the selected workflow in the designer window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowOpenCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the selected instance's workflow in a designer window through the host, using
            // the deployed version and the text after the last dot of WorkflowType. The deployment
            // is chosen as in ShowWorkflowInDesigner: the constructor's deployment for the
            // top-level job, Get-DeployedWorkflow for a child job. There is no catch here, so a
            // failure propagates after the cursor is restored.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                CTXWFDeploymentInstance check = null;
                if (this.ScheduleInstance.JobId == this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId)
                {
                    check = this.DeploymentInstance;
                }
                else
                {
                    check = this.GetDeploymentInstanceFromJobId(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.JobId);
                }
                AssemblyName assemblyName = new AssemblyName(check.WorkflowStrongName);

                // Open the workflow by its simple name and deployed version
                int lastDot = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowType.LastIndexOf(".");
                if (lastDot >= 0)
                {
                    string workflowSimpleName = this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowType.Substring(lastDot + 1);
                    muiInterface.OpenDuiWindow(workflowSimpleName, assemblyName.Version.ToString(), true);
                }
                else
                {
                    muiInterface.OpenDuiWindow(this.SelectedWorkflowInstance.GALRETIATrackingWorkflowInstance.WorkflowType, assemblyName.Version.ToString(), true);
                }

            }
            finally
            {
                this.Cursor = null;
            }
        }

        /// <summary>
        /// Help User Guide Command Can Execute Routed Event Handler - Always can show help
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpUserGuideCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Help User Guide Command Execute Routed Event Handler - Show help window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpUserGuideCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                string helpBasePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

                string path = helpBasePath.Remove(0, 6);

                string helpUrl = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Help/UserGuide/default.htm", path);
                System.Diagnostics.Process wfsHelp = new System.Diagnostics.Process();
                wfsHelp.StartInfo.FileName = helpUrl;
                wfsHelp.Start();
            }
            catch // catch any exceptions (ex: when the help docs are missing)
            {

            }
        }


        private void ToggleEventOrderLogColumnVisibilityCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The column toggle is always available.
            e.CanExecute = true;
        }

        private void ToggleEventOrderLogColumnVisibilityCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Only a width of exactly 0 counts as hidden; any other width, including one the user
            // has dragged, is hidden on the next toggle.
            if (this.LogEventOrderColumn.Width == 0)
            {
                this.LogEventOrderColumn.Width = 100;
            }
            else
            {
                this.LogEventOrderColumn.Width = 0;
            }
        }

        #endregion

        #region IWorkflowEventClientCallback methods

        /// <summary>
        /// Callback from the event subscription, which may arrive on another thread.
        /// Dispatcher.Invoke runs the handler on the UI thread and blocks the caller until it
        /// finishes, and live events always scroll the log. The delegate is bound by the method
        /// name as a string, so renaming EventNotificationDelegateMethod or changing its parameters
        /// fails only at run time.
        /// </summary>
        public void EventNotification(EventNotificationRequest eventNotificationRequest)
        {
            // Dispatch the event notification request to UI thread
            this.Dispatcher.Invoke(
                    System.Delegate.CreateDelegate(typeof(EventNotificationDelegate), this, "EventNotificationDelegateMethod"),
                        new object[] { eventNotificationRequest, true }
                );
        }

        /// <summary>
        /// Since this method might be called by a client callback outside of the UI thread it has been lock down so 
        /// that event actions are done with safely and in order
        /// </summary>
        /// <param name="eventNotificationRequest"></param>
        private void EventNotificationDelegateMethod(EventNotificationRequest eventNotificationRequest, bool scrollLogWindow)
        {
            // Events are dropped while there is no designer, because the glyphs and status queues
            // live in workflowCore.
            if (workflowCore == null)
            {
                return;
            }

            lock (eventNotificationLock)
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);

                // For activity records, the activity is found in the designed root by
                // QualifiedName, the status glyph provider's idle override is switched on, and the
                // profile decides whether the record is queued and logged.
                if (eventNotificationRequest.EventNotificationRecord is ActivityEventNotificationRecord)
                {
                    ActivityEventNotificationRecord record = eventNotificationRequest.EventNotificationRecord as ActivityEventNotificationRecord;

                    if (record != null)
                    {
                        Activity activity = null;
                        // Get the activity being design
                        IDesignerHost designerHost = workflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                        if (designerHost != null)
                        {
                            Activity rootActivity = designerHost.RootComponent as Activity;
                            // The filter below calls GetType on this result, so when a profile is
                            // set the name must resolve to an activity in the loaded workflow.
                            activity = rootActivity.GetActivityByName(record.QualifiedName);
                        }

                        IDesignerGlyphProviderService service = workflowCore.DesignSurface.GetService(typeof(System.Workflow.ComponentModel.Design.IDesignerGlyphProviderService)) as IDesignerGlyphProviderService;
                        if (service != null && service.GlyphProviders.Count > 0)
                        {
                            WFDesignerControls.StatusGlyphProvider provider = null;
                            foreach (IDesignerGlyphProvider cur in service.GlyphProviders)
                            {
                                if (cur is WFDesignerControls.StatusGlyphProvider)
                                {
                                    provider = (cur as WFDesignerControls.StatusGlyphProvider);
                                    break;
                                }
                            }

                            if (provider != null)
	                        {
                                // An activity event switches the idle glyph override on; a
                                // workflow Idle event switches it off again further down.
                                provider.IdleGlyphOverride = true;       
                 	        }
                        }

                        bool addActivityToLog = false;
                        if (uiTrackingProfile != null)
                        {
                            // An activity passes if any location matches its exact type, or a base
                            // type when MatchDerivedTypes is set, and also lists the record's
                            // execution status. The break leaves only the inner loop, but the flag
                            // stays true. Example: a location for a base type with
                            // MatchDerivedTypes and Closed logs the Closed events of every
                            // subclass.
                            foreach (ActivityTrackPoint track in uiTrackingProfile.ActivityTrackPoints)
                            {
                                foreach (ActivityTrackingLocation loc in track.MatchingLocations)
                                {
                                    if (activity.GetType() == loc.ActivityType)
                                    {
                                        if (loc.ExecutionStatusEvents.Contains(record.ExecutionStatus))
                                        {
                                            addActivityToLog = true;
                                            break;
                                        }
                                    }
                                    else if (loc.MatchDerivedTypes)
                                    {
                                        if (activity.GetType().IsSubclassOf(loc.ActivityType))
                                        {
                                            {
                                                if (loc.ExecutionStatusEvents.Contains(record.ExecutionStatus))
                                                {
                                                    addActivityToLog = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            addActivityToLog = true;
                        }

                        // Queueing comes before logging because AddLogEntry reads the queue to
                        // refine Closed statuses. Events that are filtered out update neither the
                        // glyphs nor the log.
                        if (addActivityToLog)
                        {
                            UpdateActivityFromEvent(record);
                            AddLogEntry(record, scrollLogWindow);
                        }
                    }
                }
                else if (eventNotificationRequest.EventNotificationRecord is WorkflowEventNotificationRecord)
                {
                    // For workflow records, an Idle event switches the idle glyph override off.
                    // The profile's workflow track points then decide, by whether any location's
                    // Events contains this event, whether the record is queued and logged.
                    WorkflowEventNotificationRecord record = eventNotificationRequest.EventNotificationRecord as WorkflowEventNotificationRecord;
                    if (record != null)
                    {
                        IDesignerGlyphProviderService service = workflowCore.DesignSurface.GetService(typeof(System.Workflow.ComponentModel.Design.IDesignerGlyphProviderService)) as IDesignerGlyphProviderService;
                        if (service != null && service.GlyphProviders.Count > 0)
                        {
                            WFDesignerControls.StatusGlyphProvider provider = null;
                            foreach (IDesignerGlyphProvider cur in service.GlyphProviders)
                            {
                                if (cur is WFDesignerControls.StatusGlyphProvider)
                                {
                                    provider = (cur as WFDesignerControls.StatusGlyphProvider);
                                    break;
                                }
                            }

                            if (provider != null && record.WorkflowEvent == TrackingWorkflowEvent.Idle)
                            {
                                provider.IdleGlyphOverride = false;
                            }
                        }

                        bool addWorkflowToLog = false;
                        if (uiTrackingProfile != null)
                        {
                            foreach (WorkflowTrackPoint track in uiTrackingProfile.WorkflowTrackPoints)
                            {
                                if (track.MatchingLocation.Events.Contains(record.WorkflowEvent))
                                {
                                    addWorkflowToLog = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            addWorkflowToLog = true;
                        }

                        if (addWorkflowToLog)
                        {
                            // Recording before logging keeps WorkflowStatus, and with it the
                            // Resume, Pause and Stop states, in step with the log.
                            UpdateWorkflowFromEvent(record);
                            AddLogEntry(record, scrollLogWindow);
                        }
                    }
                }
                else if (eventNotificationRequest.EventNotificationRecord is UserEventNotificationRecord)
                {
                    // For user records, the same activity lookup is done, then a location matches
                    // only when the activity type, key name and data value type all match. User
                    // events are logged but not queued, so they never affect glyphs or commands.
                    UserEventNotificationRecord record = eventNotificationRequest.EventNotificationRecord as UserEventNotificationRecord;

                    if (record != null)
                    {
                        Activity activity = null;
                        // Get the activity being design
                        IDesignerHost designerHost = workflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                        if (designerHost != null)
                        {
                            Activity rootActivity = designerHost.RootComponent as Activity;
                            activity = rootActivity.GetActivityByName(record.QualifiedName);
                        }

                        bool addUserEventToLog = false;
                        if (uiTrackingProfile != null)
                        {
                            foreach (UserTrackPoint track in uiTrackingProfile.UserTrackPoints)
                            {
                                foreach (UserTrackingLocation loc in track.MatchingLocations)
                                {
                                    bool activityTypeMatch = false;
                                    bool activityKeyMatch = false;
                                    bool activityValueMatch = false;
                                    if (activity.GetType() == loc.ActivityType)
                                    {
                                        activityTypeMatch = true;
                                    }
                                    else if (loc.MatchDerivedActivityTypes)
                                    {
                                        activityTypeMatch = (activity.GetType().IsSubclassOf(loc.ActivityType));
                                    }

                                    // An empty KeyName accepts any key; otherwise the key must
                                    // match exactly, including case, under invariant-culture
                                    // comparison.
                                    if (String.IsNullOrEmpty(loc.KeyName))
                                    {
                                        activityKeyMatch = true;
                                    }
                                    else
                                    {
                                        activityKeyMatch = (record.DataName.Equals(loc.KeyName, StringComparison.InvariantCulture));
                                    }

                                    // GetType is called on the record's DataValue here as well, so
                                    // DataValue must be non-null whenever a profile is set.
                                    if (record.DataValue.GetType() == loc.ArgumentType)
                                    {
                                        activityValueMatch = true;
                                    }
                                    else if (loc.MatchDerivedArgumentTypes)
                                    {
                                        activityValueMatch = (record.DataValue.GetType().IsSubclassOf(loc.ArgumentType));
                                    }

                                    // A single matching location is enough; the flag stays true
                                    // across the remaining track points.
                                    if (activityTypeMatch && activityKeyMatch && activityValueMatch)
                                    {
                                        addUserEventToLog = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            addUserEventToLog = true;
                        }

                        if (addUserEventToLog)
                        {
                            AddLogEntry(record, scrollLogWindow);
                        }
                    }
                }

                // The exit trace sits inside the lock after all three branches, so it pairs with
                // the TraceEnter above on every normal path.
                TraceHelper.TraceExit(SourceNameConstants.DUI);
            }
        }

        #endregion
    }
}
