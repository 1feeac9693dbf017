// Stand-in for the interfaces of the Windows authorization store interop (Microsoft.Interop.Security.AzRoles):
// only the members that this suite calls.
using System.Collections;

namespace Microsoft.Interop.Security.AzRoles
{
    public enum AZ_AZSTORE_FLAGS
    {
        AZ_AZSTORE_FLAG_CREATE = 0x1,
        AZ_AZSTORE_FLAG_MANAGE_STORE_ONLY = 0x2,
        AZ_AZSTORE_FLAG_BATCH_UPDATE = 0x4
    }

    /// <summary>
    /// These interfaces carry none of the ComImport, Guid or InterfaceType attributes of the
    /// interop assembly, so a Windows COM object cannot be cast to them; they only describe the
    /// members.
    /// </summary>
    public interface IAzAuthorizationStore
    {
        void Initialize(int lFlags, string bstrPolicyURL, object varReserved);
        void Submit(int lFlags, object varReserved);
        void Delete(object varReserved);
        IAzApplication OpenApplication(string bstrApplicationName, object varReserved);
        IAzApplication CreateApplication(string bstrApplicationName, object varReserved);
        object PolicyAdministrators { get; }
        object PolicyReaders { get; }
        object DelegatedPolicyUsers { get; }
        void AddPolicyAdministratorName(string bstrAdmin, object varReserved);
        void DeletePolicyAdministratorName(string bstrAdmin, object varReserved);
        void AddPolicyReaderName(string bstrReader, object varReserved);
        void DeletePolicyReaderName(string bstrReader, object varReserved);
        void AddDelegatedPolicyUserName(string bstrDelegatedPolicyUser, object varReserved);
        void DeleteDelegatedPolicyUserName(string bstrDelegatedPolicyUser, object varReserved);
    }

    /// <summary>
    /// The interop assembly gives AzAuthorizationStore a CoClass attribute, so new
    /// AzAuthorizationStore() there creates the COM store object; this stub declares it as a plain
    /// interface with no class behind it, so nothing can be constructed through it.
    /// </summary>
    public interface AzAuthorizationStore : IAzAuthorizationStore
    {
    }

    public interface IAzApplication
    {
        string Name { get; set; }
        string Description { get; set; }
        string Version { get; set; }
        void Submit(int lFlags, object varReserved);
        IAzOperations Operations { get; }
        IAzTasks Tasks { get; }
        IAzRoles Roles { get; }
        IAzScopes Scopes { get; }
        IAzOperation OpenOperation(string bstrOperationName, object varReserved);
        IAzOperation CreateOperation(string bstrOperationName, object varReserved);
        void DeleteOperation(string bstrOperationName, object varReserved);
        IAzTask OpenTask(string bstrTaskName, object varReserved);
        IAzTask CreateTask(string bstrTaskName, object varReserved);
        IAzRole OpenRole(string bstrRoleName, object varReserved);
        IAzRole CreateRole(string bstrRoleName, object varReserved);
        IAzScope OpenScope(string bstrScopeName, object varReserved);
        IAzScope CreateScope(string bstrScopeName, object varReserved);
        void DeleteScope(string bstrScopeName, object varReserved);
        IAzClientContext InitializeClientContextFromToken(ulong ullTokenHandle, object varReserved);
        IAzClientContext InitializeClientContextFromName(string ClientName, string DomainName, object varReserved);
        IAzClientContext InitializeClientContextFromStringSid(string SidString, int lOptions, object varReserved);
    }

    public interface IAzScope
    {
        string Name { get; set; }
        IAzRoles Roles { get; }
        IAzRole OpenRole(string bstrRoleName, object varReserved);
        IAzRole CreateRole(string bstrRoleName, object varReserved);
        int CanBeDelegated { get; }
        object PolicyAdministrators { get; }
        object PolicyReaders { get; }
        void AddPolicyAdministratorName(string bstrAdmin, object varReserved);
        void DeletePolicyAdministratorName(string bstrAdmin, object varReserved);
        void AddPolicyReaderName(string bstrReader, object varReserved);
        void DeletePolicyReaderName(string bstrReader, object varReserved);
        void Submit(int lFlags, object varReserved);
    }

    public interface IAzRole
    {
        string Name { get; set; }
        string Description { get; set; }
        object Operations { get; }
        object Tasks { get; }
        object Members { get; }
        void AddOperation(string bstrOp, object varReserved);
        void AddTask(string bstrTask, object varReserved);
        void AddMember(string bstrProp, object varReserved);
        void AddMemberName(string bstrProp, object varReserved);
        void DeleteMemberName(string bstrProp, object varReserved);
        void Submit(int lFlags, object varReserved);
    }

    public interface IAzTask
    {
        string Name { get; set; }
        string Description { get; set; }
        int IsRoleDefinition { get; set; }
        object Operations { get; }
        object Tasks { get; }
        void AddOperation(string bstrOp, object varReserved);
        void AddTask(string bstrTask, object varReserved);
        void Submit(int lFlags, object varReserved);
    }

    public interface IAzOperation
    {
        string Name { get; set; }
        string Description { get; set; }
        int OperationID { get; set; }
        void Submit(int lFlags, object varReserved);
    }

    public interface IAzClientContext
    {
        object GetRoles(string bstrScopeName);
        object AccessCheck(string bstrObjectName, object varScopeNames, object varOperations, object varParameterNames,
            object varParameterValues, object varInterfaceNames, object varInterfaceFlags, object varInterfaces);
    }

    public interface IAzRoles : IEnumerable { int Count { get; } }
    public interface IAzScopes : IEnumerable { int Count { get; } }
    public interface IAzTasks : IEnumerable { int Count { get; } }
    public interface IAzOperations : IEnumerable { int Count { get; } }
}
