/*
 * Copies an authorization store from a file or a connection string into a container in Active
 * Directory, by running azman cmdlets in a private runspace. ProcessRecord optionally logs on with
 * the given credential and creates an Impersonator from the resulting handle. It fills in a
 * default container DN and source file when they are not given, rejects a functional level of "0",
 * and creates the container's parent. It then builds both connection strings, formats one of two
 * copy scripts with them, runs the script, and writes the target connection string.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Globalization;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Management.Automation.Host;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using System.ServiceProcess;
    using System.Configuration.Install;
    using System.Runtime.InteropServices;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.Security;
    
    /// <summary>
    /// Generates Azman Role store in AD instance
    /// </summary>
    [Cmdlet(VerbsCommon.New, "ADRoleStore")]
    public class NewADRoleStore : Cmdlet, IDisposable
    {
        /// <summary>
        /// Template whose {0} and {1} take the escaped source and target connection strings; the
        /// doubled braces come out as literal braces. It declares Copy_Azman_Store as a filter that
        /// creates the WFS application in conn2 and then pipes operations, tasks, roles and scopes
        /// from conn1 into conn2.
        /// </summary>
        private const string AZMAN_COPY_SCRIPT_SIMPLE =
            "filter Copy_Azman_Store{{\n" +
            "param([string]$conn1=\"{0}\",[string]$conn2=\"{1}\")\n" +
            "new-azmanapp -conn $conn2 -appName WFS\n" +
            "get-azmanoperation -conn $conn1 | new-azmanoperation -conn $conn2\n" +
            "get-azmantask -conn $conn1 | new-azmantask -conn $conn2\n" +
            "get-azmanrole -returnIAzRole -conn $conn1 | new-azmanrole -conn $conn2\n" +
            "get-azmanscope -conn $conn1 | new-azmanscope -conn $conn2\n" +
            "}}";

        /// <summary>
        /// Same copy steps, declared as a function, with -cred $cred on each create command.
        /// ProcessRecord sets the runspace variable named by EnglishOnly.PS_VARNAME_CRED before the
        /// pipeline runs.
        /// </summary>
        private const string AZMAN_COPY_SCRIPT_WITH_CREDS =
            "function Copy_Azman_Store\n" +
            "{{\n" +
            "param([string]$conn1=\"{0}\",[string]$conn2=\"{1}\")\n" +
            "new-azmanapp -conn $conn2 -appName WFS -cred $cred\n" +
            "get-azmanoperation -conn $conn1 | new-azmanoperation -conn $conn2 -cred $cred\n" +
            "get-azmantask -conn $conn1 | new-azmantask -conn $conn2 -cred $cred\n" +
            "get-azmanrole -returnIAzRole -conn $conn1 | new-azmanrole -conn $conn2 -cred $cred\n" +
            "get-azmanscope -conn $conn1 | new-azmanscope -conn $conn2 -cred $cred\n" +
            "}}\n";

        /// <summary>
        /// Used for the naming-context, functional-level and container lookups. When it is empty,
        /// the target string uses EnglishOnly.LDAP_PATH_LOCAL_FORMAT, which has no server.
        /// </summary>
        private string domainController;
        /// <summary>
        /// When it is empty, ProcessRecord fills it for the current record only, and the finally
        /// block resets it to null.
        /// </summary>
        private string containerDN;
        /// <summary>
        /// Either a string containing "://", which is used as is, or a file path formatted through
        /// EnglishOnly.XML_PATH_FORMAT. A derived value is kept for later records.
        /// </summary>
        private string filePath;
        private System.Management.Automation.PSCredential securityADCredentials;

        /// <summary>
        /// Domain name
        /// </summary>
        [Alias("dc")]
        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 0, 
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true)]
        public string DomainController
        {
            get { return domainController; }
            set { domainController = value; }
        }


        /// <summary>
        /// AD container DN.
        /// </summary>
        [Parameter]
        public string ContainerDN
        {
            get
            {
                return this.containerDN;
            }
            set
            {
                this.containerDN = value;
            }
        }


        /// <summary>
        /// Fully qualified name of file from which information is extracted to create AD role store
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter]
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                this.filePath = value;
            }
        }



        /// <summary>
        /// The credential to be used when creating the role store.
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


        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)TracePoints.CMDLETS_NEWADROLESTORE_BEGINPROC );
            base.BeginProcessing();
        }


        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)TracePoints.CMDLETS_NEWADROLESTORE_BEGINPROC);
            base.EndProcessing();
        }


        /// <summary>
        /// This method gets called once for each cmdlet in the pipeline.
        /// </summary>
        protected override void ProcessRecord()
        {

            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            IntPtr userHandle = IntPtr.Zero;
            if (this.SecurityADCredentials != null)
            {
                // Logon runs only when a credential is given. A failed logon is traced with the
                // Win32 error code and is not thrown, so processing continues.
                bool loggedIn = Impersonator.LogonUser(
                 this.SecurityADCredentials.GetNetworkCredential().UserName,
                 this.SecurityADCredentials.GetNetworkCredential().Domain,
                 this.SecurityADCredentials.GetNetworkCredential().Password,
                 Impersonate.LOGON32_LOGON_NEW_CREDENTIALS,
                 Impersonate.LOGON32_PROVIDER_DEFAULT,
                 out userHandle);


                if (!loggedIn)
                {
                    TraceExceptionHelper.TraceWin32Error(TracePoints.CMDLET_NEW_AD_ROLESTORE_LOGON_FAILED, "CMDLET_AZMAN_COPY_AZMAN_STORE", Marshal.GetLastWin32Error());
                }
            }

            
            bool generatedContainerDN = false;
            Runspace runspaceADCmdlets = null;
            // The Impersonator exists for all of the work in the try block and is disposed in
            // finally. The logon handle is closed only after that.
            Impersonator impersonate = new Impersonator(userHandle);
            try
            {

                // The default DN is the two EnglishOnly prefixes followed by the naming context of
                // DomainController. generatedContainerDN lets finally clear it.
                if (this.ContainerDN == null || this.ContainerDN.Length == 0)
                {
                    this.containerDN = EnglishOnly.ADSTORE_CONTAINER_PROGDATA_PART + 
                        EnglishOnly.OBROTRO_WFS_PROGDATA_PART + ADHelper.GetDomainNC(this.DomainController);
                    generatedContainerDN = true;
                }

                if (this.filePath == null || this.filePath.Length == 0)
                {
                    // The default source is WorkflowRuntimeHostService.exe beside this assembly:
                    // C:\dir\x.dll becomes C:\dir\WorkflowRuntimeHostService.exe.
                    // InstallHelpers.GetAzmanRoleStoreFilename then maps that path to the store
                    // file.
                    string runtimePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    int i = runtimePath.LastIndexOf('\\');
                    if (i != -1)
                    {
                        runtimePath = runtimePath.Substring(0, i);
                    }

                    runtimePath = runtimePath + "\\WorkflowRuntimeHostService.exe";
                    this.filePath = InstallHelpers.GetAzmanRoleStoreFilename(runtimePath);
                }



                //We will only create the azman store if functional level is 2003 or greater. In lower levels, 
                //the container creation will succeed, but when we try to write to it, it would fail.

                string domainLevel = ADHelper.GetDomainFunctionalLevel(this.domainController);
                // Only the exact string "0" is rejected. The exception leaves through finally, and
                // no output is written.
                if (domainLevel.Equals("0", StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotSupportedException(Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.ERR_NEWADROLESTORE_DOMAIN_LEVEL);
                }

                // Everything after the first comma is the parent DN, so CN=A,CN=B,DC=x gives
                // CN=B,DC=x. A DN with no comma, or with one at index 0, skips this step.
                int iSep = this.ContainerDN.IndexOf(',');
                if (iSep > 0)
                {
                    //create all containers required, in case at least the parent to the holder is not created.
                    string holderDN = this.ContainerDN.Substring(iSep +1 );
                    ADHelper.CreateContainer(holderDN, this.domainController, null, null);
                }


                // A separate runspace keeps the snap-in and the script's declarations out of the
                // caller's session. It is disposed in finally.
                runspaceADCmdlets = RunspaceFactory.CreateRunspace();
                runspaceADCmdlets.Open();

                //Create and invoke add-pssnapin
                Pipeline pipelineSnapIn = runspaceADCmdlets.CreatePipeline();
                // The azman snap-in is added before the script runs, because the script calls its
                // cmdlets.
                Command cmdSnapIn = new Command(EnglishOnly.CMDLET_ADD_PSSNAPIN);
                cmdSnapIn.Parameters.Add(EnglishOnly.CMDLET_PARAM_NAME, EnglishOnly.OBROTRO_WF_SNAPIN_AZMAN);
                pipelineSnapIn.Commands.Add(cmdSnapIn);
                pipelineSnapIn.Invoke();


                string connstr1 = null;
                if (this.filePath.Contains("://"))
                {
                    connstr1 = this.filePath;
                }
                else
                {
                    connstr1 = string.Format(
                        CultureInfo.InvariantCulture,
                        EnglishOnly.XML_PATH_FORMAT,
                        this.filePath);
                }

                string connstr2 = null;
                if (this.domainController != null && this.domainController.Length > 0)
                {
                    connstr2 = string.Format(
                        CultureInfo.InvariantCulture, 
                        EnglishOnly.LDAP_PATH_FORMAT,
                        this.domainController,
                        this.containerDN);
                }
                else
                {
                    connstr2 = string.Format(
                        CultureInfo.InvariantCulture, 
                        EnglishOnly.LDAP_PATH_LOCAL_FORMAT,
                        this.containerDN);
                }

                string scriptText1 = null;
                // Both connection strings are escaped because they become defaults inside
                // double-quoted script text.
                if (this.SecurityADCredentials == null)
                {
                    scriptText1 = string.Format(
                        CultureInfo.InvariantCulture,
                        AZMAN_COPY_SCRIPT_SIMPLE, 
                        EscapeScriptValue(connstr1), 
                        EscapeScriptValue(connstr2));
                }
                else
                {
                    scriptText1 = string.Format(
                        CultureInfo.InvariantCulture,
                        AZMAN_COPY_SCRIPT_WITH_CREDS, 
                        EscapeScriptValue(connstr1), 
                        EscapeScriptValue(connstr2));
                }

                // The flag true runs the text as a script, which declares the copy routine. The
                // second command in the same pipeline then calls the command named by
                // EnglishOnly.CMDLET_COPY_AZMAN_STORE.
                Command createAzmanDB = new Command(scriptText1, true);
                if (this.SecurityADCredentials != null)
                {
                    runspaceADCmdlets.SessionStateProxy.SetVariable(EnglishOnly.PS_VARNAME_CRED, this.SecurityADCredentials);
                }

                //run copy azman script
                Pipeline pipelineScript = runspaceADCmdlets.CreatePipeline();
                pipelineScript.Commands.Add(createAzmanDB);


                Command copyAzmanScript = new Command(EnglishOnly.CMDLET_COPY_AZMAN_STORE, true);
                // These values are bound as parameter objects rather than parsed as script, so
                // they are passed unescaped.
                copyAzmanScript.Parameters.Add(EnglishOnly.CMDLET_PARAM_CONN1, connstr1);
                copyAzmanScript.Parameters.Add(EnglishOnly.CMDLET_PARAM_CONN2, connstr2);
                pipelineScript.Commands.Add(copyAzmanScript);

                try
                {
                    // A failure from the script is traced as an exit and rethrown unchanged. The
                    // finally block still disposes the runspace and the Impersonator.
                    pipelineScript.Invoke();
                }
                catch (System.Exception)
                {
                    TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                    throw;
                }

                this.WriteObject(connstr2);
            }
            finally
            {
                // Clearing a generated DN lets the next record derive it again from its own
                // DomainController. A DN passed by the user is kept.
                if (generatedContainerDN)
                {
                    this.containerDN = null;
                }

                if (runspaceADCmdlets != null)
                {
                    runspaceADCmdlets.Dispose();
                }

                if (impersonate != null)
                {
                    ((IDisposable)impersonate).Dispose();
                }
            }


            if (userHandle != IntPtr.Zero)
            {
                Impersonator.CloseHandle(userHandle);
            }



            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// Escapes a value so that it stays literal inside a double-quoted script string.
        /// </summary>
        private static string EscapeScriptValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            // The backtick is doubled first, so the backticks that are then added before quotes
            // and dollar signs are not doubled again. For example, a"b$c becomes a`"b`$c.
            return value.Replace("`", "``").Replace("\"", "`\"").Replace("$", "`$");
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
        #region IDisposable Members

        /// <summary>
        /// Disposes resources here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
