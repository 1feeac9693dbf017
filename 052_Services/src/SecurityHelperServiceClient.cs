using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    
/// <summary>
/// SecurityHelperServiceClient.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class SecurityHelperServiceClient : System.ServiceModel.ClientBase<ISecurityHelperService>, ISecurityHelperService {

		public SecurityHelperServiceClient() {
        }

        public SecurityHelperServiceClient(string endpointConfigurationName) : 
				base(endpointConfigurationName) {
        }

        public SecurityHelperServiceClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
        }

        public SecurityHelperServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
        }

        public SecurityHelperServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress) {
        }

/// <summary>
/// GetSecurityRoleSettings.
/// </summary>
		public CTXSecurityRoleSettings GetSecurityRoleSettings() {
            return base.Channel.GetSecurityRoleSettings();
        }
        
/// <summary>
/// SetSecurityRoleSettings
/// </summary>
		public CTXSecurityRoleSettings SetSecurityRoleSettings(CTXSecurityRoleSettings settings) {
            return base.Channel.SetSecurityRoleSettings(settings);
        }
        
/// <summary>
/// VerifyThatScopeExists.
/// </summary>
		public void VerifyThatScopeExists(string scopeName) {
            base.Channel.VerifyThatScopeExists(scopeName);
        }
        
/// <summary>
/// GetSecurityRoles
/// </summary>
		public GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request) {
            return base.Channel.GetSecurityRoles(request);
        }
        
/// <summary>
/// GetSecurityRoleAssignments.
/// </summary>
        public GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request) {
            return base.Channel.GetSecurityRoleAssignments(request);
        }
        
/// <summary>
/// AddSecurityRoleAssignment.
/// </summary>
        public AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request) {
            return base.Channel.AddSecurityRoleAssignment(request);
        }
        
/// <summary>
/// RemoveSecurityRoleAssignment.
/// </summary>
        public RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request) {
            return base.Channel.RemoveSecurityRoleAssignment(request);
        }
        
/// <summary>
/// AccessCheck
/// </summary>
        public CTXAccessCheckResponse AccessCheck(CTXAccessCheckRequest request) {
            return base.Channel.AccessCheck(request);
        }
}
