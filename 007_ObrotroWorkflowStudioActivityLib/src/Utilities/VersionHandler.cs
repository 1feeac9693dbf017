using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Utilities
{
    /// <summary>
    /// Class to convert the snmp version string values into appropriate enum values
    /// </summary>
    public class VersionHandler
    {
        /// <summary>
        /// Trimmed, case-insensitive map of "1", "2" and "3" to the enum; any other text gives
        /// Version1. A non-string argument throws InvalidCastException, and null throws
        /// NullReferenceException.
        /// </summary>
        public static snmpVersion getVersionTypeEnum(object version)
        {
            switch (((string)version).Trim().ToLower())
            {
                case "1":
                    return snmpVersion.one;  
                case "2":
                    return snmpVersion.two;
                case "3":
                    return snmpVersion.three;
                default:
                    return snmpVersion.one;
            }
        }
    }
}
