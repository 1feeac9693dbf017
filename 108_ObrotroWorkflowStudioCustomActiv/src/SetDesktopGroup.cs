/*
 * Defines a workflow activity that runs the Set-XdDesktopGroup cmdlet to change existing delivery
 * groups. Values set in the designer live in dependency properties. The EnableGroup and
 * AssignmentBehavior getters also load the shared drop-down list with their allowed values. At run
 * time ExtraParameterValidation turns the bound DesktopGroup input into groupObjs and the
 * connection into connObject, parses the optional settings and writes the supplied ones onto each
 * group object. AddParameters then passes those same two fields to the command, so it relies on
 * ExtraParameterValidation having filled them; SetDesktopGroupValidator checks the bindings at
 * design time.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    using System;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Management.Automation.Runspaces;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using Obrotro.PS.Commands;
    using Obrotro.WorkflowStudio.Common;
    using System.Drawing;
    using System.IO;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// The attribute set ties the activity to the Set-XdDesktopGroup cmdlet, gives it its toolbox
    /// place, icons and designer, and attaches SetDesktopGroupValidator for the design-time checks.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(SetDesktopGroup))]
    [ActivityReferenceAssemblies(new string[] { "XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4" })]
    [CTXPSCmdletInfo("Set-XdDesktopGroup", "XDCommands")]
    [LocDisplayName("ActivityName_SetDesktopGroup", typeof(SetDesktopGroup))]
    [LocDescription("ActivityDesc_SetDesktopGroup", typeof(SetDesktopGroup))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(
        ImageResourceName = "Resources.000_SetDeskTopGroup_h32bit_32.png",
        AssemblyType = typeof(SetDesktopGroup))]
    [ToolboxBitmap(typeof(SetDesktopGroup), "Resources.000_SetDeskTopGroup_h32bit_16.png")]
    [ActivityValidator(typeof(SetDesktopGroupValidator))]
    public class SetDesktopGroup : XenDesktopActivityBase
    {
        /// <summary>
        /// The attribute AdminAddressProperty contains the address
        /// of the XenDesktop machine to which the PowerShell commands will connect.
        /// </summary>
        [CTXPSParameterInfo("AdminAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_SetDesktopGroup_AdminAddress", typeof(SetDesktopGroup)),
        LocDescription("PropDesc_SetDesktopGroup_AdminAddress", typeof(SetDesktopGroup)),
        LocCategory("OptionalParameters", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String AdminAddress
        {
            get
            {
                return ((String)(base.GetValue(SetDesktopGroup.AdminAddressProperty)));
            }
            set
            {
                base.SetValue(SetDesktopGroup.AdminAddressProperty, value);
            }
        }

        // Holds the connection that ExtraParameterValidation resolves from GetConnectionObject. It
        // stays null until that method runs and is handed to the command as AdminConnection.
        private XdAdminConnection connObject = null;

        /// <summary>
        /// The attribute EnableGroupProperty contains a boolean value which specifies whether the group is enabled.
        /// </summary>
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_SetDesktopGroup_EnableGroup", typeof(SetDesktopGroup)),
        LocDescription("PropDesc_SetDesktopGroup_EnableGroup", typeof(SetDesktopGroup)),
        LocCategory("OptionalParameters", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object EnableGroup
        {
            get
            {
                // Copies the boolean choices into a fresh array and assigns it to
                // DropDownList.listEntries, which is reached through the type name and so is
                // shared by every drop-down. Each getter overwrites it so that the editor shows
                // this property's values, which means every read of the property has this side
                // effect.
                string[] items = new string[(GlobalUtilities.BoolValues).GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(items, 0);
                DropDownList.listEntries = items;

                return (base.GetValue(SetDesktopGroup.EnableGroupProperty));
            }
            set
            {
                // Non-null values go through EditorHelper together with the value currently
                // stored, and its return value is what gets stored; both out strings are
                // discarded. Null clears the property, which ExtraParameterValidation treats as
                // not supplied.
                if (value != null)
                {
                    DependencyProperty propToBeSet = SetDesktopGroup.EnableGroupProperty;
                    string valWithPrefix = null;
                    string extendedText = null;
                    Object obj = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(propToBeSet), this, propToBeSet, out valWithPrefix, out extendedText);
                    base.SetValue(propToBeSet, obj);
                }
                else
                    base.SetValue(SetDesktopGroup.EnableGroupProperty, null);
            }
        }

        /// <summary>
        /// The attribute GroupNameProperty contains the display name
        /// of the delivery group.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_SetDesktopGroup_GroupName", typeof(SetDesktopGroup)),
        LocDescription("PropDesc_SetDesktopGroup_GroupName", typeof(SetDesktopGroup)),
        LocCategory("OptionalParameters", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String GroupName
        {
            get
            {
                return ((String)(base.GetValue(SetDesktopGroup.GroupNameProperty)));
            }
            set
            {
                base.SetValue(SetDesktopGroup.GroupNameProperty, value);
            }
        }

        /// <summary>
        /// The attribute DescriptionProperty contains an arbitrary description
        /// of the group.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_SetDesktopGroup_GroupDescription", typeof(SetDesktopGroup)),
        LocDescription("PropDesc_SetDesktopGroup_GroupDescription", typeof(SetDesktopGroup)),
        LocCategory("OptionalParameters", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String GroupDescription
        {
            get
            {
                return ((String)(base.GetValue(SetDesktopGroup.GroupDescriptionProperty)));
            }
            set
            {
                base.SetValue(SetDesktopGroup.GroupDescriptionProperty, value);
            }
        }

        /// <summary>
        /// The attribute AssignmentBehaviorProperty specifies the assignment behavior of the group
        /// (Pooled, AssignOnFirstUse or PreAssigned).
        /// </summary>
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_SetDesktopGroup_AssignmentBehavior", typeof(SetDesktopGroup)),
        LocDescription("PropDesc_SetDesktopGroup_AssignmentBehavior", typeof(SetDesktopGroup)),
        LocCategory("OptionalParameters", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String AssignmentBehavior
        {
            get
            {
                // Loads the three names from behaviors into the shared drop-down list before
                // returning the stored text, in the same way as EnableGroup.
                String[] items = new String[behaviors.Count];
                behaviors.CopyTo(items, 0);
                DropDownList.listEntries = items;

                return ((String)(base.GetValue(SetDesktopGroup.AssignmentBehaviorProperty)));
            }
            set
            {
                base.SetValue(SetDesktopGroup.AssignmentBehaviorProperty, value);
            }
        }

        /// <summary>
        /// The attribute IconProperty contains the path to
        /// an icon file with the delivery group's display icon.
        /// </summary>
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        [OpenFileEditorConfiguration(
            typeof(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources),
            "IconOpenFileDlgID", "IconOpenFileDlgFilterID")]
        [LocDisplayName("PropName_SetDesktopGroup_Icon", typeof(SetDesktopGroup)),
        LocDescription("PropDesc_SetDesktopGroup_Icon", typeof(SetDesktopGroup)),
        LocCategory("OptionalParameters", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Icon
        {
            get
            {
                return ((String)(base.GetValue(SetDesktopGroup.IconProperty)));
            }
            set
            {
                base.SetValue(SetDesktopGroup.IconProperty, value);
            }
        }

        /// <summary>
        /// AssignmentBehaviors
        /// </summary>
        private List<string> behaviors = new List<string>();

        /// <summary>
        /// The list to store relevant desktop groups.
        /// </summary>
        private List<XdDesktopGroup> groupObjs = new List<XdDesktopGroup>();

        /// <summary>
        /// SetDesktopGroup c'tor.
        /// </summary>
        public SetDesktopGroup()
        {
            InitializeComponent();
            behaviors.Clear();
            // These strings must stay identical to the ones compared in ExtraParameterValidation,
            // or an accepted entry would map to no XdAssignmentBehavior.
            behaviors.Add("Pooled");
            behaviors.Add("AssignOnFirstUse");
            behaviors.Add("PreAssigned");
            // Goes through the EnableGroup setter, so a new activity enables the groups by default
            // unless the user clears or changes the value.
            EnableGroup = Properties.Resources.PropValue_True;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "setDesktopGroup";
        }

        /// <summary>
        /// Extra parameter validation before executing PowerShell command.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // DesktopGroup is mandatory at run time. Null throws the mandatory-parameter error,
            // and a value that GetAsList cannot turn into at least one XdDesktopGroup throws the
            // invalid-type error.
            if (DesktopGroup != null)
            {
                GetAsList<XdDesktopGroup>(DesktopGroup, ref groupObjs);
                if ((groupObjs == null) || (groupObjs != null && groupObjs.Count == 0))
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_InvalidType,
                        GlobalUtilities.GetPropertyDisplayName(this, "DesktopGroup")));
                }
            }
            else
            {
                throw new Exception(String.Format(Properties.Resources.ERR_MandatoryParameterNotProvided,
                    GlobalUtilities.GetPropertyDisplayName(this, "DesktopGroup")));
            }

            // Get Input Data    
            Object connectionInfoObj = GetConnectionObject();

            // A missing connection and a connection of the wrong type raise different errors. On
            // success connObject holds the XdAdminConnection that AddParameters sends.
            if (connectionInfoObj != null)
            {
                GetAs<XdAdminConnection>(connectionInfoObj, ref connObject);
                if (connObject == null)
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_InvalidType,
                      GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
                }
            }
            else
            {
                throw new Exception(Properties.Resources.ERR_NoXenDesktopConnection);
            }

            // Each local stays null unless its property supplies a value, and null means that
            // setting of the groups is left unchanged.
            string groupName = GroupName;
            string groupDescription = GroupDescription;
            XdAssignmentBehavior? assignmentBehavior = null;
            bool? enableGroup = null;
            XdGroupHostingSettings peerSettings = null;
            Icon icon = null;

            string s = AssignmentBehavior;
            // Blank or whitespace-only text leaves assignmentBehavior null. Otherwise the trimmed
            // text must be in behaviors and is then mapped with a case-sensitive String.Compare;
            // for example " Pooled " trims to "Pooled" and becomes XdAssignmentBehavior.Pooled.
            if (s != null && s.Trim().Length > 0)
            {
                s = s.Trim();
                // Checking against the same behaviors list that feeds the drop-down keeps the
                // accepted values and the offered values identical.
                if (!IsValidStringListEntry(behaviors, s))
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_InvalidDropDownList, s,
                        GlobalUtilities.GetPropertyDisplayName(this, "AssignmentBehavior")));
                }
                if (String.Compare(s, "Pooled") == 0)
                    assignmentBehavior = XdAssignmentBehavior.Pooled;
                else if (String.Compare(s, "AssignOnFirstUse") == 0)
                    assignmentBehavior = XdAssignmentBehavior.AssignOnFirstUse;
                else if (String.Compare(s, "PreAssigned") == 0)
                    assignmentBehavior = XdAssignmentBehavior.PreAssigned;
            }

            // A null EnableGroup becomes an empty string and is skipped. Otherwise its ToString
            // text is trimmed, must be a valid boolean for GlobalUtilities and is converted by
            // GetBooleanValue; invalid text throws with the offending value.
            s = EnableGroup == null ? "" : EnableGroup.ToString();
            if (s != null && s.Trim().Length > 0)
            {
                s = s.Trim();
                if (!GlobalUtilities.IsValidBooleanValue(s))
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_InvalidBooleanType, s,
                        GlobalUtilities.GetPropertyDisplayName(this, "EnableGroup")));
                }
                enableGroup = GlobalUtilities.GetBooleanValue(s);
            }

            // The trimmed path must name an existing file according to File.Exists. It is then
            // loaded as a System.Drawing.Icon, whose constructor throws if the file cannot be read
            // as an icon.
            s = Icon;
            if (s != null && s.Trim().Length > 0)
            {
                s = s.Trim();
                if (!File.Exists(s))
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_IconFileDoesNotExist, s,
                        GlobalUtilities.GetPropertyDisplayName(this, "Icon")));
                }
                icon = new Icon(s);
            }

            // Group objects are only touched when at least one setting was supplied, and inside
            // the loop each setting is applied on its own, so any setting that was not supplied
            // keeps the group's current value. Name and description are not trimmed: a
            // whitespace-only value counts as supplied, while an empty string cannot clear them.
            // For example, GroupName "Sales" with everything else blank changes only Name on each
            // group.
            if (groupName != null && groupName.Length > 0 ||
                groupDescription != null && groupDescription.Length > 0 ||
                assignmentBehavior != null ||
                peerSettings != null ||
                icon != null ||
                enableGroup != null)
            {
                // Each group is changed in memory, and these edited objects are what AddParameters
                // passes to the cmdlet as Group.
                foreach (XdDesktopGroup desktopGroup in groupObjs)
                {
                    if (groupName != null && groupName.Length > 0)
                    {
                        desktopGroup.Name = groupName;
                    }
                    if (groupDescription != null && groupDescription.Length > 0)
                    {
                        desktopGroup.Description = groupDescription;
                    }
                    if (assignmentBehavior != null)
                    {
                        desktopGroup.AssignmentBehavior = (XdAssignmentBehavior)assignmentBehavior;
                    }
                    if (enableGroup != null)
                    {
                        desktopGroup.Enabled = (bool)enableGroup;
                    }
                    if (peerSettings != null)
                    {
                        desktopGroup.HostingSettings = peerSettings;
                    }
                    if (icon != null)
                    {
                        desktopGroup.Icon = icon;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the desktop groups and the admin connection
        /// to the command at runtime.
        /// </summary>
        /// <param name="cmd">Command to which the parameters will be added.</param>
        protected override void AddParameters(Command cmd)
        {
            // Base parameters go in first. The groups edited by ExtraParameterValidation are then
            // added as an XdDesktopGroup array under Group, and connObject under AdminConnection;
            // if ExtraParameterValidation has not run, the array is empty and the connection is
            // null.
            base.AddParameters(cmd);

            // Add Parameter
            this.AddGenericParameter(cmd, "Group", groupObjs.ToArray());
            this.AddGenericParameter(cmd, "AdminConnection", this.connObject);
        }

        #region DependencyProperties

        // Each property stores its value through one of these registrations, and the validator
        // checks bindings against the same static fields.
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress",
            typeof(System.String), typeof(SetDesktopGroup));

        // Properties and corresponding DependencyProperties to be set
        public static DependencyProperty EnableGroupProperty = DependencyProperty.Register("EnableGroup",
            typeof(System.Object), typeof(SetDesktopGroup));

        public static DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName",
            typeof(String), typeof(SetDesktopGroup));

        public static DependencyProperty GroupDescriptionProperty = DependencyProperty.Register("GroupDescription",
            typeof(String), typeof(SetDesktopGroup));

        public static DependencyProperty AssignmentBehaviorProperty = DependencyProperty.Register("AssignmentBehavior",
            typeof(String), typeof(SetDesktopGroup));

        public static DependencyProperty IconProperty = DependencyProperty.Register("Icon",
            typeof(String), typeof(SetDesktopGroup));

        #endregion

        // DesktopGroup is the mandatory input. BindTypes accepts a single group or an array, List
        // or Collection of groups, which ExtraParameterValidation flattens into groupObjs with
        // GetAsList.
        [LocCategory("Parameters", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] {
            typeof(XdDesktopGroup), typeof(XdDesktopGroup[]),
            typeof(List<XdDesktopGroup>), typeof(Collection<XdDesktopGroup>)})]
        [LocDisplayName("PropName_SetDesktopGroup_Input", typeof(SetDesktopGroup)),
        LocDescription("PropDesc_SetDesktopGroup_Input", typeof(SetDesktopGroup))]
        public Object DesktopGroup
        {
            get
            {
                return base.GetValue(SetDesktopGroup.DesktopGroupProperty);
            }
            set
            {
                base.SetValue(SetDesktopGroup.DesktopGroupProperty, value);
            }
        }

        public static DependencyProperty DesktopGroupProperty =
            DependencyProperty.Register("DesktopGroup",
            typeof(Object), typeof(SetDesktopGroup));

        /// <summary>
        /// Make Input Property to be invisible in WST UI
        /// </summary>
        [Browsable(false)]
        public override object Input
        {
            // The getter returns null whatever was set, while the setter still forwards to the
            // base; Browsable(false) keeps the property out of the property grid.
            get
            {
                return null;
            }
            set
            {
                base.Input = value;
            }
        }

        // Output passes straight through to the base. The attributes show it read-only in the
        // designer and allow binding it as a single XdDesktopGroup or a Collection of them.
        [LocCategory("ReadOnly", typeof(SetDesktopGroup))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] {typeof(XdDesktopGroup), typeof(Collection<XdDesktopGroup>)})]
        [LocDisplayName("PropName_SetDesktopGroup_Output", typeof(SetDesktopGroup))]
        [ReadOnly(true)]
        [ShowInWFSEditors()]
        [LocDescription("PropDesc_SetDesktopGroup_Output", typeof(SetDesktopGroup))]
        [Output()]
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
    }
}
