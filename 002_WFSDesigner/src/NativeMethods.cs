/*
 * Native shell, installer and network-provider calls used by the designer. SHFILEINFO and Win32
 * carry the type name of a drive back from SHGetFileInfo. MsiShortcutParser resolves a shortcut to
 * a path in two separate ways, each returning null whenever a step fails. ServerEnum walks the
 * network provider's container tree once, in its constructor. It recurses into containers,
 * collects the remote names whose display type matches, and then only hands out that list through
 * its enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace WFSDesigner
{
    /// <summary>File information returned by SHGetFileInfo.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// Fixed-length inline character arrays of 260 and 80; this layout must match the native
        /// structure, whose size the caller passes as cbSizeFileInfo.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    /// <summary>Shell calls of the Add Reference browser (the type name of a drive).</summary>
    public static class Win32
    {
        /// <summary>
        /// Asks SHGetFileInfo to fill szTypeName.
        /// </summary>
        public const uint SHGFI_TYPENAME = 0x400;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
    }

    /// <summary>
    /// The target of a shortcut (.lnk) file: first as an installer (advertised) shortcut through
    /// the installer's component path, else through the shell's shortcut object.
    /// </summary>
    public static class MsiShortcutParser
    {
        /// <summary>
        /// Capacities for the StringBuilders handed to msi.dll; each buffer is allocated one
        /// character larger to leave room for the terminating null.
        /// </summary>
        private const int MaxFeatureLength = 38;
        private const int MaxGuidLength = 38;
        private const int MaxPathLength = 1024;

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern uint MsiGetShortcutTarget(string targetFile, StringBuilder productCode, StringBuilder featureID, StringBuilder componentCode);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiGetComponentPath(string product, string component, StringBuilder path, ref int pathLength);

        /// <summary>The installed path an advertised shortcut stands for, or null.</summary>
        public static string ParseShortcut(string file)
        {
            StringBuilder product = new StringBuilder(MaxGuidLength + 1);
            StringBuilder feature = new StringBuilder(MaxFeatureLength + 1);
            StringBuilder component = new StringBuilder(MaxGuidLength + 1);
            // Any nonzero status counts as failure, so no component path is asked for.
            if (MsiGetShortcutTarget(file, product, feature, component) != 0)
            {
                return null;
            }
            // pathLength goes in as the buffer capacity and is passed by ref, so the call can
            // change it.
            int pathLength = MaxPathLength;
            StringBuilder path = new StringBuilder(pathLength);
            // INSTALLSTATE_LOCAL (3) and INSTALLSTATE_SOURCE (4) give a usable path.
            int state = MsiGetComponentPath(product.ToString(), component.ToString(), path, ref pathLength);
            return (state == 3 || state == 4) ? path.ToString() : null;
        }

        /// <summary>The target of an ordinary shortcut, read through WScript.Shell, or null.</summary>
        public static string ParseShortcutViaShell(string file)
        {
            Type shellType = Type.GetTypeFromProgID("WScript.Shell");
            // GetTypeFromProgID returns null for an unregistered ProgID rather than throwing,
            // which here yields null.
            if (shellType == null)
            {
                return null;
            }
            // Late-bound through dynamic, so CreateShortcut and TargetPath are resolved at run
            // time against the COM object; the as cast turns a non-string TargetPath into null.
            dynamic shell = Activator.CreateInstance(shellType);
            dynamic shortcut = shell.CreateShortcut(file);
            return shortcut.TargetPath as string;
        }
    }

    /// <summary>
    /// Values mirror the native constants and are passed straight to WNetOpenEnum.
    /// </summary>
    public enum ResourceScope
    {
        RESOURCE_CONNECTED = 1,
        RESOURCE_GLOBALNET = 2,
        RESOURCE_REMEMBERED = 3,
    }

    public enum ResourceType
    {
        RESOURCETYPE_ANY = 0,
        RESOURCETYPE_DISK = 1,
        RESOURCETYPE_PRINT = 2,
    }

    public enum ResourceUsage
    {
        RESOURCEUSAGE_CONNECTABLE = 1,
        RESOURCEUSAGE_CONTAINER = 2,
        RESOURCEUSAGE_ALL = 3,
    }

    public enum ResourceDisplayType
    {
        RESOURCEDISPLAYTYPE_GENERIC = 0,
        RESOURCEDISPLAYTYPE_DOMAIN = 1,
        RESOURCEDISPLAYTYPE_SERVER = 2,
        RESOURCEDISPLAYTYPE_SHARE = 3,
    }

    /// <summary>
    /// The names (\\server) of the network resources of one display type, found by walking the
    /// network's containers with WNetOpenEnum / WNetEnumResource.
    /// </summary>
    public class ServerEnum : IEnumerable
    {
        /// <summary>
        /// Filled once by the constructor; enumerating afterwards makes no network calls.
        /// </summary>
        private readonly List<string> names = new List<string>();

        /// <summary>
        /// A class rather than a struct so it can be passed as a nullable pointer, with null
        /// opening the enumeration at the top of the network, and so PtrToStructure can fill an
        /// existing instance.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class NETRESOURCE
        {
            public ResourceScope dwScope;
            public ResourceType dwType;
            public ResourceDisplayType dwDisplayType;
            public ResourceUsage dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetOpenEnum(ResourceScope dwScope, ResourceType dwType, ResourceUsage dwUsage, NETRESOURCE lpNetResource, out IntPtr lphEnum);

        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetEnumResource(IntPtr hEnum, ref int lpcCount, IntPtr lpBuffer, ref int lpBufferSize);

        [DllImport("mpr.dll")]
        private static extern int WNetCloseEnum(IntPtr hEnum);

        public ServerEnum(ResourceScope scope, ResourceType type, ResourceUsage usage, ResourceDisplayType displayType)
        {
            // A null container starts the walk at the root.
            Enumerate(null, scope, type, usage, displayType);
        }

        public IEnumerator GetEnumerator()
        {
            return names.GetEnumerator();
        }

        private void Enumerate(NETRESOURCE container, ResourceScope scope, ResourceType type, ResourceUsage usage, ResourceDisplayType displayType)
        {
            IntPtr handle;
            // Any nonzero status skips this container and everything below it without raising an
            // error.
            if (WNetOpenEnum(scope, type, usage, container, out handle) != 0)
            {
                return;
            }
            // Each container level gets its own 16384-byte buffer, reused across its calls.
            int bufferSize = 16384;
            IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
            try
            {
                while (true)
                {
                    // A count of -1 asks for as many entries as fit; size is reset on every pass
                    // because the call may overwrite it.
                    int count = -1;
                    int size = bufferSize;
                    // 0: entries returned; anything else (ERROR_NO_MORE_ITEMS) ends the walk.
                    if (WNetEnumResource(handle, ref count, buffer, ref size) != 0)
                    {
                        break;
                    }
                    IntPtr entry = buffer;
                    for (int i = 0; i < count; i++)
                    {
                        NETRESOURCE resource = new NETRESOURCE();
                        Marshal.PtrToStructure(entry, resource);
                        // A match is collected and not descended into; only non-matching
                        // containers are recursed. For example, searching for servers descends
                        // into domain containers and adds each \\server without listing its
                        // shares.
                        if (resource.dwDisplayType == displayType)
                        {
                            names.Add(resource.lpRemoteName);
                        }
                        else if ((resource.dwUsage & ResourceUsage.RESOURCEUSAGE_CONTAINER) == ResourceUsage.RESOURCEUSAGE_CONTAINER)
                        {
                            Enumerate(resource, scope, type, usage, displayType);
                        }
                        // Entries lie back to back at the marshalled size of NETRESOURCE, and
                        // their strings point into the same buffer, which stays allocated until
                        // PtrToStructure has copied them.
                        entry = IntPtr.Add(entry, Marshal.SizeOf(typeof(NETRESOURCE)));
                    }
                }
            }
            finally
            {
                // Runs even if a nested Enumerate throws, so the buffer is freed and the handle
                // closed on every path.
                Marshal.FreeHGlobal(buffer);
                WNetCloseEnum(handle);
            }
        }
    }
}
