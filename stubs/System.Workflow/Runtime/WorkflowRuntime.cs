// Stand-in for WF3's System.Workflow.Runtime (Mono ships an empty shell): the workflow runtime with its
// services, the instances it creates from a workflow type or from markup, and their life-cycle events.
// An instance runs on a thread-pool thread, one work item at a time, until it completes, is terminated
// (by a call or by an exception that no fault handler takes), is suspended or aborted.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyTitle("System.Workflow.Runtime (stand-in)")]

namespace System.Workflow.Runtime
{
    public enum WorkflowStatus
    {
        Running = 0, Completed = 1, Suspended = 2, Terminated = 3, Created = 4
    }

    public class WorkflowEventArgs : EventArgs
    {
        internal WorkflowEventArgs(WorkflowInstance instance)
        {
            WorkflowInstance = instance;
        }

        public WorkflowInstance WorkflowInstance { get; private set; }
    }

    public class WorkflowCompletedEventArgs : WorkflowEventArgs
    {
        internal WorkflowCompletedEventArgs(WorkflowInstance instance, Activity definition, Dictionary<string, object> outputs) : base(instance)
        {
            WorkflowDefinition = definition;
            OutputParameters = outputs;
        }

        public Dictionary<string, object> OutputParameters { get; private set; }
        public Activity WorkflowDefinition { get; private set; }
    }

    public class WorkflowTerminatedEventArgs : WorkflowEventArgs
    {
        internal WorkflowTerminatedEventArgs(WorkflowInstance instance, Exception exception) : base(instance)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class ServicesExceptionNotHandledEventArgs : EventArgs
    {
        internal ServicesExceptionNotHandledEventArgs(Exception exception, Guid instanceId)
        {
            Exception = exception;
            WorkflowInstanceId = instanceId;
        }

        public Exception Exception { get; private set; }
        public Guid WorkflowInstanceId { get; private set; }
    }

    /// <summary>The id of the instance whose work runs on this thread.</summary>
    public static class WorkflowEnvironment
    {
        [ThreadStatic]
        internal static Guid current;

        public static Guid WorkflowInstanceId
        {
            get
            {
                if (current == Guid.Empty) throw new InvalidOperationException("No workflow instance runs on this thread.");
                return current;
            }
        }
    }

    public class WorkflowRuntime : IServiceProvider, IDisposable
    {
        private readonly List<object> services = new List<object>();
        private readonly Dictionary<Guid, WorkflowInstance> instances = new Dictionary<Guid, WorkflowInstance>();
        private bool started;

        public WorkflowRuntime() { }

        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;
        public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;
        public event EventHandler<ServicesExceptionNotHandledEventArgs> ServicesExceptionNotHandled;

        public void AddService(object service)
        {
            if (service == null) throw new ArgumentNullException("service");
            lock (services)
            {
                if (services.Contains(service)) throw new InvalidOperationException("The service is already added to the runtime.");
                services.Add(service);
            }
            WorkflowRuntimeService runtimeService = service as WorkflowRuntimeService;
            if (runtimeService != null)
            {
                runtimeService.SetRuntime(this);
                if (started)
                {
                    runtimeService.Start();
                    runtimeService.RaiseStarted();
                }
            }
        }

        public void RemoveService(object service)
        {
            if (service == null) throw new ArgumentNullException("service");
            lock (services)
            {
                if (!services.Remove(service)) throw new InvalidOperationException("The service is not added to the runtime.");
            }
            WorkflowRuntimeService runtimeService = service as WorkflowRuntimeService;
            if (runtimeService != null)
            {
                if (started) runtimeService.Stop();
                runtimeService.SetRuntime(null);
            }
        }

        public virtual object GetService(Type serviceType)
        {
            if (serviceType == null) throw new ArgumentNullException("serviceType");
            lock (services) return services.Find(serviceType.IsInstanceOfType);
        }

        public T GetService<T>()
        {
            return (T)GetService(typeof(T));
        }

