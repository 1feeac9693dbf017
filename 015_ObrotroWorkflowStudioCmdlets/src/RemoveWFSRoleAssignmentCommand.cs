/*
 * Removes one role assignment for an account from each workflow runtime given. For each runtime,
 * bit value 2 of RuntimeFlags chooses the path. When the bit is set, the Azman role store is found
 * through Active Directory, optionally using SecurityADCredentials and DomainController, and
 * WFSAzmanHelper removes the assignment there. When the bit is clear, a
 * RemoveSecurityRoleAssignmentRequest is sent to the runtime's WCF service. Both paths build the
 * scope name from the Scope runtime's server and service names, or pass null when no scope is
 * given.
 */
using System;
using System.Management.Automation; // PowerShell namespace
using System.Management.Automation.Runspaces; // PowerShell namespace
using System.Security.Principal;
using System.ServiceModel;

using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.Security;


namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// <para type="synopsis">This cmdlet removes a security role from the specified Workflow Runtime.</para>
    /// <para type="description">This cmdlet removes the specified role from the specified account, either
    /// directly in the role store or by invoking the remote WCF operation to remove the security role,
    /// passing the role scope (if provided) to it.</para>
    /// <para type="link">Remove-WFSRoleAssignment</para>
    /// <para type="link">Get-WFSRoleAssignment</para>
    /// </summary>
    /// <seealso cref="Add-WFSRoleAssignemnt">Add-WFSRoleAssignemnt</seealso>
    /// <seealso cref="Get-WorkflowRuntime">Get-WorkflowRuntime</seealso>
    [Cmdlet(VerbsCommon.Remove, "WFSRoleAssignment")]
    public class RemoveWFSRoleAssignmentCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Backing fields for the parameters; Role and Account are mandatory, so they are bound
        /// before ProcessRecord runs.
        /// </summary>
        private GALRETIAWorkflowRuntime[] workflowRT;
        private string role;
        private string account;
        private GALRETIAWorkflowRuntime scope;
        private PSCredential securityADCredentials;
        private string domainController;


        /// <summary>
        /// Not mandatory, so leaving this parameter out reaches ProcessRecord with null and an
        /// error is written there; an explicit null or empty array is instead rejected at binding.
        /// </summary>
        [Parameter(Position = 0,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true),
         Alias("wfrt"),
         ValidateNotNullOrEmpty()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }


        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmpty()]
        public string Role
        {
            get { return role; }
            set { role = value; }
        }


        [Parameter(Position = 2, Mandatory = true)]
        [ValidateNotNullOrEmpty()]
        public string Account
        {
            get { return account; }
            set { account = value; }
        }


        /// <summary>
        /// Only this runtime's ServerName and ServiceName are used, to form the scope name.
        /// </summary>
        [Parameter()]
        public GALRETIAWorkflowRuntime Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        /// When set, its user name and password are passed to both Active Directory lookups and to
        /// WFSAzmanHelper; when not set, those calls are made without them.
        /// </summary>
        [Parameter(), Alias("cred")]
        public PSCredential SecurityADCredentials
        {
            get { return securityADCredentials; }
            set { securityADCredentials = value; }
        }

        /// <summary>
        /// Specifies the fully qualified address or IP address followed by port of the
        /// the Active Directory Domain Controller that contains the Azman database.
        /// <para type="description">
        /// Queried when invoking the new-workflowruntime, restart-runtime, stop-runtime,
        /// and start-runtime commands.
        /// </para>
        /// </summary>
        [Parameter(), ValidateNotNullOrEmpty(), Alias("dc")]
        public string DomainController
        {
            // Passed as given to GetDomainNC and as the second argument of GetAzmanRoleStore; it
            // is null when the parameter is not bound.
            get { return domainController; }
            set { domainController = value; }
        }

        /// <summary>
        /// BeginProcessing and EndProcessing share this tag, and both must use the same value for
        /// the activity to pair up.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETREMOVEWFSRULEASSIGNMENT);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETREMOVEWFSRULEASSIGNMENT);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // Only the omitted-parameter case reaches this branch. The error is non-terminating
            // and the method returns before any channel is built.
            if (WorkflowRuntime == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(),
                    Resources.ERR_PARAM_NORUNTIME_REMOVEWFSROLEASSMNT, ErrorCategory.InvalidArgument,
                    null));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // A single channel generator serves every runtime in the array.
            WCFChannelGenerator ClntsideChannelBldr = new WCFChannelGenerator();
            foreach (GALRETIAWorkflowRuntime wfRT in WorkflowRuntime)
            {
                // Only bit value 2 is tested, so other flag bits do not affect the path. For
                // example, flags 3 or 2 take the role-store path, and flags 1 or 0 take the WCF
                // path.
                if (((int)wfRT.RuntimeFlags & 2) != 0)
                {
                    string storageLocation = null;

                    // This local shadows the DomainController field. It holds what GetDomainNC
                    // returns and becomes the first argument of GetAzmanRoleStore, while the
                    // parameter value is passed as the second.
                    string domainController = null;
                    if (SecurityADCredentials != null)
                    {
                        domainController = ADHelper.GetDomainNC(DomainController, SecurityADCredentials.UserName, SecurityADCredentials.GetNetworkCredential().Password);
                    }
                    else
                    {
                        domainController = ADHelper.GetDomainNC(DomainController);
                    }

                    string[] roleStores;
                    if (SecurityADCredentials != null)
                    {
                        roleStores = ADHelper.GetAzmanRoleStore(domainController, DomainController, SecurityADCredentials.UserName, SecurityADCredentials.GetNetworkCredential().Password);
                    }
                    else
                    {
                        roleStores = ADHelper.GetAzmanRoleStore(domainController, DomainController, null, null);
                    }
                    // Only the first store returned is used. A null result leaves storageLocation
                    // null, so this runtime is skipped without an error.
                    if (roleStores != null)
                    {
                        storageLocation = roleStores[0];
                    }
                    if (storageLocation != null)
                    {
                        // The credential is assigned before Initialize so that it is already in
                        // place when the helper is set up with the store location.
                        WFSAzmanHelper helper = new WFSAzmanHelper();
                        if (SecurityADCredentials != null)
                        {
                            helper.Credential = SecurityADCredentials;
                        }
                        helper.Initialize(storageLocation);
                        // The scope name is ServerName, then EnglishOnly.UNDERSCORE, then
                        // ServiceName; null means no scope is passed to the helper.
                        string scopeName = null;
                        if (scope != null)
                        {
                            scopeName = scope.ServerName + EnglishOnly.UNDERSCORE + scope.ServiceName;
                        }
                        helper.RemoveSecurityRoleAssignment2(this.Role, scopeName, this.Account, null);
                    }
                }
                else
                {
                    // A null channel skips this runtime without writing an error.
                    IWCFWorkflowService WorkFlowServiceClientProxy = null;
                    WorkFlowServiceClientProxy = ClntsideChannelBldr.GetWorkflowServiceChannel(wfRT.ServerName, wfRT.ServiceName);
                    if (WorkFlowServiceClientProxy != null)
                    {
                        // The request carries the whole WorkflowRuntime array, which is assigned
                        // again through the property, rather than only the runtime being visited.
                        RemoveSecurityRoleAssignmentRequest request = new RemoveSecurityRoleAssignmentRequest(WorkflowRuntime, null);
                        request.RoleAssignment = new GALRETIARoleAssignmentInfo();
                        request.RoleAssignment.RoleName = this.Role;
                        request.RoleAssignment.AccountName = this.Account;
                        request.WorkflowRuntime = WorkflowRuntime;
                        // Built the same way as the role-store scope name, so both paths name a
                        // scope alike.
                        if (scope != null)
                        {
                            request.RoleAssignment.ScopeName = scope.ServerName + EnglishOnly.UNDERSCORE + scope.ServiceName;
                        }
                        else
                        {
                            request.RoleAssignment.ScopeName = null;
                        }
                        // The channel is closed only after this call returns.
                        WorkFlowServiceClientProxy.RemoveSecurityRoleAssignment(request);
                        ((ICommunicationObject)WorkFlowServiceClientProxy).Close();
                    }
                }
            }
            // Reached once every runtime has been visited, and pairs with the TraceEnter at the
            // top.
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// Helper method for tracing and logging. Currently no implementation.
        /// </summary>
        /// <param name="TaskName">Task name</param>
        /// <param name="RunResult">Run result code</param>
        /// <param name="LastError">Last error message</param>
        /// <param name="Notes">Additional notes</param>
        private void LogProgress(string TaskName,
                                int RunResult,
                            string LastError,
                            string Notes)
        {

        }

        #region IDisposable Members

        /// <summary>
        /// Nothing is held between records; channels are closed inside ProcessRecord.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion
    }
}
