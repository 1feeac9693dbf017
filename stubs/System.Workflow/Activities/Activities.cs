// Stand-in for WF3's System.Workflow.Activities (Mono ships an empty shell): the sequence and sequential
// workflow, the code activity, calling a host service's method, and the data-exchange service that holds
// those host services.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyTitle("System.Workflow.Activities (stand-in)")]

namespace System.Workflow.Activities
{
    /// <summary>Runs its enabled children one after the other and closes after the last.</summary>
    public class SequenceActivity : CompositeActivity, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        public SequenceActivity() { }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return SequenceRunner.Start(this, executionContext, this);
        }

        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            SequenceRunner.Next(this, (ActivityExecutionContext)sender, e, this);
        }
    }

    /// <summary>The root of a sequential workflow: a sequence.</summary>
    public class SequentialWorkflowActivity : SequenceActivity
    {
        public SequentialWorkflowActivity() { }
    }

    /// <summary>Runs the ExecuteCode handlers (methods of the workflow) and closes.</summary>
    public sealed class CodeActivity : Activity
    {
        public static readonly DependencyProperty ExecuteCodeEvent = DependencyProperty.Register("ExecuteCode", typeof(EventHandler), typeof(CodeActivity));

        public CodeActivity() { }

        public event EventHandler ExecuteCode
        {
            add { AddHandler(ExecuteCodeEvent, value); }
            remove { RemoveHandler(ExecuteCodeEvent, value); }
        }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            foreach (EventHandler handler in GetInvocationList<EventHandler>(ExecuteCodeEvent)) handler(this, EventArgs.Empty);
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>
    /// Calls MethodName of the data-exchange service that implements InterfaceType, passing the
    /// parameter bindings by parameter name; "(ReturnValue)" takes the result, ref/out parameters are written back.
    /// </summary>
    public class CallExternalMethodActivity : Activity
    {
        public static readonly DependencyProperty InterfaceTypeProperty = DependencyProperty.Register("InterfaceType", typeof(Type), typeof(CallExternalMethodActivity));
        public static readonly DependencyProperty MethodNameProperty = DependencyProperty.Register("MethodName", typeof(string), typeof(CallExternalMethodActivity));
        public static readonly DependencyProperty ParameterBindingsProperty = DependencyProperty.Register("ParameterBindings", typeof(WorkflowParameterBindingCollection), typeof(CallExternalMethodActivity));

        public CallExternalMethodActivity()
        {
            SetValueBase(ParameterBindingsProperty, new WorkflowParameterBindingCollection(this));
        }

        public virtual Type InterfaceType
        {
            get { return (Type)GetValue(InterfaceTypeProperty); }
            set { SetValue(InterfaceTypeProperty, value); }
        }

        public virtual string MethodName
        {
            get { return (string)GetValue(MethodNameProperty); }
            set { SetValue(MethodNameProperty, value); }
        }

        public WorkflowParameterBindingCollection ParameterBindings
        {
            get { return (WorkflowParameterBindingCollection)GetValue(ParameterBindingsProperty); }
        }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (InterfaceType == null || string.IsNullOrEmpty(MethodName)) throw new InvalidOperationException("The activity " + Name + " names no interface and method to call.");
            ExternalDataExchangeService exchange = executionContext.GetService<ExternalDataExchangeService>();
            object service = exchange == null ? null : exchange.GetService(InterfaceType);
            if (service == null) throw new InvalidOperationException("No data-exchange service implements " + InterfaceType.FullName + ".");
            MethodInfo method = InterfaceType.GetMethod(MethodName);
            if (method == null) throw new InvalidOperationException(InterfaceType.FullName + " has no method " + MethodName + ".");

            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (ParameterBindings.Contains(parameters[i].Name)) arguments[i] = ParameterBindings[parameters[i].Name].Value;
            }
            // The method is invoked directly; WF3 raises the MethodInvoking event and calls
            // OnMethodInvoking before the call and OnMethodInvoked after it, and this stub does
            // neither.
            object result = method.Invoke(service, arguments);
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].ParameterType.IsByRef && ParameterBindings.Contains(parameters[i].Name)) ParameterBindings[parameters[i].Name].Value = arguments[i];
            }
            if (method.ReturnType != typeof(void) && ParameterBindings.Contains("(ReturnValue)")) ParameterBindings["(ReturnValue)"].Value = result;
            return ActivityExecutionStatus.Closed;
        }
    }

    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
    public sealed class ExternalDataExchangeAttribute : Attribute
    {
        public ExternalDataExchangeAttribute() { }
    }

    [Serializable]
    public class ExternalDataEventArgs : EventArgs
    {
        public ExternalDataEventArgs() { }

        public ExternalDataEventArgs(Guid instanceId)
        {
            InstanceId = instanceId;
        }

        public Guid InstanceId { get; set; }
    }

    /// <summary>Holds the host's services that workflows call; each must implement an [ExternalDataExchange] interface.</summary>
    public class ExternalDataExchangeService : WorkflowRuntimeService
    {
        private readonly List<object> services = new List<object>();

        public ExternalDataExchangeService() { }

        public virtual void AddService(object service)
        {
            if (service == null) throw new ArgumentNullException("service");
            bool exchange = false;
            foreach (Type contract in service.GetType().GetInterfaces())
            {
                if (contract.IsDefined(typeof(ExternalDataExchangeAttribute), false)) exchange = true;
            }
            if (!exchange) throw new InvalidOperationException("The service " + service.GetType().FullName + " implements no interface marked ExternalDataExchange.");
            lock (services)
            {
                if (services.Contains(service)) throw new InvalidOperationException("The service is already added.");
                // The service object is only stored; WF3's ExternalDataExchangeService also
                // subscribes to the events of the marked interfaces, so that raising them delivers
                // messages to the waiting workflows.
                services.Add(service);
            }
        }

        public virtual object GetService(Type serviceType)
        {
            lock (services) return services.Find(serviceType.IsInstanceOfType);
        }
    }
}
