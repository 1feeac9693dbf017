using System;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Security;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Database
{
    /// <summary>
    /// Where a farm's configuration log is written: the database type, how the console
    /// authenticates to it, the connection string (without credentials) and the account.
    /// The farm keeps one; pages edit a copy (Clone) and hand it back to the farm.
    /// </summary>
    public class ConfigurationLoggingInfo : IConfigurationLoggingInfo
    {
        private string m_username = string.Empty;
        private SecureString m_password;
        private string m_connectionString = string.Empty;
        private DatabaseAuthenticationMode m_authenticationMode = DatabaseAuthenticationMode.None;
        private DatabaseType m_databaseType = DatabaseType.Unknown;

        public ConfigurationLoggingInfo(DatabaseType databaseType, DatabaseAuthenticationMode authenticationMode,
            string connectionString, string username, SecureString password)
        {
            m_databaseType = databaseType;
            m_authenticationMode = authenticationMode;
            m_connectionString = connectionString ?? string.Empty;
            m_username = username ?? string.Empty;
            m_password = password;
        }

        public string Username
        {
            get { return m_username; }
            set { m_username = value ?? string.Empty; }
        }

        public SecureString Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value ?? string.Empty; }
        }

        public DatabaseAuthenticationMode AuthenticationMode
        {
            get { return m_authenticationMode; }
            set { m_authenticationMode = value; }
        }

        public DatabaseType DatabaseType
        {
            get { return m_databaseType; }
            set { m_databaseType = value; }
        }

        /// <summary>
        /// Opens (and closes) a connection to the configured database with the configured account.
        /// Only SQL Server and Oracle databases can be configured; any other type fails. A failure
        /// is shown to the user and answers false.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                DBConfiguration config = new DBConfiguration(this);
                DBCredentials credentials = new DBCredentials(this);
                string connectionString = config.GetConnectionString(credentials);
                switch (m_databaseType)
                {
                    case DatabaseType.Sql:
                        using (SqlConnection conn = new SqlConnection(connectionString))
                        {
                            conn.Open();
                        }
                        return true;
                    case DatabaseType.Oracle:
#pragma warning disable 618 // System.Data.OracleClient is the provider the console's Oracle connection strings are written for.
                        using (OracleConnection conn = new OracleConnection(connectionString))
#pragma warning restore 618
                        {
                            conn.Open();
                        }
                        return true;
                    default:
                        throw new NotSupportedException("Configuration logging database type " + m_databaseType + " cannot be tested.");
                }
            }
            catch (Exception e)
            {
                Services.Exception.DumpException(e);
                // The box is owned by the window the test was asked from: the last one opened (the wizard).
                Services.Message.ShowError(Application.OpenForms[Application.OpenForms.Count - 1], e.Message);
                return false;
            }
        }

        /// <summary>A copy; the password is copied too, so the copy can be edited and disposed on its own.</summary>
        public object Clone()
        {
            return new ConfigurationLoggingInfo(m_databaseType, m_authenticationMode, m_connectionString, m_username,
                m_password == null ? null : m_password.Copy());
        }
    }
}
