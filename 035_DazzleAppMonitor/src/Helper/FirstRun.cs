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
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                {
                    if (key.GetValue("installed") != null)
                    {
                        return;
                    }

                    using (Tracer.Misc.Block("First run"))
                    {
                        DisablePNAgent.CleanupPNAgent();
                        Cleanup.CleanPrograms(true);
                    }

                    key.SetValue("installed", 1);
                }
            }
            catch (Exception e)
            {
                Tracer.Misc.Error(e, "First run");
            }
        }
    }
}
