namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.IO;
    using Dazzle.DB;
    using Dazzle.Install;
    using Microsoft.Win32;

    /// <summary>
    /// The start menu entry "Select more applications": a shortcut in the applications' start
    /// menu folder to ShowAppPicker.exe (a copy of this program in Config.BatchFileDir) with
    /// -showAppPicker, which hands the option to the running instance. Made once; the value
    /// AppPickerShortcutCreated records it (Cleanup removes all three again).
    /// </summary>
    internal static class AppPickerShortcut
    {
        private const string SettingsKey = "Software\\Obrotro\\Dazzle";
        private const string CreatedValue = "AppPickerShortcutCreated";

        internal static void CreateOnFirstUse()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                {
                    if (key.GetValue(CreatedValue) != null)
                    {
                        return;
                    }

                    using (Tracer.Install.Block("Create app picker shortcut"))
                    {
                        string exe = Path.Combine(Config.BatchFileDir, "ShowAppPicker.exe");
                        Directory.CreateDirectory(Config.BatchFileDir);
                        File.Copy(Config.AppPickerProg, exe, true);
                        new LiveShortcutProvider(false).Create(
                            Path.Combine(Config.StartMenuRootUnderPrograms, AMResource.SelectMoreApps + ".lnk"), exe, "-showAppPicker", AMResource.SelectMoreApps);
                    }

                    key.SetValue(CreatedValue, 1);
                }
            }
            catch (Exception e)
            {
                Tracer.Install.Error(e, "App picker shortcut not created");
            }
        }
    }
}
