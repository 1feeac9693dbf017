/*
 * Workflow activity that resumes suspended XenServer VMs taken from a bound input, either one
 * CTXVM or a List<CTXVM>. Execute turns the input into a list and obtains a session. For each VM
 * it reads the server record, picks resume or resume_on depending on whether a host name resolves,
 * checks that this operation is allowed, runs it, and re-reads the record to build the output. The
 * output has the same shape as the input: one CTXVM in gives one CTXVM out, and a list in gives a
 * list out. XenAPI failures are rewrapped as XenServerException, while other errors reach the
 * caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{

    /// <summary>
    /// Resumes the given VMs
    /// References: XenServer
    /// </summary>
    /// <exception cref="ArgumentNullException" />
    /// <exception cref="System.Exception" />
    /// <exception cref="XenServerException" />
    [ToolboxBitmap(typeof(ResumeVM), "Resources.000_ResumeVM_h32bit_16.png")]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Description("Resumes one or more suspended XenServer virtual machines. Automatically binds to the first XenServer connection object preceding this activity.")]
    [DisplayName("Resume VM")]
    [ActivityValidator(typeof(ResumeValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ResumeVM_h32bit_32.png", AssemblyType = typeof(ResumeVM))]
    public class ResumeVM : XenServerActivityBase
    {
        /// <summary>
        /// Session set from GetConnection at the start of each Execute and used for every XenAPI
        /// call in that run.
        /// </summary>
        Session connObject;
        /// <summary>
        /// Accepts either a CTXVM or a List&lt;CTXVM&gt;; any other non-null value makes Execute
        /// throw an invalid-type XenServerException.
        /// </summary>
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(object), typeof(ResumeVM));
        /// <summary>
        /// Optional target host. Null, empty or whitespace means a plain resume with no host;
        /// otherwise the trimmed name must match exactly one host or Execute throws.
        /// </summary>
        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(string), typeof(ResumeVM));
        /// <summary>
        /// Set during Execute; holds a List&lt;CTXVM&gt; when the input was a list and a single
        /// CTXVM otherwise.
        /// </summary>
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(object), typeof(ResumeVM));

        #region Component Designer generated code

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            Name = "resumeVM";
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ResumeVM"/> class.
        /// </summary>
        public ResumeVM()
        {
            InitializeComponent();
        }

        [DisplayName("VM to Resume"), DefaultValue(null), Description("Specifies the XenServer virtual machines to be resumed. Bind this property to the output of an activity that returns the virtual machine object, such as 'Get VM'."), Browsable(true), Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor)), BindTypes(typeof(CTXVM), typeof(List<CTXVM>)), Category("Parameters")]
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

        [Editor(typeof(TextEditor), typeof(UITypeEditor)), Category("Parameters"), Description("Specifies the name of the XenServer host on which to resume the suspended virtual machine."), Browsable(true), DefaultValue(""), DisplayName("Host name")]
        public string HostName
        {
            get
            {
                return (string)GetValue(HostNameProperty);
            }
            set
            {
                SetValue(HostNameProperty, value);
            }
        }


        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>)), ReadOnly(true), Category("Read-Only Output"), DisplayName("VM(s) Output"), Description("Contains the resumed VM(s). This is a read-only output parameter."), Browsable(true), Output]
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
            // Expands string properties such as HostName before any of them are read below.
            base.ExpandStringProperties(executionContext.Activity);
            if (null == VMInput)
            {
                throw new ArgumentNullException("The 'VM(s) to Resume' property must contain valid data.");
            }

            // listMode records the input shape so the results can be written back in the same
            // shape.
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
                // The output gets the still-empty list now. Because the loop fills this same
                // vmList object, a failure on a later VM leaves the output holding the VMs already
                // resumed.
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
                    if (null == vmUuid)
                    {
                        throw new Exception(string.Format("Invalid VM object specified: {0}", vm.name_label));
                    }
                    // The wrapper is mapped to a live reference by UUID, and its current record is
                    // fetched to read allowed_operations.
                    XenAPI.XenRef<XenAPI.VM> vmRef = XenAPI.VM.get_by_uuid(connObject, vmUuid);
                    vmobj = XenAPI.VM.get_record(connObject, vmRef);

                    bool bOperationAllowed = false;
                    // If no record comes back, the VM is skipped with no output and no error.
                    if (null != vmobj)
                    {
                        // Resolved again for each VM. Returns null for a blank HostName, and
                        // throws XenServerException when no host or more than one host carries
                        // that name.
                        XenAPI.XenRef<XenAPI.Host> hostRef = XenServerUtility.GetUniqueHostReference(connObject, HostName);

                        XenAPI.vm_operations operation = (null != hostRef) ? XenAPI.vm_operations.resume_on : XenAPI.vm_operations.resume;

                        // The call is made only if the server currently lists the chosen operation
                        // as allowed. Otherwise a plain Exception naming the VM is thrown, and the
                        // Failure handler below does not catch it.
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
                            if (null != hostRef)
                            {
                                // The two boolean arguments are start_paused and force. resume_on
                                // passes force false, while the plain resume in the other branch
                                // passes force true; both resume unpaused.
                                XenAPI.VM.resume_on(connObject, vmRef, hostRef, false, false);
                            }
                            else
                            {
                                XenAPI.VM.resume(connObject, vmRef, false, true);
                            }

                            // Re-reading the record after the call makes the output show the state
                            // after the resume rather than the earlier snapshot.
                            vmobj = XenAPI.VM.get_record(connObject, vmRef);
                            CTXVM ctxresumeVM = new CTXVM(connObject, vmobj);
                            if (listMode)
                            {
                                vmList.Add(ctxresumeVM);
                            }
                            else
                            {
                                VMOutput = ctxresumeVM;
                            }
                        }
                        else
                        {
                            String errorMessage = string.Format("Operation not allowed on VM {0}", vmobj.name_label);
                            throw new Exception(errorMessage);
                        }
                    }
                }
            }
            catch (XenAPI.Failure xe)
            {
                // Builds the message from the failure text. An exact match on VM_BAD_POWER_STATE
                // adds the power state from vmobj, which is the last record read before the
                // failure.
                StringBuilder builder = new StringBuilder();
                string errorString = xe.Message;
                if (null != errorString)
                {
                    if (0 == xe.Message.CompareTo("VM_BAD_POWER_STATE"))
                    {
                        builder.Append("Resume operation failed as VM in bad power state. ");
                        if(null != vmobj)
                        {
                            if (null != vmobj)
                            {
                                builder.AppendFormat("Current power state:{0}", vmobj.power_state);
                            }
                        }
                    }
                    else
                    {
                        builder.Append(errorString);
                    }
                }
                else
                {
                    builder.Append("Resume operation failed.");
                }

                // The original Failure is kept as the inner exception.
                throw new XenServerException(builder.ToString(), xe);
            }
            // All work is synchronous, so the activity closes right away.
            return ActivityExecutionStatus.Closed;
        }
    }
}
