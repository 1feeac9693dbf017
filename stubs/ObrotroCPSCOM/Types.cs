// Stand-in for the farm's CPS COM server interop library (server, session, application and
// load-manager interfaces), which commands farm servers and is not to be had here. Its data lives in memory
// beside the IMA stand-in's farm (ObrotroIMACOM.ImaFarm): what one call sets, the next reads.
using System;
using System.Collections.Generic;
using System.Xml;
using ObrotroIMACOM;

namespace ObrotroCPSCOM
{
    /// <summary>The farm's presentation-server data: per-server settings groups, sessions, published-app settings.</summary>
    public static class CpsFarm
    {
        private static readonly Dictionary<string, XmlStore> ServerGroups = new Dictionary<string, XmlStore>();
        /// <summary>Sessions: ServerName, SessionID, UserName, ClientName, SessionState, AppName... elements.</summary>
        public static readonly XmlStore Sessions = new XmlStore("Sessions", "Session", "SessionID");
        public static readonly XmlStore Applications = new XmlStore("Applications", "Application", "BrowserName", "AppUID");
        /// <summary>Load evaluators attached to an application's servers: AppUID, ServerUID, ServerName, LEUID elements.</summary>
        internal static readonly XmlStore LoadEvaluatorBindings = new XmlStore("Servers", "Server", "ServerUID");
        /// <summary>Session states as the SDK reads them (its ConnectionState values).</summary>
        public const int StateActive = 1;
        public const int StateDisconnected = 5;
        public const int ProtocolIca = 1;

        private static readonly List<string> s_joinedServers = new List<string>();

        /// <summary>
        /// The columns of a server's data-store record that the SDK's server reads and writes, as a new server has them: logons
        /// enabled, the ICA, RDP and XML ports, and every setting the farm holds taken from the farm (UseFarm...); off otherwise.
        /// </summary>
        private static readonly string[] s_serverColumns =
        {
            "EnableLogon=1", "IcaPortNumber=1494", "RdpPortNumber=3389", "XMLPortNumber=80", "TrustXMLRequests=0", "InstallPath=",
            "Build=0", "InstallDate=0", "ZoneRanking=0", "EnableCPUManagement=0", "CpuManagementLevel=0", "EnableContentRedirection=0",
            "EnableRemoteConsoleConnections=0", "EnableShadowing=1", "ShadowConsoleEnabled=0", "EnableShadowLogging=0",
            "ForceShadowLogging=0", "EnableACR=0", "LogACRAttempts=0", "NoRedundantGraphics=0", "AlternateCachingMethod=0",
            "ICAVideoBufferSize=0", "DegradationBias=0", "NotifyDegradation=0", "EnableICAKeepAlive=0", "ICAKeepAliveTimeout=60",
            "EnableSNMPAgent=0", "EnableSNMPLogonTrap=0", "EnableSNMPLogoffTrap=0", "EnableSNMPDiscTrap=0",
            "EnableSNMPThresholdReachedTrap=0", "SNMPSessionThreshold=0", "EnableBrowserAcceleration=0", "BACompressJPEG=0",
            "BACompressionLevel=0", "BAAdaptiveCompression=0", "EnableFlashAcceleration=0", "FAOptimizationLevel=0",
            "EnableMultimediaAcceleration=0", "MAUseDefaultBufferSize=1", "MABufferSize=0", "EnableMemOpt=0", "EnableVIP=0",
            "EnableVIPLogging=0", "EnableVLoopBack=0", "VIPAddressCount=0", "UseFarmACRSetting=1", "UseFarmCPUManagementSetting=1",
            "UseFarmContentRedirectionSetting=1", "UseFarmICADisplaySettings=1", "UseFarmICAKeepAliveSetting=1",
            "UseFarmMemOptSetting=1", "UseFarmRemoteConsoleConnectionsSetting=1", "UseFarmSNMPSetting=1", "UseFarmSSBASetting=1",
            "UseFarmSSFASetting=1", "UseFarmSSMASetting=1", "UseFarmVIPLoggingSetting=1"
        };

