using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Obrotro.WorkflowStudio.Helpers.GAC
{
    /// <summary>
    /// Walks the global assembly cache for the installer cmdlets (111) and the designer's Add
    /// Reference window (002): each GetNextAssembly call hands back the display name
    /// ("Name, Version=v, Culture=c, PublicKeyToken=t") of the next cached assembly whose name
    /// matches, then null. The cache is read from its folders: GAC, GAC_MSIL, GAC_32 and GAC_64
    /// under %windir%\assembly and %windir%\Microsoft.NET\assembly on Windows, and the gac folder
    /// beside Mono's class libraries.
    /// </summary>
    public class AssemblyCacheEnum
    {
        private readonly List<string> names = new List<string>();
        private int next;

        /// <param name="assemblyName">Null for every cached assembly; else a simple name or a
        /// display name, whose Version, Culture and PublicKeyToken, when given, must match too.</param>
        public AssemblyCacheEnum(string assemblyName)
        {
            AssemblyName filter = (assemblyName == null) ? null : new AssemblyName(assemblyName);
            foreach (string cacheFolder in CacheFolders())
            {
                if (!Directory.Exists(cacheFolder))
                {
                    continue;
                }
                foreach (string nameFolder in Directory.GetDirectories(cacheFolder))
                {
                    string name = Path.GetFileName(nameFolder);
                    if (filter != null && !string.Equals(name, filter.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    foreach (string entryFolder in Directory.GetDirectories(nameFolder))
                    {
                        string displayName = DisplayName(name, Path.GetFileName(entryFolder));
                        if (displayName != null && Matches(filter, new AssemblyName(displayName)))
                        {
                            names.Add(displayName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The display name of the next matching assembly, or null once all have been returned.
        /// </summary>
        public string GetNextAssembly()
        {
            return (next < names.Count) ? names[next++] : null;
        }

        // An entry folder is "version_culture_token", with a "v4.0_" runtime prefix in the .NET 4
        // cache; the culture part is empty for neutral assemblies.
        private static string DisplayName(string name, string entry)
        {
            if (entry.StartsWith("v", StringComparison.OrdinalIgnoreCase) && entry.IndexOf('_') > 0)
            {
                entry = entry.Substring(entry.IndexOf('_') + 1);
            }
            string[] parts = entry.Split('_');
            if (parts.Length != 3)
            {
                return null;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}, Version={1}, Culture={2}, PublicKeyToken={3}",
                name, parts[0], (parts[1].Length == 0) ? "neutral" : parts[1], parts[2]);
        }

        private static bool Matches(AssemblyName filter, AssemblyName found)
        {
            if (filter == null)
            {
                return true;
            }
            if (filter.Version != null && filter.Version != found.Version)
            {
                return false;
            }
            if (filter.CultureInfo != null && filter.CultureInfo.Name != found.CultureInfo.Name)
            {
                return false;
            }
            byte[] token = filter.GetPublicKeyToken();
            return token == null || BitConverter.ToString(token) == BitConverter.ToString(found.GetPublicKeyToken() ?? new byte[0]);
        }

        private static IEnumerable<string> CacheFolders()
        {
            string windir = Environment.GetEnvironmentVariable("windir");
            if (!string.IsNullOrEmpty(windir))
            {
                foreach (string root in new string[] { Path.Combine(windir, "assembly"), Path.Combine(windir, Path.Combine("Microsoft.NET", "assembly")) })
                {
                    foreach (string cache in new string[] { "GAC", "GAC_MSIL", "GAC_32", "GAC_64" })
                    {
                        yield return Path.Combine(root, cache);
                    }
                }
            }
            // Mono: <prefix>/lib/mono/gac beside <prefix>/lib/mono/4.5.
            yield return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(object).Assembly.Location)), "gac");
        }
    }
}
