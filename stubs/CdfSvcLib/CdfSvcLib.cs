// Stands in for CdfSvcLib, the COM interop library of the diagnostic facility service that runs on
// each server of a farm and starts, stops and reports its trace sessions. That service commands
// other machines and is not rebuilt: FastCallCdfClass keeps one machine's trace session and its providers
// in memory and hands them back in the native layout the console marshals.
using System;
using System.Collections.Generic;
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

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct _TRACE_PROVIDER
    {
        [MarshalAs(UnmanagedType.BStr)] public string ProviderName;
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
        [MarshalAs(UnmanagedType.BStr)] public string SessionName;
        public _TRACE_SESSION_STATE State;
        public _LOGFILE_MODE LogFileMode;
        public int MaxLogFileSize;
        public int NumKBytesWritten;
        [MarshalAs(UnmanagedType.BStr)] public string LogFilePath;
        [MarshalAs(UnmanagedType.BStr)] public string SettingFileNameInfoOnly;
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
    /// One machine's trace service: at most one session, with the
    /// providers enabled in it. Arrays are handed out in COM task memory, as the caller frees them.
    /// </summary>
    [ComVisible(true), Guid("8D3C2B71-6E4F-4A9D-B2C5-7F1A0E9D4C63"), ClassInterface(ClassInterfaceType.None)]
    public class FastCallCdfClass : IFastCallCdf
    {
        private const int E_TRSESSION_EXISTS = unchecked((int)0x80040200);
        private const int E_TRSESSION_DOESNOT_EXIST = unchecked((int)0x80040201);

        private readonly List<_TRACE_PROVIDER> m_sessionProviders = new List<_TRACE_PROVIDER>();
        private _TRACE_SESSION m_session;
        private bool m_hasSession;
        private int m_nextHandle = 1;

        public void GetServerTraceProviders(ref _TRACE_PROVIDERS providers)
        {
            // No provider is registered on this stand-in machine.
            providers = new _TRACE_PROVIDERS();
        }

        public void EnumerateTraceSessions(ref _TRACE_SESSIONS sessions)
        {
            sessions.numOfSessions = m_hasSession ? 1 : 0;
            sessions.Sessions = IntPtr.Zero;
            if (m_hasSession)
            {
                sessions.Sessions = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(_TRACE_SESSION)));
                Marshal.StructureToPtr(m_session, sessions.Sessions, false);
            }
        }

        public void StartTraceSession(ref _TRACE_SESSION session, ref _TRACE_PROVIDERS providers)
        {
            if (m_hasSession && m_session.State == _TRACE_SESSION_STATE.TRACE_SESSION_RUNNING)
                throw new COMException("A trace session is already running", E_TRSESSION_EXISTS);
            session.hCDFSession = m_nextHandle++;
            session.State = _TRACE_SESSION_STATE.TRACE_SESSION_RUNNING;
            session.NumKBytesWritten = 0;
            session.LogFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), session.SessionName + ".etl");
            m_session = session;
            m_hasSession = true;
            SetProviders(providers);
        }

        public void StopTraceSession(int hSession, int bCopyLog, _TRACE_SESSION_STATE newState, ref _TRACE_SESSION lastSession)
        {
            Check(hSession);
            m_session.State = newState;
            m_sessionProviders.Clear();
            lastSession = m_session;
        }

        public void SetTraceSessionState(int hSession, _TRACE_SESSION_STATE state)
        {
            Check(hSession);
            m_session.State = state;
            if (state == _TRACE_SESSION_STATE.TRACE_SESSION_NOTRUNNING)
                m_hasSession = false;
        }

        public void GetSessionTraceProviders(int hSession, ref _TRACE_PROVIDERS providers)
        {
            Check(hSession);
            providers = ToNative(m_sessionProviders);
        }

        public void SetSessionTraceProviders(int hSession, ref _TRACE_PROVIDERS providers)
        {
            Check(hSession);
            SetProviders(providers);
        }

        private void Check(int hSession)
        {
            if (!m_hasSession || m_session.hCDFSession != hSession)
                throw new COMException("No such trace session", E_TRSESSION_DOESNOT_EXIST);
        }

        /// <summary>Enables the given providers in the session; the rest are disabled.</summary>
        private void SetProviders(_TRACE_PROVIDERS providers)
        {
            m_sessionProviders.Clear();
            int size = Marshal.SizeOf(typeof(_TRACE_PROVIDER));
            for (int i = 0; i < providers.numOfProviders; i++)
            {
                _TRACE_PROVIDER p = (_TRACE_PROVIDER)Marshal.PtrToStructure(new IntPtr(providers.Providers.ToInt64() + i * size), typeof(_TRACE_PROVIDER));
                p.bEnabled = 1;
                m_sessionProviders.Add(p);
            }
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
