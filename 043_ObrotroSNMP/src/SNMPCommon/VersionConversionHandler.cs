/*
 * Maps the integer version field of a message to snmpVersion: both 1 and 2 map to two, and unknown
 * numbers to invalid.
 */
namespace Obrotro.SNMP.SNMPCommon
{
    public class VersionConversionHandler
    {
        public static snmpVersion getVersionTypeEnum(int version)
        {
            switch (version)
            {
                case 0: return snmpVersion.one;
                case 1: return snmpVersion.two;
                case 2: return snmpVersion.two;
                case 3: return snmpVersion.three;
                default: return snmpVersion.invalid;
            }
        }
    }
}
