/*
 * Drives the Obrotro.WorkflowStudio PowerShell cmdlets from an in-process runspace to find
 * runtimes on a host, list and track jobs, and deploy, schedule, enable, disable or remove
 * workflows. Connect must run first: it opens the runspace held in myRunSpace and fills runtimes.
 * The operations that run cmdlets through that runspace report InvalidRunspace without it. Most
 * public operations clear lastErrorMessage and hasError on entry and set them on failure instead
 * of returning a status, so callers should read HasError and LastErrorMessage right after each
 * call. WFSMode alone uses its own short-lived runspace.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Cmdlets;
using System.Collections;
using Obrotro.WorkflowStudio.Helpers;

namespace UIHelper
{
    public class Runtime
    {
        /// <summary>
        /// Filled by Connect with one slot per output object; only outputs that are
        /// GALRETIAWorkflowRuntime are stored, packed from the front.
        /// </summary>
        GALRETIAWorkflowRuntime[] runtimes;
        /// <summary>
        /// Created by Connect, closed and set to null by Disconnect; null means not connected.
        /// </summary>
        Runspace myRunSpace;

        private string lastErrorMessage;
        private string server;
        private bool hasError;

        /// <summary>
        /// Refilled in place by RefreshJobs, and GetJobs hands out this same instance, so a list a
        /// caller holds is cleared and refilled by the next GetJobs call.
        /// </summary>
        private List<RuntimeJob> jobs = new List<RuntimeJob>();

        public Runtime()
        {

        }

        /// <summary>
        /// Rebuilds jobs from every runtime whose service is running. Get-DeployedWorkflow runs
        /// with schedules included, and each schedule instance of each returned deployment becomes
        /// one RuntimeJob. Runtimes that are not running are skipped silently. Example: with two
        /// running runtimes where the first returns nothing, the error is set but jobs from the
        /// second are still added.
        /// </summary>
        private void RefreshJobs(bool showDeletedJobs)
        {
            lastErrorMessage = "";
            hasError = false;
            if (myRunSpace == null || runtimes == null)
            {
                lastErrorMessage =  Properties.Resources.InvalidRunspace;
                hasError = true;
                return;
            }
            // Clearing happens only after the connection check, so an unconnected call leaves the
            // previous list as it was.
            jobs.Clear();

            foreach (GALRETIAWorkflowRuntime runtime in runtimes)
            {
                if (runtime.ServiceStatus != RuntimeStatus.Running)
                {
                    continue;
                }
                Collection<PSObject> result = null;
                try
                {
                    using (Pipeline pipeLine = myRunSpace.CreatePipeline())
                    {
                        Command workflowCommand = new Command("Get-DeployedWorkflow");
                        workflowCommand.Parameters.Add("WorkflowRuntime", runtime);
                        workflowCommand.Parameters.Add("IncludeSchedule", true);
                        if (showDeletedJobs)
                        {
                            // Passed as a switch, with no value.
                            workflowCommand.Parameters.Add("IncludeDeleted");
                        }
                        pipeLine.Commands.Add(workflowCommand);

                        result = pipeLine.Invoke();
                    }
                }
                catch (Exception ex)
                {
                    lastErrorMessage = ex.Message;
                    hasError = true;
                    // An exception ends the whole refresh: jobs from runtimes already processed
                    // stay in the list, and later runtimes are not queried.
                    break;
                }

                // An empty result flags the error but the loop goes on; a later runtime that
                // succeeds does not reset hasError.
                if (result == null || result.Count == 0)
                {
                    lastErrorMessage = Properties.Resources.GetDeployWorkflowFailed;
                    hasError = true;
                }
                else
                {
                   foreach (PSObject obj in result)
                    {
                        // This cast is outside the try, so a result of another type throws
                        // InvalidCastException to the caller.
                        CTXWFDeploymentInstance instance = (CTXWFDeploymentInstance)obj.BaseObject;
                        if (instance.ScheduledWorkflowInstance != null)
                        {
                            foreach (CTXWFScheduleInstance si in instance.ScheduledWorkflowInstance)
                            {
                                if (si.ParentJobId.ToString().Length > 0)
                                {
                                    RuntimeJob scheduleInstance = new RuntimeJob();
                                    scheduleInstance.FullName = instance.WorkflowName;
                                    scheduleInstance.DeployedBy = instance.DeployedBy_Name;
                                    scheduleInstance.WorkflowStrongName = instance.WorkflowStrongName;
                                    scheduleInstance.ScheduledOn = si.ScheduledOn;
                                    scheduleInstance.ScheduledInstance = si;
                                    scheduleInstance.DeploymentInstance = instance;
                                    // The runtime name comes from the deployment instance's own
                                    // WorkflowRuntime, not from the loop variable.
                                    GALRETIAWorkflowRuntime wfRuntime = instance.WorkflowRuntime;
                                    scheduleInstance.Runtime = wfRuntime.ServiceName;
                                    jobs.Add(scheduleInstance);
                                }
                            }
                        }
                    }
                }
            }
        }

        public string LastErrorMessage
        {
            get { return lastErrorMessage; }
            set { lastErrorMessage = value; }
        }

        public bool HasError
        {
            get { return hasError; }
            set { hasError = value; }
        }

        public GALRETIAWorkflowRuntime[] Runtimes { get { return runtimes; } }

        /// <summary>
        /// Because myRunSpace is assigned before Open, this also reads true when Open or
        /// Get-WorkflowRuntime failed inside Connect.
        /// </summary>
        public bool IsConnected { get { return myRunSpace == null ? false : true; } }

        /// <summary>
        /// Opens the connection runspace and loads the runtime services of serverName into
        /// runtimes. Any exception is caught and reported through lastErrorMessage and hasError. If
        /// the failure comes before the cmdlet returns, runtimes keeps its earlier value.
        /// </summary>
        public void Connect(string serverName)
        {
            lastErrorMessage = "";
            hasError = false;
            try
            {
                server = serverName; 
                RunspaceConfiguration runSpaceConfig = RunspaceConfiguration.Create();
                PSSnapInException warning;
                // Loads the snap-in that provides the cmdlets; the warning from the out parameter
                // is not inspected.
                runSpaceConfig.AddPSSnapIn("Obrotro.WorkflowStudio.Core", out warning);

                myRunSpace = RunspaceFactory.CreateRunspace(runSpaceConfig);
                myRunSpace.Open();

                Collection<PSObject> output;

                using (Pipeline pipeLine = myRunSpace.CreatePipeline())
                {
                    Command runtimeCommand = new Command("Get-WorkflowRuntime");
                    runtimeCommand.Parameters.Add("HostServer", server);
                    // Passed as a switch.
                    runtimeCommand.Parameters.Add("Service");
                    pipeLine.Commands.Add(runtimeCommand);

                    output = pipeLine.Invoke();
                }

                runtimes = new GALRETIAWorkflowRuntime[output.Count];
                int i = 0;
                foreach (PSObject obj in output)
                {

                    // The as-cast yields null for other types, which are skipped without advancing
                    // i. Example: outputs [runtime A, string, runtime B] give runtimes = [A, B,
                    // null].
                    GALRETIAWorkflowRuntime runtime = obj.BaseObject as GALRETIAWorkflowRuntime;
                    if (runtime != null)
                    {
                        runtimes[i] = runtime;
                        i++;
                    }
                }
            }
            catch (Exception e)
            {
                lastErrorMessage = e.Message;
                hasError = true;
            }
        }

        /// <summary>
        /// Looks up the job's runtime by service name and runs Get-Workflow for the job's ID with
        /// child jobs included. Returns the Started, Completed, Aborted and Terminated events of
        /// every returned instance, in result and record order. Nothing here is caught, so a cmdlet
        /// failure throws to the caller. An empty result returns an empty list without setting an
        /// error. If no runtime matches, null is passed as WorkflowRuntime.
        /// </summary>
        public List<EventItem> GetWorkflowTrackingData(RuntimeJob job)
        {
            Collection<PSObject> result;
            List<EventItem> events = new List<EventItem>();

            lastErrorMessage = "";
            hasError = false;

            if (myRunSpace == null)
            {
                lastErrorMessage =  Properties.Resources.InvalidRunspace;
                hasError = true;
                return events;
            }

            GALRETIAWorkflowRuntime runtime = FindRuntimeByName(job.Runtime);

            using (Pipeline pipeLine = myRunSpace.CreatePipeline())
            {
                Command getWorkflowCommand = new Command("Get-Workflow");
                getWorkflowCommand.Parameters.Add("WorkflowRuntime", runtime);

                // Only the single ID in jobIds[0] is sent, as a string.
                string[] jobIds = { job.ID.ToString() };

                getWorkflowCommand.Parameters.Add("JobIds", jobIds[0]);
                getWorkflowCommand.Parameters.Add("IncludeChildJobs", true);

                pipeLine.Commands.Add(getWorkflowCommand);

                result = pipeLine.Invoke();
            }

            if (result == null || result.Count == 0)
            {
                return events;
            }
            else
            {
                foreach (PSObject psObject in result)
                {
                    GALRETIATrackingWorkflowInstance wfInstance = (GALRETIATrackingWorkflowInstance)psObject.BaseObject;

                    foreach (WorkflowEventNotificationRecord record in wfInstance.WorkflowEvents)
                    {
                        // All other events, such as Created, Idle or Persisted, are dropped.
                        if (record.WorkflowEvent == TrackingWorkflowEvent.Completed ||
                            record.WorkflowEvent == TrackingWorkflowEvent.Aborted ||
                            record.WorkflowEvent == TrackingWorkflowEvent.Started ||
                            record.WorkflowEvent == TrackingWorkflowEvent.Terminated)
                        {
                            EventItem event_item = new EventItem();
                            event_item.Date = record.EventDateTime;
                            event_item.ErrorMessage = record.ErrorMsg;
                            event_item.WorkflowEvent = record.WorkflowEvent;
                            event_item.Exception = record.WorkflowException;
                            event_item.WorkflowName = wfInstance.WorkflowType;
                            events.Add(event_item);
                        }
                    }
                }
            }

            return events;
        }
        
        /// <summary>
        /// Returns the shared list itself, not a copy; a failed refresh still returns a list, so
        /// check HasError.
        /// </summary>
        public List<RuntimeJob> GetJobs(bool showDeletedJobs)
        {
            RefreshJobs(showDeletedJobs);
            return jobs;
        }

        /// <summary>
        /// Opens its own local runspace, leaving the connected one untouched, and closes it in finally on every path.
        /// Reports ActiveDirectory (as Get-WFSMode does with no local runtime) when the shell returns
        /// nothing or throws; exceptions are traced, not rethrown.
        /// </summary>
        public WFSMode WFSMode
        {
            get
            {
                // The error state is cleared here but nothing in this getter sets it, since
                // failures are traced instead. The local myRunSpace hides the field of the same
                // name.
                lastErrorMessage = "";
                hasError = false;
                Runspace myRunSpace = null;
                try
                {
                    RunspaceConfiguration runSpaceConfig = RunspaceConfiguration.Create();
                    PSSnapInException warning;
                    runSpaceConfig.AddPSSnapIn("Obrotro.WorkflowStudio.Core", out warning);

                    myRunSpace = RunspaceFactory.CreateRunspace(runSpaceConfig);
                    myRunSpace.Open();

                    Collection<PSObject> output;

                    using (Pipeline pipeLine = myRunSpace.CreatePipeline())
                    {
                        Command runtimeCommand = new Command("Get-WFSMode");
                        pipeLine.Commands.Add(runtimeCommand);

                        output = pipeLine.Invoke();
                    }

                    // Only the first output object is used, cast directly from its BaseObject.
                    return output == null || output.Count == 0 ? WFSMode.ActiveDirectory : (WFSMode)output[0].BaseObject;
                }
                catch (Exception e)
                {
                    Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, e, EventID.GeneralException);
                }
                finally
                {
                    if (myRunSpace != null)
                    {
                        myRunSpace.Close();
                    }
                }
                // Reached only when the try block threw, since it returns on every other path.
                return WFSMode.ActiveDirectory;
            }
        }

        /// <summary>
        /// Closes and forgets the runspace but keeps runtimes and jobs, so FindRuntimeByName and
        /// Runtimes still answer from the last connection.
        /// </summary>
        public void Disconnect()
        {
            lastErrorMessage = "";
            hasError = false;
            if (myRunSpace != null)
            {
                myRunSpace.Close();
                myRunSpace = null;
            }
        }

        /// <summary>
        /// Runs Send-Workflow with the assembly bytes and returns the first deployment instance it
        /// outputs. Returns null with the error state set when not connected, when the cmdlet
        /// returns nothing, or when anything throws, including the cast.
        /// </summary>
        public CTXWFDeploymentInstance DeployWorkflow(GALRETIAWorkflowRuntime runtime, byte[] workflowAssembly, string workflowFullName)
        {
            lastErrorMessage = "";
            hasError = false;
            if (myRunSpace == null)
            {
                lastErrorMessage =  Properties.Resources.InvalidRunspace;
                hasError = true;
                return null;
            }

            Collection<PSObject> result;
            try
            {
                using (Pipeline pipeLine = myRunSpace.CreatePipeline())
                {
                    Command sendWorkflowCommand = new Command("Send-Workflow");
                    sendWorkflowCommand.Parameters.Add("Name", workflowFullName);
                    sendWorkflowCommand.Parameters.Add("WorkflowRuntime", runtime);
                    sendWorkflowCommand.Parameters.Add("WorkflowAssembly", workflowAssembly);
                    pipeLine.Commands.Add(sendWorkflowCommand);
                    result = pipeLine.Invoke();
                }

                if (result == null || result.Count == 0)
                {
                    lastErrorMessage =  Properties.Resources.WorkflowStartFailure;
                    hasError = true;
                    return null;
                }

                return (CTXWFDeploymentInstance)result[0].BaseObject;
            }
            catch (Exception e)
            {
                lastErrorMessage = e.Message;
                hasError = true;
                return null;
            }
        }

        /// <summary>
        /// Returns the first runtime whose ServiceName matches ignoring case, e.g. "wfhost" matches
        /// "WFHost". Returns null before Connect fills runtimes or when nothing matches, and leaves
        /// the error state untouched.
        /// </summary>
        public GALRETIAWorkflowRuntime FindRuntimeByName(string serviceName)
        {
            if (runtimes == null)
            {
                return null;
            }

            foreach (GALRETIAWorkflowRuntime runtime in runtimes)
            {
                if (string.Compare(runtime.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return runtime;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs Remove-ScheduledWorkflow for one job ID. Pipeline exceptions are not caught, and an
        /// empty result sets workflowRemoveScheduleFailed.
        /// </summary>
        public void RemoveWorkflowSchedule(GALRETIAWorkflowRuntime runtime, string jobId)
        {
            lastErrorMessage = "";
            hasError = false;
            if (myRunSpace == null)
            {
                lastErrorMessage =  Properties.Resources.InvalidRunspace;
                hasError = true;
                return;
            }

            Collection<PSObject> result;
            using (Pipeline pipeLine = myRunSpace.CreatePipeline())
            {
                Command removeScheduleCommand = new Command("Remove-ScheduledWorkflow");

                removeScheduleCommand.Parameters.Add("WorkflowRuntime", runtime);
                removeScheduleCommand.Parameters.Add("JobID", jobId);
                pipeLine.Commands.Add(removeScheduleCommand);
                result = pipeLine.Invoke();
            }

            if (result == null || result.Count == 0)
            {
                lastErrorMessage = Properties.Resources.workflowRemoveScheduleFailed;
                hasError = true;
            }
        }
        /// <summary>
        /// Runs Set-WorkflowSchedule, passing runNow as RunImmediately and jobScheduleInfo as
        /// ScheduleData. Exceptions reach the caller, and an empty result sets
        /// WorkflowScheduleFailed.
        /// </summary>
        public void ScheduleWorkflow(GALRETIAWorkflowRuntime runtime, CTXWFDeploymentInstance deploymentInstance, bool runNow, byte[] jobScheduleInfo, Hashtable workflowParameters, string jobId)
        {
            lastErrorMessage = "";
            hasError = false;
            if (myRunSpace == null)
            {
                lastErrorMessage =  Properties.Resources.InvalidRunspace;
                hasError = true;
                return;
            }

            Collection<PSObject> result;
            using (Pipeline pipeLine = myRunSpace.CreatePipeline())
            {
                Command runWorkflowCommand = new Command("Set-WorkflowSchedule");

                runWorkflowCommand.Parameters.Add("WorkflowRuntime", runtime);
                runWorkflowCommand.Parameters.Add("DeploymentInstance", deploymentInstance);
                runWorkflowCommand.Parameters.Add("RunImmediately", runNow);
                runWorkflowCommand.Parameters.Add("ScheduleData", jobScheduleInfo);
                runWorkflowCommand.Parameters.Add("WorkflowParameters", workflowParameters);
                // An empty jobId sends no JobID parameter; jobId must not be null, since Length is
                // read on it.
                if (jobId.Length > 0)
                {
                    runWorkflowCommand.Parameters.Add("JobID", jobId);
                }
                
                pipeLine.Commands.Add(runWorkflowCommand);

                result = pipeLine.Invoke();
            }

            if (result == null || result.Count == 0)
            {
                lastErrorMessage =  Properties.Resources.WorkflowScheduleFailed;
                hasError = true;
            }
        }

        /// <summary>
        /// One call covers both directions, because disabled set to true adds the Disable switch.
        /// The raw cmdlet output is returned, and it is null only when not connected. An empty
        /// result sets no error, so callers inspect the collection themselves.
        /// </summary>
        public Collection<PSObject> EnabledScheduledWorkflow(GALRETIAWorkflowRuntime runtime, string jobId, bool disabled)
        {
            Collection<PSObject> result = null;
            lastErrorMessage = "";
            hasError = false;
            if (myRunSpace == null)
            {
                lastErrorMessage =  Properties.Resources.InvalidRunspace;
                hasError = true;
                return result;
            }

            using (Pipeline pipeLine = myRunSpace.CreatePipeline())
            {
                Command runWorkflowCommand = new Command("Enable-ScheduledWorkflow");

                runWorkflowCommand.Parameters.Add("WorkflowRuntime", runtime);
                runWorkflowCommand.Parameters.Add("JobID", jobId);
                if (disabled)
                {
                    runWorkflowCommand.Parameters.Add("Disable");
                }
                pipeLine.Commands.Add(runWorkflowCommand);

                result = pipeLine.Invoke();
            }

            return result;
        }

        /// <summary>
        /// Same cmdlet as RemoveWorkflowSchedule plus the RevokeIfLast switch. Exceptions reach the
        /// caller, and an empty result sets workflowRemoveScheduleFailed.
        /// </summary>
        public void DeleteWorkflow(GALRETIAWorkflowRuntime runtime, string jobId)
        {
            lastErrorMessage = "";
            hasError = false;
            if (myRunSpace == null)
            {
                lastErrorMessage = Properties.Resources.InvalidRunspace;
                hasError = true;
                return;
            }

            Collection<PSObject> result;
            using (Pipeline pipeLine = myRunSpace.CreatePipeline())
            {
                Command removeScheduleCommand = new Command("Remove-ScheduledWorkflow");

                removeScheduleCommand.Parameters.Add("WorkflowRuntime", runtime);
                removeScheduleCommand.Parameters.Add("JobID", jobId);
                removeScheduleCommand.Parameters.Add("RevokeIfLast");
                
                pipeLine.Commands.Add(removeScheduleCommand);
                result = pipeLine.Invoke();
            }

            if (result == null || result.Count == 0)
            {
                lastErrorMessage = Properties.Resources.workflowRemoveScheduleFailed;
                hasError = true;
            }
        }
    }
}