        public ReadOnlyCollection<object> GetAllServices(Type serviceType)
        {
            lock (services) return services.FindAll(serviceType.IsInstanceOfType).AsReadOnly();
        }

        public ReadOnlyCollection<T> GetAllServices<T>()
        {
            List<T> found = new List<T>();
            foreach (object service in GetAllServices(typeof(T))) found.Add((T)service);
            return found.AsReadOnly();
        }

        /// <summary>Starts every runtime service, then tells each that the runtime has started.</summary>
        public void StartRuntime()
        {
            if (started) return;
            List<WorkflowRuntimeService> runtimeServices = RuntimeServices();
            foreach (WorkflowRuntimeService service in runtimeServices) service.Start();
            started = true;
            foreach (WorkflowRuntimeService service in runtimeServices) service.RaiseStarted();
        }

        /// <summary>Unloads the loaded instances (they stop where they are) and stops every runtime service.</summary>
        public void StopRuntime()
        {
            if (!started) return;
            foreach (WorkflowInstance instance in GetLoadedWorkflows()) instance.Unload();
            foreach (WorkflowRuntimeService service in RuntimeServices()) service.Stop();
            started = false;
        }

        private List<WorkflowRuntimeService> RuntimeServices()
        {
            List<WorkflowRuntimeService> list = new List<WorkflowRuntimeService>();
            foreach (object service in GetAllServices(typeof(WorkflowRuntimeService))) list.Add((WorkflowRuntimeService)service);
            return list;
        }

        public void Dispose()
        {
            StopRuntime();
        }

        public WorkflowInstance GetWorkflow(Guid instanceId)
        {
            lock (instances)
            {
                WorkflowInstance instance;
                if (!instances.TryGetValue(instanceId, out instance)) throw new InvalidOperationException("The workflow instance " + instanceId + " is not loaded in the runtime.");
                return instance;
            }
        }

        public ReadOnlyCollection<WorkflowInstance> GetLoadedWorkflows()
        {
            lock (instances) return new List<WorkflowInstance>(instances.Values).AsReadOnly();
        }

        public WorkflowInstance CreateWorkflow(Type workflowType)
        {
            return CreateWorkflow(workflowType, null, Guid.NewGuid());
        }

        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            return CreateWorkflow(workflowType, namedArgumentValues, Guid.NewGuid());
        }

        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues, Guid instanceId)
        {
            if (workflowType == null) throw new ArgumentNullException("workflowType");
            if (!typeof(Activity).IsAssignableFrom(workflowType)) throw new ArgumentException("The type is no activity: " + workflowType.FullName, "workflowType");
            return Create((Activity)Activator.CreateInstance(workflowType), namedArgumentValues, instanceId);
        }

        public WorkflowInstance CreateWorkflow(XmlReader workflowDefinitionReader)
        {
            return CreateWorkflow(workflowDefinitionReader, null, null, Guid.NewGuid());
        }

        public WorkflowInstance CreateWorkflow(XmlReader workflowDefinitionReader, XmlReader rulesReader, Dictionary<string, object> namedArgumentValues)
        {
            return CreateWorkflow(workflowDefinitionReader, rulesReader, namedArgumentValues, Guid.NewGuid());
        }

        /// <summary>
        /// Builds the workflow from its markup. The rules markup is read through (no activity here
        /// evaluates declarative rule conditions). A definition that cannot be read fails validation.
        /// </summary>
        public WorkflowInstance CreateWorkflow(XmlReader workflowDefinitionReader, XmlReader rulesReader, Dictionary<string, object> namedArgumentValues, Guid instanceId)
        {
            if (workflowDefinitionReader == null) throw new ArgumentNullException("workflowDefinitionReader");
            Activity root;
            try
            {
                root = new WorkflowMarkupSerializer().Deserialize(workflowDefinitionReader) as Activity;
                if (rulesReader != null) new XmlDocument().Load(rulesReader);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                ValidationErrorCollection errors = new ValidationErrorCollection();
                errors.Add(new ValidationError(e.Message, 0x15b));
                throw new WorkflowValidationFailedException("The workflow failed validation.", errors);
            }
            if (root == null)
            {
                ValidationErrorCollection errors = new ValidationErrorCollection();
                errors.Add(new ValidationError("The root of the workflow markup is no activity.", 0x15b));
                throw new WorkflowValidationFailedException("The workflow failed validation.", errors);
            }
            return Create(root, namedArgumentValues, instanceId);
        }

