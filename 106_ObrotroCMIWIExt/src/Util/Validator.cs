using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;

namespace Obrotro.CMI.WIExt.Util
{
    /// <summary>
    /// Utility class for validation.
    /// </summary>
    public class Validator
    {
        /// <summary>
        /// Static class - Not meant to be instantiated (private constructor)
        /// </summary>
        private Validator() { }

        #region Lengths

        /// <summary>
        /// The maximum number of Radius servers that can be specified in a radius server list
        /// </summary>
        public const int MAX_RADIUS_SERVERS = 512;

        /// <summary>
        /// The maximum window size
        /// </summary>
        public const int MAX_WINDOW_SIZE = 32767;

        #endregion

        #region Invalid Characters

        /// <summary>
        /// A farm name containing any one of these characters is rejected; an empty name passes.
        /// </summary>
        private const string CHARS_INVALID_IN_FARM_NAMES = "\\/;:.*?=<>|[]()'\"#";

        #endregion

        #region Valid Characters in various fields

        /// <summary>
        /// Beyond ASCII letters and digits, site paths may contain only slash, hyphen, underscore
        /// and space.
        /// </summary>
        private const string NON_ALPHANUMERIC_CHARS_VALID_IN_SITE_PATHS = "/-_ ";
        /// <summary>
        /// Beyond ASCII letters and digits, client config names may contain only hyphen and
        /// underscore.
        /// </summary>
        private const string NON_ALPHANUMERIC_CHARS_VALID_IN_CLIENT_NAMES = "-_";

        #endregion


        #region Common Invariant Strings

        private const string CONFIG_NAME_EXTENSION = "xml";
        private const string ACCOUNT_SELF_SERVICE_PATH = "/MPMService/";
        private const string HTTPS = "https://";
        private const string HTTP = "http://";
        private const char LOCALE_SEPARATOR = '_';

        #endregion

        #region Primitive Parsing and normalisation methods

        /// <summary>
        /// Validates if Server can be parsed to valid server name.
        /// </summary>
        /// <param name="address">Server Name (String).</param>
        /// <returns>If Server Name can be parsed to valid server name. </returns>
        public static bool IsValidServerName(string address)
        {

            // CheckHostName returns Unknown for null, empty and malformed input, so DNS names,
            // single-label names, IPv4 and IPv6 addresses all pass.
            UriHostNameType uriHost  = Uri.CheckHostName(address);
            return uriHost != UriHostNameType.Unknown;
        }

