/*
 * Defines a workflow activity that holds the parameters for binding an IP address to a service
 * group: service group name, IP address, server, port, weight, server id and state. Each property
 * is stored in a registered DependencyProperty. Its attributes give the designer a localized name,
 * an editor, the types it may be bound to and the matching PowerShell cmdlet parameter.
 * Design-time checks are handed to BindLorsaLinServiceGroupIpValidator. The constructor names the
 * activity and then seeds Weight, Port, State and ServerId through their setters, which replace
 * null or empty input with fixed string defaults.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Custom Activity BindLorsaLinServiceGroupIp
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(BindLorsaLinServiceGroupIpValidator))]
    [LocDisplayName("ActivityName_BindLorsaLinServiceGroupIp", typeof(BindLorsaLinServiceGroupIp))]
    [LocDescription("ActivityDesc_BindLorsaLinServiceGroupIp", typeof(BindLorsaLinServiceGroupIp))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(BindLorsaLinServiceGroupIp))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_BindIPtoServiceGroup_h32bit_32.png", AssemblyType = typeof(AddLorsaLinServiceGroup))]
    [ToolboxBitmap(typeof(AddLorsaLinServiceGroup), "Resources.000_BindIPtoServiceGroup_h32bit_16.png")]
    [CTXPSCmdletInfo("Bind-LorsaLin.ServiceGroupIP", "LorsaLinPSSnapIn")]
    public class BindLorsaLinServiceGroupIp : LorsaLinActivityBase
    {
        /// <summary>
        /// Gives the activity its default designer name. The constructor calls it before seeding
        /// any property, and DebuggerNonUserCode makes the debugger step over it.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "bindLorsaLinServiceGroupIp";
        }


        /// <summary>
        /// The dependency property that corresponds to ServiceGroupName property. 
        /// </summary>
        public static DependencyProperty ServiceGroupNameProperty = DependencyProperty.Register("ServiceGroupName", typeof(string), typeof(BindLorsaLinServiceGroupIp));

        /// <summary>
        /// The cmdlet parameter for this property is named "Name", not "ServiceGroupName", so the
        /// PowerShell name and the designer label differ.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinServiceGroupIp))]
        [LocDescription("PropDesc_BindLorsaLinServiceGroupIp_ServiceGroupName", typeof(BindLorsaLinServiceGroupIp))]
        [LocDisplayName("PropName_BindLorsaLinServiceGroupIp_ServiceGroupName", typeof(BindLorsaLinServiceGroupIp))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string ServiceGroupName
        {
            get
            {
                // The cast matches the string type the property was registered with. No default is
                // set for ServiceGroupName, so until a value is assigned the getter returns null.
                return ((string)(base.GetValue(BindLorsaLinServiceGroupIp.ServiceGroupNameProperty)));
            }
            set
            {
                base.SetValue(BindLorsaLinServiceGroupIp.ServiceGroupNameProperty, value);
            }
        }

        /// <summary>
        /// The dependency property that corresponds to IPAddress property. 
        /// </summary>
        public static DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(string), typeof(BindLorsaLinServiceGroupIp));

        /// <summary>
        /// Maps to the cmdlet parameter "IPAddress"; this class offers only a text editor and
        /// applies no format rule itself.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinServiceGroupIp))]
        [LocDescription("PropDesc_BindLorsaLinServiceGroupIp_IPAddress", typeof(BindLorsaLinServiceGroupIp))]
        [LocDisplayName("PropName_BindLorsaLinServiceGroupIp_IPAddress", typeof(BindLorsaLinServiceGroupIp))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("IPAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string IPAddress
        {
            get
            {
                return ((string)(base.GetValue(BindLorsaLinServiceGroupIp.IPAddressProperty)));
            }
            set
            {
                base.SetValue(BindLorsaLinServiceGroupIp.IPAddressProperty, value);
            }
        }

        /// <summary>
        /// The dependency property that corresponds to Server property. 
        /// </summary>
        public static DependencyProperty ServerProperty = DependencyProperty.Register("Server", typeof(string), typeof(BindLorsaLinServiceGroupIp));

        /// <summary>
        /// Server is a plain string with no default. Unlike the setters for Port, Weight, ServerId
        /// and State, its setter stores null or empty input as given.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinServiceGroupIp))]
        [LocDescription("PropDesc_BindLorsaLinServiceGroupIp_Server", typeof(BindLorsaLinServiceGroupIp))]
        [LocDisplayName("PropName_BindLorsaLinServiceGroupIp_Server", typeof(BindLorsaLinServiceGroupIp))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Server", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string Server
        {
            get
            {
                return ((string)(base.GetValue(BindLorsaLinServiceGroupIp.ServerProperty)));
            }
            set
            {
                base.SetValue(BindLorsaLinServiceGroupIp.ServerProperty, value);
            }
        }

        /// <summary>
        /// The dependency property that corresponds to Port property. 
        /// </summary>
        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(object), typeof(BindLorsaLinServiceGroupIp));

        /// <summary>
        /// Port is typed object so it can hold either literal text from the text editor or a bound
        /// value of any type listed in BindTypes. The cmdlet still receives it as Int32, and its
        /// designer default comes from the resource key num80.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinServiceGroupIp))]
        [LocDescription("PropDesc_BindLorsaLinServiceGroupIp_Port", typeof(BindLorsaLinServiceGroupIp))]
        [LocDisplayName("PropName_BindLorsaLinServiceGroupIp_Port", typeof(BindLorsaLinServiceGroupIp))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string),  "num80", typeof(BindLorsaLinServiceGroupIp))]
        [BindTypes(new Type[] { typeof(int), typeof(string),typeof(short), typeof(long), 
                                typeof(ushort), typeof(uint), typeof(ulong), 
                                typeof(float), typeof(double), typeof(decimal), 
                                typeof(byte), typeof(bool), typeof(sbyte) })]
        [CTXPSParameterInfo("Port", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        public object Port
        {
            get
            {
                return base.GetValue(BindLorsaLinServiceGroupIp.PortProperty);
            }
            set
            {
                // Null input, or any value whose ToString() is empty, falls back to the literal
                // string "80". Other values are stored unconverted: setting the int 8080 stores an
                // int, while setting "8080" stores a string.
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(BindLorsaLinServiceGroupIp.PortProperty, value);
                }
                else
                {
                    base.SetValue(BindLorsaLinServiceGroupIp.PortProperty, "80");
                }
                
            }
        }

        /// <summary>
        /// The dependency property that corresponds to Weight property. 
        /// </summary>
        public static DependencyProperty WeightProperty = DependencyProperty.Register("Weight", typeof(object), typeof(BindLorsaLinServiceGroupIp));

        /// <summary>
        /// Weight follows the same object-typed, multi-bindable pattern as Port, with its designer
        /// default taken from the resource key num01.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinServiceGroupIp))]
        [LocDescription("PropDesc_BindLorsaLinServiceGroupIp_Weight", typeof(BindLorsaLinServiceGroupIp))]
        [LocDisplayName("PropName_BindLorsaLinServiceGroupIp_Weight", typeof(BindLorsaLinServiceGroupIp))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string),  "num01", typeof(BindLorsaLinServiceGroupIp))]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(short), typeof(long),
                                typeof(ushort), typeof(uint), typeof(ulong),
                                typeof(float), typeof(double), typeof(decimal),
                                typeof(byte), typeof(bool), typeof(sbyte) })]
        [CTXPSParameterInfo("Weight", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        public object Weight
        {
            get
            {
                return base.GetValue(BindLorsaLinServiceGroupIp.WeightProperty);
            }
            set
            {
                // Same fallback rule as Port: null or empty input stores the string "1", so this
                // setter never clears Weight.
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(BindLorsaLinServiceGroupIp.WeightProperty, value);
                }
                else
                {
                    base.SetValue(BindLorsaLinServiceGroupIp.WeightProperty, "1");
                }
                
            }
        }

        /// <summary>
        /// The dependency property that corresponds to ServerId property. 
        /// </summary>
        public static DependencyProperty ServerIdProperty = DependencyProperty.Register("ServerId", typeof(object), typeof(BindLorsaLinServiceGroupIp));

        /// <summary>
        /// ServerId shares the Port pattern; its designer default is the resource key num0.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinServiceGroupIp))]
        [LocDescription("PropDesc_BindLorsaLinServiceGroupIp_ServerId", typeof(BindLorsaLinServiceGroupIp))]
        [LocDisplayName("PropName_BindLorsaLinServiceGroupIp_ServerId", typeof(BindLorsaLinServiceGroupIp))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string),  "num0", typeof(BindLorsaLinServiceGroupIp))]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(short), typeof(long),
                                typeof(ushort), typeof(uint), typeof(ulong),
                                typeof(float), typeof(double), typeof(decimal),
                                typeof(byte), typeof(bool), typeof(sbyte) })]
        [CTXPSParameterInfo("ServerId", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        public object ServerId
        {
            get
            {
                return base.GetValue(BindLorsaLinServiceGroupIp.ServerIdProperty);
            }
            set
            {
                // Null or empty input stores the string "0" instead.
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(BindLorsaLinServiceGroupIp.ServerIdProperty, value);
                }
                else
                {
                    base.SetValue(BindLorsaLinServiceGroupIp.ServerIdProperty, "0");
                }
                
            }
        }

        /// <summary>
        /// The dependency property that corresponds to State property. 
        /// </summary>
        public static DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(object), typeof(BindLorsaLinServiceGroupIp));

        /// <summary>
        /// State is edited through the DropDownList editor and, unlike the numeric properties
        /// above, can only be bound to a string.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinServiceGroupIp))]
        [LocDescription("PropDesc_BindLorsaLinServiceGroupIp_State", typeof(BindLorsaLinServiceGroupIp))]
        [LocDisplayName("PropName_BindLorsaLinServiceGroupIp_State", typeof(BindLorsaLinServiceGroupIp))]
        [LocDefaultValue(typeof(string), "Enabled", typeof(BindLorsaLinServiceGroupIp))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(string) })]
        [CTXPSParameterInfo("State", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public object State
        {
            get
            {
                // The getter fills DropDownList.listEntries before returning, so whenever the
                // property grid reads State the drop-down holds the two entries from
                // getStateNames. The member is reached through the type rather than an instance,
                // so the list is shared, and the most recent read decides what it holds.
                DropDownList.listEntries = getStateNames();
                // The stored value is read back as a string although State is declared as object.
                // Because the setter never stores null and the constructor always sets State, the
                // result is not null after construction.
                return (((string)(base.GetValue(BindLorsaLinServiceGroupIp.StateProperty))));
            }

            set
            {
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(BindLorsaLinServiceGroupIp.StateProperty, value);
                }
                else
                {
                    // Null or empty input stores "Enabled", the same text as the LocDefaultValue
                    // above and the first entry from getStateNames.
                    base.SetValue(BindLorsaLinServiceGroupIp.StateProperty, "Enabled");
                }
            }
        }


        /// <summary>
        /// Seeding the four properties here means a new activity never starts with an empty Port,
        /// Weight, State or ServerId.
        /// </summary>
        public BindLorsaLinServiceGroupIp()
        {
            InitializeComponent();

            // The values pass through the setters, so if one of these resource strings were empty,
            // that setter's fixed fallback would be stored instead. For example, Weight would get
            // "1". The resource keys and the setter literals are separate sources.
            Weight = Properties.Resources.num01;
            Port = Properties.Resources.num80;
            State = Properties.Resources.Enabled;
            ServerId = Properties.Resources.num0;
        }

        /// <summary>
        /// Builds a new two-entry array on each call, so a caller that changes the returned array
        /// does not affect what later reads of State receive.
        /// </summary>
        private string[] getStateNames()
        {
            string[] stateValueList = new string[] {  
                 "Enabled" ,
                 "Disabled"
            };

            return stateValueList;
        }

    }

}