        private WorkflowInstance Create(Activity root, Dictionary<string, object> namedArgumentValues, Guid instanceId)
        {
            if (!started) StartRuntime();
            if (namedArgumentValues != null)
            {
                foreach (KeyValuePair<string, object> argument in namedArgumentValues)
                {
                    PropertyInfo property = root.GetType().GetProperty(argument.Key, BindingFlags.Public | BindingFlags.Instance);
                    if (property == null || !property.CanWrite)
                    {
                        throw new ArgumentException("The workflow " + root.GetType().FullName + " has no public property '" + argument.Key + "' to take the parameter.", "namedArgumentValues");
                    }
                    property.SetValue(root, ActivityBindConvert(argument.Value, property.PropertyType), null);
                }
            }
            WorkflowInstance instance = new WorkflowInstance(this, instanceId, root);
            lock (instances)
            {
                if (instances.ContainsKey(instanceId)) throw new InvalidOperationException("A workflow instance with the id " + instanceId + " is already loaded.");
                instances.Add(instanceId, instance);
            }
            instance.Tracker.WorkflowEvent(TrackingWorkflowEvent.Created, EventArgs.Empty);
            return instance;
        }

        private static object ActivityBindConvert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum && value is string) return Enum.Parse(type, (string)value, true);
            return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal void Unloaded(WorkflowInstance instance)
        {
            lock (instances) instances.Remove(instance.InstanceId);
        }

        internal void OnTerminated(WorkflowInstance i, Exception e) { Raise(WorkflowTerminated, new WorkflowTerminatedEventArgs(i, e)); }
        internal void OnCompleted(WorkflowInstance i, Activity root, Dictionary<string, object> outputs) { Raise(WorkflowCompleted, new WorkflowCompletedEventArgs(i, root, outputs)); }

        internal void OnServiceException(Exception e, Guid instanceId)
        {
            Raise(ServicesExceptionNotHandled, new ServicesExceptionNotHandledEventArgs(e, instanceId));
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null) handler(this, args);
        }
    }

    public sealed class WorkflowInstance
    {
        private readonly object sync = new object();
        private readonly WorkflowRuntime runtime;
        private readonly Guid instanceId;
        private readonly Activity root;
        private readonly WorkflowExecution execution;
        private bool started, running, suspended, done;

        internal WorkflowInstance(WorkflowRuntime runtime, Guid instanceId, Activity root)
        {
            this.runtime = runtime;
            this.instanceId = instanceId;
            this.root = root;
            Tracker = new InstanceTracker(runtime, this, root);
            execution = new WorkflowExecution(root, Tracker);
            Tracker.Open();
        }

        internal InstanceTracker Tracker { get; private set; }

        internal WorkflowStatus Status
        {
            get
            {
                lock (sync)
                {
                    if (done) return root.ExecutionStatus == ActivityExecutionStatus.Closed && execution.UnhandledFault == null && terminated == null ? WorkflowStatus.Completed : WorkflowStatus.Terminated;
                    if (suspended) return WorkflowStatus.Suspended;
                    return started ? WorkflowStatus.Running : WorkflowStatus.Created;
                }
            }
        }

        private Exception terminated;

        public Guid InstanceId { get { return instanceId; } }

        public void Start()
        {
            lock (sync)
            {
                if (started) throw new InvalidOperationException("The workflow instance has already been started.");
                if (done) throw new InvalidOperationException("The workflow instance is no longer loaded.");
                started = true;
                Tracker.WorkflowEvent(TrackingWorkflowEvent.Started, EventArgs.Empty);
                execution.Start();
            }
            Pump();
        }

        public void Suspend(string error)
        {
            lock (sync)
            {
                if (done) throw new InvalidOperationException("The workflow instance is no longer loaded.");
                if (suspended) return;
                suspended = true;
            }
            Tracker.WorkflowEvent(TrackingWorkflowEvent.Suspended, new TrackingWorkflowSuspendedEventArgs(error));
        }

        public void Resume()
        {
            lock (sync)
            {
                if (done) throw new InvalidOperationException("The workflow instance is no longer loaded.");
                if (!suspended) return;
                suspended = false;
            }
            Tracker.WorkflowEvent(TrackingWorkflowEvent.Resumed, EventArgs.Empty);
            Pump();
        }

        public void Terminate(string error)
        {
            Finish(new WorkflowTerminatedException(error));
        }

        public void Abort()
        {
            lock (sync)
            {
                if (done) throw new InvalidOperationException("The workflow instance is no longer loaded.");
                done = true;
            }
            Tracker.WorkflowEvent(TrackingWorkflowEvent.Aborted, EventArgs.Empty);
            runtime.Unloaded(this);
        }

        /// <summary>Takes the instance out of memory where it stands (no persistence service keeps it here).</summary>
        public void Unload()
        {
            lock (sync)
            {
                if (done) return;
                done = true;
            }
            Tracker.WorkflowEvent(TrackingWorkflowEvent.Unloaded, EventArgs.Empty);
            runtime.Unloaded(this);
        }

        private void Pump()
        {
            lock (sync)
            {
                if (running || suspended || done) return;
                running = true;
            }
            ThreadPool.QueueUserWorkItem(delegate { Run(); });
        }

        private void Run()
        {
            WorkflowEnvironment.current = instanceId;
            try
            {
                while (true)
                {
                    lock (sync)
                    {
                        if (suspended || done)
                        {
                            running = false;
                            return;
                        }
                    }
                    bool ran = execution.RunNext();
                    if (execution.UnhandledFault != null)
                    {
                        Activity faulting = execution.FaultingActivity;
                        TrackingWorkflowExceptionEventArgs exceptionArgs = new TrackingWorkflowExceptionEventArgs(execution.UnhandledFault);
                        exceptionArgs.OriginalActivityPath = exceptionArgs.CurrentActivityPath = faulting.QualifiedName;
                        exceptionArgs.ContextGuid = faulting.ContextGuid;
                        exceptionArgs.ParentContextGuid = faulting.ParentContextGuid;
                        Tracker.WorkflowEvent(TrackingWorkflowEvent.Exception, exceptionArgs);
                        Finish(execution.UnhandledFault);
                        return;
                    }
                    if (execution.IsCompleted)
                    {
                        Complete();
                        return;
                    }
                    if (!ran)
                    {
                        lock (sync) running = false;
                        Tracker.WorkflowEvent(TrackingWorkflowEvent.Idle, EventArgs.Empty);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // A service (a tracking channel) failed while the instance ran: it ends terminated
                // with that error, and an error in ending it goes to the runtime's handlers.
                lock (sync) running = false;
                try
                {
                    Finish(e);
                }
                catch (Exception again)
                {
                    runtime.OnServiceException(again, instanceId);
                }
            }
            finally
            {
                WorkflowEnvironment.current = Guid.Empty;
            }
        }

        private void Complete()
        {
            lock (sync)
            {
                if (done) return;
                done = true;
                running = false;
            }
            Dictionary<string, object> outputs = new Dictionary<string, object>();
            foreach (PropertyInfo property in root.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0 && property.DeclaringType.Assembly != typeof(Activity).Assembly
                    && !property.DeclaringType.Assembly.GetName().Name.StartsWith("System.Workflow", StringComparison.Ordinal))
                {
                    outputs[property.Name] = property.GetValue(root, null);
                }
            }
            Tracker.WorkflowEvent(TrackingWorkflowEvent.Completed, EventArgs.Empty);
            Tracker.Close();
            runtime.Unloaded(this);
            runtime.OnCompleted(this, root, outputs);
        }

        private void Finish(Exception exception)
        {
            lock (sync)
            {
                if (done) throw new InvalidOperationException("The workflow instance is no longer loaded.");
                done = true;
                terminated = exception;
            }
            Tracker.WorkflowEvent(TrackingWorkflowEvent.Terminated, new TrackingWorkflowTerminatedEventArgs(exception));
            Tracker.Close();
            runtime.Unloaded(this);
            runtime.OnTerminated(this, exception);
        }

        public override bool Equals(object obj)
        {
            WorkflowInstance other = obj as WorkflowInstance;
            return other != null && other.instanceId == instanceId;
        }

        public override int GetHashCode()
        {
            return instanceId.GetHashCode();
        }
    }
}

