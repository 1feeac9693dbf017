using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using Microsoft.Win32;

using System.Management.Automation;
using System.Management.Automation.Runspaces;

using Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// Activity that runs Remove-XdDesktopGroup on one or more desktop groups.
    /// ExtraParameterValidation resolves the groups and the farm connection before AddParameters
    /// reads them.
    /// </summary>
    [LocDisplayName("ActivityName_RemoveDesktopGroup", typeof(RemoveDesktopGroup))]
    [LocDescription("ActivityDesc_RemoveDesktopGroup", typeof(RemoveDesktopGroup))]
    [ToolboxBitmap(typeof(RemoveDesktopGroup), "Resources.000_RemoveDeskTopGroup_h32bit_16.png")]
    [CTXPSCmdletInfo("Remove-XdDesktopGroup", "XDCommands")]
    [ActivityValidator(typeof(RemoveDesktopGroupValidator))]
    [ActivityReferenceAssemblies("XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4")]
    [BaseActivityDesigner(AssemblyType = typeof(RemoveDesktopGroup), ImageResourceName = "Resources.000_RemoveDeskTopGroup_h32bit_32.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(RemoveDesktopGroup))]
    public class RemoveDesktopGroup : XenDesktopActivityBase
    {
        #region Private Variables

        // Connection parameter that will be filled in by parameter validation routine
        XdAdminConnection connObject = null;

        /// <summary>
        /// ExtraParameterValidation fills this from the DesktopGroup property. A single group
        /// becomes a one-element list, so AddParameters can always pass an array.
        /// </summary>
        List<XdDesktopGroup> groupObjs = new List<XdDesktopGroup>();

        #endregion

        #region Constructor / InitializeComponent

        public RemoveDesktopGroup()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "removeDesktopGroup";
        }

        #endregion

        #region Sync Parameters

        // All Parameters need to be synced with powershell in 3 parts.
        // 1) every parameter must have a DependencyProperty for the parameter
        // 2) The declaration of all parameters must have an attribute CTXPSParameterInfo applied to it.
        //    The extra parameters can then be validated in the ExtraParameterValidation routine.
        // 3) At the beginning of TryExec, the Get portion of the parameter must have the value
        //    applied to the PowerShell Command.

        [LocDisplayName("PropName_ConnectToFarm_AdminAddress", typeof(RemoveDesktopGroup))]
        [CTXPSParameterInfo("AdminAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDescription("PropDesc_RemoveDesktopGroup_AdminAddress", typeof(RemoveDesktopGroup))]
        [LocCategory("OptionalParameters", typeof(RemoveDesktopGroup))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string AdminAddress
        {
            get
            {
                return ((string)(base.GetValue(AdminAddressProperty)));
            }
            set
            {
                base.SetValue(AdminAddressProperty, value);
            }
        }

        /// <summary>
        /// The name registered here must match the AdminAddress property name so GetValue and
        /// SetValue reach the same storage.
        /// </summary>
        public static DependencyProperty AdminAddressProperty = System.Workflow.ComponentModel.DependencyProperty.Register("AdminAddress", typeof(string), typeof(RemoveDesktopGroup));

        [LocDisplayName("PropName_RemoveDesktopGroupInput", typeof(RemoveDesktopGroup))]
        [LocDescription("PropDesc_RemoveDesktopGroup_Input", typeof(RemoveDesktopGroup))]
        [LocCategory("Parameters", typeof(RemoveDesktopGroup))]
        [BindTypes(new Type[] { typeof(XdDesktopGroup), typeof(XdDesktopGroup[]), typeof(List<XdDesktopGroup>), typeof(Collection<XdDesktopGroup>) })]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object DesktopGroup
        {
            get
            {
                return base.GetValue(DesktopGroupProperty);
            }
            set
            {
                base.SetValue(DesktopGroupProperty, value);
            }
        }

        /// <summary>
        /// Registered as object so that a single group, an array, a List or a Collection can be
        /// bound, as listed in BindTypes.
        /// </summary>
        public static DependencyProperty DesktopGroupProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DesktopGroup", typeof(object), typeof(RemoveDesktopGroup));
        #endregion

        #region Sync Outputs

        // To connect the new XdDesktopGroup with the DesktopGroup input parameter, we need to indicate
        // to the RemoveDesktopGroup, that the object processed is indeed an input object, so we make that change
        // By overriding the Input parameter.
        [Browsable(false)]
        public override object Input
        {
            get
            {
                // Reads always return null. The setter still stores the value in the base.
                return null;
            }
            set
            {
                base.Input = value;
            }
        }

        [LocDisplayName("PropName_RemoveDesktopGroup_Output", typeof(RemoveDesktopGroup))]
        [LocDescription("PropDesc_RemoveDesktopGroup_Output", typeof(RemoveDesktopGroup))]
        [LocCategory("ReadOnly", typeof(RemoveDesktopGroup))]
        [BindTypes(new Type[] { typeof(XdDesktopGroup), typeof(Collection<XdDesktopGroup>) })]
        [Output]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        [ShowInWFSEditors]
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

        #region Extra Parameter Validation
        /// <summary>
        /// Runs before AddParameters. Every failure throws, so the cmdlet is never built without at
        /// least one group and a connection of the expected type.
        /// </summary>
        protected override void ExtraParameterValidation()
        {

            // Step 1:
            // Grab the DesktopGroup property
            // If it's a single input and not a list, convert it to a list.
            // If it is a list, just make sure it's not empty.
            if (DesktopGroup != null)
            {
                GetAsList(DesktopGroup, ref groupObjs);
                // A bound value that yields no groups, such as an empty array, fails here with the
                // "no desktop group found" message rather than reaching the cmdlet.
                if (groupObjs == null || groupObjs.Count == 0)
                {
                    throw new Exception(String.Format(Resources.ERR_NoDesktopGroup_Found, GlobalUtilities.GetPropertyDisplayName(this, "DesktopGroup")));
                }
            }
            else
            {
                // A null DesktopGroup is reported as a missing mandatory parameter, which is a
                // separate message from the empty-list case above.
                throw new Exception(String.Format(Resources.ERR_MandatoryParameterNotProvided, GlobalUtilities.GetPropertyDisplayName(this, "DesktopGroup")));
            }

            // Step 2: Grab the XdAdminConnection for the cmdlet
            object connObjectObj = GetConnectionObject();
            if (connObjectObj != null)
            {
                // A connection object of any other type leaves connObject null and is reported as
                // an invalid type, not as a missing connection.
                GetAs<XdAdminConnection>(connObjectObj, ref connObject);
                if (connObject == null)
                    throw new Exception(String.Format(Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
            }
            else
            {
                throw new Exception(Resources.ERR_NoXenDesktopConnection);
            }
        }

        #endregion

        #region Add Parameters
        protected override void AddParameters(Command cmd)
        {
            // The base parameters are added first, and the two below follow them.
            base.AddParameters(cmd);

            // The Object Remove-XdDesktopGroup always expects an array for the group parameter
            // So we always add it in by calling ToArray()
            AddGenericParameter(cmd, "Group", groupObjs.ToArray());
            // This is the connection resolved during validation. It cannot be null here once
            // validation has completed without throwing.
            AddGenericParameter(cmd, "AdminConnection", connObject);
        }
        #endregion

    }
}
