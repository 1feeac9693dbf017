// Stand-in for the farm's IMA COM server interop library (farm, server, folder, application, admin,
// user-enumeration, file and event-queue interfaces), which commands farm servers and is not to be had here. The
// farm lives in memory (ImaFarm): a call that adds or changes an object is seen by the next read.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace ObrotroIMACOM
{
    public enum EventScope { EVENT_SCOPE_LOCAL = 0, EVENT_SCOPE_NETWORK = 1 }
    public struct EventType { public ushort SubSysId; public ushort EventId; public EventScope Scope; }
    public struct ComRebootSettings
    {
        public ulong uid; public uint rebootFreq; public int rebootOn; public ulong imaTicks;
        public int supported; public int utcOffset;
    }

    /// <summary>
    /// The in-memory farm: its servers, applications and folders. It starts with this machine as
    /// its one server and the two root folders; servers with a file join it (JoinWrittenServers).
    /// </summary>
    public static class ImaFarm
    {
        public const int HostId = 1;
        public const int ServerFolderType = 1;
        public const int AppFolderType = 2;
        public static string FarmName = "Farm";
        public static int FarmType = 1;
        public static readonly XmlStore Servers = new XmlStore("Servers", "Server", "ServerMfUID", "ServerUID", "ServerName");
        public static readonly XmlStore Applications = new XmlStore("Applications", "Application", "AppUID", "BrowserName");
        public static readonly XmlStore Folders = new XmlStore("Folders", "Folder", "FolderUID", "FolderDN");
        public static readonly XmlStore HcaServers = new XmlStore("Servers", "Server", "ServerUID", "ServerName");
        public static readonly Dictionary<ulong, ComRebootSettings> RebootSettings = new Dictionary<ulong, ComRebootSettings>();
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>Account authorities: AAName, AAType (NT or NDS), AliasName elements; the first is the farm's primary.</summary>
        public static readonly XmlStore AccountAuthorities = new XmlStore("AAs", "AA", "AAName");
        /// <summary>Accounts: AAName, AAType, AcctName, AcctType, AcctDN (base64 of the UTF-16 id), ParentDN, FriendlyName elements.</summary>
        public static readonly XmlStore Accounts = new XmlStore("Accounts", "Account", "AcctName");
        private static int s_sequence;
        private static bool s_started;
        private static readonly List<string> s_joined = new List<string>();

        /// <summary>
        /// The farm's folders, servers and applications are those of the MetaFrameCOM stand-in's farm, under the same ids:
        /// its root folders and this machine's server are there from the start.
        /// </summary>
        static ImaFarm()
        {
            MetaFrameCOM.FarmStore.Watch(Mirror);
            var mfFarm = new MetaFrameCOM.MetaFrameFarmClass();
            mfFarm.GetRootFolder(MetaFrameCOM.MetaFrameObjectType.METAFRAME_SERVER_FOLDER);
            mfFarm.GetRootFolder(MetaFrameCOM.MetaFrameObjectType.METAFRAME_APPLICATION_FOLDER);
            new MetaFrameCOM.MetaFrameServerClass().Initialize(MetaFrameCOM.MetaFrameObjectType.mfObjServer, Environment.MachineName);
            s_started = true;
            AccountAuthorities.Add("AAName", Environment.MachineName, "AAType", "NT", "AliasName", Environment.MachineName);
            foreach (string name in LocalUserNames())
                AddAccount(Environment.MachineName, "NT", name, 0x5, "");
        }

        /// <summary>The users of this machine, whose authority is the farm's primary: the current user, then those of /etc/passwd.</summary>
        private static List<string> LocalUserNames()
        {
            List<string> names = new List<string> { Environment.UserName };
            if (System.IO.File.Exists("/etc/passwd"))
                foreach (string line in System.IO.File.ReadAllLines("/etc/passwd"))
                {
                    string name = line.Split(':')[0];
                    if (name.Length > 0 && !names.Contains(name))
                        names.Add(name);
                }
            return names;
        }

        /// <summary>
        /// Each server whose file the MetaFrameCOM stand-in reads joins the farm when the farm's servers are next read,
        /// in the zone its file names (this machine's file gives this machine its zone).
        /// </summary>
        public static void JoinWrittenServers()
        {
            foreach (string name in MetaFrameCOM.FarmStore.WrittenServerNames())
            {
                lock (s_joined)
                {
                    if (s_joined.Contains(name.ToUpperInvariant()))
                        continue;
                    s_joined.Add(name.ToUpperInvariant());
                }
                new MetaFrameCOM.MetaFrameServerClass().Initialize(MetaFrameCOM.MetaFrameObjectType.mfObjServer, name);
            }
        }

        /// <summary>
        /// Keeps this farm's record of a folder, server or application of the MetaFrameCOM farm as it is saved or removed there,
        /// and tells the event queues what changed, as the farm's IMA service does: a folder added or deleted, an application
        /// published, changed or unpublished, a server, application or folder moved to another folder.
        /// </summary>
        private static void Mirror(MetaFrameCOM.MFObject record, long id, bool removed)
        {
            var folder = record as MetaFrameCOM.MetaFrameFolderClass;
            var server = record as MetaFrameCOM.MetaFrameServerClass;
            var app = record as MetaFrameCOM.MetaFrameApplicationClass;
            XmlStore store = folder != null ? Folders : server != null ? Servers : app != null ? Applications : null;
            if (store == null)
                return;
            string key = folder != null ? "FolderUID" : server != null ? "ServerUID" : "AppUID";
            string parentKey = folder != null ? "ParentFolderUID" : server != null ? "ServerFolderUID" : "FolderUID";
            XmlElement item;
            string oldParent;
            lock (store.SyncRoot)
            {
                item = store.Find(key, id.ToString()) ?? (server != null ? Servers.Find("ServerName", server.ServerName) : null);
                oldParent = item == null ? null : XmlStore.GetValue(item, parentKey);
                if (removed)
                {
                    if (item != null) store.Remove(item);
                }
                else if (folder != null)
                {
                    item = item ?? store.Add(key, id);
                    string dn = folder.FolderDN;
                    int slash = dn.LastIndexOf('/');
                    XmlStore.SetValue(item, "FolderDN", dn);
                    XmlStore.SetValue(item, "FolderType", (dn.Split('/')[0].Equals("Servers", StringComparison.OrdinalIgnoreCase) ? ServerFolderType : AppFolderType).ToString());
                    XmlStore.SetValue(item, "ParentFolderUID", slash < 0 ? "0" : FolderUid(dn.Substring(0, slash)));
                }
                else if (server != null)
                {
                    item = item ?? store.Add(key, id);
                    XmlStore.SetValue(item, "ServerName", server.ServerName);
                    XmlStore.SetValue(item, "ServerUID", id.ToString());
                    XmlStore.SetValue(item, "ServerMfUID", id.ToString());
                    XmlStore.SetValue(item, "ServerFolderUID", FolderUid(server.ParentFolderDN));
                    XmlStore.SetValue(item, "ZoneName", server.ZoneName);
                }
                else
                    MirrorApplication(item = item ?? store.Add(key, id), app);
            }
            if (item == null || !s_started)
                return;
            bool serverFolder = folder != null && XmlStore.GetValue(item, "FolderType") == ServerFolderType.ToString();
            ushort subsystem = (ushort)(app != null ? 8 : serverFolder || server != null ? 11 : 10);
            long newParent = Uid(item, parentKey);
            if (server != null && (removed || oldParent == null))
                return;
            if (removed)
                Post(subsystem, app != null ? 0x1105 : serverFolder ? 0x1003 : 0x1004, id);
            else if (oldParent == null)
                Post(subsystem, app != null ? 0x1103 : 0x1000, id);
            else if (oldParent != newParent.ToString() && (server != null || serverFolder))
                Post(subsystem, server != null ? 0x100B : 0x100C, (short)1, id, Convert.ToInt64(oldParent), newParent);
            else if (oldParent != newParent.ToString())
                Post(10, app != null ? 0x1003 : 0x1002, id, Convert.ToInt64(oldParent), newParent);
            else if (app != null)
                Post(subsystem, 0x1104, id);
        }

        /// <summary>Posts an event whose data is its version (two bytes) and the given values, little-endian.</summary>
        private static void Post(ushort subsystem, int eventId, params object[] values)
        {
            List<byte> data = new List<byte> { 0, 0 };
            foreach (object value in values)
                data.AddRange(value is short ? BitConverter.GetBytes((short)value) : BitConverter.GetBytes((long)value));
            CIMAEventQueueClass.Post(subsystem, (ushort)eventId, data.ToArray());
        }

        private static string FolderUid(string dn)
        {
            XmlElement folder = Folders.Find("FolderDN", dn);
            return folder == null ? "0" : XmlStore.GetValue(folder, "FolderUID");
        }

        /// <summary>
        /// An application's names, icon, encryption (EncryptionLevel: basic 1, logon 2, 40, 56 or 128 bits 3 to 5), folder,
        /// state (PNAttributes: 0x01 disabled, 0x20 anonymous), protocols (AppProtocolTypes:
        /// content 0x01, desktop 0x02, installed 0x04, streamed to a server 0x10 or to the client 0x20), accounts and
        /// servers (ServerID, InitialProgram, WorkDirectory).
        /// </summary>
        private static void MirrorApplication(XmlElement item, MetaFrameCOM.MetaFrameApplicationClass app)
        {
            XmlStore.SetValue(item, "BrowserName", app.BrowserName);
            XmlStore.SetValue(item, "FriendlyName", app.AppName);
            XmlStore.SetValue(item, "Description", app.Description);
            XmlStore.SetValue(item, "FolderUID", FolderUid(app.ParentFolderDN));
            byte[] icon = app.IcoFileData;
            XmlStore.SetValue(item, "IconStream", Convert.ToBase64String(icon != null && icon.Length > 0 ? icon : BlankIcon()));
            int encryption = (int)app.WinAppObject6.DefaultEncryption;
            XmlStore.SetValue(item, "EncryptionLevel", (encryption >= 0 && encryption < 7 ? new[] { 5, 3, 4, 1, 2, 5, 3 }[encryption] : 1).ToString());
            XmlStore.SetValue(item, "PNAttributes", ((app.EnableApp == 0 ? 0x01 : 0) | (app.AllowAnonymousConnections != 0 ? 0x20 : 0)).ToString());
            List<int> protocols = new List<int>();
            if (app.AppType == MetaFrameCOM.MetaFrameObjectType.MFOT_CONTENT)
                protocols.Add(0x01);
            else if (app.AppType == MetaFrameCOM.MetaFrameObjectType.MFOT_RESOURCE)
                foreach (MetaFrameCOM.MetaFrameAppProtocol p in (System.Collections.IEnumerable)app.Protocols ?? new object[0])
                    protocols.Add(p == MetaFrameCOM.MetaFrameAppProtocol.MFSAP_STREAMEDAPP ? 0x20 : p == MetaFrameCOM.MetaFrameAppProtocol.MFSAP_STREAMTOSERVER ? 0x10 : 0x04);
            else
                protocols.Add((app.WinAppObject6.PNAttributes & MetaFrameCOM.MFWinAppPNAttribute.PNFLAG_PSEUDODESKTOP) != 0 ? 0x02 : 0x04);
            foreach (string name in new[] { "AppProtocols", "Accounts", "Servers" })
                if (item[name] != null)
                    item.RemoveChild(item[name]);
            XmlElement list = (XmlElement)item.AppendChild(item.OwnerDocument.CreateElement("AppProtocols"));
            foreach (int p in protocols)
                list.AppendChild(item.OwnerDocument.CreateElement("AppProtocol")).InnerText = p.ToString();
            list = (XmlElement)item.AppendChild(item.OwnerDocument.CreateElement("Accounts"));
            int count = 0;
            foreach (object account in app.get_Accounts(null))
            {
                var a = (MetaFrameCOM.IMetaFrameMyAccount2)account;
                XmlElement e = (XmlElement)list.AppendChild(item.OwnerDocument.CreateElement("Account"));
                string userId = Convert.ToString(a.UserID);
                int slash = userId.IndexOf('/');
                string type = slash > 2 ? Convert.ToInt32(userId.Substring(2, slash - 2), 16).ToString() : "1";
                foreach (string[] pair in new[] { new[] { "AAName", a.AAName }, new[] { "AAType", "NT" }, new[] { "AcctName", a.AccountName }, new[] { "AcctType", type },
                    new[] { "AcctDN", Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(userId)) } })
                    e.AppendChild(item.OwnerDocument.CreateElement(pair[0])).InnerText = pair[1] ?? "";
                count++;
            }
            XmlStore.SetValue(item, "AccountCount", count.ToString());
            list = (XmlElement)item.AppendChild(item.OwnerDocument.CreateElement("Servers"));
            foreach (MetaFrameCOM.IMetaFrameAppSrvBinding2 binding in app.ServerBindings)
            {
                XmlElement e = (XmlElement)list.AppendChild(item.OwnerDocument.CreateElement("Server"));
                e.AppendChild(item.OwnerDocument.CreateElement("ServerID")).InnerText = unchecked((ulong)binding.ServerID64).ToString();
                e.AppendChild(item.OwnerDocument.CreateElement("InitialProgram")).InnerText = binding.InitialCommandLine ?? "";
                e.AppendChild(item.OwnerDocument.CreateElement("WorkDirectory")).InnerText = binding.WorkingDirectory ?? "";
            }
        }

        /// <summary>A blank (transparent) 16x16 icon file: the icon of an application that was given none.</summary>
        private static byte[] BlankIcon()
        {
            System.IO.MemoryStream ico = new System.IO.MemoryStream();
            System.IO.BinaryWriter w = new System.IO.BinaryWriter(ico);
            w.Write((short)0); w.Write((short)1); w.Write((short)1);
            w.Write((byte)16); w.Write((byte)16); w.Write((byte)0); w.Write((byte)0); w.Write((short)1); w.Write((short)32);
            w.Write(40 + 16 * 16 * 4 + 16 * 4); w.Write(22);
            w.Write(40); w.Write(16); w.Write(32); w.Write((short)1); w.Write((short)32); w.Write(0); w.Write(16 * 16 * 4 + 16 * 4);
            w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            w.Write(new byte[16 * 16 * 4]);
            for (int i = 0; i < 16 * 4; i++) w.Write((byte)0xFF);
            w.Flush();
            return ico.ToArray();
        }

        /// <summary>Deletes the applications that the keys name from the farm; results hold 0 or NotFound per key.</summary>
        public static int[] DeleteApplications(byte[] appKeys)
        {
            int[] results;
            foreach (XmlElement app in Applications.Resolve(appKeys, out results))
            {
                var mfApp = new MetaFrameCOM.MetaFrameApplicationClass();
                try { mfApp.InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = Uid(app, "AppUID") }); }
                catch (System.Runtime.InteropServices.COMException) { Applications.Remove(app); continue; }
                mfApp.Delete();
            }
            return results;
        }

        /// <summary>Adds an account of an authority under the folder parentDn ("" for the root); its id is "0X{type}/{AA}\{name}".</summary>
        public static XmlElement AddAccount(string aaName, string aaType, string name, int acctType, string parentDn)
        {
            string id = string.Format("0X{0:X}/{1}\\{2}", acctType, aaName, name);
            return Accounts.Add("AAName", aaName, "AAType", aaType, "AcctName", name, "AcctType", acctType,
                "AcctDN", Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(id)), "ParentDN", parentDn ?? "", "FriendlyName", name);
        }

        public static string AccountId(XmlElement account)
        {
            return System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(XmlStore.GetValue(account, "AcctDN") ?? ""));
        }

        /// <summary>The accounts of the given authority (any for a blank name or type) and, when not blank, of that name.</summary>
        public static List<XmlElement> FilterAccounts(IEnumerable<XmlElement> accounts, string aaName, string aaType, string acctName)
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlElement a in accounts)
                if (Matches(a, "AAName", aaName) && Matches(a, "AAType", aaType) && Matches(a, "AcctName", acctName))
                    list.Add(a);
            return list;
        }

        private static bool Matches(XmlElement item, string name, string value)
        {
            return string.IsNullOrEmpty(value) || value.Trim().Length == 0
                || string.Equals(XmlStore.GetValue(item, name), value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The Accounts/Account children of the applications, filtered as FilterAccounts does.</summary>
        public static byte[] ApplicationUsers(IEnumerable<XmlElement> apps, string aaName, string aaType, string acctName)
        {
            List<XmlElement> accounts = new List<XmlElement>();
            foreach (XmlElement app in apps)
                foreach (XmlNode node in app.SelectNodes("Accounts/Account"))
                    accounts.Add((XmlElement)node);
            return Accounts.Write(FilterAccounts(accounts, aaName, aaType, acctName));
        }

        public static long NewUid(int objectType)
        {
            return ((long)HostId << 32) | ((long)(objectType & 0xFF) << 24) | (long)Interlocked.Increment(ref s_sequence);
        }

        public static long RootFolderUid(int folderType)
        {
            foreach (XmlElement f in Folders.FindAll("FolderType", folderType.ToString()))
                if (XmlStore.GetValue(f, "ParentFolderUID") == "0")
                    return Convert.ToInt64(XmlStore.GetValue(f, "FolderUID"));
            return 0;
        }

        public static long Uid(XmlElement item, string name)
        {
            return Convert.ToInt64(XmlStore.GetValue(item, name));
        }

        internal static ulong[] Uids(IEnumerable<XmlElement> items, string name)
        {
            List<ulong> list = new List<ulong>();
            foreach (XmlElement item in items)
                list.Add(unchecked((ulong)Uid(item, name)));
            return list.ToArray();
        }
    }

    public interface IIMAEventQueue
    {
        void Create(EventType[] eventTypes, uint maxEvents, ref uint queueId);
        void Wait(uint queueId, uint waitTime, ref ushort subSysId, ref ushort eventId, ref byte[] data);
        void Delete(uint queueId);
    }
    public interface IIMAServer
    {
        byte[] GetAllServers(int flags);
        byte[] GetHcaServerData(byte[] serverKeys, int flags, out int[] results);
        void SetHcaServerData(byte[] serverData, out int[] results);
        ulong[] GetServerMfUIDsForFolders(ulong[] folderUids, int flags, ref int[] results);
        void RemoveServersFromFarm(byte[] serverKeys, ref int[] results);
        byte[] GetOnlineServers(string zone);
    }
    public interface IIMAServer2
    {
        void GetServerRebootSettings(ulong[] uids, ref ComRebootSettings[] settings, ref int[] results);
        void SetServerRebootSettings(ulong[] uids, ComRebootSettings[] settings, out int[] results);
    }
    public interface IIMAFarm
    {
        byte[] GetFarmInfo();
        byte[] GetHcaFarmData(int flags);
        void SetHcaFarmData(byte[] farmData);
        void ValidateLSSettings(string name, int port);
    }
    public interface IIMAFarm2
    {
        void GetGlobalRebootScheduleDetails(out int scheduleState, out uint scheduleReference, out uint failedRetryInterval,
            out int startTimesLeft, out string startTime, out uint userAccessSecondsLeft);
        void SetGlobalRebootScheduleDetails(int scheduleState, uint scheduleReference, uint failedRetryInterval,
            int startTimesLeft, string startTime, uint userAccessSecondsLeft);
    }
    public interface IIMAFolder
    {
        object GetApplicationRootFolderID();
        object GetServerRootFolderID();
        object CreateFolder(byte[] parentKeys, string name);
        void DeleteFolders(byte[] folderKeys, ref int[] results);
        ulong[] EnumSubFolders(byte[] folderKeys, ref int[] results);
        byte[] GetFoldersData(byte[] folderKeys, ref int[] results);
        byte[] GetFolderPermissions(byte[] adminKeys, byte[] folderKeys, ref int[] results);
        void RenameFolder(byte[] folderKeys, string name, ref int[] results);
        void MoveFolders(byte[] folderKeys, byte[] origParents, byte[] newParent, ref int[] results);
        void MoveApplications(byte[] appKeys, byte[] origFolders, byte[] destFolder, ref int[] results);
        void MoveServers(byte[] serverKeys, byte[] fromFolders, byte[] toFolders, ref int[] results);
    }
    public interface IIMAApplication
    {
        byte[] GetApplications();
        byte[] GetApplicationsComData(byte[] appKeys, ref int[] results);
        ulong[] GetApplicationsForFolder(byte[] folderKeys, ref int[] results);
        ulong[] GetComUIDsByAppUIDs(ulong[] appUids, out int[] results);
        byte[] GetApplicationUsers(byte[] appKeys, string aaName, string aaType, string acctName);
    }
    public interface IIMAUser
    {
        byte[] EnumerateAAInst();
        byte[] EnumerateAAsForTrustIntersection(int flags, string[] servers);
        byte[] EnumerateTreeObjects(string aaName, string aaType, string parentDn, int acctTypes, string userName, string domain,
            string password, int maxObjects, ref string lastDn, ref int returnCode);
        string[] BatchResolveAccountNamesToDNs(string aaName, string aaType, string userName, string domain, string password,
            string[] names, int[] acctTypes);
    }
    public interface IIMAAdmin
    {
        byte[] GetAdminData(byte[] input, out int[] results);
    }
    public interface IIMAFile
    {
        byte[] GetFolderEnumData(uint hostId, string path, string filter);
        byte[] GetFileIcons(uint hostId, string path, int first, int flags);
    }
    public interface IIMAFile2
    {
        byte[] GetFileIcons2(uint hostId, string path, int first, int flags);
    }

    public class CIMAEventQueueClass : IIMAEventQueue
    {
        private static readonly Dictionary<uint, Queue<KeyValuePair<EventType, byte[]>>> s_queues = new Dictionary<uint, Queue<KeyValuePair<EventType, byte[]>>>();
        private static readonly Dictionary<uint, EventType[]> s_types = new Dictionary<uint, EventType[]>();
        private static uint s_nextId;

        /// <summary>Queues an event for every queue that asked for its subsystem and id.</summary>
        public static void Post(ushort subSysId, ushort eventId, byte[] data)
        {
            lock (s_queues)
            {
                foreach (KeyValuePair<uint, EventType[]> q in s_types)
                    foreach (EventType t in q.Value)
                        if (t.SubSysId == subSysId && t.EventId == eventId)
                        {
                            Queue<KeyValuePair<EventType, byte[]>> queue = s_queues[q.Key];
                            lock (queue)
                            {
                                queue.Enqueue(new KeyValuePair<EventType, byte[]>(t, data));
                                Monitor.Pulse(queue);
                            }
                            break;
                        }
            }
        }

        public void Create(EventType[] eventTypes, uint maxEvents, ref uint queueId)
        {
            lock (s_queues)
            {
                queueId = ++s_nextId;
                s_queues[queueId] = new Queue<KeyValuePair<EventType, byte[]>>();
                s_types[queueId] = eventTypes ?? new EventType[0];
            }
        }

        /// <summary>
        /// Waits on the queue's own lock: Mono's Environment.Exit never ends while two threads wait in turn on one
        /// object, as the event threads of two farm connections did on a lock shared by all queues.
        /// </summary>
        public void Wait(uint queueId, uint waitTime, ref ushort subSysId, ref ushort eventId, ref byte[] data)
        {
            Queue<KeyValuePair<EventType, byte[]>> queue;
            lock (s_queues)
                if (!s_queues.TryGetValue(queueId, out queue))
                    throw new ArgumentException("queueId");
            lock (queue)
            {
                if (queue.Count == 0)
                    Monitor.Wait(queue, (int)waitTime);
                subSysId = 0; eventId = 0;
                if (queue.Count > 0)
                {
                    KeyValuePair<EventType, byte[]> e = queue.Dequeue();
                    subSysId = e.Key.SubSysId; eventId = e.Key.EventId; data = e.Value;
                }
            }
        }

        public void Delete(uint queueId)
        {
            lock (s_queues)
            {
                s_queues.Remove(queueId);
                s_types.Remove(queueId);
            }
        }
    }

    public class CIMAServerClass : IIMAServer, IIMAServer2
    {
        public byte[] GetAllServers(int flags)
        {
            ImaFarm.JoinWrittenServers();
            return ImaFarm.Servers.GetAll();
        }

        public byte[] GetHcaServerData(byte[] serverKeys, int flags, out int[] results)
        {
            List<XmlElement> servers = ImaFarm.Servers.Resolve(serverKeys, out results);
            List<XmlElement> data = new List<XmlElement>();
            foreach (XmlElement s in servers)
            {
                string uid = XmlStore.GetValue(s, "ServerUID");
                XmlElement hca = ImaFarm.HcaServers.Find("ServerUID", uid)
                    ?? ImaFarm.HcaServers.Add("ServerUID", uid, "ServerName", XmlStore.GetValue(s, "ServerName"), "UseFarmHcaSettings", 1, "EnableHca", 0);
                data.Add(hca);
            }
            return ImaFarm.HcaServers.Write(data);
        }

        public void SetHcaServerData(byte[] serverData, out int[] results)
        {
            foreach (XmlElement s in XmlStore.ReadElements(serverData))
            {
                string uid = XmlStore.GetValue(s, "ServerUID");
                if (uid != null && ImaFarm.HcaServers.Find("ServerUID", uid) == null && ImaFarm.Servers.Find("ServerUID", uid) != null)
                    ImaFarm.HcaServers.Add("ServerUID", uid);
            }
            results = ImaFarm.HcaServers.Update(serverData);
        }

        public ulong[] GetServerMfUIDsForFolders(ulong[] folderUids, int flags, ref int[] results)
        {
            ImaFarm.JoinWrittenServers();
            List<XmlElement> servers = new List<XmlElement>();
            results = new int[folderUids.Length];
            for (int i = 0; i < folderUids.Length; i++)
            {
                string uid = unchecked((long)folderUids[i]).ToString();
                results[i] = ImaFarm.Folders.Find("FolderUID", uid) == null ? XmlStore.NotFound : 0;
                servers.AddRange(ImaFarm.Servers.FindAll("ServerFolderUID", uid));
            }
            return ImaFarm.Uids(servers, "ServerMfUID");
        }

        public void RemoveServersFromFarm(byte[] serverKeys, ref int[] results)
        {
            results = ImaFarm.Servers.Delete(serverKeys);
        }

        /// <summary>The farm's servers (all of them are up here) in the zone; every zone for a null or empty name.</summary>
        public byte[] GetOnlineServers(string zone)
        {
            ImaFarm.JoinWrittenServers();
            List<XmlElement> servers = new List<XmlElement>();
            foreach (XmlElement s in ImaFarm.Servers.Items)
                if (string.IsNullOrEmpty(zone) || string.Equals(XmlStore.GetValue(s, "ZoneName"), zone, StringComparison.OrdinalIgnoreCase))
                    servers.Add(s);
            return ImaFarm.Servers.Write(servers);
        }

        public void GetServerRebootSettings(ulong[] uids, ref ComRebootSettings[] settings, ref int[] results)
        {
            settings = new ComRebootSettings[uids.Length];
            results = new int[uids.Length];
            lock (ImaFarm.RebootSettings)
            {
                for (int i = 0; i < uids.Length; i++)
                {
                    if (ImaFarm.Servers.Find("ServerUID", unchecked((long)uids[i]).ToString()) == null)
                    {
                        results[i] = XmlStore.NotFound;
                        continue;
                    }
                    ComRebootSettings s;
                    if (!ImaFarm.RebootSettings.TryGetValue(uids[i], out s))
                        s = new ComRebootSettings { uid = uids[i], rebootFreq = 1 };
                    s.supported = 1;
                    s.utcOffset = (int)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes;
                    settings[i] = s;
                }
            }
        }

        public void SetServerRebootSettings(ulong[] uids, ComRebootSettings[] settings, out int[] results)
        {
            results = new int[uids.Length];
            lock (ImaFarm.RebootSettings)
            {
                for (int i = 0; i < uids.Length; i++)
                {
                    if (ImaFarm.Servers.Find("ServerUID", unchecked((long)uids[i]).ToString()) == null)
                        results[i] = XmlStore.NotFound;
                    else
                        ImaFarm.RebootSettings[uids[i]] = settings[i];
                }
            }
        }
    }

    public class CIMAFarmClass : IIMAFarm, IIMAFarm2
    {
        /// <summary>The farm's health monitoring: off, with no share of servers that it may take offline, and no tests.</summary>
        private static byte[] s_hcaFarm = System.Text.Encoding.UTF8.GetBytes("<Farm><EnableHca>0</EnableHca><BadServerPercentage>0</BadServerPercentage></Farm>");
        private static readonly object[] s_reboot = { 0, 0u, 0u, 0, "", 0u };

        public byte[] GetFarmInfo()
        {
            Version v = new Version(4, 5, 0, 0);
            string xml = string.Format("<Farm><FarmName>{0}</FarmName><FarmType>{1}</FarmType><Version><Major>{2}</Major><Minor>{3}</Minor><Build>{4}</Build><Revision>{5}</Revision></Version></Farm>",
                System.Security.SecurityElement.Escape(ImaFarm.FarmName), ImaFarm.FarmType, v.Major, v.Minor, v.Build, v.Revision);
            return System.Text.Encoding.UTF8.GetBytes(xml);
        }

        public byte[] GetHcaFarmData(int flags) { lock (s_reboot) return s_hcaFarm; }

        /// <summary>Merges the changed farm settings into the stored farm element.</summary>
        public void SetHcaFarmData(byte[] farmData)
        {
            lock (s_reboot)
            {
                XmlDocument stored = new XmlDocument();
                stored.LoadXml(System.Text.Encoding.UTF8.GetString(s_hcaFarm));
                foreach (XmlElement change in XmlStore.ReadElements(farmData))
                {
                    XmlElement old = stored.DocumentElement[change.Name];
                    XmlNode copy = stored.ImportNode(change, true);
                    if (old != null) stored.DocumentElement.ReplaceChild(copy, old);
                    else stored.DocumentElement.AppendChild(copy);
                }
                s_hcaFarm = System.Text.Encoding.UTF8.GetBytes(stored.OuterXml);
            }
        }

        /// <summary>
        /// Stands in for the farm asking its license server, which is not to be had here: it always refuses, with the
        /// IMA error (the IMA facility bit set) that the SDK turns into the server's status. Settings that name no
        /// server or no valid port name no license server; named ones are of a license server that cannot be reached.
        /// </summary>
        public void ValidateLSSettings(string name, int port)
        {
            if (string.IsNullOrEmpty(name) || port <= 0 || port > 65535)
                throw new System.Runtime.InteropServices.COMException("Invalid license server settings", unchecked((int)0x82000048));
            throw new System.Runtime.InteropServices.COMException("License server " + name + ":" + port + " cannot be reached", unchecked((int)0x82000005));
        }

        public void GetGlobalRebootScheduleDetails(out int scheduleState, out uint scheduleReference, out uint failedRetryInterval,
            out int startTimesLeft, out string startTime, out uint userAccessSecondsLeft)
        {
            lock (s_reboot)
            {
                scheduleState = (int)s_reboot[0]; scheduleReference = (uint)s_reboot[1]; failedRetryInterval = (uint)s_reboot[2];
                startTimesLeft = (int)s_reboot[3]; startTime = (string)s_reboot[4]; userAccessSecondsLeft = (uint)s_reboot[5];
            }
        }

        public void SetGlobalRebootScheduleDetails(int scheduleState, uint scheduleReference, uint failedRetryInterval,
            int startTimesLeft, string startTime, uint userAccessSecondsLeft)
        {
            lock (s_reboot)
            {
                s_reboot[0] = scheduleState; s_reboot[1] = scheduleReference; s_reboot[2] = failedRetryInterval;
                s_reboot[3] = startTimesLeft; s_reboot[4] = startTime ?? ""; s_reboot[5] = userAccessSecondsLeft;
            }
        }
    }

    public class CIMAFolderClass : IIMAFolder
    {
        public object GetApplicationRootFolderID() { return ImaFarm.RootFolderUid(ImaFarm.AppFolderType); }
        public object GetServerRootFolderID() { return ImaFarm.RootFolderUid(ImaFarm.ServerFolderType); }

        /// <summary>Creates the folder in the MetaFrameCOM farm, which this farm's folders follow.</summary>
        public object CreateFolder(byte[] parentKeys, string name)
        {
            int[] results;
            List<XmlElement> parents = ImaFarm.Folders.Resolve(parentKeys, out results);
            if (parents.Count != 1)
                throw new System.Runtime.InteropServices.COMException("Parent folder not found", XmlStore.NotFound);
            var parent = MfFolder(parents[0]);
            string dn = parent.FolderDN + "/" + name;
            if (ImaFarm.Folders.Find("FolderDN", dn) != null)
                throw new System.Runtime.InteropServices.COMException("Folder exists", unchecked((int)0x800700B7));
            parent.CreateSubFolder(name);
            return ImaFarm.Uid(ImaFarm.Folders.Find("FolderDN", dn), "FolderUID");
        }

        private static MetaFrameCOM.MetaFrameFolderClass MfFolder(XmlElement folder)
        {
            var mfFolder = new MetaFrameCOM.MetaFrameFolderClass();
            mfFolder.InitByFolderID(new MetaFrameCOM.MetaFrameIDClass { ID64 = ImaFarm.Uid(folder, "FolderUID") });
            return mfFolder;
        }

        public void DeleteFolders(byte[] folderKeys, ref int[] results)
        {
            foreach (XmlElement f in ImaFarm.Folders.Resolve(folderKeys, out results))
                MfFolder(f).Delete();
        }

        public ulong[] EnumSubFolders(byte[] folderKeys, ref int[] results)
        {
            List<XmlElement> subs = new List<XmlElement>();
            foreach (XmlElement f in ImaFarm.Folders.Resolve(folderKeys, out results))
                subs.AddRange(ImaFarm.Folders.FindAll("ParentFolderUID", XmlStore.GetValue(f, "FolderUID")));
            return ImaFarm.Uids(subs, "FolderUID");
        }

        public byte[] GetFoldersData(byte[] folderKeys, ref int[] results)
        {
            return ImaFarm.Folders.Get(folderKeys, out results);
        }

        public byte[] GetFolderPermissions(byte[] adminKeys, byte[] folderKeys, ref int[] results)
        {
            // adminKeys is ignored here. The folders' own records come back, the same data
            // GetFoldersData gives, whereas the real call returns the named administrators'
            // permissions on those folders.
            return ImaFarm.Folders.Get(folderKeys, out results);
        }

        public void RenameFolder(byte[] folderKeys, string name, ref int[] results)
        {
            foreach (XmlElement f in ImaFarm.Folders.Resolve(folderKeys, out results))
            {
                string dn = XmlStore.GetValue(f, "FolderDN");
                int slash = dn.LastIndexOf('/');
                MetaFrameCOM.FarmStore.RenameFolder(dn, (slash < 0 ? "" : dn.Substring(0, slash + 1)) + name);
            }
        }

        public void MoveFolders(byte[] folderKeys, byte[] origParents, byte[] newParent, ref int[] results)
        {
            int[] parentResults;
            List<XmlElement> parents = ImaFarm.Folders.Resolve(newParent, out parentResults);
            List<XmlElement> folders = ImaFarm.Folders.Resolve(folderKeys, out results);
            if (parents.Count != 1)
            {
                for (int i = 0; i < results.Length; i++) results[i] = XmlStore.NotFound;
                return;
            }
            foreach (XmlElement f in folders)
            {
                string dn = XmlStore.GetValue(f, "FolderDN");
                MetaFrameCOM.FarmStore.RenameFolder(dn, XmlStore.GetValue(parents[0], "FolderDN") + dn.Substring(dn.LastIndexOf('/')));
            }
        }

        public void MoveApplications(byte[] appKeys, byte[] origFolders, byte[] destFolder, ref int[] results)
        {
            Move(ImaFarm.Applications, "AppUID", appKeys, destFolder, ref results);
        }

        public void MoveServers(byte[] serverKeys, byte[] fromFolders, byte[] toFolders, ref int[] results)
        {
            Move(ImaFarm.Servers, "ServerUID", serverKeys, toFolders, ref results);
        }

        /// <summary>Moves the servers or applications into the folder in the MetaFrameCOM farm, which this farm's follow.</summary>
        private static void Move(XmlStore store, string uidElement, byte[] keys, byte[] destFolder, ref int[] results)
        {
            int[] destResults;
            List<XmlElement> dest = ImaFarm.Folders.Resolve(destFolder, out destResults);
            List<XmlElement> items = store.Resolve(keys, out results);
            if (dest.Count == 0)
            {
                for (int i = 0; i < results.Length; i++) results[i] = XmlStore.NotFound;
                return;
            }
            foreach (XmlElement item in items)
                MetaFrameCOM.FarmStore.MoveToFolder(ImaFarm.Uid(item, uidElement), XmlStore.GetValue(dest[0], "FolderDN"));
        }
    }

    public class CIMAApplicationClass : IIMAApplication
    {
        public byte[] GetApplications() { return ImaFarm.Applications.GetAll(); }

        public byte[] GetApplicationsComData(byte[] appKeys, ref int[] results)
        {
            return ImaFarm.Applications.Get(appKeys, out results);
        }

        public ulong[] GetApplicationsForFolder(byte[] folderKeys, ref int[] results)
        {
            List<XmlElement> apps = new List<XmlElement>();
            foreach (XmlElement f in ImaFarm.Folders.Resolve(folderKeys, out results))
                apps.AddRange(ImaFarm.Applications.FindAll("FolderUID", XmlStore.GetValue(f, "FolderUID")));
            return ImaFarm.Uids(apps, "AppUID");
        }

        /// <summary>The COM uid of each application; in this farm an application has one uid for both.</summary>
        public ulong[] GetComUIDsByAppUIDs(ulong[] appUids, out int[] results)
        {
            results = new int[appUids.Length];
            ulong[] comUids = new ulong[appUids.Length];
            for (int i = 0; i < appUids.Length; i++)
            {
                XmlElement app = ImaFarm.Applications.Find("AppUID", unchecked((long)appUids[i]).ToString());
                results[i] = app == null ? XmlStore.NotFound : 0;
                comUids[i] = app == null ? 0 : appUids[i];
            }
            return comUids;
        }

        /// <summary>The users of the applications the keys name; a blank filter matches any.</summary>
        public byte[] GetApplicationUsers(byte[] appKeys, string aaName, string aaType, string acctName)
        {
            int[] results;
            return ImaFarm.ApplicationUsers(ImaFarm.Applications.Resolve(appKeys, out results), aaName, aaType, acctName);
        }
    }

    public class CIMAUserClass : IIMAUser
    {
        public byte[] EnumerateAAInst() { return ImaFarm.AccountAuthorities.GetAll(); }

        /// <summary>
        /// The authorities the named farm servers trust: every server of this farm trusts all of the
        /// farm's authorities, and the first of them is their common primary one.
        /// </summary>
        public byte[] EnumerateAAsForTrustIntersection(int flags, string[] servers)
        {
            foreach (string name in servers ?? new string[0])
                if (ImaFarm.Servers.Find("ServerName", name) == null)
                    throw new System.Runtime.InteropServices.COMException("Server " + name + " not found", XmlStore.NotFound);
            List<XmlElement> aas = ImaFarm.AccountAuthorities.Items;
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<AAs>");
            if (aas.Count > 0)
                sb.AppendFormat("<CommonPrimaryAA><AAName>{0}</AAName><AAType>{1}</AAType></CommonPrimaryAA>",
                    System.Security.SecurityElement.Escape(XmlStore.GetValue(aas[0], "AAName")), XmlStore.GetValue(aas[0], "AAType"));
            foreach (XmlElement aa in aas)
                sb.Append(aa.OuterXml);
            sb.Append("</AAs>");
            return System.Text.Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// One page of the accounts directly under parentDn whose type has a bit of acctTypes, in id
        /// order after lastDn. When more remain, lastDn is set to the last id returned and
        /// returnCode to 1; else lastDn is empty and returnCode 0.
        /// </summary>
        public byte[] EnumerateTreeObjects(string aaName, string aaType, string parentDn, int acctTypes, string userName, string domain,
            string password, int maxObjects, ref string lastDn, ref int returnCode)
        {
            // userName, domain and password are ignored here. The accounts come from the in-memory
            // store, with no credentials checked, whereas the real call queries the authority with
            // them.
            List<XmlElement> accounts = new List<XmlElement>();
            foreach (XmlElement a in AccountsOf(aaName, aaType))
                if (string.Equals(XmlStore.GetValue(a, "ParentDN") ?? "", parentDn ?? "", StringComparison.OrdinalIgnoreCase)
                    && (Convert.ToInt32(XmlStore.GetValue(a, "AcctType")) & acctTypes) != 0
                    && (string.IsNullOrEmpty(lastDn) || string.CompareOrdinal(ImaFarm.AccountId(a), lastDn) > 0))
                    accounts.Add(a);
            accounts.Sort((x, y) => string.CompareOrdinal(ImaFarm.AccountId(x), ImaFarm.AccountId(y)));
            bool more = maxObjects > 0 && accounts.Count > maxObjects;
            if (more)
                accounts.RemoveRange(maxObjects, accounts.Count - maxObjects);
            lastDn = more ? ImaFarm.AccountId(accounts[accounts.Count - 1]) : "";
            returnCode = more ? 1 : 0;
            return ImaFarm.Accounts.Write(accounts);
        }

        /// <summary>The id of each named account of the authority whose type has a bit of the type asked (any for 0); "" when none.</summary>
        public string[] BatchResolveAccountNamesToDNs(string aaName, string aaType, string userName, string domain, string password,
            string[] names, int[] acctTypes)
        {
            List<XmlElement> accounts = AccountsOf(aaName, aaType);
            string[] ids = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                ids[i] = "";
                foreach (XmlElement a in ImaFarm.FilterAccounts(accounts, null, null, names[i]))
                    if (acctTypes[i] == 0 || (Convert.ToInt32(XmlStore.GetValue(a, "AcctType")) & acctTypes[i]) != 0)
                    {
                        ids[i] = ImaFarm.AccountId(a);
                        break;
                    }
            }
            return ids;
        }

        private static List<XmlElement> AccountsOf(string aaName, string aaType)
        {
            if (ImaFarm.FilterAccounts(ImaFarm.AccountAuthorities.Items, aaName, aaType, null).Count == 0)
                throw new System.Runtime.InteropServices.COMException("Account authority " + aaName + " not found", XmlStore.NotFound);
            return ImaFarm.FilterAccounts(ImaFarm.Accounts.Items, aaName, aaType, null);
        }
    }

    public class CIMAAdminClass : IIMAAdmin
    {
        /// <summary>
        /// input[0] names the data wanted: 2 (application folders) or 3 (server folders) the
        /// folders with their permissions, else the admin information alone. The caller here is a
        /// full administrator (UserType 3).
        /// </summary>
        public byte[] GetAdminData(byte[] input, out int[] results)
        {
            results = new int[] { 0 };
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<AdminInfo><UserType>3</UserType><OBDAPermissions>");
            if (input != null && input.Length > 0 && (input[0] == 2 || input[0] == 3))
                foreach (XmlElement f in ImaFarm.Folders.Items)
                    sb.Append(f.OuterXml);
            sb.Append("</OBDAPermissions></AdminInfo>");
            return System.Text.Encoding.UTF8.GetBytes(sb.ToString());
        }
    }

    public class CIMAFileClass : IIMAFile, IIMAFile2
    {
        /// <summary>Lists the entries of a folder on this machine that match the filter.</summary>
        public byte[] GetFolderEnumData(uint hostId, string path, string filter)
        {
            // hostId is ignored here, so the path is always read on this machine, whereas the real
            // call lists the folder on the farm server that hostId names.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<Files>");
            string dir = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (System.IO.Directory.Exists(dir))
            {
                foreach (string entry in System.IO.Directory.GetFileSystemEntries(dir, string.IsNullOrEmpty(filter) ? "*" : filter))
                {
                    bool isDir = System.IO.Directory.Exists(entry);
                    sb.AppendFormat("<File><Name>{0}</Name><Attributes>{1}</Attributes></File>",
                        System.Security.SecurityElement.Escape(System.IO.Path.GetFileName(entry)), isDir ? 0x10 : 0x80);
                }
            }
            sb.Append("</Files>");
            return System.Text.Encoding.UTF8.GetBytes(sb.ToString());
        }

        public byte[] GetFileIcons(uint hostId, string path, int first, int flags) { return GetFileIcons2(hostId, path, first, flags); }

        /// <summary>The file's icon, here a blank placeholder, when the file exists.</summary>
        public byte[] GetFileIcons2(uint hostId, string path, int first, int flags)
        {
            // hostId, first and flags are ignored here. The path is looked up on this machine, and
            // at most one entry comes back, with empty icon data.
            string file = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            string icons = System.IO.File.Exists(file) ? "<Icon><IconStream>" + Convert.ToBase64String(new byte[0]) + "</IconStream></Icon>" : "";
            return System.Text.Encoding.UTF8.GetBytes("<Icons>" + icons + "</Icons>");
        }
    }
}
