/*
 * Applies security settings for a configuration run, using either a file-based role store or an
 * Active Directory role store served by a helper Windows service. Execute sets the status to
 * Running, calls the base Execute, then chooses a branch from usingFileSecurity, which only the
 * parameterless constructor sets true. The file branch adds the current logon user to the workflow
 * administrator role in the file store and removes the AD helper service if one is installed. The
 * AD branch does the same role grant but keeps the service, then removes, recreates or creates the
 * AD store, installs the helper service or points it at the store, pushes changed cache and
 * credential settings, and restarts the service. Each step runs a cmdlet through PowershellCommand
 * and rethrows its last exception on failure, and Execute turns that exception into a Failed
 * status and message.
 */
using System;
using System.IO;
using Obrotro.WorkflowStudio.Helpers;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets;
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceProcess;
using System.Management;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Principal;

namespace WFSConfiguration
{
    /// <summary>
    /// A single configuration task whose outcome is reported only through TaskStatus and Message,
    /// because Execute catches every exception raised by either branch.
    /// </summary>
    public class WFSConfigTaskSecurity : WFSConfigTaskBase
    { 
        /// <summary>
        /// Chooses the branch in Execute. It is true only when the parameterless constructor is
        /// used.
        /// </summary>
        bool usingFileSecurity;
        string desiredRoleStoreLocation;
        bool useCreateStore;
        /// <summary>
        /// recreateStore is read only when doesStoreExist is true. The two flags together decide
        /// whether the AD store is left alone, replaced or created.
        /// </summary>
        bool recreateStore;
        bool doesStoreExist;
        bool isRequestedStoreSameAsCurrent;
        string username;
        string password;
        bool useLocalCache;
        /// <summary>
        /// Sent as refreshInterval only when useLocalCache is true. Otherwise 0 is sent in its
        /// place.
        /// </summary>
        int localCacheInterval;
        /// <summary>
        /// Together with the two flags below, this decides whether the post-configuration block
        /// runs. If all three are false, no settings are pushed and the service is not restarted.
        /// </summary>
        bool adHelperServiceConfigIsCredDirty;
        bool adHelperServiceConfigIsUseLocalCacheDirty;
        bool adHelperServiceConfigIsLocalCacheIntervalDirty;
        /// <summary>
        /// Credentials are applied to the service only when this flag and the credential dirty flag
        /// are both true.
        /// </summary>
        bool areServiceCredsValid;


        /// <summary>
        /// Builds a file-security task. The AD fields keep their default values because that branch
        /// never reads them.
        /// </summary>
        public WFSConfigTaskSecurity()
        {
            this.TaskTitle = "Security";
            usingFileSecurity = true;
        }


        /// <summary>
        /// Builds an AD-security task. ConfigureADSecurity reads the store location, store flags,
        /// credentials, cache settings and dirty flags captured here.
        /// </summary>
        public WFSConfigTaskSecurity(  string desiredRoleStoreLocation,
                                       bool useCreateStore,
                                       bool recreateStore,
                                       bool doesStoreExist,
                                       bool isRequestedStoreSameAsCurrent,
                                       string username,
                                       string password,
                                       bool useLocalCache,
                                       int localCacheInterval,
                                       bool adHelperServiceConfigIsCredDirty,
                                       bool adHelperServiceConfigIsUseLocalCacheDirty,
                                       bool adHelperServiceConfigIsLocalCacheIntervalDirty,
                                       bool areServiceCredsValid)
        {
            TaskTitle = "Security";
            usingFileSecurity = false;
            this.desiredRoleStoreLocation = desiredRoleStoreLocation;
            this.useCreateStore = useCreateStore;
            this.recreateStore = recreateStore;
            this.doesStoreExist = doesStoreExist;
            this.isRequestedStoreSameAsCurrent = isRequestedStoreSameAsCurrent;
            this.username = username;
            this.password = password;
            this.useLocalCache = useLocalCache;
            this.localCacheInterval = localCacheInterval;
            this.adHelperServiceConfigIsCredDirty = adHelperServiceConfigIsCredDirty;
            this.adHelperServiceConfigIsUseLocalCacheDirty = adHelperServiceConfigIsUseLocalCacheDirty;
            this.adHelperServiceConfigIsLocalCacheIntervalDirty = adHelperServiceConfigIsLocalCacheIntervalDirty;
            this.areServiceCredsValid = areServiceCredsValid;
        }

