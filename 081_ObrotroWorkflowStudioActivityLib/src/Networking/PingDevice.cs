/*
 * Defines a workflow activity that sends one ICMP echo request to a host and publishes the
 * round-trip time and status through its Output property. It also defines a design-time validator
 * for that activity, small serializable result types, and a type converter that shows shutdown
 * reasons as readable strings. The activity keeps its inputs as dependency properties, mostly
 * typed object and holding strings by default, and turns them into int and bool only inside
 * Execute. Execute calls ExpandStringProperties before reading any property, then builds the ping,
 * runs it and stores the result, rewrapping any failure into a single exception. The validator
 * checks each property's binding first and parses literal values only when that check returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Net.NetworkInformation;
using System.Text;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking
{
    /// <summary>
    /// Activity whose four inputs (fragmentation flag, payload size, target host, timeout) are read
    /// in Execute and whose single output is a PingResponse.
    /// </summary>
    [LocDescription("ActivityDesc_PingDevice", typeof(PingDevice))]
    [LocDisplayName("ActivityName_PingDevice", typeof(PingDevice))]
    [ActivityValidator(typeof(PingValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.PingDevice32.png", AssemblyType = typeof(PingDevice))]
    [ToolboxBitmap(typeof(PingDevice), "Resources.PingDevice16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_Networking", typeof(PingDevice))]
    public class PingDevice : ActivityBase
    {
        #region Private members of the Activity

        /// <summary>
        /// Defaults are assigned through the public setters, so AllowFragmentation's default passes
        /// through the same EditorHelper path as a value typed by the user.
        /// </summary>
        public PingDevice()
        {
            // Must run first so the activity has its default name before any property is set.
            InitializeComponent();
            AllowFragmentation = Boolean.TrueString;
            BufferBytes = EnglishOnly.ThirtyTwo;
            ICMPTimeout = EnglishOnly.FiveHundred;
        }

        /// <summary>
        /// Gives new instances the default activity name "pingDevice".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "pingDevice";
        }

        [LocCategory("Parameters", typeof(PingDevice))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string), "Const_True", typeof(PingDevice), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Networking.EnglishOnly")]
        [LocDisplayName("PropName_AllowFragmentation", typeof(PingDevice))]
        [LocDescription("PropDesc_AllowFragmentation", typeof(PingDevice))]
        public object AllowFragmentation
        {
            // Every read copies GlobalUtilities.BoolValues into a new array and assigns it to the
            // static DropDownList.listEntries, so the drop-down editor attached to this property
            // lists the boolean choices. Because the array is a copy, later changes to listEntries
            // do not alter BoolValues.
            get
            {
                var boolVals = new string[ GlobalUtilities.BoolValues.GetLength(0) ];
                GlobalUtilities.BoolValues.CopyTo(boolVals, 0);
                DropDownList.listEntries = boolVals;			
                return GetValue(AllowFragmentationProperty);				
            }
            set
            {
                // A null assignment resets the flag to "True" rather than clearing it, so the
                // stored value is never null after a set.
                if (value != null)
                {
                    DependencyProperty prop = AllowFragmentationProperty;
                    string v, exp;

                    // The incoming value and the current stored value both go through
                    // EditorHelper, and the returned string is what gets stored; the two out
                    // values are not used here.
                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(prop), this, prop, out v, out exp);
                    SetValue(prop, newValue);
                }
                else
                {
                    SetValue(AllowFragmentationProperty, Boolean.TrueString);
                }                
            }
        }

        /// <summary>
        /// Registered with type object, so the stored value is whatever the setter passes, normally
        /// a string that Execute later parses as a boolean.
        /// </summary>
        public static DependencyProperty AllowFragmentationProperty = DependencyProperty.Register("AllowFragmentation", typeof(object), typeof(PingDevice));

        [LocCategory("Parameters", typeof(PingDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new System.Type[] { typeof(Int32), typeof(string), typeof(Int16), typeof(Int64), typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte) })]
        [LocDefaultValue(typeof(string), "ThirtyTwo", typeof(PingDevice), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Networking.EnglishOnly")]
        [LocDisplayName("PropName_Bufferbytes", typeof(PingDevice))]
        [LocDescription("PropDesc_Bufferbytes", typeof(PingDevice))]
        public object BufferBytes
        {
            get
            {
                return GetValue(BufferBytesProperty);
            }
            set
            {                
                // A null assignment stores the literal "32" instead of null, so ToString() in the
                // validator and the conversion in Execute always have a value to work on.
                SetValue(BufferBytesProperty, (value == null) ? "32" : value);
            }
        }
        /// <summary>
        /// Registered as object, like the other numeric inputs, so a value of any of the BindTypes
        /// listed above can be stored and converted to Int32 only at run time.
        /// </summary>
        public static DependencyProperty BufferBytesProperty = DependencyProperty.Register("BufferBytes", typeof(object), typeof(PingDevice));


        /// <summary>
        /// Host name or IP address passed unchanged to Ping.Send; unlike the other inputs, its
        /// setter gives it no default.
        /// </summary>
        [LocCategory("Parameters", typeof(PingDevice))]
        [LocDescription("PropDesc_NameorIPAddress", typeof(PingDevice))]
        [LocDisplayName("PropName_NameorIPAddress", typeof(PingDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string DeviceName
        {
            get
            {
                return (string)GetValue(DeviceNameProperty);
            }
            set
            {
                SetValue(DeviceNameProperty, value);
            }
        }
        public static DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(PingDevice));


        [LocCategory("Parameters", typeof(PingDevice))]
        [LocDefaultValue(typeof(string), "FiveHundred", typeof(PingDevice), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Networking.EnglishOnly")]
        [LocDisplayName("PropName_Timeoutmilliseconds", typeof(PingDevice))]
        [LocDescription("PropDesc_Timeoutmilliseconds", typeof(PingDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new System.Type[] { typeof(Int32), typeof(string), typeof(Int16), typeof(Int64), typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte) })]
        public object ICMPTimeout
        {
            get
            {
                return GetValue(ICMPTimeoutProperty);
            }
            set
            {
                // A null assignment stores "500", the same fallback pattern as BufferBytes.
                SetValue(ICMPTimeoutProperty, (value == null) ? "500" : value);
            }
        }
        public static DependencyProperty ICMPTimeoutProperty = DependencyProperty.Register("ICMPTimeout", typeof(object), typeof(PingDevice));

        /// <summary>
        /// Read-only in the property grid and filled only by Execute; bindings to it receive a
        /// PingResponse.
        /// </summary>
        [ReadOnly(true)]
        [Output]
        [BindTypes(new System.Type[] { typeof(PingResponse) })]
        [LocCategory("Category_ReadOnlyOutput", typeof(PingDevice))]
        [LocDisplayName("PropName_Output", typeof(PingDevice))]
        [LocDescription("PropDesc_PingOutput", typeof(PingDevice))]
        public object Output
        {
            get
            {
                return GetValue(OutputProperty);
            }
            set
            {
                SetValue(OutputProperty, value);
            }
        }
        public static DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(object), typeof(PingDevice));

        #endregion

        #region Execute Method

        /// <summary>
        /// Runs the ping synchronously and returns Closed when it finishes; a failure is rethrown
        /// instead of returning a status.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Called before the try block and before any property is read, so the conversions
            // below see whatever values it leaves in place.
            ExpandStringProperties(executionContext.Activity);
            try
            {
                // Both numeric inputs are converted inside the try block, so a value that cannot
                // be converted ends up in the same wrapped exception as a failed ping.
                int ConvertedBufferSize = LocalUtilities.ConvertObjectToInt32(BufferBytes);
                int ConvertedTimeout = LocalUtilities.ConvertObjectToInt32(ICMPTimeout);

                Ping WorkflowStudioPing = new Ping();

                var options = new PingOptions();
                // The user-facing flag is the inverse of PingOptions.DontFragment. For example
                // "True" (allow) gives DontFragment = false.
                options.DontFragment = !GlobalUtilities.GetBooleanValue(AllowFragmentation.ToString());

                // Data to buffer
                string data = "";
                // Padding an empty string to the buffer size gives that many 'a' characters, and
                // ASCII encoding yields one byte per character. For example a size of 32 produces
                // a 32-byte payload of 0x61 bytes.
                byte[] buffer = Encoding.ASCII.GetBytes(data.PadLeft(ConvertedBufferSize, 'a'));

                // Perform ping
                PingReply reply = WorkflowStudioPing.Send(DeviceName, ConvertedTimeout, buffer, options);
                
                // Only RoundtripTime and Status are copied from the PingReply. A timeout arrives
                // here as a reply whose Status is not Success, not as an exception, so it still
                // produces an Output.
                PingResponse outResponse = new PingResponse();
                outResponse.RoundtripTime = reply.RoundtripTime;
                outResponse.Status = reply.Status;

                this.Output = outResponse;

            }
            catch (Exception e)
            {
                // The message is built from resource format strings, with the caught exception's
                // message placed in the first one.
                string message = String.Format(Properties.Resources.ERR_SomeError, e.Message.ToString());
                
                // Inner exception details are appended only when an inner exception exists and its
                // text is non-empty, which matters for PingException, where the underlying cause
                // is usually held there.
                if (e.InnerException != null && e.InnerException.ToString().Length > 0)
                {
                     message += String.Format(Properties.Resources.ERR_AdditionalErrorInfo,e.InnerException.ToString());
                }

                // The workflow receives a plain Exception whose message carries the combined text.
                throw new Exception(message);
            }
            return ActivityExecutionStatus.Closed;
        }

        #endregion

    }


    /// <summary>
    /// Design-time checks for PingDevice; errors from every check are collected into one collection
    /// that is passed by ref.
    /// </summary>
    public class PingValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Only a PingDevice that has a parent is checked; any other object, or an activity
            // with no parent, yields an empty collection.
            PingDevice thisActivity = obj as PingDevice;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (thisActivity != null && thisActivity.Parent != null)
            {
                // The literal check runs only when the binding check returns false; the flag's
                // text must then parse as a boolean.
                if (!LocalUtilities.ValidateObjectBindings(thisActivity,
                    PingDevice.AllowFragmentationProperty,
                    thisActivity.AllowFragmentation, ref validationErrors))
                    LocalUtilities.ValidateStringAsBoolean(thisActivity,
                        PingDevice.AllowFragmentationProperty,
                        thisActivity.AllowFragmentation.ToString(), ref validationErrors);



                // A literal payload size must parse as an Int32 between 1 and 65500. For example
                // "0" or "70000" adds an error.
                if (!LocalUtilities.ValidateObjectBindings(thisActivity,
                    PingDevice.BufferBytesProperty,
                    thisActivity.BufferBytes, ref validationErrors))
                    LocalUtilities.ValidateStringAsInt32(thisActivity,
                        PingDevice.BufferBytesProperty,
                        thisActivity.BufferBytes.ToString(),
                        1, 65500,
                        ref validationErrors);

                // The host name gets the binding check only; its text is not validated here.
                LocalUtilities.ValidateObjectBindings(thisActivity,
                    PingDevice.DeviceNameProperty,
                    thisActivity.DeviceName, ref validationErrors);

                // A literal timeout must parse as an Int32 between 1 and 60000, which Execute
                // passes to Ping.Send as milliseconds.
                if (!LocalUtilities.ValidateObjectBindings(thisActivity,
                    PingDevice.ICMPTimeoutProperty,
                    thisActivity.ICMPTimeout, ref validationErrors))
                    LocalUtilities.ValidateStringAsInt32(thisActivity,
                        PingDevice.ICMPTimeoutProperty,
                        thisActivity.ICMPTimeout.ToString(),
                        1, 60000,
                        ref validationErrors);

                // Applies the shared stop-on-error check after the property checks, so its errors
                // follow theirs in the collection.
                LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }

    /// <summary>
    /// Result object assigned to PingDevice.Output; it is serializable and holds only two values
    /// from the PingReply.
    /// </summary>
    [Serializable]
    class PingResponse
    {
        [Description("Contains the roundtrip time (in milliseconds) of the ICMP request.")]
        public long RoundtripTime { get; set; }
        [Description("Contains the status of the ICMP request as a System.Net.NetworkInformation.IPStatus enumeration. A successful ping will have a value of 'Success'.")]
        public System.Net.NetworkInformation.IPStatus Status { get; set; }
    }

    
    /// <summary>
    /// Serializable result holding a byte count and the sent packet as a hexadecimal string.
    /// </summary>
    [Serializable]
    class WOLResponse
    {
        [Description("Contains the number of bytes sent.")]
        public int BytesSent { get; set; }
        [Description("Contains the raw packet data that was sent in hexadecimal format.")]
        public string PacketData { get; set; }
    }

    /// <summary>
    /// The TypeConverter attribute makes components that use TypeDescriptor, such as property
    /// grids, display and parse these members through ShutdownReasonTypeConverter instead of the
    /// raw member names.
    /// </summary>
    [TypeConverter(typeof(ShutdownReasonTypeConverter))]
    public enum ShutdownReasonType
    {
        ApplicationInstallation,
        ApplicationMaintenance,
        ApplicationUnresponsive,
        ApplicationUnstable,
        HardwareInstallation,
        HardwareMainenance,
        NetworkConnectivity,
        OSHotFix,
        OSReconfig,
        OSSecurityFix,
        OSServicePack,
        OSUpgrade,
        Other,
        OtherFailure,
        PowerCordUnplugged,
        PowerEnvironment,
        SecurityIssue,
        SystemFailure
    }

    /// <summary>
    /// Two-valued choice between shutting down and restarting.
    /// </summary>
    public enum ShutdownTypeEnum
    {
        Shutdown,
        Restart
    }

    /// <summary>
    /// Maps each ShutdownReasonType member to a display string and back. Each constant here has the
    /// same name as the enum member it represents, and both switch statements pair them by that
    /// name.
    /// </summary>
    class ShutdownReasonTypeConverter : EnumConverter
    {
        public const string ApplicationInstallation = "Application: Installation";
        public const string ApplicationMaintenance = "Application: Maintenance";
        public const string ApplicationUnresponsive = "Application: Unresponsive";
        public const string ApplicationUnstable = "Application: Unstable";
        public const string HardwareMainenance = "Hardware: Maintenance";
        public const string HardwareInstallation = "Hardware: Installation";
        public const string NetworkConnectivity = "Loss of network connectivity";
        public const string PowerCordUnplugged = "Power Failure: Cord Unplugged";
        public const string PowerEnvironment = "Power Failure: Environment";
        public const string OSHotFix = "Operating System: Hot fix";
        public const string OSReconfig = "Operating System: Reconfiguration";
        public const string OSSecurityFix = "Operating System: Security fix";
        public const string OSServicePack = "Operating System: Service pack";
        public const string OSUpgrade = "Operating System: Upgrade";
        public const string Other = "Other";
        public const string OtherFailure = "Other Failure: System Unresponsive";
        public const string SecurityIssue = "Security issue";
        public const string SystemFailure = "System Failure: Stop error";

        public ShutdownReasonTypeConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Reports support for converting to ShutdownReasonType itself in addition to whatever the
        /// base converter supports.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ShutdownReasonType))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Only a string destination with a ShutdownReasonType value is handled here; any other
        /// request, including a ShutdownReasonType destination, goes to the base EnumConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String) && value is ShutdownReasonType)
            {
                ShutdownReasonType st = (ShutdownReasonType)value;

                switch (st)
                {
                    case ShutdownReasonType.ApplicationInstallation:
                        return ApplicationInstallation;
                    case ShutdownReasonType.ApplicationMaintenance:
                        return ApplicationMaintenance;
                    case ShutdownReasonType.ApplicationUnresponsive:
                        return ApplicationUnresponsive;
                    case ShutdownReasonType.ApplicationUnstable:
                        return ApplicationUnstable;
                    case ShutdownReasonType.HardwareInstallation:
                        return HardwareInstallation;
                    case ShutdownReasonType.HardwareMainenance:
                        return HardwareMainenance;
                    case ShutdownReasonType.NetworkConnectivity:
                        return NetworkConnectivity;
                    case ShutdownReasonType.OSHotFix:
                        return OSHotFix;
                    case ShutdownReasonType.OSReconfig:
                        return OSReconfig;
                    case ShutdownReasonType.OSSecurityFix:
                        return OSSecurityFix;
                    case ShutdownReasonType.OSServicePack:
                        return OSServicePack;
                    case ShutdownReasonType.OSUpgrade:
                        return OSUpgrade;
                    case ShutdownReasonType.Other:
                        return Other;
                    case ShutdownReasonType.OtherFailure:
                        return OtherFailure;
                    case ShutdownReasonType.PowerCordUnplugged:
                        return PowerCordUnplugged;
                    case ShutdownReasonType.PowerEnvironment:
                        return PowerEnvironment;
                    case ShutdownReasonType.SecurityIssue:
                        return SecurityIssue;
                    case ShutdownReasonType.SystemFailure:
                        return SystemFailure;
                    default:
                        // A value that matches no named member, such as (ShutdownReasonType)99,
                        // becomes an empty string instead of being passed to the base converter.
                        return "";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Any string source is accepted, even one that matches no display string; such strings
            // are resolved in ConvertFrom.
            if (sourceType == typeof(System.String))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is String)
            {
                string st = (string)value;

                // The switch is an exact, case-sensitive match on the display strings. For example
                // "Operating System: Upgrade" gives OSUpgrade, while "operating system: upgrade"
                // matches no case.
                switch (st)
                {
                    case ApplicationInstallation:
                        return ShutdownReasonType.ApplicationInstallation;
                    case ApplicationMaintenance:
                        return ShutdownReasonType.ApplicationMaintenance;
                    case ApplicationUnresponsive:
                        return ShutdownReasonType.ApplicationUnresponsive;
                    case ApplicationUnstable:
                        return ShutdownReasonType.ApplicationUnstable;
                    case HardwareMainenance:
                        return ShutdownReasonType.HardwareMainenance;
                    case HardwareInstallation:
                        return ShutdownReasonType.HardwareInstallation;
                    case NetworkConnectivity:
                        return ShutdownReasonType.NetworkConnectivity;
                    case PowerCordUnplugged:
                        return ShutdownReasonType.PowerCordUnplugged;
                    case PowerEnvironment:
                        return ShutdownReasonType.PowerEnvironment;
                    case OSHotFix:
                        return ShutdownReasonType.OSHotFix;
                    case OSReconfig:
                        return ShutdownReasonType.OSReconfig;
                    case OSSecurityFix:
                        return ShutdownReasonType.OSSecurityFix;
                    case OSServicePack:
                        return ShutdownReasonType.OSServicePack;
                    case OSUpgrade:
                        return ShutdownReasonType.OSUpgrade;
                    case Other:
                        return ShutdownReasonType.Other;
                    case OtherFailure:
                        return ShutdownReasonType.OtherFailure;
                    case SecurityIssue:
                        return ShutdownReasonType.SecurityIssue;
                    case SystemFailure:
                        return ShutdownReasonType.SystemFailure;
                }
            }
            // Non-strings and unmatched strings fall through to the base EnumConverter, which
            // handles plain member names such as "OSUpgrade" and rejects text it cannot parse.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