        /// <summary>
        /// A server's sessions start as those open on it when it joined the farm (the MetaFrameCOM stand-in's, from its
        /// file), taken once, when the server's sessions are first read.
        /// </summary>
        internal static void TakeJoinedSessions(XmlElement server)
        {
            string name = XmlStore.GetValue(server, "ServerName");
            lock (s_joinedServers)
            {
                if (s_joinedServers.Contains(name.ToUpperInvariant()))
                    return;
                s_joinedServers.Add(name.ToUpperInvariant());
            }
            var joined = new MetaFrameCOM.MetaFrameServerClass();
            joined.Initialize(MetaFrameCOM.MetaFrameObjectType.mfObjServer, name);
            long now = DateTime.UtcNow.ToFileTimeUtc();
            foreach (MetaFrameCOM.IMetaFrameSession6 session in joined.Sessions)
                Sessions.Add("ServerName", name, "SessionID", session.SessionID, "SessionName", session.SessionName, "UserName", session.UserName,
                    "ApplicationName", session.AppName, "ClientName", session.ClientName, "ClientInfo/Name", session.ClientName,
                    "SessionState", StateActive, "HostID", ImaFarm.HostId, "Protocol", session.ProtocolType == MetaFrameCOM.MetaFrameSessionProtocolType.mfsptICA ? ProtocolIca : 0, "LogonTime", now, "ConnectTime", now,
                    "LastInputTime", now, "CurrentTime", now, "DisconnectTime", 0, "IdleTime", 0);
        }

        /// <summary>The named group's data for the servers the keys name; a farm server gets an empty entry on first read.</summary>
        internal static byte[] GetServerGroup(string group, byte[] serverKeys, ref int[] results)
        {
            XmlStore store = Group(group);
            List<XmlElement> servers = ImaFarm.Servers.Resolve(serverKeys, out results);
            List<XmlElement> data = new List<XmlElement>();
            foreach (XmlElement s in servers)
            {
                string uid = XmlStore.GetValue(s, "ServerUID");
                XmlElement item = store.Find("ServerUID", uid) ?? store.Add("ServerUID", uid, "ServerName", XmlStore.GetValue(s, "ServerName"));
                // The data store's record of a server: its product, version and service pack level (the first product its file
                // names and its version; none without one, a legacy server), its edition (unset until a task sets it), its system, and
                // its licence server, which starts as the farm's. Its system is the one its file names (WinNTVerMajor, WinNTVerMinor,
                // CPUType), this machine's where it names none.
                if (group == "DS" && item["WinServicePack"] == null)
                {
                    foreach (string field in new[] { "Product", "Edition", "Version", "WinServicePack", "LicenseServerName" })
                        XmlStore.SetValue(item, field, "");
                    var joined = new MetaFrameCOM.MetaFrameServerClass();
                    joined.Initialize(MetaFrameCOM.MetaFrameObjectType.mfObjServer, XmlStore.GetValue(s, "ServerName"));
                    MetaFrameCOM.IMetaFrameWinServer6 system = joined.WinServerObject6;
                    bool named = system.WinNTVerMajor != 0;
                    Version os = named ? new Version(system.WinNTVerMajor, system.WinNTVerMinor, 0) : Environment.OSVersion.Version;
                    foreach (MetaFrameCOM.IMetaFrameProduct product in system.MetaFrameProducts)
                    {
                        XmlStore.SetValue(item, "Product", product.ProductName);
                        XmlStore.SetValue(item, "Version", product.Version);
                        XmlStore.SetValue(item, "WinServicePack", product.Version);
                        break;
                    }
                    XmlStore.SetValue(item, "UseFarmLicenseServerSetting", "1");
                    XmlStore.SetValue(item, "LicenseServerPort", "27000");
                    XmlStore.SetValue(item, "WinNTServicePack", named ? "" : Environment.OSVersion.ServicePack);
                    XmlStore.SetValue(item, "WinNTVerMajor", os.Major.ToString());
                    XmlStore.SetValue(item, "WinNTVerMinor", os.Minor.ToString());
                    XmlStore.SetValue(item, "WinNTBuild", os.Build.ToString());
                    XmlStore.SetValue(item, "Is64Bit", (named ? system.CPUType != 0 : Environment.Is64BitOperatingSystem) ? "1" : "0");
                    XmlStore.SetValue(item, "ZoneName", XmlStore.GetValue(s, "ZoneName") ?? "");
                    foreach (string column in s_serverColumns)
                        XmlStore.SetValue(item, column.Substring(0, column.IndexOf('=')), column.Substring(column.IndexOf('=') + 1));
                }
                // The ICA browser's and the printing bandwidth's settings of a new server: it answers clients, and prints without limit (-1).
                // The server's folder is the farm's record of it, which a move changes.
                if (group == "DS")
                    XmlStore.SetValue(item, "ServerFolderUID", XmlStore.GetValue(s, "ServerFolderUID"));
                if (group == "Browser" && item["RespondToClientBroadcast"] == null)
                {
                    XmlStore.SetValue(item, "RespondToClientBroadcast", "1");
                    XmlStore.SetValue(item, "AllowUDPICABrowserListener", "1");
                }
                if (group == "Printer" && item["PrintingBandwidth"] == null)
                    XmlStore.SetValue(item, "PrintingBandwidth", uint.MaxValue.ToString());
                data.Add(item);
            }
            return store.Write(data);
        }

