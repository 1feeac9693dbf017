/*
 * Tells each given workflow runtime to run the scheduled job identified by JobID now, and writes
 * the workflow each runtime reports back. For every runtime, a WCF channel is opened from its
 * server and service names, a request naming only that runtime and the job is sent, and the
 * channel is closed. BeginProcessing and EndProcessing wrap all records in trace activity 1546.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Diagnostics;
    using System.Management.Automation;
    using System.ServiceModel;
    using Obrotro.WorkflowStudio.Cmdlets.Properties;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using resS = Obrotro.WorkflowStudio.Cmdlets.Properties.Resources;



    [Cmdlet(VerbsLifecycle.Invoke, "ScheduledWorkflow")]
    public class InvokeScheduledWorkflowCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Starts as Guid.Empty. JobID is mandatory, so a bound value replaces this before
        /// ProcessRecord runs.
        /// </summary>
        Guid jobID = Guid.Empty;
        GALRETIAWorkflowRuntime[] workflowRT;


        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("wfrt")]
        [ValidateNotNullOrEmpty()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

        [Parameter(Mandatory = true)]
        [Alias("jid")]
        [ValidateNotNullOrEmpty()]
        public Guid JobID
        {
            get { return jobID; }
            set { jobID = value; }
        }

        #region Cmdlet overrides
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile,
                SourceNameConstants.CMDLETS);

            //trace track start
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1546);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            //trace track stop
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1546);
            base.EndProcessing();
        }


        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // Writes a non-terminating error with no target object and returns, so other pipeline
            // records are still processed.
            if (WorkflowRuntime == null)
            {
                WriteError(new ErrorRecord(
                    new ArgumentException(),
                    resS.ERR_PARAM_NORUNTIME_RUNSCHEDWF,
                    ErrorCategory.InvalidArgument,
                    null));

                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }
            
            try
            {
                // One generator serves every runtime in this record, and each runtime gets its own
                // channel.
                WCFChannelGenerator generator = new WCFChannelGenerator();
                IWCFWorkflowService channel;
                foreach (GALRETIAWorkflowRuntime wfrt in WorkflowRuntime)
                {
                    channel = null;

                    channel = generator.GetWorkflowServiceChannel(wfrt.ServerName, wfrt.ServiceName);
                    // A runtime for which no channel is returned is skipped silently, and the loop
                    // moves on to the next one.
                    if (channel != null)
                    {

                        RunScheduledWorkflowRequest runWFRequest = new RunScheduledWorkflowRequest();

                        // The request holds a one-element array containing only the current
                        // runtime. A call with three runtimes therefore sends three separate
                        // requests, each naming one runtime.
                        runWFRequest.WorkflowRuntime = new GALRETIAWorkflowRuntime[1];
                        runWFRequest.WorkflowRuntime[0] = wfrt;
                        runWFRequest.JobId = JobID;

                        StartWorkflowResponse response = channel.RunScheduledWorkflow(runWFRequest);
                        if (response != null)
                        {
                            // Passing true enumerates response.Workflow, so if it is a collection
                            // each item is written separately.
                            WriteObject(response.Workflow, true);
                        }
                        channel.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is traced under id 10303 and rethrown. This ends the loop, so
                // runtimes after the failing one are not contacted and TraceExit below is not
                // reached.
                TraceHelper.TraceException(SourceNameConstants.CMDLETS,
                    TraceEventType.Error,
                    e,
                    10303);
                throw e;

            }
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);

        }

		private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
		{
			
		}

        #endregion
        #region IDiposable Members

        public void Dispose()
        {

        }
       
        #endregion

    }
}
