namespace Dazzle.AppMonitor.Helper
{
    using System.IO;
    using Dazzle.DB;
    using Dazzle.Install;

    /// <summary>
    /// The start menu entry "Select more applications": a shortcut in the applications' start
    /// menu folder to ShowAppPicker.exe (a copy of this program in Config.BatchFileDir) with
    /// -showAppPicker, which hands the option to the running instance. Made once; the value
    /// AppPickerShortcutCreated records it (Cleanup removes all three again).
    /// </summary>
    internal static class AppPickerShortcut
    {
        internal static void CreateOnFirstUse()
        {
            FirstRun.Once("AppPickerShortcutCreated", Tracer.Install, "Create app picker shortcut", delegate
            {
                string exe = Path.Combine(Config.BatchFileDir, "ShowAppPicker.exe");
                Directory.CreateDirectory(Config.BatchFileDir);
                File.Copy(Config.AppPickerProg, exe, true);
                new LiveShortcutProvider(false).Create(
                    Path.Combine(Config.StartMenuRootUnderPrograms, AMResource.SelectMoreApps + ".lnk"), exe, "-showAppPicker", AMResource.SelectMoreApps);
            });
        }
    }
}
