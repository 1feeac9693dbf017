namespace WFSConfiguration
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.SqlClient;
    using System.DirectoryServices;
    using System.DirectoryServices.ActiveDirectory;
    using System.Globalization;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.ServiceProcess;
    using System.Text;

    using Obrotro.WorkflowStudio.Cmdlets;
    using Obrotro.WorkflowStudio.Helpers;

    /// <summary>
    /// State and checks shared by the configuration pages and tasks: the command-line options, the
    /// network credentials entered for the directory, and the queries of the machine, the SQL
    /// Server, the firewall and the AD helper service.
    /// </summary>
    public static class Helpers
    {
        /// <summary>The TCP port of the runtime that the firewall rule opens (see WFSConfigTaskFirewall).</summary>
        private const int RuntimePort = 8010;

        private static string displayModeOption = EnglishOnly.DISPLAYMODE_VALUE_FULL;
        private static string displayTypeOption = EnglishOnly.DISPLAYTYPE_VALUE_FULL;
        private static bool? isComputerInDomain;
        private static bool isComputerInDomainRead;

        /// <summary>The folder of the database scripts.</summary>
        public static string SQLFolder { get; set; }

        /// <summary>Full (all pages) or Runtime (no database page).</summary>
        public static string DisplayModeOption
        {
            get { return displayModeOption; }
            set { displayModeOption = value; }
        }

        /// <summary>full (every page at once) or wizard (page after page).</summary>
        public static string DisplayTypeOption
        {
            get { return displayTypeOption; }
            set { displayTypeOption = value; }
        }

        /// <summary>The account (DOMAIN\user) and password last entered at the credential prompt.</summary>
        public static string FullUserName { get; set; }

        public static string Password { get; set; }

        /// <summary>
        /// The value of a command-line option written as /name:value, /name=value or -name:value
        /// (the name in any case); an option without a value gives "", a missing one null.
        /// </summary>
        public static string GetParameterValue(string name)
        {
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                string arg = args[i];
                if (arg.Length < 2 || (arg[0] != '/' && arg[0] != '-'))
                    continue;
                arg = arg.Substring(1);
                int separator = arg.IndexOfAny(new char[] { ':', '=' });
                string argName = separator < 0 ? arg : arg.Substring(0, separator);
                if (argName.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return separator < 0 ? string.Empty : arg.Substring(separator + 1).Trim('"');
            }
            return null;
        }

        /// <summary>Whether this computer belongs to a domain; null when that cannot be told. Read once.</summary>
        public static bool? IsComputerInDomain
        {
            get
            {
                if (!isComputerInDomainRead)
                {
                    try
                    {
                        Domain.GetComputerDomain();
                        isComputerInDomain = true;
                    }
                    catch (ActiveDirectoryObjectNotFoundException)
                    {
                        isComputerInDomain = false;
                    }
                    catch
                    {
                        isComputerInDomain = null;
                    }
                    isComputerInDomainRead = true;
                }
                return isComputerInDomain;
            }
        }

        /// <summary>A new (not yet opened) runspace, or null when none can be made.</summary>
        public static Runspace CreateRunspace()
        {
            try
            {
                return RunspaceFactory.CreateRunspace();
            }
            catch
            {
                return null;
            }
        }

        #region AD helper service

        /// <summary>The AD helper service as Get-ADRoleService -detail reports it, or null when it is not installed.</summary>
        private static CTXADRoleService GetADRoleService()
        {
            PowershellCommand command = new PowershellCommand(InstallHelpers.GetWFSRunspace(), EnglishOnly.Cmdlet_GetADRoleService, new string[] { "detail" }, null);
            Collection<PSObject> results = command.Run();
            if (results == null)
                return null;
            foreach (PSObject result in results)
            {
                CTXADRoleService service = result.BaseObject as CTXADRoleService;
                if (service != null)
                    return service;
            }
            return null;
        }

        public static bool DoesADHelperServiceExist()
        {
            foreach (ServiceController service in ServiceController.GetServices())
            {
                if (service.ServiceName.Equals(EnglishOnly.WorkflowADRoleService, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>The role store that the AD helper service uses, or null.</summary>
        public static string GetRoleStoreLocation()
        {
            CTXADRoleService service = GetADRoleService();
            return (service == null || service.Settings == null) ? null : service.Settings.SecurityRoleStore;
        }

        /// <summary>The local cache refresh interval of the AD helper service, or -1 when there is no service.</summary>
        public static int GetADHelperServiceCacheRefreshInterval()
        {
            CTXADRoleService service = GetADRoleService();
            return (service == null || service.Settings == null) ? -1 : service.Settings.SecurityLocalCacheInterval;
        }

        /// <summary>The account the AD helper service runs as, or null.</summary>
        public static string GetADHelperServiceAccountName()
        {
            CTXADRoleService service = GetADRoleService();
            return service == null ? null : service.AccountName;
        }

        #endregion

        #region Active Directory role stores

        /// <summary>The role stores (their paths) under the domain that the domain controller serves.</summary>
        public static string[] GetADRoleStores(string domainController)
        {
            string[] names = domainController == null ? null : new string[] { "dc" };
            object[] values = domainController == null ? null : new object[] { domainController };
            PowershellCommand command = new PowershellCommand(InstallHelpers.GetWFSRunspace(), EnglishOnly.Cmdlet_GetADRoleStore, names, values);
            Collection<PSObject> results = command.Run();
            if (!command.Succeeded)
                throw command.GetLastException();
            string[] stores = new string[results.Count];
            for (int i = 0; i < results.Count; i++)
                stores[i] = results[i].BaseObject as string;
            return stores;
        }

        /// <summary>The path of the default role store on the domain controller.</summary>
        public static string GetDefaultADRoleStorePath(string domainController)
        {
            string container = string.Format(CultureInfo.InvariantCulture, EnglishOnly.ADSTORE_CONTAINER_PROGDATA_PART_CUSTOM, "Default")
                + EnglishOnly.OBROTRO_WFS_PROGDATA_PART + ADHelper.GetDomainNC(domainController, FullUserName, Password);
            return string.Format(CultureInfo.InvariantCulture, EnglishOnly.LDAP_PATH_FORMAT, domainController, container);
        }

        /// <summary>Reading a property binds the entry; any failure counts as an access violation.</summary>
        public static bool TestForAccessViolation(DirectoryEntry entry)
        {
            try
            {
                object value = entry.Properties[EnglishOnly.ADPROP_DISTNAME].Value;
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Asks for network credentials for the entry's domain and binds the entry with them.
        /// Returns false when the user cancels.
        /// </summary>
        public static bool PromptIfRequired(DirectoryEntry entry)
        {
            string target = entry.Path;
            CREDUI_INFO info = new CREDUI_INFO();
            info.cbSize = Marshal.SizeOf(info);
            info.pszCaptionText = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CredentialsPrompt, target);
            info.pszMessageText = Properties.Resources.EnterNetworkPassword;
            StringBuilder user = new StringBuilder(FullUserName ?? string.Empty, 513);
            StringBuilder password = new StringBuilder(514);
            bool save = false;
            int result = CredUIPromptForCredentials(ref info, target, IntPtr.Zero, 0, user, user.Capacity, password, password.Capacity,
                ref save, CREDUI_FLAGS_GENERIC_CREDENTIALS | CREDUI_FLAGS_DO_NOT_PERSIST | CREDUI_FLAGS_ALWAYS_SHOW_UI);
            if (result != 0)
                return false;
            FullUserName = user.ToString();
            Password = password.ToString();
            entry.Username = FullUserName;
            entry.Password = Password;
            return true;
        }

        private const int CREDUI_FLAGS_ALWAYS_SHOW_UI = 0x80;
        private const int CREDUI_FLAGS_DO_NOT_PERSIST = 0x2;
        private const int CREDUI_FLAGS_GENERIC_CREDENTIALS = 0x40000;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct CREDUI_INFO
        {
            public int cbSize;
            public IntPtr hwndParent;
            public string pszMessageText;
            public string pszCaptionText;
            public IntPtr hbmBanner;
        }

        [DllImport("credui.dll", CharSet = CharSet.Unicode)]
        private static extern int CredUIPromptForCredentials(ref CREDUI_INFO info, string targetName, IntPtr reserved, int error,
            StringBuilder userName, int maxUserName, StringBuilder password, int maxPassword, ref bool save, int flags);

        #endregion

        #region SQL Server

        /// <summary>Whether the machine answers a ping.</summary>
        public static bool PingServer(string server)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(server, 5000).Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
                return false;
            }
        }

        private static SqlConnection OpenConnection(string server, string sqlInstance, string database, int connectionTimeout)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = string.IsNullOrEmpty(sqlInstance) ? server : server + EnglishOnly.SUBFOLDER_CHAR + sqlInstance;
            if (database != null)
                builder.InitialCatalog = database;
            builder.IntegratedSecurity = true;
            builder.ConnectTimeout = connectionTimeout;
            SqlConnection connection = new SqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Whether the SQL Server instance accepts a connection within the timeout (seconds).</summary>
        public static bool IsSQLServerInstanceRunning(string server, string sqlInstance, int connectionTimeout)
        {
            try
            {
                using (OpenConnection(server, sqlInstance, null, connectionTimeout))
                {
                    return true;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>Whether the instance holds the database.</summary>
        public static bool DoesDatabaseExist(string server, string sqlInstance, string database, int connectionTimeout)
        {
            using (SqlConnection connection = OpenConnection(server, sqlInstance, null, connectionTimeout))
            using (SqlCommand command = new SqlCommand("SELECT db_id(@database)", connection))
            {
                command.Parameters.AddWithValue("@database", database);
                object id = command.ExecuteScalar();
                return id != null && id != DBNull.Value;
            }
        }

        /// <summary>
        /// Whether the database is older than this version of the product: its Version table is
        /// missing or holds a lower version than the version of this program.
        /// </summary>
        public static bool DoesDatabaseNeedUpgrade(string server, string sqlInstance, string database)
        {
            using (SqlConnection connection = OpenConnection(server, sqlInstance, database, 5))
            using (SqlCommand command = new SqlCommand(EnglishOnly.SQL_DB_VERSION_CHECK, connection))
            {
                object version;
                try
                {
                    version = command.ExecuteScalar();
                }
                catch (SqlException)
                {
                    return true;
                }
                Version current = typeof(Helpers).Assembly.GetName().Version;
                Version stored;
                if (version == null || version == DBNull.Value || !Version.TryParse(Convert.ToString(version, CultureInfo.InvariantCulture), out stored))
                    return true;
                return stored < new Version(current.Major, current.Minor);
            }
        }

        #endregion

        #region Firewall

        /// <summary>Whether the Windows firewall is on for the current profile; null when it cannot be read.</summary>
        public static bool? IsFirewallEnabled()
        {
            string output = RunNetsh("firewall show opmode");
            if (output == null)
                return null;
            foreach (string line in output.Split('\n'))
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("Operational mode", StringComparison.OrdinalIgnoreCase))
                    return trimmed.EndsWith("Enable", StringComparison.OrdinalIgnoreCase);
            }
            return null;
        }

        /// <summary>Whether the runtime's port is open in the firewall; null when it cannot be read.</summary>
        public static bool? IsFirewallPortOpen()
        {
            string output = RunNetsh("firewall show portopening");
            if (output == null)
                return null;
            foreach (string line in output.Split('\n'))
            {
                string[] columns = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Port   Protocol  Mode    Name
                if (columns.Length >= 3 && columns[0] == RuntimePort.ToString(CultureInfo.InvariantCulture)
                    && columns[1].Equals("TCP", StringComparison.OrdinalIgnoreCase))
                    return columns[2].Equals("Enable", StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        private static string RunNetsh(string arguments)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("netsh", arguments);
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit(60000);
                    return process.ExitCode == 0 ? output : null;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
