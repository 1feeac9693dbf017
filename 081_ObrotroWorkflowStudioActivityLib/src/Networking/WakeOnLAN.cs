/*
 * Broadcasts a Wake-on-LAN magic packet over UDP and reports what was sent. Execute pulls every
 * two-digit hex pair out of the MACAddress text. It builds a payload of six 0xFF bytes followed by
 * those MAC bytes repeated 16 times, and sends it to the broadcast address on Port, which defaults
 * to 9. The byte count and a hex dump go into Output as a WOLResponse. WakeOnLANValidator checks
 * MACAddress and Port as either bindings or literals before the workflow runs.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Drawing.Design;
    using System.Drawing;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using System.Text.RegularExpressions;

    [ToolboxBitmap(typeof(WakeOnLAN), "Resources.WakeOnLAN16.png")]
    [LocDisplayNameAttribute("ActivityName_WakeOnLAN", typeof(WakeOnLAN))]
    [LocDescriptionAttribute("ActivityDesc_WakeOnLAN", typeof(WakeOnLAN))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.WakeOnLAN32.png", AssemblyType = typeof(WakeOnLAN))]
    [ActivityTreePath("ActivityTreePath_Networking", typeof(WakeOnLAN))]
    [ActivityValidator(typeof(WakeOnLANValidator))]
    public class WakeOnLAN : ActivityBase
    {

        /// <summary>
        /// Typed as object so either a literal MAC string or a bound value can be stored. Execute
        /// reads it through ToString.
        /// </summary>
        public static DependencyProperty MACAddressProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MACAddress", typeof(object), typeof(WakeOnLAN));
        [LocDisplayNameAttribute("PropName_MACAddress", typeof(WakeOnLAN))]
        [LocDescriptionAttribute("PropDesc_MACAddress", typeof(WakeOnLAN))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategoryAttribute("Parameters", typeof(WakeOnLAN))]
        public object MACAddress
        {
            get
            {
                return base.GetValue(WakeOnLAN.MACAddressProperty);
            }
            set
            {
                base.SetValue(WakeOnLAN.MACAddressProperty, value);
            }
        }

        /// <summary>
        /// Holds the UDP destination port as a literal or binding. Both the attribute default and
        /// the setter's null handling use "9".
        /// </summary>
        public static DependencyProperty PortProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Port", typeof(object), typeof(WakeOnLAN));
        [DefaultValue("9")]
        [LocDisplayNameAttribute("PropName_Port", typeof(WakeOnLAN))]
        [LocDescriptionAttribute("PropDesc_Port", typeof(WakeOnLAN))]
        [LocCategoryAttribute("Parameters", typeof(WakeOnLAN))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypesAttribute(new Type[] {
            typeof(int),
            typeof(string),
            typeof(short),
            typeof(long),
            typeof(ushort),
            typeof(uint),
            typeof(ulong),
            typeof(float),
            typeof(double),
            typeof(decimal),
            typeof(byte),
            typeof(bool),
            typeof(sbyte)})]
        public object Port
        {
            get
            {
                return base.GetValue(WakeOnLAN.PortProperty);
            }
            set
            {
                base.SetValue(WakeOnLAN.PortProperty, (value == null) ? "9" : value);
            }

        }

        /// <summary>
        /// Filled in by Execute on success and marked read-only, so it is meant to be bound as a
        /// result rather than edited.
        /// </summary>
        public static DependencyProperty OutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Output", typeof(object), typeof(WakeOnLAN));
        [LocDisplayNameAttribute("PropName_Output", typeof(WakeOnLAN))]
        [LocDescriptionAttribute("PropDesc_Output", typeof(WakeOnLAN))]
        [LocCategoryAttribute("Category_ReadOnlyOutput", typeof(WakeOnLAN))]
        [BindTypesAttribute(new Type[] { typeof(WOLResponse) })]
        [Output]
        [ReadOnly(true)]
        public object Output
        {
            get
            {
                return base.GetValue(WakeOnLAN.OutputProperty);
            }
            set
            {
                base.SetValue(WakeOnLAN.OutputProperty, value);
            }
        }

        public WakeOnLAN()
        {
            InitializeComponent();
            // Stored through the setter, so Port is never null on a new instance.
            this.Port = "9";
        }

        /// <summary>
        /// Sends a single datagram and returns Closed right away. Nothing waits for or confirms
        /// that the target machine woke up.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                //Extract the PORT info
                int port =
                    LocalUtilities.ConvertObjectToInt32(
                        this.Port,0,65535);

                //Format the MAC address
                string macAddress = this.MACAddress.ToString();
                // The magic-packet header: six 0xFF bytes, to which the repeated MAC bytes are
                // appended.
                List<byte> dataToSend = new List<byte>()
                {
                    0xff, 0xff, 0xff, 0xff, 0xff, 0xff
                };

                int aByte = -1;
                byte parsedByte = 0;

                // Matches do not overlap and separators are skipped, so "00-1A-2B-3C-4D-5E" and
                // "001A2B3C4D5E" both yield six bytes. All pairs found are used, so five pairs
                // would give a 6 + 16 × 5 = 86-byte payload instead of 102.
                Regex r = new Regex("[0-9a-fA-F]{2}");
                MatchCollection mc = r.Matches(macAddress);

                List<byte> macBytes = new List<byte>();

                foreach (System.Text.RegularExpressions.Match aneMatch in mc)
                {
                  // Two hex digits parse to at most 255, so the ToByte conversion on the next line
                  // cannot overflow.
                  aByte = Convert.ToInt32(aneMatch.Value, 16);
                  parsedByte = Convert.ToByte(aByte);
                  macBytes.Add(parsedByte);
                }

                //Add the mac address a bunch of times
                for (int i = 0; i < 16; i++)
                {
                    // With a six-byte MAC, this gives 6 + 16 × 6 = 102 bytes in total.
                    dataToSend.AddRange(macBytes);
                }

                UdpClient client = new UdpClient();
                // The socket must allow broadcast before it can send to IPAddress.Broadcast.
                client.EnableBroadcast = true;
                // Connect only fixes the default remote endpoint for Send. UDP sends no handshake.
                client.Connect(IPAddress.Broadcast, port);

                // Send returns the number of bytes it transmitted, which is reported as BytesSent.
                int num = client.Send(dataToSend.ToArray(), dataToSend.Count);
                WOLResponse response = new WOLResponse();
                response.BytesSent = num;
                // BitConverter.ToString writes each byte as a two-digit hex pair joined by
                // hyphens, for example {0xFF, 0x1A} gives "FF-1A". Occurrences of
                // EnglishOnly.Hyphen are then replaced with spaces.
                response.PacketData =
                    BitConverter.ToString(dataToSend.ToArray()).Replace(EnglishOnly.Hyphen," ").ToString();
                this.Output = response;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad Port conversion or a socket error, is rethrown as a
                // plain Exception carrying the original message. The inner exception's text is
                // added when it exists.
                string detailedInfo =
                    string.Format(Properties.Resources.ERR_SomeError,ex.Message.ToString());
                // Add more detailed info for the error
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    detailedInfo +=
                        string.Format(Obrotro.WorkflowStudio.ActivityLibrary.Networking.Properties.Resources.ERR_AdditionalErrorInfo,ex.InnerException.ToString());
                }
                throw new Exception(detailedInfo);
            }
            return ActivityExecutionStatus.Closed;
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "wakeOnLAN";
        }
        #endregion

    }

    /// <summary>
    /// Validates a WakeOnLAN only once it has a Parent in a workflow. Bound values are checked
    /// through ValidateObjectBindings and literals by format and range.
    /// </summary>
    public class WakeOnLANValidator : ActivityValidator
    {
        #region Validator

        /// <summary>
        /// This Validator function performs the following validation
        /// 1. Checks whether the MAC Address and Port are literal values 
        ///    or variable binding
        ///    a) If contains bindings, validates that the value returned is 
        ///       valid 
        /// 2. Validates that the MAC Address is correctly formatted
        /// 3. Validates that the Port is an int32 number
        /// </summary>
        /// <param name="manager">validationmanager</param>
        /// <param name="obj">object that needs to be validated</param>
        /// <returns>validation error collection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            // A non-WakeOnLAN obj leaves this null, and an empty collection is returned.
            WakeOnLAN WakeOnLANInstance = obj as WakeOnLAN;

            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Do not perform any validations if the object is not a part of the main workflow i.e. 
            // it is still located in the toolbox
            if (WakeOnLANInstance != null && WakeOnLANInstance.Parent != null)
            {
                // If Binding, validate the types returned
                if (!ActivityUtilities.LocalUtilities.ValidateObjectBindings
                    (WakeOnLANInstance, WakeOnLAN.MACAddressProperty, WakeOnLANInstance.MACAddress, ref validationErrors))
                {
                    // Literals
                    ActivityUtilities.LocalUtilities.ValidateStringAsMACAddress
                        (WakeOnLANInstance,
                        WakeOnLAN.MACAddressProperty,
                        WakeOnLANInstance.MACAddress.ToString(),ref validationErrors);
                }

                // A literal port is checked with the same 0 and 65535 bounds that Execute passes
                // when converting Port.
                if (!ActivityUtilities.LocalUtilities.ValidateObjectBindings
                    (WakeOnLANInstance, WakeOnLAN.PortProperty, WakeOnLANInstance.Port, ref validationErrors))
                {
                    //Validate for Port
                    ActivityUtilities.LocalUtilities.ValidateStringAsInt32
                        (WakeOnLANInstance, WakeOnLAN.PortProperty, WakeOnLANInstance.Port.ToString(), 0, 65535, ref validationErrors);
                }

                // Runs last for every placed activity, after the MAC and port checks.
                ActivityUtilities.LocalUtilities.ValidateStopOnError(WakeOnLANInstance, ref validationErrors);
            }

            return validationErrors;
        }
        #endregion
    }
}
