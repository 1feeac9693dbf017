/*
 * Defines the activity that runs Set-LorsaLin.LBVServerIP, passing a server name and an IP address
 * as cmdlet parameters and exposing a String Output. Both inputs are kept in DependencyProperties
 * typed Object, and the CLR properties pass values to and from them unchanged. Connection handling
 * and command execution come from LorsaLinActivityBase, so this class adds only the parameters,
 * the output and their designer metadata.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

using net = Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Activity that runs Set-LorsaLin.LBVServerIP to change a load-balancing virtual server's IP
    /// address. It uses the connection from a ConnectToDevice activity.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(SetLorsaLinLBVServerIP))]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_SetLorsaLinLBVServerIP", typeof(SetLorsaLinLBVServerIP))]
    [LocDescription("ActivityDesc_SetLorsaLinLBVServerIP", typeof(SetLorsaLinLBVServerIP))]
    [BaseActivityDesigner(
        ImageResourceName = "Resources.000_SetLorsaLinLBVServerIP_h32bit_32.png",
        AssemblyType = typeof(SetLorsaLinLBVServerIP))]
    [ToolboxBitmap(typeof(SetLorsaLinLBVServerIP), "Resources.000_SetLorsaLinLBVServerIP_h32bit_16.png")]
    [CTXPSCmdletInfo("Set-LorsaLin.LBVServerIP", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(SetLorsaLinLBVServerIPValidator))]
    [ActivityReferenceAssemblies(
        "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706"
        )]
    public class SetLorsaLinLBVServerIP : LorsaLinActivityBase
    {
        #region InitializeComponent

        /// <summary>
        /// Gives a new instance its name; it is called from the constructor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "setLorsaLinLBVServerIP";
        }

        #endregion

        #region Dependency Properties
        /// <summary>
        /// Both are registered as Object, so GetValue returns whatever was stored, with no cast or
        /// conversion.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(Object), typeof(SetLorsaLinLBVServerIP));
        public static DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(Object), typeof(SetLorsaLinLBVServerIP));
        #endregion

        public SetLorsaLinLBVServerIP(): base()
        {
            // Only sets the name; unlike ConnectToDevice, no parameter gets a starting value, so
            // both stay null until set.
            InitializeComponent();
        }

        #region Visible Parameters
        /// <summary>
        /// The property is called ServerName, but its CTXPSParameterInfo entry is "Name"; renaming
        /// the property leaves that entry unchanged.
        /// </summary>
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_SetLorsaLinLBVServerIP_ServerName", typeof(SetLorsaLinLBVServerIP))]
        [LocDisplayName("PropName_SetLorsaLinLBVServerIP_ServerName", typeof(SetLorsaLinLBVServerIP))]
        [LocCategory("Parameters", typeof(SetLorsaLinLBVServerIP))]
        [BindTypes(typeof(String))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ServerName
        {
            get
            {
                // Returned uncast, so a caller gets the stored object as is, or null when it was
                // never set.
                return (base.GetValue(SetLorsaLinLBVServerIP.ServerNameProperty));
            }
            set
            {
                // Stored as given, including null, with no conversion to string.
                base.SetValue(SetLorsaLinLBVServerIP.ServerNameProperty, value);
            }
        }


        /// <summary>
        /// Here the property name and the CTXPSParameterInfo entry are both IPAddress.
        /// </summary>
        [CTXPSParameterInfo("IPAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_SetLorsaLinLBVServerIP_IPAddress", typeof(SetLorsaLinLBVServerIP))]
        [LocDisplayName("PropName_SetLorsaLinLBVServerIP_IPAddress", typeof(SetLorsaLinLBVServerIP))]
        [LocCategory("Parameters", typeof(SetLorsaLinLBVServerIP))]
        [BindTypes(typeof(String))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object IPAddress
        {
            get
            {
                return (base.GetValue(SetLorsaLinLBVServerIP.IPAddressProperty));
            }
            set
            {
                // Stored as given, with no parsing or format check in this setter.
                base.SetValue(SetLorsaLinLBVServerIP.IPAddressProperty, value);
            }
        }
        #endregion

        // Property to expose the read-only output property to Workflow Studio
        [ShowInWFSEditors]
        [Output]
        [LocDescription("PropDesc_SetLorsaLinLBVServerIP_Output", typeof(SetLorsaLinLBVServerIP))]
        [LocDisplayName("PropName_Output", typeof(SetLorsaLinLBVServerIP))]
        [LocCategory("Read_Only_Output", typeof(SetLorsaLinLBVServerIP))]
        [ReadOnly(true)]
        [Browsable(true)]
        [BindTypes(typeof(String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Object Output
        {
          // Forwards to the base Output; only the attributes are specific to this activity,
          // marking it read-only and bindable as String.
          get { return base.Output; }
          set { base.Output = value; }
        }

    }
}
