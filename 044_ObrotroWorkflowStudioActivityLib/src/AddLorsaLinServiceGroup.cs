/*
 * Defines a workflow activity that supplies parameters for the Add-LorsaLin.ServiceGroup cmdlet,
 * along with a validator for it. The group name is free text. Service type, cache type and state
 * are object-typed properties whose getters load a fixed option list into the shared DropDownList
 * editor before returning the stored string. Their setters replace a null or empty value with a
 * default, and the constructor sends its initial values through those same setters. The validator
 * checks only activities that have a parent, and reports a missing name and a missing or ambiguous
 * connection activity.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Management.Automation;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Configuration activity tied to Add-LorsaLin.ServiceGroup. Service type, cache type and
    /// state are chosen from fixed drop-down lists, and each one falls back to a default when it is
    /// cleared.
    /// </summary>
    [OutputPropertyDataType(typeof(servicegroup))]
     [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(AddLorsaLinServiceGroup))]
    [LocDescription("ActivityDesc_AddLorsaLinServiceGroup", typeof(AddLorsaLinServiceGroup))]
    [ToolboxBitmap(typeof(AddLorsaLinServiceGroup), "Resources.000_AddServiceGroup_h32bit_16.png")]
    [CTXPSCmdletInfo("Add-LorsaLin.ServiceGroup", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(AddLorsaLinServiceGroupValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_AddLorsaLinServiceGroup", typeof(AddLorsaLinServiceGroup))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_AddServiceGroup_h32bit_32.png", AssemblyType = typeof(AddLorsaLinServiceGroup))]
    public class AddLorsaLinServiceGroup : LorsaLinActivityBase
    {
        /// <summary>
        /// Each property keeps its value in a dependency property registered here. The three
        /// drop-down ones are registered as object, but their getters cast the stored value to
        /// string, so what is stored there must be a string or null.
        /// </summary>
        public static DependencyProperty ServiceGroupNameProperty = DependencyProperty.Register("ServiceGroupName", typeof(string), typeof(AddLorsaLinServiceGroup));
        public static DependencyProperty ServiceTypeProperty = DependencyProperty.Register("ServiceType", typeof(object), typeof(AddLorsaLinServiceGroup));
        public static DependencyProperty CacheTypeProperty = DependencyProperty.Register("CacheType", typeof(object), typeof(AddLorsaLinServiceGroup));
        public static DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(object), typeof(AddLorsaLinServiceGroup));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinServiceGroup))]
        [LocDisplayName("PropName_AddLorsaLinServiceGroup_Service_Group_Name", typeof(AddLorsaLinServiceGroup))]
        [LocDescription("PropDesc_AddLorsaLinServiceGroup_Service_Group_Name", typeof(AddLorsaLinServiceGroup))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string ServiceGroupName
        {
            // Reads the dependency property directly with no default applied, so an unset name
            // reads as null; the validator below checks it with IsNullOrEmpty.
            get { return ((string)(base.GetValue(AddLorsaLinServiceGroup.ServiceGroupNameProperty))); }
            set { base.SetValue(AddLorsaLinServiceGroup.ServiceGroupNameProperty, value); }
        }

        /// <summary>
        /// Shown as a drop-down, but its choices are not tied to this property: the getter loads
        /// them into a static field of DropDownList.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinServiceGroup))]
        [LocDisplayName("PropName_AddLorsaLinServiceGroup_ServiceType", typeof(AddLorsaLinServiceGroup))]
        [LocDescription("PropDesc_AddLorsaLinServiceGroup_ServiceType", typeof(AddLorsaLinServiceGroup))]
        [LocDefaultValue(typeof(string), "HTTP", typeof(AddLorsaLinServiceGroup))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(string) })]
        [CTXPSParameterInfo("ServiceType", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public object ServiceType
        {
            get
            {
                // DropDownList.listEntries is static and shared by all three drop-down properties,
                // so each getter overwrites it with its own options; after this read it holds the
                // fifteen service type names.
                DropDownList.listEntries = getServiceTypeNames();
                return (string)(base.GetValue(AddLorsaLinServiceGroup.ServiceTypeProperty));
            }
            set
            {
                // A value counts as missing when it is null or its ToString() is empty. A cleared
                // drop-down giving "" therefore stores "http" below, while a single space has
                // length 1 and is stored as given.
                if ((value != null) && ((value.ToString()).Length > 0))
                {
                    base.SetValue(AddLorsaLinServiceGroup.ServiceTypeProperty, value);
                }
                else
                {
                    base.SetValue(AddLorsaLinServiceGroup.ServiceTypeProperty, "http");
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinServiceGroup))]
        [LocDisplayName("PropName_AddLorsaLinServiceGroup_CacheType", typeof(AddLorsaLinServiceGroup))]
        [LocDescription("PropDesc_AddLorsaLinServiceGroup_CacheType", typeof(AddLorsaLinServiceGroup))]
        [LocDefaultValue(typeof(string), "Regular_Server", typeof(AddLorsaLinServiceGroup))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(string) })]
        [CTXPSParameterInfo("CacheType", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public object CacheType
        {
            get
            {
                // Overwrites the shared list with the four cache type names.
                DropDownList.listEntries = getCacheTypeNames();
                return (string)(base.GetValue(AddLorsaLinServiceGroup.CacheTypeProperty));
            }
            set
            {
                // Same fallback rule as ServiceType: null or empty becomes "Regular Server", the
                // first entry returned by getCacheTypeNames.
                if ((value != null) && ((value.ToString()).Length > 0))
                {
                    base.SetValue(AddLorsaLinServiceGroup.CacheTypeProperty, value);
                }
                else
                {
                    base.SetValue(AddLorsaLinServiceGroup.CacheTypeProperty, "Regular Server");
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinServiceGroup))]
        [LocDisplayName("PropName_AddLorsaLinServiceGroup_State", typeof(AddLorsaLinServiceGroup))]
        [LocDescription("PropDesc_AddLorsaLinServiceGroup_State", typeof(AddLorsaLinServiceGroup))]
        [LocDefaultValue(typeof(string), "Enabled", typeof(AddLorsaLinServiceGroup))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(string) })]
        [CTXPSParameterInfo("State", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public object State
        {
            get
            {
                // Overwrites the shared list with the two state names.
                DropDownList.listEntries = getStateNames();
                return (string)(base.GetValue(AddLorsaLinServiceGroup.StateProperty));
            }
            set
            {
                // Null or empty becomes "Enabled", so this setter never stores an empty state.
                if ((value != null) && ((value.ToString()).Length > 0))
                {
                    base.SetValue(AddLorsaLinServiceGroup.StateProperty, value);
                }
                else
                {
                    base.SetValue(AddLorsaLinServiceGroup.StateProperty, "Enabled");
                }
            }
        }

        /// <summary>
        /// InitializeComponent sets the activity name first. The three starting values are then
        /// assigned through the public setters, so they pass through the same null-or-empty
        /// fallback as values entered in the designer.
        /// </summary>
        public AddLorsaLinServiceGroup()
        {
            this.InitializeComponent();
            this.ServiceType = Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.HTTP;
            this.CacheType = Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.Regular_Server;
            this.State = Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.Enabled;
        }

        /// <summary>
        /// Builds a new array on every call, so changes the editor makes to one list do not carry
        /// over into the next read of the property.
        /// </summary>
        private string[] getCacheTypeNames()
        {
            string[] cacheTypes = new String[] { "Regular Server",
                                                 "Transparent Cache",
                                                 "Forward Cache",
                                                 "Reverse Cache"};
            return cacheTypes;
        }
        
        /// <summary>
        /// Two choices, matching the "Enabled" fallback used by the State setter.
        /// </summary>
        private string[] getStateNames()
        {
            string[] states = new String[] { "Enabled",
                                             "Disabled" };
            return states;
        }

        /// <summary>
        /// Fifteen service type names; the first, HTTP, matches the designer default declared on
        /// ServiceType.
        /// </summary>
        private string[] getServiceTypeNames()
        {
            string[] serviceTypes = new String[] { "HTTP",
                                                   "FTP",
                                                   "TCP",
                                                   "UDP",
                                                   "SSL",
                                                   "SSL_BRIDGE",
                                                   "SSL_TCP",
                                                   "NNTP",
                                                   "RPCSVR",
                                                   "DNS",
                                                   "ADNS",
                                                   "SNMP",
                                                   "DHCPRA",
                                                   "ANY",
                                                   "SIPUDP" };
            return serviceTypes;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "addLorsaLinServiceGroup";
        }
    }


    /// <summary>
    /// Checks AddLorsaLinServiceGroup instances; for any other object the as cast gives null and an
    /// empty collection is returned.
    /// </summary>
    public class AddLorsaLinServiceGroupValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            AddLorsaLinServiceGroup cmdlet = obj as AddLorsaLinServiceGroup;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Activities without a parent are not checked and produce no errors.
            if (cmdlet != null && cmdlet.Parent != null)
            {
                //Service group name is mandatory
                if (cmdlet.IsNullOrEmpty(cmdlet.ServiceGroupName, AddLorsaLinServiceGroup.ServiceGroupNameProperty))
                {
                    // The third ValidationError argument is isWarning, so false makes a missing
                    // name a hard error tied to the ServiceGroupName property.
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_AddLorsaLinServiceGroup_ServiceGroupNameReqd), ErrorNumbers.Error_Missing_Required_Parameter, false, AddLorsaLinServiceGroup.ServiceGroupNameProperty.Name));
                }
                // Validate that there is atleast one connect to device activity
                if (!GlobalUtilities.DependentActivityValidates(cmdlet, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Reported against the LorsaLinConnection property, so the message is attached
                    // to that field rather than to the activity as a whole.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), ErrorNumbers.Error_Missing_Required_Parameter, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // Validate the connection parameter if we are unable to validate connection using the OnlyOneDependentActivityValidates util
                // Basically we need to give the ERR_MultipleConnectToDeviceActivity error only if there is no binding
                // on the lorsaLinConnection parameter, but multiple connectToDevice activities exist in the workflow
                else if (!GlobalUtilities.BindingValidates(cmdlet, LorsaLinActivityBase.LorsaLinConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(cmdlet, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Because of the else, this runs only when at least one connect activity was
                    // found. Unlike the other two errors it passes true for isWarning, so it is
                    // reported as a warning.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(cmdlet, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), ErrorNumbers.Error_Missing_Required_Parameter, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
            }
            // Holds every problem found; an empty collection means the activity passed.
            return errors;
        }
    }
}
