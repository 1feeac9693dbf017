/*
 * Builds and reads the outer SNMP message, a sequence of version number, community string and one
 * PDU. The PDU is added by taking its field list and wrapping it in a new object of the same
 * runtime type, so both share that list.
 */
using System;
using System.Collections.Generic;
using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.ComplexTypes
{
    public class SNMPPacket : SNMPSequence
    {
        public void buildPacket(snmpVersion version, string community, BasicTypes.SNMPObject pdu)
        {
            insertSNMPObject(0, typeof(BasicTypes.SNMPInt), (int)version);
            insertSNMPObject(1, typeof(BasicTypes.SNMPOctetString), community);
            insertSNMPObject(2, pdu.GetType(), pdu.getValue());
        }
        public snmpVersion getVersion()
        {
            int version = (int)getSNMPObject(0, typeof(BasicTypes.SNMPInt));
            // Wire values 1 and 2 both map to snmpVersion.two.
            return VersionConversionHandler.getVersionTypeEnum(version);
        }
        public string getCommunity()
        {
            return (string)getSNMPObject(1, typeof(BasicTypes.SNMPOctetString));
        }
        public BasicTypes.SNMPObject getPDU(Type type)
        {
            // The caller names the PDU type, which must match the stored object's runtime type
            // exactly and have a parameterless constructor.
            BasicTypes.SNMPObject pdu = (BasicTypes.SNMPObject)Activator.CreateInstance(type);
            List<BasicTypes.SNMPObject> list = (List<BasicTypes.SNMPObject>)getSNMPObject(2, type);
            pdu.setValue(list);

            return pdu;
        }
    }
}
