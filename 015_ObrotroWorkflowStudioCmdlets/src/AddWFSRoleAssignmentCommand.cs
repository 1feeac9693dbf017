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
    /// <para type="synopsis">This command assigns a user or user group the rights of
    /// an administrator or user to the workflow runtime windows service.</para>
    /// <para type="description">This command assigns a user or user group the rights of
    /// an administrator or user to the workflow runtime windows service. This command impersonates
    /// a custom role defined and loaded via the load-wfsazmanpolicy command.  This command
    /// can be used to load a custom security policy, or initialize the security policy to default
    /// when no policy is already loaded or present in Active Directory.</para>
    /// <para type="link">Add-WFSRoleAssignment</para>
    /// </summary>
    /// <seealso cref="Get-WFSRoleAssignment">Get-WFSRoleAssignment</seealso>
    /// <seealso cref="Remove-WFSRoleAssignment">Remove-WFSRoleAssignment</seealso>
    /// <seealso cref="Get-WorkflowRuntime">Get-WorkflowRuntime</seealso>
    [Cmdlet(VerbsCommon.Add, "WFSRoleAssignment")]
    public class AddWFSRoleAssignmentCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// One Role, Account and optional Scope apply to every runtime in the array.
        /// </summary>
        private GALRETIAWorkflowRuntime[] workflowRT;
        private string role;
        private string account;
        private GALRETIAWorkflowRuntime scope;
        private PSCredential securityADCredentials;
        private string domainController;


        /// <summary>
        /// Mandatory here, so a missing value is prompted for instead of reaching the null check
        /// below.
        /// </summary>
        [Parameter(Position = 0,
            Mandatory = true,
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


        [Parameter()]
        public GALRETIAWorkflowRuntime Scope
        {
            get { return scope; }
            set { scope = value; }
        }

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
            get { return domainController; }
            set { domainController = value; }
        }


        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETADDWFSROLEASSIGNMENT);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETADDWFSROLEASSIGNMENT);
            base.EndProcessing();
        }



        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            if (WorkflowRuntime == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(),
                    Resources.ERR_PARAM_NORUNTIME_ADDROLE, ErrorCategory.InvalidArgument,
                    null));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            WCFChannelGenerator ClntsideChannelBldr = new WCFChannelGenerator();
            foreach (GALRETIAWorkflowRuntime wfRT in WorkflowRuntime)
            {
                // When bit value 2 of RuntimeFlags is set, the assignment is written straight to
                // the role store in Active Directory. Otherwise it goes through the runtime's WCF
                // service.
                if (((int)wfRT.RuntimeFlags & 2) != 0)
                {
                    string storageLocation = null;

                    // This local hides the field. It holds the domain naming context, while the
                    // DomainController parameter, which may be null, is passed on separately.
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
                    // Only the first store found is used. When no store is returned, nothing is
                    // changed for this runtime and no error is written.
                    if (roleStores != null)
                    {
                        storageLocation = roleStores[0];
                    }
                    if (storageLocation != null)
                    {
                        WFSAzmanHelper helper = new WFSAzmanHelper();
                        if (SecurityADCredentials != null)
                        {
                            // The credential must be set before Initialize, so the store is opened
                            // with it.
                            helper.Credential = SecurityADCredentials;
                        }
                        helper.Initialize(storageLocation);

                        string scopeName = null;
                        if (scope != null)
                        {
                            // For example, server "S1" and service "RT" give "S1", the separator
                            // constant, then "RT". A null scopeName makes an unscoped assignment.
                            scopeName = scope.ServerName + EnglishOnly.UNDERSCORE + scope.ServiceName;
                        }
                        helper.AddSecurityRoleAssignment2(this.Role, scopeName, this.Account, null);
                    }
                }
                else
                {
                    // When no channel can be built, this runtime is skipped without an error.
                    IWCFWorkflowService WorkFlowServiceClientProxy = null;
                    WorkFlowServiceClientProxy = ClntsideChannelBldr.GetWorkflowServiceChannel(wfRT.ServerName, wfRT.ServiceName);
                    if (WorkFlowServiceClientProxy != null)
                    {
                        AddSecurityRoleAssignmentRequest request = new AddSecurityRoleAssignmentRequest(WorkflowRuntime, null);
                        request.RoleAssignment = new GALRETIARoleAssignmentInfo();
                        request.RoleAssignment.RoleName = this.Role;
                        request.RoleAssignment.AccountName = this.Account;
                        // The whole WorkflowRuntime array is sent with each request, the same in
                        // every iteration.
                        request.WorkflowRuntime = WorkflowRuntime;

                        if (scope != null)
                        {
                            request.RoleAssignment.ScopeName = scope.ServerName + EnglishOnly.UNDERSCORE + scope.ServiceName;
                        }
                        else
                        {
                            // Without Scope, the runtime receives an explicit null scope name.
                            request.RoleAssignment.ScopeName = null;
                        }
                        WorkFlowServiceClientProxy.AddSecurityRoleAssignment(request);
                        ((ICommunicationObject)WorkFlowServiceClientProxy).Close();
                    }
                }
            }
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

        public void Dispose()
        {

        }

        #endregion
    }
}
