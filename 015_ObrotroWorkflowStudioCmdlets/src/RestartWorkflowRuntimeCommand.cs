namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Globalization;
    using System.ServiceProcess;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using System.Diagnostics;
    using System.Threading;
    using System.Management;


    /// <summary>
    /// Stops and restarts every running host service on this machine. The cmdlet takes no
    /// parameters.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Restart, "WorkflowRuntime")]
    public class RestartWorkflowRuntimeCommand : Cmdlet, IDisposable
    {
        #region Command Implementation
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1554);

            base.BeginProcessing();
        }

        /// <summary>
        /// EndProcessing()
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1554);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // preserve activity id so it can be recovered later after
            // associating with another activity
            Guid oldGuid = Trace.CorrelationManager.ActivityId;

            // The restart is traced under a fresh activity id. Transfer events link it to the
            // caller's activity, which is restored afterwards.
            Guid newGuid = Guid.NewGuid();
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, 1513, newGuid);

            Trace.CorrelationManager.ActivityId = newGuid;
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS, TraceEventType.Start, 1503, newGuid.ToString());


            //
            // Restart the running runtime services.
            // 
            RestartRunningRuntimes(this);

            // The transfer back and the stop event are logged under the new id before the old id
            // is restored, so both are recorded under the restart activity.
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, 1513, oldGuid);
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS, TraceEventType.Stop, 1504, newGuid.ToString());
            Trace.CorrelationManager.ActivityId = oldGuid;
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


        /// <summary>
        /// This Api queries the running services and attempts to restart
        /// each of the runtime. For each service a progress record is logged.
        /// </summary>
        /// <param name="caller">The caller that initiates the restart.</param>
        public static void RestartRunningRuntimes(Cmdlet caller)
        {
            ServiceController[] wfServices = ServiceController.GetServices();

            int interval = 0;

            // Only services whose name starts with the host prefix and that are Running are
            // touched. Services that are already stopped stay stopped.
            foreach (ServiceController wfService in wfServices)
            {
                if (wfService.ServiceName.StartsWith(
                    EnglishOnly.WFS_HOSTSERVICE_NAME_PREFIX,
                    StringComparison.OrdinalIgnoreCase) &&
                    wfService.Status == ServiceControllerStatus.Running)
                {
                    // Every service uses activity id 0, so each progress message replaces the
                    // previous one.
                    caller.WriteProgress(new ProgressRecord(0,
                        Properties.Resources.PROGRESS_RESTART_RUNTIME,
                        string.Format(CultureInfo.CurrentUICulture,
                         Properties.Resources.PROGRESS_RESTARTING_MESSAGE_FORMAT,
                        wfService.ServiceName)));

                    //
                    // First stop the service and then attempt to restart it. This is needed to serialize the
                    // provisioning of the worklfow services.
                    //
                    wfService.Stop();
                    // Polls once a second for up to ten seconds. Refresh is needed because Status
                    // holds the value read earlier. After ten checks, it keeps waiting until
                    // Stopped is reached before Start is called.
                    for (interval = 0; interval < 10; interval++)
                    {
                        Thread.Sleep(1 * 1000);

                        wfService.Refresh();
                        if (wfService.Status == ServiceControllerStatus.Stopped)
                        {
                            break;
                        }
                    }

                    wfService.WaitForStatus(ServiceControllerStatus.Stopped);
                    wfService.Start();
                }
            }
        }
    }
}
