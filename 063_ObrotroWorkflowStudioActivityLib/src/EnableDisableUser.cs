/*
 * Resolves one Active Directory user and enables or disables the account, as a workflow activity.
 * The target user comes from the first of three sources that is filled in: a bound InputUser
 * directory object, a UserPath, or a UserName searched for within UserDomain. Execute expands
 * string properties, trims the inputs, checks that enough of them are set, and binds or searches
 * for the DirectoryEntry. It then passes the entry and the parsed EnableAccount flag to
 * UserOperationHelper and publishes the entry as OutputUser. Every failure is rethrown as one
 * Exception whose message carries the original text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Runtime.Hosting;
using System.DirectoryServices;
using System.Resources;
using System.Security.Principal;
using System.Drawing;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// Workflow activity that switches a user account on or off. Designer, toolbox, localization
    /// and validator attributes are attached here, and EnableDisableUserValidator checks the
    /// InputUser type at design time.
    /// </summary>
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.EnableDisableUser32.png", AssemblyType = typeof(EnableDisableUser))]
    [ToolboxBitmap(typeof(EnableDisableUser), "Resources.EnableDisableUser16.png")]
    [LocDisplayName("ActivityName_EnableDisableUser", typeof(EnableDisableUser))]
    [LocDescription("ActivityDesc_EnableDisableUser", typeof(EnableDisableUser))]
    [ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(EnableDisableUser))]
    [ActivityReferenceAssemblies(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(EnableDisableUserValidator))]
    public class EnableDisableUser : Obrotro.WorkflowStudio.User.ActivityBase
    {
        #region Workflow Designer Generated code

        // Sets only the activity name the designer shows; the constructor calls it before
        // assigning defaults.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "enableDisableUser";
        }

        #endregion

        #region Member Variables

        // Text that names the user currently being processed, such as a path or "name in domain".
        // The not-found and catch messages use it, and it is overwritten with the bound entry's
        // Path once a user is found.
        private string logObject = "";

        #endregion

        #region DependencyProperty Declarations

        // Registered as object, but the setter always stores a string, either the editor's result
        // or EnglishOnly.TrueString.
        public static DependencyProperty EnableAccountProperty = System.Workflow.ComponentModel.DependencyProperty.Register("EnableAccount", typeof(object), typeof(EnableDisableUser));

        public static readonly DependencyProperty UserPathProperty = System.Workflow.ComponentModel.DependencyProperty.Register("UserPath", typeof(string), typeof(EnableDisableUser));

        public static readonly DependencyProperty UserNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("UserName", typeof(string), typeof(EnableDisableUser));

        public static readonly DependencyProperty UserDomainProperty = System.Workflow.ComponentModel.DependencyProperty.Register("UserDomain", typeof(string), typeof(EnableDisableUser));

        // Typed object so that it can hold either a binding or a value; Execute reads it through
        // GetAs<DirectoryObject>.
        public static DependencyProperty InputUserProperty = System.Workflow.ComponentModel.DependencyProperty.Register("InputUser", typeof(object), typeof(EnableDisableUser));
        // Written only at the end of a successful Execute, so it stays null after a failed run.
        public static DependencyProperty OutputUserProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OutputUser", typeof(DirectoryObject), typeof(EnableDisableUser));

        #endregion

        #region Dependency Property Wrappers - Editors and Designers

        // Whether the account ends up enabled; a string later parsed by
        // GlobalUtilities.GetBooleanValue.
        [LocCategoryAttribute("Parameters", typeof(EnableDisableUser))]
        [LocDisplayName("PropName_EnableUserAccount", typeof(EnableDisableUser))]
        [LocDescription("PropDesc_EnableUserAccount", typeof(EnableDisableUser))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "TrueString", typeof(EnableDisableUser), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object EnableAccount
        {
            // Each read refreshes the shared static DropDownList.listEntries with a copy of
            // BoolValues, so the drop-down editor lists the boolean choices. Because the field is
            // static, the last activity to read it sets the list for every user of DropDownList.
            get
            {
                string[] values = new string[Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.GetLength(0)];
                Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.CopyTo(values, 0);
                Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList.listEntries = values;

                return ((object)(base.GetValue(EnableDisableUser.EnableAccountProperty)));
            }
            set
            {
                // A non-null value goes through the text-editor helper, which receives both the
                // new value and the current stored value; the min/max outputs are not used for
                // this property.
                if (value != null)
                {
                    DependencyProperty localDependencyProperty = EnableDisableUser.EnableAccountProperty;
                    string outMin = null, outMax = null;
                    string returnedValue = Obrotro.WorkflowStudio.CustomActivities.Editors.EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(localDependencyProperty), this, localDependencyProperty, out outMin, out outMax);
                    base.SetValue(localDependencyProperty, returnedValue);
                }
                else
                {
                    // Null resets to the true string, so the account defaults to enabled rather
                    // than to an empty value.
                    base.SetValue(EnableDisableUser.EnableAccountProperty, EnglishOnly.TrueString);
                }
            }
        }

        // Full directory path of the user; when InputUser is empty, it takes priority over
        // UserName and UserDomain.
        [Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DSUserPathPicker), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategoryAttribute("Category_Parameters_FindUserByPath", typeof(EnableDisableUser))]
        [LocDisplayNameAttribute("PropName_UserPath", typeof(EnableDisableUser))]
        [LocDescriptionAttribute("PropDesc_UserPath_EnableDisable", typeof(EnableDisableUser))]
        public string UserPath
        {
            get
            {
                return ((string)(base.GetValue(EnableDisableUser.UserPathProperty)));
            }
            set
            {
                base.SetValue(EnableDisableUser.UserPathProperty, value);
            }
        }

        // Account name to search for, used only when neither InputUser nor UserPath is set, and
        // always together with UserDomain.
        [Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategoryAttribute("Category_Parameters_FindUserByName", typeof(EnableDisableUser))]
        [LocDisplayNameAttribute("PropName_UserName", typeof(EnableDisableUser))]
        [LocDescriptionAttribute("PropDesc_UserName_EnableDisable", typeof(EnableDisableUser))]
        public string UserName
        {
            get
            {
                return ((string)(base.GetValue(EnableDisableUser.UserNameProperty)));
            }
            set
            {
                base.SetValue(EnableDisableUser.UserNameProperty, value);
            }
        }

        // DNS domain name, which ADHelper turns into the LDAP search root for the UserName search.
        [Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategoryAttribute("Category_Parameters_FindUserByName", typeof(EnableDisableUser))]
        [LocDisplayNameAttribute("PropName_UserDomain", typeof(EnableDisableUser))]
        [LocDescriptionAttribute("PropDesc_UserDomain_EnableDisableUser", typeof(EnableDisableUser))]
        public string UserDomain
        {
            get
            {
                return ((string)(base.GetValue(EnableDisableUser.UserDomainProperty)));
            }
            set
            {
                base.SetValue(EnableDisableUser.UserDomainProperty, value);
            }
        }

        // This is implemented in a similiar way as the BaseActivities.Core.ObjectInput in the Activity Library where
        // the property value is either set as data bound or this value. If it is this value, it will either be generic
        // or it will be a specific type.
        [Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(DirectoryObject) })]
        [LocCategoryAttribute("Category_Parameters_FindUserByInput", typeof(EnableDisableUser))]
        [LocDisplayNameAttribute("PropName_InputUser", typeof(EnableDisableUser))]
        [LocDescriptionAttribute("PropDesc_InputUser", typeof(EnableDisableUser))]
        public object InputUser
        {
            // Bound value is returned as stored; no type conversion happens here.
            get
            {
                return (base.GetValue(InputUserProperty));
            }
            set
            {
                base.SetValue(InputUserProperty, value);
            }
        }

        // Read-only output, shown in the editors, that holds the user entry the activity acted on.
        [Browsable(true)]
        [ReadOnly(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.ShowInWFSEditors]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.Output]
        [LocCategoryAttribute("Category_ReadOnlyOutput", typeof(EnableDisableUser))]
        [LocDisplayNameAttribute("PropName_OutputUser", typeof(EnableDisableUser))]
        [LocDescriptionAttribute("PropDesc_OutputUser", typeof(EnableDisableUser))]
        public DirectoryObject OutputUser
        {
            get
            {
                return ((DirectoryObject)(base.GetValue(OutputUserProperty)));
            }
            set
            {
                base.SetValue(OutputUserProperty, value);
            }
        }

        #endregion

        #region Constructor / Dependency Properties / Wrapper Properties

        // InitializeComponent runs first so that the name is set before the defaults are written
        // through the property setters.
        public EnableDisableUser()
            : base()
        {
            InitializeComponent();
            this.InputUser = null;
            this.OutputUser = null;
            // Goes through the EnableAccount setter, so the default is also routed through the
            // editor helper.
            this.EnableAccount = EnglishOnly.TrueString;
        }

        #endregion

        #region Activity Standard Routines

        // Completes synchronously: it either returns Closed or throws, with no waiting or
        // scheduling.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before any property is read, so the trims and checks below see the expanded
            // values.
            ExpandStringProperties(executionContext.Activity);

            try
            {
                // Trimming applies only to non-blank values, so a whitespace-only value stays as
                // it is; the later checks still treat it as empty because they test Trim().Length.
                string userPath = this.UserPath;
                if (userPath != null && userPath.Trim().Length > 0)
                {
                    userPath = userPath.Trim();
                }

                string userName = this.UserName;
                if (userName != null && userName.Trim().Length > 0)
                {
                    userName = userName.Trim();
                }

                string userDomain = this.UserDomain;
                if (userDomain != null && userDomain.Trim().Length > 0)
                {
                    userDomain = userDomain.Trim();
                }

                DirectoryEntry userEntryObject = null;

                // InputUser will be validated for type to be DirectoryObject in the validator.
                if (this.InputUser != null)
                {
                    // Get the DirectoryObject and check if it is a user.
                    DirectoryObject dirObj = null;
                    // When InputUser cannot be read as a DirectoryObject, dirObj stays null and
                    // the else branch throws.
                    GetAs<DirectoryObject>(this.InputUser, ref dirObj);
                    if (dirObj != null)
                    {
                        // Bind the incoming DirectoryObject to the DirectoryEntry.
                        userEntryObject = new DirectoryEntry(dirObj.Path);
                        this.logObject = userEntryObject.Path;
                    }
                    else
                    {
                        // Wrapped by the catch below, so the caller sees this text inside
                        // ERR_SomeError.
                        throw new ArgumentException(string.Format(Properties.Resources.ERR_PropertyTypeInvalid, Properties.Resources.PropName_InputUser));
                    }
                }

                // Validate required inputs. Since InputUser is used as an override we know if the next block is
                // reached that either UserPath or UserName and UserDomain are populated.
                if (this.InputUser == null)
                {
                    // Throws only when all three of UserPath, UserName and UserDomain are blank.
                    // For example, UserPath="", UserName="", UserDomain="" fails here, while
                    // UserName="jdoe" with no domain passes on to the next check.
                    if (userPath == null || userPath.Trim().Length == 0)
                    {
                        if (userName == null || userName.Trim().Length == 0)
                        {
                            if (userDomain == null || userDomain.Trim().Length == 0)
                            {
                                string message = string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName);
                                throw new ArgumentException(message);
                            }
                        }
                    }
                }

                // Basic required field validation.
                if (this.InputUser == null)
                {
                    // Requires either a UserPath or both name and domain. For example,
                    // UserName="jdoe" with an empty UserDomain fails here with
                    // ERR_RequiredProperties_2.
                    if (userPath == null || userPath.Trim().Length == 0)
                    {
                        if (userName == null || userName.Trim().Length == 0 || userDomain == null || userDomain.Trim().Length == 0)
                        {
                            string message = string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName);
                            throw new ArgumentException(message);
                        }
                    }
                }

                // Validate that if using the InputUser that the object is a user.
                if (userEntryObject != null)
                {
                    // Get the user object and check the object class for "user" and that the object category contains "Person
                    // which only user accounts should have. See the last 2 items at http://msdn.microsoft.com/en-us/library/ms675096.aspx.
                    int count = userEntryObject.Properties[EnglishOnly.Property_objectClass].Count;
                    // Reads the last value of the multi-valued objectClass attribute; with zero
                    // values, count - 1 is -1 and the indexer throws, which ends in the catch.
                    string userObjectClass = userEntryObject.Properties[EnglishOnly.Property_objectClass][count - 1].ToString();
                    // Accepts the entry only if that last class equals "user" (ignoring case) and
                    // the first objectCategory value contains the Person text. This runs before
                    // the path and search lookups, so it applies to InputUser entries alone.
                    if ((string.Compare(userObjectClass, EnglishOnly.Property_user, true) != 0) || (!userEntryObject.Properties[EnglishOnly.Property_objectCategory][0].ToString().Contains(EnglishOnly.Person)))
                    {
                        throw new ArgumentException(string.Format(Properties.Resources.ERR_PropertyNotAUser, Properties.Resources.PropName_InputUser));
                    }
                }

                //  Get the User.
                if ((userEntryObject == null) && (userPath != null) && (userPath.Trim().Length > 0))
                {
                    // UserPath is bound directly, without a search or class check; whether the
                    // path exists only shows up when the entry is first used.
                    this.logObject = userPath;
                    userEntryObject = new DirectoryEntry(userPath);
                }
                else if (userEntryObject == null)
                {
                    // Sets the log text before the search, so a miss reports "name in domain" in
                    // the not-found message.
                    this.logObject = userName + EnglishOnly.InWithSpaces + userDomain;

                    string ldapPath = ADHelper.BuildLDAPPathFromDomainDNS(userDomain);

                    DirectoryEntry entry = new DirectoryEntry(ldapPath);
                    if (entry != null)
                    {
                        DirectorySearcher searcher = new DirectorySearcher(entry);
                        // The name is escaped before it is put into the filter, so characters such
                        // as '*' or '(' in a user name are matched literally and cannot change the
                        // query.
                        searcher.Filter = string.Format(EnglishOnly.LDAPSearchFilter_User, EscapeLdapFilterValue(userName));
                        searcher.PropertiesToLoad.Add(EnglishOnly.Property_userAccountControl);
                        // FindOne returns at most one match, and null when nothing matches; in
                        // that case userEntryObject stays null and the check below throws.
                        SearchResult searchResult = searcher.FindOne();
                        if (searchResult != null)
                        {
                            userEntryObject = searchResult.GetDirectoryEntry();
                        }
                    }
                }
                // Reached with null only when the name search found nothing, because the InputUser
                // and UserPath branches always create an entry.
                if (userEntryObject == null)
                {
                    throw new System.Exception(string.Format(Properties.Resources.ERR_FailedToFindADUser, this.logObject));
                }
                // From here on, error messages name the resolved entry path instead of the input
                // that was given.
                this.logObject = userEntryObject.Path;

                //  Get the value for the account status.
                string accountStatus = this.EnableAccount.ToString();
                // EnableAccount is not null-checked before ToString, since the setter never stores
                // null.
                if (accountStatus != null && accountStatus.Trim().Length > 0)
                {
                    accountStatus = accountStatus.Trim();
                }

                // The string is converted with GetBooleanValue, and the helper performs the actual
                // account change on the entry.
                UserOperationHelper.EnableOrDisableAccount(userEntryObject, Obrotro.WorkflowStudio.Common.GlobalUtilities.GetBooleanValue(accountStatus));

                //  Set the output property.
                this.OutputUser = new DirectoryObject(userEntryObject);

            }
            catch (Exception ex)
            {
                // Every exception, including the ArgumentExceptions thrown above, is reduced to
                // its message inside ERR_SomeError.
                string errorMessage = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null)
                {
                    if (ex.InnerException.ToString().Length > 0)
                    {
                        // The full ToString of the inner exception, including its type and stack
                        // text, is appended after a newline.
                        errorMessage = errorMessage + string.Format(Properties.Resources.ERR_AdditionalErrorInfo, System.Environment.NewLine, ex.InnerException.ToString());
                    }
                }
                // A new plain Exception replaces the original, so callers cannot catch by the
                // original type and get only the message text.
                throw new Exception(errorMessage);
            }

            // Reached only when no exception was thrown, after OutputUser has been set.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP search filter.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            // Null is returned unchanged; string.Format then puts an empty value into the filter.
            if (value == null)
            {
                return value;
            }

            // Each character is copied once, and the five special ones are replaced by a backslash
            // and two hex digits. For example, "a*b(c)" becomes "a\2ab\28c\29".
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    // The backslash is handled as well, so an input that already contains an
                    // escape such as "\2a" is escaped again to "\5c2a" and not passed through.
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    // The null character is escaped too, so it cannot end the filter value early.
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            // Returns a new string; the input is left unchanged.
            return escaped.ToString();
        }

        #endregion
    }
}
