// =========================================================================
// Class containing the attributes and methods of Response PDU.
//
using System;

using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.ComplexTypes
{
    /// <summary>
    /// Definition of the ResponsePDU type
    /// </summary>
    public class ResponsePDU : SNMPCommonPDU
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResponsePDU() 
        {            
            // The factory maps tag 0xA2 back to this class, so this must stay equal to
            // pduType.response.
            this.tag = Convert.ToByte(SNMPCommon.pduType.response);
        }        
    }
}