        /// <summary>
        /// Validates if FQDN is valid.
        /// </summary>
        /// <param name="fqdn">FQDN (String).</param>
        /// <returns>If fqdn is valid. </returns>
        public static bool IsValidFQDN(string fqdn)
        {
            bool isValid = true;
            char[] dotSeparator = new char[] { '.' };
            // Throws on null. "host.example.com" gives three labels and passes; "host" gives one
            // label and fails, as do "a..b" and a name with a trailing dot, which leave an empty
            // label.
            string[] parts = fqdn.Trim().Split(dotSeparator);
            const string hostNamePattern = @"^[\da-zA-Z-]+$";

            // Only 2 to 127 labels are accepted.
            if (parts.Length > 1 && 
                parts.Length < 128)
            {
                foreach (string part in parts)
                {
                    // Each label must be 1 to 63 characters of letters, digits and hyphens, and
                    // must not start with a hyphen.
                    if (part.Length == 0 || 
                        part.Length > 63 || 
                        part.StartsWith("-") || 
                        !Regex.IsMatch(part, hostNamePattern))
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            else
                isValid = false;

            return isValid;
        }

        /// <summary>
        /// Check if the URL is a valid base URL or a well-formed relative URL.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool IsValidBaseOrRelativeURL(string url)
        {
            // Absolute http or https URLs pass; otherwise the result is whether the string is a
            // well-formed relative URI.
            bool baseURL = IsValidBaseURL(url);

            bool relativeURL = Uri.IsWellFormedUriString(url, UriKind.Relative);
            if (!baseURL)
            {
                return relativeURL;
            }

            return true;
        }

        /// <summary>
        /// Check if the URL given has a file name at the end.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool IsFileNameInURL(string url)
        {
            bool isFile = false;
            // Throws on null. "a/b/page.aspx" is true; "a/b/.hidden" is false because the last
            // segment starts with a dot; "a/b/page." is false because of the trailing dot.
            int lastSlashIndex = url.LastIndexOf('/');
            int lastDotIndex = url.LastIndexOf('.');
            
            if (lastSlashIndex == -1)
            {
                isFile = (lastDotIndex == -1)? false : true;
            }
            else
            {
                isFile = lastDotIndex > lastSlashIndex && url[lastSlashIndex + 1] != '.' ;

            }

            isFile = isFile && lastDotIndex != url.Length - 1;

            return isFile;        
        }

        public static bool IsValidBaseURL(string url)
        {
            bool isValid = false;
            Uri uri = null;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                isValid = uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
            }

            return isValid;
        }

        /// <summary>
        /// Normalises and encodes a URL
        /// </summary>
        /// <param name="path">URL</param>
        /// <returns>Normalised and Encoded URL</returns>
        public static string NormaliseAndEncodeSiteURL(string url)
        {
            // Normalising runs first so the leading and trailing slashes are in place before
            // encoding: " a b " becomes "/a b/" and then "/a%20b/".
            return System.Web.HttpUtility.UrlPathEncode(NormaliseSitePath(url));
        }

        /// <summary>
        /// Builds a normalised site path out of a user entered site path
        /// </summary>
        /// <param name="path">User entered site path</param>
        /// <returns>Normalised version of the supplied site path</returns>
        public static string NormaliseSitePath(string path)
        {
            // Trim
            string noSlash = path.Trim();
            
            // Remove duplicate slashes
            string[] bits = noSlash.Split(new char[] {'/'});
            // Splitting on slash and skipping empty pieces collapses repeated slashes, so "
            // //foo//bar " becomes "/foo/bar/". Blank input yields "/". The result always starts
            // and ends with a slash. Throws on null.
            StringBuilder buff = new StringBuilder();
            // Append leading slash - always need leading slash!
            buff.Append("/");
            foreach (string bit in bits)
            {
                if (bit.Length > 0)
                {
                    buff.Append(bit);
                    buff.Append("/");
                }
            }
            return buff.ToString();
        }

        #endregion

        #region Validation

        /// <summary>
        /// Validates the supplied string for site path validity
        /// </summary>
        /// <param name="path">String to validate</param>
        /// <returns>Whether or not the string is a valid site path</returns>
        public static bool IsValidSitePath(string path)
        {
            // An empty string passes, because there is no character to check.
            return IsValidBasicLatinStringString(path, NON_ALPHANUMERIC_CHARS_VALID_IN_SITE_PATHS);
        }

        /// <summary>
        /// Validates a web server URL to see if it represents a web directory for an XML Service.
        /// </summary>
        /// <param name="uriStr">URL</param>
        /// <returns>Validity as an XML service URL to use for PTC and Localhost updates to XML Cached Web Sites</returns>
        public static bool IsValidUpdateUrl(string uriStr)
        {
            if (uriStr == null || uriStr.Length == 0)
                return false;

            bool isValid = false;
            Uri uri = null;
            if (Uri.TryCreate(uriStr, UriKind.Absolute, out uri))
            {
                if (uri.IsWellFormedOriginalString() && Uri.CheckSchemeName(uri.Scheme) && Uri.CheckHostName(uri.Host) != UriHostNameType.Unknown)
                {
                    if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    {
                        // Segments always holds the root "/", so more than one segment means a
                        // path exists, and the last segment is then compared with the two script
                        // names.
                        if (uri.Query.Length == 0 && uri.Segments.Length > 1)
                        {
                            if (uri.Segments[uri.Segments.Length - 1] == RELOAD_CONFIG_SCRIPT_NAME_ASPX || uri.Segments[uri.Segments.Length - 1] == RELOAD_CONFIG_SCRIPT_NAME_JSP)
                                isValid = true;
                        }
                    }
                }
            }
            return isValid;
        }

        internal const string RELOAD_CONFIG_SCRIPT_NAME_ASPX = "reloadConfiguration.aspx";
        internal const string RELOAD_CONFIG_SCRIPT_NAME_JSP = "reloadConfiguration.jsp";

        /// <summary>
        /// Checks if the supplied string is a valid LDAP server URL.
        /// </summary>
        /// <param name="serverURL"></param>
        /// <returns></returns>
        public static bool IsValidLDAPServerURL(string serverURL)
        {
       
            bool valid = false;


            // Throws on null. The scheme match ignores case.
            if (serverURL.ToLower().StartsWith(LDAP) || serverURL.ToLower().StartsWith(LDAPS))
            {
                // extract the server name from url;
                string schemeSeparator = "://";
                int start = serverURL.IndexOf(schemeSeparator) + schemeSeparator.Length;

                // get the port, if any
                int PortSeparatorIndex = 0;
                string address = "";

                // If there is only one instance of PortSeperator then its not IPV6
                if (serverURL.IndexOf(":") == serverURL.LastIndexOf(":"))
                {
                    address = serverURL.Substring(start);
                    address = address.TrimEnd('/');
                    valid = !address.Contains("/");
                }
                else
                {
                    address = Obrotro.CMI.WIExt.Util.UIStringsHelper.SplitAddressPort(serverURL.Substring(start), out PortSeparatorIndex);

                    if (PortSeparatorIndex > -1)
                    {
                        valid = true;
                    }
                }                

                // only need to validate the server name
                if (valid)
                    valid = IsValidServerName(address);
            }

            return valid;
        }

        /// <summary>
        /// Is valid domain.
        /// Max length per label 63, including whitespace and periods.
        /// This method allows localized URLs to be specified also
        /// </summary>
        /// <param name="domain">Doman name.</param>
        /// <returns>boolean result.</returns>
        public static bool IsValidDomain(string domain)
        {
            bool valid = false;

            // Accepts 1 to 67 characters drawn only from ASCII letters, digits, hyphen and dot,
            // not starting with a hyphen.
            if (domain.Length > 0 && // length = 0
                domain.Length <= 67 && // max length is 63 + 4
                domain.IndexOf(" ") < 0 && //Can't contain spaces
                (domain.IndexOf("-") != 0) && // Can't start with '-'
                (domain.IndexOf("-") != domain.Length - 1) && // Can't end with '-'
                !Regex.Match(domain, @"[^a-zA-Z0-9-.]").Success)
            {
                valid = true;
            }   

            return valid;
        }

        /// <summary>
        /// Is valid UPN suffix (gpo = http://gpo/).
        /// </summary>
        /// <param name="upnSuffix">UPN Suffix.</param>
        /// <returns>Boolean result.</returns>
        public static bool IsValidUPNSuffix(string upnSuffix)
        {
            bool valid = false;

            // Any "@" rejects the suffix; otherwise the domain rules apply.
            if (upnSuffix.IndexOf("@") < 0)
                valid = IsValidDomain(upnSuffix);

            return valid;
        }

        /// <summary>
        /// Is valid context.
        /// Some contextes might contain space i.e "..OU=HR + Americas/OU=DC=HR"
        /// Microsoft doesn't support white space in the context (Length <> 0).
        /// </summary>
        /// <param name="context">Context (String).</param>
        /// <returns>Boolean result.</returns>
        public static bool IsValidContext(string context)
        {
            // Only one non-whitespace character is required, and inner spaces are allowed. Throws
            // on null.
            return (context.Trim().Length > 0);
        }

        private const string LDAPS           = "ldaps://";
        private const string LDAP            = "ldap://";

        /// <summary>
        /// Validates if farm name may be used in Obrotro administrator users.
        /// </summary>
        /// <param name="farmName">Farm name (String).</param>
        /// <returns>Validate result (Boolean).</returns>
        public static bool IsValidFarmName(string farmName)
        {
            char [] cc = (CHARS_INVALID_IN_FARM_NAMES).ToCharArray();
            int index = farmName.IndexOfAny(cc);

            return index < 0;
        }

        /// <summary>
        /// Check if the supplied url is a valid account self service URL.
        /// </summary>
        /// <param name="url">Account Self Service URL</param>
        /// <returns></returns>
        public static bool IsValidAccountSelfServiceURL(string url)
        {
            bool valid = false;

            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                // Requires https and a host that passes IsValidFQDN, so a single-label host such
                // as "server" fails.
                valid = uri.Scheme == Uri.UriSchemeHttps && IsValidFQDN(uri.Host);
            }

            return valid;
        }
        
