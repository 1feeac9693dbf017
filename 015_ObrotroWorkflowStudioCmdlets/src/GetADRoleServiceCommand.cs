/*
 * Finds Windows services whose names start with a fixed prefix on one or more computers, and
 * writes a CTXADRoleService record for each one to the pipeline, with its status and logon
 * account. ProcessRecord falls back to the local host when no servers are given and calls
 * GetInstalledServices. That method walks each server's service list and calls GetServiceInfo,
 * which reads the logon account from the service control manager through P/Invoke. With Detail,
 * each record also gets settings read from a configuration file next to this assembly.
 * BeginProcessing and EndProcessing open and close one trace activity, and each ProcessRecord
 * swaps in its own correlation ID and restores the previous one.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.DirectoryServices;
    using System.Globalization;
    using System.Management.Automation;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.ServiceProcess;
    using Obrotro.WorkflowStudio.Cmdlets.Properties;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;

    /// <summary>
    /// Gets information about installed AD role services on specified computers.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "ADRoleService")]
    public class GetADRoleServiceCommand : Cmdlet, IDisposable
    {
        private const int SC_MANAGER_ALL_ACCESS = 0xf003F;
        /// <summary>
        /// Access rights for the native calls: GetServiceInfo opens the manager with connect plus
        /// enumerate (0x0001 | 0x0004 = 0x0005) and the service with query-config rights only.
        /// </summary>
        private const int SC_MANAGER_CONNECT = 0x0001;
        private const int SC_MANAGER_ENUMERATE_SERVICE = 0x0004;
        private const int SERVICE_QUERY_CONFIG = 0x0001;

        private string[] servers;
        private bool detail;
        private string serviceName;

        /// <summary>
        /// Managed copy of the native record that QueryServiceConfig writes at the start of its
        /// buffer; field order and marshaling types must match it, since PtrToStructure reads the
        /// fields in sequence and follows the string pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class QUERY_SERVICE_CONFIG
        {
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwServiceType;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwStartType;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwErrorControl;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpBinaryPathName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpLoadOrderGroup;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwTagID;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpDependencies;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpServiceStartName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpDisplayName;
        }

        /// <summary>
        /// Writes into a raw caller buffer; when the buffer is too small it returns false and puts
        /// the required size in pcbBytesNeeded, which GetServiceInfo uses to retry.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "QueryServiceConfig", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool QueryServiceConfig(IntPtr hService, IntPtr intPtrQueryConfig, UInt32 cbBufSize, out UInt32 pcbBytesNeeded);

        /// <summary>
        /// A null machine name targets the local computer and a null database name opens the
        /// default database; GetServiceInfo relies on both.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManager", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr OpenSCManager(String lpMachineName, String lpDatabaseName, UInt32 dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenService", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr OpenService(IntPtr hSCManager, String lpServiceName, UInt32 dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle", SetLastError = true)]
        public static extern bool CloseServiceHandle(IntPtr hValue);

        /// <summary>
        /// Empty arrays are rejected by validation, but leaving the parameter unset keeps it null,
        /// and ProcessRecord then substitutes the local host.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public string[] HostServer
        {
            get { return this.servers; }
            set { this.servers = value;}
        }

        [Parameter]
        public SwitchParameter Detail
        {
            get { return this.detail; }
            set { this.detail = value;}
        }

        /// <summary>
        /// Exact, case-insensitive filter on service name; null or empty disables it.
        /// </summary>
        [Parameter]
        public string ServiceName
        {
            get { return this.serviceName; }
            set { this.serviceName = value; }
        }

        protected override void BeginProcessing()
        {
            // Initialize tracing
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1589);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1589);
            base.EndProcessing();
        }
        /// <summary>
        /// Returns true unless a non-empty ServiceName is set and differs ignoring case, e.g. a
        /// filter of "abc" accepts "ABC" but rejects "abcd".
        /// </summary>
        protected bool MatchesFilters(CTXADRoleService rt)
        {
            bool response = true;

            if ((this.ServiceName != null) && (this.ServiceName.Length > 0) && (!this.ServiceName.Equals(rt.ServiceName, StringComparison.OrdinalIgnoreCase)))
            {
                response = false;
            }
            return response;
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);
            // Kept so the caller's correlation ID can be restored once this record's output is
            // written.
            var oldGuid = Trace.CorrelationManager.ActivityId;

            // Start new GUID to track this cmdlet
            var newGuid = Guid.NewGuid();
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, 1513, newGuid);
            Trace.CorrelationManager.ActivityId = newGuid;
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS, TraceEventType.Start, 1503, newGuid.ToString());

            // The substituted local host is stored in the field itself, so GetInstalledServices
            // sees it as an ordinary server entry.
            if ((this.servers == null) || (this.servers.Length == 0))
            {
                TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11001, null);
                this.servers = new string[] { EnglishOnly.LOCALHOST };
            }

            // An exception from GetServiceInfo for any one service ends the call before any record
            // of this invocation is written.
            CTXADRoleService[] result = this.GetInstalledServices();

            foreach (CTXADRoleService rt in result)
            {
                if (this.Detail)
                {
                    // Substring(0, ix) drops the final backslash along with the assembly file
                    // name, so the appended file name has to supply its own leading separator;
                    // e.g. "C:\x\y.dll" becomes "C:\x" before the append.
                    String configFileName = Assembly.GetExecutingAssembly().Location;
                    int ix = configFileName.LastIndexOf('\\');
                    configFileName = configFileName.Substring(0, ix);
                    configFileName += EnglishOnly.ADRoleService_FileName;

                    // Reopened for every record; the path is treated as an executable and its
                    // accompanying .config file is loaded.
                    Configuration config = ConfigurationManager.OpenExeConfiguration(configFileName);

                    AppSettingsSection asSection = config.AppSettings;
                    KeyValueConfigurationCollection dynamicsCollection = asSection.Settings;

                    rt.Settings = new GALRETIASecurityRoleSettings();
                    string value = dynamicsCollection[EnglishOnly.AppSetting_AzmanLocalCacheInterval].Value;
                    // int.Parse throws a FormatException if the cache interval is not an integer
                    // in the current culture.
                    rt.Settings.SecurityLocalCacheInterval = int.Parse(value, CultureInfo.CurrentCulture);
                    rt.Settings.SecurityRoleStore = dynamicsCollection[EnglishOnly.AppSetting_AzmanRoleStoreName].Value;
                    value = dynamicsCollection[EnglishOnly.AppSetting_PublishRuntimes].Value;
                    // Only a value equal to YES, ignoring case, turns publishing on; any other
                    // text leaves it false.
                    rt.Settings.PublishRuntimes = value.Equals(EnglishOnly.YES, StringComparison.OrdinalIgnoreCase);
                    rt.Settings.ConnectionPointContainer = dynamicsCollection[EnglishOnly.AppSetting_ConnectionPointContainer].Value;
                }
                // Written whether or not Detail filled in Settings.
                this.WriteObject(rt);
            }

            // Restores the saved ID after the stop event, so the stop is still logged under this
            // record's own ID.
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, 1513, oldGuid);
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS, TraceEventType.Stop, 1504, newGuid.ToString());
            Trace.CorrelationManager.ActivityId = oldGuid;
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Opens the service control manager on the service's machine, opens the service, and
        /// copies its configuration to read the logon account into rt; it throws if either handle
        /// cannot be opened or the query fails.
        /// </summary>
        protected static void GetServiceInfo(ServiceController svc, ref CTXADRoleService rt)
        {
            // Empty or "." is mapped to null so OpenSCManager targets the local computer, and null
            // later selects the local machine name for the account rewrite.
            string machineName = (string.IsNullOrEmpty(svc.MachineName) || svc.MachineName == ".") ? null : svc.MachineName;
            IntPtr hSCM = OpenSCManager(machineName, null, (SC_MANAGER_CONNECT | SC_MANAGER_ENUMERATE_SERVICE));
            if (hSCM == IntPtr.Zero)
            {
                throw new InvalidOperationException(Resources.ERR_SCMGR_GETWFRUNTIME);
            }

            IntPtr hService = OpenService(hSCM, svc.ServiceName, SERVICE_QUERY_CONFIG);
            if (hService == IntPtr.Zero)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentUICulture,
                        Resources.ERR_OPENSERVICE_GETWFRUNTIME,
                        svc.ServiceName));
            }

            // First tries a 4096-byte buffer; if the call fails and reports a larger size, e.g.
            // 5000, the buffer is freed, exactly 5000 bytes are allocated and the query is retried
            // once. The error code thrown is the one from the first failure.
            uint bufSize = 0;
            IntPtr intPointer = Marshal.AllocHGlobal(4096);
            bool bSuccess = QueryServiceConfig(hService, intPointer, 4096, out bufSize);

            if (!bSuccess)
            {
                int hr = Marshal.GetLastWin32Error();
                if (bufSize > 4096)
                {
                    Marshal.FreeHGlobal(intPointer);
                    intPointer = Marshal.AllocHGlobal((int)bufSize);
                    bSuccess = QueryServiceConfig(hService, intPointer, bufSize, out bufSize);
                }
                if (!bSuccess)
                {
                    throw new Win32Exception(hr);
                }
            }

            // PtrToStructure copies the strings into managed memory, so the unmanaged buffer can
            // be freed only after this copy.
            QUERY_SERVICE_CONFIG config = new QUERY_SERVICE_CONFIG();
            Marshal.PtrToStructure(intPointer, config);
            Marshal.FreeHGlobal(intPointer);

            //
            // CTXADRoleService accepts LocalSystem as AccountName but its more like an 
            // application specific placeholder instead of LocalSystem
            // So we replace . with MachineName but not in cases of LocalService and NetworkService
            //
            rt.AccountName = config.lpServiceStartName;
            // Substring(1) removes only the first character, so the separator after it is kept.
            // For example, an account ".\svc" becomes "HOST01\svc" for a service on a machine named HOST01.
            if (rt.AccountName.StartsWith(EnglishOnly.DOT_CHAR + EnglishOnly.SUBFOLDER_CHAR, StringComparison.Ordinal))
            {
                // For a local service machineName is null here, so the current computer's name is
                // used.
                rt.AccountName = (machineName ?? Environment.MachineName) + rt.AccountName.Substring(1);
            }

            // Cleanup and delete OSC and OS handles using Advapi32.dll
            try
            {
                // Return values are ignored and any exception is swallowed, so closing the handles
                // never affects the record already filled in.
                CloseServiceHandle(hService);
                CloseServiceHandle(hSCM);
            }
            catch { }
        }

        /// <summary>
        /// Builds the records for every entry in servers; a name equal to the local host constant,
        /// ignoring case, uses the local service list and is reported as this computer's real name.
        /// </summary>
        protected CTXADRoleService[] GetInstalledServices()
        {
            List<CTXADRoleService> response = new List<CTXADRoleService>();
            ServiceController[] services;

            foreach (string server in this.servers)
            {
                if (server.Equals(EnglishOnly.LOCALHOST, StringComparison.OrdinalIgnoreCase))
                {
                    services = ServiceController.GetServices();
                }
                else
                {
                    services = ServiceController.GetServices(server);
                }

                foreach (ServiceController svc in services)
                {
                    if (svc.ServiceName.StartsWith(EnglishOnly.WFS_ADROLESERVICE_NAME_PREFIX, StringComparison.OrdinalIgnoreCase))
                    {
                        CTXADRoleService rt = new CTXADRoleService();
                        rt.ServerName = server.Equals(EnglishOnly.LOCALHOST, StringComparison.OrdinalIgnoreCase) ? Environment.MachineName : server;
                        rt.ServiceName = svc.ServiceName;
                        // Runs before the name filter, so a service the filter will drop still has
                        // its configuration queried and can throw.
                        GetServiceInfo(svc, ref rt);
                        // The controller status is converted to RuntimeStatus by numeric value.
                        rt.ServiceStatus = (RuntimeStatus)svc.Status;
                        if (this.MatchesFilters(rt))
                        {
                            response.Add(rt);
                        }
                    }
                }
            }

            return response.ToArray();
        }


        /// <summary>
        /// Local-only variant callable without a cmdlet instance: it applies no ServiceName filter
        /// and leaves ServerName unset on each record.
        /// </summary>
        public static CTXADRoleService[] GetInstalledRuntimes()
        {
            ServiceController[] services = ServiceController.GetServices();
            List<CTXADRoleService> response = new List<CTXADRoleService>();

            foreach (ServiceController svc in services)
            {
                if (svc.ServiceName.StartsWith(EnglishOnly.WFS_ADROLESERVICE_NAME_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    CTXADRoleService roleService = new CTXADRoleService();
                    roleService.ServiceName = svc.ServiceName;
                    roleService.ServiceStatus = (RuntimeStatus)svc.Status;
                    GetServiceInfo(svc, ref roleService);
                    response.Add(roleService);
                }
            }

            return response.ToArray();
        }
    }
}
