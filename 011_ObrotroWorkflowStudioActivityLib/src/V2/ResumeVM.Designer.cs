namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using Obrotro.WorkflowStudio.Common;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Text;
    using XenAPI;

    [ActivityValidator(typeof(ResumeValidator))]

    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]

    [LocDescriptionAttribute("ActivityDesc_ResumeVM", typeof(ResumeVM))]
    [LocDisplayNameAttribute("ActivityName_ResumeVM", typeof(ResumeVM))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(ResumeVM))]

    [ToolboxBitmap(typeof(ResumeVM), "Resources.000_ResumeVM_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new String[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]

    [BaseActivityDesigner(ImageResourceName = "Resources.000_ResumeVM_h32bit_32.png", AssemblyType = typeof(ResumeVM))]
    public class ResumeVM : XenServerActivityBase
    {
        public ResumeVM()
        {
            InitializeComponent();
        }

        #region Dependency Properties

        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(System.Object), typeof(ResumeVM));
        [DefaultValue(null)]
        [LocCategory("PropCat_Parameters", typeof(ResumeVM))]
        [LocDisplayName("PropName_VMToResume", typeof(ResumeVM))]
        [LocDescription("PropDesc_VMToResume", typeof(ResumeVM))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        public Object VMInput
        {
            get
            {
                return ((Object)(base.GetValue(VMInputProperty)));
            }
            set
            {
                base.SetValue(VMInputProperty, value);
            }
        }

        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(System.String), typeof(ResumeVM));
        [DefaultValue("")]
        [LocDisplayNameAttribute("PropName_ResumeVM_Hostname", typeof(ResumeVM))]
        [LocDescriptionAttribute("PropDesc_ResumeVM_Hostname", typeof(ResumeVM))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategoryAttribute("PropCat_Parameters", typeof(ResumeVM))]
        [Browsable(true)]
        public String HostName
        {
            get
            {
                return ((String)(base.GetValue(HostNameProperty)));
            }
            set
            {
                base.SetValue(HostNameProperty, value);
            }
        }

        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(System.Object), typeof(ResumeVM));
        [LocCategoryAttribute("PropCat_ListOutput", typeof(ResumeVM))]
        [LocDisplayNameAttribute("PropName_ResumeVM_VMOutput", typeof(ResumeVM))]
        [LocDescriptionAttribute("PropDesc_ResumeVM_VMOutput", typeof(ResumeVM))]
        [Browsable(true)]
        [ReadOnly(true)]
        [Output]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        public Object VMOutput
        {
            get
            {
                return ((Object)(base.GetValue(VMOutputProperty)));
            }
            set
            {
                base.SetValue(VMOutputProperty, value);
            }
        }
        #endregion

        #region Execute

        /// <summary>
        /// Isolates parameters dependent upon the user environment and executes
        /// a session-specific operation.
        /// </summary>       
        /// <param name="executionContext"></param>
        /// <returns>ActivityExecutionStatus.Closed</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            //Confirm required dependendency properties are set.
            if (VMInput == null)
            {
                throw new ArgumentNullException("The 'VM(s) to Resume' property must contain valid data.");
            }

            // IsList is set to false if the input argument is a single CTXVM 
            Boolean IsList = true;

            // Separate dependency properties cast as their Type values
            List<CTXVM> InputListCTXVM = VMInput as List<CTXVM>;

            // Output as a list of CTXVM (since input is a list)
            List<CTXVM> OutputListCTXVM = new List<CTXVM>();


            if (InputListCTXVM == null)
            {
                IsList = false;
                InputListCTXVM = new List<CTXVM>();

                CTXVM vm = VMInput as CTXVM;
                if (vm != null)
                {
                    InputListCTXVM.Add(vm);
                }
                else
                {
                    throw new XenServerException(string.Format(ErrorMessage.INVALID_PROPERTY_TYPE,
                        GlobalUtilities.GetPropertyDisplayName(this, VMInputProperty.Name)));
                }
            }
            else
            {
                // Set the List output
                VMOutput = OutputListCTXVM;
            }

            XenAPI.VM microVm = null;
            try
            {
                Session session = null;

                //Retrieve or localize the Session data from the calling WF. 
                session = GetConnection();

                // Perform the ResumeVM action
                // Loop through all the passed in CTXVM s, and perform the operation on each.
                foreach (CTXVM ctxvm in InputListCTXVM)
                {

                    //Retrieve the uuid of the CTXVM to be used
                    String uuid = ctxvm.uuid;

                    if (null == uuid)
                    {
                        throw new Exception(string.Format(Resources.ERR_Prop0_InvalidVM, ctxvm.name_label));
                    }
                    XenRef<VM> vm = VM.get_by_uuid(session, uuid);
                    microVm = VM.get_record(session, vm);

                    Boolean AllowedToStart = false;
                    if (null != microVm)
                    {
                        XenRef<Host> hostRef = XenServerUtility.GetUniqueHostReference(session, HostName);

                        // Verify VM is in the correct state to be resumed
                        vm_operations vmop = hostRef != null ? vm_operations.resume_on : vm_operations.resume;
                        foreach (vm_operations op in microVm.allowed_operations)
                        {

                            if (op == vmop) // Is VM in a powered suspended state?
                            {
                                AllowedToStart = true;
                                break;
                            }
                        }

                        if (AllowedToStart)
                        {
                            // Resume the VM
                            if (hostRef != null)
                            {
                                VM.resume_on(session, vm, hostRef, false, false);
                            }
                            else
                            {
                                VM.resume(session, vm, false, true);
                            }

                            microVm = VM.get_record(session, vm);//reload
                            CTXVM OutputCTXVM = new CTXVM(session, microVm);

                            if (IsList)
                            {
                                OutputListCTXVM.Add(OutputCTXVM);
                            }
                            else
                            {
                                VMOutput = OutputCTXVM;
                            }
                        }
                        else
                        {
                            // Operation not allowed at this time
                            String opnotallowed = string.Format(
                               Resources.ERR_Prop0_Op_NA, microVm.name_label);
                            throw new Exception(opnotallowed);
                        }
                    }
                }
            }
            catch (XenAPI.Failure e)
            {
                StringBuilder errorMessage = new StringBuilder();
                if (null != e.Message)
                {
                    if (e.Message.CompareTo("VM_BAD_POWER_STATE") == 0)
                    {
                        errorMessage.Append(Resources.ERR_Resume_Op_NA_BadPS);
                        if (microVm != null && microVm != null)
                        {
                            errorMessage.AppendFormat(
                                Resources.ERR_Prop0_CurrentPowerState,
                                microVm.power_state);
                        }
                    }
                    else
                    {
                        errorMessage.Append(Resources.ERR_Resume_Op_Failed);
                    }
                }
                else
                {
                    errorMessage.Append(Resources.ERR_Resume_Op_Failed);
                }
                throw new XenServerException(errorMessage.ToString(), e);
            }
            return ActivityExecutionStatus.Closed;
        }
        #endregion

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "resumeVM";
        }
    }

    public class ResumeValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ResumeVM selectedActivity = obj as ResumeVM;
            ValidationErrorCollection ValidationErrors = base.Validate(manager, obj);

            if (null != selectedActivity && null != selectedActivity.Parent)
            {
                //Confirm required dependendency properties are set.
                if (!selectedActivity.IsBindingSet(ResumeVM.VMInputProperty))
                {
                    ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set,
                        GlobalUtilities.GetPropertyDisplayName(selectedActivity, ResumeVM.VMInputProperty.Name)),
                        101, false, ResumeVM.VMInputProperty.Name));
                }

                LocalUtilities.ValidateStopOnError(selectedActivity, ref ValidationErrors);
            }
            return ValidationErrors;
        }
    }
}