        /// <summary>
        /// Verifies whether given string ends with an extension.
        /// </summary>
        /// <param name="name">Object ref. to config. name string.</param>
        /// <returns>Whether string is valid.</returns>
        public static bool IsValidClientConfigName(ref string name)
        {
            bool isValid = true;

            char [] sep = {'.'};
            // The name is rewritten through the ref parameter: "client" becomes "client.xml" and
            // "client.XML" becomes "client.xml", while "client.txt" and "a.b.xml" fail. The
            // rewrite happens even if the base-name check below then fails.
            string [] toks = name.Split(sep);

            switch(toks.Length)
            {
                case 1:
                    name = name + '.' + CONFIG_NAME_EXTENSION;
                    break;

                case 2:
                    // Hey, we can be nice. "xml" doesn't have to be lower case. It's always going to be .xml.
                    if (toks[1] != CONFIG_NAME_EXTENSION)
                    {
                        if(toks[1].ToLower() == CONFIG_NAME_EXTENSION)
                        {
                            name = toks[0] + '.' + CONFIG_NAME_EXTENSION;
                        }
                        else
                        {
                            isValid = false;
                        }
                    }
                    break;

                default:
                    isValid = false;
                    break;
            }

            if (isValid)
            {
                // toks[0] was taken before any rewrite, so only the base name is checked.
                isValid = IsValidBasicLatinStringString(toks[0], NON_ALPHANUMERIC_CHARS_VALID_IN_CLIENT_NAMES);
            }

            return isValid;
        }


