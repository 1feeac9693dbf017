/*
 * Workflow activity that reports whether a VM has guest tools and, if it does, their version as a
 * dotted string. Execute expands string properties, opens a session through the base class and
 * looks the VM up again by the uuid in VMInput. It then follows the VM's guest_metrics reference.
 * If that reference is not valid, it outputs IsToolsInstalled = false and stops. Otherwise it
 * joins the major, minor, micro and build entries of the PV drivers version map. The nested
 * validator requires VMInput to be bound. XenAPI failures are rethrown as XenServerException with
 * the server's error text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System.Drawing;
using XenAPI;


namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetVMVirtualizationState_h32bit_32.png", AssemblyType = typeof(GetVMVirtualizationState))]
    [ToolboxBitmap(typeof(GetVMVirtualizationState), "Resources.000_GetVMVirtualizationState_h32bit_16.png")]
    [LocDisplayName("ActivityName_GetVMVirtualizationState", typeof(GetVMVirtualizationState))]
    [LocDescription("ActivityDesc_GetVMVirtualizationState", typeof(GetVMVirtualizationState))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(GetVMVirtualizationState))]
    [ActivityValidator(typeof(GetVMVirtualizationStateValidator))]

    public class GetVMVirtualizationState : XenServerActivityBase
    {
        /// <summary>
        /// Sets the default activity name. The constructor calls it, so every new instance starts
        /// as "getVMVirtualizationState".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getVMVirtualizationState";
        }

        /// <summary>
        /// Default Constructor 
        /// </summary>
        public GetVMVirtualizationState()
        {
            this.InitializeComponent();
        }


        #region Dependancies and Properties

        // VMInput
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(GetVMVirtualizationState));
        /// <summary>
        /// Input VM wrapper. Execute reads only its uuid, so the other copied fields may be out of
        /// date without affecting the result.
        /// </summary>
        [Browsable(true), BindTypes(new Type[] { typeof(CTXVM) })]
        [LocCategory("PropCat_Parameters", typeof(GetVMVirtualizationState))]
        [LocDescription("PropDesc_VMV12NInput", typeof(GetVMVirtualizationState))]
        [LocDisplayName("PropName_VMObjInput", typeof(GetVMVirtualizationState))]
        public CTXVM VMInput
        {
            get { return ((CTXVM)(base.GetValue(VMInputProperty))); }
            set { base.SetValue(VMInputProperty, value); }
        }

        // IsToolsInstalled
        public static DependencyProperty IsToolsInstalledProperty = DependencyProperty.Register("IsToolsInstalled", typeof(bool), typeof(GetVMVirtualizationState));
        /// <summary>
        /// Output flag. It is set to true before the version map is parsed, so if parsing then
        /// throws, the flag has already been set to true.
        /// </summary>
        [Browsable(true), BindTypes(new Type[] { typeof(bool) })]
        [LocCategory("PropCat_ListOutput", typeof(GetVMVirtualizationState))]
        [Output]
        [ReadOnly(true)]
        [LocDescription("PropDesc_IsToolsInstalled", typeof(GetVMVirtualizationState))]
        [LocDisplayName("PropName_IsToolsInstalled", typeof(GetVMVirtualizationState))]
        public bool IsToolsInstalled
        {
            get { return ((bool)(base.GetValue(IsToolsInstalledProperty))); }
            set { base.SetValue(IsToolsInstalledProperty, value); }
        }

        // XSToolsVersion
        public static DependencyProperty XSToolsVersionProperty = DependencyProperty.Register("XSToolsVersion", typeof(string), typeof(GetVMVirtualizationState));
        /// <summary>
        /// Version output, defaulting to null. It is assigned only after all four parts are found,
        /// so it keeps its prior value when tools are absent or when a part is missing.
        /// </summary>
        [Browsable(true), BindTypes(new Type[] { typeof(string) })]
        [LocCategory("PropCat_ListOutput", typeof(GetVMVirtualizationState))]
        [Output]
        [ReadOnly(true)]
        [LocDescription("PropDesc_XSToolsVersion", typeof(GetVMVirtualizationState))]
        [LocDisplayName("PropName_XSToolsVersion", typeof(GetVMVirtualizationState))]
        [DefaultValue(null)]
        public string XSToolsVerion
        {
            get { return ((string)(base.GetValue(XSToolsVersionProperty))); }
            set { base.SetValue(XSToolsVersionProperty, value); }
        }

        #endregion

        /// <summary>
        /// Validator Class
        /// Validates that necessary properties are set for the activity
        /// </summary>
        /// <remarks>
        /// This class is referenced using an ActivityValidatorAttribute applied on the
        /// activity class. This is an optional step. If one is not provided, WF will
        /// look for a Validate method on the activity itself
        /// </remarks>
        public class GetVMVirtualizationStateValidator : XenServerActivityBaseValidator
        {
            /// <summary>
            /// Runs the base checks first. The VMInput rule applies only once the activity has a
            /// parent, so an activity not yet placed in a workflow gets only the base errors. The
            /// rule tests IsBindingSet, which means VMInput must be bound to another value; a
            /// direct assignment does not satisfy it.
            /// </summary>
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                GetVMVirtualizationState activity = obj as GetVMVirtualizationState;
                ValidationErrorCollection errors = base.Validate(manager, obj);

                if (activity != null && activity.Parent != null)
                {
                    // Error 101 is added with isWarning = false, so it is a hard validation error
                    // that blocks the workflow.
                    if (!activity.IsBindingSet(GetVMVirtualizationState.VMInputProperty))
                        errors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(activity, GetVMVirtualizationState.VMInputProperty.Name)), 101, false, GetVMVirtualizationState.VMInputProperty.Name));

                    LocalUtilities.ValidateStopOnError(activity, ref errors);

                }
                return errors;
            }
        }

        /// <summary>
        ///  Execute 
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // String properties are expanded before any property is read, so values computed at
            // run time are used.
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                Session session = null;
                // The connection is obtained before VMInput is checked, so a connection error is
                // reported ahead of a missing VM.
                session = this.GetConnection();

                // This ArgumentNullException is not a XenAPI.Failure, so it passes through the
                // catch below unchanged.
                if (VMInput == null)
                    throw new ArgumentNullException(Resources.ERR_Need_ValidVM);

                Session ctxSession = session;
                // Re-fetching the VM by uuid uses the server's current record rather than the
                // values captured in VMInput.
                XenRef<VM> vm = VM.get_by_uuid(ctxSession, VMInput.uuid);
                VM virVM = VM.get_record(ctxSession, vm);
                XenRef<VM_guest_metrics> vmGuestMetrics = virVM.guest_metrics;

                // A guest_metrics reference that XenServerUtility does not accept as valid is
                // treated as "no tools": the activity closes without touching XSToolsVerion.
                if (!XenServerUtility.IsReferenceValid(vmGuestMetrics))
                {
                    this.IsToolsInstalled = false;
                    return ActivityExecutionStatus.Closed;
                }

                this.IsToolsInstalled = true;

                // Keys are read from this map by name; any other entries in it are ignored.
                Dictionary<string, string> pvDrivers = VM_guest_metrics.get_PV_drivers_version(ctxSession, vmGuestMetrics);

                string xsToolVer;
                string verItem = null;
                StringBuilder sb = new StringBuilder();

                // Index i selects the key in order major, minor, micro, build. For example, values
                // 6, 2, 0 and 1234 produce "6.2.0.1234".
                for (int i = 0; i < 4; i++)
                {
                    switch(i)
                    {
                        case 0:
                            verItem = "major";
                            break;

                        case 1:
                            verItem = "minor";
                            break;

                        case 2:
                            verItem = "micro";
                            break;

                        case 3:
                            verItem = "build";
                            break;

                    }

                    // If any one of the four keys is missing, the whole read fails with
                    // XenServerException and the partial string is dropped. That exception is not
                    // caught by the handler below.
                    if (pvDrivers.TryGetValue(verItem, out xsToolVer))
                    {
                        sb.Append(xsToolVer);
                    }
                    else
                    {
                        throw (new XenServerException(Resources.ERR_Invalid_XSToolsVersion));
                    }

                    // A dot goes only between parts, giving exactly three separators and no
                    // trailing dot.
                    if (i < 3)
                        sb.Append(".");
                }

                this.XSToolsVerion = sb.ToString();
            }
            catch (XenAPI.Failure failure)
            {

                // Joins the failure's description entries with ": ". For example, ["A", "B", "C"]
                // becomes "A: B: C" followed by ERR_Dot and a space.
                StringBuilder exceptionMessage = new StringBuilder();

                List<String> errorDescList = failure.ErrorDescription;
                if (errorDescList != null)
                {
                    for (int count = 0; count < errorDescList.Count; count++)
                    {
                        exceptionMessage.Append(errorDescList[count]);
                        if (count < errorDescList.Count - 1)
                        {
                            exceptionMessage.Append(": ");
                        }
                    }

                    exceptionMessage.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    // With no description list, a fixed resource message is used instead.
                    exceptionMessage.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                // The original failure is kept as the inner exception so its details remain
                // available.
                throw new XenServerException(exceptionMessage.ToString(), failure);
            }

            return ActivityExecutionStatus.Closed;
        }

    }

}
