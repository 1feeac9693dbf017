using System;
using System.Globalization;

namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
    /// <summary>
    /// ApplicationAndBrowserName returns null only when both names are null, and compares them
    /// case-sensitively. SQLDate formats invariantly on a 24-hour clock and does not convert the
    /// value, so callers must pass UTC already.
    /// </summary>
    public class ReportFormatting
    {
        /// <summary>
        /// Take and application name and browser name and return a text field suitable
        /// for display
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="browserName"></param>
        /// <returns></returns>
        public static string ApplicationAndBrowserName(string appName, string browserName)
        {
            // If application name is null get the name of the browser used
            if (appName == null)
                return browserName;

            // If there is no browserName, or both names are the same,
            // don't show both names
            if (browserName == null || appName.Equals(browserName))
                return appName;

            // If both names exist but are different, show them both
            else 
                return appName + " (" + browserName + ")";
        }

        /// <summary>
        /// Return a string containing DateTime.UTC formatted for insertion into SQL query
        /// </summary>
        public static string SQLDate(DateTime UTCDateTime)
        {
            // Create formated date
            return UTCDateTime.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo); ;
        }
    }
}
