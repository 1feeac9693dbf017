using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

/// <summary>
/// IWCFWorkflowService.
/// </summary>
[ServiceContract(ConfigurationName = "IWCFWorkflowService", SessionMode = System.ServiceModel.SessionMode.Required)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IWCFWorkflowService {

    /// <summary>
    /// GetWorkflowRuntime.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetWorkflowRuntime", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetWorkflowRuntimeResponse")]
    GetWorkflowRuntimeResponse GetWorkflowRuntime();

    /// <summary>
    /// DeployWorkflowBegin.
    /// </summary>
    [OperationContract(IsOneWay = true, Action="http://tempuri.org/IWCFWorkflowService/DeployWorkflowBegin")]
    void DeployWorkflowBegin(DeployWorkflowRequest deployWorkflowRequest);

    /// <summary>
    /// PassMoreBytes.
    /// </summary>
    [OperationContract(IsOneWay = true, Action="http://tempuri.org/IWCFWorkflowService/PassMoreBytes")]
    void PassMoreBytes(PassMoreBytesRequest passMoreBytesRequest);

    /// <summary>
    /// GetMissingRefAssemblies.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetMissingRefAssemblies", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetMissingRefAssembliesResponse")]
    GetMissingRefAssembliesResponse GetMissingRefAssemblies();

    /// <summary>
    /// DeployWorkflowEnd.
    /// </summary>
    [OperationContract(IsTerminating=true, Action="http://tempuri.org/IWCFWorkflowService/DeployWorkflowEnd", ReplyAction="http://tempuri.org/IWCFWorkflowService/DeployWorkflowEndResponse")]
    DeployWorkflowResponse DeployWorkflowEnd();

    /// <summary>
    /// ScheduleWorkflow.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/ScheduleWorkflow", ReplyAction="http://tempuri.org/IWCFWorkflowService/ScheduleWorkflowResponse")]
    StartWorkflowResponse ScheduleWorkflow(ScheduleWorkflowRequest scheduleWorkflowRequest);

    /// <summary>
    /// UndeployWorkflow.
    /// </summary>
    [OperationContract(IsOneWay = true, Action="http://tempuri.org/IWCFWorkflowService/UndeployWorkflow")]
    void UndeployWorkflow(UndeployWorkflowRequest undeployWorkflowRequest);

    /// <summary>
    /// RunScheduledWorkflow.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/RunScheduledWorkflow", ReplyAction="http://tempuri.org/IWCFWorkflowService/RunScheduledWorkflowResponse")]
    StartWorkflowResponse RunScheduledWorkflow(RunScheduledWorkflowRequest scheduleWorkflowRequest);

    /// <summary>
    /// RemoveWorkflowSchedule.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/RemoveWorkflowSchedule", ReplyAction="http://tempuri.org/IWCFWorkflowService/RemoveWorkflowScheduleResponse")]
    DeployWorkflowResponse RemoveWorkflowSchedule(RemoveWorkflowScheduleRequest scheduleRequest);

    /// <summary>
    /// EnableWorkflowSchedule.
    /// </summary>
    [OperationContract(IsOneWay = true, Action="http://tempuri.org/IWCFWorkflowService/EnableWorkflowSchedule")]
    void EnableWorkflowSchedule(EnableWorkflowScheduleRequest enableRequest);

    /// <summary>
    /// StopWorkflow.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/StopWorkflow", ReplyAction="http://tempuri.org/IWCFWorkflowService/StopWorkflowResponse")]
    StopWorkflowResponse StopWorkflow(StopWorkflowRequest stopWorkflowRequest);

    /// <summary>
    /// SuspendWorkflow.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/SuspendWorkflow", ReplyAction="http://tempuri.org/IWCFWorkflowService/SuspendWorkflowResponse")]
    SuspendWorkflowResponse SuspendWorkflow(SuspendWorkflowRequest suspendWorkflowRequest);

    /// <summary>
    /// ResumeWorkflow.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/ResumeWorkflow", ReplyAction="http://tempuri.org/IWCFWorkflowService/ResumeWorkflowResponse")]
    ResumeWorkflowResponse ResumeWorkflow(ResumeWorkflowRequest resumeWorkflowRequest);

    /// <summary>
    /// GetWorkflow.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetWorkflow", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetWorkflowResponse")]
    GetWorkflowResponse GetWorkflow(GetWorkflowRequest getWorkflowRequest);

    /// <summary>
    /// GetRunningWorkflowCount.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetRunningWorkflowCount", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetRunningWorkflowCountResponse")]
    GetRunningWFCountResponse GetRunningWorkflowCount();

    /// <summary>
    /// CleanUpRuntime.
    /// </summary>
    [OperationContract(IsOneWay = true, Action="http://tempuri.org/IWCFWorkflowService/CleanUpRuntime")]
    void CleanUpRuntime();

    /// <summary>
    /// Invokes a UpdateRuntimeLogging.
    /// </summary>
    [OperationContract(IsOneWay = true, Action="http://tempuri.org/IWCFWorkflowService/UpdateRuntimeLogging")]
    void UpdateRuntimeLogging(UpdateRuntimeLoggingRequest updateLoggingRequest);

    /// <summary>
    /// GetNextWorkflows.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetNextWorkflows", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetNextWorkflowsResponse")]
    GetWorkflowResponse GetNextWorkflows(GetNextWorkflowsRequest getNextWorkflowsRequest);

    /// <summary>
    /// GetDeployedWorkflow.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetDeployedWorkflow", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetDeployedWorkflowResponse")]
    GetDeployedWorkflowResponse GetDeployedWorkflow(GetDeployedWorkflowRequest getDeployedWorkflowRequest);

    /// <summary>
    /// GetNextDeployedWorkflows.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetNextDeployedWorkflows", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetNextDeployedWorkflowsResponse")]
    GetDeployedWorkflowResponse GetNextDeployedWorkflows(GetNextDeployedWorkflowsRequest getNextDeployedWorkflowsRequest);

    /// <summary>
    /// GetWorkflowDeploymentHistory.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetWorkflowDeploymentHistory", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetWorkflowDeploymentHistoryResponse")]
    GetDeploymentHistoryResponse GetWorkflowDeploymentHistory(GetDeploymentHistoryRequest getDeploymentHistoryRequest);

    /// <summary>
    /// GetNextWorkflowDeploymentHistories.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetNextWorkflowDeploymentHistories", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetNextWorkflowDeploymentHistoriesResponse")]
    GetDeploymentHistoryResponse GetNextWorkflowDeploymentHistories(GetNextDeploymentHistoryRequest getNextDeploymentHistoryRequest);

    /// <summary>
    /// GetDataset.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetDataset", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetDatasetResponse")]
    GetDatasetResponse GetDataset(GetDatasetRequest getDatasetRequest);

    /// <summary>
    ///  GetMoreOfDataset.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetMoreOfDataset", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetMoreOfDatasetResponse")]
    GetDatasetResponse GetMoreOfDataset(GetNextDatasetRequest getMoreRequest);

    /// <summary>
    /// GetSecurityRoles.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetSecurityRoles", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetSecurityRolesResponse")]
    GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest getSecurityRolesRequest);

    /// <summary>
    /// GetSecurityRoleAssignments.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetSecurityRoleAssignments", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetSecurityRoleAssignmentsResponse")]
    GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments([System.ServiceModel.MessageParameterAttribute(Name="getSecurityRoleAssignments")] GetSecurityRoleAssignmentsRequest getSecurityRoleAssignments1);

    /// <summary>
    /// AddSecurityRoleAssignment.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/AddSecurityRoleAssignment", ReplyAction="http://tempuri.org/IWCFWorkflowService/AddSecurityRoleAssignmentResponse")]
    AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest addSecurityRoleAssignmentRequest);

    /// <summary>
    /// RemoveSecurityRoleAssignment.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/RemoveSecurityRoleAssignment", ReplyAction="http://tempuri.org/IWCFWorkflowService/RemoveSecurityRoleAssignmentResponse")]
    RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest removeSecurityRoleAssignmentRequest);

    /// <summary>
    /// GetRuntimeConfigInfo.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/GetRuntimeConfigInfo", ReplyAction="http://tempuri.org/IWCFWorkflowService/GetRuntimeConfigInfoResponse")]
    GetRuntimeConfigInfoResponse GetRuntimeConfigInfo(GetRuntimeConfigInfoRequest request);

    /// <summary>
    /// SetRuntimeConfigInfo.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IWCFWorkflowService/SetRuntimeConfigInfo", ReplyAction="http://tempuri.org/IWCFWorkflowService/SetRuntimeConfigInfoResponse")]
    SetRuntimeConfigInfoResponse SetRuntimeConfigInfo(SetRuntimeConfigInfoRequest request);
}
