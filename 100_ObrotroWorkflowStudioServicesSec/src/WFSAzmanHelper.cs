/*
 * Administers a role-based authorization store and runs access checks against it by building
 * PowerShell cmdlet commands and invoking them in runspaces that have the store's snap-in loaded.
 * Overloads without a runspace open one through GetRunspaceWithSnapinLoaded and dispose it when
 * they finish. Overloads that take a runspace reuse it, and the 2-suffixed variants and
 * AddSecurityDelegationAssignment open one when given null. The connection string set by
 * Initialize or SecurityRoleStore, and the optional Credential, go into each store cmdlet, and
 * each store cmdlet Invoke runs inside a MutexObj scope over a named system mutex. Role names for
 * the policy reader, policy writer and workflow admin roles are turned into delegation
 * assignments, role assignments or both.
 */
using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Services.Security
{
    public class WFSAzmanHelper
    {
        /// <summary>
        /// Store connection string sent as the connection-string parameter of every store cmdlet
        /// built here; it is read when each command is built, so changing it affects later calls
        /// only.
        /// </summary>
        private string azmanConnectionString;
        /// <summary>
        /// Named system mutex; each store cmdlet Invoke runs inside a MutexObj using block over it,
        /// so instances and processes that open the same name share it.
        /// </summary>
        private Mutex mylock;
        private string serviceInstanceName;
        /// <summary>
        /// Optional credential; when non-null it is added as the credential parameter to each store
        /// cmdlet, but not to the snap-in load command.
        /// </summary>
        private PSCredential altCredentials = null;
        /// <summary>
        /// Reads and writes the same field that Initialize sets, but without taking the mutex or
        /// tracing the value.
        /// </summary>
        public string SecurityRoleStore
        {
            get
            {
                return azmanConnectionString;
            }
            set
            {
                azmanConnectionString = value;
            }
        }

        public PSCredential Credential
        {
            get { return altCredentials; }
            set { altCredentials = value; }
        }
        private System.Threading.Thread cacheRefreshThread = null;

        #region Operations to manage Azman object

        /// <summary>
        /// Opens or creates the named mutex without owning it. Only the instance that actually
        /// creates it adds a rule granting the World SID full control, so processes running under
        /// other accounts can open and use the same mutex later.
        /// </summary>
        public WFSAzmanHelper()
        {
            // Create a mutex to use  around the azman store 
            bool createdNew;
            mylock = new System.Threading.Mutex(false, "WCFSecurityXML", out createdNew);
            if (createdNew)
            {
                System.Security.AccessControl.MutexSecurity SecurityAccessRules = mylock.GetAccessControl();
                MutexAccessRule newRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                SecurityAccessRules.AddAccessRule(newRule);
                mylock.SetAccessControl(SecurityAccessRules);
            }
        }

        /// <summary>
        /// Reopens the mutex under the name from the constants class, replacing the handle from the
        /// constructor, then stores the connection string inside the lock and traces it. Any
        /// failure, including in the mutex or ACL calls, is traced and swallowed, so the caller
        /// sees no error and the connection string may keep its previous value.
        /// </summary>
        public void Initialize(string connectionString)
        {
            try
            {
                // Create a mutex to use  around the azman store 
                bool createdNew = false;
                mylock = new System.Threading.Mutex(false, EnglishOnly.Mutex_WCFSecurityXML, out createdNew);
                if (createdNew)
                {
                    System.Security.AccessControl.MutexSecurity SecurityAccessRules = mylock.GetAccessControl();
                    MutexAccessRule newRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                    SecurityAccessRules.AddAccessRule(newRule);
                    mylock.SetAccessControl(SecurityAccessRules);
                }

                using (MutexObj lockme = new MutexObj(mylock))
                {
                    // first off, set the azman connection string
                    azmanConnectionString = connectionString;
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5097, azmanConnectionString);
                }
            }
            catch (System.Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4314);		
            }
        }
        /// <summary>
        /// Treats an interactive process as the express runtime. In that case VerifyThatScopeExists
        /// does nothing and both AccessCheck paths drop the scope parameter, so every check runs at
        /// store level.
        /// </summary>
        protected bool IsExpressRuntime()
        {
            bool isExpress = false;
            if (System.Environment.UserInteractive)
            {
                isExpress = true;
            }
            return isExpress;
        }

        #endregion

        #region Methods to work with azman scope 
        /// <summary>
        /// Looks the scope up and creates it when the lookup returns nothing. Uses its own runspace
        /// rather than a caller's, disposes it in the finally block, and returns at once in the
        /// express runtime.
        /// </summary>
        public void VerifyThatScopeExists(string scopeName)
        {
            if (IsExpressRuntime())
                return;
            // first thing, create a runspace and add the AzMan CMDLets 
            Runspace myRunspace = GetRunspaceWithSnapinLoaded();
            Pipeline pipelineAzmanFlow = myRunspace.CreatePipeline();
            Command cmdAzmanScope = new Command(EnglishOnly.Cmdlet_GetAzmanScope);
            cmdAzmanScope.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            cmdAzmanScope.Parameters.Add(EnglishOnly.Param_Scope, scopeName);
            if (altCredentials != null)
                cmdAzmanScope.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            pipelineAzmanFlow.Commands.Add(cmdAzmanScope);
            Collection<PSObject> results = null;
            // A failing lookup is swallowed and leaves results null, so an error while reading the
            // scope falls through to an attempt to create it.
            try
            {
                using (MutexObj lockme = new MutexObj(mylock))
                {
                    results = pipelineAzmanFlow.Invoke();
                }
            }
            catch (System.Exception)
            {
            }
            try
            {
                // Any returned object counts as proof that the scope exists; zero objects, or null
                // after a failed lookup, leads to the create branch.
                if ((results != null) && (results.Count > 0))
                {
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5099, scopeName);
                }
                else
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5532, azmanConnectionString, scopeName);
                    // A fresh pipeline is needed because a PowerShell pipeline can be invoked only
                    // once, and the lookup pipeline has already run.
                    pipelineAzmanFlow = myRunspace.CreatePipeline();
                    Command cmdAddAzmanScope = new Command(EnglishOnly.Cmdlet_NewAzmanScope);
                    cmdAddAzmanScope.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
                    cmdAddAzmanScope.Parameters.Add(EnglishOnly.Param_Scope, scopeName);
                    if (altCredentials != null)
                        cmdAddAzmanScope.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
                    pipelineAzmanFlow.Commands.Add(cmdAddAzmanScope);
                    using (MutexObj lockme = new MutexObj(mylock))
                    {
                        results = pipelineAzmanFlow.Invoke();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Creation failures are traced and not rethrown, so callers carry on and their
                // next cmdlet meets whatever state the scope is in.
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4309, azmanConnectionString);		
            }
            finally
            {
                // Runs whether the lookup or the creation failed or not, releasing the runspace
                // this method opened.
                myRunspace.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Opens a new runspace and runs the snap-in load command in it. The caller owns the
        /// returned runspace and must dispose it; if loading throws, the exception propagates and
        /// no runspace is returned.
        /// </summary>
        protected Runspace GetRunspaceWithSnapinLoaded()
        {
            // first thing is to create a runspace and add the AzMan Snapin
            Runspace myRunspace = RunspaceFactory.CreateRunspace();
            myRunspace.Open();

            Pipeline pipelineAzmanInit = myRunspace.CreatePipeline();
            Command cmdAzmanInit = new Command(EnglishOnly.Cmdlet_AddPsSnapin);
            cmdAzmanInit.Parameters.Add(EnglishOnly.Param_Name, EnglishOnly.Azman_Snapin_Name);
            pipelineAzmanInit.Commands.Add(cmdAzmanInit);

            pipelineAzmanInit.Invoke();
            return myRunspace;
        }

        #region Concrete methods to work with roles
        /// <summary>
        /// This method retrieves the security roles using a runspace
        /// that has already invoked the AzMan snapin
        /// </summary>
        public GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request)
        {
            // The runspace lives only for this call; the using block disposes it once the response
            // has been built.
            using (Runspace myRunspace = GetRunspaceWithSnapinLoaded())
            {
                return GetSecurityRoles(request, myRunspace);
            }
        }

        /// <summary>
        /// The request adds no filters, so every role in the store is returned. With no roles the
        /// response carries null, not an empty array. Each BaseObject must be GALRETIARoleInfo or
        /// the cast throws.
        /// </summary>
        public GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request, Runspace myRunspace)
        {
            // next create a pipeline to execute the cmdlets
            Pipeline pipelineAzman = myRunspace.CreatePipeline();
            Command cmdGetRole = new Command(EnglishOnly.Cmdlet_GetAzmanRole);
            cmdGetRole.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            if (altCredentials != null)
                cmdGetRole.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            pipelineAzman.Commands.Add(cmdGetRole);
            Collection<PSObject> results;
            // Cmdlet errors are not caught here; they propagate to the caller after the lock scope
            // is disposed.
            using (MutexObj lockme = new MutexObj(mylock))
            {
                results = pipelineAzman.Invoke();
            }

            GALRETIARoleInfo[] roleInfoList = null;
            // The array length equals the result count, and entries keep the order in which the
            // cmdlet wrote them.
            if (results != null && results.Count > 0)
            {
                roleInfoList = new GALRETIARoleInfo[results.Count];
                int i = 0;
                foreach (PSObject result in results)
                {
                    roleInfoList[i] = (GALRETIARoleInfo)result.BaseObject;
                    i++;
                }
            }
            GetSecurityRolesResponse response = new GetSecurityRolesResponse(roleInfoList);
            return response;
        }

        /// <summary>
        /// Gets every role and converts each one to AzmanRoleInfo, casting each operation value to
        /// int. When myRunspace is null, one is opened with the snap-in loaded. Returns null when
        /// the response carries no roles.
        /// </summary>
        public AzmanRoleInfo[] GetSecurityRoles2(string connectionString, Runspace myRunspace)
        {
            if (myRunspace == null)
                myRunspace = GetRunspaceWithSnapinLoaded();
            GetSecurityRolesRequest request = new GetSecurityRolesRequest(null);
            GetSecurityRolesResponse response = GetSecurityRoles(request, myRunspace);
            AzmanRoleInfo[] ret = null;
            if ((response != null) && (response.Roles != null))
            {
                // Example: two roles with three and zero operations give two entries whose
                // RoleOperations arrays have lengths 3 and 0.
                ret = new AzmanRoleInfo[response.Roles.Length];
                for (int i = 0; i < response.Roles.Length; i++)
                {
                    ret[i] = new AzmanRoleInfo();
                    ret[i].RoleDescription = response.Roles[i].RoleDescription;
                    ret[i].RoleName = response.Roles[i].RoleName;
                    ret[i].RoleOperations = new int[response.Roles[i].RoleOperations.Length];
                    for (int j = 0; j < response.Roles[i].RoleOperations.Length;j++ )
                    {
                        ret[i].RoleOperations[j]=(int)response.Roles[i].RoleOperations[j];
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// This method retrieves the role assignments using a runspace
        /// that has already invoked the AzMan snapin
        /// </summary>
        public GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request)
        {
            // The runspace lives only for this call and is disposed once the response has been
            // built.
            using (Runspace myRunspace = GetRunspaceWithSnapinLoaded())
            {
                return GetSecurityRoleAssignments(request, myRunspace);
            }
        }

        /// <summary>
        /// Builds one assignment query, adding the role, account and scope filters only for
        /// non-empty values, each trimmed. Example: Role " Admin " with null Account and Scope
        /// sends only the filter "Admin". Returns a response whose list is null when nothing
        /// matches.
        /// </summary>
        public GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request, Runspace myRunspace)
        {
            // next create a pipeline to execute the cmdlets
            Pipeline pipelineAzman = myRunspace.CreatePipeline();
            Command cmdGetRoleAssignment = new Command(EnglishOnly.Cmdlet_GetAzmanRoleAssignment);
            cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            if (altCredentials != null)
                cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            if ((request.Role != null) && (request.Role.Length > 0))
                cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_Role, request.Role.Trim());
            if ((request.Account != null) && (request.Account.Length > 0))
                cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_Account, request.Account.Trim());
            if ((request.Scope != null) && (request.Scope.Length > 0))
                cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_Scope, request.Scope.Trim());
            pipelineAzman.Commands.Add(cmdGetRoleAssignment);
            Collection<PSObject> results = null;
            // The try sits inside the lock scope, so the MutexObj is disposed whether Invoke
            // succeeds, the not-found error is absorbed, or another error is rethrown.
            using (MutexObj lockme = new MutexObj(mylock))
            {
                try
                {
                    results = pipelineAzman.Invoke();
                }
                catch (System.Management.Automation.CmdletInvocationException ex)
                {
                    System.Runtime.InteropServices.COMException exCOM = ex.InnerException as System.Runtime.InteropServices.COMException;

                    // if a matching role was not found, we get an HRESULT of 0x80070490 [-2147023728]
                    if (exCOM == null || exCOM.ErrorCode != -2147023728)
                    {
                        // Only the not-found HRESULT is absorbed. In that case results stay null
                        // and the response carries a null list, the same as an empty match.
                        throw ex;
                    }
                }
            }
            GALRETIARoleAssignmentInfo[] roleAssignmentInfoList = null;

            if (results != null && results.Count > 0)
            {
                roleAssignmentInfoList = new GALRETIARoleAssignmentInfo[results.Count];
                int i = 0;
                foreach (PSObject result in results)
                {
                    // Each result is read into a new object field by field instead of returning
                    // the cmdlet's own instance.
                    GALRETIARoleAssignmentInfo info = (GALRETIARoleAssignmentInfo)result.BaseObject;
                    roleAssignmentInfoList[i] = new GALRETIARoleAssignmentInfo();
                    roleAssignmentInfoList[i].RoleName = info.RoleName;
                    roleAssignmentInfoList[i].AccountName = info.AccountName;
                    roleAssignmentInfoList[i].ScopeName = info.ScopeName;
                    roleAssignmentInfoList[i].AccountSid = info.AccountSid;
                    roleAssignmentInfoList[i].AccountType = info.AccountType;
                    i++;
                }
            }
            GetSecurityRoleAssignmentsResponse response = new GetSecurityRoleAssignmentsResponse(roleAssignmentInfoList);
            return response;
        }

        /// <summary>
        /// Queries delegated policy administrators, filtering by scope alone. The request's role
        /// and account are not sent, so every delegation in that scope, or in the whole store when
        /// the scope is empty, comes back. Returns null for no results; unlike the role-assignment
        /// query, every invocation error propagates.
        /// </summary>
        public GALRETIARoleAssignmentInfo[] GetDelegationAssignments(GetSecurityRoleAssignmentsRequest request, Runspace myRunspace)
        {
            // next create a pipeline to execute the cmdlets
            Pipeline pipelineAzman = myRunspace.CreatePipeline();
            Command cmdGetRoleAssignment = new Command(EnglishOnly.Cmdlet_GetAzmanPolicyAdmin);
            cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            if (altCredentials != null)
                cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            if ((request.Scope != null) && (request.Scope.Length > 0))
                cmdGetRoleAssignment.Parameters.Add(EnglishOnly.Param_Scope, request.Scope.Trim());
            pipelineAzman.Commands.Add(cmdGetRoleAssignment);
            Collection<PSObject> results;
            using (MutexObj lockme = new MutexObj(mylock))
            {
                results = pipelineAzman.Invoke();
            }

            GALRETIARoleAssignmentInfo[] roleAssignmentInfoList = null;

            if (results != null && results.Count > 0)
            {
                roleAssignmentInfoList = new GALRETIARoleAssignmentInfo[results.Count];
                int i = 0;
                foreach (PSObject result in results)
                {
                    GALRETIARoleAssignmentInfo info = (GALRETIARoleAssignmentInfo)result.BaseObject;
                    roleAssignmentInfoList[i] = new GALRETIARoleAssignmentInfo();
                    roleAssignmentInfoList[i].RoleName = info.RoleName;
                    roleAssignmentInfoList[i].AccountName = info.AccountName;
                    roleAssignmentInfoList[i].ScopeName = info.ScopeName;
                    roleAssignmentInfoList[i].AccountSid = info.AccountSid;
                    roleAssignmentInfoList[i].AccountType = info.AccountType;
                    i++;
                }
            }
            return roleAssignmentInfoList;
        }


        /// <summary>
        /// Merges the role assignments and the delegation assignments for the given account, scope
        /// and role into one array, with role assignments first. Returns null only when both
        /// queries return null.
        /// </summary>
        public AzmanRoleAssignmentInfo[] GetSecurityRoleAssignments2(string account, string scope, string role, Runspace myRunspace)
        {
            GetSecurityRoleAssignmentsRequest request = new GetSecurityRoleAssignmentsRequest((GALRETIAWorkflowRuntime[])null);
            request.Account = account;
            request.Scope = scope;
            request.Role = role;
            request.WorkflowRuntime = null;
            if (myRunspace == null)
                myRunspace = GetRunspaceWithSnapinLoaded();
            GetSecurityRoleAssignmentsResponse response = GetSecurityRoleAssignments(request, myRunspace);
            AzmanRoleAssignmentInfo[] ret = null;
            // The delegation query runs after the role query on the same runspace and is narrowed
            // by scope only.
            GALRETIARoleAssignmentInfo[] delegateAssignmentInfo = GetDelegationAssignments(request, myRunspace);
            if (response.RoleAssignments != null || delegateAssignmentInfo != null)
            {
                // Example: 3 role assignments and no delegations give roleCount 3, an empty
                // delegation array and a result of length 3; with 2 delegations the result has
                // length 5, and indices 3 and 4 come from the delegations.
                int roleCount = (response.RoleAssignments == null) ? 0 : response.RoleAssignments.Length;
                if (delegateAssignmentInfo == null)
                    delegateAssignmentInfo = new GALRETIARoleAssignmentInfo[0];
                ret = new AzmanRoleAssignmentInfo[roleCount + delegateAssignmentInfo.Length];
                for (int i = 0; i < roleCount; i++)
                {
                    ret[i] = new AzmanRoleAssignmentInfo();
                    ret[i].AccountName = response.RoleAssignments[i].AccountName;
                    ret[i].AccountSid = response.RoleAssignments[i].AccountSid;
                    ret[i].AccountType = response.RoleAssignments[i].AccountType;
                    ret[i].RoleName = response.RoleAssignments[i].RoleName;
                    ret[i].ScopeName = response.RoleAssignments[i].ScopeName;
                }
                for (int i = roleCount; i < ret.Length; i++)
                {
                    ret[i] = new AzmanRoleAssignmentInfo();
                    ret[i].AccountName = delegateAssignmentInfo[i - roleCount].AccountName;
                    ret[i].AccountSid = delegateAssignmentInfo[i - roleCount].AccountSid;
                    ret[i].AccountType = delegateAssignmentInfo[i - roleCount].AccountType;
                    ret[i].RoleName = delegateAssignmentInfo[i - roleCount].RoleName;
                    // Delegation type names are mapped to display role names: PolicySubmitter
                    // becomes the policy writer role and PolicyReader the policy reader role,
                    // while any other name passes through unchanged.
                    if (ret[i].RoleName == AzmanCmdlets.DelegationRoleType.PolicySubmitter.ToString())
                        ret[i].RoleName = Resources.PolicyWriter_RoleName;
                    else if (ret[i].RoleName == AzmanCmdlets.DelegationRoleType.PolicyReader.ToString())
                        ret[i].RoleName = Resources.PolicyReader_RoleName;
                    ret[i].ScopeName = delegateAssignmentInfo[i - roleCount].ScopeName;
                }
            }
            return ret;
        }

        /// <summary>
        /// This method adds a role assignment using a runspace
        /// that has already invoked the AzMan snapin
        /// </summary>
        public AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request)
        {
            using (Runspace myRunspace = GetRunspaceWithSnapinLoaded())
            {
                return AddSecurityRoleAssignment(request, myRunspace);
            }
        }

        /// <summary>
        /// Routes a role name to a delegation, a role assignment or both, comparing names without
        /// regard to case; a null role throws at the first Equals. Reader and writer roles become
        /// delegations only. The workflow admin role gets a PolicySubmitter delegation and then the
        /// ordinary role assignment. Any other name gets the role assignment alone.
        /// </summary>
        public void AddSecurityRoleAssignment2(string role, string scope, string account, Runspace myRunspace)
        {
            AddSecurityRoleAssignmentRequest request = new AddSecurityRoleAssignmentRequest(null, new GALRETIARoleAssignmentInfo());
            request.RoleAssignment.AccountName = account;
            request.RoleAssignment.RoleName = role;
            request.RoleAssignment.ScopeName = scope;
            if (myRunspace == null)
                myRunspace = GetRunspaceWithSnapinLoaded();
            // A non-empty scope is ensured here, and the callees below check it again before they
            // write.
            if (((scope != null) && (scope.Length > 0)))
            {
                VerifyThatScopeExists(scope);
            }
            if (role.Equals(Resources.PolicyReader_RoleName, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    AddSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType.PolicyReader, account, scope, myRunspace);
                }
                catch (System.Management.Automation.CmdletInvocationException ex)
                {
                    System.Runtime.InteropServices.COMException exCOM = ex.InnerException as System.Runtime.InteropServices.COMException;
                    // A COM error with exactly this code is ignored and the flow continues. Any
                    // other COM error is rethrown unwrapped, and a failure without a COM inner
                    // exception rethrows the cmdlet exception.
                    if (exCOM == null || exCOM.ErrorCode != -2147024713)
                        throw (Exception)exCOM ?? ex;
                }
            }
            else if (role.Equals(Resources.PolicyWriter_RoleName, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    AddSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType.PolicySubmitter, account, scope, myRunspace);
                }
                catch (System.Management.Automation.CmdletInvocationException ex)
                {
                    System.Runtime.InteropServices.COMException exCOM = ex.InnerException as System.Runtime.InteropServices.COMException;
                    // Same error filter as the reader branch above.
                    if (exCOM == null || exCOM.ErrorCode != -2147024713)
                        throw (Exception)exCOM ?? ex;
                }
            }
            else if (role.Equals(Resources.WorkflowAdmin_RoleName, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    AddSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType.PolicySubmitter, account, scope, myRunspace);
                }
                catch (System.Management.Automation.CmdletInvocationException ex)
                {
                    System.Runtime.InteropServices.COMException exCOM = ex.InnerException as System.Runtime.InteropServices.COMException;
                    // Same error filter; the role assignment below runs only if the delegation
                    // succeeded or failed with the ignored code.
                    if (exCOM == null || exCOM.ErrorCode != -2147024713)
                        throw (Exception)exCOM ?? ex;
                }
                AddSecurityRoleAssignment(request, myRunspace);
            }
            else
                AddSecurityRoleAssignment(request, myRunspace);
        }

        /// <summary>
        /// Adds one role assignment after ensuring that a non-empty scope exists. RoleName and
        /// AccountName are trimmed, so a null in either throws. The response always wraps a null
        /// array, so callers get nothing back about what was stored.
        /// </summary>
        public AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request, Runspace myRunspace)
        {
            GALRETIARoleAssignmentInfo[] ret = null;
            if (((request.RoleAssignment.ScopeName != null) && (request.RoleAssignment.ScopeName.Length > 0)))
            {
                VerifyThatScopeExists(request.RoleAssignment.ScopeName);
            }



            // next create a pipeline to execute the cmdlets
            Pipeline pipelineAzman = myRunspace.CreatePipeline();
            Command cmdAddRoleAssignment = new Command(EnglishOnly.Cmdlet_AddAzmanRoleAssignment);
            CommandParameter ConnectionString = new CommandParameter(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            cmdAddRoleAssignment.Parameters.Add(ConnectionString);
            cmdAddRoleAssignment.Parameters.Add(EnglishOnly.Param_Role, request.RoleAssignment.RoleName.Trim());
            cmdAddRoleAssignment.Parameters.Add(EnglishOnly.Param_Account, request.RoleAssignment.AccountName.Trim());
            if ((request.RoleAssignment.ScopeName != null) && (request.RoleAssignment.ScopeName.Length > 0))
                cmdAddRoleAssignment.Parameters.Add(EnglishOnly.Param_Scope, request.RoleAssignment.ScopeName.Trim());
            if (altCredentials != null)
                cmdAddRoleAssignment.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            pipelineAzman.Commands.Add(cmdAddRoleAssignment);
            using (MutexObj lockme = new MutexObj(mylock))
            {
                pipelineAzman.Invoke();
            }

            AddSecurityRoleAssignmentResponse response = new AddSecurityRoleAssignmentResponse(ret);
            return response;
        }

        /// <summary>
        /// Adds a delegated policy administrator of the given type, passing the enum value itself
        /// as the role parameter. The scope is trimmed but the account is sent as given. Opens a
        /// runspace when none is passed, and cmdlet errors propagate.
        /// </summary>
        public void AddSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType role, string account, string scope, Runspace myRunspace)
        {
            if (myRunspace == null)
                myRunspace = GetRunspaceWithSnapinLoaded();
            if (((scope != null) && (scope.Length > 0)))
            {
                VerifyThatScopeExists(scope);
            }
            // next create a pipeline to execute the cmdlets
            Pipeline pipelineAzman = myRunspace.CreatePipeline();
            Command cmdAddPolicyAdmin = new Command(EnglishOnly.Cmdlet_AddAzmanPolicyAdmin);
            CommandParameter ConnectionString = new CommandParameter(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            cmdAddPolicyAdmin.Parameters.Add(ConnectionString);
            cmdAddPolicyAdmin.Parameters.Add(EnglishOnly.Param_Role, role);
            cmdAddPolicyAdmin.Parameters.Add(EnglishOnly.Param_Account, account);
            if ((scope != null) && (scope.Length > 0))
                cmdAddPolicyAdmin.Parameters.Add(EnglishOnly.Param_Scope, scope.Trim());
            if (altCredentials != null)
                cmdAddPolicyAdmin.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            pipelineAzman.Commands.Add(cmdAddPolicyAdmin);
            using (MutexObj lockme = new MutexObj(mylock))
            {
                pipelineAzman.Invoke();
            }
        }

        /// <summary>
        /// Mirrors the add above for removal, but it neither opens a runspace for a null argument
        /// nor ensures that the scope exists, so myRunspace must be non-null.
        /// </summary>
        public void RemoveSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType role, string account, string scope, Runspace myRunspace)
        {
            // next create a pipeline to execute the cmdlets
            Pipeline pipelineAzman = myRunspace.CreatePipeline();
            Command cmdRemovePolicyAdmin = new Command(EnglishOnly.Cmdlet_RemoveAzmanPolicyAdmin);
            CommandParameter ConnectionString = new CommandParameter(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            cmdRemovePolicyAdmin.Parameters.Add(ConnectionString);
            cmdRemovePolicyAdmin.Parameters.Add(EnglishOnly.Param_Role, role);
            cmdRemovePolicyAdmin.Parameters.Add(EnglishOnly.Param_Account, account);
            if ((scope != null) && (scope.Length > 0))
                cmdRemovePolicyAdmin.Parameters.Add(EnglishOnly.Param_Scope, scope.Trim());
            if (altCredentials != null)
                cmdRemovePolicyAdmin.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            pipelineAzman.Commands.Add(cmdRemovePolicyAdmin);
            using (MutexObj lockme = new MutexObj(mylock))
            {
                pipelineAzman.Invoke();
            }
        }

        /// <summary>
        /// This method removes a role assignment using a runspace
        /// that has already invoked the AzMan snapin
        /// </summary>
        public RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request)
        {
            using (Runspace myRunspace = GetRunspaceWithSnapinLoaded())
            {
                return RemoveSecurityRoleAssignment(request, myRunspace);
            }
        }

        /// <summary>
        /// Uses the same role routing as the add counterpart, with two extra rules. Removing the
        /// policy writer delegation is refused while IsUserInRole reports the account for the
        /// workflow admin role. Removing the workflow admin role also tries to drop its
        /// PolicySubmitter delegation.
        /// </summary>
        public void RemoveSecurityRoleAssignment2(string role, string scope, string account, Runspace myRunspace)
        {
            RemoveSecurityRoleAssignmentRequest request = new RemoveSecurityRoleAssignmentRequest(null, new GALRETIARoleAssignmentInfo());
            request.RoleAssignment.AccountName = account;
            request.RoleAssignment.RoleName = role;
            request.RoleAssignment.ScopeName = scope;
            if (myRunspace == null)
                myRunspace = GetRunspaceWithSnapinLoaded();

            if (role.Equals(Resources.PolicyReader_RoleName, StringComparison.OrdinalIgnoreCase))
            {
                RemoveSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType.PolicyReader, account, scope, myRunspace);
            }
            else if (role.Equals(Resources.PolicyWriter_RoleName, StringComparison.OrdinalIgnoreCase))
            {
                if (IsUserInRole(Resources.WorkflowAdmin_RoleName, account, scope, myRunspace))
                {
                    // Throws before anything is removed, so the store is left unchanged.
                    throw new System.NotSupportedException(string.Format(global::System.Globalization.CultureInfo.CurrentCulture, Resources.ERR_WorkflowAdminInheritedRights_Format, account));
                }
                RemoveSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType.PolicySubmitter, account, scope, myRunspace);
            }
            else if (role.Equals(Resources.WorkflowAdmin_RoleName, StringComparison.OrdinalIgnoreCase))
            {
                // The role assignment is removed first; if that throws, the delegation stays in
                // place.
                RemoveSecurityRoleAssignment(request, myRunspace);
                try
                {
                    RemoveSecurityDelegationAssignment(AzmanCmdlets.DelegationRoleType.PolicySubmitter, account, scope, myRunspace);
                }
                catch (Exception ex)
                {
                    // A failed delegation removal is only traced, so the admin role removal still
                    // counts as done for the caller.
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4237);
                }
            }
            else
                RemoveSecurityRoleAssignment(request, myRunspace);
        }

        /// <summary>
        /// Removes one role assignment, so RoleName and AccountName must be non-null. Any non-null
        /// ScopeName, even an empty one, is sent trimmed as the scope parameter.
        /// </summary>
        public RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request, Runspace myRunspace)
        {
            // The last-admin guard applies only to the store-level assignment, where the scope is
            // null, and it compares the role name case-sensitively.
            if (request.RoleAssignment.ScopeName == null)
            {
                if (request.RoleAssignment.RoleName.Equals(Resources.WorkflowAdmin_RoleName))
                {
                    GetSecurityRoleAssignmentsRequest sRARequest = new GetSecurityRoleAssignmentsRequest(request.WorkflowRuntime);
                    sRARequest.Role = Resources.WorkflowAdmin_RoleName;
                    // This overload opens and disposes its own runspace instead of using
                    // myRunspace. Only the role filter is set, so assignments at every scope are
                    // counted. Example: one workflow admin assignment gives Length 1, below 2, so
                    // the removal is refused; two give Length 2 and it proceeds.
                    GetSecurityRoleAssignmentsResponse sRAResponse = GetSecurityRoleAssignments(sRARequest);
                    if ((sRAResponse == null) || (sRAResponse.RoleAssignments == null) || (sRAResponse.RoleAssignments.Length < 2))
                    {
                        throw new System.NotSupportedException(Resources.ERR_CantRemoveLastWorkflowAdmin);
                    }
                }
            }
            GALRETIARoleAssignmentInfo[] ret = null;
            // next create a pipeline to execute the cmdlets
            Pipeline pipelineAzman = myRunspace.CreatePipeline();
            Command cmdRemoveRoleAssignment = new Command(EnglishOnly.Cmdlet_RemoveAzmanRoleAssignment);
            CommandParameter ConnectionString = new CommandParameter(EnglishOnly.Param_ConnectionString, azmanConnectionString);
            cmdRemoveRoleAssignment.Parameters.Add(ConnectionString);
            cmdRemoveRoleAssignment.Parameters.Add(EnglishOnly.Param_Role, request.RoleAssignment.RoleName.Trim());
            cmdRemoveRoleAssignment.Parameters.Add(EnglishOnly.Param_Account, request.RoleAssignment.AccountName.Trim());
            if (request.RoleAssignment.ScopeName != null)
                cmdRemoveRoleAssignment.Parameters.Add(EnglishOnly.Param_Scope, request.RoleAssignment.ScopeName.Trim());
            if (altCredentials != null)
                cmdRemoveRoleAssignment.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
            pipelineAzman.Commands.Add(cmdRemoveRoleAssignment);
            using (MutexObj lockme = new MutexObj(mylock))
            {
                pipelineAzman.Invoke();
            }
            RemoveSecurityRoleAssignmentResponse response = new RemoveSecurityRoleAssignmentResponse(ret);
            return response;
        }

        /// <summary>
        /// Returns true only when the access-check cmdlet's first result is 0. No output, a nonzero
        /// value, a non-int result or any exception gives false, and exceptions are traced, not
        /// thrown. A null scope leaves out the scope parameter, while an empty one is still sent.
        /// </summary>
        public bool IsUserInRole(string roleName, string account, string scope, Runspace myRunspace)
        {
            bool ret = false;
            try
            {
                Pipeline pipelineAzman = myRunspace.CreatePipeline();
                // The second argument, false, makes PowerShell treat the name as a command rather
                // than as script text.
                Command cmdAzmanAccessCheck = new Command(EnglishOnly.Cmdlet_GetAzmanAccessCheck, false);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Account, account);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Operation, 25);
                if (scope != null)
                    cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Scope, scope);
                if (altCredentials != null)
                    cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
                pipelineAzman.Commands.Add(cmdAzmanAccessCheck);
                Collection<PSObject> results;
                using (MutexObj lockme = new MutexObj(mylock))
                {
                    results = pipelineAzman.Invoke();
                    pipelineAzman = null;
                    if ((results != null) && (results.Count > 0))
                    {
                        // The cast unboxes an int; a result of any other type throws
                        // InvalidCastException, which the catch turns into false.
                        int checkResult = (int)results[0].BaseObject;

                        if (checkResult == 0)
                        {
                            ret = true;

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ret = false;
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4237);		
            }
            return ret;
        }
        #endregion Concrete methods to work with roles

        /// <summary>
        /// Use this overload if you have the WindowsIdentity of the calling client
        /// </summary>
        public int AccessCheck(WindowsIdentity identity, AzmanOpDefs opID, string scope)
        {
            // The runspace lives only for this check and is disposed after the result is returned.
            using (Runspace myRunspace = GetRunspaceWithSnapinLoaded())
            {
                return AccessCheck(identity, opID, scope, myRunspace);
            }
        }

        /// <summary>
        /// Use this overload if you have the WindowsIdentity of the calling client
        /// </summary>
        public int AccessCheck(WindowsIdentity identity, AzmanOpDefs opID, string scope, Runspace myRunspace)
        {
            // Returns the first integer the access-check cmdlet outputs, or -1 when it outputs
            // nothing; the integer is not interpreted here. In the express runtime the caller's
            // scope is ignored. Any failure, including a null identity or a non-int result, is
            // traced and rethrown as ApplicationException.
            int intOpID = (int)opID;

            try
            {
                string strUserAccount = identity.Name;
                Pipeline pipelineAzman = myRunspace.CreatePipeline();
                Command cmdAzmanAccessCheck = new Command(EnglishOnly.Cmdlet_GetAzmanAccessCheck, false);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
                // Both the WindowsIdentity and its Name go to the cmdlet; a null identity has
                // already thrown at identity.Name and is wrapped like any other failure.
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_WinIdentity, identity);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Account, strUserAccount);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Operation, intOpID);
                // in express runtime, we always run with no scope
                if (!IsExpressRuntime())
                    cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Scope, scope);

                if (altCredentials != null)
                    cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
                pipelineAzman.Commands.Add(cmdAzmanAccessCheck);

                using (MutexObj lockme = new MutexObj(mylock))
                {
                    Collection<PSObject> results = pipelineAzman.Invoke();
                    pipelineAzman = null;

                    if ((results != null) && (results.Count > 0))
                    {
                        int checkResult = (int)results[0].BaseObject;
                        // Returning from inside the using block disposes the MutexObj before the
                        // value reaches the caller.
                        return checkResult;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string error = Resources.ERR_AccessCheckFailed + ex.Message;
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4312);		
                // The original exception is kept as the inner exception, and the access-check
                // error resource is prefixed to its message.
                throw new ApplicationException(error, ex);
            }
            // Reached only when the cmdlet ran without producing any output.
            return (-1);
        }

        /// <summary>
        /// Use this overload if you have the currently impersonated identity SID. For example, if you
        /// are running as LocalSystem, this can be the impersonated client identity
        /// </summary>
        public int AccessCheck(string identity, AzmanOpDefs opID, string scope)
        {
            // The runspace lives only for this check and is disposed after the result is returned.
            using (Runspace myRunspace = GetRunspaceWithSnapinLoaded())
            {
                return AccessCheck(identity, opID, scope, myRunspace);
            }
        }

        /// <summary>
        /// Use this overload if you have the currently impersonated identity SID. For example, if you
        /// are running as LocalSystem, this can be the impersonated client identity
        /// </summary>
        public int AccessCheck(string identity, AzmanOpDefs opID, string scope, Runspace myRunspace)
        {
            // Same flow as the WindowsIdentity overload, except that the string goes out as the
            // SID parameter and no account is sent. The -1 fallback, the express-runtime scope
            // rule and the error wrapping are the same.
            int intOpID = (int)opID;

            try
            {
                Pipeline pipelineAzman = myRunspace.CreatePipeline();
                Command cmdAzmanAccessCheck = new Command(EnglishOnly.Cmdlet_GetAzmanAccessCheck, false);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_ConnectionString, azmanConnectionString);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Sid, identity);
                cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Operation, intOpID);
                // in express runtime, we always run with no scope 
                if (!IsExpressRuntime())
                    cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Scope, scope);

                if (altCredentials != null)
                    cmdAzmanAccessCheck.Parameters.Add(EnglishOnly.Param_Credential, altCredentials);
                pipelineAzman.Commands.Add(cmdAzmanAccessCheck);

                using (MutexObj lockme = new MutexObj(mylock))
                {
                    Collection<PSObject> results = pipelineAzman.Invoke();
                    pipelineAzman = null;

                    if ((results != null) && (results.Count > 0))
                    {
                        int checkResult = (int)results[0].BaseObject;
                        return checkResult;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string error = Resources.ERR_AccessCheckFailed + ex.Message;
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4312);		
                throw new ApplicationException(error, ex);
            }
            return (-1);
        }

    }
}
