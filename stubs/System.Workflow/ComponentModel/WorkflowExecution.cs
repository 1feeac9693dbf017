// Stand-in for WF3's System.Workflow.ComponentModel (Mono ships an empty shell): the scheduler of one
// workflow instance. Work items (an activity's Execute, a status-change notification) run one at a time,
// in order; a fault runs the nearest matching fault handler, or, unhandled, ends the instance with it.
using System;
using System.Collections.Generic;

namespace System.Workflow.ComponentModel
{
    /// <summary>What the runtime gives a running instance: its id, its services, and its tracking.</summary>
    internal interface IWorkflowHost : IServiceProvider
    {
        Guid InstanceId { get; }
        void TrackActivity(Activity activity);
        void TrackUserData(Activity activity, string key, object data);
    }

    internal sealed class WorkflowExecution
    {
        private readonly Queue<Action> work = new Queue<Action>();

        internal WorkflowExecution(Activity root, IWorkflowHost host)
        {
            Root = root;
            Host = host;
            ContextManager = new ActivityExecutionContextManager();
            root.execution = this;
            root.values[Activity.ActivityContextGuidProperty] = Guid.NewGuid();
        }

        internal Activity Root { get; private set; }
        internal IWorkflowHost Host { get; private set; }
        internal ActivityExecutionContextManager ContextManager { get; private set; }

        /// <summary>The exception no fault handler took; the instance ends terminated with it.</summary>
        internal Exception UnhandledFault { get; private set; }

        /// <summary>The activity whose code threw the unhandled exception.</summary>
        internal Activity FaultingActivity { get; private set; }

        internal bool IsCompleted { get { return Root.status == ActivityExecutionStatus.Closed; } }

        internal bool HasWork { get { lock (work) return work.Count > 0; } }

        internal void Start()
        {
            ExecuteActivity(Root);
        }

        /// <summary>Runs the next work item; false when there is none.</summary>
        internal bool RunNext()
        {
            Action item;
            lock (work)
            {
                if (work.Count == 0 || UnhandledFault != null) return false;
                item = work.Dequeue();
            }
            item();
            return true;
        }

        private void Schedule(Action item)
        {
            lock (work) work.Enqueue(item);
        }

        internal void ExecuteActivity(Activity activity)
        {
            if (activity.status != ActivityExecutionStatus.Initialized)
            {
                throw new InvalidOperationException("The activity " + activity.Name + " has already run in this context.");
            }
            SetStatus(activity, ActivityExecutionStatus.Executing, ActivityExecutionResult.None);
            Schedule(delegate
            {
                if (activity.status != ActivityExecutionStatus.Executing) return;
                Guard(activity, delegate
                {
                    if (activity.Execute(new ActivityExecutionContext(activity)) == ActivityExecutionStatus.Closed)
                    {
                        Close(activity, ActivityExecutionResult.Succeeded);
                    }
                });
            });
        }

        internal void Close(Activity activity, ActivityExecutionResult result)
        {
            if (activity.status == ActivityExecutionStatus.Closed) return;
            SetStatus(activity, ActivityExecutionStatus.Closed, result);
            ActivityExecutionStatusChangedEventArgs args = new ActivityExecutionStatusChangedEventArgs(activity);
            foreach (object handler in activity.GetStatusHandlers(Activity.ClosedEvent))
            {
                Notify(activity, handler, args);
            }
        }

        private void SetStatus(Activity activity, ActivityExecutionStatus status, ActivityExecutionResult result)
        {
            activity.status = status;
            activity.result = result;
            Host.TrackActivity(activity);
        }

        /// <summary>
        /// Queues a subscriber's call. Its sender is the context of the subscribing activity (the
        /// delegate's or listener's own activity, else the parent), and it is skipped once that
        /// activity has stopped executing.
        /// </summary>
        private void Notify(Activity source, object handler, ActivityExecutionStatusChangedEventArgs args)
        {
            Delegate d = handler as Delegate;
            Activity owner = (d != null ? d.Target : handler) as Activity;
            bool activitySubscriber = owner != null;
            owner = owner ?? source.parent ?? source;
            Schedule(delegate
            {
                if (activitySubscriber && owner.status != ActivityExecutionStatus.Executing && owner != source) return;
                Guard(owner, delegate
                {
                    ActivityExecutionContext context = new ActivityExecutionContext(owner);
                    if (d != null)
                    {
                        ((EventHandler<ActivityExecutionStatusChangedEventArgs>)d)(context, args);
                    }
                    else
                    {
                        ((IActivityEventListener<ActivityExecutionStatusChangedEventArgs>)handler).OnEvent(context, args);
                    }
                });
            });
        }

