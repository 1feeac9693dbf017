/*
 * The cmdlet shuts down an express runtime. It takes the runtime from -Runtime or, failing that,
 * from a session variable. Unless -Force is set, it first waits until the runtime reports no
 * running workflows. It then asks the service to clean up the runtime and kills the process whose
 * id is stored in ServiceUsername. The kill happens only if that process's name matches the
 * express runtime prefix. Finally it clears the session variable. Trace activity 1551 is started
 * in BeginProcessing and stopped in EndProcessing.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Management.Automation;
    using System.Globalization;
    using System.Diagnostics;

    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;


    [Cmdlet(VerbsLifecycle.Stop, "ExpressRuntime")]
    public class StopExpressRuntimeCommand : PSCmdlet, IDisposable
    {
        GALRETIAWorkflowRuntime runtime;
        bool force = false;

        [Parameter(Position = 0, ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowRuntime Runtime
        {
            get { return runtime; }
            set { runtime = value; }
        }

        [Parameter()]
        public SwitchParameter Force
        {
            get { return force; }
            set { force = value; }
        }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1551);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1551);
            base.EndProcessing();
        }
        
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            if (Runtime == null)
            {
                // The cast throws InvalidCastException if the session variable holds an object of
                // another type.
                Runtime = (GALRETIAWorkflowRuntime)SessionState.PSVariable.GetValue(EnglishOnly.PS_VARIABLE_EXPRESSRUNTIME);

                if (Runtime == null)
                {
                    // The error's target object is the runtime, which is null at this point.
                    ErrorRecord errRecord = new ErrorRecord(
                        new ArgumentException(),
                        Properties.Resources.ERR_PARAM_NORUNTIME_STOPEXRUNTIME,
                        ErrorCategory.InvalidArgument,
                        Runtime);

                    TraceHelper.TraceError(SourceNameConstants.CMDLETS, 10300,
                        Properties.Resources.ERR_PARAM_NORUNTIME_STOPEXRUNTIME, errRecord.ToString());
                    
                    this.WriteError(errRecord);
                    TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                    return;
                }
            }

            //
            // Channel generator for the running expresss runtime.
            //
            WCFChannelGenerator channelGen = new WCFChannelGenerator();
            
            // With -Force the cmdlet logs event 11008 and goes straight to cleanup. Without it, it
            // logs 11009 and polls until the running count drops to zero.
            if (Force)
            {
                TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11008, Runtime.ServiceUsername);
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11009, Runtime.ServiceUsername);

                //
                // Keep polling the runtime process until no workflows
                // are running in it.
                //
                int workflowCount = 0;


                // Each pass sleeps three seconds before it queries. Even an idle runtime therefore
                // costs one three-second wait, and counts of 2, 1, 0 take three queries, about
                // nine seconds. A null channel leaves the count at 0, which ends the loop. The
                // loop has no upper bound.
                do
                {
                    System.Threading.Thread.Sleep(3000);

                    workflowCount = 0;
                    IWCFWorkflowService channel = null;
                    channel = channelGen.GetWorkflowServiceChannel(
                        Runtime.ServerName, Runtime.ServiceName);

                    if (channel != null)
                    {
                        GetRunningWFCountResponse response =
                            channel.GetRunningWorkflowCount();
                        // The count is reset to 0 on each pass, so a pass that gets no channel
                        // cannot reuse an earlier count.
                        workflowCount = response.Count;

                        channel.Close();
                    }


                    TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11010, workflowCount);
                }
                while (workflowCount > 0);
            }

            
            // The cleanup call uses a fresh channel, separate from the ones opened and closed
            // while polling.
            IWCFWorkflowService _channel = null;
            _channel = channelGen.GetWorkflowServiceChannel(
                Runtime.ServerName, Runtime.ServiceName);

            if (_channel != null)
            {

                // Any exception from CleanUpRuntime or Close is swallowed, so the process kill and
                // the variable reset still run. If CleanUpRuntime throws, Close is skipped.
                try
                {
                    //
                    // Deprovison the runtime service.
                    //
                    _channel.CleanUpRuntime();
                    _channel.Close();
                }
                catch
                {
                }
            }


            try
            {
                //
                // Kill the running runtime process.Cleanup the runtime process
                // for conserving resources.
                //
                Process runtimeProcess = Process.GetProcessById(
                    int.Parse(Runtime.ServiceUsername, CultureInfo.InvariantCulture));

                // The name check means a process id that now belongs to some other program is left
                // running.
                if (runtimeProcess.ProcessName.Equals(
                    EnglishOnly.WFS_EXPRESSRUNTIME_NAME_PREFIX,
                    StringComparison.OrdinalIgnoreCase))
                {
                    TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11007, 
                        runtimeProcess.Id, runtimeProcess.MachineName);
                    runtimeProcess.Kill();
                }
            }
            catch (Exception e)
            {
                // A failure here is recorded only as a trace warning, and the cmdlet continues.
                Trace.TraceWarning("Failed to terminate the WorkflowExpressRuntime process.", e);
            }

            // Every path that gets past the runtime lookup clears the variable, even when cleanup
            // or the kill failed. A later call without -Runtime then reports the no-runtime error.
            this.SessionState.PSVariable.Set(
                EnglishOnly.PS_VARIABLE_EXPRESSRUNTIME, null);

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


        public void Dispose()
        {
        }
    }
}
