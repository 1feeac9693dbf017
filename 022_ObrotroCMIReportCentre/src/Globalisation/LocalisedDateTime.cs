/*
 * Stores one instant as UTC together with a time zone, and converts it through that zone when it
 * is read or written as local time. The zone starts as the shared machine-local instance. A local
 * time set through Value is resolved against the zone's daylight-saving rules.
 */
using System;
using System.Management;

using System.Security;
using System.Security.Permissions;

namespace Obrotro.CMI.ReportCentre.Globalisation
{
    [ Serializable() ]
    public class LocalisedDateTime : ICloneable
    {
        private DateTime m_DateTime = DateTime.UtcNow;
        /// <summary>
        /// The default is the single cached LocalTimeZone object, so changes made through its
        /// setters affect every instance that still uses it.
        /// </summary>
        private TimeZoneInformation m_TimeZone = TimeZoneInformation.LocalTimeZone;
        private bool m_UseDST;

        public DateTime ValueGMT
        {
            get { return m_DateTime; }
            set { m_DateTime = value; }
        }

        /// <summary>
        /// Writing a local time that falls in the skipped spring-forward hour throws
        /// ArgumentException from GetGMTFromLocalTime.
        /// </summary>
        public DateTime Value
        {
            get { return m_TimeZone.GetLocalTimeFromGMT( m_DateTime ); }
            set { m_DateTime = m_TimeZone.GetGMTFromLocalTime( value ); }
        }

        public TimeZoneInformation TimeZone
        {
            get { return m_TimeZone; }
            set
            {
                if ( value == null )
                    throw new ArgumentNullException();
                m_TimeZone = value;
            }
        }

        public bool ResolveUsingDST
        {
            get { return m_UseDST; }
            set { m_UseDST = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// This is a shallow copy, so the clone shares the same TimeZoneInformation object.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
