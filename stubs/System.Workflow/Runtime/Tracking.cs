// Stand-in for WF3's System.Workflow.Runtime (Mono ships an empty shell): tracking. Each tracking service
// the runtime holds gives an instance its profile and a channel; the instance's workflow events, activity
// status changes and user data are sent to the channel when the profile's track points match them.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using System.Workflow.ComponentModel;

namespace System.Workflow.Runtime.Tracking
{
    /// <summary>The instance's side of tracking: its channels with their profiles, and its services.</summary>
    internal sealed class InstanceTracker : IWorkflowHost
    {
        private static readonly ConditionalWeakTable<Activity, WorkflowInstance> roots = new ConditionalWeakTable<Activity, WorkflowInstance>();
        private readonly WorkflowRuntime runtime;
        private readonly WorkflowInstance instance;
        private readonly Activity root;
        private readonly List<KeyValuePair<TrackingProfile, TrackingChannel>> channels = new List<KeyValuePair<TrackingProfile, TrackingChannel>>();
        private int order;

        internal InstanceTracker(WorkflowRuntime runtime, WorkflowInstance instance, Activity root)
        {
            this.runtime = runtime;
            this.instance = instance;
            this.root = root;
            roots.Add(root, instance);
        }

        internal static WorkflowInstance InstanceOf(Activity root)
        {
            WorkflowInstance instance;
            return roots.TryGetValue(root, out instance) ? instance : null;
        }

        public Guid InstanceId { get { return instance.InstanceId; } }

        public object GetService(Type serviceType)
        {
            return runtime.GetService(serviceType);
        }

        internal void Open()
        {
            Type type = root.GetType();
            foreach (TrackingService service in runtime.GetAllServices<TrackingService>())
            {
                // A workflow that no other workflow invoked has no call path.
                TrackingProfile profile;
                if (!service.TryGetProfile(type, out profile) || profile == null) continue;
                TrackingParameters parameters = new TrackingParameters(instance.InstanceId, type, root, null, Guid.Empty, root.ContextGuid, Guid.Empty, Guid.Empty);
                TrackingChannel channel = service.GetTrackingChannel(parameters);
                if (channel != null) channels.Add(new KeyValuePair<TrackingProfile, TrackingChannel>(profile, channel));
            }
        }

        internal void Close()
        {
            foreach (KeyValuePair<TrackingProfile, TrackingChannel> channel in channels) channel.Value.InstanceCompletedOrTerminated();
        }

        internal void WorkflowEvent(TrackingWorkflowEvent evt, EventArgs args)
        {
            foreach (KeyValuePair<TrackingProfile, TrackingChannel> channel in channels)
            {
                if (channel.Key.WorkflowTrackPoints.Exists(p => p.MatchingLocation != null && p.MatchingLocation.Events.Contains(evt)))
                {
                    channel.Value.Send(new WorkflowTrackingRecord(evt, DateTime.UtcNow, Interlocked.Increment(ref order), args));
                }
            }
        }

        public void TrackActivity(Activity activity)
        {
            foreach (KeyValuePair<TrackingProfile, TrackingChannel> channel in channels)
            {
                if (channel.Key.ActivityTrackPoints.Exists(p => p.MatchingLocations.Exists(l => l.Matches(activity)) && !p.ExcludedLocations.Exists(l => l.Matches(activity))))
                {
                    channel.Value.Send(new ActivityTrackingRecord(activity.GetType(), activity.QualifiedName, activity.ContextGuid, activity.ParentContextGuid,
                        activity.ExecutionStatus, DateTime.UtcNow, Interlocked.Increment(ref order), EventArgs.Empty));
                }
            }
        }

        public void TrackUserData(Activity activity, string key, object data)
        {
            foreach (KeyValuePair<TrackingProfile, TrackingChannel> channel in channels)
            {
                if (channel.Key.UserTrackPoints.Exists(p => p.MatchingLocations.Exists(l => l.Matches(activity, key, data)) && !p.ExcludedLocations.Exists(l => l.Matches(activity, key, data))))
                {
                    channel.Value.Send(new UserTrackingRecord(activity.GetType(), activity.QualifiedName, activity.ContextGuid, activity.ParentContextGuid,
                        DateTime.UtcNow, Interlocked.Increment(ref order), key, data));
                }
            }
        }
    }

