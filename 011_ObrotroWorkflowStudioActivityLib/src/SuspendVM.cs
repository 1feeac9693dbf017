/*
 * Workflow activity that suspends one XenServer virtual machine or a list of them, with a
 * design-time validator that checks the connection and input binding. The shape of VMOutput
 * follows VMInput: a list input gets an output list that is assigned before the loop and filled as
 * each machine is suspended, and a single input gets the one suspended CTXVM. Each machine is
 * looked up by UUID on the session from GetConnection, checked for the suspend operation,
 * suspended and read back. The last record read is kept outside the try block so the failure
 * handler can report its power state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;

using XenAPI;

using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    ///<summary>
    /// Suspends one or more XenServer virtual machines.                                          
    /// </summary>
    [ToolboxBitmap(typeof(SuspendVM), "Resources.000_SuspendVM_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(
       ImageResourceName = "Resources.000_SuspendVM_h32bit_32.png",
        AssemblyType = typeof(SuspendVM))]
    [Description("Suspends one or more XenServer virtual machines. Automatically binds to the first XenServer connection object preceding this activity.")]
    [DisplayName("Suspend VM")]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidatorAttribute(typeof(SuspendVMValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class SuspendVM : XenServerActivityBase
    {
        #region Custom Activity Dependency Properties

        // Typed as object so it can hold a CTXVM or a List<CTXVM>, the two types named in
        // BindTypes.
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(SuspendVM));

        // Holds a List<CTXVM> when the input was a list, or a single CTXVM when the input was a
        // single object.
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(object), typeof(SuspendVM));
        #endregion

        #region Custom Activity Properties

        #region VMInput


        [DisplayName("VM(s) to Suspend")]
        [DefaultValue(null)]
        [Description("Specifies the XenServer virtual machines to be suspended. Bind this property to the output " +
            "of an activity that returns the virtual machine object, such as 'Get VM'.")]
        [Browsable(true)]
        [Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        [Category("Parameters")]
        public object VMInput
        {
            get
            {
                return base.GetValue(SuspendVM.VMInputProperty);
            }
            set
            {
                base.SetValue(SuspendVM.VMInputProperty, value);
            }
        }

        #endregion
        #region VMOutput


        [DisplayName("VM(s) Output")]
        [Browsable(true)]
        [ReadOnly(true)]
        [Output]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        [Category("Read-Only Output")]
        [Description("Contains the suspended VM(s). This is a read-only output parameter.")]
        public object VMOutput
        {
            get
            {
                return base.GetValue(SuspendVM.VMOutputProperty);
            }
            set
            {
                base.SetValue(SuspendVM.VMOutputProperty, value);
            }
        }
        #endregion
        #endregion

        // Set at the start of Execute and used for every XenAPI call in that run.
        private Session connObject = null;

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "suspendVM";
        }

        public SuspendVM()
        {
            InitializeComponent();
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before VMInput is read, so the checks below see whatever value it leaves.
            this.ExpandStringProperties(executionContext.Activity);

            // Null input fails before the type check and before any connection is made.
            if (VMInput == null)
                throw new System.ArgumentNullException("The 'VM(s) to Suspend' property must contain valid data.");
            
            // Records the input shape so the loop can decide whether to append to the output list
            // or assign a single output object.
            bool listOfVMs = true;
            List<CTXVM> vmsToSuspend = VMInput as List<CTXVM>;
            List<CTXVM> vmsSuspended = new List<CTXVM>();
            if (vmsToSuspend == null)
            {
                listOfVMs = false;
                vmsToSuspend = new List<CTXVM>();
                CTXVM vmToSuspend = VMInput as CTXVM;
                if (vmToSuspend != null)
                {
                    vmsToSuspend.Add(vmToSuspend);
                }
                else
                {
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE,
                        GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
            }
            else
            {
                // The empty list is published before the loop and then filled in place, so if a
                // later machine fails, VMOutput still holds the machines already suspended.
                this.VMOutput = vmsSuspended;
            }

            // Declared outside the try so the catch can read the power state from the most
            // recently fetched record.
            VM vmRecord = null;

            try
            {
                connObject = this.GetConnection();

                foreach (CTXVM vmToSuspend in vmsToSuspend)
                {
                    string vmUUID = vmToSuspend.uuid;
                    // A null UUID raises a plain Exception, which the XenAPI catch does not
                    // translate.
                    if (vmUUID == null)
                        throw new System.Exception(String.Format("Invalid VM object specified: {0}", vmToSuspend.name_label));
                    XenRef<VM> vmRef = VM.get_by_uuid(connObject, vmUUID);
                    vmRecord = VM.get_record(connObject, vmRef);
                    bool allowVmOperation = false;

                    // A null record is skipped silently: nothing is suspended and nothing is added
                    // to the output.
                    if (vmRecord != null)
                    {
                        // The suspend call is made only if vm_operations.suspend appears in
                        // allowed_operations; otherwise the loop stops with an exception.
                        foreach (vm_operations vmOp in vmRecord.allowed_operations)
                        {
                            if (vmOp == vm_operations.suspend)
                            {
                                allowVmOperation = true;
                                break;
                            }
                        }

                        if (allowVmOperation)
                        {
                            VM.suspend(connObject, vmRef);
                            // The record is read again after suspending so the output object
                            // reflects the new state.
                            vmRecord = VM.get_record(connObject, vmRef);
                            CTXVM vmSuspended = new CTXVM(connObject, vmRecord);
                            if (listOfVMs)
                            {
                                vmsSuspended.Add(vmSuspended);
                            }
                            else
                            {
                                // With a single input there is exactly one loop pass, so this
                                // assignment happens once.
                                this.VMOutput = vmSuspended;
                            }
                        }
                        else
                        {
                            string errorMsg = String.Format("Operation not allowed on VM {0}", vmRecord.name_label);
                            throw new System.Exception(errorMsg);
                        }
                    }
                }
            }
            catch (XenAPI.Failure xenAPIFailure)
            {
                // Only XenAPI failures are translated. VM_BAD_POWER_STATE adds the power state of
                // the last record read. Other non-null messages are passed on as they are, and the
                // failure stays available as the inner exception.
                StringBuilder summaryBuilder = new StringBuilder();
                string msg = xenAPIFailure.Message;
                if (msg != null)
                {
                    if (xenAPIFailure.Message.CompareTo("VM_BAD_POWER_STATE") == 0)
                    {
                        summaryBuilder.Append("Suspend operation failed as VM in bad power state. ");
                        if (vmRecord != null)
                        {
                            if (vmRecord != null)
                            {
                                summaryBuilder.AppendFormat("Current power state:{0}", vmRecord.power_state);
                            }
                        }
                    }
                    else
                    {
                        summaryBuilder.Append(msg);
                    }
                }
                else
                {
                    summaryBuilder.Append("Resume operation failed.");
                }
                throw new XenServerException(summaryBuilder.ToString(), xenAPIFailure);
            }
            // Reached only when every machine was suspended.
            return ActivityExecutionStatus.Closed;
        }
    }

    #region SuspendVMValidator

    /// <summary>
    /// Design-time validator that collects errors and warnings for a SuspendVM placed in a
    /// workflow.
    /// </summary>
    public class SuspendVMValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            SuspendVM activity = obj as SuspendVM;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // A detached activity, or an object that is not a SuspendVM, returns an empty
            // collection.
            if ((activity != null) && (activity.Parent != null))
            {
                // Does a XenServer connection activity precede this activity
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    // isWarning is false, so a missing connection activity blocks the workflow.
                    validationErrors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow" +
                    " to obtain a connection.", 101, false, "XenServerConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToServer",
                    typeof(XenServerActivityBase)))
                {
                    // Several connection activities with no explicit binding give only a warning.
                    validationErrors.Add(new ValidationError(String.Format("You have more than one 'Connect To Server'" +
                        " activity in the workflow.  You should bind the \"{0}\" property to the output of" +
                        " the desired 'Connect To Server' actvity to obtain the proper connection.",
                        GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")), 101, true, "XenServerConnection"));
                }

                if (!GlobalUtilities.OptionalBindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                        GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")),
                        101, false, "XenServerConnection"));
                }

                // The input must come from a binding, for example the output of an activity that
                // returns VMs, and not from a literal value.
                if (!activity.IsBindingSet(SuspendVM.VMInputProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format("The property '{0}' must be set.",
                        GlobalUtilities.GetPropertyDisplayName(activity, "VMInput")), 101, false, "VMInput"));
                }

                // Runs last, after the connection checks and the input check above.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            return validationErrors;
        }
    }

    #endregion
}
