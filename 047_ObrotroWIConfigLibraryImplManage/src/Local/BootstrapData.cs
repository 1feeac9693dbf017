/*
 * Holds the key=value settings read from a site's bootstrap file and turns them into a
 * configuration source and an authentication point. LoadFrom clears the table and fills it from
 * the reader. It then derives ConfigSource and AuthPoint from the fresh values, in that order, and
 * SaveTo writes the table back out. The site version given to the constructor steers both
 * derivations: 5.0 and above read the AuthenticationPoint key while older sites use the Federated
 * flag, and 4.5 and above parse the remote location in the newer comma and colon format. The two
 * static parsers can also be called on their own and report a malformed location with a
 * LocalSiteManagerException.
 */
using System;
using System.IO;
using System.Collections;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.WI.ConfigLibraryImpl.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
    /// <summary>
    /// Contains bootstrap data.
    /// </summary>
    public class BootstrapData
    {
        /// <summary>
        /// Key names as they appear left of '=' in the bootstrap file; lookups on them are
        /// case-sensitive because the Hashtable uses default string equality.
        /// </summary>
        internal const string KEY_SITE_DISPLAY_NAME = "SiteName";
        internal const string KEY_COMPONENTID = "SiteIDRoot";
        internal const string KEY_CONFIG_SOURCE_TYPE = "ConfigurationSourceType";
        internal const string KEY_CONFIG_SOURCE_LOCATION = "ConfigurationLocation";
        internal const string KEY_ADFS = "Federated";
        internal const string KEY_AUTH_POINT = "AuthenticationPoint";
        internal const string KEY_AG_AUTH_SERVICE_URL = "AGAuthServiceURL";
        internal const string KEY_AG_PROMPT_PASSWORD = "AGPromptPassword";

        /// <summary>
        /// ConfigurationSourceType values; only an exact, case-sensitive "Local" selects a local
        /// source, and any other value, including a missing key, is treated as remote.
        /// </summary>
        internal const string VAL_CONFIG_SOURCE_TYPE_LOCAL = "Local";
        internal const string VAL_CONFIG_SOURCE_TYPE_REMOTE = "ConfigurationService";

        /// <summary>
        /// Flag values for Federated and AGPromptPassword, compared ignoring case, so "on" or "ON"
        /// also switch a flag on; anything else, or an absent key, counts as off.
        /// </summary>
        internal const string VAL_ON = "On";
        internal const string VAL_OFF = "Off";

        /// <summary>
        /// AuthenticationPoint values for 5.0 and later sites, matched exactly and case-sensitively
        /// in GetAuthPoint, unlike the On flag.
        /// </summary>
        internal const string VAL_AUTH_POINT_WI = "WebInterface";
        internal const string VAL_AUTH_POINT_AG = "AccessGateway";
        internal const string VAL_AUTH_POINT_ADFS = "ADFS";
        internal const string VAL_AUTH_POINT_3RD_PARTY = "3rdParty";
        internal const string VAL_AUTH_POINT_WEBSERVER = "WebServer";

        /// <summary>
        /// Raw trimmed key/value strings from the last LoadFrom; SaveTo writes exactly this table,
        /// so values changed through SetBootstrapValue are persisted too.
        /// </summary>
        private Hashtable m_Data = new Hashtable();
        /// <summary>
        /// Site version that decides which key and which location format GetAuthPoint and
        /// GetConfigurationSource use.
        /// </summary>
        private IVersion m_Version;
        /// <summary>
        /// Derived objects, refreshed only when LoadFrom gets that far; Clear does not reset them,
        /// so after a failed load they may still hold values from an earlier load or be null.
        /// </summary>
        private IConfigurationSource m_ConfigurationSource;
        private IAuthPoint m_authPoint;

        /// <summary>
        /// The version is kept for the object's life and read only while LoadFrom derives
        /// ConfigSource and AuthPoint.
        /// </summary>
        public BootstrapData(IVersion ver)
        {
            m_Version = ver;
        }

        /// <summary>
        /// Setting null removes SiteName from the table, so it is left out of the next SaveTo
        /// rather than written as empty.
        /// </summary>
        public String DisplayName
        {
            get
            {
                return GetBootstrapValue(KEY_SITE_DISPLAY_NAME);
            }

            set
            {
                SetBootstrapValue(KEY_SITE_DISPLAY_NAME, value);
            }
        }

        /// <summary>
        /// Returns null when SiteIDRoot is absent from the loaded file.
        /// </summary>
        public String ComponentId
        {
            get
            {
                return GetBootstrapValue(KEY_COMPONENTID);
            }
        }

        /// <summary>
        /// Returns the raw ConfigurationLocation text unparsed; for remote sources the same key
        /// holds the server list that GetConfigurationSource parses.
        /// </summary>
        public String LocalConfigurationFileName
        {
            get
            {
                return GetBootstrapValue(KEY_CONFIG_SOURCE_LOCATION);
            }
        }

        public IConfigurationSource ConfigSource
        {
            get
            {
                return m_ConfigurationSource;
            }
        }

        private bool ADFSEnabled
        {
            get
            {
                // The ContainsKey check covers an absent Federated key: GetBootstrapValue would
                // return null and calling Equals on it would throw.
                return (m_Data.ContainsKey(KEY_ADFS) && (GetBootstrapValue(KEY_ADFS)).Equals(VAL_ON, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        public IAuthPoint AuthPoint
        {
            get
            {
                    return m_authPoint;
            }
        }

        /// <summary>
        /// Returns null for a key not in the table, since the Hashtable indexer yields null for
        /// missing keys; callers comparing the result must check for that first.
        /// </summary>
        private String GetBootstrapValue(String key)
        {
            return ((String)m_Data[key]);
        }

        private void SetBootstrapValue(String key, String newValue)
        {
            if (newValue == null)
            {
                m_Data.Remove(key);
            }
            else
            {
                m_Data[key] = newValue;
            }
        }

        /// <summary>
        /// Replaces the current settings with those read from source and closes the reader whatever
        /// happens. Errors are absorbed by the empty catch, so a caller gets no signal that reading
        /// or derivation failed and must inspect ConfigSource and AuthPoint itself.
        /// </summary>
        public void LoadFrom(StreamReader source)
        {
            // Clearing first means keys absent from the new file do not survive from a previous
            // load.
            m_Data.Clear();

            try
            {
                string line = null;

                while (null != (line = source.ReadLine()))
                {
                    // Splitting at the first '=' lets values contain '='; for example
                    // "ConfigurationLocation = a=b" gives key "ConfigurationLocation" and value
                    // "a=b". Lines with no '=' are skipped, so SaveTo does not write them back.
                    int indx = line.IndexOf('=');

                    if (-1 != indx)
                    {
                        string key = line.Substring(0, indx).Trim();
                        string val = line.Substring(indx + 1).Trim();

                        // Add throws on a repeated key; the catch below then ends the load with
                        // only the earlier lines stored and without deriving ConfigSource or
                        // AuthPoint.
                        m_Data.Add(key, val);
                    }
                }

                // Derivation runs only after all lines are read because both helpers look up keys
                // from anywhere in the file; ConfigSource is set before AuthPoint, so a failure in
                // GetAuthPoint still leaves the new ConfigSource in place.
                m_ConfigurationSource = GetConfigurationSource();
                m_authPoint = GetAuthPoint();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (source != null)
                    source.Close();
            }
        }

        /// <summary>
        /// Writes one key=value line per entry and closes the writer. Hashtable order is not
        /// defined, so lines may come out in a different order than they were read; write errors
        /// are absorbed as in LoadFrom.
        /// </summary>
        public void SaveTo(StreamWriter dest)
        {
            try
            {
                foreach (DictionaryEntry entry in m_Data)
                    dest.WriteLine(entry.Key + "=" + entry.Value);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (dest != null)
                    dest.Close();
            }
        }

        /// <summary>
        /// For 5.0 and above an unknown AuthenticationPoint value throws InvalidOperationException,
        /// and a missing one leaves authPointEnum null so the first Equals throws; in both cases
        /// LoadFrom's catch takes the error and AuthPoint is not updated.
        /// </summary>
        private IAuthPoint GetAuthPoint()
        {
            IAuthPoint authPoint = null;

            // Versions 5.0 and above read AuthenticationPoint. Earlier versions use the
            // Federated flag.
            if (m_Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                // 5.0 and above

                string authPointEnum = GetBootstrapValue(BootstrapData.KEY_AUTH_POINT);

                if (authPointEnum.Equals(VAL_AUTH_POINT_WI))
                {
                    authPoint = new AuthPointWI();
                }
                else if (authPointEnum.Equals(VAL_AUTH_POINT_AG))
                {
                    IAuthPointAG45 ag = new AuthPointAG45();

                    // Prompting is on only when AGPromptPassword exists and equals On ignoring
                    // case; AuthServiceURL gets null when AGAuthServiceURL is absent.
                    ag.PromptPassword = m_Data.ContainsKey(KEY_AG_PROMPT_PASSWORD) &&
                        GetBootstrapValue(KEY_AG_PROMPT_PASSWORD).Equals(VAL_ON, StringComparison.InvariantCultureIgnoreCase);

                    ((IAuthPointAG)ag).AuthServiceURL = GetBootstrapValue(KEY_AG_AUTH_SERVICE_URL);

                    authPoint = ag;
                }
                else if (authPointEnum.Equals(VAL_AUTH_POINT_ADFS))
                {
                    authPoint = new AuthPointADFS();
                }
                else if (authPointEnum.Equals(VAL_AUTH_POINT_3RD_PARTY))
                {
                    authPoint = new AuthPoint3rdParty();
                }
                else if (authPointEnum.Equals(VAL_AUTH_POINT_WEBSERVER))
                {
                    authPoint = new AuthPointWebServer();
                }
                else
                {
                    throw new InvalidOperationException("The authpoint must be specified in bootstrap.conf for 5.0 sites and above");
                }
            }
            else
            {
                // 4.6 or below

                if (ADFSEnabled)
                {
                    // Before 5.0 there are only two outcomes, ADFS when Federated is On and
                    // AuthPointWI otherwise, so no key is required.
                    authPoint = new AuthPointADFS();
                }
                else
                {
                    authPoint = new AuthPointWI();
                }
            }
            return authPoint;
        }

        /// <summary>
        /// Chooses local or remote from ConfigurationSourceType. For remote it first makes a
        /// placeholder with only Remote set, then replaces it with the parser's result; if parsing
        /// throws, for example on a missing location where Length is read from null, the catch
        /// returns the placeholder instead.
        /// </summary>
        private IConfigurationSource GetConfigurationSource()
        {
            IConfigurationSource configSource = null;
            String rawConfigType = GetBootstrapValue(BootstrapData.KEY_CONFIG_SOURCE_TYPE);

            // The constant is on the left so a missing key (null) simply compares false and
            // selects remote.
            if (VAL_CONFIG_SOURCE_TYPE_LOCAL.Equals(rawConfigType))
            {
                configSource = new ConfigurationSource();
                configSource.Local = true;
            }
            else
            {
                configSource = new ConfigurationSource();
                configSource.Remote = true;

                try
                {
                    String configLocation = GetBootstrapValue(BootstrapData.KEY_CONFIG_SOURCE_LOCATION);

                    // 4.5 and later use the comma list with Transport, Port and SSLRelayPort
                    // entries; earlier sites use host:port pairs.
                    if (m_Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
                    {
                        configSource = BootstrapData.ParseBootstrapConfigurationLocationStr45(configLocation);
                    }
                    else
                    {
                        configSource = BootstrapData.ParseBootstrapConfigurationLocationStr40(configLocation);
                    }
                }
                catch
                {
                    // in this case we don't have a valid config source
                }
            }
            return configSource;
        }

        /// <summary>
        /// Parses a 4.5-style location such as "Transport:https, Port:443, srv1, srv2": parts are
        /// split on commas and trimmed, "Transport:https" sets HTTPS, "Port:443" sets ServicePort
        /// to 443, and the bare names become Services = {srv1, srv2}. Keys and transport names
        /// match ignoring case. A part with two or more colons, an unknown key, a bad port or
        /// transport, or no bare name at all throws LocalSiteManagerException with
        /// NO_CONFIGURATION_SOURCES.
        /// </summary>
        public static ConfigurationSource ParseBootstrapConfigurationLocationStr45(String configurationLocation)
        {
            /*
             * Parse the configurationLocation into the config source
             *
             * The key/value pairs of interest are:
             * "Transport:value" where value = "http", "https", or "ssl"
             * "Port:value" where value is a valid port number
             * "SSLRelayPort:value" where value is a valid port number
             * and just "value" where value looks like a server fqdn/hostname
             */
            ConfigurationSource configSource = new ConfigurationSource();

            // An empty string is rejected here; a null argument throws NullReferenceException on
            // Length instead.
            if (configurationLocation.Length == 0)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                        LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
            }

            String[] sourceSplit = configurationLocation.Split(',');

            // A location with no comma is rejected even if it names a server, so at least two
            // comma-separated parts are required.
            if (sourceSplit.Length == 1)
            {
                // if there's only 1 comma separated string then we only have the
                // transport settings, not the web servers
                throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                        LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
            }

            ArrayList webServersTmp = new ArrayList();

            int cnt = 0;
            foreach (String part in sourceSplit)
            {
                cnt++;

                String trimmedPart = part.Trim();
                String[] colonParts = trimmedPart.Split(':');

                // A part without a colon is taken as a server name; a trailing comma gives an
                // empty part that is added as an empty name.
                if (colonParts.Length == 1)
                {
                    // if there's only 1 value then its gotta be a webserver
                    webServersTmp.Add(trimmedPart);
                }
                else if (colonParts.Length == 2)
                {
                    string key = colonParts[0].Trim();
                    string val = colonParts[1].Trim();

                    // Assignments overwrite, so when a key repeats the last Port, Transport or
                    // SSLRelayPort wins.
                    if (String.Compare(key, "Port", true) == 0)
                    {
                        int port = -1;
                        if (Validator.IsValidPortNumber(val, out port))
                        {
                            configSource.ServicePort = port;
                        }
                        else
                        {
                            throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                                    LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                        }
                    }
                    else if (String.Compare(key, "Transport", true) == 0)
                    {
                        if (String.Compare(val, "http", true) == 0)
                        {
                            configSource.TransportType = XMLServiceTransport.HTTP;
                        }
                        else if (String.Compare(val, "https", true) == 0)
                        {
                            configSource.TransportType = XMLServiceTransport.HTTPS;
                        }
                        else if (String.Compare(val, "ssl", true) == 0)
                        {
                            // The value "ssl" maps to ENH_HTTPS, not to HTTPS.
                            configSource.TransportType = XMLServiceTransport.ENH_HTTPS;
                        }
                        else
                        {
                            throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                                    LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                        }
                    }
                    else if (String.Compare(key, "SSLRelayPort", true) == 0)
                    {
                        int port = -1;
                        if (Validator.IsValidPortNumber(val, out port))
                        {
                            configSource.SSLRelayPort = port;
                        }
                        else
                        {
                            throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                                    LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                        }
                    }
                    else
                    {
                        throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                                LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                    }
                }
                else
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                            LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                }
            } // end foreach

            // Names are copied in the order they appeared; with no bare server name the whole
            // location is rejected.
            if (webServersTmp.Count > 0)
            {
                configSource.Services = new string[webServersTmp.Count];
                webServersTmp.CopyTo(configSource.Services);
            }
            else
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                        LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
            }

            return configSource;
        }

        /// <summary>
        /// Parses a pre-4.5 location in which every part is host:port, such as "srv1:80,
        /// srv2:8080", giving Services = {srv1, srv2}. Only one ServicePort is kept and each part
        /// overwrites it, so this example ends with 8080. A returned source always has Remote set.
        /// </summary>
        public static ConfigurationSource ParseBootstrapConfigurationLocationStr40(String configurationLocation)
        {
            ConfigurationSource configSource = new ConfigurationSource();
            configSource.Remote = true; // in 4.0 it always is remote, 4.5 onwards it can also be local

            if (configurationLocation.Length == 0)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                        LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
            }

            String[] sourceSplit = configurationLocation.Split(',');

            ArrayList webServersTmp = new ArrayList();

            int cnt = 0;
            foreach (String part in sourceSplit)
            {
                cnt++;

                String trimmedPart = part.Trim();
                String[] colonParts = trimmedPart.Split(':');

                // A bare name is rejected here, and so is the empty part left by a trailing comma.
                if (colonParts.Length == 1)
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                            LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                }
                else if (colonParts.Length == 2)
                {
                    // its a web server in the form of <fqdn>:<port> so extract those values                                   
                    String fqdn = colonParts[0].Trim();
                    String port = colonParts[1].Trim();

                    int portNum;
                    if (Validator.IsValidPortNumber(port, out portNum))
                    {
                        configSource.ServicePort = portNum;
                    }
                    else
                    {
                        throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                                    LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                    }

                    webServersTmp.Add(fqdn);
                }
                else
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                            LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
                }
            }

            if (webServersTmp.Count > 0)
            {
                configSource.Services = new string[webServersTmp.Count];
                webServersTmp.CopyTo(configSource.Services);
            }
            else
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(
                                                        LocalSiteManagerError.Category.NO_CONFIGURATION_SOURCES));
            }

            return configSource;
        }
    }
}
