namespace Dazzle.AppMonitor.Helper
{
    using System;
    using Dazzle.DB;
    using Microsoft.Win32;

    /// <summary>
    /// What the program does the first time it runs for a user: the program neighbourhood agent
    /// is told to clean its own items away, and tiles left by a technical preview are removed.
    /// The value "installed" under HKCU\Software\Obrotro\Dazzle records that this was done.
    /// </summary>
    internal static class FirstRun
    {
        private const string SettingsKey = "Software\\Obrotro\\Dazzle";

        internal static void OnFirstRun()
        {
            Once("installed", Tracer.Misc, "First run", delegate
            {
                DisablePNAgent.CleanupPNAgent();
                Cleanup.CleanPrograms(true);
            });
        }

        /// <summary>
        /// Runs work unless the value under HKCU\Software\Obrotro\Dazzle records that it ran; the
        /// value is set once it has run without error.
        /// </summary>
        internal static void Once(string doneValue, TraceCategory tracer, string what, Action work)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                {
                    if (key.GetValue(doneValue) != null)
                    {
                        return;
                    }

                    using (tracer.Block(what))
                    {
                        work();
                    }

                    key.SetValue(doneValue, 1);
                }
            }
            catch (Exception e)
            {
                tracer.Error(e, what);
            }
        }
    }
}
