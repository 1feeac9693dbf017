/*
 * Get request PDU: the shared four-field layout under the get-request tag.
 */
using System;
using Obrotro.SNMP.SNMPCommon;


namespace Obrotro.SNMP.ComplexTypes
{
    public class GetPDU : SNMPCommonPDU
    {
        public GetPDU()
        {
            tag = Convert.ToByte(pduType.getRequest);
        }
    }
}
