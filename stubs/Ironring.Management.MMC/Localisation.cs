// Stands in for Ironring.Management.MMC.Localisation, the snap-in library's string lookup. The
// extensions register their string resources with it and load strings by prefix and id; this
// replacement keeps the registered resource managers in memory and looks strings up in them.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Ironring.Management.MMC.Localisation
{
    /// <summary>
    /// Looks strings up by prefix and id in every registered resource; an id that starts with "$"
    /// names a resource without the "$".
    /// </summary>
    public sealed class LocalisedString
    {
        private static readonly ArrayList s_resourceManagers = new ArrayList();

        private LocalisedString()
        {
        }

        /// <summary>
        /// Registers the resources of an assembly; the latest registration is searched first.
        /// </summary>
        public static void RegisterAssembly(Assembly assembly, string baseName)
        {
            lock (s_resourceManagers)
            {
                s_resourceManagers.Insert(0, new ResourceManager(baseName, assembly));
            }
        }

        /// <summary>
        /// The string of prefix and id, formatted with the arguments when there are any. A string
        /// that no resource holds comes back marked, as "(string key)".
        /// </summary>
        public static string Load(string prefix, string id, params object[] args)
        {
            string key = prefix + (id != null && id.StartsWith("$") ? id.Substring(1) : id);
            string text = null;
            lock (s_resourceManagers)
            {
                foreach (ResourceManager manager in s_resourceManagers)
                {
                    try
                    {
                        text = manager.GetString(key);
                    }
                    catch (MissingManifestResourceException)
                    {
                    }

                    if (text != null)
                    {
                        break;
                    }
                }
            }

            if (text == null)
            {
                return "(string " + key + ")";
            }

            return args == null || args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
        }
    }
}