        /// <summary>
        /// Validates that a string contains only valid characters.
        /// </summary>
        /// <param name="toTest">Substring to test.</param>
        /// <param name="additionalChars">A string containing additional valid characters.</param>
        /// <returns>True if substring is valid.</returns>
        private static bool IsValidBasicLatinStringString(string toTest, string additionalChars)
        {
            bool isValid = true;
            char c;
            foreach (char c_loopVariable in toTest)
            {
                c = c_loopVariable;

                // The c > 127 test rejects non-ASCII first, because IsLetterOrDigit alone would
                // accept letters and digits from other scripts.
                if (c > 127 || (!Char.IsLetterOrDigit(c) && additionalChars.IndexOf(c) == -1))
                {
                    isValid = false;
                    break;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Check if the given port is valid.
        /// </summary>
        /// <param name="port">String representation of port</param>
        /// <param name="portNum">numeric value of port</param>
        /// <returns>true if port is valid</returns>
        public static bool IsValidPortNumber(string port, out int portNum)
        {
            // Throws on null. Unparsable or overflowing text leaves portNum at -1. An out-of-range
            // number such as 70000 is still returned in portNum even though the result is false.
            port = port.Trim();
            portNum = -1;
            try
            {
                portNum = int.Parse(port);
            }
            catch (Exception) { }

            return IsValidPortNumber(portNum);
        }

        /// <summary>
        /// Check if the given port is valid.
        /// </summary>
        /// <param name="portNum">numeric value of port</param>
        /// <returns>true if port is valid</returns>
        public static bool IsValidPortNumber(int portNum)
        {
            // Port 0 is rejected.
            bool isValid = (portNum >= 1 && portNum <= 65535);
            return isValid;
        }

        /// <summary>
        /// Validates whether the given locale string is of the form <language>_<country>_<userValue>
        /// <para>
        /// <language> and <country> may not be empty, <userValue> may be empty
        /// <para>
        /// <language>,<country> may only be alphabetic
        /// <userValue> may contain alphanumeric characters and underscores
        /// <para>
        /// none of these can be white-space only
        /// </summary>
        /// <param name="locale"></param>
        /// <returns></returns>
        public static bool IsValidLocale(string locale)
        {
            char[] separator = { LOCALE_SEPARATOR };

            bool isValid = false;

            if (locale.Length > 0)
            {
                // Splitting into at most three parts keeps further underscores in the user value,
                // so "en_US_my_value" gives "en", "US" and "my_value". "en" alone is valid.
                string[] parts = locale.Split(separator, 3);

                isValid =   ContainsAlphaOnly(parts[0]) &&
                            !UIStringsHelper.IsTrimmedEmpty(parts[0]);

                if (isValid && parts.Length > 1)
                {
                    isValid =   ContainsAlphaOnly(parts[1]) &&
                                !UIStringsHelper.IsTrimmedEmpty(parts[1]);
                }

                if (isValid && parts.Length > 2)
                {
                    // Besides letters, digits and underscores, the user value may also contain
                    // dots and "@". It is checked after trimming.
                    isValid =   !Regex.IsMatch(parts[2].Trim(), @"[^a-zA-Z0-9_\.@]") &&
                                !UIStringsHelper.IsTrimmedEmpty(parts[2]);
                }
            }

            return isValid;
        }
        
        private static bool ContainsAlphaOnly(string str)
        {
            // An empty string passes here; the caller checks emptiness separately.
            return (!Regex.IsMatch(str, @"[^a-zA-Z]"));
        }
       
        /// <summary>
        /// Validates the filename specified is valid one or not.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>True for a valid filename, False for an invalid filename.</returns>
        public static bool IsValidPath(string path)
        {
            bool fileStatus = false;
            if( !(String.IsNullOrEmpty(path)) )
            {
                // Backslash is removed from the invalid set so directory separators are allowed.
                // Forward slash, colon, wildcards, quotes and angle brackets are still rejected.
                List<char> invalidFileNameChars = new List<char>(System.IO.Path.GetInvalidFileNameChars());

                invalidFileNameChars.Remove('\\');
                fileStatus = path.IndexOfAny(invalidFileNameChars.ToArray()) < 0;
            }

            return fileStatus;
        }
        #endregion
    }
}
