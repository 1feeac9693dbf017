/*
 * Sends command-line arguments from a second process to a running instance over WM_COPYDATA. The
 * sender collects every top-level window titled "DazzleMain". If there is none yet, it polls once
 * a second up to Config.MaxLingerTimeOnStartup. It then sends each window the arguments joined by
 * newlines, behind DAZZLE_MARKER. On the receiving side, ProcessMessage checks the message type
 * and prefix, splits the text back into arguments and hands them to Program.ProcessCommandLine.
 */
namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using Dazzle.DB;
    using Timer = System.Timers.Timer;

    /// <summary>
    /// IPC and flags to tolerate multiple plugin instances.
    /// </summary>
    public static class IPC
    {
        /// <summary> 
        /// Used as a marker to prepend to all IPC messages from second instances
        /// </summary>
        private const string DAZZLE_MARKER = "DAZZLE\n";


        /// <summary>
        /// Windows messge WM
        /// </summary>
        /// <param name="destWnd">handle</param>
        /// <param name="args">svr params</param>
        /// <returns>true if OK</returns>
        public static bool SendMessage(IntPtr destWnd, string[] args)
        {
            // The marker lets ProcessMessage tell these strings apart from other WM_COPYDATA data.
            // An argument must not contain '\n' itself, because the receiver splits on it and
            // would see extra arguments.
            var sarg = DAZZLE_MARKER + string.Join("\n", args);

            // Example: args {"a","b"} give "DAZZLE\na\nb", which is 10 UTF-16 characters, so count
            // is 20 and cbData becomes 22.
            var bytes = Encoding.Unicode.GetBytes(sarg);
            int count = bytes.Length;

            NativeMethods.COPYDATASTRUCT cds;
            cds.dwData = new IntPtr(100);
            cds.cbData = count + 2; // cbData is in bytes; add 2 for the Unicode null terminator.
            cds.lpData = sarg;
            int rc = NativeMethods.SendMessage(destWnd, NativeMethods.WM_COPYDATA, 0, ref cds);

            return rc == 0;
        }

        /// <summary> Send a IPC message to the running instance</summary>
        public static bool SendMessage(string[] args)
        {
            bool rc = false;
            var destWnds = FindDazzleWindows();
            // The first retry comes only after a one-second sleep. The elapsed-time check runs
            // after each failed poll, so the wait can run up to about one second past the limit.
            if (destWnds.Count == 0)
            {
                DateTime t1 = DateTime.Now;
                do
                {
                    Thread.Sleep(1000);
                    destWnds = FindDazzleWindows();
                    if (destWnds.Count > 0)
                    {
                        break;
                    }

                    if (DateTime.Now - t1 > Config.MaxLingerTimeOnStartup)
                    {
                        return false;
                    }
                } 
                while (true);
            }

            // Send message to all windows
            Tracer.Misc.Trace("SendMessage window count={0}", destWnds.Count);
            foreach (IntPtr destWnd in destWnds)
            {
                // Results are ORed, so true is returned if any single window's send returned true.
                rc |= SendMessage(destWnd, args);
            }

            Tracer.Misc.Trace("SendMessage rc={0}", rc);
            return rc;
        }

        /// <summary>
        /// List all the Dazzle windows opened
        /// </summary>
        /// <returns> List of action windows</returns>
        public static IList<IntPtr> FindDazzleWindows()
        {
            List<IntPtr> windowList = new List<IntPtr>();
            NativeMethods.EnumWindows(
                delegate(IntPtr hwnd, int lParam)
                {
                    // Titles longer than the buffer are cut short, which does not affect the exact
                    // comparison with the short "DazzleMain".
                    var title = new StringBuilder(1024, 1024);
                    NativeMethods.GetWindowText(hwnd, title, title.Capacity);
                    if (title.ToString() == "DazzleMain")
                    {
                        windowList.Add(hwnd);
                    }

                    // Returning true keeps EnumWindows going, so every matching window is
                    // collected, not only the first.
                    return true;
                }, 0);

            return windowList;
        }

        /// <summary> Process IPC message from a second instance.</summary>
        /// <param name="m">msg</param>
        /// <param name="ShowAppPicker">returns if @ShowAppPicker</param>
        /// <returns>if IPC msg was processed</returns>
        internal static bool ProcessMessage(Message m, out bool ShowAppPicker)
        {
            using (Tracer.Misc.Block("ProcessMessage from 2nd instance"))
            {
                ShowAppPicker = false;
                if (m.Msg == NativeMethods.WM_COPYDATA)
                {
                    string sMData;

                    try
                    {
                        // Reads the structure the sender passed in lParam. A failure here leaves
                        // sMData null, and the method falls through to return false.
                        var cds = (NativeMethods.COPYDATASTRUCT)m.GetLParam(typeof(NativeMethods.COPYDATASTRUCT));
                        sMData = cds.lpData;
                    }
                    catch (Exception e)
                    {
                        Tracer.Misc.Error(e, "Error processing message from second instance");
                        sMData = null;
                    }

                    if (sMData != null)
                    {
                        if (sMData.StartsWith(DAZZLE_MARKER))
                        {
                            try
                            {
                                // Strips the marker and splits on '\n', reversing the sender's
                                // join: "DAZZLE\na\nb" yields {"a","b"}.
                                var args = sMData.Substring(DAZZLE_MARKER.Length).Split(new[] { '\n' });
                                bool tellToExit;
                                // A parse failure is only traced; the message still counts as
                                // handled.
                                bool ok = Program.ProcessCommandLine(args, out ShowAppPicker, true, out tellToExit);
                                if (!ok)
                                {
                                    Tracer.Misc.Trace("Failed to parse command line (ignore error)");
                                }

                                if (tellToExit)
                                {
                                    Tracer.Misc.Trace("Told to exit. do so");
                                    Environment.Exit(0);
                                }

                                return true;
                            }
                            catch (Exception e)
                            {
                                Tracer.Misc.Error(e, "Error processing args from second instance");
                            }
                        }
                    }
                }

                // Reached for other message types, a missing marker, unreadable data, or an
                // exception thrown while processing the arguments.
                return false;
            }
        }
    }
}
