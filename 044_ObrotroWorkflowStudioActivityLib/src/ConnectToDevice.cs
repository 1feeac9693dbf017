/*
 * Defines the workflow activity that opens a LorsaLin connection by running
 * Initialize-LorsaLin.Connection with the NSIP, UserName, Password, StatOnly and ConfigOnly values
 * set in the designer. Each setting lives in a DependencyProperty registered near the end of the
 * class, and the CLR properties read and write it through GetValue and SetValue. The password is
 * kept as one string in PasswordProperty and reached through three views: Password for the editor,
 * HiddenPassword as an EncryptedPasswordInfo wrapper, and PasswordData as a hidden but serialized
 * string. ExtraParameterValidation rejects a missing NSIP, UserName or password, and AddParameters
 * appends the resolved password to the cmdlet command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

using net = Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;

using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Activity that runs the Initialize-LorsaLin.Connection cmdlet. Its LorsaLinConnection
    /// output is the connection that the other LorsaLin activities check for and bind to.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin", typeof(ConnectToDevice))]
    [LocDescription("ActivityDesc_Description_ConnectToDevice", typeof(ConnectToDevice))]
    [LocDisplayName("ActivityName_ConnectToDevice", typeof(ConnectToDevice))]
    [BaseActivityDesigner(
        ImageResourceName = "Resources.000_ConnectToDevice_h32bit_32.png",
        AssemblyType = typeof(ConnectToDevice))]
    [ToolboxBitmap(typeof(ConnectToDevice), "Resources.000_ConnectToDevice_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(ConnectToDeviceValidator))]
    [CTXPSCmdletInfo("Initialize-LorsaLin.Connection", "LorsaLinPSSnapIn")]
    [ActivityReferenceAssemblies(
        "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706"
        )]
    public class ConnectToDevice : LorsaLinActivityBase
    {
        #region InitializeComponent

        /// <summary>
        /// Gives the activity its default Name; it is called once, from the constructor.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "connectToDevice";
        }

        #endregion

        // Property to expose the read-only output property to Workflow Studio
        [ShowInWFSEditors]
        [Output]
        [LocDescription("PropDesc_ConnectToDevice_Output", typeof(ConnectToDevice))]
        [LocDisplayName("PropName_Output", typeof(ConnectToDevice))]
        [LocCategory("Read_Only_Output", typeof(ConnectToDevice))]
        [ReadOnly(true)]
        [Browsable(true)]
        [BindTypes(typeof(String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Object Output
        {
          // Both accessors defer to the base Output, so this override differs only in its
          // attributes: read-only, shown in the editors and bindable as String.
          get { return base.Output; }
          set { base.Output = value; }
        }


        /// <summary>
        /// The base connection object is re-exposed unchanged as a read-only output; only the
        /// attributes differ from the base property.
        /// </summary>
        [Output]
        [LocDescription("PropDesc_ConnectToDevice_LorsaLinConnection", typeof(ConnectToDevice))]
        [LocDisplayName("PropName_ConnectToDevice_LorsaLinConnection", typeof(ConnectToDevice))]
        [LocCategory("Read_Only_Output", typeof(ConnectToDevice))]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Obrotro.WorkflowStudio.Cmdlets.LorsaLin.LorsaLinConnections LorsaLinConnection
        {
            get { return base.LorsaLinConnection; }
            set { base.LorsaLinConnection = value; }
        }

        #region Visible Parameters
        /// <summary>
        /// The CTXPSParameterInfo entry matches the cmdlet parameter NSIP, and the value is kept as
        /// a string in NSIPProperty.
        /// </summary>
        [CTXPSParameterInfo("NSIP", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ConnectToDevice_NSIP", typeof(ConnectToDevice))]
        [LocDisplayName("PropName_ConnectToDevice_NSIP", typeof(ConnectToDevice))]
        [LocCategory("Parameters", typeof(ConnectToDevice))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string NSIP
        {
            get
            {
                // A direct cast, so a non-string object in NSIPProperty would throw
                // InvalidCastException, while an unset property comes back as null.
                return ((string)(base.GetValue(ConnectToDevice.NSIPProperty)));
            }
            set
            {
                base.SetValue(ConnectToDevice.NSIPProperty, value);
            }
        }

        [CTXPSParameterInfo("UserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ConnectToDevice_UserName", typeof(ConnectToDevice))]
        [LocDisplayName("PropName_ConnectToDevice_UserName", typeof(ConnectToDevice))]
        [LocCategory("Parameters", typeof(ConnectToDevice))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string UserName
        {
            get
            {
                // Same direct cast as NSIP, so anything stored here must be a string or null.
                return ((string)(base.GetValue(ConnectToDevice.UserNameProperty)));
            }
            set
            {
                base.SetValue(ConnectToDevice.UserNameProperty, value);
            }
        }


        /// <summary>
        /// Unlike NSIP and UserName, Password carries no CTXPSParameterInfo attribute, so
        /// AddParameters adds it to the command itself.
        /// </summary>
        [Editor(typeof(PasswordEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ConnectToDevice_Password", typeof(ConnectToDevice))]
        [LocDisplayName("PropName_ConnectToDevice_Password", typeof(ConnectToDevice))]
        [BindTypes(typeof(String))]
        [LocCategory("Parameters", typeof(ConnectToDevice))]
        [Browsable(true)]
        public Object Password
        {
            // HiddenPassword is never null here, because its getter builds a new wrapper on each
            // read; the raw stored string is returned only when that wrapper reports DPAPI.
            get
            {
                //Return string value if encryption type is not DPAPI / Unencrypted or null
                if (null != HiddenPassword && HiddenPassword.encryptionType != CTXPasswordEncryptionType.DPAPI)
                    return HiddenPassword.ToString();

                return base.GetValue(ConnectToDevice.PasswordProperty);
            }
            set
            {
                // A null value is ignored and leaves the stored password as it was; text that
                // SetData rejects is ignored too, and accepted text is written back through
                // HiddenPassword in its GetString form.
                if (null != value)
                {
                    EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                    if (password.SetData(value.ToString()))
                        HiddenPassword = password;
                }
            }
        }

        /// <summary>
        /// The getter parses the stored string into a fresh EncryptedPasswordInfo on every read,
        /// leaving it unfilled when nothing is stored; the setter stores the wrapper's GetString or
        /// clears the property on null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                string textPassword = (string)(base.GetValue(ConnectToDevice.PasswordProperty));
                if (null != textPassword)
                    password.SetData(textPassword);
                return password;
            }
            set
            {
                if (null != value)
                    base.SetValue(ConnectToDevice.PasswordProperty, value.GetString());
                else
                    base.SetValue(ConnectToDevice.PasswordProperty, null);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PasswordData
        {
            get
            {
                // Since HiddenPassword always returns an object, this yields GetString of a
                // wrapper built from the stored text.
                if (null != HiddenPassword)
                    return HiddenPassword.GetString();
                else
                    return null;
            }
            // Text that SetData rejects is dropped, and so is text it reads as DPAPI, leaving the
            // current value unchanged; any other accepted text replaces the stored password.
            set
            {
                EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                if (password.SetData(value))
                {
                    if (password.encryptionType == CTXPasswordEncryptionType.DPAPI)
                        return;
                    HiddenPassword = password;
                }
            }
        }


        /// <summary>
        /// A switch parameter for the cmdlet, edited through a dropdown whose entries come from
        /// GlobalUtilities.BoolValues; the constructor starts it at "True".
        /// </summary>
        [CTXPSParameterInfo("StatOnly", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [LocDefaultValue(typeof(String), "BoolDropdown_True", typeof(ConnectToDevice))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ConnectToDevice_StatOnly", typeof(ConnectToDevice))]
        [LocDisplayName("PropName_ConnectToDevice_StatOnly", typeof(ConnectToDevice))]
        [LocCategory("Parameters", typeof(ConnectToDevice))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object StatOnly
        {
            get
            {
                // Each read refills the static DropDownList.listEntries with a copy of
                // GlobalUtilities.BoolValues, so the dropdown editor opened on this property
                // offers those values; GetLength(0) sizes the copy to the array's first dimension.
                string[] strArr = new String[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(strArr, 0);
                DropDownList.listEntries = strArr;
                return base.GetValue(ConnectToDevice.StatOnlyProperty);
            }
            set
            {
                // A non-null value is turned into a string by EditorHelper, given the current
                // stored value and this property, and both out results are discarded; null is
                // stored as Boolean.FalseString, that is "False".
                if (null != value)
                {
                    DependencyProperty propertyObj = ConnectToDevice.StatOnlyProperty;
                    
                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(propertyObj),
                        this, propertyObj, out _, out _);
                    base.SetValue(propertyObj, newValue);
                }
                else
                    base.SetValue(ConnectToDevice.StatOnlyProperty, Boolean.FalseString);
            }
        }

        [CTXPSParameterInfo("ConfigOnly", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [LocDefaultValue(typeof(String), "BoolDropdown_True", typeof(ConnectToDevice))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ConnectToDevice_ConfigOnly", typeof(ConnectToDevice))]
        [LocDisplayName("PropName_ConnectToDevice_ConfigOnly", typeof(ConnectToDevice))]
        [LocCategory("Parameters", typeof(ConnectToDevice))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ConfigOnly
        {
            get
            {
                // Same pattern as StatOnly: the shared dropdown entries are reloaded before the
                // stored value is returned.
                string[] strArr = new String[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(strArr, 0);
                DropDownList.listEntries = strArr;
                return base.GetValue(ConnectToDevice.ConfigOnlyProperty);
            }
            set
            {
                // As with StatOnly, null is stored as "False" rather than left unset.
                if (null != value)
                {
                    DependencyProperty propertyObj = ConnectToDevice.ConfigOnlyProperty;

                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(propertyObj),
                        this, propertyObj, out _, out _);
                    base.SetValue(propertyObj, newValue);
                }
                else
                    base.SetValue(ConnectToDevice.ConfigOnlyProperty, Boolean.FalseString);
            }
        }
        #endregion

        #region Dependency Properties
        /// <summary>
        /// These registrations back the CLR properties above. Password is typed string, while
        /// StatOnly and ConfigOnly are typed Object even though their setters only store strings.
        /// </summary>
        public static DependencyProperty NSIPProperty = DependencyProperty.Register("NSIP", typeof(string), typeof(ConnectToDevice));
        public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(ConnectToDevice));
        public static DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(ConnectToDevice));
        public static DependencyProperty StatOnlyProperty = DependencyProperty.Register("StatOnly", typeof(Object), typeof(ConnectToDevice));
        public static DependencyProperty ConfigOnlyProperty = DependencyProperty.Register("ConfigOnly", typeof(Object), typeof(ConnectToDevice));
        #endregion

        public ConnectToDevice()
            : base()
        {
            // InitializeComponent runs first to set Name; the two switches are then set to "True"
            // through their setters, matching their LocDefaultValue.
            InitializeComponent();

            this.ConfigOnly = "True";
            this.StatOnly = "True";
        }
        
        /// <summary>
        /// Checks NSIP, UserName and then the password, so the first missing one is the one
        /// reported. NSIP and UserName fail when null or only whitespace, e.g. "  " trims to length
        /// 0. The password fails when its resolved value is null or empty, and that case throws
        /// ArgumentException rather than Exception.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            if (null == NSIP || NSIP.Trim().Length == 0)
            {
                throw new Exception("The mandatory \"NSIP\" property was not provided.");
            }

            if (null == UserName || UserName.Trim().Length == 0)
            {
                throw new Exception("The mandatory \"UserName\" property was not provided.");
            }

            //---------------------------------
            // Password validations
            //---------------------------------
            string passwordVal = null;

            // When Password is null, passwordVal stays null and the check below throws.
            if (null != Password)
                passwordVal = GlobalUtilities.GetPasswordValue(Password, HiddenPassword);

            if (null == passwordVal || passwordVal.Length == 0)
                throw new ArgumentException("The mandatory \"Password\" property was not provided.");
        }

        /// <summary>
        /// The base adds its parameters first, then the password is appended using the same
        /// GlobalUtilities.GetPasswordValue resolution that ExtraParameterValidation checked.
        /// </summary>
        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);
            cmd.Parameters.Add("Password", GlobalUtilities.GetPasswordValue(Password, HiddenPassword));
        }

        /// <summary>
        /// Overridden with an empty body, so this activity writes no log entry for its command,
        /// which holds the password added in AddParameters.
        /// </summary>
        protected override void LogCommand(Command cmdletCommand)
        {
        }
    }
}
