// Stands in for the farm that the COM automation library (MetaFrameCOM) reaches: the farm's data store and
// the members that read and change it. The farm lives in this process's memory and starts empty; what a
// caller adds or saves (applications, folders, administrators, load evaluators, file types, jobs...) is
// what the next caller reads. Servers and sessions are not made through the library: FarmStore.JoinServer
// and FarmStore.OpenSession stand for a server joining the farm and a user logging on to it. What is installed
// on a server (its products and hotfixes), its zone and who is logged on to it when it joins are what its user writes
// in the server's file (FarmStore.ServerFile).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;

namespace MetaFrameCOM
{
    public enum MetaFrameProcessState { MFProcessStateUnknown, MFProcessStateRunning, MFProcessStateWaiting, MFProcessStateTerminated }
    public enum MetaFrameLMRuleType { MFLMRuleTypeServerUserLoad, MFLMRuleTypeCPUUtilization, MFLMRuleTypeMemoryUsage, MFLMRuleTypeScheduling, MFLMRuleTypePageSwap }

    /// <summary>The farm's store: one list of records per kind of object.</summary>
    public static class FarmStore
    {
        internal const int E_FAIL = unchecked((int)0x80004005);
        private static readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();
        private static long lastId = 1000;

        internal static List<Dictionary<string, object>> Rows(string kind)
        {
            lock (tables)
            {
                List<Dictionary<string, object>> rows;
                if (!tables.TryGetValue(kind, out rows))
                {
                    tables[kind] = rows = new List<Dictionary<string, object>>();
                    if (kind == typeof(MetaFrameLoadEvaluatorClass).Name)
                    {
                        StartingEvaluator("MFDefaultLE", "Balances load on the number of users.", MetaFrameLMRuleType.MFLMRuleTypeServerUserLoad);
                        StartingEvaluator("LMSDefaultLE", "Balances load on CPU, memory and page swaps.", MetaFrameLMRuleType.MFLMRuleTypeCPUUtilization, MetaFrameLMRuleType.MFLMRuleTypeMemoryUsage, MetaFrameLMRuleType.MFLMRuleTypePageSwap);
                    }
                }
                return rows;
            }
        }

        /// <summary>A load evaluator that the farm starts with (the default one and the advanced one), with its rules.</summary>
        private static void StartingEvaluator(string name, string description, params MetaFrameLMRuleType[] rules)
        {
            var evaluator = new MetaFrameLoadEvaluatorClass { LEName = name, Description = description };
            evaluator.List<IMetaFrameLMRule2>("Rules").AddRange(rules.Select(r => new MetaFrameLMRuleClass { RuleType = r }));
            evaluator.SaveData();
        }

        /// <summary>The name of the server that a caller names by its name or by the uid the farm's data store knows it by.</summary>
        internal static string ServerName(string nameOrUid)
        {
            long uid;
            var server = long.TryParse(nameOrUid, out uid) ? MFObject.All<MetaFrameServerClass>(s => s.Id == uid).FirstOrDefault() : null;
            return server != null ? server.ServerName : nameOrUid;
        }

        internal static long NextId() { return System.Threading.Interlocked.Increment(ref lastId); }

        internal static COMException NotFound(string what) { return new COMException(what + " not found in the farm", E_FAIL); }

        /// <summary>
        /// A server joins the farm (in its zone, else the one its file names, under the servers' root folder); the users
        /// that its file names are logged on to it.
        /// </summary>
        public static IMetaFrameServer6 JoinServer(string serverName, string zoneName)
        {
            XmlElement file = ServerFile(serverName);
            var server = new MetaFrameServerClass { ServerName = serverName, ZoneName = zoneName ?? (file == null ? "" : file.GetAttribute("Zone")), ParentFolderDN = "Servers", ServerType = MetaFrameObjectType.mfObjServer, FarmName = new MetaFrameFarmClass().FarmName };
            server.Data["Online"] = 1;
            ReadInstalled(server, file);
            // A server's uid is its host id (its upper half) and the server object type (12), as the farm's data store gives it.
            server.Id = NextId() << 32 | 12L << 24;
            server.Save();
            if (file != null)
                foreach (XmlElement s in file.GetElementsByTagName("Session"))
                    OpenSession(serverName, s.GetAttribute("AAName"), s.GetAttribute("UserName"), s.GetAttribute("AppName"), s.GetAttribute("ClientName"));
            return server;
        }

        private static string ServersFolder()
        {
            string folder = Environment.GetEnvironmentVariable("METAFRAME_SERVERS");
            return string.IsNullOrEmpty(folder) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MetaFrameServers") : folder;
        }

        /// <summary>The servers whose files are written (see <see cref="ServerFile"/>), by the names of their files.</summary>
        public static string[] WrittenServerNames()
        {
            string folder = ServersFolder();
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").Select(Path.GetFileNameWithoutExtension).ToArray() : new string[0];
        }

