/*
 * Declares enums for database authentication mode and database type, and a cloneable holder of
 * connection details with the password kept as a SecureString and a call that tests the
 * connection.
 */
using System.Security;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public enum DatabaseAuthenticationMode
    {
        None,
        Native,
        Integrated,
        Spg,        
    }

    public enum DatabaseType
    {
        Unknown,
        Sql,
        Oracle,
        DB2,
        // The same values under the names that other pieces of the extension use.
        None = Unknown,
        /// <summary>
        /// Db2 and DB2 are one value, as are None and Unknown, so parsing either spelling gives the
        /// same member.
        /// </summary>
        Db2 = DB2,
    }
    public interface IConfigurationLoggingInfo : System.ICloneable
    {
        string Username { get; set; }
        SecureString Password { get; set; }
        string ConnectionString { get; set; }

        DatabaseAuthenticationMode AuthenticationMode { get; set; }
        DatabaseType DatabaseType { get; set; }
        bool TestConnection();
    }
}
