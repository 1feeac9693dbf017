using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Obrotro.WorkflowStudio.Helpers
{
    /// <summary>
    /// File and setup helpers shared by the installers and the security services.
    /// </summary>
    public static class InstallHelpers
    {
        /// <summary>
        /// Replaces the file's access list: inherited rules are dropped and each of the given
        /// accounts gets full control, so only they can read or change the file.
        /// </summary>
        public static void ReAclFile(string fileName, List<IdentityReference> principals)
        {
            FileSecurity security = new FileSecurity();
            security.SetAccessRuleProtection(true, false);
            foreach (IdentityReference principal in principals)
            {
                security.AddAccessRule(new FileSystemAccessRule(principal, FileSystemRights.FullControl, AccessControlType.Allow));
            }
            File.SetAccessControl(fileName, security);
        }

        /// <summary>
        /// The authorization (role) store file of a runtime: it sits beside the runtime program
        /// and is named after it, e.g. C:\WFS\WorkflowRuntimeHostService.exe gives
        /// C:\WFS\WorkflowRuntimeHostService_RoleStore.xml. A path already without ".exe" is
        /// taken as it is.
        /// </summary>
        public static string GetAzmanRoleStoreFilename(string runtimePath)
        {
            return StripExe(runtimePath) + "_RoleStore.xml";
        }

        /// <summary>
        /// The runtime's local workflow data set files, named after the runtime program like
        /// its role store: the schema (.xsd) and the data (.xml).
        /// </summary>
        public static void GetWFDataSetFiles(string runtimePath, out string dataSetSchemaFile, out string dataSetFile)
        {
            string basePath = StripExe(runtimePath) + "_WFDataSet";
            dataSetSchemaFile = basePath + ".xsd";
            dataSetFile = basePath + ".xml";
        }

        /// <summary>The snap-in of the authorization store cmdlets (042) and of the workflow studio cmdlets (015).</summary>
        private const string AzmanSnapInName = "Obrotro.WorkflowStudio.Azman";
        private const string WFSSnapInName = "Obrotro.WorkflowStudio.Cmdlets";

        /// <summary>The Net.Tcp port sharing service, and its start type in the registry (2 automatic, 3 manual, 4 disabled).</summary>
        private const string PortSharingServiceName = "NetTcpPortSharing";
        private const string PortSharingServiceKey = @"SYSTEM\CurrentControlSet\Services\NetTcpPortSharing";
        private const int StartAutomatic = 2;
        private const int StartDisabled = 4;

        /// <summary>An open runspace with the authorization store (Azman) cmdlets loaded.</summary>
        public static Runspace GetAzmanRunspace()
        {
            return OpenRunspace(AzmanSnapInName);
        }

        /// <summary>An open runspace with the workflow studio cmdlets loaded.</summary>
        public static Runspace GetWFSRunspace()
        {
            return OpenRunspace(WFSSnapInName);
        }

        private static Runspace OpenRunspace(string snapInName)
        {
            PSConsoleLoadException warning;
            InitialSessionState state = InitialSessionState.Create(new string[] { snapInName }, out warning);
            Runspace runspace = RunspaceFactory.CreateRunspace(state);
            runspace.Open();
            return runspace;
        }

        /// <summary>
        /// Port sharing counts as enabled when its service may start, i.e. its start type is not disabled.
        /// </summary>
        public static bool IsTcpipPortSharingEnabled()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PortSharingServiceKey))
            {
                if (key == null)
                    return false;
                object start = key.GetValue("Start");
                return start is int && (int)start != StartDisabled;
            }
        }

        /// <summary>
        /// Sets the port sharing service to start automatically. With restart a running service is
        /// stopped first; with start the service is started (and waited for) unless it already runs.
        /// </summary>
        public static void EnableTcpipPortSharing(bool restart, bool start)
        {
            SetPortSharingStartType(StartAutomatic);
            using (ServiceController service = new ServiceController(PortSharingServiceName))
            {
                if (restart && service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
                if (start && service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }

        /// <summary>Stops the port sharing service when it runs and sets its start type to disabled.</summary>
        public static void DisableTcpipPortSharing()
        {
            using (ServiceController service = new ServiceController(PortSharingServiceName))
            {
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
            SetPortSharingStartType(StartDisabled);
        }

        private static void SetPortSharingStartType(int startType)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PortSharingServiceKey, true))
            {
                if (key == null)
                    throw new InvalidOperationException(PortSharingServiceName + " is not installed.");
                key.SetValue("Start", startType, RegistryValueKind.DWord);
            }
        }

        private static string StripExe(string path)
        {
            if (path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                return path.Substring(0, path.Length - 4);
            return path;
        }
    }
}
