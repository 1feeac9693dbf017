using System;
using System.Web;
using Obrotro.ObtaNo.Configuration;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// A collection of functions and subroutines that can be referenced throughout
    /// the application to extract values from the current browser.
    /// </summary>
    public sealed class BrowserUtility
    {
        #region "Constructor and Destructor"

        ///<summary>
        /// The BrowserUtility only has static members and is not instantiated.
        ///</summary>
        private BrowserUtility() { }
        #endregion

        #region "Properties"

        ///<summary>
        /// Gets the Internet Explorer version of the current browser.
        ///</summary>
        public static string IEVersion
        {
            get
            {
                string result = String.Empty;

                HttpContext current = HttpContext.Current;
                // Returns an empty string outside a request.
                if (null != current)
                    result = UrlBuilder.GetIEVersion(current.Request.UserAgent);

                return result;
            }
        }
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Checks whether the user browser is supported.
        /// </summary>
        public static void CheckBrowserSupport()
        {
            HttpContext context = HttpContext.Current;

            // The unsupported-browser page itself is exempt, otherwise it would keep redirecting
            // to itself. Outside a request nothing is checked.
            if (null != context && -1 == context.Request.Path.IndexOf("nonscape.aspx"))
            {
                if (!UrlBuilder.IsSupportedBrowser(context.Request.UserAgent))
                    UrlUtility.AppRedir("nonscape.aspx");
            }
        }

        public static string GetLanguage(HttpRequest request)
        {
            // Falls back to "en-US" when the Accept-Language header is missing or empty. Otherwise
            // the first entry is used exactly as the browser sent it, so any ";q=" weight stays
            // attached.
            string lang = "en-US";

            if (null != request)
            {
                string[] userLangs = request.UserLanguages;

                if (null != userLangs && 0 < userLangs.Length)
                    lang = userLangs[0];
            }

            return lang;
        }
        #endregion
    }
}
