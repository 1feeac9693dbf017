/*
 * Defines the WCF contracts a client uses to drive a workflow runtime, plus an enum of named
 * operations. The main contract runs in a required session with ordered delivery. A deployment is
 * a call sequence in one session: DeployWorkflowBegin starts it, PassMoreBytes sends the payload,
 * GetMissingRefAssemblies can be queried, and DeployWorkflowEnd ends the session. Events travel
 * over a separate duplex contract whose callback pushes notifications to the client.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Obrotro.WorkflowStudio.Services.WorkflowContracts
{
    #region Type Definitions

    //
    // List of Azman operations
    //
    public enum AzmanOpDefs
    {
        /// <summary>
        /// The members after this one take implicit sequential values, so GetWorkflowRuntime is 1
        /// and GetWorkflow is 2. Inserting or reordering a member renumbers every member after it.
        /// </summary>
        UnknownOperation = 0,
        GetWorkflowRuntime,

        GetWorkflow,
        StartWorkflow,
        StopWorkflow,
        SuspendWorkflow,
        ResumeWorkflow,
        GetRunningWorkflowCount,

        SubscribeForEvents,

        GetSecurityRoles,
        GetSecurityRoleAssignments,
        AddSecurityRoleAssignment,
        RemoveSecurityRoleAssignment,

        DeployWorkflow,
        GetDeploymentHistory,
        GetDeployedWorkflow,

        ScheduleWorkflow,

        GetRuntimeConfigInfo,
        SetRuntimeConfigInfo,

        RemoveWorkflow,

        RemoveScheduledWorkflow,

        EnableWorkflowSchedule,

        RunScheduledWorkflow,

        UpdateRuntimeLogging,

        GetDataset,

        CleanUpRuntime
    }

    #endregion // Type Definitions

    #region IWorkflowService Interface Definition

    /// <summary>
    /// Bindings that lack session support or ordered delivery are refused for this contract. As a
    /// result, calls within one session, including the deployment chunks, arrive in the order they
    /// were sent.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    [DeliveryRequirements(RequireOrderedDelivery = true)]
    public interface IWCFWorkflowService
    {

        [OperationContract]
        GetWorkflowRuntimeResponse GetWorkflowRuntime();

        /// <summary>
        /// This call is one-way, so the client returns without waiting and gets no reply or fault
        /// from it. The rest of the deployment sequence follows in the same session.
        /// </summary>
        [OperationContract(IsInitiating = true, IsOneWay = true)]
        void DeployWorkflowBegin(DeployWorkflowRequest deployWorkflowRequest);

        /// <summary>
        /// This one-way call reports nothing back. The request-reply GetMissingRefAssemblies and
        /// DeployWorkflowEnd are where the client gets answers during a deployment.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void PassMoreBytes(PassMoreBytesRequest passMoreBytesRequest);

        [OperationContract]
        GetMissingRefAssembliesResponse GetMissingRefAssemblies();

        /// <summary>
        /// IsTerminating closes the session once this reply is sent, so any later call needs a new
        /// channel.
        /// </summary>
        [OperationContract(IsTerminating = true)]
        DeployWorkflowResponse DeployWorkflowEnd();

        [OperationContract]
        StartWorkflowResponse ScheduleWorkflow(ScheduleWorkflowRequest scheduleWorkflowRequest);

        /// <summary>
        /// This call is one-way, like EnableWorkflowSchedule, CleanUpRuntime and
        /// UpdateRuntimeLogging, so the client gets no confirmation or fault back from any of them.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UndeployWorkflow(UndeployWorkflowRequest undeployWorkflowRequest);

        [OperationContract]
        StartWorkflowResponse RunScheduledWorkflow(RunScheduledWorkflowRequest scheduleWorkflowRequest);

        [OperationContract]
        DeployWorkflowResponse RemoveWorkflowSchedule(RemoveWorkflowScheduleRequest scheduleRequest);

        [OperationContract(IsOneWay = true)]
        void EnableWorkflowSchedule(EnableWorkflowScheduleRequest enableRequest);

        [OperationContract]
        StopWorkflowResponse StopWorkflow(StopWorkflowRequest stopWorkflowRequest);

        [OperationContract]
        SuspendWorkflowResponse SuspendWorkflow(SuspendWorkflowRequest suspendWorkflowRequest);

        [OperationContract]
        ResumeWorkflowResponse ResumeWorkflow(ResumeWorkflowRequest resumeWorkflowRequest);

        [OperationContract]
        GetWorkflowResponse GetWorkflow(GetWorkflowRequest getWorkflowRequest);

        [OperationContract]
        GetRunningWFCountResponse GetRunningWorkflowCount();

        [OperationContract(IsOneWay = true)]
        void CleanUpRuntime();

        [OperationContract(IsOneWay = true)]
        void UpdateRuntimeLogging(UpdateRuntimeLoggingRequest updateLoggingRequest);

        /// <summary>
        /// This returns the same GetWorkflowResponse as GetWorkflow, so the client can handle first
        /// and later results with the same code. GetNextDeployedWorkflows,
        /// GetNextWorkflowDeploymentHistories and GetMoreOfDataset pair with their lookups the same
        /// way.
        /// </summary>
        [OperationContract]
        GetWorkflowResponse GetNextWorkflows(GetNextWorkflowsRequest getNextWorkflowsRequest);

        [OperationContract]
        GetDeployedWorkflowResponse GetDeployedWorkflow(GetDeployedWorkflowRequest getDeployedWorkflowRequest);

        [OperationContract]
        GetDeployedWorkflowResponse GetNextDeployedWorkflows(GetNextDeployedWorkflowsRequest getNextDeployedWorkflowsRequest);

        [OperationContract]
        GetDeploymentHistoryResponse GetWorkflowDeploymentHistory(GetDeploymentHistoryRequest getDeploymentHistoryRequest);

        [OperationContract]
        GetDeploymentHistoryResponse GetNextWorkflowDeploymentHistories(GetNextDeploymentHistoryRequest getNextDeploymentHistoryRequest);

        [OperationContract]
        GetDatasetResponse GetDataset(GetDatasetRequest getDatasetRequest);

        [OperationContract]
        GetDatasetResponse GetMoreOfDataset(GetNextDatasetRequest getMoreRequest);

        [OperationContract]
        GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest getSecurityRolesRequest);
        
        [OperationContract]
        GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest getSecurityRoleAssignments);

        [OperationContract]
        AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest addSecurityRoleAssignmentRequest);

        [OperationContract]
        RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest removeSecurityRoleAssignmentRequest);

        [OperationContract]
        GetRuntimeConfigInfoResponse GetRuntimeConfigInfo(GetRuntimeConfigInfoRequest request);

        [OperationContract]
        SetRuntimeConfigInfoResponse SetRuntimeConfigInfo(SetRuntimeConfigInfoRequest request);
    }

    #endregion // IWorkflowService Interface Definition

    #region Workflow Event Service Definition

    /// <summary>
    /// In this duplex contract the service calls the client's IWorkflowEventClientCallback over the
    /// same channel, so the binding must support duplex communication.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IWorkflowEventClientCallback))]
    public interface IWorkflowEventClient
    {
        [OperationContract]
        void SubscribeForEvents(SubscribeForEventsRequest subscribeForEventsRequest);

        /// <summary>
        /// This takes the same SubscribeForEventsRequest type as SubscribeForEvents. Both are
        /// request-reply even though they return void, so the client waits for completion and can
        /// receive faults.
        /// </summary>
        [OperationContract]
        void UnsubscribeForEvents(SubscribeForEventsRequest unsubscribeForEventsRequest);
    }

    [ServiceContract]
    public interface IWorkflowEventClientCallback
    {
        /// <summary>
        /// This callback is one-way, so the service does not wait for the client. The
        /// ServiceKnownType entries let the serializer accept these three record types inside the
        /// request.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [ServiceKnownType(typeof(WorkflowEventNotificationRecord))]
        [ServiceKnownType(typeof(ActivityEventNotificationRecord))]
        [ServiceKnownType(typeof(UserEventNotificationRecord))]
        void EventNotification(EventNotificationRequest eventNotificationRequest);
    }

    #endregion // Workflow Event Service
}
