/*
 * Describes a configuration step as a dependency object with a title, a status and a message, and
 * runs it through Execute, which the base class leaves empty. Message and TaskStatus go through
 * the object's Dispatcher with a synchronous Invoke. This lets Execute be called from another
 * thread while the values are still read and written on the thread that owns the object. The
 * port-sharing task sets Running and calls the installer helper. It then records either Succeeded
 * with a resource message or Failed with the exception text.
 */
namespace WFSConfiguration
{
    using System;

    using System.Windows;

    using Obrotro.WorkflowStudio.Helpers;

    public class WFSConfigTaskBase : DependencyObject
    {
        public enum Status
        {
            /// <summary>
            /// Pending is the first member, so it is the default value of TaskStatusProperty, which
            /// registers no metadata. A new task therefore reports Pending.
            /// </summary>
            Pending,
            Running,
            Succeeded,
            Warning,
            Failed
        }

        public static readonly DependencyProperty TaskTitleProperty =
            DependencyProperty.Register(
            "TaskTitle",
            typeof(string),
            typeof(WFSConfigTaskBase));

        public static readonly DependencyProperty TaskStatusProperty =
            DependencyProperty.Register(
            "TaskStatus",
            typeof(Status),
            typeof(WFSConfigTaskBase));

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
            "Message",
            typeof(string),
            typeof(WFSConfigTaskBase));



        private delegate object GetDependencyPropertyDelegate(DependencyProperty property);

        private delegate void SetDependencyPropertyDelegate(DependencyProperty property, object value);


        #region Constructors

        public WFSConfigTaskBase()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// TaskTitle calls GetValue and SetValue directly, so it must be used on the thread that
        /// owns the object, as the port-sharing constructor does.
        /// </summary>
        public string TaskTitle
        {
            get { return GetValue(TaskTitleProperty) as string; }
            set { SetValue(TaskTitleProperty, value); }
        }

        public string Message
        {
            get 
            {
                // Invoke blocks until the getter has run on the dispatcher thread, and returns its
                // result as an object.
                object message = this.Dispatcher.Invoke(new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), MessageProperty);
                return message as string;
            }
            set
            {
                this.Dispatcher.Invoke(new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), MessageProperty, value);
            }
        }

        public Status TaskStatus
        {
            get
            {
                object status = this.Dispatcher.Invoke(new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), TaskStatusProperty);
                // The boxed value is unboxed straight to Status.
                return (Status) status;
            }
            set
            {
                this.Dispatcher.Invoke(new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), TaskStatusProperty, value);
            }
        }

        #endregion

        #region Delegates

        private void SetDependencyPropertyDelegateMethod(DependencyProperty property, object value)
        {
            this.SetValue(property,value);
        }

        private object GetDependencyPropertyDelegateMethod(DependencyProperty property)
        {
            return this.GetValue(property);
        }

        #endregion

        public virtual void Execute()
        {

        }
    }


    public class WFSConfigTaskPortSharing : WFSConfigTaskBase
    {
        public WFSConfigTaskPortSharing()
            : base()
        {
            this.TaskTitle = "Net.tcp port sharing"; 
        }

        public override void Execute()
        {
            this.TaskStatus = WFSConfigTaskBase.Status.Running;

            try
            {
                base.Execute();
                this.EnablePortSharing();
                // Success is recorded only if the status is still Running after the helper
                // returns. An exception skips this step and lands in the catch block.
                if (this.TaskStatus == WFSConfiguration.WFSConfigTaskBase.Status.Running)
                {
                    this.TaskStatus = WFSConfigTaskBase.Status.Succeeded;
                    this.Message = Properties.Resources.MSG_SUCCESS_PORTSHARING;
                }
            }
            catch (Exception e)
            {
                this.TaskStatus = WFSConfigTaskBase.Status.Failed;
                this.Message = e.Message;
            }
        }


        private void EnablePortSharing()
        {
            InstallHelpers.EnableTcpipPortSharing(false, true);
        }

        private void DisablePortSharing()
        {
            InstallHelpers.DisableTcpipPortSharing();
        }
    }
}
