/*
 * Implements a PowerShell cmdlet that changes the logging settings of one or more workflow
 * runtimes through their WCF management service. BeginProcessing sets up the cmdlet trace source
 * and starts a trace activity, and EndProcessing stops it. ProcessRecord runs between them once
 * for each pipeline input. For each runtime it opens a channel by server and service name and
 * sends an UpdateRuntimeLoggingRequest that carries the optional source level and listener name.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.ServiceProcess;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Cmdlets.Properties;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;

    [Cmdlet(VerbsCommon.Set, "RuntimeLogging")]
    public class SetRuntimeLoggingCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Backing field for WorkflowRuntime; each pipeline binding replaces the whole array before
        /// ProcessRecord runs.
        /// </summary>
        private GALRETIAWorkflowRuntime[] workflowRT;
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("wfrt")]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return workflowRT;
            }
            set
            {
                workflowRT = value;
            }
        }

        private string listenerName;
        [Parameter()]
        [Alias("ln")]
        public string ListenerName
        {
            get
            {
                return listenerName;
            }
            set
            {
                listenerName = value;
            }
        }
        /// <summary>
        /// Kept as a plain string and passed through unchecked, so the service decides which level
        /// names it accepts.
        /// </summary>
        private string sourceLevel;
        [Alias("level")]
        [Parameter()]
        public string SourceLevel
        {
            get
            {
                return sourceLevel;
            }
            set
            {
                sourceLevel = value;
            }
        }

        protected override void BeginProcessing()
        {
            // The source has to be initialized before StartActivity and the later trace calls can
            // write to the cmdlet log.
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)TraceCodesCmdLet.PROCESS_SETRUNTIMELOGGING);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)TraceCodesCmdLet.PROCESS_SETRUNTIMELOGGING);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);
            // This branch uses WriteError, a non-terminating error, so later pipeline records are
            // still processed. It calls TraceExit before returning so that every TraceEnter stays
            // paired with an exit.
            if (WorkflowRuntime == null)
            {
                ErrorRecord errorRecord = new ErrorRecord(new ArgumentException(),
                                                                Resources.ERR_PARAM_NORUNTIME_SETRUNTIME_LOGGING,
                                                                ErrorCategory.InvalidArgument, WorkflowRuntime);
                TraceHelper.TraceError(SourceNameConstants.CMDLETS, (int)TraceCodesCmdLet.PARAM_NORUNTIME_SETRUNTIME_LOGGING, Resources.ERR_PARAM_NORUNTIME_SETRUNTIME_LOGGING, errorRecord.ToString());
                WriteError(errorRecord);
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // Now, we call the wcf client for details
            WCFChannelGenerator wcfcli = new WCFChannelGenerator();
            // Runtimes are handled in array order, each with its own channel and request. For
            // example, two runtimes give two channels, two UpdateRuntimeLogging calls and two
            // closes.
            foreach (GALRETIAWorkflowRuntime rt in WorkflowRuntime)
            {
                IWCFWorkflowService client = null;
                // When no channel is returned, that runtime is skipped without writing an error,
                // and the loop moves on.
                client = wcfcli.GetWorkflowServiceChannel(rt.ServerName, rt.ServiceName);

                if (client != null)
                {
                    UpdateRuntimeLoggingRequest request = new UpdateRuntimeLoggingRequest();

                    // An empty or missing SourceLevel or ListenerName leaves its field unset, so the
                    // request goes out with whatever default the request type has.
                    if (SourceLevel != null && SourceLevel.Length > 0)
                        request.NewSourceLevel = SourceLevel;
                    if (ListenerName != null && ListenerName.Length > 0)
                        request.ListenerName = ListenerName;
 
                    client.UpdateRuntimeLogging(request);
                    // The channel is closed as soon as its single request completes, so no channel
                    // outlives its runtime's iteration.
                    client.Close();
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// to avoid the FxCopCheck, we have to implement the IDispose with this empty method
        /// otherwise, we'll have the compile warnings
        /// </summary>
        public void Dispose()
        { }
    }
}
