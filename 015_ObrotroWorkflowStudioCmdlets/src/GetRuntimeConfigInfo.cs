/*
 * For each runtime given as a parameter or from the pipeline, the cmdlet opens a service channel
 * to that runtime's server and service and asks for its runtime configuration. It adds certificate
 * information only when -IncludeCerts is set, and writes whatever comes back to the pipeline.
 * BeginProcessing sets up the trace source and starts activity 1536, which EndProcessing stops.
 * ProcessRecord runs between them once per pipeline input, and each run is bracketed by TraceEnter
 * and TraceExit.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Management.Automation;

    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;

    using WorkflowContracts = Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using System.DirectoryServices;

    /// <summary>
    /// Returns runtime configuration
    /// Example:
    /// PS C:\>Get-RuntimeConfigInfo  -workflowRuntime $wfrt -IncludeCerts
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "RuntimeConfigInfo")]
    public class GetRuntimeConfigInfo : Cmdlet, IDisposable
    {
        #region Properties

        /// <summary>
        /// A runtime object
        /// </summary>
        private GALRETIAWorkflowRuntime[] workflowRT;

        /// <summary>
        /// Include Certs
        /// </summary>
        private bool includeCerts = false;

        /// <summary>
        /// Workflow Runtime
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias(new string[] { "wfrt" })]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

      
        [Parameter()]
        [Alias(new string[] { "cert" })]
        public SwitchParameter IncludeCerts
        {
            get { return includeCerts; }
            set { includeCerts = value; }
        }

        #endregion //Properties

        #region Command Implementation
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1536);

            base.BeginProcessing();
        }

        /// <summary>
        /// EndProcessing()
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1536);
            base.EndProcessing();
        }


        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // A null WorkflowRuntime produces a non-terminating error instead of an exception.
            // TraceExit is still called before returning, so it stays paired with the TraceEnter
            // above.
            if (WorkflowRuntime == null)
            {
                this.WriteError(new ErrorRecord(
                    new ArgumentException(),
                    Properties.Resources.ERR_PARAM_NORUNTIME_GETRUNTIMECONFIG,
                    ErrorCategory.InvalidArgument,
                    null));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // One generator serves every runtime in this record, while each runtime gets its own
            // channel from it.
            WCFChannelGenerator channelGen = new WCFChannelGenerator();

            foreach (GALRETIAWorkflowRuntime wfrt in WorkflowRuntime)
            {
                IWCFWorkflowService channel = null;
                channel = channelGen.GetWorkflowServiceChannel(wfrt.ServerName, wfrt.ServiceName);
                // A runtime whose channel comes back null is skipped without any output or error.
                if (channel != null)
                {
                    WorkflowContracts.GetRuntimeConfigInfoRequest request = new GetRuntimeConfigInfoRequest();
                    // The request holds a one-element array with only the current runtime, so each
                    // service call returns configuration for that single runtime.
                    request.WorkflowRuntime = new WorkflowContracts.GALRETIAWorkflowRuntime[1];
                    request.WorkflowRuntime[0] = wfrt;

                    // GetCertificateInfo is assigned only when the switch is present. Otherwise
                    // the request keeps its default value.
                    if (includeCerts)
                    {
                        request.GetCertificateInfo = true;
                    }
                    GetRuntimeConfigInfoResponse response = channel.GetRuntimeConfigInfo(request);
                    if (response != null && response.RuntimeConfigInfo != null)
                    {
                        // Passing true enumerates a collection result, so each item becomes its
                        // own pipeline object.
                        this.WriteObject(response.RuntimeConfigInfo, true);
                    }
                    // The channel is closed after each runtime before the next one's channel is
                    // opened.
                    channel.Close();
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// Api to log the progress of this handler.
        /// </summary>
        /// <param name="TaskName">TaskName that started the handler.</param>
        /// <param name="RunResult">RunResult of running the handler.</param>
        /// <param name="LastError">LastError got when running the command.</param>
        /// <param name="Notes">Any notes about the run.</param>
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
