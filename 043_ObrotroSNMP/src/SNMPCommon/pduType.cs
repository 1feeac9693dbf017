// =========================================================================
// Enum containing SNMP pdu types.
//
using System;

namespace Obrotro.SNMP.SNMPCommon
{
    /// <summary>
    /// Definition of the SNMP pdu types 
    /// </summary>
    public enum pduType
    {
        /// <summary>
        /// -1 cannot be a byte tag, so it never matches a received tag. The factory accepts
        /// 0xA0-0xA7 but lacks setRequest and informRequest.
        /// </summary>
        invalid = -1,
        /// <summary>
        /// Get request type        
        /// </summary>
        getRequest = 0xA0,

        /// <summary>
        /// Get Next request type
        /// </summary>
        getNext = 0xA1,

        /// <summary>
        /// Response type
        /// </summary>
        response = 0xA2,

        /// <summary>
        /// Set request type
        /// </summary>
        setRequest = 0xA3,

        /// <summary>
        /// Trap v1 type
        /// </summary>
        trapV1 = 0xA4,

        /// <summary>
        /// Get bulk request type
        /// </summary>
        getBulk = 0xA5,

        /// <summary>
        /// Inform request type
        /// </summary>
        informRequest = 0xA6,

        /// <summary>
        /// Trap v2 type
        /// </summary>
        trapV2 = 0xA7
    }
}
