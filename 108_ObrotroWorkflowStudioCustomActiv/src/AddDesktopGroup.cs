/*
 * Wraps the Add-XdDesktopGroup cmdlet as a workflow activity that takes one or more desktop groups
 * and an admin connection. Before the command is built, ExtraParameterValidation does two things:
 * it converts the bound DesktopGroup value into the groupObjs list, and it resolves the connection
 * into connObject. It throws if either is missing or of the wrong type. AddParameters then reads
 * those two fields to add the Group and AdminConnection arguments, so validation must already have
 * run on the same instance. AdminAddress is a plain string property, and Output is offered
 * read-only for binding by later activities.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;


namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    [CTXPSCmdletInfo("Add-XdDesktopGroup", "XDCommands")]
    [ToolboxBitmap(typeof(AddDesktopGroup), "Resources.000_AddDesktopGroup_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_AddDesktopGroup_h32bit_32.png", AssemblyType = typeof(AddDesktopGroup))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(AddDesktopGroup))]
    [ActivityReferenceAssemblies(new string[] { "XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4" })]
    [LocDisplayName("ActivityName_AddDesktopGroup", typeof(AddDesktopGroup))]
    [LocDescription("ActivityDesc_AddDesktopGroup", typeof(AddDesktopGroup))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(AddDesktopGroupValidator))]
    public partial class AddDesktopGroup : XenDesktopActivityBase
    {
        // Filled by ExtraParameterValidation from DesktopGroup and read by AddParameters. It
        // starts as an empty list rather than null, and GetAsList receives it by ref, so the call
        // may replace the list instance.
        private List<XdDesktopGroup> groupObjs = new List<XdDesktopGroup>();
        // Resolved admin connection; it stays null until ExtraParameterValidation succeeds, and
        // AddParameters passes it unchanged as the AdminConnection argument.
        private XdAdminConnection connObject;

        public AddDesktopGroup()
        {
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "addDesktopGroup";
        }

        #region Dependency Property Definitions
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(AddDesktopGroup));
        [CTXPSParameterInfo("AdminAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("OptionalParameters", typeof(ConnectToFarm))]
        [LocDisplayName("PropName_AddDesktopGroup_AdminAddress", typeof(AddDesktopGroup))]
        [LocDescription("PropDesc_AddDesktopGroup_AdminAddress", typeof(AddDesktopGroup))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string AdminAddress
        {
            get
            {
                return (string)base.GetValue(AdminAddressProperty);
            }
            set
            {
                base.SetValue(AdminAddressProperty, value);
            }
        }

        // Typed as object so it can be bound to any of the four shapes listed in BindTypes: a
        // single XdDesktopGroup, an array, a List or a Collection of them.
        public static DependencyProperty DesktopGroupProperty = DependencyProperty.Register("DesktopGroup", typeof(object), typeof(AddDesktopGroup));
        [BindTypes(new Type[] { typeof(XdDesktopGroup), typeof(XdDesktopGroup[]), typeof(List<XdDesktopGroup>), typeof(Collection<XdDesktopGroup>) })]
        [LocCategory("Parameters", typeof(AddDesktopGroup))]
        [LocDisplayName("PropName_AddDesktopGroup_Input", typeof(AddDesktopGroup))]
        [LocDescription("PropDesc_AddDesktopGroup_Input", typeof(AddDesktopGroup))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object DesktopGroup
        {
            get { return base.GetValue(DesktopGroupProperty); }
            set { base.SetValue(DesktopGroupProperty, value); }
        }

        // Hidden from the property grid, and its getter returns null; the groups this activity
        // sends are read from DesktopGroup, not from Input.
        [Browsable(false)]
        public override object Input
        {
            get { return null; }
            set { base.Input = value; }
        }

        // Shown read-only in the designer but still settable in code, because the setter forwards
        // to the base property.
        [BindTypes(new Type[] { typeof(XdDesktopGroup), typeof(Collection<XdDesktopGroup>) })]
        [LocCategory("ReadOnly", typeof(AddDesktopGroup))]
        [LocDisplayName("PropName_AddDesktopGroup_Output", typeof(AddDesktopGroup))]
        [LocDescription("PropDesc_AddDesktopGroup_Output", typeof(AddDesktopGroup))]
        [Output]
        [ShowInWFSEditors]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [ReadOnly(true)]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        // A null DesktopGroup fails with the mandatory-parameter message. A non-null value that
        // GetAsList leaves as a null or empty list fails with the invalid-type message. The
        // connection is checked only after the groups pass.
        protected override void ExtraParameterValidation()
        {
            if (this.DesktopGroup != null)
            {
                this.GetAsList<XdDesktopGroup>(this.DesktopGroup, ref groupObjs);
                if (groupObjs == null || groupObjs.Count == 0)
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, PSActivityBase.InputProperty.Name)));
                }
            }
            else
            {
                throw new Exception(String.Format(Properties.Resources.ERR_MandatoryParameterNotProvided, GlobalUtilities.GetPropertyDisplayName(this, PSActivityBase.InputProperty.Name)));
            }

            // GetConnectionObject yields either the bound XenDesktopConnection or the Output of a
            // ConnectToFarm activity in the workflow. Getting no object at all and getting one
            // that is not an XdAdminConnection raise different errors.
            object connObj = this.GetConnectionObject();
            if (connObj != null)
            {
                this.GetAs<XdAdminConnection>(connObj, ref connObject);
                if (connObject == null)
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
                }
            }
            else
            {
                throw new Exception(Properties.Resources.ERR_NoXenDesktopConnection);
            }
        }

        protected override void AddParameters(Command cmd)
        {
            // Base parameters are added before the activity-specific ones.
            base.AddParameters(cmd);

            if (groupObjs != null)
            {
                // The collected groups are sent as an array under the Group parameter name.
                this.AddGenericParameter(cmd, "Group", groupObjs.ToArray());
            }

            this.AddGenericParameter(cmd, "AdminConnection", connObject);
        }
    }
}
