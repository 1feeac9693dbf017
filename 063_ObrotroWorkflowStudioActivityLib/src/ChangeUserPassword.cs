/*
 * Changes the password of an Active Directory user from inside a workflow activity. The target
 * account is located in one of three ways, tried in this order: the InputUser directory object,
 * the UserPath LDAP path, or a directory search for UserName within UserDomain. Each password is
 * kept as a single string in a dependency property, and three properties read and write that same
 * string: the Object-typed editor property, the EncryptedPasswordInfo view and the serialized Data
 * string. Execute checks the inputs, resolves the entry, invokes the change and commits it, then
 * publishes the entry as OutputUser. Any failure inside Execute is rethrown as one plain Exception
 * whose message carries the original message and inner exception text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Design;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_ChangeUserPassword", typeof(ChangeUserPassword))]
    [LocDescription("ActivityDesc_ChangeUserPassword", typeof(ChangeUserPassword))]
    [ToolboxBitmapAttribute(typeof(ChangeUserPassword), "Resources.ChangeUserPassword16.png")]
    [ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(ChangeUserPassword))]
    [ActivityValidator(typeof(ChangeUserPasswordValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.ChangeUserPassword32.png", AssemblyType = typeof(ChangeUserPassword))]
    [ActivityReferenceAssemblies(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
    public class ChangeUserPassword : WorkflowStudio.User.ActivityBase
    {
        #region Class Members

        // Describes the target account for error messages. Execute overwrites it as the user is
        // resolved: first with the InputUser path, the UserPath, or "name + separator + domain",
        // and finally with the found entry's Path.
        private string logObject = "";

        #endregion

        #region Properties

        #region UserPath Property

        // Chosen over UserName and UserDomain when both are supplied, and itself ignored when
        // InputUser is set.
        public static readonly DependencyProperty UserPathProperty = System.Workflow.ComponentModel.DependencyProperty.Register("UserPath", typeof(string), typeof(ChangeUserPassword));
        [LocCategory("Category_Parameters_FindUserByPath", typeof(ChangeUserPassword))]
        [LocDisplayName("PropName_UserPath", typeof(ChangeUserPassword))]
        [LocDescription("PropDesc_UserPath_ChangeUserPassword", typeof(ChangeUserPassword))]
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DSUserPathPicker), typeof(System.Drawing.Design.UITypeEditor))]
        public string UserPath
        {
            get
            {
                return ((string)(base.GetValue(UserPathProperty)));
            }
            set
            {
                base.SetValue(UserPathProperty, value);
            }
        }

        #endregion

        #region UserName Property

        // Used only with UserDomain: the name is searched for inside that domain, so a name
        // without a domain is rejected by Execute.
        public static readonly DependencyProperty UserNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("UserName", typeof(string), typeof(ChangeUserPassword));
        [LocCategory("Category_Parameters_FindUserByName", typeof(ChangeUserPassword))]
        [LocDisplayName("PropName_UserName", typeof(ChangeUserPassword))]
        [LocDescription("PropDesc_UserName_ChangeUserPassword", typeof(ChangeUserPassword))]
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string UserName
        {
            get
            {
                return ((string)(base.GetValue(UserNameProperty)));
            }
            set
            {
                base.SetValue(UserNameProperty, value);
            }
        }

        #endregion

        #region UserDomain Property

        public static readonly DependencyProperty UserDomainProperty = System.Workflow.ComponentModel.DependencyProperty.Register("UserDomain", typeof(string), typeof(ChangeUserPassword));
        [LocCategory("Category_Parameters_FindUserByName", typeof(ChangeUserPassword))]
        [LocDisplayName("PropName_UserDomain", typeof(ChangeUserPassword))]
        [LocDescription("PropDesc_UserDomain_ChangeUserPassword", typeof(ChangeUserPassword))]
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string UserDomain
        {
            get
            {
                return ((string)(base.GetValue(UserDomainProperty)));
            }
            set
            {
                base.SetValue(UserDomainProperty, value);
            }
        }

        #endregion

        #region NewPassword Property

        // Backing store shared by NewPassword, NewHiddenPassword and NewPasswordData; it holds the
        // string produced by EncryptedPasswordInfo.GetString, not a raw password.
        public static DependencyProperty NewPasswordProperty = System.Workflow.ComponentModel.DependencyProperty.Register("NewPassword", typeof(string), typeof(ChangeUserPassword));


        [LocCategory("Parameters", typeof(ChangeUserPassword))]
        [LocDisplayName("PropName_NewPassword", typeof(ChangeUserPassword))]
        [LocDescription("PropDesc_NewPassword", typeof(ChangeUserPassword))]
        [BrowsableAttribute(true)]
        [Editor(typeof(PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [BindTypes(typeof(string))]
        public Object NewPassword
        {
            // When the stored string parses to an encryption type other than NotSet, the wrapper's
            // ToString is shown; otherwise the raw stored value is returned unchanged.
            get
            {
                if (NewHiddenPassword != null && NewHiddenPassword.encryptionType != Common.CTXPasswordEncryptionType.NotSet)
                {
                    return NewHiddenPassword.ToString();
                }
                else
                {
                    return base.GetValue(NewPasswordProperty);
                }
            }

            // Assigning null leaves the stored value as it was, so it does not clear the password.
            // A non-null value is stored only when SetData accepts its string form, and then it
            // goes through NewHiddenPassword, which writes GetString back into the dependency
            // property.
            set
            {
                if (value != null)
                {
                    EncryptedPasswordInfo tmp = new EncryptedPasswordInfo();
                    if (tmp.SetData(value.ToString()))
                    {
                        NewHiddenPassword = tmp;
                    }
                }
            }
        }

        #endregion

        #region NewHiddenPassword

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo NewHiddenPassword
        {
            // Builds a new EncryptedPasswordInfo from the stored string on every read, so it never
            // returns null. When nothing is stored, the object is returned without SetData being
            // called, and the result of SetData is not checked either.
            get
            {
                EncryptedPasswordInfo passwordInfo = new EncryptedPasswordInfo();
                string passwordData = (string)(base.GetValue(NewPasswordProperty));
                if (passwordData != null)
                {
                    passwordInfo.SetData(passwordData);
                }

                return passwordInfo;
            }
            // Null clears the backing property; any other value is stored in its GetString form.
            set
            {
                if (value != null)
                {
                    base.SetValue(NewPasswordProperty, value.GetString());
                }
                else
                {
                    base.SetValue(NewPasswordProperty, null);
                }
            }

        }

        #endregion

        #region HiddenNewPassword Property

        // Visible to the designer serializer while NewHiddenPassword is hidden, so this string is
        // the form in which the new password is persisted.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string NewPasswordData
        {
            // NewHiddenPassword is never null, so this returns the GetString of the re-parsed
            // stored value. When nothing is stored, it returns whatever GetString produces for an
            // empty wrapper.
            get
            {
                if (NewHiddenPassword != null)
                {
                    return NewHiddenPassword.GetString();
                }

                return null;
            }

            // Only data that parses and is not NotSet replaces the stored value. Plain
            // text coming through this path is ignored.
            set
            {
                EncryptedPasswordInfo tmp = new EncryptedPasswordInfo();
                if (tmp.SetData(value) && tmp.encryptionType != Common.CTXPasswordEncryptionType.NotSet)
                {
                    NewHiddenPassword = tmp;
                }
            }

        }

        #endregion

        #region OldPassword Property

        // Mirrors NewPasswordProperty for the current password: one stored string shared by
        // OldPassword, OldHiddenPassword and OldPasswordData.
        public static DependencyProperty OldPasswordProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OldPassword", typeof(string), typeof(ChangeUserPassword));

        [LocDisplayName("PropName_OldPassword", typeof(ChangeUserPassword))]
        [LocCategory("Parameters", typeof(ChangeUserPassword))]
        [LocDescription("PropDesc_OldPassword", typeof(ChangeUserPassword))]
        [BrowsableAttribute(true)]
        [Editor(typeof(PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [BindTypes(typeof(string))]
        public Object OldPassword
        {
            // Same rule as NewPassword: the wrapper's text is returned when its encryption type is
            // set, otherwise the raw stored value.
            get
            {
                if (OldHiddenPassword != null && OldHiddenPassword.encryptionType != Common.CTXPasswordEncryptionType.NotSet)
                {
                    return OldHiddenPassword.ToString();
                }
                else
                {
                    return base.GetValue(OldPasswordProperty);
                }
            }

            // A null assignment is ignored, and only strings that SetData accepts replace the
            // stored value.
            set
            {
                if (value != null)
                {
                    EncryptedPasswordInfo tmp = new EncryptedPasswordInfo();
                    if (tmp.SetData(value.ToString()))
                    {
                        OldHiddenPassword = tmp;
                    }
                }
            }
        }

        #endregion

        #region OldHiddenPassword

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo OldHiddenPassword
        {

            // Re-parses the stored string into a new wrapper on each read; it never returns null.
            get
            {
                EncryptedPasswordInfo passwordInfo = new EncryptedPasswordInfo();
                string passwordData = (string)(base.GetValue(OldPasswordProperty));
                if (passwordData != null)
                {
                    passwordInfo.SetData(passwordData);
                }
                return passwordInfo;
            }

            // Null clears the stored old password; otherwise the GetString form is saved.
            set
            {
                if (value != null)
                {
                    base.SetValue(OldPasswordProperty, value.GetString());
                }
                else
                {
                    base.SetValue(OldPasswordProperty, null);
                }
            }
        }
        #endregion

        #region HiddenOldPassword Property

        // Serialized form of the old password. The setter keeps only data that parses and has an
        // encryption type other than NotSet, as on the new-password side.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string OldPasswordData
        {
            get
            {
                if (OldHiddenPassword != null)
                {
                    return OldHiddenPassword.GetString();
                }
                return null;
            }

            set
            {
                EncryptedPasswordInfo tmp = new EncryptedPasswordInfo();
                if (tmp.SetData(value) && tmp.encryptionType != Common.CTXPasswordEncryptionType.NotSet)
                {
                    OldHiddenPassword = tmp;
                }
            }
        }

        #endregion

        #region InputUser

        // Typed as object so that any bound value can be assigned. Execute converts it with GetAs
        // and throws an ArgumentException when the conversion yields null.
        public static DependencyProperty InputUserProperty = System.Workflow.ComponentModel.DependencyProperty.Register("InputUser", typeof(object), typeof(ChangeUserPassword));
        [LocCategory("Category_Parameters_FindUserByInput", typeof(ChangeUserPassword))]
        [LocDisplayName("PropName_InputUser", typeof(ChangeUserPassword))]
        [LocDescription("PropDesc_InputUser", typeof(ChangeUserPassword))]
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(typeof(DirectoryObject))]
        public object InputUser
        {
            get
            {
                return ((object)(base.GetValue(InputUserProperty)));
            }
            set
            {
                base.SetValue(InputUserProperty, value);
            }
        }
        #endregion

        #region OutputUser

        // Written by Execute only after the password change has been committed. Marked read-only
        // and as an output so the designer shows it as a result.
        public static DependencyProperty OutputUserProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OutputUser", typeof(DirectoryObject), typeof(ChangeUserPassword));
        [LocCategory("Category_ReadOnlyOutput", typeof(ChangeUserPassword))]
        [OutputAttribute]
        [ShowInWFSEditorsAttribute]
        [LocDisplayName("PropName_OutputUser", typeof(ChangeUserPassword))]
        [LocDescription("PropDesc_OutputUser", typeof(ChangeUserPassword))]
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnlyAttribute(true)]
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
        #endregion

        #region Misc

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "changePassword";
        }
        // Both user properties start out null, so a new activity falls back to UserPath or
        // UserName/UserDomain until InputUser is bound.
        public ChangeUserPassword()
        {
            InitializeComponent();

            InputUser = null;
            OutputUser = null;
        }

        // Escapes the characters that have special meaning in an LDAP filter value as a backslash
        // plus two hex digits. Each character is handled once, so the backslashes it emits are
        // never escaped again. For example, "a*b(c)" becomes "a\2ab\28c\29". Null returns null, an
        // empty string returns an empty string, and all other characters pass through unchanged.
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        #endregion

        #region Execute

        // ExpandStringProperties runs outside the try block, so an exception it throws reaches the
        // caller as it is and is not rewrapped by the catch below.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ExpandStringProperties(executionContext.Activity);
            try
            {
                // Values made only of whitespace are left untrimmed; for example, "  " stays "  ".
                // Every later emptiness test uses Trim().Length, so such values still count as
                // missing.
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

                // A password that is not set is passed to the directory as an empty string, not as
                // null.
                string oldPassword = "";

                if (this.OldPassword != null)
                {
                    oldPassword = GlobalUtilities.GetPasswordValue(this.OldPassword, OldHiddenPassword);
                }

                string newPassword = "";
                if (this.NewPassword != null)
                {
                    newPassword = GlobalUtilities.GetPasswordValue(this.NewPassword, NewHiddenPassword);
                }


                DirectoryEntry deFoundUser = null;
                // InputUser takes priority: its Path alone determines the entry, and UserPath,
                // UserName and UserDomain are then ignored.
                if (this.InputUser != null)
                {
                    DirectoryObject DirectoryObject = null;
                    GetAs(this.InputUser, ref DirectoryObject);

                    if (DirectoryObject != null)
                    {
                        deFoundUser = new DirectoryEntry(DirectoryObject.Path);
                        logObject = deFoundUser.Path;
                    }
                    else
                    {
                        throw new System.ArgumentException(String.Format(Properties.Resources.ERR_PropertyTypeInvalid, Properties.Resources.PropName_InputUser));
                    }
                }

                // Limits the new password to 128 characters; a 129-character value throws. This
                // check runs after InputUser is resolved and before the lookup checks.
                if (newPassword != null && newPassword.Length > 128)
                {
                    throw new System.ArgumentException(String.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_NewPassword, 128));
                }

                // The first check fails when no way of finding the user is given at all. The
                // second fails when there is no path and either the name or the domain is blank.
                // For example, with UserName set, UserDomain blank and no UserPath, the first
                // check passes and the second throws ERR_RequiredProperties_2.
                if (this.InputUser == null)
                {
                    if (
                            (userPath == null || userPath.Trim().Length == 0)
                            && (userName == null || userName.Trim().Length == 0)
                            && (userDomain == null || userDomain.Trim().Length == 0)
                        )
                    {
                        throw new System.ArgumentException(String.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName));
                    }
                }
                if (this.InputUser == null)
                {
                    if (
                        (userPath == null || userPath.Trim().Length == 0)
                        && (
                                (userName == null || userName.Trim().Length == 0)
                                || (userDomain == null || userDomain.Trim().Length == 0)
                        )
                        )
                    {
                        throw new System.ArgumentException(String.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName));
                    }
                }

                // Only an entry built from InputUser is checked here, because path and search
                // entries are resolved later. The last objectClass value must match the user
                // constant case-insensitively, and the first objectCategory value must contain the
                // Person constant.
                if (deFoundUser != null)
                {
                    int count = deFoundUser.Properties[EnglishOnly.Property_objectClass].Count;
                    string sObjectClass = deFoundUser.Properties[EnglishOnly.Property_objectClass][count - 1].ToString();
                    if ((String.Compare(sObjectClass, EnglishOnly.Property_user, true) != 0) || (!deFoundUser.Properties[EnglishOnly.Property_objectCategory][0].ToString().Contains(EnglishOnly.Person)))
                    {
                        throw new System.ArgumentException(String.Format(Properties.Resources.ERR_PropertyNotAUser, Properties.Resources.PropName_InputUser));
                    }
                }

                // A non-blank UserPath wins over UserName/UserDomain. The DirectoryEntry is only
                // constructed here, and binding happens when its properties or methods are first
                // used.
                if (deFoundUser == null && userPath != null && userPath.Trim().Length > 0)
                {
                    logObject = userPath;
                    deFoundUser = new DirectoryEntry(userPath);
                }
                else if (deFoundUser == null)
                {
                    logObject = userName + EnglishOnly.InWithSpaces + userDomain;
                    // The search root is the LDAP path that ADHelper builds from the domain's DNS
                    // name.
                    string ldapDomainPath = ADHelper.BuildLDAPPathFromDomainDNS(userDomain);
                    DirectoryEntry deDomain = new DirectoryEntry(ldapDomainPath);

                    if (deDomain != null)
                    {
                        DirectorySearcher dsearch = new DirectorySearcher(deDomain);
                        // The user name is escaped before it goes into the filter, so filter
                        // characters in it match literally. For example, "a*" is sent as "a\2a"
                        // and does not act as a wildcard.
                        dsearch.Filter = string.Format(EnglishOnly.LDAPSearchFilter_User, EscapeLdapFilterValue(userName));
                        dsearch.PropertiesToLoad.Add(EnglishOnly.Property_userAccountControl);
                        // FindOne returns the first match or null. When it returns null,
                        // deFoundUser stays null and the not-found error below is raised.
                        SearchResult results = dsearch.FindOne();
                        if (results != null)
                        {
                            deFoundUser = results.GetDirectoryEntry();
                        }
                    }
                }

                // The not-found exception is caught by the outer handler and rewrapped, with
                // logObject naming the path or the "name in domain" text that was tried.
                if (deFoundUser == null)
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_FailedToFindADUser, logObject));
                }
                else
                {
                    logObject = deFoundUser.Path;
                }

                try
                {
                    object[] paramPassword = new object[2];
                    paramPassword[0] = oldPassword;
                    paramPassword[1] = newPassword;
                    // Calls the directory method named by EnglishOnly.ChangePassword, passing the
                    // old password first and the new one second, and then commits.
                    deFoundUser.Invoke(EnglishOnly.ChangePassword, paramPassword);
                    deFoundUser.CommitChanges();
                }
                catch (TargetInvocationException)
                {
                    throw new Exception(Properties.Resources.ERR_FailedChangePassword);
                }

                // Runs only after the commit has succeeded, so a failed change never updates
                // OutputUser.
                this.OutputUser = new DirectoryObject(deFoundUser);

                // Clears the local copies of both passwords once they are no longer needed.
                oldPassword = "";
                newPassword = "";
            }
            catch (Exception e)
            {
                // Every exception, including the ArgumentExceptions above, becomes a plain
                // Exception here. Only its message and its inner exception's text are kept; the
                // original type and stack trace are not attached as an inner exception.
                string errMsg = String.Format(Properties.Resources.ERR_SomeError, e.Message.ToString());

                if (e.InnerException != null && e.InnerException.ToString().Length > 0)
                {
                    errMsg = errMsg + String.Format(Properties.Resources.ERR_AdditionalErrorInfo, System.Environment.NewLine, e.InnerException.ToString());
                }

                throw new Exception(errMsg);
            }
            // Work finishes synchronously, so the activity always closes in the same call unless
            // an exception is thrown.
            return ActivityExecutionStatus.Closed;
        }
        #endregion
    }
}
