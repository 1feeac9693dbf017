/*
 * Turns Windows Workflow tracking records into plain, serializable event data and wraps that data
 * for two consumers. ActivityEventArgData and UserEventArgData copy the fields of an
 * ActivityTrackingRecord or UserTrackingRecord and stamp them with the id of the workflow instance
 * the record came from. The ActivityTrackingEventArgs and UserTrackingEventArgs wrappers build
 * that data from a record and pass the instance id to ExternalDataEventArgs. The ClientBound
 * wrappers pair an already built data object with an IWorkflowEventClientCallback. A typical path
 * is record, then tracking args, then data, possibly copied, then client-bound args.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Runtime.Tracking;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Holds a copy of one activity tracking record that no longer depends on the tracking
    /// runtime's record object.
    /// </summary>
    [Serializable]
    public class ActivityEventArgData
    {
        private DateTime eventDateTime;
        private int eventOrder;
        private string qualifiedName;
        private Guid contextGuid;
        private Guid parentContextGuid;
        private ActivityExecutionStatus executionStatus;
        private Type activityType;
        /// <summary>
        /// The tracking record carries no instance id, so the constructors take it from the caller
        /// and store it here.
        /// </summary>
        private Guid sourceWFInstanceId;

        public ActivityEventArgData() { }
        /// <summary>
        /// Field-by-field copy. ActivityType is a reference, so the copy and the source share the
        /// same Type object. A null argument throws NullReferenceException.
        /// </summary>
        public ActivityEventArgData(ActivityEventArgData data)
        {
            this.eventDateTime = data.EventDateTime;
            this.eventOrder = data.EventOrder;
            this.qualifiedName = data.QualifiedName;
            this.contextGuid = data.ContextGuid;
            this.parentContextGuid = data.ParentContextGuid;
            this.executionStatus = data.ExecutionStatus;
            this.activityType = data.ActivityType;
            this.sourceWFInstanceId = data.SourceWFInstanceId;
        }

        /// <summary>
        /// Maps each record property to the field of the same meaning. EventOrder and the two
        /// context guids let a consumer order events and place them in the activity execution
        /// context tree.
        /// </summary>
        public ActivityEventArgData(Guid InstanceId, ActivityTrackingRecord activityTrackingRecord)
        {
            this.eventDateTime = activityTrackingRecord.EventDateTime;
            this.eventOrder = activityTrackingRecord.EventOrder;
            this.qualifiedName = activityTrackingRecord.QualifiedName;
            this.contextGuid = activityTrackingRecord.ContextGuid;
            this.parentContextGuid = activityTrackingRecord.ParentContextGuid;
            this.executionStatus = activityTrackingRecord.ExecutionStatus;
            this.activityType = activityTrackingRecord.ActivityType;
            this.sourceWFInstanceId = InstanceId;
        }

        public DateTime EventDateTime
        {
            set { this.eventDateTime = value; }
            get { return this.eventDateTime; }
        }
        public int EventOrder
        {
            set { this.eventOrder = value; }
            get { return this.eventOrder; }
        }
        public string QualifiedName
        {
            set { this.qualifiedName = value; }
            get { return this.qualifiedName; }
        }
        public Guid ContextGuid
        {
            set { this.contextGuid = value; }
            get { return this.contextGuid; }
        }
        public Guid ParentContextGuid
        {
            set { this.parentContextGuid = value; }
            get { return this.parentContextGuid; }
        }
        public ActivityExecutionStatus ExecutionStatus
        {
            set { this.executionStatus = value; }
            get { return this.executionStatus; }
        }
        public Type ActivityType
        {
            set { this.activityType = value; }
            get { return this.activityType; }
        }
        public Guid SourceWFInstanceId
        {
            set { this.sourceWFInstanceId = value; }
            get { return this.sourceWFInstanceId; }
        }
    } // ActivityEventArgData (end)

    /// <summary>
    /// Deriving from ExternalDataEventArgs lets these args carry the workflow instance id alongside
    /// the activity data.
    /// </summary>
    [Serializable]
    public class ActivityTrackingEventArgs : ExternalDataEventArgs 
    {
        private ActivityEventArgData data;

        /// <summary>
        /// The same InstanceId goes both to the base class and into the data object, so the two
        /// agree right after construction.
        /// </summary>
        public ActivityTrackingEventArgs(Guid InstanceId, ActivityTrackingRecord activityTrackingRecord) :
            base(InstanceId) 
        {
            this.data = new ActivityEventArgData(InstanceId, activityTrackingRecord);
        }

        public ActivityEventArgData Data
        {
            // Assigning a new data object does not update the base class InstanceId, so the two
            // ids can differ after this setter runs.
            set
            {
                this.data = value;
            }

            get { return this.data; }
        }
    } // ActivityTrackingEventArgs (end)

    /// <summary>
    /// Plain EventArgs, not tied to a workflow instance. It only bundles the data with the callback
    /// given at construction.
    /// </summary>
    [Serializable]
    public class ClientBoundActivityEventArgs : EventArgs
    {
        ActivityEventArgData data;
        IWorkflowEventClientCallback clientCallback;

        /// <summary>
        /// Stores both references as given, without copying. Later changes to the passed data
        /// object show through Data.
        /// </summary>
        public ClientBoundActivityEventArgs(ActivityEventArgData data, IWorkflowEventClientCallback callback)
        {
            this.data = data;
            this.clientCallback = callback;
        }

        public ActivityEventArgData Data
        {
            set
            {
                this.data = value;
            }

            get { return this.data; }
        }

        public IWorkflowEventClientCallback ClientCallback
        {
            set
            {
                this.clientCallback = value;
            }

            get { return this.clientCallback; }
        }
    } //ClientBoundActivityEventArgs (end)
    
    /// <summary>
    /// Counterpart of ActivityEventArgData for user tracking records. It has no execution status
    /// but adds a named user data value.
    /// </summary>
    [Serializable]
    public class UserEventArgData
    {
        private DateTime eventDateTime;
        private int eventOrder;
        private string qualifiedName;
        private Guid contextGuid;
        private Guid parentContextGuid;
        private Type activityType;
        private string dataName;
        /// <summary>
        /// Typed as object because user tracking data can be any value. Serializing this class also
        /// needs the runtime value to be serializable.
        /// </summary>
        private object dataValue;
        private Guid sourceWFInstanceId;

        public UserEventArgData() { }
        /// <summary>
        /// Shallow copy. DataValue and ActivityType are references shared with the source, so
        /// changing a mutable DataValue affects both.
        /// </summary>
        public UserEventArgData(UserEventArgData data)
        {
            this.eventDateTime = data.EventDateTime;
            this.eventOrder = data.EventOrder;
            this.qualifiedName = data.QualifiedName;
            this.contextGuid = data.ContextGuid;
            this.parentContextGuid = data.ParentContextGuid;
            this.activityType = data.ActivityType;
            this.dataName = data.DataName;
            this.dataValue = data.DataValue;
            this.sourceWFInstanceId = data.SourceWFInstanceId;
        }

        public UserEventArgData(Guid InstanceId, UserTrackingRecord userTrackingRecord)
        {
            this.eventDateTime = userTrackingRecord.EventDateTime;
            this.eventOrder = userTrackingRecord.EventOrder;
            this.qualifiedName = userTrackingRecord.QualifiedName;
            this.contextGuid = userTrackingRecord.ContextGuid;
            this.parentContextGuid = userTrackingRecord.ParentContextGuid;
            // The record's UserDataKey and UserData become DataName and DataValue. UserDataKey may
            // be null when the data was tracked without a key.
            this.dataName = userTrackingRecord.UserDataKey;
            this.dataValue = userTrackingRecord.UserData;
            this.activityType = userTrackingRecord.ActivityType;
            this.sourceWFInstanceId = InstanceId;
        }

        public DateTime EventDateTime
        {
            set { this.eventDateTime = value; }
            get { return this.eventDateTime; }
        }
        public int EventOrder
        {
            set { this.eventOrder = value; }
            get { return this.eventOrder; }
        }
        public string QualifiedName
        {
            set { this.qualifiedName = value; }
            get { return this.qualifiedName; }
        }
        public Guid ContextGuid
        {
            set { this.contextGuid = value; }
            get { return this.contextGuid; }
        }
        public Guid ParentContextGuid
        {
            set { this.parentContextGuid = value; }
            get { return this.parentContextGuid; }
        }
        public Type ActivityType
        {
            set { this.activityType = value; }
            get { return this.activityType; }
        }
        public string DataName
        {
            set { this.dataName = value; }
            get { return this.dataName; }
        }
        public object DataValue
        {
            set { this.dataValue = value; }
            get { return this.dataValue; }
        }
        public Guid SourceWFInstanceId
        {
            set { this.sourceWFInstanceId = value; }
            get { return this.sourceWFInstanceId; }
        }
    } // UserEventArgData (end)

    [Serializable]
    public class UserTrackingEventArgs : ExternalDataEventArgs
    {
        private UserEventArgData data;

        /// <summary>
        /// Follows the same pattern as ActivityTrackingEventArgs: the instance id goes to the base
        /// class and into the new UserEventArgData.
        /// </summary>
        public UserTrackingEventArgs(Guid InstanceId, UserTrackingRecord UserTrackingRecord) :
            base(InstanceId)
        {
            this.data = new UserEventArgData(InstanceId, UserTrackingRecord);
        }
        
        public UserEventArgData Data
        {
            // Replacing Data here leaves the base InstanceId unchanged, just as in
            // ActivityTrackingEventArgs.
            set
            {
                this.data = value;
            }

            get { return this.data; }
        }
    } // UserTrackingEventArgs (end)

    /// <summary>
    /// Pairs user tracking data with a client callback, in the same way
    /// ClientBoundActivityEventArgs does for activity data.
    /// </summary>
    [Serializable]
    public class ClientBoundUserEventArgs : EventArgs
    {
        UserEventArgData data;
        IWorkflowEventClientCallback clientCallback;

        /// <summary>
        /// Keeps the given references without copying or null checks, so Data and ClientCallback
        /// may be null if null was passed.
        /// </summary>
        public ClientBoundUserEventArgs(UserEventArgData data, IWorkflowEventClientCallback callback)
        {
            this.data = data;
            this.clientCallback = callback;
        }

        public UserEventArgData Data
        {
            set
            {
                this.data = value;
            }

            get { return this.data; }
        }

        public IWorkflowEventClientCallback ClientCallback
        {
            set
            {
                this.clientCallback = value;
            }

            get { return this.clientCallback; }
        }
    } //ClientBoundUserEventArgs (end)
}
