/*
 * Decides whether each incoming WCF call may run and manages the security-role store for a
 * workflow runtime. Initialize must run first: it picks Active Directory mode if a helper service
 * with the known name prefix is installed, otherwise it opens the local role store named in
 * appSettings, and it builds the scope name "<machine>_<instance>". CheckAccess maps the message's
 * action to an operation and asks either the AD helper service or the local helper whether the
 * caller's Windows identity may perform it in that scope. The role-management methods work only
 * with the local store, and classLock guards the connection string, the local helper and the AD
 * client.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Configuration;
using System.Security.Principal;
using System.ServiceProcess;

using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Services.Security
{
    /// <summary>
    /// The WCF host calls CheckAccess on this manager for each incoming message, and the returned
    /// boolean decides whether the operation runs. The same instance also serves the
    /// role-management calls and holds the state they share.
    /// </summary>
    public class InternalSecurityHelper : ServiceAuthorizationManager
    {
        // Info needed to do security checks (for runtime service)
        private string azmanConnectionString;
        /// <summary>
        /// Kept only to build scopeName in Initialize.
        /// </summary>
        private string serviceInstanceName;
        /// <summary>
        /// Built in Initialize as machine name, underscore and instance name, e.g. machine "WS01"
        /// and instance "Main" give "WS01_Main". It is the scope for every access check and
        /// replaces the runtime scope constant in role requests.
        /// </summary>
        private string scopeName;
        /// <summary>
        /// IsExpressRuntime treats a value of -1 as an express runtime.
        /// </summary>
        private int serviceID;

        // The security roles are stored in AD
        private bool useADHelperService;

        // Used to do security roles checks in Azman
        // Applies to "store based" security roles 
        private Runspace accessCheckerRunspace;
        /// <summary>
        /// Null in AD mode. Every role-management call and the local access check dereference it,
        /// so in local mode Initialize must have created it.
        /// </summary>
        private WFSAzmanHelper localAzmanHelper;

        // Used only if AD Security is used.
        private SecurityHelperServiceClient aDHelperClient = null;

        /// <summary>
        /// Held while reading or changing the store and while the AD client is created or retried.
        /// As a result, AD access checks run one at a time.
        /// </summary>
        private object classLock = new object();

        public bool UsingADSecurityRoles { get { return useADHelperService; } }

        public InternalSecurityHelper()
        {}

        /// <summary>
        /// Must be called before CheckAccess or any role method. Failures are traced and not
        /// thrown, so fields set after the failing step keep their previous values.
        /// </summary>
        public void Initialize(string instanceName, int serviceID)
        {
            try
            {
                // Runs outside the lock because it only enumerates installed Windows services.
                useADHelperService = ADHelperServiceInstalled();

                lock (classLock)
                {
                    // Creates the PowerShell runspace. Its failures are traced inside and do not
                    // stop the rest of Initialize.
                    InitializeAccessChecker();

                    azmanConnectionString = ConfigurationManager.AppSettings.Get("AzmanRoleStoreName");
                    // Environment variables are expanded only for a non-empty value. A null
                    // setting stays null and is passed on as is.
                    if ((azmanConnectionString != null) && (azmanConnectionString.Length > 0))
                    {
                        azmanConnectionString = Helpers.Helpers.ExpandEnvironmentVariables(azmanConnectionString);
                    }

                    Helpers.TraceHelper.TraceInformation(Helpers.SourceNameConstants.RUNTIME, 5097, azmanConnectionString);
                    this.serviceInstanceName = instanceName;
                    this.serviceID = serviceID;

                    scopeName = Environment.MachineName + "_" + serviceInstanceName;

                    // Only local mode opens the store and checks the runtime scope there. AD mode
                    // leaves the local helper null.
                    if (!useADHelperService)
                    {
                        localAzmanHelper = new WFSAzmanHelper();

                        // Set the store and scope
                        localAzmanHelper.Initialize(azmanConnectionString);
                        localAzmanHelper.VerifyThatScopeExists(scopeName);
                    }
                    else
                        localAzmanHelper = null;      
                }
            }
            catch (Exception ex)
            {
                // Any failure here is only traced, so the caller cannot tell that initialization
                // is incomplete.
                Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4314);
            }
        }
     
        /// <summary>
        /// Returns the cached client only while it is Opened. Any other state, or a null left after
        /// a failed call, leads to a newly created and opened client. AccessCheck calls this while
        /// holding classLock.
        /// </summary>
        protected SecurityHelperServiceClient GetADHelperClient()
        {
            if ((aDHelperClient != null) && (aDHelperClient.State == CommunicationState.Opened))
                return aDHelperClient;

            aDHelperClient = new SecurityHelperServiceClient();
            aDHelperClient.Open();

            return aDHelperClient;
        }

        /// <summary>
        /// Either condition alone is enough: an interactive process or a serviceID of -1 both count
        /// as express.
        /// </summary>
        protected bool IsExpressRuntime()
        {
            bool isExpress = false;

            if (Environment.UserInteractive)
                isExpress = true;

            if (serviceID == -1)
                isExpress = true;

            return isExpress;
        }

        /// <summary>
        /// The name match is a case-insensitive prefix test, and the loop stops at the first match.
        /// A service that is installed but stopped still counts.
        /// </summary>
        private bool ADHelperServiceInstalled()
        {
            //check if there is a service that starts with the prefix ObrotroWorkflowADRoleService_
            bool isInstalled = false;

            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (service.ServiceName.StartsWith(EnglishOnly.WFS_ADROLESERVICE_NAME_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    isInstalled = true;
                    break;
                }
            }
            return isInstalled;
        }

        /**
         * For manipulating job roles
         */
        public string SecurityRoleStore
        {
            // Reads under the lock so that a concurrent setter is never seen half way through.
            get 
            {
                lock (classLock)
                {
                    return azmanConnectionString;
                }                
            }
            // Applies the new store to the local helper and checks the scope before writing the
            // value to the executable's config file. If that step fails, the field is restored and
            // the exception is rethrown. The outer catch then traces it again, so the setter never
            // throws to its caller.
            set 
            {
                try
                {
                    lock (classLock)
                    {
                        string oldAzmanConnectionString = azmanConnectionString;
                        azmanConnectionString = value;

                        try
                        {
                            localAzmanHelper.SecurityRoleStore = azmanConnectionString;
                            localAzmanHelper.VerifyThatScopeExists(scopeName);
                        }
                        catch (Exception ex)
                        {
                            Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4308, value);
                            // Restores the cached string so it does not keep a value the store
                            // just rejected.
                            azmanConnectionString = oldAzmanConnectionString;
                            throw ex;
                        }

                        // Runtime running as a service under system account can write to the config file
                        WindowsImpersonationContext impersonatedUser = OperationContext.Current.ServiceSecurityContext.WindowsIdentity.Impersonate();
                        // The finally block undoes the impersonation even if opening or saving the
                        // config file fails.
                        try
                        {
                            // The service can update the configuration file
                            Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                            // Replace the current value with the new value
                            AppSettingsSection section = (AppSettingsSection) configFile.GetSection("appSettings");
                            // Removing the key first makes Add write a single value rather than
                            // append to an existing entry.
                            section.Settings.Remove("AzmanRoleStoreName");
                            section.Settings.Add("AzmanRoleStoreName", azmanConnectionString);
                            configFile.Save();
                        }
                        finally
                        {
                            impersonatedUser.Undo();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4308, value);
                }
            }
        }

      
        /// <summary>
        /// Works only with the local store. AD mode throws NotSupportedException.
        /// </summary>
        public GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request)
        {
            if (useADHelperService)
                throw new NotSupportedException();

            return localAzmanHelper.GetSecurityRoles(request);
        }

        public GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request)
        {
            // r refers to the same object as request, so rewriting the scope also changes the
            // caller's request. The rewrite happens before the AD-mode check.
            GetSecurityRoleAssignmentsRequest r = request;
            // Put the correct scope name in, if the user requests the default runtime scope
            if (r != null && r.Scope != null && r.Scope.Length > 0 && r.Scope.Equals(EnglishOnly.SCOPE_Runtime, StringComparison.OrdinalIgnoreCase))
                r.Scope = scopeName;

            if (useADHelperService)
                throw new NotSupportedException();

            return localAzmanHelper.GetSecurityRoleAssignments(r);
        }

        /// <summary>
        /// Passing request below is the same as passing r, because both refer to the object whose
        /// scope was just rewritten.
        /// </summary>
        public AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request)
        {
            AddSecurityRoleAssignmentRequest r = request;
            // Put the correct scope name in, if the user requests the default runtime scope
            if (r != null && r.RoleAssignment != null && r.RoleAssignment.ScopeName != null && r.RoleAssignment.ScopeName.Equals(EnglishOnly.SCOPE_Runtime, StringComparison.OrdinalIgnoreCase))
                r.RoleAssignment.ScopeName = scopeName;

            if (useADHelperService)
                throw new NotSupportedException();

            return localAzmanHelper.AddSecurityRoleAssignment(request);
        }

        /// <summary>
        /// Same scope substitution as in AddSecurityRoleAssignment, applied to the caller's object
        /// before delegating.
        /// </summary>
        public RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request)
        {
            RemoveSecurityRoleAssignmentRequest r = request;
            // Put the correct scope name in, if the user requests the default runtime scope
            if (r != null && r.RoleAssignment != null && r.RoleAssignment.ScopeName != null && r.RoleAssignment.ScopeName.Equals(EnglishOnly.SCOPE_Runtime, StringComparison.OrdinalIgnoreCase))
                r.RoleAssignment.ScopeName = scopeName;

            if (useADHelperService)
                throw new NotSupportedException();

            return localAzmanHelper.RemoveSecurityRoleAssignment(request);
        }


        /* AccessCheck */ 
        public void InitializeAccessChecker()
        {
            // Each call replaces accessCheckerRunspace with a new runspace.
            Initialize();
        }
 
        /// <summary>
        /// On failure the previous runspace, or null, stays in place, and the error is only traced.
        /// </summary>
        private void Initialize()
        {
            try
            {
                accessCheckerRunspace = GetRunspaceWithSnapinLoaded();
            }
            catch (Exception ex)
            {
                Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4314);
            }
        }

        /// <summary>
        /// Takes the last path segment of the message's To address. For example, "/WFS/Runtime/" is
        /// trimmed to "/WFS/Runtime", which yields "Runtime" and the result "WS01_Runtime" on
        /// machine WS01.
        /// </summary>
        protected string GetServiceNameFromContext(OperationContext operationContext)
        {
            string serviceParameter = "";
            serviceParameter = operationContext.IncomingMessageHeaders.To.AbsolutePath;
            serviceParameter = serviceParameter.TrimEnd('/');
            int lastIndexOfFrontSlash = serviceParameter.LastIndexOf('/');
            serviceParameter = serviceParameter.Substring(lastIndexOfFrontSlash + 1);

            string resourceOrScopeName = Environment.MachineName + "_" + serviceParameter;

            return resourceOrScopeName;
        }

        /// <summary>
        /// Grants access only when the caller's account SID equals the SID of the account running
        /// this process.
        /// </summary>
        protected bool DoLocalAccessCheck(OperationContext operationContext)
        {
            bool hasAccess = false;
            WindowsIdentity incomingIdentity = operationContext.ServiceSecurityContext.WindowsIdentity;
            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();

            if (currentIdentity.User.Equals(incomingIdentity.User))
                hasAccess = true;

            return hasAccess;
        }
        /// <summary>
        /// Returns an opened runspace with the snap-in added. If Add-PSSnapIn fails, Invoke throws
        /// before return, and Initialize traces the exception.
        /// </summary>
        protected Runspace GetRunspaceWithSnapinLoaded()
        {
            Runspace runspace = RunspaceFactory.CreateRunspace();
            runspace.Open();

            Pipeline cmdPipeline = runspace.CreatePipeline();
            Command azmanCmd = new Command("Add-PSSnapIn");
            azmanCmd.Parameters.Add("name", "Obrotro.WorkflowStudio.Azman");
            cmdPipeline.Commands.Add(azmanCmd);
            cmdPipeline.Invoke();

            return runspace;
        }

        /**
         * For security checks (AccessCheck)
         */
        public override bool CheckAccess(OperationContext operationContext)
        {
            //First we create a new AccessCheckContext that will be
            //used by the underlying authorization framework
            string action = operationContext.IncomingMessageHeaders.Action;

            //Get the requested operation
            AzmanOpDefs opID = GetOperationIdFromHeader(action);

            // Every operation is checked against the single runtime scope built in Initialize,
            // using the caller's Windows identity.
            return AccessCheck(operationContext.ServiceSecurityContext.WindowsIdentity, opID, scopeName);
        }


        /// <summary>
        /// Only the text after the last '/' counts. For example, ".../IService/StartWorkflow" gives
        /// "StartWorkflow". Some names share one operation: the chunked calls PassMoreAssembly and
        /// PassLastPartOfAssembly are checked as StartWorkflow, and the deploy sequence is checked
        /// as DeployWorkflow.
        /// </summary>
        private AzmanOpDefs GetOperationIdFromHeader(string header)
        {
            //<UrlHttpToken>/<Version>/<Namespace?>/<ServiceContractName?>/<OperationName>
            AzmanOpDefs opdef = default(AzmanOpDefs);

            string[] tokens = header.Split('/');
            string operationName = tokens[tokens.Length - 1];

            switch (operationName)
            {
                case "SubscribeForEvents": opdef = AzmanOpDefs.SubscribeForEvents; break;
                case "UnsubscribeForEvents": opdef = AzmanOpDefs.SubscribeForEvents; break;
                case "GetWorkflowRuntime": opdef = AzmanOpDefs.GetWorkflowRuntime; break;
                case "StartWorkflow": opdef = AzmanOpDefs.StartWorkflow; break;
                case "PassMoreAssembly": opdef = AzmanOpDefs.StartWorkflow; break;
                case "PassLastPartOfAssembly": opdef = AzmanOpDefs.StartWorkflow; break;
                case "StopWorkflow": opdef = AzmanOpDefs.StopWorkflow; break;
                case "SuspendWorkflow": opdef = AzmanOpDefs.SuspendWorkflow; break;
                case "ResumeWorkflow": opdef = AzmanOpDefs.ResumeWorkflow; break;
                case "GetWorkflow": opdef = AzmanOpDefs.GetWorkflow; break;
                case "GetNextWorkflows": opdef = AzmanOpDefs.GetWorkflow; break;
                case "GetSecurityRoles": opdef = AzmanOpDefs.GetSecurityRoles; break;
                case "GetSecurityRoleAssignments": opdef = AzmanOpDefs.GetSecurityRoleAssignments; break;
                case "AddSecurityRoleAssignment": opdef = AzmanOpDefs.AddSecurityRoleAssignment; break;
                case "RemoveSecurityRoleAssignment": opdef = AzmanOpDefs.RemoveSecurityRoleAssignment; break;
                case "DeployWorkflowBegin": opdef = AzmanOpDefs.DeployWorkflow; break;
                case "PassMoreBytes": opdef = AzmanOpDefs.DeployWorkflow; break;
                case "GetMissingRefAssemblies": opdef = AzmanOpDefs.DeployWorkflow; break;
                case "DeployWorkflowEnd": opdef = AzmanOpDefs.DeployWorkflow; break;
                case "GetWorkflowDeploymentHistory": opdef = AzmanOpDefs.GetDeploymentHistory; break;
                case "GetNextWorkflowDeploymentHistories": opdef = AzmanOpDefs.GetDeploymentHistory; break;
                case "GetDeployedWorkflow": opdef = AzmanOpDefs.GetDeployedWorkflow; break;
                case "GetNextDeployedWorkflows": opdef = AzmanOpDefs.GetDeployedWorkflow; break;
                case "ScheduleWorkflow": opdef = AzmanOpDefs.ScheduleWorkflow; break;
                case "GetRuntimeConfigInfo": opdef = AzmanOpDefs.GetRuntimeConfigInfo; break;
                case "SetRuntimeConfigInfo": opdef = AzmanOpDefs.SetRuntimeConfigInfo; break;
                case "UndeployWorkflow": opdef = AzmanOpDefs.RemoveWorkflow; break;
                case "RemoveWorkflowSchedule": opdef = AzmanOpDefs.RemoveScheduledWorkflow; break;
                case "EnableWorkflowSchedule": opdef = AzmanOpDefs.EnableWorkflowSchedule; break;
                case "RunScheduledWorkflow": opdef = AzmanOpDefs.RunScheduledWorkflow; break;
                case "UpdateRuntimeLogging": opdef = AzmanOpDefs.UpdateRuntimeLogging; break;
                case "GetDataset": opdef = AzmanOpDefs.GetDataset; break;
                case "GetMoreOfDataset": opdef = AzmanOpDefs.GetDataset; break;
                case "GetRunningWorkflowCount": opdef = AzmanOpDefs.GetRunningWorkflowCount; break;
                case "CleanUpRuntime": opdef = AzmanOpDefs.CleanUpRuntime; break;
            }

            // An unmatched name is traced and returned as the enum's default value, so it is
            // checked as that value.
            if (opdef == default(AzmanOpDefs))
                Helpers.TraceHelper.TraceError(Helpers.SourceNameConstants.RUNTIME, 4311, operationName);

            return opdef;
        }
  
        /// <summary>
        /// Returns the answer of the AD helper service or the local store. Any exception is traced
        /// and rethrown as an ApplicationException to CheckAccess.
        /// </summary>
        private bool AccessCheck(WindowsIdentity identity, AzmanOpDefs opID, string scope)
        {
            bool isAllowed = false;

            try
            {
                GALRETIAAccessCheckRequest request = new GALRETIAAccessCheckRequest();
                request.opID = opID;
                // An identity without a user SID leaves windowsIdentity unset in the request.
                if (identity.User != null)
                    request.windowsIdentity = identity.User.Value;
                request.scope = scope;

                GALRETIAAccessCheckResponse response = null;

                if (useADHelperService)
                {
                    lock (classLock)
                    {
                        // Up to three attempts. After each failure the client is dropped, so the
                        // next attempt builds a new one. If all three fail, response stays null
                        // and access is denied.
                        int retries = 3;
                        do
                        {
                            try
                            {
                                response = GetADHelperClient().AccessCheck(request);
                                break;
                            }
                            catch (System.Exception ex)
                            {
                                Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Warning, ex, 4809);
                                // Setting the field to null makes GetADHelperClient create and
                                // open a new client.
                                aDHelperClient = null;
                            }
                        } while (--retries > 0);
                    }

                    // A null response here means every attempt failed.
                    if (response != null)
                        return response.Allowed;
                    else
                    {
                        Helpers.TraceHelper.TraceError(Helpers.SourceNameConstants.RUNTIME, 4810);
                        return false;
                    }
                }

                // A status of 0 allows the call, and any other status denies it.
                int status = localAzmanHelper.AccessCheck(identity, opID, scope);
                isAllowed = (status == 0) ? true : false;
            }
            catch (Exception ex)
            {
                // Any failure in building the request or checking access ends here and reaches
                // CheckAccess's caller as an exception rather than a false result.
                string message = "Failed WFSAuthorizationManager::AccessCheck failed. " + ex.Message;
                Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 4312);
                
                ApplicationException appException = new ApplicationException(message, ex);
                throw appException;
            }

            return isAllowed;
        }
    }
}
