using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using System.Text;
using System.Data;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Drawing.Design;

using Obrotro.Contracts.ProvisioningServices;
using SoapServer;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using ActivityAttributes = Obrotro.WorkflowStudio.CustomActivities.Designers;
using EditorAttributes = Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties;


namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    [ToolboxBitmap(typeof(ConnectToPVS), "Resources.000_ConnectToPVS_h32bit_16.png")]
    [LocDisplayName("ActivityName_ConnectToPVS", typeof(ConnectToPVS))]         // Banner text at the top of the property editer
    [ActivityTreePath("ActivityTreePath_PVS", typeof(ConnectToPVS))]            // The toolbox tree path to which the activity will be added
    [LocDescription("ActivityDesc_ConnectToPVS", typeof(ConnectToPVS))]        // The tool tip message for the activity
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_ConnectToPVS_h32bit_32.png", AssemblyType = typeof(ConnectToPVS))]
    [ActivityValidator(typeof(ConnectToPVSValidator))]
    [Designer(typeof(BaseActivityDesigner))]
     public class ConnectToPVS : PVSActivityBase
    {
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "connectToPVS";
        }

        //  Custom activity dependency properties and standard properties

        public static DependencyProperty HostnameProperty = DependencyProperty.Register("Hostname", typeof(string), typeof(ConnectToPVS));
        [LocDisplayName("PropName_ConnectToPVS_Hostname", typeof(ConnectToPVS))]        // Display name for this property
        [LocCategory("Parameters", typeof(ConnectToPVS))]                               // Category in the designer under which this property is displayed
        [LocDescription("PropDesc_ConnectToPVS_Hostname", typeof(ConnectToPVS))]        // Description for this property
        [Browsable(true)]                                                               // Indicates this property is visible in the designer
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]      // Indicates this property is serialized in the XOML
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]                              // Allows this property to support binding to a variable
        public string Hostname
        {
            get
            {
                return (string)GetValue(HostnameProperty);
            }
            set
            {
                SetValue(HostnameProperty, value);
            }
        }

        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(object), typeof(ConnectToPVS));
        [LocDisplayName("PropName_ConnectToPVS_Port", typeof(ConnectToPVS))]        // Display name for this property
        [LocCategory("Parameters", typeof(ConnectToPVS))]                               // Category in the designer under which this property is displayed
        [LocDescription("PropDesc_ConnectToPVS_Port", typeof(ConnectToPVS))]        // Description for this property
        [LocDefaultValue(typeof(string), "ConnectToPVS_Port_DefaultValue", typeof(ConnectToPVS))]
        [Browsable(true)]                                                               // Indicates this property is visible in the designer
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]      // Indicates this property is serialized in the XOML
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(short),typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float),typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte) })]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]                              // Allows this property to support binding to a variable
        public object  Port
        {
            get
            {
                return (object)GetValue(PortProperty);
            }
            set
            {
                if ((value != null) && (value.ToString().Length > 0))   // Ensure that some value is assigned
                    SetValue(PortProperty, value);
                else
                    SetValue(PortProperty, Resources.ConnectToPVS_Port_DefaultValue);
            }
        }

        public static DependencyProperty ConnectProtocolProperty = DependencyProperty.Register("ConnectProtocol", typeof(object), typeof(ConnectToPVS));
        [LocDisplayName("PropName_ConnectToPVS_ConnectProtocol", typeof(ConnectToPVS))]        // Display name for this property
        [LocCategory("Parameters", typeof(ConnectToPVS))]                               // Category in the designer under which this property is displayed
        [LocDescription("PropDesc_ConnectToPVS_ConnectProtocol", typeof(ConnectToPVS))]        // Description for this property
        [Browsable(true)]                                                               // Indicates this property is visible in the designer
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]      // Indicates this property is serialized in the XOML
        [BindTypes(new Type[] { typeof(string)})]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]                              // Allows this property to support binding to a variable
        public string ConnectProtocol
        {
            get
            {
                DropDownList.listEntries = getConnectProtocols();
                return (string)GetValue(ConnectProtocolProperty);
            }
            set
            {
                if ((value != null) && (value.ToString().Length > 0))   // Ensure that some value is assigned
                    SetValue(ConnectProtocolProperty, value);
                else
                    SetValue(ConnectProtocolProperty, "HTTP");
            }
        }

        public static DependencyProperty UsernameProperty = DependencyProperty.Register("Username", typeof(string), typeof(ConnectToPVS));
        [LocDisplayName("PropName_ConnectToPVS_Username", typeof(ConnectToPVS))]        // Display name for this property
        [LocCategory("Parameters", typeof(ConnectToPVS))]                               // Category in the designer under which this property is displayed
        [LocDescription("PropDesc_ConnectToPVS_Username", typeof(ConnectToPVS))]        // Description for this property
        [Browsable(true)]                                                               // Indicates this property is visible in the designer
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]      // Indicates this property is serialized in the XOML
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]                              // Allows this property to support binding to a variable
        public string Username
        {
            get
            {
                return (string)GetValue(UsernameProperty);
            }
            set
            {
                SetValue(UsernameProperty, value);
            }
        }

        public static DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(ConnectToPVS));
        [LocDisplayName("PropName_ConnectToPVS_Password", typeof(ConnectToPVS))]        // Display name for this property
        [LocCategory("Parameters", typeof(ConnectToPVS))]                               // Category in the designer under which this property is displayed
        [LocDescription("PropDesc_ConnectToPVS_Password", typeof(ConnectToPVS))]        // Description for this property
        [Browsable(true)]                                                               // Indicates this property is visible in the designer
        [Editor(typeof(PasswordEditor), typeof(UITypeEditor))]              // Allows this property to support binding to a variable
        [BindTypes(new Type[] { typeof(string) })]
        public object Password
        {
            get
            {
                if (HiddenPassword != null && HiddenPassword.encryptionType != CTXPasswordEncryptionType.NotSet)
                    return HiddenPassword.ToString();
                else
                    return GetValue(PasswordProperty);
            }
            set
            {
                if (value != null)
                {
                    EncryptedPasswordInfo encryptedPasswordInfo = new EncryptedPasswordInfo();
                    if (encryptedPasswordInfo.SetData(value.ToString()))
                    {
                        HiddenPassword = encryptedPasswordInfo;
                    }
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                EncryptedPasswordInfo encryptedPasswordInfo = new EncryptedPasswordInfo();
                String encryptedPasswordString = (String)GetValue(PasswordProperty);
                if (encryptedPasswordString != null)
                {
                    encryptedPasswordInfo.SetData(encryptedPasswordString);
                }

                return encryptedPasswordInfo;
            }
            set
            {
                if (value != null)
                {
                    SetValue(PasswordProperty, value.GetString());
                }
                else
                {
                    SetValue(PasswordProperty, null);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(false)]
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
                EncryptedPasswordInfo encryptedPasswordInfo = new EncryptedPasswordInfo();
                if (encryptedPasswordInfo.SetData(value))
                {
                    if (encryptedPasswordInfo.encryptionType != CTXPasswordEncryptionType.NotSet)
                    {
                        HiddenPassword = encryptedPasswordInfo;
                    }
                }
            }
        }

        public static DependencyProperty DomainProperty = DependencyProperty.Register("Domain", typeof(string), typeof(ConnectToPVS));
        [LocDisplayName("PropName_ConnectToPVS_Domain", typeof(ConnectToPVS))]        // Display name for this property
        [LocCategory("Parameters", typeof(ConnectToPVS))]                               // Category in the designer under which this property is displayed
        [LocDescription("PropDesc_ConnectToPVS_Domain", typeof(ConnectToPVS))]        // Description for this property
        [Browsable(true)]                                                               // Indicates this property is visible in the designer
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]      // Indicates this property is serialized in the XOML
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]                              // Allows this property to support binding to a variable
        public string Domain
        {
            get
            {
                return (string)GetValue(DomainProperty);
            }
            set
            {
                SetValue(DomainProperty, value);
            }
        }

        [LocDisplayName("PropName_ConnectToPVS_Output", typeof(ConnectToPVS))]          // Display name for this property
        [LocCategory("ReadOnly", typeof(ConnectToPVS))]                                 // Category in the designer under which this property is displayed
        [LocDescription("PropDesc_ConnectToPVS_Output", typeof(ConnectToPVS))]          // Description for this property
        [Output()]                                                                      // Attribute applied to output parameters
        [ShowInWFSEditors()]                                                            // Attribute applied to output parameters
        [ReadOnly(true)]                                                                // Attribute applied to output parameters
        [Browsable(true)]                                                               // Indicates this property is visible in the designer
        [BindTypes(new Type[] {typeof(PVSConnection)})]
        public  override object Output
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

        [Browsable(false)]                                                              // Indicates this property is not visible in the designer
        public override object PVSConnection
        {
            get
            {
                return base.PVSConnection;
            }
            set
            {
                base.PVSConnection = value;
            }
        }

        public ConnectToPVS()
        {
            InitializeComponent();
            Port = Resources.ConnectToPVS_Port_DefaultValue;
            ConnectProtocol = "HTTP";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)  // Execution initiated when the workflow runs
        {
            this.ExpandStringProperties(executionContext.Activity);

            int localPortNumber = Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ConvertObjectToInt32(Port);
            string password = null;
            if (this.Password != null)
            {
                password = GlobalUtilities.GetPasswordValue(this.Password, this.HiddenPassword);
            }
            PVSConnection conn = new PVSConnection(Hostname, localPortNumber, ConnectProtocol, Username, password, Domain);
            Output = conn;

            return ActivityExecutionStatus.Closed;
        }
        private string[] getConnectProtocols()
		{
			 string[] r = new string[]{"HTTP", "TCP", "IPC"};
            return r;
		}
    }

    public class ConnectToPVSValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ConnectToPVS connectToPVSActivity = obj as ConnectToPVS;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if ((connectToPVSActivity != null) && (connectToPVSActivity.Parent != null))
            {
                if (!GlobalUtilities.StringValidates(connectToPVSActivity, connectToPVSActivity.Hostname, ConnectToPVS.HostnameProperty))
                {
                    validationErrors.Add(new ValidationError(
                        String.Format(Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties.Resources.ERR_Mandatory,
                            GlobalUtilities.GetPropertyDisplayName(connectToPVSActivity, ConnectToPVS.HostnameProperty.Name)),
                        (int)ValidationErrorPriorities.High, false, ConnectToPVS.HostnameProperty.Name));
                }
                if (!GlobalUtilities.StringValidates(connectToPVSActivity, connectToPVSActivity.Username, ConnectToPVS.UsernameProperty))
                {
                    validationErrors.Add(new ValidationError(
                        String.Format(Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties.Resources.ERR_Mandatory,
                            GlobalUtilities.GetPropertyDisplayName(connectToPVSActivity, ConnectToPVS.UsernameProperty.Name)),
                        (int)ValidationErrorPriorities.High, false, ConnectToPVS.UsernameProperty.Name));
                }
                if (!GlobalUtilities.StringValidates(connectToPVSActivity, connectToPVSActivity.Domain, ConnectToPVS.DomainProperty))
                {
                    validationErrors.Add(new ValidationError(
                        String.Format(Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties.Resources.ERR_Mandatory,
                            GlobalUtilities.GetPropertyDisplayName(connectToPVSActivity, ConnectToPVS.DomainProperty.Name)),
                        (int)ValidationErrorPriorities.High, false, ConnectToPVS.DomainProperty.Name));
                }
                if (!GlobalUtilities.PasswordValidates(connectToPVSActivity, connectToPVSActivity.HiddenPassword, ConnectToPVS.PasswordProperty, null, "Password"))
                {
                    validationErrors.Add(new ValidationError(
                        String.Format(Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties.Resources.ERR_Mandatory,
                            GlobalUtilities.GetPropertyDisplayName(connectToPVSActivity, ConnectToPVS.PasswordProperty.Name)),
                        (int)ValidationErrorPriorities.High, false, ConnectToPVS.PasswordProperty.Name));
                }
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(connectToPVSActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }


}
