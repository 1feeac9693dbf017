/*
 * Mirrors the Win32 WINDOWPLACEMENT structure with sequential layout for interop; length must hold
 * the structure's byte size before Win32 placement calls.
 */
namespace WFSDesignerLibrary
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Declarations of Win32 structures
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Serializable]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}
