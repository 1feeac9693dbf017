namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using Dazzle.AppMonitor.Control;
    using Dazzle.DB;
    using Dazzle.Install;
    using Dazzle.Streaming;
    using Microsoft.Win32;

    /// <summary>
    /// Various cleanup helpers
    /// </summary>
    internal static class Cleanup
    {
        /// <summary>
        ///   Clean away our shortcuts and Rade advertisments
        /// </summary>
        internal static void CleanPrograms()
        {
            // Passing false removes every app that carries a ObrotroID, not only tech-preview
            // ones.
            CleanPrograms(false);
        }
        
        /// <summary> Cleanup with option to leave non tech-preview tiles alone</summary>
        /// <param name="TechPreviewOnly">set true to cleanup tech preview tiles only</param>
        internal static void CleanPrograms(bool TechPreviewOnly)
        {
            // Any exception in the registry pass or the uninstall calls is swallowed, and
            // CleanStartMenu still runs afterwards.
            try
            {
                using (Tracer.Install.Block("CleanPrograms tp={0}", TechPreviewOnly))
                {
                    // Names are collected first and acted on only after the Uninstall key is
                    // closed, so the cleanup calls never run while its subkeys are being
                    // enumerated.
                    var appsToCleanup = new List<string>();
                    using (var regKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall", true))
                    {
                        if (regKey != null)
                        {
                            foreach (string subKeyName in regKey.GetSubKeyNames())
                            {
                                using (RegistryKey subKey = regKey.OpenSubKey(subKeyName))
                                {
                                    var obrotroAppKey = ((string)subKey.GetValue("ObrotroID"));
                                    // Entries without a ObrotroID value belong to other programs
                                    // and are left alone.
                                    if (obrotroAppKey != null)
                                    {
                                        Tracer.Install.Trace("Found app {0}", obrotroAppKey);
                                        // In tech-preview mode only entries that also have a
                                        // Shortcut value are taken; otherwise every entry with a
                                        // ObrotroID is taken.
                                        if (!TechPreviewOnly || subKey.GetValue("Shortcut", null) != null)
                                        {
                                            Tracer.Install.Trace(" add to cleanup list");
                                            appsToCleanup.Add(obrotroAppKey);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    foreach (var app in appsToCleanup)
                    {
                        Tracer.Install.Trace("call rade cleanup for {0}", app);
                        // Per-app cleanup runs for each app before the single uninstall call over
                        // the whole list.
                        RadeDeployDownloader.RadeCleanupOnUninstall(app);
                    }

                    Uninstaller.UnInstall(appsToCleanup);
                }
            }
            catch (Exception)
            {
            }
            
            CleanStartMenu();
        }

        /// <summary>
        /// Clean all start menu items, except the links installed when appmon is installed
        /// </summary>
        private static void CleanStartMenu()
        {
            CleanGetMoreApps();

            // Provider based folders could now be removed from the stores but have their folders still there
            // These folders obviously need cleaning up as well
            try
            {            
                // Playlist folders are deleted one by one; an exception stops the remaining ones
                // but is swallowed.
                foreach (var playListDir in Controller.GetPlaylistDirectories())
                {
                    Controller.DeletePlayListDirectory_Internal(playListDir);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cleanup the "Get more Apps" shortcut
        /// </summary>
        private static void CleanGetMoreApps()
        {
            //if shortcut has been created in PF then removeshortcut from PF Programs
            try
            {
                // Each step has its own try, so a failure in one still lets the later steps run.
                Uninstaller.RemoveShortcuts(Path.Combine(Config.BatchFileDir, "ShowAppPicker.exe"), null /*links*/, new LiveShortcutProvider(false));
            }
            catch (Exception)
            {
            }

            try
            {
                // cleanup the start menu
                var getMoreAppsStartMenuFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs),
                    Path.Combine(Config.StartMenuRootUnderPrograms, AMResource.SelectMoreApps + ".lnk"));
                if (File.Exists(getMoreAppsStartMenuFile))
                {
                    File.Delete(getMoreAppsStartMenuFile);
                }
            }
            catch (Exception)
            {
            }

            // delete the ShowAppPicker.exe batch file
            try
            {
                File.Delete(Path.Combine(Config.BatchFileDir, "ShowAppPicker.exe"));
            }
            catch (Exception)
            {
            }

            // delete registry keys created for AppPickerCreatedListener
            try
            {
                using (RegistryKey usSettings = Registry.CurrentUser.OpenSubKey("Software\\Obrotro\\Dazzle", true))
                {
                    if (usSettings != null)
                    {
                        // Passing false makes a missing value a no-op instead of an error.
                        usSettings.DeleteValue("AppPickerShortcutCreated", false);
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary> 
        ///    Attempt to clean our cache/icon dirs in case they are not empty
        /// </summary>
        internal static void CleanDirs()
        {
            // Each directory is scrubbed on its own; a failure in the first does not stop the
            // second.
            TryScrubDir(Config.RawCacheDir);
            TryScrubDir(Config.ImageCacheDir);
        }

        /// <summary>
        ///  Cleanup registry entries of section 
        /// HKCU\Software\Obrotro\Dazzle
        /// excluding the 'installed' value
        /// </summary>
        internal static void CleanConfig()
        {
            try
            {
                // If the key does not exist, settingKey is null and the resulting exception is
                // swallowed; Config.ReInit still runs.
                using (var settingKey = Registry.CurrentUser.OpenSubKey("Software\\Obrotro\\Dazzle", true))
                {
                    foreach (var name in settingKey.GetValueNames())
                    {
                        // The "installed" value survives, so the install marker is kept while all
                        // other settings go.
                        if (name == "installed")
                        {
                            continue;
                        }

                        settingKey.DeleteValue(name);
                    }

                    // Subkeys are removed together with their whole trees.
                    foreach (var subkeyName in settingKey.GetSubKeyNames())
                    {
                        settingKey.DeleteSubKeyTree(subkeyName);
                    }
                }
            }
            catch (Exception)
            { }

            // Reloads configuration after the registry values are gone, whether or not the
            // deletion succeeded.
            Config.ReInit();
        }

        /// <summary> 
        ///    Basically delete 
        ///    %LOCALAPPDATA%/Obrotro/Dazzle/ 
        ///    %LOCALAPPDATA%/Obrotro/Dazzle/Client_Cache/
        /// </summary>
        internal static void CleanAllLocalUserFiles()
        {
            // Trace files are closed first so their open handles do not block deleting the
            // per-user folder.
            Dazzle.DB.TraceModule.Exit(); // this is to close open trace files
            PerUserCleanupOnPerMachineInstall.DeletePerUserLocalSettings_Obrotro_Dazzle();
        }

        /// <summary>
        /// Tries a plain recursive delete first; if that throws, clears read-only flags file by
        /// file, recurses into subfolders, then deletes again. Every failure is only traced, never
        /// thrown.
        /// </summary>
        private static void TryScrubDir(string dir)
        {
            using (Tracer.Misc.Block("TryScrubDir {0}", dir))
            {
                try
                {
                    // A recursive delete throws on read-only files, which is why the slow path
                    // clears that flag.
                    Directory.Delete(dir, true);
                    return;
                }
                catch (Exception e)
                {
                    Tracer.Misc.Error(e, "Fast Scrub failed- do slow ");
                }

                // force delete all files incl. READONLY and HIDDEN and try again to delete
                try
                {
                    // A directory that is already gone after the failed fast attempt needs no
                    // further work.
                    if (!Directory.Exists(dir))
                    {
                        return;
                    }
                }
                catch (Exception e)
                {
                    Tracer.Misc.Error(e, "Scrub2");
                }

                try
                {
                    string[] files = Directory.GetFiles(dir);
                    foreach (string s in files)
                    {
                        try
                        {
                            // Set the files attributes to normal
                            File.SetAttributes(s, File.GetAttributes(s) & ~FileAttributes.ReadOnly);
                            File.Delete(s);
                        }
                        catch (Exception e)
                        {
                            Tracer.Misc.Error(e, "Scrub3");
                        }
                    }
                }
                catch (Exception e)
                {
                    Tracer.Misc.Error(e, "Scrub4");
                }


                try
                {
                    string[] subDirs = Directory.GetDirectories(dir);
                    foreach (string s in subDirs)
                    {
                        // Subfolders go through the same fast-then-slow sequence.
                        TryScrubDir(s);
                    }
                }
                catch (Exception e)
                {
                    Tracer.Misc.Error(e, "Scrub5");
                }


                // remove dir -- all subsuirs and files should have been suitably scrubbed by now.
                try
                {
                    // The folder's own read-only flag is cleared before the last delete attempt.
                    File.SetAttributes(dir, File.GetAttributes(dir) & ~FileAttributes.ReadOnly);
                }
                catch (Exception e)
                {
                    Tracer.Misc.Error(e, "Scrub6");
                }

                try
                {
                    // Last attempt; whatever is still locked stays on disk.
                    Directory.Delete(dir, true);
                }
                catch (Exception e)
                {
                    // If we still can't delete it give up
                    Tracer.Misc.Error(e, "Scrub7");
                }

                Tracer.Misc.Trace("Scrub done");
            }
        }

        /// <summary>
        /// Remove anything that is hidden in a dir if the dir exists and has no non hidden files
        /// And then hope we can clean up the dir now its empty
        /// </summary>
        internal static bool CleanEmptyDir(string dir)
        {
            // A missing folder counts as cleaned and returns true.
            if (!Directory.Exists(dir))
            {
                return true;
            }

            bool empty = true;

            // Child folders are processed first; any one that is kept makes this folder non-empty.
            var subDirs = Directory.GetDirectories(dir);
            foreach (var subDir in subDirs)
            {
                if (!CleanEmptyDir(subDir))
                {
                    empty = false;
                }
            }

            if (empty)
            {
                // A single non-hidden file keeps the folder and returns false.
                var files = Directory.GetFiles(dir);
                foreach (var file in files)
                {
                    var f = new FileInfo(file);
                    if ((f.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                    {
                        return false;
                    }
                }

                try
                {
                    foreach (var file in files)
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }

                    // Non-recursive delete; any failure is swallowed and the method returns false.
                    Directory.Delete(dir);
                    return true;
                }
                catch (Exception) { }    
            }

            return false;
        }
    }
}
