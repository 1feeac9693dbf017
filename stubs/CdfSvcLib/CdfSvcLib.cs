// Stands in for CdfSvcLib, the COM interop library of the diagnostic facility service that runs on
// each server of a farm and starts, stops and reports its trace sessions. That service commands
// other machines and is not rebuilt: FastCallCdfClass is created in this process for the machine it names, and answers for it.
// The trace providers registered on a machine are the lines "<GUID> <provider name>" of <machine name>.txt
// in the folder that the CDF_TRACE_PROVIDERS environment value names (none without that file); each
// machine's trace session and its enabled providers are kept in memory for the life of the process and
// handed back in the native layout the console marshals.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace CdfSvcLib
{
    public enum _TRACE_SESSION_STATE
    {
        TRACE_SESSION_NOTRUNNING = 0,
        TRACE_SESSION_RUNNING = 1,
        TRACE_SESSION_COPYPENDING = 2
    }

    public enum _LOGFILE_MODE
    {
        LOGFILE_SEQUENTIAL = 0,
        LOGFILE_CIRCULAR = 1
    }

    // The strings of these structures are wide-character pointers: Mono marshals no BSTR back out of a structure.
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct _TRACE_PROVIDER
    {
        [MarshalAs(UnmanagedType.LPWStr)] public string ProviderName;
        public Guid Guid;
        public int Flag;
        public int Level;
        public int bEnabled;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _TRACE_PROVIDERS
    {
        public int numOfProviders;
        public IntPtr Providers;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct _TRACE_SESSION
    {
        public int hCDFSession;
        [MarshalAs(UnmanagedType.LPWStr)] public string SessionName;
        public _TRACE_SESSION_STATE State;
        public _LOGFILE_MODE LogFileMode;
        public int MaxLogFileSize;
        public int NumKBytesWritten;
        [MarshalAs(UnmanagedType.LPWStr)] public string LogFilePath;
        [MarshalAs(UnmanagedType.LPWStr)] public string SettingFileNameInfoOnly;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _TRACE_SESSIONS
    {
        public int numOfSessions;
        public IntPtr Sessions;
    }

    [ComImport, Guid("5B1E6F4C-2A3D-4B7E-9C81-0D2F6A4E3B19"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFastCallCdf
    {
        void GetServerTraceProviders(ref _TRACE_PROVIDERS providers);
        void EnumerateTraceSessions(ref _TRACE_SESSIONS sessions);
        void StartTraceSession(ref _TRACE_SESSION session, ref _TRACE_PROVIDERS providers);
        void StopTraceSession(int hSession, int bCopyLog, _TRACE_SESSION_STATE newState, ref _TRACE_SESSION lastSession);
        void SetTraceSessionState(int hSession, _TRACE_SESSION_STATE state);
        void GetSessionTraceProviders(int hSession, ref _TRACE_PROVIDERS providers);
        void SetSessionTraceProviders(int hSession, ref _TRACE_PROVIDERS providers);
    }

    /// <summary>
    /// The trace service of the machine it is created for (the class is created in this process). The providers
    /// registered there are read from its provider file at each call; its trace session, with the providers
    /// enabled in it, is kept per machine name for the life of the process, so that each instance sees what another
    /// started on that machine. Arrays are handed out in COM task memory, as the caller frees them.
    /// </summary>
    [ComVisible(true), Guid("8D3C2B71-6E4F-4A9D-B2C5-7F1A0E9D4C63"), ClassInterface(ClassInterfaceType.None)]
    public class FastCallCdfClass : IFastCallCdf
    {
        private const int E_TRSESSION_EXISTS = unchecked((int)0x80040300);
        private const int E_TRSESSION_DOESNOT_EXIST = unchecked((int)0x80040301);
        private const int E_INVALID_PROVIDER = unchecked((int)0x80040304);
        private const int E_TRSESSION_NOTRUNNING = unchecked((int)0x80040309);

        /// <summary>One machine's trace session: at most one, with the providers enabled in it.</summary>
        private class Machine
        {
            public readonly List<_TRACE_PROVIDER> SessionProviders = new List<_TRACE_PROVIDER>();
            public _TRACE_SESSION Session;
            public bool HasSession;
            public int NextHandle = 1;
        }

        private static readonly Dictionary<string, Machine> s_machines = new Dictionary<string, Machine>(StringComparer.OrdinalIgnoreCase);

        private readonly string m_machineName;
        private readonly Machine m_machine;

        /// <summary>The service on the named machine, as COM creates the class on a server.</summary>
        public FastCallCdfClass(string machineName)
        {
            m_machineName = machineName;
            lock (s_machines)
            {
                if (!s_machines.TryGetValue(machineName, out m_machine))
                    s_machines.Add(machineName, m_machine = new Machine());
            }
        }

        public void GetServerTraceProviders(ref _TRACE_PROVIDERS providers)
        {
            List<_TRACE_PROVIDER> registered = Registered();
            for (int i = 0; i < registered.Count; i++)
            {
                _TRACE_PROVIDER p = registered[i];
                p.bEnabled = m_machine.SessionProviders.Exists(s => s.Guid == p.Guid) ? 1 : 0;
                registered[i] = p;
            }
            providers = ToNative(registered);
        }

        public void EnumerateTraceSessions(ref _TRACE_SESSIONS sessions)
        {
            sessions.numOfSessions = m_machine.HasSession ? 1 : 0;
            sessions.Sessions = IntPtr.Zero;
            if (m_machine.HasSession)
            {
                sessions.Sessions = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(_TRACE_SESSION)));
                Marshal.StructureToPtr(m_machine.Session, sessions.Sessions, false);
            }
        }

        public void StartTraceSession(ref _TRACE_SESSION session, ref _TRACE_PROVIDERS providers)
        {
            if (m_machine.HasSession && m_machine.Session.State == _TRACE_SESSION_STATE.TRACE_SESSION_RUNNING)
                throw new COMException("A trace session is already running", E_TRSESSION_EXISTS);
            List<_TRACE_PROVIDER> enabled = Enabled(providers);
            session.hCDFSession = m_machine.NextHandle++;
            session.State = _TRACE_SESSION_STATE.TRACE_SESSION_RUNNING;
            session.NumKBytesWritten = 0;
            session.LogFilePath = Path.Combine(Path.GetTempPath(), session.SessionName + ".etl");
            m_machine.Session = session;
            m_machine.HasSession = true;
            m_machine.SessionProviders.Clear();
            m_machine.SessionProviders.AddRange(enabled);
        }

        public void StopTraceSession(int hSession, int bCopyLog, _TRACE_SESSION_STATE newState, ref _TRACE_SESSION lastSession)
        {
            CheckRunning(hSession);
            m_machine.Session.State = newState;
            m_machine.SessionProviders.Clear();
            lastSession = m_machine.Session;
        }

        public void SetTraceSessionState(int hSession, _TRACE_SESSION_STATE state)
        {
            Check(hSession);
            m_machine.Session.State = state;
            if (state == _TRACE_SESSION_STATE.TRACE_SESSION_NOTRUNNING)
                m_machine.HasSession = false;
        }

        public void GetSessionTraceProviders(int hSession, ref _TRACE_PROVIDERS providers)
        {
            Check(hSession);
            providers = ToNative(m_machine.SessionProviders);
        }

        public void SetSessionTraceProviders(int hSession, ref _TRACE_PROVIDERS providers)
        {
            CheckRunning(hSession);
            List<_TRACE_PROVIDER> enabled = Enabled(providers);
            m_machine.SessionProviders.Clear();
            m_machine.SessionProviders.AddRange(enabled);
        }

        private void Check(int hSession)
        {
            if (!m_machine.HasSession || m_machine.Session.hCDFSession != hSession)
                throw new COMException("No such trace session", E_TRSESSION_DOESNOT_EXIST);
        }

        private void CheckRunning(int hSession)
        {
            Check(hSession);
            if (m_machine.Session.State != _TRACE_SESSION_STATE.TRACE_SESSION_RUNNING)
                throw new COMException("The trace session is not running", E_TRSESSION_NOTRUNNING);
        }

        /// <summary>
        /// The providers registered on this machine: the lines of &lt;machine name&gt;.txt (in any case) in the folder that the
        /// CDF_TRACE_PROVIDERS environment value names, each "&lt;GUID&gt; &lt;provider name&gt;"; none without that file.
        /// </summary>
        private List<_TRACE_PROVIDER> Registered()
        {
            List<_TRACE_PROVIDER> list = new List<_TRACE_PROVIDER>();
            string folder = Environment.GetEnvironmentVariable("CDF_TRACE_PROVIDERS");
            string file = string.IsNullOrEmpty(folder) || !Directory.Exists(folder) ? null : Array.Find(Directory.GetFiles(folder),
                f => string.Equals(Path.GetFileName(f), m_machineName + ".txt", StringComparison.OrdinalIgnoreCase));
            if (file == null)
                return list;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] fields = line.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 2)
                    continue;
                _TRACE_PROVIDER p = new _TRACE_PROVIDER();
                p.Guid = new Guid(fields[0]);
                p.ProviderName = fields[1].Trim();
                list.Add(p);
            }
            return list;
        }

        /// <summary>
        /// The given providers, each named as registered here and enabled with its flags and level; a provider
        /// not registered here is refused.
        /// </summary>
        private List<_TRACE_PROVIDER> Enabled(_TRACE_PROVIDERS providers)
        {
            List<_TRACE_PROVIDER> registered = Registered();
            List<_TRACE_PROVIDER> enabled = new List<_TRACE_PROVIDER>();
            int size = Marshal.SizeOf(typeof(_TRACE_PROVIDER));
            for (int i = 0; i < providers.numOfProviders; i++)
            {
                _TRACE_PROVIDER p = (_TRACE_PROVIDER)Marshal.PtrToStructure(new IntPtr(providers.Providers.ToInt64() + i * size), typeof(_TRACE_PROVIDER));
                int known = registered.FindIndex(r => r.Guid == p.Guid);
                if (known < 0)
                    throw new COMException("The trace provider " + p.Guid + " is not registered on " + m_machineName, E_INVALID_PROVIDER);
                p.ProviderName = registered[known].ProviderName;
                p.bEnabled = 1;
                enabled.Add(p);
            }
            return enabled;
        }

        private static _TRACE_PROVIDERS ToNative(List<_TRACE_PROVIDER> list)
        {
            _TRACE_PROVIDERS result = new _TRACE_PROVIDERS();
            result.numOfProviders = list.Count;
            if (list.Count == 0)
                return result;
            int size = Marshal.SizeOf(typeof(_TRACE_PROVIDER));
            result.Providers = Marshal.AllocCoTaskMem(size * list.Count);
            for (int i = 0; i < list.Count; i++)
                Marshal.StructureToPtr(list[i], new IntPtr(result.Providers.ToInt64() + i * size), false);
            return result;
        }
    }
}