        private void Guard(Activity activity, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Fault(activity, e);
            }
        }

        /// <summary>
        /// Looks from the faulting activity outwards for a composite holding a fault handler whose
        /// FaultType takes the exception. That composite stops its running children and runs the
        /// handler, then closes (Faulted) and its parent goes on. With no handler the instance ends.
        /// </summary>
        private void Fault(Activity faulting, Exception exception)
        {
            for (Activity scope = faulting; scope != null; scope = scope.parent)
            {
                if (scope is FaultHandlerActivity)
                {
                    // A fault inside a handler goes past the activity that holds the handler.
                    scope = scope.parent.parent;
                    continue;
                }
                CompositeActivity composite = scope as CompositeActivity;
                FaultHandlerActivity handler = composite == null ? null : FindHandler(composite, exception);
                if (handler != null && scope.status == ActivityExecutionStatus.Executing)
                {
                    SetStatus(scope, ActivityExecutionStatus.Faulting, ActivityExecutionResult.None);
                    StopChildren(composite);
                    handler.Fault = exception;
                    handler.status = ActivityExecutionStatus.Initialized;
                    Activity owner = scope;
                    handler.RegisterForStatusChange(Activity.ClosedEvent, new HandlerDone(this, owner));
                    ExecuteActivity(handler);
                    return;
                }
            }
            lock (work)
            {
                FaultingActivity = faulting;
                UnhandledFault = exception;
                work.Clear();
            }
        }

        private static FaultHandlerActivity FindHandler(CompositeActivity composite, Exception exception)
        {
            foreach (Activity child in composite.Activities)
            {
                FaultHandlersActivity handlers = child as FaultHandlersActivity;
                if (handlers == null || !handlers.Enabled) continue;
                foreach (Activity h in handlers.Activities)
                {
                    FaultHandlerActivity handler = h as FaultHandlerActivity;
                    if (handler != null && handler.Enabled && (handler.FaultType ?? typeof(Exception)).IsInstanceOfType(exception))
                    {
                        return handler;
                    }
                }
            }
            return null;
        }

        private void StopChildren(CompositeActivity composite)
        {
            foreach (Activity child in composite.Activities)
            {
                if (child is FaultHandlersActivity) continue;
                if (child.status == ActivityExecutionStatus.Executing || child.status == ActivityExecutionStatus.Faulting)
                {
                    CompositeActivity inner = child as CompositeActivity;
                    if (inner != null) StopChildren(inner);
                    SetStatus(child, ActivityExecutionStatus.Closed, ActivityExecutionResult.Canceled);
                }
            }
            foreach (ActivityExecutionContext context in ContextManager.ExecutionContexts)
            {
                Activity copy = context.Activity;
                if (copy.parent == composite && copy.status == ActivityExecutionStatus.Executing)
                {
                    CompositeActivity inner = copy as CompositeActivity;
                    if (inner != null) StopChildren(inner);
                    SetStatus(copy, ActivityExecutionStatus.Closed, ActivityExecutionResult.Canceled);
                }
            }
        }

        private sealed class HandlerDone : IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
        {
            private readonly WorkflowExecution execution;
            private readonly Activity owner;

            internal HandlerDone(WorkflowExecution execution, Activity owner)
            {
                this.execution = execution;
                this.owner = owner;
            }

            public void OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
            {
                e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);
                execution.Close(owner, ActivityExecutionResult.Faulted);
            }
        }
    }
}

namespace System.Workflow.ComponentModel
{
    /// <summary>The exception a workflow instance ends with when it is terminated by a call.</summary>
    [Serializable]
    public sealed class WorkflowTerminatedException : Exception
    {
        public WorkflowTerminatedException() : base("The workflow was terminated.") { }
        public WorkflowTerminatedException(string message) : base(message) { }
        public WorkflowTerminatedException(string message, Exception exception) : base(message, exception) { }
    }
}
