// Stand-in for the farm-wide settings part of the farm's CPS COM server interop library: the farm's
// connection, session reliability, memory optimization, configuration logging, client time, icon and
// virtual IP settings, and the server defaults. They live in memory as one "Farm" element whose children
// are the settings; Get returns it, Set replaces each child element it is given, and what one call sets the
// next one reads.
using System.Text;
using System.Xml;

namespace ObrotroCPSCOM
{
    public interface ICPSFarm
    {
        byte[] GetCPSFarmData(ref int[] results);
        void SetCPSFarmData(byte[] farmData, ref int[] results);
    }

    public class CCPSFarmClass : ICPSFarm
    {
        private static readonly string[] s_settings =
        {
            "SessionReliabilityEnabled", "SessionReliabilityPort", "SessionReliabilityTimeout",
            "MaxConnectionsPerUser", "EnforceLimitOnAdmins", "LogOverLimitDenials", "ConnectionAccessControl",
            "LogAdminTasksEnabled", "RequireCredentialsOnClearLog", "AllowChangesWhileDisconnected",
            "MemoryOptimizationInterval", "MemoryOptimizationHour", "MemoryOptimizationMinute",
            "MemoryOptimizationWeekDay", "MemoryOptimizationDayofMonth", "MemoryOptimizationUseLocalSystem",
            "MergeShadowPolicies", "EnableDNSAddressResolution", "NDSPreferredTree",
            "DataCollectorsRespondToClientBroadcast", "RASRespondToClientBroadcast", "UseClientLocalTime",
            "DisableClientLocalTimeEstimation", "Enable32BitIconColorDepth", "LogTarponApplicationEvents",
            "TrustTarponClients", "OfflineLicensePeriod", "LicenseServerName", "LicenseServerPort",
            "RemoteConsoleConnectionsEnabled", "CpuManagementLevel", "MemoryOptimizationUserDomain",
            "MemoryOptimizationUserName", "MemoryOptimizationPassword", "ConfigLoggingDatabaseType",
            "ConfigLoggingAuthenticationMode", "ConfigLoggingConnectionString", "ConfigLoggingUserName",
            "ConfigLoggingPassword", "EnableAutoClientReconnect", "LogReconnectionAttempts", "DiscardQueuedImages",
            "CacheImageForSmoothScrolling", "MaximumGraphicsMemory", "DegradationBias", "NotifyUserOfDegradation",
            "IcaKeepAliveTimeoutEnabled", "IcaKeepAliveTimeout", "MemoryOptimizationEnabled", "ContentRedirectionEnabled",
            "SessionTrapsEnabled", "LogonTrap", "LogoffTrap", "DisconnectTrap", "SessionLimitReached", "SessionLimitPerServer",
            "EnableBrowserAcceleration", "JpegCompressionEnabled", "JpegCompressionLevel", "VariableImageCompression",
            "FlashAccelerationEnabled", "FlashAccelerationOptimizationLevel", "MultimediaAccelerationEnabled",
            "UseDefaultSpeedScreenBuffer", "CustomSpeedScreenBufferSeconds", "VirtualIPLoggingEnabled"
        };

        private static readonly string[] s_lists =
        {
            "MemoryOptAppExclusionList", "VirtualIPProcesses", "VirtualLoopbackProcesses", "VirtualLoopbackServerIds", "OfflineUsers"
        };

        private static XmlDocument s_farm;

        /// <summary>The farm element; a setting never set reads as empty (0, false; the JPEG compression level starts at Medium).</summary>
        private static XmlDocument Farm
        {
            get
            {
                if (s_farm == null)
                {
                    s_farm = new XmlDocument();
                    XmlElement farm = s_farm.CreateElement("Farm");
                    s_farm.AppendChild(farm);
                    foreach (string name in s_settings)
                        farm.AppendChild(s_farm.CreateElement(name)).InnerText = name == "NDSPreferredTree" || name == "LicenseServerName" || name.StartsWith("MemoryOptimizationUser") || name == "MemoryOptimizationPassword" || name == "ConfigLoggingConnectionString" || name == "ConfigLoggingUserName" || name == "ConfigLoggingPassword" ? "" : "0";
                    foreach (string name in s_lists)
                        farm.AppendChild(s_farm.CreateElement(name));
                    farm["JpegCompressionLevel"].InnerText = "2";
                    // The range of offline license periods, in days, that this farm allows.
                    farm.AppendChild(s_farm.CreateElement("OfflineLicensePeriodMin")).InnerText = "1";
                    farm.AppendChild(s_farm.CreateElement("OfflineLicensePeriodMax")).InnerText = "365";
                }
                return s_farm;
            }
        }

        public byte[] GetCPSFarmData(ref int[] results)
        {
            lock (typeof(CCPSFarmClass))
            {
                results = new int[] { 0 };
                return Encoding.UTF8.GetBytes(Farm.OuterXml);
            }
        }

        public void SetCPSFarmData(byte[] farmData, ref int[] results)
        {
            lock (typeof(CCPSFarmClass))
            {
                XmlDocument changes = new XmlDocument();
                changes.LoadXml(Encoding.UTF8.GetString(farmData));
                XmlElement stored = Farm.DocumentElement;
                foreach (XmlNode change in changes.DocumentElement.ChildNodes)
                {
                    XmlElement element = change as XmlElement;
                    if (element == null)
                        continue;
                    XmlNode copy = Farm.ImportNode(element, true);
                    XmlElement old = stored[element.Name];
                    if (old != null)
                        stored.ReplaceChild(copy, old);
                    else
                        stored.AppendChild(copy);
                }
                results = new int[] { 0 };
                CpsFarm.PostChanged(CpsFarm.FarmUpdatedEvent, 0);
            }
        }
    }
}
