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
		GALRETIAWorkflowInstance StartWorkflow(string workflowName, Assembly assembly, string xomlFile, Guid InstanceId, StringObjectDictionary parameters);

        /// <summary>
        /// Start a new wf instance
        /// </summary>
        /// <param name="workflowReader"></param>
        /// <param name="rulesReader"></param>
        /// <param name="parameters"></param>
        GALRETIAWorkflowInstance StartWorkflow(XmlReader workflowReader, XmlReader rulesReader, Guid InstanceId, StringObjectDictionary parameters);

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
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowStarted;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowCreated;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowException;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowAborted;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowTerminated;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowCompleted;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowSuspended;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowResumed;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowIdle;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowPersisted;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowUnloaded;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowLoaded;
		event EventHandler<WorkflowTrackingEventArgs> GALRETIAWorkflowChanged;

		/// <summary>
		/// These six events match, one for one, the values of WF's ActivityExecutionStatus
		/// enumeration: Initialized, Executing, Canceling, Closed, Compensating and Faulting.
		/// </summary>
		event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityClosed;
		event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityCanceling;
		event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityCompensating;
		event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityExecuting;
		event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityFaulting;
		event EventHandler<ActivityTrackingEventArgs> GALRETIAActivityInitialized;

		/// <summary>
		/// Carries user tracking data, unlike the workflow and activity status events above.
		/// </summary>
		event EventHandler<UserTrackingEventArgs> GALRETIAUserEvent;

		/// <summary>
		/// These three events use client-bound argument types that are separate from the tracking
		/// argument types above, with one event each for workflow, activity and user events.
		/// </summary>
		event EventHandler<ClientBoundWorkflowEventArgs> GALRETIAClientWorkflowEvent;
		event EventHandler<ClientBoundActivityEventArgs> GALRETIAClientActivityEvent;
		event EventHandler<ClientBoundUserEventArgs> GALRETIAClientUserEvent;

		#endregion
	}
}
