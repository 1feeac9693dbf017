/*
 * Lists role assignments, either read straight from an authorization store found in Active
 * Directory or fetched from the service of each given workflow runtime. When no runtime is bound,
 * ProcessRecord gets the domain naming context and the role store location through ADHelper and
 * hands the first returned entry to GetRolesFromAD. When runtimes are bound, each one's
 * UsingADRoles flag chooses between that same directory path and a service call that can be
 * narrowed to the current Windows user and to a scope. The credential, domain controller and scope
 * parameters are shared by both paths.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    using System.Security.Principal;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.Security;
    using System.Management.Automation.Runspaces;
    
    /// <summary>
    /// Gets the role to user/group mapping for the given WorkflowRuntime
    /// 
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "WFSRoleAssignment")]
    public class GetWFSRoleAssignmentCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Backs WorkflowRuntime; when nothing is bound it stays null, and ProcessRecord takes the
        /// directory path instead of the per-runtime loop.
        /// </summary>
        private Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime[] workflowRT = null;
        /// <summary>
        /// Backs the CurrentUser switch. It is read only on the service path, where it puts the
        /// caller's Windows account name into the request.
        /// </summary>
        private bool currentUser;
        /// <summary>
        /// Optional runtime whose ServerName and ServiceName are joined with EnglishOnly.UNDERSCORE
        /// to form the scope name sent to the role store or the service. When it is null, a null
        /// scope name is passed on.
        /// </summary>
        private Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime scope = null;
        /// <summary>
        /// Optional credential. When set, its user name and its plain password from
        /// GetNetworkCredential go to every ADHelper lookup, and the credential itself goes to
        /// WFSAzmanHelper.
        /// </summary>
        private System.Management.Automation.PSCredential securityADCredentials;
        /// <summary>
        /// Domain controller for the ADHelper lookups. It can stay null, because
        /// ValidateNotNullOrEmpty only checks a value that is actually bound.
        /// </summary>
        private string domainController;

        /// <summary>
        /// Workflow runtime(s) to be queried
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 0, 
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true
            )]
        [Alias("wfrt")]
        public Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return this.workflowRT; }
            set { this.workflowRT = value; }
        }


        /// <summary>
        /// Is the filter applied on current user
        /// </summary>
        [Parameter]
        [Alias("cu")]
        public SwitchParameter CurrentUser
        {
            get { return this.currentUser; }
            set { this.currentUser = value; }
        }


        /// <summary>
        /// Scope
        /// </summary>
        [Parameter]
        public Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime Scope
        {
            get
            {
                return this.scope;
            }
            set
            {
                this.scope = value;
            }
        }

        /// <summary>
        /// The credential to be used when querying the role store.
        /// </summary>        
        [Alias("cred")]
        [Parameter]
        public System.Management.Automation.PSCredential SecurityADCredentials
        {
            get
            {
                return this.securityADCredentials;
            }
            set
            {
                this.securityADCredentials = value;
            }
        }

        /// <summary>
        /// Domain Controller to use for the query
        /// </summary>
        [Alias("dc")]
        [ValidateNotNullOrEmpty]
        [Parameter]
        public string DomainController
        {
            get { return this.domainController; }
            set { this.domainController = value; }
        }

        protected override void BeginProcessing()
        {
            // The trace source is initialized before the activity starts. EndProcessing stops the
            // activity under the same BEGINPROC trace point, so the two calls pair up.
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)TracePoints.CMDLETS_GETWFSROLEASSGMT_BEGINPROC);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)TracePoints.CMDLETS_GETWFSROLEASSGMT_BEGINPROC);
            base.EndProcessing();
        }


        /// <summary>
        /// Reads role assignments from the authorization store at connStr and writes them as
        /// GALRETIARoleAssignmentInfo objects. The credential must be set before Initialize to take
        /// effect for that call. Account and role filters are always null, so only the scope
        /// narrows the result.
        /// </summary>
        protected void GetRolesFromAD(string connStr)
        {
            WFSAzmanHelper helper = new WFSAzmanHelper();
            if (this.SecurityADCredentials != null)
            {
                helper.Credential = this.SecurityADCredentials;
            }
            helper.Initialize(connStr);

            string accountName = null;
            string scopeName = null;
            string roleName = null;

            if (this.scope != null)
            {
                scopeName = scope.ServerName + EnglishOnly.UNDERSCORE + scope.ServiceName;
            }
            else
            {
                scopeName = null;
            }

            AzmanRoleAssignmentInfo[] raArray = 
                helper.GetSecurityRoleAssignments2(accountName, scopeName, roleName, null);

            // A null array from GetSecurityRoleAssignments2 produces no output and no error.
            if (raArray != null)
            {
                // Each store entry is copied field by field into GALRETIARoleAssignmentInfo, so
                // the directory path and the service path emit the same object type.
                foreach (AzmanRoleAssignmentInfo ainfo in raArray)
                {
                    GALRETIARoleAssignmentInfo info = new GALRETIARoleAssignmentInfo();
                    info.AccountName = ainfo.AccountName;
                    info.AccountSid = ainfo.AccountSid;
                    info.AccountType = ainfo.AccountType;
                    info.RoleName = ainfo.RoleName;
                    info.ScopeName = ainfo.ScopeName;
                    this.WriteObject(info, true);
                }
            }

        }

        /// <summary>
        /// This method gets called once for each cmdlet in the pipeline.
        /// </summary>
        protected override void ProcessRecord()
        {

            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // Without a bound runtime, the role store is located through the directory in two
            // steps: first the domain naming context, then the store entry under it. Both steps
            // use the credential when one is given.
            if (this.WorkflowRuntime == null)
            {
                //get role store from active directory.
                string domainNC = null;
                if (this.SecurityADCredentials != null)
                {
                    domainNC = ADHelper.GetDomainNC(
                        this.DomainController,
                        this.SecurityADCredentials.UserName,
                        this.SecurityADCredentials.GetNetworkCredential().Password);
                }
                else
                {
                    domainNC = ADHelper.GetDomainNC(this.DomainController);
                }

                string[] raServerInfo;
                if (this.SecurityADCredentials != null)
                {
                    raServerInfo = ADHelper.GetAzmanRoleStore(
                        domainNC,
                        this.domainController,
                        this.SecurityADCredentials.UserName,
                        this.SecurityADCredentials.GetNetworkCredential().Password);
                }
                else
                {
                    raServerInfo = ADHelper.GetAzmanRoleStore(domainNC, this.domainController, null, null);
                }

                // When GetAzmanRoleStore returns null, nothing is written. Otherwise only element
                // 0 is used, as the store connection string.
                if (raServerInfo != null)
                {
                    GetRolesFromAD(raServerInfo[0]);
                }
                // Returns here so that the runtime loop below, which enumerates workflowRT, is
                // never reached with a null array.
                return;
            }


            // One generator serves every runtime in the loop, and each runtime gets its own
            // channel from it.
            Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WCFChannelGenerator WfdChannelGenerator = new WCFChannelGenerator();

            foreach (Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime wrt in workflowRT)
            {
                // The UsingADRoles flag decides per runtime whether roles come from the directory or
                // from the runtime service. The directory lookup does not depend on wrt, so every
                // flagged runtime repeats the same query and output.
                if ((wrt.RuntimeFlags & RuntimeFlags.UsingADRoles) != 0)
                {
                    string domainNC = null;
                    if (this.SecurityADCredentials != null)
                    {
                        domainNC = ADHelper.GetDomainNC(
                            this.DomainController,
                            this.SecurityADCredentials.UserName,
                            this.SecurityADCredentials.GetNetworkCredential().Password);

                    }
                    else
                    {
                        domainNC = ADHelper.GetDomainNC(this.DomainController);
                    }

                    string[] raServerInfo;
                    if (this.SecurityADCredentials != null)
                    {
                        raServerInfo = ADHelper.GetAzmanRoleStore(
                            domainNC,
                            this.DomainController,
                            this.SecurityADCredentials.UserName,
                            this.SecurityADCredentials.GetNetworkCredential().Password);
                    }
                    else
                    {
                        raServerInfo = ADHelper.GetAzmanRoleStore(domainNC, this.DomainController, null, null);
                    }

                    if (raServerInfo != null)
                    {
                        GetRolesFromAD(raServerInfo[0]);
                    }
                }
                else
                {
                    IWCFWorkflowService clientChannel = null;
                    // The channel is addressed by the runtime's ServerName and ServiceName. A null
                    // channel skips this runtime without writing an error.
                    clientChannel = WfdChannelGenerator.GetWorkflowServiceChannel(wrt.ServerName, wrt.ServiceName);
                    if (clientChannel != null)
                    {
                        // The request is built from the whole bound array and then narrowed to
                        // just wrt, so each service call asks only about its own runtime.
                        GetSecurityRoleAssignmentsRequest getTraceInfoRequest = new GetSecurityRoleAssignmentsRequest(workflowRT);
                        getTraceInfoRequest.WorkflowRuntime = new GALRETIAWorkflowRuntime[] { wrt };
                        if (this.CurrentUser.IsPresent)
                        {
                            WindowsIdentity ident = WindowsIdentity.GetCurrent();
                            if (ident != null)
                            {
                                getTraceInfoRequest.Account = ident.Name;
                                WriteVerbose(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.LOGGEDONUSER_GETWFSROLEASSGMNT + ident.Name);
                            }
                            else
                            {
                                // A missing identity writes a non-terminating error and returns,
                                // so later runtimes in the same record are not queried.
                                this.WriteError(
                                    new ErrorRecord(
                                    new System.ArgumentException(),
                                    Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.EXCEPTION_IDENTITY_GETWFSROLEASSGMNT,
                                    ErrorCategory.InvalidResult,
                                    null));
                                return;
                            }
                        }


                        if (this.scope != null)
                        {
                            getTraceInfoRequest.Scope = scope.ServerName + EnglishOnly.UNDERSCORE + scope.ServiceName;
                        }
                        else
                        {
                            getTraceInfoRequest.Scope = null;
                        }

                        GetSecurityRoleAssignmentsResponse roleAssignments =
                            clientChannel.GetSecurityRoleAssignments(getTraceInfoRequest);

                        // A null response, or a null RoleAssignments list, yields no output for
                        // this runtime.
                        if (roleAssignments != null && roleAssignments.RoleAssignments != null)
                        {
                            foreach (Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIARoleAssignmentInfo roleAssg in roleAssignments.RoleAssignments)
                            {
                                this.WriteObject(roleAssg, true);
                            }
                        }

                        // The channel is closed once its results are written, before the next
                        // runtime opens its own.
                        clientChannel.Close();
                    }
                }
            }


            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);

        }
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        public static string GetRuntimeADConnectionString(Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime rt)
        {
            WCFChannelGenerator cg = new WCFChannelGenerator();
            IWCFWorkflowService clientChannel = null;
            clientChannel = cg.GetWorkflowServiceChannel(rt.ServerName, rt.ServiceName);
            if (clientChannel != null)
            {
                GetRuntimeConfigInfoRequest runtimeConfigRequest = new GetRuntimeConfigInfoRequest();
                // The request carries a one-element runtime array that holds just rt.
                runtimeConfigRequest.WorkflowRuntime = new GALRETIAWorkflowRuntime[1];
                runtimeConfigRequest.WorkflowRuntime[0] = rt;

                GetRuntimeConfigInfoResponse runtimeConfigResponse = clientChannel.GetRuntimeConfigInfo(runtimeConfigRequest);

                string azmanStore = runtimeConfigResponse.RuntimeConfigInfo.SecurityRoleStore;
                if (azmanStore.Contains("://"))
                {
                    return azmanStore;
                }
            }
            return null;
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose resources here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
