/*
 * Workflow activity that reads the network addresses a XenServer VM's guest metrics report and
 * publishes them as a list of strings. Execute resolves the session through the base class, looks
 * up the bound VM by its uuid, follows the record's guest_metrics reference and copies every value
 * of the networks dictionary into IPList. XenAPI Failure errors are rewrapped as
 * XenServerException; the other errors raised here propagate as thrown. GetVMIPValidator checks at
 * design time that the VM input is bound and then applies the shared stop-on-error validation.
 */
using System.Workflow.ComponentModel.Serialization;
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using XenAPI;

    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetVM_IPAddress_h32bit_32.png", AssemblyType = typeof(GetVMIP))]
    [ToolboxBitmap(typeof(GetVMIP), "Resources.000_GetVM_IPAddress_h32bit_16.png")]
    [DisplayName("Get VM IP")]
    [Description("Returns the IP address(es) for a XenServer virtual machine. Automatically binds to the first XenServer connection object preceding this activity.")]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [ActivityValidator(typeof(GetVMIPValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class GetVMIP : XenServerActivityBase
    {
        /// <summary>
        /// VMInput accepts a single CTXVM only. IPList is registered as object so it can carry the
        /// List&lt;string&gt; result while allowing bindings of either string or list type.
        /// </summary>
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(GetVMIP));
        public static DependencyProperty IPListProperty = DependencyProperty.Register("IPList", typeof(object), typeof(GetVMIP));


        /// <summary>
        /// Session from the last Execute; Execute copies it into the local connObj before making
        /// calls.
        /// </summary>
        private Session connObject;

        public GetVMIP()
        {
            this.InitializeComponent();
        }

        [Category("Parameters")]
        [DefaultValue(null)]
        [Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(CTXVM) })]
        [Browsable(true)]
        [Description("Specifies the XenServer virtual machine for which you want IP addresses. Bind this property to output of an activity that returns a virtual machine object, such as ‘Get VM’.")]
        [DisplayName("VM to get IP")]
        public CTXVM VMInput
        {
            get
            {
                return ((CTXVM)(base.GetValue(VMInputProperty)));
            }
            set
            {
                base.SetValue(VMInputProperty, value);
            }
        }

        [BindTypes(new Type[] { typeof(string), typeof(List<string>) })]
        [Output]
        [Category("Read-Only Output")]
        [ReadOnly(true)]
        [Browsable(true)]
        [Description("Contains the list of IP addresses assigned to the interfaces of a XenServer virtual machine. This is a read-only output parameter.")]
        [DisplayName("IP(s)")]
        public object IPList
        {
            get
            {
                return (base.GetValue(IPListProperty));
            }
            set
            {
                base.SetValue(IPListProperty, value);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                connObject = GetConnection();
                // The null check comes after GetConnection, so a missing connection is reported
                // before a missing VM.
                if (VMInput == null)
                {
                    throw new ArgumentNullException("The 'VM to get IP' property must contain valid virtual machine.");
                }
                Session connObj = connObject;
                // The VM is read again from the server by uuid instead of using the bound object's
                // fields, so the metrics reference reflects current server state.
                XenRef<VM> vmRef = VM.get_by_uuid(connObj, VMInput.uuid);

                VM vm = VM.get_record(connObj, vmRef);

                XenRef<VM_guest_metrics> guestMetricsRef = vm.guest_metrics;
                // When the record has no valid guest metrics reference, as the message says can
                // happen without XenServer Tools, a XenServerException is thrown; it is not a
                // Failure, so it leaves the method unchanged.
                if (!XenServerUtility.IsReferenceValid(guestMetricsRef))
                {
                    throw new XenServerException(String.Format("Guest metrics not available for VM {0}. Please verify if XenServer Tools is installed on VM.", vm.name_label));
                }
                VM_guest_metrics guestMetrics = VM_guest_metrics.get_record(connObj, guestMetricsRef);

                Dictionary<string, string> networks = null;
                networks = guestMetrics.networks;

                List<string> IPv4List = new List<string>();
                // Every value is taken regardless of its key, so the list holds whatever address
                // strings the guest reports, in the dictionary's enumeration order.
                foreach (string key in networks.Keys)
                {
                    IPv4List.Add(networks[key]);
                }

                // An empty result is raised as an error instead of being published, so this method
                // never sets IPList to an empty list.
                if (IPv4List.Count == 0)
                {
                    throw new Exception("No IP found for VM");
                }

                this.IPList = IPv4List;

            }
            catch (Failure f)
            {
                // The message is the Failure text followed by ". ", or a fixed fallback when the
                // text is null; the Failure is kept as the inner exception.
                StringBuilder messageBuilder = new StringBuilder();
                string message = f.Message;
                if (message != null)
                {
                    messageBuilder.Append(message).Append(". ");
                }
                else
                {
                    messageBuilder.Append("Failed to retrieve VM IP.");
                }
                throw new XenServerException(messageBuilder.ToString(), f);
            }

            return ActivityExecutionStatus.Closed;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getVMIP";
        }
    }

    /// <summary>
    /// Checks run only for a GetVMIP that has a Parent; a detached activity or an object of another
    /// type gets an empty collection. A missing VMInput binding is added as error number 101 with
    /// isWarning false.
    /// </summary>
    public class GetVMIPValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {

            GetVMIP activity = obj as GetVMIP;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                if (!activity.IsBindingSet(GetVMIP.VMInputProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format("The property '{0}' must be set.", GlobalUtilities.GetPropertyDisplayName(activity, "VMInput")), 101, false, "VMInput"));
                }

                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
