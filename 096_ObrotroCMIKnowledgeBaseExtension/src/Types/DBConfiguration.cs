/*
 * Models a database connection as either a SQL Server or an Oracle configuration, with user
 * credentials and the pooling and driver options kept apart. It converts the configuration to and
 * from a connection string made of key=value pairs separated by semicolons.
 * DBConfiguration.GetConnectionString writes the location, then the DBCredentials, then the
 * options of the active type's AdvancedOptions subclass. Parse and DBCredentials.Parse read the
 * string back through the shared static MakeKeyValuePair and ReadKeyValuePair helpers, so writing
 * and reading use one escaping scheme. Every property setter other than Dirty marks its object
 * dirty, and DBConfiguration's own flag also decides when the Oracle host lookup runs. License is
 * a separate serializable holder of a licensed flag and two version numbers.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;

using Obrotro.CMI.KnowledgeBaseExtension.UI;
using DatabaseConfiguration = Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    #region DBConfiguration
    /// <summary>
    /// Both option objects live on every instance, whatever the type. Only the one that matches
    /// m_ConnectionType is written or compared, so switching the type keeps the other type's
    /// settings.
    /// </summary>
    internal class DBConfiguration : ICloneable, IComparable
    {
        /// <summary>
        /// New configurations default to SQL Server with default options and start dirty. The name
        /// fields stay null, and GetConnectionString writes them as empty values, e.g. "Data
        /// Source=;Initial Catalog=;".
        /// </summary>
        public DBConfiguration()
        {
            m_SQLServerAdvancedOptions = new SQLServerAdvancedOptions();
            m_OracleAdvancedOptions = new OracleAdvancedOptions();
            m_ConnectionType = DBConnection.DatabaseType.SQLSERVER;
            m_isDirty = true;
        }

        /// <summary>
        /// Copies both option objects, so later edits to a clone's options do not reach the source.
        /// m_OracleServerName is not copied and stays "", and the clone starts dirty, so its first
        /// DatabaseServerName read on Oracle repeats the TNS lookup.
        /// </summary>
        DBConfiguration(DBConfiguration rhs)
        {
            m_ConnectionType = rhs.m_ConnectionType;
            m_SqlServerName = rhs.SqlServerName;
            m_SqlDatabaseName = rhs.SqlDatabaseName;
            m_OracleServiceName = rhs.OracleServiceName;

            m_SQLServerAdvancedOptions = rhs.m_SQLServerAdvancedOptions.Clone();
            m_OracleAdvancedOptions = rhs.m_OracleAdvancedOptions.Clone();

            m_isDirty = true;
        }

        /// <summary>
        /// Setting passes the value on to both option objects, so clearing it clears all three
        /// flags. Reading ORs the three flags, so a change inside either option object shows as
        /// dirty even if this object's own fields are unchanged.
        /// </summary>
        public bool Dirty
        {
            set
            {
                m_isDirty = value;
                m_SQLServerAdvancedOptions.Dirty = value;
                m_OracleAdvancedOptions.Dirty = value;
            }
            get
            {
                return m_isDirty || m_SQLServerAdvancedOptions.Dirty || m_OracleAdvancedOptions.Dirty;
            }
        }

        public DBConnection.DatabaseType DBConnectionType
        {
            get { return m_ConnectionType; }
            set { m_ConnectionType = value; m_isDirty = true; }
        }

        public string SqlServerName
        {
            get { return m_SqlServerName; }
            set { m_SqlServerName = value; m_isDirty = true; }
        }

        public string SqlDatabaseName
        {
            get { return m_SqlDatabaseName; }
            set { m_SqlDatabaseName = value; m_isDirty = true; }
        }

        public string OracleServiceName
        {
            get { return m_OracleServiceName; }
            set { m_OracleServiceName = value; m_isDirty = true; }
        }

        /// <summary>
        /// Returns the host name of the database server. For SQL Server this is the server name as
        /// given. For Oracle it is the host of the TNS entry whose service name equals
        /// m_OracleServiceName. Any other type gives "".
        /// </summary>
        public string DatabaseServerName
        {
            get
            {
                if (m_ConnectionType == DBConnection.DatabaseType.ORACLE8I)
                {
                    // Only this object's own flag is checked here, not the option flags. While it
                    // is clear, the host found by an earlier lookup is returned without searching
                    // again.
                    if(m_isDirty)
                    {
                        // Get all the tns entries currently installed but which are deployed on the server
                        ArrayList oracleTnsEntries = DatabaseConfiguration.OracleServiceNames.GetOracleConnectionInfo();
                        foreach (DatabaseConfiguration.TNSEntry tnsEntry in oracleTnsEntries)
                        {
                            // The match is an exact, case-sensitive string comparison, and the
                            // first match wins. With no match, m_OracleServerName keeps its
                            // previous value, which is "" if no lookup has matched yet.
                            if (tnsEntry.ServiceName.Equals(m_OracleServiceName))
                            {
                                m_OracleServerName = tnsEntry.HostName;
                                break;
                            }
                        }
                    }

                    return m_OracleServerName;
                }
                else if (m_ConnectionType == DBConnection.DatabaseType.SQLSERVER)
                {
                    return m_SqlServerName;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Replacing the object marks the configuration dirty. Later changes made through the
        /// returned object mark only that object, which the Dirty getter still picks up.
        /// </summary>
        public SQLServerAdvancedOptions SQLServerAdvancedOptions
        {
            get
            {
                return m_SQLServerAdvancedOptions;
            }
            set
            {
                m_isDirty = true;
                m_SQLServerAdvancedOptions = value;
            }
        }

        public OracleAdvancedOptions OracleAdvancedOptions
        {
            get
            {
                return m_OracleAdvancedOptions;
            }
            set
            {
                m_isDirty = true;
                m_OracleAdvancedOptions = value;
            }
        }

        /// <summary>
        /// Thrown by Parse when the type key is missing or holds neither recognised value.
        /// </summary>
        public class DBConfigurationParseException : ApplicationException
        {
            public DBConfigurationParseException() : base() { }
            public DBConfigurationParseException(string message) : base(message) { }
            public DBConfigurationParseException(string message, Exception innerException)
                : base(message, innerException) { }
        }

        #region "Formating/Parsing"

        /// <summary>
        /// These exact strings are what GetConnectionString writes under "Database Connection Type"
        /// when sma is true. Parse accepts only these two values, compared case-sensitively.
        /// </summary>
        const string SQL_SERVER_DATABASE_TYPE = "DatabaseType.SQLSERVER";
        const string ORACLE_DATABASE_TYPE = "DatabaseType.ORACLE8I";

        /// <summary>
        /// Reads a string of the form GetConnectionString writes with sma set; without the type key
        /// it throws. A null or "" string gives null rather than an exception. The type is set
        /// first because the switch below reads it to choose which keys to read. Keys of the other
        /// type are ignored, and that type's options stay at their defaults. The result is dirty,
        /// since every setter used here marks it.
        /// </summary>
        public static DBConfiguration Parse(string connectionString)
        {
            if (connectionString == null || connectionString == "")
            {
                return null;
            }

            DBConfiguration newConfig = new DBConfiguration();

            // A missing key yields null here, which matches neither constant and so reaches the
            // exception. Example: "Database Connection Type=DatabaseType.SQLSERVER;Data
            // Source=srv;" gives SQL Server with server "srv" and database "".
            string connectionType = ReadKeyValuePairString(connectionString, "Database Connection Type", null);
            if (connectionType == SQL_SERVER_DATABASE_TYPE)
            {
                newConfig.DBConnectionType = DBConnection.DatabaseType.SQLSERVER;
            }
            else if (connectionType == ORACLE_DATABASE_TYPE)
            {
                newConfig.DBConnectionType = DBConnection.DatabaseType.ORACLE8I;
            }
            else
            {
                throw new DBConfigurationParseException("Unrecognised database type");
            }

            switch (newConfig.DBConnectionType)
            {
                case DBConnection.DatabaseType.SQLSERVER:
                    // Missing keys become "" rather than null, so a parsed configuration has no
                    // null names for its own type.
                    newConfig.SqlServerName = ReadKeyValuePairString(connectionString, "Data Source", "");
                    newConfig.SqlDatabaseName = ReadKeyValuePairString(connectionString, "Initial Catalog", "");
                    // The options parser receives the whole string and picks out its own keys. Any
                    // key that is absent keeps its default.
                    newConfig.SQLServerAdvancedOptions = SQLServerAdvancedOptions.Parse(connectionString);
                    break;

                case DBConnection.DatabaseType.ORACLE8I:
                    newConfig.OracleServiceName = ReadKeyValuePairString(connectionString, "Data Source", "");
                    newConfig.OracleAdvancedOptions = OracleAdvancedOptions.Parse(connectionString);
                    break;
            }

            return newConfig;
        }

        /// <summary>
        /// The shorter overloads all end in the three-argument form. Without credentials no login
        /// keys are written, and without sma no type key is written.
        /// </summary>
        public string GetConnectionString()
        {
            return GetConnectionString(null, PasswordOptions.Default, false);
        }

        public string GetConnectionString(bool sma)
        {
            return GetConnectionString(null, PasswordOptions.Default, sma);
        }

        public string GetConnectionString(DBCredentials dbCredentials)
        {
            return GetConnectionString(dbCredentials, PasswordOptions.Default);
        }

        /// <summary>
        /// Remove leaves out the Password pair but still writes User ID.
        /// </summary>
        public enum PasswordOptions
        {
            Default = 0,
            Remove
        };

        public string GetConnectionString(DBCredentials dbCredentials, PasswordOptions passwordOptions)
        {
            return GetConnectionString(dbCredentials, passwordOptions, false);
        }

        /// <summary>
        /// Writes keys in a fixed order: location, login, type-specific options, then the sma-only
        /// keys. Example for SQL Server with server "srv", database "kb", credentials "u"/"p" and
        /// default options: "Data Source=srv;Initial Catalog=kb;User ID=u;Password=p;Connection
        /// Timeout=15;Packet Size=8192;Encrypt=true;Pooling=true;Min Pool Size=0;Max Pool
        /// Size=100;Connection Lifetime=0;Enlist=true;Connection Reset=true;".
        /// </summary>
        public string GetConnectionString(DBCredentials dbCredentials, PasswordOptions passwordOptions, bool sma)
        {
            StringBuilder sb = new StringBuilder();

            switch (m_ConnectionType)
            {
                case DBConnection.DatabaseType.SQLSERVER:
                    sb.Append(MakeKeyValuePair("Data Source", SqlServerName));
                    sb.Append(MakeKeyValuePair("Initial Catalog", SqlDatabaseName));
                    break;
                case DBConnection.DatabaseType.ORACLE8I:
                    sb.Append(MakeKeyValuePair("Data Source", OracleServiceName));
                    break;
            }

            if (dbCredentials != null)
            {
                // Integrated security is written only for SQL Server. Oracle credentials always
                // take the user ID branch, even when UseIntegratedSecurity is set, and UserName is
                // written as it stands ("" by default).
                if (dbCredentials.UseIntegratedSecurity && m_ConnectionType.Equals(DBConnection.DatabaseType.SQLSERVER))
                {
                    sb.Append(MakeKeyValuePair("Integrated Security", "SSPI"));
                }
                else
                {
                    sb.Append(MakeKeyValuePair("User ID", dbCredentials.UserName));

                    if (passwordOptions != PasswordOptions.Remove)
                    {
                        sb.Append(MakeKeyValuePair("Password", dbCredentials.Password));
                    }
                }
            }

            switch (m_ConnectionType)
            {
                case DBConnection.DatabaseType.SQLSERVER:
                    sb.Append(this.SQLServerAdvancedOptions.GetConnectionString());
                    break;
                case DBConnection.DatabaseType.ORACLE8I:
                    sb.Append(this.OracleAdvancedOptions.GetConnectionString());
                    break;
            }

            // For storage options put information that may be only used by the SMA here
            if (sma == true)
            {
                // Save Password is written only for Oracle, and only when credentials are given.
                // DBCredentials.Parse reads it back and keeps its default of true when the key is
                // absent.
                if (m_ConnectionType == DBConnection.DatabaseType.ORACLE8I && dbCredentials != null)
                {
                    sb.Append(MakeKeyValuePair("Save Password", dbCredentials.SavePassword));
                }

                // Parse can rebuild the configuration only from this type key, so a string meant
                // to be parsed later must be built with sma set.
                switch (m_ConnectionType)
                {
                    case DBConnection.DatabaseType.SQLSERVER:
                        sb.Append(MakeKeyValuePair("Database Connection Type", SQL_SERVER_DATABASE_TYPE));
                        break;
                    case DBConnection.DatabaseType.ORACLE8I:
                        sb.Append(MakeKeyValuePair("Database Connection Type", ORACLE_DATABASE_TYPE));
                        break;
                }
            }

            return sb.ToString();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public DBConfiguration Clone()
        {
            return new DBConfiguration(this);
        }

        public static string MakeKeyValuePair(string key, string keyValue)
        {
            if (keyValue == null) keyValue = string.Empty;
            // A null value becomes empty, and each '=' in the value is doubled. For example, key
            // "Password" with value "a=b" gives "Password=a==b;". A value that contains ';' or
            // starts with '"' is wrapped in double quotes, with each '"' inside it doubled.
            string escaped = keyValue.Replace("=", "==");
            if (escaped.IndexOf(';') >= 0 || escaped.StartsWith("\""))
            {
                escaped = "\"" + escaped.Replace("\"", "\"\"") + "\"";
            }
            return string.Format("{0}={1};", key, escaped);
        }

        /// <summary>
        /// Writes "true" or "false", which bool.Parse in ReadKeyValuePairBool reads back.
        /// </summary>
        public static string MakeKeyValuePair(string key, bool keyValue)
        {
            return MakeKeyValuePair(key, keyValue ? "true" : "false");
        }

        public static string MakeKeyValuePair(string key, int keyValue)
        {
            return MakeKeyValuePair(key, keyValue.ToString());
        }

        /// <summary>
        /// string.Format fills the key into this template, and optional whitespace may come before
        /// the key. The first alternative takes a double-quoted value only if its closing quote is
        /// followed by ';' or the end, with "" inside standing for one quote. If that fails, the
        /// second alternative takes everything up to the next ';'. Example:
        /// MakeKeyValuePair("Password", "a;b") writes Password="a;b"; and the quoted group yields
        /// a;b.
        /// </summary>
        const string keyValueMatchString = "(?:^|;)\\s*{0}=(?:\"(?<quoted>(?:[^\"]|\"\")*)\"(?=;|$)|(?<value>[^;]*))";

        #region ReadKeyValuePair
        /// <summary>
        /// Keys are inserted into the pattern unescaped and must start the string or follow a ';',
        /// so "Password" does not match inside "Save Password". The first occurrence wins. A
        /// quoted value runs to its closing quote; otherwise the value runs up to the next ';' or
        /// the end of the string. "==" is turned back into "=".
        /// </summary>
        static string readKeyValuePair(string connectionString, string key)
        {
            // The Regex is built anew on each call from the formatted pattern. Matching is
            // case-sensitive, so "data source" does not find "Data Source".
            Regex regex = new Regex(string.Format(keyValueMatchString, key), RegexOptions.Singleline);
            Match match = regex.Match(connectionString);
            if (match.Success)
            {
                // Quoted content has both its doubled quotes and its doubled '=' undone. Example:
                // the value a=b;"c" is written as "a==b;""c""" and read back as a=b;"c".
                if (match.Groups["quoted"].Success)
                {
                    return match.Groups["quoted"].Value.Replace("\"\"", "\"").Replace("==", "=");
                }
                // An unquoted value ends at the first ';'. An empty value such as "Initial
                // Catalog=;" gives "" rather than null, so the caller's default is not used.
                return match.Groups["value"].Value.Replace("==", "=");
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns defaultValue only when the key is absent; a key that is present but empty gives
        /// "".
        /// </summary>
        public static string ReadKeyValuePairString(string connectionString, string key, string defaultValue)
        {
            string ret = readKeyValuePair(connectionString, key);
            if (ret == null)
            {
                ret = defaultValue;
            }
            return ret;
        }

        /// <summary>
        /// Any value int.Parse rejects, such as "abc", "" or a number beyond the int range, is
        /// written to Trace, and the default is returned instead. Example: "Max Pool Size=abc;"
        /// with a default of 100 gives 100.
        /// </summary>
        public static int ReadKeyValuePairInt(string connectionString, string key, int defaultValue)
        {
            string s = readKeyValuePair(connectionString, key);
            int value = defaultValue;
            if (s != null)
            {
                try
                {
                    value = int.Parse(s);
                }
                catch (SystemException e)
                {
                    Trace.WriteLine(e);
                }
            }
            return value;
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case, with surrounding whitespace.
        /// Anything else, e.g. "yes" or "1", is traced and leaves the default.
        /// </summary>
        public static bool ReadKeyValuePairBool(string connectionString, string key, bool defaultValue)
        {
            string s = readKeyValuePair(connectionString, key);
            bool value = defaultValue;
            if (s != null)
            {
                try
                {
                    value = bool.Parse(s);
                }
                catch (SystemException e)
                {
                    Trace.WriteLine(e);
                }
            }
            return value;
        }
        #endregion

        #endregion

        #region "CompareTo"

        /// <summary>
        /// The cast throws for an object of another type. A null argument passes the cast and
        /// compares as greater (1).
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            return CompareTo((DBConfiguration)obj);
        }

        /// <summary>
        /// The type comparison orders configurations by type. Within one type, the result is only 0
        /// for equal or 1 for different, never negative. SQL Server names compare ignoring case,
        /// while the Oracle service name compares with case. Options are compared only for the
        /// active type.
        /// </summary>
        public int CompareTo(DBConfiguration rhs)
        {
            if (rhs == null)
                return 1;

            int typeCompare = this.DBConnectionType.CompareTo(rhs.DBConnectionType);
            if (typeCompare != 0)
            {
                return typeCompare;
            }

            if (DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
            {
                if (string.Compare(m_OracleServiceName, rhs.OracleServiceName) == 0
                    && m_OracleAdvancedOptions.CompareTo(rhs.m_OracleAdvancedOptions) == 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (string.Compare(m_SqlServerName, rhs.SqlServerName, true) == 0
                    && string.Compare(m_SqlDatabaseName, rhs.SqlDatabaseName, true) == 0
                    && m_SQLServerAdvancedOptions.CompareTo(rhs.m_SQLServerAdvancedOptions) == 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Works like CompareTo but ignores the options and gives a real ordering within a type.
        /// Oracle compares by service name with case. SQL Server compares by server name and then
        /// database name, both ignoring case. Example: "SRV"/"kb" against "srv"/"KB" gives 0.
        /// </summary>
        public int CompareEssenceTo(DBConfiguration rhs)
        {
            if (rhs == null)
                return 1;

            int typeCompare = this.DBConnectionType.CompareTo(rhs.DBConnectionType);
            if (typeCompare != 0)
            {
                return typeCompare;
            }

            if (DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
            {
                return string.Compare(m_OracleServiceName, rhs.OracleServiceName);
            }
            else
            {
                int serverCompare = string.Compare(m_SqlServerName, rhs.SqlServerName, true);
                if (serverCompare != 0)
                {
                    return serverCompare;
                }
                return string.Compare(m_SqlDatabaseName, rhs.SqlDatabaseName, true);
            }
        }
        #endregion

        #region "Privates"
        private DBConnection.DatabaseType m_ConnectionType;
        private string m_SqlServerName;
        private string m_SqlDatabaseName;
        private string m_OracleServiceName;
        /// <summary>
        /// Cache of the host found by DatabaseServerName. It starts as "".
        /// </summary>
        private string m_OracleServerName = "";

        private SQLServerAdvancedOptions m_SQLServerAdvancedOptions;
        private OracleAdvancedOptions m_OracleAdvancedOptions;

        /// <summary>
        /// Covers only this object's own fields. The option objects keep their own flags, and the
        /// Dirty property combines all three.
        /// </summary>
        private bool m_isDirty;
        #endregion
    }
    #endregion

    #region DBCredentials
    /// <summary>
    /// Login data kept apart from the configuration. GetConnectionString reads
    /// UseIntegratedSecurity, UserName, Password and SavePassword from it.
    /// </summary>
    public class DBCredentials : ICloneable, IComparable
    {
        /// <summary>
        /// The parameterless form means integrated security with an empty user name and password.
        /// The other constructors turn integrated security off.
        /// </summary>
        public DBCredentials()
        {
            m_UseIntegratedSecurity = true;
        }

        public DBCredentials(string userName, string password)
        {
            m_UseIntegratedSecurity = false;
            m_UserName = userName;
            m_Password = password;
        }

        public DBCredentials(string userName, string password, bool savePassword)
        {
            m_UseIntegratedSecurity = false;
            m_UserName = userName;
            m_Password = password;
            m_savePassword = savePassword;
        }

        /// <summary>
        /// The clone is dirty because of the field default, whatever the source's flag is.
        /// </summary>
        DBCredentials(DBCredentials rhs)
        {
            m_UseIntegratedSecurity = rhs.UseIntegratedSecurity;
            m_UserName = rhs.UserName;
            m_Password = rhs.Password;
            m_savePassword = rhs.SavePassword;
        }

        /// <summary>
        /// The presence of an "Integrated Security" key alone decides the mode; its value is not
        /// read. User ID and Password are read only when integrated security is off, and stay ""
        /// when absent. Save Password is read in both modes, with a default of true. Example: "User
        /// ID=u;Password=p;" gives login u/p with SavePassword true.
        /// </summary>
        public static DBCredentials Parse(string connectionString)
        {
            DBCredentials newCredentials = new DBCredentials();

            newCredentials.UseIntegratedSecurity = (DBConfiguration.ReadKeyValuePairString(connectionString, "Integrated Security", null) != null);

            if (!newCredentials.UseIntegratedSecurity)
            {
                newCredentials.UserName = DBConfiguration.ReadKeyValuePairString(connectionString, "User ID", newCredentials.UserName);
                newCredentials.Password = DBConfiguration.ReadKeyValuePairString(connectionString, "Password", newCredentials.Password);
            }

            newCredentials.SavePassword = DBConfiguration.ReadKeyValuePairBool(connectionString, "Save Password", newCredentials.SavePassword);

            return newCredentials;
        }

        /// <summary>
        /// Unlike the other setters, this one stores the value given, so setting false clears the
        /// flag.
        /// </summary>
        public bool Dirty
        {
            set
            {
                m_isDirty = value;
            }
            get
            {
                return m_isDirty;
            }
        }

        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
                m_isDirty = true;
            }
        }

        public string Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value;
                m_isDirty = true;
            }
        }

        public bool UseIntegratedSecurity
        {
            get
            {
                return m_UseIntegratedSecurity;
            }
            set
            {
                m_UseIntegratedSecurity = value;
                m_isDirty = true;
            }
        }

        public bool SavePassword
        {
            get { return m_savePassword; }
            set { m_savePassword = value; m_isDirty = true; }
        }


        object ICloneable.Clone()
        {
            return Clone();
        }

        public DBCredentials Clone()
        {
            return new DBCredentials(this);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo((DBCredentials)obj);
        }

        /// <summary>
        /// Returns 0 only when mode, user name, password and save flag all match, with names and
        /// passwords compared ignoring case. Otherwise the result is 1, never negative.
        /// </summary>
        public int CompareTo(DBCredentials rhs)
        {
            if (rhs == null)
                return 1;

            if (this.UseIntegratedSecurity == rhs.UseIntegratedSecurity
                && string.Compare(this.UserName, rhs.UserName, true) == 0
                && string.Compare(this.Password, rhs.Password, true) == 0
                && this.SavePassword == rhs.SavePassword)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Compares user names only, ignoring case, and gives an ordering. Mode and password do not
        /// count.
        /// </summary>
        public int CompareEssenceTo(DBCredentials rhs)
        {
            if (rhs == null)
                return 1;

            return string.Compare(this.UserName, rhs.UserName, true);
        }

        private string m_UserName = "";
        private string m_Password = "";
        private bool m_UseIntegratedSecurity = true;
        private bool m_isDirty = true;
        private bool m_savePassword = true;
    }
    #endregion

    #region AdvancedOptions
    /// <summary>
    /// Pooling settings shared by both database types. FillOptions and GetConnectionString read and
    /// write the same key names, and the subclasses add their own keys around them.
    /// </summary>
    internal abstract class AdvancedOptions : IComparable
    {
        private bool m_ConnectionPooling;
        private int m_MinPoolSize;
        private int m_MaxPoolSize;
        private int m_ConnectionLifetime;
        private bool m_Enlist;

        /// <summary>
        /// Protected so that subclass setters can mark the object dirty.
        /// </summary>
        protected bool m_isDirty;
        public bool Dirty
        {
            set
            {
                m_isDirty = value;
            }
            get
            {
                return m_isDirty;
            }
        }

        /// <summary>
        /// Defaults: pooling on, a pool of 0 to 100, lifetime 0, enlist on, and dirty.
        /// </summary>
        public AdvancedOptions()
        {
            m_ConnectionPooling = true;
            m_MinPoolSize = 0;
            m_MaxPoolSize = 100;
            m_ConnectionLifetime = 0;
            m_Enlist = true;

            m_isDirty = true;
        }

        /// <summary>
        /// Only the settings are copied. m_isDirty is not set here and keeps its field default of
        /// false, so a cloned options object reads as clean.
        /// </summary>
        protected AdvancedOptions(AdvancedOptions rhs)
        {
            m_ConnectionPooling = rhs.m_ConnectionPooling;
            m_MinPoolSize = rhs.m_MinPoolSize;
            m_MaxPoolSize = rhs.m_MaxPoolSize;
            m_ConnectionLifetime = rhs.m_ConnectionLifetime;
            m_Enlist = rhs.m_Enlist;
        }

        public bool ConnectionPooling { get { return m_ConnectionPooling; } set { m_ConnectionPooling = value; m_isDirty = true; } }

        public int MinPoolSize { get { return m_MinPoolSize; } set { m_MinPoolSize = value; m_isDirty = true; } }

        public int MaxPoolSize { get { return m_MaxPoolSize; } set { m_MaxPoolSize = value; m_isDirty = true; } }

        public int ConnectionLifetime { get { return m_ConnectionLifetime; } set { m_ConnectionLifetime = value; m_isDirty = true; } }


        public bool Enlist { get { return m_Enlist; } set { m_Enlist = value; m_isDirty = true; } }

        /// <summary>
        /// Each setting uses its current value as the default, so keys missing from the string keep
        /// what the object already held. The setters mark the object dirty. Keys are matched
        /// case-sensitively.
        /// </summary>
        protected static void FillOptions(AdvancedOptions advancedOptions, string connectionString)
        {
            advancedOptions.ConnectionPooling = DBConfiguration.ReadKeyValuePairBool(connectionString, "Pooling", advancedOptions.ConnectionPooling);
            advancedOptions.MinPoolSize = DBConfiguration.ReadKeyValuePairInt(connectionString, "Min Pool Size", advancedOptions.MinPoolSize);
            advancedOptions.MaxPoolSize = DBConfiguration.ReadKeyValuePairInt(connectionString, "Max Pool Size", advancedOptions.MaxPoolSize);
            advancedOptions.ConnectionLifetime = DBConfiguration.ReadKeyValuePairInt(connectionString, "Connection Lifetime", advancedOptions.ConnectionLifetime);
            advancedOptions.Enlist = DBConfiguration.ReadKeyValuePairBool(connectionString, "Enlist", advancedOptions.Enlist);
        }

        /// <summary>
        /// With pooling off nothing is written, not even "Pooling=false", so all five keys appear
        /// or are left out together. Example with the defaults: "Pooling=true;Min Pool Size=0;Max
        /// Pool Size=100;Connection Lifetime=0;Enlist=true;".
        /// </summary>
        public virtual string GetConnectionString()
        {
            if (m_ConnectionPooling)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(DBConfiguration.MakeKeyValuePair("Pooling", m_ConnectionPooling));
                sb.Append(DBConfiguration.MakeKeyValuePair("Min Pool Size", m_MinPoolSize));
                sb.Append(DBConfiguration.MakeKeyValuePair("Max Pool Size", m_MaxPoolSize));
                sb.Append(DBConfiguration.MakeKeyValuePair("Connection Lifetime", m_ConnectionLifetime));
                sb.Append(DBConfiguration.MakeKeyValuePair("Enlist", m_Enlist));
                return sb.ToString();
            }
            return string.Empty;
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo((AdvancedOptions)obj);
        }

        /// <summary>
        /// Returns 0 only when all five settings match, otherwise 1. The dirty flag is ignored.
        /// </summary>
        public int CompareTo(AdvancedOptions rhs)
        {
            if (rhs == null)
                return 1;

            if (this.ConnectionPooling == rhs.ConnectionPooling && this.MinPoolSize == rhs.MinPoolSize && this.MaxPoolSize == rhs.MaxPoolSize
                && this.ConnectionLifetime == rhs.ConnectionLifetime && this.Enlist == rhs.Enlist)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }
    #endregion

    #region SQLServerAdvancedOptions
    /// <summary>
    /// Adds timeout, packet size, connection reset and encryption to the pooling settings.
    /// </summary>
    internal class SQLServerAdvancedOptions : AdvancedOptions, ICloneable, IComparable
    {
        /// <summary>
        /// The base constructor runs first and sets the pooling defaults and the dirty flag; these
        /// four defaults are added on top.
        /// </summary>
        public SQLServerAdvancedOptions()
        {
            m_ConnectionTimeout = 15;
            m_PacketSize = 8192;
            m_ConnectionReset = true;
            m_UseEncryption = true;
        }

        SQLServerAdvancedOptions(SQLServerAdvancedOptions rhs) : base(rhs)
        {
            m_ConnectionTimeout = rhs.m_ConnectionTimeout;
            m_PacketSize = rhs.m_PacketSize;
            m_ConnectionReset = rhs.m_ConnectionReset;
            m_UseEncryption = rhs.m_UseEncryption;
        }

        public int ConnectionTimeout { get { return m_ConnectionTimeout; } set { m_isDirty = true; m_ConnectionTimeout = value; } }

        public int PacketSize { get { return m_PacketSize; } set { m_isDirty = true; m_PacketSize = value; } }

        public bool ConnectionReset { get { return m_ConnectionReset; } set { m_isDirty = true; m_ConnectionReset = value; } }

        public bool UseEncryption { get { return m_UseEncryption; } set { m_isDirty = true; m_UseEncryption = value; } }

        /// <summary>
        /// The base keys are filled first, then the SQL Server keys. Each falls back to the
        /// defaults set by the constructor, and the "Encrypt" key feeds UseEncryption.
        /// </summary>
        public static SQLServerAdvancedOptions Parse(string connectionString)
        {
            SQLServerAdvancedOptions advancedOptions = new SQLServerAdvancedOptions();

            FillOptions(advancedOptions, connectionString);
            advancedOptions.ConnectionTimeout = DBConfiguration.ReadKeyValuePairInt(connectionString, "Connection Timeout", advancedOptions.ConnectionTimeout);
            advancedOptions.PacketSize = DBConfiguration.ReadKeyValuePairInt(connectionString, "Packet Size", advancedOptions.PacketSize);
            advancedOptions.ConnectionReset = DBConfiguration.ReadKeyValuePairBool(connectionString, "Connection Reset", advancedOptions.ConnectionReset);
            advancedOptions.UseEncryption = DBConfiguration.ReadKeyValuePairBool(connectionString, "Encrypt", advancedOptions.UseEncryption);

            return advancedOptions;
        }

        /// <summary>
        /// Timeout, packet size and Encrypt are always written. The pooling keys and Connection
        /// Reset are written only while pooling is on. Example with pooling off: "Connection
        /// Timeout=15;Packet Size=8192;Encrypt=true;".
        /// </summary>
        public override string GetConnectionString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(DBConfiguration.MakeKeyValuePair("Connection Timeout", m_ConnectionTimeout));
            sb.Append(DBConfiguration.MakeKeyValuePair("Packet Size", m_PacketSize));
            sb.Append(DBConfiguration.MakeKeyValuePair("Encrypt", m_UseEncryption));

            if (ConnectionPooling)
            {
                sb.Append(base.GetConnectionString());
                sb.Append(DBConfiguration.MakeKeyValuePair("Connection Reset", m_ConnectionReset));
            }

            return sb.ToString();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public SQLServerAdvancedOptions Clone()
        {
            return new SQLServerAdvancedOptions(this);
        }

        /// <summary>
        /// Because this class lists IComparable again, calls through the interface land here rather
        /// than in the base implementation. An OracleAdvancedOptions argument makes the cast throw.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            return CompareTo((SQLServerAdvancedOptions)obj);
        }

        /// <summary>
        /// The SQL Server fields are checked first, and any difference gives 1. When they all
        /// match, the base comparison of the pooling settings decides.
        /// </summary>
        public int CompareTo(SQLServerAdvancedOptions rhs)
        {
            if (rhs == null)
                return 1;

            if (this.ConnectionTimeout == rhs.ConnectionTimeout && this.PacketSize == rhs.PacketSize
                && this.ConnectionReset == rhs.ConnectionReset && this.UseEncryption == rhs.UseEncryption)
            {
                return base.CompareTo(rhs);
            }
            else
            {
                return 1;
            }
        }

        private int m_ConnectionTimeout;
        private int m_PacketSize;
        private bool m_ConnectionReset;
        private bool m_UseEncryption;
    }
    #endregion

    #region OracleAdvancedOptions
    /// <summary>
    /// Adds only the Unicode flag, which is off by default.
    /// </summary>
    internal class OracleAdvancedOptions : AdvancedOptions, ICloneable, IComparable
    {
        public OracleAdvancedOptions()
        {
            m_Unicode = false;
        }

        OracleAdvancedOptions(OracleAdvancedOptions rhs)
            : base(rhs)
        {
            m_Unicode = rhs.m_Unicode;
        }

        public bool Unicode { get { return m_Unicode; } set { m_Unicode = value; m_isDirty = true; } }

        /// <summary>
        /// Unicode is read after the base keys and stays false when absent.
        /// </summary>
        public static OracleAdvancedOptions Parse(string connectionString)
        {
            OracleAdvancedOptions advancedOptions = new OracleAdvancedOptions();

            FillOptions(advancedOptions, connectionString);
            advancedOptions.Unicode = DBConfiguration.ReadKeyValuePairBool(connectionString, "Unicode", advancedOptions.Unicode);
            return advancedOptions;
        }

        /// <summary>
        /// Unicode is always written first, even with pooling off. The base keys follow only while
        /// pooling is on.
        /// </summary>
        public override string GetConnectionString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(DBConfiguration.MakeKeyValuePair("Unicode", m_Unicode));
            if (ConnectionPooling)
            {
                sb.Append(base.GetConnectionString());
            }
            return sb.ToString();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public OracleAdvancedOptions Clone()
        {
            return new OracleAdvancedOptions(this);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo((OracleAdvancedOptions)obj);
        }

        /// <summary>
        /// Unicode is checked first, and a match defers to the base comparison of the pooling
        /// settings.
        /// </summary>
        public int CompareTo(OracleAdvancedOptions rhs)
        {
            if (rhs == null)
                return 1;

            if (this.Unicode == rhs.Unicode)
            {
                return base.CompareTo(rhs);
            }
            else
            {
                return 1;
            }
        }

        private bool m_Unicode;
    }
    #endregion

    /// <summary>
    /// Has no setters, so the licensed flag and versions are fixed at construction.
    /// </summary>
    [Serializable]
    public class License : Obrotro.CMI.CmiInterface.ILicenseInfo
    {
        private bool m_isLicensed;
        public bool IsLicensed
        {
            get { return m_isLicensed; }
        }

        private int m_majorVersion;
        public int MajorVersion
        {
            get { return m_majorVersion; }
        }

        private int m_minorVersion;
        public int MinorVersion
        {
            get { return m_minorVersion; }
        }

        /// <summary>
        /// Gives an unlicensed instance with both versions at 0.
        /// </summary>
        public License()
        {
        }

        /// <summary>
        /// Any instance built with version numbers counts as licensed.
        /// </summary>
        public License(int majorVersion, int minorVersion)
        {
            m_isLicensed = true;
            m_majorVersion = majorVersion;
            m_minorVersion = minorVersion;
        }
    }
}
