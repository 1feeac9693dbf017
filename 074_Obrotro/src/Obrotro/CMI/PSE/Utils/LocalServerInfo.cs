using System;
using System.Diagnostics;
using Microsoft.Win32;

using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// What the console knows about the machine and session it runs in: the machine name, the
    /// session id and protocol, whether it is the console session, where the system programs
    /// are, and the command that opens a connection file in the locally installed client.
    /// </summary>
    public sealed class LocalServerInfo
    {
        private static readonly LocalServerInfo s_instance = new LocalServerInfo();

        private readonly string m_serverName;
        private readonly int m_sessionId;
        private readonly SessionProtocolType m_protocolType;
        private readonly bool m_isConsoleSession;
        private readonly string m_icaClientPath;

        private LocalServerInfo()
        {
            m_serverName = Environment.MachineName;
            m_sessionId = Process.GetCurrentProcess().SessionId;

            // The session name is "Console" on the console and starts with the protocol's
            // name in a remote session, e.g. "ICA-tcp#3" or "RDP-Tcp#1".
            string sessionName = Environment.GetEnvironmentVariable("SESSIONNAME") ?? "Console";
            m_isConsoleSession = sessionName.Equals("Console", StringComparison.OrdinalIgnoreCase);
            if (sessionName.StartsWith("ICA", StringComparison.OrdinalIgnoreCase))
                m_protocolType = SessionProtocolType.Ica;
            else if (sessionName.StartsWith("RDP", StringComparison.OrdinalIgnoreCase))
                m_protocolType = SessionProtocolType.Rdp;
            else
                m_protocolType = SessionProtocolType.Unknown;

            m_icaClientPath = ReadOpenCommand(".ica");
        }

        public static LocalServerInfo Instance
        {
            get { return s_instance; }
        }

        public string ServerName
        {
            get { return m_serverName; }
        }

        public int SessionId
        {
            get { return m_sessionId; }
        }

        public SessionProtocolType ProtocolType
        {
            get { return m_protocolType; }
        }

        public bool IsConsoleSession
        {
            get { return m_isConsoleSession; }
        }

        public string InstallSystemDirectory
        {
            get { return Environment.SystemDirectory; }
        }

        /// <summary>The open command of connection (.ica) files, e.g. "C:\...\client.exe" "%1";
        /// empty when no client is installed.</summary>
        public string IcaClientPath
        {
            get { return m_icaClientPath; }
        }

        public bool IsClientInstalled
        {
            get { return !string.IsNullOrEmpty(m_icaClientPath); }
        }

        /// <summary>The shell's open command for files of the given extension, or empty.</summary>
        private static string ReadOpenCommand(string extension)
        {
            try
            {
                using (RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(extension))
                {
                    string fileType = (extensionKey == null) ? null : extensionKey.GetValue(null) as string;
                    if (string.IsNullOrEmpty(fileType))
                        return string.Empty;

                    using (RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey(fileType + @"\shell\open\command"))
                    {
                        string command = (commandKey == null) ? null : commandKey.GetValue(null) as string;
                        return command ?? string.Empty;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                return string.Empty;
            }
        }
    }
}
