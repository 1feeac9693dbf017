/*
 * Defines a workflow designer activity that collects the parameters for the Add-LorsaLin.LBVServer
 * cmdlet. Each parameter is kept in a workflow DependencyProperty, so it can hold either a literal
 * or a binding. The attributes on each property set its editor, its property-grid category and the
 * cmdlet parameter name it is sent under. The constructor names the activity, then fills State,
 * VServiceType, Port and Range through their setters, which store a fixed literal in place of null
 * or empty input. Two properties use a drop-down editor whose entries come from private string
 * arrays, loaded into a static editor field each time the property is read.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.User;

#endregion // Using directives

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Designer activity for the Add-LorsaLin.LBVServer cmdlet of LorsaLinPSSnapIn. Each
    /// CTXPSParameterInfo property is passed as the named cmdlet parameter.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(AddLorsaLinLBVServer))]
    [LocDisplayName("ActivityName_AddLorsaLinLBVServer", typeof(AddLorsaLinLBVServer))]
    [LocDescription("ActivityDesc_AddLorsaLinLBVServer", typeof(AddLorsaLinLBVServer))]
    [BaseActivityDesigner(AssemblyType = typeof(AddLorsaLinLBVServer),
        ImageResourceName = "Resources.000_AddLorsaLinLBVServer_h32bit_32.png")]
    [ToolboxBitmap(typeof(AddLorsaLinLBVServer), "Resources.000_AddLorsaLinLBVServer_h32bit_16.png")]
    [CTXPSCmdletInfo("Add-LorsaLin.LBVServer", "LorsaLinPSSnapIn")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [ActivityValidator(typeof(AddLorsaLinLBVServerValidator))]
    public class AddLorsaLinLBVServer : LorsaLinActivityBase
    {
        /// <summary>
        /// Backing stores for the cmdlet parameters, read and written through GetValue and
        /// SetValue. ServerName and IPAddress are registered as string and the other four as
        /// object, so those four can keep a value of any type their BindTypes attributes list, not
        /// only text.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof (string), typeof (AddLorsaLinLBVServer));
        public static DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(string), typeof(AddLorsaLinLBVServer));
        public static DependencyProperty VServiceTypeProperty = DependencyProperty.Register("VServiceType", typeof(object), typeof(AddLorsaLinLBVServer));
        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(object), typeof(AddLorsaLinLBVServer));
        public static DependencyProperty RangeProperty = DependencyProperty.Register("Range", typeof(object), typeof(AddLorsaLinLBVServer));
        public static DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(object), typeof(AddLorsaLinLBVServer));

        /// <summary>
        /// Sent to the cmdlet as the parameter "Name", not "ServerName". The getter and setter pass
        /// values straight through with no fallback, so null or empty text is stored as given.
        /// </summary>
        [LocDisplayName("PropName_AddLorsaLinLBVServer_ServerName", typeof(AddLorsaLinLBVServer))]
        [LocCategory("Parameters", typeof(AddLorsaLinLBVServer))]
        [LocDescription("PropDesc_AddLorsaLinLBVServer_ServerName", typeof(AddLorsaLinLBVServer))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string ServerName
        {
            get
            {
                return (string)GetValue(ServerNameProperty);
            }
            set
            {
                SetValue(ServerNameProperty, value);
            }
        }


        [LocCategory("Parameters", typeof(AddLorsaLinLBVServer))]
        [LocDisplayName("PropName_AddLorsaLinLBVServer_IPAddress", typeof(AddLorsaLinLBVServer))]
        [LocDescription("PropDesc_AddLorsaLinLBVServer_IPAddress", typeof(AddLorsaLinLBVServer))]
        [CTXPSParameterInfo("IPAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string IPAddress
        {
            get
            {
                return (string)GetValue(IPAddressProperty);
            }
            set
            {
                SetValue(IPAddressProperty, value);
            }
        }


        [LocCategory("Parameters", typeof(AddLorsaLinLBVServer))]
        [LocDisplayName("PropName_AddLorsaLinLBVServer_VServiceType", typeof(AddLorsaLinLBVServer))]
        [LocDefaultValue(typeof(string), "HTTP", typeof(AddLorsaLinLBVServer))]
        [LocDescription("PropDesc_AddLorsaLinLBVServer_VServiceType", typeof(AddLorsaLinLBVServer))]
        [CTXPSParameterInfo("VServiceType", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes(typeof(string))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string VServiceType
        {
            // Every read assigns the service-type array to the static DropDownList.listEntries.
            // State's getter assigns the same field, so the field holds whichever list was read
            // last.
            get
            {
                DropDownList.listEntries = getVServiceTypes();
                return (string)GetValue(VServiceTypeProperty);
            }
            set
            {
                // Null or empty input stores "HTTP": assigning "" leaves "HTTP", while assigning
                // "TCP" keeps "TCP". A single space has length 1, so it passes the test and is
                // stored unchanged.
                if (value != null && value.ToString().Length > 0)
                    SetValue(VServiceTypeProperty, value);
                else
                    SetValue(VServiceTypeProperty, "HTTP");
            }
        }

        /// <summary>
        /// Typed object so that a number or a bound value of any listed type is kept in its own
        /// type rather than turned into text.
        /// </summary>
        [LocCategory("Parameters", typeof(AddLorsaLinLBVServer))]
        [LocDisplayName("PropName_AddLorsaLinLBVServer_Port", typeof(AddLorsaLinLBVServer))]
        [LocDescription("PropDesc_AddLorsaLinLBVServer_Port", typeof(AddLorsaLinLBVServer))]
        [LocDefaultValue(typeof(string), "num80", typeof(AddLorsaLinLBVServer))]
        [CTXPSParameterInfo("Port", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(int), typeof(string), typeof(Int16), typeof(Int64), typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(Single), typeof(Double), typeof(Decimal), typeof(Byte), typeof(Boolean), typeof(SByte))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object Port
        {
            get
            {
                return GetValue(PortProperty);
            }
            set
            {
                // An int 8080 is stored as the int itself. Null or "" stores the string "80", so
                // the property may end up holding either a number or a string.
                if (value != null && value.ToString().Length > 0)
                    SetValue(PortProperty, value);
                else
                    SetValue(PortProperty, "80");
            }
        }

        [LocCategory("Parameters", typeof(AddLorsaLinLBVServer))]
        [LocDisplayName("PropName_AddLorsaLinLBVServer_Range", typeof(AddLorsaLinLBVServer))]
        [LocDescription("PropDesc_AddLorsaLinLBVServer_Range", typeof(AddLorsaLinLBVServer))]
        [CTXPSParameterInfo("Range", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(int), typeof(string), typeof(Int16), typeof(Int64), typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(Single), typeof(Double), typeof(Decimal), typeof(Byte), typeof(Boolean), typeof(SByte))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object Range
        {
            get
            {
                return GetValue(RangeProperty);
            }
            set
            {
                // Same fallback rule as Port, with "1": assigning null or "" stores the string
                // "1", and any non-empty value is kept as given.
                if (value != null && value.ToString().Length > 0)
                    SetValue(RangeProperty, value);
                else
                    SetValue(RangeProperty, "1");
            }
        }

        [LocDisplayName("PropName_AddLorsaLinLBVServer_State", typeof(AddLorsaLinLBVServer))]
        [LocCategory("Parameters", typeof(AddLorsaLinLBVServer))]
        [LocDefaultValue(typeof(string), "Enabled", typeof(AddLorsaLinLBVServer))]
        [LocDescription("PropDesc_AddLorsaLinLBVServer_State", typeof(AddLorsaLinLBVServer))]
        [CTXPSParameterInfo("State", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes(typeof(string))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object State
        {
            get
            {
                // Fills the shared static list field with the three state names, replacing
                // whatever VServiceType's getter put there. The stored value is cast to string on
                // return.
                DropDownList.listEntries = getStateNames();
                return (string)GetValue(StateProperty);
            }
            set
            {
                if (value != null && value.ToString().Length > 0)
                    SetValue(StateProperty, value);
                else
                    SetValue(StateProperty, "Enabled");
            }
        }

        /// <summary>
        /// Overridden only to attach designer attributes. It is shown read-only under its own
        /// category and marked as an output, while reads and writes go straight to the base
        /// property.
        /// </summary>
        [LocDisplayName("PropName_Output", typeof(AddLorsaLinLBVServer))]
        [LocCategory("Read_Only_Output", typeof(AddLorsaLinLBVServer))]
        [LocDescription("PropDesc_AddLorsaLinLBVServer_Output", typeof(AddLorsaLinLBVServer))]
        [ReadOnly(true)]
        [Browsable(true)]
        [Output]
        [ShowInWFSEditors]
        [BindTypes(typeof(string))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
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
               
        /// <summary>
        /// The array initializer builds a new array on each call, so a caller that changes one
        /// returned list does not change the next. The array holds sixteen service-type names.
        /// </summary>
        private string[] getVServiceTypes()
        {
            string[] listEntries = { "HTTP", "FTP", "TCP", "UDP", "SSL", "SSLBRIDGE", "SSLTCP", "NNTP", "DNS", "DHCPRA", "ANY", "SIPUDP", "DNS_TCP", "RTSP", "PUSH", "SSL_PUSH" };
            return listEntries;
        }

        /// <summary>
        /// Three entries. "Enabled" matches the literal that State's setter stores for null or
        /// empty input.
        /// </summary>
        private string[] getStateNames()
        {
            string[] listEntries = { "Enabled", "Disabled", "Value Not Set" };
            return listEntries;
        }

        /// <summary>
        /// InitializeComponent runs first, so the activity is named before any default is set. Each
        /// default goes through its setter, so an empty resource string would be replaced by that
        /// setter's literal. ToUpper makes the stored service type upper-case whatever case the
        /// resource holds.
        /// </summary>
        public AddLorsaLinLBVServer()
        {
            InitializeComponent();
            this.State = Resources.Enabled;
            this.VServiceType = Resources.HTTP.ToUpper();
            this.Port = Resources.num80;
            this.Range = Resources.num01;
        }

        /// <summary>
        /// Gives each new instance the activity name "addLorsaLinLBVServer". DebuggerNonUserCode
        /// makes the debugger step over it by default.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "addLorsaLinLBVServer";
        }
    }
}
