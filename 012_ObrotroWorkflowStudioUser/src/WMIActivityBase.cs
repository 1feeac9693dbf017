/*
 * Defines a workflow activity that builds a WQL select statement from designer-set properties,
 * runs it in a PowerShell runspace, and stores the returned objects in Output. Each setting is
 * kept in a dependency property. Password, HiddenPassword and PasswordData are three views over
 * the one string stored in PasswordProperty. Execute works out the target computer and
 * credentials, builds the select list and where clause (one AppendQueryFilter call per comparison
 * operator), opens a runspace, checks that the class exists in the namespace, and then runs the
 * query through InvokePipeline, which retries while the pipeline reports that it is already
 * executing. The file also declares attribute classes that carry cmdlet, parameter, task and
 * connection metadata in public fields.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Text;
using System.Management.Automation.Runspaces;
using System.Net;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Security;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Globalization;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
namespace Obrotro.WorkflowStudio.User
{
    /// <summary>
    /// WMIActivityBaseValidator performs design-time validation, and BindingListSerializer handles
    /// writing the activity to workflow markup; the BindingList-valued properties below are stored
    /// through it.
    /// </summary>
    [ActivityValidator(typeof(WMIActivityBaseValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class WMIActivityBase : PSActivityBase
    {
        #region Dependency Properties
        /// <summary>
        /// Forwards to the base Input unchanged and only hides it from the property grid; Execute
        /// never reads Input, because the query comes entirely from the properties below.
        /// </summary>
        [Browsable(false)]
        public override object Input
        {
            get
            {
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }
        /// <summary>
        /// Holds the namespace passed both to the class-existence check and to the query; the
        /// constructor fills it with EnglishOnly.WMI_DefaultNamespace, and Execute uses that
        /// default again whenever the value is null or empty.
        /// </summary>
        public static DependencyProperty WMINamespaceProperty = DependencyProperty.Register("WMINamespace", typeof(string), typeof(WMIActivityBase));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_Namespace", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Parameters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_Namespace", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDefaultValueAttribute(typeof(String), "WMI_DefaultNamespace", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.EnglishOnly")]
        [Browsable(true)]
        public virtual string WMINamespace
        {
            get
            {
                return (string)GetValue(WMINamespaceProperty);
            }
            set
            {
                SetValue(WMINamespaceProperty, value);
            }
        }

        /// <summary>
        /// The class name does two jobs: it follows " from " in the query text, and it is passed as
        /// $wmiClassName to the existence check, which throws ERR_WMIClassNotFound when no class in
        /// the namespace has this name.
        /// </summary>
        public static DependencyProperty WMIClassProperty = DependencyProperty.Register("WMIClass", typeof(string), typeof(WMIActivityBase));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_Class", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Parameters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_Class", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual string WMIClass
        {
            get
            {
                return (string)GetValue(WMIClassProperty);
            }
            set
            {
                SetValue(WMIClassProperty, value);
            }
        }

        /// <summary>
        /// Each StringEdit's Value becomes one column of the select list, in list order and
        /// separated by commas; an empty list makes Execute select "*".
        /// </summary>
        public static DependencyProperty QueryPropsProperty = DependencyProperty.Register("QueryProps", typeof(BindingList<StringEdit>), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_QueryProps", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Parameters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_QueryProps", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [Editor(typeof(NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BindingList<StringEdit> QueryProps
        {
            get
            {
                return ((BindingList<StringEdit>)GetValue(QueryPropsProperty));
            }
            set
            {
                SetValue(QueryPropsProperty, value);
            }
        }

        /// <summary>
        /// Each VariableEdit becomes a Name='Value' term; terms inside this list and across the
        /// four filter lists are all joined with " and ", so a row must meet every condition.
        /// </summary>
        public static DependencyProperty FilterEqualProperty = DependencyProperty.Register("FilterEqual", typeof(BindingList<VariableEdit>), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_FilterEquals", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Filters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_FilterEquals", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DefaultValue(null)]
        [Editor(typeof(NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BindingList<VariableEdit> FilterEqual
        {
            get
            {
                return ((BindingList<VariableEdit>)GetValue(FilterEqualProperty));
            }
            set
            {
                SetValue(FilterEqualProperty, value);
            }
        }

        public static DependencyProperty FilterNotEqualProperty = DependencyProperty.Register("FilterNotEqual", typeof(BindingList<VariableEdit>), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_FilterNotEqual", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Filters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_FilterNotEqual", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DefaultValue(null)]
        [Editor(typeof(NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BindingList<VariableEdit> FilterNotEqual
        {
            get
            {
                return ((BindingList<VariableEdit>)GetValue(FilterNotEqualProperty));
            }
            set
            {
                SetValue(FilterNotEqualProperty, value);
            }
        }

        public static DependencyProperty FilterGreaterThanProperty = DependencyProperty.Register("FilterGreaterThan", typeof(BindingList<VariableEdit>), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_FilterGreater", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Filters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_FilterGreater", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DefaultValue(null)]
        [Editor(typeof(NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BindingList<VariableEdit> FilterGreaterThan
        {
            get
            {
                return ((BindingList<VariableEdit>)GetValue(FilterGreaterThanProperty));
            }
            set
            {
                SetValue(FilterGreaterThanProperty, value);
            }
        }

        public static DependencyProperty FilterLessThanProperty = DependencyProperty.Register("FilterLessThan", typeof(BindingList<VariableEdit>), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_FilterLess", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Filters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_FilterLess", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DefaultValue(null)]
        [Editor(typeof(NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BindingList<VariableEdit> FilterLessThan
        {
            get
            {
                return ((BindingList<VariableEdit>)GetValue(FilterLessThanProperty));
            }
            set
            {
                SetValue(FilterLessThanProperty, value);
            }
        }

        /// <summary>
        /// A null value means the local machine ("."); any other value is trimmed and resolved
        /// through DNS in Execute, so a name that DNS cannot resolve makes Execute throw before a
        /// runspace is opened.
        /// </summary>
        public static DependencyProperty ComputerProperty = DependencyProperty.Register("Computer", typeof(string), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_Computer", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Parameters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_Computer", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DefaultValue("")]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Computer
        {
            get
            {
                return (string)GetValue(ComputerProperty);
            }
            set
            {
                SetValue(ComputerProperty, value);
            }
        }

        /// <summary>
        /// Read only when the target computer resolves to a host other than localhost; for local
        /// targets the user name and password are left empty and no credential is sent.
        /// </summary>
        public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_UserName", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Parameters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_UserName", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DefaultValue("")]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string UserName
        {
            get
            {
                return (string)GetValue(UserNameProperty);
            }
            set
            {
                SetValue(UserNameProperty, value);
            }
        }

        /// <summary>
        /// Registered as a string. Through HiddenPassword it holds the GetString form of an
        /// EncryptedPasswordInfo, but an unencrypted string read from older markup can also sit
        /// here.
        /// </summary>
        public static DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(String), typeof(WMIActivityBase));
        [LocDescriptionAttribute("PropDesc_WMIActivityBase_Pswd", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategoryAttribute("Parameters", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDisplayNameAttribute("PropName_WMIActivityBase_Pswd", typeof(WMIActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [BindTypes(new Type[] { typeof(string) })]
        [Browsable(true)]
        [Editor(typeof(PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object Password
        {
            // HiddenPassword always builds a new object, so the branch depends only on whether the
            // stored string parses to an encryption type other than NotSet.
            get
            {
                // Use HiddenPassword if its not plaintext (backward compitable)
                if ((HiddenPassword != null) && (CTXPasswordEncryptionType.NotSet != HiddenPassword.encryptionType))
                {
                    // Return string for password editor.
                    return HiddenPassword.ToString();
                }
                else
                {
                    return GetValue(PasswordProperty);
                }
            }
            set
            {
                // A null value is ignored and leaves the stored password as it was; the same
                // happens when SetData rejects the text, so the editor cannot clear the password
                // through this setter.
                if (null != value)
                {
                    EncryptedPasswordInfo passwordValue = new EncryptedPasswordInfo();
                    if (passwordValue.SetData(value.ToString()))
                    {
                        HiddenPassword = passwordValue;
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo HiddenPassword
        {
            // Parses a fresh EncryptedPasswordInfo from the stored string on every read, so
            // changes to the returned object are not kept unless it is assigned back; when nothing
            // is stored, the new instance is returned without SetData being called.
            get
            {
                EncryptedPasswordInfo passwordValue = new EncryptedPasswordInfo();
                string val = (string)GetValue(PasswordProperty);
                if (val != null)
                {
                    passwordValue.SetData(val);
                }
                return passwordValue;
            }
            set
            {
                // Stores the object's GetString form, which the getter parses back; assigning null
                // clears the stored password.
                if (null != value)
                {
                    SetValue(PasswordProperty, value.GetString());
                }
                else
                {
                    SetValue(PasswordProperty, null);
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid but visible to the designer serializer, so this string is
        /// the persisted form of the password.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PasswordData
        {
            get
            {
                if (null != HiddenPassword)
                {
                    return HiddenPassword.GetString();
                }
                return null;
            }
            // Accepts only text that SetData parses and whose encryption type is not NotSet;
            // plaintext or unparsable values are dropped and the stored password stays unchanged.
            set
            {
                EncryptedPasswordInfo passwordValue = new EncryptedPasswordInfo();
                if (passwordValue.SetData(value))
                {
                    // Encrypted passwords only
                    if (CTXPasswordEncryptionType.NotSet != passwordValue.encryptionType)
                    {
                        HiddenPassword = passwordValue;
                    }
                }
            }
        }

        #endregion Dependency Properties
        #region Public Methods and Operators

        /// <summary>
        /// Execute reads Count on all five lists without checking for null, so these assignments
        /// are what let a freshly created activity run; the namespace default is applied here as
        /// well as by the default-value attribute.
        /// </summary>
        public WMIActivityBase()
        {
            // Ensure you don't instantiate a generic list here. Lists *must* be created on a per item basis.
            InitializeComponent();
            WMINamespace = EnglishOnly.WMI_DefaultNamespace;
            QueryProps = new BindingList<StringEdit>();
            FilterEqual = new BindingList<VariableEdit>();
            FilterGreaterThan = new BindingList<VariableEdit>();
            FilterLessThan = new BindingList<VariableEdit>();
            FilterNotEqual = new BindingList<VariableEdit>();
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Execute the activity contents. All developer code for custom activities should start here.
        /// </summary>
        /// <param name="executionContext">Runtime workflow elements and methods</param>
        /// <returns>Required execution status</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expand WF string variables
            ExpandStringProperties(executionContext.Activity);
            Runspace runSpace = null;
            Command cmd;
            string strQuery;
            Collection<PSObject> results;

            string wmiComputer = "";
            string wmiUser = "";
            string wmiPassword = "";

            // Picks the target: null means ".", otherwise the trimmed name and "localhost" are
            // both resolved and their canonical host names compared. Matching names are treated as
            // local, and credentials are collected only when they differ.
            if (Computer == null)
            {
                wmiComputer = ".";
            }
            else
            {
                wmiComputer = Computer.Trim();
                IPHostEntry entryTargetComputer = Dns.GetHostEntry(wmiComputer);
                IPHostEntry entryLocalHost = Dns.GetHostEntry("localhost");
                if (entryTargetComputer.HostName == entryLocalHost.HostName)
                {
                    wmiComputer = ".";
                }
                else
                {
                    if (UserName != null)
                    {
                        wmiUser = UserName.Trim();
                    }
                    if (Password != null)
                    {
                        // The password text comes from GlobalUtilities.GetPasswordValue, which is
                        // given both the editor-facing value and the decoded HiddenPassword.
                        wmiPassword = GlobalUtilities.GetPasswordValue(Password, HiddenPassword);
                    }
                }
            }
            
            // Contruct new wmi query
            StringBuilder stbWMIQuery = new StringBuilder();
            // Builds the statement in order: select list, class, then filters. Example: QueryProps
            // Name and ProcessId, WMIClass Win32_Process and one equality filter Name=notepad.exe
            // give "Select Name,ProcessId from Win32_Process where Name='notepad.exe'".
            stbWMIQuery.Append("Select ");
            int i = 0;
            if (QueryProps.Count > 0)
            {
                foreach (StringEdit strProp in QueryProps)
                {
                    if (i > 0)
                    {
                        stbWMIQuery.Append(",");
                    }
                    stbWMIQuery.Append(strProp.Value.ToString());
                    i++;
                }
            }
            else
            { stbWMIQuery.Append("*"); }
            stbWMIQuery.Append(" from " + WMIClass);
            // " where " is added only when some list has entries, and each " and " is added only
            // when text already follows " where " and the next list is non-empty. Example: with
            // only NotEqual A=x and LessThan B=y filled, the result is " where A<>'x' and B<'y'",
            // with no leading or doubled " and ".
            if (FilterEqual.Count > 0 || FilterNotEqual.Count > 0 || FilterGreaterThan.Count > 0 || FilterLessThan.Count > 0)
            {
                stbWMIQuery.Append(" where ");
                stbWMIQuery.Append(AppendQueryFilter(FilterEqual, "="));
                if (!stbWMIQuery.ToString().EndsWith(" where ", StringComparison.OrdinalIgnoreCase) && FilterNotEqual.Count > 0)
                {
                    stbWMIQuery.Append(" and ");
                }
                stbWMIQuery.Append(AppendQueryFilter(FilterNotEqual, "<>"));
                if (!stbWMIQuery.ToString().EndsWith(" where ", StringComparison.OrdinalIgnoreCase) && FilterGreaterThan.Count > 0)
                {
                    stbWMIQuery.Append(" and ");
                }
                stbWMIQuery.Append(AppendQueryFilter(FilterGreaterThan, ">"));
                if (!stbWMIQuery.ToString().EndsWith(" where ", StringComparison.OrdinalIgnoreCase) && FilterLessThan.Count > 0)
                {
                    stbWMIQuery.Append(" and ");
                }
                stbWMIQuery.Append(AppendQueryFilter(FilterLessThan, "<"));
            }

            if (null == runSpace)
            {
                // One runspace serves both pipelines below, so the variables set on its session
                // state are visible to the existence check; the finally block disposes it on both
                // success and failure.
                runSpace = RunspaceFactory.CreateRunspace();
                runSpace.Open();
            }
            try
            {
            // An empty or null namespace falls back to the default, so the existence check and the
            // query always name the same namespace.
            string wmiNamespace = string.IsNullOrEmpty(WMINamespace) ? EnglishOnly.WMI_DefaultNamespace : WMINamespace;
            // The class and namespace names are handed to the script as variables rather than
            // spliced into the script text.
            runSpace.SessionStateProxy.SetVariable("wmiClassName", WMIClass);
            runSpace.SessionStateProxy.SetVariable("wmiNamespace", wmiNamespace);
            // Checks the class before running the query by listing every class in the namespace
            // and keeping those named $wmiClassName; PowerShell's -eq compares strings
            // case-insensitively, and the true flag makes the command text run as a script.
            using (Pipeline pipeClassCommand = runSpace.CreatePipeline())
            {
                cmd = new Command("Get-WMIObject -list -Namespace $wmiNamespace | Where-Object {$_.Name -eq $wmiClassName}", true);
                pipeClassCommand.Commands.Add(cmd);
                Collection<PSObject> wmiClassObjects = InvokePipeline(pipeClassCommand);
                if (wmiClassObjects.Count == 0)
                    throw new Exception(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ERR_WMIClassNotFound, WMIClass));
            }

            using (Pipeline pipeCommand = runSpace.CreatePipeline())
            {
                // The real query goes through the cmdlet and parameter names held in EnglishOnly,
                // passed as structured parameters together with the resolved namespace.
                cmd = new Command(EnglishOnly.CmdletName_GetWmiObject);
                cmd.Parameters.Add(EnglishOnly.ParamName_Query, stbWMIQuery.ToString());
                cmd.Parameters.Add("Namespace", wmiNamespace);

                // ComputerName is added only for a remote target; an empty name, "." or this
                // machine's own name (compared case-insensitively) all run the query locally.
                if (wmiComputer.Length > 0 && !wmiComputer.Equals(".") && !wmiComputer.Equals(Environment.MachineName.ToString(), StringComparison.CurrentCultureIgnoreCase))
                {
                    cmd.Parameters.Add(EnglishOnly.ParamName_ComputerName, wmiComputer.ToString());
                }
                // A credential is attached only when a user name is set; the password is copied
                // one character at a time into a SecureString, and an empty password gives an
                // empty SecureString.
                if (wmiUser.Length > 0)
                {
                    SecureString wmiSecurePassword = new SecureString();
                    foreach (char c in wmiPassword)
                    {
                        wmiSecurePassword.AppendChar(c);
                    }
                    PSCredential wmiCredential = new PSCredential(wmiUser.ToString(), wmiSecurePassword);
                    cmd.Parameters.Add(EnglishOnly.ParamName_Credential, wmiCredential);
                }
                pipeCommand.Commands.Add(cmd);

                // A null result (InvokePipeline gave up) and an empty result both throw, with the
                // remote-machine message when Computer is non-empty. After the runspace is
                // disposed, a single object is stored in Output on its own, and anything else is
                // stored as the whole collection.
                results = InvokePipeline(pipeCommand);
                // Flag to throw
                if (results == null || results.Count == 0)
                {
                    if (Computer != null && Computer.Length > 0)
                    {
                        throw new Exception(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ERR_WMIReturnedNoDataRemoteMachine, Computer));
                    }
                    else
                    {
                        throw new Exception(Resource1.ERR_WMIReturnedNoDataLocalMachine);
                    }
                }
            }
            }
            finally
            {
                runSpace.Dispose();
            }
            // Return results
            if (results != null && results.Count == 1)
                Output = results[0];
            else
                Output = results;
            wmiPassword = "";  // clear password
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Joins the pairs of one list with " and " as Name, operator, quoted value; an empty list
        /// returns "". Backslashes are doubled before quotes are escaped, so the backslash added
        /// for a quote is not doubled again: O'Brien\x becomes 'O\'Brien\\x'. VariableName is
        /// inserted as it stands.
        /// </summary>
        private string AppendQueryFilter(BindingList<VariableEdit> Filter, string Operand)
        {
            StringBuilder stbFilter = new StringBuilder();
            int i = 0;
            foreach (VariableEdit FilterPair in Filter)
            {
                if (i > 0)
                { stbFilter.Append(" and "); }
                stbFilter.Append(FilterPair.VariableName + Operand.ToString() + "'" + FilterPair.Value.ToString().Replace("\\", "\\\\").Replace("'", "\\'") + "'");
                i++;
            }
            return stbFilter.ToString();
        }
        /// <summary>
        /// Keeps calling Invoke until it succeeds; a PSInvalidOperationException whose message
        /// contains the "already executing" text causes a 500 ms wait and another try, with no
        /// attempt count. Any other PSInvalidOperationException returns null, and other exception
        /// types propagate to Execute.
        /// </summary>
        private Collection<PSObject> InvokePipeline(Pipeline aPipeline)
        {
            Collection<PSObject> retVal = null;
            bool bSuccess = false;
            while (!bSuccess)
            {
                try
                {
                    retVal = aPipeline.Invoke();
                    bSuccess = true;
                }
                catch (PSInvalidOperationException aExc)
                {
                    if (aExc.Message.Contains(EnglishOnly.Const_APipelineAlreadyExecutingMessage))
                    {	// pipeline already executing, try again..
                        System.Threading.Thread.Sleep(500);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return retVal;
        }

        #endregion Methods

        #region 

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = global::Obrotro.WorkflowStudio.User.Resource1.WMI_WMIActivityBase_Name;
        }

        #endregion 
    }

    /// <summary>
    /// Carries no data; only its presence on a type has meaning.
    /// </summary>
    public class HideActivityInToolboxOnImportAttribute : Attribute
    {
        #region Public Constructors

        public HideActivityInToolboxOnImportAttribute()
        { }

        #endregion Public Constructors
    }

    // Information to be used by the auto-generator
    public class CTXPSCmdletInfoAttribute : Attribute
    {
        #region Public Fields

        /// <summary>
        /// Cmdlet name and optional snap-in name, set only by the two constructors.
        /// </summary>
        public string CmdletName;
        public string SnapInName;

        #endregion Public Fields

        #region Public Constructors

        /// <summary>
        /// With one argument SnapInName stays null, which separates it from the two-argument form.
        /// </summary>
        public CTXPSCmdletInfoAttribute(string cmd)
        {
            CmdletName = cmd;
            SnapInName = null;
        }

        public CTXPSCmdletInfoAttribute(string cmd, string snapin)
        {
            CmdletName = cmd;
            SnapInName = snapin;
        }

        #endregion Public Constructors
    }

    /// <summary>
    /// Stores one task type name given at construction.
    /// </summary>
    public class TaskName : Attribute
    {
        public string TaskTypeName;
        public TaskName(string name)
        {
            TaskTypeName = name;
        }
    }

    /// <summary>
    /// Pairs an activity type name with the name of one of its dependency properties, both given as
    /// plain strings.
    /// </summary>
    public class GALRETIAConnectionInfoAttribute : Attribute
    {
        #region Public Fields

        public string ConnectionActivityType;
        public string ConnectionDependencyPropertyName;

        #endregion Public Fields

        #region Public Constructors

        public GALRETIAConnectionInfoAttribute(string activity, string property)
        {
            ConnectionActivityType = activity;
            ConnectionDependencyPropertyName = property;
        }

        #endregion Public Constructors
    }

    // Information to be used by the auto-generator
    public class CTXPSParameterInfoAttribute : Attribute
    {
        /// <summary>
        /// Unknown is the first member, so it has the value 0 and is what an unset AttributeType
        /// field holds.
        /// </summary>
        public enum GALRETIAAttributeType
        {
            Unknown,
            String,
            Int,
            Int32,
            Long,
            UInt,
            UInt32,
            ULong,
            Switch,
            StringList,
            IntList,
            Boolean,
            PSCredential,
            PSObject,
            PSObjectArray,
            Password,
            BoolString,
            Enumeration,
            Dictionary,
            Object,

            Guid,
            NonEmptyString,

        }

        public string PSAttributeName;
        public string DependencyPropertyName;
        public GALRETIAAttributeType AttributeType;
        /// <summary>
        /// Neither constructor sets these two fields; they are null unless assigned as named
        /// arguments where the attribute is applied.
        /// </summary>
        public string ConditionProp;
        public string ConditionValue;

        public CTXPSParameterInfoAttribute(string attributeName, GALRETIAAttributeType attrType)
        {
            PSAttributeName = attributeName;
            AttributeType = attrType;
        }

        /// <summary>
        /// AttributeType is not assigned here, so it stays Unknown.
        /// </summary>
        public CTXPSParameterInfoAttribute(string attributeName)
        {
            PSAttributeName = attributeName;
        }
    }
}
