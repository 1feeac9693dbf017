/*
 * Declares Windows calls for writing INI entries and for opening, creating, reconfiguring and
 * closing services, along with the access, type and error constants they take. Every call sets
 * SetLastError, so a failure code can be read with Marshal.GetLastWin32Error right after the call.
 * OpenSCManager, OpenService and CreateService return raw IntPtr handles that must each be
 * released with CloseServiceHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.XenAppPrep.Common
{
    public static class NativeMethods
    {
        internal const uint SC_MANAGER_ALL_ACCESS = 0xF003F;
        internal const uint SERVICE_ALL_ACCESS = 0xF01FF;
        internal const uint SERVICE_WIN32_OWN_PROCESS = 0x10;
        /// <summary>
        /// Passed in a numeric field of ChangeServiceConfig to leave that setting unchanged; null
        /// does the same for its string fields.
        /// </summary>
        internal const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        internal const uint SERVICE_ERROR_NORMAL = 1;
        /// <summary>
        /// The last-error code CreateService reports when the service name is already taken.
        /// </summary>
        internal const int ERROR_SERVICE_EXISTS = 1073;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool WritePrivateProfileString(string section, string key, string value, string fileName);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr OpenSCManager(string machineName, string databaseName, uint desiredAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr OpenService(IntPtr scManager, string serviceName, uint desiredAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr CreateService(IntPtr scManager, string serviceName, string displayName, uint desiredAccess,
            uint serviceType, uint startType, uint errorControl, string binaryPathName, string loadOrderGroup, IntPtr tagId,
            string dependencies, string serviceStartName, string password);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ChangeServiceConfig(IntPtr service, uint serviceType, uint startType, uint errorControl,
            string binaryPathName, string loadOrderGroup, IntPtr tagId, string dependencies, string serviceStartName,
            string password, string displayName);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CloseServiceHandle(IntPtr handle);
    }
}
