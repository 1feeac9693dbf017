/*
 * Carries workflow tracking events as serializable data between the runtime side and client
 * callbacks. WorkflowEventArgData holds one event's kind, order, time, source instance, and any
 * exception text or error message. It can be built from a WorkflowTrackingRecord or copied from
 * another instance. WorkflowTrackingEventArgs wraps that data as ExternalDataEventArgs keyed by
 * instance id, while ClientBoundWorkflowEventArgs pairs the same data with the
 * IWorkflowEventClientCallback it is meant for.
 */
using System;
using System.Workflow.Activities;
using System.Workflow.Runtime.Tracking;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    // workflow event argument class for internal wf comm service
    [Serializable]
    public class WorkflowEventArgData
    {
        /// <summary>
        /// Null unless it is assigned or filled from an Exception or Terminated record, whereas
        /// errorMsg defaults to an empty string.
        /// </summary>
        String exception;
        int eventOrder;
        string errorMsg = "";
        /// <summary>
        /// Taken when the object is constructed, so a default-constructed object carries the local
        /// time of its creation.
        /// </summary>
        DateTime eventDateTime = DateTime.Now;
        Guid sourceWFInstanceId;
        /// <summary>
        /// Unloaded is the event kind until a constructor or the setter changes it.
        /// </summary>
        TrackingWorkflowEvent workflowEvent = TrackingWorkflowEvent.Unloaded;

        public WorkflowEventArgData()
        {
        }

        /// <summary>
        /// Copies every field through the source's properties, so the source must not be null.
        /// </summary>
        public WorkflowEventArgData(WorkflowEventArgData data)
        {
            workflowEvent = data.WorkflowEvent;
            exception = data.WorkflowException;
            errorMsg = data.ErrorMsg;
            eventDateTime = data.EventDateTime;
            eventOrder = data.EventOrder;
            sourceWFInstanceId = data.SourceWFInstanceId;
        }

        public WorkflowEventArgData(Guid InstanceId,
            WorkflowTrackingRecord workflowTrackingRecord)
        {
            workflowEvent = workflowTrackingRecord.TrackingWorkflowEvent;

            // Exception and Terminated records supply the exception text and message; Suspended
            // supplies only the error string; any other event leaves exception null and errorMsg
            // empty.
            if (workflowEvent == TrackingWorkflowEvent.Exception)
            {
                TrackingWorkflowExceptionEventArgs exceptionEvent = workflowTrackingRecord.EventArgs as TrackingWorkflowExceptionEventArgs;
                exception = exceptionEvent.Exception.ToString();
                errorMsg = exceptionEvent.Exception.Message;
            }
            else if (workflowEvent == TrackingWorkflowEvent.Terminated)
            {
                TrackingWorkflowTerminatedEventArgs terminatedEvent = workflowTrackingRecord.EventArgs as TrackingWorkflowTerminatedEventArgs;
                exception = terminatedEvent.Exception.ToString();
                errorMsg = terminatedEvent.Exception.Message;
            }
            else if (workflowEvent == TrackingWorkflowEvent.Suspended)
            {
                TrackingWorkflowSuspendedEventArgs suspendedEvent = workflowTrackingRecord.EventArgs as TrackingWorkflowSuspendedEventArgs;
                errorMsg = suspendedEvent.Error;
            }
            // The record's time is stored as given, without the local-time conversion that the SQL
            // reading path applies.
            eventDateTime = workflowTrackingRecord.EventDateTime;
            eventOrder = workflowTrackingRecord.EventOrder;
            // The source instance id comes from the parameter, not from the record.
            sourceWFInstanceId = InstanceId;
        }

        public TrackingWorkflowEvent WorkflowEvent
        {
            set { workflowEvent = value; }
            get { return workflowEvent; }
        }
        public String WorkflowException
        {
            get { return exception; }
            set { exception = value; }
        }

        public String ErrorMsg
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }

        public DateTime EventDateTime
        {
            get { return eventDateTime; }
            set { eventDateTime = value; }
        }

        public int EventOrder
        {
            set { eventOrder = value; }
            get { return eventOrder; }
        }

        public Guid SourceWFInstanceId
        {
            set { sourceWFInstanceId = value; }
            get { return sourceWFInstanceId; }
        }
    }//end class WorkflowEventArgData

    /// <summary>
    /// This is the event arg object that comes back as "extra data" from an internal event. It containes WorkflowEventData
    /// </summary>
    [Serializable]
    public class WorkflowTrackingEventArgs : ExternalDataEventArgs
    {
        WorkflowEventArgData data;

        /// <summary>
        /// Leaves Data null until it is assigned through the property.
        /// </summary>
        public WorkflowTrackingEventArgs(Guid InstanceId)
            : base(InstanceId)
        {            
        }

        public WorkflowTrackingEventArgs(Guid InstanceId,
                WorkflowTrackingRecord workflowTrackingRecord)
            : base(InstanceId)
        {
            // Builds the payload at once from the tracking record, using the same instance id that
            // was passed to the base class.
            data = new WorkflowEventArgData(InstanceId, workflowTrackingRecord);
        }//end WorkflowTracking

        public WorkflowEventArgData Data
        {
            get { return data; }
            set { data = value; }
        }//end Data
    }//end class


    /// <summary>
    /// This eventargs is sent back to all the client callbacks.
    /// </summary>
    [Serializable]
    public class ClientBoundWorkflowEventArgs : EventArgs
    {
        WorkflowEventArgData data;
        IWorkflowEventClientCallback clientCallback;

        /// <summary>
        /// Stores the given data reference itself, so later changes to that WorkflowEventArgData
        /// are visible through Data.
        /// </summary>
        public ClientBoundWorkflowEventArgs(WorkflowEventArgData data, IWorkflowEventClientCallback callback)
            : base()
        {
            this.data = data;
            this.clientCallback = callback;
        }

        public WorkflowEventArgData Data
        {
            get { return data; }
            set { data = value; }
        }

        public IWorkflowEventClientCallback ClientCallback
        {
            get { return clientCallback; }
            set { clientCallback = value; }
        }
    }
}
