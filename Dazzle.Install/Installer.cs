using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dazzle.DB;
using Dazzle.Model;
using Microsoft.Win32;

namespace Dazzle.Install
{
    /// <summary>
    /// An application installed for the user: its record under the user's Uninstall key, with the
    /// Obrotro id (the resource's RID) and the shortcuts made for it.
    /// </summary>
    public class InstalledApp
    {
        public string ObrotroId { get; internal set; }
        public string DisplayName { get; internal set; }
        public IList<string> Shortcuts { get; internal set; }
    }

    /// <summary>
    /// Installs subscribed resources: a shortcut that starts the resource's launcher, and a record
    /// under HKCU\...\Uninstall (values ObrotroID, DisplayName, Shortcut) so the applications can
    /// be found and removed again.
    /// </summary>
    public static class Installer
    {
        private const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        internal static string RecordPath(string obrotroId)
        {
            return UninstallKey + "\\Dazzle_" + Utils.StoreIdFromStoreName(obrotroId);
        }

        public static IEnumerable<InstalledApp> InstalledApps
        {
            get
            {
                List<InstalledApp> apps = new List<InstalledApp>();
                using (RegistryKey uninstall = Registry.CurrentUser.OpenSubKey(UninstallKey))
                {
                    if (uninstall == null)
                        return apps;
                    foreach (string name in uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey app = uninstall.OpenSubKey(name))
                        {
                            string id = app == null ? null : app.GetValue("ObrotroID") as string;
                            if (id != null)
                                apps.Add(new InstalledApp
                                {
                                    ObrotroId = id,
                                    DisplayName = app.GetValue("DisplayName") as string,
                                    Shortcuts = (app.GetValue("Shortcut") as string[] ?? new string[0]).ToList()
                                });
                        }
                    }
                }
                return apps;
            }
        }

        /// <summary>
        /// Makes the shortcut linkPath (relative to the shortcut provider's folder) for the job
        /// and adds it to the application's record.
        /// </summary>
        public static void Install(InstallerJob job, string linkPath, IShortcutProvider shortcuts)
        {
            using (Tracer.Install.Block("Install {0} at {1}", job.CtxId, linkPath))
            {
                shortcuts.Create(linkPath, job.LauncherProgram, Utils.ToArgList(job.LauncherProgramArgs), job.ProgramDescription);
                using (RegistryKey record = Registry.CurrentUser.CreateSubKey(RecordPath(job.CtxId)))
                {
                    List<string> links = (record.GetValue("Shortcut") as string[] ?? new string[0]).ToList();
                    if (!links.Contains(linkPath))
                        links.Add(linkPath);
                    record.SetValue("ObrotroID", job.CtxId);
                    record.SetValue("DisplayName", job.ProgramName ?? job.CtxId);
                    record.SetValue("Shortcut", links.ToArray(), RegistryValueKind.MultiString);
                }
            }
        }

        /// <summary>
        /// Deletes one shortcut of the application and takes it out of the record; the record
        /// goes when it was the last.
        /// </summary>
        public static void RemoveLink(string obrotroId, string linkPath, IShortcutProvider shortcuts)
        {
            using (Tracer.Install.Block("RemoveLink {0} at {1}", obrotroId, linkPath))
            {
                shortcuts.Delete(linkPath);
                string path = RecordPath(obrotroId);
                using (RegistryKey record = Registry.CurrentUser.OpenSubKey(path, true))
                {
                    if (record == null)
                        return;
                    List<string> links = (record.GetValue("Shortcut") as string[] ?? new string[0]).Where(l => l != linkPath).ToList();
                    if (links.Count > 0)
                    {
                        record.SetValue("Shortcut", links.ToArray(), RegistryValueKind.MultiString);
                        return;
                    }
                }
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }
    }

    /// <summary>
    /// Removes installed applications: their shortcuts and their records.
    /// </summary>
    public static class Uninstaller
    {
        public static void UnInstall(IEnumerable<string> obrotroIds)
        {
            UnInstall(obrotroIds, new LiveShortcutProvider(false));
        }

        public static void UnInstall(IEnumerable<string> obrotroIds, IShortcutProvider shortcuts)
        {
            foreach (string id in obrotroIds)
            {
                using (Tracer.Install.Block("UnInstall {0}", id))
                {
                    string path = Installer.RecordPath(id);
                    using (RegistryKey record = Registry.CurrentUser.OpenSubKey(path))
                    {
                        if (record == null)
                            continue;
                        foreach (string link in record.GetValue("Shortcut") as string[] ?? new string[0])
                            shortcuts.Delete(link);
                    }
                    Registry.CurrentUser.DeleteSubKeyTree(path, false);
                }
            }
        }

        /// <summary>
        /// Deletes the shortcuts among links (all those of the provider's folder when links is
        /// null) that start target.
        /// </summary>
        public static void RemoveShortcuts(string target, IEnumerable<string> links, IShortcutProvider shortcuts)
        {
            foreach (string link in (links ?? shortcuts.FindAll()).ToList())
            {
                if (string.Equals(shortcuts.GetTarget(link), target, StringComparison.OrdinalIgnoreCase))
                    shortcuts.Delete(link);
            }
        }
    }
}
