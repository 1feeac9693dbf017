using System;
using System.IO;

namespace Obrotro.WorkflowStudio.Helpers
{
    /// <summary>
    /// Path and setting helpers for values read from configuration files.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Replaces %NAME% references with the values of the environment variables. A null value
        /// stays null.
        /// </summary>
        public static string ExpandEnvironmentVariables(string value)
        {
            if (value == null)
                return null;
            return Environment.ExpandEnvironmentVariables(value);
        }

        /// <summary>
        /// Expands the environment variables of a configured path; a relative path is taken from
        /// the folder of the running program. A null or empty value is returned as it is.
        /// </summary>
        public static string GetDefaultPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            path = ExpandEnvironmentVariables(path);
            if (!Path.IsPathRooted(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            return path;
        }
    }
}
