// Stand-in for WF3's System.Workflow.ComponentModel (Mono ships an empty shell): activities, composite
// activities, fault handlers and the execution contexts through which activities run their children.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace System.Workflow.ComponentModel
{
    public enum ActivityExecutionStatus : byte
    {
        Initialized = 0, Executing = 1, Canceling = 2, Closed = 3, Compensating = 4, Faulting = 5
    }

    public enum ActivityExecutionResult : byte
    {
        None = 0, Succeeded = 1, Canceled = 2, Compensated = 3, Faulted = 4, Uninitialized = 5
    }

    public interface IActivityEventListener<T> where T : EventArgs
    {
        void OnEvent(object sender, T e);
    }

    public sealed class ActivityExecutionStatusChangedEventArgs : EventArgs
    {
        internal ActivityExecutionStatusChangedEventArgs(Activity activity)
        {
            Activity = activity;
        }

        public Activity Activity { get; private set; }
    }

    public class Activity : DependencyObject
    {
        public static readonly DependencyProperty ActivityContextGuidProperty = DependencyProperty.Register("ActivityContextGuid", typeof(Guid), typeof(Activity), new PropertyMetadata(Guid.Empty));
        public static readonly DependencyProperty ClosedEvent = DependencyProperty.Register("Closed", typeof(EventHandler<ActivityExecutionStatusChangedEventArgs>), typeof(Activity));

        internal CompositeActivity parent;
        internal WorkflowExecution execution;
        internal bool isDynamic;
        internal ActivityExecutionStatus status;
        internal ActivityExecutionResult result;
        // Status-change subscribers (delegates and listeners) by event; kept apart from the design-time values.
        internal Dictionary<DependencyProperty, List<object>> statusHandlers = new Dictionary<DependencyProperty, List<object>>();
        private string name;

        public Activity() { }

        [Browsable(false)]
        public CompositeActivity Parent { get { return parent; } }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Returns the plain name; in WF3 an activity that sits among a custom activity's own
        /// declared children is qualified by that activity's name.
        /// </summary>
        public string QualifiedName { get { return name; } }

        public bool Enabled { get; set; } = true;

        public string Description { get; set; }

        [Browsable(false)]
        public ActivityExecutionStatus ExecutionStatus { get { return status; } }

        [Browsable(false)]
        public ActivityExecutionResult ExecutionResult { get { return result; } }

        /// <summary>True for a copy that an execution context manager made (a loop's iteration) and everything in it.</summary>
        [Browsable(false)]
        public bool IsDynamicActivity
        {
            get
            {
                for (Activity a = this; a != null; a = a.parent)
                {
                    if (a.isDynamic) return true;
                }
                return false;
            }
        }

        internal Activity Root
        {
            get
            {
                Activity a = this;
                while (a.parent != null) a = a.parent;
                return a;
            }
        }

        internal WorkflowExecution Execution { get { return Root.execution; } }

        protected Guid WorkflowInstanceId
        {
            get
            {
                WorkflowExecution e = Execution;
                return e == null ? Guid.Empty : e.Host.InstanceId;
            }
        }

        protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Closed;
        }

        protected void TrackData(object userData)
        {
            TrackData(null, userData);
        }

        protected void TrackData(string userDataKey, object userData)
        {
            WorkflowExecution e = Execution;
            if (e == null) throw new InvalidOperationException("The activity is not running in a workflow instance.");
            e.Host.TrackUserData(this, userDataKey, userData);
        }

        public event EventHandler<ActivityExecutionStatusChangedEventArgs> Closed
        {
            add { AddStatusHandler(ClosedEvent, value); }
            remove { RemoveStatusHandler(ClosedEvent, value); }
        }

        public void RegisterForStatusChange(DependencyProperty dependencyProp, IActivityEventListener<ActivityExecutionStatusChangedEventArgs> activityStatusChangeListener)
        {
            AddStatusHandler(dependencyProp, activityStatusChangeListener);
        }

        public void UnregisterForStatusChange(DependencyProperty dependencyProp, IActivityEventListener<ActivityExecutionStatusChangedEventArgs> activityStatusChangeListener)
        {
            RemoveStatusHandler(dependencyProp, activityStatusChangeListener);
        }

        private void AddStatusHandler(DependencyProperty evt, object handler)
        {
            if (handler == null) return;
            lock (statusHandlers)
            {
                List<object> list;
                if (!statusHandlers.TryGetValue(evt, out list)) statusHandlers[evt] = list = new List<object>();
                list.Add(handler);
            }
        }

        private void RemoveStatusHandler(DependencyProperty evt, object handler)
        {
            lock (statusHandlers)
            {
                List<object> list;
                if (statusHandlers.TryGetValue(evt, out list)) list.Remove(handler);
            }
        }

        internal object[] GetStatusHandlers(DependencyProperty evt)
        {
            lock (statusHandlers)
            {
                List<object> list;
                return statusHandlers.TryGetValue(evt, out list) ? list.ToArray() : new object[0];
            }
        }

        /// <summary>Searches this activity and its children (withinThisActivityOnly) or the whole workflow.</summary>
        public Activity GetActivityByName(string activityQualifiedName)
        {
            return GetActivityByName(activityQualifiedName, false);
        }

        public Activity GetActivityByName(string activityQualifiedName, bool withinThisActivityOnly)
        {
            if (activityQualifiedName == null) throw new ArgumentNullException("activityQualifiedName");
            return Find(withinThisActivityOnly ? this : Root, activityQualifiedName);
        }

        private static Activity Find(Activity scope, string activityName)
        {
            if (scope.name == activityName) return scope;
            CompositeActivity composite = scope as CompositeActivity;
            if (composite != null)
            {
                foreach (Activity child in composite.Activities)
                {
                    Activity found = Find(child, activityName);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>A fresh, unexecuted copy of this activity and its children: values copied, no subscribers.</summary>
        internal Activity CloneTree()
        {
            Activity copy = (Activity)MemberwiseClone();
            // Only the dictionary is new, so reference values such as a bindings collection are
            // shared with the template; WF3 makes an execution context's copy by serializing the
            // activity tree, which gives the copy its own objects.
            copy.values = new Dictionary<DependencyProperty, object>(values);
            copy.statusHandlers = new Dictionary<DependencyProperty, List<object>>();
            copy.status = ActivityExecutionStatus.Initialized;
            copy.result = ActivityExecutionResult.None;
            copy.execution = null;
            copy.parent = null;
            copy.isDynamic = false;
            copy.values.Remove(ActivityContextGuidProperty);
            CompositeActivity composite = copy as CompositeActivity;
            if (composite != null)
            {
                ActivityCollection children = composite.activities;
                composite.activities = new ActivityCollection(composite);
                foreach (Activity child in children)
                {
                    composite.activities.Add(child.CloneTree());
                }
            }
            return copy;
        }

        internal Guid ContextGuid
        {
            get
            {
                for (Activity a = this; a != null; a = a.parent)
                {
                    object guid;
                    if (a.values.TryGetValue(ActivityContextGuidProperty, out guid)) return (Guid)guid;
                }
                return Guid.Empty;
            }
        }

        internal Guid ParentContextGuid
        {
            get
            {
                for (Activity a = this; a != null; a = a.parent)
                {
                    if (a.values.ContainsKey(ActivityContextGuidProperty))
                    {
                        return a.parent == null ? Guid.Empty : a.parent.ContextGuid;
                    }
                }
                return Guid.Empty;
            }
        }

        public override string ToString()
        {
            return name + " [" + GetType().FullName + "]";
        }
    }

    public class CompositeActivity : Activity
    {
        internal ActivityCollection activities;

        public CompositeActivity()
        {
            activities = new ActivityCollection(this);
        }

        [Browsable(false)]
        public ActivityCollection Activities { get { return activities; } }

        /// <summary>The children that run: enabled ones, fault handlers left out.</summary>
        [Browsable(false)]
        public ReadOnlyCollection<Activity> EnabledActivities
        {
            get
            {
                List<Activity> enabled = new List<Activity>();
                foreach (Activity child in activities)
                {
                    if (child.Enabled && !(child is FaultHandlersActivity)) enabled.Add(child);
                }
                return enabled.AsReadOnly();
            }
        }

        /// <summary>
        /// Set false at the end of an activity type's own InitializeComponent: the children it holds then are
        /// the type's own, and binds inside them name the activity by the name that its code gave it.
        /// </summary>
        protected internal bool CanModifyActivities
        {
            get { return canModifyActivities; }
            set
            {
                canModifyActivities = value;
                if (!value) declaredName = Name;
            }
        }

        private bool canModifyActivities;

        /// <summary>The name the activity's own type gave it (before a workflow renamed it); null where no type declared its children.</summary>
        internal string declaredName;
    }

    /// <summary>The children of a composite activity; adding one makes the composite its parent.</summary>
    public sealed class ActivityCollection : List<Activity>, IList<Activity>
    {
        private readonly Activity owner;

        public ActivityCollection(Activity owner)
        {
            this.owner = owner;
        }

        public new int Count { get { return base.Count; } }

        /// <summary>
        /// Children are added whatever CanModifyActivities is; WF3 refuses changes to the
        /// collection while it is false.
        /// </summary>
        public new void Add(Activity item)
        {
            Adopt(item);
            base.Add(item);
        }

        public new bool Remove(Activity item)
        {
            if (!base.Remove(item)) return false;
            item.parent = null;
            return true;
        }

        public new void Clear()
        {
            foreach (Activity item in this) item.parent = null;
            base.Clear();
        }

        public new Activity this[int index]
        {
            get { return base[index]; }
        }

        public new int IndexOf(Activity item)
        {
            return base.IndexOf(item);
        }

        public new IEnumerator<Activity> GetEnumerator()
        {
            return base.GetEnumerator();
        }

        private void Adopt(Activity item)
        {
            if (item == null) throw new ArgumentNullException("item");
            item.parent = owner as CompositeActivity;
        }
    }

    /// <summary>Runs its children when a fault of FaultType (or a derived type) reaches the activity that holds it.</summary>
    public sealed class FaultHandlerActivity : CompositeActivity, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        public static readonly DependencyProperty FaultTypeProperty = DependencyProperty.Register("FaultType", typeof(Type), typeof(FaultHandlerActivity));

        public FaultHandlerActivity() { }

        public Type FaultType
        {
            get { return (Type)GetValue(FaultTypeProperty); }
            set { SetValue(FaultTypeProperty, value); }
        }

        public Exception Fault { get; internal set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return SequenceRunner.Start(this, executionContext, this);
        }

        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            SequenceRunner.Next(this, (ActivityExecutionContext)sender, e, this);
        }
    }

    /// <summary>Holds the fault handlers of its parent; it never runs as a child.</summary>
    public sealed class FaultHandlersActivity : CompositeActivity
    {
        public FaultHandlersActivity() { }
    }

    /// <summary>Runs a composite's enabled children one after the other (sequences, fault handlers).</summary>
    internal static class SequenceRunner
    {
        internal static ActivityExecutionStatus Start(CompositeActivity composite, ActivityExecutionContext context, IActivityEventListener<ActivityExecutionStatusChangedEventArgs> listener)
        {
            ReadOnlyCollection<Activity> children = composite.EnabledActivities;
            if (children.Count == 0) return ActivityExecutionStatus.Closed;
            children[0].RegisterForStatusChange(Activity.ClosedEvent, listener);
            context.ExecuteActivity(children[0]);
            return ActivityExecutionStatus.Executing;
        }

        internal static void Next(CompositeActivity composite, ActivityExecutionContext context, ActivityExecutionStatusChangedEventArgs e, IActivityEventListener<ActivityExecutionStatusChangedEventArgs> listener)
        {
            e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, listener);
            ReadOnlyCollection<Activity> children = composite.EnabledActivities;
            int next = children.IndexOf(e.Activity) + 1;
            if (composite.ExecutionStatus == ActivityExecutionStatus.Executing && next > 0 && next < children.Count)
            {
                children[next].RegisterForStatusChange(Activity.ClosedEvent, listener);
                context.ExecuteActivity(children[next]);
            }
            else
            {
                context.CloseActivity();
            }
        }
    }

    public sealed class ActivityExecutionContext : IServiceProvider
    {
        private readonly Activity activity;

        internal ActivityExecutionContext(Activity activity)
        {
            this.activity = activity;
        }

        public Activity Activity { get { return activity; } }

        public ActivityExecutionContextManager ExecutionContextManager
        {
            get { return Execution.ContextManager; }
        }

        private WorkflowExecution Execution
        {
            get
            {
                WorkflowExecution e = activity.Execution;
                if (e == null) throw new InvalidOperationException("The activity is not running in a workflow instance.");
                return e;
            }
        }

        public T GetService<T>()
        {
            return (T)GetService(typeof(T));
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ActivityExecutionContext)) return this;
            return Execution.Host.GetService(serviceType);
        }

        /// <summary>Schedules the context's own activity (a new context's copy) or one of its children.</summary>
        public void ExecuteActivity(Activity activity)
        {
            if (activity == null) throw new ArgumentNullException("activity");
            if (activity != this.activity && activity.parent != this.activity)
            {
                throw new InvalidOperationException("Only the context's activity or one of its children can be executed in this context.");
            }
            // Only the parent relationship is checked; WF3 also refuses to execute an activity
            // whose status is not Initialized.
            Execution.ExecuteActivity(activity);
        }

        public void CloseActivity()
        {
            // Every status other than Faulting closes as Succeeded here; WF3 closes a Canceling
            // activity as Canceled and a Compensating one as Compensated.
            Execution.Close(activity, activity.status == ActivityExecutionStatus.Faulting ? ActivityExecutionResult.Faulted : ActivityExecutionResult.Succeeded);
        }
    }

    /// <summary>Makes the copies that loops run in (one per iteration) and forgets them when they complete.</summary>
    public sealed class ActivityExecutionContextManager
    {
        private readonly List<ActivityExecutionContext> contexts = new List<ActivityExecutionContext>();

        internal ActivityExecutionContextManager() { }

        public ReadOnlyCollection<ActivityExecutionContext> ExecutionContexts
        {
            get { lock (contexts) return contexts.AsReadOnly(); }
        }

        public ActivityExecutionContext CreateExecutionContext(Activity activity)
        {
            if (activity == null) throw new ArgumentNullException("activity");
            if (activity.parent == null) throw new ArgumentException("The template activity must have a parent.", "activity");
            Activity copy = activity.CloneTree();
            copy.parent = activity.parent;
            copy.isDynamic = true;
            copy.values[Activity.ActivityContextGuidProperty] = Guid.NewGuid();
            ActivityExecutionContext context = new ActivityExecutionContext(copy);
            lock (contexts) contexts.Add(context);
            return context;
        }

        public void CompleteExecutionContext(ActivityExecutionContext childContext)
        {
            if (childContext == null) throw new ArgumentNullException("childContext");
            lock (contexts)
            {
                if (!contexts.Remove(childContext)) throw new ArgumentException("The context is not one this manager created.", "childContext");
            }
        }

        public ActivityExecutionContext GetExecutionContext(Activity activity)
        {
            lock (contexts) return contexts.Find(c => c.Activity == activity);
        }
    }
}
