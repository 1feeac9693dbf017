using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    
/// <summary>
/// ISecurityHelperService interface.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[ServiceContract(ConfigurationName = "ISecurityHelperService")]
public interface ISecurityHelperService {
    
    /// <summary>
    /// GetSecurityRoleSettings.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/GetSecurityRoleSettings", ReplyAction="http://tempuri.org/ISecurityHelperService/GetSecurityRoleSettingsResponse")]
    CTXSecurityRoleSettings GetSecurityRoleSettings();

    /// <summary>
    /// SetSecurityRoleSettings
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/SetSecurityRoleSettings", ReplyAction="http://tempuri.org/ISecurityHelperService/SetSecurityRoleSettingsResponse")]
    CTXSecurityRoleSettings SetSecurityRoleSettings(CTXSecurityRoleSettings settings);

    /// <summary>
    /// VerifyThatScopeExists.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/VerifyThatScopeExists", ReplyAction="http://tempuri.org/ISecurityHelperService/VerifyThatScopeExistsResponse")]
    void VerifyThatScopeExists(string scopeName);

    /// <summary>
    /// GetSecurityRoles.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/GetSecurityRoles", ReplyAction="http://tempuri.org/ISecurityHelperService/GetSecurityRolesResponse")]
    GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request);

    /// <summary>
    /// GetSecurityRoleAssignments.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/GetSecurityRoleAssignments", ReplyAction="http://tempuri.org/ISecurityHelperService/GetSecurityRoleAssignmentsResponse")]
    GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request);

    /// <summary>
    /// AddSecurityRoleAssignment.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/AddSecurityRoleAssignment", ReplyAction="http://tempuri.org/ISecurityHelperService/AddSecurityRoleAssignmentResponse")]
    AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request);

    /// <summary>
    /// RemoveSecurityRoleAssignment.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/RemoveSecurityRoleAssignment", ReplyAction="http://tempuri.org/ISecurityHelperService/RemoveSecurityRoleAssignmentResponse")]
    RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request);

    /// <summary>
    /// AccessCheck
    /// </summary>
    [OperationContract(Action="http://tempuri.org/ISecurityHelperService/AccessCheck", ReplyAction="http://tempuri.org/ISecurityHelperService/AccessCheckResponse")]
    CTXAccessCheckResponse AccessCheck(CTXAccessCheckRequest request);
}
