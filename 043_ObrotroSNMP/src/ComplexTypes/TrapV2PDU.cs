/*
 * Version-2 trap PDU: the shared four-field layout under the trap-v2 tag.
 */
using System;
using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.ComplexTypes
{
    public class TrapV2PDU : SNMPCommonPDU
    {
        public TrapV2PDU()
        {
            tag = Convert.ToByte(pduType.trapV2);
        }
    }
}
