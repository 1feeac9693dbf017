using System;
using System.Management.Automation;
using System.ServiceModel;
using System.ServiceProcess;

using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.ServiceModel.Channels;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// Cmdlet to immediately run an existing scheduled job on the specified workflow runtime(s).  If a scheduled workflow job does not
    /// exist with the specified ID, an error will be returned.
    /// </summary>
    [Cmdlet("Run", "ScheduledWorkflow")]
    public class RunScheduledWorkflowCommand : Cmdlet, IDisposable
{
        // From WorkflowRuntime - used to refer to the earlier deployment.
        private Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime[] workflowRT = null;


        /// <summary>
        /// Gets or sets the Workflow Runtime to run on
        /// </summary>
        [Alias("wfrt"), Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty]
        public Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return this.workflowRT; }
            set { workflowRT = value; }
        }

        
        private Guid jobID = Guid.Empty;

        /// <summary>
        /// Gets or sets the JobID to run on the runtime(s)
        /// </summary>
        [Alias("jid"), Parameter(Mandatory = true), ValidateNotNullOrEmpty]
        public Guid JobID
        {
            get { return this.jobID; }
            set { jobID = value; }
        }

        #region Cmdlet Pipeline Execution
        /// <summary>
        /// One-time initialization code intended for executing prior to this cmdlet actually processing data.
        /// </summary>
        protected override void BeginProcessing()
        {
            //production logging
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            // The source must be initialized before the activity starts. EndProcessing stops the
            // activity with the same ID.
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1546);
           
            base.BeginProcessing();
        }


        /// <summary>
        /// One-time Cleanup of variables and other reference objects used throughout the operation of this cmdlet.
        /// </summary>
        protected override void EndProcessing()
        {
            // Must use the same activity ID as BeginProcessing.
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1546);

            base.EndProcessing();
        }


        /// <summary>
        /// Entry method for executing the main part of this task once the parameters have been pre-bound with this binary.
        /// <remarks>This method will continue to run until all pipeline entries have been consumed.</remarks>
        /// </summary>
        protected override void ProcessRecord()
        {
            // Runs once per pipeline input; each call handles every runtime in the bound array.
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // Writes a non-terminating error and returns, so later pipeline input is still
            // processed.
            if (WorkflowRuntime == null)
            {
                //Write an Error back to the cmdlet.
                ErrorRecord er = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NORUNTIME_RUNSCHEDWF, ErrorCategory.InvalidArgument, null);
                this.WriteError(er);

                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            try
            {
                WCFChannelGenerator ChannelGenerator = new WCFChannelGenerator();
                IWCFWorkflowService wcfServiceProxy = null;

                // Iterate throug the runtimes, executing the job on each one.
                foreach (GALRETIAWorkflowRuntime runtime in WorkflowRuntime)
                {
                    wcfServiceProxy = null;
                    // Each runtime gets its own channel, built from its server and service name.
                    // When no channel comes back, that runtime is skipped and no error is written.
                    wcfServiceProxy = ChannelGenerator.GetWorkflowServiceChannel(runtime.ServerName, runtime.ServiceName);

                    if (wcfServiceProxy != null)
                    {
                        RunScheduledWorkflowRequest request = new RunScheduledWorkflowRequest();
                        // The request names only this runtime, so each service is asked to run the
                        // job on itself alone.
                        request.WorkflowRuntime = new GALRETIAWorkflowRuntime[1];
                        request.WorkflowRuntime[0] = runtime;
                        request.JobId = JobID;

                        // A null response writes nothing. Otherwise response.Workflow is written
                        // with enumeration, so a collection reaches the pipeline item by item.
                        StartWorkflowResponse response = wcfServiceProxy.RunScheduledWorkflow(request);

                        // Mirror the ScheduleAWorkflow return set.
                        if (response != null)
                        {
                            // Report the activation has been requested to the host.
                            this.WriteObject(response.Workflow, true);
                        }
                        
                        ((ICommunicationObject)wcfServiceProxy).Close();
                    }
                }

            }
            catch (System.Exception e)
            {
                // The exception is traced and rethrown, which ends the cmdlet with a terminating
                // error. Runtimes after the failing one are not reached.
                TraceHelper.TraceException(SourceNameConstants.CMDLETS, System.Diagnostics.TraceEventType.Error, e, 10303);
                throw e;
            }


            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }



        /// <param name="TaskName">The name of the task used in scheduling and deploying it.</param>
        /// <param name="RunResult">Return status of the task execution.</param>
        /// <param name="LastError">Last error produced by the workflow.</param>
        /// <param name="Notes">Any user-defined notes from the logging.</param>
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }



        #endregion




        #region IDisposable Members
        /// <summary>
        /// Dispose all bound references if they are not managed correctly through the event model.
        /// </summary>

        public void Dispose()
        {
        }
        #endregion

    }





}
