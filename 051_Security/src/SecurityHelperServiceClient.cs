using System.Diagnostics;
using System.ServiceModel;
using System;

using Obrotro.WorkflowStudio.Services.WorkflowContracts;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[ServiceContractAttribute(ConfigurationName="ISecurityHelperService")]
public interface ISecurityHelperService
{
    #region Custom AccessCheck methods for the WFS custom extensions
    // Custom method for getting the security roles AD path
    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/GetSecurityRoleSettings", ReplyAction="http://tempuri.org/ISecurityHelperService/GetSecurityRoleSettingsResponse")]
    GALRETIASecurityRoleSettings GetSecurityRoleSettings();
    
    // Custom method for setting the security roles AD path
    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/SetSecurityRoleSettings", ReplyAction="http://tempuri.org/ISecurityHelperService/SetSecurityRoleSettingsResponse")]
    GALRETIASecurityRoleSettings SetSecurityRoleSettings(GALRETIASecurityRoleSettings settings);

    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/VerifyThatScopeExists", ReplyAction="http://tempuri.org/ISecurityHelperService/VerifyThatScopeExistsResponse")]
    void VerifyThatScopeExists(string scopeName);
    #endregion

    #region Security roles management methods
    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/GetSecurityRoles", ReplyAction="http://tempuri.org/ISecurityHelperService/GetSecurityRolesResponse")]
    GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request);
    
    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/GetSecurityRoleAssignments", ReplyAction="http://tempuri.org/ISecurityHelperService/GetSecurityRoleAssignmentsResponse")]
    GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request);
    
    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/AddSecurityRoleAssignment", ReplyAction="http://tempuri.org/ISecurityHelperService/AddSecurityRoleAssignmentResponse")]
    AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request);
    
    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/RemoveSecurityRoleAssignment", ReplyAction="http://tempuri.org/ISecurityHelperService/RemoveSecurityRoleAssignmentResponse")]
    RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request);
    #endregion

    #region AccessCheck methods
    // AccessCheck methods
    [OperationContractAttribute(Action="http://tempuri.org/ISecurityHelperService/AccessCheck", ReplyAction="http://tempuri.org/ISecurityHelperService/AccessCheckResponse")]
    GALRETIAAccessCheckResponse AccessCheck(GALRETIAAccessCheckRequest request);
    #endregion
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class SecurityHelperServiceClient : System.ServiceModel.ClientBase<ISecurityHelperService>, ISecurityHelperService
{
    public SecurityHelperServiceClient()
    {}
    
    public SecurityHelperServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName)
    {}
    
    public SecurityHelperServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
    {}
    
    public SecurityHelperServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
    {}
    
    public SecurityHelperServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
    {}
    
    public GALRETIASecurityRoleSettings GetSecurityRoleSettings()
    {
        return base.Channel.GetSecurityRoleSettings();
    }
    
    public GALRETIASecurityRoleSettings SetSecurityRoleSettings(GALRETIASecurityRoleSettings settings)
    {
        return base.Channel.SetSecurityRoleSettings(settings);
    }

    public void VerifyThatScopeExists(string scopeName)
    {
        base.Channel.VerifyThatScopeExists(scopeName);
    }

    public GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request)
    {
        return base.Channel.GetSecurityRoles(request);
    }

    public GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request)
    {
        return base.Channel.GetSecurityRoleAssignments(request);
    }

    public AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request)
    {
        return base.Channel.AddSecurityRoleAssignment(request);
    }

    public RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request)
    {
        return base.Channel.RemoveSecurityRoleAssignment(request);
    }

    public GALRETIAAccessCheckResponse AccessCheck(GALRETIAAccessCheckRequest request)
    {
      return base.Channel.AccessCheck(request);
    }
}
