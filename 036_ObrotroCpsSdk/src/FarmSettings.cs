/*
 * Holds one farm's settings as an XmlDataObj node plus separate collections for the list-valued
 * settings, and moves them between the farm and that node. LoadFarmData fetches the farm's CPS
 * data as XML bytes through ICPSFarm, parses the Farm nodes and passes the first one to the farm's
 * InitSettingsGroup. InitPropertyGroup binds a node and copies its list items out. Scalar
 * properties then read and write the node directly, while list edits stay in the copied
 * collections. SaveFarmData builds XML from the Cps group with WriteFarmXml as the writer and
 * sends it back through SetCPSFarmData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Servers;
using ObrotroCPSCOM;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// The farm-wide settings of a farm (its Cps group), the farm's counterpart of Server.Cps:
    /// connection limits and access, session reliability, memory optimization, configuration
    /// logging, client time, icons, virtual IP, licensing and the server defaults. They are read and written through the
    /// farm's CPS settings interface, all together, when the farm is saved.
    /// </summary>
    [Serializable]
    public class FarmSettings : PropertyObject
    {
        /// <summary>
        /// Names of the string-list settings. Each name is both the XML element that holds Item
        /// children and the key into m_lists. A list added here is read and written automatically,
        /// but still needs its own property.
        /// </summary>
        private static readonly string[] s_lists = { "MemoryOptAppExclusionList", "VirtualIPProcesses", "VirtualLoopbackProcesses", "OfflineUsers" };

        /// <summary>
        /// The node that the scalar properties read and write. It is null until InitPropertyGroup
        /// runs, so using any property before then throws a NullReferenceException.
        /// </summary>
        private XmlDataObj m_obj;
        /// <summary>
        /// Working copies of the list settings, keyed by the names in s_lists. WriteFarmXml writes
        /// these collections, not the node's own items.
        /// </summary>
        private readonly Dictionary<string, Collection<string>> m_lists = new Dictionary<string, Collection<string>>();
        /// <summary>
        /// Kept apart from m_lists because these ids are numbers, parsed and written with the
        /// invariant culture.
        /// </summary>
        private Collection<long> m_loopbackServerIds = new Collection<long>();

        protected internal FarmSettings()
        {
        }

        protected FarmSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Replaces the bound node and rebuilds every list from it, so calling it a second time
        /// discards any unsaved list edits.
        /// </summary>
        internal void InitPropertyGroup(XmlDataObj obj)
        {
            m_obj = obj;
            m_lists.Clear();
            foreach (string list in s_lists)
                m_lists[list] = new Collection<string>(obj.GetChildNodes(list + "/Item"));
            m_loopbackServerIds = new Collection<long>();
            foreach (string id in obj.GetChildNodes("VirtualLoopbackServerIds/Item"))
                m_loopbackServerIds.Add(long.Parse(id, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The interface wrapper is disposed before the returned XML is parsed, so the connection
        /// is held only for the call itself.
        /// </summary>
        internal static void LoadFarmData(Farm farm)
        {
            int[] results = null;
            byte[] farmData;
            using (InterfaceWrapper<ICPSFarm> iface = farm.FarmConnection.ImaCoreConnection.GetInterface<ICPSFarm>())
            {
                // results starts as null and is passed by reference for the call to fill.
                farmData = iface.Interface.GetCPSFarmData(ref results);
            }
            List<XmlDataObj> farms = XmlDataObj.GetXmlNodesFromXml("Farm", farmData);
            // Only a zero first result code initializes the settings, from the first Farm node.
            // Any other code leaves InitSettingsGroup uncalled.
            if (results[0] == 0)
                farm.InitSettingsGroup(farms[0]);
        }

        internal static void SaveFarmData(Farm farm)
        {
            int[] results = null;
            // Passes farm.Cps under the Cps group id, with WriteFarmXml as the callback that
            // writes each object's elements.
            byte[] farmData = XmlDataObj.GetXmlFromDataObjChanges(new FarmSettings[] { farm.Cps }, "Farm", Farm.GroupIds.Cps, WriteFarmXml);
            using (InterfaceWrapper<ICPSFarm> iface = farm.FarmConnection.ImaCoreConnection.GetInterface<ICPSFarm>())
            {
                iface.Interface.SetCPSFarmData(farmData, ref results);
            }
        }

        /// <summary>Every setting is written, each list as its items.</summary>
        private static void WriteFarmXml(object obj, int groupId, XmlWriter writer)
        {
            // Values are copied from the node as raw strings, so they pass through unchanged
            // whatever their type. The cast requires obj to be a FarmSettings.
            FarmSettings settings = (FarmSettings)obj;
            // The order of this array is the order of the elements in the XML sent to the farm.
            // OfflineLicensePeriodMin and OfflineLicensePeriodMax are absent, matching their lack
            // of setters, so they are never written back.
            foreach (string name in new string[] {
                "SessionReliabilityEnabled", "SessionReliabilityPort", "SessionReliabilityTimeout", "MaxConnectionsPerUser",
                "EnforceLimitOnAdmins", "LogOverLimitDenials", "ConnectionAccessControl", "LogAdminTasksEnabled",
                "RequireCredentialsOnClearLog", "AllowChangesWhileDisconnected", "MemoryOptimizationInterval",
                "MemoryOptimizationHour", "MemoryOptimizationMinute", "MemoryOptimizationWeekDay", "MemoryOptimizationDayofMonth",
                "MemoryOptimizationUseLocalSystem", "MergeShadowPolicies", "EnableDNSAddressResolution", "NDSPreferredTree",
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
                "UseDefaultSpeedScreenBuffer", "CustomSpeedScreenBufferSeconds", "VirtualIPLoggingEnabled" })
            {
                // Reads straight from m_obj rather than through the getters, so writing raises no
                // accessed notifications.
                writer.WriteElementString(name, settings.m_obj.GetStringProperty(name));
            }
            // Every list is written whole, whether or not it was changed. An empty list still
            // writes its element, with no Item children.
            foreach (string list in s_lists)
            {
                writer.WriteStartElement(list);
                foreach (string item in settings.m_lists[list])
                    writer.WriteElementString("Item", item);
                writer.WriteEndElement();
            }
            // The invariant culture makes the ids round-trip with the parse in InitPropertyGroup.
            // For example, 1234567 is written as 1234567, with no group separators.
            writer.WriteStartElement("VirtualLoopbackServerIds");
            foreach (long id in settings.m_loopbackServerIds)
                writer.WriteElementString("Item", id.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        /// <summary>Asks the farm whether its license server settings name a license server it can use.</summary>
        public virtual LicenseServerStatus QueryLicenseServerStatus()
        {
            // A failed validation arrives as a ServerException that wraps an ImaException. The
            // error code is mapped to a status, and any other exception is rethrown unchanged. A
            // call that returns normally means Valid.
            try
            {
                // The connection comes from the parent's keyed object, so the settings must be
                // attached to a farm before this is called.
                FarmConnection farmConnection = this.Parent.GetKeyedObject().FarmConnection;
                using (InterfaceWrapper<ObrotroIMACOM.IIMAFarm> ime = farmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFarm>())
                {
                    // Uses the current name and port, saved or not, so a license server can be
                    // checked before the farm is saved.
                    ime.Interface.ValidateLSSettings(LicenseServerName, LicenseServerPort);
                }
            }
            catch (Exceptions.ServerException se)
            {
                if (!(se.InnerException is Exceptions.ImaException))
                    throw;
                return ImaUtil.ConvertToLicenseServerStatus(((Exceptions.ImaException)se.InnerException).ErrorCode);
            }
            return LicenseServerStatus.Valid;
        }

        /// <summary>
        /// Each accessor reports the access before touching the node. Setters report the
        /// modification only after the write, so a write that throws is not marked as modified.
        /// </summary>
        private bool GetBool(string name) { OnPropertyAccessed(name); return m_obj.GetBooleanProperty(name); }
        private void SetBool(string name, bool value) { OnPropertyAccessed(name); m_obj.SetBooleanProperty(name, value); OnPropertyModified(name); }
        private int GetInt(string name) { OnPropertyAccessed(name); return m_obj.GetIntProperty(name); }
        private void SetInt(string name, int value) { OnPropertyAccessed(name); m_obj.SetIntProperty(name, value); OnPropertyModified(name); }
        private string GetString(string name) { OnPropertyAccessed(name); return m_obj.GetStringProperty(name); }
        /// <summary>
        /// A null value is stored as an empty string.
        /// </summary>
        private void SetString(string name, string value) { OnPropertyAccessed(name); m_obj.SetStringProperty(name, value ?? string.Empty); OnPropertyModified(name); }

        /// <summary>A list setting; changes to it are saved with the farm.</summary>
        private Collection<string> GetList(string name)
        {
            // Reading a list also marks it modified. The caller gets the live collection and can
            // change it without any further call here, so every read of a list counts as a change.
            OnPropertyAccessed(name);
            OnPropertyModified(name);
            return m_lists[name];
        }

        public bool SessionReliabilityEnabled { get { return GetBool("SessionReliabilityEnabled"); } set { SetBool("SessionReliabilityEnabled", value); } }
        public int SessionReliabilityPort { get { return GetInt("SessionReliabilityPort"); } set { SetInt("SessionReliabilityPort", value); } }
        public int SessionReliabilityTimeout { get { return GetInt("SessionReliabilityTimeout"); } set { SetInt("SessionReliabilityTimeout", value); } }
        public int MaxConnectionsPerUser { get { return GetInt("MaxConnectionsPerUser"); } set { SetInt("MaxConnectionsPerUser", value); } }
        public bool EnforceLimitOnAdmins { get { return GetBool("EnforceLimitOnAdmins"); } set { SetBool("EnforceLimitOnAdmins", value); } }
        public bool LogOverLimitDenials { get { return GetBool("LogOverLimitDenials"); } set { SetBool("LogOverLimitDenials", value); } }
        public int ConnectionAccessControl { get { return GetInt("ConnectionAccessControl"); } set { SetInt("ConnectionAccessControl", value); } }
        public bool LogAdminTasksEnabled { get { return GetBool("LogAdminTasksEnabled"); } set { SetBool("LogAdminTasksEnabled", value); } }
        public bool RequireCredentialsOnClearLog { get { return GetBool("RequireCredentialsOnClearLog"); } set { SetBool("RequireCredentialsOnClearLog", value); } }
        public bool AllowChangesWhileDisconnected { get { return GetBool("AllowChangesWhileDisconnected"); } set { SetBool("AllowChangesWhileDisconnected", value); } }
        public int MemoryOptimizationInterval { get { return GetInt("MemoryOptimizationInterval"); } set { SetInt("MemoryOptimizationInterval", value); } }
        public int MemoryOptimizationHour { get { return GetInt("MemoryOptimizationHour"); } set { SetInt("MemoryOptimizationHour", value); } }
        public int MemoryOptimizationMinute { get { return GetInt("MemoryOptimizationMinute"); } set { SetInt("MemoryOptimizationMinute", value); } }
        public int MemoryOptimizationWeekDay { get { return GetInt("MemoryOptimizationWeekDay"); } set { SetInt("MemoryOptimizationWeekDay", value); } }
        public int MemoryOptimizationDayofMonth { get { return GetInt("MemoryOptimizationDayofMonth"); } set { SetInt("MemoryOptimizationDayofMonth", value); } }
        public bool MemoryOptimizationUseLocalSystem { get { return GetBool("MemoryOptimizationUseLocalSystem"); } set { SetBool("MemoryOptimizationUseLocalSystem", value); } }
        public bool MergeShadowPolicies { get { return GetBool("MergeShadowPolicies"); } set { SetBool("MergeShadowPolicies", value); } }
        public bool EnableDNSAddressResolution { get { return GetBool("EnableDNSAddressResolution"); } set { SetBool("EnableDNSAddressResolution", value); } }
        public string NDSPreferredTree { get { return GetString("NDSPreferredTree"); } set { SetString("NDSPreferredTree", value); } }
        public bool DataCollectorsRespondToClientBroadcast { get { return GetBool("DataCollectorsRespondToClientBroadcast"); } set { SetBool("DataCollectorsRespondToClientBroadcast", value); } }
        public bool RASRespondToClientBroadcast { get { return GetBool("RASRespondToClientBroadcast"); } set { SetBool("RASRespondToClientBroadcast", value); } }
        public bool UseClientLocalTime { get { return GetBool("UseClientLocalTime"); } set { SetBool("UseClientLocalTime", value); } }
        public bool DisableClientLocalTimeEstimation { get { return GetBool("DisableClientLocalTimeEstimation"); } set { SetBool("DisableClientLocalTimeEstimation", value); } }
        public bool Enable32BitIconColorDepth { get { return GetBool("Enable32BitIconColorDepth"); } set { SetBool("Enable32BitIconColorDepth", value); } }
        public bool LogTarponApplicationEvents { get { return GetBool("LogTarponApplicationEvents"); } set { SetBool("LogTarponApplicationEvents", value); } }
        public bool TrustTarponClients { get { return GetBool("TrustTarponClients"); } set { SetBool("TrustTarponClients", value); } }
        public int OfflineLicensePeriod { get { return GetInt("OfflineLicensePeriod"); } set { SetInt("OfflineLicensePeriod", value); } }
        /// <summary>The shortest and longest offline license period the farm allows, in days.</summary>
        public int OfflineLicensePeriodMin { get { return GetInt("OfflineLicensePeriodMin"); } }
        /// <summary>
        /// Read-only as well. OfflineLicensePeriod's setter does not check new values against this
        /// range.
        /// </summary>
        public int OfflineLicensePeriodMax { get { return GetInt("OfflineLicensePeriodMax"); } }
        public string LicenseServerName { get { return GetString("LicenseServerName"); } set { SetString("LicenseServerName", value); } }
        public int LicenseServerPort { get { return GetInt("LicenseServerPort"); } set { SetInt("LicenseServerPort", value); } }
        public bool RemoteConsoleConnectionsEnabled { get { return GetBool("RemoteConsoleConnectionsEnabled"); } set { SetBool("RemoteConsoleConnectionsEnabled", value); } }
        /// <summary>The domain (account authority) of the account memory optimization runs as.</summary>
        public string MemoryOptimizationUserDomain { get { return GetString("MemoryOptimizationUserDomain"); } set { SetString("MemoryOptimizationUserDomain", value); } }
        public string MemoryOptimizationUserName { get { return GetString("MemoryOptimizationUserName"); } set { SetString("MemoryOptimizationUserName", value); } }
        public string MemoryOptimizationPassword { get { return GetString("MemoryOptimizationPassword"); } set { SetString("MemoryOptimizationPassword", value); } }
        /// <summary>
        /// Where configuration logging writes: the database's type and authentication mode (as the
        /// console numbers them), its connection string without credentials, and the account used.
        /// </summary>
        public int ConfigLoggingDatabaseType { get { return GetInt("ConfigLoggingDatabaseType"); } set { SetInt("ConfigLoggingDatabaseType", value); } }
        public int ConfigLoggingAuthenticationMode { get { return GetInt("ConfigLoggingAuthenticationMode"); } set { SetInt("ConfigLoggingAuthenticationMode", value); } }
        public string ConfigLoggingConnectionString { get { return GetString("ConfigLoggingConnectionString"); } set { SetString("ConfigLoggingConnectionString", value); } }
        public string ConfigLoggingUserName { get { return GetString("ConfigLoggingUserName"); } set { SetString("ConfigLoggingUserName", value); } }
        public string ConfigLoggingPassword { get { return GetString("ConfigLoggingPassword"); } set { SetString("ConfigLoggingPassword", value); } }
        /// <summary>
        /// Enums are stored as their integer values. Casting an int with no matching member still
        /// succeeds, so an unknown value reads back as a plain number rather than throwing.
        /// </summary>
        public CpuManagementLevel CpuManagementLevel { get { return (CpuManagementLevel)GetInt("CpuManagementLevel"); } set { SetInt("CpuManagementLevel", (int)value); } }

        /// <summary>
        /// The server defaults: the values that a server whose UseFarmSettings flag is set takes
        /// from the farm (automatic client reconnect, ICA display and keep-alive, memory
        /// optimization, content redirection, SNMP traps, SpeedScreen, virtual IP logging).
        /// </summary>
        public bool EnableAutoClientReconnect { get { return GetBool("EnableAutoClientReconnect"); } set { SetBool("EnableAutoClientReconnect", value); } }
        public bool LogReconnectionAttempts { get { return GetBool("LogReconnectionAttempts"); } set { SetBool("LogReconnectionAttempts", value); } }
        public bool DiscardQueuedImages { get { return GetBool("DiscardQueuedImages"); } set { SetBool("DiscardQueuedImages", value); } }
        public bool CacheImageForSmoothScrolling { get { return GetBool("CacheImageForSmoothScrolling"); } set { SetBool("CacheImageForSmoothScrolling", value); } }
        public int MaximumGraphicsMemory { get { return GetInt("MaximumGraphicsMemory"); } set { SetInt("MaximumGraphicsMemory", value); } }
        public DegradationBias DegradationBias { get { return (DegradationBias)GetInt("DegradationBias"); } set { SetInt("DegradationBias", (int)value); } }
        public bool NotifyUserOfDegradation { get { return GetBool("NotifyUserOfDegradation"); } set { SetBool("NotifyUserOfDegradation", value); } }
        public bool IcaKeepAliveTimeoutEnabled { get { return GetBool("IcaKeepAliveTimeoutEnabled"); } set { SetBool("IcaKeepAliveTimeoutEnabled", value); } }
        public int IcaKeepAliveTimeout { get { return GetInt("IcaKeepAliveTimeout"); } set { SetInt("IcaKeepAliveTimeout", value); } }
        public bool MemoryOptimizationEnabled { get { return GetBool("MemoryOptimizationEnabled"); } set { SetBool("MemoryOptimizationEnabled", value); } }
        public bool ContentRedirectionEnabled { get { return GetBool("ContentRedirectionEnabled"); } set { SetBool("ContentRedirectionEnabled", value); } }
        public bool SessionTrapsEnabled { get { return GetBool("SessionTrapsEnabled"); } set { SetBool("SessionTrapsEnabled", value); } }
        public bool LogonTrap { get { return GetBool("LogonTrap"); } set { SetBool("LogonTrap", value); } }
        public bool LogoffTrap { get { return GetBool("LogoffTrap"); } set { SetBool("LogoffTrap", value); } }
        public bool DisconnectTrap { get { return GetBool("DisconnectTrap"); } set { SetBool("DisconnectTrap", value); } }
        public bool SessionLimitReached { get { return GetBool("SessionLimitReached"); } set { SetBool("SessionLimitReached", value); } }
        public int SessionLimitPerServer { get { return GetInt("SessionLimitPerServer"); } set { SetInt("SessionLimitPerServer", value); } }
        public bool EnableBrowserAcceleration { get { return GetBool("EnableBrowserAcceleration"); } set { SetBool("EnableBrowserAcceleration", value); } }
        public bool JpegCompressionEnabled { get { return GetBool("JpegCompressionEnabled"); } set { SetBool("JpegCompressionEnabled", value); } }
        public CompressionLevel JpegCompressionLevel { get { return (CompressionLevel)GetInt("JpegCompressionLevel"); } set { SetInt("JpegCompressionLevel", (int)value); } }
        public bool VariableImageCompression { get { return GetBool("VariableImageCompression"); } set { SetBool("VariableImageCompression", value); } }
        public bool FlashAccelerationEnabled { get { return GetBool("FlashAccelerationEnabled"); } set { SetBool("FlashAccelerationEnabled", value); } }
        public FlashAnimationOptimization FlashAccelerationOptimizationLevel { get { return (FlashAnimationOptimization)GetInt("FlashAccelerationOptimizationLevel"); } set { SetInt("FlashAccelerationOptimizationLevel", (int)value); } }
        public bool MultimediaAccelerationEnabled { get { return GetBool("MultimediaAccelerationEnabled"); } set { SetBool("MultimediaAccelerationEnabled", value); } }
        public bool UseDefaultSpeedScreenBuffer { get { return GetBool("UseDefaultSpeedScreenBuffer"); } set { SetBool("UseDefaultSpeedScreenBuffer", value); } }
        public int CustomSpeedScreenBufferSeconds { get { return GetInt("CustomSpeedScreenBufferSeconds"); } set { SetInt("CustomSpeedScreenBufferSeconds", value); } }
        public bool VirtualIPLoggingEnabled { get { return GetBool("VirtualIPLoggingEnabled"); } set { SetBool("VirtualIPLoggingEnabled", value); } }

        /// <summary>
        /// Each list getter returns the same live collection. Items added through one read are seen
        /// by the next and written when the farm is saved.
        /// </summary>
        public Collection<string> MemoryOptAppExclusionList { get { return GetList("MemoryOptAppExclusionList"); } }
        public Collection<string> VirtualIPProcesses { get { return GetList("VirtualIPProcesses"); } }
        public Collection<string> VirtualLoopbackProcesses { get { return GetList("VirtualLoopbackProcesses"); } }

        /// <summary>The users allowed offline access, one entry per user as the console writes it.</summary>
        public Collection<string> OfflineUsers { get { return GetList("OfflineUsers"); } }
        /// <summary>
        /// Follows the same live-collection rule as the string lists, but its items are numbers
        /// stored under VirtualLoopbackServerIds/Item.
        /// </summary>
        public Collection<long> VirtualLoopbackServerIds
        {
            get
            {
                OnPropertyAccessed("VirtualLoopbackServerIds");
                OnPropertyModified("VirtualLoopbackServerIds");
                return m_loopbackServerIds;
            }
        }
    }
}
