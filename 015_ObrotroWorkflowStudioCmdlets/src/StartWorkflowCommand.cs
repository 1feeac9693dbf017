/*
 * Deploys a workflow to each given runtime and then starts an instance of it there, writing what
 * the start call returns. ProcessRecord first rejects a call with no runtimes, or with no workflow
 * source among the bytes, FilePath and AssemblyFile. It then reads the assembly, XAML and rules
 * files into byte arrays and normalizes the name. For each runtime, it opens one service channel
 * for CommonCmdletFunctions.DeployAWorkflow and, when that returns a response, a second channel
 * for CommonCmdletFunctions.ScheduleAWorkflow using the first deployment.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Management.Automation;
    using System.IO;
    using System.Management;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    using System.Collections.Generic;
    
    /// <summary>
    /// Starts a new workflow instance.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Start, "Workflow")]
    public class StartWorkflowCommand : Cmdlet, IDisposable
    {

        /// <summary>
        /// Each runtime in this array gets its own deploy call and start call.
        /// </summary>
        private Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime[] workflowRT = null;
        private string name = null;
        /// <summary>
        /// Start parameters. Their keys are converted with ToString when they are copied into the
        /// dictionary sent with the start call.
        /// </summary>
        private System.Collections.Hashtable workflowParameters = null;
        /// <summary>
        /// Replaced by the contents of AssemblyFile whenever that parameter is set.
        /// </summary>
        private byte[] workflowAssembly = null;
        private string filePath = null;
        /// <summary>
        /// Passed to ScheduleAWorkflow as is; it is Guid.Empty when not bound.
        /// </summary>
        private Guid instanceId = Guid.Empty;
        private string assemblyFile = null;
        private string xamlFile = null;
        private string rulesFile = null;
        /// <summary>
        /// The parent ids default to Guid.Empty and are passed unchanged to ScheduleAWorkflow.
        /// </summary>
        private Guid parentJobID = Guid.Empty;
        private Guid parentInstanceID = Guid.Empty;
        /// <summary>
        /// Passed through to DeployAWorkflow together with the workflow content.
        /// </summary>
        private string passwordCertificate = null;


        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 0, 
            Mandatory = true, 
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true)]
        [Alias("wfrt")]
        public Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return this.workflowRT; }
            set { this.workflowRT = value; }
        }

        /// <summary>
        /// Workflow name
        /// </summary>
        [Parameter(Position=1, Mandatory = true)]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Workflow startup parameters
        /// </summary>
        [Parameter]
        [Alias("params")]
        public System.Collections.Hashtable WorkflowParameters
        {
            get { return this.workflowParameters; }
            set { this.workflowParameters = value; }
        }

        /// <summary>
        /// Workflow pseudo-code assembly
        /// </summary>
        [Parameter]
        [Alias("asm")]
        public byte[] WorkflowAssembly
        {
            get { return this.workflowAssembly; }
            set { this.workflowAssembly = value; }
        }


        /// <summary>
        /// File path
        /// </summary>
        [Alias("file")]
        [Parameter]
        public string FilePath
        {
            get { return this.filePath; }
            set { this.filePath = value; }
        }


        /// <summary>
        /// Instance Id
        /// </summary>
        [Alias("id")]
        [Parameter]
        public Guid InstanceId
        {
            get { return this.instanceId; }
            set { this.instanceId = value; }
        }


        /// <summary>
        /// AssemblyFile
        /// </summary>
        [Parameter]
        [Alias("asmf")]
        public string AssemblyFile
        {
            get { return this.assemblyFile; }
            set { this.assemblyFile = value; }
        }

        /// <summary>
        /// XAMLFile
        /// </summary>
        [Alias("xaml")]
        [Parameter]
        public string XAMLFile
        {
            get { return this.xamlFile; }
            set { this.xamlFile = value; }
        }


        /// <summary>
        /// RulesFile
        /// </summary>
        [Alias("rule")]
        [Parameter]
        public string RulesFile
        {
            get { return this.rulesFile; }
            set { this.rulesFile = value; }
        }

        /// <summary>
        /// Parent Job ID
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter]
        [Alias("parent")]
        public Guid ParentJobID
        {
            get { return this.parentJobID; }
            set { this.parentJobID = value; }
        }

        /// <summary>
        /// Parent Instance ID
        /// </summary>
        [Alias("prntinst")]
        [Parameter]
        public Guid ParentInstanceID
        {
            get { return this.parentInstanceID; }
            set { this.parentInstanceID = value; }
        }

        /// <summary>
        /// Password encryption Certificate
        /// </summary>
        [Alias("cert")]
        [Parameter]
        public string PasswordCertificate
        {
            get { return this.passwordCertificate; }
            set { this.passwordCertificate = value; }
        }

        protected override void BeginProcessing()
        {
            // The trace source is initialized before the activity starts. EndProcessing stops the
            // activity under the same trace point.
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)TracePoints.CMDLETS_STARTWORKFLOW_BEGINPROC);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)TracePoints.CMDLETS_STARTWORKFLOW_BEGINPROC);
            base.EndProcessing();
        }

        /// <summary>
        /// This method gets called once for each cmdlet in the pipeline.
        /// </summary>
        protected override void ProcessRecord()
        {

            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // A null runtime array writes a non-terminating error and ends this record, calling
            // TraceExit first.
            if (this.WorkflowRuntime == null)
            {
                this.WriteError(
                    new ErrorRecord(
                    new ArgumentException(),
                    Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.ERR_PARAM_NORUNTIME_STARTWF,
                    ErrorCategory.InvalidArgument,
                    null));

                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);

                return;
            }

            // At least one of WorkflowAssembly, FilePath or AssemblyFile must be non-empty; XAML
            // and rules alone are not enough.
            if ((this.WorkflowAssembly == null || this.WorkflowAssembly.Length == 0) && 
                (this.FilePath == null || this.FilePath.Length == 0) &&
                (this.AssemblyFile == null || this.AssemblyFile.Length == 0))
            {
                this.WriteError(
                    new ErrorRecord(
                    new ArgumentException(),
                    Obrotro.WorkflowStudio.Cmdlets.Properties.Resources.ERR_PARAM_NOWORKFLOW_STARTWF,
                    ErrorCategory.InvalidArgument,
                    null));

                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // AssemblyFile takes precedence. Its bytes overwrite WorkflowAssembly on this
            // instance, so they also remain there for later records.
            if (this.AssemblyFile != null && this.AssemblyFile.Length > 0)
            {
               this.WorkflowAssembly  = CommonCmdletFunctions.PutFileInArray(this.AssemblyFile);
            }

            byte[] xaml = null;
            // XAML and rules are optional; when they are not given, DeployAWorkflow receives null
            // for them.
            if (this.XAMLFile != null && this.XAMLFile.Length > 0)
            {
                xaml = CommonCmdletFunctions.PutFileInArray(this.XAMLFile);
            }


            byte[] rules = null;
            if (this.RulesFile != null && this.RulesFile.Length > 0)
            {
                rules = CommonCmdletFunctions.PutFileInArray(this.RulesFile);
            }


            Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WCFChannelGenerator wcFChannelGenerator = new WCFChannelGenerator();

            string wfName = Name;

            // A name with no dot is repeated after EnglishOnly.DOT_CHAR, so Payroll becomes
            // Payroll + DOT_CHAR + Payroll. A name that already contains a dot is kept as it is.
            int iport = wfName.IndexOf('.');
            if (iport == -1)
            {
                wfName = wfName + EnglishOnly.DOT_CHAR + wfName;
            }

            foreach (Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime wrt in workflowRT)
            {
                // Reset for each runtime, so a runtime whose channel fails never starts with
                // another runtime's deployment.
                DeployWorkflowResponse deployResp = null;

                IWCFWorkflowService clientChannel = null;
                clientChannel = wcFChannelGenerator.GetWorkflowServiceChannel(wrt.ServerName, wrt.ServiceName);
                // Deploy and start use separate channels. This one is closed right after
                // DeployAWorkflow, and a new one is opened for the start call.
                if (clientChannel != null)
                {
                    deployResp = CommonCmdletFunctions.DeployAWorkflow(
                        clientChannel, wfName, wrt, this.FilePath, this.WorkflowAssembly, xaml, rules, passwordCertificate);
                    clientChannel.Close();
                }

                // Without a deployment response, this runtime is skipped without writing an error.
                if (deployResp != null)
                {
                    clientChannel = wcFChannelGenerator.GetWorkflowServiceChannel(wrt.ServerName, wrt.ServiceName);
                    if (clientChannel != null)
                    {
                        Dictionary<string, object> startParams = new Dictionary<string, object>();
                        if (this.WorkflowParameters != null)
                        {
                            // Two keys with the same string form, such as 1 and "1", make
                            // Dictionary.Add throw ArgumentException.
                            foreach (System.Collections.DictionaryEntry entry in this.WorkflowParameters)
                            {
                                startParams.Add(entry.Key.ToString(), entry.Value);
                            }
                        }

                        // Only WFDeployment[0] is started. InstanceId, ParentJobID and
                        // ParentInstanceID come from the parameters, and the remaining arguments
                        // are fixed values.
                        StartWorkflowResponse response = 
                        CommonCmdletFunctions.ScheduleAWorkflow(
                            clientChannel,
                            this.InstanceId,
                            wrt, 
                            deployResp.WFDeployment[0],
                            Guid.Empty,
                            this.ParentJobID,
                            this.ParentInstanceID,
                            Guid.Empty,
                            null, 
                            true, 
                            null,
                            null,
                            startParams);

                        // Written with enumeration on, so a collection in Workflow is emitted item
                        // by item.
                        if (response != null)
                        {
                            this.WriteObject(response.Workflow, true);
                        }
                        clientChannel.Close();
                    }
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);

        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
        #region IDisposable Members

        /// <summary>
        /// Dispose resources here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
