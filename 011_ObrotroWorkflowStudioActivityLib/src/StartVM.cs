/*
 * Workflow activity that starts one or more XenServer VMs, optionally on a named host, and outputs
 * the VM objects read again after starting. Execute accepts a single CTXVM or a List<CTXVM> and
 * resolves the session from the base class. For each VM it reads the record again, picks start or
 * start_on depending on whether HostName resolves to a host reference, and checks that operation
 * against allowed_operations. It then starts the VM and reads it again to build the output.
 * VMOutput takes the same shape as the input: a list in gives a list out, and one VM in gives one
 * VM out. StartVMValidator checks connection availability and the VM binding at design time.
 */
using System.Workflow.ComponentModel.Serialization;
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using XenAPI;


    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_Start VM_h32bit_32.png", AssemblyType = typeof(StartVM))]
    [ToolboxBitmap(typeof(StartVM), "Resources.000_Start VM_h32bit_16.png")]
    [DisplayName("Start VM")]
    [Description("Starts one or more XenServer virtual machines. Automatically binds to the first XenServer connection object preceding this activity.")]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [ActivityValidator(typeof(StartVMValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class StartVM : XenServerActivityBase
    {
        /// <summary>
        /// VMInput and VMOutput are registered as object so each can carry either a CTXVM or a
        /// List&lt;CTXVM&gt;; HostName is a plain string.
        /// </summary>
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(StartVM));
        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(string), typeof(StartVM));
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(object), typeof(StartVM));

        /// <summary>
        /// Session from the last Execute, shared by every call in the loop.
        /// </summary>
        private Session connObject;


        public StartVM()
        {
            this.InitializeComponent();
        }


        [Category("Parameters")]
        [DefaultValue(null)]
        [Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        [Browsable(true)]
        [Description("Specifies the XenServer virtual machines to be started. Bind this property to the output of an activity that returns the virtual machine object, such as 'Get VM'.")]
        [DisplayName("VM(s) to Start")]
        public object VMInput
        {
            get
            {
                return base.GetValue(VMInputProperty);
            }
            set
            {
                base.SetValue(VMInputProperty, value);
            }
        }

        [Category("Parameters")]
        [DefaultValue("")]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [Description("Specifies the XenServer host name on which to start the virtual machine.")]
        [DisplayName("Host name")]
        public string HostName
        {
            get
            {
                return ((string)(base.GetValue(HostNameProperty)));
            }
            set
            {
                base.SetValue(HostNameProperty, value);
            }
        }

        [Output]
        [Category("Read-Only Output")]
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        [Browsable(true)]
        [Description("Contains the started VM(s). This is a read-only output parameter.")]
        [DisplayName("VM(s) Output")]
        public object VMOutput
        {
            get
            {
                return base.GetValue(VMOutputProperty);
            }
            set
            {
                base.SetValue(VMOutputProperty, value);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            // A null input fails with ArgumentNullException before any connection is looked up.
            if (VMInput == null)
            {
                throw new ArgumentNullException("The 'VM(s) to Start' property must contain valid data.");
            }

            // isListUsed records the input shape so the output can take the same shape.
            bool isListUsed = true;
            List<CTXVM> VMListInput = VMInput as List<CTXVM>;
            List<CTXVM> VMListOutput = new List<CTXVM>();
            CTXVM VMInputValue;
            
            if (VMListInput == null)
            {
                isListUsed = false;
                VMListInput = new List<CTXVM>();
                VMInputValue = VMInput as CTXVM;
                if (VMInputValue != null)
                {
                    VMListInput.Add(VMInputValue);
                }
                else
                {
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
            }
            else
            {
                // The output is assigned the still-empty list before the loop; afterwards the loop
                // only adds to that same list object.
                VMOutput = VMListOutput;
            }

            // vm is declared outside the try so the Failure handler can report the power state
            // from the last record fetched.
            VM vm = null;
            try
            {
                connObject = GetConnection();
                foreach (CTXVM vmInput in VMListInput)
                {
                    string vmUuid = vmInput.uuid;
                    if (vmUuid == null)
                    {
                        throw new Exception(String.Format("Invalid VM object specified: {0}", vmInput.name_label));
                    }

                    XenRef<VM> vmRef = VM.get_by_uuid(connObject, vmUuid);
                    vm = VM.get_record(connObject, vmRef);

                    bool actionAllowed = false;

                    if (vm != null)
                    {
                        // The host is resolved again for each VM. A null hostRef leads to a check
                        // for start and a call to VM.start; any other value leads to a check for
                        // start_on and a call to VM.start_on on that host.
                        XenRef<Host> hostRef = XenServerUtility.GetUniqueHostReference(connObject, HostName);
                        vm_operations operationToCheck = hostRef == null ? vm_operations.start : vm_operations.start_on;
                        foreach (vm_operations allowedOperation in vm.allowed_operations)
                        {
                            if (allowedOperation == operationToCheck)
                            {
                                actionAllowed = true;
                                break;
                            }
                        }
                        // Example: if hostRef is null and allowed_operations contains start but
                        // not start_on, VM.start is called; for the same VM with a non-null
                        // hostRef, start_on is required and the Exception below is thrown.
                        if (actionAllowed)
                        {
                            if (hostRef != null)
                            {
                                VM.start_on(connObject, vmRef, hostRef, false, false);
                            }
                            else
                            {
                                VM.start(connObject, vmRef, false, false);
                            }

                            // The record is fetched again after starting so the output reflects
                            // the VM's state after the start call, not the earlier record.
                            vm = VM.get_record(connObject, vmRef);
                            CTXVM vmOutput = new CTXVM(connObject, vm);

                            if (isListUsed == true)
                            {
                                VMListOutput.Add(vmOutput);
                            }
                            else
                            {
                                VMOutput = vmOutput;
                            }
                        }
                        else
                        {
                            // A disallowed operation ends the loop with a plain Exception, which
                            // the Failure handler does not catch; VMs earlier in the list are
                            // already started.
                            string errMsg = String.Format("Operation not allowed on VM {0}", vm.name_label);
                            throw new Exception(errMsg);
                        }
                    }
                }

            }
            catch (Failure f)
            {
                StringBuilder messageBuilder = new StringBuilder();
                string message = f.Message;
                if (message != null)
                {
                    // VM_BAD_POWER_STATE gets a specific message. The appended power state comes
                    // from vm, which is the current VM's record read before start if the start
                    // call failed, or a previous VM's record read after its start if an earlier
                    // call failed. Other messages are appended without a trailing ". ".
                    if (f.Message.CompareTo("VM_BAD_POWER_STATE") == 0)
                    {
                        messageBuilder.Append("Start operation failed as VM in bad power state. ");
                        if (vm != null && vm != null)
                        {
                            messageBuilder.AppendFormat("Current power state:{0}", vm.power_state);
                        }
                    }
                    else
                    {
                        messageBuilder.Append(message);
                    }

                }
                else
                {
                    messageBuilder.Append("Start operation failed.");
                }
                throw new XenServerException(messageBuilder.ToString(), f);
            }

            return ActivityExecutionStatus.Closed;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "startVM";
        }
    }

    public class StartVMValidator : ActivityValidator
    {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {

                StartVM activity = obj as StartVM;
                ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Checks run only for an activity inside a workflow. Having no ConnectToServer
            // activity is an error. Having several of them with no valid connection binding is
            // only a warning (isWarning true), since the base class then uses the one FindActivity
            // returns.
            if (activity != null && activity.Parent != null)
            {
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    validationErrors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow to obtain a connection.", 101, false, "XenServerConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format("You have more than one 'Connect To Server' activity in the workflow.  You should bind the \"{0}\" property to the output of the desired 'Connect To Server' actvity to obtain the proper connection.", GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")), 101, true, "XenServerConnection"));
                }

                // A failing OptionalBindingValidates check is reported as an error independently
                // of the ConnectToServer checks above.
                if(!GlobalUtilities.OptionalBindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.", GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")), 101, false, "XenServerConnection"));
                }

                if (!activity.IsBindingSet(StartVM.VMInputProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format("The property '{0}' must be set.", GlobalUtilities.GetPropertyDisplayName(activity, "VMInput")), 101, false, "VMInput"));
                }


                // The shared stop-on-error check runs last and may add to the same collection
                // through the ref parameter.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }


                return validationErrors;

        }
    }
}
