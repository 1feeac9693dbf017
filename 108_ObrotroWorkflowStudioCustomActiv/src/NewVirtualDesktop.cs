/*
 * Workflow activity that creates a XenDesktop virtual desktop through the New-XdVirtualDesktop
 * cmdlet named in its CTXPSCmdletInfo attribute. The designer stores DesktopName, AssignedUser and
 * AdminAddress as dependency properties. ExtraParameterValidation checks them and resolves the
 * bound user and the XenDesktop connection into the private userObj and connObject fields.
 * AddParameters first lets the base class add its parameters, then adds those two fields to the
 * PowerShell Command. Only validation sets the fields, so AddParameters depends on
 * ExtraParameterValidation having run first on the same instance.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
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
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// Attributes tie the activity to its cmdlet and module, its design-time validator, the
    /// designer and toolbox images and the XenDesktop branch of the activity tree. The display
    /// texts are resource keys looked up against this type.
    /// </summary>
    [LocDisplayName("ActivityName_NewVirtualDesktop", typeof(NewVirtualDesktop))]
    [LocDescription("ActivityDesc_NewVirtualDesktop", typeof(NewVirtualDesktop))]
    [ToolboxBitmap(typeof(NewVirtualDesktop), "Resources.000_NewVirtualDesktop_h32bit_16.png")]
    [CTXPSCmdletInfo("New-XdVirtualDesktop", "XDCommands")]
    [ActivityValidator(typeof(NewVirtualDesktopValidator))]
    [ActivityReferenceAssemblies("XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4")]
    [BaseActivityDesigner(AssemblyType = typeof(NewVirtualDesktop), ImageResourceName = "Resources.000_NewVirtualDesktop_h32bit_32.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(NewVirtualDesktop))]
    public class NewVirtualDesktop : XenDesktopActivityBase
    {
        #region Private Variables

        // User parameter that will be filled in by parameter validation routine
        XdUser userObj = null;

        // need a XdAdminConnection for each Xd Cmdlet, so we fetch it in the 
        // ExtraParameterValidation step
        XdAdminConnection connObject = null;

        #endregion

        #region Constructor / InitializeComponent

        public NewVirtualDesktop()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Gives each new instance its default activity Name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "newVirtualDesktop";
        }

        #endregion

        #region Sync Parameters
        // dependency property hookup and attribute declaration
        public static DependencyProperty DesktopNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DesktopName", typeof(string), typeof(NewVirtualDesktop));

        /// <summary>
        /// The CTXPSParameterInfo attribute maps this property to the cmdlet parameter Name with
        /// the NonEmptyString kind. AssignedUser has no such attribute and is added by hand in
        /// AddParameters.
        /// </summary>
        [LocDisplayName("PropName_NewVirtualDesktop_DesktopName", typeof(NewVirtualDesktop))]
        [LocDescription("PropDesc_NewVirtualDesktop_DesktopName", typeof(NewVirtualDesktop))]
        [LocCategory("Parameters", typeof(NewVirtualDesktop))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DesktopName
        {
            get
            {
                return ((string)(base.GetValue(DesktopNameProperty)));
            }
            set
            {
                base.SetValue(DesktopNameProperty, value);
            }
        }

        // dependency property hookup and attribute declaration
        public static DependencyProperty AssignedUserProperty = System.Workflow.ComponentModel.DependencyProperty.Register("AssignedUser", typeof(object), typeof(NewVirtualDesktop));

        /// <summary>
        /// Typed as object so that a workflow binding can supply the value. BindTypes limits what
        /// can be bound to XdUser, and ExtraParameterValidation converts the value before it is
        /// used.
        /// </summary>
        [LocDisplayName("PropName_NewVirtualDesktop_AssignedUser", typeof(NewVirtualDesktop))]
        [LocDescription("PropDesc_NewVirtualDesktop_AssignedUser", typeof(NewVirtualDesktop))]
        [LocCategory("OptionalParameters", typeof(NewVirtualDesktop))]
        [BindTypes(new Type[] { typeof(XdUser) })]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object AssignedUser
        {
            get
            {
                return base.GetValue(AssignedUserProperty);
            }
            set
            {
                base.SetValue(AssignedUserProperty, value);
            }
        }

        // dependency property hookup and attribute declaration
        public static DependencyProperty AdminAddressProperty = System.Workflow.ComponentModel.DependencyProperty.Register("AdminAddress", typeof(string), typeof(NewVirtualDesktop));

        [LocDisplayName("PropName_NewVirtualDesktop_AdminAddress", typeof(NewVirtualDesktop))]
        [CTXPSParameterInfo("AdminAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDescription("PropDesc_NewVirtualDesktop_AdminAddress", typeof(NewVirtualDesktop))]
        [LocCategory("OptionalParameters", typeof(NewVirtualDesktop))]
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

        #endregion

        #region Sync Outputs
        /// <summary>
        /// Overridden only to attach attributes. The output is read-only in the grid and can be
        /// bound onward as one XdVirtualDesktop or as a Collection of them.
        /// </summary>
        [LocDisplayName("PropName_NewVirtualDesktop_Output", typeof(NewVirtualDesktop))]
        [LocDescription("PropDesc_NewVirtualDesktop_Output", typeof(NewVirtualDesktop))]
        [LocCategory("ReadOnly", typeof(NewVirtualDesktop))]
        [BindTypes(new Type[] { typeof(XdVirtualDesktop), typeof(Collection<XdVirtualDesktop>) })]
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
        /// Runs three checks in order and throws on the first failure, so a bad DesktopName is
        /// reported before the user or the connection is examined. A DesktopName of three spaces
        /// trims to length 0 and fails the same way as null.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // Step 1:
            // Validate that required input parameters have values
            if (DesktopName == null || DesktopName.Trim().Length == 0)
            {
                throw new Exception(String.Format(Resources.ERR_MandatoryParameterNotProvided, GlobalUtilities.GetPropertyDisplayName(this, "DesktopName")));
            }

            // Step 2:
            // Make sure AssignedUser, if specified, is of the correct type already
            if (AssignedUser != null)
            {
                // GetAs writes the converted value into userObj through ref. When that conversion
                // yields null, the next line raises an invalid-type error naming the AssignedUser
                // property.
                GetAs<XdUser>(AssignedUser, ref userObj);
                if (userObj == null)
                    throw new Exception(String.Format(Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "AssignedUser")));
            }

            // Step 3: Grab the XdAdminConnection for the cmdlet
            object connObjectObj = GetConnectionObject();
            // These are two separate failures. No connection object at all gives
            // ERR_NoXenDesktopConnection, while an object of the wrong type gives ERR_InvalidType
            // for XenDesktopConnection.
            if (connObjectObj != null)
            {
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
        /// <summary>
        /// The base parameters are added first. The two resolved objects are then added under the
        /// cmdlet parameter names AssignedUser and AdminConnection.
        /// </summary>
        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);

            // userObj is still null when no AssignedUser was bound, because validation skips the
            // conversion in that case.
            AddGenericParameter(cmd, "AssignedUser", userObj);
            AddGenericParameter(cmd, "AdminConnection", connObject);
        }
        #endregion

    }
}
