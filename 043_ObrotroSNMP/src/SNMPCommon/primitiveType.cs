// =========================================================================
// Enum containing the primitive type .
//
using System;

namespace Obrotro.SNMP.SNMPCommon
{
    /// <summary>
    /// Definition of the primitive type
    /// </summary>
    public enum primitiveType
    {        
        /// <summary>
        /// SnmpInt primitive type
        /// </summary>
        snmpInt = 0x02,

        /// <summary>
        /// SnmpStr primitive type
        /// </summary>
        snmpStr = 0x04,

        /// <summary>
        /// SnmpNull primitive type
        /// </summary>
        snmpNull = 0x05,

        /// <summary>
        /// SnmpOID primitive type
        /// </summary>
        snmpOID = 0x06,
        
        /// <summary>
        /// SnmpSequence primitive type
        /// </summary>
        snmpSequence = 0x30
    }
}
