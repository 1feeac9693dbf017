using System;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Localisation;
using System.Runtime.Serialization;

namespace Obrotro.CpsSdk.Reboot
{
    /// <summary>
    /// Represents the reboot settings of a server.
    /// </summary>
    [Serializable]
    public class ServerReboot : PropertyObject
    {
        /// <summary>
        /// Set only by FromComRebootSettings or the internal setter of IsRebootSupported. An
        /// instance from the default constructor reports reboots as unsupported, so every other
        /// property throws.
        /// </summary>
        private bool m_serverSupportsReboot;
        private bool m_rebootsEnabled;
        private int m_rebootFrequencyInDays;
        private DateTime m_rebootTime;
        private TimeSpan m_serverUtcOffset;
        private bool m_serverUtcOffsetSupported;

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Reboot.ServerReboot class.
        /// </summary>
        protected internal ServerReboot()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Reboot.ServerReboot class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The information needed to serialize or deserialize an object. This parameters is provided by ISerializable.</param>
        /// <param name="context">The source and destination of a given serialized stream. This parameters is provided by ISerializable.</param>
        protected ServerReboot(SerializationInfo info, StreamingContext context) : base(info, context)
        { }


        /// <summary>
        /// Called first by every property except IsRebootSupported, before the access is recorded.
        /// An unsupported server therefore throws without any access or change being tracked.
        /// </summary>
        private void CheckIfRebootsSupported()
        {
            if (!this.IsRebootSupported)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_REBOOT_NOT_SUPPORTED"));
            }
        }

        /// <summary>
        /// Gets a value indicating whether rebooting is supported.
        /// </summary>
        [PropertyGroup(0x0800)]
        public bool IsRebootSupported { 
            // Never throws. Check this before touching the other properties.
            get
            {
                OnPropertyAccessed("IsRebootSupported");
                return m_serverSupportsReboot;
            }
            internal set 
            {
                // Sets the flag without recording an access or a modification.
                m_serverSupportsReboot = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether rebooting is enabled.
        /// </summary>
        [PropertyGroup(0x0800)]
        [CLSCompliant(false)]
        public bool RebootsEnabled
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("RebootsEnabled");
                return m_rebootsEnabled;
            }
            set
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("RebootsEnabled");
                m_rebootsEnabled = value;
                OnPropertyModified("RebootsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the time when rebooting is to take place.
        /// </summary>
        [PropertyGroup(0x0800)]
        public DateTime RebootTime
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("RebootTime");
                return m_rebootTime;
            }
            set
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("RebootTime");
                m_rebootTime = value;
                OnPropertyModified("RebootTime");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the server utc offset is supported.
        /// </summary>
        [PropertyGroup(0x0800)]
        public bool IsServerUtcOffsetSupported
        {
            get
            {
                // This also throws when reboots are unsupported, even though it only reports
                // whether an offset is available.
                CheckIfRebootsSupported();
                OnPropertyAccessed("IsServerUtcOffsetSupported");
                return m_serverUtcOffsetSupported;
            }
        }

        /// <summary>
        /// Gets the server UTC Offset
        /// </summary>
        [PropertyGroup(0x0800)]
        public TimeSpan ServerUtcOffset
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("ServerUtcOffset");
                return m_serverUtcOffset;
            }
        }

        /// <summary>
        /// Gets or sets the interval, in days, between reboots of the server.
        /// </summary>
        [PropertyGroup(0x0800)]
        public int RebootFrequencyInDays
        {
            get
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("RebootFrequencyInDays");
                return m_rebootFrequencyInDays;
            }
            set
            {
                CheckIfRebootsSupported();
                OnPropertyAccessed("RebootFrequencyInDays");
                m_rebootFrequencyInDays = value;
                OnPropertyModified("RebootFrequencyInDays");
            }
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Only the uid, frequency, enabled flag and time are sent. The supported flag and the UTC
        /// offset are not written back. In the default unchecked context a negative frequency is
        /// cast to a large unsigned number; for example, -1 becomes 4294967295. Convert.ToUInt64
        /// throws OverflowException for a negative tick value.
        /// </summary>
        internal static ObrotroIMACOM.ComRebootSettings ToComRebootSettings(ulong serverUid, ServerReboot settings)
        {
            return new ObrotroIMACOM.ComRebootSettings()
                       {
                           uid = serverUid,
                           rebootFreq = (uint) settings.m_rebootFrequencyInDays,
                           rebootOn = settings.m_rebootsEnabled ? 1 : 0,
                           imaTicks = Convert.ToUInt64(ImaUtil.ConvertToImaTicks(settings.m_rebootTime))
                       };
        }

        internal static ServerReboot FromComRebootSettings( ObrotroIMACOM.ComRebootSettings settings )
        {
            ServerReboot sr = new ServerReboot();
 
            // Any non-zero value counts as supported, not only 1.
            sr.m_serverSupportsReboot = (settings.supported==0) ? false : true ;
            sr.m_rebootFrequencyInDays = (int)settings.rebootFreq;
            // Convert.ToInt64 throws OverflowException if the tick count exceeds Int64.MaxValue.
            sr.m_rebootTime = ImaUtil.ConvertToDateTime(Convert.ToInt64(settings.imaTicks));
            // Any non-zero value counts as enabled.
            sr.m_rebootsEnabled = (settings.rebootOn == 0) ? false : true;

            // The offset is in minutes, and int.MaxValue marks a server that reports none. For
            // example, -300 gives a ServerUtcOffset of minus five hours.
            int offSet = settings.utcOffset;

            if (offSet != int.MaxValue)
            {
                sr.m_serverUtcOffset = new TimeSpan(0, offSet, 0);
                sr.m_serverUtcOffsetSupported = true;
            }
            else
            {
                // TimeSpan.MaxValue is stored when no offset is reported. Check
                // IsServerUtcOffsetSupported before using the offset in arithmetic.
                sr.m_serverUtcOffset = TimeSpan.MaxValue;
                sr.m_serverUtcOffsetSupported = false;
            }

            return sr;
        }
    }
}
