/*
 * Holds a validator for the server connection activity and a workflow activity that destroys
 * XenServer VMs. The validator checks the connection settings and adds errors to a collection
 * instead of throwing. The DeleteVM activity accepts one CTXVM or a list of them and opens a
 * session through the base class's GetConnection. For each VM it looks the VM up by UUID, checks
 * that destroy is an allowed operation, and optionally destroys the VDIs behind its VBDs before
 * destroying the VM. XenAPI failures are rewrapped as XenServerException, with extra detail when
 * the VM is in a bad power state.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// The custom activity validator class.
    /// </summary>
    public class ConnectToHostValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        /// <summary>
        /// Overrides the standard validator.
        /// </summary>
        /// <param name="manager">The validation manager.</param>
        /// <param name="obj">The object of the custom activity.</param>
        /// <returns>A collection of validation errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ConnectToServer activity;
            ValidationErrorCollection errors;

            activity = obj as ConnectToServer;
            errors = new ValidationErrorCollection();

            // Checks run only for an activity of this type that sits inside a workflow (its Parent
            // is set). Any other object, or an activity with no parent, returns an empty
            // collection.
            if ((activity != null) && (activity.Parent != null))
            {
                // When the binding check returns false, Port is treated as a literal and must
                // parse as an Int32 from 1 to 65500. For example, "443" passes and "70000" adds an
                // error.
                if (!LocalUtilities.ValidateObjectBindings(
                        activity, ConnectToServer.PortProperty, activity.Port, ref errors))
                {
                    // Validate as number.
                    LocalUtilities.ValidateStringAsInt32(
                        activity, ConnectToServer.PortProperty, activity.Port.ToString(), 1, 65500, ref errors);
                }
                LocalUtilities.ValidateObjectBindings(
                    activity, ConnectToServer.HostNameProperty, activity.HostName, ref errors);

                LocalUtilities.ValidateObjectBindings(
                    activity, ConnectToServer.UserNameProperty, activity.UserName, ref errors);

                // The password is checked through HiddenPassword. Passing false as the isWarning
                // argument makes a failure a real error, numbered 101, rather than a warning.
                if (!GlobalUtilities.PasswordValidates(activity, activity.HiddenPassword,
                    ConnectToServer.PasswordProperty, null, ConnectToServer.PasswordProperty.Name))
                {
                    errors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(
                        Resources.ERR_XS_NeedPassword, 101, false, ConnectToServer.PasswordProperty.Name));
                }

                // The stop-on-error settings are checked last, and the same collection is returned
                // whether or not it holds errors.
                LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            return errors;
        }
    }

    /// <summary>
    /// Delete a VM from a specified XenServer host.
    /// </summary>
    [ToolboxBitmap(typeof(DeleteVM), "Resources.000_DeleteVM_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_DeleteVM_h32bit_32.png", AssemblyType = typeof(DeleteVM))]
    [LocDisplayName("ActivityName_DeleteVM", typeof(DeleteVM))]
    [LocDescription("ActivityDesc_DeleteVM", typeof(DeleteVM))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(DeleteVM))]
    [ActivityValidator(typeof(DeleteVMValidator))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class DeleteVM : XenServerActivityBase
    {
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "deleteVM";
        }

        public DeleteVM()
        {
            this.InitializeComponent();
            // The default is the resource string for false, not a bool, so the dropdown editor
            // starts on the false entry.
            this.DeleteVDI = Resources.BoolDropdown_False;
        }

        #region Dependency Properties

        /// <summary>
        /// The VMInput property.
        /// </summary>
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(DeleteVM));
        /// <summary>
        /// The DeleteVDI property.
        /// </summary>
        public static DependencyProperty DeleteVDIProperty = DependencyProperty.Register("DeleteVDI", typeof(object), typeof(DeleteVM));
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the VM input.
        /// </summary>
        /// <value>The VM input.</value>
        [LocDescription("PropDesc_DeleteVM_VMInput", typeof(DeleteVM))]
        [Browsable(true)]
        [DefaultValue(null)]
        [BindTypes(new[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        [LocCategory("PropCat_Parameters", typeof(DeleteVM))]
        [LocDisplayName("PropName_DeleteVM_VMInput", typeof(DeleteVM))]
        public Object VMInput
        {
            // VMInput is stored in a dependency property so it can be bound at design time. Its
            // type is object because BindTypes allows either a CTXVM or a List<CTXVM>.
            get { return (base.GetValue(DeleteVM.VMInputProperty)); }
            set { base.SetValue(DeleteVM.VMInputProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the delete VDI.
        /// </summary>
        /// <value>The delete VDI.</value>
        [LocDisplayName("PropName_DeleteVDI", typeof(DeleteVM))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]  //sets the editor of this field
        [Browsable(true)]               //it's part of the grid
        [LocDescription("PropDesc_DeleteVDI", typeof(DeleteVM))]
        [LocCategory("PropCat_Parameters", typeof(DeleteVM))]
        [LocDefaultValue(typeof(object), "BoolDropdown_False", typeof(DeleteVM))]
        public Object DeleteVDI
        {
            get
            {
                // DropDownList.listEntries is static, so every read of this property reloads it
                // with a copy of the boolean choices. That way the editor lists them when this
                // property is edited.
                string[] bools = new String[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(bools, 0);
                DropDownList.listEntries = bools;

                return (base.GetValue(DeleteVM.DeleteVDIProperty));
            }
            set
            {
                // A non-null value is passed through EditorHelper, and the string it returns is
                // what gets stored. The codeMember and codeValue outputs are not used here. A null
                // value resets the property to the false entry.
                if (value != null)
                {
                    DependencyProperty x = DeleteVDIProperty;
                    String codeMember;
                    String codeValue;
                    String temp = EditorHelper.GetStringPropertyValueWithTextEditor(
                        value, this.GetValue(x), this, x, out codeMember, out codeValue);
                    base.SetValue(x, temp);
                }
                else
                {
                    base.SetValue(DeleteVM.DeleteVDIProperty, Resources.BoolDropdown_False);
                }
            }
        }
        #endregion

        #region Code

        /// <summary>
        /// Executes the activity.
        /// </summary>
        /// <param name="executionContext">The execution context.</param>
        /// <returns>The activity status.</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // String properties are expanded before VMInput is read, so the checks below see the
            // resolved values.
            ExpandStringProperties(executionContext.Activity);

            // validation.
            if (this.VMInput == null)
            {
                throw new ArgumentNullException(Resources.ERR_VM_Delete_Need_Data);
            }

            // The input is normalised to a list: a list is used as is, a single CTXVM is wrapped,
            // and any other type throws with the property's display name. An empty list still
            // opens a session but deletes nothing.
            List<CTXVM> ctxVMs = this.VMInput as List<CTXVM>;
            if (ctxVMs == null)
            {
                // single instance.
                ctxVMs = new List<CTXVM>();
                CTXVM ctxVM = this.VMInput as CTXVM;
                if (ctxVM != null) 
                { 
                    ctxVMs.Add(ctxVM);
                }
                else
                {
                    throw new XenServerException(string.Format(ErrorMessage.INVALID_PROPERTY_TYPE,
                        GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
            }

            VM vm = null;

            try
            {
                // Data validated; make this call.
                Session session = null;
                // The session is taken from the base class and is not closed in this method.
                session = GetConnection();

                foreach (CTXVM d in ctxVMs)
                {
                    String vmUUID = d.uuid;
                    // A null UUID throws a plain Exception, which the XenAPI.Failure handler does
                    // not catch. VMs earlier in the list have already been destroyed by then and
                    // are not restored.
                    if (vmUUID == null)
                    {
                        throw new Exception(
                            string.Format(Resources.ERR_Prop0_InvalidVM, d.name_label));
                    }

                    XenRef<VM> vmRef = VM.get_by_uuid(session, vmUUID);
                    // The record is kept in the outer vm variable so the failure handler can
                    // report the power state of the VM being processed.
                    vm = VM.get_record(session, vmRef);
                    Boolean hasDeleteOp = false;
                    // Deletion goes ahead only if the server lists destroy among the VM's allowed
                    // operations. Otherwise an Exception naming the VM is thrown.
                    foreach (vm_operations op in vm.allowed_operations)
                    {
                        if (op == vm_operations.destroy)
                        {
                            hasDeleteOp = true;
                            break;
                        }
                    }
                    if (hasDeleteOp)
                    {
                        // DeleteVDI holds a dropdown string, so it is converted to a Boolean here
                        // for each VM.
                        Boolean deleteVDI = GlobalUtilities.GetBooleanValue(this.DeleteVDI.ToString());
                        if (deleteVDI == true)
                        {
                            // Each VBD whose reference is valid is read to find its VDI, and the
                            // VDI is destroyed if its reference is valid too. Invalid references
                            // are skipped without error.
                            List<XenRef<VBD>> vbdRefs = VM.get_VBDs(session, vmRef);
                            foreach (XenRef<VBD> vbdRef in vbdRefs)
                            {
                                if (XenServerUtility.IsReferenceValid(vbdRef))
                                {
                                    VBD vbd = VBD.get_record(session, vbdRef);

                                    XenRef<VDI> vdiRef = vbd.VDI;
                                    if (XenServerUtility.IsReferenceValid(vdiRef))
                                    {
                                        VDI vdi = VDI.get_record(session, vdiRef);
                                        VDI.destroy(session, vdiRef);
                                    }
                                }
                            }
                        }
                        // The VM is destroyed after its disks, once the optional VDI loop has
                        // finished.
                        VM.destroy(session, vmRef);
                    }
                    else
                    {
                        String msg = String.Format(Resources.ERR_Prop0_Op_NA, vm.name_label);
                        throw new Exception(msg);
                    }
                }
            }
            catch (XenAPI.Failure ex)
            {
                // Specific handling here...to make this produce a better error.
                StringBuilder sb = new StringBuilder();
                // The failure message must equal VM_BAD_POWER_STATE exactly. In that case the
                // current power state of the last fetched VM is appended; every other failure gets
                // the generic delete error.
                if ((ex.Message != null) && (ex.Message.CompareTo("VM_BAD_POWER_STATE") == 0))
                {
                    sb.Append(Resources.ERR_Del_Op_Failed_BadPowerState);
                    if ((vm != null) && (vm != null))
                    {
                        sb.AppendFormat(Resources.ERR_Prop0_CurrentPowerState, vm.power_state);
                    }
                }
                else 
                {
                    sb.Append(Resources.ERR_Delete_Op_Failed);
                }
                // The original XenAPI failure is kept as the inner exception.
                throw new XenServerException(sb.ToString(), ex);
            }
            // Closed is returned only after every VM in the list has been processed synchronously.
            return ActivityExecutionStatus.Closed;
        }

        #endregion
    }
}
