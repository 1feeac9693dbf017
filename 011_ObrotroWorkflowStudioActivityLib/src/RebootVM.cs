/*
 * Workflow activity that reboots one or more XenServer VMs, either cleanly or by force. VMInput
 * may hold a single CTXVM or a List<CTXVM>; Execute turns it into a list, resolves the session
 * through the base class and, for each VM in order, reads its record again, checks that the chosen
 * reboot operation appears in allowed_operations and issues it. Force holds a string that the
 * dropdown editor offers from GlobalUtilities.BoolValues, and it is converted to a bool for each
 * VM.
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
    using XenAPI;
    [ToolboxBitmap(typeof(RebootVM), "Resources.000_RebootVM_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_RebootVM_h32bit_32.png", AssemblyType = typeof(RebootVM))]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [DisplayName("Reboot VM")]
    [Description("Reboots a XenServer virtual machine by restarting the guest operating system. Automatically binds to the first XenServer connection object preceding this activity.")]
    [ActivityValidator(typeof(SoftRebootVMValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    public class RebootVM : XenServerActivityBase
    {
        /// <summary>
        /// VMInput is registered as object so that either one VM or a list of VMs can be bound;
        /// Force is also object and holds a string such as "False".
        /// </summary>
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(RebootVM));
        public static DependencyProperty ForceProperty = DependencyProperty.Register("Force", typeof(object), typeof(RebootVM));

        /// <summary>
        /// Session from the last Execute, reused for every VM in the loop.
        /// </summary>
        private Session connObject;


        [Category("Parameters")]
        [DefaultValue(null)]
        [Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]        
        [Browsable(true)]
        [Description("Specifies the XenServer virtual machine to be rebooted. Bind this property to the output of an activity that returns the VM object, such as ‘Get VM’.")]
        [DisplayName("VM to Reboot")]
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
        [DefaultValue("False")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(true)]
        [Description("Specifies whether to force reboot a virtual machine (without first performing a shut-down procedure and thus providing users the chance to exit applications before the reboot).")]
        [DisplayName("Force reboot VM")]
        public object Force
        {
            get
            {
                // Each read refills the static DropDownList.listEntries with a copy of BoolValues
                // so the editor offers the boolean choices; because the list is static, it is
                // shared with any other property using that editor.
                string[] values = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(values, 0);
                DropDownList.listEntries = values;

                return base.GetValue(ForceProperty);
            }
            set
            {
                // Non-null values pass through EditorHelper, which returns the string to store;
                // its Text and Language outputs are ignored. A null value resets the property to
                // "False" instead of clearing it.
                if (value != null)
                {
                    DependencyProperty rowsCustomProp = RebootVM.ForceProperty;
                    string Text;
                    string Language;
                    string rowsStyleValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(rowsCustomProp), this, rowsCustomProp, out Text, out Language);
                    base.SetValue(rowsCustomProp, rowsStyleValue);
                }
                else
                {
                    base.SetValue(RebootVM.ForceProperty, "False");
                }
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "rebootVM";
        }

        public RebootVM()
        {
            this.InitializeComponent();

            // Assigning through the setter rather than SetValue sends the default down the same
            // EditorHelper path as user input.
            Force = "False";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            if (VMInput == null)
            {
                throw new ArgumentNullException("The 'VM(s) to Reboot' property must contain valid data.");
            }
            
            // Example: a bound List<CTXVM> of three VMs is used as is; a single CTXVM becomes a
            // one-item list; any other type raises XenServerException with INVALID_PROPERTY_TYPE
            // before a connection is requested.
            List<CTXVM> VMListInput = VMInput as List<CTXVM>;
            CTXVM VMInputValue;
            if (VMListInput == null)
            {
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

            VM vm = null;
            try
            {
                connObject = GetConnection();

                foreach (CTXVM vmInput in VMListInput)
                {
                    string vmUuid = vmInput.uuid;
                    // A VM object without a uuid cannot be looked up; the plain Exception ends the
                    // loop, and VMs earlier in the list have already been rebooted.
                    if (vmUuid == null)
                    {
                        throw new Exception(String.Format("Invalid VM object specified: {0}", vmInput.name_label));
                    }

                    XenRef<VM> vmRef = VM.get_by_uuid(connObject, vmUuid);
                    vm = VM.get_record(connObject, vmRef);
                    bool actionAllowed = false;
                    // Force is read as a string and converted for each VM. True selects
                    // hard_reboot and false selects clean_reboot; the same choice decides which
                    // operation must appear in allowed_operations.
                    bool isForceReboot = GlobalUtilities.GetBooleanValue(this.Force.ToString());
                    vm_operations action = isForceReboot ? vm_operations.hard_reboot : vm_operations.clean_reboot;

                    foreach (vm_operations allowedOperation in vm.allowed_operations)
                    {
                        if (allowedOperation == action)
                        {
                            actionAllowed = true;
                            break;
                        }
                    }
                    // If the server does not list the operation, the loop ends with an exception
                    // instead of skipping that VM, so later VMs in the list are not rebooted.
                    if (actionAllowed)
                    {
                        if (isForceReboot)
                        {
                            VM.hard_reboot(connObject, vmRef);
                        }
                        else
                        {
                            VM.clean_reboot(connObject, vmRef);
                        }
                    }
                    else
                    {
                        string errMsg = String.Format("Operation not allowed on VM {0}", vm.name_label);
                        throw new Exception(errMsg);
                    }
                }
            }
            catch (Failure f)
            {
                // Only XenAPI Failure errors are rewrapped here; the message becomes the Failure
                // text plus ". ", or a fixed fallback when the text is null.
                StringBuilder messageBuilder = new StringBuilder();
                string message = f.Message;
                if (message != null)
                {
                    messageBuilder.AppendFormat("{0}. ", message);
                }
                else
                {
                    messageBuilder.Append("Reboot operation failed.");
                }
                throw new XenServerException(messageBuilder.ToString(), f);
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
