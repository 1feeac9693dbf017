using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dazzle.DB;
using Dazzle.Model;

namespace Dazzle.Launcher
{
    /// <summary>
    /// A resource that can be started: it fetches from its store the file that starts it (e.g.
    /// an ICA file for the client) and returns that file's path.
    /// </summary>
    public interface ILaunchable
    {
        string GetLaunchFile(string commandLine);
    }

    /// <summary>
    /// Starts subscribed resources for their shortcuts: "-launch -s providerID -ica RID -cmdline
    /// args...". Each launch has a number while it runs; CancelLaunch stops one that has not
    /// started its program yet.
    /// </summary>
    public static class Program
    {
        private static readonly Dictionary<uint, bool> pending = new Dictionary<uint, bool>();
        private static uint lastLaunch;

        /// <summary>
        /// Starts the resource the arguments name, waiting for its program to end when wait is
        /// set. False when the resource is not known or cannot be started, or the launch was
        /// cancelled.
        /// </summary>
        public static bool Launch(IGlobalState state, string[] args, bool wait)
        {
            string providerId = null, rid = null, commandLine = "";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-s" && i + 1 < args.Length)
                    providerId = args[++i];
                else if (args[i] == "-ica" && i + 1 < args.Length)
                    rid = args[++i];
                else if (args[i] == "-cmdline")
                {
                    commandLine = Utils.ToArgList(args.Skip(i + 1).ToList());
                    break;
                }
            }

            uint id;
            lock (pending)
            {
                id = ++lastLaunch;
                pending[id] = false;
            }
            using (Tracer.Misc.Block("Launch {0} rid={1} store={2} cmdline={3}", id, rid, providerId, commandLine))
            {
                try
                {
                    IResource resource = state.Resources.FirstOrDefault(r => r.RID == rid && (providerId == null || r.Provider == null || r.Provider.ID == providerId));
                    ILaunchable launchable = resource as ILaunchable;
                    if (launchable == null)
                    {
                        Tracer.Misc.Error("Launch {0}: no store lists {1} as an application that can be started", id, rid);
                        return false;
                    }

                    string file = launchable.GetLaunchFile(commandLine);
                    lock (pending)
                    {
                        if (pending[id])
                        {
                            Tracer.Misc.Trace("Launch {0} cancelled", id);
                            return false;
                        }
                    }
                    using (Process process = Process.Start(new ProcessStartInfo(file) { UseShellExecute = true }))
                    {
                        if (wait && process != null)
                            process.WaitForExit();
                    }
                    return true;
                }
                catch (Exception e)
                {
                    Tracer.Misc.Error(e, "Launch {0} failed", id);
                    return false;
                }
                finally
                {
                    lock (pending)
                        pending.Remove(id);
                }
            }
        }

        /// <summary>
        /// Stops the launch with that number before it starts its program; a number that is not
        /// running is ignored.
        /// </summary>
        public static void CancelLaunch(uint id)
        {
            lock (pending)
            {
                if (pending.ContainsKey(id))
                    pending[id] = true;
            }
        }
    }
}
