/*
 * Defines a designer activity that maps four properties onto parameters of the PowerShell cmdlet
 * named in its class attribute. Each property keeps its value in a registered DependencyProperty,
 * so the workflow can hold either a typed value or a binding for it. The CTXPSParameterInfo
 * attribute on each property gives the cmdlet parameter name and the kind of value it expects. The
 * Loc* attributes pick the resource keys for the text the designer shows, and LocCategory decides
 * where the property appears in the grid.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

    /// <summary>
    /// Links this activity to the Disable-LorsaLin.ServiceGroup cmdlet in LorsaLinPSSnapIn. Each
    /// property's CTXPSParameterInfo names the cmdlet parameter it fills.
    /// </summary>
    [CTXPSCmdletInfo("Disable-LorsaLin.ServiceGroup", "LorsaLinPSSnapIn")]
    [ToolboxBitmap(typeof(DisableLorsaLinServiceGroup), "Resources.000_DisableServiceGroup_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_DisableServiceGroup_h32bit_32.png", AssemblyType = typeof(DisableLorsaLinServiceGroup))]
    [LocDisplayName("ActivityName_DisableLorsaLinServiceGroup", typeof(DisableLorsaLinServiceGroup))]
    [LocDescription("ActivityDesc_DisableLorsaLinServiceGroup", typeof(DisableLorsaLinServiceGroup))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(DisableLorsaLinServiceGroup))]
    [ActivityValidator(typeof(DisableLorsaLinServiceGroupValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]

    public class DisableLorsaLinServiceGroup : LorsaLinActivityBase
    {
        // Dependency properties 
        public static DependencyProperty ServiceGroupNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ServiceGroupName", typeof(string), typeof(DisableLorsaLinServiceGroup));
        // Registered as string with no metadata, so no default value is set here and the getter
        // returns null until something is assigned.
        public static DependencyProperty MemberNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MemberName", typeof(string), typeof(DisableLorsaLinServiceGroup));
        // Registered as object rather than a number, so it can hold a literal or a bound value of
        // any type listed in BindTypes on the Port property.
        public static DependencyProperty PortProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Port", typeof(object), typeof(DisableLorsaLinServiceGroup));
        // Also registered as object, for the same reason as Port: it accepts any of the bindable
        // types listed on Delay.
        public static DependencyProperty DelayProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Delay", typeof(object), typeof(DisableLorsaLinServiceGroup));

        #region Public Properties

        // ServiceGroupName fills the cmdlet's Name parameter and is the only property here typed
        // String in its parameter info; the other three use NonEmptyString.
        [LocDisplayName("PropName_DisableLorsaLinServiceGroup_ServiceGroupName", typeof(DisableLorsaLinServiceGroup))]
        [LocDescription("PropDesc_DisableLorsaLinServiceGroup_ServiceGroupName", typeof(DisableLorsaLinServiceGroup))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(DisableLorsaLinServiceGroup))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string ServiceGroupName
        {
            get
            {
                // The cast holds because the property is registered as string; a null stored value
                // comes back as null.
                return ((string)(base.GetValue(ServiceGroupNameProperty)));
            }
            set
            {
                // Replaces any earlier value or binding held for this property on this activity
                // instance.
                base.SetValue(ServiceGroupNameProperty, value);
            }
        }

        // Sent as the cmdlet's MemberName parameter, and left out when empty. It is listed under
        // Parameters_Optional alongside Port, which together pick one member and port of the group.
        [LocDisplayName("PropName_DisableLorsaLinServiceGroup_MemberName", typeof(DisableLorsaLinServiceGroup))]
        [LocDescription("PropDesc_DisableLorsaLinServiceGroup_MemberName", typeof(DisableLorsaLinServiceGroup))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters_Optional", typeof(DisableLorsaLinServiceGroup))]
        [CTXPSParameterInfo("MemberName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        public string MemberName
        {
            get
            {
                // Same string cast as ServiceGroupName; null when nothing has been set.
                return ((string)(base.GetValue(MemberNameProperty)));
            }
            set
            {
                base.SetValue(MemberNameProperty, value);
            }
        }

        // Port sits under Parameters_Optional with MemberName. BindTypes lets the designer bind it
        // to a string, bool, or any of the listed integer and floating-point types. The value is
        // sent as the cmdlet's Port parameter, treated as NonEmptyString.
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_DisableLorsaLinServiceGroup_Port", typeof(DisableLorsaLinServiceGroup))]
        [LocCategory("Parameters_Optional", typeof(DisableLorsaLinServiceGroup))]
        [LocDisplayName("PropName_DisableLorsaLinServiceGroup_Port", typeof(DisableLorsaLinServiceGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(System.Int16), typeof(System.Int64), typeof(System.UInt16), typeof(System.UInt32), typeof(System.UInt64), typeof(System.Single), typeof(System.Double), typeof(System.Decimal), typeof(System.Byte), typeof(System.Boolean), typeof(System.SByte) })]
        [CTXPSParameterInfo("Port", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        public object Port
        {
            get
            {
                // Returns the stored object unchanged, with no conversion, so callers receive
                // whatever type was assigned or bound.
                return base.GetValue(PortProperty);
            }
            set
            {
                // Accepts any object; this setter does not check that it is one of the types in
                // BindTypes.
                base.SetValue(PortProperty, value);
            }
        }

        // Delay uses the same bind types and parameter kind as Port, but it is listed under
        // Parameters rather than Parameters_Optional.
        [LocDisplayName("PropName_DisableLorsaLinServiceGroup_Delay", typeof(DisableLorsaLinServiceGroup))]
        [LocDescription("PropDesc_DisableLorsaLinServiceGroup_Delay", typeof(DisableLorsaLinServiceGroup))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(DisableLorsaLinServiceGroup))]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(System.Int16), typeof(System.Int64), typeof(System.UInt16), typeof(System.UInt32), typeof(System.UInt64), typeof(System.Single), typeof(System.Double), typeof(System.Decimal), typeof(System.Byte), typeof(System.Boolean), typeof(System.SByte) })]
        [CTXPSParameterInfo("Delay", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        public object Delay
        {
            get
            {
                // Raw object, as with Port; a numeric delay may come back as any of the bound
                // numeric types or as a string.
                return base.GetValue(DelayProperty);
            }
            set
            {
                base.SetValue(DelayProperty, value);
            }
        }

        #endregion

        // Sets the default activity name through InitializeComponent, so each new instance starts
        // with the same name.
        public DisableLorsaLinServiceGroup()
        {
            InitializeComponent();
        }

        // Empty override: this activity adds no extra parameter checks, and because base is not
        // called, no base implementation of this hook runs for it.
        protected override void ExtraParameterValidation()
        {
        }

        // DebuggerNonUserCode makes the debugger step over this method; it only sets the default
        // Name, "disableLorsaLinServiceGroup".
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "disableLorsaLinServiceGroup";
        }

    }
}
