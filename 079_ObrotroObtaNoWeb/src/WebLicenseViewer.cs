using System;
using System.Web;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Gives the web application cached access to the license server information.
    /// </summary>
    public static class WebLicenseViewer
    {
        private const string k_LS_CACHE_NAME = "LicenseViewer";

        /// <summary>
        /// Returns the cached license viewer, creating it if needed.
        /// </summary>
        public static Obrotro.ObtaNo.Licensing.LicenseViewer GetLicenseViewer()
        {
            return GetLicenseViewer(false);
        }

        /// <summary>
        /// Returns the cached license viewer. A new one is created and cached for 15 minutes
        /// when none is cached or when forced.
        /// </summary>
        /// <param name="Force">Create a new viewer even if one is cached</param>
        public static Obrotro.ObtaNo.Licensing.LicenseViewer GetLicenseViewer(bool Force)
        {
            // Needs a live request, since HttpContext.Current is read, and an App_RegPath
            // application entry; ToString throws if that entry is missing.
            string regPath = HttpContext.Current.Application["App_RegPath"].ToString();
            // The key ignores regPath, so a cached viewer is returned even if App_RegPath has
            // changed, until it expires or is forced.
            string cacheName = k_LS_CACHE_NAME;

            Obrotro.ObtaNo.Licensing.LicenseViewer viewer = (Obrotro.ObtaNo.Licensing.LicenseViewer)CacheUtility.Get(cacheName);
            // Force replaces the shared entry, so every later caller gets the new viewer.
            if (viewer == null || Force)
            {
                viewer = new Obrotro.ObtaNo.Licensing.LicenseViewer(regPath);
                TimeSpan expiry = new TimeSpan(0, 15, 0);
                CacheUtility.Set(cacheName, viewer, expiry);
            }
            return viewer;
        }

        /// <summary>
        /// Tests the connection to the given license server.
        /// </summary>
        public static Obrotro.ObtaNo.Licensing.LicenseViewer.LSState TestLicenseServerConnection(string LicenseServerName, string LicenseServerPort)
        {
            Obrotro.ObtaNo.Licensing.LicenseViewer viewer = GetLicenseViewer(false);
            return viewer.TestLicenseServerConnection(LicenseServerName, LicenseServerPort);
        }

        public static Obrotro.ObtaNo.Licensing.LicenseViewer.LSState LicenseServerState
        {
            // Each read goes through the cache, so reads around expiry may come from different
            // viewers.
            get { return GetLicenseViewer(false).LicenseServerState; }
        }

        public static string DebugInfo
        {
            get { return GetLicenseViewer(false).DiagInfo(); }
        }

        public static string LicenseServerVersion
        {
            get { return GetLicenseViewer(false).LicenseServerVersion; }
        }
    }
}
