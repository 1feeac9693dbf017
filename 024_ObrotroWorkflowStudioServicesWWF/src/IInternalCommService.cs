namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Reflection;
    using System.Xml;
    using System.Workflow.Activities;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    
    /// <summary>
    ///  
    ///		Provides ability for WWF local host services to communicate with WWF local host
    ///     workflow/business rule engine.  
    /// 
    /// </summary>
    [ExternalDataExchange()]
    public interface IInternalCommService
    {
		/// <summary>
		/// To start a business process/rules.
		/// </summary>
		CTXWorkflowInstance StartWorkflow(string workflowName, Assembly assembly, string xomlFile, Guid InstanceId, StringObjectDictionary parameters);

        /// <summary>
        /// Start a new wf instance
        /// </summary>
        /// <param name="workflowReader"></param>
        /// <param name="rulesReader"></param>
        /// <param name="parameters"></param>
        CTXWorkflowInstance StartWorkflow(XmlReader workflowReader, XmlReader rulesReader, Guid InstanceId, StringObjectDictionary parameters);

		/// <summary>
		/// To terminate a business process/rules...this action won't go through standard WWF state transition flow.
		/// Any cleanup required should be taken care of explictly within the business process implementation. 
		/// </summary>
		void TerminateWorkflow(Guid workflowInstanceId, String message);

		/// <summary>
		/// To abort a business process/rules...this action will go through WWF standard state transition flow.
		/// Any clean-up required in should be kept inside the compensation handler within business process/rules. 
		/// </summary>
		void AbortWorkflow(Guid workflowInstanceId);

		/// <summary>
		/// To suspend a business process/rules. 
		/// </summary>
		void SuspendWorkflow(Guid workflowInstanceId, String message);

		/// <summary>
		/// To resume a business process/rules. 
		/// </summary>
		void ResumeWorkflow(Guid workflowInstanceId);

		/// <summary>
		/// To get a single Workflow
		/// </summary>
		GetWorkflowResponse GetWorkflow(GetWorkflowRequest getWorkflowRequest);

		/// <summary>
		/// To be used by the client applications.
		/// </summary>
		void SubscribeForEvents(IWorkflowEventClientCallback clientCallback, TrackingProfileDictionary trackingProfileDictionary);

		/// <summary>
		/// Takes two instance ids instead of a client callback. UnSubscribeClient(Guid) takes the
		/// same kind of target instance id, while SubscribeForEvents and
		/// UnSubscribeClient(IWorkflowEventClientCallback) use a callback.
		/// </summary>
		void InternallySubscribeForEvents(Guid targetWorkflowInstanceId, Guid sourceWorkflowInstanceId);

		/// <summary>
		/// To be used by the client applications.
		/// </summary>
		void UnSubscribeClient(IWorkflowEventClientCallback clientCallback);

		/// <summary>
		/// To be used by the client applications.
		/// </summary>
		void UnSubscribeClient(Guid targetWorkflowInstanceId);

		/// <summary>
		/// To get the count of currently running wf instance
		/// </summary>
		int GetRunningWFCount();

		/// <summary>
		/// To get the JobID for the wf instance
		/// </summary>
		/// <param name="workflowInstance">Workflow Instance ID</param>
		/// <returns>Instance JobID</returns>
		Guid GetInstanceJobID(Guid workflowInstance);

		/// <summary>
		/// To get the JobID for the wf instance
		/// </summary>
		/// <param name="workflowStrongName">Workflow strong name</param>
		/// <returns>Specific workflow JobID</returns>
		Guid GetWorkflowJobID(String workflowStrongName);

		/// <summary>
		/// Get the unqiue runtime instance id of a wf runtime.
		/// Integer value is fine here as each node will not have huge amount of wf runtime
		/// </summary>
		int GetInstanceRuntimeID();

		#region Tracking Events

		/// <summary>
		/// These thirteen events match, one for one, the values of WF's TrackingWorkflowEvent
		/// enumeration, from Created through Changed. Because the interface is marked
		/// ExternalDataExchange, a workflow can bind to one of these events only if its argument
		/// type derives from ExternalDataEventArgs and is serializable.
		/// </summary>
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowStarted;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowCreated;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowException;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowAborted;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowTerminated;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowCompleted;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowSuspended;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowResumed;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowIdle;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowPersisted;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowUnloaded;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowLoaded;
		event EventHandler<WorkflowTrackingEventArgs> CTXWorkflowChanged;

		/// <summary>
		/// These six events match, one for one, the values of WF's ActivityExecutionStatus
		/// enumeration: Initialized, Executing, Canceling, Closed, Compensating and Faulting.
		/// </summary>
		event EventHandler<ActivityTrackingEventArgs> CTXActivityClosed;
		event EventHandler<ActivityTrackingEventArgs> CTXActivityCanceling;
		event EventHandler<ActivityTrackingEventArgs> CTXActivityCompensating;
		event EventHandler<ActivityTrackingEventArgs> CTXActivityExecuting;
		event EventHandler<ActivityTrackingEventArgs> CTXActivityFaulting;
		event EventHandler<ActivityTrackingEventArgs> CTXActivityInitialized;

		/// <summary>
		/// Carries user tracking data, unlike the workflow and activity status events above.
		/// </summary>
		event EventHandler<UserTrackingEventArgs> CTXUserEvent;

		/// <summary>
		/// These three events use client-bound argument types that are separate from the tracking
		/// argument types above, with one event each for workflow, activity and user events.
		/// </summary>
		event EventHandler<ClientBoundWorkflowEventArgs> CTXClientWorkflowEvent;
		event EventHandler<ClientBoundActivityEventArgs> CTXClientActivityEvent;
		event EventHandler<ClientBoundUserEventArgs> CTXClientUserEvent;

		#endregion
	}
}
