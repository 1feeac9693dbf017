/*
 * Wraps Windows service control so that callers get true or false instead of an exception:
 * CheckServiceExists scans the installed services, StartStopService drives a service to Running or
 * Stopped and waits, ConfigureServiceStart and InstallService call the native service control
 * manager through NativeMethods. Only the exception kinds listed in _IsControlError become false;
 * any other exception still reaches the caller. InstallService relies on ConfigureServiceStart
 * when the service is already installed.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;

namespace Obrotro.XenAppPrep.Common.HelperClasses
{
    /// <summary>
    /// Service control manager calls that answer failure with false instead of throwing.
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Upper bound for StartStopService's wait; when it runs out, WaitForStatus throws
        /// System.ServiceProcess.TimeoutException, which _IsControlError turns into a false result.
        /// </summary>
        private static readonly TimeSpan StatusTimeout = TimeSpan.FromMinutes(2);

        public static bool CheckServiceExists(string serviceName)
        {
            try
            {
                foreach (ServiceController service in ServiceController.GetServices())
                {
                    using (service)
                    {
                        // Matches the key name (ServiceName), case-insensitively, not the display
                        // name.
                        if (string.Equals(service.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e) when (_IsControlError(e))
            {
            }
            return false;
        }

        /// <summary>
        /// Starts (start true) or stops the service and waits up to two minutes for it to get
        /// there. A service already in the asked state counts as done.
        /// </summary>
        public static bool StartStopService(string serviceName, bool start)
        {
            // For example, start false gives Stopped, so Stop is called and the wait is for
            // Stopped.
            ServiceControllerStatus wanted = start ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    if (service.Status != wanted)
                    {
                        if (start) { service.Start(); } else { service.Stop(); }
                        // Polls the service status until it reaches the wanted state or the two
                        // minutes pass.
                        service.WaitForStatus(wanted, StatusTimeout);
                    }
                }
                return true;
            }
            catch (Exception e) when (_IsControlError(e))
            {
                return false;
            }
        }

        public static bool ConfigureServiceStart(string serviceName, ServiceStartMode startMode)
        {
            try
            {
                IntPtr manager = NativeMethods.OpenSCManager(null, null, NativeMethods.SC_MANAGER_ALL_ACCESS);
                // A manager that cannot be opened ends in false without throwing.
                if (manager == IntPtr.Zero) { return false; }
                IntPtr service = NativeMethods.OpenService(manager, serviceName, NativeMethods.SERVICE_ALL_ACCESS);
                // The && skips ChangeServiceConfig when OpenService failed. SERVICE_NO_CHANGE and
                // the nulls leave the type, error control, path, group, dependencies, account and
                // display name as they are, so only the start type changes. The cast works because
                // ServiceStartMode values equal the Win32 start types (Automatic is 2).
                bool changed = service != IntPtr.Zero && NativeMethods.ChangeServiceConfig(service, NativeMethods.SERVICE_NO_CHANGE,
                    (uint)startMode, NativeMethods.SERVICE_NO_CHANGE, null, null, IntPtr.Zero, null, null, null, null);
                if (service != IntPtr.Zero) { NativeMethods.CloseServiceHandle(service); }
                NativeMethods.CloseServiceHandle(manager);
                return changed;
            }
            catch (Exception e) when (_IsControlError(e))
            {
                return false;
            }
        }

        /// <summary>
        /// Installs the service to start automatically at the next boot. When it is already
        /// installed, only its start mode is set to automatic.
        /// </summary>
        public static bool InstallService(string serviceName, string displayName, string servicePath)
        {
            try
            {
                IntPtr manager = NativeMethods.OpenSCManager(null, null, NativeMethods.SC_MANAGER_ALL_ACCESS);
                if (manager == IntPtr.Zero) { return false; }
                try
                {
                    // The path is quoted so that a path containing spaces is read as one
                    // executable.
                    IntPtr service = NativeMethods.CreateService(manager, serviceName, displayName, NativeMethods.SERVICE_ALL_ACCESS,
                        NativeMethods.SERVICE_WIN32_OWN_PROCESS, (uint)ServiceStartMode.Automatic, NativeMethods.SERVICE_ERROR_NORMAL,
                        "\"" + servicePath + "\"", null, IntPtr.Zero, null, null, null);
                    if (service != IntPtr.Zero)
                    {
                        NativeMethods.CloseServiceHandle(service);
                        return true;
                    }
                    // Any failure other than the service already existing ends in false; an
                    // existing service leaves this block and goes on to the start-mode change.
                    if (System.Runtime.InteropServices.Marshal.GetLastWin32Error() != NativeMethods.ERROR_SERVICE_EXISTS) { return false; }
                }
                finally
                {
                    // The manager handle is closed on every way out of the inner try, including
                    // the returns.
                    NativeMethods.CloseServiceHandle(manager);
                }
            }
            catch (Exception e) when (_IsControlError(e))
            {
                return false;
            }
            // Reached only after ERROR_SERVICE_EXISTS; ConfigureServiceStart opens its own manager
            // handle.
            return ConfigureServiceStart(serviceName, ServiceStartMode.Automatic);
        }

        /// <summary>
        /// What the service control manager answers for a missing or unreachable service, and what a
        /// system without one (no advapi32) throws.
        /// </summary>
        private static bool _IsControlError(Exception e)
        {
            return e is InvalidOperationException || e is Win32Exception || e is System.ServiceProcess.TimeoutException
                || e is DllNotFoundException || e is EntryPointNotFoundException || e is NotImplementedException;
        }
    }
}