        internal static void SetServerGroup(string group, byte[] serverData, ref int[] results)
        {
            XmlStore store = Group(group);
            List<XmlElement> changed = XmlStore.ReadElements(serverData);
            foreach (XmlElement s in changed)
            {
                XmlElement server = ImaFarm.Servers.Find(s);
                if (server != null && store.Find(s) == null)
                    store.Add("ServerUID", XmlStore.GetValue(server, "ServerUID"), "ServerName", XmlStore.GetValue(server, "ServerName"));
            }
            results = store.Update(serverData);
            for (int i = 0; i < changed.Count; i++)
                if (results[i] == 0)
                    PostChanged(ServerUpdatedEvent, Convert.ToInt64(XmlStore.GetValue(ImaFarm.Servers.Find(changed[i]), "ServerUID")));
        }

        /// <summary>The farm's events of a changed record (subsystem MFCOMMON): a server's, and the farm's.</summary>
        internal const ushort ServerUpdatedEvent = 0x029D, FarmUpdatedEvent = 0x029E;

        /// <summary>Raises the event on every event queue that asked for it; its data is the version bytes, then the record's uid.</summary>
        internal static void PostChanged(ushort eventId, long uid)
        {
            byte[] data = new byte[10];
            BitConverter.GetBytes(uid).CopyTo(data, 2);
            CIMAEventQueueClass.Post(1, eventId, data);
        }

        private static XmlStore Group(string group)
        {
            lock (ServerGroups)
            {
                XmlStore store;
                if (!ServerGroups.TryGetValue(group, out store))
                    ServerGroups[group] = store = new XmlStore("Servers", "Server", "ServerUID", "ServerName");
                return store;
            }
        }

        /// <summary>The session a SessionKey names: same server name and session id.</summary>
        internal static XmlElement FindSession(XmlElement key)
        {
            string server = XmlStore.GetValue(key, "ServerKey/ServerName");
            string id = XmlStore.GetValue(key, "SessionID");
            foreach (XmlElement s in Sessions.FindAll("SessionID", id))
                if (string.Equals(XmlStore.GetValue(s, "ServerName"), server, StringComparison.OrdinalIgnoreCase))
                    return s;
            return null;
        }

        internal static List<XmlElement> ResolveSessions(byte[] sessionKeys, out int[] results)
        {
            List<XmlElement> keys = XmlStore.ReadElements(sessionKeys);
            List<XmlElement> found = new List<XmlElement>();
            results = new int[keys.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                XmlElement s = FindSession(keys[i]);
                results[i] = s == null ? XmlStore.NotFound : 0;
                if (s != null) found.Add(s);
            }
            return found;
        }

        /// <summary>The sessions on the servers the keys name (by name); null keys mean every server.</summary>
        internal static List<XmlElement> SessionsOnServers(byte[] serverKeys, out int[] results)
        {
            if (serverKeys == null)
            {
                results = new int[0];
                foreach (XmlElement server in ImaFarm.Servers.Items)
                    TakeJoinedSessions(server);
                return Sessions.Items;
            }
            List<XmlElement> keys = XmlStore.ReadElements(serverKeys);
            List<XmlElement> found = new List<XmlElement>();
            results = new int[keys.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                XmlElement server = ImaFarm.Servers.Find(keys[i]);
                results[i] = server == null ? XmlStore.NotFound : 0;
                if (server != null)
                {
                    TakeJoinedSessions(server);
                    found.AddRange(Sessions.FindAll("ServerName", XmlStore.GetValue(server, "ServerName")));
                }
            }
            return found;
        }
    }

