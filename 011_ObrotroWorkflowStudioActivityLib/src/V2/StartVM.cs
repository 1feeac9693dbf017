/*
 * Starts one or more XenServer virtual machines from a workflow, optionally on a named host.
 * VMInput may hold a single CTXVM or a List<CTXVM>. Execute wraps a single VM in a one-item list
 * so that one loop handles both cases. For each VM, the loop looks up the server reference by
 * uuid, checks that the start operation is allowed, starts the VM and reads back its new record.
 * VMOutput is written in the same shape as the input: either the list of started VMs or the single
 * refreshed VM.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using XenAPI;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Drawing;
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [ToolboxBitmap(typeof(StartVM), "Resources.000_Start VM_h32bit_16.png")]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(StartVM))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [LocDisplayName("ActivityName_StartVM", typeof(StartVM))]
    [LocDescription("ActivityDesc_StartVM", typeof(StartVM))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName="Resources.000_Start VM_h32bit_32.png", AssemblyType=typeof(StartVM))]
    [ActivityValidator(typeof(StartVMValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class StartVM : XenServerActivityBase
    {
        /// <summary>
        /// This method is required to support the WorkflowStudio designer experience.
        /// WARNING: Do not remove this method if you want your activity included.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "startVM";
        }

        /// <summary>
        /// This required default constructor is required to support the WorkflowStudio designer experience.
        /// WARNING: Do not remove this method if you want your activity included.
        /// </summary>
        public StartVM()
        {
            // InitializeComponent only sets the default activity name.
            InitializeComponent();
        }

        // The input is declared as object so that a binding can supply either a CTXVM or a
        // List<CTXVM>, which are the two types listed in BindTypes.
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(StartVM));

        [LocDisplayName("PropName_VMToStart", typeof(StartVM))]
        [LocDescription("PropDesc_VMToStart", typeof(StartVM))]
        [LocCategory("PropCat_Parameters", typeof(StartVM))]
        [DefaultValue(null)]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        public object VMInput
        {
            get
            {
                return base.GetValue(StartVM.VMInputProperty);
            }
            set
            {
                base.SetValue(StartVM.VMInputProperty, value);
            }
        }

        // An empty or unset HostName leads to a plain start; otherwise Execute resolves it to a
        // host reference and uses start_on.
        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(string), typeof(StartVM));

        [LocDisplayName("PropName_StartVM_Hostname", typeof(StartVM))]
        [LocDescription("PropDesc_StartVM_Hostname", typeof(StartVM))]
        [DefaultValue("")]
        [LocCategory("PropCat_Parameters", typeof(StartVM))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string HostName
        {
            get
            {
                return ((string)(base.GetValue(StartVM.HostNameProperty)));
            }
            set
            {
                base.SetValue(StartVM.HostNameProperty, value);
            }
        }

        // Marked ReadOnly and Output, so it is filled only by Execute and can be bound by later
        // activities.
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(object), typeof(StartVM));

        [LocDisplayName("PropName_StartVM_VMOutput", typeof(StartVM))]
        [LocDescription("PropDesc_StartVM_VMOutput", typeof(StartVM))]
        [LocCategory("PropCat_ListOutput", typeof(StartVM))]
        [ReadOnly(true)]
        [Output]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        public object VMOutput
        {
            get
            {
                return base.GetValue(StartVM.VMOutputProperty);
            }
            set
            {
                base.SetValue(StartVM.VMOutputProperty, value);
            }
        }

        #region Execute()
        // Runs synchronously: all VMs are handled inside this call before it returns.
        protected override System.Workflow.ComponentModel.ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // This runs first so that HostName and other string properties already hold their
            // expanded values when they are read below.
            base.ExpandStringProperties(executionContext.Activity);
            // A missing input is rejected before any connection to the server is made.
            if (VMInput == null)
            {
                throw new System.ArgumentNullException(Resources.ERR_VMToStartProp_Invalid);
            }

            // This remembers the shape of the input so that VMOutput can be written back in the
            // same shape.
            bool valueTypeIsList = true;
            List<CTXVM> inputVMs = VMInput as List<CTXVM>;
            List<CTXVM> resultVMs = new List<CTXVM>();
            // The 'as' cast gives null both for a single CTXVM and for any other type, so the
            // CTXVM cast below tells these two cases apart.
            if (inputVMs == null)  // The user actually specified a single instance of CTXVM, not a list of instances.
            {
                valueTypeIsList = false;
                inputVMs = new List<CTXVM>();
                CTXVM inputVM = VMInput as CTXVM;
                if (inputVM != null)
                {
                    inputVMs.Add(inputVM);
                }
                else
                {
                    // Any value that is neither a CTXVM nor a List<CTXVM> ends here, with an error
                    // that names the property by its display name.
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }

            }
            else // VMInput already specified list, so set the output accordingly.
            {
                // The result list is assigned before any VM is started, and resultVMs is then
                // filled inside the loop as each VM starts.
                VMOutput = resultVMs;
            }

            // These are declared outside the try block so the Failure handler can read the last VM
            // record that was fetched.
            VM x_vm = null;
            Session x_conn;
            try
            {
                x_conn = null;

                // Connect to the server.
                x_conn = GetConnection();

                //Start the VMs.
                foreach (var inputVM in inputVMs)
                {
                    // Only the uuid is used to find the VM on the server, and name_label is used
                    // just for the error message.
                    string vmUuid = inputVM.uuid;
                    if (vmUuid == null)
                    {
                        throw new Exception(String.Format(Resources.ERR_Prop0_InvalidVM, inputVM.name_label));
                    }

                    // A uuid that the server does not know raises a XenAPI Failure, which the
                    // catch block below turns into a XenServerException.
                    XenRef<XenAPI.VM> vmReference = XenAPI.VM.get_by_uuid(x_conn, vmUuid);

                    // Get the VM record
                    x_vm = XenAPI.VM.get_record(x_conn, vmReference);

                    // If get_record returns null, the VM is skipped without error and is left out
                    // of the output.
                    bool allowStart = false;
                    if (x_vm != null)
                    {  
                        // Now try and start the VM OR start the VM on a specified host if specified.
                        XenRef<Host> host = XenServerUtility.GetUniqueHostReference(x_conn, this.HostName);

                        // Depending on whether a HostName was provided, determine what the vm_operations value to look for should be.
                        // If it's found, then we're allowed to run the operation.
                        vm_operations matchForStartOperation = host != null ? vm_operations.start_on : vm_operations.start;
                        // This checks the server's list of allowed operations. For example, with a
                        // resolved host the loop looks for start_on; with a null host it looks for
                        // start.
                        foreach (vm_operations po in x_vm.allowed_operations)
                        {
                            if (po == matchForStartOperation)
                            {
                                allowStart = true;
                                break;
                            }
                        }

                        // The two false arguments passed below are the XenAPI start_paused and
                        // force flags.
                        if (allowStart)
                        {
                            if (host != null)
                            {
                                XenAPI.VM.start_on(x_conn, vmReference, host, false, false);
                            }
                            else
                            {
                                XenAPI.VM.start(x_conn, vmReference, false, false);
                            }

                            // Refresh the data with the new state.
                            x_vm = XenAPI.VM.get_record(x_conn, vmReference);

                            // And return the list of CTXVM objects
                            CTXVM newCTXVM = new CTXVM(x_conn, x_vm);
                            // For single input, VMOutput is overwritten with the refreshed CTXVM;
                            // the loop has only one item in that case.
                            if (valueTypeIsList)
                            {
                                resultVMs.Add(newCTXVM);
                            }
                            else
                            {
                                VMOutput = newCTXVM;
                            }
                        }
                        else  // we could not start this VM because it did not allow it.
                        {
                            // This is a plain Exception, not a Failure, so it leaves the method
                            // unwrapped. Any VMs started before this point stay running.
                            String errorMessage = String.Format(Resources.ERR_Prop0_Op_NA, x_vm.name_label);
                            throw new Exception(errorMessage);
                        }
                    }
                }
            }
            catch (Failure x)
            {
                // Only XenAPI Failure errors are converted here; other exceptions pass through
                // unchanged.
                StringBuilder builder = new StringBuilder();
                // Specific error message for when the VM isn't in the proper power state.
                if (x.Message != null && x.Message.CompareTo("VM_BAD_POWER_STATE") == 0)  // Special case handler.
                {
                    builder.Append(Resources.ERR_Start_Op_Failed_BadPS);
                    // x_vm holds the most recently fetched record, which is null if the failure
                    // came before any record was read.
                    if (x_vm != null)
                    {
                        if (x_vm != null)
                        {
                            builder.AppendFormat(Resources.ERR_Prop0_CurrentPowerState, x_vm.power_state);
                        }
                    }
                }
                else 
                {
                    builder.Append(Resources.ERR_Start_Op_Failed);
                }
                // The original Failure is kept as the inner exception, so the server's error code
                // is not lost.
                throw new XenServerException(builder.ToString(), x);
            }
            // Closed is reached only when every VM in the list was handled without an exception.
            return ActivityExecutionStatus.Closed;
        }


        #endregion

    }
}
