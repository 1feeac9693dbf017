/*
 * Adds one Active Directory object (a user, computer or group) as a member of a group. Each side
 * can be given in one of three ways: a bound input object, an LDAP path, or a name plus a DNS
 * domain that is searched for. Execute reads and trims the inputs and checks that each side has
 * enough information. It then resolves the member before the group, appends the member's
 * distinguishedName to the group's member attribute and commits the change. Finally it records
 * tracking data and fills the two outputs. Any exception raised along the way is rethrown as a
 * single Exception with a formatted message.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.DirectoryServices;
using System.Diagnostics;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// These attributes attach the shared designer, the 32- and 16-pixel icons, the localized name
    /// and description, the activity's place in the activity tree, a reference to the
    /// System.DirectoryServices assembly, and AddADObjectToGroupValidator for workflow validation.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner)), BaseActivityDesigner(ImageResourceName = @"Resources.AddObjectToGroup32.png", AssemblyType = typeof(AddADObjectToGroup))]
    [ToolboxBitmap(typeof(AddADObjectToGroup), @"Resources.AddObjectToGroup16.png")]
    [LocDisplayName("ActivityName_AddADObjecttoGroup", typeof(AddADObjectToGroup))]
    [LocDescription("ActivityDesc_AddADObjecttoGroup", typeof(AddADObjectToGroup))]
    [ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(AddADObjectToGroup))]
    [ActivityReferenceAssemblies(@"System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ActivityValidator(typeof(AddADObjectToGroupValidator))]
    public class AddADObjectToGroup : ActivityBase
    {
        #region Properties

        #region Primary_and_Secondary
        // Primary
        public static readonly DependencyProperty ObjectPathProperty = DependencyProperty.Register("ObjectPath", typeof(string), typeof(AddADObjectToGroup));
        /// <summary>
        /// The six string inputs are stored as dependency properties, so their values live on the
        /// activity instance rather than in fields. Execute reads each one once, through the
        /// wrapper properties below.
        /// </summary>
        public static readonly DependencyProperty ObjectNameProperty = DependencyProperty.Register("ObjectName", typeof(string), typeof(AddADObjectToGroup));
        public static readonly DependencyProperty ObjectDomainProperty = DependencyProperty.Register("ObjectDomain", typeof(string), typeof(AddADObjectToGroup));
        public static readonly DependencyProperty GroupPathProperty = DependencyProperty.Register("GroupPath", typeof(string), typeof(AddADObjectToGroup));
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(AddADObjectToGroup));
        public static readonly DependencyProperty GroupDomainProperty = DependencyProperty.Register("GroupDomain", typeof(string), typeof(AddADObjectToGroup));

        // Secondary
        public static DependencyProperty InputObjectProperty = DependencyProperty.Register("InputObject", typeof(object), typeof(AddADObjectToGroup));
        /// <summary>
        /// Both inputs are typed as object so a binding can supply different types. Execute
        /// converts them with GetAs: the member may be a DirectoryObject or a ComputerObject, but
        /// the group must be a DirectoryObject.
        /// </summary>
        public static DependencyProperty InputGroupProperty = DependencyProperty.Register("InputGroup", typeof(object), typeof(AddADObjectToGroup));
        /// <summary>
        /// Execute assigns the outputs only after the group change has been committed and tracked,
        /// so they stay null when a run fails.
        /// </summary>
        public static DependencyProperty OutputObjectProperty = DependencyProperty.Register("OutputObject", typeof(DirectoryObject), typeof(AddADObjectToGroup));
        public static DependencyProperty OutputGroupProperty = DependencyProperty.Register("OutputGroup", typeof(DirectoryObject), typeof(AddADObjectToGroup));
        #endregion


        /// <summary>
        /// Kept in a plain field rather than a dependency property, with User as the default. It
        /// matters only when the member is found by name and domain, where it picks the LDAP search
        /// filter.
        /// </summary>
        private ADObjectType _ObjectType = ADObjectType.User;
        [Browsable(true),
        LocDefaultValue(typeof(string), "ADObjectType_User", typeof(AddADObjectToGroup)),
        LocCategory("Category_Parameters_FindObjectByName", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_ObjectType", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_ObjectType", typeof(AddADObjectToGroup))]
        public ADObjectType ObjectType
        {
            get
            {
                return _ObjectType;
            }
            set
            {
                _ObjectType = value;
            }
        }

        /// <summary>
        /// The member's LDAP path is used only when no InputObject was resolved. When it is
        /// non-blank, it wins over ObjectName and ObjectDomain and no directory search is made.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindObjectByPath", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_ObjectPath", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_ObjectPath", typeof(AddADObjectToGroup)),
        Editor(typeof(DSObjectPathPicker), typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ObjectPath
        {
            get
            {
                return (string)(base.GetValue(AddADObjectToGroup.ObjectPathProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.ObjectPathProperty, value);
            }
        }

        /// <summary>
        /// Used only together with ObjectDomain, and only when neither InputObject nor ObjectPath
        /// is supplied. Execute rejects a run where just one of the two is given.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindObjectByName", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_ObjectName", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_ObjectName", typeof(AddADObjectToGroup)),
        Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ObjectName
        {
            get
            {
                return (string)(base.GetValue(AddADObjectToGroup.ObjectNameProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.ObjectNameProperty, value);
            }
        }

        /// <summary>
        /// A DNS domain name that ADHelper.BuildLDAPPathFromDomainDNS turns into the root of the
        /// member search.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindObjectByName", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_ObjectDomain", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_ObjectDomain", typeof(AddADObjectToGroup)),
        Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ObjectDomain
        {
            get
            {
                return (string)(base.GetValue(AddADObjectToGroup.ObjectDomainProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.ObjectDomainProperty, value);
            }
        }
        
        /// <summary>
        /// Like ObjectPath but for the group: when non-blank and InputGroup is null, this path is
        /// used directly and no group search is made.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindGroupByPath", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_GroupPath", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_GroupPath", typeof(AddADObjectToGroup)),
        Editor(typeof(DSObjectPathPicker), typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string GroupPath
        {
            get
            {
                return (string)(base.GetValue(AddADObjectToGroup.GroupPathProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.GroupPathProperty, value);
            }
        }
        
        /// <summary>
        /// Matched against the group search filter inside GroupDomain, whatever ObjectType is set
        /// to.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindGroupByName", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_GroupName", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_GroupName", typeof(AddADObjectToGroup)),
        Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string GroupName
        {
            get
            {
                return (string)(base.GetValue(AddADObjectToGroup.GroupNameProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.GroupNameProperty, value);
            }
        }
        
        /// <summary>
        /// The DNS domain that becomes the root of the group search when GroupName is used.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindGroupByName", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_GroupDomain", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_GroupDomain", typeof(AddADObjectToGroup)),
        Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string GroupDomain
        {
            get
            {
                return (string)(base.GetValue(AddADObjectToGroup.GroupDomainProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.GroupDomainProperty, value);
            }
        }

        /// <summary>
        /// Takes precedence over ObjectPath and ObjectName. The BindTypes list matches the two
        /// types Execute accepts, and any other type makes Execute throw ERR_PropertyTypeInvalid.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindObjectByInput", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_InputObject", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_InputObject", typeof(AddADObjectToGroup)),
        BindTypes(typeof(DirectoryObject), typeof(ComputerObject)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object InputObject
        {
            get
            {
                return ((object)(base.GetValue(AddADObjectToGroup.InputObjectProperty)));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.InputObjectProperty, value);
            }
        }

        /// <summary>
        /// Takes precedence over GroupPath and GroupName. A group given this way is also checked
        /// for its objectClass and objectCategory before use.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_Parameters_FindGroupByInput", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_InputGroup", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_InputGroup", typeof(AddADObjectToGroup)),
        BindTypes(typeof(DirectoryObject)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object InputGroup
        {
            get
            {
                return ((object)(base.GetValue(AddADObjectToGroup.InputGroupProperty)));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.InputGroupProperty, value);
            }
        }

        /// <summary>
        /// A read-only output holding the member entry that was added, wrapped in a new
        /// DirectoryObject.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_ReadOnlyOutput", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_OutputObject", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_OutputObject", typeof(AddADObjectToGroup)),
        Output(),
        ReadOnly(true),
        ShowInWFSEditors(),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DirectoryObject OutputObject
        {
            get
            {
                return (DirectoryObject)(base.GetValue(AddADObjectToGroup.OutputObjectProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.OutputObjectProperty, value);
            }
        }

        /// <summary>
        /// A read-only output holding the group entry that received the member.
        /// </summary>
        [Browsable(true),
        LocCategory("Category_ReadOnlyOutput", typeof(AddADObjectToGroup)),
        LocDisplayName("PropName_OutputGroup", typeof(AddADObjectToGroup)),
        LocDescription("PropDesc_OutputGroup", typeof(AddADObjectToGroup)),
        Output(),
        ReadOnly(true),
        ShowInWFSEditors(),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DirectoryObject OutputGroup
        {
            get
            {
                return (DirectoryObject)(base.GetValue(AddADObjectToGroup.OutputGroupProperty));
            }
            set
            {
                base.SetValue(AddADObjectToGroup.OutputGroupProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public AddADObjectToGroup()
        {
            // Sets the activity's default name, then starts InputGroup and both outputs as null.
            InitializeComponent();

            InputGroup = null;
            OutputGroup = null;
            OutputObject = null;
        }

        /// <summary>
        /// Execute the activity
        /// </summary>
        /// <param name="executionContext">ActivityExecutionContext</param>
        /// <returns>Status</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // These two labels appear only in the "failed to find" messages. They hold whichever
            // path or "name in domain" text identified each side.
            string adobjectName = "";
            string adgroupName = "";

            // Runs before any property is read, so the reads and trims below work on whatever this
            // base call leaves in the properties.
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                // Validate the properties that were passed in.
                // Trim all strings.
                string objectPath = ObjectPath;
                // A blank or whitespace-only value is left unchanged rather than trimmed to empty.
                // The later checks therefore test Trim().Length == 0 to treat it as missing; for
                // example "  " counts as no path.
                if (objectPath != null && objectPath.Trim().Length > 0)
                {
                    objectPath = objectPath.Trim();
                }
                
                string objectName = ObjectName;
                if (objectName != null && objectName.Trim().Length > 0)
                {
                    objectName = objectName.Trim();
                }

                string objectDomain = ObjectDomain;
                if (objectDomain != null && objectDomain.Trim().Length > 0)
                {
                    objectDomain = objectDomain.Trim();
                }

                string groupPath = GroupPath;
                if (groupPath != null && groupPath.Trim().Length > 0)
                {
                    groupPath = groupPath.Trim();
                }
                
                string groupName = GroupName;
                if (groupName != null && groupName.Trim().Length > 0)
                {
                    groupName = groupName.Trim();
                }

                string groupDomain = GroupDomain;
                if (groupDomain != null && groupDomain.Trim().Length > 0)
                {
                    groupDomain = groupDomain.Trim();
                }
                
                DirectoryEntry adobject = null;
                // The member is tried first as a DirectoryObject, then as a ComputerObject. If
                // neither conversion gives a value, the input is rejected and no other source is
                // tried.
                if (InputObject != null)
                {
                    DirectoryObject outObj = null;
                    GetAs<DirectoryObject>(InputObject, ref outObj);
                    if (outObj != null)
                    {
                        adobject = new DirectoryEntry(outObj.Path);
                        adobjectName = adobject.Path;
                    }
                    else
                    {
                        ComputerObject comObj = null;
                        GetAs<ComputerObject>(InputObject, ref comObj);
                        if (comObj != null)
                        {
                            adobject = new DirectoryEntry(comObj.Path);
                            adobjectName = adobject.Path;
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(Properties.Resources.ERR_PropertyTypeInvalid, Properties.Resources.PropName_InputObject));
                        }
                    }
                }
                
                DirectoryEntry adgroup = null;
                // The group input accepts only a DirectoryObject; anything else is rejected at
                // once.
                if (InputGroup != null)
                {
                    DirectoryObject outObj = null;
                    GetAs<DirectoryObject>(InputGroup, ref outObj);
                    if (outObj != null)
                    {
                        adgroup = new DirectoryEntry(outObj.Path);
                        adgroupName = adgroup.Path;
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(Properties.Resources.ERR_PropertyTypeInvalid, Properties.Resources.PropName_InputGroup));
                    }
                }

                // A required property is missing
                if (adobject == null && (objectPath == null || objectPath.Trim().Length == 0) && (objectName == null || objectName.Trim().Length == 0) && (objectDomain == null || objectDomain.Trim().Length == 0))
                {
                    // This first check fires when no member source is given at all: no resolved
                    // input, no path, no name and no domain.
                    throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_InputObject, Properties.Resources.PropName_ObjectPath, Properties.Resources.PropName_ObjectDomain, Properties.Resources.PropName_ObjectName));
                }
                // Not enough information provided to query Active Directory.
                if (adobject == null && (objectPath == null || objectPath.Trim().Length == 0) && ((objectName == null || objectName.Trim().Length == 0) || (objectDomain == null || objectDomain.Trim().Length == 0)))
                {
                    // This second check fires when there is no path and only one of name and
                    // domain is present. For example, ObjectName "web01" with a blank ObjectDomain
                    // gets the ERR_RequiredProperties_2 message.
                    throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputObject, Properties.Resources.PropName_ObjectPath, Properties.Resources.PropName_ObjectDomain, Properties.Resources.PropName_ObjectName));
                }
                // A required property is missing
                if (adgroup == null && (groupPath == null || groupPath.Trim().Length == 0) && (groupName == null || groupName.Trim().Length == 0) && (groupDomain == null || groupDomain.Trim().Length == 0))
                {
                    // The same two-step check applied to the group. All of these checks run before
                    // any directory lookup, so a run with missing input never touches the
                    // directory.
                    throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_InputGroup, Properties.Resources.PropName_GroupPath, Properties.Resources.PropName_GroupDomain, Properties.Resources.PropName_GroupName));
                }
                // Not enough information provided to query Active Directory.
                if (adgroup == null && (groupPath == null || groupPath.Trim().Length == 0) && ((groupName == null || groupName.Trim().Length == 0) || (groupDomain == null || groupDomain.Trim().Length == 0)))
                {
                    throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputGroup, Properties.Resources.PropName_GroupPath, Properties.Resources.PropName_GroupDomain, Properties.Resources.PropName_GroupName));
                }

                // Only a group that came from InputGroup is checked here. The last objectClass
                // value must equal the group class name, compared case-insensitively, and the
                // first objectCategory value must contain Class_group_2. Groups found by path or
                // by search skip this check.
                if (adgroup != null)
                {
                    int count = adgroup.Properties[EnglishOnly.Property_objectClass].Count;
                    string gName = adgroup.Properties[EnglishOnly.Property_objectClass][count - 1].ToString();
                    if (String.Compare(gName, EnglishOnly.Class_group, true) != 0 || !adgroup.Properties[EnglishOnly.Property_objectCategory][0].ToString().Contains(EnglishOnly.Class_group_2))
                    {
                        throw new ArgumentException(string.Format(Properties.Resources.ERR_PropertyNotAGroup, Properties.Resources.PropName_InputGroup));
                    }
                }
                
                // The DirectoryEntry is only constructed here and not looked up. A wrong path is
                // therefore not caught by the null check below and surfaces later, when a property
                // of the entry is read.
                if (adobject == null && (objectPath != null && objectPath.Trim().Length > 0))
                {
                    adobjectName = objectPath;
                    adobject = new DirectoryEntry(objectPath);
                }
                else if (adobject == null)
                {
                    // Use name and domain
                    adobjectName = (objectName + Properties.Resources.MSG_InWithSpaces + objectDomain);

                    // Query for the user, then add them too the group (get the distinguishedName then add it to the member property)
                    string ldapPath = ADHelper.BuildLDAPPathFromDomainDNS(objectDomain);
                    // The member search is rooted at the LDAP path built from the DNS domain.
                    DirectoryEntry entry = new DirectoryEntry(ldapPath);
                    if (entry != null)
                    {
                        DirectorySearcher search = new DirectorySearcher(entry);
                        string ldap = "";
                        // Computer and Group select their own filters, and every other ObjectType
                        // value falls back to the user filter. The name is escaped before being
                        // placed in the filter, so "a*b" becomes "a\2ab" and cannot act as a
                        // wildcard.
                        if (ObjectType == ADObjectType.Computer)
                        {
                            ldap = string.Format(EnglishOnly.LDAPSearchFilter_Computer, EscapeLdapFilterValue(objectName));
                        }
                        else if (ObjectType == ADObjectType.Group)
                        {
                            ldap = string.Format(EnglishOnly.LDAPSearchFilter_Group, EscapeLdapFilterValue(objectName));
                        }
                        else
                        {
                            ldap = string.Format(EnglishOnly.LDAPSearchFilter_User, EscapeLdapFilterValue(objectName));
                        }
                        search.Filter = ldap;
                        // The search asks for distinguishedName, the value later added to the
                        // group's member list.
                        search.PropertiesToLoad.Add(EnglishOnly.Property_distinguishedName);
                        // FindOne returns the first match or null. On null, adobject stays null
                        // and the run fails with the "name in domain" label.
                        SearchResult result = search.FindOne();
                        if (result != null)
                        {
                            adobject = result.GetDirectoryEntry();
                        }
                    }
                }

                // Reached when the name-and-domain search found nothing; a resolved input or a
                // path always leaves adobject set.
                if (adobject == null)
                {
                    throw new Exception(string.Format(Properties.Resources.ERR_FailedToFindADObject, adobjectName));
                }

                if (adgroup == null && (groupPath != null && groupPath.Trim().Length > 0))
                {
                    adgroupName = groupPath;
                    adgroup = new DirectoryEntry(groupPath);
                }
                else if (adgroup == null)
                {
                    // Use name and domain
                    adgroupName = (groupName + " in " + groupDomain);

                    // Query for the group, then add the user to it (add the user's distinguishedName to the member property)
                    string ldapPath = ADHelper.BuildLDAPPathFromDomainDNS(groupDomain);
                    // The group search is built the same way as the member search, rooted at the
                    // path derived from GroupDomain.
                    DirectoryEntry entry = new DirectoryEntry(ldapPath);
                    if (entry != null)
                    {
                        DirectorySearcher search = new DirectorySearcher(entry);
                        // This always uses the group filter. ObjectType describes only the member,
                        // never the group.
                        string ldap = string.Format(EnglishOnly.LDAPSearchFilter_Group, EscapeLdapFilterValue(groupName));
                        search.Filter = ldap;
                        // The search requests the member attribute, which is the attribute changed
                        // below.
                        search.PropertiesToLoad.Add(EnglishOnly.Property_member);
                        SearchResult result = search.FindOne();
                        if (result != null)
                        {
                            adgroup = result.GetDirectoryEntry();
                        }
                    }
                }

                // Reached only when the group search returned no result.
                if (adgroup == null)
                {
                    throw new Exception(string.Format(Properties.Resources.ERR_FailedToFindADGroup, adgroupName));
                }

                // The member's distinguishedName is appended to the group's member values. Nothing
                // is written to the directory until CommitChanges, so a failure before that call
                // leaves the group unchanged.
                adgroup.Properties[EnglishOnly.Property_member].Add(adobject.Properties[EnglishOnly.Property_distinguishedName].Value);
                adgroup.CommitChanges();

                // Track the results of the activity incase the user needs to look at the log data instead.
                base.TrackData(EnglishOnly.UserTrack_Key_Added_ObjToGroup, string.Format(Properties.Resources.UserTrack_Value_Added_ObjToGroup, adobject.Path, adgroup.Path));

                // Output the results of the activity to the user.
                OutputGroup = new DirectoryObject(adgroup);

                // The outputs are assigned after CommitChanges and TrackData. If either of those
                // throws, OutputGroup and OutputObject keep their earlier values.
                OutputObject = new DirectoryObject(adobject);
            }
            catch (Exception ex)
            {
                // Every failure, including the ArgumentExceptions above, is rethrown as a plain
                // Exception. The text is the ERR_SomeError message plus any inner exception's
                // text, and the caught exception is not attached as an inner exception.
                string error = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    error += string.Format(Properties.Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(error);
            }
            // Closed is returned only after a successful commit; every failure leaves Execute
            // through the throw above.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Escapes the special characters of a value placed in an LDAP search filter
        /// </summary>
        /// <param name="value">Value to escape</param>
        /// <returns>Escaped value</returns>
        private static string EscapeLdapFilterValue(string value)
        {
            // A null value is returned as null, which string.Format would insert as empty text.
            if (value == null)
            {
                return null;
            }
            // Backslashes are replaced first, so the backslashes added by the later replacements
            // are not escaped a second time. For example, "a(b)" becomes "a\28b\29" and "\"
            // becomes "\5c".
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        /// <summary>
        /// Sets the activity's default Name to "addObjectToGroup". The constructor calls this
        /// before clearing InputGroup and the outputs.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "addObjectToGroup";
        }
    }
}
