/*
 * Defines a workflow activity that resets an Active Directory user's password and then updates
 * three account flags on that user. At design time the dependency properties hold the target's
 * identity, the password in an encoded form, and the flag choices; the designer edits them through
 * drop-down and text editors. At run time Execute expands and reads these properties and checks
 * that they fit together. It locates the user by input object, by path, or by searching with name
 * and domain. It then sets the password through ADSI, applies the must-change, never-expires and
 * cannot-change flags in that order, and publishes the entry as OutputUser. Every failure inside
 * Execute comes back to the caller as a plain Exception whose message is built from resources.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.ComponentModel;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// Workflow activity that changes a user's password. The attributes link it to its validator,
    /// its designer and its toolbox image. They also add System.DirectoryServices as a reference
    /// for workflows that use it.
    /// </summary>
    [ToolboxBitmap(typeof(ResetUserPassword), "Resources.ResetUserPassword16.png")]
    [LocDisplayName("ActivityName_ResetUserPassword", typeof(ResetUserPassword))]
    [LocDescription("ActivityDesc_ResetUserPassword", typeof(ResetUserPassword))]
    [ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(ResetUserPassword))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(ResetUserPasswordValidator))]
    [ActivityReferenceAssemblies(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
    [BaseActivityDesigner(ImageResourceName = "Resources.ResetUserPassword32.png", AssemblyType = typeof(ResetUserPassword))]
    public class ResetUserPassword : Obrotro.WorkflowStudio.User.ActivityBase
    {
        // Run-time copy of SetUCCP parsed to a bool by Execute; Execute refreshes it on each run
        // before reading it.
        private bool _bSetUCCP;

        #region InitializeComponent
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "resetPassword";
        }
        #endregion InitializeComponent
        // Text that names the target in error messages; it moves from path, to "name in domain",
        // to the found entry's path as the user is located.
        private string logObject = "";
        // Run-time copy of SetUMCPNL; Execute overwrites the initial true before using it.
        private bool _bSetUMCPNL = true;

        // Sets the design-time defaults: never-expires is "False", must-change is TrueString and
        // cannot-change is FalseString. No input or output user is set. The flag values go through
        // their property setters, so they are stored the same way as values the designer enters.
        public ResetUserPassword()
        {
            InitializeComponent();
            SetPNE = Enum.GetName(typeof(BooleanLeaveType), BooleanLeaveType.False);
            SetUMCPNL = EnglishOnly.TrueString;
            SetUCCP = EnglishOnly.FalseString;
            InputUser = null;
            OutputUser = null;
        }

        #region UserPath
        // Directory path of the target user; when it is not blank it takes priority over the name
        // and domain search.
        public static readonly DependencyProperty UserPathProperty = DependencyProperty.Register("UserPath", typeof(string), typeof(ResetUserPassword));

        [LocCategory("Category_Parameters_FindObjectByPath", typeof(ResetUserPassword))]
        [LocDisplayName("PropName_UserPath", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_UserPath_ResetUserPassword", typeof(ResetUserPassword))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DSUserPathPicker), typeof(UITypeEditor))]
        public string UserPath
        {
            get
            {
                return ((string)(base.GetValue(ResetUserPassword.UserPathProperty)));
            }
            set
            {
                base.SetValue(ResetUserPassword.UserPathProperty, value);
            }
        }
        #endregion

        #region UserName
        // Account name used with UserDomain to search the directory when neither InputUser nor
        // UserPath is given.
        public static readonly DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(ResetUserPassword));

        [LocCategory("Category_Parameters_FindObjectByName", typeof(ResetUserPassword))]
        [LocDisplayName("PropName_UserName", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_UserName_ResetUserPassword", typeof(ResetUserPassword))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string UserName
        {
            get
            {
                return ((string)(base.GetValue(ResetUserPassword.UserNameProperty)));
            }
            set
            {
                base.SetValue(ResetUserPassword.UserNameProperty, value);
            }
        }
        #endregion

        #region UserDomain
        // DNS domain name that Execute turns into an LDAP search root for the UserName lookup.
        public static readonly DependencyProperty UserDomainProperty = DependencyProperty.Register("UserDomain", typeof(string), typeof(ResetUserPassword));

        [LocCategory("Category_Parameters_FindObjectByName", typeof(ResetUserPassword))]
        [LocDisplayName("PropName_UserDomain", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_UserDomain_ResetUserPassword", typeof(ResetUserPassword))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string UserDomain
        {
            get
            {
                return ((string)(base.GetValue(ResetUserPassword.UserDomainProperty)));
            }
            set
            {
                base.SetValue(ResetUserPassword.UserDomainProperty, value);
            }
        }
        #endregion

        #region Password

        // Holds the password as the encoded string produced by EncryptedPasswordInfo.GetString.
        // The Password, HiddenPassword and PasswordData properties all read and write this single
        // value.
        public static DependencyProperty PasswordProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Password", typeof(System.String), typeof(ResetUserPassword));
        [LocCategory("Parameters", typeof(ResetUserPassword))]
        [LocDisplayName("PropName_Password", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_Password", typeof(ResetUserPassword))]
        [Editor(typeof(PasswordEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(string) })]
        [Browsable(true)]
        public object Password
        {
            // Compares the encryption type with NotSet so that stored data with no encryption type
            // is returned as the raw string and not as the decoded value.
            get
            {
                // Returns the decoded password unless the stored data uses NotSet.
                // In that case the raw stored string is returned.
                if (this.HiddenPassword != null && this.HiddenPassword.encryptionType != CTXPasswordEncryptionType.NotSet)
                {
                    return (this.HiddenPassword.ToString());
                }
                else
                {
                    return base.GetValue(ResetUserPassword.PasswordProperty); 
                }
            }
            set
            {
                // A null value or data that SetData rejects leaves the stored password unchanged,
                // so a null can't clear the password through this property.
                if (value != null)
                {
                    EncryptedPasswordInfo hiddenPassword = new EncryptedPasswordInfo();
                    if (hiddenPassword.SetData(value.ToString()))
                    {
                        this.HiddenPassword = hiddenPassword;
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                // Builds a new EncryptedPasswordInfo on every read, so changing the returned
                // object has no effect until it is assigned back through the setter.
                EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                String passwordString = ((String)(base.GetValue(ResetUserPassword.PasswordProperty)));
                if (passwordString != null)
                {
                    password.SetData(passwordString);
                }
                return password;
            }
            set
            {
                if (value != null)
                {
                    // Stores the encoded form from GetString and not the plain value, so the
                    // dependency property never receives the decoded text from this path.
                    base.SetValue(ResetUserPassword.PasswordProperty, value.GetString());
                }
                else
                {
                    base.SetValue(ResetUserPassword.PasswordProperty, null);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PasswordData
        {
            // Serialized form of the password that the designer writes into the workflow markup;
            // HiddenPassword itself is hidden from serialization.
            get
            {
                if (this.HiddenPassword != null)
                {
                    return this.HiddenPassword.GetString();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                // Data that SetData rejects is dropped silently, so a bad serialized value leaves
                // any earlier password in place.
                if (password.SetData(value))
                {
                    // Serialized data of type NotSet is ignored on load, so the
                    // stored password stays as it was.
                    if (password.encryptionType != CTXPasswordEncryptionType.NotSet)
                    {
                        this.HiddenPassword = password;
                    }
                }
            }
        }
        #endregion

        #region SetUMCPNL

        // Must-change-at-next-logon choice, stored as a string so bound or typed values can be
        // checked later by the validator.
        public static DependencyProperty SetUMCPNLProperty = DependencyProperty.Register("SetUMCPNL", typeof(System.Object), typeof(ResetUserPassword));

        [LocCategory("Parameters", typeof(ResetUserPassword))]
        [LocDefaultValue(typeof(string), "TrueString", typeof(ResetUserPassword), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocDisplayName("PropName_SetUMCPNL", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_SetUMCPNL", typeof(ResetUserPassword))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object SetUMCPNL
        {
            get
            {
                // Each getter replaces the shared static DropDownList.listEntries, so the
                // drop-down shows the list of whichever property was read last. Copying BoolValues
                // keeps the editor from changing the shared array.
                var list = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(list, 0);
                DropDownList.listEntries = list;
                return base.GetValue(SetUMCPNLProperty);
            }
            set
            {
                if (value != null)
                {
                    DependencyProperty dp = SetUMCPNLProperty;
                    // We need to set what the user provided in text box and we will validate this in validator not here..
                    string typeDummy, valDummy;
                    // Turns the incoming value into the string to store, using the current value
                    // and the property itself; the two out values are not used here.
                    string val = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out typeDummy, out valDummy);
                    base.SetValue(dp, val);
                }
                else
                {
                    // Clearing the property returns it to its default of TrueString and not to
                    // null, so Execute can always call ToString on it.
                    base.SetValue(ResetUserPassword.SetUMCPNLProperty, EnglishOnly.TrueString);
                }
            }
        }
        #endregion

        #region SetUCCP

        // Cannot-change-password choice; it can't be true together with the must-change flag
        // (checked in Execute).
        public static DependencyProperty SetUCCPProperty = DependencyProperty.Register("SetUCCP", typeof(System.Object), typeof(ResetUserPassword));

        [LocCategory("Parameters", typeof(ResetUserPassword))]
        [LocDefaultValue(typeof(string), "FalseString", typeof(ResetUserPassword), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocDisplayName("PropName_UserCannotChangePassword", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_UserCannotChangePassword", typeof(ResetUserPassword))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object SetUCCP
        {
            get
            {
                // Same static list swap as in SetUMCPNL, filling the drop-down with the boolean
                // choices before the value is shown.
                var list = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(list, 0);
                DropDownList.listEntries = list;
                return base.GetValue(SetUCCPProperty);
            }
            set
            {
                if (value != null)
                {
                    DependencyProperty dp = SetUCCPProperty;
                    // We need to set what the user provided in text box and we will validate this in validator not here..
                    string typeDummy, valDummy;
                    string val = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out typeDummy, out valDummy);
                    base.SetValue(dp, val);
                }
                else
                {
                    // Null resets to the FalseString default, matching the constructor.
                    base.SetValue(ResetUserPassword.SetUCCPProperty, EnglishOnly.FalseString);
                }
            }
        }
        #endregion

        #region SetPNE

        // Never-expires choice; it holds a BooleanLeaveType name, where DoNotChange leaves the
        // account's current setting untouched.
        public static DependencyProperty SetPNEProperty = DependencyProperty.Register("SetPNE", typeof(System.Object), typeof(ResetUserPassword));

        [LocCategory("Parameters", typeof(ResetUserPassword))]
        [LocDefaultValue(typeof(string), "FalseString", typeof(ResetUserPassword), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocDisplayName("PropName_PasswordNeverExpires", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_PasswordNeverExpires", typeof(ResetUserPassword))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object SetPNE
        {
            get
            {
                // The drop-down for this property offers the BooleanLeaveType names and not the
                // plain boolean strings.
                DropDownList.listEntries = Enum.GetNames(typeof(BooleanLeaveType));
                return base.GetValue(SetPNEProperty);
            }
            set
            {
                if (value != null)
                {
                    // Stored as given, with no editor conversion; Execute later parses it with
                    // Enum.Parse, so any text that isn't an enum name fails at run time.
                    base.SetValue(ResetUserPassword.SetPNEProperty, value);
                }
                else
                {
                    base.SetValue(ResetUserPassword.SetPNEProperty, Enum.GetName(typeof(BooleanLeaveType), BooleanLeaveType.False));
                }
            }
        }
        #endregion

        #region InputUser
        // Optional directory object for the target; when set it takes priority over UserPath and
        // the name lookup, and it must convert to a DirectoryObject.
        public static DependencyProperty InputUserProperty = DependencyProperty.Register("InputUser", typeof(object), typeof(ResetUserPassword));

        [LocCategory("Category_Parameters_FindObjectByInput", typeof(ResetUserPassword))]
        [LocDisplayName("PropName_InputUser", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_InputUser", typeof(ResetUserPassword))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(DirectoryObject) })]
        public object InputUser
        {
            get
            {
                return base.GetValue(ResetUserPassword.InputUserProperty);
            }
            set
            {
                base.SetValue(ResetUserPassword.InputUserProperty, value);
            }
        }
        #endregion InputUser

        #region OutputUser
        // Read-only output that receives the located user after the password and flags have been
        // applied.
        public static DependencyProperty OutputUserProperty = DependencyProperty.Register("OutputUser", typeof(DirectoryObject), typeof(ResetUserPassword));

        [LocCategory("Category_ReadOnlyOutput", typeof(ResetUserPassword))]
        [LocDisplayName("PropName_OutputUser", typeof(ResetUserPassword))]
        [LocDescription("PropDesc_OutputUser", typeof(ResetUserPassword))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Output()]
        [ShowInWFSEditors]
        [ReadOnly(true)]
        public DirectoryObject OutputUser
        {
            get
            {
                return ((DirectoryObject)(base.GetValue(ResetUserPassword.OutputUserProperty)));
            }
            set
            {
                base.SetValue(ResetUserPassword.OutputUserProperty, value);
            }
        }
        #endregion OutputUser

        // Runs the reset in four steps: read and normalize the inputs, check that they fit
        // together, find the user entry, then set the password and flags. The ordering means no
        // directory writes happen until every argument check has passed.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expands embedded expressions in the string properties first, so every value read
            // below is already expanded.
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                #region Local variables
                // Enum.Parse is case-sensitive here, so a stored "false" would throw; the
                // exception is wrapped by the outer catch.
                BooleanLeaveType passwordNeverExpire = (BooleanLeaveType)Enum.Parse(typeof(BooleanLeaveType), SetPNE.ToString());

                string userPath;
                userPath = UserPath;
                // Trims only values that contain non-space text; a whitespace-only value stays as
                // it is, but each later check trims again and treats it as empty.
                if (userPath != null && userPath.Trim().Length > 0)
                    userPath = userPath.Trim();

                string userName;
                userName = UserName;
                if (userName != null && userName.Trim().Length > 0)
                    userName = userName.Trim();

                string userDomain;
                userDomain = UserDomain;
                if (userDomain != null && userDomain.Trim().Length > 0)
                    userDomain = userDomain.Trim();

                string password;
                password = "";
                // The password stays empty when nothing is set, so SetPassword would then be
                // called with an empty string.
                if (Password != null)
                {
                    password = GlobalUtilities.GetPasswordValue(Password, HiddenPassword);
                }

                // Converted once here so the validation and the flag updates below see the same
                // values.
                _bSetUMCPNL = GlobalUtilities.GetBooleanValue(SetUMCPNL.ToString());
                _bSetUCCP = GlobalUtilities.GetBooleanValue(SetUCCP.ToString());
                #endregion Local variables

                DirectoryEntry localDE = null; // User ADSI object

                #region Check input parameters and set local variables

                if (InputUser != null)
                {
                    DirectoryObject targetObject = null;

                    #region Supplied Input DirectoryObject
                    // Converts the bound input to a DirectoryObject; an input of any other kind
                    // leaves targetObject null and is rejected below.
                    base.GetAs<DirectoryObject>(InputUser, ref targetObject);

                    if (targetObject != null)
                    {
                        localDE = new DirectoryEntry(targetObject.Path);
                        logObject = localDE.Path;
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(Resources.ERR_PropertyTypeInvalid, Resources.PropName_InputUser));
                    }
                    #endregion
                }

                // Rejects passwords longer than 128 characters before contacting the directory;
                // for example, a 129-character password fails here.
                if (password != null && password.Length > 128)
                {
                    throw new ArgumentException(String.Format(Resources.VALERR_PropertyExceedsMaxLength, Resources.PropName_Password, 128));
                }

                #region Parameter validation
                if (InputUser == null)
                {
                    // With no input object, fails if path, name and domain are all blank, and
                    // reports the first required-properties message.
                    if ((userPath == null || userPath.Trim().Length == 0) &&
                        (userName == null || userName.Trim().Length == 0) &&
                        (userDomain == null || userDomain.Trim().Length == 0))
                    {
                        throw new ArgumentException(string.Format(Resources.ERR_RequiredProperties_1,
                                                                  Resources.PropName_InputUser, Resources.PropName_UserPath, Resources.PropName_UserDomain, Resources.PropName_UserName));
                    }
                }

                if (InputUser == null)
                {
                    // A second, narrower check: with no path, name and domain are both required.
                    // For example, name "jdoe" with a blank domain passes the first check but
                    // fails here.
                    if ((userPath == null || userPath.Trim().Length == 0) &&
                        ((userName == null || userName.Trim().Length == 0) ||
                        (userDomain == null || userDomain.Trim().Length == 0)))
                    {
                        throw new ArgumentException(string.Format(Resources.ERR_RequiredProperties_2,
                                                                  Resources.PropName_InputUser, Resources.PropName_UserPath, Resources.PropName_UserDomain, Resources.PropName_UserName));
                    }
                }

                // Runs only for an entry taken from InputUser. The most specific objectClass
                // value, the last one, must match Property_user ignoring case, and the first
                // objectCategory value must contain Person.
                if (localDE != null)
                {
                    int count = localDE.Properties[EnglishOnly.Property_objectClass].Count;
                    string val = localDE.Properties[EnglishOnly.Property_objectClass][count - 1].ToString();

                    if ((string.Compare(val, EnglishOnly.Property_user, true) != 0) ||
                        !localDE.Properties[EnglishOnly.Property_objectCategory][0].ToString().Contains(EnglishOnly.Person))
                    {
                        throw new ArgumentException(String.Format(Resources.ERR_PropertyNotAUser, Resources.PropName_InputUser));
                    }
                }
                #endregion

                #region Validations
                // Must-change-at-next-logon can't be combined with cannot-change-password, nor
                // with never-expires set to True.
                if (_bSetUMCPNL && _bSetUCCP)
                {
                    throw new ArgumentException(String.Format(Resources.VALERR_BothPropertiesCannotBeTrue, Resources.PropName_SetUMCPNL,
                                                                Resources.PropName_UserCannotChangePassword));
                }

                if (_bSetUMCPNL && passwordNeverExpire == BooleanLeaveType.True)
                {
                    throw new ArgumentException(String.Format(Resources.VALERR_BothPropertiesCannotBeTrue, Resources.PropName_SetUMCPNL,
                                                                Resources.PropName_PasswordNeverExpires));
                }
                #endregion

                #region Identify the user
                // Lookup priority after InputUser: a non-blank UserPath binds straight to that
                // path; otherwise the user is searched for by name within the domain.
                if (localDE == null && userPath != null && userPath.Trim().Length > 0)
                {
                    logObject = userPath;
                    localDE = new DirectoryEntry(userPath);
                }
                else if (localDE == null)
                {
                    logObject = userName + EnglishOnly.InWithSpaces + userDomain;
                    // Perform a look-up using search
                    // Build LDAP path from domain name
                    string ldapPath = ADHelper.BuildLDAPPathFromDomainDNS(userDomain);

                    DirectoryEntry currentDE = new DirectoryEntry(ldapPath);

                    if (currentDE != null)
                    {
                        DirectorySearcher directorySearcher = new DirectorySearcher(currentDE);
                        // The name is escaped before it goes into the filter so that characters
                        // such as * or ( in it match literally instead of changing the query.
                        directorySearcher.Filter = (String.Format(EnglishOnly.LDAPSearchFilter_User, EscapeLdapFilterValue(userName)));
                        directorySearcher.PropertiesToLoad.Add(EnglishOnly.Property_userAccountControl);

                        // FindOne returns the first match only; if nothing matches, localDE stays
                        // null and the not-found error below reports logObject.
                        SearchResult entity = directorySearcher.FindOne();
                        if (entity != null)
                        {
                            localDE = entity.GetDirectoryEntry();
                        }
                    }
                }

                if (localDE == null)
                {
                    throw new Exception(string.Format(Resources.ERR_FailedToFindADUser, logObject));
                }

                logObject = localDE.Path;

                // When never-expires is DoNotChange, the account's current setting is read from
                // the directory. Combining an existing never-expires flag with must-change is
                // rejected here, before the password is touched.
                if (_bSetUMCPNL && passwordNeverExpire == BooleanLeaveType.DoNotChange &&
                    UserOperationHelper.IsPasswordNeverExpiresSettingSet(localDE))
                {
                    throw new ArgumentException(String.Format(Resources.ERR_PNEAlreadySet,
                                                         Resources.PropName_PasswordNeverExpires, Resources.PropName_SetUMCPNL));
                }
                #endregion
                #endregion

                #region Reset Password
                try
                {
                    // Calls the ADSI SetPassword method on the native object; errors raised there
                    // come back as TargetInvocationException.
                    localDE.Invoke(EnglishOnly.SetPassword, new object[] { password });
                    localDE.CommitChanges();
                }
                catch (System.Reflection.TargetInvocationException)
                {
                    // Replaces the reflection wrapper with a resource message; the inner directory
                    // error is not passed on.
                    throw new Exception(Resources.ERR_FailedResetPassword);
                }
                #endregion

                // The flags are updated only after the password has been committed, so an
                // exception from these calls still leaves the new password in place.
                UserOperationHelper.SetOrClearMustChangePasswordNextLogon(localDE, _bSetUMCPNL);
                // DoNotChange skips the never-expires update; True sets the flag and False clears
                // it.
                if (passwordNeverExpire != BooleanLeaveType.DoNotChange)
                {
                    UserOperationHelper.SetOrClearPasswordNeverExpires(localDE, (passwordNeverExpire == BooleanLeaveType.True) ? true : false);
                }
                UserOperationHelper.SetOrClearCannotChangePassword(localDE, _bSetUCCP);

                // Wraps the same entry that was changed, so later activities receive the user as
                // found here.
                OutputUser = new DirectoryObject(localDE);

                // Purge the password
                password = "";
            }
            catch (Exception ex)
            {
                // Every exception from the steps above, including the ArgumentExceptions, is
                // rethrown as a plain Exception with a formatted message. Callers therefore can't
                // tell failures apart by exception type.
                string errorMsg = String.Format(Resources.ERR_SomeError, ex.Message.ToString());

                // Adds the inner exception's full text, including its stack trace, on a new line
                // when there is one.
                if (ex.InnerException != null &&
                     ex.InnerException.ToString().Length > 0)
                {
                    errorMsg = errorMsg + String.Format(Resources.ERR_AdditionalErrorInfo,
                                                        Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(errorMsg);
            }
            // Closed is returned only when every step succeeded; any failure leaves by the throw
            // above.
            return ActivityExecutionStatus.Closed;
        }

        // Escapes the characters that have special meaning in an LDAP filter value as backslash
        // hex pairs. A null input returns null.
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
                return null;

            // Backslash is replaced first so that the escapes added afterwards are not escaped
            // again. For example, "a*(b)" becomes "a\2a\28b\29"; if "*" were done first, its "\2a"
            // would later turn into "\5c2a".
            return value.Replace("\\", "\\5c")
                        .Replace("*", "\\2a")
                        .Replace("(", "\\28")
                        .Replace(")", "\\29")
                        .Replace("\0", "\\00");
        }
    }
}
