/*
 * Defines a workflow activity for the New-XdDesktopGroup PowerShell cmdlet and exposes its inputs
 * as designer-editable dependency properties. At design time the properties hold raw values:
 * strings, paths, or bound objects of several shapes. At run time ExtraParameterValidation checks
 * those values and turns them into typed private fields: the admin connection, user and desktop
 * lists, and a loaded Icon. AddParameters then adds those fields to the command after the base
 * class has added its own parameters. If validation has not run, the fields stay null. The Publish
 * and AssignmentBehavior getters also refill the shared drop-down editor list each time they are
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.User;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.Management.Automation;
using Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Management.Automation.Runspaces;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// Adds a new desktop group to a XenDesktop site.
    /// If you do not specify desktops or users in this command, you can subsequently use the Add-XdDesktopToGroup command
    /// to add desktops to the desktop group and the Add-XdAccount command to add users
    /// </summary>
    [ActivityValidator(typeof(NewDesktopGroupValidator))]
    [CTXPSCmdletInfo("New-XdDesktopGroup", "XDCommands")]
    [BaseActivityDesigner(ImageResourceName="Resources.000_NewDeskTopGroup_h32bit_32.png",
                          AssemblyType = typeof(NewDesktopGroup))]                         
    [ToolboxBitmap(typeof(NewDesktopGroup), "Resources.000_NewDeskTopGroup_h32bit_16.png")]
    [LocDisplayName("ActivityName_NewDesktopGroup", typeof(NewDesktopGroup))]
    [LocDescription("ActivityDesc_NewDesktopGroup", typeof(NewDesktopGroup))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(NewDesktopGroup))]
    [ActivityReferenceAssemblies("XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4")]
    public class NewDesktopGroup : XenDesktopActivityBase
    {
        #region Members

        /// <summary>
        /// List of XdVirtualDesktop objects
        /// </summary>
        private List<XdVirtualDesktop> desktopObjs;

        /// <summary>
        /// List of XdUser objects
        /// </summary>
        private List<XdUser> userObjs;

        /// <summary>
        /// Hosting Settings for the desktop group
        /// </summary>
        private XdGroupHostingSettings hostSettings;

        /// <summary>
        /// Icon for the desktop group
        /// </summary>
        private Icon grpIcon;

        /// <summary>
        /// XenDesktop Admin connection
        /// </summary>
        private XdAdminConnection connObject;

        /// <summary>
        /// List of supported assignment behaviors
        /// </summary>
        private List<string> behaviors = new List<string>();
        #endregion Members

        #region WF Designer generated code 

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "newDesktopGroup";

        }

        #endregion WF Designer generated code 

        #region Dependency Properties

        #region Mandatory

        /// <summary>
        /// This property flags a desktop group as public or not public.
        /// </summary>
        [CTXPSParameterInfo("Publish", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [LocCategory("Parameters", typeof(NewDesktopGroup))]
        [LocDefaultValue("FALSE")]
        [Browsable(true)]
        [LocDisplayName("PropName_NewDesktopGroup_Publish", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_Publish", typeof(NewDesktopGroup))]   
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Publish
        {
            // Each read rebuilds the static DropDownList.listEntries as a copy of the boolean
            // choices. The list is shared, so whichever getter ran last decides what the drop-down
            // editor shows.
            get
            {
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (string)GetValue(PublishProperty);
            }
            set
            {
                // A null assignment is ignored and keeps the stored value.
                if (null != value)
                {
                    DependencyProperty dp = PublishProperty;
                    string propVal = null;
                    string propName = null;
                    // propVal and propName are filled by the helper through out. propName names
                    // the property in the error message below.
                    string tmpVal = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dp), this, dp, out propVal, out propName);
                    // The value is stored only if it passes the boolean check. Otherwise the old
                    // value stays and an error dialog is shown; no exception is thrown.
                    if (GlobalUtilities.IsValidBooleanValue(tmpVal))
                    {
                        SetValue(dp, tmpVal);
                    }
                    else
                    {
                        // The message shows the raw assigned value, not the edited tmpVal, and
                        // names the property through the propName the helper returned.
                        System.Windows.Forms.MessageBox.Show(string.Format("The \"" + propName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value),
                                "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Backing store for Publish. The constructor sets it to the FALSE resource through the
        /// setter.
        /// </summary>
        public static DependencyProperty PublishProperty = DependencyProperty.Register("Publish", typeof(string), typeof(NewDesktopGroup));

        /// <summary>
        /// The name for the new desktop group.
        /// </summary>
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("Parameters", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_GroupName", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_GroupName", typeof(NewDesktopGroup))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string GroupName
        {
            get
            {
                return (string)GetValue(GroupNameProperty); 
            }
            set
            {
                // Any value is stored, including null or blank. The mandatory check happens at run
                // time in ExtraParameterValidation.
                SetValue(GroupNameProperty, value);
            }
        }
        public static DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(NewDesktopGroup));

        #endregion Mandatory

        #region Optional
        /// <summary>
        /// A description of the group.
        /// </summary>
        [CTXPSParameterInfo("Description", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("OptionalParameters", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_GroupDescription", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_GroupDescription", typeof(NewDesktopGroup))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string GroupDescription
        {
            get
            {
                return (string)GetValue(GroupDescriptionProperty);
            }
            set
            {
                SetValue(GroupDescriptionProperty, value);
            }
        }
        public static DependencyProperty GroupDescriptionProperty = DependencyProperty.Register("GroupDescription", typeof(string), typeof(NewDesktopGroup));

        /// <summary>
        /// The users who can access the group's desktops.
        /// </summary>
        [LocCategory("OptionalParameters", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_Users", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_Users", typeof(NewDesktopGroup))]
        [BindTypes(new Type[] { typeof(XdUser), typeof(XdUser[]), typeof(List<XdUser>), typeof(Collection<XdUser>) })]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object Users
        {
            get
            {
                return GetValue(UsersProperty);
            }
            set
            {
                SetValue(UsersProperty, value);
            }
        }
        /// <summary>
        /// Registered as object so one property can hold any shape listed in BindTypes: a single
        /// XdUser, an array, a List or a Collection. ExtraParameterValidation flattens it into
        /// userObjs.
        /// </summary>
        public static DependencyProperty UsersProperty = DependencyProperty.Register("Users", typeof(object), typeof(NewDesktopGroup));

        /// <summary>
        /// The desktops that the group makes available. If you do not specify desktops in this command, 
        /// you can subsequently use the Add-XdDesktopToGroup command to add them.
        /// </summary>
        [LocCategory("OptionalParameters", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_Desktops", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_Desktops", typeof(NewDesktopGroup))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(XdVirtualDesktop), typeof(XdVirtualDesktop[]), typeof(List<XdVirtualDesktop>), typeof(Collection<XdVirtualDesktop>) })]
        [Browsable(true)]
        public object Desktops
        {
            get
            {
                return GetValue(DesktopsProperty);
            }
            set
            {
                SetValue(DesktopsProperty, value);
            }
        }
        /// <summary>
        /// Like Users, this holds a single desktop or a collection. Validation flattens it into
        /// desktopObjs, and AddParameters sends that list as an array.
        /// </summary>
        public static DependencyProperty DesktopsProperty = DependencyProperty.Register("Desktops", typeof(object), typeof(NewDesktopGroup));

        /// <summary>
        /// The type of assignment of the virtual machines that the desktop group manages. 
        /// </summary>
        [CTXPSParameterInfo("AssignmentBehavior", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("OptionalParameters", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_AssignmentBehavior", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_AssignmentBehavior", typeof(NewDesktopGroup))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string AssignmentBehavior
        {
            get
            {
                // Refills the shared drop-down list from this instance's behaviors list, which the
                // constructor loads with the three assignment-behavior resource strings.
                DropDownList.listEntries = new string[behaviors.Count];
                behaviors.CopyTo(DropDownList.listEntries, 0);
                return (string)GetValue(AssignmentBehaviorProperty);
            }
            set
            {
                // Null or empty input falls back to the pooled resource. A whitespace-only string
                // has length above zero, so it is stored as given; validation later trims it to
                // empty and skips the list check.
                if ((null != value) && (value.ToString().Length > 0))
                {
                    SetValue(AssignmentBehaviorProperty, value);
                }
                else
                {
                    SetValue(AssignmentBehaviorProperty, Properties.Resources.AssignmentBehavior_Pooled);
                }
            }
        }
        public static DependencyProperty AssignmentBehaviorProperty = DependencyProperty.Register("AssignmentBehavior", typeof(string), typeof(NewDesktopGroup));

        /// <summary>
        /// Icon for the group
        /// </summary>
        [LocCategory("OptionalParameters", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_Icon", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_Icon", typeof(NewDesktopGroup))]
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [OpenFileEditorConfiguration(typeof(Properties.Resources), "IconOpenFileDlgID", "IconOpenFileDlgFilterID")]
        [Browsable(true)]
        public string Icon
        {
            get
            {
                return (string)GetValue(IconProperty);
            }
            set
            {
                // The path is stored unchecked. Existence and the .ico extension are tested only
                // in ExtraParameterValidation.
                SetValue(IconProperty, value);
            }
        }
        public static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(string), typeof(NewDesktopGroup));

        /// <summary>
        /// A name specifying the address of Controller the session brokers through (for example "MyController"). 
        /// </summary>
        [CTXPSParameterInfo("AdminAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("OptionalParameters", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_AdminAddress", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_AdminAddress", typeof(NewDesktopGroup))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string AdminAddress
        {
            get
            {
                return (string)GetValue(AdminAddressProperty);
            }
            set
            {
                SetValue(AdminAddressProperty, value);
            }
        }
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(NewDesktopGroup));
        #endregion Optional

        /// <summary>
        /// Output parameter
        /// </summary>
        [Output]
        [ShowInWFSEditors]
        [BindTypes(new Type[] { typeof(XdDesktopGroup) })]
        [LocCategory("ReadOnly", typeof(NewDesktopGroup))]
        [LocDisplayName("PropName_NewDesktopGroup_Output", typeof(NewDesktopGroup))]
        [LocDescription("PropDesc_NewDesktopGroup_Output", typeof(NewDesktopGroup))]
        [ReadOnly(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override object Output
        {
            get
            {
                // Adds no logic. Output is re-declared so the attributes above, such as the
                // XdDesktopGroup bind type and read-only flag, apply to it.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
        #endregion Dependency Properties

        #region Constructors

        /// <summary>
        /// Creates the activity with its default property values.
        /// </summary>
        public NewDesktopGroup()
        {
            InitializeComponent();

            // Assigned through the Publish setter, not SetValue, so the default goes through the
            // same editor helper and boolean check as designer input.
            Publish = Properties.Resources.FALSE;
            behaviors.Clear();
            // This list serves two purposes: it feeds the drop-down in the AssignmentBehavior
            // getter, and it is the set of values ExtraParameterValidation accepts.
            behaviors.Add(Properties.Resources.AssignmentBehavior_Pooled);
            behaviors.Add(Properties.Resources.AssignmentBehavior_AssignOnFirstUse);
            behaviors.Add(Properties.Resources.AssignmentBehavior_PreAssigned);

            // Set after the list is filled. The pooled entry is also what the setter uses for null
            // or empty input.
            AssignmentBehavior = Properties.Resources.AssignmentBehavior_Pooled;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Additional validation specific to each activity
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // The checks run in a fixed order and the first failure throws, so fields filled by
            // later steps are not refreshed on that run. A GroupName of "   " trims to length 0
            // and fails here first.
            if ((GroupName == null) || (GroupName.Trim().Length == 0))
            {
                throw (new Exception(string.Format(Properties.Resources.ERR_Mandatory,
                        GlobalUtilities.GetPropertyDisplayName(this, "GroupName"))));
            }

            // After conversion, connObject is tested for null. This separates a connection of the
            // wrong type (ERR_InvalidType) from no connection at all (ERR_NoXenDesktopConnection).
            object connection = GetConnectionObject();
            if (connection != null)
            {
                GetAs<XdAdminConnection>(connection, ref connObject);

                if (connObject == null)
                {
                    throw (new Exception(string.Format(Properties.Resources.ERR_InvalidType,
                        GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection"))));
                }
            }
            else
            {
                throw (new Exception(Properties.Resources.ERR_NoXenDesktopConnection));
            }

            // A blank behavior skips the check. Any other value is trimmed first, so surrounding
            // spaces do not stop a match against the behaviors list.
            string behavior = AssignmentBehavior;
            if ((behavior != null) && (behavior.Trim().Length > 0))
            {
                behavior = behavior.Trim();
                if (!IsValidStringListEntry(behaviors, behavior))
                {
                    throw (new Exception(string.Format(Properties.Resources.ERR_InvalidDropDownList,
                     behavior, GlobalUtilities.GetPropertyDisplayName(this, "AssignmentBehavior"))));

                }
            }

            // A non-blank Publish value is trimmed and must pass the same boolean test the setter
            // applies.
            string bValue = Publish;
            if ((bValue != null) && (bValue.Trim().Length > 0))
            {
                bValue = bValue.Trim();
                if (!GlobalUtilities.IsValidBooleanValue(bValue))
                {
                    throw (new Exception(string.Format(Properties.Resources.ERR_InvalidBooleanType,
                        bValue, GlobalUtilities.GetPropertyDisplayName(this, "Publish"))));
                }
            }

            // A new list is created on each run. A conversion that yields null or no items, such
            // as an empty collection, is reported as a wrong type. Leaving Users unset is
            // accepted.
            if (Users != null)
            {
                userObjs = new List<XdUser>();
                GetAsList<XdUser>(Users, ref userObjs);
                if ((userObjs == null) || (userObjs.Count == 0))
                {
                    throw (new Exception(string.Format(Properties.Resources.ERR_InvalidType,
                        GlobalUtilities.GetPropertyDisplayName(this, "Users"))));
                }
            }

            // Desktops are handled like Users: an empty conversion result is rejected, and an
            // unset property is allowed.
            if (Desktops != null)
            {
                desktopObjs = new List<XdVirtualDesktop>();
                GetAsList<XdVirtualDesktop>(Desktops, ref desktopObjs);
                if ((desktopObjs == null) || (desktopObjs.Count == 0))
                {
                    throw (new Exception(string.Format(Properties.Resources.ERR_InvalidType,
                        GlobalUtilities.GetPropertyDisplayName(this, "Desktops"))));
                }
            }

            // A blank path skips all icon handling, and grpIcon keeps whatever it already held.
            string iconFile = Icon;
            if ((iconFile != null) && (iconFile.Trim().Length > 0))
            {
                iconFile = iconFile.Trim();
                // Existence is tested before the extension, so a missing file reports
                // ERR_IconFileDoesNotExist even when its extension is also wrong.
                if (!File.Exists(iconFile))
                {
                    throw (new Exception(string.Format(Properties.Resources.ERR_IconFileDoesNotExist, iconFile,
                                GlobalUtilities.GetPropertyDisplayName(this, "Icon"))));
                }

                // Accepts .ico case-insensitively, either at the very end of the path or just
                // before a closing double quote.
                if (!iconFile.EndsWith(".ico", StringComparison.InvariantCultureIgnoreCase) &&
                    !iconFile.EndsWith(".ico\"", StringComparison.InvariantCultureIgnoreCase))
                {
                    throw (new Exception(string.Format(Properties.Resources.ERR_IconFileMandatory,
                                    GlobalUtilities.GetPropertyDisplayName(this, "Icon"))));
                }
                // The file is loaded here, so AddParameters passes an Icon object rather than the
                // path string.
                grpIcon = new Icon(iconFile);
            }
        }

        /// <summary>
        /// Add parameters to cmd
        /// </summary>
        /// <param name="cmd"></param>
        protected override void AddParameters(Command cmd)
        {
            // Parameters from the base class are added first. Everything after comes from the
            // fields that ExtraParameterValidation filled.
            base.AddParameters(cmd);

            // Users and Desktops are added only when validation produced a list, and each is sent
            // as an array.
            if (userObjs != null)
            {
                AddGenericParameter(cmd, "Users", userObjs.ToArray());
            }

            if (desktopObjs != null)
            {
                AddGenericParameter(cmd, "Desktops", desktopObjs.ToArray());
            }

            // These three are passed without a null check here. AddGenericParameter decides what
            // happens with a null value.
            AddGenericParameter(cmd, "HostingSettings", hostSettings);
            AddGenericParameter(cmd, "Icon", grpIcon);
            AddGenericParameter(cmd, "AdminConnection", connObject);
        }

        #endregion Methods
    }
}
