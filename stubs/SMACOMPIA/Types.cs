// Stand-in for the resource manager's SMA COM interop library (monitoring profiles, profile folders,
// metrics, collection schedules, server alert states), which commands farm servers and is not to be
// had here. Profiles and folders live in memory (SmaFarm): what one call sets, the next reads.
using System;
using System.Collections.Generic;

namespace SMACOMPIA
{
    public struct COMMetricID { public string objectName; public string counterName; public string instanceName; public short allInstances; }
    public struct Threshold { public double limit; public ulong delay; }
    public struct COMMetricConfiguration { public COMMetricID metricID; public Threshold red; public Threshold yellow; public string scriptPath; public uint flags; }
    public struct CollectionSchedule { public uint mon, tue, wed, thu, fri, sat, sun; }
    public struct COMFolderData { public ulong uid; public string name; public string path; public ulong[] folders; public ulong[] profiles; }
    public struct COMProfileData { public ulong uid; public string name; }
    public struct IgnoredProcessInfo
    {
        public int ignoreSystemProcesses; public int ignoreDefaultProcesses;
        public string[] defaultIgnoredProcessNames; public string[] additionalIgnoredProcessNames;
    }

    /// <summary>The farm's monitoring configuration, in memory.</summary>
    public static class SmaFarm
    {
        /// <summary>HRESULT_FROM_WIN32(ERROR_NOT_FOUND): the result for a uid that names nothing.</summary>
        public const int NotFound = unchecked((int)0x80070490);
        public const ulong RootFolderUid = 1;
        public const ulong DefaultProfileUid = 2;
        public const ulong FactoryProfileUid = 3;
        /// <summary>The server defaults: the profile of every server that no other profile is assigned to; in no folder.</summary>
        public const ulong ServerDefaultProfileUid = 4;
        internal static readonly object Lock = new object();
        internal static ulong NextUid = 100;

        public class Folder { public ulong Uid; public ulong Parent; public string Name; }
        public class Profile
        {
            public ulong Uid; public ulong Folder; public string Name;
            public List<COMMetricConfiguration> Metrics = new List<COMMetricConfiguration>();
            public CollectionSchedule Schedule;
            public IgnoredProcessInfo Ignored = new IgnoredProcessInfo { defaultIgnoredProcessNames = new string[0], additionalIgnoredProcessNames = new string[0] };
        }
        public class ServerState { public bool Blocked; public bool Snoozed; public ulong WakeUp; public ulong Profile; public bool Licensed = true; }

        public static readonly Dictionary<ulong, Folder> Folders = new Dictionary<ulong, Folder>();
        public static readonly Dictionary<ulong, Profile> Profiles = new Dictionary<ulong, Profile>();
        /// <summary>Per server uid: its assigned profile and licence state.</summary>
        public static readonly Dictionary<ulong, ServerState> Servers = new Dictionary<ulong, ServerState>();
        /// <summary>Per host id (the upper half of the server's uid): its alert state.</summary>
        public static readonly Dictionary<uint, ServerState> Hosts = new Dictionary<uint, ServerState>();

        static SmaFarm()
        {
            Folders[RootFolderUid] = new Folder { Uid = RootFolderUid, Name = "Monitoring Profiles" };
            Profiles[DefaultProfileUid] = new Profile { Uid = DefaultProfileUid, Folder = RootFolderUid, Name = "Default" };
            Profiles[FactoryProfileUid] = new Profile { Uid = FactoryProfileUid, Folder = RootFolderUid, Name = "Factory" };
            Profiles[ServerDefaultProfileUid] = new Profile { Uid = ServerDefaultProfileUid, Name = "Server defaults" };
        }

        public static ServerState Server(ulong id)
        {
            ServerState s;
            if (!Servers.TryGetValue(id, out s))
                Servers[id] = s = new ServerState { Profile = ServerDefaultProfileUid };
            return s;
        }

        public static ServerState Host(uint hostId)
        {
            ServerState s;
            if (!Hosts.TryGetValue(hostId, out s))
                Hosts[hostId] = s = new ServerState();
            return s;
        }

        internal static string PathOf(ulong folder)
        {
            Folder f;
            if (!Folders.TryGetValue(folder, out f)) return "";
            return f.Parent == 0 ? f.Name : PathOf(f.Parent) + "\\" + f.Name;
        }

