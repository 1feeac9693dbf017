/*
 * A workflow activity that runs the Get-XdDesktopGroup cmdlet and places the desktop groups it
 * returns in Output. NameFilter is passed to the cmdlet's Name parameter and AdminAddress to its
 * AdminAddress parameter. Before the call, ExtraParameterValidation resolves the connection from
 * GetConnectionObject into connObject, throwing if there is none or it is of the wrong type.
 * AddParameters then passes connObject as AdminConnection, so it depends on
 * ExtraParameterValidation having run first. Design-time checks are done by
 * GetDesktopGroupValidator.
 */
using System;
using System.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using SDK = Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Management.Automation.Runspaces;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using System.Workflow.ComponentModel;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// These attributes tie the class to its validator, its designer, the toolbox tree and icons,
    /// the cmdlet name and snap-in, and the cmdlet assembly that workflows using it must reference.
    /// </summary>
    [ActivityValidator(typeof(GetDesktopGroupValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(GetDesktopGroup))]
    [LocDisplayName("ActivityName_GetDesktopGroup", typeof(GetDesktopGroup))]
    [LocDescription("ActivityDesc_GetDesktopGroup", typeof(GetDesktopGroup))]
    [CTXPSCmdletInfo("Get-XdDesktopGroup", "XDCommands")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetDeskTopGroup_h32bit_32.png", AssemblyType = typeof(GetDesktopGroup))]
    [ToolboxBitmap(typeof(GetDesktopGroup), "Resources.000_GetDeskTopGroup_h32bit_16.png")]
    [ActivityReferenceAssemblies(new string[] { "XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4" })]
    public class GetDesktopGroup : XenDesktopActivityBase
    {
        #region parameters

        // Both properties are registered as strings, so whatever is bound or typed reaches the
        // cmdlet as text.
        public static DependencyProperty NameFilterProperty = DependencyProperty.Register("NameFilter", typeof(string), typeof(GetDesktopGroup));
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(GetDesktopGroup));

        /// <summary>This parameter cannot be bound to a variable.  </summary>
        [LocCategory("OptionalParameters", typeof(GetDesktopGroup))]
        [LocDisplayName("PropName_GetDesktopGroup_NameFilter", typeof(GetDesktopGroup))]
        [LocDescription("PropDesc_GetDesktopGroup_NameFilter", typeof(GetDesktopGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("Name", CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string NameFilter
        {
            get { return (string)(this.GetValue(NameFilterProperty)); }
            set { this.SetValue(NameFilterProperty, value); }
        }

        [LocCategory("OptionalParameters", typeof(GetDesktopGroup))]
        [LocDisplayName("PropName_GetDesktopGroup_AdminAddress", typeof(GetDesktopGroup))]
        [LocDescription("PropDesc_GetDesktopGroup_AdminAddress", typeof(GetDesktopGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("AdminAddress", CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string AdminAddress
        {
            get { return (string)(this.GetValue(AdminAddressProperty)); }
            set { this.SetValue(AdminAddressProperty, value); }
        }

        /// <summary>This member cannot be data bound.  It is the output of the activity.</summary>
        [LocCategory("ReadOnly", typeof(GetDesktopGroup))]
        [LocDisplayName("PropName_GetDesktopGroup_Output", typeof(GetDesktopGroup))]
        [LocDescription("PropDesc_GetDesktopGroup_Output", typeof(GetDesktopGroup))]
        [Browsable(true)]
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(SDK.XdDesktopGroup), typeof(System.Collections.ObjectModel.Collection<Obrotro.PS.Commands.XdDesktopGroup>) })]
        [Output]
        [ShowInWFSEditors]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override object Output
        {
            // Overridden only to attach the output attributes; reads and writes go straight to the
            // base Output. BindTypes allows either one XdDesktopGroup or a Collection of them,
            // depending on how many the cmdlet returns.
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
        #endregion (parameters)


        // Null until ExtraParameterValidation succeeds; AddParameters passes whatever is stored
        // here.
        SDK.XdAdminConnection connObject;

        public GetDesktopGroup()
        {
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getDesktopGroup";
        }

        /// <summary>Validate common (all XD cmdlets) and specific parameters</summary>
        protected override void ExtraParameterValidation()
        {
            // check the specific parameters
            object c = this.GetConnectionObject();
            if (c != null)
            {
                // GetAs writes the converted value through ref; a null afterwards means the
                // connection object could not be treated as an XdAdminConnection.
                GetAs<SDK.XdAdminConnection>(c, ref this.connObject);
                if (connObject == null)
                {
                    // Reports the wrong-type error against the XenDesktopConnection property's
                    // display name, so the user sees which setting to correct.
                    throw new Exception(string.Format(Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, LocalUtilities.GetPropertyName(() => XenDesktopConnection))));
                }
            }
            else
            {
                // With no connection object at all, the activity fails before any cmdlet
                // parameters are built.
                throw new Exception(Resources.ERR_NoXenDesktopConnection);
            }
        }

        /// <summary>adds the XD object as a parameter </summary>
        /// <param name="cmd"></param>
        protected override void AddParameters(Command cmd)
        {
            // Base parameters are added first, and the admin connection is appended after them.
            base.AddParameters(cmd);

            // some extra stuff to pass in
            AddGenericParameter(cmd, "AdminConnection", connObject);
        }
    }
}
