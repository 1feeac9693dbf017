/*
 * Defines a workflow activity that reboots one or more XenServer VMs, cleanly by default or by
 * force. Execute accepts VMInput as either a single CTXVM or a List<CTXVM>. It resolves each VM by
 * uuid on the session from GetConnection and reboots it only if the matching operation appears in
 * the VM's allowed_operations. VMs are handled in list order, and the first error stops the run,
 * leaving earlier VMs already rebooted. Force is a drop-down over the shared Boolean strings, and
 * its value is parsed in each loop pass.
 */
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" }), ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(RebootVM)), BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_RebootVM_h32bit_32.png", AssemblyType = typeof(RebootVM)), DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer)), LocDescription("ActivityDesc_RebootVM", typeof(RebootVM)), LocDisplayName("ActivityName_RebootVM", typeof(RebootVM)), ToolboxBitmap(typeof(RebootVM), "Resources.000_RebootVM_h32bit_16.png"), ActivityValidator(typeof(SoftRebootVMValidator))]
    public class RebootVM : XenServerActivityBase
    {
        // Registered as object and holds whatever string the setter produces; Execute parses it
        // with GlobalUtilities.GetBooleanValue.
        public static DependencyProperty ForceProperty = DependencyProperty.Register("Force", typeof(object), typeof(RebootVM));
        // Holds either a CTXVM or a List<CTXVM>; any other type fails in Execute before a session
        // is opened.
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(RebootVM));

        public RebootVM()
        {
            this.InitializeComponent();
            // Defaults to the false entry, so a new activity does a clean reboot.
            this.Force = Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.BoolDropdown_False;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "rebootVM";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);
            // These input checks run outside the try, so their exceptions are never wrapped by the
            // Failure handler.
            if (this.VMInput == null)
            {
                throw new ArgumentNullException(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_VMToRebootProp_Invalid);
            }
            // A single CTXVM is wrapped in a one-item list, so the loop below handles both input
            // shapes the same way.
            List<CTXVM> vms = this.VMInput as List<CTXVM>;
            if (vms == null)
            {
                vms = new List<CTXVM>();
                CTXVM ctxvm = this.VMInput as CTXVM;
                if (ctxvm != null)
                {
                    vms.Add(ctxvm);
                }
                else
                {
                    throw new XenServerException(string.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
            }
            XenAPI.VM vmObject = null;
            try
            {
                Session session = null;
                session = this.GetConnection();
                foreach (CTXVM ctxvm in vms)
                {
                    string vmuid = ctxvm.uuid;
                    // A CTXVM without a uuid stops the run with an error naming it, and VMs
                    // earlier in the list have already been rebooted.
                    if (vmuid == null)
                    {
                        throw new Exception(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Prop0_InvalidVM, ctxvm.name_label));
                    }
                    XenRef<XenAPI.VM> vmRef = XenAPI.VM.get_by_uuid(session, vmuid);
                    vmObject = XenAPI.VM.get_record(session, vmRef);

                    bool canReboot = false;
                    // Force is read again for each VM. True picks hard_reboot and false picks
                    // clean_reboot, and the same flag chooses the call made below.
                    bool forceValue = GlobalUtilities.GetBooleanValue(this.Force.ToString());
                    vm_operations op = forceValue ? vm_operations.hard_reboot : vm_operations.clean_reboot;
                    // If the chosen operation is missing from allowed_operations, the VM fails
                    // with an error built from ERR_Prop0_Op_NA and its name_label, and the other
                    // kind of reboot is not tried.
                    foreach (vm_operations operation in vmObject.allowed_operations)
                    {
                        if (operation == op)
                        {
                            canReboot = true;
                            break;
                        }
                    }
                    if (canReboot)
                    {
                        if (forceValue)
                        {
                            XenAPI.VM.hard_reboot(session, vmRef);
                        }
                        else
                        {
                            XenAPI.VM.clean_reboot(session, vmRef);
                        }
                    }
                    else
                    {
                        string str = string.Format(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Prop0_Op_NA, vmObject.name_label);
                        throw new Exception(str);
                    }
                }
            }
            catch (Failure exFailure)
            {
                // The Failure's message gets '. ' appended, so 'X' becomes 'X. '. A null message
                // is replaced by the ERR_Reboot_Op_Failed text. Plain exceptions thrown inside the
                // loop are not Failures and pass through unchanged.
                StringBuilder err = new StringBuilder();
                if (exFailure.Message != null)
                {
                    err.AppendFormat("{0}. ", exFailure.Message);
                }
                else
                {
                    err.Append(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Reboot_Op_Failed);
                }
                throw new XenServerException(err.ToString(), exFailure);
            }
            return ActivityExecutionStatus.Closed;
        }

        [Browsable(true), LocCategory("PropCat_Parameters", typeof(RebootVM)), BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) }), LocDescription("PropDesc_VMToReboot", typeof(RebootVM)), LocDisplayName("PropName_VMToReboot", typeof(RebootVM)), DefaultValue((string)null)]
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

        [Browsable(true), LocCategory("PropCat_Parameters", typeof(RebootVM)), Editor(typeof(DropDownList), typeof(UITypeEditor)), LocDefaultValue(typeof(object), "BoolDropdown_False", typeof(RebootVM)), LocDescription("PropDesc_ForeRebootVM", typeof(RebootVM)), LocDisplayName("PropName_ForceRebootVM", typeof(RebootVM))]
        public object Force
        {
            get
            {
                // Copies GlobalUtilities.BoolValues into a new array and stores it in the static
                // DropDownList.listEntries on every read; DropDownList is the editor type attached
                // to this property.
                string[] actual = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(actual, 0);
                DropDownList.listEntries = actual;
                return base.GetValue(ForceProperty);
            }
            set
            {
                if (value != null)
                {
                    DependencyProperty additionOfObject = ForceProperty;
                    string currentStringValue;
                    string propExpression;
                    // The incoming value goes to EditorHelper.GetStringPropertyValueWithTextEditor
                    // along with the value already stored, and only the string it returns is
                    // stored; the out values are not used here.
                    string propInputString = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(additionOfObject), this, additionOfObject, out currentStringValue, out propExpression);
                    base.SetValue(additionOfObject, propInputString);
                }
                else
                {
                    // Null is replaced with the literal string False, not the BoolDropdown_False
                    // resource entry that the constructor uses.
                    base.SetValue(ForceProperty, "False");
                }
            }
        }
    }
}
