/*
 * Defines a workflow activity that live-migrates one VM or a list of VMs to a named XenServer
 * host, plus design-time validators for its connection and inputs. Execute turns VMInput into a
 * list and gets a session from the base class GetConnection. It resolves the target host once. For
 * each VM it checks that pool migration is allowed, that the VM is not already on the target, and
 * that the target is one of its possible hosts, and only then migrates it. Refreshed VM records go
 * to VMOutput in the same shape as the input. MigrateVMValidator runs the shared connection checks
 * first and then adds its own property checks.
 */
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
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{

    #region Activity

    /// <summary>
    /// Design-time metadata: ActivityValidator ties this activity to MigrateVMValidator, and the
    /// Loc* attributes take display text from resources under the given keys.
    /// </summary>
    [LocDescription("ActivityDesc_MigrateVM", typeof(MigrateVM))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_MigrateVM_h32bit_32.png", AssemblyType = typeof(MigrateVM))]
    [ActivityValidator(typeof(MigrateVMValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [LocDisplayName("ActivityName_MigrateVM", typeof(MigrateVM))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(MigrateVM))]
    [ToolboxBitmap(typeof(MigrateVM), "Resources.000_MigrateVM_h32bit_16.png")]
    public class MigrateVM : XenServerActivityBase
    {
        public MigrateVM()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Registered as object so that one property can carry either a single CTXVM or a
        /// List&lt;CTXVM&gt;; Execute decides which at run time.
        /// </summary>
        public static DependencyProperty VMInputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("VMInput", typeof(object), typeof(MigrateVM));
        public static DependencyProperty HostNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("HostName", typeof(string), typeof(MigrateVM));
        /// <summary>
        /// Backs VMOutput, whose shape follows the input: a list when VMInput was a list, otherwise
        /// a single CTXVM.
        /// </summary>
        public static DependencyProperty VMOutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("VMOutput", typeof(object), typeof(MigrateVM));

        #region Public Properties

        /// <summary>
        /// BindTypes limits bindings to CTXVM or List&lt;CTXVM&gt;. A non-null value of any other
        /// type passes the designer but makes Execute throw INVALID_PROPERTY_TYPE.
        /// </summary>
        [LocCategory("PropCat_Parameters", typeof(MigrateVM))]
        [LocDisplayName("PropName_VMToMigrate", typeof(MigrateVM))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        [LocDescription("PropDesc_VMToMigrate", typeof(MigrateVM))]
        [DefaultValue(null)]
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

        /// <summary>
        /// Name of the destination host. It is resolved through
        /// XenServerUtility.GetUniqueHostReference after string properties are expanded.
        /// </summary>
        [Browsable(true)]
        [LocDisplayName("PropName_MigrateVM_HostName", typeof(MigrateVM))]
        [BindTypes(new Type[] { typeof(string) })]
        [LocCategory("PropCat_Parameters", typeof(MigrateVM))]
        [LocDescription("PropDesc_MigrateVM_HostName", typeof(MigrateVM))]
        [DefaultValue("")]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string HostName
        {
            get
            {
                return (string)base.GetValue(HostNameProperty);
            }

            set
            {
                base.SetValue(HostNameProperty, value);
            }
        }

        /// <summary>
        /// Shown read-only in the designer and filled only by Execute. For list input it receives
        /// the list before any VM is processed.
        /// </summary>
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        [ReadOnly(true)]
        [Output]
        [LocCategory("PropCat_ListOutput", typeof(MigrateVM))]
        [LocDisplayName("PropName_MigratedVM", typeof(MigrateVM))]
        [LocDescription("PropDesc_MigratedVM", typeof(MigrateVM))]
        [Browsable(true)]
        public object VMOutput
        {
            get
            {
                return base.GetValue(VMOutputProperty);
            }

            set
            {
                base.SetValue(VMOutputProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Runs synchronously and returns Closed only if every VM was handled. Any failure ends the
        /// activity with an exception, so later VMs in a list are not attempted, while VMs already
        /// migrated stay where they were moved.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // expand the strings
            base.ExpandStringProperties(executionContext.Activity);

            // Checked before any connection is opened, so a missing input never touches the
            // server.
            if (VMInput == null)
            {
                throw new ArgumentNullException(Resources.ERR_VMToMigrateProp_Invalid);
            }

            // determine if method input is gathered from a List or not
            bool returnAsList = true;
            // returnAsList records the input shape. For example, a List<CTXVM> of two VMs yields a
            // List output, while a bare CTXVM yields a bare CTXVM output.
            List<CTXVM> vmsIn = VMInput as List<CTXVM>;
            List<CTXVM> vmsOut = new List<CTXVM>();

            if (vmsIn == null)
            {
                returnAsList = false;
                vmsIn = new List<CTXVM>();
                CTXVM vmIn = VMInput as CTXVM;
                if (vmIn != null)
                {
                    vmsIn.Add(vmIn);
                }
                else
                {
                    // The message names the property by its display name, so the designer label
                    // appears in the error.
                    throw new XenServerException(string.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
            }
            else
            {
                // For list input the same list object is assigned now and filled as VMs migrate.
                // VMs that are skipped add nothing, so three inputs can give a shorter output
                // list.
                VMOutput = vmsOut;
            }

            // Declared outside the try so that the catch block can report the power state of the
            // VM being processed when a XenAPI failure occurred.
            XenAPI.VM vmToMigrate = null;

            try
            {
                // Get a XenServer Connection
                XenAPI.Session session = null;
                session = GetConnection();

                Dictionary<string, string> options = new Dictionary<string, string>();
                // Passed to pool_migrate so that the move is requested as a live migration.
                options.Add("live", "true");

                // Validate the Host
                XenAPI.XenRef<XenAPI.Host> targetHost = XenServerUtility.GetUniqueHostReference(session, this.HostName);
                checked
                {
                    // The target record is read once, and its uuid is then compared with each VM's
                    // current host and each VM's possible hosts.
                    XenAPI.Host targetHostRecord = XenAPI.Host.get_record(session, targetHost);

                    string uuidTargetHost = targetHostRecord.uuid;
                    foreach (CTXVM vm in vmsIn)
                    {
                        // For each VM
                        string strVMUuid = vm.uuid;
                        // A VM without a uuid cannot be looked up on the server, so it fails the
                        // whole activity, named by its label.
                        if (strVMUuid == null)
                        {
                            throw new Exception(String.Format(Resources.ERR_Prop0_InvalidVM, vm.name_label));
                        }

                        XenAPI.XenRef<XenAPI.VM> vmRef = XenAPI.VM.get_by_uuid(session, strVMUuid);
                        // The record is read by uuid so that allowed_operations, resident_on and
                        // power_state come from the server's current state.
                        vmToMigrate = XenAPI.VM.get_record(session, vmRef);

                        bool valid = false;
                        if (vmToMigrate != null)
                        {
                            // Validate the Operation
                            XenAPI.vm_operations live_migrate_operation = XenAPI.vm_operations.pool_migrate;
                            // Migration goes ahead only if pool_migrate is among the VM's allowed
                            // operations; otherwise ERR_Migrate_Op_NA is thrown.
                            foreach (XenAPI.vm_operations op in vmToMigrate.allowed_operations)
                            {
                                if (op == live_migrate_operation)
                                {
                                    valid = true;
                                    break;
                                }
                            }

                            if (valid == true)
                            {
                                // Verify the Source Host - validate that they're not the same
                                XenAPI.Host sourceHost = XenAPI.Host.get_record(session, vmToMigrate.resident_on);

                                // A VM already resident on the target host is skipped without
                                // error and produces no output. For single input, VMOutput then
                                // keeps its previous value.
                                if (sourceHost.uuid.CompareTo(uuidTargetHost) != 0)
                                {
                                    // Verify Target Host validity
                                    bool verifyTargetHost = false;
                                    // The server lists the hosts that can run this VM. One host
                                    // record is fetched per entry until a uuid matches the target.
                                    List<XenAPI.XenRef<XenAPI.Host>> possibleHosts = XenAPI.VM.get_possible_hosts(session, vmRef);

                                    foreach (XenAPI.XenRef<XenAPI.Host> hostRef in possibleHosts)
                                    {
                                        XenAPI.Host host = XenAPI.Host.get_record(session, hostRef);
                                        if (host.uuid.CompareTo(uuidTargetHost) == 0)
                                        {
                                            verifyTargetHost = true;
                                            break;
                                        }
                                    }

                                    if (verifyTargetHost == true)
                                    {
                                        // Migrate it
                                        XenAPI.VM.pool_migrate(session, vmRef, targetHost, options);
                                        // The record is read again after pool_migrate, so the
                                        // returned CTXVM reflects the VM after the move rather
                                        // than the snapshot taken before it.
                                        vmToMigrate = XenAPI.VM.get_record(session, vmRef);
                                        CTXVM ctxVM = new CTXVM(session, vmToMigrate);

                                        if (returnAsList)
                                        {
                                            vmsOut.Add(ctxVM);
                                        }
                                        else
                                        {
                                            VMOutput = ctxVM;
                                        }
                                    }
                                    else // Target VM Host is not valid to move VM to.
                                    {
                                        // The message names both the VM and the target host so the
                                        // user can see which pair was rejected.
                                        string strFinalError = string.Format(Resources.ERR_CannotMigrateVM, vmToMigrate.name_label, targetHostRecord.name_label);
                                        throw new Exception(strFinalError);
                                    }
                                }
                            }
                            else // VM Migrate is not a supported operation
                            {
                                string strFinalError = string.Format(Resources.ERR_Migrate_Op_NA, vmToMigrate.name_label);
                                throw new Exception(strFinalError);
                            }
                        }
                    } // of for each VM
                }

            }
            catch (XenAPI.Failure f)
            {
                StringBuilder builder = new StringBuilder();

                // The VM_BAD_POWER_STATE failure gets its own message, with the VM's last-read
                // power state appended when a record is available.
                if (f.Message != null && f.Message.CompareTo("VM_BAD_POWER_STATE") == 0)
                {
                    builder.Append(Resources.ERR_Migrate_OpFailed_BadPS);

                    if ((vmToMigrate != null) && (vmToMigrate != null))
                    {
                        builder.AppendFormat(Resources.ERR_Prop0_CurrentPowerState, vmToMigrate.power_state);
                    }
                }
                else
                {
                    builder.Append(Resources.ERR_Migrate_Op_Failed);
                }

                // The XenAPI failure is kept as the inner exception. Exceptions thrown by this
                // method itself, such as ERR_CannotMigrateVM, are not caught here and propagate
                // unchanged.
                throw new XenServerException(builder.ToString(), f);
            }

            return ActivityExecutionStatus.Closed;
        }

        #region Component Designer generated code

        /// <summary>
        /// This method is required for Visual Studio support.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "migrateVM";
        }
        #endregion
    }
    #endregion


    /// <summary>
    /// Shared connection checks for XenServer activities. MigrateVMValidator builds on these
    /// through base.Validate.
    /// </summary>
    public class XenServerActivityBaseValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            XenServerActivityBase activity = obj as XenServerActivityBase;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            // Checks run only when the activity sits inside a workflow; an activity with no parent
            // yields an empty collection.
            if (activity != null && activity.Parent != null)
            {
                // A failed dependency check is reported as an error (isWarning false). The
                // multiple-ConnectToServer case below is only a warning, and it is reported only
                // when XenServerConnection is not bound.
                if (GlobalUtilities.DependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)) == false)
                {
                    errors.Add(new ValidationError(Resources.ERR_Need_ConnectToServer, 101, false, XenServerActivityBase.XenServerConnectionProperty.Name));
                }
                else if ((GlobalUtilities.BindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty) == false) &&
                    (GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)) == false))
                {
                    errors.Add(new ValidationError(string.Format(Resources.ERR_Multiple_ConnectToServer, (GlobalUtilities.GetPropertyDisplayName(activity, XenServerActivityBase.XenServerConnectionProperty.Name))), 101, true, XenServerActivityBase.XenServerConnectionProperty.Name));
                }

                // This check is independent of the two above, so a bad binding string can be
                // reported alongside them.
                if (GlobalUtilities.OptionalBindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty) == false)
                {
                    errors.Add(new ValidationError(string.Format(Resources.ERR_ConnectToServer_BindStrInvalid, (GlobalUtilities.GetPropertyDisplayName(activity, XenServerActivityBase.XenServerConnectionProperty.Name))), 101, false, XenServerActivityBase.XenServerConnectionProperty.Name));
                }
            }
            return errors;
        }
    }

    /// <summary>
    /// Adds MigrateVM-specific checks on top of the connection rules.
    /// </summary>
    public class MigrateVMValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            MigrateVM activity = obj as MigrateVM;
            // The base errors are collected first, and the checks below append to that same
            // collection.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            if (activity != null && activity.Parent != null)
            {
                // VMInput must be supplied through a binding; a directly set value does not
                // satisfy this check.
                if (activity.IsBindingSet(MigrateVM.VMInputProperty) == false)
                {
                    errors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, (GlobalUtilities.GetPropertyDisplayName(activity, MigrateVM.VMInputProperty.Name))), 101, false, MigrateVM.VMInputProperty.Name));
                }

                // HostName and the stop-on-error setting are checked by shared helpers, which
                // append to errors by reference.
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateObjectBindings(activity, MigrateVM.HostNameProperty, activity.HostName, ref errors);

                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            return errors;
        }
    }
}
