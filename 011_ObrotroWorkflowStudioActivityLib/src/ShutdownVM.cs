/*
 * Workflow activity that shuts down XenServer VMs from a bound input, either one CTXVM or a
 * List<CTXVM>, together with its validator. Execute turns the input into a list and obtains a
 * session. For each VM it reads the record, chooses hard_shutdown or clean_shutdown from the Force
 * value, checks that the operation is allowed, runs it, and re-reads the record to build an output
 * shaped like the input. Force is stored as text so it can hold a literal or an expression.
 * ShutdownVMValidator checks the connection setup, that Force reads as a boolean, and that VMInput
 * is bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Text;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{

    /// <summary>
    /// Shuts down the given VMs
    /// References: XenServer
    /// </summary>
    /// <exception cref="ArgumentNullException" />
    /// <exception cref="System.Exception" />
    /// <exception cref="XenServerException" />
    [ToolboxBitmap(typeof(ShutdownVM), "Resources.000_ShutdownVM_h32bit_16.png")]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [Description("Shuts down one or more XenServer virtual machines. Automatically binds to the first XenServer connection object preceding this activity.")]
    [DisplayName("Shutdown VM")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityValidator(typeof(ShutdownVMValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ShutdownVM_h32bit_32.png", AssemblyType = typeof(ShutdownVM))]
    public class ShutdownVM : XenServerActivityBase
    {
        /// <summary>
        /// Session set from GetConnection at the start of each Execute and used for every XenAPI
        /// call in that run.
        /// </summary>
        Session connObject;
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(ShutdownVM));
        /// <summary>
        /// Registered as object rather than bool, so the stored value is text that Execute converts
        /// with GetBooleanValue.
        /// </summary>
        public static DependencyProperty ForceProperty = DependencyProperty.Register("Force", typeof(object), typeof(ShutdownVM));
        /// <summary>
        /// Holds a List&lt;CTXVM&gt; when the input was a list and a single CTXVM otherwise.
        /// </summary>
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(object), typeof(ShutdownVM));
  
        /// <summary>
        /// Initializes a new instance of the <see cref="ShutdownVM"/> class.
        /// </summary>
        public ShutdownVM()
        {
            InitializeComponent();
            // Goes through the Force setter, so the default is stored the same way as a value
            // entered in the designer.
            Force = "False";
        }

        /// <summary>
        /// Any non-null value other than a CTXVM or List&lt;CTXVM&gt; makes Execute throw an
        /// invalid-type XenServerException.
        /// </summary>
        [DisplayName("VM to Shutdown"), Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor)), Category("Parameters"), Description("Specifies the XenServer virtual machines to be shut down. Bind this property to the output of an activity that returns the virtual machine object, such as 'Get VM'."), Browsable(true), DefaultValue(null), BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        public object VMInput
        {
            get
            {
                return GetValue(VMInputProperty);
            }
            set
            {
                SetValue(VMInputProperty, value);
            }
        }

        [DisplayName("Force shutdown VM"), Description("Specifies whether to force the shutdown (without first performing a shut-down procedure and thus providing users the chance to exit applications before the reboot)."), Browsable(true), Category("Parameters"), Editor(typeof(DropDownList), typeof(UITypeEditor)), DefaultValue("False")]
        public object Force
        {
            get
            {
                // Each read refills the static DropDownList.listEntries with a fresh copy of
                // GlobalUtilities.BoolValues. The drop-down editor then offers those choices, and
                // changes to its array do not touch BoolValues.
                string[] items = new string[GlobalUtilities.BoolValues.Length];
                GlobalUtilities.BoolValues.CopyTo(items, 0);
                DropDownList.listEntries = items;
                return GetValue(ForceProperty);
            }
            set
            {
                // A null assignment resets Force to "False". Other values pass through
                // EditorHelper, whose returned string is stored while its error message and
                // expression outputs are discarded.
                if (null != value)
                {
                    DependencyProperty property = ForceProperty;
                    string errorMessage;
                    string expression;
                    string propValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(property), this, property, out errorMessage, out expression);
                    SetValue(property, propValue);
                }
                else
                {
                    SetValue(ForceProperty, "False");
                }
            }
        }

        [DisplayName("VM(s) Output"), Description("Contains the shutdown VM(s). This is a read-only output parameter."), Browsable(true), ReadOnly(true), Category("Read-Only Output"), BindTypes(typeof(CTXVM), typeof(List<CTXVM>)), Output]
        public object VMOutput
        {
            get
            {
                return GetValue(VMOutputProperty);
            }
            set
            {
                SetValue(VMOutputProperty, value);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expands string properties before Force and the inputs are read.
            base.ExpandStringProperties(executionContext.Activity);
            if (null == VMInput)
            {
                throw new ArgumentNullException("The 'VM(s) to Shutdown' property must contain valid data.");
            }

            // listMode records the input shape so results are written back in the same shape.
            Boolean listMode = true;
            List<CTXVM> vms = VMInput as List<CTXVM>;
            List<CTXVM> vmList = new List<CTXVM>();

            if (null == vms)
            {
                listMode = false;
                vms = new List<CTXVM>();
                CTXVM vm = VMInput as CTXVM;
                if (null != vm)
                {
                    vms.Add(vm);
                }
                else
                {
                    throw new XenServerException(string.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
            }
            else
            {
                // The output gets the still-empty list now. Since the loop fills that same object,
                // a failure on a later VM leaves the output holding the VMs already shut down.
                VMOutput = vmList;
            }

            XenAPI.VM vmobj = null;
            try
            {
                connObject = GetConnection();
                foreach (CTXVM vm in vms)
                {
                    // A CTXVM without a UUID cannot be mapped to a server reference, so the run
                    // stops with a plain Exception naming the VM.
                    String vmUuid = vm.uuid;
                    if(null == vmUuid)
                    {
                        throw new Exception(string.Format("Invalid VM object specified: {0}", vm.name_label));
                    }
                    // The current record is fetched to read allowed_operations before acting.
                    XenAPI.XenRef<XenAPI.VM> vmRef = XenAPI.VM.get_by_uuid(connObject, vmUuid);
                    vmobj = XenAPI.VM.get_record(connObject, vmRef);

                    bool bOperationAllowed = false;
                    // Force is re-read and converted for each VM. "False" selects clean_shutdown,
                    // and a value that GetBooleanValue reads as true selects hard_shutdown.
                    bool bForceShutdown = Obrotro.WorkflowStudio.Common.GlobalUtilities.GetBooleanValue(Force.ToString());
                    XenAPI.vm_operations operation = bForceShutdown ? XenAPI.vm_operations.hard_shutdown : XenAPI.vm_operations.clean_shutdown;
           
                    // The chosen operation runs only if the server currently lists it as allowed;
                    // there is no fallback from clean to hard shutdown.
                    foreach (XenAPI.vm_operations allowedop in vmobj.allowed_operations)
                    {
                        if (allowedop == operation)
                        {
                            bOperationAllowed = true;
                            break;
                        }
                    }

                    if (bOperationAllowed)
                    {
                        if (bForceShutdown)
                        {
                            XenAPI.VM.hard_shutdown(connObject, vmRef);
                        }
                        else
                        {
                            XenAPI.VM.clean_shutdown(connObject, vmRef);
                        }

                        // Re-reading after the call makes the output show the state after the
                        // shutdown.
                        vmobj = XenAPI.VM.get_record(connObject, vmRef);
                        CTXVM ctxshutdownVM = new CTXVM(connObject, vmobj);
                        if (listMode)
                        {
                            vmList.Add(ctxshutdownVM);
                        }
                        else
                        {
                            VMOutput = ctxshutdownVM;
                        }
                    }
                    else
                    {
                        // Thrown as a plain Exception, which the Failure handler below does not
                        // catch, so it reaches the caller unwrapped.
                        String errorMessage = string.Format("Operation not allowed on VM {0}", vmobj.name_label);
                        throw new Exception(errorMessage);
                    }
                }
            }
            catch (XenAPI.Failure xe)
            {
                // Only XenAPI.Failure is rewrapped. The failure text gets " ." appended, or a
                // generic message is used when there is no text, and the original stays as the
                // inner exception.
                StringBuilder builder = new StringBuilder();
                string errorMessage = xe.Message;
                if (null != errorMessage)
                {
                    builder.AppendFormat("{0} .", errorMessage);
                }
                else
                {
                    builder.Append("Shutdown operation failed.");
                }

                throw new XenServerException(builder.ToString(), xe);
            }
            // All work is synchronous, so the activity closes right away.
            return ActivityExecutionStatus.Closed;
        }

        #region Component Designer generated code

        /// <summary>
        /// Gives a new instance its default activity name.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            Name = "shutdownVM";
        }

        #endregion
    }

    /// <summary>
    /// Design-time checks for ShutdownVM. Every check appends to one collection, and an activity
    /// without a parent gets it back empty.
    /// </summary>
    public class ShutdownVMValidator : ActivityValidator
    {
        /// <summary>
        /// Validates the shutdown virtual machine activity's properties.
        /// </summary>
        /// <param name="manager">The current validation manager.</param>
        /// <param name="obj">The activity being validated.</param>
        /// <returns>The collection of validation errors encountered</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            ShutdownVM shutdownVM = obj as ShutdownVM;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if ((null != shutdownVM) && (null != shutdownVM.Parent))
            {
                // Fails when DependentActivityValidates finds no usable ConnectToServer activity
                // for this one.
                if (false == GlobalUtilities.DependentActivityValidates(shutdownVM, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    validationErrors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow to obtain a connection.",
                        101, false, "XenServerConnection"));
                }
                else if (false == GlobalUtilities.BindingValidates(shutdownVM, XenServerActivityBase.XenServerConnectionProperty) &&
                    false == GlobalUtilities.OnlyOneDependentActivityValidates(shutdownVM, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    // Raised as a warning (isWarning is true), and only when the connection
                    // property is not bound while more than one ConnectToServer exists.
                    validationErrors.Add(new ValidationError(string.Format("You have more than one 'Connect To Server' activity in the workflow.  You should bind the \"{0}\" property to the output of the desired 'Connect To Server' actvity to obtain the proper connection.",
                        GlobalUtilities.GetPropertyDisplayName(shutdownVM, "XenServerConnection")),
                        101, true, "XenServerConnection"));

                }

                // If optional "XenServerConnection" property is bound, then make sure the provided binding is still valid
                if (false == GlobalUtilities.OptionalBindingValidates(shutdownVM, XenServerActivityBase.XenServerConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                        GlobalUtilities.GetPropertyDisplayName(shutdownVM, "XenServerConnection")),
                        101, false, "XenServerConnection"));
                }

                // Validate the 'Force' parameter value
                // Check for 'Force' parameter to make sure it is of type 'Boolean' (Since it is a dependency property, it can hold anything)
                if (false == ActivityUtilities.LocalUtilities.ValidateObjectBindings(shutdownVM, ShutdownVM.ForceProperty, shutdownVM.Force, ref validationErrors))
                {
                    ActivityUtilities.LocalUtilities.ValidateStringAsBoolean(shutdownVM, ShutdownVM.ForceProperty, shutdownVM.Force.ToString(), ref validationErrors);
                }

                // IsBindingSet is true only for an ActivityBind, so a VMInput set to a literal
                // value also fails this check.
                if (false == shutdownVM.IsBindingSet(ShutdownVM.VMInputProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format("The property '{0}' must be set.",
                        GlobalUtilities.GetPropertyDisplayName(shutdownVM, "VMInput")), 101, false, "VMInput"));
                }

                // The shared StopOnError checks append to the same collection.
                ActivityUtilities.LocalUtilities.ValidateStopOnError(shutdownVM, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
