/*
 * Defines a workflow activity that shuts down one XenServer VM or a list of them, using a hard
 * shutdown when Force is true and a clean shutdown otherwise. Execute accepts either a CTXVM or a
 * List<CTXVM> in VMInput and gives VMOutput the same shape. Each output entry is the VM record
 * read again after its shutdown. A VM whose allowed operations lack the chosen shutdown faults the
 * activity, and XenAPI failures are wrapped again as a XenServerException.
 */
using System.ComponentModel.Design.Serialization;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System.Drawing.Design;
using System.Drawing;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using System.Xml.Serialization;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [LocDisplayName("ActivityName_ShutdownVM", typeof(ShutdownVM))]
    [LocDescription("ActivityDesc_ShutdownVM", typeof(ShutdownVM))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(ShutdownVM))]
    [ActivityValidator(typeof(ShutdownVMValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute
    (
        ImageResourceName = "Resources.000_ShutdownVM_h32bit_32.png",
        AssemblyType = typeof(ShutdownVM)
    )]
    [ToolboxBitmap(typeof(ShutdownVM), "Resources.000_ShutdownVM_h32bit_16.png")]
    [ActivityReferenceAssemblies(new string[] { ReferenceAssemblies.XenServer_V5_0_0_3 })]
    public class ShutdownVM : XenServerActivityBase
    {
        #region Dependency Properties
        // All three properties are typed Object so one activity can take either a single VM or a
        // list; BindTypes limits what the designer offers to CTXVM and List<CTXVM>.
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(Object), typeof(ShutdownVM));
        public static DependencyProperty ForceProperty = DependencyProperty.Register("Force", typeof(Object), typeof(ShutdownVM));
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(Object), typeof(ShutdownVM));


        [LocCategory("PropCat_Parameters", typeof(ShutdownVM))]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        [DefaultValue(null)]
        [LocDisplayName("PropName_VMToShutdown", typeof(ShutdownVM))]
        [LocDescription("PropDesc_VMToShutdown", typeof(ShutdownVM))]
        [Browsable(true)]
        public Object VMInput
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

        [LocCategory("PropCat_Parameters", typeof(ShutdownVM))]
        [LocDefaultValue(typeof(Object), "BoolDropdown_False", typeof(ShutdownVM))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ForceVMShutdown", typeof(ShutdownVM))]
        [LocDescription("PropDesc_ForceVMShutdown", typeof(ShutdownVM))]
        [Browsable(true)]
        public Object Force
        {
            get
            {
                // Each read fills the shared DropDownList entries with a fresh copy of the boolean
                // choices, so the editor shows those options for this property.
                String[] dropValues = new String[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(dropValues, 0);
                DropDownList.listEntries = dropValues;
                return base.GetValue(ForceProperty);
            }
            set
            {
                // A non-null value goes through the text editor helper and the translated string
                // is stored; null is stored as the literal "False", so a string is stored in both
                // cases.
                if (value != null)
                {
                    DependencyProperty curProperty = ForceProperty;
                    String newValue, language;
                    String translated = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(curProperty), this, curProperty, out newValue, out language);
                    this.SetValue(curProperty, translated);
                }
                else
                {
                    this.SetValue(ForceProperty, "False");
                }
            }
        }

        [LocCategory("PropCat_ListOutput", typeof(ShutdownVM))]
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        [Output]
        [LocDisplayName("PropName_ShutdownVMOutput", typeof(ShutdownVM))]
        [LocDescription("PropDesc_ShutdownVMOutput", typeof(ShutdownVM))]
        [Browsable(true)]
        public Object VMOutput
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

        public ShutdownVM()
        {
            InitializeComponent();
            // Force starts at the localized false choice, so Execute has a value to parse even if
            // the user never sets it.
            Force = Resources.BoolDropdown_False;
        }

        private void InitializeComponent()
        {
            this.Name = "shutdownVM";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // String properties are expanded before the inputs are read.
            base.ExpandStringProperties(executionContext.Activity);
            #region Validation
            if (VMInput == null)
            {
                throw new ArgumentNullException(Resources.ERR_VMToShutdownProp_Invalid);
            }
            #endregion
            
            // needsList records whether the input was a list, which decides whether results go
            // into outputVMList or straight into VMOutput.
            bool needsList = true;
            List<CTXVM> inputVMList = VMInput as List<CTXVM>;
            List<CTXVM> outputVMList = new List<CTXVM>();


            if (inputVMList == null)
            {
                needsList = false;
                inputVMList = new List<CTXVM>();
                // A single CTXVM is wrapped in a one-item list so the loop below handles both
                // shapes; any other type faults with the property's display name.
                CTXVM vMValue = VMInput as CTXVM;
                if (vMValue != null)
                {
                    inputVMList.Add(vMValue);
                }
                else 
                {
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE, 
                        GlobalUtilities.GetPropertyDisplayName(this, "VMInput")));
                }
            }
            else 
            {
                // For list input, VMOutput is given the still-empty list up front, so it holds the
                // VMs already shut down if a later one fails.
                VMOutput = outputVMList;
            }

            XenAPI.VM vmRecord = null;
            try
            {

                XenAPI.Session session = null;
                session = GetConnection();

                foreach (CTXVM ctxVM in inputVMList)
                {
                    string vmUUID = ctxVM.uuid;
                    // A VM with no UUID stops the loop; the VMs earlier in the list have already
                    // been shut down.
                    if (vmUUID == null)
                    {
                        throw new Exception(String.Format(Resources.ERR_Prop0_InvalidVM, ctxVM.name_label));
                    }

                    XenAPI.XenRef<XenAPI.VM> vmRef = XenAPI.VM.get_by_uuid(session, vmUUID);
                    vmRecord = XenAPI.VM.get_record(session, vmRef);

                    bool res = false;
                    // Force is parsed from its string form on every pass; a true result selects
                    // hard_shutdown and false selects clean_shutdown as the operation to look for.
                    bool force = GlobalUtilities.GetBooleanValue(Force.ToString());
                    XenAPI.vm_operations operation = (force == true) ? XenAPI.vm_operations.hard_shutdown : XenAPI.vm_operations.clean_shutdown;

                    // Looks for the chosen operation in the record's allowed_operations. res stays
                    // false if it is absent, for example a clean shutdown for a VM that does not
                    // currently allow one.
                    foreach (XenAPI.vm_operations ops in vmRecord.allowed_operations)
                    {
                        if (ops == operation)
                        {
                            res = true;
                            break;
                        }
                    }

                    if (res)
                    {
                        // Try to hard or clean shutdown the virtual machine based in Force
                        if (force)
                        {
                            XenAPI.VM.hard_shutdown(session, vmRef);
                        }
                        else
                        {
                            XenAPI.VM.clean_shutdown(session, vmRef);
                        }
                        // The record is fetched again after the shutdown, so the output carries
                        // the VM's state after the shutdown rather than the state read before it.
                        vmRecord = XenAPI.VM.get_record(session, vmRef);
                        CTXVM ctxVMout = new CTXVM(session, vmRecord);
                        if (needsList)
                        {
                            outputVMList.Add(ctxVMout);
                        }
                        else
                        {
                            VMOutput = ctxVMout;
                        }
                    }
                    else
                    {
                        //Cause the activity to fault
                        String errorMessage = String.Format(Resources.ERR_Prop0_Op_NA, vmRecord.name_label);
                        // A disallowed operation faults the whole activity, and later VMs in the
                        // list are not processed.
                        throw new XenServerException(errorMessage);
                    }
                }
            }
            catch (XenAPI.Failure fail)
            {
                // Only XenAPI.Failure is wrapped again; other exceptions, including the
                // XenServerException thrown above, propagate unchanged. The failure message gets "
                // ." appended, and a fixed resource message is used when it is null.
                StringBuilder errorMessage = new StringBuilder();
                string description = fail.Message;
                if (description != null)
                {
                    errorMessage.AppendFormat("{0} .", description);
                }
                else
                {
                    errorMessage.Append(Resources.ERR_ShutdownVM_Op_Failed);
                }
                // The original failure stays attached as the inner exception.
                throw new XenServerException(errorMessage.ToString(), fail);
            }
            return ActivityExecutionStatus.Closed;
        }
    }

}
