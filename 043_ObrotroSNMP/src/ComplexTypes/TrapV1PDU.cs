/*
 * Lays out a version-1 trap as six positional fields: enterprise OID, source IP address, generic
 * and specific trap numbers, time ticks, and the variable binding list. buildPDU fills them in
 * ascending order, and each getter reads one back with an exact type check.
 */
using System;
using System.Collections.Generic;
using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.ComplexTypes
{
    public class TrapV1PDU : SNMPSequence
    {
        public TrapV1PDU()
        {
            tag = Convert.ToByte(pduType.trapV1);
        }
        public void buildPDU(string enterpriseOID, string sourceIPAddress, int genericTrapID, int specificTrapID, UInt32 timeTicks, VarBindList varBindList)
        {
            insertSNMPObject(0, typeof(BasicTypes.SNMPOID), enterpriseOID);
            insertSNMPObject(1, typeof(ApplicationTypes.IPAddress), sourceIPAddress);
            insertSNMPObject(2, typeof(BasicTypes.SNMPInt), genericTrapID);
            insertSNMPObject(3, typeof(BasicTypes.SNMPInt), specificTrapID);
            // The field is created as TimeTicks so the application tag is used. Its setValue takes
            // an int, which holds the same four bytes.
            insertSNMPObject(4, typeof(ApplicationTypes.TimeTicks), unchecked((int)timeTicks));
            // Shares the caller's child list rather than copying it.
            insertSNMPObject(5, typeof(VarBindList), varBindList.getValue());
        }

        public string getEnterpriseOID()
        {
            return (string)getSNMPObject(0, typeof(BasicTypes.SNMPOID));
        }

        public string getSourceIPAddress()
        {
            return (string)getSNMPObject(1, typeof(ApplicationTypes.IPAddress));
        }

        public int getGenericTrapID()
        {
            return (int)getSNMPObject(2, typeof(BasicTypes.SNMPInt));
        }

        public int getSpecifiTrapID()
        {
            return (int)getSNMPObject(3, typeof(BasicTypes.SNMPInt));
        }

        public UInt32 getTimeTicks()
        {
            // TimeTicks.getValue returns a boxed uint, so this unboxing cast matches; a value set
            // as 4294967295 reads back as 4294967295.
            return (UInt32)getSNMPObject(4, typeof(ApplicationTypes.TimeTicks));
        }
        public VarBindList getVarBindList()
        {
            VarBindList varBindList = new VarBindList();
            // Succeeds only if position 5 is exactly an SNMPSequence, not a VarBindList.
            List<BasicTypes.SNMPObject> list = (List<BasicTypes.SNMPObject>)getSNMPObject(5, typeof(SNMPSequence));
            varBindList.setValue(list);

            return varBindList;
        }
    }
}
