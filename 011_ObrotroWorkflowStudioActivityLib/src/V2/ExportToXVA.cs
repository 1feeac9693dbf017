/*
 * Workflow activity that downloads a XenServer VM, template or snapshot as an XVA file into a
 * local folder. Execute expands parameter tags and opens a session through the base class. It then
 * checks the bound VM, folder, file name and selected type, and calls isValidVM, isValidOperation
 * and isValidPowerState to decide whether to fetch the export over HTTPS with WebClient. XenAPI
 * Failure errors are flattened into one XenServerException message. The nested validator checks
 * property bindings at design time and requires VMInput to be bound once the activity sits inside
 * a workflow.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.Runtime;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using System.Workflow.ComponentModel.Design;
using System.Reflection.Emit;
using System.Net;
using System.Text;
//DO NOT REMOVE THIS XENAPI NAMESPACE AS ACTIVITY USES THIS
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ExportToXVA_h32bit_32.png", AssemblyType = typeof(ExportToXVA))]
    [LocDisplayName("ActivityName_ExportToXVA", typeof(ExportToXVA))]
    [LocDescription("ActivityDesc_ExportToXVA", typeof(ExportToXVA))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(ExportToXVA))]
    [ActivityValidator(typeof(ExportToXVA.ExportToXVAValidator))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(ExportToXVA), "Resources.000_ExportToXVA_h32bit_16.png")]
    public partial class ExportToXVA : XenServerActivityBase
    {
        // Choices for the VMType drop-down, in VM, Template, Snapshot order. isValidVM compares
        // the selection against these same resource strings ignoring case, and Execute rejects any
        // value that is not in this list.
        private string[] vmTypeList = new string[] { Resources.VMTypeDropDown_VM, Resources.VMTypeDropDown_Template, Resources.VMTypeDropDown_Snapshot };

        public ExportToXVA()
        {
            InitializeComponent();
            // Starts with the plain VM choice, because Execute and isValidVM call
            // VMType.ToString() without a null check.
            this.VMType = Resources.VMTypeDropDown_VM;
        }

        #region Dependency Properties

        // The VM object to export. Its uuid is used both for the allowed-operations lookup on the
        // server and in the export URL, and its template, snapshot and power-state flags drive the
        // checks in Execute.
        public static DependencyProperty VMInputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(ExportToXVA));
        [BindTypes(typeof(CTXVM))]
        [LocCategory("PropCat_Parameters", typeof(ExportToXVA))]
        [LocDescription("PropDesc_VMExportXVAInput", typeof(ExportToXVA))]
        [LocDisplayName("PropName_VMObjInput", typeof(ExportToXVA))]
        [Browsable(true)]
        public CTXVM VMInput
        {
            get
            {
                return ((CTXVM)base.GetValue(ExportToXVA.VMInputProperty));
            }
            set
            {
                base.SetValue(ExportToXVA.VMInputProperty, value);
            }
        }


        /// <summary>
        /// Dependency VMType Property
        /// </summary>
        public static DependencyProperty VMTypeProperty = DependencyProperty.Register("VMType", typeof(object), typeof(ExportToXVA));

        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(ExportToXVA))]
        [LocDescription("PropDesc_VMType", typeof(ExportToXVA))]
        [LocDisplayName("PropName_VMType", typeof(ExportToXVA))]
        [LocDefaultValue(typeof(object), "BoolDropdown_False", typeof(ExportToXVA))]
        [Browsable(true)]
        public object VMType
        {
            get
            {
                // DropDownList.listEntries is assigned through the type name, so it is shared by
                // every editor instance. Each read of VMType therefore republishes this activity's
                // choices, so the property grid shows the VM type options for whichever activity
                // was read last.
                DropDownList.listEntries = this.vmTypeList;
                return base.GetValue(ExportToXVA.VMTypeProperty);
            }
            set
            {
                // Assigning null does not clear the value; it falls back to the VM choice.
                if (value != null)
                {
                    base.SetValue(ExportToXVA.VMTypeProperty, value);
                }
                else
                {
                    base.SetValue(ExportToXVA.VMTypeProperty, Resources.VMTypeDropDown_VM);
                }
            }
        }
      
        // Target folder for the download. Execute joins it to Filename with a backslash, so
        // FolderPath "C:\Exports" and Filename "web01.xva" give "C:\Exports\web01.xva".
        public static readonly DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(string), typeof(ExportToXVA));
        [LocCategory("PropCat_Parameters", typeof(ExportToXVA))]
        [LocDescription("PropDesc_ExportToXVA_FolderPath", typeof(ExportToXVA))]
        [LocDisplayName("PropName_FolderPath", typeof(ExportToXVA))]
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string FolderPath
        {
            get
            {
                return ((string)(base.GetValue(ExportToXVA.FolderPathProperty)));
            }
            set
            {
                base.SetValue(ExportToXVA.FolderPathProperty, value);
            }
        }

        public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register("Filename", typeof(string), typeof(ExportToXVA));
        [LocCategory("PropCat_Parameters", typeof(ExportToXVA))]
        [LocDescription("PropDesc_ExportToXVA_Filename", typeof(ExportToXVA))]
        [LocDisplayName("PropName_Filename", typeof(ExportToXVA))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string Filename
        {
            get
            {
                return ((string)(base.GetValue(ExportToXVA.FilenameProperty)));
            }
            set
            {
                base.SetValue(ExportToXVA.FilenameProperty, value);
            }
        }

        #endregion //end of Properties

        #region Execution method
        // Runs the checks in a fixed order before any download: VMInput, FolderPath, Filename,
        // then the VMType value. Each failed check throws and ends the activity without creating a
        // file.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //this function replaces studio parameter tags in activity properties
            ExpandStringProperties(executionContext.Activity);
            try
            {
                Session session = null;
                // The session is obtained before any input is checked. Its host address and uuid
                // are used to build the export URL below.
                session = this.GetConnection();

                if (this.VMInput == null)
                {
                    throw new System.ArgumentNullException(Resources.ERR_Need_ValidVM);
                }

                if (String.IsNullOrEmpty(FolderPath))
                {
                    throw new System.Exception(String.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, FolderPathProperty.Name)));
                }


                if (String.IsNullOrEmpty(Filename))
                {
                    throw new System.Exception(String.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, FilenameProperty.Name)));
                }

                // XenServerUtility decides whether the current VMType text matches one of the
                // vmTypeList entries. Passing this check is what lets isValidVM treat any value
                // other than VM or Template as Snapshot.
                if (!XenServerUtility.IsValidDropDownValue(vmTypeList, this.VMType.ToString()))
                {
                    throw new System.Exception(String.Format(Resources.ERR_VMType0_Invalid, this.VMType.ToString()));
                }


                // The object kind must match the chosen type first. After that, the server must
                // list export among the VM's allowed operations and the VM must be halted.
                if (isValidVM())
                {
                    if (isValidOperation(session) && isValidPowerState())
                    {
                        //prepare url string
                        StringBuilder urlString = new StringBuilder("https://");
                        urlString.Append(XenAPI.Host.get_address(session, session.this_host));
                        urlString.Append(String.Format("/export?session_id={0}&uuid={1}", session.uuid, this.VMInput.uuid));

                        WebClient xvaFile = new WebClient();
                        Uri client = new Uri(urlString.ToString());
                        // DownloadFile is synchronous, so Execute blocks until the whole XVA has
                        // been written to FolderPath, a backslash and Filename.
                        xvaFile.DownloadFile(client, FolderPath + @"\" + Filename);
                    }
                    else
                    {
                        //produce error message incase operation not allowed or bad power state
                        StringBuilder sb = new StringBuilder(String.Format(Resources.ERR_Op0_Failed, Resources.OP_ExportToXVA, Resources.VMTypeDropDown_VM, VMInput.name_label));

                        // The power-state sentence is appended only when the VM is not halted. If
                        // only the export operation is missing, the message contains just the
                        // generic failure text.
                        if (!isValidPowerState())
                        {
                            sb.Append(" " + String.Format(Resources.ERR_Invalid0_PowerState, VMInput.name_label, XenAPI.vm_power_state.Halted.ToString()));
                        }

                        throw new XenServerException(sb.ToString());
                    }
                }
                else
                {
                    // This message names the selected VMType value, not the VM.
                    throw new XenServerException(String.Format(Resources.ERR_Invalid0_VMObject, VMType));
                }
            }
            catch (Failure ex)
            {
                StringBuilder sb = new StringBuilder();
                // Joins the Failure's description parts with ": ", then adds ERR_Dot and a space.
                // For example, parts A, B, C give "A: B: C" followed by the dot text.
                List<string> descriptions = ex.ErrorDescription;
                if (descriptions != null)
                {
                    for (int i = 0; i < descriptions.Count; i++)
                    {
                        sb.Append(descriptions[i]);
                        if (i < descriptions.Count - 1)
                            sb.Append(": ");
                    }
                    sb.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    // When the Failure carries no descriptions, the ERR_IP_Retrieve_Failed
                    // resource text is used instead.
                    sb.Append(Resources.ERR_IP_Retrieve_Failed);
                }

                // The original Failure is kept as the inner exception. Only Failure is caught, so
                // the ArgumentNullException and System.Exception thrown above leave Execute as
                // they are.
                throw new XenServerException(sb.ToString(), ex);
            }
            return ActivityExecutionStatus.Closed;
        }
        #endregion //end of Execute

        #region helper methods
        // Maps the selected type to the required flag pair on VMInput: VM needs neither template
        // nor snapshot, Template needs template without snapshot, and any other value, which can
        // only be Snapshot after Execute's list check, needs both. The flags are read from the
        // bound object, and the comparison ignores case and surrounding spaces.
        private bool isValidVM()
        {
            string currentVMType = VMType.ToString().Trim().ToLower();

            if (currentVMType.Equals(Resources.VMTypeDropDown_VM.ToLower()))
            {
                //a correct VM type would not be an template object
                if (!VMInput.is_a_template && !VMInput.is_a_snapshot)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else if (currentVMType.Equals(Resources.VMTypeDropDown_Template.ToLower()))
            {
                //a correct Template type would be an template object
                if (VMInput.is_a_template && !VMInput.is_a_snapshot)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //a correct snapshot type would be an template AND snapshot object
                if (VMInput.is_a_template && VMInput.is_a_snapshot)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }


        // Resolves the VM again on the server by uuid and reads its current allowed operations. It
        // returns true only if export is among them, and false when the list is empty.
        private bool isValidOperation(Session session)
        {
            XenRef<VM> ref_vm = XenAPI.VM.get_by_uuid(session, this.VMInput.uuid);
            List<vm_operations> allowedOps = XenAPI.VM.get_allowed_operations(session, ref_vm);

            bool status = false;
            foreach (vm_operations ops in allowedOps)
            {
                if (ops == vm_operations.export)
                {
                    status = true;
                    break;
                }
            }

            return status;
        }
        // Reads power_state from the bound VMInput. Only Halted passes, so a Running, Paused or
        // Suspended VM is refused.
        private bool isValidPowerState()
        {
            if (this.VMInput.power_state == vm_power_state.Halted)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Validator
        //this validator was created primarily to add support for binding Property to BindableProperty
        public class ExportToXVAValidator : XenServerActivityBaseValidator
        {
            /// <summary>
            /// Validate ExportToXVA Object
            /// </summary>
            /// <param name="manager">Validation Manager</param>
            /// <param name="obj">ExportToXVA object </param>
            /// <returns>Validation errors of ExportToXVA</returns>
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {

                // Base validation always runs. The checks below run only when the object is an
                // ExportToXVA with a Parent, so an instance outside a workflow receives only the
                // base errors.
                ExportToXVA rootActivity = obj as ExportToXVA;
                ValidationErrorCollection errors = base.Validate(manager, obj);
                if (rootActivity != null && rootActivity.Parent != null)
                {
                    // VMType, FolderPath and Filename are checked as bindings by LocalUtilities
                    // using their current values.
                    LocalUtilities.ValidateObjectBindings(rootActivity, VMTypeProperty, rootActivity.VMType, ref errors);
                    LocalUtilities.ValidateObjectBindings(rootActivity, ExportToXVA.FolderPathProperty, rootActivity.FolderPath, ref errors);
                    LocalUtilities.ValidateObjectBindings(rootActivity, ExportToXVA.FilenameProperty, rootActivity.Filename, ref errors);


                    // VMInput must be bound, not just assigned. A missing binding is reported as
                    // error number 101, not as a warning, and is tied to the VMInput property
                    // name.
                    if (!rootActivity.IsBindingSet(ExportToXVA.VMInputProperty))
                    {
                        errors.Add(new ValidationError(String.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(rootActivity, VMInputProperty.Name)), 101, false, VMInputProperty.Name));
                    }
                    //validate additional properties
                    LocalUtilities.ValidateStopOnError(rootActivity, ref errors);
                }
                // The collection is returned even when it is empty; an empty collection means the
                // activity is valid.
                return errors;
            }
        }
        #endregion //end of validator
    }
}
