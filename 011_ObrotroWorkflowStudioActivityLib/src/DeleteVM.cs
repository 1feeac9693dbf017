/*
 * Deletes XenServer virtual machines as a workflow activity and checks its settings at design
 * time. Execute turns VMInput, which holds either one CTXVM or a List<CTXVM>, into a list and gets
 * a session from the base class. For each VM it looks the VM up by uuid and confirms the server
 * allows destroy. If DeleteVDI is set it destroys the disks behind the VM's VBDs, then it destroys
 * the VM. XenAPI failures are rewrapped as XenServerException with a readable message.
 * DeleteVMValidator checks the connection source, the DeleteVDI value, that VMInput is bound, and
 * the stop-on-error setting.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Text;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;

    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    // using Obrotro.WorkflowStudio.CustomActivities.Designers.RuntimeTextHighlighting;

    using XenAPI;

    //-----------------------------------------------------------------------------------------------------------------
    // Delete VM Activity
    //-----------------------------------------------------------------------------------------------------------------
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_DeleteVM_h32bit_32.png", AssemblyType = typeof(DeleteVM))]
    [ToolboxBitmap(typeof(DeleteVM), "Resources.000_DeleteVM_h32bit_16.png")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [DisplayName("Delete VM")]
    [Description("Deletes one or more XenServer virtual machines. Automatically binds to the first XenServer connection object preceding this activity.")]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [ActivityValidator(typeof(DeleteVMValidator))]
    [ActivityTreePath("Obrotro XenServer/VM")]
    public class DeleteVM : XenServerActivityBase
    {
        #region Private instance variables
        /// <summary>
        /// Xenserver Connection
        /// </summary>
        private Session connObject;
        #endregion Private instance variables
        //-------------------------------------------------------------------------------------------------------------
        // Dependency Properties
        //-------------------------------------------------------------------------------------------------------------

        #region Public properties

        /// <summary>
        /// Specifies the VM or VMs to be deleted.
        /// </summary>
        [Description("Specifies the XenServer virtual machines to be deleted. Bind this property to the output of an activity that returns the virtual machine object, such as 'Get VM'.")]
        [DisplayName("VM to Delete")]
        [Category("Parameters")]
        [Browsable(true)]
        [DefaultValue(null)]
        [Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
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
        /// <summary>
        /// Registered with type object so the property can hold either a single CTXVM or a
        /// List&lt;CTXVM&gt;, matching the BindTypes list; Execute works out which one it has at
        /// run time.
        /// </summary>
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(DeleteVM));

        /// <summary>
        /// Specifies whether to delete the attached virtual disks.
        /// </summary>
        [Description("Specifies whether to delete virtual disk associated with the VM.")]
        [DisplayName("Delete attached virtual disk")]
        [Category("Parameters")]
        [Browsable(true)]
        [DefaultValue("False")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object DeleteVDI
        {
            get
            {
                // Each read refills the static DropDownList.listEntries with a new array copied
                // from GlobalUtilities.BoolValues, so the designer's drop-down offers the boolean
                // choices and holds its own array rather than BoolValues itself.
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.Length];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return GetValue(DeleteVDIProperty);
            }
            set
            {
                // Clearing the property stores the string "False" rather than null, so a cleared
                // field means disks are kept and DeleteVDI.ToString() in Execute and the validator
                // does not meet null from this path.
                if (value == null)
                {
                    SetValue(DeleteVDIProperty, "False");
                    return;
                }
                DependencyProperty dp = DeleteVDIProperty;
                string valueEntered;
                string resolvedValue;
                // The new and current values go through EditorHelper and only its returned string
                // is stored; the entered and resolved out values are not used here.
                string updatedValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dp), this, dp, out valueEntered, out resolvedValue);
                SetValue(dp, updatedValue);
            }
        }
        /// <summary>
        /// Dependency property used to delete the vdi.
        /// </summary>
        public static DependencyProperty DeleteVDIProperty = DependencyProperty.Register("DeleteVDI", typeof(object), typeof(DeleteVM));

        #endregion Public properties

        //---------------------------------------------------------------------------
        // Constructor and Execute methods
        //---------------------------------------------------------------------------

        #region Constructor

        public DeleteVM() : base()
        {
            InitializeComponent();
            // Assigned through the setter, so the default is stored the same way an edited value
            // would be; Execute later reads it as text through GlobalUtilities.GetBooleanValue.
            DeleteVDI = "False";
        }

        #endregion Constructor

        #region Execute

        /// <summary>
        /// VMs are handled one at a time in list order with nothing undone on error, so if the
        /// third of five fails, the first two are already gone and the last two are never tried.
        /// Only XenAPI Failure is caught and rewrapped; the ArgumentNullException,
        /// XenServerException and plain Exception thrown in this method pass out unchanged.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expand any property paths bound to this activity
            ExpandStringProperties(executionContext.Activity);

            if (VMInput == null)
            {
                throw new ArgumentNullException("The 'VM(s) to Delete' property must contain valid data.");
            }
            // A list is used as it is; a single CTXVM is wrapped in a one-item list so the loop
            // below handles both shapes, and any other type, such as a string, ends in
            // INVALID_PROPERTY_TYPE.
            List<CTXVM> vms = VMInput as List<CTXVM>;
            if (vms == null)
            {
                vms = new List<CTXVM>();
                CTXVM vm = VMInput as CTXVM;
                if (vm == null)
                {
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
                vms.Add(vm);
            }

            // Declared outside the try so the Failure handler can still read the power state from
            // the VM record fetched last.
            VM xsvm = null;
            String vmuuid;
            XenRef<VM> vmrecord;
            bool deletableVM = false;
            try
            {
                // The session is kept in the connObject field and shared by every XenAPI call in
                // the loop.
                connObject = this.GetConnection();
                foreach (CTXVM vm in vms)
                {
                    vmuuid = vm.uuid;
                    // A CTXVM without a uuid cannot be looked up on the server, so the run stops
                    // and names the VM by its label.
                    if (vmuuid == null)
                    {
                        throw new Exception(String.Format("Invalid VM object specified: {0}", vm.name_label));
                    }
                    // The uuid is resolved to a server reference, and the full record is then
                    // fetched to read allowed_operations and, on failure, power_state.
                    vmrecord = VM.get_by_uuid(connObject, vmuuid);
                    xsvm = VM.get_record(connObject, vmrecord);
                    // Reset for each VM so the previous VM's permission does not carry over.
                    deletableVM = false;
                    // The record lists the operations the server currently permits on the VM;
                    // deletion goes ahead only when destroy is among them, otherwise the run stops
                    // with "Operation not allowed".
                    foreach (vm_operations operation in xsvm.allowed_operations)
                    {
                        if (operation == vm_operations.destroy)
                        {
                            deletableVM = true;
                            break;
                        }
                    }
                    if (deletableVM == true)
                    {
                        // Disks are removed before the VM because their VBDs are found through the
                        // VM reference; with DeleteVDI false only the VM is destroyed and its
                        // disks remain.
                        if (GlobalUtilities.GetBooleanValue(this.DeleteVDI.ToString()))
                        {
                            List<XenRef<VBD>> vbds = VM.get_VBDs(connObject, vmrecord);
                            foreach (XenRef<VBD> vbdRef in vbds)
                            {
                                // References that XenServerUtility.IsReferenceValid rejects are
                                // skipped, so a VBD with no VDI attached does not stop the
                                // deletion.
                                if (XenServerUtility.IsReferenceValid<VBD>(vbdRef))
                                {
                                    VBD vbd = VBD.get_record(connObject, vbdRef);
                                    XenRef<VDI> vdiref = vbd.VDI;
                                    if (XenServerUtility.IsReferenceValid<VDI>(vdiref))
                                    {
                                        VDI xsvdi = VDI.get_record(connObject, vdiref);
                                        // Disks are destroyed one by one, so a failure here leaves
                                        // the earlier disks of this VM gone while the VM itself
                                        // still exists.
                                        VDI.destroy(connObject, vdiref);
                                    }
                                }
                            }
                        }
                        VM.destroy(connObject, vmrecord);
                    }
                    else
                    {
                        String message = String.Format("Operation not allowed on VM {0}", xsvm.name_label);
                        throw new Exception(message);
                    }
                }
            }
            catch (Failure f)
            {
                // Returns detailed information about the failure.
                StringBuilder sb = new StringBuilder();
                if (f.Message != null)
                {
                    // The XenAPI code VM_BAD_POWER_STATE gets a plainer message plus the
                    // power_state of the record held in xsvm; any other code is passed on as the
                    // message text.
                    if (f.Message.CompareTo("VM_BAD_POWER_STATE") == 0)
                    {
                        sb.Append("Delete operation failed as VM in bad power state. ");
                        if (xsvm != null && xsvm != null)
                        {
                            sb.AppendFormat("Current power state:{0}",xsvm.power_state);
                        }
                    }
                    else
                    {
                        sb.Append(f.Message);
                    }
                }
                else
                {
                    sb.Append("Delete operation failed.");
                }
                // The original Failure is kept as the inner exception so its details stay
                // available to the caller.
                throw new XenServerException(sb.ToString(), f);
            }
            // Reached only after every VM in the list has been destroyed.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Called from the constructor to set the default activity name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "deleteVM";
        }
        #endregion Execute
    }

    //---------------------------------------------------------------------------
    // Delete VM Validator
    //---------------------------------------------------------------------------

    #region Activity Validation

    public class DeleteVMValidator : ActivityValidator
    {
        /// <summary>
        /// Checks run only for a DeleteVM placed in a workflow (non-null Parent); a detached
        /// activity or another type yields an empty collection. Every entry uses error number 101,
        /// and the last argument names the property the entry belongs to.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            DeleteVM activity = obj as DeleteVM;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                #region Validate XenServerConnection property

                // Check that the activity has the necessary properties set
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    // Raised as an error, not a warning (third argument false), when no
                    // 'ConnectToServer' activity is found for this activity.
                    validationErrors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow to obtain a connection.", 101, false, "XenServerConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty) &&
                         !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    // Reached only when a connection activity exists; if the connection property
                    // is not bound and the single-activity check fails, this is raised as a
                    // warning (third argument true) rather than an error.
                    validationErrors.Add(
                        new ValidationError(
                            String.Format("You have more than one 'Connect To Server' activity in the workflow.  You should bind the \"{0}\" property to the output of the desired 'Connect To Server' actvity to obtain the proper connection.",
                                          GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")),
                            101,
                            true,
                            "XenServerConnection"));
                }

                //Check the bindings for the optional property (existing bindings must validate)
                if (!GlobalUtilities.OptionalBindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    // Runs separately from the checks above, so a stale binding is reported even
                    // when a connection activity exists.
                    validationErrors.Add(new ValidationError(
                        String.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                                      GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")),
                                      101,
                                      false,
                                      "XenServerConnection"));
                }

                #endregion

                // Check Explicitly entered values are valid.
                if (!LocalUtilities.ValidateObjectBindings(activity, DeleteVM.DeleteVDIProperty, activity.DeleteVDI, ref validationErrors))
                {
                    // When ValidateObjectBindings returns false, the value's ToString() text is
                    // checked as a boolean string, the same text Execute passes to
                    // GetBooleanValue.
                    LocalUtilities.ValidateStringAsBoolean(activity, DeleteVM.DeleteVDIProperty, activity.DeleteVDI.ToString(), ref validationErrors);
                }

                //check VM to delete is not empty
                if (!activity.IsBindingSet(DeleteVM.VMInputProperty))
                {
                    // IsBindingSet looks for a binding, not a value, so VMInput must be bound, for
                    // example to the output of a 'Get VM' activity.
                    validationErrors.Add(new ValidationError(String.Format("The property '{0}' must be set.", GlobalUtilities.GetPropertyDisplayName(activity, "VMInput")), 101, false, "VMInput"));
                }
                // Check the stopOnError property
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        } // END public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
    }
    #endregion Activity Validation

}