        /// <summary>Whether a server answers at the name: this machine (by its name or as localhost), a server of the farm, or one whose file is written.</summary>
        public static bool Answers(string serverName)
        {
            return serverName.Equals("localhost", StringComparison.OrdinalIgnoreCase) || serverName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || MFObject.All<MetaFrameServerClass>(s => s.ServerName.Equals(serverName, StringComparison.OrdinalIgnoreCase)).Count > 0
                || WrittenServerNames().Any(n => n.Equals(serverName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The file of a server, as its user writes it: &lt;server name&gt;.xml in the folder that the METAFRAME_SERVERS
        /// environment value names (~/.local/share/MetaFrameServers when it is unset), its name in any case; null without one.
        /// E.g. &lt;Server WinNTVerMajor="5" WinNTVerMinor="2" CPUType="cpuX64" Zone="Z1"&gt;&lt;Product ProductName="P" Version="4.5" LanguageID="1033"/&gt;
        /// &lt;Hotfix name="H2" Product="P" InstalledBy="admin" InstalledOn="2026-11-02T10:00:00" HotfixType="Hotfix"
        /// LanguageID="1033" Url="http://..." Replaces="H1"/&gt;&lt;Session UserName="alice" AppName="Notepad" ClientName="PC01"/&gt;&lt;/Server&gt;
        /// </summary>
        internal static XmlElement ServerFile(string serverName)
        {
            string name = WrittenServerNames().FirstOrDefault(n => n.Equals(serverName, StringComparison.OrdinalIgnoreCase));
            if (name == null)
                return null;
            var document = new XmlDocument();
            document.Load(Path.Combine(ServersFolder(), name + ".xml"));
            return document.DocumentElement;
        }

        /// <summary>The server's record takes the products and hotfixes of its file.</summary>
        private static void ReadInstalled(MetaFrameServerClass server, XmlElement file)
        {
            if (file == null)
                return;
            var win = server.Part<MetaFrameWinServerClass>();
            win.WinNTVerMajor = Number(file, "WinNTVerMajor");
            win.WinNTVerMinor = Number(file, "WinNTVerMinor");
            if (file.HasAttribute("CPUType"))
                win.CPUType = (MetaFrameCPUType)Enum.Parse(typeof(MetaFrameCPUType), file.GetAttribute("CPUType"));
            var products = server.List<MetaFrameProductClass>("Products");
            foreach (XmlElement p in file.GetElementsByTagName("Product"))
                products.Add(new MetaFrameProductClass { ProductName = p.GetAttribute("ProductName"), Version = p.GetAttribute("Version"), LanguageID = Number(p, "LanguageID") });
            var hotfixes = new List<object>();
            foreach (XmlElement h in file.GetElementsByTagName("Hotfix"))
            {
                var replaced = new MetaFrameMultiStringClass();
                replaced.Items.AddRange(h.GetAttribute("Replaces").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                string product = h.GetAttribute("Product");
                hotfixes.Add(new MetaFrameHotfixClass
                {
                    name = h.GetAttribute("name"), ServerName = server.ServerName, InstalledBy = h.GetAttribute("InstalledBy"),
                    InstalledOn = MetaFrameTimeClass.From(XmlConvert.ToDateTime(h.GetAttribute("InstalledOn"), XmlDateTimeSerializationMode.Local)),
                    Valid = 1, HotfixType = h.GetAttribute("HotfixType"), LanguageID = Number(h, "LanguageID"), Url = h.GetAttribute("Url"), HotfixesReplaced = replaced,
                    TargetProduct = products.FirstOrDefault(p => p.ProductName == product) ?? new MetaFrameProductClass { ProductName = product },
                });
            }
            if (hotfixes.Count > 0)
                win.Hotfixes = hotfixes.ToArray();
        }

        private static int Number(XmlElement element, string name)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? 0 : int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>A user logs on to a server of the farm, running an application; the new session's id is returned.</summary>
        public static int OpenSession(string serverName, string aaName, string userName, string appName, string clientName)
        {
            MFObject.Find<MetaFrameServerClass>(s => s.ServerName.Equals(serverName, StringComparison.OrdinalIgnoreCase), "Server " + serverName);
            var sessions = MFObject.All<MetaFrameSessionClass>(s => s.ServerName == serverName);
            var session = new MetaFrameSessionClass { ServerName = serverName, AAName = aaName, UserName = userName, AppName = appName, ClientName = clientName, ProtocolType = MetaFrameSessionProtocolType.mfsptICA };
            session.SessionID = sessions.Count == 0 ? 1 : sessions.Max(s => s.SessionID) + 1;
            session.SessionName = "ICA-tcp#" + session.SessionID;
            session.Data["LogonTime"] = DateTime.Now;
            session.Save();
            if (!string.IsNullOrEmpty(appName))
            {
                var process = new MetaFrameProcessClass { ServerName = serverName, ProcessName = appName, SessionID = session.SessionID, UserName = userName, ProcessState = MetaFrameProcessState.MFProcessStateRunning };
                process.ProcessID = MetaFrameProcessClass.FreeId(serverName);
                var win = process.WinProcessObject3;
                win.CreationTime = MetaFrameTimeClass.From(DateTime.Now);
                win.KernelTime = new MetaFrameTimeClass();
                win.UserTime = new MetaFrameTimeClass();
                process.Save();
            }
            return session.SessionID;
        }

        /// <summary>
        /// The processes running on a server: the applications its sessions' users started and, on this machine's
        /// server, this machine's own processes.
        /// </summary>
        internal static List<MetaFrameProcessClass> Processes(string serverName)
        {
            var processes = MFObject.All<MetaFrameProcessClass>(p => p.ServerName.Equals(serverName, StringComparison.OrdinalIgnoreCase));
            if (serverName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                foreach (var process in System.Diagnostics.Process.GetProcesses())
                {
                    var running = MetaFrameProcessClass.Running(serverName, process);
                    if (running != null)
                        processes.Add(running);
                }
            return processes;
        }

        /// <summary>Empties the farm.</summary>
        public static void Clear() { lock (tables) tables.Clear(); }

        private static event Action<MFObject, long, bool> Changed;

        /// <summary>
        /// The farm's IMA service keeps its view of the same farm: the handler is called with each folder (parents first), server
        /// and application there is and its id, then after each record is saved (false) or removed (true), outside the store's lock.
        /// </summary>
        public static void Watch(Action<MFObject, long, bool> handler)
        {
            Changed += handler;
            foreach (var folder in MFObject.All<MetaFrameFolderClass>(null).OrderBy(f => f.FolderDN.Length))
                handler(folder, folder.Id, false);
            foreach (var server in MFObject.All<MetaFrameServerClass>(null))
                handler(server, server.Id, false);
            foreach (var app in MFObject.All<MetaFrameApplicationClass>(null))
                handler(app, app.Id, false);
        }

        internal static void OnChanged(MFObject record, bool removed)
        {
            var changed = Changed;
            if (changed != null)
                changed(record, record.Id, removed);
        }

        /// <summary>Moves a server or an application of the farm into the folder of the given DN.</summary>
        public static void MoveToFolder(long id, string folderDN)
        {
            foreach (var server in MFObject.All<MetaFrameServerClass>(s => s.Id == id))
            {
                server.ParentFolderDN = folderDN;
                server.Save();
            }
            foreach (var app in MFObject.All<MetaFrameApplicationClass>(a => a.Id == id))
            {
                app.ParentFolderDN = folderDN;
                app.DistinguishedName = folderDN + "/" + app.AppName;
                app.Save();
            }
        }

        /// <summary>A folder takes a new DN (a new name, or a place under another folder), with the folders, servers and applications below it.</summary>
        public static void RenameFolder(string oldDN, string newDN)
        {
            Func<string, string> renamed = dn => dn.Equals(oldDN, StringComparison.OrdinalIgnoreCase) ? newDN
                : dn.StartsWith(oldDN + "/", StringComparison.OrdinalIgnoreCase) ? newDN + dn.Substring(oldDN.Length) : null;
            foreach (var folder in MFObject.All<MetaFrameFolderClass>(f => renamed(f.FolderDN) != null).OrderBy(f => f.FolderDN.Length))
            {
                folder.FolderDN = renamed(folder.FolderDN);
                folder.FolderName = folder.FolderDN.Substring(folder.FolderDN.LastIndexOf('/') + 1);
                folder.Save();
            }
            foreach (var server in MFObject.All<MetaFrameServerClass>(s => renamed(s.ParentFolderDN) != null))
                MoveToFolder(server.Id, renamed(server.ParentFolderDN));
            foreach (var app in MFObject.All<MetaFrameApplicationClass>(a => renamed(a.ParentFolderDN) != null))
                MoveToFolder(app.Id, renamed(app.ParentFolderDN));
        }
    }

    /// <summary>
    /// An object of the library: its data, and its record in the farm's store. Its data is read, set and saved under the lock
    /// of its data, which its parts share, as a COM object takes one call at a time: the console sets an application's parts
    /// from several threads at once.
    /// </summary>
    public abstract partial class MFObject
    {
        internal Dictionary<string, object> Data = new Dictionary<string, object>();

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            lock (Data)
                if (Data.TryGetValue(name, out value) && value != null)
                    return (T)value;
            if (typeof(T) == typeof(string))
                return (T)(object)"";
            if (typeof(T) == typeof(object[]))
                return (T)(object)new object[0];
            return default(T);
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null) { lock (Data) Data[name] = value; }

        internal virtual string Kind { get { return GetType().Name; } }

        internal long Id
        {
            get { object v; return Data.TryGetValue("#id", out v) ? (long)v : 0; }
            set { Data["#id"] = value; }
        }

        internal List<T> List<T>(string name)
        {
            object v;
            lock (Data)
                if (!Data.TryGetValue(name, out v) || !(v is List<T>))
                    Data[name] = v = new List<T>();
            return (List<T>)v;
        }

        /// <summary>Writes this object's data to its record, making a new record when it has none.</summary>
        internal void Save()
        {
            var rows = FarmStore.Rows(Kind);
            lock (rows)
            {
                if (Id == 0)
                    Id = FarmStore.NextId();
                Dictionary<string, object> row;
                lock (Data) row = Copy(Data);
                rows.RemoveAll(r => (long)r["#id"] == Id);
                rows.Add(row);
            }
            FarmStore.OnChanged(this, false);
        }

        internal void Remove()
        {
            var rows = FarmStore.Rows(Kind);
            lock (rows) rows.RemoveAll(r => (long)r["#id"] == Id);
            FarmStore.OnChanged(this, true);
        }

        /// <summary>Reads this object's data again from its record.</summary>
        internal void Reload(string what)
        {
            var rows = FarmStore.Rows(Kind);
            Dictionary<string, object> row;
            lock (rows) row = rows.FirstOrDefault(r => (long)r["#id"] == Id);
            if (Id == 0 || row == null)
                throw FarmStore.NotFound(what);
            Data = Copy(row);
        }

        private static Dictionary<string, object> Copy(Dictionary<string, object> data)
        {
            var copy = new Dictionary<string, object>();
            foreach (var pair in data)
            {
                var list = pair.Value as IList;
                copy[pair.Key] = list != null && !(pair.Value is Array) ? Activator.CreateInstance(pair.Value.GetType(), list) : pair.Value;
            }
            return copy;
        }

        internal static List<T> All<T>(Func<T, bool> where) where T : MFObject, new()
        {
            var rows = FarmStore.Rows(new T().Kind);
            List<T> all;
            lock (rows) all = rows.Select(r => new T { Data = Copy(r) }).ToList();
            return where == null ? all : all.Where(where).ToList();
        }

        internal static T Find<T>(Func<T, bool> where, string what) where T : MFObject, new()
        {
            T found = All(where).FirstOrDefault();
            if (found == null)
                throw FarmStore.NotFound(what);
            return found;
        }

        internal void LoadFrom(MFObject other) { Data = other.Data; }

        internal T Part<T>() where T : MFObject, new() { return new T { Data = Data }; }

        internal MetaFrameIDClass NewId() { return new MetaFrameIDClass { ID64 = Id }; }

        internal static long IdOf(object id)
        {
            var mfId = id as IMetaFrameID;
            return mfId != null ? mfId.ID64 : Convert.ToInt64(id);
        }

        internal static string[] Names(object value)
        {
            if (value == null) return new string[0];
            var array = value as Array;
            return array == null ? new[] { value.ToString() } : array.Cast<object>().Select(o => o.ToString()).ToArray();
        }
    }

    /// <summary>A collection of the library: a list read by index from 0 to Count - 1.</summary>
    public class MFList<T> : IEnumerable
    {
        private readonly List<T> items = new List<T>();

        public MFList() { }
        internal MFList(IEnumerable<T> items) { this.items.AddRange(items); }
        public int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public void Add(object item) { items.Add((T)item); }
        internal static TList Of<TList>(IEnumerable<T> items) where TList : MFList<T>, new()
        {
            var list = new TList();
            list.items.AddRange(items);
            return list;
        }
    }

    public partial class MetaFrameFarmClass
    {
        private const string FarmDN = "Farm";

        public void Initialize(MetaFrameObjectType type)
        {
            var farm = All<MetaFrameFarmClass>(null).FirstOrDefault();
            if (farm != null)
                LoadFrom(farm);
        }

        public IMetaFrameServers Servers { get { return MFList<IMetaFrameServer6>.Of<MetaFrameServersClass>(All<MetaFrameServerClass>(null)); } }
        public IMetaFrameServers VLoopbackServers { get { return MFList<IMetaFrameServer6>.Of<MetaFrameServersClass>(All<MetaFrameServerClass>(s => Convert.ToInt32(s.Data.ContainsKey("VLoopback") ? s.Data["VLoopback"] : 0) != 0)); } }
        public IMetaFrameApplications Applications { get { return MFList<IMetaFrameApplication6>.Of<MetaFrameApplicationsClass>(All<MetaFrameApplicationClass>(null)); } }

        /// <summary>The zones are those that the farm's servers name.</summary>
        public IMetaFrameZones Zones
        {
            get
            {
                var names = All<MetaFrameServerClass>(null).Select(s => s.ZoneName).Where(z => z.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase);
                return MFList<IMetaFrameZone3>.Of<MetaFrameZonesClass>(names.Select(n => { var z = new MetaFrameZoneClass(); z.Initialize(n); return (IMetaFrameZone3)z; }));
            }
        }

        public IMetaFrameAdministrators Admins { get { return MFList<IMetaFrameAdministrator4>.Of<MetaFrameAdministratorsClass>(All<MetaFrameAdministratorClass>(null)); } }

        /// <summary>The account authorities are those of the farm's administrators.</summary>
        public IMetaFrameAcctAuths AccountAuthorities
        {
            get
            {
                var aas = All<MetaFrameAdministratorClass>(null).GroupBy(a => a.AAType + "/" + a.AAName.ToUpperInvariant())
                    .Select(g => { var aa = new MetaFrameAccountAuthorityClass(); aa.Initialize(g.First().AAType, g.First().AAName); return (IMetaFrameAccountAuthority3)aa; });
                return MFList<IMetaFrameAccountAuthority3>.Of<MetaFrameAcctAuthsClass>(aas);
            }
        }

        public IMetaFrameLoadEvaluators LoadEvaluators { get { return MFList<IMetaFrameLoadEvaluator>.Of<MetaFrameLoadEvaluatorsClass>(All<MetaFrameLoadEvaluatorClass>(null)); } }
        public IMetaFrameMyAccounts MyAccounts { get { return new MetaFrameMyAccountsClass(); } }
        public IMetaFrameVIPRanges VIPRanges { get { return MFList<IMetaFrameVIPRange>.Of<MetaFrameVIPRangesClass>(All<MetaFrameVIPRangeClass>(null)); } }
        public object ServerResMgmt { get { return Part<MetaFrameServerResMgmtClass>(); } }
        public object LicenseServer { get { return Part<MetaFrameLSConfigClass>(); } }
        public object WinFarmObject { get { return Part<MetaFrameWinFarmClass>(); } }
        public IMetaFrameWinFarm3 WinFarmObject3 { get { return Part<MetaFrameWinFarmClass>(); } }
        public IMetaFrameWinFarm6 WinFarmObject6 { get { return Part<MetaFrameWinFarmClass>(); } }

        public IMetaFrameAdministrator4 AddAdmin4() { return new MetaFrameAdministratorClass(); }

        public object AddAppEx(MetaFrameObjectType type, object protocols)
        {
            var app = new MetaFrameApplicationClass { AppType = type, ParentFolderDN = "Applications", EnableApp = 1 };
            app.Data["Protocols"] = protocols;
            // A new application's sessions have basic encryption until it is given another level.
            app.Data["DefaultEncryption"] = MFWinEncryptionLevel.MFWinEncryptionLevel_Basic;
            return app;
        }

        /// <summary>With no id, the administrator record of the user running this process.</summary>
        public object GetAdmin(object id)
        {
            if (id != null)
                return Find<MetaFrameAdministratorClass>(a => a.Id == IdOf(id), "Administrator " + id);
            return MetaFrameWinFarmClass.CurrentAdmin();
        }

        public IMetaFrameFolder GetRootFolder(MetaFrameObjectType type)
        {
            var folder = new MetaFrameFolderClass();
            bool servers = type == MetaFrameObjectType.METAFRAME_SERVER_FOLDER || type == MetaFrameObjectType.FolderServer || type == MetaFrameObjectType.MetaFrameSrvFolder;
            folder.Initialize(type, servers ? "Servers" : "Applications");
            return folder;
        }

        public IMetaFrameServer6 GetServer6(MetaFrameObjectType type, string serverName)
        {
            var server = new MetaFrameServerClass();
            server.Initialize(type, serverName);
            server.LoadData(0);
            return server;
        }

        public object GetApplication(MetaFrameObjectType type, string distinguishedName)
        {
            var app = new MetaFrameApplicationClass();
            app.Initialize2(distinguishedName);
            return app;
        }

        /// <summary>The file types that open with the executable (all of them for no executable).</summary>
        public IMetaFrameFileTypes2 get_FileTypes2(string executable)
        {
            var types = All<MetaFrameFileTypeClass>(t => string.IsNullOrEmpty(executable) || Names(t.Executables2).Any(e => e.Equals(executable, StringComparison.OrdinalIgnoreCase)));
            return MFList<IMetaFrameFileType3>.Of<MetaFrameFileTypesClass>(types);
        }

        /// <summary>The given file types become the farm's file types.</summary>
        public void UpdateFileTypesInfo(object fileTypes)
        {
            foreach (var old in All<MetaFrameFileTypeClass>(null))
                old.Remove();
            foreach (MetaFrameFileTypeClass type in (IEnumerable)fileTypes)
            {
                type.Id = 0;
                type.Save();
            }
        }
    }

    public partial class MetaFrameWinFarmClass
    {
        /// <summary>The administrator record of the user running this process, or null.</summary>
        internal static MetaFrameAdministratorClass CurrentAdmin()
        {
            return All<MetaFrameAdministratorClass>(a => a.AccountName.Equals(Environment.UserName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// A farm with no administrators yet is its first user's to set up; otherwise the user's record
        /// gives the access.
        /// </summary>
        public MetaFrameAdminPermissionType CurrentUserAccessType
        {
            get
            {
                if (All<MetaFrameAdministratorClass>(null).Count == 0)
                    return MetaFrameAdminPermissionType.FullAdmin;
                var admin = CurrentAdmin();
                return admin == null || admin.Enable == 0 ? MetaFrameAdminPermissionType.METAFRAME_ADMIN_TYPE_NOACCESS : admin.AdminType;
            }
            set { }
        }

        public object CurrentUserPrivileges
        {
            get
            {
                var admin = CurrentAdmin();
                if (admin == null)
                    return All<MetaFrameAdministratorClass>(null).Count == 0 ? Enum.GetValues(typeof(MetaFrameAdminPrivilege)).Cast<object>().ToArray() : new object[0];
                return ((MetaFramePrivilegesClass)admin.Privileges4).Items.Cast<object>().ToArray();
            }
            set { }
        }

        public int IsObrotroAdministrator
        {
            get { return CurrentUserAccessType == MetaFrameAdminPermissionType.METAFRAME_ADMIN_TYPE_NOACCESS ? 0 : 1; }
            set { }
        }

        public IMetaFrameSpeedScreen SpeedScreen { get { return Part<MetaFrameSpeedScreenClass>(); } }
        public IMetaFramePolicies get_Policies(MetaFrameObjectType type) { return MFList<IMetaFramePolicy5>.Of<MetaFramePoliciesClass>(All<MetaFramePolicyClass>(null)); }
    }

    public partial class MetaFrameServerClass
    {
        /// <summary>
        /// The object reads the named server's record; a server not in the farm whose file is written, or this machine with or
        /// without its file, joins it now.
        /// </summary>
        public void Initialize(MetaFrameObjectType type, string serverName)
        {
            ServerName = serverName;
            var record = All<MetaFrameServerClass>(s => s.ServerName.Equals(serverName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            if (record == null && (FarmStore.ServerFile(serverName) != null || serverName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)))
                record = (MetaFrameServerClass)FarmStore.JoinServer(serverName, null);
            if (record != null)
                LoadFrom(record);
        }

        public void LoadData(int level)
        {
            string name = ServerName;
            LoadFrom(Find<MetaFrameServerClass>(s => s.ServerName.Equals(name, StringComparison.OrdinalIgnoreCase), "Server " + name));
        }

        public IMetaFrameID ServerID { get { return NewId(); } }
        public object WinServerObject { get { return Part<MetaFrameWinServerClass>(); } }
        public IMetaFrameWinServer4 WinServerObject4 { get { return Part<MetaFrameWinServerClass>(); } }
        public IMetaFrameWinServer5 WinServerObject5 { get { return Part<MetaFrameWinServerClass>(); } }
        public IMetaFrameWinServer6 WinServerObject6 { get { return Part<MetaFrameWinServerClass>(); } }
        public object ServerResMgmt { get { return Part<MetaFrameServerResMgmtClass>(); } }

        public object AttachedLE
        {
            get { return All<MetaFrameLoadEvaluatorClass>(le => le.List<long>("Servers").Contains(Id)).FirstOrDefault(); }
        }

        public IMetaFrameApplications Applications
        {
            get { return MFList<IMetaFrameApplication6>.Of<MetaFrameApplicationsClass>(All<MetaFrameApplicationClass>(a => a.List<long>("ServerIds").Contains(Id))); }
        }

        public IMetaFrameProcesses Processes
        {
            get { return MFList<IMetaFrameProcess3>.Of<MetaFrameProcessesClass>(FarmStore.Processes(ServerName)); }
        }

        public IMetaFrameSessions Sessions
        {
            get { string name = ServerName; return MFList<IMetaFrameSession6>.Of<MetaFrameSessionsClass>(All<MetaFrameSessionClass>(s => s.ServerName == name)); }
        }

        public IMetaFrameVIPRanges VIPRanges
        {
            get { return MFList<IMetaFrameVIPRange>.Of<MetaFrameVIPRangesClass>(All<MetaFrameVIPRangeClass>(r => r.List<long>("Servers").Contains(Id))); }
        }

        /// <summary>The icon file's bytes (the farm's servers share this machine's files); a web address is no file and has none.</summary>
        public byte[] get_FileIconData(string path)
        {
            Uri address;
            if (Uri.TryCreate(path, UriKind.Absolute, out address) && !address.IsFile)
                return new byte[0];
            if (!File.Exists(path))
                throw FarmStore.NotFound("File " + path);
            return File.ReadAllBytes(path);
        }
    }

    public partial class MetaFrameWinServerClass
    {
        public IMetaFrameProducts MetaFrameProducts { get { return MFList<IMetaFrameProduct>.Of<MetaFrameProductsClass>(List<MetaFrameProductClass>("Products")); } }

        /// <summary>The server takes the farm's file types.</summary>
        public void UpdateFileTypesInfo()
        {
            Data["FileTypes"] = All<MetaFrameFileTypeClass>(null).Select(t => t.Name2).ToArray();
        }
    }

    public partial class MetaFrameApplicationClass
    {
        public void Initialize2(string distinguishedName)
        {
            LoadFrom(Find<MetaFrameApplicationClass>(a => a.DistinguishedName.Equals(distinguishedName, StringComparison.OrdinalIgnoreCase), "Application " + distinguishedName));
        }

        public void InitByBrowserName(string browserName)
        {
            LoadFrom(Find<MetaFrameApplicationClass>(a => a.BrowserName.Equals(browserName, StringComparison.OrdinalIgnoreCase), "Application " + browserName));
        }

        public void InitByAppID(MetaFrameID id)
        {
            long uid = id.ID64;
            LoadFrom(Find<MetaFrameApplicationClass>(a => a.Id == uid, "Application " + uid));
        }

        public void LoadData(int level) { Reload("Application " + AppName); }

        /// <summary>
        /// Saves the application under its folder. The browser name must be unique in the farm (else 0x820D0002, the farm's
        /// error for a name that is taken); without one, the application gets its name, or its name and the first number
        /// that makes it one no other application holds.
        /// </summary>
        public void SaveData2()
        {
            if (string.IsNullOrEmpty(AppName))
                throw new COMException("The application has no name", FarmStore.E_FAIL);
            long id = Id;
            Func<string, bool> taken = name => All<MetaFrameApplicationClass>(a => a.Id != id && a.BrowserName.Equals(name, StringComparison.OrdinalIgnoreCase)).Count > 0;
            if (string.IsNullOrEmpty(BrowserName2))
            {
                BrowserName2 = AppName;
                for (int n = 1; taken(BrowserName2); n++)
                    BrowserName2 = AppName + " " + n;
            }
            BrowserName = BrowserName2;
            string browserName = BrowserName;
            if (taken(browserName))
                throw new COMException("An application named " + browserName + " already exists", unchecked((int)0x820D0002));
            DistinguishedName = ParentFolderDN + "/" + AppName;
            Save();
        }

        public void SaveAs(string name, int flags)
        {
            var copy = new MetaFrameApplicationClass();
            copy.Data = new Dictionary<string, object>(Data);
            copy.Id = 0;
            copy.AppName = name;
            copy.BrowserName2 = name;
            copy.SaveData2();
        }

        public void Delete() { Remove(); }

        /// <summary>The protocols that AddAppEx gave the application.</summary>
        public object Protocols { get { return Get<object>(); } }

        public IMetaFrameID AppID { get { return NewId(); } }
        public IMetaFrameWinApp WinAppObject { get { return Part<MetaFrameWinAppClass>(); } }
        public IMetaFrameWinApp2 WinAppObject2 { get { return Part<MetaFrameWinAppClass>(); } }
        public IMetaFrameWinApp3 WinAppObject3 { get { return Part<MetaFrameWinAppClass>(); } }
        public IMetaFrameWinApp6 WinAppObject6 { get { return Part<MetaFrameWinAppClass>(); } }
        public IMetaFrameStreamedApp StreamedAppObject { get { return Part<MetaFrameStreamedAppClass>(); } }
        public IMetaFrameContent ContentObject { get { return Part<MetaFrameContentClass>(); } }
        public IMetaFrameContent4 ContentObject4 { get { return Part<MetaFrameContentClass>(); } }

        private IEnumerable<MetaFrameMyAccountClass> Accounts { get { return List<MetaFrameMyAccountClass>("Accounts"); } }
        private static bool IsGroup(MetaFrameAccountType type) { return type.ToString().IndexOf("Group", StringComparison.OrdinalIgnoreCase) >= 0; }

        public IMetaFrameUsers Users
        {
            get
            {
                var users = Accounts.Where(a => !IsGroup(a.AccountType)).Select(a => (IMetaFrameUser6)new MetaFrameUserClass { UserName = a.AccountName, AAName = a.AAName, AAType = a.AAType, AccountType = a.AccountType });
                return MFList<IMetaFrameUser6>.Of<MetaFrameUsersClass>(users);
            }
        }

        public IMetaFrameGroups Groups
        {
            get
            {
                var groups = Accounts.Where(a => IsGroup(a.AccountType)).Select(a => (IMetaFrameGroup6)new MetaFrameGroupClass { GroupName = a.AccountName, AAName = a.AAName });
                return MFList<IMetaFrameGroup6>.Of<MetaFrameGroupsClass>(groups);
            }
        }

        public IMetaFrameAppSrvBindings ServerBindings
        {
            get
            {
                var bindings = new MetaFrameAppSrvBindingsClass();
                foreach (long serverId in List<long>("ServerIds"))
                {
                    var binding = new MetaFrameAppSrvBindingClass();
                    binding.InitializeByID64(serverId, Id);
                    bindings.Add(binding);
                }
                return bindings;
            }
        }

        public object IMJobs { get { long id = Id; return MFList<IMetaFrameIMJob>.Of<MetaFrameIMJobsClass>(All<MetaFrameIMJobClass>(j => j.WinAppID == id)); } }

        public object[] get_Accounts(object filter) { return Accounts.Cast<object>().ToArray(); }

        /// <summary>Adds account objects, or accounts by their ids ("0x{IMA account type}/{authority}\{name}", as the farm's user search returns them).</summary>
        public void AddAccounts(object accounts)
        {
            var list = List<MetaFrameMyAccountClass>("Accounts");
            lock (Data)
            foreach (object item in (IEnumerable)accounts)
            {
                var account = item as IMetaFrameMyAccount2 ?? AccountOf((string)item);
                if (!list.Any(a => Same(a, account)))
                    list.Add(new MetaFrameMyAccountClass { AAType = account.AAType, AAName = account.AAName, AccountType = account.AccountType, AccountName = account.AccountName, UserID = account.UserID });
            }
        }

        /// <summary>The account an id names: its type's user (1), group (2) and local (4) bits, an NT authority and the name.</summary>
        private static MetaFrameMyAccountClass AccountOf(string id)
        {
            int slash = id.IndexOf('/'), backslash = id.IndexOf('\\', slash + 1);
            int type;
            if (!id.StartsWith("0x", StringComparison.OrdinalIgnoreCase) || slash < 0 || backslash < 0
                || !int.TryParse(id.Substring(2, slash - 2), System.Globalization.NumberStyles.HexNumber, null, out type))
                throw new COMException("Not an account id: " + id, FarmStore.E_FAIL);
            bool local = (type & 4) != 0;
            return new MetaFrameMyAccountClass
            {
                AAType = MFAccountAuthorityType.MFCOM_NTAA, AAName = id.Substring(slash + 1, backslash - slash - 1), AccountName = id.Substring(backslash + 1), UserID = id,
                AccountType = (type & 2) != 0 ? (local ? MetaFrameAccountType.metaFrameTypeLocalGroup : MetaFrameAccountType.metaFrameTypeGlobalGroup)
                    : local ? MetaFrameAccountType.metaFrameTypeLocalUser : MetaFrameAccountType.metaFrameTypeGlobalUser,
            };
        }

        public void RemoveAccounts(object accounts)
        {
            var list = List<MetaFrameMyAccountClass>("Accounts");
            lock (Data)
            foreach (IMetaFrameMyAccount2 account in (IEnumerable)accounts)
                list.RemoveAll(a => Same(a, account));
        }

        private static bool Same(IMetaFrameMyAccount2 a, IMetaFrameMyAccount2 b)
        {
            return a.AAName.Equals(b.AAName, StringComparison.OrdinalIgnoreCase) && a.AccountName.Equals(b.AccountName, StringComparison.OrdinalIgnoreCase);
        }

        public void AddServer(object binding)
        {
            var serverBinding = (MetaFrameAppSrvBindingClass)binding;
            long serverId = serverBinding.ServerID64;
            if (serverId == 0)
            {
                string name = serverBinding.ServerName;
                serverId = Find<MetaFrameServerClass>(s => s.ServerName.Equals(name, StringComparison.OrdinalIgnoreCase), "Server " + name).Id;
            }
            var ids = List<long>("ServerIds");
            lock (Data)
            {
                if (!ids.Contains(serverId))
                    ids.Add(serverId);
                Data["CommandLine:" + serverId] = serverBinding.InitialCommandLine;
                Data["WorkDir:" + serverId] = serverBinding.WorkingDirectory;
            }
        }

        /// <summary>Attaches the load evaluator for this application on the named servers; id 0 detaches the one attached.</summary>
        public void AttachLEByID64(long evaluatorId, ref object servers)
        {
            if (evaluatorId != 0)
                Find<MetaFrameLoadEvaluatorClass>(le => le.Id == evaluatorId, "Load evaluator " + evaluatorId);
            foreach (string name in Names(servers))
            {
                long serverId = Find<MetaFrameServerClass>(s => s.ServerName.Equals(name, StringComparison.OrdinalIgnoreCase), "Server " + name).Id;
                if (evaluatorId != 0)
                    Data["LE:" + serverId] = evaluatorId;
                else
                    Data.Remove("LE:" + serverId);
            }
            Save();
        }
    }

    public partial class MetaFrameWinAppClass
    {
        /// <summary>
        /// This LoadData does nothing, unlike the library's, which reads the application's Windows
        /// data from the farm. The part shares its application's data (see Part), so it keeps
        /// whatever that application object last read or was given.
        /// </summary>
        public void LoadData() { }
    }

    public partial class MetaFrameContentClass
    {
        /// <summary>
        /// This LoadData does nothing, unlike the library's, which reads the content data from the
        /// farm. The part shows the data its application object already holds.
        /// </summary>
        public void LoadData() { }
    }

    public partial class MetaFrameAppSrvBindingClass
    {
        public void InitializeByID64(long serverId, long appId)
        {
            var server = Find<MetaFrameServerClass>(s => s.Id == serverId, "Server " + serverId);
            var app = Find<MetaFrameApplicationClass>(a => a.Id == appId, "Application " + appId);
            ServerID64 = serverId;
            AppID64 = appId;
            ServerName = server.ServerName;
            object value;
            InitialCommandLine = app.Data.TryGetValue("CommandLine:" + serverId, out value) ? (string)value : app.WinAppObject6.DefaultInitProg;
            WorkingDirectory = app.Data.TryGetValue("WorkDir:" + serverId, out value) ? (string)value : app.WinAppObject6.DefaultWorkDir;
            Data["LE"] = app.Data.TryGetValue("LE:" + serverId, out value) ? value : null;
        }

        public object ServerID { get { return new MetaFrameIDClass { ID64 = ServerID64 }; } }

        /// <summary>The evaluator attached for this application on the server, else the server's own.</summary>
        public IMetaFrameLoadEvaluator AttachedLE
        {
            get
            {
                object le;
                if (Data.TryGetValue("LE", out le) && le != null)
                {
                    long leId = (long)le;
                    return All<MetaFrameLoadEvaluatorClass>(e => e.Id == leId).FirstOrDefault();
                }
                long serverId = ServerID64;
                return All<MetaFrameLoadEvaluatorClass>(e => e.List<long>("Servers").Contains(serverId)).FirstOrDefault();
            }
        }
    }

    public partial class MetaFrameAIEClass
    {
        public void SaveData() { Save(); }
    }

    public partial class MetaFrameFolderClass
    {
        private static string Parent(string dn) { int i = dn.LastIndexOf('/'); return i < 0 ? "" : dn.Substring(0, i); }

        public void Initialize(MetaFrameObjectType type, string distinguishedName)
        {
            var folder = All<MetaFrameFolderClass>(f => f.FolderDN.Equals(distinguishedName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            if (folder != null)
                LoadFrom(folder);
            else if (distinguishedName.IndexOf('/') < 0)
            {
                // a root folder is there from the start
                FolderDN = distinguishedName;
                FolderName = distinguishedName;
                FolderType = type;
                Save();
            }
            else
                throw FarmStore.NotFound("Folder " + distinguishedName);
        }

        public void InitByFolderID(MetaFrameID id)
        {
            long uid = id.ID64;
            LoadFrom(Find<MetaFrameFolderClass>(f => f.Id == uid, "Folder " + uid));
        }

        public void CreateSubFolder(string name)
        {
            string dn = FolderDN + "/" + name;
            if (All<MetaFrameFolderClass>(f => f.FolderDN.Equals(dn, StringComparison.OrdinalIgnoreCase)).Count > 0)
                throw new COMException("Folder " + dn + " already exists", FarmStore.E_FAIL);
            new MetaFrameFolderClass { FolderDN = dn, FolderName = name, FolderType = FolderType }.Save();
        }

        /// <summary>Deletes the folder with its subfolders.</summary>
        public void Delete()
        {
            string dn = FolderDN;
            foreach (var folder in All<MetaFrameFolderClass>(f => f.FolderDN.Equals(dn, StringComparison.OrdinalIgnoreCase) || f.FolderDN.StartsWith(dn + "/", StringComparison.OrdinalIgnoreCase)))
                folder.Remove();
        }

        public IMetaFrameFolders SubFolders
        {
            get { string dn = FolderDN; return MFList<IMetaFrameFolder6>.Of<MetaFrameFoldersClass>(All<MetaFrameFolderClass>(f => Parent(f.FolderDN).Equals(dn, StringComparison.OrdinalIgnoreCase))); }
        }

        public IMetaFrameAppFolder AppFolder { get { return Part<MetaFrameAppFolderClass>(); } }
        public IMetaFrameSrvFolder SrvFolder { get { return Part<MetaFrameSrvFolderClass>(); } }
        public IMetaFrameAccountFolder5 AccountFolder5 { get { return Part<MetaFrameAccountFolderClass>(); } }

        public IMetaFrameAdministrators Admins
        {
            get { string dn = FolderDN; return MFList<IMetaFrameAdministrator4>.Of<MetaFrameAdministratorsClass>(All<MetaFrameAdministratorClass>(a => a.FolderPrivileges.ContainsKey(dn))); }
        }

        /// <summary>The privileges of the user running this process on this folder.</summary>
        public IMetaFramePrivileges4 Privileges
        {
            get
            {
                var admin = MetaFrameWinFarmClass.CurrentAdmin();
                return admin == null ? new MetaFramePrivilegesClass() : get_Privs4ByObject(admin);
            }
        }

        public IMetaFramePrivileges4 get_Privs4ByObject(object admin)
        {
            MetaFramePrivilegesClass privileges;
            return ((MetaFrameAdministratorClass)admin).FolderPrivileges.TryGetValue(FolderDN, out privileges) ? privileges : new MetaFramePrivilegesClass();
        }

        public void AddAdminByID64(long adminId, object privileges)
        {
            var admin = Find<MetaFrameAdministratorClass>(a => a.Id == adminId, "Administrator " + adminId);
            admin.set_PrivsByObject(this, (IMetaFramePrivileges4)privileges);
            admin.Save();
        }
    }

    public partial class MetaFrameAppFolderClass
    {
        public IMetaFrameApplications Applications
        {
            get { string dn = (string)Data["FolderDN"]; return MFList<IMetaFrameApplication6>.Of<MetaFrameApplicationsClass>(All<MetaFrameApplicationClass>(a => a.ParentFolderDN.Equals(dn, StringComparison.OrdinalIgnoreCase))); }
        }
    }

    public partial class MetaFrameSrvFolderClass
    {
        private List<MetaFrameServerClass> InFolder()
        {
            string dn = (string)Data["FolderDN"];
            return All<MetaFrameServerClass>(s => s.ParentFolderDN.Equals(dn, StringComparison.OrdinalIgnoreCase));
        }

        public IMetaFrameServers Servers { get { return MFList<IMetaFrameServer6>.Of<MetaFrameServersClass>(InFolder()); } }

        public IMetaFrameMyServers2 MyServers
        {
            get
            {
                return MFList<IMetaFrameMyServer2>.Of<MetaFrameMyServers2Class>(InFolder().Select(s => (IMetaFrameMyServer2)new MetaFrameMyServerClass
                {
                    EnableLogon = Convert.ToInt32(s.Data.ContainsKey("Online") ? s.Data["Online"] : 0),
                    SessionCount = s.Sessions.Count,
                    MFVerMajor = s.WinServerObject6.MFWinVerMajor,
                    MFVerMinor = s.WinServerObject6.MFWinVerMinor,
                }));
            }
        }

        public IMetaFrameSessions Sessions { get { return MFList<IMetaFrameSession6>.Of<MetaFrameSessionsClass>(InFolder().SelectMany(s => All<MetaFrameSessionClass>(x => x.ServerName == s.ServerName))); } }
    }

    public partial class MetaFrameSessionClass
    {
        public void Initialize(MetaFrameObjectType type, string serverName, string sessionName, int sessionId)
        {
            LoadFrom(Find<MetaFrameSessionClass>(s => s.ServerName.Equals(serverName, StringComparison.OrdinalIgnoreCase) && s.SessionID == sessionId, "Session " + sessionId + " on " + serverName));
        }

        public object[] LogonTime
        {
            get
            {
                object time;
                return Data.TryGetValue("LogonTime", out time) ? new object[] { MetaFrameTimeClass.From((DateTime)time) } : new object[0];
            }
        }

        public IMetaFrameProcesses Processes
        {
            get { int id = SessionID; return MFList<IMetaFrameProcess3>.Of<MetaFrameProcessesClass>(FarmStore.Processes(ServerName).Where(p => p.SessionID == id)); }
        }
    }

    public partial class MetaFrameProcessClass
    {
        public void Initialize(MetaFrameObjectType type, string serverName, int processId, int extendedInfo)
        {
            var process = FarmStore.Processes(serverName).FirstOrDefault(p => p.ProcessID == processId);
            if (process == null)
                throw FarmStore.NotFound("Process " + processId + " on " + serverName);
            LoadFrom(process);
        }

        /// <summary>A process of this machine is killed; one that a session's user started ends with its record.</summary>
        public void Terminate()
        {
            if (Data.ContainsKey("Running"))
                using (var process = System.Diagnostics.Process.GetProcessById(ProcessID))
                    process.Kill();
            else
                Remove();
        }

        /// <summary>A process id that no process of the server has.</summary>
        internal static int FreeId(string serverName)
        {
            var taken = new HashSet<int>(FarmStore.Processes(serverName).Select(p => p.ProcessID));
            int id = 4;
            while (taken.Contains(id))
                id += 4;
            return id;
        }

        /// <summary>
        /// The record of a process running on this machine (null once it has exited): its sizes in kilobytes, its
        /// owner, state and page faults from /proc where the system has one.
        /// </summary>
        internal static MetaFrameProcessClass Running(string serverName, System.Diagnostics.Process process)
        {
            using (process)
                try
                {
                    var record = new MetaFrameProcessClass { ServerName = serverName, ProcessName = process.ProcessName, ProcessID = process.Id, SessionID = process.SessionId, ProcessState = MetaFrameProcessState.MFProcessStateRunning };
                    record.Data["Running"] = true;
                    var win = record.Part<MetaFrameWinProcessClass>();
                    win.BasePriority = process.BasePriority;
                    win.CurrentPagedPoolQuota = (int)(process.PagedSystemMemorySize64 / 1024);
                    win.CurrentVirtualSize = (int)(process.VirtualMemorySize64 / 1024);
                    win.CurrentWorkingSetSize = (int)(process.WorkingSet64 / 1024);
                    win.PageFileUsage = (int)(process.PagedMemorySize64 / 1024);
                    win.PeakNonPagedPoolQuota = (int)(process.NonpagedSystemMemorySize64 / 1024);
                    win.PeakPagedPoolQuota = (int)(process.PeakPagedMemorySize64 / 1024);
                    win.PeakVirtualSize = (int)(process.PeakVirtualMemorySize64 / 1024);
                    win.PeakWorkingSetSize = (int)(process.PeakWorkingSet64 / 1024);
                    win.PrivatePageCount = (int)(process.PrivateMemorySize64 / 1024);
                    win.CreationTime = MetaFrameTimeClass.From(process.StartTime);
                    win.KernelTime = new MetaFrameTimeClass { HighPart = (int)(process.PrivilegedProcessorTime.Ticks >> 32), LowPart = (int)process.PrivilegedProcessorTime.Ticks };
                    win.UserTime = new MetaFrameTimeClass { HighPart = (int)(process.UserProcessorTime.Ticks >> 32), LowPart = (int)process.UserProcessorTime.Ticks };
                    string proc = "/proc/" + process.Id;
                    if (File.Exists(proc + "/stat"))
                    {
                        // after the name in brackets: state, ppid, pgrp, session, tty, tpgid, flags, minflt, cminflt, majflt
                        string[] stat = File.ReadAllText(proc + "/stat").Split(')').Last().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        record.ProcessState = stat[0] == "R" ? MetaFrameProcessState.MFProcessStateRunning : stat[0] == "Z" || stat[0] == "X" ? MetaFrameProcessState.MFProcessStateTerminated : MetaFrameProcessState.MFProcessStateWaiting;
                        win.PageFaultCount = (int)(long.Parse(stat[7]) + long.Parse(stat[9]));
                        string uid = File.ReadLines(proc + "/status").First(l => l.StartsWith("Uid:")).Split('\t')[1];
                        var user = File.ReadLines("/etc/passwd").Select(l => l.Split(':')).FirstOrDefault(f => f.Length > 2 && f[2] == uid);
                        record.UserName = user == null ? uid : user[0];
                    }
                    return record;
                }
                catch (Exception e) when (e is InvalidOperationException || e is IOException || e is System.ComponentModel.Win32Exception)
                {
                    return null;
                }
        }
        public IMetaFrameWinProcess3 WinProcessObject3 { get { return Part<MetaFrameWinProcessClass>(); } }
    }

    public partial class MetaFrameFileTypeClass
    {
        public IMetaFrameApplications Applications
        {
            get
            {
                string name = Name2;
                return MFList<IMetaFrameApplication6>.Of<MetaFrameApplicationsClass>(All<MetaFrameApplicationClass>(a => a.FileTypes2.OfType<IMetaFrameFileType3>().Any(t => t.Name2 == name)));
            }
        }
    }

    public partial class MetaFrameAdministratorClass
    {
        internal Dictionary<string, MetaFramePrivilegesClass> FolderPrivileges
        {
            get
            {
                object v;
                if (!Data.TryGetValue("FolderPrivileges", out v))
                    Data["FolderPrivileges"] = v = new Dictionary<string, MetaFramePrivilegesClass>(StringComparer.OrdinalIgnoreCase);
                return (Dictionary<string, MetaFramePrivilegesClass>)v;
            }
        }

        /// <summary>An account that is no administrator of the farm is an invalid argument (E_INVALIDARG), as its callers expect.</summary>
        public void Initialize(MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType accountType, string accountName)
        {
            var admin = All<MetaFrameAdministratorClass>(a => a.AAName.Equals(aaName, StringComparison.OrdinalIgnoreCase) && a.AccountName.Equals(accountName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            if (admin == null)
                throw new ArgumentException("Administrator " + aaName + "\\" + accountName + " not found in the farm", "accountName");
            LoadFrom(admin);
        }

        public void InitEx(ref object id)
        {
            long uid = IdOf(id);
            LoadFrom(Find<MetaFrameAdministratorClass>(a => a.Id == uid, "Administrator " + uid));
        }

        /// <summary>Saves the administrator; an account is an administrator once only.</summary>
        public void SaveData()
        {
            string aa = AAName, name = AccountName;
            long id = Id;
            if (All<MetaFrameAdministratorClass>(a => a.Id != id && a.AAName.Equals(aa, StringComparison.OrdinalIgnoreCase) && a.AccountName.Equals(name, StringComparison.OrdinalIgnoreCase)).Count > 0)
                throw new COMException(aa + "\\" + name + " is already an administrator", FarmStore.E_FAIL);
            if (string.IsNullOrEmpty(FriendlyName))
                FriendlyName = aa.Length > 0 ? aa + "\\" + name : name;
            Save();
        }

        public void Delete() { Remove(); }
        public IMetaFrameID AdminID { get { return NewId(); } }

        public IMetaFramePrivileges4 Privileges4
        {
            get
            {
                if (Privileges == null)
                    Privileges = new MetaFramePrivilegesClass();
                return Privileges;
            }
        }

        public IMetaFrameFolders2 Folders
        {
            get { var dns = FolderPrivileges.Keys.ToList(); return MFList<IMetaFrameFolder6>.Of<MetaFrameFoldersClass>(All<MetaFrameFolderClass>(f => dns.Contains(f.FolderDN, StringComparer.OrdinalIgnoreCase))); }
        }

        public IMetaFramePrivileges4 get_Privs4ByID64(long folderId)
        {
            var folder = Find<MetaFrameFolderClass>(f => f.Id == folderId, "Folder " + folderId);
            return folder.get_Privs4ByObject(this);
        }

        public void set_PrivsByObject(object folder, IMetaFramePrivileges4 privileges)
        {
            FolderPrivileges[((IMetaFrameFolder)folder).FolderDN] = (MetaFramePrivilegesClass)privileges;
        }
    }

    public partial class MetaFramePrivilegesClass
    {
        internal List<MetaFrameAdminPrivilege> Items { get { return List<MetaFrameAdminPrivilege>("Items"); } }
        public void Add(MetaFrameAdminPrivilege privilege) { if (!Items.Contains(privilege)) Items.Add(privilege); }
        public int Count { get { return Items.Count; } }
        public MetaFrameAdminPrivilege this[int index] { get { return Items[index]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public partial class MetaFrameMyAccountClass
    {
        /// <summary>The ids of the groups (accounts of group type of this authority) that the farm holds.</summary>
        public object get_GroupIDs(int deep)
        {
            object ids;
            return Data.TryGetValue("GroupIDs", out ids) ? ids : new object[0];
        }
    }

    public partial class MetaFrameCredentialClass
    {
        public void Initialize(string password, string userName, MetaFrameAccountType userType, string aaName, MFAccountAuthorityType aaType)
        {
            Password = password; UserName = userName; UserType = userType; AAName = aaName; AAType = aaType;
        }
    }

    public partial class MetaFrameUserClass
    {
        public void Initialize(MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType accountType, string userName)
        {
            AAType = aaType; AAName = aaName; AccountType = accountType; UserName = userName;
        }

        public void Initialize2(MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType accountType, string userName, object credential)
        {
            Initialize(aaType, aaName, accountType, userName);
            Data["Credential"] = credential;
        }

        public object Sessions
        {
            get
            {
                string aa = AAName, name = UserName;
                return MFList<IMetaFrameSession6>.Of<MetaFrameSessionsClass>(All<MetaFrameSessionClass>(s => s.UserName.Equals(name, StringComparison.OrdinalIgnoreCase) && (aa.Length == 0 || s.AAName.Equals(aa, StringComparison.OrdinalIgnoreCase))));
            }
        }

        /// <summary>The applications published to this user.</summary>
        public IMetaFrameApplications Applications
        {
            get
            {
                string aa = AAName, name = UserName;
                return MFList<IMetaFrameApplication6>.Of<MetaFrameApplicationsClass>(All<MetaFrameApplicationClass>(a => a.Users.Cast<IMetaFrameUser6>().Any(u => u.UserName.Equals(name, StringComparison.OrdinalIgnoreCase) && (aa.Length == 0 || u.AAName.Equals(aa, StringComparison.OrdinalIgnoreCase)))));
            }
        }
    }

    public partial class MetaFrameGroupClass
    {
        public IMetaFrameUsers Users { get { return MFList<IMetaFrameUser6>.Of<MetaFrameUsersClass>(List<IMetaFrameUser6>("Users")); } }
    }

    public partial class MetaFrameAccountAuthorityClass
    {
        public void Initialize(MFAccountAuthorityType aaType, string aaName) { AAType = aaType; AAName = aaName; }
    }

    public partial class MetaFrameLoadEvaluatorClass
    {
        /// <summary>Loads by id when one is set, otherwise by name.</summary>
        public void LoadData(int level)
        {
            long id = ID64;
            string name = LEName;
            LoadFrom(Find<MetaFrameLoadEvaluatorClass>(le => id != 0 ? le.Id == id : le.LEName.Equals(name, StringComparison.OrdinalIgnoreCase), "Load evaluator " + (id != 0 ? id.ToString() : name)));
        }

        public void SaveData()
        {
            Save();
            ID64 = Id;
            Save();
        }

        /// <summary>Attaches this evaluator to the servers named (by name or uid), detaching their former one.</summary>
        public void AttachToServerByVariant(int flags, ref object servers)
        {
            foreach (string name in Names(servers).Select(FarmStore.ServerName))
            {
                long serverId = Find<MetaFrameServerClass>(s => s.ServerName.Equals(name, StringComparison.OrdinalIgnoreCase), "Server " + name).Id;
                foreach (var other in All<MetaFrameLoadEvaluatorClass>(le => le.Id != Id && le.List<long>("Servers").Contains(serverId)))
                {
                    other.List<long>("Servers").Remove(serverId);
                    other.Save();
                }
                if (!List<long>("Servers").Contains(serverId))
                    List<long>("Servers").Add(serverId);
            }
            Save();
        }

        public IMetaFrameLMRules Rules { get { return MFList<IMetaFrameLMRule2>.Of<MetaFrameLMRulesClass>(List<IMetaFrameLMRule2>("Rules")); } }
    }

    public partial class MetaFrameIMConfigClass
    {
        /// <summary>
        /// This LoadData does nothing, unlike the library's, which reads the installation settings
        /// from the farm. Here the lists below read the store each time they are asked for.
        /// </summary>
        public void LoadData(int level) { }
        public object Applications { get { return MFList<IMetaFrameIMApp>.Of<MetaFrameIMAppsClass>(All<MetaFrameIMAppClass>(null)); } }
        public object Packages { get { return MFList<IMetaFrameIMPackage>.Of<MetaFrameIMPackagesClass>(All<MetaFrameIMPackageClass>(null)); } }
        /// <summary>
        /// The package groups are always empty here, whatever the farm holds. In the library, this
        /// property gives the farm's package groups.
        /// </summary>
        public object PackageGroups { get { return MFList<IMetaFrameIMPackage>.Of<MetaFrameIMPackagesClass>(new IMetaFrameIMPackage[0]); } }
        public object Jobs { get { return MFList<IMetaFrameIMJob>.Of<MetaFrameIMJobsClass>(All<MetaFrameIMJobClass>(null)); } }
    }

    public partial class MetaFrameIMAppClass
    {
        public void LoadData(int level)
        {
            long id = IdOf(AppID);
            LoadFrom(Find<MetaFrameIMAppClass>(a => IdOf(a.AppID) == id, "Installation application " + id));
        }

        public object Packages
        {
            get { long id = IdOf(AppID); return MFList<IMetaFrameIMPackage>.Of<MetaFrameIMPackagesClass>(All<MetaFrameIMPackageClass>(p => p.List<long>("AppIDs").Contains(id))); }
        }
    }

    public partial class MetaFrameIMPackageClass
    {
        public void LoadData(int level)
        {
            long id = IdOf(PackageID);
            LoadFrom(Find<MetaFrameIMPackageClass>(p => IdOf(p.PackageID) == id, "Package " + id));
        }
    }

    public partial class MetaFrameIMPackagesClass
    {
        /// <summary>
        /// This LoadData does nothing, unlike the library's, which reads the collection from the
        /// farm. GroupID and GroupName keep only what a caller set on this object.
        /// </summary>
        public void LoadData(int level) { }
        public object GroupID { get; set; }
        public string GroupName { get; set; }
    }

    public partial class MetaFrameIMJobClass
    {
        public void LoadData() { Reload("Job " + name); }

        public void SaveData()
        {
            if (Package == null)
                throw new COMException("The job has no package", FarmStore.E_FAIL);
            Save();
        }

        /// <summary>Set with the servers' ids; read as the job's binding on each server.</summary>
        public object Servers
        {
            get
            {
                // Every server's binding reports MF_IM_IDENTIFIED here, whatever has happened to
                // the job. In the library, each binding reports the job's real status on that
                // server.
                return MFList<IMetaFramePkgSrvBinding>.Of<MetaFramePkgSrvBindingsClass>(Names(Data.ContainsKey("Servers") ? Data["Servers"] : null)
                    .Select(s => (IMetaFramePkgSrvBinding)new MetaFramePkgSrvBindingClass { Server = Convert.ToUInt64(s), JobStatus = MetaFrameIMServerJobStatus.MF_IM_IDENTIFIED }));
            }
            set { Data["Servers"] = value; }
        }
    }

    public partial class MetaFrameZoneClass
    {
        /// <summary>The zone's data collector is its first server to have joined.</summary>
        public void Initialize(string zoneName)
        {
            ZoneName = zoneName;
            var first = All<MetaFrameServerClass>(s => s.ZoneName.Equals(zoneName, StringComparison.OrdinalIgnoreCase)).OrderBy(s => s.Id).FirstOrDefault();
            DataCollector = first == null ? "" : first.ServerName;
        }

        public IMetaFrameServers Servers
        {
            get { string zone = ZoneName; return MFList<IMetaFrameServer6>.Of<MetaFrameServersClass>(All<MetaFrameServerClass>(s => s.ZoneName.Equals(zone, StringComparison.OrdinalIgnoreCase))); }
        }

        public IMetaFrameServers OnlineServers
        {
            get { return MFList<IMetaFrameServer6>.Of<MetaFrameServersClass>(Servers.Cast<MetaFrameServerClass>().Where(s => Convert.ToInt32(s.Data.ContainsKey("Online") ? s.Data["Online"] : 0) != 0)); }
        }
    }

    public partial class MetaFrameVIPRangeClass
    {
        public void LoadData(int level)
        {
            long id = VIPRangeID == null ? Id : VIPRangeID.ID64;
            LoadFrom(Find<MetaFrameVIPRangeClass>(r => r.Id == id, "Virtual IP range " + id));
        }

        public void SaveData()
        {
            Save();
            VIPRangeID = NewId();
            Save();
        }

        /// <summary>Removes the range from the farm.</summary>
        public void Delete() { Remove(); }

        /// <summary>The farm's id of the server, passed as a server object or as its name.</summary>
        private long ServerId(object server)
        {
            var named = server as MetaFrameServerClass;
            string name = named != null ? named.ServerName : Names(server).FirstOrDefault() ?? "";
            return Find<MetaFrameServerClass>(s => s.ServerName.Equals(name, StringComparison.OrdinalIgnoreCase), "Server " + name).Id;
        }

        public IMetaFrameServers Servers
        {
            get { var ids = List<long>("Servers"); return MFList<IMetaFrameServer6>.Of<MetaFrameServersClass>(All<MetaFrameServerClass>(s => ids.Contains(s.Id))); }
        }

        public void AddServerByVariant(ref object server, uint addressCount)
        {
            long id = ServerId(server);
            if (!List<long>("Servers").Contains(id))
                List<long>("Servers").Add(id);
            Data["Count:" + id] = addressCount;
        }

        public void RemoveServerByVariant(ref object server)
        {
            long id = ServerId(server);
            List<long>("Servers").Remove(id);
            Data.Remove("Count:" + id);
        }

        public uint get_AddressCount(ref object server)
        {
            object count;
            return Data.TryGetValue("Count:" + ServerId(server), out count) ? (uint)count : 0;
        }

        public void set_AddressCount(ref object server, uint addressCount) { Data["Count:" + ServerId(server)] = addressCount; }
    }

    public partial class MetaFrameSpeedScreenClass
    {
        /// <summary>
        /// This LoadData does nothing, unlike the library's, which reads the farm's SpeedScreen
        /// settings. The part shares the farm object's data, so it shows what that object last
        /// loaded or was given.
        /// </summary>
        public void LoadData(int level) { }
    }

    public partial class MetaFrameConfigLoggingClass
    {
        public void LoadData(int level)
        {
            var log = All<MetaFrameConfigLoggingClass>(null).FirstOrDefault();
            if (log != null)
                LoadFrom(log);
        }

        /// <summary>Clears the log's entries with the given credentials.</summary>
        public void ClearLog(object credential)
        {
            if (credential == null)
            {
                LastErrorMessage = "No credentials for the configuration log's database";
                throw new COMException(LastErrorMessage, FarmStore.E_FAIL);
            }
            List<object>("Entries").Clear();
            LastErrorMessage = "";
            Save();
        }
    }

    /// <summary>A file on a farm server; the servers share this machine's file system.</summary>
    public partial class MetaFrameFileClass
    {
        public void Initialize(MetaFrameObjectType type, string serverName, string path)
        {
            Data["Server"] = serverName;
            Data["Path"] = path;
        }

        public void LoadData(int level)
        {
            string path = (string)Data["Path"];
            if (!File.Exists(path) && !Directory.Exists(path))
                throw FarmStore.NotFound("File " + path);
        }

        public IMetaFrameFiles Files
        {
            get
            {
                string path = (string)Data["Path"];
                var entries = Directory.Exists(path) ? Directory.GetFileSystemEntries(path) : new string[0];
                return MFList<IMetaFrameFile>.Of<MetaFrameFilesClass>(entries.Select(e => { var f = new MetaFrameFileClass(); f.Initialize(MetaFrameObjectType.mfObjServer, (string)Data["Server"], e); return (IMetaFrameFile)f; }));
            }
        }

        public IMetaFrameIcons FileIcons
        {
            get
            {
                string path = (string)Data["Path"];
                var icons = path.EndsWith(".ico", StringComparison.OrdinalIgnoreCase) && File.Exists(path) ? new[] { (IMetaFrameIcon)new MetaFrameIconClass { IconStream = File.ReadAllBytes(path) } } : new IMetaFrameIcon[0];
                return MFList<IMetaFrameIcon>.Of<MetaFrameIconsClass>(icons);
            }
        }
    }

    public partial class MetaFrameTimeClass
    {
        internal static MetaFrameTimeClass From(DateTime t)
        {
            var time = new MetaFrameTimeClass();
            time.Initialize(0, t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
            time.MilliSecond = t.Millisecond;
            return time;
        }

        public void Initialize(int interval, int year, int month, int day, int hour, int minute, int second)
        {
            Year = year; Month = month; Day = day; Hour = hour; Minute = minute; Second = second;
            long ticks = new DateTime(year, month, day, hour, minute, second).ToFileTime();
            HighPart = (int)(ticks >> 32);
            LowPart = (int)ticks;
        }
    }
}

namespace MetaFrameCOM
{
    public partial class MetaFrameMultiStringClass
    {
        internal List<object> Items { get { return List<object>("Items"); } }
        public int Count { get { return Items.Count; } }
        public string get_Item(int index) { return Items[index] as string ?? ((IMetaFrameMultiString2)Items[index]).get_Item(0); }
        [IndexerName("Strings")]
        public string this[int index] { get { return get_Item(index); } }
        public IMetaFrameMultiString2 get_ItemEx(int index) { return Items[index] as IMetaFrameMultiString2; }
    }

    public partial class MetaFramePolicyClass
    {
        public void LoadData(int level) { Reload("Policy " + name); }
        public void LoadFilterData(int level) { Reload("Policy " + name); }
    }
}
