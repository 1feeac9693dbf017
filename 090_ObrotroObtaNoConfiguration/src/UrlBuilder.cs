using System;
using System.Globalization;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// Builds the addresses of the web console from the configured settings, and reads the
    /// browser from a user agent, for the site and for the services that send links to it.
    /// </summary>
    public static class UrlBuilder
    {
        /// <summary>
        /// The oldest Internet Explorer the console supports.
        /// </summary>
        private const double MinimumIEVersion = 6.0;

        /// <summary>
        /// Returns the absolute address of a page of the console: the scheme (https when
        /// ZTECH_SUPPORT_SSL is true), the web address ZTECH_WEB_ADDR and the application location
        /// ZTECH_LOC, e.g. "http://web01/es/smgr/alerting/default.aspx".
        /// </summary>
        public static string BuildFullAppUrl(string relativeUrl)
        {
            IAppSettings settings = EsConfigurationManager.AppSettings;
            bool secure;
            string scheme = (Boolean.TryParse(settings["ZTECH_SUPPORT_SSL"], out secure) && secure) ? "https://" : "http://";
            return scheme + settings["ZTECH_WEB_ADDR"] + settings.AppLocation.TrimEnd('/') + "/" + relativeUrl.TrimStart('/');
        }

        /// <summary>
        /// Returns the Internet Explorer version named by the user agent ("6.0" for
        /// "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)"), or an empty string for other
        /// browsers.
        /// </summary>
        public static string GetIEVersion(string userAgent)
        {
            if (String.IsNullOrEmpty(userAgent))
                return String.Empty;
            int start = userAgent.IndexOf("MSIE ", StringComparison.Ordinal);
            if (start < 0)
                return String.Empty;
            start += "MSIE ".Length;
            int end = userAgent.IndexOfAny(new char[] { ';', ')' }, start);
            return ((end < 0) ? userAgent.Substring(start) : userAgent.Substring(start, end - start)).Trim();
        }

        /// <summary>
        /// Internet Explorer 6 or later, a Mozilla 5 browser other than Netscape, and the RSAM
        /// client are supported.
        /// </summary>
        public static bool IsSupportedBrowser(string userAgent)
        {
            if (String.IsNullOrEmpty(userAgent))
                return false;
            if (userAgent == "RSAM")
                return true;
            string ieVersion = GetIEVersion(userAgent);
            if (ieVersion.Length > 0)
            {
                double version;
                return Double.TryParse(ieVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out version)
                    && version >= MinimumIEVersion;
            }
            return userAgent.StartsWith("Mozilla/5.0", StringComparison.Ordinal)
                && userAgent.IndexOf("Netscape", StringComparison.OrdinalIgnoreCase) < 0;
        }
    }
}
