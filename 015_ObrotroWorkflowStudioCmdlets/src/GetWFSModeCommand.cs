/*
 * Reports, as one WFSMode value, how the workflow services are set up on this machine.
 * ProcessRecord asks the shared GetInstalledRuntimes helpers of the workflow-runtime and
 * role-service cmdlets for their lists, and it picks the mode from whether each list has entries.
 * Around that choice it swaps in a fresh trace correlation activity ID and puts the caller's ID
 * back afterwards, so the events it logs group under their own activity. BeginProcessing sets up
 * the trace source that ProcessRecord and EndProcessing then log to.
 */
using System;
using System.Diagnostics;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Security.Principal;
using System.ServiceProcess;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// Get the mode that workflow services is running
    /// </summary>
	[Cmdlet(VerbsCommon.Get, "WFSMode")]
    public class GetWFSModeCommand
        : Cmdlet, IDisposable
    {

        #region Override

        /// <summary>
        /// Override BeginProcessing function
        /// </summary>
        protected override void BeginProcessing()
        {
            // Sets up the cmdlet trace source before any other TraceHelper call in this cmdlet;
            // ProcessRecord and EndProcessing log to the same source.
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.GetWFSMode.BeginProcessing);
            base.BeginProcessing();
        }

        /// <summary>
        /// Override EndProcessing function
        /// </summary>
        protected override void EndProcessing()
        {
            // Closes the activity that BeginProcessing opened, and passes the same event ID that
            // BeginProcessing used to start it.
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.GetWFSMode.BeginProcessing);
            base.EndProcessing();
        }

        /// <summary>
        /// Override ProcessRecord function
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			#region setting new activity id for cmdlet
            // The caller's activity ID is saved so it can be restored at the end of ProcessRecord.
            // The transfer event records the link from the old ID to the new one before the switch
            // is made.
            Guid oldActivityId = Trace.CorrelationManager.ActivityId;
            Guid newActivityId = Guid.NewGuid();
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.GetWFSMode.SettingActivityId, newActivityId);
            Trace.CorrelationManager.ActivityId = newActivityId;

            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS,
                                   System.Diagnostics.TraceEventType.Start,
                                   EVENTID.CMDLETS.GetWFSMode.NewActivityId,
                                   newActivityId.ToString());
			#endregion

            //first check if GetWorkflowRuntimeCommand.GetInstalledRuntimes() returns null, then workflow service is not installed.
            GALRETIAWorkflowRuntime[] workflowRuntimes = GetWorkflowRuntimeCommand.GetInstalledRuntimes();
            //then check if ADRoleService.dll config is valid
            CTXADRoleService[] azmanRuntimes = GetADRoleServiceCommand.GetInstalledRuntimes();
           
            // Decision table: runtimes found and role-service runtimes found gives
            // ActiveDirectory. Runtimes found but no role-service runtimes gives SingleComputer.
            // No runtimes gives ActiveDirectory, whatever the role-service result. A null array
            // and an empty one are treated alike in both checks.
            if (workflowRuntimes != null && workflowRuntimes.Length > 0)
            {
                //wfs is installed.
		        if (azmanRuntimes != null && azmanRuntimes.Length >0)
                {
                    //ADRoleService.dll is configured.
                    WriteObject(WFSMode.ActiveDirectory);
                }
                else
                {
                    //ADRoleService.dll is not configured
                    WriteObject(WFSMode.SingleComputer);
                }
            }
            else
            {
                //none of the services are installed as domain mode.
                WriteObject(WFSMode.ActiveDirectory);
            }

            #region be sure to recover caller activity id.
            // Logs the transfer back and the stop event for the new ID, then restores the saved
            // ID, so later trace output in the session is grouped with the caller's activity
            // again.
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.GetWFSMode.SettingActivityId, oldActivityId);
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS,
                                   System.Diagnostics.TraceEventType.Stop,
                                   EVENTID.CMDLETS.GetWFSMode.RecoveryActivityId,
                                   newActivityId.ToString());
            Trace.CorrelationManager.ActivityId = oldActivityId;
			#endregion
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        #endregion

        #region Helper
       
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }
        #endregion
    }
}