    public abstract class TrackingService : System.Workflow.Runtime.Hosting.WorkflowRuntimeService
    {
        protected TrackingService() { }

        protected internal abstract bool TryGetProfile(Type workflowType, out TrackingProfile profile);
        protected internal abstract TrackingChannel GetTrackingChannel(TrackingParameters parameters);
        protected internal abstract TrackingProfile GetProfile(Type workflowType, Version profileVersionId);
        protected internal abstract TrackingProfile GetProfile(Guid workflowInstanceId);
        protected internal abstract bool TryReloadProfile(Type workflowType, Guid workflowInstanceId, out TrackingProfile profile);
    }

    public abstract class TrackingChannel
    {
        protected TrackingChannel() { }

        protected internal abstract void Send(TrackingRecord record);
        protected internal abstract void InstanceCompletedOrTerminated();
    }

    /// <summary>Tracking into a SQL Server store: it opens the store when the runtime starts (no SQL Server can be had here).</summary>
    public sealed class SqlTrackingService : TrackingService
    {
        public SqlTrackingService(string connectionString)
        {
            ConnectionString = connectionString;
            IsTransactional = true;
        }

        public string ConnectionString { get; private set; }
        public bool IsTransactional { get; set; }

        protected internal override void Start()
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString)) connection.Open();
            base.Start();
        }

        /// <summary>
        /// Every workflow type gets the all-events profile and true, whatever a store would hold.
        /// WF3's SqlTrackingService reads each type's profile from its database.
        /// </summary>
        protected internal override bool TryGetProfile(Type workflowType, out TrackingProfile profile)
        {
            profile = GetProfile(workflowType, null);
            return true;
        }

        protected internal override TrackingProfile GetProfile(Guid workflowInstanceId)
        {
            return GetProfile(null, null);
        }

        protected internal override TrackingProfile GetProfile(Type workflowType, Version profileVersionId)
        {
            return TrackingProfile.Everything();
        }

        /// <summary>
        /// This never reports a changed profile. WF3's service checks its database for a newer
        /// profile for the instance.
        /// </summary>
        protected internal override bool TryReloadProfile(Type workflowType, Guid workflowInstanceId, out TrackingProfile profile)
        {
            profile = null;
            return false;
        }

        protected internal override TrackingChannel GetTrackingChannel(TrackingParameters parameters)
        {
            // This always throws. InstanceTracker.Open calls it for every registered tracking
            // service with a profile, so opening an instance with this service registered fails.
            // WF3's service returns a channel that writes records to the SQL Server store.
            throw new InvalidOperationException("The SQL tracking store is not open.");
        }
    }

    public sealed class TrackingParameters
    {
        public TrackingParameters(Guid instanceId, Type workflowType, Activity rootActivity, IList<string> callPath, Guid callerInstanceId, Guid contextGuid, Guid callerContextGuid, Guid callerParentContextGuid)
        {
            InstanceId = instanceId;
            WorkflowType = workflowType;
            RootActivity = rootActivity;
            CallPath = callPath;
            CallerInstanceId = callerInstanceId;
            ContextGuid = contextGuid;
            CallerContextGuid = callerContextGuid;
            CallerParentContextGuid = callerParentContextGuid;
        }

        public Guid InstanceId { get; private set; }
        public Type WorkflowType { get; private set; }
        public Activity RootActivity { get; private set; }
        public IList<string> CallPath { get; private set; }
        public Guid CallerInstanceId { get; private set; }
        public Guid ContextGuid { get; private set; }
        public Guid CallerContextGuid { get; private set; }
        public Guid CallerParentContextGuid { get; private set; }
    }

    public enum TrackingWorkflowEvent
    {
        Created = 0, Completed = 1, Idle = 2, Suspended = 3, Resumed = 4, Persisted = 5, Unloaded = 6, Loaded = 7,
        Exception = 8, Terminated = 9, Aborted = 10, Changed = 11, Started = 12
    }

    public enum ComparisonOperator
    {
        Equals = 0, NotEquals = 1
    }

    public abstract class TrackingRecord
    {
        protected TrackingRecord() { }

        public abstract DateTime EventDateTime { get; set; }
        public abstract int EventOrder { get; set; }
        public abstract EventArgs EventArgs { get; set; }
    }

    public class WorkflowTrackingRecord : TrackingRecord
    {
        public WorkflowTrackingRecord() { }

        public WorkflowTrackingRecord(TrackingWorkflowEvent trackingWorkflowEvent, DateTime eventDateTime, int eventOrder, EventArgs eventArgs)
        {
            TrackingWorkflowEvent = trackingWorkflowEvent;
            EventDateTime = eventDateTime;
            EventOrder = eventOrder;
            EventArgs = eventArgs;
        }

        public TrackingWorkflowEvent TrackingWorkflowEvent { get; set; }
        public override DateTime EventDateTime { get; set; }
        public override int EventOrder { get; set; }
        public override EventArgs EventArgs { get; set; }
    }

    public class ActivityTrackingRecord : TrackingRecord
    {
        private readonly List<TrackingDataItem> body = new List<TrackingDataItem>();

        public ActivityTrackingRecord() { }

        public ActivityTrackingRecord(Type activityType, string qualifiedName, Guid contextGuid, Guid parentContextGuid, ActivityExecutionStatus executionStatus, DateTime eventDateTime, int eventOrder, EventArgs eventArgs)
        {
            ActivityType = activityType;
            QualifiedName = qualifiedName;
            ContextGuid = contextGuid;
            ParentContextGuid = parentContextGuid;
            ExecutionStatus = executionStatus;
            EventDateTime = eventDateTime;
            EventOrder = eventOrder;
            EventArgs = eventArgs;
        }

        public string QualifiedName { get; set; }
        public Guid ContextGuid { get; set; }
        public Guid ParentContextGuid { get; set; }
        public Type ActivityType { get; set; }
        public ActivityExecutionStatus ExecutionStatus { get; set; }
        public IList<TrackingDataItem> Body { get { return body; } }
        public override DateTime EventDateTime { get; set; }
        public override int EventOrder { get; set; }
        public override EventArgs EventArgs { get; set; }
    }

    public class UserTrackingRecord : TrackingRecord
    {
        private readonly List<TrackingDataItem> body = new List<TrackingDataItem>();

        public UserTrackingRecord() { }

        public UserTrackingRecord(Type activityType, string qualifiedName, Guid contextGuid, Guid parentContextGuid, DateTime eventDateTime, int eventOrder, string userDataKey, object userData)
        {
            ActivityType = activityType;
            QualifiedName = qualifiedName;
            ContextGuid = contextGuid;
            ParentContextGuid = parentContextGuid;
            EventDateTime = eventDateTime;
            EventOrder = eventOrder;
            UserDataKey = userDataKey;
            UserData = userData;
        }

        public string QualifiedName { get; set; }
        public Guid ContextGuid { get; set; }
        public Guid ParentContextGuid { get; set; }
        public Type ActivityType { get; set; }
        public IList<TrackingDataItem> Body { get { return body; } }
        public string UserDataKey { get; set; }
        public object UserData { get; set; }
        public override DateTime EventDateTime { get; set; }
        public override int EventOrder { get; set; }
        public override EventArgs EventArgs { get; set; }
    }

    public class TrackingDataItem
    {
        public TrackingDataItem() { }
        public string FieldName { get; set; }
        public object Data { get; set; }
    }

    public class TrackingWorkflowTerminatedEventArgs : EventArgs
    {
        internal TrackingWorkflowTerminatedEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; private set; }
    }

    public class TrackingWorkflowSuspendedEventArgs : EventArgs
    {
        internal TrackingWorkflowSuspendedEventArgs(string error) { Error = error; }
        public string Error { get; private set; }
    }

    public class TrackingWorkflowExceptionEventArgs : EventArgs
    {
        internal TrackingWorkflowExceptionEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; private set; }
        public string CurrentActivityPath { get; internal set; }
        public string OriginalActivityPath { get; internal set; }
        public Guid ContextGuid { get; internal set; }
        public Guid ParentContextGuid { get; internal set; }
    }

    public abstract class TrackingCondition
    {
        protected TrackingCondition() { }
        public abstract string Value { get; set; }
        public abstract string Member { get; set; }
        public abstract ComparisonOperator Operator { get; set; }

        /// <summary>Compares the named member of the activity (as text) with Value.</summary>
        internal bool Matches(Activity activity)
        {
            object current = activity;
            foreach (string part in (Member ?? "").Split('.'))
            {
                if (current == null || part.Length == 0) break;
                System.Reflection.PropertyInfo property = current.GetType().GetProperty(part);
                if (property != null) { current = property.GetValue(current, null); continue; }
                System.Reflection.FieldInfo field = current.GetType().GetField(part);
                current = field == null ? null : field.GetValue(current);
            }
            bool equal = string.Equals(current == null ? null : current.ToString(), Value, StringComparison.Ordinal);
            return Operator == ComparisonOperator.Equals ? equal : !equal;
        }
    }

    public class ActivityTrackingCondition : TrackingCondition
    {
        public ActivityTrackingCondition() { }
        public ActivityTrackingCondition(string member, string value) { Member = member; Value = value; }
        public override string Value { get; set; }
        public override string Member { get; set; }
        public override ComparisonOperator Operator { get; set; }
    }

    public class TrackingConditionCollection : List<TrackingCondition>
    {
        public TrackingConditionCollection() { }
        public TrackingConditionCollection(IEnumerable<TrackingCondition> conditions) : base(conditions) { }
    }

    public sealed class WorkflowTrackingLocation
    {
        private readonly List<TrackingWorkflowEvent> events = new List<TrackingWorkflowEvent>();
        public WorkflowTrackingLocation() { }
        public WorkflowTrackingLocation(IList<TrackingWorkflowEvent> events) { this.events.AddRange(events); }
        public IList<TrackingWorkflowEvent> Events { get { return events; } }
    }

    public sealed class ActivityTrackingLocation
    {
        private readonly List<ActivityExecutionStatus> statusEvents = new List<ActivityExecutionStatus>();
        private readonly TrackingConditionCollection conditions = new TrackingConditionCollection();

        public ActivityTrackingLocation() { }
        public ActivityTrackingLocation(Type activityType) { ActivityType = activityType; }
        public ActivityTrackingLocation(string activityTypeName) { ActivityTypeName = activityTypeName; }

        public ActivityTrackingLocation(Type activityType, IEnumerable<ActivityExecutionStatus> executionStatusEvents) : this(activityType)
        {
            statusEvents.AddRange(executionStatusEvents);
        }

        public Type ActivityType { get; set; }
        public string ActivityTypeName { get; set; }
        public bool MatchDerivedTypes { get; set; }
        public IList<ActivityExecutionStatus> ExecutionStatusEvents { get { return statusEvents; } }
        public TrackingConditionCollection Conditions { get { return conditions; } }

        internal bool Matches(Activity activity)
        {
            return TypeMatches(activity.GetType(), ActivityType, ActivityTypeName, MatchDerivedTypes)
                && statusEvents.Contains(activity.ExecutionStatus)
                && conditions.TrueForAll(c => c.Matches(activity));
        }

        internal static bool TypeMatches(Type actual, Type wanted, string wantedName, bool derived)
        {
            for (Type t = actual; t != null; t = derived ? t.BaseType : null)
            {
                if (wanted != null ? t == wanted : (t.Name == wantedName || t.FullName == wantedName)) return true;
            }
            return false;
        }
    }

    public sealed class UserTrackingLocation
    {
        private readonly TrackingConditionCollection conditions = new TrackingConditionCollection();

        public UserTrackingLocation() { }
        public UserTrackingLocation(Type argumentType) { ArgumentType = argumentType; }
        public UserTrackingLocation(Type argumentType, Type activityType) { ArgumentType = argumentType; ActivityType = activityType; }

        public string KeyName { get; set; }
        public Type ArgumentType { get; set; }
        public string ArgumentTypeName { get; set; }
        public bool MatchDerivedArgumentTypes { get; set; }
        public Type ActivityType { get; set; }
        public string ActivityTypeName { get; set; }
        public bool MatchDerivedActivityTypes { get; set; }
        public TrackingConditionCollection Conditions { get { return conditions; } }

        internal bool Matches(Activity activity, string key, object data)
        {
            return ActivityTrackingLocation.TypeMatches(activity.GetType(), ActivityType, ActivityTypeName, MatchDerivedActivityTypes)
                && (data == null ? (ArgumentType == null || !ArgumentType.IsValueType)
                    : ActivityTrackingLocation.TypeMatches(data.GetType(), ArgumentType, ArgumentTypeName, MatchDerivedArgumentTypes))
                && (string.IsNullOrEmpty(KeyName) || KeyName == key)
                && conditions.TrueForAll(c => c.Matches(activity));
        }
    }

    public class ActivityTrackingLocationCollection : List<ActivityTrackingLocation>
    {
        public ActivityTrackingLocationCollection() { }
        public ActivityTrackingLocationCollection(IEnumerable<ActivityTrackingLocation> locations) : base(locations) { }
    }

    public class UserTrackingLocationCollection : List<UserTrackingLocation>
    {
        public UserTrackingLocationCollection() { }
        public UserTrackingLocationCollection(IEnumerable<UserTrackingLocation> locations) : base(locations) { }
    }

    public sealed class ActivityTrackPoint
    {
        private readonly ActivityTrackingLocationCollection matching = new ActivityTrackingLocationCollection();
        private readonly ActivityTrackingLocationCollection excluded = new ActivityTrackingLocationCollection();
        public ActivityTrackPoint() { }
        public ActivityTrackingLocationCollection MatchingLocations { get { return matching; } }
        public ActivityTrackingLocationCollection ExcludedLocations { get { return excluded; } }
    }

    public sealed class UserTrackPoint
    {
        private readonly UserTrackingLocationCollection matching = new UserTrackingLocationCollection();
        private readonly UserTrackingLocationCollection excluded = new UserTrackingLocationCollection();
        public UserTrackPoint() { }
        public UserTrackingLocationCollection MatchingLocations { get { return matching; } }
        public UserTrackingLocationCollection ExcludedLocations { get { return excluded; } }
    }

    public sealed class WorkflowTrackPoint
    {
        public WorkflowTrackPoint() { }
        public WorkflowTrackingLocation MatchingLocation { get; set; }
    }

    public class ActivityTrackPointCollection : List<ActivityTrackPoint>
    {
        public ActivityTrackPointCollection() { }
        public ActivityTrackPointCollection(IEnumerable<ActivityTrackPoint> points) : base(points) { }
    }

    public class UserTrackPointCollection : List<UserTrackPoint>
    {
        public UserTrackPointCollection() { }
        public UserTrackPointCollection(IEnumerable<UserTrackPoint> points) : base(points) { }
    }

    public class WorkflowTrackPointCollection : List<WorkflowTrackPoint>
    {
        public WorkflowTrackPointCollection() { }
        public WorkflowTrackPointCollection(IEnumerable<WorkflowTrackPoint> points) : base(points) { }
    }

    public class TrackingProfile
    {
        private readonly ActivityTrackPointCollection activityPoints = new ActivityTrackPointCollection();
        private readonly UserTrackPointCollection userPoints = new UserTrackPointCollection();
        private readonly WorkflowTrackPointCollection workflowPoints = new WorkflowTrackPointCollection();

        public TrackingProfile() { }

        public ActivityTrackPointCollection ActivityTrackPoints { get { return activityPoints; } }
        public UserTrackPointCollection UserTrackPoints { get { return userPoints; } }
        public WorkflowTrackPointCollection WorkflowTrackPoints { get { return workflowPoints; } }
        public Version Version { get; set; }

        /// <summary>Every workflow event, every activity status of every activity, all user data.</summary>
        internal static TrackingProfile Everything()
        {
            TrackingProfile profile = new TrackingProfile();
            profile.Version = new Version(1, 0);
            ActivityTrackingLocation activities = new ActivityTrackingLocation(typeof(Activity), (ActivityExecutionStatus[])Enum.GetValues(typeof(ActivityExecutionStatus)));
            activities.MatchDerivedTypes = true;
            ActivityTrackPoint activityPoint = new ActivityTrackPoint();
            activityPoint.MatchingLocations.Add(activities);
            profile.ActivityTrackPoints.Add(activityPoint);
            WorkflowTrackPoint workflowPoint = new WorkflowTrackPoint();
            workflowPoint.MatchingLocation = new WorkflowTrackingLocation((TrackingWorkflowEvent[])Enum.GetValues(typeof(TrackingWorkflowEvent)));
            profile.WorkflowTrackPoints.Add(workflowPoint);
            UserTrackingLocation user = new UserTrackingLocation(typeof(object), typeof(Activity));
            user.MatchDerivedActivityTypes = true;
            user.MatchDerivedArgumentTypes = true;
            UserTrackPoint userPoint = new UserTrackPoint();
            userPoint.MatchingLocations.Add(user);
            profile.UserTrackPoints.Add(userPoint);
            return profile;
        }
    }

    /// <summary>
    /// Writes a profile as XML (workflow events, activity and user locations with their type names,
    /// derived-type flags, statuses, keys and conditions) and reads it back.
    /// </summary>
    public class TrackingProfileSerializer
    {
        public TrackingProfileSerializer() { }

        /// <summary>
        /// This writes its own element layout, with no XML namespace or schema. WF3's
        /// TrackingProfileSerializer writes markup that conforms to its tracking-profile schema, so
        /// text written by one is not read by the other.
        /// </summary>
        public void Serialize(TextWriter writer, TrackingProfile profile)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter xml = XmlWriter.Create(writer, settings))
            {
                xml.WriteStartElement("TrackingProfile");
                if (profile.Version != null) xml.WriteAttributeString("version", profile.Version.ToString());
                foreach (WorkflowTrackPoint point in profile.WorkflowTrackPoints)
                {
                    xml.WriteStartElement("WorkflowTrackPoint");
                    if (point.MatchingLocation != null)
                    {
                        foreach (TrackingWorkflowEvent evt in point.MatchingLocation.Events) xml.WriteElementString("Event", evt.ToString());
                    }
                    xml.WriteEndElement();
                }
                foreach (ActivityTrackPoint point in profile.ActivityTrackPoints)
                {
                    xml.WriteStartElement("ActivityTrackPoint");
                    foreach (ActivityTrackingLocation l in point.MatchingLocations) WriteLocation(xml, "Match", l);
                    foreach (ActivityTrackingLocation l in point.ExcludedLocations) WriteLocation(xml, "Exclude", l);
                    xml.WriteEndElement();
                }
                foreach (UserTrackPoint point in profile.UserTrackPoints)
                {
                    xml.WriteStartElement("UserTrackPoint");
                    foreach (UserTrackingLocation l in point.MatchingLocations) WriteLocation(xml, "Match", l);
                    foreach (UserTrackingLocation l in point.ExcludedLocations) WriteLocation(xml, "Exclude", l);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }

        private static void WriteLocation(XmlWriter xml, string name, ActivityTrackingLocation location)
        {
            xml.WriteStartElement(name);
            xml.WriteAttributeString("type", location.ActivityType != null ? location.ActivityType.AssemblyQualifiedName : location.ActivityTypeName);
            xml.WriteAttributeString("derived", XmlConvert.ToString(location.MatchDerivedTypes));
            foreach (ActivityExecutionStatus status in location.ExecutionStatusEvents) xml.WriteElementString("Status", status.ToString());
            WriteConditions(xml, location.Conditions);
            xml.WriteEndElement();
        }

        private static void WriteLocation(XmlWriter xml, string name, UserTrackingLocation location)
        {
            xml.WriteStartElement(name);
            xml.WriteAttributeString("type", location.ActivityType != null ? location.ActivityType.AssemblyQualifiedName : location.ActivityTypeName);
            xml.WriteAttributeString("derived", XmlConvert.ToString(location.MatchDerivedActivityTypes));
            xml.WriteAttributeString("argumentType", location.ArgumentType != null ? location.ArgumentType.AssemblyQualifiedName : location.ArgumentTypeName);
            xml.WriteAttributeString("argumentDerived", XmlConvert.ToString(location.MatchDerivedArgumentTypes));
            if (location.KeyName != null) xml.WriteAttributeString("key", location.KeyName);
            WriteConditions(xml, location.Conditions);
            xml.WriteEndElement();
        }

        private static void WriteConditions(XmlWriter xml, TrackingConditionCollection conditions)
        {
            foreach (TrackingCondition condition in conditions)
            {
                xml.WriteStartElement("Condition");
                xml.WriteAttributeString("member", condition.Member);
                xml.WriteAttributeString("operator", condition.Operator.ToString());
                xml.WriteAttributeString("value", condition.Value);
                xml.WriteEndElement();
            }
        }

        public TrackingProfile Deserialize(TextReader reader)
        {
            XmlDocument document = new XmlDocument();
            document.Load(reader);
            XmlElement top = document.DocumentElement;
            // Only this stub's own layout is accepted, and there is no schema validation. A
            // missing derived attribute or an unknown enum name fails in XmlConvert or Enum.Parse,
            // whereas WF3's serializer validates the text against its schema first.
            if (top == null || top.Name != "TrackingProfile") throw new XmlException("The text is no tracking profile.");
            TrackingProfile profile = new TrackingProfile();
            if (top.HasAttribute("version")) profile.Version = new Version(top.GetAttribute("version"));
            foreach (XmlElement point in top.SelectNodes("WorkflowTrackPoint"))
            {
                WorkflowTrackPoint p = new WorkflowTrackPoint();
                p.MatchingLocation = new WorkflowTrackingLocation();
                foreach (XmlElement e in point.SelectNodes("Event")) p.MatchingLocation.Events.Add((TrackingWorkflowEvent)Enum.Parse(typeof(TrackingWorkflowEvent), e.InnerText));
                profile.WorkflowTrackPoints.Add(p);
            }
            foreach (XmlElement point in top.SelectNodes("ActivityTrackPoint"))
            {
                ActivityTrackPoint p = new ActivityTrackPoint();
                foreach (XmlElement e in point.SelectNodes("Match")) p.MatchingLocations.Add(ReadActivityLocation(e));
                foreach (XmlElement e in point.SelectNodes("Exclude")) p.ExcludedLocations.Add(ReadActivityLocation(e));
                profile.ActivityTrackPoints.Add(p);
            }
            foreach (XmlElement point in top.SelectNodes("UserTrackPoint"))
            {
                UserTrackPoint p = new UserTrackPoint();
                foreach (XmlElement e in point.SelectNodes("Match")) p.MatchingLocations.Add(ReadUserLocation(e));
                foreach (XmlElement e in point.SelectNodes("Exclude")) p.ExcludedLocations.Add(ReadUserLocation(e));
                profile.UserTrackPoints.Add(p);
            }
            return profile;
        }

        private static ActivityTrackingLocation ReadActivityLocation(XmlElement e)
        {
            ActivityTrackingLocation l = new ActivityTrackingLocation();
            l.ActivityType = Type.GetType(e.GetAttribute("type"));
            if (l.ActivityType == null) l.ActivityTypeName = e.GetAttribute("type");
            l.MatchDerivedTypes = XmlConvert.ToBoolean(e.GetAttribute("derived"));
            foreach (XmlElement s in e.SelectNodes("Status")) l.ExecutionStatusEvents.Add((ActivityExecutionStatus)Enum.Parse(typeof(ActivityExecutionStatus), s.InnerText));
            ReadConditions(e, l.Conditions);
            return l;
        }

        private static UserTrackingLocation ReadUserLocation(XmlElement e)
        {
            UserTrackingLocation l = new UserTrackingLocation();
            l.ActivityType = Type.GetType(e.GetAttribute("type"));
            if (l.ActivityType == null) l.ActivityTypeName = e.GetAttribute("type");
            l.MatchDerivedActivityTypes = XmlConvert.ToBoolean(e.GetAttribute("derived"));
            l.ArgumentType = Type.GetType(e.GetAttribute("argumentType"));
            if (l.ArgumentType == null) l.ArgumentTypeName = e.GetAttribute("argumentType");
            l.MatchDerivedArgumentTypes = XmlConvert.ToBoolean(e.GetAttribute("argumentDerived"));
            if (e.HasAttribute("key")) l.KeyName = e.GetAttribute("key");
            ReadConditions(e, l.Conditions);
            return l;
        }

        private static void ReadConditions(XmlElement e, TrackingConditionCollection conditions)
        {
            foreach (XmlElement c in e.SelectNodes("Condition"))
            {
                ActivityTrackingCondition condition = new ActivityTrackingCondition(c.GetAttribute("member"), c.GetAttribute("value"));
                condition.Operator = (ComparisonOperator)Enum.Parse(typeof(ComparisonOperator), c.GetAttribute("operator"));
                conditions.Add(condition);
            }
        }
    }
}
