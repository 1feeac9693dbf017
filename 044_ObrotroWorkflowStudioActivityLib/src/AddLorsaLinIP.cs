/*
 * Defines a workflow designer activity that holds three cmdlet inputs (an address, a netmask and
 * an IP type) and exposes a read-only Output. Each input is a WF dependency property, so each CLR
 * property only wraps base.GetValue and base.SetValue on its registered key. Every read of Type
 * refills the shared DropDownList editor with four fixed choices. Setting Type to null or empty
 * text falls back to "Subnet IP". The constructor names the activity and then sets Type, so a new
 * instance starts with "Subnet IP".
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Design-time step tied to the Add-LorsaLin.IP cmdlet of LorsaLinPSSnapIn;
    /// AddLorsaLinIPValidator checks its properties at design time.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_NS", typeof(AddLorsaLinIP))]
    [LocDisplayName("ActivityName_AddLorsaLinIP", typeof(AddLorsaLinIP)), LocDescription("ActivityDesc_AddLorsaLinIP", typeof(AddLorsaLinIP))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_AddLorsaLinIP_h32bit_32.png", AssemblyType = typeof(AddLorsaLinIP))]
    [ToolboxBitmap(typeof(AddLorsaLinIP), "Resources.000_AddLorsaLinIP_h32bit_16.png")]
    [CTXPSCmdletInfo("Add-LorsaLin.IP", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(AddLorsaLinIPValidator))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [Designer(typeof(BaseActivityDesigner))]
    public class AddLorsaLinIP : LorsaLinActivityBase
    {
        /// <summary>
        /// The registered name is what AddLorsaLinIPValidator passes as IPAddressProperty.Name when
        /// it attaches an error to this field, so renaming it changes the property name carried by
        /// those errors.
        /// </summary>
        public static DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(string), typeof(AddLorsaLinIP));
        public static DependencyProperty NetMaskProperty = DependencyProperty.Register("NetMask", typeof(string), typeof(AddLorsaLinIP));
        /// <summary>
        /// Registered with type Object rather than string, although the BindTypes attribute on the
        /// Type property lists String as its bindable type.
        /// </summary>
        public static DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(Object), typeof(AddLorsaLinIP));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)), CTXPSParameterInfo("IPAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("Parameters", typeof(AddLorsaLinIP)), LocDisplayName("PropName_AddLorsaLinIP_IPAddress", typeof(AddLorsaLinIP)), Browsable(true), LocDescription("PropDesc_AddLorsaLinIP_IPAddress", typeof(AddLorsaLinIP))]
        public string IPAddress
        {
            get
            {
                // The cast throws InvalidCastException if anything other than a string or null is
                // stored under this key.
                return ((string)(base.GetValue(AddLorsaLinIP.IPAddressProperty)));
            }
            set
            {
                base.SetValue(AddLorsaLinIP.IPAddressProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)), CTXPSParameterInfo("NetMask", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("Parameters", typeof(AddLorsaLinIP)), LocDisplayName("PropName_AddLorsaLinIP_NetMask", typeof(AddLorsaLinIP)), Browsable(true), LocDescription("PropDesc_AddLorsaLinIP_NetMask", typeof(AddLorsaLinIP))]
        public string NetMask
        {
            get
            {
                return ((string)(base.GetValue(AddLorsaLinIP.NetMaskProperty)));
            }
            set
            {
                base.SetValue(AddLorsaLinIP.NetMaskProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor)), BindTypes(typeof(System.String)), LocDefaultValue(typeof(System.String), "SNIP", typeof(AddLorsaLinIP))]
        [LocCategory("Parameters", typeof(AddLorsaLinIP)), LocDisplayName("PropName_AddLorsaLinIP_Type", typeof(AddLorsaLinIP)), Browsable(true), LocDescription("PropDesc_AddLorsaLinIP_Type", typeof(AddLorsaLinIP))]
        [CTXPSParameterInfo("Type", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public object Type
        {
            get
            {
                // Each read overwrites the static entry list on the DropDownList editor type with
                // a new four-item array. That list is shared by every user of the editor, so the
                // last Type getter to run decides which entries it holds.
                DropDownList.listEntries = getIPTypes();
                return base.GetValue(AddLorsaLinIP.TypeProperty);
            }
            set
            {
                // Null, or a value whose ToString() is empty, falls back to "Subnet IP", so this
                // setter never stores null or empty text. For example, setting "" stores "Subnet
                // IP", while "Mapped IP" is stored unchanged.
                if (value != null && value.ToString().Length > 0)
                {
                    base.SetValue(AddLorsaLinIP.TypeProperty, value);
                }
                else
                {
                    base.SetValue(AddLorsaLinIP.TypeProperty, "Subnet IP");
                }
            }
        }

        /// <summary>
        /// Overridden only to attach the output, read-only and string-binding attributes; both
        /// accessors forward straight to the base Output.
        /// </summary>
        [Output]
        [ShowInWFSEditors]
        [BindTypes(typeof(System.String))]
        [LocCategory("Read_Only_Output", typeof(AddLorsaLinIP)), LocDisplayName("PropName_Output", typeof(AddLorsaLinIP)), Browsable(true), LocDescription("PropDesc_AddLorsaLinIP_Output", typeof(AddLorsaLinIP))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public override Object Output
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

        public AddLorsaLinIP()
        {
            // Sets the activity Name first. The next line then stores the "Subnet IP" default
            // through the Type setter, the same path a later assignment takes.
            InitializeComponent();
            
            // Set default value of Type
            this.Type = "Subnet IP";
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "addLorsaLinIP";
        }

        /// <summary>
        /// Builds a new array on every call, in the order the drop-down lists them; its first entry
        /// is the fallback used by the Type setter and the constructor.
        /// </summary>
        private string[] getIPTypes()
        {
            return new string[] { "Subnet IP", "Virtual IP", "Mapped IP", "GSLB Site IP" };
        }
    }
}
