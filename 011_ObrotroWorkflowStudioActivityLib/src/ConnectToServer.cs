/*
 * Defines the workflow activity that opens a XenServer session and publishes it through
 * ConnectionOutput for later activities to use. At design time its properties are edited in the
 * grid and checked by ConnectToHostValidator. The password is kept in PasswordProperty as the
 * GetString form of an EncryptedPasswordInfo, and Password, HiddenPassword and PasswordData all
 * read and write it there. At run time Execute expands string properties, converts the port, logs
 * in and stores the session, turning XenAPI failures into XenServerException.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    [Designer(typeof(BaseActivityDesigner))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [BaseActivityDesignerAttribute(ImageResourceName = @"Resources.000_ConnectToServer_h32bit_32.png", AssemblyType = typeof(ConnectToServer))]
    [System.Drawing.ToolboxBitmap(typeof(ConnectToServer), "Resources.000_ConnectToServer_h32bit_16.png")]
    [System.ComponentModel.DisplayName("Connect To Server")]
    [System.ComponentModel.Description("Connects to the specified XenServer device. Subsequent activities in a workflow automatically bind to the first connection defined.")]
    [ActivityTreePath("Obrotro XenServer")]
    [ActivityValidator(typeof(ConnectToHostValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    public class ConnectToServer : XenServerActivityBase
    {
        /// <summary>
        /// Each property's value lives in its registered DependencyProperty so the workflow runtime
        /// can bind and serialize it; Port and ConnectionOutput are typed object so they can hold a
        /// binding or any of the types their BindTypes list.
        /// </summary>
        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(System.String), typeof(ConnectToServer));
        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(System.Object), typeof(ConnectToServer));
        public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(System.String), typeof(ConnectToServer));
        public static DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(System.String), typeof(ConnectToServer));
        public static DependencyProperty ConnectionOutputProperty = DependencyProperty.Register("ConnectionOutput", typeof(System.Object), typeof(ConnectToServer));

        /// <summary>
        /// Seeds the defaults shown in the grid; the Password assignment goes through its setter,
        /// so it is stored through HiddenPassword like any later value.
        /// </summary>
        public ConnectToServer()
        {
            InitializeComponent();
            this.Port = "80";
            this.UserName = "root";
            this.Password = "";
        }

        /// <summary>
        /// Read and written straight through HostNameProperty with no checks;
        /// ConnectToHostValidator inspects only its binding.
        /// </summary>
        [Category("Parameters")]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValueAttribute("")]
        [DisplayName("Host Name or IP Address")]
        [Description("Specifies either the host name or IP address of the XenServer host to which you are connecting.")]
        public System.String HostName
        {
            get
            {
                return ((string)(base.GetValue(ConnectToServer.HostNameProperty)));
            }
            set
            {
                base.SetValue(ConnectToServer.HostNameProperty, value);
            }
        }
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValueAttribute("80")]
        [TextEditorOptions(SingleLineMode = true)]
        [BindTypes(typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte))]
        [Category("Parameters")]
        [DisplayName("Port")]
        [Description("Specifies the XenServer port number.")]
        [Browsable(true)]
        public object Port
        {
            get
            {
                return base.GetValue(ConnectToServer.PortProperty);
            }
            set
            {
                // A null assignment resets the port to "80" instead of clearing it, so reading
                // Port after a null set gives "80".
                base.SetValue(ConnectToServer.PortProperty, value == null ? "80" : value);
            }
        }

        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Parameters")]
        [DisplayName("UserName")]
        [Description("Specifies the user name required to connect to the XenServer.")]
        [DefaultValueAttribute("root")]
        public string UserName
        {
            get
            {
                return ((string)(base.GetValue(ConnectToServer.UserNameProperty)));
            }
            set
            {
                base.SetValue(ConnectToServer.UserNameProperty, value);
            }
        }

        [Description("Specifies the password required to connect to the remote XenServer. If the connection is to the local computer, this value is ignored.")]
        [DisplayName("Password")]
        [Editor(typeof(PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Parameters")]
        [Browsable(true)]
        [BindTypes(typeof(string))]
        public string Password
        {
            get
            {
                // When the stored data decodes to any type other than NotSet (plain text), the decoded text
                // is returned. Otherwise the raw stored string is returned.
                if ((HiddenPassword != null) && (HiddenPassword.encryptionType != CTXPasswordEncryptionType.NotSet))
                {
                    return HiddenPassword.ToString();
                }
                else
                {
                    return ((string)(base.GetValue(ConnectToServer.PasswordProperty)));
                }
            }

            set
            {
                // A null value is ignored and the previous password stays; other text is stored
                // only when SetData accepts it, and otherwise the assignment is dropped without
                // notice.
                if (value != null)
                {
                    EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                    if (password.SetData(value))
                    {
                        HiddenPassword = password;
                    }
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                // Builds a fresh object from the stored string on every read, so it always
                // reflects the current PasswordProperty value and is never null; changing the
                // returned object does not change the activity until it is assigned back.
                EncryptedPasswordInfo _HiddenPassword = new EncryptedPasswordInfo();
                string _Password = ((string)(base.GetValue(ConnectToServer.PasswordProperty)));
                if (_Password != null)
                {
                    _HiddenPassword.SetData(_Password);
                }
                return _HiddenPassword;
            }
            set
            {
                // Stores the object's GetString form, which the getter feeds back into SetData on
                // the next read; a null value clears the stored password.
                if (value != null)
                {
                    base.SetValue(ConnectToServer.PasswordProperty, value.GetString());
                }
                else
                {
                    base.SetValue(ConnectToServer.PasswordProperty, null);
                }
            }
        }

        /// <summary>
        /// This is the property the designer serializes; HiddenPassword is hidden from
        /// serialization. The setter accepts any data that SetData takes unless its type is
        /// NotSet (plain text).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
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
            set
            {

                EncryptedPasswordInfo password = new EncryptedPasswordInfo();

                if ((password.SetData(value)) && (password.encryptionType != CTXPasswordEncryptionType.NotSet))
                {
                    HiddenPassword = password;
                }
            }
        }



        /// <summary>
        /// ReadOnly and Output mark this as a value produced by Execute for other activities to
        /// bind to; BindTypes limits those bindings to Session.
        /// </summary>
        [ReadOnly(true)]
        [BindTypes(typeof(Session))]
        [Category("Read-Only Output")]
        [Output]
        [DisplayName("Output Connection")]
        [Browsable(true)]
        [Description("Contains the connection object for the XenServer connection. Subsequent activities in a workflow automatically bind to the first connection defined. To override the automatic connection, specify a binding for the Connection parameter in subsequent activities. This is a read-only output parameter.")]
        public object ConnectionOutput
        {
            get
            {
                return base.GetValue(ConnectToServer.ConnectionOutputProperty);
            }
            set
            {
                base.SetValue(ConnectToServer.ConnectionOutputProperty, value);
            }
        }

        [Browsable(false)]
        public override Session XenServerConnection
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

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before any property is read, so the values used below are the ones after
            // expansion.
            ExpandStringProperties(executionContext.Activity);
            try
            {
                // Port may hold a string or any of its bind types, so it is converted to an int
                // before the session is created.
                int _XenPort = LocalUtilities.ConvertObjectToInt32(Port);
                Session session = new Session(HostName, _XenPort);
                // GetPasswordValue is given both the Password text and the HiddenPassword object
                // to produce the login password; a rejected login surfaces as the XenAPI Failure
                // caught below.
                session.login_with_password(UserName, GlobalUtilities.GetPasswordValue(Password, HiddenPassword));
                // Assigned only after login succeeds, so a failed login leaves this output
                // untouched.
                ConnectionOutput = session;
            }

            catch (Failure ex)
            {
                // Only XenAPI Failure is translated here; any other exception leaves the method
                // unchanged.
                StringBuilder message = new StringBuilder();
                // The failure message is matched exactly: SESSION_AUTHENTICATION_FAILED gets an
                // authentication message and every other failure a generic one, with the original
                // kept as the inner exception.
                switch (ex.Message)
                {
                    case "SESSION_AUTHENTICATION_FAILED":
                        message.Append("Authentication with XenServer failed. Invalid username/password");
                        break;
                    default:
                        message.Append("Connection to XenServer failed.");
                        break;

                }
                throw new XenServerException(message.ToString(), ex);
            }
            // Returning Closed tells the runtime the activity finished synchronously.
            return ActivityExecutionStatus.Closed;
        }

        [DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "connectToServer";
        }
    }
}
