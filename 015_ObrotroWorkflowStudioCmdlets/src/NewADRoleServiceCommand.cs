using System;
using System.Globalization;
using System.Security.Principal;
using System.Management.Automation; // PowerShell namespace
using System.ServiceProcess;
using System.Reflection;
using System.IO;

using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;


namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// <para type="synopsis">This command installs the workflow runtime Windows service
    /// that makes workflows, activities, and Dataset data available over an
    /// Windows Communication Framework (WCF) interface. This command must be used before Start-WorkflowRuntime.</para>
    /// <para type="description">This command installs the Windows service that runs the
    /// workflow runtime as an Active Directory role service account.  This command must be run before Start-WorkflowRuntime</para>
    /// <para type="link">add-adroleservice</para>
    /// </summary>
    /// <seealso cref="Get-WorkflowRuntimeLog">Get-WorkflowRuntimeLog</seealso>
    /// <seealso cref="Reset-WorkflowRuntime">Reset-WorkflowRuntime</seealso>
    [Cmdlet(VerbsCommon.New, "ADRoleService")]
    public class NewADRoleServiceCommand : PSCmdlet, IDisposable
    {
        /// <summary>
        /// Either Credential or Username must identify the service account; ProcessRecord throws an
        /// ArgumentException when neither has a user name.
        /// </summary>
        private PSCredential credential;
        private string username;
        private bool start;
        private string roleStore;
        private string connectionPointContainer;

        /// <summary>
        /// <para type="description">Specifies a user name at a domain, for example,
        /// domainName\userName, to be used as the account that is allowed to run the
        /// service runtime that is being installed.</para>
        /// </summary>
        [System.Management.Automation.Parameter(
            Position = 0,
            Mandatory = false,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true)]
        public PSCredential Credential
        {
            set { this.credential = value; }
            get { return this.credential; }
        }

        /// <summary>
        /// <para type="description">Specifies a user name at a domain, for example,
        /// domainName\userName, to be used as the account that is allowed to run the
        /// service runtime that is being installed.</para>
        /// </summary>
        [System.Management.Automation.Parameter()]
        public string Username
        {
            set { this.username = value; }
            get { return this.username; }
        }

        [System.Management.Automation.Parameter()]
        public SwitchParameter Start
        {
            set { this.start = value; }
            get { return this.start; }
        }

        /// <summary>
        /// A location for an Azman role store for example "msxml3://SERVERNAME/C\MyAzman.xml".
        /// </summary>
        [System.Management.Automation.Parameter()]
        public string RoleStore
        {
            set { this.roleStore = value; }
            get { return this.roleStore; }
        }

        [System.Management.Automation.Parameter()]
        public string ConnectionPointContainer
        {
            set { this.connectionPointContainer = value; }
            get { return this.connectionPointContainer; }
        }

        /// <summary>
        /// Initializes the trace source before starting the activity. EndProcessing stops the
        /// activity under the same tag, so the two tags must stay in step.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETNEWADROLESERVICE);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETNEWADROLESERVICE);
            base.EndProcessing();
        }


        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // This only works if the current service is run as Administrator
            // thats the default on workflow runtimes.  This command WILL fail on
            //  a remote system, must be run on the System directly.

            WindowsIdentity identity = WindowsIdentity.GetCurrent();

            // This checks the group membership of the current Windows identity. A terminating
            // error here stops the pipeline before any option is built or anything is installed.
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                ThrowTerminatingError(new ErrorRecord(
                    new Exception(Resources.EXCEPTION_MSG_MUST_BE_ADMIN),
                    Resources.EXCEPTION_ERRORID_MUST_BE_ADMIN,
                    ErrorCategory.PermissionDenied,
                    null));
            }

            // Substring drops the last backslash along with the file name, so the file name
            // constant must begin with its own separator. For example, "C:\X\Cmdlets.dll" becomes
            // "C:\X", and the constant is appended to that.
            string path = Assembly.GetExecutingAssembly().Location;
            int index = path.LastIndexOf('\\');
            path = path.Substring(0, index);
            path += EnglishOnly.ADRoleService_FileName;

            string[] options;

            // Concatenating a null RoleStore leaves the bare option text. Only the credential
            // branch passes this option to the installer.
            string roleStorePath = EnglishOnly.NewWFRT_RoleStore_Option + RoleStore;
            string noLogOption = EnglishOnly.NewWFRT_NoLogging_Option;

            // An explicit ConnectionPointContainer is used as given. Otherwise the path is built
            // from the default domain controller and the domain naming context, and the container
            // is created before the installer receives the path.
            if (connectionPointContainer == null)
            {
                if (credential != null)
                {
                    connectionPointContainer = "LDAP://" + ADHelper.GetDefaultDC(credential.UserName, credential.GetNetworkCredential().Password) + "/" +
                                               EnglishOnly.CONNECTIONPOINT_PATH_PART + EnglishOnly.OBROTRO_WFS_PROGDATA_PART + ADHelper.GetDomainNC(null, Credential.UserName, Credential.GetNetworkCredential().Password);
                    ADHelper.CreateContainer(connectionPointContainer, null, credential.UserName, credential.GetNetworkCredential().Password);
                }
                else
                {
                    connectionPointContainer = "LDAP://" + ADHelper.GetDefaultDC(null, null) + "/" +
                                               EnglishOnly.CONNECTIONPOINT_PATH_PART + EnglishOnly.OBROTRO_WFS_PROGDATA_PART + ADHelper.GetDomainNC(null, null, null);
                    ADHelper.CreateContainer(connectionPointContainer, null, null, null);
                }
            }

            // Invariant culture keeps the option text the same whatever the session culture.
            string connectionPointContainerOption = string.Format(CultureInfo.InvariantCulture, EnglishOnly.ConnectionPointContainer_Format, this.connectionPointContainer);

            // With a credential, the installer gets user, password and role store options. With
            // only Username, it gets no password and no role store option.
            if (this.credential != null)
            {
                string usernameOption = string.Format(CultureInfo.InvariantCulture, EnglishOnly.NewWFRT_User_Option_Format, this.credential.UserName);
                EncryptedPasswordInfo info = new EncryptedPasswordInfo();
                info.SetPassword(Credential);
                string unencryptedPassword = info.GetString();
                string passwordOption = string.Format(CultureInfo.InvariantCulture, EnglishOnly.NewWFRT_Password_Option_Format, unencryptedPassword);

                // The assembly path stays last, after the switches, as the installutil-style
                // argument list expects.
                options = new string[] { noLogOption, usernameOption, passwordOption, roleStorePath, connectionPointContainerOption, path };
            }
            else
            {
                string usernameOption = string.Format(CultureInfo.InvariantCulture, EnglishOnly.NewWFRT_User_Option_Format, this.Username);
                options = new string[] { noLogOption, usernameOption, connectionPointContainerOption, path };
            }

            // Fails when the credential has an empty user name and Username is null or empty. This
            // check runs before the installer is called.
            if (((this.Credential == null) || (string.IsNullOrEmpty(this.Credential.UserName))))
            {
                if (((this.Username == null) || (this.Username.Length == 0)))
                {
                    throw new System.ArgumentException(Resources.ERR_PARAM_CREDS_NEWWFRUNTIME);
                }
            }

            //
            // Run the installer utility to install the service
            //
            try
            {
                // When the installer failure wraps an inner exception, that inner exception is
                // thrown so the caller sees the underlying cause. Otherwise the original exception
                // is rethrown.
                System.Configuration.Install.ManagedInstallerClass.InstallHelper(options);
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    throw e.InnerException;
                throw;
            }

            // the runtime needs to be able to access information
            // in the azman store, need to give the current user
            // administrator access to the store to be able to
            // do this
            if (this.RoleStore != null)
            {
                // Username takes precedence over the credential's user name. The credential passed
                // along may be null.
                SetADRoleServiceCommand.UpdateAzmanPermissions(this.RoleStore, username != null ? username : this.Credential.UserName, this.credential);
            }

            //
            // Start the service if requested
            //
            if ((bool)this.Start)
            {
                // The service is started only with -Start. Running runtimes are restarted
                // afterwards either way.
                CTXADRoleService newest = FindNewestService();
                if (newest != null)
                {
                    ServiceController sc = new ServiceController(newest.ServiceName);
                    sc.Start();
                }
            }

            //
            // Restart all running runtimes
            //
            RestartWorkflowRuntimeCommand.RestartRunningRuntimes(this);

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// Takes the last entry of the installed runtime list as the newest one. Returns null when
        /// the list is null, and then nothing is started.
        /// </summary>
        private CTXADRoleService FindNewestService()
        {
            CTXADRoleService[] rts = GetADRoleServiceCommand.GetInstalledRuntimes();

            if (rts != null)
            {
                return rts[rts.Length - 1];
            }
            return null;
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