    public interface ICPSServer
    {
        byte[] GetCPSDSServerData(byte[] serverKeys, ref int[] results);
        byte[] GetCPSExpServerData(byte[] serverKeys, ref int[] results);
        byte[] GetServerBrowserData(byte[] serverKeys, ref int[] results);
        byte[] GetServerPrinterData(byte[] serverKeys, ref int[] results);
        byte[] GetServerAIEData(byte[] serverKeys, ref int[] results);
        void SetCPSServerData(byte[] serverData, ref int[] results);
        void SetServerBrowserData(byte[] serverData, ref int[] results);
        void SetServerPrinterData(byte[] serverData, ref int[] results);
        void SetServerAIEData(byte[] serverData, ref int[] results);
    }
    public interface ICPSSession
    {
        uint[] GetSessionCount(byte[] serverKeys, ref int[] results);
        byte[] GetSessionsDCData(byte[] serverKeys, ref int[] results);
        byte[] GetSessionsClientInfoData(byte[] serverKeys, ref int[] results);
        byte[] GetSessionsTimeData(byte[] serverKeys, ref int[] results);
        byte[] GetServerSessionsWSBasicData(byte[] serverKeys, ref int[] results);
        byte[] GetAppSessions(byte[] appKeys, ref int[] results);
        byte[] GetSessionBasicData(byte[] sessionKeys, ref int[] results);
        byte[] GetSessionTimeData(byte[] sessionKeys, ref int[] results);
        byte[] GetSessionClientInfoData(byte[] sessionKeys, ref int[] results);
        byte[] GetSessionStatistics(byte[] sessionKeys, ref int[] results);
        void Disconnect(byte[] sessionKeys, ref int[] results);
        void Logoff(byte[] sessionKeys, ref int[] results);
        void SendMessageW(byte[] sessionKeys, string title, string message, int icon, int timeout, out int[] results);
        void Connect(ulong serverUid, uint logonId, uint targetLogonId, string userName, string clientName, byte[] password, int flags);
    }
    public interface ICPSApplication
    {
        byte[] GetApplicationsCpsData(byte[] appKeys, ref int[] results);
        void DeleteApps(byte[] appKeys, int flags, ref int[] results);
        byte[] GetApplicationUsers(byte[] appKeys, string aaName, string aaType, string acctName);
        byte[] GetApplicationServers(ulong appUid);
    }
    public interface ICPSLoadManager
    {
        byte[] QueryServers(ulong appUid);
        void AttachLoadEvaluator(ulong leUid, ulong appUid, ulong[] serverUids);
    }

    public class CCPSServerClass : ICPSServer
    {
        public byte[] GetCPSDSServerData(byte[] serverKeys, ref int[] results) { return CpsFarm.GetServerGroup("DS", serverKeys, ref results); }
        // The basic and the extended data are two reads of the server's one record, which the set writes.
        public byte[] GetCPSExpServerData(byte[] serverKeys, ref int[] results) { return CpsFarm.GetServerGroup("DS", serverKeys, ref results); }
        public byte[] GetServerBrowserData(byte[] serverKeys, ref int[] results) { return CpsFarm.GetServerGroup("Browser", serverKeys, ref results); }
        public byte[] GetServerPrinterData(byte[] serverKeys, ref int[] results) { return CpsFarm.GetServerGroup("Printer", serverKeys, ref results); }
        public byte[] GetServerAIEData(byte[] serverKeys, ref int[] results) { return CpsFarm.GetServerGroup("AIE", serverKeys, ref results); }
        public void SetCPSServerData(byte[] serverData, ref int[] results) { CpsFarm.SetServerGroup("DS", serverData, ref results); }
        public void SetServerBrowserData(byte[] serverData, ref int[] results) { CpsFarm.SetServerGroup("Browser", serverData, ref results); }
        public void SetServerPrinterData(byte[] serverData, ref int[] results) { CpsFarm.SetServerGroup("Printer", serverData, ref results); }
        public void SetServerAIEData(byte[] serverData, ref int[] results) { CpsFarm.SetServerGroup("AIE", serverData, ref results); }
    }

