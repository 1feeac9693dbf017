namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// The window functions of user32 that the instances and the Receiver talk through.
    /// </summary>
    internal static class NativeMethods
    {
        internal const int WM_COPYDATA = 0x4A;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpData;
        }

        internal delegate bool EnumWindowsProc(IntPtr hwnd, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        internal static extern bool EnumWindows(EnumWindowsProc callback, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindWindow(string className, string windowName);
    }

    /// <summary>
    /// Window message numbers: the Receiver's messages to the main window are WM_USER + 100...107.
    /// </summary>
    internal static class Win32
    {
        internal const int WM_USER = 0x0400;
    }
}
