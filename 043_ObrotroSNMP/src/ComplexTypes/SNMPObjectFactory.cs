// =========================================================================
// Class containing the methods to create the appropriate SNMP object

using System;
using Obrotro.SNMP.ApplicationTypes;
using Obrotro.SNMP.BasicTypes;
using Obrotro.SNMP.SNMPCommon;

using Obrotro.SNMP.Properties;

namespace Obrotro.SNMP.ComplexTypes
{
    /// <summary>
    /// Class the methods to create the appropriate SNMP object
    /// </summary>
    public class SNMPObjectFactory
    {
        /// <summary>
        /// Factory method instantiate the appropriate SNMP object using its tag code.
        /// </summary>
        /// <param name="tag">Tag code of the instantiated object</param>
        /// <returns>Instantiated SNMPObject : BasicType/ApplicationType/ComplexType</returns>
        public static SNMPObject createObject(byte tag)
        {
            // Check the tag value
            if (tag <= 48) //SNMPSequence tag=48 is the max tag id for primitiveType
            {
                // Primitive Type
                switch ((primitiveType)tag)
                {
                    // This branch covers tags 0 through 48 (0x30, the sequence tag).
                    case primitiveType.snmpInt:
                        return new SNMPInt();
                    case primitiveType.snmpOID:
                        return new SNMPOID();
                    case primitiveType.snmpSequence:
                        return new SNMPSequence();
                    case primitiveType.snmpStr:
                        return new SNMPOctetString();
                    case primitiveType.snmpNull:
                        return new SNMPNull();
                    // Primitive tags without a case, such as 0x01, end up here.
                    default:
                        throw new Exception(Resource.ERR_PrimitiveTag_Invalid + tag);
                }

            }
            else if (tag > 48 && tag < 160)
            {
                //SNMPIPAddress tag=64 and SNMPGet tag=160 are the limits for the applicationType
                //Application Extended Type
                switch ((applicationType)tag)
                {
                    // Tags 49-159 are tried as application types, but only 0x40-0x43 have a case.
                    // Opaque, nsapAddress, counter64 and uInteger32 throw.
                    case applicationType.counter32:
                        return new Counter32();
                    case applicationType.gauge32:
                        return new Gauge32();
                    case applicationType.ipAddress:
                        return new ApplicationTypes.IPAddress();
                    case applicationType.timeTicks:
                        return new TimeTicks();
                    default:
                         throw new Exception(Resource.ERR_ApplicationTag_Invalid + tag);
                }
            }
            //Complex Type Object Management
            else if (tag >= 160 && tag <= 167)
            {
                // 160-167 is 0xA0-0xA7. setRequest and informRequest have no case and throw.
                switch ((pduType)tag)
                {
                    case pduType.getBulk:
                        return new GetBulkPDU();
                    case pduType.getNext:
                        return new GetNextPDU();
                    case pduType.getRequest:
                        return new GetPDU();
                    case pduType.response:
                        return new ResponsePDU();
                    case pduType.trapV1:
                        return new TrapV1PDU();
                    case pduType.trapV2:
                        return new TrapV2PDU();
                    default:
                         throw new Exception(Resource.ERR_PDUTag_Invalid + tag);
                }
            }
            else
            {
                // Reached for tags 168 and up, such as 0xA8.
                throw new Exception(Resource.ERR_SNMPTag_Invalid + tag);
            }
        }
    }
}
