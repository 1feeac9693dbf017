using System;
using System.Security;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Xunit;

namespace FarmExtension.Tests
{
    public class FarmRuleTests
    {
        [Theory]
        [InlineData("4.5", true)]
        [InlineData("4.0", false)]
        [InlineData("four", false)]
        public void ThirtyTwoBitIconsNeedAComServerOfVersion45OrLater(string version, bool supported)
        {
            Assert.Equal(supported, FarmCmo.VersionSupports32BitIconColorDepth(version));
        }

        [Fact]
        public void AConfigurationLoggingCopyIsIndependentOfItsOriginal()
        {
            SecureString password = new SecureString();
            foreach (char c in "secret")
                password.AppendChar(c);
            ConfigurationLoggingInfo info = new ConfigurationLoggingInfo(DatabaseType.Sql, DatabaseAuthenticationMode.Native,
                "Server=db;Database=log;", "admin", password);

            IConfigurationLoggingInfo copy = (IConfigurationLoggingInfo)info.Clone();
            Assert.Equal(DatabaseType.Sql, copy.DatabaseType);
            Assert.Equal(DatabaseAuthenticationMode.Native, copy.AuthenticationMode);
            Assert.Equal("Server=db;Database=log;", copy.ConnectionString);
            Assert.Equal("admin", copy.Username);
            Assert.Equal(6, copy.Password.Length);
            Assert.NotSame(info.Password, copy.Password);

            copy.Username = "other";
            copy.DatabaseType = DatabaseType.Oracle;
            Assert.Equal("admin", info.Username);
            Assert.Equal(DatabaseType.Sql, info.DatabaseType);
        }
    }
}
