using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Security;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Database
{
    /// <summary>
    /// This class represents a class to deal with all the SQL configuration items.
    /// </summary>
    public class DBConfiguration : ICloneable, IComparable
    {
        /// <summary>
        /// This enum represents the possible types of connections for these settings.
        /// </summary>
        public enum ConnectionType { None, ORACLE8I, SQLSERVER,
            // The same values under the names that other pieces of the extension use.
            Oracle = ORACLE8I, MSSQL = SQLSERVER, MsSQL = SQLSERVER, MicrosoftSQLServer = SQLSERVER, MSDATABASE = SQLSERVER };

        // This is the common regex format to parse key-value pairs in connection strings.
        private const string keyValueMatchString = @"{0}=(?<value>[^;]*)";

        // Variables to store the connection type.
        private ConnectionType m_ConnectionType = ConnectionType.SQLSERVER;

        // Variables to store information needed for a SQL Server connection.
        private string m_SqlServerName;
        private string m_SqlDatabaseName;

        // Variables to store information needed for an Oracle connection.
        private string m_OracleServiceName;

        // Variables to store the advanced options and credentials.
        private SQLServerAdvancedOptions m_SQLServerAdvancedOptions = new SQLServerAdvancedOptions();
        /// <summary>
        /// Both option objects exist whatever the connection type, so Clone can dereference both
        /// without null checks.
        /// </summary>
        private OracleAdvancedOptions    m_OracleAdvancedOptions    = new OracleAdvancedOptions();
        private DBCredentials            m_DbCredentials            = new DBCredentials();

        // Variables to store configuration state information.
        private bool m_ConnectionTested;

        /// <summary>
        /// Initialize an instance of the DBConfiguration class with default values.
        /// </summary>
        internal DBConfiguration()
        {
        }

        /// <summary>
        /// Initialize an instance of the DBConfiguration class with initial values
        /// from an IConfigurationLoggingInfo connection string.
        /// </summary>
        /// <param name="info">The log configuration containing the initialization values.</param>
        internal DBConfiguration(IConfigurationLoggingInfo info) : this()
        {
            // Parse the connection type.
            if (info.DatabaseType == DatabaseType.Sql)
            {
                // Sql and None both give SQLSERVER. A value matching no branch goes to
                // ThrowException, which throws a DBConfigurationException wrapping
                // NotSupportedException.
                m_ConnectionType = ConnectionType.SQLSERVER;
            }
            else if (info.DatabaseType == DatabaseType.Oracle)
            {
                m_ConnectionType = ConnectionType.ORACLE8I;
            }
            // Backwards compatibility
            else if (info.DatabaseType == DatabaseType.None)
            {
                m_ConnectionType = ConnectionType.SQLSERVER;
            }
            else
            {
                // Unknown type.
                ThrowException(new System.NotSupportedException());
            }

            // Parse the connection type specific parameters.
            switch (m_ConnectionType)
            {
                case ConnectionType.SQLSERVER:
                    // A missing key gives "" rather than null. Only the active type's options are
                    // parsed, and the other set keeps the defaults from its field initializer.
                    m_SqlServerName = ReadKeyValuePairString(info.ConnectionString, "Server", "");
                    m_SqlDatabaseName = ReadKeyValuePairString(info.ConnectionString, "Database", "");
                    m_SQLServerAdvancedOptions = SQLServerAdvancedOptions.Parse(info.ConnectionString);
                    break;
                case ConnectionType.ORACLE8I:
                    m_OracleServiceName = ReadKeyValuePairString(info.ConnectionString, "Data Source", "");
                    m_OracleAdvancedOptions = OracleAdvancedOptions.Parse(info.ConnectionString);
                    break;
            }

            // Create database credentials
            m_DbCredentials = new DBCredentials(info);
        }

        /// <summary>
        /// Creates an instance with the values supplied.
        /// </summary>
        /// <param name="rhs">The source object to copy from.</param>
        private DBConfiguration(DBConfiguration rhs)
        {
            // ConnectionTested is not copied, so a clone always starts with false.
            m_ConnectionType = rhs.m_ConnectionType;
            m_SqlServerName = rhs.SqlServerName;
            m_SqlDatabaseName = rhs.SqlDatabaseName;
            m_OracleServiceName = rhs.OracleServiceName;
            // The advanced options are cloned into new objects, so edits to the clone's options
            // leave the source unchanged.
            m_SQLServerAdvancedOptions = rhs.m_SQLServerAdvancedOptions.Clone();
            m_OracleAdvancedOptions = rhs.m_OracleAdvancedOptions.Clone();
            m_DbCredentials = rhs.m_DbCredentials.Clone();
        }

        /// <summary>
        /// This property gets and sets the database connection type.
        /// </summary>
        public ConnectionType DBConnectionType
        {
            get { return m_ConnectionType; }
            set { m_ConnectionType = value; }
        }

        /// <summary>
        /// This property gets and sets the SQL server name.
        /// </summary>
        public string SqlServerName
        {
            get { return m_SqlServerName; }

            set 
            {
                // If the server name is changing, reset the database name.
                if (m_SqlServerName != value)
                {
                    m_SqlServerName = value;
                    // Going through the property means a changed server always leaves an empty
                    // database name. Assigning the same server name again keeps the database. The
                    // constructors assign the fields directly, so parsing never triggers this
                    // reset.
                    SqlDatabaseName = String.Empty;
                }
            }
        }

        /// <summary>
        /// This property gets and sets the database name.
        /// </summary>
        public string SqlDatabaseName
        {
            get { return m_SqlDatabaseName; }
            set { m_SqlDatabaseName = value; }
        }

        /// <summary>
        /// This method gets and sets the Oracle service name.
        /// </summary>
        public string OracleServiceName
        {
            get { return m_OracleServiceName; }
            set { m_OracleServiceName = value; }
        }

        /// <summary>
        /// Get access to the Oracle-specific advanced options.
        /// </summary>
        public OracleAdvancedOptions OracleAdvancedOptions
        {
            get { return m_OracleAdvancedOptions; }
        }
        
        /// <summary>
        /// Get access to the SQL Server-specific advanced options.
        /// </summary>
        public SQLServerAdvancedOptions SqlServerAdvancedOptions
        {
            get { return m_SQLServerAdvancedOptions; }
        }

        /// <summary>
        /// This method gets the SQL credentials.
        /// </summary>
        public DBCredentials DBCredentials
        {
            get { return m_DbCredentials; }
        }

        /// <summary>
        /// This property gets and sets the flag telling us whether we have successfully connected
        /// using the current settings.
        /// </summary>
        public bool ConnectionTested
        {
            get { return m_ConnectionTested; }
            set { m_ConnectionTested = value; }
        }

        /// <summary>
        /// This method populates a string collection with the available SQL Server names.
        /// </summary>
        /// <returns>The list of available SQL Servers.</returns>
        public string[] GetSQLServers()
        {
            return SQLServers.GetSQLServers();
        }

        /// <summary>
        /// This method populates a string collection with the available SQL Server database names.
        /// Note that it cannot be static because it depends on the credentials. The credentials
        /// MUST have been tested for this to work.
        /// </summary>
        /// <returns>The list of available SQL Server database names.</returns>
        public string[] GetSQLDatabaseNames()
        {
            return SQLDatabaseNames.GetDatabaseNames(this, this.DBCredentials);
        }

        /// <summary>
        /// This method populates a string collection with the available Oracle service names.
        /// </summary>
        /// <returns>The list of available Oracle 8i database names.</returns>
        public string[] GetOracleServiceNames()
        {
            return OracleServiceNames.GetServiceNames();
        }

        /// <summary>
        /// This method gets the connection string (without credentials).
        /// </summary>
        /// <returns>The database connection string.</returns>
        public string GetConnectionString()
        {
            // Passing null leaves out both Integrated Security and User ID/Password. This is the
            // form that UpdateConfiguration stores and IsConfigurationUpdated compares.
            return GetConnectionString((DBCredentials)null);
        }

        /// <summary>
        /// This method gets the connection string.
        /// </summary>
        /// <param name="dbCredentials">The database credentials to use.</param>
        /// <returns>The database connection string.</returns>
        public string GetConnectionString(DBCredentials dbCredentials)
        {
            StringBuilder sb = new StringBuilder();

            // Handle the basic connection type stuff.
            switch (m_ConnectionType)
            {
                case ConnectionType.SQLSERVER:
                    sb.Append(MakeKeyValuePair("Server", SqlServerName));
                    sb.Append(MakeKeyValuePair("Database", SqlDatabaseName));
                    break;
                case ConnectionType.ORACLE8I:
                    sb.Append(MakeKeyValuePair("Data Source", OracleServiceName));
                    break;
            }

            // Handle the connection credentials.
            if (dbCredentials != null)
            {
                // Integrated security is written only for SQL Server. For Oracle, User ID and
                // Password are always written, even when UseIntegratedSecurity is set.
                if (dbCredentials.UseIntegratedSecurity && m_ConnectionType.Equals(ConnectionType.SQLSERVER))
                {
                    sb.Append(MakeKeyValuePair("Integrated Security", "SSPI"));
                }
                else
                {
                    sb.Append(MakeKeyValuePair("User ID", dbCredentials.UserName));
                    // PasswordString dereferences the stored password, so credentials taking this
                    // path must have a password assigned. One from the default constructor or from
                    // a null info has none.
                    sb.Append(MakeKeyValuePair("Password", dbCredentials.PasswordString));
                }
            }

            // Handle the advanced options.
            switch (m_ConnectionType)
            {
                case ConnectionType.SQLSERVER:
                    sb.Append(SqlServerAdvancedOptions.GetConnectionString());
                    break;
                case ConnectionType.ORACLE8I:
                    sb.Append(OracleAdvancedOptions.GetConnectionString());
                    break;
            }

            // Example for SQL Server with integrated credentials and default options:
            // "Server=srv;Database=db;Integrated Security=SSPI;Connection Timeout=20;Packet
            // Size=8192;Encrypt=true;Pooling=true;Min Pool Size=0;Max Pool Size=100;Connection
            // Lifetime=0;Enlist=true;Connection Reset=true;". With DBConnectionType None, neither
            // switch matches and only the credential pairs, if any, are written.
            return sb.ToString();
        }

        /// <summary>
        /// This method updates a connection string based on the supplied DBConfiguration
        /// and DBCredentials objects.
        /// </summary>
        /// <param name="info">The log configuration to be updated.</param>
        /// <param name="dbConfig">The database connection settings.</param>
        /// <param name="dbCredentials">The database credentials.</param>
        public static void UpdateConfiguration(IConfigurationLoggingInfo info, DBConfiguration dbConfig, DBCredentials dbCredentials)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            if (dbConfig == null)
            {
                throw new ArgumentNullException("dbConfig");
            }

            if (dbCredentials == null)
            {
                throw new ArgumentNullException("dbCredentials");
            }

            // Set the new connection string value.
            info.DatabaseType = (dbConfig.DBConnectionType == DBConfiguration.ConnectionType.SQLSERVER)
                                ? DatabaseType.Sql : DatabaseType.Oracle;

            // Oracle doesn't have an integrated option.
            if (info.DatabaseType == DatabaseType.Oracle)
            {
                // Any connection type other than SQLSERVER, including None, was mapped to
                // DatabaseType.Oracle just above. It always lands here with Native authentication,
                // whatever the credentials say.
                info.AuthenticationMode = DatabaseAuthenticationMode.Native;
            }
            else
            {
                info.AuthenticationMode = dbCredentials.UseIntegratedSecurity
                    ? DatabaseAuthenticationMode.Integrated
                    : DatabaseAuthenticationMode.Native;
            }
            // The connection string is built without credentials. The user name and password are
            // stored separately in info.Username and info.Password, and the constructor taking an
            // IConfigurationLoggingInfo reads them back from there.
            info.ConnectionString = dbConfig.GetConnectionString();

            info.Username = dbCredentials.UserName;
            info.Password = dbCredentials.Password;
        }

        /// <summary>
        /// This method determines if the supplied DBConfiguration and DBCredentials equate
        /// to the same settings as the supplied IConfigurationLoggingInfo connection string.
        /// </summary>
        /// <param name="info">The log configuration to be compared.</param>
        /// <param name="dbConfig">The database connection settings.</param>
        /// <param name="dbCredentials">The database credentials.</param>
        /// <returns>True if nothing has changed, false otherwise.</returns>
        public static bool IsConfigurationUpdated(IConfigurationLoggingInfo info, DBConfiguration dbConfig, DBCredentials dbCredentials)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            if (dbConfig == null)
            {
                throw new ArgumentNullException("dbConfig");
            }

            if (dbCredentials == null)
            {
                throw new ArgumentNullException("dbCredentials");
            }

            // This uses the same mapping as UpdateConfiguration: anything but SQLSERVER counts as
            // Oracle.
            DatabaseType dbType = (dbConfig.DBConnectionType == DBConfiguration.ConnectionType.SQLSERVER)
                                  ? DatabaseType.Sql : DatabaseType.Oracle;
            if (info.DatabaseType != dbType)
            {
                return false;
            }

            // Authentication mode is compared only for SQL Server, because UpdateConfiguration
            // always writes Native for Oracle.
            if (dbType == DatabaseType.Sql)
            {
                // Oracle doesn't have an integrated option.
                DatabaseAuthenticationMode type = dbCredentials.UseIntegratedSecurity
                    ? DatabaseAuthenticationMode.Integrated
                    : DatabaseAuthenticationMode.Native;
                if (info.AuthenticationMode != type)
                {
                    return false;
                }
            }

            // The stored string is compared character for character. The key order, the
            // culture-formatted numbers and the lowercase booleans produced by GetConnectionString
            // are therefore all part of the comparison, and changing any of them makes every saved
            // configuration compare as different.
            string connectionString = dbConfig.GetConnectionString();
            if (info.ConnectionString != connectionString)
            {
                return false;
            }

            if (info.Username != dbCredentials.UserName ||
                info.Password != dbCredentials.Password)
            {
                return false;
            }

            // Reached only when type, authentication mode (SQL Server only), connection string,
            // user name and password all match what info already holds.
            return true;
        }

        /// <summary>
        /// Throws an appropriate exception.
        /// </summary>
        /// <param name="e">The exception that'll trigger the DBConfigurationException.</param>
        public static void ThrowException(Exception e)
        {
            if (e != null)
            {
                // A null exception is ignored and nothing is thrown. Otherwise the original
                // becomes InnerException and its message is reused.
                throw new DBConfigurationException(e.Message, e);
            }
        }

        /// <summary>
        /// This method make a key-value string for the connection string.
        /// </summary>
        /// <param name="key">The key in the key-value pair.</param>
        /// <param name="keyValue">The value in the key-value pair.</param>
        /// <returns>A key-value string for the connection string.</returns>
        internal static String MakeKeyValuePair(String key, String keyValue)
        {
            if (keyValue == null)
            {
                keyValue = String.Empty;
            }

            // A null value becomes empty, so a missing name still yields "Server=;". Every '=' in
            // the key is doubled, and a value holding ';' or starting with a quote is enclosed
            // in double quotes with inner double quotes doubled. Each pair ends
            // with ';', so pairs can be appended with no separator.
            if (keyValue.IndexOf(';') >= 0 || keyValue.StartsWith("\"") || keyValue.StartsWith("'"))
            {
                keyValue = "\"" + keyValue.Replace("\"", "\"\"") + "\"";
            }
            return String.Format(CultureInfo.CurrentCulture,
                "{0}={1};", key.Replace("=", "=="), keyValue);
        }

        /// <summary>
        /// This method make a key-value string for the connection string.
        /// </summary>
        /// <param name="key">The key in the key-value pair.</param>
        /// <param name="keyValue">The value in the key-value pair.</param>
        /// <returns>A key-value string for the connection string.</returns>
        internal static String MakeKeyValuePair(String key, bool keyValue)
        {
            // Writes lowercase "true" or "false", which Boolean.Parse in ReadKeyValuePairBool
            // accepts.
            return MakeKeyValuePair(key, keyValue ? "true" : "false");
        }

        /// <summary>
        /// This method make a key-value string for the connection string.
        /// </summary>
        /// <param name="key">The key in the key-value pair.</param>
        /// <param name="keyValue">The value in the key-value pair.</param>
        /// <returns>A key-value string for the connection string.</returns>
        internal static String MakeKeyValuePair(String key, int keyValue)
        {
            // Formatted with the current culture, the same culture ReadKeyValuePairInt parses
            // with.
            return MakeKeyValuePair(key, keyValue.ToString(CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// This method reads a single key-value string from the connection string.
        /// </summary>
        /// <param name="connectionString">The connection string being parsed.</param>
        /// <param name="key">The key value portion of the key-value pair to be read.</param>
        /// <returns>The value portion of the key-value string.</returns>
        internal static String readKeyValuePair(String connectionString, String key)
        {
            if (connectionString == null)
            {
                // A null connection string reads as "key not found", so every typed reader falls
                // back to its default, and Parse(null) returns the default options.
                return (null);
            }

            // Make the regex object to parse the value.
            Regex rx = new Regex(String.Format(
                        CultureInfo.CurrentCulture, keyValueMatchString, key),
                        RegexOptions.Singleline);
            // The value is everything after "key=" up to the next ';' or the end of the string,
            // and the first occurrence wins. Example: with key "Database",
            // "Server=srv;Database=db;Pooling=true;" yields "db". Matching is case-sensitive, so
            // "database=db" is not found and null is returned. "Database=;" yields "" rather than
            // null.
            Match m = rx.Match(connectionString);
            if (m.Success)
            {
                return m.Groups["value"].Value;
            }

            return (null);
        }

        /// <summary>
        /// This method reads a single key-value string from the connection string.
        /// </summary>
        /// <param name="connectionString">The connection string being parsed.</param>
        /// <param name="key">The key value portion of the key-value pair to be read.</param>
        /// <param name="defaultValue">The value to return if the key isn't found.</param>
        /// <returns>The value portion of the key-value string.</returns>
        internal static String ReadKeyValuePairString(String connectionString, String key, String defaultValue)
        {
            String keyValue = readKeyValuePair(connectionString, key);
            if (keyValue == null)
            {
                // Only a missing key takes the default. A key that is present with an empty value
                // returns "".
                keyValue = defaultValue;
            }
            return keyValue;
        }

        /// <summary>
        /// This method reads the value from this item and converts it to an int.
        /// </summary>
        /// <param name="connectionString">The connection string being parsed.</param>
        /// <param name="key">The key whose value is to be returned.</param>
        /// <param name="defaultValue">The value to return if the key isn't found.</param>
        /// <returns>The value stored against the key.</returns>
        internal static int ReadKeyValuePairInt(String connectionString, String key, int defaultValue)
        {
            int intValue = defaultValue;
            String keyValue = readKeyValuePair(connectionString, key);
            if (keyValue != null)
            {
                try
                {
                    // Only FormatException is caught. A non-numeric or empty value keeps
                    // defaultValue, while a number outside the Int32 range raises
                    // OverflowException to the caller.
                    intValue = Int32.Parse(keyValue, CultureInfo.CurrentCulture);
                }
                catch (System.FormatException e)
                {
                    // The error is logged and the default kept, so one bad value does not stop the
                    // remaining options from loading.
                    Services.Exception.DumpException(e);
                }
            }
            return (intValue);
        }

        /// <summary>
        /// This method reads the value from this item and converts it to a boolean.
        /// </summary>
        /// <param name="connectionString">The connection string being parsed.</param>
        /// <param name="key">The key whose value is to be returned.</param>
        /// <param name="defaultValue">The value to return if the key isn't found.</param>
        /// <returns>The value stored against the key.</returns>
        internal static Boolean ReadKeyValuePairBool(String connectionString, String key, Boolean defaultValue)
        {
            Boolean boolValue = defaultValue;
            String keyValue = readKeyValuePair(connectionString, key);
            if (keyValue != null)
            {
                try
                {
                    // Boolean.Parse accepts "true" or "false" in any case, with surrounding white
                    // space. Values such as "yes", "1" or "" throw FormatException and leave
                    // defaultValue.
                    boolValue = Boolean.Parse(keyValue);
                }
                catch (System.FormatException e)
                {
                    Services.Exception.DumpException(e);
                }
            }
            return (boolValue);
        }

        //
        // ICloneable Interface
        //

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public DBConfiguration Clone()
        {
            return new DBConfiguration(this);
        }

        //
        // IComparable Interface
        //

        int IComparable.CompareTo(Object obj)
        {
            // An argument of another type throws InvalidCastException here. Null passes the cast
            // and compares as greater (1).
            return CompareTo((DBConfiguration)obj);
        }


        public int CompareTo(DBConfiguration rhs)
        {
            if (rhs == null)
            {
                return 1;
            }

            // This has to match for anything to match.
            int result = DBConnectionType.CompareTo(rhs.DBConnectionType);
            // Enum values compare in declaration order, None < ORACLE8I < SQLSERVER, so this is
            // the only place the result can be negative. After it, any mismatch returns 1
            // whichever side is "larger".
            if (result != 0)
            {
                return result;
            }

            // Only the fields of the active type are compared. Settings held for the other type,
            // the credentials and ConnectionTested never affect the result. None falls into the
            // SQL Server branch.
            if (DBConnectionType == ConnectionType.ORACLE8I)
            {
                // Names compare case-insensitively under the current culture, so "SRV" and "srv"
                // count as the same server here. IsConfigurationUpdated compares its strings
                // exactly.
                if (0 == String.Compare(m_OracleServiceName, rhs.OracleServiceName, true, CultureInfo.CurrentCulture) &&
                    0 == m_OracleAdvancedOptions.CompareTo(rhs.m_OracleAdvancedOptions))
                {
                    return 0;
                }
            }
            else
            {
                if (0 == String.Compare(m_SqlServerName, rhs.SqlServerName, true, CultureInfo.CurrentCulture) &&
                    0 == String.Compare(m_SqlDatabaseName, rhs.SqlDatabaseName, true, CultureInfo.CurrentCulture) &&
                    0 == m_SQLServerAdvancedOptions.CompareTo(rhs.m_SQLServerAdvancedOptions))
                {
                    return 0;
                }
            }

            return 1;
        }

        //
        // Object Overrides
        //

        public override bool Equals(object obj)
        {
            // Equals casts the same way, so an object of another type throws InvalidCastException
            // rather than returning false.
            return 0 == (CompareTo((DBConfiguration)obj));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Comparison operators
        public static bool operator ==(DBConfiguration lhs, DBConfiguration rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            // The casts to object keep these null checks from calling this operator again.
            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(DBConfiguration lhs, DBConfiguration rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator >(DBConfiguration lhs, DBConfiguration rhs)
        {
            if (lhs == null)
            {
                return false;
            }
            return 0 < (lhs.CompareTo(rhs));
        }

        public static bool operator <(DBConfiguration lhs, DBConfiguration rhs)
        {
            if (lhs == null)
            {
                // Null sorts below any instance, and null is not less than null.
                return (rhs != null);
            }
            return 0 > (lhs.CompareTo(rhs));
        }
    }

    /// <summary>
    /// Used by the database configuration UI module to hold authentication credentials.
    /// </summary>
    public class DBCredentials : ICloneable, IComparable
    {
        private DirtyableSecureString m_Password;
        private String m_UserName = "";
        /// <summary>
        /// Defaults to integrated security with an empty user name and no password.
        /// </summary>
        private Boolean m_UseIntegratedSecurity = true;


        /// <summary>
        /// Create an instance with all defaults.
        /// </summary>
        internal DBCredentials()
        {
            m_UseIntegratedSecurity = true;
        }

        /// <summary>
        /// Creates an instance with the values supplied.
        /// </summary>
        /// <param name="useIntegratedSecurity">Use integrated security or not.</param>
        /// <param name="userName">The username to authenticate with.</param>
        /// <param name="password">The password to authenticate with.</param>
        internal DBCredentials(Boolean useIntegratedSecurity, String userName, SecureString password)
        {
            m_UseIntegratedSecurity = useIntegratedSecurity;
            m_UserName = userName;
            m_Password = (DirtyableSecureString)password;
        }

        /// <summary>
        /// Creates an instance based on the supplied IConfigurationLoggingInfo.
        /// </summary>
        /// <param name="info">The IConfigurationLoggingInfo to use to create the credentials.</param>
        internal DBCredentials(IConfigurationLoggingInfo info)
        {
            // With a null info, the user name stays "" and no password is set.
            if (info == null)
            {
                m_UseIntegratedSecurity = true;
                return;
            }

            if (info.AuthenticationMode == DatabaseAuthenticationMode.None)
            {
                m_UseIntegratedSecurity = true;
            }
            else
            {
                // AuthenticationMode None, like a null info, means integrated. Any mode other than
                // Integrated means user name and password.
                m_UseIntegratedSecurity = info.AuthenticationMode == DatabaseAuthenticationMode.Integrated;
            }
            m_UserName = info.Username;
            m_Password = (DirtyableSecureString)info.Password;
        }

        /// <summary>
        /// Creates an instance with the values supplied.
        /// </summary>
        /// <param name="rhs">The source object to copy from.</param>
        private DBCredentials(DBCredentials rhs)
        {
            m_UseIntegratedSecurity = rhs.UseIntegratedSecurity;
            m_UserName = rhs.UserName;
            m_Password = (DirtyableSecureString)rhs.Password;
        }

        /// <summary>
        /// Gets and sets the username.
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// Gets and sets the password.
        /// </summary>
        public SecureString Password
        {
            get { return (SecureString)m_Password; }
            set { m_Password = (DirtyableSecureString)value; }
        }

        /// <summary>
        /// This method returns the password in cleartext. It should only be called when necessary,
        /// but is here so that it can be made readonly on the caller's side.
        /// </summary>
        public string PasswordString
        {
#pragma warning disable 618
            // Warning 618 is the compiler's obsolete-member warning, raised by ClearText. The
            // result is the password as a plain managed string.
            get { return m_Password.ClearText; }
#pragma warning restore 618
        }

        /// <summary>
        /// Gets and sets the Integrated Security option.
        /// </summary>
        public Boolean UseIntegratedSecurity
        {
            get { return m_UseIntegratedSecurity; }
            set { m_UseIntegratedSecurity = value; }
        }

        //
        // ICloneable Interface
        //

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public DBCredentials Clone()
        {
            return new DBCredentials(this);
        }

        //
        // IComparable Interface
        //

        int IComparable.CompareTo(Object obj)
        {
            return CompareTo((DBCredentials)obj);
        }


        public int CompareTo(DBCredentials rhs)
        {
            if (rhs == null)
            {
                return 1;
            }

            // Passwords match only when both sides hold the very same SecureString instance, so
            // two identical passwords entered separately compare as different. This instance's
            // UserName must not be null, or CompareTo throws.
            if (UseIntegratedSecurity == rhs.UseIntegratedSecurity &&
                UserName.CompareTo(rhs.UserName) == 0 &&
                ReferenceEquals(Password, rhs.Password))
            {
                return 0;
            }

            return 1;
        }

        //
        // Object Overrides
        //

        public override bool Equals(object obj)
        {
            return 0 == (CompareTo((DBCredentials)obj));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Comparison operators
        public static bool operator ==(DBCredentials lhs, DBCredentials rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(DBCredentials lhs, DBCredentials rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator >(DBCredentials lhs, DBCredentials rhs)
        {
            if (lhs == null)
            {
                return false;
            }
            return 0 < (lhs.CompareTo(rhs));
        }

        public static bool operator <(DBCredentials lhs, DBCredentials rhs)
        {
            if (lhs == null)
            {
                return (rhs != null);
            }
            return 0 > (lhs.CompareTo(rhs));
        }
    }


    #region Advanced Options

    // Base class for database-specific advanced options
    public abstract class AdvancedOptions : IComparable
    {
        // Connection properties common to all databases
        private Boolean m_ConnectionPooling;
        private Int32 m_MinPoolSize;
        private Int32 m_MaxPoolSize;
        private Int32 m_ConnectionLifetime;
        private Boolean m_Enlist;


        protected AdvancedOptions()
        {
            // Set the default values.
            m_ConnectionPooling = true;
            m_MinPoolSize = 0;
            // These defaults are also what FillOptions keeps for keys that are absent or
            // unparsable.
            m_MaxPoolSize = 100;
            m_ConnectionLifetime = 0;
            m_Enlist = true;
        }

        protected AdvancedOptions(AdvancedOptions rhs)
        {
            if (rhs == null)
            {
                // A null source leaves every field at its type default (false and 0), not at the
                // values the parameterless constructor sets, so pooling and Enlist end up off. The
                // derived copy constructors read rhs right after this, so they need a non-null
                // source.
                return;
            }

            m_ConnectionPooling = rhs.m_ConnectionPooling;
            m_MinPoolSize = rhs.m_MinPoolSize;
            m_MaxPoolSize = rhs.m_MaxPoolSize;
            m_ConnectionLifetime = rhs.m_ConnectionLifetime;
            m_Enlist = rhs.m_Enlist;
        }

        public Boolean ConnectionPooling
        {
            get { return m_ConnectionPooling; }
            set { m_ConnectionPooling = value; }
        }

        public Int32 MinPoolSize
        {
            get { return m_MinPoolSize; }
            set { m_MinPoolSize = value; }
        }

        public Int32 MaxPoolSize
        {
            get { return m_MaxPoolSize; }
            set { m_MaxPoolSize = value; }
        }

        public Int32 ConnectionLifetime
        {
            get { return m_ConnectionLifetime; }
            set { m_ConnectionLifetime = value; }
        }

        public Boolean Enlist
        {
            get { return m_Enlist; }
            set { m_Enlist = value; }
        }

        // Fill common advanced options from the connection string
        protected static void FillOptions(AdvancedOptions advancedOptions, string connectionString)
        {
            if (advancedOptions == null)
            {
                throw new ArgumentNullException("advancedOptions");
            }

            // Pooling is read first because it decides whether the pool keys are read at all. Each
            // read passes the current value as its default, so an absent key keeps the constructor
            // default.
            advancedOptions.ConnectionPooling = DBConfiguration.ReadKeyValuePairBool(connectionString,
                "Pooling", advancedOptions.ConnectionPooling);
            if (advancedOptions.ConnectionPooling)
            {
                // With pooling off, these keys are ignored even if present, which matches
                // GetConnectionString leaving them out.
                advancedOptions.MinPoolSize = DBConfiguration.ReadKeyValuePairInt(connectionString,
                    "Min Pool Size", advancedOptions.MinPoolSize);
                advancedOptions.MaxPoolSize = DBConfiguration.ReadKeyValuePairInt(connectionString,
                    "Max Pool Size", advancedOptions.MaxPoolSize);
                advancedOptions.ConnectionLifetime = DBConfiguration.ReadKeyValuePairInt(connectionString,
                    "Connection Lifetime", advancedOptions.ConnectionLifetime);
                advancedOptions.Enlist = DBConfiguration.ReadKeyValuePairBool(connectionString,
                    "Enlist", advancedOptions.Enlist);
            }
        }

        // Return a connection string containing the advanced options
        public virtual string GetConnectionString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(DBConfiguration.MakeKeyValuePair("Pooling", m_ConnectionPooling));
            // With pooling off, only "Pooling=false;" is written. Pool sizes, lifetime and Enlist
            // then come back as their defaults after a reload.
            if (m_ConnectionPooling)
            {
                sb.Append(DBConfiguration.MakeKeyValuePair("Min Pool Size", m_MinPoolSize));
                sb.Append(DBConfiguration.MakeKeyValuePair("Max Pool Size", m_MaxPoolSize));
                sb.Append(DBConfiguration.MakeKeyValuePair("Connection Lifetime", m_ConnectionLifetime));
                sb.Append(DBConfiguration.MakeKeyValuePair("Enlist", m_Enlist));
            }

            return sb.ToString();
        }

        //
        // IComparable Interface
        //

        int IComparable.CompareTo(Object obj)
        {
            return CompareTo((AdvancedOptions)obj);
        }


        public int CompareTo(AdvancedOptions rhs)
        {
            if (rhs == null)
            {
                return 1;
            }

            if (ConnectionPooling == rhs.ConnectionPooling &&
                MinPoolSize == rhs.MinPoolSize &&
                MaxPoolSize == rhs.MaxPoolSize &&
                ConnectionLifetime == rhs.ConnectionLifetime &&
                Enlist == rhs.Enlist)
            {
                return 0;
            }

            // Any difference yields 1, never -1, so only zero versus nonzero carries meaning.
            return 1;
        }

        //
        // Object Overrides
        //

        public override bool Equals(object obj)
        {
            return 0 == (CompareTo((AdvancedOptions)obj));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Comparison operators
        public static bool operator ==(AdvancedOptions lhs, AdvancedOptions rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(AdvancedOptions lhs, AdvancedOptions rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator >(AdvancedOptions lhs, AdvancedOptions rhs)
        {
            if (lhs == null)
            {
                return false;
            }
            return 0 < (lhs.CompareTo(rhs));
        }

        public static bool operator <(AdvancedOptions lhs, AdvancedOptions rhs)
        {
            if (lhs == null)
            {
                return (rhs != null);
            }
            return 0 > (lhs.CompareTo(rhs));
        }
    }

    // SQL Server advanced options
    public class SQLServerAdvancedOptions : AdvancedOptions, ICloneable, IComparable
    {
        private Int32 m_ConnectionTimeout;
        private Int32 m_PacketSize;
        private Boolean m_ConnectionReset;
        private Boolean m_UseEncryption;

        internal SQLServerAdvancedOptions()
        {
            // Set the default values.
            m_ConnectionTimeout = 20;
            // These defaults are also what Parse keeps for keys that are absent or unparsable.
            m_PacketSize = 8192;
            m_ConnectionReset = true;
            m_UseEncryption = true;
        }

        internal SQLServerAdvancedOptions(SQLServerAdvancedOptions rhs) : base(rhs)
        {
            m_ConnectionTimeout = rhs.m_ConnectionTimeout;
            m_PacketSize = rhs.m_PacketSize;
            m_ConnectionReset = rhs.m_ConnectionReset;
            m_UseEncryption = rhs.m_UseEncryption;

        }

        public Int32 ConnectionTimeout
        {
            get { return m_ConnectionTimeout; }
            set { m_ConnectionTimeout = value; }
        }

        public Int32 PacketSize
        {
            get { return m_PacketSize; }
            set { m_PacketSize = value; }
        }

        public Boolean ConnectionReset
        {
            get { return m_ConnectionReset; }
            set { m_ConnectionReset = value; }
        }

        public Boolean UseEncryption
        {
            get { return m_UseEncryption; }
            set { m_UseEncryption = value; }
        }

        public static SQLServerAdvancedOptions Parse(string connectionString)
        {
            SQLServerAdvancedOptions sqlServerOptions = new SQLServerAdvancedOptions();

            // Fill common options first, to guard against overwriting and losing data
            FillOptions(sqlServerOptions, connectionString);

            sqlServerOptions.ConnectionTimeout = DBConfiguration.ReadKeyValuePairInt(connectionString,
                "Connection Timeout", sqlServerOptions.ConnectionTimeout);
            sqlServerOptions.PacketSize = DBConfiguration.ReadKeyValuePairInt(connectionString,
                "Packet Size", sqlServerOptions.PacketSize);
            sqlServerOptions.ConnectionReset = DBConfiguration.ReadKeyValuePairBool(connectionString,
                "Connection Reset", sqlServerOptions.ConnectionReset);
            sqlServerOptions.UseEncryption = DBConfiguration.ReadKeyValuePairBool(connectionString,
                "Encrypt", sqlServerOptions.UseEncryption);

            return sqlServerOptions;
        }

        public override string GetConnectionString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(DBConfiguration.MakeKeyValuePair("Connection Timeout", m_ConnectionTimeout));
            sb.Append(DBConfiguration.MakeKeyValuePair("Packet Size", m_PacketSize));
            sb.Append(DBConfiguration.MakeKeyValuePair("Encrypt", m_UseEncryption));
            // The common options go between Encrypt and Connection Reset. This order is part of
            // the string compared in IsConfigurationUpdated.
            sb.Append(base.GetConnectionString());
            if (ConnectionPooling)
            {
                // Connection Reset is written only with pooling on, while Parse reads it whenever
                // it is present. With pooling off it reloads as the default true.
                sb.Append(DBConfiguration.MakeKeyValuePair("Connection Reset", m_ConnectionReset));
            }

            return sb.ToString();
        }

        //
        // ICloneable Interface
        //

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public SQLServerAdvancedOptions Clone()
        {
            return new SQLServerAdvancedOptions(this);
        }

        //
        // IComparable Interface
        //

        int IComparable.CompareTo(Object obj)
        {
            return CompareTo((SQLServerAdvancedOptions)obj);
        }


        public int CompareTo(SQLServerAdvancedOptions rhs)
        {
            if (rhs == null)
            {
                return 1;
            }

            if (ConnectionTimeout == rhs.ConnectionTimeout &&
                PacketSize == rhs.PacketSize &&
                ConnectionReset == rhs.ConnectionReset &&
                UseEncryption == rhs.UseEncryption)
            {
                // Returns 0 only when both the SQL Server fields and the common fields match.
                return base.CompareTo(rhs);
            }

            return 1;
        }

        //
        // Object Overrides
        //

        public override bool Equals(object obj)
        {
            return 0 == (CompareTo((SQLServerAdvancedOptions)obj));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Comparison operators
        public static bool operator ==(SQLServerAdvancedOptions lhs, SQLServerAdvancedOptions rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(SQLServerAdvancedOptions lhs, SQLServerAdvancedOptions rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator >(SQLServerAdvancedOptions lhs, SQLServerAdvancedOptions rhs)
        {
            if (lhs == null)
            {
                return false;
            }
            return 0 < (lhs.CompareTo(rhs));
        }

        public static bool operator <(SQLServerAdvancedOptions lhs, SQLServerAdvancedOptions rhs)
        {
            if (lhs == null)
            {
                return (rhs != null);
            }
            return 0 > (lhs.CompareTo(rhs));
        }
    }

    // Oracle advanced options
    public class OracleAdvancedOptions : AdvancedOptions, ICloneable, IComparable
    {
        // Oracle-specific connection properties
        private Boolean m_Unicode;


        internal OracleAdvancedOptions()
        {
            // Set the default values.
            m_Unicode = false;
        }

        internal OracleAdvancedOptions(OracleAdvancedOptions rhs) : base(rhs)
        {
            m_Unicode = rhs.m_Unicode;
        }

        public Boolean Unicode
        {
            get { return m_Unicode; }
            set { m_Unicode = value; }
        }

        public static OracleAdvancedOptions Parse(string connectionString)
        {
            OracleAdvancedOptions oracleOptions = new OracleAdvancedOptions();

            // Fill common options first, to guard against overwriting and losing data
            FillOptions(oracleOptions, connectionString);

            oracleOptions.Unicode = DBConfiguration.ReadKeyValuePairBool(connectionString,
                "Unicode", oracleOptions.Unicode);

            return oracleOptions;
        }

        public override string GetConnectionString()
        {
            StringBuilder sb = new StringBuilder();

            // Add the Oracle-specific options first.
            sb.Append(DBConfiguration.MakeKeyValuePair("Unicode", m_Unicode));
            // Example with defaults: "Unicode=false;Pooling=true;Min Pool Size=0;Max Pool
            // Size=100;Connection Lifetime=0;Enlist=true;".
            sb.Append(base.GetConnectionString());

            return sb.ToString();
        }

        //
        // ICloneable Interface
        //

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Return a clone of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public OracleAdvancedOptions Clone()
        {
            return new OracleAdvancedOptions(this);
        }

        //
        // IComparable Interface
        //

        int IComparable.CompareTo(Object obj)
        {
            return CompareTo((OracleAdvancedOptions)obj);
        }


        public int CompareTo(OracleAdvancedOptions rhs)
        {
            if (rhs == null)
            {
                return 1;
            }

            if ((m_Unicode == rhs.Unicode))
            {
                // Returns 0 only when Unicode and the common fields both match.
                return base.CompareTo(rhs);
            }

            return 1;
        }
    }

    #endregion Advanced Options

    /// <summary>
    /// This class has no use at the present time. It is simply
    /// a guaranteed type for all exceptions in our database configuration page.
    /// </summary>
    [Serializable]
    public class DBConfigurationException : Exception
    {
        public DBConfigurationException() : base()
        {
        }

        public DBConfigurationException(string message) : base(message)
        {
        }

        public DBConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets the exception be deserialized, which a [Serializable] Exception subclass needs.
        /// </summary>
        protected DBConfigurationException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
