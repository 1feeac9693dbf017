/*
 * Defines a workflow designer activity whose properties are gathered in the designer and passed as
 * parameters to the web-service-adding cmdlet named in CTXPSCmdletInfo. The CTXPSParameterInfo
 * attribute on each property gives the cmdlet parameter name. Each property keeps its value in a
 * Workflow Foundation DependencyProperty registered on this type, so values are held per activity
 * instance. Port, CacheType and State are typed object, and their setters turn null or empty input
 * into a fixed default. The CacheType and State getters also fill the shared drop-down editor with
 * their choices before returning. The constructor names the activity and then seeds those three
 * properties from resources.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;


namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Designer step that adds a web service by calling the "Add-LorsaLin.HTTPService" cmdlet from
    /// "LorsaLinPSSnapIn". Each property marked with CTXPSParameterInfo becomes the cmdlet
    /// parameter of the name given there.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_AddHttpService_h32bit_32.png", AssemblyType = typeof(AddLorsaLinHTTPService))]
    [ToolboxBitmap(typeof(AddLorsaLinHTTPService), "Resources.000_AddHttpService_h32bit_16.png")]
    [ActivityReferenceAssembliesAttribute(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityValidator(typeof(AddLorsaLinHTTPServiceValidator))]
    [ActivityTreePathAttribute("ActivityTreePath_Configuration_Basic", typeof(AddLorsaLinHTTPService))]
    [CTXPSCmdletInfo("Add-LorsaLin.HTTPService", "LorsaLinPSSnapIn")]
    [LocDisplayName("ActivityName_AddLorsaLinHTTPService", typeof(AddLorsaLinHTTPService))]
    [LocDescription("ActivityDesc_AddLorsaLinHTTPService", typeof(AddLorsaLinHTTPService))]
    public class AddLorsaLinHTTPService : LorsaLinActivityBase
    {
        // Sets the activity's default instance name; the constructor calls it before any property
        // defaults are applied.
        private void InitializeComponent()
        {
            this.Name = "addLorsaLinHTTPService";
        }

    #region Arguments

        #region Reqd

        #region ServiceName

        // Registered with no default-value metadata, so the getter returns null until a value is
        // set; the cmdlet receives this value as its Name parameter, not as ServiceName.
        public static DependencyProperty ServiceNameProperty = DependencyProperty.Register("ServiceName", typeof(System.String), typeof(AddLorsaLinHTTPService));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinHTTPService))]
        [LocDisplayName("PropName_AddLorsaLinHTTPService_ServiceName", typeof(AddLorsaLinHTTPService))]
        [LocDescription("PropDesc_AddLorsaLinHTTPService_ServiceName", typeof(AddLorsaLinHTTPService))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string ServiceName
        {
            get
            {
                return ((string)(base.GetValue(AddLorsaLinHTTPService.ServiceNameProperty)));
            }
            set
            {
                base.SetValue(AddLorsaLinHTTPService.ServiceNameProperty, value);
            }
        }
        #endregion

        #region IPAddress

        // Backing key for IPAddress; like ServiceName it has no coercion, so null or empty text is
        // stored as given.
        public static DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(System.String), typeof(AddLorsaLinHTTPService));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinHTTPService))]
        [LocDisplayName("PropName_AddLorsaLinHTTPService_IPAddress", typeof(AddLorsaLinHTTPService))]
        [LocDescription("PropDesc_AddLorsaLinHTTPService_IPAddress", typeof(AddLorsaLinHTTPService))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo("IPAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string IPAddress
        {
            get
            {
                return ((string)(base.GetValue(AddLorsaLinHTTPService.IPAddressProperty)));
            }
            set
            {
                base.SetValue(AddLorsaLinHTTPService.IPAddressProperty, value);
            }
        }
        #endregion

        #region Server

        // Backing key for Server, which is passed to the cmdlet under the same parameter name.
        public static DependencyProperty ServerProperty = DependencyProperty.Register("Server", typeof(System.String), typeof(AddLorsaLinHTTPService));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinHTTPService))]
        [LocDisplayName("PropName_AddLorsaLinHTTPService_Server", typeof(AddLorsaLinHTTPService))]
        [LocDescription("PropDesc_AddLorsaLinHTTPService_Server", typeof(AddLorsaLinHTTPService))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo("Server", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string Server
        {
            get
            {
                return ((string)(base.GetValue(AddLorsaLinHTTPService.ServerProperty)));
            }
            set
            {
                base.SetValue(AddLorsaLinHTTPService.ServerProperty, value);
            }
        }
        #endregion

        #region Port

        // Registered as object rather than a number, so the property can hold a value of any type
        // listed in BindTypes, while CTXPSParameterInfo still declares it as Int32 for the cmdlet.
        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(System.Object), typeof(AddLorsaLinHTTPService));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinHTTPService))]
        [LocDisplayName("PropName_AddLorsaLinHTTPService_Port", typeof(AddLorsaLinHTTPService))]
        [LocDescription("PropDesc_AddLorsaLinHTTPService_Port", typeof(AddLorsaLinHTTPService))]
        [BindTypes(new System.Type[] { typeof(System.Int32), typeof(System.String), typeof(System.Int16), typeof(System.Int64), typeof(System.UInt16), typeof(System.UInt32), typeof(System.UInt64), typeof(System.Single), typeof(System.Double), typeof(System.Decimal), typeof(System.Byte), typeof(System.Boolean), typeof(System.SByte) })]
        [LocDefaultValue(typeof(string), "num80", typeof(AddLorsaLinHTTPService))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo("Port", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        public object Port
        {
            get
            {
                return base.GetValue(AddLorsaLinHTTPService.PortProperty);
            }
            set
            {
                // Null, and any value whose ToString() is empty, falls back to the string "80";
                // anything else is stored unchanged and keeps its type. For example, setting the
                // Int32 443 stores 443, setting "" stores "80", and a single space is kept because
                // its length is 1.
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(AddLorsaLinHTTPService.PortProperty, value);
                }
                else
                {
                    base.SetValue(AddLorsaLinHTTPService.PortProperty, "80");
                }
            }
        }
        #endregion

        #endregion // Reqd

        #region Optional

        #region Bound

        #region CacheType

        // Backing key for CacheType, which holds one of the display names from getCacheTypeNames.
        public static DependencyProperty CacheTypeProperty = DependencyProperty.Register("CacheType", typeof(System.Object), typeof(AddLorsaLinHTTPService));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinHTTPService))]
        [LocDisplayName("PropName_AddLorsaLinHTTPService_CacheType", typeof(AddLorsaLinHTTPService))]
        [LocDescription("PropDesc_AddLorsaLinHTTPService_CacheType", typeof(AddLorsaLinHTTPService))]
        [BindTypes(new System.Type[] { typeof(System.String) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string), "CacheTypeRegularServer", typeof(AddLorsaLinHTTPService))]
        [Browsable(true)]
        [CTXPSParameterInfo("CacheType", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        public object CacheType
        {
            get
            {
                // listEntries is assigned through the type, so it is shared: after this getter
                // runs, the DropDownList editor offers cache types. Reading State afterwards
                // switches the same list to state names, so the list shown depends on which getter
                // ran last.
                DropDownList.listEntries = getCacheTypeNames();
                // The cast requires the stored value to be a string or null; a value of another
                // type would make this getter throw InvalidCastException.
                return ((string)(base.GetValue(AddLorsaLinHTTPService.CacheTypeProperty)));
            }
            set
            {
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(AddLorsaLinHTTPService.CacheTypeProperty, value);
                }
                else
                {
                    // Empty input resets the value to "Regular Server", the first entry of
                    // getCacheTypeNames.
                    base.SetValue(AddLorsaLinHTTPService.CacheTypeProperty, "Regular Server");
                }
            }
        }
        #endregion

        #region State

        public static DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(System.Object), typeof(AddLorsaLinHTTPService));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(AddLorsaLinHTTPService))]
        [LocDisplayName("PropName_AddLorsaLinHTTPService_State", typeof(AddLorsaLinHTTPService))]
        [LocDescription("PropDesc_AddLorsaLinHTTPService_State", typeof(AddLorsaLinHTTPService))]
        [BindTypes(new System.Type[] { typeof(System.String) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string), "Enabled", typeof(AddLorsaLinHTTPService))]
        [Browsable(true)]
        [CTXPSParameterInfo("State", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        public object State
        {
            get
            {
                // Same shared-list step as CacheType, here with the three state names.
                DropDownList.listEntries = getStateNames();
                return ((string)(base.GetValue(AddLorsaLinHTTPService.StateProperty)));
            }
            set
            {
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(AddLorsaLinHTTPService.StateProperty, value);
                }
                else
                {
                    // Empty input resets the value to "Enabled", the first entry of getStateNames.
                    base.SetValue(AddLorsaLinHTTPService.StateProperty, "Enabled");
                }
            }
        }
        #endregion


        #endregion // Bound

        #endregion // Optional

        #region ReadOnlyOutput
        
        #region Output

        // Overrides Output only to change its designer attributes: it is shown read-only in the
        // output category and marked as the step's output, while reads and writes go straight to
        // the base class.
        [LocCategory("ReadOnlyOutput", typeof(AddLorsaLinHTTPService))]
        [LocDisplayName("PropName_AddLorsaLinHTTPService_Output", typeof(AddLorsaLinHTTPService))]
        [LocDescription("PropDesc_AddLorsaLinHTTPService_Output", typeof(AddLorsaLinHTTPService))]
        [BindTypes(new System.Type[] { typeof(string) })]
        [Output()]
        [ShowInWFSEditors()]
        [Browsable(true)]
        [ReadOnly(true)]
        public override object Output
        {
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
        #endregion

        #endregion // ReadOnlyOutput
    #endregion

        public AddLorsaLinHTTPService()
        {
            // Runs before the defaults below, so Name is set first. The three assignments go
            // through the setters, so a null or empty resource string would still be replaced by
            // each setter's fixed default.
            InitializeComponent();

            this.CacheType = Properties.Resources.RegularServer;
            this.State = Properties.Resources.Enabled;
            this.Port = Properties.Resources.num80;
        }

        // Builds a new four-entry array on every call, in display order.
        private string[] getCacheTypeNames()
        {
            string[] entries = new string[] { "Regular Server", "Transparent Cache", "Forward Cache", "Reverse Cache" };
            return (entries);
        }

        // Builds a new three-entry array on every call; "Enabled" comes first and matches the
        // State setter's fallback.
        private string[] getStateNames()
        {
            string[] entries = new string[] { "Enabled", "Disabled", "Value Not Set" };
            return (entries);
        }
    }
}
