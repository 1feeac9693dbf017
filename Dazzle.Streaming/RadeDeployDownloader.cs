using System;
using System.IO;
using Dazzle.DB;

namespace Dazzle.Streaming
{
    /// <summary>
    /// The streamed applications' local copies: each application's files are kept in a folder
    /// named after its id under the raw cache directory.
    /// </summary>
    public static class RadeDeployDownloader
    {
        public static string CacheFolder(string appId)
        {
            return Path.Combine(Config.RawCacheDir, Utils.StoreIdFromStoreName(appId));
        }

        /// <summary>
        /// Removes the local copy of an application that is being uninstalled.
        /// </summary>
        public static void RadeCleanupOnUninstall(string appId)
        {
            string folder = CacheFolder(appId);
            try
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            catch (Exception e)
            {
                Tracer.Install.Error(e, "Cleanup of {0} failed", folder);
            }
        }
    }
}
