// Stand-in for LicenseServerMonitor, the native client library that queries a license server for
// its features and license counts. No license server can be reached here: after the same argument
// checks the client makes, every query is refused (error 4, a new license-server job could not be
// made) and no license information is returned.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace LicenseServerMonitor
{
    /// <summary>
    /// One feature reported by a license server.
    /// </summary>
    public class LSM_LicenseInfo
    {
        public string ServerName { get; set; }
        public string FeatureName { get; set; }
        public string Version { get; set; }
        /// <summary>Vendor flags such as "LT=...;GP=...;CL=...;SA=...;ODP=...".</summary>
        public string VendorString { get; set; }
        public int DaysToExpire { get; set; }
        public int PermLicenseCount { get; set; }
        public int TotalLicenseCount { get; set; }
        public int InUseLicenseCount { get; set; }
        public int OverdraftLicenseCount { get; set; }
    }

    public static class LSMHelper
    {
        /// <summary>Longest license server name the client accepts.</summary>
        public const int MaxServerNameLength = 255;

        /// <summary>
        /// Fills licenseInfo (by feature) and returns 0, or returns a non-zero error and adds
        /// "code,detail" lines to msgs (1 empty server name, 2 empty port, 3 name too long,
        /// 4 no job could be made with the license server).
        /// </summary>
        public static int GetLicenseInfo(string server, string port, Dictionary<string, LSM_LicenseInfo> licenseInfo,
            StringCollection msgs, bool testConnectionOnly)
        {
            if (string.IsNullOrEmpty(server))
                return Fail(msgs, 1, string.Empty);
            if (string.IsNullOrEmpty(port))
                return Fail(msgs, 2, server);
            if (server.Length > MaxServerNameLength)
                return Fail(msgs, 3, server);
            return Fail(msgs, 4, server + ":" + port);
        }

        private static int Fail(StringCollection msgs, int code, string detail)
        {
            msgs.Add(code + "," + detail);
            return code;
        }
    }
}
