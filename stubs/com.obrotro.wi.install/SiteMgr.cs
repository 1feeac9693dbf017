// Stand-in for the web interface's site tool (sitemgr.exe, class com.obrotro.wi.install.SiteMgr), part of the
// installed web interface 4.6: it creates, lists, moves, repairs and removes the web interface's sites on this
// machine's web server (IIS, a host that does not run here). The management layer (047) loads it by reflection
// from the path that the registry names, runs one command line a call through runFromASC and reads
// getOutputString, getErrorString and getWarningString; a non-zero exit code or any error text is a failure.
// The web server is the folder that the WEB_SERVER_ROOT environment value names (default ~/.local/share/WebServer):
// websites.txt holds the web server's sites, one a line "<id> <port> <description>", as a user writes them; a
// created site is the folder <id>/<site path>/ below it, with the settings its creation names in
// conf/bootstrap.conf; wisites.txt lists the created sites as -i reports them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace com.obrotro.wi.install
{
    public class SiteMgr
    {
        const string VERSION = "4.6.0.0";
        const string SITE_CONFIGURATION_FILE = "WebInterface.conf";
        const int EXIT_BAD_COMMAND = 1, EXIT_NOT_FOUND = 2, EXIT_SITE_EXISTS = 3, EXIT_FAILED = 4, EXIT_INSUFFICIENT_PRIVILEGES = 253;

        readonly StringBuilder m_Output = new StringBuilder();
        readonly StringBuilder m_Errors = new StringBuilder();
        readonly StringBuilder m_Warnings = new StringBuilder();
        List<Site> m_Sites;

        /// <summary>The tool run from a shell: the same commands, their output on stdout, warnings and errors on stderr.</summary>
        public static int Main(string[] args)
        {
            SiteMgr tool = new SiteMgr();
            int exitCode = tool.Run(new List<string>(args));
            Console.Write(tool.getOutputString());
            Console.Error.Write(tool.getWarningString() + tool.getErrorString());
            return exitCode;
        }

        public int runFromASC(string commandLine, object[] ascObjects)
        {
            return Run(Tokenise(commandLine));
        }

        public string getOutputString() { return m_Output.ToString(); }

        public string getErrorString() { return m_Errors.ToString(); }

        public string getWarningString() { return m_Warnings.ToString(); }

        static string Root
        {
            get
            {
                return Environment.GetEnvironmentVariable("WEB_SERVER_ROOT")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WebServer");
            }
        }

        static string SitesFile { get { return Path.Combine(Root, "wisites.txt"); } }

        /// <summary>Runs one command; "-g file" adds the command and its result to that log file.</summary>
        int Run(List<string> args)
        {
            string log = null;
            int g = args.IndexOf("-g");
            if (g >= 0 && g + 1 < args.Count)
            {
                log = args[g + 1].Replace('\\', Path.DirectorySeparatorChar);
                args.RemoveRange(g, 2);
            }
            int exitCode;
            try
            {
                m_Sites = LoadSites();
                exitCode = Command(args);
            }
            catch (UnauthorizedAccessException e)
            {
                exitCode = Error(EXIT_INSUFFICIENT_PRIVILEGES, "AccessDenied", e.Message);
            }
            catch (Exception e)
            {
                exitCode = Error(EXIT_FAILED, "Failed", e.Message);
            }
            if (log != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(log));
                File.AppendAllText(log, DateTime.Now.ToString("s") + " " + String.Join(" ", args.ToArray()) + " -> " + exitCode
                    + Environment.NewLine + m_Output + m_Warnings + m_Errors);
            }
            return exitCode;
        }

        int Command(List<string> args)
        {
            string command = args.Count > 0 ? args[0] : "";
            Dictionary<string, string> settings = Settings(args);
            switch (command)
            {
                case "-q":
                    // Can the web server's folder and its site list be written?
                    Directory.CreateDirectory(Root);
                    new FileStream(SitesFile, FileMode.OpenOrCreate, FileAccess.ReadWrite).Close();
                    return 0;
                case "-iis":
                    foreach (WebSite web in WebSites())
                        m_Output.AppendLine(web.Id + "\t" + web.Description);
                    return 0;
                case "-i":
                    foreach (Site site in m_Sites)
                        m_Output.AppendLine(site.ToString());
                    return 0;
                case "-url":
                    Site place = new Site();
                    int result = Place(place, args.Count > 1 ? args[1] : "", null, false);
                    if (result == 0)
                        m_Output.AppendLine(Url(place));
                    return result;
                case "-c":
                    return Create(settings);
                case "-n":
                    return Change(settings);
                case "-r":
                case "-m":
                    string prefix;
                    Site current = FindSite(settings, out prefix);
                    if (current == null)
                        return Error(EXIT_NOT_FOUND, "SiteNotFound", "No site is at the place given");
                    if (command == "-m")
                        return File.Exists(current.Bootstrap) ? 0
                            : Error(EXIT_FAILED, "SiteFilesMissing", "The site's files are missing from " + current.LocalPath);
                    if (Directory.Exists(current.LocalPath))
                        Directory.Delete(current.LocalPath, true);
                    m_Sites.Remove(current);
                    SaveSites();
                    return 0;
                default:
                    return Error(EXIT_BAD_COMMAND, "BadCommandLine", "Unknown command: " + String.Join(" ", args.ToArray()));
            }
        }

        /// <summary>-c "WIDest=1:/path/,WIDefaultSite=Yes,Config=Local,AuthenticationPoint=WebInterface": prints the new site's component id.</summary>
        int Create(Dictionary<string, string> settings)
        {
            string prefix = null;
            foreach (string type in new[] { "WI", "PNA", "MCM" })
                if (settings.ContainsKey(type + "Dest")) prefix = type;
            if (prefix == null || !settings.ContainsKey("Config"))
                return Error(EXIT_BAD_COMMAND, "BadCommandLine", "A destination and a configuration source are needed");
            Site site = new Site();
            site.Type = prefix;
            int result = Place(site, settings[prefix + "Dest"], null, true);
            if (result != 0)
                return result;
            string applyChangesURL;
            if (settings.TryGetValue(prefix + "ApplyChangesURL", out applyChangesURL))
                site.ApplyChangesURL = applyChangesURL;

            string componentId = Guid.NewGuid().ToString();
            Dictionary<string, string> bootstrap = new Dictionary<string, string>();
            bootstrap["SiteName"] = Url(site);
            bootstrap["SiteIDRoot"] = componentId;
            SetConfigurationSource(bootstrap, settings);
            // The rest of what the creation names (authentication point and its settings) is the site's own.
            foreach (KeyValuePair<string, string> setting in settings)
                if (!IsToolSetting(setting.Key, prefix))
                    bootstrap[setting.Key] = setting.Value;
            if (settings.ContainsKey("ADFSServiceURL"))
                bootstrap["Federated"] = "On";

            Directory.CreateDirectory(Path.Combine(site.LocalPath, "conf"));
            WriteBootstrap(site, bootstrap);
            m_Sites.Add(site);
            SetDefault(site, settings);
            SaveSites();
            m_Output.AppendLine(componentId);
            return 0;
        }

        /// <summary>-n "WICurrent=1:/a/,WIDest=2:/b/,WIDefaultSite=Yes" moves a site; "WICurrent=1:/a/,Config=..." changes its configuration source.</summary>
        int Change(Dictionary<string, string> settings)
        {
            string prefix;
            Site site = FindSite(settings, out prefix);
            if (site == null)
                return Error(EXIT_NOT_FOUND, "SiteNotFound", "No site is at the place given");
            string destination;
            if (settings.TryGetValue(prefix + "Dest", out destination))
            {
                string oldFolder = site.LocalPath.TrimEnd('/');
                int result = Place(site, destination, site, true);
                if (result != 0)
                    return result;
                Directory.CreateDirectory(Path.GetDirectoryName(site.LocalPath.TrimEnd('/')));
                Directory.Move(oldFolder, site.LocalPath.TrimEnd('/'));
            }
            if (settings.ContainsKey("Config"))
            {
                Dictionary<string, string> bootstrap = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(site.Bootstrap))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0) bootstrap[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
                SetConfigurationSource(bootstrap, settings);
                WriteBootstrap(site, bootstrap);
            }
            SetDefault(site, settings);
            SaveSites();
            return 0;
        }

        /// <summary>"Local", or the configuration servers as 4.5 names them ("a;b,ConfigPort=80,ConfigProtocol=HTTP,ConfigSSLPort=443").</summary>
        static void SetConfigurationSource(Dictionary<string, string> bootstrap, Dictionary<string, string> settings)
        {
            string config = settings["Config"];
            bool local = config == "Local";
            bootstrap["ConfigurationSourceType"] = local ? "Local" : "ConfigurationService";
            if (local)
                bootstrap["ConfigurationLocation"] = SITE_CONFIGURATION_FILE;
            else if (settings.ContainsKey("ConfigPort"))
                bootstrap["ConfigurationLocation"] = "Transport:" + settings["ConfigProtocol"] + ",Port:" + settings["ConfigPort"]
                    + ",SSLRelayPort:" + settings["ConfigSSLPort"] + "," + config.Replace(';', ',');
            else
                bootstrap["ConfigurationLocation"] = config;   // before 4.5: "host:port,host:port"
        }

        static bool IsToolSetting(string key, string prefix)
        {
            return key == prefix + "Dest" || key == prefix + "Current" || key == prefix + "ApplyChangesURL" || key == "WIDefaultSite"
                || key.StartsWith("Config");
        }

        /// <summary>A web site's default page opens one site at most.</summary>
        void SetDefault(Site site, Dictionary<string, string> settings)
        {
            string makeDefault;
            if (!settings.TryGetValue("WIDefaultSite", out makeDefault))
                return;
            foreach (Site other in m_Sites)
                if (other.IisId == site.IisId) other.Default = false;
            site.Default = makeDefault == "Yes";
        }

        /// <summary>
        /// Puts the site at "<web site id>:<path>" unless that web site does not exist or the path is a site's, or
        /// lies within one or around one (other than the site being moved), where the place must be free.
        /// </summary>
        int Place(Site site, string location, Site moving, bool mustBeFree)
        {
            int colon = location.IndexOf(':');
            int id;
            if (colon < 0 || !Int32.TryParse(location.Substring(0, colon), out id))
                return Error(EXIT_BAD_COMMAND, "BadCommandLine", "A site is named as <web site id>:<path>, not " + location);
            WebSite web = WebSites().Find(w => w.Id == id);
            if (web == null)
                return Error(EXIT_NOT_FOUND, "WebSiteNotFound", "The web server has no site " + id);
            string path = "/" + location.Substring(colon + 1).Trim('/');
            path = path.Length == 1 ? path : path + "/";
            foreach (Site other in m_Sites)
            {
                if (!mustBeFree || other == moving || other.IisId != id)
                    continue;
                if (String.Equals(other.Path, path, StringComparison.OrdinalIgnoreCase))
                    return Error(EXIT_SITE_EXISTS, "SiteAlreadyExists", null, "A site exists already at " + id + ":" + path);
                if (path.StartsWith(other.Path, StringComparison.OrdinalIgnoreCase) || other.Path.StartsWith(path, StringComparison.OrdinalIgnoreCase))
                    return Error(EXIT_SITE_EXISTS, "SiteWithinSiteError", id + ":" + other.Path, "The path lies within or around the site " + id + ":" + other.Path);
            }
            site.IisId = id;
            site.Port = web.Port;
            site.Path = path;
            site.LocalPath = Path.Combine(Path.Combine(Root, id.ToString()), path.Trim('/')).TrimEnd('/') + "/";
            return 0;
        }

        Site FindSite(Dictionary<string, string> settings, out string prefix)
        {
            foreach (string type in new[] { "WI", "PNA", "MCM" })
            {
                prefix = type;
                string current;
                if (settings.TryGetValue(type + "Current", out current))
                    return m_Sites.Find(s => current.Length > 0 && s.IisId + ":" + s.Path.TrimEnd('/') == current.TrimEnd('/'));
            }
            prefix = null;
            return null;
        }

        static string Url(Site site)
        {
            return "http://" + Dns.GetHostName() + ":" + site.Port + site.Path;
        }

        void WriteBootstrap(Site site, Dictionary<string, string> bootstrap)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> entry in bootstrap)
                text.AppendLine(entry.Key + "=" + entry.Value);
            File.WriteAllText(site.Bootstrap, text.ToString());
        }

        /// <summary>A report line "<id>:<arguments>:<text>", ':' and ',' within them escaped as 047's parser reads them.</summary>
        int Error(int exitCode, string id, string arguments, string text)
        {
            m_Errors.AppendLine(id + ":" + (arguments == null ? "" : Escape(arguments) + ":") + Escape(text));
            return exitCode;
        }

        int Error(int exitCode, string id, string text)
        {
            return Error(exitCode, id, null, text);
        }

        static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace(":", "\\:").Replace(",", "\\,");
        }

        /// <summary>Splits a command line at spaces outside double quotes; a backslash takes the next character as it is.</summary>
        static List<string> Tokenise(string commandLine)
        {
            List<string> tokens = new List<string>();
            StringBuilder token = null;
            bool quoted = false;
            for (int i = 0; i < commandLine.Length; i++)
            {
                char c = commandLine[i];
                if (c == ' ' && !quoted)
                {
                    if (token != null) tokens.Add(token.ToString());
                    token = null;
                    continue;
                }
                token = token ?? new StringBuilder();
                if (c == '"')
                    quoted = !quoted;
                else if (c == '\\' && i + 1 < commandLine.Length)
                    token.Append(commandLine[++i]);
                else
                    token.Append(c);
            }
            if (token != null) tokens.Add(token.ToString());
            return tokens;
        }

        /// <summary>The command's "key=value,key=value" argument; a part without '=' continues the value before it.</summary>
        static Dictionary<string, string> Settings(List<string> args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            string last = null;
            if (args.Count > 1)
            {
                foreach (string part in args[1].Split(','))
                {
                    int equals = part.IndexOf('=');
                    if (equals > 0)
                        settings[last = part.Substring(0, equals)] = part.Substring(equals + 1);
                    else if (last != null)
                        settings[last] += "," + part;
                }
            }
            return settings;
        }

        static List<WebSite> WebSites()
        {
            List<WebSite> sites = new List<WebSite>();
            string file = Path.Combine(Root, "websites.txt");
            if (!File.Exists(file))
                return sites;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] columns = line.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (columns.Length == 3)
                    sites.Add(new WebSite { Id = Int32.Parse(columns[0]), Port = Int32.Parse(columns[1]), Description = columns[2] });
            }
            return sites;
        }

        List<Site> LoadSites()
        {
            List<Site> sites = new List<Site>();
            if (!File.Exists(SitesFile))
                return sites;
            List<WebSite> webSites = WebSites();
            foreach (string line in File.ReadAllLines(SitesFile))
            {
                string[] columns = line.Split('\t');
                if (columns.Length != 6)
                    continue;
                int colon = columns[0].IndexOf(':');
                Site site = new Site();
                site.IisId = Int32.Parse(columns[0].Substring(0, colon));
                site.Path = columns[0].Substring(colon + 1);
                site.Type = columns[1];
                site.ApplyChangesURL = columns[2];
                site.Version = columns[3];
                site.LocalPath = columns[4];
                site.Default = columns[5] == "Default";
                WebSite web = webSites.Find(w => w.Id == site.IisId);
                site.Port = web == null ? 80 : web.Port;
                sites.Add(site);
            }
            return sites;
        }

        void SaveSites()
        {
            StringBuilder text = new StringBuilder();
            foreach (Site site in m_Sites)
                text.AppendLine(site.ToString());
            File.WriteAllText(SitesFile, text.ToString());
        }

        class WebSite
        {
            public int Id;
            public int Port;
            public string Description;
        }

        /// <summary>A created site, as -i reports it: "<web site id>:<path>", type, apply-changes URL, version, folder, "Default" or "".</summary>
        class Site
        {
            public int IisId;
            public int Port;
            public string Path;
            public string Type;
            public string ApplyChangesURL = "";
            public string Version = VERSION;
            public string LocalPath;
            public bool Default;

            public string Bootstrap { get { return System.IO.Path.Combine(System.IO.Path.Combine(LocalPath, "conf"), "bootstrap.conf"); } }

            public override string ToString()
            {
                return IisId + ":" + Path + "\t" + Type + "\t" + ApplyChangesURL + "\t" + Version + "\t" + LocalPath + "\t" + (Default ? "Default" : "");
            }
        }
    }
}
