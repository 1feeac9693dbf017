/*
 * Writes settings to the role-service configuration file that sits beside this assembly. When a
 * role store location is given, it also grants the role service's account policy-reader rights in
 * that store. ProcessRecord requires the caller to be in the local Administrators role, then opens
 * the configuration, replaces one app-settings entry for each parameter supplied, and saves the
 * file. It then calls UpdateAzmanPermissions with the account of the first installed role-service
 * runtime. Parameters left out keep their current values in the file, and the work runs under a
 * fresh trace activity ID, with the caller's ID restored at the end.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using AzmanCmdlets;
using Obrotro.WorkflowStudio.Services.Security;
using System.Configuration;
using System.Reflection;
using System.Diagnostics;
using System.DirectoryServices.ActiveDirectory;
using System.Security.Principal;
using System.ServiceProcess;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// Set active Directory account info for a Workflow Runtime
    /// </summary>
	[Cmdlet(VerbsCommon.Set, "ADRoleService")]
    public class SetADRoleServiceCommand
        : Cmdlet, IDisposable
    {
        #region Parameters

        /// <summary>
        /// interval that service process will use to re-cache the Azman store
        /// </summary>
        [Parameter]
        public int? RefreshInterval
        {
            get { return refreshInterval; }
            set { refreshInterval = value; }
        }

        /// <summary>
        /// new value of Azman store location
        /// </summary>
        [Parameter]
        public string RoleStoreLocation
        {
            get { return roleStoreLocation; }
            set { roleStoreLocation = value; }
        }

        /// <summary>
        /// new value of local cache folder
        /// </summary>
        [Parameter]
        public string CacheFolder
        {
            get { return cacheFolder; }
            set { cacheFolder = value; }
        }

        /// <summary>
        /// new value of PublishRuntimes setting
        /// </summary>
        [Parameter]
        public bool? PublishRuntimes
        {
            get { return publishRuntimes; }
            set { publishRuntimes = value; }
        }

        /// <summary>
        /// new value of ConnectionPointContainer
        /// </summary>
        [Parameter]
        public string ConnectionPointContainer
        {
            get { return connectionPointContainer; }
            set { connectionPointContainer = value; }
        }
        #endregion
        /// <summary>
        /// Null in each field means the parameter was not given, and the matching setting in the
        /// file is left untouched.
        /// </summary>
        int? refreshInterval = null;
        string roleStoreLocation = null;
        string cacheFolder = null;
        bool? publishRuntimes = null;
        string connectionPointContainer = null;

        #region Override

        /// <summary>
        /// Override BeginProcessing function
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.SetADRoleService.BeginProcessing);
            base.BeginProcessing();
        }

        /// <summary>
        /// Override EndProcessing function
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.SetADRoleService.BeginProcessing);
			base.EndProcessing();
        }

        /// <summary>
        /// Override ProcessRecord function
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			#region setting new activity id for cmdlet
            Guid oldActivityId = Trace.CorrelationManager.ActivityId;
            Guid newActivityId = Guid.NewGuid();
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.SetADRoleService.SettingActivityId, newActivityId);
            Trace.CorrelationManager.ActivityId = newActivityId;

            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS,
                                   System.Diagnostics.TraceEventType.Start,
                                   EVENTID.CMDLETS.SetADRoleService.NewActivityId,
                                   newActivityId.ToString());
            #endregion

            //check for admin permissions
            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            WindowsPrincipal currentPrincipal = new WindowsPrincipal(currentIdentity);
            // A caller outside the Administrators role gets a terminating error before the
            // configuration file is opened.
            if (!currentPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                this.ThrowTerminatingError(
                       new ErrorRecord(
                       new Exception(Resources.EXCEPTION_MSG_MUST_BE_ADMIN),
                       Resources.EXCEPTION_ERRORID_MUST_BE_ADMIN,
                       ErrorCategory.PermissionDenied,
                       null));
            }

            //Find the ADRoleService.dll.config
            String xYourPath = Assembly.GetExecutingAssembly().Location;
            // Cuts the assembly path down to its directory without the trailing backslash, so the
            // appended file-name constant supplies everything after the directory; for
            // C:\x\Cmdlets.dll the base is C:\x. A path with no backslash makes LastIndexOf return
            // -1, and Substring then throws.
            int xPosition = xYourPath.LastIndexOf('\\');
            xYourPath = xYourPath.Substring(0, xPosition);
            xYourPath += EnglishOnly.ADRoleService_FileName;
            // OpenExeConfiguration with a path opens the configuration file for that executable
            // path, which is the path with .config appended.
            System.Configuration.Configuration config =
               ConfigurationManager.OpenExeConfiguration(xYourPath);

            //since the custom app settings section doesn't exist yet,
            //create a common app settings section
            System.Configuration.AppSettingsSection section = config.AppSettings;
            KeyValueConfigurationCollection collection = section.Settings;

            // Removing before adding makes the new value replace any entry already stored under
            // the key. RefreshInterval is written as its decimal text, so 30 is stored as the text
            // 30.
            if (RefreshInterval != null)
            {
                collection.Remove(EnglishOnly.AppSetting_AzmanLocalCacheInterval);
                collection.Add(EnglishOnly.AppSetting_AzmanLocalCacheInterval, RefreshInterval.ToString());

            }
            if (RoleStoreLocation != null)
            {
                collection.Remove(EnglishOnly.AppSetting_AzmanRoleStoreName);
                collection.Add(EnglishOnly.AppSetting_AzmanRoleStoreName, RoleStoreLocation);
            }
            if (CacheFolder != null)
            {
                collection.Remove(EnglishOnly.AppSetting_AzmanLocalCacheFolder);
                collection.Add(EnglishOnly.AppSetting_AzmanLocalCacheFolder, CacheFolder);
            }

            if (PublishRuntimes != null)
            {
                collection.Remove(EnglishOnly.AppSetting_PublishRuntimes);
                // The flag is stored as the text Yes or No, not True or False.
                collection.Add(EnglishOnly.AppSetting_PublishRuntimes, PublishRuntimes.GetValueOrDefault() ? "Yes" : "No");              
            }

            if (ConnectionPointContainer != null)
            {
                collection.Remove(EnglishOnly.AppSetting_ConnectionPointContainer);
                collection.Add(EnglishOnly.AppSetting_ConnectionPointContainer, ConnectionPointContainer);
            }

            //save the application configuration file
            config.Save();

            //give the service account permissions to Azman.
            if (roleStoreLocation != null)
            {
                // Permissions are granted only when a new store location was passed. The file is
                // already saved at this point, so a failure here does not undo the settings. If no
                // role-service runtime is found, the account is null and the grant is skipped
                // without any message.
                string serviceAccount = GetServiceAccount();
                if (serviceAccount != null)
                {
                    try
                    {
                        UpdateAzmanPermissions(roleStoreLocation, serviceAccount, null);
                    }
                    catch (Exception ex)
                    {
                        // A failed grant is reported as a non-terminating error, so the cmdlet
                        // goes on to restore the caller's activity ID below.
                        this.WriteError(
                               new ErrorRecord(
                               ex,
                               Resources.ERR_FailedToUpdateAzmanPolicyReaders,
                               ErrorCategory.SecurityError,
                               null));
                    }
                }
            }

            #region be sure to recover caller activity id.
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.SetADRoleService.SettingActivityId, oldActivityId);
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS,
                                   System.Diagnostics.TraceEventType.Stop,
                                   EVENTID.CMDLETS.SetADRoleService.RecoveryActivityId,
                                   newActivityId.ToString());
            Trace.CorrelationManager.ActivityId = oldActivityId;
			#endregion
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        #endregion

        #region Helper

        private string GetServiceAccount()
        {
            //try to get the service account from the ADRoleServiceInfo
            CTXADRoleService[] roleRTs = GetADRoleServiceCommand.GetInstalledRuntimes();
            if (roleRTs != null && roleRTs.Length > 0)
            {
                // When more than one role-service runtime is installed, only the first one's
                // account is used.
                return roleRTs[0].AccountName;

            }

            return null;

        }

        /// <summary>
        /// Adds userName to the store as a policy-reader delegation. When cred is not null, it is
        /// given to the helper before Initialize is called. A null roleStore makes the call do
        /// nothing.
        /// </summary>
        public static void UpdateAzmanPermissions(string roleStore, string userName, PSCredential cred)
        {
            if (roleStore != null)
            {
                WFSAzmanHelper helper = new WFSAzmanHelper();
                try
                {
                    if (cred != null)
                    {
                        helper.Credential = cred;
                    }

                    helper.Initialize(roleStore);

                    helper.AddSecurityDelegationAssignment(DelegationRoleType.PolicyReader, userName, null, null);
                }
                catch (Exception ex)
                {
                    //Exception is expected if the assignment already exists. Ignore if this is the exception.
                    if (ex.InnerException != null)
                    {
                        System.Runtime.InteropServices.COMException innerException = ex.InnerException as System.Runtime.InteropServices.COMException;
                        // Only an already-exists error that arrives as the inner COMException is
                        // ignored, so running this again for the same account succeeds. An
                        // exception that is itself a COMException, and any other failure, is
                        // traced and rethrown to the caller.
                        if (innerException != null && innerException.ErrorCode == unchecked((int)0x800700B7))
                        {
                            //ERROR_ALREADY_EXISTS (0x800700B7) Ignore this exception.
                        }
                        else
                        {
                            TraceHelper.TraceException(SourceNameConstants.CMDLETS, System.Diagnostics.TraceEventType.Error, ex, EVENTID.CMDLETS.SetADRoleService.AzmanHelperAssignException); 
                            throw ex;
                        }
                    }
                    else
                    {
                        TraceHelper.TraceException(SourceNameConstants.CMDLETS, System.Diagnostics.TraceEventType.Error, ex, EVENTID.CMDLETS.SetADRoleService.AzmanHelperAssignException);
                        throw ex;
                    }
                }
            }

        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }
        #endregion
    }
}
