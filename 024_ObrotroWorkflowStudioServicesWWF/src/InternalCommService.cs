/*
 * Fronts a hosted Windows Workflow Foundation runtime for other services. It starts workflows from
 * a type in an assembly, from a XOML file or from XML readers, and drives terminate, abort,
 * suspend and resume on instances the runtime can find. It answers runtime and job queries through
 * the runtime's RuntimeDataStorageService and passes workflow-list queries to whichever tracking
 * store the configuration selects. It also acts as the notifier of a publish-subscribe scheme:
 * subscribers are registered with a SubscriptionService taken from the runtime's
 * ExternalDataExchangeService, and the Raise methods look up subscribers for each tracking record
 * and fan it out, first through the in-process events and then through the client-bound events.
 * Every call into the subscription service goes through one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;
using System.Xml;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    #region Internal Communication Service
    /// <summary>Internal Communication Service is responsible to talk with any interacting WWF Service
    /// to preserve data isolation. Example:
    /// External Communication Service needs to talk to WWF to Get data for some workflow, This request 
    /// is relayed to this service. Method Name: GetWorkflow
    /// Any consumer of WWF Service should use this interface</summary>
    public class InternalCommService : IInternalCommService
    {
        #region Private Variables

        /// <summary>
        /// Hosting runtime given to the constructor; every workflow action and every runtime data
        /// query finds its instance or service through it.
        /// </summary>
        private WorkflowRuntime workflowRuntime;
        /// <summary>
        /// Resolved once in the constructor and never reassigned. Null when the data exchange
        /// service holds no SubscriptionService; then subscribe calls only trace a warning and the
        /// Raise methods return at once.
        /// </summary>
        private SubscriptionService subscriptionService;
        /// <summary>
        /// Backing store for GetWorkflow. The constructor sets it to a SQL-backed or XML-backed
        /// instance depending on configuration, or leaves it null when neither tracking setting
        /// applies, which makes GetWorkflow return null.
        /// </summary>
        private TrackingDataAccess trackingDataAccess;
        /// <summary>
        /// Shared by the subscribe, unsubscribe and Raise paths, so calls made through this class
        /// into subscriptionService never run at the same time on different threads.
        /// </summary>
        private object subscriptionServiceLock = new object();

        //Id of this unique WWF windows service instance
        private int workflowServiceId = -1;

        #endregion Private Variables

        #region Constructor
        /// <summary>Constructor for InternalCommService Class</summary>
        /// <param name="workflowRuntime">Hosting Workflow Runtime Engine</param>
        public InternalCommService(WorkflowRuntime workflowRuntime, int serviceID)
        {
            this.workflowRuntime = workflowRuntime;
            // Must be set before the tracking store is built below, because TrackingDataAccess
            // receives this id.
            workflowServiceId = serviceID;

            // The field is still null inside a constructor, so this branch runs on every
            // construction. eds is used without a null check, so the runtime must already hold an
            // ExternalDataExchangeService.
            if (subscriptionService == null)
            {
                ExternalDataExchangeService eds = workflowRuntime.GetService<ExternalDataExchangeService>();
                // The subscription service is fetched as a nested service of the data exchange
                // service; if none was added the result is null, which the rest of the class
                // treats as eventing not configured.
                subscriptionService = (SubscriptionService)eds.GetService(typeof(SubscriptionService));
            }

            if (trackingDataAccess == null)
            {
                // The SQL setting is tested first, so when both tracking settings are present the
                // SQL-backed store is used and the XML setting is never read.
                NameValueCollection appSettings = ConfigurationManager.AppSettings;

                string sqlTrackingServiceValue = appSettings[EnglishOnly.AppSetting_SQLTrackingService0];
                // Only a value equal to the "use" constant, ignoring case, turns on SQL tracking;
                // any other value, including an empty one, falls through to the XML check.
                if (sqlTrackingServiceValue != null && string.Compare(sqlTrackingServiceValue, EnglishOnly.AppSettingValue_Use, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Wraps the SqlTrackingService registered with the runtime, together with this
                    // service's id.
                    trackingDataAccess = new TrackingDataAccess(workflowRuntime.GetService<SqlTrackingService>(), workflowServiceId);
                }
                else
                {
                    //Retrieve XML Service
                    string xmlTrackingServiceValue = appSettings[EnglishOnly.AppSetting_XMLTrackingService];
                    // Any non-empty value turns on XML tracking; an absent or empty value leaves
                    // trackingDataAccess null.
                    if (xmlTrackingServiceValue != null && xmlTrackingServiceValue.Length > 0)
                    {
                        xmlTrackingServiceValue = Helpers.Helpers.GetDefaultPath(xmlTrackingServiceValue);
                        // Wraps the XMLTrackingService registered with the runtime, together with
                        // this service's id.
                        trackingDataAccess = new TrackingDataAccess(workflowRuntime.GetService<XMLTrackingService>(), workflowServiceId);
                    }
                }
            }
        }
        #endregion

        #region IInternalCommService members

        #region Workflow Actions
        /// <summary>Starts the requested work,FILE, ASSEMBLY, Strongname cases</summary>
        /// <param name="workflowName">complete name of the workflow to be loaded in the form ofnamespace.typename,assemblyname,Version=2.0.0.0,Culture=neutral,PublicKeyToken=null ; used together with assembly, which takes precedence over xomlFile</param>
        /// <param name="assembly">Assembly that contains the workflow; when given together with workflowName, xomlFile is ignored</param>
        /// <param name="xomlFile">XOML file name with complete path</param>
        /// <param name="InstanceId">Optional instance id.</param>
        /// <param name="parameters">parameter dictionary</param>
        public GALRETIAWorkflowInstance StartWorkflow(string workflowName, Assembly assembly, string xomlFile, Guid InstanceId,
                                                    StringObjectDictionary parameters)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            GALRETIAWorkflowInstance instance = new GALRETIAWorkflowInstance();
            Type workflowType = null;
            WorkflowInstance wi = null;
            // A missing dictionary and one with zero entries are both passed to the runtime as
            // null, so they behave the same.
            Dictionary<string, object> param = (parameters != null && parameters.ObjectDictionary.Count > 0) ? parameters.ObjectDictionary : null;
            try
            {
                // The assembly route is taken whenever both an assembly and a non-empty type name
                // are given, and xomlFile is then ignored even if set. If neither route applies,
                // wi stays null and no workflow is created.
                if (assembly != null && workflowName != null && workflowName.Length > 0)
                {
                    // GetType returns null for a name the assembly does not define; no workflow is
                    // created then, and this method sets no id on the returned instance.
                    workflowType = assembly.GetType(workflowName);
                    if (workflowType != null)
                    {
                        //Check if the GUID is fixed, if so use the same
                        if (InstanceId != Guid.Empty)
                        {
                            wi = workflowRuntime.CreateWorkflow(workflowType, param, InstanceId);
                        }
                        else
                        {
                            wi = workflowRuntime.CreateWorkflow(workflowType, param);
                        }
                    }
                }
                else if (xomlFile != null && xomlFile.Length > 0)
                {
#pragma warning disable 184
                    XmlReader reader = XmlReader.Create(xomlFile);
                    // Finds the last occurrence of the XOML extension constant, ignoring case, and
                    // keeps everything before it as the base path. A file name without that
                    // extension gives -1 here, and the Substring below then throws
                    // ArgumentOutOfRangeException, which the catch below does not handle.
                    int dot = xomlFile.ToUpperInvariant().LastIndexOf(EnglishOnly.FileExtension_Xoml.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase);
                    // Looks for a rules file beside the XOML file with the same base name: a path
                    // made of base "dir/Flow" plus the XOML extension gives "dir/Flow" plus the
                    // rules extension.
                    string markupFile = xomlFile.Substring(0, dot) + EnglishOnly.FileExtension_Rules;
                    XmlReader rulesReader = null;
                    // A missing rules file is not an error: rulesReader stays null and the
                    // workflow is created without external rules.
                    if (File.Exists(markupFile))
                    {
                        rulesReader = XmlReader.Create(markupFile);
                    }

                    // Same id rule as the assembly route: Guid.Empty lets the runtime choose.
                    if (InstanceId != Guid.Empty)
                    {
                        wi = workflowRuntime.CreateWorkflow(reader, rulesReader, param, InstanceId);
                    }
                    else
                    {
                        wi = workflowRuntime.CreateWorkflow(reader, rulesReader, param);
                    }
#pragma warning restore 184
                }
            }
            catch (WorkflowValidationFailedException etemp)
            {
                // Each validation error is traced on its own, then the original exception is
                // rethrown, so callers still receive a WorkflowValidationFailedException with its
                // Errors collection. Any other exception passes through without being traced.
                if (etemp.Errors != null)
                {
                    foreach (ValidationError error in etemp.Errors)
                    {
                        Helpers.TraceHelper.TraceError(SourceNameConstants.RUNTIME, RuntimeTraceId.StartWorkflowFailedWithValidation, error.ToString());
                    }
                }
                throw etemp;
            }

            // wi is null when the type lookup failed or no source was given; the caller then gets
            // an instance whose id was not set here and no workflow is running.
            if (wi != null)
            {
                // The id is recorded before Start; if Start throws, the exception propagates and
                // the instance is not returned.
                instance.WorkflowInstanceId = wi.InstanceId;
                // Creating only loads the instance into the runtime; Start begins its execution.
                wi.Start();
            }

            // Reached only when no exception escaped, so a failed start leaves an enter trace
            // without a matching exit.
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return instance;
        }

        /// <summary>
        /// Get the number of Running WorkflowInstances in the WorkflowRuntime instance
        /// </summary>
        public int GetRunningWFCount()
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // Counts every instance currently loaded in this runtime's memory, whatever its state;
            // instances unloaded to a persistence store are not counted.
            ReadOnlyCollection<WorkflowInstance> runningInstance = workflowRuntime.GetLoadedWorkflows();

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return runningInstance.Count;
        }

        /// <summary>
        /// Returns the Job ID that the Workflow Instance is running under
        /// </summary>
        public Guid GetInstanceJobID(Guid workflowInstance)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            Guid jobID = new Guid();

            // The storage call fills jobID through its out parameter; the value this method
            // returns is the storage call's own return value.
            Guid instanceID = workflowRuntime.GetService<RuntimeDataStorageService>().GetWorkflowInstanceJobData(workflowInstance, out jobID);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return instanceID;
        }

        /// <summary>
        /// Returns the WorkflowJobID for the Workflow Name Specified
        /// </summary>
        public Guid GetWorkflowJobID(String workflowStrongName)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // Looks up the job by the workflow's strong name through the runtime's
            // RuntimeDataStorageService, which must be registered for this call to succeed.
            Guid retVal = workflowRuntime.GetService<RuntimeDataStorageService>().GetWorkflowJob(workflowStrongName);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return retVal;
        }

        /// <summary>
        /// Returns the Runtime ID for the Current Runtime Instance
        /// </summary>
        public int GetInstanceRuntimeID()
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            //Get the runtime instance information
            GALRETIAWorkflowRuntime runtimeInfo = workflowRuntime.GetService<RuntimeDataStorageService>()
                                  .GetLocalRuntimeInstance(null);

            // Exit is traced before the branch, so both return paths record it.
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            // -1 means no local runtime record was found, the same value workflowServiceId holds
            // before the constructor assigns it.
            if (runtimeInfo == null)
                return -1;
            return runtimeInfo.WindowsServiceId;
        }

        /// <summary>Starts the requested work, XOML REader case</summary>
        /// <param name="workflowReader">workflow xoml reader</param>
        /// <param name="rulesReader">rules file reader</param>
        /// <param name="InstanceId">Optional instance id</param>
        /// <param name="parameters">parameter dictionary.</param>
        public GALRETIAWorkflowInstance StartWorkflow(XmlReader workflowReader, XmlReader rulesReader, Guid InstanceId,
                                                    StringObjectDictionary parameters)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            GALRETIAWorkflowInstance instance = new GALRETIAWorkflowInstance();
            WorkflowInstance wi = null;
            Dictionary<string, object> param = null;
            // As in the other overload, an empty dictionary is passed on as null.
            if (parameters != null && parameters.ObjectDictionary.Count > 0)
            {
                param = parameters.ObjectDictionary;
            }
            // Both readers go straight to the runtime and this method does not close either of
            // them; rulesReader may be null for a workflow without external rules.
            try
            {
                // Guid.Empty lets the runtime generate the id; otherwise the caller's id is used
                // and traced.
                if (InstanceId != Guid.Empty)
                {
                    wi = workflowRuntime.CreateWorkflow(workflowReader, rulesReader, param, InstanceId);
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.StartWorkflowUsingGuid, InstanceId);
                }
                else
                {
                    wi = workflowRuntime.CreateWorkflow(workflowReader, rulesReader, param);
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.StartWorkflowUsingNewGuid);
                }
            }
            catch (WorkflowValidationFailedException etemp)
            {
                // Builds one message from the exception's message followed by each error's text
                // with no separator: message "M" with errors "E1" and "E2" gives "ME1E2". The new
                // exception wraps the original as its inner exception.
                string allErrors = etemp.Message;
                if (etemp.Errors != null)
                {
                    foreach (ValidationError error in etemp.Errors)
                    {
                        allErrors += error.ToString();
                        Helpers.TraceHelper.TraceError(SourceNameConstants.RUNTIME, RuntimeTraceId.StartWorkflowFailedWithValidation, error.ToString());
                    }
                }
                throw new WorkflowValidationFailedException(allErrors, etemp);

            }

            // wi stays null only if the runtime returned null without throwing; then nothing is
            // started and the instance goes back without an id set here.
            if (wi != null)
            {
                instance.WorkflowInstanceId = wi.InstanceId;
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.WorkflowInstanceWasSuccessfullyCreated, wi.InstanceId);
                // Starting happens after the id is recorded and traced, so the trace shows the id
                // even if Start throws.
                wi.Start();
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return instance;
        }

        /// <summary>Terminates a workflow</summary>
        /// <param name="workflowInstanceId">Instance Id</param>
        public void TerminateWorkflow(Guid workflowInstanceId, string message)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // Looks the instance up in this runtime by its id.
            WorkflowInstance wi = workflowRuntime.GetWorkflow(workflowInstanceId);

            // When the lookup yields null, only an error is traced and the caller receives no
            // exception from this branch.
            if (wi != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.TerminatingWorkflow, wi.InstanceId, message);
                // Ends the instance for good, with the given message as the reason.
                wi.Terminate(message);
            }
            else
            {
                Helpers.TraceHelper.TraceError(SourceNameConstants.RUNTIME, RuntimeTraceId.TerminatingWorkflowFailed, workflowInstanceId);
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

        }

        /// <summary>Abort a workflow</summary>
        /// <param name="workflowInstanceId">Instance Id</param>
        public void AbortWorkflow(Guid workflowInstanceId)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            WorkflowInstance wi = workflowRuntime.GetWorkflow(workflowInstanceId);

            // Same lookup-and-trace pattern as TerminateWorkflow.
            if (wi != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.UnloadingWorkflow, wi.InstanceId);
                // Abort discards the instance's in-memory state; if it is loaded again it
                // continues from its last persistence point.
                wi.Abort();
            }
            else
            {
                Helpers.TraceHelper.TraceError(SourceNameConstants.RUNTIME, RuntimeTraceId.UnloadingWorkflowFailed, workflowInstanceId);
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

        }

        /// <summary>Suspends a workflow thereby stop executing the workflow temporarily</summary>
        /// <param name="workflowInstanceId">Instance Id</param>
        public void SuspendWorkflow(Guid workflowInstanceId, string message)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            WorkflowInstance wi = workflowRuntime.GetWorkflow(workflowInstanceId);

            if (wi != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.SuspendingWorkflow, wi.InstanceId, message);
                // Suspend stops the instance from running until ResumeWorkflow is called for the
                // same id; the message is recorded as the reason.
                wi.Suspend(message);
            }
            else
            {
                Helpers.TraceHelper.TraceError(SourceNameConstants.RUNTIME, RuntimeTraceId.SuspendingWorkflowFailed, workflowInstanceId);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>Resume execution of a suspended workflow</summary>
        /// <param name="workflowInstanceId">Instance Id</param>
        public void ResumeWorkflow(Guid workflowInstanceId)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            WorkflowInstance wi = workflowRuntime.GetWorkflow(workflowInstanceId);

            if (wi != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.ResumingWorkflow, wi.InstanceId);
                // Counterpart of SuspendWorkflow, letting the instance continue where it stopped.
                wi.Resume();
            }
            else
            {
                Helpers.TraceHelper.TraceError(SourceNameConstants.RUNTIME, RuntimeTraceId.ResumingWorkflowFailed, workflowInstanceId);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

        }
        #endregion Workflow Actions

        #region Repository Operations

        /// <summary>Get all the workflows filtered by search condition for a given page number and page size</summary>
        public GetWorkflowResponse GetWorkflow(GetWorkflowRequest getWorkflowRequest)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // Filtering and paging are done by TrackingDataAccess. Without a configured tracking
            // store a warning is traced and null is returned, so callers must handle a null
            // response.
            if (trackingDataAccess != null)
            {
                GetWorkflowResponse retval = trackingDataAccess.GetWorkflow(getWorkflowRequest);
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                return retval;
            }
            Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, RuntimeTraceId.GetWorkflowsMonitoringNotConfigured);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return null;
        }

        #endregion Repository Operations

        #region Eventing

        #region Client Communication Eventing
        /// <summary>Subscribe for workflow events for further notification</summary>
        /// <param name="clientCallback">WCF callback Interface</param>
        /// <param name="trackingProfileDictionary">tracking profile filters if any</param>
        public void SubscribeForEvents(IWorkflowEventClientCallback clientCallback, TrackingProfileDictionary trackingProfileDictionary)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // The lock covers the null check as well as the call, in the same way as every other
            // subscription path.
            lock (subscriptionServiceLock)
            {
                if (subscriptionService != null)
                {
                    Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.InternalCommSvcSubscribeForEvents, clientCallback);
                    // The tracking profile dictionary is handed to SubscriptionService unchanged;
                    // any filtering by it happens there.
                    subscriptionService.Subscribe(clientCallback, trackingProfileDictionary);
                }
                else
                {
                    Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, RuntimeTraceId.SubscribeForEventsSubscriptionServiceNull);
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>UnSubscribe for workflow events</summary>
        /// <param name="clientCallback">WCF callback Interface</param>
        /// <param name="trackingProfileDictionary">tracking profile filters if any</param>
        public void UnsubscribeForEvents(IWorkflowEventClientCallback clientCallback, TrackingProfileDictionary trackingProfileDictionary)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            lock (subscriptionServiceLock)
            {
                if (subscriptionService != null)
                {
                    Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.InternalCommSvcSubscribeForEvents, clientCallback);
                    // Only the callback identifies the subscription to remove;
                    // trackingProfileDictionary is not used, so the client is unsubscribed as a
                    // whole.
                    subscriptionService.UnsubscribeClient(clientCallback);
                }
                else
                {
                    Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, RuntimeTraceId.SubscribeForEventsSubscriptionServiceNull);
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }
        #endregion Client Communication Eventing

        #region Internal SubScription Eventing
        /// <summary>Internal subscribe for events  for one workflow to another;</summary>
        /// <param name="targetWorkflowInstanceId">the workflow that intends to subscribe</param>
        /// <param name="sourceWorkflowInstanceId">Workflow instance id whos events are subscribed</param>
        public void InternallySubscribeForEvents(Guid targetWorkflowInstanceId, Guid sourceWorkflowInstanceId)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // Builds a catch-all tracking profile so the target hears every tracked event of the
            // source workflow; the profile version comes from a constant.
            TrackingProfile tp = new TrackingProfile();
            tp.Version = new Version(EnglishOnly.TrackingProfile_Version);

            ActivityTrackPoint atp = new ActivityTrackPoint();
            ActivityTrackingLocation atl = new ActivityTrackingLocation(typeof(Activity));
            // Derived-type matching on the base Activity type makes this location cover every
            // activity in the workflow.
            atl.MatchDerivedTypes = true;

            // Enum.GetValues returns an array of the enum type, so the cast to the generic
            // sequence works and each ActivityExecutionStatus value is added, meaning every status
            // change of any activity matches.
            IEnumerable<ActivityExecutionStatus> values = Enum.GetValues(typeof(ActivityExecutionStatus)) as IEnumerable<ActivityExecutionStatus>;
            foreach (ActivityExecutionStatus activityExecutionStatus in values)
            {
                atl.ExecutionStatusEvents.Add(activityExecutionStatus);
            }
            atp.MatchingLocations.Add(atl);
            tp.ActivityTrackPoints.Add(atp);

            WorkflowTrackPoint wtp = new WorkflowTrackPoint();
            wtp.MatchingLocation = new WorkflowTrackingLocation();

            // Adds each TrackingWorkflowEvent value, so every workflow-level event of the source
            // matches.
            foreach (TrackingWorkflowEvent twEvent in Enum.GetValues(typeof(TrackingWorkflowEvent)))
            {
                wtp.MatchingLocation.Events.Add(twEvent);
            }
            tp.WorkflowTrackPoints.Add(wtp);

            UserTrackPoint utp = new UserTrackPoint();

            // Matching derived types of Activity and of object means user tracking data from any
            // activity, with an argument of any type, passes the profile.
            UserTrackingLocation utl = new UserTrackingLocation();
            utl.ActivityType = typeof(Activity);
            utl.MatchDerivedActivityTypes = true;
            utl.ArgumentType = typeof(object);
            utl.MatchDerivedArgumentTypes = true;

            utp.MatchingLocations.Add(utl);
            tp.UserTrackPoints.Add(utp);

            // The profile is serialised to its XML text through an invariant-culture writer;
            // SubscriptionService receives this string, not the profile object.
            TrackingProfileSerializer tpSerilializer = new TrackingProfileSerializer();
            StringWriter sw2 = new StringWriter(new StringBuilder(), System.Globalization.CultureInfo.InvariantCulture);
            tpSerilializer.Serialize(sw2, tp);
            string profile = sw2.ToString();

            TrackingProfileDictionary tpDictionary = new TrackingProfileDictionary();

            // Keyed by the source instance id so the profile applies to that source only; a fresh
            // dictionary is built on each call, so repeated calls never add a duplicate key here.
            tpDictionary.ProfileDictionary.Add(sourceWorkflowInstanceId, profile);

            lock (subscriptionServiceLock)
            {
                if (subscriptionService != null)
                {
                    Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, RuntimeTraceId.InternalCommSvcInternallySubscribeForEvents);
                    // The target is registered by its instance id rather than a callback; the
                    // Raise methods later get instance ids back from GetWorkflowSubscribers and
                    // pass each one to the in-process events.
                    subscriptionService.Subscribe(targetWorkflowInstanceId, tpDictionary);
                }
                else
                {
                    Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, RuntimeTraceId.InternalSubscribeForEventsSubscriptionServiceNull);
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>UnSubscribe a client from workflow events</summary>
        /// <param name="clientCallback">WCF callback Interface</param>
        public void UnSubscribeClient(IWorkflowEventClientCallback clientCallback)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            lock (subscriptionServiceLock)
            {
                if (subscriptionService != null)
                {
                    Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5091, clientCallback);
                    // Same removal as UnsubscribeForEvents, without the profile parameter.
                    subscriptionService.UnsubscribeClient(clientCallback);
                }
                else
                {
                    Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, 4805);
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>UnSubscribe from events of one workflow to another;</summary>
        /// <param name="targetWorkflowInstanceId">the workflow that intends to unsubscribe</param>
        public void UnSubscribeClient(Guid targetWorkflowInstanceId)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            lock (subscriptionServiceLock)
            {
                if (subscriptionService != null)
                {
                    Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5092);
                    // The Guid overload of UnsubscribeClient is the counterpart of the Guid-keyed
                    // Subscribe used by InternallySubscribeForEvents.
                    subscriptionService.UnsubscribeClient(targetWorkflowInstanceId);
                }
                else
                {
                    Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, 4806);
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }
        #endregion Internal SubScription Eventing

        #region Eventing Notifications
        /// <summary>Publish workflow event to all the subscribers, Notifier part of publish-subscribe model</summary>
        /// <param name="workflowInstanceId">originating workflow instance id</param>
        /// <param name="workflowTrackingRecord">tracking data</param>
        public void RaiseWorkflowEvent(Guid workflowInstanceId, WorkflowTrackingRecord workflowTrackingRecord)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // Checked outside the lock; the field is only assigned in the constructor, so it
            // cannot change between this check and the locked calls below.
            if (subscriptionService == null)
            {
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                return;
            }
            List<Guid> recipients = null;
            // Subscribers are looked up under the lock but notified after it is released, so slow
            // handlers do not hold up subscribe or unsubscribe calls on other threads.
            lock (subscriptionServiceLock)
            {
                recipients = subscriptionService.GetWorkflowSubscribers(workflowInstanceId, workflowTrackingRecord);
                Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5093, recipients.Count, workflowInstanceId);
            }

            // One event is chosen per kind of workflow record. The event's current delegate is
            // copied into handler, so methods attached after this point are not called for this
            // record.
            EventHandler<WorkflowTrackingEventArgs> handler = null;

            // A record whose TrackingWorkflowEvent is Suspended, for example, traces at verbose
            // level and sets handler to GALRETIAWorkflowSuspended.
            switch (workflowTrackingRecord.TrackingWorkflowEvent)
            {
                case TrackingWorkflowEvent.Aborted:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowAbortedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowAborted;
                    break;
                case TrackingWorkflowEvent.Changed:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowChangedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowChanged;
                    break;
                case TrackingWorkflowEvent.Completed:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowCompletedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowCompleted;
                    break;
                case TrackingWorkflowEvent.Created:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowCreatedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowCreated;
                    break;
                case TrackingWorkflowEvent.Exception:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowExceptionEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowException;
                    break;
                case TrackingWorkflowEvent.Idle:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowIdleEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowIdle;
                    break;
                case TrackingWorkflowEvent.Loaded:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowLoadedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowLoaded;
                    break;
                case TrackingWorkflowEvent.Persisted:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowPersistedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowPersisted;
                    break;
                case TrackingWorkflowEvent.Resumed:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowResumedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowResumed;
                    break;
                case TrackingWorkflowEvent.Started:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowStartedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowStarted;
                    break;
                case TrackingWorkflowEvent.Suspended:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowSuspendedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowSuspended;
                    break;
                case TrackingWorkflowEvent.Terminated:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowTerminatedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowTerminated;
                    break;
                case TrackingWorkflowEvent.Unloaded:
                    Helpers.TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, RuntimeTraceId.RaisingWorkflowUnloadedEvent, workflowInstanceId);
                    handler = GALRETIAWorkflowUnloaded;
                    break;
                // A value outside the listed cases returns before any subscriber, internal or
                // external, is notified.
                default:
                    Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, 4807);
                    TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                    return;
            }
            // Each internal recipient gets its own args built from its own instance id, the
            // subscribing workflow rather than the source, together with the shared tracking
            // record.
            foreach (Guid instanceid in recipients)
            {
                WorkflowTrackingEventArgs args = new WorkflowTrackingEventArgs(instanceid, workflowTrackingRecord);
                // With no method attached the loop still runs but raises nothing; the external
                // pass below runs in either case.
                if (handler != null)
                {
                    try
                    {
                        // The sender is null. An exception from one attached method stops the rest
                        // of that invocation list for this recipient only; it is traced as a
                        // warning and the loop moves on to the next recipient.
                        handler(null, args);
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, ex, RuntimeTraceId.WorkflowEventHandlerCallingMethodFailed);
#pragma warning disable 168
                        // we need to catch all the exceptions to avoid outside code handling bad code.
#pragma warning restore 168
                    }
                }
            }

            List<IWorkflowEventClientCallback> extRecipients = null;
            // External subscribers come from a second locked lookup, so a subscription change made
            // between the two lookups can be seen by one pass and not by the other.
            lock (subscriptionServiceLock)
            {
                extRecipients = subscriptionService.GetExternalSubscribers(workflowInstanceId, workflowTrackingRecord);
            }

            // One data object, carrying the source workflow's id and the record, is shared by
            // every client-bound args instance.
            WorkflowEventArgData argData = new WorkflowEventArgData(workflowInstanceId, workflowTrackingRecord);

            Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5094, extRecipients.Count, workflowInstanceId);
            foreach (IWorkflowEventClientCallback client in extRecipients)
            {
                ClientBoundWorkflowEventArgs clientWorkflowEvent = new ClientBoundWorkflowEventArgs(argData, client);
                // Client event exceptions are not caught: one thrown here leaves the method,
                // skipping the remaining clients and the exit trace.
                if (GALRETIAClientWorkflowEvent != null)
                {
                    // Do not catch exceptions
                    GALRETIAClientWorkflowEvent(null, clientWorkflowEvent);
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>Publish activity event to all the subscribers, Notifier part of publish-subscribe model</summary>
        /// <param name="workflowInstanceId">originating workflow instance id</param>
        /// <param name="activityTrackingRecord">tracking data</param>
        public void RaiseActivityEvent(Guid workflowInstanceId, ActivityTrackingRecord activityTrackingRecord)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            // Same flow as RaiseWorkflowEvent: internal recipients first, then external clients,
            // with the lookups done under the lock and the notifications outside it.
            if (subscriptionService == null)
            {
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                return;
            }

            List<Guid> recipients = null;
            lock (subscriptionServiceLock)
            {
                recipients = subscriptionService.GetWorkflowSubscribers(workflowInstanceId, activityTrackingRecord);
                Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5093, recipients.Count, workflowInstanceId);
            }

            EventHandler<ActivityTrackingEventArgs> handler = null;

            // Dispatch is by ExecutionStatus; a record with status Closed, for example, goes to
            // GALRETIAActivityClosed. Unlike workflow records, no verbose trace is written per
            // kind.
            switch (activityTrackingRecord.ExecutionStatus)
            {
                case ActivityExecutionStatus.Canceling:
                    handler = GALRETIAActivityCanceling;
                    break;
                case ActivityExecutionStatus.Closed:
                    handler = GALRETIAActivityClosed;
                    break;
                case ActivityExecutionStatus.Compensating:
                    handler = GALRETIAActivityCompensating;
                    break;
                case ActivityExecutionStatus.Executing:
                    handler = GALRETIAActivityExecuting;
                    break;
                case ActivityExecutionStatus.Faulting:
                    handler = GALRETIAActivityFaulting;
                    break;
                case ActivityExecutionStatus.Initialized:
                    handler = GALRETIAActivityInitialized;
                    break;
                // A status outside the listed cases returns before any subscriber is notified.
                default:
                    Helpers.TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, 4808);
                    TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                    return;
            }
            foreach (Guid instanceid in recipients)
            {
                // Args carry the recipient's instance id, not the source workflow's.
                ActivityTrackingEventArgs args = new ActivityTrackingEventArgs(instanceid, activityTrackingRecord);
                if (handler != null)
                {
                    try
                    {
                        // An exception from an internal handler is traced and swallowed, so the
                        // remaining recipients are still notified.
                        handler(null, args);
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, ex, RuntimeTraceId.WorkflowEventHandlerCallingMethodFailed);
#pragma warning disable 168
                        // we need to catch all the exceptions to avoid outside code handling bad code.
#pragma warning restore 168
                    }
                }
            }

            List<IWorkflowEventClientCallback> extRecipients = null;
            lock (subscriptionServiceLock)
            {
                // Second locked lookup, this time for client callbacks.
                extRecipients = subscriptionService.GetExternalSubscribers(workflowInstanceId, activityTrackingRecord);
            }

            // Shared by all client-bound args and carries the source workflow's id.
            ActivityEventArgData argData = new ActivityEventArgData(workflowInstanceId, activityTrackingRecord);

            Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5094, extRecipients.Count, workflowInstanceId);
            foreach (IWorkflowEventClientCallback client in extRecipients)
            {
                ClientBoundActivityEventArgs clientWorkflowEvent = new ClientBoundActivityEventArgs(argData, client);
                // Not caught: an exception here ends the method and skips the remaining clients.
                if (GALRETIAClientActivityEvent != null)
                {
                    // Do not catch exceptions
                    GALRETIAClientActivityEvent(null, clientWorkflowEvent);
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>Publish user event to all the subscribers, Notifier part of publish-subscribe model</summary>
        /// <param name="workflowInstanceId">originating workflow instance id</param>
        /// <param name="userTrackingRecord">tracking data</param>
        public void RaiseUserEvent(Guid workflowInstanceId, UserTrackingRecord userTrackingRecord)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            // Same flow as the other Raise methods, minus the per-kind dispatch.
            if (subscriptionService == null)
            {
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                return;
            }

            List<Guid> recipients = null;
            lock (subscriptionServiceLock)
            {
                recipients = subscriptionService.GetWorkflowSubscribers(workflowInstanceId, userTrackingRecord);
                Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5093, recipients.Count, workflowInstanceId);
            }

            EventHandler<UserTrackingEventArgs> handler = null;

            // User tracking records are not split by kind; every record goes to GALRETIAUserEvent.
            handler = GALRETIAUserEvent;

            // Each internal recipient receives args built from its own instance id and the shared
            // user record.
            foreach (Guid instanceid in recipients)
            {
                UserTrackingEventArgs args = new UserTrackingEventArgs(instanceid, userTrackingRecord);
                if (handler != null)
                {
                    try
                    {
                        // Exceptions from internal handlers are traced as warnings and swallowed,
                        // so one failing handler does not stop delivery to the remaining
                        // recipients.
                        handler(null, args);
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, ex, RuntimeTraceId.WorkflowEventHandlerCallingMethodFailed);
#pragma warning disable 168
                        // we need to catch all the exceptions to avoid outside code handling bad code.
#pragma warning restore 168
                    }
                }
            }

            List<IWorkflowEventClientCallback>  extRecipients = null;
            lock (subscriptionServiceLock)
            {
                // Second locked lookup, for client callbacks.
                extRecipients = subscriptionService.GetExternalSubscribers(workflowInstanceId, userTrackingRecord);
            }

            // Carries the source workflow's id and is shared by every client-bound args instance
            // below.
            UserEventArgData argData = new UserEventArgData(workflowInstanceId, userTrackingRecord);

            Helpers.TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5094, extRecipients.Count, workflowInstanceId);
            foreach (IWorkflowEventClientCallback client in extRecipients)
            {
                ClientBoundUserEventArgs clientWorkflowEvent = new ClientBoundUserEventArgs(argData, client);
                // Not caught: an exception from the client event ends the method and skips the
                // remaining clients and the exit trace.
                if (GALRETIAClientUserEvent != null)
                {
                    // Do not catch exceptions
                    GALRETIAClientUserEvent(null, clientWorkflowEvent);
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }
        #endregion Eventing Notifications
        #region Events - internal

        /// <summary>Internal Event to indicate a start workflow request is initiated</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowStarted;

        /// <summary>Internal Event to indicate a create workflow completed</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowCreated;

        /// <summary>Internal Event to indicate an exception occurred</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowException;

        /// <summary>Internal Event to indicate a workflow was aborted</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowAborted;

        /// <summary>Internal Event to indicate a workflow was terminated</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowTerminated;

        /// <summary>Internal Event to indicate a workflow's complete</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowCompleted;

        /// <summary>Internal Event when a workflow suspends</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowSuspended;

        /// <summary>Internal Event to indicate a workflow's resumed</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowResumed;

        /// <summary>Internal Event to indicate a workflow's is idle</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowIdle;

        /// <summary>Internal Event to indicate a workflow's is persisted</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowPersisted;

        /// <summary>Internal Event to indicate a workflow is unloaded</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowUnloaded;

        /// <summary>Internal Event to indicate a workflow is loaded</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowLoaded;

        /// <summary>Internal Event to indicate workflow changed</summary>
        public event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowChanged;

        /// <summary>Internal Event to indicate a workflow activity completed execution</summary>
        public event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityClosed;

        /// <summary>Internal Event to indicate a workflow activity is canceling</summary>
        public event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityCanceling;

        /// <summary>Internal Event to indicate a workflow Compensation</summary>
        public event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityCompensating;

        /// <summary>Internal Event to indicate an workflow Activity Execute</summary>
        public event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityExecuting;

        /// <summary>Internal Event to indicate an Activity is faulting</summary>
        public event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityFaulting;

        /// <summary>Internal Event to indicate an Activity is intialized</summary>
        public event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityInitialized;

        ///<summary>User defined (custom) tracking data has been sent from the workflow</summary>
        public event EventHandler<UserTrackingEventArgs> GALRETIAUserEvent;
        #endregion Events-Internal

        #region Events - Client Service Interaction to Internal

        /// <summary>Event triggered by Workflow Runtime, forwarded by service to remoting client event handlers</summary>
        public event EventHandler<ClientBoundWorkflowEventArgs> GALRETIAClientWorkflowEvent;

        /// <summary>Event triggered by Workflow Runtime, forwarded by service to remoting client event handlers</summary>
        public event EventHandler<ClientBoundActivityEventArgs> GALRETIAClientActivityEvent;

        /// <summary>Event triggered by Workflow Runtime, forwarded by service to remoting client event handlers</summary>
        public event EventHandler<ClientBoundUserEventArgs> GALRETIAClientUserEvent;
        #endregion Events - Client Service Interaction to Internal

        #endregion

        #endregion IInternalCommService members
    }
    #endregion
}
