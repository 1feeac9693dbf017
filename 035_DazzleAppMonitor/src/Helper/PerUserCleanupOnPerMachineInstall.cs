/*
 * Removes the app's local application data folder from every user profile found on the machine,
 * scrubbing stored credentials in it before deleting it. PlatformEnumerator finds where local app
 * data sits inside a profile by splitting the current user's path around the user name. It yields
 * each sibling profile where that relative path exists. If that fails, it falls back to fixed
 * layouts for OS major version 6 or 5, or to an empty enumeration. An error on one profile is
 * logged and the next one is tried; any other error ends the cleanup quietly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using Dazzle.Credentials;
using static Dazzle.DB.Tracer;

namespace Dazzle.AppMonitor.Helper
{
    internal partial class PerUserCleanupOnPerMachineInstall
    {
        /// <summary>
        /// Major versions used to pick a fallback profile layout when the current user's path
        /// cannot be split.
        /// </summary>
        private const int VISTA_MAJOR_VERSION = 6;
        private const int XP_MAJOR_VERSION = 5;

        /// <summary>
        /// Path to local appdata folder does not seem to persist in the environment, so construct it by replacing username with wildcard in existing path.
        /// </summary>
        internal static void DeletePerUserLocalSettings_Obrotro_Dazzle()
        {
            try
            {
                foreach (DirectoryInfo localAppsFolder in PlatformEnumerator)
                {
                    using (Misc.Block("Scrub local app folder: {0}", localAppsFolder))
                    {
                        try
                        {
                            string obrotroFolder = System.IO.Path.Combine(localAppsFolder.FullName, "Obrotro");
                            string dazzleFolder = Path.Combine(obrotroFolder, "Dazzle");
                            if (Directory.Exists(dazzleFolder))
                            {
                                // Scrub runs first, while the folder and its files still exist,
                                // because the recursive delete below removes them.
                                Scrub(dazzleFolder);
                                Directory.Delete(dazzleFolder, true);
                            }
                            // The parent folder is removed only when it is empty, so other content
                            // under Obrotro is left alone.
                            if (Directory.Exists(obrotroFolder) && Directory.GetDirectories(obrotroFolder).Length == 0 && Directory.GetFiles(obrotroFolder).Length == 0)
                            {
                               Directory.Delete(obrotroFolder);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logged and swallowed so that one unreadable or locked profile does
                            // not stop the cleanup of the rest.
                            Misc.Error(ex, "Got exception scrubbing dir");
                        }
                    }

                }
            }
// ReSharper disable EmptyGeneralCatchClause
            catch { } // failure is okay - potential side effects (e.g. not scrubbing user creds) are minimal / nonexistent
// ReSharper restore EmptyGeneralCatchClause
        }

        private static void Scrub(string dazzlePath)
        {
            CredentialStorage.ScrubAllStoredCredentials(dazzlePath);
        }

        private static IUserLocalAppDataEnumerator PlatformEnumerator
        {
            get
            {
                try
                {
                    string username = Environment.GetEnvironmentVariable("USERNAME");
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    int pos = folder.IndexOf(username);
                    // A user name absent from the path, or an unset USERNAME (IndexOf throws on
                    // null), both end in the fallback below.
                    if (pos == -1)
                        throw new Exception("fall through to exception handler");
                    string pathToProfileFolder = folder.Substring(0, pos);
                    string pathRelativeToProfileFolder = folder.Substring(folder.IndexOf('\\', pos) + 1);
                    return new UserProfileEnumerator(pathToProfileFolder, pathRelativeToProfileFolder);
                }
                catch (Exception ex)
                {
                    Misc.Error(ex, "Got exception evaluating local appdata folder - fall back");
                    switch (Environment.OSVersion.Version.Major)
                    {
                        case VISTA_MAJOR_VERSION:
                            // The fixed layouts assume profiles on the system drive; any other
                            // major version yields no folders, so nothing is deleted.
                            return new UserProfileEnumerator(Environment.ExpandEnvironmentVariables("%SYSTEMDRIVE%") + @"\users\", @"AppData\Local");
                        case XP_MAJOR_VERSION:
                            return new UserProfileEnumerator(Environment.ExpandEnvironmentVariables("%SYSTEMDRIVE%") + @"\Documents and Settings", @"Local Settings\Application Data");
                        default:
                            return new NullEnumerator();
                    }
                }
            }
        }

        private class UserProfileEnumerator : IUserLocalAppDataEnumerator
        {
            private string localAppDataRelativePath;
            private string profileParent;

            public UserProfileEnumerator(string profileParent, string localAppDataRelativePath)
            {
                this.profileParent = profileParent;
                this.localAppDataRelativePath = localAppDataRelativePath;
            }


            #region IUserLocalAppDataEnumerator Members

            public IEnumerator<DirectoryInfo> GetEnumerator()
            {
                var profileFolder = new DirectoryInfo(profileParent);
                if (profileFolder.Exists)
                {
                    // Every subfolder of the profile parent is treated as a user profile. Only
                    // those containing the relative path are yielded, lazily, one per iteration.
                    foreach (DirectoryInfo userFolder in profileFolder.GetDirectories())
                    {
                        DirectoryInfo localAppsFolder =
                            new DirectoryInfo(Path.Combine(userFolder.FullName, localAppDataRelativePath));
                        if (localAppsFolder.Exists)
                            yield return localAppsFolder;
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion

        }

        /// <summary>
        /// Empty sequence used when no profile layout can be worked out, which makes the cleanup
        /// loop do nothing.
        /// </summary>
        private class NullEnumerator : IUserLocalAppDataEnumerator
        {
            #region IEnumerable<DirectoryInfo> Members

            public IEnumerator<DirectoryInfo> GetEnumerator()
            {
                return new List<DirectoryInfo>().GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }

            #endregion


        }
    }
}
