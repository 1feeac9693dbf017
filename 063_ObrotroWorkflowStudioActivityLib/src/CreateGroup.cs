/*
 * Defines a workflow activity that creates an Active Directory group in the container named by
 * TargetOU and hands the new entry back through OutputGroup. Its inputs are stored as workflow
 * dependency properties. Until SAMName is edited on its own, setting GroupName also fills SAMName;
 * the two private flags track this. Execute trims the inputs, repeats the mandatory-value and
 * 64-character checks, and rejects a name already in use before it adds and commits the child
 * entry with its samAccountName and groupType. Every failure inside Execute is rethrown as a plain
 * Exception that carries a formatted message.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.DirectoryServices;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// CreateGroupValidator checks this activity at design time; Execute repeats the mandatory and
    /// length checks at run time, because bound values are only known then.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [Obrotro.WorkflowStudio.Common.ActivityReferenceAssembliesAttribute(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesignerAttribute(ImageResourceName = "Resources.CreateGroup32.png", AssemblyType = typeof(CreateGroup))]
    [ToolboxBitmap(typeof(CreateGroup), "Resources.CreateGroup16.png")]
    [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("ActivityName_CreateGroup", typeof(CreateGroup))]
    [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("ActivityDesc_CreateGroup", typeof(CreateGroup))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePathAttribute("ActivityTreePath_ActiveDirectory", typeof(CreateGroup))]

    [ActivityValidator(typeof(CreateGroupValidator))]
    public class CreateGroup : ActivityBase
    {
        #region Private members
        // Becomes true once SAMName is set from outside the GroupName setter; from then on
        // GroupName no longer overwrites SAMName. No shown code sets it back to true-to-false
        // except the constructor.
        private bool samChanged;
        // Set only while the GroupName setter writes SAMName, so the SAMName setter can tell that
        // copy apart from a real edit.
        private bool ignoreChange;
        // Holds the text used to name the group in the failure message: the trimmed group name at
        // first, then the new entry's path once it is committed.
        private string logObject = "";
        // Set from TargetOU each time a non-null container path is assigned.
        private string _domainDNS = "";
        #endregion

        #region Constructors
        // Defaults go through the public setters, so GroupType starts as the Security name and
        // GroupScope as the Global name, both stored as strings.
        public CreateGroup()
        {
            InitializeComponent();

            // Initialize output properties
            OutputGroup = null;

            // Initialize input properties to default values
            GroupType = Enum.GetName(typeof(GroupTypeType), GroupTypeType.Security);
            GroupScope = Enum.GetName(typeof(GroupScopeType), GroupScopeType.Global);
            samChanged = false;
        }
        #endregion

        #region Getters/Setters
        string domainDNS
        {
            get { return _domainDNS; }
            set { _domainDNS = value; }
        }
        [LocCategoryAttribute("Parameters", typeof(CreateGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayNameAttribute("PropName_GroupName", typeof(CreateGroup))]
        [LocDescriptionAttribute("PropDesc_GroupName", typeof(CreateGroup))]
        public string GroupName
        {
            get
            {
                return ((string)(base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup.GroupNameProperty)));
            }
            // Example: a 70-character name copies its first 64 characters into SAMName, while a
            // 70-character name that contains a binding string is copied whole.
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup.GroupNameProperty, value);

                // Keep the pre-Windows 2000 name in step with the group name until it is edited on its own.
                if (value != null && samChanged == false)
                {
                    // This must be reset after the copy. Otherwise a later edit of SAMName would
                    // never set samChanged, and GroupName would keep overwriting it.
                    this.ignoreChange = true;
                    // We only want to break 64 characters out of the given name.
                    int count = 64;
                    if ((value.Length < 64) ||
                        GlobalUtilities.StringContainsBindingString(value))
                    {
                        count = value.Length;
                    }
                    SAMName = (value.Substring(0, count)); // breaking off up to 64 characters
                    this.ignoreChange = false;
                }
            }
        }
                
        [LocCategoryAttribute("Category_Parameters_GeneratedNames", typeof(CreateGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayNameAttribute("PropName_GroupNamepre_Windows2000", typeof(CreateGroup))]
        [LocDescriptionAttribute("PropDesc_GroupNamepre_Windows2000", typeof(CreateGroup))]
        public string SAMName
        {
            get
            {
                return ((string)(base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup.SAMNameProperty)));
            }
            // A null value is stored but does not count as an edit, so GroupName can still fill
            // SAMName afterwards.
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup.SAMNameProperty, value);

                // Only a change that did not come from the group name setter marks the name as edited.
                if (!this.ignoreChange && value != null)
                {
                    this.samChanged = true;
                }
            }
        }

        [LocCategoryAttribute("Parameters", typeof(CreateGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DSOUPicker), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayNameAttribute("PropName_TargetADContainer", typeof(CreateGroup))]
        [LocDescriptionAttribute("PropDesc_TargetADContainer_CreateGroup", typeof(CreateGroup))]
        public string TargetOU
        {
            get
            {
                return ((string)(base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup.TargetOUProperty)));
            }
            // A null value is ignored, and the property keeps its previous path and cached domain.
            set
            {
                if(value != null)
                {
                    base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup.TargetOUProperty, value);

                    // Cache the domain value.  It is used by the SAMName verification and depends on the containerPath
                    domainDNS = ADHelper.GetDomainDNSFromPath(value);
                }
            }
        }

        [LocCategoryAttribute("Parameters", typeof(CreateGroup))]
        [Browsable(true)]
        [LocDisplayNameAttribute("PropName_GroupType", typeof(CreateGroup))]
        [LocDescriptionAttribute("PropDesc_GroupType", typeof(CreateGroup))]
        [BindTypes(new Type[] { typeof(GroupTypeType), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string), "GroupType_Security", typeof(CreateGroup))]
        public object GroupType
        {
            // Reading this property also sets the static entry list shared by the DropDownList
            // editor. Whichever of GroupType or GroupScope was read last decides what the list
            // offers.
            get
            {
                DropDownList.listEntries = System.Enum.GetNames(typeof(GroupTypeType));
                return base.GetValue(CreateGroup.GroupTypeProperty);
            }
            // The value may be the enum or its name as a string. Null, or anything whose text is
            // empty, falls back to the name of Security.
            set
            {
                if ((value != null) && (value.ToString().Length > 0))
                {
                    base.SetValue(CreateGroup.GroupTypeProperty, value);
                }
                else
                {
                    base.SetValue(CreateGroup.GroupTypeProperty, Enum.GetName(typeof(GroupTypeType), GroupTypeType.Security));
                }
            }
        }

        [LocCategoryAttribute("Parameters", typeof(CreateGroup))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(GroupScopeType), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string), "GroupScope_Global", typeof(CreateGroup))]
        [LocDisplayNameAttribute("PropName_GroupScope", typeof(CreateGroup))]
        [LocDescriptionAttribute("PropDesc_GroupScope", typeof(CreateGroup))]
        public object GroupScope
        {
            get
            {
                DropDownList.listEntries = System.Enum.GetNames(typeof(GroupScopeType));
                return base.GetValue(CreateGroup.GroupScopeProperty);
            }
            // Same rule as GroupType, except that the fallback is the name of Global.
            set
            {
                if ((value != null) && (value.ToString().Length > 0))
                {
                    base.SetValue(CreateGroup.GroupScopeProperty, value);
                }
                else
                {
                    base.SetValue(CreateGroup.GroupScopeProperty, Enum.GetName(typeof(GroupScopeType), GroupScopeType.Global));
                }
            }
        }

        // Read-only in the property grid. It stays null from construction until Execute creates
        // the group.
        [LocCategoryAttribute("Category_ReadOnlyOutput", typeof(CreateGroup))]
        [Browsable(true)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Output]
        [ShowInWFSEditors]
        [LocDisplayNameAttribute("PropName_OutputGroup", typeof(CreateGroup))]
        [LocDescriptionAttribute("PropDesc_OutputGroup", typeof(CreateGroup))]
        public DirectoryObject OutputGroup
        {
            get
            {
                return ((DirectoryObject)(base.GetValue(CreateGroup.OutputGroupProperty)));
            }
            set
            {
                base.SetValue(CreateGroup.OutputGroupProperty, value);
            }
        }
        #endregion

        #region Execution
        // Runs synchronously. It validates the inputs, checks the directory for duplicates,
        // creates and commits the group, then sets OutputGroup and returns Closed. The first check
        // that fails ends the run with an exception.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                // Values that contain any non-space text are trimmed before the checks below.
                string containerPath = TargetOU;
                if (containerPath != null && containerPath.Trim().Length > 0)
                {
                    containerPath = containerPath.Trim();
                }
                string groupName = GroupName;
                if (groupName != null && groupName.Trim().Length > 0)
                {
                    groupName = groupName.Trim();
                }
                string samName = SAMName;
                if (samName != null && samName.Trim().Length > 0)
                {
                    samName = samName.Trim();
                }

                DirectoryEntry newGroup = null;
                // Set before any check, so a failure message names the group even before it has a
                // path.
                logObject = groupName;

                if (containerPath == null || containerPath.Length == 0)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_MandatoryPropertyMissing,
                        Resources.PropName_TargetADContainer));
                }
                if (groupName == null || groupName.Length == 0)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_MandatoryPropertyMissing,
                        Resources.PropName_GroupName));
                }
                if (samName == null || samName.Length == 0)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_MandatoryPropertyMissing,
                        Resources.PropName_GroupNamepre_Windows2000));
                }
                // The validator skips length checks for bound values, so the 64-character limit is
                // enforced here once the values are known.
                if (groupName.Length > 64)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_PropertyExceedsMaxLength,
                        Resources.PropName_GroupName, 64));
                }
                if (samName.Length > 64)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_PropertyExceedsMaxLength,
                        Resources.PropName_GroupNamepre_Windows2000, 64));
                }

                // Build the distinguished name the new group would get, to look for duplicates
                string domain = ADHelper.GetDomainDNSFromPath(containerPath);
                string domainPath = ADHelper.BuildLDAPPathFromDomainDNS(domain);
                // Removes as many leading characters as the LDAP path prefix has. If a slash
                // remains, everything up to and including the first slash is dropped, so only the
                // text after it joins the name being built.
                string containerName = containerPath.Substring(EnglishOnly.LDAP_PathPrefix.Length);
                // The name is the prefix, the group name and a comma, followed by the container's
                // own name, which is the form the new entry's distinguished name would take.
                string distinguishedName = EnglishOnly.LDAP_ConnonicalNamePrefix + groupName + EnglishOnly.Comma;
                if (containerName.IndexOf(EnglishOnly.ForwardSlash) != -1)
                {
                    distinguishedName += containerName.Substring(containerName.IndexOf(EnglishOnly.ForwardSlash) + 1);
                }
                else
                {
                    distinguishedName += containerName;
                }

                // Both lookups search the whole domain built from the container path. A
                // samAccountName already used anywhere in that domain fails, even if it is in
                // another container.
                if (ADHelper.IsGroupNameADuplicate(domainPath, EnglishOnly.Property_distinguishedName, distinguishedName))
                {
                    throw new ArgumentException(string.Format(Resources.ERR_FailedCreateGroupInUse, groupName, containerPath));
                }
                if (ADHelper.IsObjectNameADuplicate(domainPath, EnglishOnly.Property_samAccountName, samName))
                {
                    throw new ArgumentException(string.Format(Resources.ERR_FailedCreateGroup_2000InUse, samName, domain));
                }

                DirectoryEntry container = new DirectoryEntry(containerPath);
                if (container != null)
                {
                    // groupName is at most 64 characters by this point, so the substring always
                    // takes the whole name.
                    int nameLength = 64;
                    if (groupName.Length < 64)
                    {
                        nameLength = groupName.Length;
                    }
                    newGroup = container.Children.Add(EnglishOnly.LDAP_ConnonicalNamePrefix + groupName.Substring(0, nameLength), "group");
                    if (newGroup != null)
                    {
                        int samLength = 64;
                        if (samName.Length < 64)
                        {
                            samLength = samName.Length;
                        }
                        newGroup.Properties[EnglishOnly.Property_samAccountName].Add(samName.Substring(0, samLength));

                        // Scope flags: domain local 4, universal 8, global 2; security groups add the high bit
                        int groupTypeValue = 0;
                        // Enum.Parse takes the stored enum value or its name through ToString.
                        // Text that matches no member throws, and the catch below wraps that
                        // error.
                        GroupScopeType scope = (GroupScopeType)Enum.Parse(typeof(GroupScopeType), GroupScope.ToString());
                        if (scope == GroupScopeType.DomainLocal)
                        {
                            groupTypeValue = 4;
                        }
                        else if (scope == GroupScopeType.Universal)
                        {
                            groupTypeValue = 8;
                        }
                        else
                        {
                            groupTypeValue = 2;
                        }
                        if ((GroupTypeType)Enum.Parse(typeof(GroupTypeType), GroupType.ToString()) == GroupTypeType.Security)
                        {
                            // This sets the top bit. For example, a Global security group stores 2
                            // | int.MinValue = -2147483646, while a Global distribution group
                            // stores 2.
                            groupTypeValue |= int.MinValue;
                        }
                        newGroup.Properties[EnglishOnly.Property_groupType].Value = groupTypeValue;
                        // The new entry is committed before the container, and logObject switches
                        // to its path.
                        newGroup.CommitChanges();
                        logObject = newGroup.Path;
                    }
                    container.CommitChanges();
                }
                else
                {
                    throw new ArgumentException(string.Format(Resources.ERR_ConnectToOU, containerPath,
                        Resources.PropName_TargetADContainer));
                }

                // Reached only if Children.Add returned null; the message then uses the group name
                // held in logObject.
                if (newGroup == null)
                {
                    throw new Exception(string.Format(Resources.ERR_FailedCreateGroup, logObject));
                }

                // Wraps the created entry so later activities can bind to it through OutputGroup.
                OutputGroup = new DirectoryObject(newGroup);
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception. Its message holds the original message and, when
                // present, the inner exception's full text on a new line.
                string message = string.Format(Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    message += string.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(message);
            }

            return ActivityExecutionStatus.Closed;
        }
        #endregion

        #region Designer
        // Sets the activity's default name in the workflow.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "createGroup";
        }
        #endregion

        #region Dependency Properties
        // The values live in the workflow property system and are read through GetValue/SetValue,
        // so bindings set in the designer apply. GroupType and GroupScope are registered as Object
        // so they can hold either an enum value or a string.
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup));

        public static readonly DependencyProperty SAMNameProperty = DependencyProperty.Register("SAMName", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup));

        public static readonly DependencyProperty TargetOUProperty = DependencyProperty.Register("TargetOU", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup));

        public static DependencyProperty GroupTypeProperty = System.Workflow.ComponentModel.DependencyProperty.Register("GroupType", typeof(System.Object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup));

        public static DependencyProperty GroupScopeProperty = System.Workflow.ComponentModel.DependencyProperty.Register("GroupScope", typeof(System.Object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup));

        public static DependencyProperty OutputGroupProperty = DependencyProperty.Register("OutputGroup", typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.DirectoryObject), typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.CreateGroup));
        #endregion
    }
}