        internal static COMFolderData Data(Folder f)
        {
            List<ulong> subs = new List<ulong>(), profiles = new List<ulong>();
            foreach (Folder sub in Folders.Values) if (sub.Parent == f.Uid) subs.Add(sub.Uid);
            foreach (Profile p in Profiles.Values) if (p.Folder == f.Uid) profiles.Add(p.Uid);
            return new COMFolderData { uid = f.Uid, name = f.Name, path = f.Parent == 0 ? "" : PathOf(f.Parent), folders = subs.ToArray(), profiles = profiles.ToArray() };
        }

        internal static bool SameMetric(COMMetricID a, COMMetricID b)
        {
            return string.Equals(a.objectName, b.objectName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.counterName, b.counterName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.instanceName ?? "", b.instanceName ?? "", StringComparison.OrdinalIgnoreCase);
        }
    }

    public interface IMPSalInterop
    {
        void GetRootFolder(out ulong uid);
        void GetDefaultServerProfile(ref ulong uid);
        void GetObrotroServerProfile(ref ulong uid);
        void FindFolders(string[] paths, ref ulong[] uids, ref int[] results);
        void GetFolders(ulong[] uids, ref COMFolderData[] data, ref int[] results);
        void GetAllFolders(out COMFolderData[] data);
        void GetFolderParents(ulong[] uids, ref ulong[] parentUids, ref int[] results);
        void CreateFolder(ulong parentUid, string name, ref ulong uid);
        void DeleteFolders(ulong[] uids, out int[] results);
        void MoveFolders(ulong[] uids, ulong parentUid, ref int[] results);
        void RenameFolder(ulong uid, string name);
        void FindProfiles(string[] names, ref ulong[] uids, ref int[] results);
        void GetProfiles(ulong[] uids, ref COMProfileData[] data, ref int[] results);
        void GetAllProfiles(out COMProfileData[] data);
        void GetProfileFolders(ulong[] uids, ref ulong[] parentUids, ref int[] results);
        void CreateProfile(ulong parentUid, string name, int template, ref ulong uid);
        void DeleteProfiles(ulong[] uids, out int[] results);
        void MoveProfiles(ulong[] uids, ulong parentUid, ref int[] results);
        void RenameProfile(ulong uid, string name);
        void GetRMMetrics(ulong profileUid, ref COMMetricConfiguration[] data);
        void AddRMMetrics(ulong profileUid, COMMetricConfiguration[] metrics, out int[] results);
        void UpdateRMMetrics(ulong profileUid, COMMetricConfiguration[] metrics, out int[] results);
        void DeleteRMMetrics(ulong profileUid, COMMetricID[] metrics, out int[] results);
        void GetCollectionSchedule(ulong[] uids, out CollectionSchedule[] schedules, out int[] results);
        void SetCollectionSchedule(ulong[] uids, CollectionSchedule[] schedules, out int[] results);
        void GetIgnoredProcesses(ulong[] uids, out IgnoredProcessInfo[] info, out int[] results);
        void SetIgnoredProcesses(ulong[] uids, IgnoredProcessInfo[] info, out int[] results);
        void GetAssignedServers(ulong profileUid, ref ulong[] serverUids);
        void AssignServers(ulong profileUid, ulong[] serverUids, ref int[] results);
        void GetAssignedProfiles(ulong[] serverUids, ref ulong[] profileUids, ref int[] results);
    }
    public interface ISmaSal2Interop
    {
        void SnoozeServerAlerts(uint hostId, ulong snoozeTime);
        void SetServerAlertsDisabledState(uint hostId, bool disabled);
        void GetServersAlertState(uint[] hostIds, out bool[] blockAlerts, out bool[] snoozeAlerts, out ulong[] wakeupTimes, out int[] results);
        void EnumerateRMServers(ulong[] serverUids, ref ulong[] rmServerUids);
        void GetLicenseStates(ulong[] serverUids, ref bool[] states, ref int[] results);
    }

    public class CMPSalInteropClass : IMPSalInterop
    {
        public void GetRootFolder(out ulong uid) { uid = SmaFarm.RootFolderUid; }
        public void GetDefaultServerProfile(ref ulong uid) { uid = SmaFarm.ServerDefaultProfileUid; }
        public void GetObrotroServerProfile(ref ulong uid) { uid = SmaFarm.FactoryProfileUid; }

