/*
 * Workflow activity that resolves a bound VM on the server, reads its block-device list and
 * publishes the first CD-type drive as a wrapped output, or null when the VM has none. The
 * connection comes from the base class; any XenAPI failure raised along the way is rethrown as a
 * XenServerException whose message joins the failure's description parts. A nested validator runs
 * at design time and reports an error unless the VM input is bound, then checks the stop-on-error
 * setting.
 */
using System;
using System.ComponentModel;
using System.Text;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Workflow.Runtime;
using System.Diagnostics;
using System.Drawing;
using System.Web.Services;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// The validator attribute links this class to the nested GetVMDVDDriveValidator, so its checks
    /// run whenever the workflow containing this activity is validated.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_GetVMDVDDrive", typeof(GetVMDVDDrive))]
    [LocDescription("ActivityDesc_GetVMDVDDrive", typeof(GetVMDVDDrive))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_GetVMDVDDrive_h32bit_32.png", AssemblyType = typeof(GetVMDVDDrive))]
    [ToolboxBitmap(typeof(GetVMDVDDrive), "Resources.000_GetVMDVDDrive_h32bit_16.png")]
    [ActivityTreePathAttribute("ActivityTreePath_XenServer_VM", typeof(GetVMDVDDrive))]
    [ActivityReferenceAssembliesAttribute(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidatorAttribute(typeof(GetVMDVDDriveValidator))]
    public class GetVMDVDDrive : XenServerActivityBase
    {

        #region fields

        /// <summary>Defines the input VM.</summary>
        /// <param>typeof(CTXVM)[])</param>
        [BindTypes(new Type[] { typeof(CTXVM) })]
        [LocCategory("PropCat_Parameters", typeof(GetVMDVDDrive))]
        [LocDisplayName("PropName_VMObjInput", typeof (GetVMDVDDrive))]
        [LocDescription("PropDesc_VMDVDInput", typeof(GetVMDVDDrive))]
        [Browsable(true)]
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
        /// <summary>
        /// Defines the VBD output
        /// This output holds the CD/DVD drive of the input VM.
        /// </summary>
        /// <returns>typeof(CTXVBD)</returns>
        [BindTypes(new Type[] { typeof(CTXVBD) })]
        [Output]
        [LocCategory("PropCat_ListOutput", typeof(GetVMDVDDrive))]
        [LocDisplayName("PropName_VBDOutput", typeof(GetVMDVDDrive))]
        [LocDescription("PropDesc_VBDOutput",typeof(GetVMDVDDrive))]
        [ReadOnly(true)]
        public CTXVBD VBDOutput
        {
            get
            {
                return ((CTXVBD)(base.GetValue(VBDOutputProperty)));
            }
            set
            {
                base.SetValue(VBDOutputProperty, value);
            }
        }
        // The accessors above read and write through this key, registered under the name
        // "VMInput"; the registered name and the property name must stay identical for bindings
        // and markup serialization to resolve.
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(GetVMDVDDrive));
        // VBDOutput is shown read-only in the designer, so Execute is the only place in this class
        // that assigns it.
        public static DependencyProperty VBDOutputProperty = DependencyProperty.Register("VBDOutput",typeof(CTXVBD),typeof(GetVMDVDDrive));
        #endregion
        #region Constructor
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getVMDVDDrive";
        }
        /// <summary>
        /// Default Constructor
        /// This constructor will call InitialComponent()
        /// </summary>
        public GetVMDVDDrive()
        {
            // Sets the default activity name before any property is touched.
            InitializeComponent();

        }

        #endregion

        #region Overloaded Methods
        /// <summary>
        /// This activity will execute the cd-list operation
        /// The method executes in workflow engine
        /// </summary>
        /// <param name="executionContext"></param>
        /// <returns>Status of Activity Execution</returns>

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Called first, before VMInput is read, so any change it makes to the activity's
            // properties is in place for the rest of Execute.
            ExpandStringProperties(executionContext.Activity);

            try
            {
                // The connection is requested before VMInput is checked, so a connection problem
                // is reported ahead of a missing input.
                XenAPI.Session session = null;
                // get configured handle
                session = GetConnection();

                //Validate the Input VM
                if (VMInput == null)
                {
                    // This exception is not a XenAPI.Failure, so the catch block below lets it
                    // pass to the workflow unchanged.
                    throw new ArgumentNullException(Resources.ERR_Need_ValidVM);
                }

                //Retrieve the VBDs from VM
                XenAPI.Session xenSession = session;
                // The uuid is resolved to a fresh reference and record, so the VBD list reflects
                // the server's current state rather than what the bound object held.
                XenAPI.XenRef<XenAPI.VM> vmRef = XenAPI.VM.get_by_uuid(xenSession, VMInput.uuid);
                XenAPI.VM vm = XenAPI.VM.get_record(xenSession, vmRef);

                List<XenAPI.XenRef<XenAPI.VBD>> vbds = vm.VBDs;
                
                XenAPI.VBD vbd = null;

                //Iterate through the list of vbds and find the CD drive
                foreach (XenAPI.XenRef<XenAPI.VBD> vbdref in vbds)
                {
                    // One record fetch per VBD until a CD is found; with disks at positions 0 and
                    // 1 and the CD at 2, three calls are made.
                    XenAPI.VBD candidate = XenAPI.VBD.get_record(xenSession, vbdref);
                    if (candidate.type == XenAPI.vbd_type.CD)
                    {
                        vbd = candidate;
                        // Only the first CD drive is returned; any later CD drives are ignored.
                        break;
                    }
                }

                if(vbd == null)
                {
                    // Set explicitly to null so a value from an earlier run is not left behind; a
                    // VM without a CD drive closes successfully instead of failing.
                    VBDOutput = null;
                    return ActivityExecutionStatus.Closed;
                }

                //Instantiate output vbd
                CTXVBD ctxVBD = new CTXVBD(vbd);

                VBDOutput = ctxVBD;

            }
            catch (XenAPI.Failure xenex)
            {
                StringBuilder errorDescription = new StringBuilder();

                //Compose a meaningful message using XenAPIFailure Object
                if (xenex.ErrorDescription != null)
                {
                    // Joins the description parts with ": " and no trailing separator; parts "A",
                    // "B", "C" give "A: B: C", followed by the dot resource and a space.
                    for (int i = 0; i < xenex.ErrorDescription.Count; i++)
                    {
                        errorDescription.Append(xenex.ErrorDescription[i]);
                        if (i < xenex.ErrorDescription.Count - 1)
                        {
                            errorDescription.Append(": ");
                        }
                    }
                    errorDescription.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    // With no description available, the fixed resource message is used instead.
                    errorDescription.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                // throw custom exception
                throw new XenServerException(errorDescription.ToString(), xenex);
            }

            return ActivityExecutionStatus.Closed; // the return method if no exception happens
        }
        #endregion

        #region Validator
        /// <summary>
        /// Validator class for making mandatory check
        /// </summary>
        public class GetVMDVDDriveValidator : XenServerActivityBaseValidator
        {

            /// <summary>
            /// Override the base class and include custom validation
            /// </summary>
            /// <param name="manager"></param>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                GetVMDVDDrive thisActivity = obj as GetVMDVDDrive;

                ValidationErrorCollection validationErrors = base.Validate(manager, obj);
                // Checks run only when the activity sits inside a parent workflow; a standalone
                // activity gets just the base validator's errors.
                if (thisActivity != null && thisActivity.Parent != null)
                {
                    //mandatory validation check
                    if (!thisActivity.IsBindingSet(GetVMDVDDrive.VMInputProperty))
                    {
                        // Error number 101, raised as an error rather than a warning, and tied to
                        // the property name so the designer can point at the unbound input.
                        validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(thisActivity, GetVMDVDDrive.VMInputProperty.Name)), 101, false, GetVMDVDDrive.VMInputProperty.Name));
                    }
                    //Stop on error validation check
                    LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);

                }

                // Holds the base validator's errors plus any added here.
                return validationErrors;
            }
        }
        #endregion
    }
}
