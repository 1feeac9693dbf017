/*
 * Lets a workflow start another deployed workflow through PowerShell cmdlets: at design time it
 * fills property-grid drop-downs, and at run time it schedules the chosen workflow. At design time
 * the Server and RuntimeName setters query a runspace for runtimes and deployed workflows. The
 * results are cached in _runtimeNames and _workflowNames, the property getters hand them to the
 * static DropDownList.listEntries, and the setters cascade defaults from Server to RuntimeName to
 * WorkflowName. At run time Execute runs the inner sequence, which records the instance id and
 * fills JobID and WorkflowRuntime through external-method bindings. When that sequence closes,
 * OnChildDone either tracks a no-run message or pipes Get-WorkflowRuntime into
 * Set-WorkflowSchedule, then closes the activity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Services.WWFServices;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2
{
    /// <summary>
    /// Composite activity with a single child sequence built by InitializeComponent; the attributes
    /// attach its designer, toolbox item, validator and the BindingListSerializer used when writing
    /// it to workflow markup.
    /// </summary>
    [ToolboxItem(typeof(SequenceActivityToolboxItem))]
    [Designer(typeof (StartWorkflowActivityDesigner))]
    [ToolboxBitmap(typeof(StartWorkflowActivity), "Resources.StartWorkflow16.png")]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.StartWorkflow32.png", AssemblyType = typeof(StartWorkflowActivity))]
    [LocDisplayNameAttribute("ActivityName_StartWorkflow", typeof(StartWorkflowActivity))]
    [LocDescriptionAttribute("ActivityDesc_StartWorkflow", typeof(StartWorkflowActivity))]
    [ActivityTreePathAttribute("ActivityTreePath_WorkflowControl", typeof(StartWorkflowActivity))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityValidator(typeof(StartWorkflowActivityValidator))]
    [CTXPSCmdletInfo("Start-Workflow", "Obrotro.WorkflowStudio.Core")]
    public class StartWorkflowActivity : PSActivityBase
    {
        /// <summary>
        /// Sorted runtime service names from the last GetListEntriesForRuntimes that got past
        /// DefaultServiceRunning; the RuntimeName getter publishes them to the drop-down, and the
        /// Server setter picks its default runtime from index 0.
        /// </summary>
        private string[] _runtimeNames;
        /// <summary>
        /// Sorted workflow strong names from GetListEntriesForWorkflows; it stays null when that
        /// method returns early because no running runtime was found, so readers check both null
        /// and length.
        /// </summary>
        private string[] _workflowNames;

        /// <summary>
        /// When true, the Server and RuntimeName setters refresh lists and cascade defaults even
        /// though the activity has no Parent; the constructor starts it as false.
        /// </summary>
        public bool designOnly;
        /// <summary>
        /// Written only by codeActivity1 when the child sequence runs, so it is Guid.Empty before
        /// execution.
        /// </summary>
        private Guid instanceID;

        #region Activities

        /// <summary>
        /// Children of seqActivity1, created and wired in InitializeComponent; their order in the
        /// sequence sets the order in which run-time values are filled.
        /// </summary>
        private CallExternalMethodActivity callExternalMethodActivity1;
        private CallExternalMethodActivity callExternalMethodActivity2;
        private CodeActivity codeActivity1;
        private SequenceActivity seqActivity1;

        #endregion

        #region Constructors

        public StartWorkflowActivity()
        {
            // Builds the child tree before any property is set, so the sequence exists whatever
            // values a designer or markup assigns afterwards.
            InitializeComponent();
            // Gives every instance its own empty parameter list instead of relying on the
            // registered property default, so the collection editor and DoStartWorkflow have a
            // list to work on.
            WorkflowParameters = new BindingList<BindObjectWithConstructor>();
            designOnly = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating the instance ID.
        /// </summary>
        /// <value>The instance ID.</value>
        [Browsable(false)]
        public Guid InstanceID
        {
            get { return instanceID; }
            set { instanceID = value; }
        }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        /// <value>Not supported input.</value>
        [Browsable(false)]
        public override object Input
        {
            // Only hides the inherited property from the grid; reads and writes go straight to the
            // base.
            get { return base.Input; }
            set { base.Input = value; }
        }

        /// <summary>
        /// Gets or sets the output.
        /// </summary>
        /// <value>Not supported output.</value>
        [Browsable(false)]
        public override object Output
        {
            // Same pass-through as Input, kept out of the property grid.
            get { return base.Output; }
            set { base.Output = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the runtime.
        /// </summary>
        /// <value>The runtime.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Category_ReadOnlyOutput", typeof(StartWorkflowActivity))]
        [ReadOnly(true)]
        [Browsable(true)]
        [LocDisplayName("PropName_WorkflowRuntime", typeof(StartWorkflowActivity))]
        [LocDescription("PropDesc_WorkflowRuntime", typeof(StartWorkflowActivity))]
        public Int32 WorkflowRuntime
        {
            // Filled at run time by callExternalMethodActivity2's return value through an
            // ActivityBind; OnChildDone treats -1 as the case where no workflow is started.
            get { return (Int32)GetValue(WorkflowRuntimeProperty); }
            set { SetValue(WorkflowRuntimeProperty, value); }
        }

        /// <summary>
        /// These properties are dependency properties so the ActivityBind objects in
        /// InitializeComponent can target them by path, for example startWorkflow.WorkflowRuntime.
        /// </summary>
        public static DependencyProperty WorkflowRuntimeProperty =
            DependencyProperty.Register("WorkflowRuntime", typeof(Int32), typeof(StartWorkflowActivity));

        /// <summary>
        /// Gets or sets a value indicating the name of the workflow.
        /// </summary>
        /// <value>The name of the workflow.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_WorkflowName", typeof(StartWorkflowActivity))]
        [LocDisplayName("PropName_WorkflowName", typeof(StartWorkflowActivity))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(StartWorkflowActivity))]
        public string WorkflowName
        {
            get
            {
                // Reading the property also points the static DropDownList.listEntries at the
                // workflow list. Because that field is shared, whichever getter ran last decides
                // what the drop-down editor shows.
                DropDownList.listEntries = _workflowNames;
                return (string)GetValue(WorkflowNameProperty);
            }
            set
            {
                SetValue(WorkflowNameProperty, value);
            }
        }

        public static DependencyProperty WorkflowNameProperty =
            DependencyProperty.Register("WorkflowName", typeof(String), typeof(StartWorkflowActivity));

        /// <summary>
        /// Gets or sets a value indicating the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_Server", typeof(StartWorkflowActivity))]
        [LocDisplayName("PropName_Server", typeof(StartWorkflowActivity))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(StartWorkflowActivity))]
        [LocDefaultValue(typeof(string),
            "LocalHost",
            typeof(StartWorkflowActivity),
            ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2.Properties.Resources")]
        [Browsable(true)]
        public string Server
        {
            get
            {
                return (string)GetValue(ServerProperty);
            }
            set
            {
                // The old value is captured before SetValue so the change test below compares old
                // against new.
                String prevServer = (string)GetValue(ServerProperty);
                SetValue(ServerProperty, value);
                // A detached activity with designOnly false only stores the value and skips all
                // runspace queries.
                if (Parent != null || designOnly)
                {
                    // May return without touching _runtimeNames when DefaultServiceRunning is
                    // false, leaving the list from an earlier server.
                    GetListEntriesForRuntimes();
                    // A null old value counts as localhost. Example: old null, new "LocalHost"
                    // compares equal ignoring case, so defaults are reset only if RuntimeName is
                    // still empty.
                    if (prevServer == null) prevServer = "localhost";
                    if (String.Compare(prevServer, value, StringComparison.CurrentCultureIgnoreCase) != 0 || RuntimeName == null || RuntimeName.Length == 0)
                    {
                        if (_runtimeNames != null && _runtimeNames.Length > 0)
                        {
                            // Assigns through the RuntimeName setter, not SetValue, so that setter
                            // refreshes _workflowNames for this runtime before the check below
                            // reads it.
                            RuntimeName = _runtimeNames[0];                           
                        }
                        if (_workflowNames != null && _workflowNames.Length > 0)
                        {
                            // SetValue skips the WorkflowName getter's drop-down side effect and
                            // any setter logic; it simply selects the first workflow.
                            SetValue(WorkflowNameProperty, _workflowNames[0]);
                        }
                        else
                        {
                            // A server with no known workflows clears the workflow choice rather
                            // than keeping one from the old server.
                            this.SetValue(WorkflowNameProperty, null);
                        }
                    }
                }
            }
        }

        public static DependencyProperty ServerProperty =
            DependencyProperty.Register("Server", typeof(String), typeof(StartWorkflowActivity));

        /// <summary>
        /// Gets or sets a value indicating the name of the runtime.
        /// </summary>
        /// <value>The name of the runtime.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_RuntimeName", typeof(StartWorkflowActivity))]
        [LocDisplayName("PropName_RuntimeName", typeof(StartWorkflowActivity))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(StartWorkflowActivity))]
        [Browsable(true)]
        public string RuntimeName
        {
            get
            {
                DropDownList.listEntries = _runtimeNames;
                return (string)GetValue(RuntimeNameProperty);
            }
            set
            {
                String prevRunTime = (string)GetValue(RuntimeNameProperty);
                // The new name must be stored before GetListEntriesForWorkflows runs, because that
                // method reads RuntimeName for its ServiceName filter.
                SetValue(RuntimeNameProperty, value);
                if (Parent != null || designOnly)
                {
                    GetListEntriesForWorkflows();
                    // A null old name compares unequal to any non-null new name, so the first
                    // runtime assignment always picks a workflow. Reading WorkflowName here also
                    // sets the drop-down entries to the workflow list.
                    if ((String.Compare(prevRunTime, value, StringComparison.CurrentCultureIgnoreCase) != 0) || this.WorkflowName == null || this.WorkflowName.Length == 0)
                    {
                        if (_workflowNames != null && _workflowNames.Length > 0)
                        {
                            // When the list is empty the previous WorkflowName stays, unlike the
                            // Server setter, which clears it.
                            this.WorkflowName = _workflowNames[0];
                        }
                    }
                }
            }
        }

        public static DependencyProperty RuntimeNameProperty =
            DependencyProperty.Register("RuntimeName", typeof(String), typeof(StartWorkflowActivity));

        /// <summary>
        /// Gets or sets a value indicating the workflow parameters.
        /// </summary>
        /// <value>The workflow parameters.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_WorkflowParameters", typeof(StartWorkflowActivity))]
        [LocDisplayName("PropName_WorkflowParameters", typeof(StartWorkflowActivity))]
        [Editor(typeof(NamedCollectionEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(StartWorkflowActivity))]
        [Browsable(true)]
        public BindingList<BindObjectWithConstructor> WorkflowParameters
        {
            // Each entry's Name and Value become one key and value of the params hashtable in
            // DoStartWorkflow. Two entries with the same Name make Hashtable.Add throw there.
            get { return (BindingList<BindObjectWithConstructor>)GetValue(WorkflowParametersProperty); }
            set { SetValue(WorkflowParametersProperty, value); }
        }

        public static DependencyProperty WorkflowParametersProperty =
            DependencyProperty.Register("WorkflowParameters", typeof(BindingList<BindObjectWithConstructor>), typeof(StartWorkflowActivity));

        /// <summary>
        /// Gets or sets the job ID.
        /// </summary>
        /// <value>The job ID.</value>

        [LocCategory("Category_ReadOnlyOutput", typeof(StartWorkflowActivity))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_ParentWorkflowJobID", typeof(StartWorkflowActivity))]
        [LocDisplayName("PropName_ParentWorkflowJobID", typeof(StartWorkflowActivity))]
        [ReadOnly(true)]
        [Browsable(true)]
        [OutputAttribute]
        public Guid JobID
        {
            // Filled by callExternalMethodActivity1 (GetWorkflowJobID) from the bound
            // WorkflowName, then passed to Set-WorkflowSchedule as jid.
            get { return (Guid)GetValue(JobIDProperty); }
            set { SetValue(JobIDProperty, value); }
        }

        public static DependencyProperty JobIDProperty =
            DependencyProperty.Register("JobID", typeof(Guid), typeof(StartWorkflowActivity));

        #endregion

        private void codeActivity1_ExecuteCode(object sender, EventArgs e)
        {
            // Runs first in the child sequence, so the instance id is recorded before the two
            // external-method calls.
            this.InstanceID = WorkflowInstanceId;
        }

        /// <summary>
        /// Returns true at once for any non-empty Server that, once trimmed, is neither localhost
        /// nor this machine's name, without any query. Otherwise it runs Get-WorkflowRuntime -Id 0
        /// locally and returns true if any returned runtime reports Running. Example: " LOCALHOST "
        /// is trimmed and matches, so the local query runs. A failing Invoke is swallowed and
        /// yields false.
        /// </summary>
        private bool DefaultServiceRunning()
        {
            bool serviceRunning = false;
            if (this.Server != null && this.Server.Trim().Length > 0 && String.Compare(this.Server.Trim(), "localhost", StringComparison.OrdinalIgnoreCase) != 0 &&
                String.Compare(this.Server.Trim(), Environment.MachineName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return true;
            }
            Runspace localrunspace = GetRunspace();
            localrunspace.Open();
            Pipeline p = localrunspace.CreatePipeline();
            Collection<PSObject> results = null;
            using (Pipeline pipeline = p)
            {
                Command myCommand = new Command("Get-WorkflowRuntime");
                myCommand.Parameters.Add("Id", 0);
                p.Commands.Add(myCommand);
                try
                {
                    results = p.Invoke();
                }
                catch (Exception) { }
            }
            p = null;
            // The runspace is closed only after the pipeline's using block has disposed it;
            // results stay usable because they were already collected.
            localrunspace.Close(); localrunspace = null;
            if (results != null)
            {
                foreach (PSObject result in results)
                {
                    if (result.BaseObject != null && result.BaseObject is GALRETIAWorkflowRuntime)
                    {
                        GALRETIAWorkflowRuntime ri = (GALRETIAWorkflowRuntime)(result.BaseObject);
                        if (ri.ServiceStatus == RuntimeStatus.Running)
                        {
                            serviceRunning = true;
                            break;
                        }
                    }
                }
            }
            return serviceRunning;
        }

        /// <summary>
        /// Clears the cached list, then asks Get-WorkflowRuntime -Service for the runtimes and
        /// keeps every runtime's ServiceName whatever its status. HostServer is added only for a
        /// non-localhost Server, while the machine's own name is still sent as a host here. A
        /// failing Invoke leaves an empty, not null, array.
        /// </summary>
        public void GetListEntriesForRuntimes()
        {
            if (!DefaultServiceRunning())
            {
                return;
            }
            List<string> result = new List<string>();
            this._runtimeNames = null;
            Runspace localrunspace = GetRunspace();
            localrunspace.Open();
            Pipeline p = localrunspace.CreatePipeline();
            Collection<PSObject> results = null;
            using (Pipeline pipeline = p)
            {
                Command myCommand = new Command("Get-WorkflowRuntime");
                if (this.Server != null && this.Server.Trim().Length > 0 && String.Compare(this.Server.Trim(), "localhost", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    myCommand.Parameters.Add("HostServer", this.Server.Trim());
                }
                myCommand.Parameters.Add("Service", true);
                p.Commands.Add(myCommand);
                try
                {
                    results = p.Invoke();
                }
                catch (Exception) { }
            }
            p = null;
            localrunspace.Close(); localrunspace = null;
            if (results != null)
            {
                foreach (PSObject item in results)
                {
                    if (item.BaseObject != null && item.BaseObject is GALRETIAWorkflowRuntime)
                    {
                        GALRETIAWorkflowRuntime ri = (GALRETIAWorkflowRuntime)(item.BaseObject);                        
                        result.Add(ri.ServiceName);
                    }
                }
            }
            // Sorting with the default string comparer gives a stable drop-down order, and the
            // Server setter treats the first entry as the default.
            result.Sort();
            this._runtimeNames = result.ToArray();
        }

        /// <summary>
        /// Works in two stages on one runspace: it finds the running runtimes named RuntimeName,
        /// then asks Get-DeployedWorkflow for workflows deployed to them and keeps their strong
        /// names. Everything is inside one try, so a failure part-way still stores whatever names
        /// were gathered.
        /// </summary>
        public void GetListEntriesForWorkflows()
        {
            if (!DefaultServiceRunning())
            {
                return;
            }
            List<string> result = new List<string>();
            this._workflowNames = null;
            try
            {
                Runspace localrunspace = GetRunspace();
                localrunspace.Open();
                Pipeline p = localrunspace.CreatePipeline();
                Collection<PSObject> results = null;
                using (Pipeline pipeline = p)
                {
                    Command myCommand = new Command("Get-WorkflowRuntime");
                    if (this.Server != null && this.Server.Trim().Length > 0 && String.Compare(this.Server.Trim(), "localhost", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        myCommand.Parameters.Add("HostServer", this.Server.Trim());
                    }
                    // A null or stale RuntimeName here filters the runtimes by that value as it
                    // stands.
                    myCommand.Parameters.Add("ServiceName", this.RuntimeName);
                    myCommand.Parameters.Add("Service", true);
                    p.Commands.Add(myCommand);
                    try
                    {
                        results = p.Invoke();
                    }
                    catch (Exception) { }
                }
                p = null;
                List<GALRETIAWorkflowRuntime> ris = new List<GALRETIAWorkflowRuntime>();
                if (results != null)
                {
                    foreach (PSObject item in results)
                    {
                        if (item.BaseObject != null && item.BaseObject is GALRETIAWorkflowRuntime)
                        {
                            GALRETIAWorkflowRuntime ri = (GALRETIAWorkflowRuntime)(item.BaseObject);
                            // Only running runtimes are passed on; a stopped runtime contributes
                            // no workflows even when it matches by name.
                            if (ri.ServiceStatus == RuntimeStatus.Running)
                            {
                                ris.Add(ri);
                            }
                        }
                    }
                }
                // With no running runtime the method returns before the final assignment, so
                // _workflowNames keeps the null set above.
                if (results == null || ris == null || ris.Count == 0)
                {
                    localrunspace.Close(); localrunspace = null;
                    return;
                }
                // The second pipeline reuses the still-open runspace; it is closed only after this
                // second query.
                Pipeline p2 = localrunspace.CreatePipeline();
                using (Pipeline pipeline2 = p2)
                {
                    Command myCommand = new Command("Get-DeployedWorkflow");
                    // The runtime objects from the first query are passed as an array, not their
                    // names.
                    myCommand.Parameters.Add("WorkflowRuntime", ris.ToArray());
                    p2.Commands.Add(myCommand);
                    try
                    {
                        results = p2.Invoke();
                    }
                    catch (Exception) { }
                }
                p2 = null;

                localrunspace.Close(); localrunspace = null;
                if (results != null)
                {
                    foreach (PSObject item in results)
                    {
                        if (item.BaseObject != null && item.BaseObject is CTXWFDeploymentInstance)
                        {
                            CTXWFDeploymentInstance wfi = (CTXWFDeploymentInstance)(item.BaseObject);
                            result.Add(wfi.WorkflowStrongName);
                        }
                    }
                }
            }
            catch (Exception) { }
            // Reached both after normal completion and after a caught exception, so a partial list
            // is still sorted and published.
            result.Sort();
            this._workflowNames = result.ToArray();
        }

        /// <summary>
        /// Does the work associated with the activity in a transactional context.
        /// </summary>
        /// <param name="executionContext">The execution context.</param>
        /// <returns>
        /// Execution status.
        /// </returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before the child sequence is started.
            ExpandStringProperties(executionContext.Activity);

            bool execute = false;
            // Only a SequenceActivity at enabled index 0 is run; any other child makes the
            // activity close at once without starting a workflow.
            SequenceActivity seqChildHathTodo = EnabledActivities[0] as SequenceActivity;
            if (seqChildHathTodo != null)
            {
                // The handler is attached before ExecuteActivity, and returning Executing keeps
                // this activity open until OnChildDone calls CloseActivity.
                seqChildHathTodo.Closed += OnChildDone;
                executionContext.ExecuteActivity(seqChildHathTodo);
                execute = true;
            }
            if (!execute) return ActivityExecutionStatus.Closed;
            else return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Called when [child done].
        /// </summary>
        /// <param name="contextObj">The context obj.</param>
        /// <param name="aescEventArg">The AESC event arg.</param>
        private void OnChildDone(object contextObj, ActivityExecutionStatusChangedEventArgs aescEventArg)
        {
            // Workflow Foundation raises Closed with the child's ActivityExecutionContext as
            // sender, which is why contextObj must be that type.
            if (aescEventArg == null)
                throw (new ArgumentNullException("The eventarg parameter for OnChildDone cannot be null."));
            if (contextObj == null || !(contextObj is ActivityExecutionContext))
                throw (new ArgumentNullException("The context parameter for OnChildDone cannot be null or any type other than ActivityExecutionContext."));
            ActivityExecutionContext rootSeqContext = contextObj as ActivityExecutionContext;
            // Detaching keeps this handler from firing again for later closings of the same child.
            aescEventArg.Activity.Closed -= OnChildDone;
            // -1 comes from the GetInstanceRuntimeID binding; in that case only a tracking record
            // is written and no workflow is scheduled.
            if (this.WorkflowRuntime == -1)
            {
                TrackData(EnglishOnly.UserTrack_Key_StartWorkflow_NoRunInDUI, WorkflowStudio.CustomActivities.WorkflowMgmt.V2.Properties.Resources.UserTrack_Value_StartWorkflow_NoRun);
            }
            else {
                DoStartWorkflow(rootSeqContext);
            }
            // Closing happens in both branches, but an exception from DoStartWorkflow propagates
            // before this line and leaves closing to the runtime's fault handling.
            rootSeqContext.CloseActivity();
        }

        /// <summary>
        /// Builds one pipeline in which the runtime objects returned by Get-WorkflowRuntime flow
        /// into Set-WorkflowSchedule, along with JobID, WorkflowName, this workflow's instance id
        /// as parent and the optional parameter table.
        /// </summary>
        private void DoStartWorkflow(ActivityExecutionContext executionContext)
        {
            using (Runspace localrunspace = GetRunspace())
            {
            localrunspace.Open();
            Pipeline p = localrunspace.CreatePipeline();
            using (Pipeline pipeline = p)
            {
                Command myCommand = new Command("Get-WorkflowRuntime");
                // Unlike the design-time queries, HostServer is sent whenever Server is not null,
                // localhost included, and as a one-element array.
                if (this.Server != null) myCommand.Parameters.Add("HostServer", new String[] { this.Server });
                myCommand.Parameters.Add("ServiceName", RuntimeName);
                myCommand.Parameters.Add("Service", true);
                p.Commands.Add(myCommand);

                Command setWfSchedule = new Command("Set-WorkflowSchedule");
                // Added by name only, with no value; the runtime objects reach this command
                // through the pipeline.
                setWfSchedule.Parameters.Add("ri");
                setWfSchedule.Parameters.Add("jid", JobID);
                setWfSchedule.Parameters.Add("wsn", WorkflowName);
                setWfSchedule.Parameters.Add("prntinst", base.WorkflowInstanceId);
                if (WorkflowParameters != null && WorkflowParameters.Count > 0)
                {
                    Hashtable binding = new Hashtable();
                    foreach (BindObjectWithConstructor item in WorkflowParameters)
                    {
                        // A duplicate Name throws ArgumentException here, before anything is
                        // invoked.
                        binding.Add(item.Name, item.Value);
                    }
                    if (binding != null && binding.Count > 0)
                    {
                        setWfSchedule.Parameters.Add("params", binding);
                    }
                }
                // Logged before it joins the pipeline, so the command is recorded even if Invoke
                // fails.
                LogCommand(setWfSchedule);
                p.Commands.Add(setWfSchedule);
                try
                {
                    p.Invoke();
                }
                catch (Exception)
                {
                    // Terminating errors propagate unchanged, which fails the activity.
                    throw;
                }
                // Non-terminating errors are read after Invoke; any single error becomes a thrown
                // exception, so even partial success fails the activity.
                Collection<object> errors = p.Error.ReadToEnd();
                if (errors != null && errors.Count > 0)
                {
                    throw PSActivityBase.GetExceptionFromErrorList(errors);
                }
            }
            }
        }

        #region Workflow Designer generated code

        /// <summary>
        /// Every ActivityBind below names "startWorkflow", which this method also assigns as the
        /// activity's Name at the end; inside the activity's own children that name stands for the
        /// activity whatever name a workflow gives it. The child order matters too:
        /// codeActivity1, then GetWorkflowJobID, then GetInstanceRuntimeID.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding3 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            this.callExternalMethodActivity2 = new System.Workflow.Activities.CallExternalMethodActivity();
            this.callExternalMethodActivity1 = new System.Workflow.Activities.CallExternalMethodActivity();
            this.codeActivity1 = new System.Workflow.Activities.CodeActivity();
            this.seqActivity1 = new System.Workflow.Activities.SequenceActivity();
            // 
            // callExternalMethodActivity2
            // 
            this.callExternalMethodActivity2.InterfaceType = typeof(Obrotro.WorkflowStudio.Services.WWFServices.IInternalCommService);
            this.callExternalMethodActivity2.MethodName = "GetInstanceRuntimeID";
            this.callExternalMethodActivity2.Name = "callExternalMethodActivity2";
            activitybind1.Name = "startWorkflow";
            activitybind1.Path = "WorkflowRuntime";
            workflowparameterbinding1.ParameterName = "(ReturnValue)";
            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            this.callExternalMethodActivity2.ParameterBindings.Add(workflowparameterbinding1);
            // 
            // callExternalMethodActivity1
            // 
            this.callExternalMethodActivity1.InterfaceType = typeof(Obrotro.WorkflowStudio.Services.WWFServices.IInternalCommService);
            this.callExternalMethodActivity1.MethodName = "GetWorkflowJobID";
            this.callExternalMethodActivity1.Name = "callExternalMethodActivity1";
            activitybind2.Name = "startWorkflow";
            activitybind2.Path = "JobID";
            workflowparameterbinding2.ParameterName = "(ReturnValue)";
            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            activitybind3.Name = "startWorkflow";
            activitybind3.Path = "WorkflowName";
            workflowparameterbinding3.ParameterName = "workflowStrongName";
            workflowparameterbinding3.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            this.callExternalMethodActivity1.ParameterBindings.Add(workflowparameterbinding2);
            this.callExternalMethodActivity1.ParameterBindings.Add(workflowparameterbinding3);
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new System.EventHandler(this.codeActivity1_ExecuteCode);
            // 
            // seqActivity1
            // 
            this.seqActivity1.Activities.Add(this.codeActivity1);
            this.seqActivity1.Activities.Add(this.callExternalMethodActivity1);
            this.seqActivity1.Activities.Add(this.callExternalMethodActivity2);
            this.seqActivity1.Name = "seqActivity1";
            // 
            // StartWorkflowActivity
            // 
            this.Activities.Add(this.seqActivity1);
            this.Name = "startWorkflow";
            this.CanModifyActivities = false;

        }

        #endregion
    }
}
