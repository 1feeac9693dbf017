namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Dazzle.DB;
    using Microsoft.Win32;

    /// <summary>
    /// The disable pn agent.
    /// </summary>
    public static class DisablePNAgent
    {
        /// <summary>
        /// Runs the pnagent exe with the /clean parameter to disable PNAgent stuff 
        /// </summary>
        internal static void CleanupPNAgent()
        {
            // Starts pnagent.exe with /clean without waiting for it. A missing folder or exe is
            // skipped quietly, and any exception is only traced.
            try
            {
                string pnaFolder = GetPNAInstallFolder();
                if (!string.IsNullOrEmpty(pnaFolder))
                {
                    string pnaExe = Path.Combine(pnaFolder, "pnagent.exe");
                    if (File.Exists(pnaExe))
                    {
                        Process.Start(pnaExe, "/clean");
                    }
                }
            }
            catch (Exception e)
            {
                Tracer.Misc.Error(e, "Error cleaning up PNA on first run");
            }
        }

        /// <summary>
        /// Gets the path of the PNA Agent install folder from the regsitry
        /// </summary>
        /// <returns>
        /// The PNA Agent install folder
        /// </returns>
        private static string GetPNAInstallFolder()
        {
            // The Wow6432Node location is read only when the native key is missing; if both are
            // missing the result stays empty.
            string pnaInstallFolder = string.Empty;
            using (RegistryKey pnaInstallkey = Registry.LocalMachine.OpenSubKey("Software\\Obrotro\\Install\\PNAgent"))
            {
                if (pnaInstallkey != null)
                {
                    pnaInstallFolder = GetPnaInstallFolderFromKey(pnaInstallkey);
                }
                else // probably a 64bit machine
                {
                    using (RegistryKey pnaInstallkey2 = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\Obrotro\\Install\\PNAgent"))
                    {
                        pnaInstallFolder = GetPnaInstallFolderFromKey(pnaInstallkey2);
                    }
                }
            }

            return pnaInstallFolder;
        }

        /// <summary>
        /// Gets the 'InstallFolder' value from the PNAInstallKey
        /// </summary>
        /// <param name="pnaInstallKey">The PNA install key</param>
        /// <returns>The install folder or an empty string</returns>
        private static string GetPnaInstallFolderFromKey(RegistryKey pnaInstallKey)
        {
            if (pnaInstallKey != null)
            {
                // A missing InstallFolder value yields the empty-string default.
                return (string)pnaInstallKey.GetValue("InstallFolder", string.Empty);
            }

            return string.Empty;
        }
    }
}
