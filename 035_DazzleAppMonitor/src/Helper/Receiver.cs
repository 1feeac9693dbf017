namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Text;
    using Dazzle.DB;

    /// <summary>
    /// The link to the Receiver, the client program that shows this program's menu and bubbles
    /// when it runs (window "AppReceiver"). The main window registers its handle with it; the
    /// Receiver answers with the messages WM_USER + 100...107 that MainForm handles. Each message
    /// to the Receiver is a WM_COPYDATA: dwData the request, lpData its text.
    /// </summary>
    internal static class Receiver
    {
        private const string ReceiverWindow = "AppReceiver";
        private const int RequestRegister = 1;
        private const int RequestUnRegister = 2;
        private const int RequestMenu = 3;
        private const int RequestBubble = 4;

        /// <summary>
        /// -standalone: behave as if no Receiver ran, so the program shows its own tray icon.
        /// </summary>
        internal static bool Debug_PretendNoAR;

        private static IntPtr registeredWindow = IntPtr.Zero;

        /// <summary>
        /// Registers the main window with a running Receiver; false when none runs.
        /// </summary>
        internal static bool Register(IntPtr hwnd)
        {
            if (Debug_PretendNoAR)
            {
                return false;
            }

            if (!Send(RequestRegister, hwnd.ToInt64().ToString()))
            {
                return false;
            }

            registeredWindow = hwnd;
            return true;
        }

        internal static void UnRegister()
        {
            if (registeredWindow == IntPtr.Zero)
            {
                return;
            }

            Send(RequestUnRegister, registeredWindow.ToInt64().ToString());
            registeredWindow = IntPtr.Zero;
        }

        /// <summary>
        /// Answers the Receiver's menu call: which download entries its menu shows.
        /// </summary>
        internal static void RegisterMenu(bool hasDownloads, bool downloadPaused)
        {
            Send(RequestMenu, string.Format("downloads={0};paused={1}", hasDownloads, downloadPaused));
        }

        internal static void PopupNewAppsBubble(IntPtr hwnd, string text)
        {
            Send(RequestBubble, hwnd.ToInt64() + "\n" + text);
        }

        private static bool Send(int request, string data)
        {
            try
            {
                IntPtr receiver = NativeMethods.FindWindow(null, ReceiverWindow);
                if (receiver == IntPtr.Zero)
                {
                    return false;
                }

                NativeMethods.COPYDATASTRUCT cds;
                cds.dwData = new IntPtr(request);
                cds.cbData = (Encoding.Unicode.GetByteCount(data) + 2);
                cds.lpData = data;
                NativeMethods.SendMessage(receiver, NativeMethods.WM_COPYDATA, 0, ref cds);
                return true;
            }
            catch (Exception e)
            {
                Tracer.Misc.Error(e, "Receiver request {0} failed", request);
                return false;
            }
        }
    }
}
