/*
 * Workflow activity that powers off one or more XenServer hosts after cleanly shutting down their
 * guest VMs. HostInput accepts a single CTXHost or a List<CTXHost>, and Execute normalises it to a
 * list before opening a session. For each host in order, it shuts down every resident VM that is
 * neither a template nor the control domain, then disables and shuts down the host. XenAPI Failure
 * errors are rewrapped as XenServerException, and the validator requires HostInput to be bound
 * when the activity sits in a workflow.
 */
using System;
using System.Text;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;

//DO NOT REMOVE THIS XENAPI NAMESPACE AS ACTIVITY USES THIS
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Activity to Shut down a XenServer host.
    /// </summary>
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ShutdownHost_h32bit_32.png", AssemblyType = typeof(ShutdownHost))]
    [ActivityTreePath("ActivityTreePath_XenServer_Host", typeof(ShutdownHost))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityValidator(typeof(ShutdownHostValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(ShutdownHost), "Resources.000_ShutdownHost_h32bit_16.png")]
    [LocDisplayName("ActivityName_ShutdownHost", typeof(ShutdownHost))]
    [LocDescription("ActivityDesc_ShutdownHost", typeof(ShutdownHost))]
    public partial class ShutdownHost : XenServerActivityBase
    {

        #region Constructor

        /// <summary>
        /// Constructor for ShutdownHost Activity
        /// </summary>
        public ShutdownHost()
        {
            InitializeComponent();
        }
        #endregion //end of constructor

        #region Dependency Properties
        // Typed as object so it can be bound to either of the types listed in BindTypes. Execute
        // rejects any other type at run time.
        public static DependencyProperty HostInputProperty = DependencyProperty.Register("HostInput", typeof(object), typeof(ShutdownHost));

        [BindTypes(typeof(CTXHost), typeof(List<CTXHost>))]
        [LocCategory("PropCat_Parameters", typeof(ShutdownHost))]
        [LocDescription("PropDesc_XSHost", typeof(ShutdownHost))]
        [LocDisplayName("PropName_XSHost", typeof(ShutdownHost))]
        [Browsable(true)]
        [DefaultValue(null)]
        public object HostInput
        {
            get
            {
                return base.GetValue(ShutdownHost.HostInputProperty);
            }
            set
            {
                base.SetValue(ShutdownHost.HostInputProperty, value);
            }
        }
        #endregion //end of Properties

        #region Execution methods
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //this function replaces studio parameter tags in activity properties
            ExpandStringProperties(executionContext.Activity);

            // The null check comes before the type test, so an unset input gives its own specific
            // error instead of the wrong-type message.
            if (HostInput == null)
            {
                throw new System.ArgumentNullException(Resources.ERR_InvalidHostToShutdownProp);
            }
            // A bound list is used as given. An empty list touches no host, and Execute returns
            // Closed.
            List<CTXHost> targetHosts = HostInput as List<CTXHost>;

            //if its not a list then its surely a single host
            if (targetHosts == null)
            {
                targetHosts = new List<CTXHost>();
                CTXHost host = HostInput as CTXHost;
                if (host != null)
                {
                    targetHosts.Add(host);
                }
                else
                {
                    // Any other type, for example a plain string, fails with
                    // INVALID_PROPERTY_TYPE, which names the HostInput display name.
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "HostInput")));
                }
            }

            // Holds the record of the host currently being processed and is overwritten on each
            // loop pass.
            XenAPI.Host host_to_shutdown = null;
            try
            {
                Session session = null;
                session = this.GetConnection();
                // Hosts are processed one after another. If a later host fails, hosts earlier in
                // the list have already been shut down.
                foreach (CTXHost t_host in targetHosts)
                {
                    //get host and its VMs
                    string uuid = t_host.uuid;
                    // A host without a uuid stops the run before any server call for that host,
                    // and the error names its name_label.
                    if (uuid == null)
                    {
                        throw new System.Exception(String.Format(Resources.ERR_Prop0_InvalidHost, t_host.name_label));
                    }

                    XenRef<XenAPI.Host> ref_host = XenAPI.Host.get_by_uuid(session, uuid);
                    host_to_shutdown = XenAPI.Host.get_record(session, ref_host);
                    bool eligibleToShutdown = false;

                    // resident_VMs comes from the host record fetched just above, so the VM set is
                    // taken once per host.
                    foreach (XenRef<XenAPI.VM> vm in host_to_shutdown.resident_VMs)
                    {


                        // Reset for each VM so the previous VM's result cannot carry over.
                        eligibleToShutdown = false;
                        //shut down all non-template and non-control domain VMs
                        XenAPI.VM vm_obj = XenAPI.VM.get_record(session, vm);
                        // Templates and the control domain are skipped. Any other VM that lacks
                        // clean_shutdown in its allowed operations aborts the whole run before the
                        // host is disabled, leaving VMs already stopped on this host in that
                        // state.
                        if (!vm_obj.is_a_template && !vm_obj.is_control_domain)
                        {
                            vm_operations cleanShutDown = vm_operations.clean_shutdown;
                            foreach (vm_operations ops in vm_obj.allowed_operations)
                            {
                                if (ops == cleanShutDown)
                                {
                                    eligibleToShutdown = true;
                                    break;
                                }
                            }

                            if (eligibleToShutdown)
                            {
                                // Each VM is shut down in turn, and the call returns before the
                                // next VM is examined.
                                XenAPI.VM.clean_shutdown(session, vm);
                            }
                            else
                            {
                                throw new System.Exception(String.Format(Resources.ERR_CouldNot_ShutDownHost, vm_obj.name_label));
                            }
                        }
                    }

                    //after all vms have been shutdown; now disable host and shut it down
                    XenAPI.Host.disable(session, ref_host);
                    // Reached only after every eligible resident VM has been shut down and disable
                    // has returned.
                    XenAPI.Host.shutdown(session, ref_host);
                }
            }
            catch (Failure ex)
            {
                StringBuilder sb = new StringBuilder();
                // Uses the Failure's Message, with a space and a dot appended, so a message "X"
                // becomes "X .". ERR_ShutdownHost_Op_Failed is used if the message is null.
                if (ex.Message != null)
                {
                    sb.Append(string.Format("{0} .", ex.Message));
                }
                else
                {
                    sb.Append(Resources.ERR_ShutdownHost_Op_Failed);
                }
                // Only Failure is wrapped. The System.Exception thrown for a missing uuid or a VM
                // that cannot be shut down propagates unchanged.
                throw new XenServerException(sb.ToString(), ex);
            }

            return ActivityExecutionStatus.Closed;
        }
        #endregion //end of Execute method
    }

    #region Validator
    //this validator was created primarily to add support for binding Property to BindableProperty
    public class ShutdownHostValidator : XenServerActivityBaseValidator
    {
        /// <summary>
        /// Validate ShutdownHost Object
        /// </summary>
        /// <param name="manager">Validation Manager</param>
        /// <param name="obj">ShutdownHost object </param>
        /// <returns>Validation errors of ShutdownHost</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Same pattern as the export validator: base errors first, and HostInput checks only
            // for a ShutdownHost that has a Parent.
            ShutdownHost rootActivity = obj as ShutdownHost;
            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (rootActivity != null && rootActivity.Parent != null)
            {
                if (!rootActivity.IsBindingSet(ShutdownHost.HostInputProperty))
                {
                    // HostInput must be bound, not just assigned. A missing binding becomes error
                    // 101, not a warning, attached to the HostInput property name.
                    errors.Add(new ValidationError(String.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(rootActivity, ShutdownHost.HostInputProperty.Name))
                    , 101, false, ShutdownHost.HostInputProperty.Name));
                }
                // Adds the checks LocalUtilities performs for the stop-on-error setting.
                LocalUtilities.ValidateStopOnError(rootActivity, ref errors);
            }
            return errors;
        }
    }
    #endregion

}
