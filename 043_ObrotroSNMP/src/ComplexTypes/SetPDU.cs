/*
 * Set request PDU: the shared four-field layout under the set-request tag.
 */
using System;
using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.ComplexTypes
{
    public class SetPDU : SNMPCommonPDU
    {
        public SetPDU()
	    {
            tag = Convert.ToByte(pduType.setRequest);
	    }
    }
}
