// =========================================================================
// Class containing the attributes and methods of Get-Next Request PDU.
//

using System;

using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.ComplexTypes
{
    /// <summary>
    /// Definition of the GetNextPDU type
    /// </summary>
    public class GetNextPDU : SNMPCommonPDU
    {       
        /// <summary>
        /// Constructor
        /// </summary>
        public GetNextPDU()
        {            
            // The factory maps tag 0xA1 back to this class, so this must stay equal to
            // pduType.getNext.
            this.tag = Convert.ToByte(SNMPCommon.pduType.getNext);
        }
    }
}
