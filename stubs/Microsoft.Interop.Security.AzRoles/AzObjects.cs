// Stand-in for the application, scope, role, task and operation objects of the Windows authorization
// store interop (Microsoft.Interop.Security.AzRoles): plain objects kept in the store's model; Submit
// writes the store's file (for an msxml:// store).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Interop.Security.AzRoles
{
    internal class AzCollection<T> : IAzRoles, IAzScopes, IAzTasks, IAzOperations
    {
        private readonly List<T> items;
        internal AzCollection(IEnumerable<T> items) { this.items = items.ToList(); }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    internal abstract class AzObject
    {
        protected readonly AzAuthorizationStoreClass store;
        protected AzObject(AzAuthorizationStoreClass store) { this.store = store; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Submit on any object writes the whole store, including changes made through other
        /// objects and not yet submitted, whereas on Windows each object's Submit persists that
        /// object.
        /// </summary>
        public void Submit(int lFlags, object varReserved) { store.Submit(lFlags, varReserved); }
    }

    internal class AzOperation : AzObject, IAzOperation
    {
        internal AzOperation(AzAuthorizationStoreClass store) : base(store) { }
        public int OperationID { get; set; }
    }

    internal class AzTask : AzObject, IAzTask
    {
        internal readonly List<string> OperationNames = new List<string>();
        internal readonly List<string> TaskNames = new List<string>();
        internal AzTask(AzAuthorizationStoreClass store) : base(store) { }
        public int IsRoleDefinition { get; set; }
        public object Operations { get { return OperationNames.ToArray<object>(); } }
        public object Tasks { get { return TaskNames.ToArray<object>(); } }
        public void AddOperation(string bstrOp, object varReserved) { AzError.AddName(OperationNames, bstrOp); }
        public void AddTask(string bstrTask, object varReserved) { AzError.AddName(TaskNames, bstrTask); }
    }

    internal class AzRole : AzObject, IAzRole
    {
        internal readonly List<string> OperationNames = new List<string>();
        internal readonly List<string> TaskNames = new List<string>();
        internal readonly List<string> MemberNames = new List<string>();
        internal AzRole(AzAuthorizationStoreClass store) : base(store) { }
        public object Operations { get { return OperationNames.ToArray<object>(); } }
        public object Tasks { get { return TaskNames.ToArray<object>(); } }
        // Members are kept as given (an account name or a SID string): no directory resolves names here.
        public object Members { get { return MemberNames.ToArray<object>(); } }
        public void AddOperation(string bstrOp, object varReserved) { AzError.AddName(OperationNames, bstrOp); }
        public void AddTask(string bstrTask, object varReserved) { AzError.AddName(TaskNames, bstrTask); }
        public void AddMember(string bstrProp, object varReserved) { AzError.AddName(MemberNames, bstrProp); }
        public void AddMemberName(string bstrProp, object varReserved) { AzError.AddName(MemberNames, bstrProp); }
        public void DeleteMemberName(string bstrProp, object varReserved) { AzError.RemoveName(MemberNames, bstrProp); }
    }

    internal class AzScope : AzObject, IAzScope
    {
        private readonly AzApplication app;
        internal readonly List<AzRole> RoleList = new List<AzRole>();
        internal readonly List<string> Administrators = new List<string>();
        internal readonly List<string> Readers = new List<string>();
        internal AzScope(AzAuthorizationStoreClass store, AzApplication app) : base(store) { this.app = app; }

        public IAzRoles Roles { get { return new AzCollection<AzRole>(RoleList); } }
        public IAzRole OpenRole(string bstrRoleName, object varReserved)
        {
            AzRole role = AzError.Find(RoleList, r => r.Name, bstrRoleName);
            if (role == null)
                throw AzError.Missing(bstrRoleName);
            return role;
        }
        public IAzRole CreateRole(string bstrRoleName, object varReserved) { return app.AddRole(RoleList, bstrRoleName); }
        // Delegation is had only in a directory store; a store kept in an XML file refuses it.
        public int CanBeDelegated { get { return store.IsXmlStore ? 0 : 1; } }
        public object PolicyAdministrators { get { return Administrators.ToArray<object>(); } }
        public object PolicyReaders { get { return Readers.ToArray<object>(); } }
        public void AddPolicyAdministratorName(string bstrAdmin, object varReserved) { AzError.AddName(Administrators, bstrAdmin); }
        public void DeletePolicyAdministratorName(string bstrAdmin, object varReserved) { AzError.RemoveName(Administrators, bstrAdmin); }
        public void AddPolicyReaderName(string bstrReader, object varReserved) { AzError.AddName(Readers, bstrReader); }
        public void DeletePolicyReaderName(string bstrReader, object varReserved) { AzError.RemoveName(Readers, bstrReader); }
    }

    internal class AzApplication : AzObject, IAzApplication
    {
        internal readonly List<AzOperation> OperationList = new List<AzOperation>();
        internal readonly List<AzTask> TaskList = new List<AzTask>();
        internal readonly List<AzRole> RoleList = new List<AzRole>();
        internal readonly List<AzScope> ScopeList = new List<AzScope>();
        internal AzApplication(AzAuthorizationStoreClass store) : base(store) { }

        public string Version { get; set; }
        public IAzOperations Operations { get { return new AzCollection<AzOperation>(OperationList); } }
        public IAzTasks Tasks { get { return new AzCollection<AzTask>(TaskList); } }
        public IAzRoles Roles { get { return new AzCollection<AzRole>(RoleList); } }
        public IAzScopes Scopes { get { return new AzCollection<AzScope>(ScopeList); } }

        private static T Open<T>(List<T> list, Func<T, string> name, string wanted) where T : class
        {
            T found = AzError.Find(list, name, wanted);
            if (found == null)
                throw AzError.Missing(wanted);
            return found;
        }

        private static T Create<T>(List<T> list, Func<T, string> name, string wanted, T item) where T : class
        {
            if (AzError.Find(list, name, wanted) != null)
                throw AzError.Exists(wanted);
            list.Add(item);
            return item;
        }

        // A role's name is unique in the whole application: at its level and in every scope.
        internal AzRole AddRole(List<AzRole> list, string name)
        {
            if (AzError.Find(RoleList, r => r.Name, name) != null || ScopeList.Any(s => AzError.Find(s.RoleList, r => r.Name, name) != null))
                throw AzError.Exists(name);
            AzRole role = new AzRole(store) { Name = name };
            list.Add(role);
            return role;
        }

        public IAzOperation OpenOperation(string bstrOperationName, object varReserved) { return Open(OperationList, o => o.Name, bstrOperationName); }
        public IAzOperation CreateOperation(string bstrOperationName, object varReserved) { return Create(OperationList, o => o.Name, bstrOperationName, new AzOperation(store) { Name = bstrOperationName }); }
        public void DeleteOperation(string bstrOperationName, object varReserved) { OperationList.Remove(Open(OperationList, o => o.Name, bstrOperationName)); }
        public IAzTask OpenTask(string bstrTaskName, object varReserved) { return Open(TaskList, t => t.Name, bstrTaskName); }
        public IAzTask CreateTask(string bstrTaskName, object varReserved) { return Create(TaskList, t => t.Name, bstrTaskName, new AzTask(store) { Name = bstrTaskName }); }
        public IAzRole OpenRole(string bstrRoleName, object varReserved) { return Open(RoleList, r => r.Name, bstrRoleName); }
        public IAzRole CreateRole(string bstrRoleName, object varReserved) { return AddRole(RoleList, bstrRoleName); }
        public IAzScope OpenScope(string bstrScopeName, object varReserved) { return Open(ScopeList, s => s.Name, bstrScopeName); }
        public IAzScope CreateScope(string bstrScopeName, object varReserved) { return Create(ScopeList, s => s.Name, bstrScopeName, new AzScope(store, this) { Name = bstrScopeName }); }
        public void DeleteScope(string bstrScopeName, object varReserved) { ScopeList.Remove(Open(ScopeList, s => s.Name, bstrScopeName)); }

        public IAzClientContext InitializeClientContextFromToken(ulong ullTokenHandle, object varReserved)
        {
            return new AzClientContext(this, AzClientContext.FromToken(ullTokenHandle));
        }

        public IAzClientContext InitializeClientContextFromName(string ClientName, string DomainName, object varReserved)
        {
            // The name is not resolved to a SID or its groups as Windows does, so only roles that
            // list this exact name, or its bare user part, match.
            return new AzClientContext(this, new[] { string.IsNullOrEmpty(DomainName) ? ClientName : DomainName + "\\" + ClientName });
        }

        public IAzClientContext InitializeClientContextFromStringSid(string SidString, int lOptions, object varReserved)
        {
            // lOptions is ignored and no group SIDs are looked up, unlike Windows, so the context
            // holds this one SID alone.
            return new AzClientContext(this, new[] { SidString });
        }
    }
}