    public class CCPSSessionClass : ICPSSession
    {
        /// <summary>Each named server's session count; with no server list, the farm's total as the one count, and no results.</summary>
        public uint[] GetSessionCount(byte[] serverKeys, ref int[] results)
        {
            if (serverKeys == null)
            {
                results = null;
                foreach (XmlElement server in ImaFarm.Servers.Items)
                    CpsFarm.TakeJoinedSessions(server);
                return new uint[] { (uint)CpsFarm.Sessions.Items.Count };
            }
            List<XmlElement> keys = XmlStore.ReadElements(serverKeys);
            uint[] counts = new uint[keys.Count];
            results = new int[keys.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                XmlElement server = ImaFarm.Servers.Find(keys[i]);
                results[i] = server == null ? XmlStore.NotFound : 0;
                if (server != null)
                {
                    CpsFarm.TakeJoinedSessions(server);
                    counts[i] = (uint)CpsFarm.Sessions.FindAll("ServerName", XmlStore.GetValue(server, "ServerName")).Count;
                }
            }
            return counts;
        }

        public byte[] GetSessionsDCData(byte[] serverKeys, ref int[] results) { return CpsFarm.Sessions.Write(CpsFarm.SessionsOnServers(serverKeys, out results)); }
        public byte[] GetSessionsClientInfoData(byte[] serverKeys, ref int[] results) { return GetSessionsDCData(serverKeys, ref results); }
        public byte[] GetSessionsTimeData(byte[] serverKeys, ref int[] results) { return GetSessionsDCData(serverKeys, ref results); }
        public byte[] GetServerSessionsWSBasicData(byte[] serverKeys, ref int[] results) { return GetSessionsDCData(serverKeys, ref results); }

        public byte[] GetAppSessions(byte[] appKeys, ref int[] results)
        {
            List<XmlElement> keys = XmlStore.ReadElements(appKeys);
            List<XmlElement> found = new List<XmlElement>();
            results = new int[keys.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                string browserName = XmlStore.GetValue(keys[i], "BrowserName");
                XmlElement app = ImaFarm.Applications.Find(keys[i]);
                results[i] = app == null ? XmlStore.NotFound : 0;
                if (app != null)
                    found.AddRange(CpsFarm.Sessions.FindAll("ApplicationName", XmlStore.GetValue(app, "BrowserName") ?? browserName));
            }
            return CpsFarm.Sessions.Write(found);
        }

        public byte[] GetSessionBasicData(byte[] sessionKeys, ref int[] results) { return CpsFarm.Sessions.Write(CpsFarm.ResolveSessions(sessionKeys, out results)); }
        public byte[] GetSessionTimeData(byte[] sessionKeys, ref int[] results) { return GetSessionBasicData(sessionKeys, ref results); }
        public byte[] GetSessionClientInfoData(byte[] sessionKeys, ref int[] results) { return GetSessionBasicData(sessionKeys, ref results); }
        public byte[] GetSessionStatistics(byte[] sessionKeys, ref int[] results) { return GetSessionBasicData(sessionKeys, ref results); }

        public void Disconnect(byte[] sessionKeys, ref int[] results)
        {
            foreach (XmlElement s in CpsFarm.ResolveSessions(sessionKeys, out results))
                XmlStore.SetValue(s, "SessionState", CpsFarm.StateDisconnected.ToString());
        }

        public void Logoff(byte[] sessionKeys, ref int[] results)
        {
            foreach (XmlElement s in CpsFarm.ResolveSessions(sessionKeys, out results))
                CpsFarm.Sessions.Remove(s);
        }

        /// <summary>Keeps the last message sent to each session, as the session's LastMessage.</summary>
        public void SendMessageW(byte[] sessionKeys, string title, string message, int icon, int timeout, out int[] results)
        {
            foreach (XmlElement s in CpsFarm.ResolveSessions(sessionKeys, out results))
                XmlStore.SetValue(s, "LastMessage", title + ": " + message);
        }

        /// <summary>
        /// Connects session logonId of the server to the client of session targetLogonId: the first
        /// becomes active at clientName, the second is disconnected.
        /// </summary>
        public void Connect(ulong serverUid, uint logonId, uint targetLogonId, string userName, string clientName, byte[] password, int flags)
        {
            XmlElement server = ImaFarm.Servers.Find("ServerUID", unchecked((long)serverUid).ToString());
            if (server == null)
                throw new System.Runtime.InteropServices.COMException("Server not found", XmlStore.NotFound);
            XmlElement session = null, target = null;
            foreach (XmlElement s in CpsFarm.Sessions.FindAll("ServerName", XmlStore.GetValue(server, "ServerName")))
            {
                if (XmlStore.GetValue(s, "SessionID") == logonId.ToString()) session = s;
                if (XmlStore.GetValue(s, "SessionID") == targetLogonId.ToString()) target = s;
            }
            if (session == null || target == null)
                throw new System.Runtime.InteropServices.COMException("Session not found", XmlStore.NotFound);
            XmlStore.SetValue(session, "SessionState", CpsFarm.StateActive.ToString());
            XmlStore.SetValue(session, "ClientName", clientName);
            XmlStore.SetValue(target, "SessionState", CpsFarm.StateDisconnected.ToString());
        }
    }

