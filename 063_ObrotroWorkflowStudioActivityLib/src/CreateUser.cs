/*
 * Defines a workflow activity that creates a directory user. At design time it holds name parts, a
 * target container, a password and four account flags, and it fills the common name, display name,
 * UPN and pre-Windows 2000 name from the name parts unless the user typed or bound them. The
 * cnChanged, displayNameChanged, upnChanged and samChanged flags are shared between the
 * derived-name setters and GenerateNamesIfNeeded, and ignoreChange keeps generated writes from
 * counting as user edits. At run time Execute expands bindings, trims and length-checks every
 * value, checks that the UPN, pre-Windows 2000 name and distinguished name are unused, creates the
 * user under the target container, then applies the flags and publishes the new entry as
 * OutputUser.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing.Design;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime.Tracking;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    #region Using Directives
    using System;
    using System.Drawing;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Activities;
    using System.Collections.Generic;
    using System.Management;
    using System.DirectoryServices;
    using System.DirectoryServices.ActiveDirectory;
    using System.Drawing.Design;
    using System.Globalization;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.IO;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;
    using Obrotro.WorkflowStudio.User;
    #endregion
    #region Activity CreateUser

    /// <summary>
    /// The attributes tie the activity to its toolbox icon, localized name and description, tree
    /// path, designer, validator and the System.DirectoryServices assembly reference. The class
    /// keeps no other references to them.
    /// </summary>
    [ToolboxBitmap(typeof(CreateUser), "Resources.CreateUser16.png")]
    [LocDisplayName("ActivityName_CreateUser", typeof(CreateUser))]
    [LocDescription("ActivityDesc_CreateUser", typeof(CreateUser))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(CreateUser))]
    [BaseActivityDesigner(ImageResourceName = "Resources.CreateUser32.png", AssemblyType = typeof(CreateUser))] 
    [Designer(typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Designers.CreateUserDesigner))]
    [ActivityValidator(typeof(CreateUserValidator))]
    [ActivityReferenceAssemblies(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
    public class CreateUser : ActivityBase
    {
        // Each of the four *Changed flags is true once the matching derived name was typed by the
        // user or bound. While a flag is false, GenerateNamesIfNeeded may overwrite or clear that
        // name.
        private bool cnChanged = false;
        private bool displayNameChanged = false;
        private bool upnChanged = false;
        private bool samChanged = false;
        // Set to true only while GenerateNamesIfNeeded writes generated names. The derived-name
        // setters then store the value as given and leave the *Changed flags alone.
        private bool ignoreChange = false;
        // Set to the CN before the directory work starts and to the new entry's path after it is
        // committed. No other code in this class reads it.
        private string logObject = String.Empty;
        // These booleans are filled from the string flag properties during Execute. Their initial
        // values mirror the defaults that the constructor assigns.
        private bool bEnable = true;
        private bool bsetUCCP = false;
        private bool bsetUMCPNL = true;
        private bool bsetPNE = false;
        // The DNS name of the domain taken from TargetOU. The UPN suffix comes from here, so it is
        // empty until a target container is set.
        private string _domainDNS = String.Empty;

        // Set by GenerateNamesIfNeeded. It is false when any of FirstName, Initials or LastName is
        // bound or holds a binding string, because such parts cannot be joined into a real name at
        // design time.
        public bool GenerateNames = true;

        // Every assignment re-runs GenerateNamesIfNeeded. Picking a new container therefore
        // refreshes a generated UPN with the new domain suffix.
        private string domainDNS
        {
            get { return _domainDNS; }
            set
            {
                _domainDNS = value;
                GenerateNamesIfNeeded();
            }
        }

        public CreateUser()
        {
            // The three flags below have non-null values, so each goes through its setter's
            // EditorHelper path rather than the null default branch. The name parts are set to
            // empty strings through their plain setters, which trigger no generation.
            InitializeComponent();
            ignoreChange = false;
            OutputUser = null;
            EnableAccount = EnglishOnly.TrueString;
            SetPNE = EnglishOnly.FalseString;
            SetUCCP = EnglishOnly.FalseString;
            SetUMCPNL = EnglishOnly.TrueString;
            FirstName = String.Empty;
            Initials = String.Empty;
            LastName = String.Empty;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "createUser";
        }

        #region properties
        // A plain stored value. Changing it does not regenerate the derived names by itself; that
        // happens only when GenerateNamesIfNeeded runs.
        public static readonly DependencyProperty FirstNameProperty = DependencyProperty.Register("FirstName", typeof(String), typeof(CreateUser));
        [LocCategory("Parameters", typeof(CreateUser))]
        [LocDisplayName("PropName_FirstName", typeof(CreateUser))]
        [LocDescription("PropDesc_FirstName", typeof(CreateUser))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String FirstName
        {
            get
            {
                return (String)base.GetValue(CreateUser.FirstNameProperty);
            }
            set
            {
                base.SetValue(CreateUser.FirstNameProperty, value);
            }
        }

        // An optional middle part. GenerateFullName places it between the first and last names.
        // Execute rejects it if it is longer than 6 characters after trimming.
        public static readonly DependencyProperty InitialsProperty = DependencyProperty.Register("Initials", typeof(String), typeof(CreateUser));
        [LocCategory("Parameters", typeof(CreateUser))]
        [LocDisplayName("PropName_Initials", typeof(CreateUser))]
        [LocDescription("PropDesc_Initials", typeof(CreateUser))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String Initials
        {
            get
            {
                return (String)base.GetValue(CreateUser.InitialsProperty);
            }
            set
            {
                base.SetValue(CreateUser.InitialsProperty, value);
            }
        }

        // Used by both GenerateFullName and GenerateLogonName. A non-empty last name decides
        // whether the logon name is built from both parts or from the first name alone.
        public static readonly DependencyProperty LastNameProperty = DependencyProperty.Register("LastName", typeof(String), typeof(CreateUser));
        [LocCategory("Parameters", typeof(CreateUser))]
        [LocDisplayName("PropName_LastName", typeof(CreateUser))]
        [LocDescription("PropDesc_LastName", typeof(CreateUser))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String LastName
        {
            get
            {
                return (String)base.GetValue(CreateUser.LastNameProperty);
            }
            set
            {
                base.SetValue(CreateUser.LastNameProperty, value);
            }
        }


        // The relative name of the new object. Execute prefixes it with the naming prefix to add
        // the child entry and uses it in the distinguished-name duplicate check.
        public static readonly DependencyProperty CNNameProperty = DependencyProperty.Register("CNName", typeof(string), typeof(CreateUser));
        [LocDisplayName("PropName_CommonNameCN", typeof(CreateUser))]
        [Browsable(true)]
        [LocCategory("Category_Parameters_GeneratedNames", typeof(CreateUser))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_CommonNameCN", typeof(CreateUser))]
        public string CNName
        {
            get
            {
                return (string)base.GetValue(CreateUser.CNNameProperty);
            }
            set
            {
                // Generation rules apply only when the activity sits in a workflow (Parent set)
                // and the write is not coming from GenerateNamesIfNeeded. A null value is stored
                // without touching cnChanged.
                if ((base.Parent != null) && !ignoreChange)
                {
                    if (value != null)
                    {
                        // An empty string means "go back to automatic": the flag is cleared and
                        // the full name is stored instead. For example, with Ann, B and Lee the
                        // stored value is "Ann B Lee". Any non-empty text marks the name as
                        // user-set.
                        if (value.Length == 0)
                        {
                            cnChanged = false;
                            value = GenerateFullName();
                        }
                        else
                        {
                            cnChanged = true;
                        }
                    }
                }
                base.SetValue(CreateUser.CNNameProperty, value);
            }
        }

        // Follows the same rules as CNName. The value comes from GenerateFullName, and an empty
        // string returns the property to automatic generation.
        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(CreateUser));
        [LocDisplayName("PropName_DisplayName", typeof(CreateUser))]
        [LocDescription("PropDesc_DisplayName", typeof(CreateUser))]
        [LocCategory("Category_Parameters_GeneratedNames", typeof(CreateUser))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DisplayName
        {
            get
            {
                return (string)base.GetValue(CreateUser.DisplayNameProperty);
            }
            set
            {
                // Same gating as CNName. Outside a workflow, or during generation, the value is
                // stored unchanged and displayNameChanged is not touched.
                if ((base.Parent != null) && !ignoreChange)
                {
                    if (value != null)
                    {
                        if (value.Length == 0)
                        {
                            displayNameChanged = false;
                            value = GenerateFullName();
                        }
                        else
                        {
                            displayNameChanged = true;
                        }
                    }
                }
                base.SetValue(CreateUser.DisplayNameProperty, value);
            }
        }

        // The user principal name. When it is generated it is the short logon name plus "@" and
        // domainDNS, or only the logon name while no domain is known.
        public static readonly DependencyProperty UPNNameProperty = DependencyProperty.Register("UPNName", typeof(string), typeof(CreateUser));
        [LocCategory("Category_Parameters_GeneratedNames", typeof(CreateUser))]
        [LocDisplayName("PropName_UPNName", typeof(CreateUser))]
        [LocDescription("PropDesc_UPNName", typeof(CreateUser))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string UPNName
        {
            get
            {
                return (string)base.GetValue(CreateUser.UPNNameProperty);
            }
            set
            {
                if ((base.Parent != null) && !ignoreChange)
                {
                    if (value != null)
                    {
                        if (value.Length == 0)
                        {
                            upnChanged = false;
                            // For first name Ann and last name Lee, GenerateLogonName(false) gives
                            // "ALee". The stored value becomes "ALee@" followed by the domain DNS
                            // name, or just "ALee" when domainDNS is empty.
                            if (domainDNS.Length > 0)
                            {
                                value = GenerateLogonName(false) + "@" + domainDNS;
                            }
                            else
                            {
                                value = GenerateLogonName(false);
                            }
                        }
                        else
                        {
                            upnChanged = true;
                        }
                    }
                }
                base.SetValue(CreateUser.UPNNameProperty, value);
            }
        }

        // The pre-Windows 2000 logon name. When it is generated it is first name plus last name,
        // truncated to 20 characters, matching the 20-character limit that Execute enforces.
        public static readonly DependencyProperty SAMNameProperty = DependencyProperty.Register("SAMName", typeof(string), typeof(CreateUser));
        [LocCategory("Category_Parameters_GeneratedNames", typeof(CreateUser))]
        [LocDisplayName("PropName_SAMAccountName", typeof(CreateUser))]
        [LocDescription("PropDesc_SAMAccountName", typeof(CreateUser))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SAMName
        {
            get
            {
                return (string)base.GetValue(CreateUser.SAMNameProperty);
            }
            set
            {
                if ((base.Parent != null) && !ignoreChange)
                {
                    if (value != null)
                    {
                        if (value.Length == 0)
                        {
                            samChanged = false;
                            // For a 23-character result the length stays 20, so only the first 20
                            // characters are kept. Shorter names, and names that contain a binding
                            // string, are kept whole because cutting a binding would break it. An
                            // empty result is not assigned, so the empty input value is stored.
                            string logonNameTemp = GenerateLogonName(true);
                            int length = 20;
                            if (logonNameTemp.Length > 0)
                            {
                                if ((logonNameTemp.Length < 20) || GlobalUtilities.StringContainsBindingString(logonNameTemp))
                                {
                                    length = logonNameTemp.Length;
                                }
                                value = logonNameTemp.Substring(0, length);
                            }
                        }
                        else
                        {
                            samChanged = true;
                        }
                    }
                }
                base.SetValue(CreateUser.SAMNameProperty, value);
            }
        }

        // A directory path to the container that will hold the user. A null value is ignored
        // entirely, so the previous path and domain stay in place.
        public static readonly DependencyProperty TargetOUProperty = DependencyProperty.Register("TargetOU", typeof(string), typeof(CreateUser));
        [LocDisplayName("PropName_TargetADContainer", typeof(CreateUser))]
        [LocDescription("PropDesc_TargetADContainer_CreateUser", typeof(CreateUser))]
        [LocCategory("Parameters", typeof(CreateUser))]
        [Editor(typeof(DSOUPicker), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TargetOU
        {
            get
            {
                return (string)base.GetValue(CreateUser.TargetOUProperty);
            }
            set
            {
                if (value != null)
                {
                    base.SetValue(CreateUser.TargetOUProperty, value);
                    // The value is stored before domainDNS is derived from it. The domainDNS
                    // setter then regenerates names, which reads the new path indirectly through
                    // the UPN suffix.
                    domainDNS = ADHelper.GetDomainDNSFromPath(value);
                }
            }
        }

        // The flag is stored as an object so that it can hold either a true/false string or
        // binding text. Execute turns it into a boolean with GlobalUtilities.GetBooleanValue.
        public static DependencyProperty EnableAccountProperty = System.Workflow.ComponentModel.DependencyProperty.Register("EnableAccount", typeof(System.Object), typeof(CreateUser));
        [LocDisplayName("PropName_EnableAccount", typeof(CreateUser))]
        [LocDefaultValue(typeof(string), "TrueString", typeof(CreateUser), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocDescription("PropDesc_EnableAccount", typeof(CreateUser))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(CreateUser))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object EnableAccount
        {
            get
            {
                // Reading the property loads the shared static DropDownList.listEntries with a
                // copy of GlobalUtilities.BoolValues. The drop-down editor then offers the boolean
                // choices for this property.
                string[] dataArray = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(dataArray, 0);
                DropDownList.listEntries = dataArray;
                return (object)base.GetValue(CreateUser.EnableAccountProperty);
            }
            set
            {
                if ((value != null))
                {
                    DependencyProperty dependencyProperty = CreateUser.EnableAccountProperty;
                    string strErrorString, strExpErrStr = string.Empty;
                    // The incoming value is passed through EditorHelper together with the current
                    // value. The string it returns is what gets stored, and the error outputs are
                    // not used here.
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dependencyProperty), this, dependencyProperty, out strErrorString, out strExpErrStr);
                    base.SetValue(dependencyProperty, strValue);
                }
                else
                    base.SetValue(CreateUser.EnableAccountProperty, EnglishOnly.TrueString);
            }
        }

        // The password is stored as a string under PasswordProperty. HiddenPassword and
        // PasswordData give encrypted views of that same stored string.
        public static DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(CreateUser));
        [LocDisplayName("PropName_Password", typeof(CreateUser))]
        [LocDescription("PropDesc_Password", typeof(CreateUser))]
        [LocCategory("Parameters", typeof(CreateUser))]   
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.PasswordEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(string))]   
        [Browsable(true)]
        public object Password
        {
            get
            {
                // With no hidden password, or one of type NotSet, the stored string is returned as
                // is. Otherwise the text comes from the EncryptedPasswordInfo.
                if (HiddenPassword == null)
                {
                    return (string)base.GetValue(PasswordProperty);
                }
                else if (HiddenPassword.encryptionType == CTXPasswordEncryptionType.NotSet)
                {
                    return (string)base.GetValue(PasswordProperty);
                }
                else
                {
                    return HiddenPassword.ToString();
                }
            }
            set
            {
                if (value != null)
                {
                    // The value is wrapped in an EncryptedPasswordInfo. It is kept only if SetData
                    // accepts it; otherwise the old stored password stays.
                    EncryptedPasswordInfo eInfo = new EncryptedPasswordInfo();
                    if (eInfo.SetData(value.ToString()))
                    {
                        HiddenPassword = eInfo;
                    }
                }
            }
        }
        #region Bindable Password
        // Hidden from the grid and from serialization. It is a typed wrapper over
        // PasswordProperty, built fresh from the stored string on every read.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                EncryptedPasswordInfo eInfo = new EncryptedPasswordInfo();
                String pValue = (String)base.GetValue(PasswordProperty);
                if (pValue != null)
                {
                    // When no password is stored, the returned object is empty and SetData is
                    // never called on it.
                    eInfo.SetData(pValue);
                }
                return eInfo;
            }
            set
            {
                if (value != null)
                {
                    // The wrapper is stored back as its string form. Assigning null clears the
                    // stored password.
                    base.SetValue(PasswordProperty, value.GetString());
                }
                else
                {
                    base.SetValue(PasswordProperty, null);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PasswordData
        {
            get
            {
                if (HiddenPassword != null)
                {
                    return HiddenPassword.GetString();
                }
                return null;
            }

            // This is the serialized form. Data of type NotSet is ignored when loading, so only
            // the other encryption types are restored from here.
            set
            {
                // A fresh wrapper is used, so data that fails SetData or is of type NotSet leaves
                // the current password unchanged.
                EncryptedPasswordInfo eInfo = new EncryptedPasswordInfo();

                if (eInfo.SetData(value) && (eInfo.encryptionType != CTXPasswordEncryptionType.NotSet))
                {
                    HiddenPassword = eInfo;

                }
            }
        }
        #endregion

        // The must-change-password-at-next-logon flag, with a default of true. Execute rejects it
        // when it is combined with cannot-change-password or password-never-expires.
        public static DependencyProperty SetUMCPNLProperty = DependencyProperty.Register("SetUMCPNL", typeof(object), typeof(CreateUser));
        [LocDisplayName("PropName_SetUMCPNL", typeof(CreateUser))]
        [LocDefaultValue(typeof(string), "TrueString", typeof(CreateUser), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocDescription("PropDesc_SetUMCPNL", typeof(CreateUser))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(CreateUser))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object SetUMCPNL
        {
            get
            {
                // A fixed two-element array receives the BoolValues copy. The EnableAccount getter
                // sizes its array from BoolValues instead.
                string[] dataArray = new string[2];
                GlobalUtilities.BoolValues.CopyTo(dataArray, 0);
                DropDownList.listEntries = dataArray;
                return (object)base.GetValue(CreateUser.SetUMCPNLProperty);
            }
            set
            {
                if ((value != null))
                {
                    DependencyProperty dependencyProperty = CreateUser.SetUMCPNLProperty;
                    string strErrorString, strExpErrStr = string.Empty;
                    // Same EditorHelper conversion as EnableAccount. Assigning null resets this
                    // flag to the English "true" default.
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dependencyProperty), this, dependencyProperty, out strErrorString, out strExpErrStr);
                    base.SetValue(dependencyProperty, strValue);
                }
                else
                    base.SetValue(CreateUser.SetUMCPNLProperty, EnglishOnly.TrueString);
            }
        }
        
        // The user-cannot-change-password flag, with a default of false. It may not be true
        // together with SetUMCPNL.
        public static DependencyProperty SetUCCPProperty = DependencyProperty.Register("SetUCCP", typeof(object), typeof(CreateUser));
        [LocDisplayName("PropName_UserCannotChangePassword", typeof(CreateUser))]
        [LocDefaultValue(typeof(string), "FalseString", typeof(CreateUser), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocDescription("PropDesc_UserCannotChangePassword", typeof(CreateUser))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(CreateUser))]  
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object SetUCCP
        {
            get
            {
                string[] dataArray = new string[2];
                GlobalUtilities.BoolValues.CopyTo(dataArray, 0);
                DropDownList.listEntries = dataArray;
                return (object)base.GetValue(CreateUser.SetUCCPProperty);
            }
            set
            {
                if ((value != null))
                {
                    DependencyProperty dependencyProperty = CreateUser.SetUCCPProperty;
                    string strErrorString, strExpErrStr = string.Empty;
                    // The converted string from EditorHelper is stored. Assigning null restores
                    // the "false" default.
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dependencyProperty), this, dependencyProperty, out strErrorString, out strExpErrStr);
                    base.SetValue(dependencyProperty, strValue);
                }
                else
                    base.SetValue(CreateUser.SetUCCPProperty, EnglishOnly.FalseString);
            }
        }
       
        // The password-never-expires flag, with a default of false. It may not be true together
        // with SetUMCPNL.
        public static DependencyProperty SetPNEProperty = DependencyProperty.Register("SetPNE", typeof(object), typeof(CreateUser));
        [LocDisplayName("PropName_PasswordNeverExpires", typeof(CreateUser))]
        [LocDefaultValue(typeof(string), "FalseString", typeof(CreateUser), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocDescription("PropDesc_PasswordNeverExpires", typeof(CreateUser))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(CreateUser))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object SetPNE
        {
            get
            {
                string[] dataArray = new string[2];
                GlobalUtilities.BoolValues.CopyTo(dataArray, 0);
                DropDownList.listEntries = dataArray;
                return (object)base.GetValue(CreateUser.SetPNEProperty);
            }
            set
            {

                if ((value != null))
                {
                    DependencyProperty dependencyProperty = CreateUser.SetPNEProperty;
                    string strErrorString, strExpErrStr = string.Empty;
                    // Same conversion as the other flags. Assigning null restores the "false"
                    // default.
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dependencyProperty), this, dependencyProperty, out strErrorString, out strExpErrStr);
                    base.SetValue(dependencyProperty, strValue);
                }
                else 
                    base.SetValue(CreateUser.SetPNEProperty, EnglishOnly.FalseString);
            }
        }


        // Read-only output, filled only after the user has been created and the flags have been
        // applied. The constructor sets it to null.
        public static DependencyProperty OutputUserProperty = DependencyProperty.Register("OutputUser", typeof(DirectoryObject), typeof(CreateUser));
        [LocCategory("Category_ReadOnlyOutput", typeof(CreateUser))]
        [LocDisplayName("PropName_OutputUser", typeof(CreateUser))]
        [LocDescription("PropDesc_OutputUser", typeof(CreateUser))]
        [ShowInWFSEditors]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        [Output]
        public DirectoryObject OutputUser
        {
            get
            {
                return (DirectoryObject)base.GetValue(CreateUser.OutputUserProperty);
            }
            set
            {
                base.SetValue(CreateUser.OutputUserProperty, value);
            }
        }
        #endregion

        #region runtime
        /// <summary>
        /// Creates the User Object using the properties and runs the activity
        /// </summary>
        /// <param name="executionContext"></param>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Marks all four derived names as user-set before ExpandStringProperties runs. While
            // these flags are true, GenerateNamesIfNeeded will neither overwrite nor clear those
            // names.
            displayNameChanged = true;
            cnChanged = true;
            samChanged = true;
            upnChanged = true;

            // The base class expands bound string properties first. TargetOU is expanded again
            // below if it still contains binding text.
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                string strFirstName = FirstName;
                // Trimming happens only when something is left afterwards. A whitespace-only value
                // such as three spaces is kept as is, with length 3, and is still measured against
                // the limit.
                if (strFirstName != null && strFirstName.Trim().Length > 0)
                {
                    strFirstName = strFirstName.Trim();
                }
                // First and last names are limited to 64 characters and initials to 6. Each limit
                // is checked after trimming and before any directory call.
                if (strFirstName != null && strFirstName.Length > 64)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, GlobalUtilities.GetPropertyDisplayName(this, "FirstName"), 64));
                }

                string strLastName = LastName;
                if (strLastName != null && strLastName.Trim().Length > 0)
                {
                    strLastName = strLastName.Trim();
                }
                if (strLastName != null && strLastName.Length > 64)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, GlobalUtilities.GetPropertyDisplayName(this, "LastName"), 64));
                }

                string strInitials = Initials;
                if (strInitials != null && strInitials.Trim().Length > 0)
                {
                    strInitials = strInitials.Trim();
                }
                if (strInitials != null && strInitials.Length > 6)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, GlobalUtilities.GetPropertyDisplayName(this, "Initials"), 6));
                }

                string strTargetOU = TargetOU;

                // Expand Bind Data String if present. 
                if (GlobalUtilities.StringContainsBindingString(TargetOU))
                {   
                    // Expands binding text that ExpandStringProperties left in TargetOU, using
                    // this activity as the context.
                    strTargetOU = ExpandString(TargetOU, executionContext.Activity);
                }

                if (strTargetOU != null && strTargetOU.Trim().Length > 0)
                {
                    strTargetOU = strTargetOU.Trim();
                }

                // The target container is the only name value that is mandatory here. Every other
                // name may still be null or empty at this point.
                if (strTargetOU == null || strTargetOU.Length == 0)
                {
                    throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_MandatoryPropertyMissing, GlobalUtilities.GetPropertyDisplayName(this, "TargetOU")));
                }

                string strCNName = CNName;
                if (strCNName != null && strCNName.Trim().Length > 0)
                {
                    strCNName = strCNName.Trim();
                }
                // The common name is limited to 64 characters, the display name and UPN to 256,
                // and the pre-Windows 2000 name to 20. These match the lengths the design-time
                // generator produces.
                if (strCNName != null && strCNName.Length > 64)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, GlobalUtilities.GetPropertyDisplayName(this, "CNName"), 64));
                }

                string strDisplayName = DisplayName;
                if (strDisplayName != null && strDisplayName.Trim().Length > 0)
                {
                    strDisplayName = strDisplayName.Trim();
                }
                if (strDisplayName != null && strDisplayName.Length > 256)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, GlobalUtilities.GetPropertyDisplayName(this, "DisplayName"), 256));
                }

                string strUPNName = UPNName;
                if (strUPNName != null && strUPNName.Trim().Length > 0)
                {
                    strUPNName = strUPNName.Trim();
                }
                if (strUPNName != null && strUPNName.Length > 256)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, GlobalUtilities.GetPropertyDisplayName(this, "UPNName"), 256));
                }

                string strSAMName = SAMName;
                if (strSAMName != null && strSAMName.Trim().Length > 0)
                {
                    strSAMName = strSAMName.Trim();
                }
                if (strSAMName != null && strSAMName.Length > 20)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, GlobalUtilities.GetPropertyDisplayName(this, "SAMName"), 20));
                }

                // GlobalUtilities.GetPasswordValue resolves the plain password from both the
                // stored value and its encrypted wrapper. An empty result, or one longer than 128
                // characters, stops the run.
                string strPassword = GlobalUtilities.GetPasswordValue(Password, HiddenPassword);
                if (strPassword == null || strPassword.Length == 0)
                {
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_Password));
                }
                if (strPassword != null && strPassword.Length > 128)
                {
                    //The maximum length for property {0} is {1} characters.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_PropertyExceedsMaxLength, Resources.PropName_Password, 128));
                }

                string strEnableAccount = EnableAccount.ToString();
                if (strEnableAccount != null && strEnableAccount.Trim().Length > 0)
                {
                    strEnableAccount = strEnableAccount.Trim();
                }
                // The boolean is parsed before the emptiness check. An empty flag string still
                // stops execution with a missing-property error before the boolean is used.
                bEnable = GlobalUtilities.GetBooleanValue(strEnableAccount);
                if (strEnableAccount == null || strEnableAccount.Length == 0)
                {
                    throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_MandatoryPropertyMissing, GlobalUtilities.GetPropertyDisplayName(this, "EnableAccount")));
                }


                // The other three flags follow the same pattern as EnableAccount: trim, parse to a
                // boolean, then reject an empty string.
                string strsetUMCPNL = SetUMCPNL.ToString();
                if (strsetUMCPNL != null && strsetUMCPNL.Trim().Length > 0)
                {
                    strsetUMCPNL = strsetUMCPNL.Trim();
                }
                bsetUMCPNL = GlobalUtilities.GetBooleanValue(strsetUMCPNL);
                if (strsetUMCPNL == null || strsetUMCPNL.Length == 0)
                {
                    throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_MandatoryPropertyMissing, GlobalUtilities.GetPropertyDisplayName(this, "SetUMCPNL")));
                }

                string strSetPNE = SetPNE.ToString();
                if (strSetPNE != null && strSetPNE.Trim().Length > 0)
                {
                    strSetPNE = strSetPNE.Trim();
                }
                bsetPNE = GlobalUtilities.GetBooleanValue(strSetPNE);
                if (strSetPNE == null || strSetPNE.Length == 0)
                {
                    throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_MandatoryPropertyMissing, GlobalUtilities.GetPropertyDisplayName(this, "SetPNE")));
                }

                string strSetUCCP = SetUCCP.ToString();
                if (strSetUCCP != null && strSetUCCP.Trim().Length > 0)
                {
                    strSetUCCP = strSetUCCP.Trim();
                }
                bsetUCCP = GlobalUtilities.GetBooleanValue(strSetUCCP);
                if (strSetUCCP == null || strSetUCCP.Length == 0)
                {
                    throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_MandatoryPropertyMissing, GlobalUtilities.GetPropertyDisplayName(this, "SetUCCP")));
                }

                /******** Do actual work *************/
                DirectoryEntry usersEntry = null;
                // Holds the CN until the entry exists, and is replaced with the entry path after
                // the final commit.
                logObject = strCNName;
                // Must-change-password-at-next-logon cannot be combined with either
                // cannot-change-password or password-never-expires. Both combinations are rejected
                // before any directory access.
                if (bsetUMCPNL && bsetUCCP)
                {
                    //{0} set to true when {1} is also true
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_BothPropertiesCannotBeTrue, Resources.PropName_SetUMCPNL, Resources.PropName_UserCannotChangePassword));
                }
                if (bsetUMCPNL && bsetPNE)
                {
                    //{0} set to true when {1} is also true
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_BothPropertiesCannotBeTrue, Resources.PropName_SetUMCPNL, Resources.PropName_PasswordNeverExpires));
                }

                // All later paths are derived from the domain of the target container: an LDAP
                // path for that domain, its naming context, and a global catalog path built from
                // the naming context's DNS form.
                string strTargetOUDomainDNS = ADHelper.GetDomainDNSFromPath(strTargetOU);
                string strW2KTargetOULDAPPath = ADHelper.BuildLDAPPathFromDomainDNS(strTargetOUDomainDNS);
                string strW2KDomainName = ADHelper.GetDomainNamingContext(strTargetOUDomainDNS);
                // Builds the distinguished name of the new user from the naming prefix plus the
                // CN, a comma, and the part of TargetOU after the first forward slash that follows
                // the LDAP path prefix. If no such slash exists, IndexOf returns -1 and the whole
                // of TargetOU is appended.
                string strUserCCN = EnglishOnly.LDAP_ConnonicalNamePrefix + strCNName
                                    + EnglishOnly.Comma + strTargetOU.Substring(strTargetOU.IndexOf(EnglishOnly.ForwardSlash, EnglishOnly.LDAP_PathPrefix.Length) + 1);
                string strGCPath = EnglishOnly.LDAP_GCPrefix + ADHelper.GetDomainDNSFromPath(strW2KDomainName);

                // search AD to see if UPNNAme is in use.
                if (ADHelper.IsUserNameADuplicate(strGCPath, EnglishOnly.Property_userPrincipalName, strUPNName))
                {
                    //UPN name {0} is already in use.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.ERR_CreateUserFailed_UPNNameInUse, strUPNName));
                }
                // search AD to see if SAMNAme is in use.
                if (ADHelper.IsObjectNameADuplicate(strW2KTargetOULDAPPath, EnglishOnly.Property_samAccountName, strSAMName))
                {
                    //Pre-Windows 2000 logon name {0} is already in use in domain {1}.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.ERR_CreateUserFailed_2000NameInUse, strSAMName, strTargetOUDomainDNS));
                }
                // search AD to see if User with same CN name is in use in this domain.
                if (ADHelper.IsUserNameADuplicate(strW2KTargetOULDAPPath, EnglishOnly.Property_distinguishedName, strUserCCN))
                {
                    //The user {0} already exists at {1}.
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.ERR_CreateUserFailed_UserNameInUse, strCNName, strTargetOU));
                }

                // connect to AD OU.
                DirectoryEntry entry = new DirectoryEntry(strTargetOU);

                // try to create the user object
                if (entry != null)
                {
                    // The new child is named with the naming prefix plus the trimmed CN and uses
                    // the user object class. The object does not exist in the directory until
                    // CommitChanges is called.
                    usersEntry = entry.Children.Add(EnglishOnly.LDAP_ConnonicalNamePrefix + strCNName, EnglishOnly.Property_user);
                    if (usersEntry != null)
                    {
                        // Use mandatory properties and actually create the object in AD (write to domain controller)
                        usersEntry.Properties[EnglishOnly.Property_samAccountName].Add(strSAMName);
                        // The first commit creates the object with its pre-Windows 2000 name. The
                        // password is set only after that commit, because SetPassword is invoked
                        // on an object that already exists in the directory.
                        usersEntry.CommitChanges();
                        usersEntry.Invoke(EnglishOnly.SetPassword, new object[] { strPassword });
                        usersEntry.CommitChanges();
                        // The UPN, the optional name parts and the display name are added locally
                        // and saved together by the next commit. Empty first name, last name and
                        // initials are skipped.
                        usersEntry.Properties[EnglishOnly.Property_userPrincipalName].Add(strUPNName);

                        if (strFirstName != null && strFirstName.Length > 0)
                        {
                            usersEntry.Properties[EnglishOnly.Property_givenName].Add(strFirstName);
                        }

                        if (strLastName != null && strLastName.Length > 0)
                        {
                            usersEntry.Properties[EnglishOnly.Property_sn].Add(strLastName);
                        }

                        if (strInitials != null && strInitials.Length > 0)
                        {
                            usersEntry.Properties[EnglishOnly.Property_initials].Add(strInitials);
                        }

                        usersEntry.Properties[EnglishOnly.Property_displayName].Add(strDisplayName);
                        usersEntry.CommitChanges();
                        logObject = usersEntry.Path;
                    }
                    entry.CommitChanges();
                }
                else // could not connect to the target OU.
                {
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.ERR_ConnectToOU, strTargetOU, Resources.PropName_TargetADContainer));
                }

                // Any failure to get the new entry stops the run here, before the account flags
                // are applied.
                if (usersEntry == null)
                {
                    throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.ERR_FailedToFindADUser, strCNName));
                }

                //Set advanced user properties and enable/disable account
                //Enable/Disable account is the last step in the process.
                UserOperationHelper.SetOrClearMustChangePasswordNextLogon(usersEntry, bsetUMCPNL);
                // The three password options are applied before the account is enabled or
                // disabled, so enabling stays the final step.
                UserOperationHelper.SetOrClearPasswordNeverExpires(usersEntry, bsetPNE);
                UserOperationHelper.SetOrClearCannotChangePassword(usersEntry, bsetUCCP);
                UserOperationHelper.EnableOrDisableAccount(usersEntry, bEnable);

                // Wraps the created entry so that later activities can read the new user through
                // the output property.
                OutputUser = new DirectoryObject(usersEntry);

                // we are done, cleanup variables.
                strPassword = "";
            }
            catch (Exception ex)
            {
                // Every failure, including the validation errors above, is rethrown as a plain
                // Exception. Its message is built from the original message, with the inner
                // exception's text appended when there is one.
                string errorString = String.Format(CultureInfo.CurrentCulture, Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    errorString = errorString + String.Format(CultureInfo.CurrentCulture, Resources.ERR_AdditionalErrorInfo, System.Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(errorString);
            }
            // Returns Closed only when the user was created and configured. Every error path
            // leaves by throwing from the catch block.
            return ActivityExecutionStatus.Closed;
        }

        #endregion

        // Helper methods
        private string GenerateFullName()
        {
            // Joins trimmed first name, initials and last name with single spaces. Ann, B, Lee
            // gives "Ann B Lee". With an empty first name the result starts with a space, for
            // example " B Lee".
            string fullName = String.Empty;

            //first name + middle name + last name
            if (FirstName != null)
            {
                fullName = FirstName.Trim();
            }

            if (Initials != null && Initials.Trim().Length > 0)
            {
                fullName = fullName + " " + Initials.Trim();
            }
            if (LastName != null && LastName.Trim().Length > 0)
            {
                fullName = fullName + " " + LastName.Trim();
            }
            return fullName;
        }

        // With preW2K true it joins the first and last names, so Ann Lee gives "AnnLee". With
        // preW2K false it uses the first initial plus the last name, so "ALee". With no first name
        // the result is just the last name, and with no last name it is just the first name.
        private string GenerateLogonName(bool preW2K)
        {
            string logonName = String.Empty;

            //first initial + last name
            string firstName = String.Empty;
            // The locals start as empty strings and are only replaced by trimmed property values,
            // so neither is null after this point.
            if (FirstName != null)
            {
                firstName = FirstName.Trim();
            }
            string lastName = String.Empty;
            if (LastName != null)
            {
                lastName = LastName.Trim();
            }


            if (lastName.Trim().Length > 0)
            {
                if (firstName != null && firstName.Trim().Length == 0)
                {
                    logonName = logonName + lastName.Trim();
                }
                else if (preW2K)
                {
                    logonName = logonName + firstName + lastName;
                }
                else if (firstName != null && !GlobalUtilities.StringContainsBindingString(firstName))
                {
                    logonName = logonName + firstName.Trim().Substring(0, 1) + lastName;
                }
            }
            else
            {
                logonName = logonName + firstName;
            }
            return logonName;
        }

        /// <summary>
        /// If the name parts are not set using bindings, maintain a flag
        /// indicating that we auto-generate name properties
        /// </summary>
        public void GenerateNamesIfNeeded()
        {
            // Any bound or binding-string name part turns automatic generation off. Generated text
            // would otherwise contain raw binding markup.
            if (IsBindingSet(FirstNameProperty) || GlobalUtilities.StringContainsBindingString(FirstName) ||
                IsBindingSet(InitialsProperty) || GlobalUtilities.StringContainsBindingString(Initials) ||
                IsBindingSet(LastNameProperty) || GlobalUtilities.StringContainsBindingString(LastName))
            {
                GenerateNames = false;
            }
            else
            {
                GenerateNames = true;
            }

            // Generation and clearing run only for an activity that is placed in a workflow and is
            // open in the designer. Outside that, only GenerateNames is updated.
            if (Parent == null)
                return;              
            
            if (!this.DesignMode )
                return; 

            // A derived name that is bound counts as user-set, so neither generation nor clearing
            // touches it.
            if (IsBindingSet(CNNameProperty))
            {
                cnChanged = true;
            }
            if (IsBindingSet(DisplayNameProperty))
            {
                displayNameChanged = true;
            }
            if (IsBindingSet(SAMNameProperty))
            {
                samChanged = true;
            }
            if (IsBindingSet(UPNNameProperty))
            {
                upnChanged = true;
            }

            if (GenerateNames)
            {
                // ignoreChange makes the setters store these values as they are, without flipping
                // the *Changed flags. For Ann Lee in a known domain, the result is CN and display
                // name "Ann Lee", UPN "ALee@" plus the domain, and SAM "AnnLee".
                ignoreChange = true;
                string generatedName = GenerateFullName();
                if (!cnChanged)
                {
                    CNName = generatedName;
                }
                if (!displayNameChanged)
                {
                    DisplayName = generatedName;
                }
                if (!upnChanged)
                {
                    string upnNameTemp = GenerateLogonName(false);
                    // The UPN is stored once without a suffix and then rewritten with "@" plus
                    // domainDNS when a domain is known. Both writes happen while ignoreChange is
                    // true.
                    UPNName = upnNameTemp;
                    if (domainDNS.Length > 0)
                    {
                        UPNName = UPNName + "@" + domainDNS;
                    }
                }
                if (!samChanged)
                {
                    string logonNameTemp = GenerateLogonName(true);
                    int length = 20;
                    if (logonNameTemp.Length > 0)
                    {
                        if ((logonNameTemp.Length < 20) || GlobalUtilities.StringContainsBindingString(logonNameTemp))
                        {
                            length = logonNameTemp.Length;
                        }
                        // Applies the same 20-character cut as the SAMName setter. An empty logon
                        // name stores an empty string instead.
                        SAMName = logonNameTemp.Substring(0, length);
                    }
                    else
                    {
                        SAMName = "";
                    }
                }
                // Restored so that later edits in the property grid are again treated as user
                // input.
                ignoreChange = false;
            }
            else
            {
                // When generation is off, every derived name the user did not set is cleared to
                // null. The setters store null without changing any flag.
                if (!cnChanged)
                {
                    CNName = null;
                }
                if (!displayNameChanged)
                {
                    DisplayName = null;
                }
                if (!samChanged)
                {
                    SAMName = null;
                }
                if (!upnChanged)
                {
                    UPNName = null;
                }
            }
        }
    }
    #endregion
}
#pragma warning restore 1591
