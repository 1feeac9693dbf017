/*
 * Defines a workflow activity tied by its attributes to the New-XdAdminConnection cmdlet, with the
 * activity's inputs held as dependency properties: a controller name, an open timeout, two ports
 * and two binding choices. The timeout and both ports are stored as strings. Their setters replace
 * null or empty input with resource defaults, and ExtraParameterValidation later checks that any
 * non-blank value parses as an Int32. The constructor names the activity and then seeds the string
 * properties with defaults. Output and XenDesktopConnection are overridden only to change their
 * attributes, and AddParameters adds nothing beyond the base call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using Obrotro.WorkflowStudio.User;

using Obrotro.PS.Commands;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    //The reference to XdsCmdlets is necessary at build time and at run time on the machine running the assembly
    [CTXPSCmdletInfo("New-XdAdminConnection", "XDCommands")]
    [ActivityReferenceAssemblies(new string[] { "XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4" })]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ConnectToFarm_h32bit_32.png", AssemblyType = typeof(ConnectToFarm))]
    [ToolboxBitmap(typeof(ConnectToFarm), "Resources.000_ConnectToFarm_h32bit_16.png")]
    [ActivityValidator(typeof(ConnectToFarmValidator))]
    [LocDisplayName("ActivityName_ConnectToFarm", typeof(ConnectToFarm))]
    [LocDescription("ActivityDesc_ConnectToFarm", typeof(ConnectToFarm))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(ConnectToFarm))]
    public class ConnectToFarm : XenDesktopActivityBase
    {
        // Each property's value lives in the dependency property store under the name registered
        // here, not in a field, so these registration names must stay in step with the wrapper
        // properties below.
        public static DependencyProperty ControllerNameProperty = DependencyProperty.Register("ControllerName", typeof(string), typeof(ConnectToFarm));
        // The timeout and both ports are registered as string rather than int, so any text can be
        // stored; only ExtraParameterValidation checks whether it is a valid number.
        public static DependencyProperty OpenTimeoutSecondsProperty = DependencyProperty.Register("OpenTimeoutSeconds", typeof(string), typeof(ConnectToFarm));
        public static DependencyProperty ImaProxyPortProperty = DependencyProperty.Register("ImaProxyPort", typeof(string), typeof(ConnectToFarm));
        public static DependencyProperty HostingManagementPortProperty = DependencyProperty.Register("HostingManagementPort", typeof(string), typeof(ConnectToFarm));
        // The two bindings are enum-typed, so unlike the ports they need no parsing step.
        public static DependencyProperty ImaProxyBindingProperty = DependencyProperty.Register("ImaProxyBinding", typeof(XdWcfBinding), typeof(ConnectToFarm));
        public static DependencyProperty HostingManagementBindingProperty = DependencyProperty.Register("HostingManagementBinding", typeof(XdWcfBinding), typeof(ConnectToFarm));

#region Public Properties

        // The attribute pairs this property with the parameter name "Name", which differs from the
        // property name ControllerName.
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValue("PropDefaultValue_ConnectToFarm_ControllerName")]
        [LocDisplayName("PropName_ConnectToFarm_ControllerName", typeof(ConnectToFarm))]
        [LocDescription("PropDesc_ConnectToFarm_ControllerName", typeof(ConnectToFarm))]
        [LocCategory("Parameters", typeof(ConnectToFarm))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ControllerName
        {
            get { return (string)GetValue(ControllerNameProperty); }
            set { SetValue(ControllerNameProperty, value); }
        }

        // The attribute declares an Int type although the property holds a string; the value is
        // parsed only in ExtraParameterValidation.
        [CTXPSParameterInfo("OpenTimeoutSeconds", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValue("PropDefaultValue_ConnectToFarm_OpenTimeoutSeconds")]
        [LocDisplayName("PropName_ConnectToFarm_OpenTimeoutSeconds", typeof(ConnectToFarm))]
        [LocDescription("PropDesc_ConnectToFarm_OpenTimeoutSeconds", typeof(ConnectToFarm))]
        [LocCategory("OptionalParameters", typeof(ConnectToFarm))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string OpenTimeoutSeconds
        {
            get 
            { 
                return (string)GetValue(OpenTimeoutSecondsProperty); 
            }
            
            set 
            {
                // Only null and zero-length input falls back to the default. Whitespace such as "
                // " is stored unchanged because the length is not trimmed here;
                // ExtraParameterValidation then trims it to empty and skips the integer check.
                if (null != value && value.ToString().Length > 0)
                {
                    SetValue(OpenTimeoutSecondsProperty, value);
                }
                else
                {
                    // Falling back to the resource default means that clearing the field in the
                    // designer restores the default instead of leaving an empty value.
                    SetValue(OpenTimeoutSecondsProperty, Resources.PropDefaultValue_ConnectToFarm_OpenTimeoutSeconds);
                }
            }
        }

        [CTXPSParameterInfo("ImaProxyPort", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValue("PropDefaultValue_ConnectToFarm_ImaProxyPort")]
        [LocDisplayName("PropName_ConnectToFarm_ImaProxyPort", typeof(ConnectToFarm))]
        [LocDescription("PropDesc_ConnectToFarm_ImaProxyPort", typeof(ConnectToFarm))]
        [LocCategory("OptionalParameters", typeof(ConnectToFarm))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ImaProxyPort
        {
            get 
            { 
                return (string)GetValue(ImaProxyPortProperty); 
            }

            set
            {
                // Same null-or-empty fallback as OpenTimeoutSeconds, here using the IMA proxy port
                // default.
                if (null != value && value.ToString().Length > 0)
                {
                    SetValue(ImaProxyPortProperty, value);
                }
                else
                {
                    SetValue(ImaProxyPortProperty, Resources.PropDefaultValue_ConnectToFarm_ImaProxyPort);
                }
            }
        }

        [CTXPSParameterInfo("HostingManagementPort", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValue("PropDefaultValue_ConnectToFarm_HostingManagementPort")]
        [LocDisplayName("PropName_ConnectToFarm_HostingManagementPort", typeof(ConnectToFarm))]
        [LocDescription("PropDesc_ConnectToFarm_HostingManagementPort", typeof(ConnectToFarm))]
        [LocCategory("OptionalParameters", typeof(ConnectToFarm))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string HostingManagementPort
        {
            get 
            { 
                return (string)GetValue(HostingManagementPortProperty); 
            }

            set
            {
                // Same fallback rule, here using the hosting management port default.
                if (null != value && value.ToString().Length > 0)
                {
                    SetValue(HostingManagementPortProperty, value);
                }
                else
                {
                    SetValue(HostingManagementPortProperty, Resources.PropDefaultValue_ConnectToFarm_HostingManagementPort);
                }
            }
        }

        // The DefaultValue attribute only informs the designer. Nothing in this class assigns
        // either binding, and neither binding setter has the empty-value fallback that the port
        // setters have.
        [CTXPSParameterInfo("ImaProxyBinding", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [System.ComponentModel.DefaultValue(XdWcfBinding.Default)]
        [LocDisplayName("PropName_ConnectToFarm_ImaProxyBinding", typeof(ConnectToFarm))]
        [LocDescription("PropDesc_ConnectToFarm_ImaProxyBinding", typeof(ConnectToFarm))]
        [LocCategory("OptionalParameters", typeof(ConnectToFarm))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public XdWcfBinding ImaProxyBinding
        {
            get 
            { 
                return (XdWcfBinding)GetValue(ImaProxyBindingProperty); 
            }

            set 
            { 
                SetValue(ImaProxyBindingProperty, value); 
            }
        }

        [CTXPSParameterInfo("HostingManagementBinding", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [System.ComponentModel.DefaultValue(XdWcfBinding.Default)]
        [LocDisplayName("PropName_ConnectToFarm_HostingManagementBinding", typeof(ConnectToFarm))]
        [LocDescription("PropDesc_ConnectToFarm_HostingManagementBinding", typeof(ConnectToFarm))]
        [LocCategory("OptionalParameters", typeof(ConnectToFarm))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public XdWcfBinding HostingManagementBinding
        {
            get 
            { 
                return (XdWcfBinding)GetValue(HostingManagementBindingProperty); 
            }

            set 
            { 
                SetValue(HostingManagementBindingProperty, value); 
            }
        }
#endregion Public Properties

#region PSActivity members
        // Overridden only to attach attributes: it is marked as an output, bindable to
        // XdAdminConnection, read-only and shown in the editors, while storage stays in the base.
        [Output]
        [BindTypes(new Type[] { typeof(XdAdminConnection) })]
        [LocDisplayName("PropName_ConnectToFarm_Output", typeof(ConnectToFarm))]
        [LocDescription("PropDesc_ConnectToFarm_Output", typeof(ConnectToFarm))]
        [Browsable(true)]
        [LocCategory("ReadOnly", typeof(ConnectToFarm))]
        [System.ComponentModel.ReadOnly(true)]
        [ShowInWFSEditors()]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
#endregion PSActivity members

#region XenDesktopActivityBase members
        // Overridden only to hide this inherited property from the property grid.
        [Browsable(false)]
        public override object XenDesktopConnection
        {
            get { return base.XenDesktopConnection; }
            set { base.XenDesktopConnection = value; }
        }
#endregion XenDesktopActivityBase members

        // InitializeComponent runs first so the activity name is set before the properties are
        // seeded. The three numeric defaults pass through their setters, so an empty resource
        // value would only store the same resource again.
        public ConnectToFarm()
        {
            InitializeComponent();

            ControllerName = Resources.PropDefaultValue_ConnectToFarm_ControllerName;
            HostingManagementPort = Resources.PropDefaultValue_ConnectToFarm_HostingManagementPort;
            ImaProxyPort = Resources.PropDefaultValue_ConnectToFarm_ImaProxyPort;
            OpenTimeoutSeconds = Resources.PropDefaultValue_ConnectToFarm_OpenTimeoutSeconds;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "connectToFarm";
        }

#region XenDesktopActivityBase HideProperties
        // The checks run in a fixed order: timeout, IMA proxy port, then hosting management port.
        // Only the first invalid value is reported, as a plain Exception built from
        // ERR_InvalidInteger, the property's display name and the untrimmed text.
        protected override void ExtraParameterValidation()
        {
            #region OpenTimeoutSeconds check
            string strTimeout = this.OpenTimeoutSeconds;
            // A null or blank value is treated as "not set" and passes without a numeric check.
            if (null != strTimeout && strTimeout.Trim().Length > 0)
            {
                // The value is trimmed before parsing, so " 30 " passes while "30s" throws.
                if (false == GlobalUtilities.Int32Validates(strTimeout.Trim()))
                {
                    throw new Exception(string.Format(Resources.ERR_InvalidInteger,
                        GlobalUtilities.GetPropertyDisplayName(this, OpenTimeoutSecondsProperty.Name),
                        strTimeout));
                }
            }
            #endregion OpenTimeoutSeconds check

            #region ImaProxyPort check
            // The port check follows the same rule as the timeout: for example, "8080" passes and
            // "80a" throws, naming the IMA proxy port.
            string strPort = this.ImaProxyPort;
            if (null != strPort && strPort.Trim().Length > 0)
            {
                if (false == GlobalUtilities.Int32Validates(strPort.Trim()))
                {
                    throw new Exception(string.Format(Resources.ERR_InvalidInteger,
                        GlobalUtilities.GetPropertyDisplayName(this, ImaProxyPortProperty.Name),
                        strPort));
                }
            }
            #endregion ImaProxyPort check

            #region HostingManagementPort check
            // strPort is reused for the second port. The earlier value no longer matters because
            // any failure has already thrown.
            strPort = this.HostingManagementPort;
            if (null != strPort && strPort.Trim().Length > 0)
            {
                if (false == GlobalUtilities.Int32Validates(strPort.Trim()))
                {
                    throw new Exception(string.Format(Resources.ERR_InvalidInteger,
                        GlobalUtilities.GetPropertyDisplayName(this, HostingManagementPortProperty.Name),
                        strPort));
                }
            }
            #endregion HostingManagementPort check
        }

        // Adds no parameters of its own; building the command is left entirely to the base
        // implementation.
        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);
        }
#endregion XenDesktopActivityBase HideProperties
    }
}
