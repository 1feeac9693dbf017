using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using Obrotro.Diagnostics;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    /// <summary>
    /// This class facilitates the ability to load the site management DLL (sitemgr.dll) 
    /// and exposes the native API calls to the callers of this API.  This provides one source to deal 
    /// with the calls to the sitemgr methods and thereby resolve some of the issues that the 
    /// earlier versions of the code had which were scattered out.
    /// </summary>
    public abstract class LocalSiteManager
    {
        #region constructor and destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public LocalSiteManager()
        {
            // GetBinaryLocation is virtual and called from the base constructor. Overrides
            // therefore run before derived constructors, and may rely only on the registry and
            // constant data.
            m_BinaryLocation = GetBinaryLocation();
            
            // Only an override can yield null here; the base implementation concatenates and
            // always returns a string.
            if (m_BinaryLocation == null)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.REGISTRY_ENTRY_MISSING));
            }
            string siteMgrClassName = SiteMgrTypeName;

            try
            {               
                Assembly siteMgrDll = System.Reflection.Assembly.LoadFrom(m_BinaryLocation);
                // throwOnError is true and ignoreCase is false, so the registered type name must
                // match exactly, including case.
                m_SiteMgr = siteMgrDll.GetType(siteMgrClassName, true, false);

                String errString;
                // test siteMgr: insufficient privileges and timeouts result in unclear errors later otherwise
                Launch("-q", null, out errString);
            }
            catch (FileLoadException)
            {
                // the file is on a UNC path, and the ASP.Net worker process doesn't allow this
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.ACCESS_DENIED));
            }
            catch (LocalSiteManagerException e)
            {
                // Exit code 253 means insufficient privileges. Every other sitemgr error is
                // reported as FAILED_TO_START, and the original detail is dropped.
                LocalSiteManagerError.Category errCategory = (e.Error.ExitCode == SITEMGR_EXIT_CODE_INSUFFICIENT_PRIVILEGES) ? LocalSiteManagerError.Category.ACCESS_DENIED : LocalSiteManagerError.Category.FAILED_TO_START;
                throw new LocalSiteManagerException(new LocalSiteManagerError(errCategory));
            }
            catch (Exception)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_TO_START));
            }
        }

        protected virtual string GetBinaryLocation()
        {
            // Example: a folder of "D:\Tools" gives "D:\Tools\sitemgr.exe".
            return GetBinaryFolder() + System.IO.Path.DirectorySeparatorChar + SiteMgrBinaryName;
        }
        #endregion constructor

        #region helpers
        internal string m_BinaryFolder;
        private string m_BinaryLocation;
        protected Type m_SiteMgr; // .net type for the external sitemgr exe

        /// <summary>
        /// Ordered key/value list that allows duplicate keys. ToString renders, for example,
        /// [(WI,"1:a"), (Config,"Local")] as "WI=1:a,Config=Local". Keys and values are written as
        /// they are.
        /// </summary>
        private class CommandLineArgs : List<KeyValuePair<string, string>>
        {

            public void Add(string key, string value)
            {
                this.Add(new KeyValuePair<string, string>(key, value));
            }

            public override string ToString()
            {
                string[] strKeyValues = new string[this.Count];
                // An empty list renders as an empty string.
                for (int i = 0; i < strKeyValues.Length; ++i)
                {
                    KeyValuePair<string, string> kvp = this[i];
                    strKeyValues[i] = kvp.Key + "=" + kvp.Value;
                }
                return String.Join(",", strKeyValues);
            }
        }
        #endregion helpers
                
        #region Registry Paths
        public abstract IVersion Version
        {
            get;
        }

        public abstract string SiteMgrRegKeyPath
        {
            get;
        }

        public abstract string SiteMgrTypeName
        {
            get;
        }
        protected const string COMMON_FILES_LOCATION_REG_VALUE = @"Common Files Location";

        #endregion

        #region Defaults and Constants
        // These strings must correspond with the values returned by call to -h or -? to sitemgr.exe
        private const string SITEMGR_DEFAULT_NAME = "sitemgr.exe";
        private const string WI_DEFAULT_SITE = @"WIDefaultSite";
        private const string CONFIG = @"Config";
	    private const string ADFS_SERVICE_URL = "ADFSServiceURL";
	    private const string ADFS_RETURN_URL = "ADFSReturnURL";
	    private const string ADFS_COOKIE_PATH = "ADFSCookiePath"; 
        private const string YES = @"Yes";
        private const string NO = @"No";
        private const string ON = @"On";
        private const string OFF = @"Off";
		
        public const string AUTH_POINT = @"AuthenticationPoint";
        public const string AP_WI = @"WebInterface";
        public const string AP_AG = @"AccessGateway";
        public const string AP_ADFS = @"ADFS";
        public const string AP_3RDPARTY = @"3rdParty";        
        public const string AP_WEBSERVER = @"WebServer";
        private const string AG_AUTH_SERVICE_URL = @"AGAuthServiceURL";
        private const string AG_PROMPT_PASSWORD = @"AGPromptPassword";

        /// <summary>
        /// Compared against the exit code reported by a failed Launch during the constructor's
        /// probe.
        /// </summary>
        private const int SITEMGR_EXIT_CODE_INSUFFICIENT_PRIVILEGES = 253;

        // Default setup is ...\common files\obrotro web interface\sitemgr.exe
        public virtual string SiteMgrBinaryName
        {
            get { return SITEMGR_DEFAULT_NAME; }
        }

        private const string SITE_CREATION_LOG_FILE_NAME = "newsitelog.txt";
        #endregion

        #region public interface
        /// <summary>
        /// Calls sitemgr to retrieve a list of WI sites installed, as well as some basic information about each
        /// </summary>
        /// <returns>An array of LocalSite objects on the host this instance is serving</returns>
        /// <exception cref="LocalSiteManagerException">Call to get list of WI sites failed.</exception>
        public LocalSite[] GetWISites()
        {
            String returnString;
            string command = "-i";
            // Each output line must have exactly six tab-separated columns: "<iisid>:<path>",
            // type, apply-changes URL, version, local path, and a default marker.
            System.IO.StringReader reader = new System.IO.StringReader(Launch(command, null, out returnString));
            // Expects lines of format: siteid <escaped tab> site
            ArrayList sitesList = new ArrayList();
            String nextLine;
            while ((nextLine = reader.ReadLine()) != null)
            {
                String[] columns = nextLine.Split(new char[] { '\t' });

                // A line with the wrong column count aborts the whole enumeration. A line that
                // fails later parsing is only skipped.
                if (columns.Length != 6)
                {
                    // invalid information - site manager always output 6 columns
                    throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_WI_SITE_ENUMERATION));
                }
                else
                {
                    LocalSite site;
                    try
                    {
                        site = new LocalSite(this);

                        // Splits at the first colon, so "1:Sites/App" gives web server site id 1
                        // and path "Sites/App". With no colon the index is -1, Substring throws,
                        // and the line is skipped.
                        int index = columns[0].IndexOf(':');
                        site.m_IISSite = new IISSite(Int32.Parse(columns[0].Substring(0, index)), null);
                        site.m_SitePath = columns[0].Substring(index + 1);

                        String sitetype = columns[1];
                        SiteType type = SiteType.NONE;
                        // Any type other than WI, PNA or MCM is stored as SiteType.NONE.
                        if ("WI" == sitetype)
                        {
                            type = SiteType.WEB;
                        }
                        else if ("PNA" == sitetype)
                        {
                            type = SiteType.PNA;
                        }
                        else if ("MCM" == sitetype)
                        {
                            type = SiteType.CONSOLE;
                        }
                        site.m_SiteType = type;

                        site.m_ApplyChangesURL = columns[2];
                        site.m_Version = new WIVersion(columns[3]);
                        site.m_LocalPath = columns[4];
                        // Only the exact text "Default" marks the default site.
                        site.m_Default = ("Default" == columns[5]);

                        // Append a slash if we don't end with one already:
                        if (site.m_LocalPath.Length == 0 || site.m_LocalPath[site.m_LocalPath.Length - 1] != '\\')
                        {
                            site.m_LocalPath += @"\"; // append a slash, in case we don't end with one already:
                        }
                        // If reloading bootstrap data throws, the site is also left out of the
                        // result.
                        site.ReloadBootstrapData();

                        sitesList.Add(site);
                    }
                    catch (Exception)
                    {
                        // just skip over
                    }
                }
            }

            // Empty output yields an empty array. GetIISSites throws in that case instead.
            return (LocalSite[])sitesList.ToArray(typeof(LocalSite));
        }


        /// <summary>
        /// Calls sitemgr to create a new site with the given information.
        /// </summary>
        /// <param name="siteCreationInfo">The type, path, web server site, configuration source and authentication point of the site to create</param>
        /// <param name="warnings">An output string containing sitemgr's warnings generated while creating the site</param>
        /// <returns>The output of sitemgr for the created site</returns>
        /// <exception cref="LocalSiteManagerException">Site creation failed.</exception>
        public string CreateSite(ISiteCreationInfo siteCreationInfo, out String warnings)
        {
            SiteType type = siteCreationInfo.Type;
            string sitePath = siteCreationInfo.Path;
            int iisSiteId = siteCreationInfo.WebSite.ID;
            bool makeDefault = siteCreationInfo.MakeDefault;
            IConfigurationSource configSource = siteCreationInfo.ConfigSource;

            // Arguments: -c <type>:<iissiteid>:<sitepath>=<source>,default=<yes/no>,xml=<configuration.xml> -g newsitelog.txt
            // Example:   -c WI:1:MySitePath=RMS,default=yes
            CommandLineArgs commandLineArgs = new CommandLineArgs();

            SiteSpecificCmdLineArgs sca = SiteSpecificCmdLineArgs.FromSiteType(type);

            // The path is escaped for sitemgr, so site 1 with path "My Site" becomes "1:My\ Site".
            commandLineArgs.Add(sca.DestinationArg, iisSiteId + ":" + EscapeString(sitePath));

            // WI45 added default=yes|no parameter
            if (type == SiteType.WEB)
            {
                // Only Web sites take the default flag.
                commandLineArgs.Add(WI_DEFAULT_SITE, makeDefault ? YES : NO);
            }

            string configCommandLineValue;
            // Order matters here: a local source always wins, then the 4.5 format, then the
            // pre-4.5 format.
            if (configSource.Local)
            {
                configCommandLineValue = "Local";
            }
            else if (this.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                configCommandLineValue = ConfigurationSource.formatSiteMgrCmdLineStr(configSource);
            }
            else // 4.0 
            {
                configCommandLineValue = ConfigurationSource.formatPreVer45SiteMgrCmdLineStr(configSource);
            }
            commandLineArgs.Add(CONFIG, configCommandLineValue);
            
            // From 5.0 on, the authentication point is passed by name and no apply-changes URL is
            // sent. An unrecognised auth point adds no AuthenticationPoint argument.
            if (Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                if (siteCreationInfo.AuthPoint is IAuthPointWI)
                {
                    commandLineArgs.Add(AUTH_POINT, AP_WI);
                }
                else if (siteCreationInfo.AuthPoint is IAuthPointAG45)
                {
                    IAuthPointAG45 authPointAG45 = (IAuthPointAG45)siteCreationInfo.AuthPoint;
                    commandLineArgs.Add(AUTH_POINT, AP_AG);
                    commandLineArgs.Add(AG_AUTH_SERVICE_URL, authPointAG45.AuthServiceURL);
                    commandLineArgs.Add(AG_PROMPT_PASSWORD, (authPointAG45.PromptPassword ? ON : OFF));
                }
                else if(siteCreationInfo.AuthPoint is IAuthPointADFS)
                {
                    IAuthPointADFS authPointADFS = (IAuthPointADFS)siteCreationInfo.AuthPoint;
                    commandLineArgs.Add(AUTH_POINT, AP_ADFS);                    
                    commandLineArgs.Add(ADFS_RETURN_URL, authPointADFS.ReturnURL);
                    commandLineArgs.Add(ADFS_COOKIE_PATH, authPointADFS.CookiePath);
                }
                else if(siteCreationInfo.AuthPoint is IAuthPoint3rdParty)
                {
                    commandLineArgs.Add(AUTH_POINT, AP_3RDPARTY);
                }
                else if (siteCreationInfo.AuthPoint is IAuthPointWebServer)
                {
                    commandLineArgs.Add(AUTH_POINT, AP_WEBSERVER);
                }
            }
            else
            {
                // Before 5.0, the apply-changes URL is always passed, and ADFS settings are passed
                // only from 4.5.
                commandLineArgs.Add(sca.ApplyArg, siteCreationInfo.ApplyChangesURL);
                if (Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45) && siteCreationInfo.AuthPoint is IAuthPointADFS)
                {
                    // Configure the new site to use ADFS, if requested
                    IAuthPointADFS authPointADFS = (IAuthPointADFS)siteCreationInfo.AuthPoint;
                    commandLineArgs.Add(ADFS_SERVICE_URL, authPointADFS.ServiceURL);
                    commandLineArgs.Add(ADFS_RETURN_URL, authPointADFS.ReturnURL);
                    commandLineArgs.Add(ADFS_COOKIE_PATH, authPointADFS.CookiePath);
                }
            }

            // The whole argument list is quoted as one token, for example: -c
            // "WI=1:x,WIDefaultSite=Yes,Config=Local" -g "<folder>\newsitelog.txt". The log path
            // is escaped before quoting.
            string arg = "-c \"" + commandLineArgs.ToString() + "\"";
            arg = arg + " -g \"" + EscapeString(this.GetBinaryFolder() + "\\" + SITE_CREATION_LOG_FILE_NAME) + "\"";
            // Throws LocalSiteManagerException if sitemgr reports any error. Warnings come back
            // null when there are none.
            string result = Launch(arg, null, out warnings);
            return result.Trim();
            
        }
        #endregion public interface

        #region helpers

        /// <summary>
        /// Suggests a fully-qualified URL for a possible future WI site, given its hosting web server and the desired site path
        /// </summary>
        /// <param name="iisSite">The IIS site which the possible new site will run in</param>
        /// <param name="sitePath">The path in IIS under which the possible new site might be placed</param>
        /// <returns>The actual full URL which WI API decides on for creating a site with the given parameters</returns>
        /// <exception cref="LocalSiteManagerException">Call to suggest full URL failed</exception>
        public string SuggestFullURL(IWebServerSite iisSite, string sitePath)
        {
            // sitemgr -url 1:{mysite} -> http://hostname:80/{mysite}
            string command = String.Format("-url {0}:{1}", iisSite.ID, EscapeString(sitePath));
            String warnings;
            String returnString = Launch(command, null, out warnings);
            // Surrounding whitespace and newlines from sitemgr's output are removed.
            returnString = returnString.Trim();

            return returnString;
        }

        /// <summary>
        /// Calls sitemgr to retrieive a list of IIS sites available for use.
        /// </summary>
        /// <returns>An array of IISSite objects representing the websites on the machine</returns>
        /// <exception cref="LocalSiteManagerException">Call to get list of IIS sites failed.</exception>
        public IISSite[] GetIISSites()
        {
            IISSite[] iisSites = null;

            // Need to find the siteids that we have configured available on this machine
            String returnString;
            System.IO.StringReader reader = new System.IO.StringReader(Launch("-iis", null, out returnString));
            ArrayList sitesList = new ArrayList(5);
            // Expects lines of format: siteid <escaped tab> site
            String nextLine;
            while ((nextLine = reader.ReadLine()) != null)
            {
                String[] columns = nextLine.Split(new char[]{'\t'});
                // Unlike GetWISites, any malformed line here aborts the whole enumeration.
                if (columns.Length != 2)
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_IIS_SITE_ENUMERATION));
                }
                try
                {
                    IISSite site = new IISSite(Int32.Parse(columns[0]), columns[1]);

                    sitesList.Add(site);
                }
                catch (Exception)
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_IIS_SITE_ENUMERATION));
                }
            }
            iisSites = (IISSite[])(sitesList.ToArray(typeof(IISSite)));

            // An empty list is treated as an error, so callers never receive an empty array.
            if (iisSites.Length == 0)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.NO_IIS_SITES));
            }
            
            return iisSites;
        }

        /// <summary>
        /// Private method encapsulating all calls to sitemgr.exe  It's command line is sitemgr.exe <command line>
        /// </summary>
        /// <param name="commandLine">Command line arguments for the site manager</param>
        /// <param name="ascObjects">ASC objects to pass as array of objects to handle</param>
        /// <param name="warnings">On success, any non-error output from the site manager. If null, there were no warnings or messages. </param>
        /// <returns>The std output string from the call.</returns>
        /// <exception cref="LocalSiteManagerException">Thrown if any error indicated by the call  is encountered.</exception>
        /// Notes:
        ///  1) all calls to sitemgr.exe need to use the return value of this method.
        /// returns the output of the call from site manager. All error cases are handled
        internal string Launch(string commandLine, object[] ascObjects, out string warnings)
        {
            string returnString;
            try
            {
                // Calls are serialised per manager. Each call creates a fresh instance, so the
                // output, error and warning strings belong only to this command.
                lock (this)
                {
                    object instance = m_SiteMgr.InvokeMember(null, BindingFlags.CreateInstance, null, null, null);

                    int result = (int)m_SiteMgr.InvokeMember("runFromASC", BindingFlags.InvokeMethod, 
                        null, 
                        instance, 
                        new object[] { commandLine, ascObjects });

                    returnString = (string)m_SiteMgr.InvokeMember("getOutputString", BindingFlags.InvokeMethod,
                        null, 
                        instance, 
                        new object[] { });

                    String errors = (string)m_SiteMgr.InvokeMember("getErrorString", BindingFlags.InvokeMethod,
                        null, 
                        instance, 
                        new object[] { });

                    String warns = (string)m_SiteMgr.InvokeMember("getWarningString", BindingFlags.InvokeMethod,
                        null, 
                        instance, 
                        new object[] { });

                    // Any error text counts as failure, even when the exit code is 0.
                    if ((result != 0) || (errors != null && errors.Length > 0)) 
                    {
                        throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.RETURNED_ERROR, 
                                result, SiteMgrReportParser.Parse(errors)));
                    }
                    warnings = SiteMgrReportParser.Parse(warns);
                    // Callers rely on null, not on an empty string, to mean no warnings.
                    if (warnings.Length == 0)
                        warnings = null;
                }
            }
            catch(Exception e)
            {
                // Errors already classified pass through unchanged. Reflection, cast or
                // instantiation failures become FAILED_TO_START.
                if (e is LocalSiteManagerException)
                {
                    throw e;
                }
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_TO_START));
            }

            return returnString;
        }

        /// <summary>
        /// Does whatever escaping needed for sitemgr.exe to deal with characters in the command string.
        /// </summary>
        /// <param name="inStr">The string that needs to be escaped.</param>
        /// <returns>The string after escaping any special characters.</returns>
        internal static string EscapeString(string inStr)
        {
            // Prefixes space, double quote and backslash with a backslash, so "a b\c" becomes "a\
            // b\\c". The doubled capacity covers the case where every character is escaped. A null
            // input throws.
            char[] chars = inStr.ToCharArray();
            StringBuilder sb = new StringBuilder(chars.Length * 2);
            for (int i = 0; i < chars.Length; ++i)
            {
                if (chars[i] == ' ' || chars[i] == '"' || chars[i] == '\\')
                    sb.Append('\\');
                sb.Append(chars[i]);
            }
            return sb.ToString();
        }

        internal virtual string GetBinaryFolder()
        {
            // A found folder is cached. A null result is not, so a missing registry value is read
            // again on every call.
            if (m_BinaryFolder == null)
            {
                m_BinaryFolder = this.GetRegistryEntry(this.SiteMgrRegKeyPath, COMMON_FILES_LOCATION_REG_VALUE);
            }
            return m_BinaryFolder;
        }

        protected virtual string GetRegistryEntry(string path, string valueName)
        {
            string ret_val = null;
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(path);

            if (regKey != null)
            {
                // A value that is not a string, like a missing value, gives null.
                ret_val = regKey.GetValue(valueName) as string;
            }

            return ret_val;
        }

        #endregion helpers

    }
}
