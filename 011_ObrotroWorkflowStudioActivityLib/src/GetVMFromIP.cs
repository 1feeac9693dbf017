/*
 * Finds the running XenServer guest whose reported network address equals a given IP and publishes
 * it as a CTXVM output, with a design-time validator for the IP. Execute clears VMOutput, obtains
 * a session and lists every VM. It skips templates, the control domain and VMs that are not
 * Running. For each remaining guest it reads the metrics and compares every network address with
 * IP as an exact string. XenAPI failures are rewrapped as XenServerException. GetVMFromIPValidator
 * requires an IP and, when the IP holds no binding string, checks it against a dotted IPv4
 * pattern.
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

    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    // using Obrotro.WorkflowStudio.CustomActivities.Designers.RuntimeTextHighlighting;

    using XenAPI;

    //-----------------------------------------------------------------------------------------------------------------
    // Gets VM From IP Activity
    //-----------------------------------------------------------------------------------------------------------------
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetVM_IPAddress_h32bit_32.png", AssemblyType = typeof(GetVMFromIP))]
    [ToolboxBitmap(typeof(GetVMFromIP), "Resources.000_GetVM_IPAddress_h32bit_16.png")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [DisplayName("Get VM From IP")]
    [Description("Returns XenServer vitual machine object with the given IP. Automatically binds to the first XenServer connection object preceding this activity.")]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [ActivityValidator(typeof(GetVMFromIPValidator))]
    [ActivityTreePath("Obrotro XenServer/VM")]
    public class GetVMFromIP : XenServerActivityBase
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
        /// Specifies the IP address for the VM
        /// </summary>
        [Description("Specifies the IP address of the VM to retrieve.")]
        [DisplayName("VM IP address")]
        [Category("Parameters")]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public String IP
        {
            get
            {
                return (String)GetValue(IPProperty);
            }
            set
            {
                SetValue(IPProperty, value);
            }
        }
        /// <summary>
        /// Stored as a string; the validator only pattern-checks it when it holds no binding
        /// string.
        /// </summary>
        public static DependencyProperty IPProperty = DependencyProperty.Register("IP", typeof(String), typeof(GetVMFromIP));

        /// <summary>
        /// Output property containing the VM that has the given IP.
        /// </summary>
        [Description("Contains the XenServer virtual machine object that has the given IP.")]
        [DisplayName("Virtual Machine")]
        [Category("Read-Only Output")]
        [Browsable(true)]
        [BindTypes(typeof(CTXVM))]
        [ReadOnly(true)]
        [Output]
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
        /// <summary>
        /// Registered as object but bound only as CTXVM; stays null when no guest matches.
        /// </summary>
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(object), typeof(GetVMFromIP));

        #endregion Public properties

        //---------------------------------------------------------------------------
        // Constructor and Execute methods
        //---------------------------------------------------------------------------

        #region Constructor

        public GetVMFromIP() : base()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Execute

        /// <summary>
        /// Virtual method that performs the work for this activity. The
        /// Execute method in all derived Activity classes must contain code
        /// to perform the task that it is supposed to perform.
        /// </summary>
        /// <param name="executionContext">A context object that lets activities
        /// access language-specific services during run-time execution</param>
        /// <returns>A value representing the execution status at completion
        /// of the Execute method.</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expand any property paths bound to this activity
            ExpandStringProperties(executionContext.Activity);

            // Only XenAPI Failure is caught; the ArgumentNullException for a missing IP and any
            // other exception pass out unchanged.
            try
            {
                // Clear VMOutput at the beginning
                VMOutput = null;
                // VMOutput was cleared first, so a run that throws or finds nothing leaves no
                // result from an earlier run on the output.
                connObject = this.GetConnection();
                if (IP == null)
                {
                    throw new ArgumentNullException("The 'IP' property must contain a valid IP address.");
                }

                Session xensession = connObject;
                // Every VM on the server is listed and its record fetched one at a time, so the
                // time taken grows with the number of VMs.
                List<XenRef<VM>> vms = VM.get_all(connObject);
                foreach (XenRef<VM> vm in vms)
                {
                    VM guestvm = VM.get_record(connObject, vm);
                    // Templates and the control domain are excluded, and only Running VMs are
                    // checked, so a halted VM that once had this IP is not found.
                    if (!guestvm.is_a_template && !guestvm.is_control_domain && guestvm.power_state == vm_power_state.Running)
                    {
                        XenRef<VM_guest_metrics> vmgmr = guestvm.guest_metrics;
                        // A VM whose guest_metrics reference fails IsReferenceValid has no
                        // addresses to compare and is skipped.
                        if (XenServerUtility.IsReferenceValid<VM_guest_metrics>(vmgmr))
                        {
                            VM_guest_metrics vmgm = VM_guest_metrics.get_record(xensession, vmgmr);
                            Dictionary<String, String> networks = null;
                            networks = vmgm.networks;
                            String address = null;
                            foreach (String key in networks.Keys)
                            {
                                address = networks[key];
                                if (address.CompareTo(IP) == 0)
                                {
                                    VMOutput = new CTXVM(this.connObject, guestvm);
                                    // break leaves only the loop over network keys; the scan of
                                    // VMs goes on, so if more than one VM reports the address, the
                                    // last one visited becomes the output.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Failure f)
            {
                // Returns detailed information about the failure.
                StringBuilder sb = new StringBuilder();
                // The Failure message, with ". " appended, becomes the text when present; the
                // Failure is kept as the inner exception.
                if (f.Message != null)
                {
                    sb.Append(f.Message).Append(". ");
                }
                else
                {
                    sb.Append("Failed to retrieve VM for given IP.");
                }
                throw new XenServerException(sb.ToString(), f);
            }
            // Also reached when no VM matched; VMOutput is then null and no error is raised.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Called from the constructor to set the designer defaults.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.CanAddChildActivities = true;
            this.Name = "getVMFromIP";
        }
        #endregion Execute
    }

    //---------------------------------------------------------------------------
    // Validator
    //---------------------------------------------------------------------------

    #region Activity Validation

    public class GetVMFromIPValidator : ActivityValidator
    {
        /// <summary>
        /// Checks run only once the activity sits in a workflow (non-null Parent); otherwise the
        /// returned collection is empty.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetVMFromIP activity = obj as GetVMFromIP;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                //Check IP Property
                if (!GlobalUtilities.StringValidates(activity, activity.IP, GetVMFromIP.IPProperty))
                {
                    // A missing IP is an error, and the pattern check below is skipped in that
                    // case.
                    validationErrors.Add(new ValidationError("You must specify a value for the 'VM IP address' property.", 101, false, "IP"));
                }
                else if(!GlobalUtilities.StringContainsBindingString(activity.IP))
                {
                    string validationString = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(validationString);
                    if (!r.IsMatch(activity.IP))
                    {
                        // A bound IP skips this check entirely, so a bound value is only compared
                        // at run time.
                        validationErrors.Add(new ValidationError("IP address given not valid.", 101, false, "IP"));
                    }
                }

                // Check the stopOnError property
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        } // END public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
    }
    #endregion Activity Validation

} // namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