namespace System.Workflow.Runtime.Hosting
{
    public abstract class WorkflowRuntimeService
    {
        private WorkflowRuntime runtime;

        protected WorkflowRuntimeService() { }

        protected WorkflowRuntime Runtime { get { return runtime; } }

        internal void SetRuntime(WorkflowRuntime value)
        {
            runtime = value;
        }

        protected internal virtual void Start()
        {
            if (runtime == null) throw new InvalidOperationException("The service is not added to a workflow runtime.");
        }

        protected internal virtual void Stop()
        {
            OnStopped();
        }

        protected virtual void OnStarted() { }

        protected virtual void OnStopped() { }

        internal void RaiseStarted()
        {
            OnStarted();
        }
    }

    [Serializable]
    public class PersistenceException : SystemException
    {
        public PersistenceException() { }
        public PersistenceException(string message) : base(message) { }
        public PersistenceException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>The base a persistence service derives from; this runtime keeps instances in memory and does not unload them to it.</summary>
    public abstract class WorkflowPersistenceService : WorkflowRuntimeService
    {
        protected WorkflowPersistenceService() { }

        protected internal abstract void SaveWorkflowInstanceState(Activity rootActivity, bool unlock);
        protected internal abstract void UnlockWorkflowInstanceState(Activity rootActivity);
        protected internal abstract Activity LoadWorkflowInstanceState(Guid instanceId);
        protected internal abstract void SaveCompletedContextActivity(Activity activity);
        protected internal abstract Activity LoadCompletedContextActivity(Guid scopeId, Activity outerActivity);
        protected internal abstract bool UnloadOnIdle(Activity activity);

