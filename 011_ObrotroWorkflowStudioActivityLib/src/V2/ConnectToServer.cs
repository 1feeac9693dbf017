using System.ComponentModel;
using System.Diagnostics;
using System;
using System.Drawing;
using System.Text;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using XenAPI;

    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]   //Adding a Custom Serializer for keeping the Bindings in Insertion Order
    [Designer(typeof(BaseActivityDesigner)), BaseActivityDesigner(ImageResourceName = "Resources.000_ConnectToServer_h32bit_32.png", AssemblyType = typeof(ConnectToServer))]
    [LocDisplayName("ActivityName_ConnectToServer", typeof(ConnectToServer))]
    [ActivityTreePath("ActivityTreePath_XenServer", typeof(ConnectToServer))]
    [LocDescription("ActivityDesc_ConnectToServer", typeof(ConnectToServer))]
    [ToolboxBitmap(typeof(ConnectToServer), "Resources.000_ConnectToServer_h32bit_16.png")]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidator(typeof(ConnectToHostValidator))]
    public class ConnectToServer : XenServerActivityBase
    {
        #region Method InitializeComponent

        /// <summary>
        /// This method is required for Visual Studio's code designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "connectToServer";
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ConnectToServer()
        {
            InitializeComponent();

            // Setting Default Values.
            Port = Resources.PropDefVal_XSPort;
            UserName = Resources.PropDefVal_XSUserName;
            // This assignment goes through the encrypting Password setter, so the value is stored
            // only if EncryptedPasswordInfo.SetData accepts it.
            Password = Resources.PropDefVal_BlankStr;
        }
        #endregion

        #region Dependency Properties and Data Methods
        // Dependency Properties

        // Property HostName
        //
        // StringDependencyProperty to hold the HostName property.
        // This dependency property indicates the hostname or IP Address of the XenServer Pool Master.
        //
        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(string), typeof(ConnectToServer));
        [LocDefaultValue(typeof(string), "PropDefVal_BlankStr", typeof(ConnectToServer))]
        [LocDisplayName("PropName_HostName", typeof(ConnectToServer))]
        [LocDescription("PropDesc_HostName", typeof(ConnectToServer))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ConnectToServer))]
        public string HostName
        {
            get
            {
                return ((string)(base.GetValue(HostNameProperty)));
            }
            set
            {
                base.SetValue(HostNameProperty, value);
            }
        }

        // Property Port
        //
        // ObjectDependencyProperty to hold the Port property.
        // This dependency property indicates the Port on which XenServer is running.
        //
        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(object), typeof(ConnectToServer));
        [LocDisplayName("PropName_Port", typeof(ConnectToServer))]
        [LocDefaultValue(typeof(object), "PropDefVal_XSPort", typeof(ConnectToServer))]
        [LocDescription("PropDesc_Port", typeof(ConnectToServer))]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte) })]
        [TextEditorOptions(SingleLineMode = true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ConnectToServer))]
        public object Port
        {
            get
            {
                return base.GetValue(PortProperty);
            }
            set
            {
                //WorkflowDesigner PropertyGrid will pass in an null on reset, causing an exception
                //Code added to trap and set to default value
                base.SetValue(PortProperty, (value == null ? "80" : value ));
            }
        }

        // Property UserName
        //
        // StringDependencyProperty to hold the UserName property.
        // This dependency property indicates the Username to use when connecting to Xenserver.
        //
        public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(ConnectToServer));
        [LocDisplayName("PropName_XSUserName", typeof(ConnectToServer))]
        [LocDefaultValue(typeof(string), "PropDefVal_XSUserName", typeof(ConnectToServer))]
        [LocDescription("PropDesc_XSUserName", typeof(ConnectToServer))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ConnectToServer))]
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

        // Property Password
        //
        // StringDependencyProperty to hold the Password property.
        // This dependency property indicates the Password to use when connecting to Xenserver.
        //
        public static DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(ConnectToServer));
        [LocDisplayName("PropName_XSPassword", typeof(ConnectToServer))]
        [BindTypes(new Type[] { typeof(string) })]
        [LocDescription("PropDesc_XSPassword", typeof(ConnectToServer))]
        [Editor(typeof(PasswordEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ConnectToServer))]
        public object Password
        {
            // When the stored password reports an encryption type other than NotSet (plain text), the
            // text comes from HiddenPassword.ToString() instead of the raw stored string.
            get
            {
                //PasswordData is stored in the Password property for future reference.
                //HiddenPassword is used to retrieve back the decrypted password when serialized.
                if ((HiddenPassword != null) && (HiddenPassword.encryptionType != CTXPasswordEncryptionType.NotSet))
                    return HiddenPassword.ToString();
                else
                    return ((string)(base.GetValue(PasswordProperty)));
            }
            set
            {
                // A null assignment is ignored and the current password is kept. Clearing is only
                // possible by setting HiddenPassword to null.
                if (value != null)
                {
                    EncryptedPasswordInfo PasswordInfo = new EncryptedPasswordInfo();
                    if (PasswordInfo.SetData(value.ToString()))
                        HiddenPassword = PasswordInfo;
                }            
            }
        }

        // Property HiddenPassword
        // 
        // This is a hidden property that has a serializable out come. This property is used to hide sensitive password
        // information in the .XAML File
        // When the XAML is serialized the password will be stored in an encrypted form.
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EncryptedPasswordInfo HiddenPassword
        {
            // A new EncryptedPasswordInfo is built on every read. This getter therefore never
            // returns null, and changes made to the returned object are not stored back.
            get
            {
                EncryptedPasswordInfo HiddenPassword = new EncryptedPasswordInfo();
                string password = ((string)(base.GetValue(PasswordProperty)));
                if (password != null)
                    HiddenPassword.SetData(password);
                return HiddenPassword;
            }
            set
            {
                // Stores whatever GetString() returns; null clears the stored password.
                if (value != null)
                    base.SetValue(PasswordProperty, value.GetString());
                else
                    base.SetValue(PasswordProperty, null);
            }
        }

        // Property PasswordData
        //
        // This is a hidden property that has a serializable out come. This property is used to hide sensitive password
        // information in the .XAML File
        // When the XAML is serialized the password will be stored in an encrypted form.
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string PasswordData
        {

            // This is the member written to XAML, since HiddenPassword is hidden from
            // serialization. Its value comes from GetString() on a freshly built HiddenPassword.
            get
            {
                if (HiddenPassword != null)
                    return (HiddenPassword.GetString());
                else
                    return (null);
            }
            // On load, a value is taken only when SetData succeeds and reports an encryption type
            // other than NotSet (plain text). Anything else is ignored and the current password is kept.
            set
            {
                EncryptedPasswordInfo HiddenPassword = new EncryptedPasswordInfo();
                if (HiddenPassword.SetData(value) && HiddenPassword.encryptionType != CTXPasswordEncryptionType.NotSet)
                    this.HiddenPassword = HiddenPassword;
            }
        }

        // Property ConnectionOutput
        //
        // ObjectDependencyProperty to hold the ConnectionOutput property.
        // This dependency property indicates the XenSession which was established
        //
        public static DependencyProperty ConnectionOutputProperty = DependencyProperty.Register("ConnectionOutput", typeof(object), typeof(ConnectToServer));
        // This property is read-only in the property grid and marked as output; its bind target is
        // limited to CTXXSSession.
        [BindTypes(new Type[] { typeof(CTXXSSession) })]
        [Output()]
        [LocDisplayName("PropName_XSConnectionOutput", typeof(ConnectToServer))]
        [LocDescription("PropDesc_XSConnectionOutput", typeof(ConnectToServer))]
        [LocCategory("PropCat_ListOutput", typeof(ConnectToServer))]
        [ReadOnly(true)]
        [Browsable(true)]
        public object ConnectionOutput
        {
            get
            {
                return base.GetValue(ConnectionOutputProperty);
            }
            set
            {
                base.SetValue(ConnectionOutputProperty, value);
            }
        }


        #endregion

        #region Properties helpIndex
        /// <summary>
        /// This property gets and sets the XenSession established by this activity.
        /// </summary>
        /// 

        [Browsable(false)]
        public override CTXXSSession XenServerConnection
        {
            get
            {
                return base.XenServerConnection;
            }
            set
            {
                base.XenServerConnection = value;
            }
        }

        #endregion
        #region PassCertificate Validation

        // Callback for Certificate Validation operations

        private bool CertificatePolicyValidator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A server certificate is accepted only when SSL reports no policy errors. A name
            // mismatch, an untrusted chain or a missing certificate makes the handshake fail.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        #endregion

        #region Execute Method
        /// <summary>
        /// Overriden Execute Function
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //Maintain the current certificate validation delegate to restore later
            RemoteCertificateValidationCallback currentValidationDelegate = ServicePointManager.ServerCertificateValidationCallback;
            //Set custom Certificate Validation Policy
            RemoteCertificateValidationCallback customValidationPolicyDelegate = new RemoteCertificateValidationCallback(CertificatePolicyValidator);
            // ServicePointManager's callback is static for the whole application domain, so while
            // this call runs every HTTPS request in the process uses CertificatePolicyValidator.
            // The previous callback is saved above and put back in the finally block, on success
            // and on failure alike.
            ServicePointManager.ServerCertificateValidationCallback = customValidationPolicyDelegate;

            //Expand any string properties which may be referencing any workflow variables.
            Activity rootActivity = executionContext.Activity;
            ExpandStringProperties(rootActivity);

            try
            {
                //Establish a new connection to the server.
                CTXXSSession xenSession = null;
                // Port is an object so that it can be bound to any of the types listed on the
                // property. It is turned into an Int32 only here, after the string properties have
                // been expanded.
                int XSPagePort = LocalUtilities.ConvertObjectToInt32(Port);
                xenSession = new CTXXSSession(HostName, XSPagePort, UserName, GlobalUtilities.GetPasswordValue(Password, HiddenPassword));
                // The new session is exposed through the ConnectionOutput output property, whose
                // bindings are limited to CTXXSSession.
                ConnectionOutput = xenSession;
            }
            catch (Failure ex)
            {
                StringBuilder ExceptionMessage = new StringBuilder();

                // Only a message equal to SESSION_AUTHENTICATION_FAILED maps to the authentication
                // error text. A null message or any other code gets the generic connection-failure
                // text.
                if (ex.Message != null && ex.Message.CompareTo("SESSION_AUTHENTICATION_FAILED") == 0)
                {
                    ExceptionMessage.Append(Resources.ERR_XS_AuthenticationFailed);
                }
                else
                {
                    ExceptionMessage.Append(Resources.ERR_XS_ConnectionFailed);
                }
                // The original Failure travels as the inner exception, so the XenAPI error details
                // stay available.
                throw new XenServerException(ExceptionMessage.ToString(), ex);
            }
            finally
            {
                //Restore original certificate validation delegate
                ServicePointManager.ServerCertificateValidationCallback = currentValidationDelegate;
                }


            //Return Closed. This activity has  completed its execution permenantly.
            //No other methods will be invoked by the runtime.
            return ActivityExecutionStatus.Closed;
        }
        #endregion

    }
    #region ShutdownVMValidator

    /// <summary>
    /// Force is checked with ValidateObjectBindings, and also as a string boolean when that returns
    /// false. VMInput must be bound and StopOnError is checked. Base-class errors come first.
    /// </summary>
    public class ShutdownVMValidator : XenServerActivityBaseValidator
    {

        /// <summary>
        /// This function is used to validate the ShutdownVM activity.
        /// </summary>
        /// <param name="manager">The Validation Manager</param>
        /// <param name="obj">A reference to the object which is being validated, in this case an activity</param>
        /// <returns>A ValidationErrorCollection, containing all the validation errors in the activity.</returns>
        /// 

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            //Note :: This function validates properties which are Dependency properties only. 
            //The .NET framework libraries don't validate normal type properties.

            ShutdownVM shutdownVM = obj as ShutdownVM;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            //Call Base Class Validate
            validationErrors = base.Validate(manager, obj);

            // Base-class errors are returned even for an unparented activity or an object that is
            // not a ShutdownVM. The checks below run only for ShutdownVM activities that are
            // placed in a workflow.
            if ((shutdownVM != null) && (shutdownVM.Parent != null))
            {
                //Validate if properties are correctly set / bound.
                if (!LocalUtilities.ValidateObjectBindings(shutdownVM, ShutdownVM.ForceProperty, shutdownVM.Force, ref validationErrors))
                    LocalUtilities.ValidateStringAsBoolean(shutdownVM, ShutdownVM.ForceProperty, shutdownVM.Force.ToString(), ref validationErrors);

                // A literal value does not count, because VMInput needs a binding. The error, code
                // 101, is an error rather than a warning and is attached to the VMInput property.
                if (!shutdownVM.IsBindingSet(ShutdownVM.VMInputProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(shutdownVM, ShutdownVM.VMInputProperty.Name)), 101, false, ShutdownVM.VMInputProperty.Name));
                }
                
                //Validate if StopOnError is properly set
                LocalUtilities.ValidateStopOnError(shutdownVM, ref validationErrors);
            }
            return validationErrors;
        }
    }
    #endregion
}
