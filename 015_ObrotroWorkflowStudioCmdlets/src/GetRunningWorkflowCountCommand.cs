/*
 * Asks one workflow runtime service how many workflows it is running and writes that count to the
 * pipeline. The call goes over a WCF channel built from the runtime's server and service names.
 * BeginProcessing sets up the cmdlet trace source and opens activity 1533, and EndProcessing stops
 * it, so every ProcessRecord call is traced inside that activity. Each pipeline record is handled
 * on its own, with a new channel that is closed after the call.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Management.Automation;
    using System.ServiceModel;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using resS = Obrotro.WorkflowStudio.Cmdlets.Properties.Resources;

    [Cmdlet(VerbsCommon.Get, "RunningWorkflowCount")]
    public class GetRunningWorkflowCountCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Backing field for WorkflowRuntime, replaced each time a record is bound from the
        /// pipeline.
        /// </summary>
        private GALRETIAWorkflowRuntime workflowRT;

        [Alias("wfrt")]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty()]
        public GALRETIAWorkflowRuntime WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

        #region Cmdlet overrides
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile,
                SourceNameConstants.CMDLETS);

            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1533);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1533);

            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // ValidateNotNullOrEmpty rejects a null binding, so this branch only guards direct
            // use. It writes a non-terminating error and returns, so later pipeline records still
            // run.
            if (WorkflowRuntime == null)
            {
                ErrorRecord err = new ErrorRecord(new ArgumentException(), resS.ERR_PARAM_NORUNTIME_GETRUNNINGWFCOUNT, ErrorCategory.InvalidArgument, WorkflowRuntime);
                TraceHelper.TraceError(
                         SourceNameConstants.CMDLETS,
                         10300,
                         resS.ERR_PARAM_NORUNTIME_GETRUNNINGWFCOUNT, err.ToString());


                WriteError(err);
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            WCFChannelGenerator generator = new WCFChannelGenerator();
            IWCFWorkflowService channel = null;

            // If no channel is returned, no call is made, nothing is written and no error is
            // reported for this record.
            channel = generator.GetWorkflowServiceChannel(WorkflowRuntime.ServerName, WorkflowRuntime.ServiceName);
            if (channel != null)
            {
                GetRunningWFCountResponse response = channel.GetRunningWorkflowCount();

                // The trace message joins the server name and service user name with no separator,
                // so "srv01" and "svcwf" give "srv01svcwf", followed by the count.
                TraceHelper.TraceInformation(
                    SourceNameConstants.CMDLETS,
                    
						11006,
						WorkflowRuntime.ServerName + WorkflowRuntime.ServiceUsername,response.Count);


                TraceHelper.TraceInformation(
                    SourceNameConstants.CMDLETS,
					
					11005, null);

                // The count is written before the channel is closed, so a failure in Close comes
                // after the value is already in the pipeline.
                WriteObject(response.Count);
                channel.Close();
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
