/*
 * RebootOptions holds the reboot warning and logon-blocking settings and converts them to and from
 * the flat values used by the COM farm interface. Every option property except IsRebootSupported
 * first calls CheckIfRebootsSupported. An instance built with supported set to false therefore
 * throws NotSupportedException on any option read or write. Setters raise OnPropertyAccessed,
 * store the field, then raise OnPropertyModified. The two static converters read and write the
 * fields directly, so they skip setter validation and change notifications.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Reboot
{
    /// <summary>
    /// Represents the options available for a scheduled or immediate reboot
    /// </summary>
    [Serializable]
    public class RebootOptions : PropertyObject
    {
        /// <summary>
        /// Set only by the constructors. It is the single switch that CheckIfRebootsSupported
        /// consults before any option is touched.
        /// </summary>
        private bool m_supported;
        /// <summary>
        /// These defaults apply to every instance, including ones built by FromComFarmRebootOptions
        /// before its initialiser overwrites them.
        /// </summary>
        private bool m_disableLogonsBeforeReboot = true;
        private DisableLogons m_numMinutesToDisableLogonsBeforeReboot = DisableLogons.Disable60MinutesBeforeReboot;
        private bool m_sendRebootWarning = true;
        private FirstRebootMessage m_numMinutesToSendMessageBeforeReboot = FirstRebootMessage.Warn60MinutesBeforeReboot;
        private ReminderRebootMessage m_reminderMessageFrequencyInMinutes = ReminderRebootMessage.Every05Minutes;
        private String m_additionalMessageText = "";

        #region Constructors

        /// <summary>
        /// Creates a new instance of the RebootOptions class. 
        /// </summary>
        internal RebootOptions()
        {
            // FromComFarmRebootOptions uses this constructor, so objects rebuilt from farm data
            // are always marked as supported.
            m_supported = true;
        }

        /// <summary>
        /// Passing false gives an object whose only readable member is IsRebootSupported.
        /// </summary>
        internal RebootOptions(bool supported)
        {
            m_supported = supported;
        }

        /// <summary>
        /// Protected constructor. Prevents callers from constructing an instance of this directly.
        /// </summary>
        protected RebootOptions(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        /// <summary>
        /// This goes through the IsRebootSupported getter, so each guarded access first raises an
        /// access notification for IsRebootSupported and then one for the property itself.
        /// </summary>
        private void CheckIfRebootsSupported()
        {
            if (!IsRebootSupported)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_REBOOT_NOT_SUPPORTED"));
            }
        }

        #region Public Properties

        /// <summary>
        /// Indicates if the reboot options are supported or not.  
        /// </summary>
        [PropertyGroup(512)]
        public bool IsRebootSupported
        {
            get
            {
                OnPropertyAccessed("IsRebootSupported");
                return m_supported;
            }
        }

        /// <summary>
        /// Indicates if it needs to disables logons before sending reboot warning messages. 
        /// </summary>
        [PropertyGroup(512)]
        public bool DisableLogonsBeforeReboot
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("DisableLogonsBeforeReboot");
                return m_disableLogonsBeforeReboot;
            }

            set
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("DisableLogonsBeforeReboot");
                m_disableLogonsBeforeReboot = value;
                OnPropertyModified("DisableLogonsBeforeReboot");
            }
        }

        /// <summary>
        /// If reboot options are set to disable login, specifies the number of minutes to disable logon before the reboot operation.
        /// </summary>
        [PropertyGroup(512)]
        public DisableLogons NumMinutesToDisableLogonsBeforeReboot
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("NumMinutesToDisableLogonsBeforeReboot");
                return m_numMinutesToDisableLogonsBeforeReboot;
            }

            set
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("NumMinutesToDisableLogonsBeforeReboot");
                m_numMinutesToDisableLogonsBeforeReboot = value;
                OnPropertyModified("NumMinutesToDisableLogonsBeforeReboot");
            }
        }

        /// <summary>
        /// Specifies whether send reboot warning message or not.
        /// </summary>
        [PropertyGroup(512)]
        public bool SendRebootWarning
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("SendRebootWarning");
                return m_sendRebootWarning;
            }

            set
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("SendRebootWarning");
                m_sendRebootWarning = value;
                OnPropertyModified("SendRebootWarning");
            }
        }

        /// <summary>
        /// Specifies the number of minutes before the reboot operation should begin warning remote users.
        /// </summary>
        [PropertyGroup(512)]
        public FirstRebootMessage NumMinutesToSendMessageBeforeReboot
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("NumMinutesToSendMessageBeforeReboot");
                return m_numMinutesToSendMessageBeforeReboot;
            }

            set
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("NumMinutesToSendMessageBeforeReboot");
                m_numMinutesToSendMessageBeforeReboot = value;
                OnPropertyModified("NumMinutesToSendMessageBeforeReboot");
            }
        }

        /// <summary>
        /// Specifies the frequency in minutes that the warning message should be sent for the reboot operation.
        /// </summary>
        [PropertyGroup(512)]
        public ReminderRebootMessage ReminderMessageFrequencyInMinutes
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("ReminderMessageFrequencyInMinutes");
                return m_reminderMessageFrequencyInMinutes;
            }

            set
            {
                // This compares the underlying integers of two different enums, and an equal value
                // is rejected as well as a larger one. Reading NumMinutesToSendMessageBeforeReboot
                // runs its own support check, so an unsupported object throws
                // NotSupportedException here rather than ArgumentOutOfRangeException. The rule is
                // checked only in this setter. Lowering the first-message value afterwards is not
                // checked against the current reminder, so set the first message before the
                // reminder.
                if ((int)value >= (int)NumMinutesToSendMessageBeforeReboot) 
                {
                    throw new ArgumentOutOfRangeException(LocalisedStrings.GetString("ERROR_REBOOT_REMINDER_INVALID"));
                }
                
                CheckIfRebootsSupported();
                OnPropertyAccessed("ReminderMessageFrequencyInMinutes");
                m_reminderMessageFrequencyInMinutes = value;
                OnPropertyModified("ReminderMessageFrequencyInMinutes");
            }
        }

        /// <summary>
        /// Specifies the optional text string indicating any additional information about the reboot operation you'd like to display to the user. 
        /// </summary>
        [PropertyGroup(512)]
        public String AdditionalWarningText
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("AdditionalWarningText");
                return m_additionalMessageText;
            }

            set
            {
                // Both checks run before the support check. Null raises ArgumentException rather
                // than ArgumentNullException. An empty string is accepted and later turns off the
                // custom message flag.
                if (value == null)
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_NULL_VALUE"));
                }

                // Exactly 1000 characters is accepted; 1001 is rejected.
                if (value.Length > 1000)
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_REBOOT_MESSAGE_LENGTH_TOO_LONG"));
                }

                CheckIfRebootsSupported();
                OnPropertyAccessed("AdditionalWarningText");
                m_additionalMessageText = value;
                OnPropertyModified("AdditionalWarningText");
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// The enum values are cast straight to uint, so each enum's underlying number is the
        /// minute count that goes to the farm.
        /// </summary>
        internal static void ToComFarmRebootOptions(out int warningActive, out uint waitMins,out uint warnMins, out int customMsgActive, out String customMsg, out uint disableLogonMins,RebootOptions options)
        {
            // This is the only output read through a property instead of a field. It therefore
            // still throws NotSupportedException for an options object that was built as
            // unsupported.
            warningActive = options.SendRebootWarning ? 1 : 0;
            waitMins = (uint)options.m_numMinutesToSendMessageBeforeReboot;
            warnMins = (uint)options.m_reminderMessageFrequencyInMinutes;
            // For empty or null text the flag is 0, but customMsg is still passed through
            // unchanged.
            customMsgActive = String.IsNullOrEmpty(options.m_additionalMessageText) ? 0 : 1;
            customMsg = options.m_additionalMessageText;
            // Zero means logons are not disabled. The stored minute choice is sent only when the
            // flag is true.
            disableLogonMins = 0;
            if (options.m_disableLogonsBeforeReboot == true)
            {
                disableLogonMins = (uint)options.m_numMinutesToDisableLogonsBeforeReboot;
            }
        }

        /// <summary>
        /// Fields are assigned directly, so the setter rules do not apply. The reminder is not
        /// compared with the first message, and customMsg may be null or longer than 1000
        /// characters. No modification notifications are raised. A disableLogonMins of 0 sets the
        /// flag to false and stores (DisableLogons)0. For example, options with logon blocking off
        /// but a non-zero minute choice export 0 and come back with the minute choice reset to
        /// (DisableLogons)0. Any positive warningActive means true; 0 or a negative value means
        /// false.
        /// </summary>
        internal static RebootOptions FromComFarmRebootOptions(int warningActive, uint waitMins,uint warnMins, int customMsgActive, String customMsg, uint disableLogonMins)
        {
            return new RebootOptions
                       {
                           m_disableLogonsBeforeReboot = disableLogonMins != 0,
                           m_numMinutesToDisableLogonsBeforeReboot = (DisableLogons) disableLogonMins,
                           m_additionalMessageText = customMsg,
                           m_numMinutesToSendMessageBeforeReboot = (FirstRebootMessage) waitMins,
                           m_reminderMessageFrequencyInMinutes = (ReminderRebootMessage) warnMins,
                           m_sendRebootWarning = warningActive > 0,
                       };
        }
        #endregion

        /// <summary>
        /// Populates the serialisation data for this object
        /// </summary>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Nothing of this class's own fields is added here beyond what the base class writes,
            // and the serialisation constructor reads nothing extra either.
            base.GetObjectData(info, context);
        }
    }
}
