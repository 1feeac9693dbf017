/*
 * Suspends one XenServer VM or a list of them, and returns reloaded wrappers for the VMs it
 * suspended. Execute checks VMInput and turns it into a list, remembering whether a single CTXVM
 * or a List<CTXVM> came in. For each entry it looks the VM up by uuid, confirms that suspend is
 * among its allowed operations, suspends it and reloads its record. The output mirrors the input
 * shape: either a list filled as VMs suspend, or the single reloaded CTXVM. Processing stops at
 * the first VM that fails, and XenAPI failures are rewrapped with a power-state message.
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
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Xml.Serialization;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [LocDescription("ActivityDesc_SuspendVM", typeof(SuspendVM))]
    [LocDisplayName("ActivityName_SuspendVM", typeof(SuspendVM))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(SuspendVM))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_SuspendVM_h32bit_32.png", AssemblyType = typeof(SuspendVM))]
    [ToolboxBitmap(typeof(SuspendVM), "Resources.000_SuspendVM_h32bit_16.png")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidator(typeof(SuspendVMValidator))]
    public class SuspendVM : XenServerActivityBase
    {
        #region Public Properties

        // Accepts a CTXVM or a List<CTXVM>; null or any other type makes Execute throw before a
        // session is opened.
        [LocCategory("PropCat_Parameters", typeof(SuspendVM))]
        [LocDisplayName("PropName_VMToSuspend", typeof(SuspendVM))]
        [LocDescription("PropDesc_VMToSuspend", typeof(SuspendVM))]
        [Browsable(true)]
        [DefaultValue((string)null)]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        public Object VMInput
        {
            get
            {
                return GetValue(SuspendVM.VMInputProperty);
            }
            set
            {
                SetValue(SuspendVM.VMInputProperty, value);
            }
        }

        // Follows the input shape: a list for list input, a single CTXVM otherwise.
        [LocCategory("PropCat_ListOutput", typeof(SuspendVM))]
        [LocDisplayName("PropName_SuspendVM_VMOutput", typeof(SuspendVM))]
        [LocDescription("PropDesc_SuspendVM_VMOutput", typeof(SuspendVM))]
        [Browsable(true)]
        [ReadOnly(true)]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        [Output]
        public Object VMOutput
        {
            get
            {
                return GetValue(SuspendVM.VMOutputProperty);
            }
            set
            {
                SetValue(SuspendVM.VMOutputProperty, value);
            }
        }
        #endregion

        #region Public Methods
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "suspendVM";
        }

        public SuspendVM() : base()
        {
            InitializeComponent(); 
        }
        #endregion

        #region Private Methods

        // Synchronous: each suspend call completes before the next VM is handled, and the activity
        // then returns Closed.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Process any Binding Strings
            base.ExpandStringProperties(executionContext.Activity);

            // Checked before GetConnection, so a missing input costs no connection.
            if (VMInput == null)
            {
                throw new ArgumentNullException(Properties.Resources.ERR_VMToSuspendProp_Invalid);
            }

            // isList records the input shape so the output can be written back in the same shape.
            bool isList = true;
            List<CTXVM> vmList = VMInput as List<CTXVM>;
            List<CTXVM> ctxList = new List<CTXVM>();      // Will be set to the VM Output property

            CTXVM ctxVM;
            if (vmList == null)
            {
                isList = false;
                vmList = new List<CTXVM>();
                // A non-list input must be a CTXVM; it becomes a one-element list so the loop
                // below serves both cases.
                ctxVM = VMInput as CTXVM;
                if (ctxVM != null)
                {
                    vmList.Add(ctxVM);
                }
                else
                {
                    // Thrown outside the try, so this XenServerException reaches the caller
                    // unchanged.
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, SuspendVM.VMInputProperty.Name)));
                }
            }
            else
            {
                // Assigned before any suspend; the loop below then adds each suspended VM to this
                // same ctxList object.
                this.VMOutput = ctxList;
            }

            // Declared outside the try so the failure handler can report the power state from the
            // last record fetched.
            XenAPI.VM vm = null;

            XenAPI.Session session = null;
            try
            {
                session = GetConnection();
                String vm_uuid = null;
                XenAPI.XenRef<XenAPI.VM> vm_opaqueRef;
                foreach (CTXVM aCtxVM in vmList)
                {
                    // A CTXVM without a uuid stops the whole run with a plain Exception naming it,
                    // and VMs earlier in the list remain suspended.
                    vm_uuid = aCtxVM.uuid;
                    if (vm_uuid == null) // user has a non-existant VM
                    {
                        throw new Exception(String.Format(Properties.Resources.ERR_Prop0_InvalidVM, aCtxVM.name_label));
                    }

                    // The server reference is resolved from the uuid on this session, and then the
                    // full record is read.
                    vm_opaqueRef = XenAPI.VM.get_by_uuid(session, vm_uuid);
                    vm = XenAPI.VM.get_record(session, vm_opaqueRef);

                    // Verify it is possible to suspend this VM
                    bool canSuspend = false;
                    if (vm != null)
                    {
                        // allowed_operations from the record decides whether suspend is attempted;
                        // without suspend in it, the run stops with ERR_Prop0_Op_NA.
                        foreach (XenAPI.vm_operations op in vm.allowed_operations)
                        {
                            if (op == XenAPI.vm_operations.suspend)
                            {
                                canSuspend = true;
                                break;
                            }
                        }
                        if (canSuspend)
                        {
                            XenAPI.VM.suspend(session, vm_opaqueRef);
                            // The record is read again after suspending, so the returned CTXVM
                            // reflects the state after the call rather than before it.
                            vm = XenAPI.VM.get_record(session, vm_opaqueRef);
                            CTXVM ctxVM1 = new CTXVM(session, vm);

                            if (isList)
                            {
                                ctxList.Add(ctxVM1);
                            }
                            else
                            {
                                this.VMOutput = ctxVM1;
                            }
                        }
                        else
                        {
                            String errMsg;
                            errMsg = String.Format(Properties.Resources.ERR_Prop0_Op_NA, vm.name_label);
                            // A plain Exception is not caught by the Failure handler below, so it
                            // reaches the caller unwrapped.
                            throw new Exception(errMsg);
                        }
                    }
                }
            }
            catch (XenAPI.Failure rcfx)
            {
                StringBuilder bscPowerState = new StringBuilder();
                // A failure whose message is exactly VM_BAD_POWER_STATE gets the bad-power-state
                // text plus the current state from vm. At that point vm holds the record read
                // before the failing call, for example the pre-suspend record when suspend itself
                // fails.
                if (rcfx.Message != null && rcfx.Message.CompareTo("VM_BAD_POWER_STATE") == 0)
                {
                    bscPowerState.Append(Properties.Resources.ERR_Suspend_Op_Failed_BadPS);
                    if ((vm != null) && (vm.power_state != null))
                        bscPowerState.AppendFormat(Properties.Resources.ERR_Prop0_CurrentPowerState, vm.power_state);
                }
                else
                {
                    // Any other server failure gets the generic suspend text, with the original
                    // failure kept as the inner exception.
                    bscPowerState.Append(Properties.Resources.ERR_Suspend_Op_Failed);
                }
                throw new XenServerException(bscPowerState.ToString(), rcfx); //re-throw the exception
            }
          
            return ActivityExecutionStatus.Closed;
        }
        #endregion

        #region DependencyProperty Definitions

        // Dependency properties backing VMInput and VMOutput, both typed Object so that either a
        // single VM or a list can be bound.
        public static DependencyProperty VMInputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("VMInput", typeof(Object), typeof(SuspendVM));
        public static DependencyProperty VMOutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("VMOutput", typeof(Object), typeof(SuspendVM));

        #endregion
    }
}
