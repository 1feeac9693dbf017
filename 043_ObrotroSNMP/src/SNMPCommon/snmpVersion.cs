// =========================================================================
// Enum containing the snmp packet version .
//
using System;

namespace Obrotro.SNMP.SNMPCommon
{
    /// <summary>
    /// Definition of the SNMP version
    /// </summary>
    public enum snmpVersion
    {        
        /// <summary>
        /// Values are what goes on the wire, so SNMPv1 is 0, not 1. 99 lies outside that range.
        /// </summary>
        invalid = 99,
        /// <summary>
        /// SNMPv1 type
        /// </summary>
        one = 0,

        /// <summary>
        /// SNMPv2 type
        /// </summary>
        two = 1,

        /// <summary>
        /// SNMPv3 type
        /// </summary>
        three = 2
    }
}
