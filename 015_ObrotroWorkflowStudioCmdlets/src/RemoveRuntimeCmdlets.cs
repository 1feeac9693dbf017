/*
 * Removes an installed workflow runtime service or AD role service from the local machine, acting
 * only for a user in the local Administrators role. Both cmdlets accept either a service object or
 * a service name. They locate the service binary in the folder of the executing assembly, delete
 * its install state file and run the managed installer with uninstall-style arguments. Removing a
 * runtime first asks it to clean up over WCF, then re-applies file ACLs on the role store and
 * event log files for the services that remain. Removing a role service instead restarts the
 * running runtimes.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    #region General Namespaces
    using System.Management.Automation;
    using System.ServiceModel;
    using System;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Services.Clients;
    using System.Diagnostics;
    using Obrotro.WorkflowStudio;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Security.Principal;
    using System.IO;
    using Obrotro.WorkflowStudio.Helpers;
    #endregion

    /// <summary>
    /// Remove a workflow runtime 
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "WorkflowRuntime")]
    public class RemoveWorkflowRuntimeCommand : PSCmdlet, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Either field identifies the service to remove; ProcessRecord requires at least one of
        /// them.
        /// </summary>
        private string serviceName;
        private GALRETIAWorkflowRuntime runtime;
        #endregion //Private Fields


        #region Input Parameters

        /// <summary>
        /// [OPTIONAL] The name of the runtime service to remove, needed if no runtime is passed
        /// </summary>
        [Parameter(Mandatory = false)]
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        /// <summary>
        /// [OPTIONAL] The workflow runtime to remove
        /// </summary>
        [Parameter(Mandatory = false)]
        public GALRETIAWorkflowRuntime Runtime
        {
            get { return runtime; }
            set { runtime = value; }
        }

        #endregion //Input Parameters
        #region Start/End Processing

        /// <summary>
        /// Opens the trace activity that EndProcessing stops with the same id.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(Obrotro.WorkflowStudio.Helpers.LogNameConstants.CmdletLogFile, Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1585);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1585);
            base.EndProcessing();
        }

        #endregion //Start/End Processing
        #region Process Record

        protected override void ProcessRecord()
        {
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
            // The role check runs before any argument check, so a non-administrator gets a
            // terminating PermissionDenied error whatever is passed.
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            WindowsPrincipal p = new WindowsPrincipal(id);
            if (!p.IsInRole(WindowsBuiltInRole.Administrator))
            {
                ThrowTerminatingError(new ErrorRecord(new Exception(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.EXCEPTION_MSG_MUST_BE_ADMIN), Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.EXCEPTION_ERRORID_MUST_BE_ADMIN, ErrorCategory.PermissionDenied, null));
            }

            // At least one identifier is required. Throwing here, rather than writing an error,
            // ends the command.
            if (Runtime == null && ServiceName == null)
            {
                throw new ArgumentNullException(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.ERR_PARAM_NORUNTIME_REMOVEWFRUNTIME);
            }

            // ServiceName wins over Runtime.ServiceName for the cleanup channel when both are
            // given. The installer arguments below use Runtime.ServiceName whenever Runtime is
            // set.
            string thesvc = ServiceName;
            if (thesvc == null)
            {
                thesvc = Runtime.ServiceName;
            }

            System.String serverName = null;
            // With only ServiceName supplied, serverName stays null and is passed to the channel
            // generator as null.
            if (Runtime != null) { serverName = Runtime.ServerName; }

            // get the path to the workflow runtime executable
            String workflowRuntimeDllName = Assembly.GetExecutingAssembly().Location;
            // Cuts the assembly path at its last backslash to get its folder. The file name
            // constants are appended to it with no separator added.
            int index = workflowRuntimeDllName.LastIndexOf('\\');
            String folder = workflowRuntimeDllName.Substring(0, index);
            workflowRuntimeDllName = folder + EnglishOnly.WFRT_FileName;
            String installState = folder + EnglishOnly.WFRT_InstallState_FileName;

            // first try to clean up the runtime
            Services.Clients.ChannelGenerator.WCFChannelGenerator gen = new Services.Clients.ChannelGenerator.WCFChannelGenerator();
            IWCFWorkflowService chn = null;
            // Cleanup is best effort: a null channel skips it, and any exception from
            // CleanUpRuntime or Close is swallowed so the uninstall still goes ahead.
            chn = gen.GetWorkflowServiceChannel(serverName, thesvc);
            if (chn != null)
            {
                try
                {
                    chn.CleanUpRuntime();
                    ((ICommunicationObject)chn).Close();
                }
                catch { }
            }

            // delete install state file
            try
            {
                // File.Delete does not throw for an absent file; any other failure only writes a
                // warning, and the uninstall continues.
                System.IO.File.Delete(installState);
            }
            catch
            {
                WriteWarning(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.WARNING_NODELETE_INSTALLSTATE);
            }

            string[] args;
            string svcNameStr;
            // Both branches below build the same four installer arguments, differing only in which
            // service name is formatted into svcNameStr.
            string whenTurnLoggingOn = EnglishOnly.NewWFRT_NoLogging_Option;

            if (Runtime != null)
            {
                svcNameStr = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                    EnglishOnly.RemoveWFRT_Service_Format, Runtime.ServiceName);

                args = new string[] { 
                    EnglishOnly.NewWFRT_SlashU_Option, 
                    whenTurnLoggingOn,
                    svcNameStr,
                    workflowRuntimeDllName };
            }
            else
            {
                svcNameStr = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                    EnglishOnly.RemoveWFRT_Service_Format, ServiceName);

                args = new string[] { 
                    EnglishOnly.NewWFRT_SlashU_Option, 
                    whenTurnLoggingOn,
                    svcNameStr,
                    workflowRuntimeDllName };
            }

            // Authorize what gets sent to the InstallHelper to uninstall the service
            AzmanCmdlets.AzManPowerShellHelper.AuthorizeOperationsToInstallAndRegisterRuntimeService();

            // InstallHelper runs the installers in the given assembly in this process, with these
            // command-line style arguments. Any exception it throws ends the method before the ACL
            // step below.
            System.Configuration.Install.ManagedInstallerClass.InstallHelper(args);

            // give the remaining runtimes and role services access to the azman and event log stores again
            GALRETIAWorkflowRuntime[] wfRuntime = GetWorkflowRuntimeCommand.GetInstalledRuntimes();
            // The shared files are re-ACLed only while at least one runtime remains installed.
            // After the last runtime is removed, they are left as they are.
            if ((wfRuntime != null) && (wfRuntime.Length > 0))
            {
                SecurityIdentifier sidLocalSystem = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                SecurityIdentifier sidAdmins = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                String azmanStore = Obrotro.WorkflowStudio.Helpers.InstallHelpers.GetAzmanRoleStoreFilename(workflowRuntimeDllName);
                string eventlogfile = null;
                string eventlogidxfile = null;
                Obrotro.WorkflowStudio.Helpers.InstallHelpers.GetWFDataSetFiles(workflowRuntimeDllName, out eventlogfile, out eventlogidxfile);

                List<IdentityReference> identities = new List<IdentityReference>();
                foreach (GALRETIAWorkflowRuntime aWFRT in wfRuntime)
                {
                    // Runtimes running as LocalSystem are skipped here because the LocalSystem SID
                    // is added once after the loop.
                    if (!aWFRT.ServiceUsername.Equals(EnglishOnly.LOCALSYSTEM, StringComparison.OrdinalIgnoreCase))
                    {
                        String serviceUsername = aWFRT.ServiceUsername;
                        // A name beginning with DOT_CHAR followed by SUBFOLDER_CHAR has those two
                        // characters replaced by the machine name and SUBFOLDER_CHAR before it
                        // becomes an NTAccount.
                        if (serviceUsername.StartsWith(String.Concat(EnglishOnly.DOT_CHAR, EnglishOnly.SUBFOLDER_CHAR), StringComparison.Ordinal))
                        {
                            serviceUsername = System.Environment.MachineName + EnglishOnly.SUBFOLDER_CHAR + serviceUsername.Substring(2);
                        }
                        NTAccount acc = new NTAccount(serviceUsername);
                        identities.Add(acc);
                    }
                }

                // add LocalSystem, Admins
                identities.Add(sidLocalSystem);
                identities.Add(sidAdmins);

                // add ADRoleService(s)
                CTXADRoleService[] adRoleServices = GetADRoleServiceCommand.GetInstalledRuntimes();
                // For an AccountName of the form domain\name, the first segment becomes the domain
                // and the second the account. A name without a separator is used as it is.
                foreach (CTXADRoleService ars in adRoleServices)
                {
                    string[] ntread = ars.AccountName.Split('\\');
                    NTAccount ntacc = ntread.Length > 1 ? new NTAccount(ntread[0].ToString(), ntread[1].ToString()) : new NTAccount(ars.AccountName);
                    identities.Add(ntacc);
                }

                // ReAclFile gets the full list: each remaining runtime account, LocalSystem,
                // Administrators and each role service account. A null path from the helpers skips
                // that file.
                if (azmanStore != null)
                {
                    InstallHelpers.ReAclFile(azmanStore, identities);
                }
                if (eventlogfile != null)
                {
                    InstallHelpers.ReAclFile(eventlogfile, identities);
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
        }

        #region Internal Implementation

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        #endregion // Internal Implementation

        #endregion //Process Record
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion //IDisposable Members
    }

    /// <summary>
    /// Remove a AD role service 
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "ADRoleService")]
    public class RemoveADRoleServiceCommand : System.Management.Automation.PSCmdlet, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Either field identifies the role service; RoleService can also bind from the pipeline or
        /// as the first positional argument.
        /// </summary>
        private string serviceName;
        private CTXADRoleService roleService;
        #endregion //Private Fields


        #region Input Parameters

        /// <summary>
        /// [OPTIONAL] The name of the role service to remove, needed if no role service is passed
        /// </summary>
        [Parameter(Mandatory = false)]
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        /// <summary>
        /// [OPTIONAL] The role service to remove
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, Mandatory = false)]
        public CTXADRoleService RoleService
        {
            get { return roleService; }
            set { roleService = value; }
        }

        #endregion //Input Parameters
        #region Start/End Processing

        /// <summary>
        /// Opens the trace activity that EndProcessing stops with the same id.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(Obrotro.WorkflowStudio.Helpers.LogNameConstants.CmdletLogFile, Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1587);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1587);
            base.EndProcessing();
        }

        #endregion //Start/End Processing
        #region Process Record

        protected override void ProcessRecord()
        {
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            WindowsPrincipal p = new WindowsPrincipal(id);
            // Same administrator gate as runtime removal: a terminating PermissionDenied error
            // before any other work.
            if (!p.IsInRole(WindowsBuiltInRole.Administrator))
            {
                ThrowTerminatingError(new ErrorRecord(new Exception(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.EXCEPTION_MSG_MUST_BE_ADMIN), Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.EXCEPTION_ERRORID_MUST_BE_ADMIN, ErrorCategory.PermissionDenied, null));
            }

            // At least one identifier is required; throwing here ends the command.
            if (RoleService == null && ServiceName == null)
            {
                throw new ArgumentNullException(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.ERR_PARAM_NOROLESVC_REMOVEADRoleService);
            }

            string thesvc = ServiceName;
            if (thesvc == null)
            {
                thesvc = RoleService.ServiceName;
            }

            // get the path to the ADRoleService executable
            String fileName = Assembly.GetExecutingAssembly().Location;
            // No WCF cleanup happens for a role service; the install state file is deleted and the
            // service is uninstalled straight away.
            int index = fileName.LastIndexOf('\\');
            String folder = fileName.Substring(0, index);
            fileName = folder + EnglishOnly.ADRoleService_FileName;
            String installState = folder + EnglishOnly.ADRoleService_InstallState_Filename;

            // delete install state file
            try
            {
                System.IO.File.Delete(installState);
            }
            catch
            {
                WriteWarning(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.WARNING_NODELETE_INSTALLSTATE);
            }

            string[] args; // arguments needed by the InstallHelper
            string svcNameStr;
            string whenTurnLoggingOn = EnglishOnly.NewWFRT_NoLogging_Option;

            // RoleService.ServiceName takes precedence over ServiceName when both are given.
            if (RoleService != null)
            {
                svcNameStr = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                    EnglishOnly.RemoveWFRT_Service_Format, RoleService.ServiceName);

                args = new string[] { 
                    EnglishOnly.NewWFRT_SlashU_Option, 
                    whenTurnLoggingOn,
                    svcNameStr,
                    fileName };
            }
            else
            {
                svcNameStr = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                    EnglishOnly.RemoveWFRT_Service_Format, ServiceName);

                args = new string[] { 
                    EnglishOnly.NewWFRT_SlashU_Option, 
                    whenTurnLoggingOn,
                    svcNameStr,
                    fileName };
            }
            // Any exception from the installer ends the method before the running runtimes are
            // restarted.
            System.Configuration.Install.ManagedInstallerClass.InstallHelper(args);

            // restart all runtimes
            RestartWorkflowRuntimeCommand.RestartRunningRuntimes(this);

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
        }

        #region Internal Implementation

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        #endregion // Internal Implementation

        #endregion //Process Record
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion //IDisposable Members
    }
}
