/*
 * Exercises RC2Cryptor round trips for text and dictionaries, the refusals of the endpoint licence
 * manager when no licence engine is present, the licence server connection test, and the checks
 * Query makes before it runs. The licensing tests expect no licence server or policy engine to be
 * reachable from the test process. The manager is reached through its static Instance, so whatever
 * state it holds is not reset between tests.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Security.Cryptography;
using Obrotro.ObtaNo.Licensing;
using Obrotro.ObtaNo.Licensing.Exceptions;
using Obrotro.ObtaNo.LicenseServerMonitor;
using Obrotro.ObtaNo.SSHData;
using Obrotro.ObtaNo.Security;
using Xunit;

namespace Monitoring.Tests
{
    public class SecurityAndLicensingTests
    {
        [Fact]
        public void SessionDictionarySurvivesEncryptionWithItsTypes()
        {
            // The true argument makes the keys case-insensitive, and reading "pid" below proves
            // the decrypted dictionary keeps that behaviour.
            HybridDictionary dict = new HybridDictionary(true);
            dict["PID"] = 42;
            // The & and = in the value make sure these characters survive the dictionary's
            // encoding.
            dict["Name"] = "a&b=c";
            string cookie = new RC2Cryptor("SessionKey123", true).EncryptDict(dict);

            IDictionary back = new RC2Cryptor("SessionKey123", true).DecryptToDict(cookie);
            // The cast to int only succeeds if the value's type was kept through encryption.
            Assert.Equal(42, (int)back["pid"]);
            Assert.Equal("a&b=c", back["Name"]);
        }

        [Fact]
        public void TextEncryptedUnderAnotherKeyDoesNotDecrypt()
        {
            string secret = new RC2Cryptor("FirstKey", true).Encrypt("password");
            Assert.Equal("password", new RC2Cryptor("FirstKey", true).Decrypt(secret));
            // ThrowsAny also accepts subclasses of CryptographicException, so any RC2 failure
            // under the wrong key passes.
            Assert.ThrowsAny<CryptographicException>(() => new RC2Cryptor("OtherKey", true).Decrypt(secret));
        }

        [Fact]
        public void EndpointLicensingRefusesWithoutTheLicenseEngine()
        {
            EndpointLicenseManager manager = EndpointLicenseManager.Instance;
            // A checkout before Start is refused with LicensingNotStartedException.
            Assert.Throws<LicensingNotStartedException>(() => manager.CheckoutLicense(Guid.NewGuid().ToString(), 1));
            // An empty server name is refused before any engine is loaded.
            Assert.Throws<LicenseServerNotConfiguredException>(() => manager.Start("", "27000", "", ""));
            // With a server given, the failure moves on to the policy engine DLL, and the manager
            // stays unstarted afterwards.
            Assert.Throws<LicensingPolicyEngineDllException>(() => manager.Start("localhost", "27000", "", ""));
            Assert.False(manager.IsStarted);
            Assert.False(manager.IsLicensed("any"));
        }

        [Fact]
        public void LicenseServerConnectionTestFails()
        {
            Assert.False(LSMonitor.TestLicenseServerConnection("localhost", "27000"));
        }

        [Fact]
        public void QueryRejectsAStatementWithParameters()
        {
            Query q = new Query();
            // A Query with no statement or connection set throws before anything runs.
            Assert.Throws<SystemException>(() => q.ExecuteWithResults());
            q.SqlStatement = "select 1";
            q.AppendInputParameter("@a", (int)System.Data.SqlDbType.Int, 0, 1);
            q.ConnectionString = "Server=localhost";
            // This time a statement, a parameter and a connection string are all set, and the
            // refusal names the SQL statement.
            SystemException e = Assert.Throws<SystemException>(() => q.ExecuteWithResults());
            Assert.Contains("SQL statement", e.Message);
        }
    }
}
