/*
 * Declares a WCF service contract with three request-reply operations: an access check, and
 * reading and writing the security role settings.
 */
using System.ServiceModel;

namespace Obrotro.WorkflowStudio.Services.WorkflowContracts
{
    [ServiceContract]
    public interface ISecurityHelperService
    {
        [OperationContract]
        GALRETIAAccessCheckResponse AccessCheck(GALRETIAAccessCheckRequest request);

        [OperationContract]
        GALRETIASecurityRoleSettings GetSecurityRoleSettings();

        [OperationContract]
        GALRETIASecurityRoleSettings SetSecurityRoleSettings(GALRETIASecurityRoleSettings settings);
    }
}
