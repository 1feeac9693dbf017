// Stand-in for the client context of the Windows authorization store interop (IAzClientContext): the
// account's names and SIDs matched against role members, and the operations its roles grant, directly
// or through tasks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace Microsoft.Interop.Security.AzRoles
{
    internal class AzClientContext : IAzClientContext
    {
        private readonly AzApplication app;
        private readonly HashSet<string> identities = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        internal AzClientContext(AzApplication app, IEnumerable<string> ids)
        {
            this.app = app;
            foreach (string id in ids.Where(i => !string.IsNullOrEmpty(i)))
            {
                identities.Add(id);
                // "DOMAIN\user" also answers to a member written as the bare "user".
                int slash = id.IndexOf('\\');
                if (slash >= 0)
                    identities.Add(id.Substring(slash + 1));
            }
        }

        internal static IEnumerable<string> FromToken(ulong token)
        {
            WindowsIdentity identity = new WindowsIdentity(new IntPtr((long)token));
            List<string> ids = new List<string> { identity.Name };
            try
            {
                if (identity.User != null)
                    ids.Add(identity.User.Value);
                if (identity.Groups != null)
                    ids.AddRange(identity.Groups.Select(g => g.Value));
            }
            catch (Exception)
            {
                // No SIDs on this platform: the account answers by its name alone.
            }
            return ids;
        }

        private AzScope FindScope(string scopeName)
        {
            if (string.IsNullOrEmpty(scopeName))
                return null;
            return (AzScope)app.OpenScope(scopeName, null);
        }

        private bool IsMember(AzRole role)
        {
            return role.MemberNames.Any(m => identities.Contains(m));
        }

        private void CollectTaskOperations(string taskName, HashSet<int> ops, HashSet<string> seen)
        {
            if (!seen.Add(taskName))
                return;
            AzTask task = AzError.Find(app.TaskList, t => t.Name, taskName);
            if (task == null)
                return;
            CollectOperations(task.OperationNames, ops);
            foreach (string sub in task.TaskNames)
                CollectTaskOperations(sub, ops, seen);
        }

        private void CollectOperations(IEnumerable<string> names, HashSet<int> ops)
        {
            foreach (string name in names)
            {
                AzOperation op = AzError.Find(app.OperationList, o => o.Name, name);
                if (op != null)
                    ops.Add(op.OperationID);
            }
        }

        public object GetRoles(string bstrScopeName)
        {
            AzScope scope = FindScope(bstrScopeName);
            List<AzRole> roles = scope != null ? scope.RoleList : app.RoleList;
            return roles.Where(IsMember).Select(r => (object)r.Name).ToArray();
        }

        public object AccessCheck(string bstrObjectName, object varScopeNames, object varOperations, object varParameterNames,
            object varParameterValues, object varInterfaceNames, object varInterfaceFlags, object varInterfaces)
        {
            // Only the first scope name is read, and the parameter and interface arguments are
            // ignored, so no business rule script runs as it would on Windows; bstrObjectName is
            // unused.
            string scopeName = varScopeNames as string;
            System.Array scopes = varScopeNames as System.Array;
            if (scopes != null && scopes.Length > 0)
                scopeName = scopes.GetValue(0) as string;
            AzScope scope = FindScope(scopeName);

            // Roles at application level hold in every scope; a scope adds its own.
            HashSet<int> granted = new HashSet<int>();
            foreach (AzRole role in app.RoleList.Concat(scope != null ? scope.RoleList : new List<AzRole>()).Where(IsMember))
            {
                CollectOperations(role.OperationNames, granted);
                HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string task in role.TaskNames)
                    CollectTaskOperations(task, granted, seen);
            }

            System.Array requested = (System.Array)varOperations;
            object[] results = new object[requested.Length];
            for (int i = 0; i < requested.Length; i++)
                results[i] = granted.Contains(Convert.ToInt32(requested.GetValue(i))) ? 0 : AzError.AccessDenied;
            return results;
        }
    }
}
