/*
 * Turns Windows Workflow tracking records into Windows Event Log entries. The runtime calls Send
 * for each record that the tracking profile lets through, and Send routes workflow records and
 * activity records to two separate loggers. Each logger builds a message from a resource format
 * string plus a per-event resource text, picks an event id and an entry type, and writes only when
 * it handles the event value. The EventLog and the lock are static, so all channel instances write
 * through one log and their writes are serialized against each other.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime.Tracking;

    /// <summary>
    /// This is a sample implementation that, sends Tracking messages to the Windows EventLog.
    /// </summary>
    public class EventLogTrackingChannel : TrackingChannel
    {
        /// <summary>
        /// The event log
        /// </summary>
        private static EventLog eventLog;

        /// <summary>
        /// The parameters
        /// </summary>
        private readonly TrackingParameters parameters;

        /// <summary>
        /// Workflow lock
        /// </summary>
        private static readonly object workflowLock = new object();

        /// <summary>
        /// Prevents a default instance of the <see cref="EventLogTrackingChannel"/> class from being created.
        /// Stops the compiler from generating a public empty constructor.
        /// </summary>
        protected EventLogTrackingChannel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventLogTrackingChannel"/> class.
        /// </summary>
        /// <param name="parms"> </param>
        /// <param name="evLog"></param>
        public EventLogTrackingChannel(TrackingParameters parms, EventLog evLog)
        {
            // The parameters supply the instance id that both loggers put into every message
            // header.
            this.parameters = parms;
            // Because eventLog is static, this assignment also replaces the log for every existing
            // channel, so all channels write to whichever EventLog was passed to the most recently
            // constructed one. Null is not checked here and would only surface at WriteEntry.
            eventLog = evLog;
        }

        /// <summary>
        /// Send a record to the subsriber querys.
        /// </summary>
        /// <param name="record">The record.</param>
        protected override void Send(TrackingRecord record)
        {
            // Determine the type of the record being sent.
            if (record is WorkflowTrackingRecord)
            {
                // Only workflow-level lifecycle records, such as Created or Terminated, go this
                // way.
                this.LogWorkflowTrackingEvent((WorkflowTrackingRecord)record);
            }

            // A record of any other type matches neither check and is dropped without an entry.
            if (record is ActivityTrackingRecord)
            {
                this.LogActivityTrackingEvent((ActivityTrackingRecord)record);
            }
        }

        /// <summary>
        /// Notification that an instance has hit a non-persistable state and we can close out the tracking channel
        /// </summary>
        protected override void InstanceCompletedOrTerminated()
        {
        }

        /// <summary>
        /// Logs the workflow tracking event.
        /// </summary>
        /// <param name="workflowTrackingRecord">The workflow tracking record.</param>
        private void LogWorkflowTrackingEvent(WorkflowTrackingRecord workflowTrackingRecord)
        {
            // Serialize access to the shared EventLog.
            lock (workflowLock)
            {
                // The default branch clears this flag, so an event value without a case yields no
                // entry at all rather than a header-only message with id 0.
                bool processKnown = true;
                // The header carries the instance id and the event order, followed by a newline so
                // that the event text starts on its own line.
                string message = string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.WORKFLOW_TRACKING_EVENT_FORMAT,
                    this.parameters.InstanceId.ToString(),
                    workflowTrackingRecord.EventOrder.ToString(CultureInfo.InvariantCulture),
                    Environment.NewLine);

                int id = 0;
                EventLogEntryType entryType = EventLogEntryType.Information;
                // Workflow ids run from 1 to 13, one per event, which keeps them apart from the
                // activity ids starting at 1001. Filtering the log by id therefore identifies the
                // event without parsing the message.
                switch (workflowTrackingRecord.TrackingWorkflowEvent)
                {
                    // Aborted is an Error entry. Changed below is the only Warning, and every
                    // event whose type is not set explicitly stays Information.
                    case TrackingWorkflowEvent.Aborted:
                        message += Resources.WORKFLOW_ABORTED;
                        id = 1;
                        entryType = EventLogEntryType.Error;
                        break;

                    case TrackingWorkflowEvent.Changed:
                        message += Resources.WORKFLOW_CHANGED;
                        id = 2;
                        entryType = EventLogEntryType.Warning;
                        break;

                    case TrackingWorkflowEvent.Completed:
                        message += Resources.WORKFLOW_COMPLETED;
                        id = 3;
                        break;

                    case TrackingWorkflowEvent.Created:
                        message += Resources.WORKFLOW_CREATED;
                        id = 4;
                        break;

                    case TrackingWorkflowEvent.Exception:
                        message += Resources.WORKFLOW_UNHANDLED_EXCEPTION;
                        message += Environment.NewLine;
                        // The cast uses as, so a record without exception details still logs the
                        // generic text with id 5. It just omits the exception message and the
                        // activity path where the exception arose.
                        var eventArgs = workflowTrackingRecord.EventArgs as TrackingWorkflowExceptionEventArgs;
                        if (eventArgs != null)
                        {
                            message += string.Format(
                                CultureInfo.CurrentCulture,
                                Resources.WORKFLOW_EXCEPTION_FORMAT,
                                eventArgs.Exception.Message.ToString(),
                                eventArgs.OriginalActivityPath.ToString());
                            message += Environment.NewLine;
                        }

                        id = 5;
                        entryType = EventLogEntryType.Error;
                        break;

                    case TrackingWorkflowEvent.Idle:
                        message += Resources.WORKFLOW_IDLE;
                        id = 6;
                        break;

                    case TrackingWorkflowEvent.Loaded:
                        message += Resources.WORKFLOW_LOADED;
                        id = 7;
                        break;

                    case TrackingWorkflowEvent.Persisted:
                        message += Resources.WORKFLOW_PERSISTED;
                        id = 8;
                        break;

                    case TrackingWorkflowEvent.Resumed:
                        message += Resources.WORKFLOW_RESUMED;
                        id = 9;
                        break;

                    case TrackingWorkflowEvent.Started:
                        message += Resources.WORKFLOW_STARTED;
                        id = 10;
                        break;

                    // Suspended is logged as Error, and the suspend reason from the event args is
                    // appended when those args are present.
                    case TrackingWorkflowEvent.Suspended:
                        message += Resources.WORKFLOW_SUSPENDED;
                        message += Environment.NewLine;
                        var workflowSuspendedEventArgs = workflowTrackingRecord.EventArgs as TrackingWorkflowSuspendedEventArgs;
                        if (workflowSuspendedEventArgs != null)
                        {
                            message += string.Format(CultureInfo.CurrentCulture, Resources.WORKFLOW_SUSPENDED_MESSAGE_FORMAT, workflowSuspendedEventArgs.Error);
                            message += Environment.NewLine;
                        }

                        id = 11;
                        entryType = EventLogEntryType.Error;
                        break;

                    // For example, a terminated workflow with exception args yields the header,
                    // the termination text, a newline, the formatted exception message and another
                    // newline. It is written as an Error entry with id 12.
                    case TrackingWorkflowEvent.Terminated:
                        message += Resources.WORKFLOW_TERMINATED;
                        message += Environment.NewLine;
                        var workflowTerminatedEventArgs = workflowTrackingRecord.EventArgs as TrackingWorkflowTerminatedEventArgs;
                        if (workflowTerminatedEventArgs != null)
                        {
                            message += string.Format(
                                CultureInfo.CurrentCulture,
                                Resources.WORKFLOW_TERMINATED_MESSAGE_FORMAT,
                                workflowTerminatedEventArgs.Exception.Message.ToString());
                            message += Environment.NewLine;
                        }

                        id = 12;
                        entryType = EventLogEntryType.Error;
                        break;

                    case TrackingWorkflowEvent.Unloaded:
                        message += Resources.WORKFLOW_UNLOADED;
                        id = 13;
                        break;

                    default:
                        processKnown = false;
                        break;
                }

                if (processKnown)
                {
                    // WriteEntry runs inside the lock, so entries from concurrently running
                    // workflow instances are written to the shared log one at a time.
                    eventLog.WriteEntry(message, entryType, id);
                }
            }
        }

        /// <summary>
        /// Logs the activity tracking event.
        /// </summary>
        /// <param name="activityTrackingRecord">The activity tracking record.</param>
        private void LogActivityTrackingEvent(ActivityTrackingRecord activityTrackingRecord)
        {
            // Serialize access to the shared EventLog.
            lock (workflowLock)
            {
                bool processKnown = true;
                // The activity header adds the qualified activity name and the context guid to the
                // event order and instance id, which tells apart repeated executions of the same
                // activity.
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    Resources.ACTIVITY_EVENT_FORMAT,
                    activityTrackingRecord.QualifiedName,
                    activityTrackingRecord.ContextGuid.ToString(),
                    activityTrackingRecord.EventOrder.ToString(CultureInfo.CurrentCulture),
                    this.parameters.InstanceId.ToString(),
                    Environment.NewLine);

                int id = 0;
                // The entry type stays Information unless a case below raises it to Error.
                EventLogEntryType entryType = EventLogEntryType.Information;
                // Activity ids run from 1001 to 1006. Canceling, Compensating and Faulting are
                // Error entries, and the other statuses are Information.
                switch (activityTrackingRecord.ExecutionStatus)
                {
                    case ActivityExecutionStatus.Canceling:
                        message += Resources.ACTIVITY_CANCELING;
                        id = 1001;
                        entryType = EventLogEntryType.Error;
                        break;

                    case ActivityExecutionStatus.Closed:
                        message += Resources.ACTIVITY_CLOSED;
                        id = 1002;
                        break;

                    case ActivityExecutionStatus.Compensating:
                        message += Resources.ACTIVITY_COMPENSATING;
                        id = 1003;
                        entryType = EventLogEntryType.Error;
                        break;

                    case ActivityExecutionStatus.Executing:
                        message += Resources.ACTIVITY_EXECUTING;
                        id = 1004;
                        break;

                    case ActivityExecutionStatus.Faulting:
                        message += Resources.ACTVITY_FAULTING;
                        id = 1005;
                        entryType = EventLogEntryType.Error;
                        break;

                    case ActivityExecutionStatus.Initialized:
                        message += Resources.ACTIVITY_INITIALIZED;
                        id = 1006;
                        break;

                    default:
                        processKnown = false;
                        break;
                }

                // This is the same guard as in the workflow logger: a status without a case writes
                // nothing.
                if (processKnown)
                {
                    eventLog.WriteEntry(message, entryType, id);
                }
            }
        }
    }
}