        public static WorkflowStatus GetWorkflowStatus(Activity rootActivity)
        {
            if (rootActivity == null) throw new ArgumentNullException("rootActivity");
            WorkflowInstance instance = InstanceTracker.InstanceOf(rootActivity);
            return instance == null ? WorkflowStatus.Created : instance.Status;
        }
    }

    /// <summary>Persistence in a SQL Server store: it opens the store when the runtime starts (no SQL Server can be had here).</summary>
    public class SqlWorkflowPersistenceService : WorkflowRuntimeService
    {
        private readonly string connectionString;

        /// <summary>
        /// The unloadOnIdle, instanceOwnershipDuration and loadingInterval arguments are ignored,
        /// and this stub derives from WorkflowRuntimeService, not from WorkflowPersistenceService
        /// as WF3's SqlWorkflowPersistenceService does. The runtime therefore never saves instance
        /// state through it or loads instance state from it.
        /// </summary>
        public SqlWorkflowPersistenceService(string connectionString, bool unloadOnIdle, TimeSpan instanceOwnershipDuration, TimeSpan loadingInterval)
        {
            this.connectionString = connectionString;
        }

        protected internal override void Start()
        {
            using (SqlConnection connection = new SqlConnection(connectionString)) connection.Open();
            base.Start();
        }
    }
}
