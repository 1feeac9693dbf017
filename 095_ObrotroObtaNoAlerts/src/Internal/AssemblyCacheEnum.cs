using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Enumerates the assemblies of the global assembly cache that match a name, returning their
    /// display names one at a time. It reads the cache folders of the running framework: the
    /// GAC_* folders under the Windows folder, or Mono's gac folder beside its class libraries.
    /// </summary>
    internal sealed class AssemblyCacheEnum
    {
        private readonly Queue<string> _found = new Queue<string>();

        /// <param name="assemblyName">A simple name ("System.Web") or a display name with a
        /// Version, which then must match too; null enumerates every assembly.</param>
        public AssemblyCacheEnum(string assemblyName)
        {
            AssemblyName pattern = (assemblyName == null) ? null : new AssemblyName(assemblyName);
            foreach (string root in GetCacheRoots())
            {
                if (!Directory.Exists(root))
                {
                    continue;
                }
                string[] nameDirs = (pattern == null) ? Directory.GetDirectories(root)
                    : new string[] { Path.Combine(root, pattern.Name) };
                foreach (string nameDir in nameDirs)
                {
                    if (!Directory.Exists(nameDir))
                    {
                        continue;
                    }
                    foreach (string versionDir in Directory.GetDirectories(nameDir))
                    {
                        // Folder names are "[v4.0_]version_culture_token", the culture being
                        // empty for neutral assemblies: "v4.0_4.0.0.0__b03f5f7f11d50a3a".
                        string folder = Path.GetFileName(versionDir);
                        if (folder.StartsWith("v", StringComparison.OrdinalIgnoreCase) && folder.IndexOf('_') > 0)
                        {
                            folder = folder.Substring(folder.IndexOf('_') + 1);
                        }
                        string[] parts = folder.Split('_');
                        if (parts.Length != 3)
                        {
                            continue;
                        }
                        if (pattern != null && pattern.Version != null && pattern.Version.ToString() != parts[0])
                        {
                            continue;
                        }
                        _found.Enqueue(String.Format(CultureInfo.InvariantCulture,
                            "{0}, Version={1}, Culture={2}, PublicKeyToken={3}", Path.GetFileName(nameDir), parts[0],
                            parts[1].Length == 0 ? "neutral" : parts[1], parts[2]));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the display name of the next matching assembly, or null when there is none left.
        /// </summary>
        public string GetNextAssembly()
        {
            return (_found.Count > 0) ? _found.Dequeue() : null;
        }

        private static IEnumerable<string> GetCacheRoots()
        {
            string windows = Environment.GetEnvironmentVariable("windir");
            if (!String.IsNullOrEmpty(windows))
            {
                foreach (string cache in new string[] { "GAC", "GAC_MSIL", "GAC_32", "GAC_64" })
                {
                    yield return Path.Combine(Path.Combine(windows, "assembly"), cache);
                    yield return Path.Combine(Path.Combine(windows, @"Microsoft.NET\assembly"), cache);
                }
            }
            // Mono keeps its cache in lib/mono/gac, beside the lib/mono/4.5 class libraries.
            string libraries = Path.GetDirectoryName(typeof(object).Assembly.Location);
            yield return Path.Combine(Path.GetDirectoryName(libraries), "gac");
        }
    }
}