    public class CCPSApplicationClass : ICPSApplication
    {
        /// <summary>An application's data here, else its record in the farm's IMA store (the same application).</summary>
        public byte[] GetApplicationsCpsData(byte[] appKeys, ref int[] results)
        {
            List<XmlElement> keys = XmlStore.ReadElements(appKeys);
            List<XmlElement> found = new List<XmlElement>();
            results = new int[keys.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                XmlElement app = CpsFarm.Applications.Find(keys[i]) ?? ImaFarm.Applications.Find(keys[i]);
                results[i] = app == null ? XmlStore.NotFound : 0;
                if (app != null)
                    found.Add(app);
            }
            return CpsFarm.Applications.Write(found);
        }

        /// <summary>Unpublishes the applications: they leave the farm.</summary>
        public void DeleteApps(byte[] appKeys, int flags, ref int[] results)
        {
            CpsFarm.Applications.Delete(appKeys);
            results = ImaFarm.DeleteApplications(appKeys);
        }

        /// <summary>The users of the published applications the keys name; a blank filter matches any.</summary>
        public byte[] GetApplicationUsers(byte[] appKeys, string aaName, string aaType, string acctName)
        {
            int[] results;
            return ImaFarm.ApplicationUsers(CpsFarm.Applications.Resolve(appKeys, out results), aaName, aaType, acctName);
        }

        /// <summary>The application's servers (ServerID, InitialProgram, WorkDirectory); empty when it has none.</summary>
        public byte[] GetApplicationServers(ulong appUid)
        {
            string uid = unchecked((long)appUid).ToString();
            XmlElement app = CpsFarm.Applications.Find("AppUID", uid) ?? ImaFarm.Applications.Find("AppUID", uid);
            if (app == null)
                throw new System.Runtime.InteropServices.COMException("Application not found", XmlStore.NotFound);
            List<XmlElement> servers = new List<XmlElement>();
            foreach (XmlNode node in app.SelectNodes("Servers/Server"))
                servers.Add((XmlElement)node);
            return servers.Count == 0 ? new byte[0] : XmlStore.Write("Servers", servers);
        }
    }

    public class CCPSLoadManagerClass : ICPSLoadManager
    {
        /// <summary>The servers of the application that have a load evaluator attached, with its uid.</summary>
        public byte[] QueryServers(ulong appUid)
        {
            return CpsFarm.LoadEvaluatorBindings.Write(CpsFarm.LoadEvaluatorBindings.FindAll("AppUID", unchecked((long)appUid).ToString()));
        }

        /// <summary>Attaches the load evaluator to the application on each farm server named, in place of any attached before.</summary>
        public void AttachLoadEvaluator(ulong leUid, ulong appUid, ulong[] serverUids)
        {
            string app = unchecked((long)appUid).ToString();
            foreach (ulong serverUid in serverUids)
            {
                XmlElement server = ImaFarm.Servers.Find("ServerUID", unchecked((long)serverUid).ToString());
                if (server == null)
                    throw new System.Runtime.InteropServices.COMException("Server not found", XmlStore.NotFound);
                lock (CpsFarm.LoadEvaluatorBindings.SyncRoot)
                {
                    XmlElement binding = null;
                    foreach (XmlElement b in CpsFarm.LoadEvaluatorBindings.FindAll("AppUID", app))
                        if (XmlStore.GetValue(b, "ServerUID") == XmlStore.GetValue(server, "ServerUID"))
                            binding = b;
                    if (binding == null)
                        CpsFarm.LoadEvaluatorBindings.Add("AppUID", app, "ServerUID", XmlStore.GetValue(server, "ServerUID"),
                            "ServerName", XmlStore.GetValue(server, "ServerName"), "LEUID", leUid);
                    else
                        XmlStore.SetValue(binding, "LEUID", leUid.ToString());
                }
            }
        }
    }
}
