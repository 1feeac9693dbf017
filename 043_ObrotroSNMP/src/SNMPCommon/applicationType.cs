// =========================================================================
// Enum containing the application type enumarators.
//

using System;

namespace Obrotro.SNMP.SNMPCommon
{
    /// <summary>
    /// Definition of the application type enumerators
    /// </summary>
    public enum applicationType
    {        
        /// <summary>
        /// IpAddress application type
        /// </summary>
        ipAddress = 0x40,

        /// <summary>
        /// Counter 32 application type
        /// </summary>
        counter32 = 0x41,

        /// <summary>
        /// Gauge 32 application type
        /// </summary>
        gauge32 = 0x42,

        /// <summary>
        /// TimeTicks 32 application type
        /// </summary>
        timeTicks = 0x43,

        /// <summary>
        /// From here to 0x47, no tag has a case in SNMPObjectFactory, so receiving one throws the
        /// application-tag error.
        /// </summary>
        opaque = 0x44,

        nsapAddress = 0x45,

        counter64 = 0x46,

        uInteger32 = 0x47
    }
}