        public override void Execute()
        {
            TaskStatus = Status.Running;

            try
            {
                base.Execute();

                if (this.usingFileSecurity)
                {
                    ConfigureFileSecurity();
                }
                else
                {
                    ConfigureADSecurity();
                }

                // The status moves to Succeeded only if it is still Running. A status set to
                // something else during the branch is therefore kept, and the success message is
                // not written over it.
                if (TaskStatus == WFSConfigTaskBase.Status.Running)
                {
                    TaskStatus = WFSConfigTaskBase.Status.Succeeded;
                    Message = Properties.Resources.MSG_SUCCESS_SECURITY;
                }
            }
            catch (Exception e)
            {
                // Both branches end up here on any failure. The exception's message becomes the
                // task message, and nothing is rethrown to the caller.
                TaskStatus = WFSConfigTaskBase.Status.Failed;
                Message = e.Message;
            }
        }


        /// <summary>
        /// The overload used for plain file security. It also removes an installed AD helper
        /// service.
        /// </summary>
        void ConfigureFileSecurity()
        {
            ConfigureFileSecurity(true);
        }


        /// <summary>
        /// Grants the workflow administrator role to the account running this process, then, if
        /// asked, removes the AD helper service. A failed grant is not rethrown, but any failure in
        /// the removal step is.
        /// </summary>
        void ConfigureFileSecurity(bool removeADHelperService)
        {
            // The account name is the current domain and user joined by USERNAME_DELIMITER_CHAR.
            // For example, domain CORP and user jane give CORP, the delimiter, then jane.
            string firstLogonUserInRequest = Environment.UserDomainName + EnglishOnly.USERNAME_DELIMITER_CHAR + Environment.UserName;
            // The role store file name comes from the host service runtime executable that sits in
            // this assembly's folder. The prefixed name is what the cmdlet receives as its
            // connection string.
            string exeFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            exeFilePath = Path.Combine(exeFilePath ,EnglishOnly.HostService_Runtime_FileName);
            string azmanStoreXmlFile = EnglishOnly.XML_FileName_Prefix + InstallHelpers.GetAzmanRoleStoreFilename(exeFilePath);

            // The first user in the list must be added to the Workflow Administrator, otherwise we are locked out!
            Runspace runspace = InstallHelpers.GetAzmanRunspace();
            PowershellCommand command = new PowershellCommand(runspace,
                EnglishOnly.Cmdlet_AddAZRoleAssmnt,
                new string[]{ EnglishOnly.Cmdlet_ParamName_ConnStr, EnglishOnly.Cmdlet_ParamName_Role, EnglishOnly.Cmdlet_ParamName_Account }, 
                new object[]{ azmanStoreXmlFile, EnglishOnly.Role_Name_WFAdmin, firstLogonUserInRequest });

            command.Run();//exceptions are ignored, as adding the user does not make them Workflow Administrator until they have been granted rights.
            // Unlike every later step, a failed grant does not stop the method. Control always
            // continues to the service-removal step, or returns.
            if (!command.Succeeded)
            {
                CmdletInvocationException ciex = command.GetLastException() as CmdletInvocationException;
                if (ciex != null)
                {
                    System.Runtime.InteropServices.COMException comex = ciex.InnerException as System.Runtime.InteropServices.COMException;
                    if (comex != null)
                    {
                        int result = comex.ErrorCode;
                        // If exception occured that indicates role store has invalid rights or the user does not have the rights to grant them, then just swallow that error.
                        // Security configuration will be completed automatically at next login.
                    }
                }
            }

            if (removeADHelperService)
            {
                // Asks for the installed AD helper service with the "detail" switch. If this query
                // itself fails, the exception is thrown to the caller.
                command = new PowershellCommand(InstallHelpers.GetWFSRunspace(), EnglishOnly.Cmdlet_GetADRoleService, new string[] { "detail" }, null);
                Collection<PSObject> results = command.Run();
                if (!command.Succeeded)
                {
                    Exception ex = command.GetLastException();
                    throw ex;
                }

                // If there are no results, or ServiceName is missing or not a string, there is
                // nothing to remove and the method returns quietly. Only the first result is used.
                if (results != null && results.Count > 0)
                {
                    string serviceName = results[0].Properties["ServiceName"].Value as string;
                    if (serviceName != null)
                    {
                        // Each cmdlet is given a runspace from its own GetWFSRunspace call rather
                        // than sharing one across commands.
                        runspace = InstallHelpers.GetWFSRunspace();
                        command = new PowershellCommand(runspace, EnglishOnly.Cmdlet_RemoveADRoleService, new string[] { EnglishOnly.Cmdlet_ParamName_ServiceName }, new object[] { serviceName });
                        command.Run();
                        if (!command.Succeeded)
                        {
                            Exception ex = command.GetLastException();
                            throw ex;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sets up AD-backed security in a fixed order: role grant, store, helper service, changed
        /// settings, then a restart. Each step depends on the ones before it having succeeded,
        /// because every failure throws.
        /// </summary>
        private void ConfigureADSecurity()
        {
            try
            {
                // Runs the same administrator grant as the file branch. Passing false keeps the AD
                // helper service that this method goes on to configure.
                ConfigureFileSecurity(false);

                Uri uri = new Uri(this.desiredRoleStoreLocation);
                string activeDirectoryDomain = uri.Host;
                // A URI with no host falls back to the default domain controller from ADHelper.
                if (string.IsNullOrEmpty(activeDirectoryDomain))
                {
                    //default the server running the ad helper service
                    activeDirectoryDomain = Obrotro.WorkflowStudio.Helpers.ADHelper.GetDefaultDC(null, null);
                }
                string containerLocal = uri.LocalPath;


                Runspace runspace;
                PowershellCommand command;
                Exception ex;

                // Three cases are possible. If the store exists and recreate is set, it is removed
                // and then created again. If it does not exist, it is created. If it exists and
                // recreate is not set, it is left unchanged.
                if (doesStoreExist && recreateStore)
                {
                    runspace = InstallHelpers.GetWFSRunspace();

                    // Confirm is passed as false so the removal does not wait for an interactive
                    // prompt.
                    command = new PowershellCommand(runspace,
                        "Remove-ADRoleStore",
                        new string[] { "ContainerDN", "dc", "Confirm" },
                        new object[] { containerLocal, activeDirectoryDomain, false });

                    command.Run();
                    if (!command.Succeeded)
                    {
                        ex = command.GetLastException();
                        throw ex;
                    }

                    // Creation is reached only after the removal succeeded, because a failed
                    // removal throws first.
                    runspace = InstallHelpers.GetWFSRunspace();
                    command = new PowershellCommand(runspace,
                        "New-ADRoleStore",
                        new string[] { "ContainerDN", "dc" },
                        new object[] { containerLocal, activeDirectoryDomain });

                    command.Run();
                    if (!command.Succeeded)
                    {
                        ex = command.GetLastException();
                        throw ex;
                    }

                }
                else if (!doesStoreExist)
                {
                    // must be a new config file creation
                    
                    runspace = InstallHelpers.GetWFSRunspace();
                    command = new PowershellCommand(runspace,
                        "New-ADRoleStore",
                        new string[] { "ContainerDN", "dc" },
                        new object[] { containerLocal, activeDirectoryDomain });

                    command.Run();
                    if (!command.Succeeded)
                    {
                        ex = command.GetLastException();
                        throw ex;
                    }
                }

                // In each of the scenarios above we will EnsureADRoleServiceConfigured
                bool isADSvcConfigured = false;
                // The Succeeded flag of this query is not checked. An empty or null result is
                // treated as "no service installed", and the install path below is taken.
                command = new PowershellCommand(InstallHelpers.GetWFSRunspace(), EnglishOnly.Cmdlet_GetADRoleService, new string[] { "detail" }, null);
                Collection<PSObject> results = command.Run();
                if (results != null && results.Count > 0)
                {
                    isADSvcConfigured = true;
                }

                // An existing service is only pointed at the desired location. A missing one is
                // installed with verified credentials and then given the same location.
                if (isADSvcConfigured)
                {
                    runspace = InstallHelpers.GetWFSRunspace();
                    command = new PowershellCommand(runspace, EnglishOnly.Cmdlet_SetADRoleService, new string[] { "roleStoreLocation" }, new object[] { desiredRoleStoreLocation });
                    command.Run();
                    if (!command.Succeeded)
                    {
                        ex = command.GetLastException();
                        throw ex;
                    }
                }
                else
                {
                    try
                    {
                        #region 297770: Validate Username & Password Credentials are valid and have local Admin rights
                        try
                        {
                            string domain;
                            string user;
                            IntPtr phToken = IntPtr.Zero;

                            // For "CORP\svc", the domain is CORP and the user is svc. With no
                            // backslash, or one at position 0, the whole string is the user and
                            // the local machine name is the domain, so "\svc" stays as user
                            // "\svc".
                            int pos = username.IndexOf('\\');
                            if (pos > 0)
                            {
                                domain = username.Substring(0, pos);
                                user = username.Substring(pos + 1);
                            }
                            else
                            {
                                user = username;
                                domain = Environment.MachineName;
                            }
                            // Logs on with the supplied credentials to check them before
                            // installing the service. A failed logon throws a Win32Exception built
                            // from the last Win32 error code.
                            bool isLogonSuccessful = Impersonator.LogonUser(user, domain, password, 3, 0, out phToken);
                            if (isLogonSuccessful)
                            {
                                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 14011, null);

                                // The token's identity must be in the local Administrators role.
                                // If it is not, the task fails with ERR_USER_NOT_LOCALADMIN.
                                WindowsPrincipal principal = new WindowsPrincipal(new WindowsIdentity(phToken));
                                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                                {
                                    throw new Exception(Properties.Resources.ERR_USER_NOT_LOCALADMIN);
                                }
                            }
                            else
                            {
                                int error = Marshal.GetLastWin32Error();
                                throw new System.ComponentModel.Win32Exception(error);
                            }

                            // This point is reached only after a successful logon and admin check,
                            // so the token handle is closed here.
                            if (phToken != IntPtr.Zero)
                            {
                                Impersonator.CloseHandle(phToken);
                            }
                        }
                        catch (Exception logonCheckError)
                        {
                            throw logonCheckError;
                        }
                        #endregion

                        // The plain password is copied character by character into a SecureString,
                        // because PSCredential takes its password in that form.
                        SecureString securePassword = new SecureString();
                        foreach (char c in password)
                        {
                            securePassword.AppendChar(c);
                        }
                        PSCredential psCredential = new PSCredential(username, securePassword);

                        runspace = InstallHelpers.GetWFSRunspace();
                        // Installs the helper service with the checked credential and the desired
                        // role store location. The Start parameter is passed with a null value.
                        command = new PowershellCommand(runspace, "New-ADRoleService",
                            new string[] { EnglishOnly.Cmdlet_ParamName_Cred, EnglishOnly.Cmdlet_ParamName_Start, "rolestore" },
                            new object[] { psCredential, null, desiredRoleStoreLocation });

                        command.Run();
                        if (!command.Succeeded)
                        {
                            ex = command.GetLastException();
                            throw ex;
                        }

                        // now, on with setting the config file via the desired role store
                        runspace = InstallHelpers.GetWFSRunspace();
                        // Both the install path and the existing-service path end with the service
                        // pointed at desiredRoleStoreLocation.
                        command = new PowershellCommand(runspace,
                            EnglishOnly.Cmdlet_SetADRoleService,
                            new string[] { "roleStoreLocation" },
                            new object[] { desiredRoleStoreLocation });

                        command.Run();
                        if (!command.Succeeded)
                        {
                            ex = command.GetLastException();
                            throw ex;
                        }
                    }
                    catch (Exception roleServiceError)
                    {
                        throw roleServiceError;
                    }

                }
                
                // Set changed data next
                if ((this.adHelperServiceConfigIsCredDirty)
                    ||
                    (this.adHelperServiceConfigIsUseLocalCacheDirty)
                    ||
                    (this.adHelperServiceConfigIsLocalCacheIntervalDirty))
                {
                    // If the local cache settings have changed, set the role store location and refresh interval
                    if ((this.adHelperServiceConfigIsUseLocalCacheDirty)
                     || (this.adHelperServiceConfigIsLocalCacheIntervalDirty))
                    {
                        // The location is sent again with refreshInterval, so both cache settings
                        // land in one call. The helper service uses its local cache only for an
                        // interval above 0, so a cache turned off is sent as interval 0.
                        runspace = InstallHelpers.GetWFSRunspace();
                        // Example: with useLocalCache false and localCacheInterval 30,
                        // refreshInterval is sent as 0. With useLocalCache true, it is sent as 30.
                        command = new PowershellCommand(runspace,
                            EnglishOnly.Cmdlet_SetADRoleService,
                            new string[] { "roleStoreLocation", "refreshInterval" },
                            new object[] { desiredRoleStoreLocation, useLocalCache ? localCacheInterval : 0 });

                        results = command.Run();
                        if (!command.Succeeded)
                        {
                            ex = command.GetLastException();
                            throw ex;
                        }
                    }

                    // A credential change whose validity flag is false is skipped. The service is
                    // still restarted below, because the outer block has already been entered.
                    if (  (this.adHelperServiceConfigIsCredDirty)
                          &&
                          (this.areServiceCredsValid)
                       )
                    {
                        // Change the credentials the service runs as
                        string path = "Win32_Service.Name='" + EnglishOnly.WorkflowADRoleService + "'";
                        // Calls the Change method of the WMI Win32_Service class. The seventh and
                        // eighth arguments are the start account and password, and the null
                        // arguments leave the service's other settings as they are.
                        using (ManagementObject service = new ManagementObject(new ManagementPath(path)))
                        {
                            object[] parms = { null, null, null, null, null, null, username, password, null, null, null };
                            service.InvokeMethod("Change", parms);
                        }


                        // Get the filepath of the un-exe.runtime file so we can lock it down.
                        string fullFilePath = Assembly.GetExecutingAssembly().Location;
                        // Cuts the assembly path back to its folder at the last backslash.
                        // WFRT_FileName is appended without adding a separator, so any separator
                        // must come from that constant.
                        int pos = fullFilePath.LastIndexOf('\\');
                        fullFilePath = fullFilePath.Substring(0, pos);
                        fullFilePath += EnglishOnly.WFRT_FileName;

                        // Build up a list of "IdentityReferences" to which we want to grant access to the Role Store.
                        SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                        // The LocalSystem and built-in Administrators SIDs are always in the list.
                        // Runtimes that run as LOCALSYSTEM are skipped in the loop, since the
                        // first SID already covers them.
                        SecurityIdentifier sidB = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                        
                        // Always include the Runtime service accounts in all of the installed Workflow Runtimes.
                        GALRETIAWorkflowRuntime[] installedRuntimes = GetWorkflowRuntimeCommand.GetInstalledRuntimes();

                        string azmanStoreFileName = InstallHelpers.GetAzmanRoleStoreFilename(fullFilePath);//Do not need to strip off ".exe" from that variable, since we already strip it off.

                        String wfDataSetXSDFileName;
                        String localWFDataSetXMLFileName;
                        InstallHelpers.GetWFDataSetFiles(fullFilePath, out wfDataSetXSDFileName, out localWFDataSetXMLFileName);

                        List<IdentityReference> accounts = new List<IdentityReference>();
                        // For example, a runtime account of "." plus SUBFOLDER_CHAR plus "svcwf"
                        // on machine SRV1 becomes SRV1, SUBFOLDER_CHAR, "svcwf". The two-character
                        // prefix is dropped by Substring(2).
                        foreach (GALRETIAWorkflowRuntime runtime in installedRuntimes)
                        {
                            // re-setacl on all installed runtimes
                            if (!runtime.ServiceUsername.Equals(EnglishOnly.LOCALSYSTEM, StringComparison.OrdinalIgnoreCase))
                            {
                                // HostService runs as a special account, called ".\Administrator" (for example), so translate it to HOSTNAME\Administrator.
                                string runtimeAccount = runtime.ServiceUsername;
                                if (runtimeAccount.StartsWith(EnglishOnly.DOT_CHAR + EnglishOnly.SUBFOLDER_CHAR, StringComparison.Ordinal))
                                {
                                    runtimeAccount = Environment.MachineName + EnglishOnly.SUBFOLDER_CHAR + runtimeAccount.Substring(2);
                                }
                                NTAccount acct = new NTAccount(runtimeAccount);
                                accounts.Add(acct);
                            }
                        }

                        accounts.Add(sid);
                        accounts.Add(sidB);

                        // Also, include the accounts of the installed ADRoleServices.
                        CTXADRoleService[] adhelperServices = GetADRoleServiceCommand.GetInstalledRuntimes();
                        foreach (CTXADRoleService adhelperService in adhelperServices)
                        {
                            // Each helper service account is expected to be in "domain\name" form.
                            // An AccountName with no backslash leaves acctSplit with one element,
                            // so acctSplit[1] throws and the task fails.
                            string[] acctSplit = adhelperService.AccountName.Split('\\');
                            NTAccount acct = new NTAccount(acctSplit[0].ToString(), acctSplit[1].ToString());
                            accounts.Add(acct);
                        }

                        // Use the IdentityRefenences...
                        if (azmanStoreFileName != null)//it can be null if we are running automation tests
                        {
                            // The collected accounts are applied to the role store file. When the
                            // file name is null, the ACL step is skipped and the method goes
                            // straight to the restart.
                            InstallHelpers.ReAclFile(azmanStoreFileName, accounts);
                        }
                    }           

                    // Last, bounce the service, as something has changed.

                    ServiceController adSvc = new ServiceController(EnglishOnly.WorkflowADRoleService);
                    // Waits up to one minute for the service to report Running. If it is still not
                    // running, the task fails instead of starting the service here.
                    if (adSvc.Status != ServiceControllerStatus.Running)
                        adSvc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                    if (adSvc.Status != ServiceControllerStatus.Running)
                        throw new Exception(Properties.Resources.ERR_ADSERVICE_NOT_RUNNING);

                    runspace = InstallHelpers.GetWFSRunspace();
                    // Stops and then starts the helper service so the settings pushed above take
                    // effect. Any cmdlet failure throws, and the service may then be left stopped.
                    command = new PowershellCommand(runspace,
                        "Stop-Service",
                        new string[] { EnglishOnly.Cmdlet_ParamName_Name },
                        new object[] { EnglishOnly.WorkflowADRoleService });

                    command.Run();
                    if (!command.Succeeded)
                    {
                        ex = command.GetLastException();
                        throw ex;
                    }

                    // Pauses for three seconds between the stop and the start.
                    System.Threading.Thread.Sleep(3000);

                    runspace = InstallHelpers.GetWFSRunspace();
                    command = new PowershellCommand(runspace,
                        "Start-Service",
                        new string[] { EnglishOnly.Cmdlet_ParamName_Name },
                        new object[] { EnglishOnly.WorkflowADRoleService });

                    command.Run();
                    if (!command.Succeeded)
                    {
                        ex = command.GetLastException();
                        throw ex;
                    }
                }                
            }
            catch (Exception taskError)
            {
                // Rethrows to Execute, which records the message and sets the Failed status.
                throw taskError;
            }
        }
    }
}
