/*
 * Checks two service helpers: the database connection string built from configuration logging
 * settings, and path shortening in the file service.
 */
using System.Data.Common;
using System.Security;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Xunit;

namespace FarmExtension.Tests
{
    public class ServiceManagerTests
    {
        // The configuration logging database is reached with the connection string the farm's settings build.
        [Fact]
        public void PasswordWithEqualsAndSemicolonReachesTheProviderUnchanged()
        {
            // The password has an "=" and a ";", and the text after the ";" is itself a connection
            // string setting.
            SecureString password = new SecureString();
            foreach (char c in "a=b;Pooling=false")
            {
                password.AppendChar(c);
            }
            ConfigurationLoggingInfo info = new ConfigurationLoggingInfo(DatabaseType.Sql, DatabaseAuthenticationMode.Native,
                "Server=srv1;Database=cfglog;", "sa", password);

            DBConfiguration config = Services.Database.GetDBConfiguration(info);
            DbConnectionStringBuilder built = new DbConnectionStringBuilder();
            // Parsing the built string back with DbConnectionStringBuilder shows how a database
            // provider would read it.
            built.ConnectionString = config.GetConnectionString(config.DBCredentials);

            // The password only comes back whole if the builder quoted it.
            Assert.Equal("a=b;Pooling=false", built["Password"]);
            Assert.Equal("srv1", built["Server"]);
            // Pooling stays at the builder's own "true", so the "Pooling=false" inside the
            // password did not become a setting.
            Assert.Equal("true", built["Pooling"]);
        }

        [Fact]
        public void AbsolutePathClimbingToItsDriveKeepsTheRoot()
        {
            // Removing "a\.." leaves the drive root, and the trailing backslash is kept.
            Assert.Equal(@"C:\", Services.File.MinimizePath(@"C:\a\.."));
        }
    }
}
