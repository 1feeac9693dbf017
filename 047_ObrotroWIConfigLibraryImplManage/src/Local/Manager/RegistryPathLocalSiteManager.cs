/*
 * Locates the site manager assembly and its type through registry values rather than through the
 * base class's folder and default file name. HotfixAwareLocalSiteManager then picks the registry
 * key itself as the highest installed hotfix subkey of its major.minor version, so every registry
 * read made by the base constructor goes to that key.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using Obrotro.Diagnostics;


namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    public abstract class RegistryPathLocalSiteManager : LocalSiteManager
    {
        #region Registry Keys/Values
        /// <summary>
        /// Holds the full path that the base constructor passes to Assembly.LoadFrom.
        /// </summary>
        private const string SITE_TOOL_PATH_REG_VALUE = @"Site Tool Path";
        /// <summary>
        /// Holds the name of the type that the base constructor looks up in that assembly.
        /// </summary>
        private const string SITE_TOOL_CLASS_REG_VALUE = @"Site Tool Class";
        #endregion

        #region LocalSiteManager Overrides
        public override string SiteMgrTypeName
        {
            // Read again on each access. A missing value gives null, which fails the type lookup
            // in the base constructor and surfaces as FAILED_TO_START.
            get { return GetRegistryEntry(this.SiteMgrRegKeyPath, SITE_TOOL_CLASS_REG_VALUE); }
        }

        // Indicates location of SiteMgr.exe
        protected override string GetBinaryLocation()
        {
            // A null result, from a missing key or value, makes the base constructor throw
            // REGISTRY_ENTRY_MISSING before it loads anything.
            return GetRegistryEntry(this.SiteMgrRegKeyPath, SITE_TOOL_PATH_REG_VALUE);
        }

        #endregion
    }

    public abstract class HotfixAwareLocalSiteManager : RegistryPathLocalSiteManager
    {
        #region HotfixAwareLocalSiteManager Overrides
        private static string BASE_REG_KEY_PATH = @"SOFTWARE\Obrotro\Web Interface";

        /// <summary>
        /// Selects the subkey with the highest hotfix number for this major.minor version. For
        /// example, for "4.5" with subkeys "4.5.0", "4.5.3" and "4.5.12", it returns
        /// "SOFTWARE\Obrotro\Web Interface\4.5.12".
        /// </summary>
        public override string SiteMgrRegKeyPath
        {
            get
            {

                // Fix for MR07-103 
                string versionPath = this.Version.MajorMinor.Version;
                try
                {
                    RegistryKey versionKey = Registry.LocalMachine.OpenSubKey(BASE_REG_KEY_PATH);
                    if (versionKey != null && versionKey.GetSubKeyNames() != null)
                    {
                        List<int> hotfixList = new List<int>();
                        foreach (String subKey in versionKey.GetSubKeyNames())
                        {
                            if (subKey.StartsWith(versionPath))
                            {
                                // found a version key that matches?
                                try
                                {
                                    string[] tokens = subKey.Split(new char[] { '.' });
                                    if (tokens.Length == 3)
                                    {
                                        int hotfixNumber = Int32.Parse(tokens[2]);
                                        hotfixList.Add(hotfixNumber);
                                    }
                                }
                                catch
                                {
                                    // some deformed version number must not be parseable!
                                }
                            }
                        }

                        // Find the highest hotfix number in the list
                        int highestHotfix = 0;
                        // highestHotfix starts at 0, so when no subkey matched, the path returned
                        // below still ends in ".0".
                        foreach (int hotfixNumber in hotfixList)
                        {
                            if (hotfixNumber >= highestHotfix)
                            {
                                highestHotfix = hotfixNumber;
                            }
                        }

                        return BASE_REG_KEY_PATH + @"\" + versionPath + @"." + highestHotfix;
                    }
                }
                catch
                {
                }
                // Reached only when the base key is absent or reading it threw.
                return BASE_REG_KEY_PATH + @"\" + versionPath + @"." + "0";
            }
        }
        #endregion
    }
}