        public void FindFolders(string[] paths, ref ulong[] uids, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                uids = new ulong[paths.Length]; results = new int[paths.Length];
                for (int i = 0; i < paths.Length; i++)
                {
                    results[i] = SmaFarm.NotFound;
                    foreach (SmaFarm.Folder f in SmaFarm.Folders.Values)
                        if (string.Equals(SmaFarm.PathOf(f.Uid), paths[i], StringComparison.OrdinalIgnoreCase))
                        { uids[i] = f.Uid; results[i] = 0; break; }
                }
            }
        }

        public void GetFolders(ulong[] uids, ref COMFolderData[] data, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                List<COMFolderData> list = new List<COMFolderData>();
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Folder f;
                    if (SmaFarm.Folders.TryGetValue(uids[i], out f)) list.Add(SmaFarm.Data(f));
                    else results[i] = SmaFarm.NotFound;
                }
                data = list.ToArray();
            }
        }

        public void GetAllFolders(out COMFolderData[] data)
        {
            lock (SmaFarm.Lock)
            {
                List<COMFolderData> list = new List<COMFolderData>();
                foreach (SmaFarm.Folder f in SmaFarm.Folders.Values) list.Add(SmaFarm.Data(f));
                data = list.ToArray();
            }
        }

        public void GetFolderParents(ulong[] uids, ref ulong[] parentUids, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                parentUids = new ulong[uids.Length]; results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Folder f;
                    if (SmaFarm.Folders.TryGetValue(uids[i], out f)) parentUids[i] = f.Parent;
                    else results[i] = SmaFarm.NotFound;
                }
            }
        }

        public void CreateFolder(ulong parentUid, string name, ref ulong uid)
        {
            lock (SmaFarm.Lock)
            {
                if (!SmaFarm.Folders.ContainsKey(parentUid))
                    throw new System.Runtime.InteropServices.COMException("Parent folder not found", SmaFarm.NotFound);
                uid = ++SmaFarm.NextUid;
                SmaFarm.Folders[uid] = new SmaFarm.Folder { Uid = uid, Parent = parentUid, Name = name };
            }
        }

        public void DeleteFolders(ulong[] uids, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                    if (uids[i] == SmaFarm.RootFolderUid || !SmaFarm.Folders.Remove(uids[i])) results[i] = SmaFarm.NotFound;
            }
        }

        public void MoveFolders(ulong[] uids, ulong parentUid, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Folder f;
                    if (SmaFarm.Folders.TryGetValue(uids[i], out f) && SmaFarm.Folders.ContainsKey(parentUid)) f.Parent = parentUid;
                    else results[i] = SmaFarm.NotFound;
                }
            }
        }

        public void RenameFolder(ulong uid, string name)
        {
            lock (SmaFarm.Lock)
            {
                SmaFarm.Folder f;
                if (!SmaFarm.Folders.TryGetValue(uid, out f))
                    throw new System.Runtime.InteropServices.COMException("Folder not found", SmaFarm.NotFound);
                f.Name = name;
            }
        }

        public void FindProfiles(string[] names, ref ulong[] uids, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                uids = new ulong[names.Length]; results = new int[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    results[i] = SmaFarm.NotFound;
                    foreach (SmaFarm.Profile p in SmaFarm.Profiles.Values)
                        if (string.Equals(p.Name, names[i], StringComparison.OrdinalIgnoreCase)) { uids[i] = p.Uid; results[i] = 0; break; }
                }
            }
        }

        public void GetProfiles(ulong[] uids, ref COMProfileData[] data, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                List<COMProfileData> list = new List<COMProfileData>();
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Profile p;
                    if (SmaFarm.Profiles.TryGetValue(uids[i], out p)) list.Add(new COMProfileData { uid = p.Uid, name = p.Name });
                    else results[i] = SmaFarm.NotFound;
                }
                data = list.ToArray();
            }
        }

        /// <summary>The profiles of the folders: the server defaults stand in none.</summary>
        public void GetAllProfiles(out COMProfileData[] data)
        {
            lock (SmaFarm.Lock)
            {
                List<COMProfileData> list = new List<COMProfileData>();
                foreach (SmaFarm.Profile p in SmaFarm.Profiles.Values)
                    if (p.Folder != 0) list.Add(new COMProfileData { uid = p.Uid, name = p.Name });
                data = list.ToArray();
            }
        }

        public void GetProfileFolders(ulong[] uids, ref ulong[] parentUids, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                parentUids = new ulong[uids.Length]; results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Profile p;
                    if (SmaFarm.Profiles.TryGetValue(uids[i], out p)) parentUids[i] = p.Folder;
                    else results[i] = SmaFarm.NotFound;
                }
            }
        }

        public void CreateProfile(ulong parentUid, string name, int template, ref ulong uid)
        {
            lock (SmaFarm.Lock)
            {
                if (!SmaFarm.Folders.ContainsKey(parentUid))
                    throw new System.Runtime.InteropServices.COMException("Parent folder not found", SmaFarm.NotFound);
                uid = ++SmaFarm.NextUid;
                SmaFarm.Profiles[uid] = new SmaFarm.Profile { Uid = uid, Folder = parentUid, Name = name };
            }
        }

        public void DeleteProfiles(ulong[] uids, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                    if (uids[i] == SmaFarm.DefaultProfileUid || uids[i] == SmaFarm.FactoryProfileUid || uids[i] == SmaFarm.ServerDefaultProfileUid
                        || !SmaFarm.Profiles.Remove(uids[i]))
                        results[i] = SmaFarm.NotFound;
            }
        }

        public void MoveProfiles(ulong[] uids, ulong parentUid, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Profile p;
                    if (SmaFarm.Profiles.TryGetValue(uids[i], out p) && SmaFarm.Folders.ContainsKey(parentUid)) p.Folder = parentUid;
                    else results[i] = SmaFarm.NotFound;
                }
            }
        }

        public void RenameProfile(ulong uid, string name) { lock (SmaFarm.Lock) Get(uid).Name = name; }

        private static SmaFarm.Profile Get(ulong uid)
        {
            SmaFarm.Profile p;
            if (!SmaFarm.Profiles.TryGetValue(uid, out p))
                throw new System.Runtime.InteropServices.COMException("Profile not found", SmaFarm.NotFound);
            return p;
        }

        public void GetRMMetrics(ulong profileUid, ref COMMetricConfiguration[] data) { lock (SmaFarm.Lock) data = Get(profileUid).Metrics.ToArray(); }

        public void AddRMMetrics(ulong profileUid, COMMetricConfiguration[] metrics, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                SmaFarm.Profile p = Get(profileUid);
                results = new int[metrics.Length];
                for (int i = 0; i < metrics.Length; i++)
                {
                    if (p.Metrics.Exists(m => SmaFarm.SameMetric(m.metricID, metrics[i].metricID))) results[i] = unchecked((int)0x800700B7);
                    else p.Metrics.Add(metrics[i]);
                }
            }
        }

        public void UpdateRMMetrics(ulong profileUid, COMMetricConfiguration[] metrics, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                SmaFarm.Profile p = Get(profileUid);
                results = new int[metrics.Length];
                for (int i = 0; i < metrics.Length; i++)
                {
                    int index = p.Metrics.FindIndex(m => SmaFarm.SameMetric(m.metricID, metrics[i].metricID));
                    if (index < 0) results[i] = SmaFarm.NotFound; else p.Metrics[index] = metrics[i];
                }
            }
        }

        public void DeleteRMMetrics(ulong profileUid, COMMetricID[] metrics, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                SmaFarm.Profile p = Get(profileUid);
                results = new int[metrics.Length];
                for (int i = 0; i < metrics.Length; i++)
                    if (p.Metrics.RemoveAll(m => SmaFarm.SameMetric(m.metricID, metrics[i])) == 0) results[i] = SmaFarm.NotFound;
            }
        }

        public void GetCollectionSchedule(ulong[] uids, out CollectionSchedule[] schedules, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                List<CollectionSchedule> list = new List<CollectionSchedule>();
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Profile p;
                    if (SmaFarm.Profiles.TryGetValue(uids[i], out p)) list.Add(p.Schedule); else results[i] = SmaFarm.NotFound;
                }
                schedules = list.ToArray();
            }
        }

        public void SetCollectionSchedule(ulong[] uids, CollectionSchedule[] schedules, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Profile p;
                    if (SmaFarm.Profiles.TryGetValue(uids[i], out p)) p.Schedule = schedules[i]; else results[i] = SmaFarm.NotFound;
                }
            }
        }

        public void GetIgnoredProcesses(ulong[] uids, out IgnoredProcessInfo[] info, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                List<IgnoredProcessInfo> list = new List<IgnoredProcessInfo>();
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Profile p;
                    if (SmaFarm.Profiles.TryGetValue(uids[i], out p)) list.Add(p.Ignored); else results[i] = SmaFarm.NotFound;
                }
                info = list.ToArray();
            }
        }

        public void SetIgnoredProcesses(ulong[] uids, IgnoredProcessInfo[] info, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                results = new int[uids.Length];
                for (int i = 0; i < uids.Length; i++)
                {
                    SmaFarm.Profile p;
                    if (SmaFarm.Profiles.TryGetValue(uids[i], out p)) p.Ignored = info[i]; else results[i] = SmaFarm.NotFound;
                }
            }
        }

        public void GetAssignedServers(ulong profileUid, ref ulong[] serverUids)
        {
            lock (SmaFarm.Lock)
            {
                Get(profileUid);
                List<ulong> list = new List<ulong>();
                foreach (KeyValuePair<ulong, SmaFarm.ServerState> s in SmaFarm.Servers)
                    if (s.Value.Profile == profileUid) list.Add(s.Key);
                serverUids = list.ToArray();
            }
        }

        public void AssignServers(ulong profileUid, ulong[] serverUids, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                results = new int[serverUids.Length];
                bool known = SmaFarm.Profiles.ContainsKey(profileUid);
                for (int i = 0; i < serverUids.Length; i++)
                {
                    if (known) SmaFarm.Server(serverUids[i]).Profile = profileUid; else results[i] = SmaFarm.NotFound;
                }
            }
        }

        public void GetAssignedProfiles(ulong[] serverUids, ref ulong[] profileUids, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                profileUids = new ulong[serverUids.Length]; results = new int[serverUids.Length];
                for (int i = 0; i < serverUids.Length; i++) profileUids[i] = SmaFarm.Server(serverUids[i]).Profile;
            }
        }
    }

    public class CSmaSal2InteropClass : ISmaSal2Interop
    {
        public void SnoozeServerAlerts(uint hostId, ulong snoozeTime)
        {
            lock (SmaFarm.Lock)
            {
                SmaFarm.ServerState s = SmaFarm.Host(hostId);
                s.Snoozed = snoozeTime != 0;
                s.WakeUp = snoozeTime == 0 ? 0 : (ulong)DateTime.UtcNow.Ticks + snoozeTime;
            }
        }

        /// <summary>Alerts on (or off indefinitely) from now: a time-limited stop ends too.</summary>
        public void SetServerAlertsDisabledState(uint hostId, bool disabled)
        {
            lock (SmaFarm.Lock)
            {
                SmaFarm.ServerState s = SmaFarm.Host(hostId);
                s.Blocked = disabled;
                s.Snoozed = false;
                s.WakeUp = 0;
            }
        }

        public void GetServersAlertState(uint[] hostIds, out bool[] blockAlerts, out bool[] snoozeAlerts, out ulong[] wakeupTimes, out int[] results)
        {
            lock (SmaFarm.Lock)
            {
                int n = hostIds.Length;
                blockAlerts = new bool[n]; snoozeAlerts = new bool[n]; wakeupTimes = new ulong[n]; results = new int[n];
                for (int i = 0; i < n; i++)
                {
                    SmaFarm.ServerState s = SmaFarm.Host(hostIds[i]);
                    if (s.Snoozed && s.WakeUp <= (ulong)DateTime.UtcNow.Ticks) s.Snoozed = false;
                    blockAlerts[i] = s.Blocked; snoozeAlerts[i] = s.Snoozed; wakeupTimes[i] = s.WakeUp;
                }
            }
        }

        /// <summary>Every farm server here runs the resource manager.</summary>
        public void EnumerateRMServers(ulong[] serverUids, ref ulong[] rmServerUids) { rmServerUids = (ulong[])serverUids.Clone(); }

        public void GetLicenseStates(ulong[] serverUids, ref bool[] states, ref int[] results)
        {
            lock (SmaFarm.Lock)
            {
                states = new bool[serverUids.Length]; results = new int[serverUids.Length];
                for (int i = 0; i < serverUids.Length; i++) states[i] = SmaFarm.Server(serverUids[i]).Licensed;
            }
        }
    }
}
