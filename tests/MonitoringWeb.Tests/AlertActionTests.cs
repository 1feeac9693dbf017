/*
 * Checks alert actions: how AlertActionType builds action and handler objects from type-name
 * strings, how the SCOM and launch-process actions save their settings into a NameValueCollection
 * or a "key=value;" string and load them back, and how the console link is built from the
 * settings. Each test's constructor installs a MemorySettings through
 * EsConfigurationManager.SetAppSettings, which makes the settings process-wide. The "Settings"
 * collection keeps these tests from running in parallel with other tests in that collection.
 */
using System;
using System.Collections.Specialized;
using Obrotro.ObtaNo.Alerts;
using Obrotro.ObtaNo.Configuration;
using Xunit;

namespace MonitoringWeb.Tests
{
    /// <summary>
    /// Settings the alert code reads, held in memory in place of the registry and database.
    /// </summary>
    internal sealed class MemorySettings : IAppSettings
    {
        /// <summary>
        /// Settings by name; a NameValueCollection returns null for a missing key, so unset
        /// settings read as null.
        /// </summary>
        private readonly NameValueCollection _values = new NameValueCollection();
        /// <summary>
        /// The arguments alternate name and value, so ("ZTECH_LOC", "/es") stores "/es" under
        /// ZTECH_LOC and a repeated name keeps its last value. The count must be even, because an
        /// odd count makes pairs[i + 1] read past the end.
        /// </summary>
        public MemorySettings(params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
                _values[pairs[i]] = pairs[i + 1];
        }
        /// <summary>
        /// Only the connection string, application location and root location come from named
        /// settings; the other paths are always null.
        /// </summary>
        public string ConnectionString { get { return this["ZTECH_CONNECTION"]; } }
        public string CommonFilesInstallPath { get { return null; } }
        public string DataPath { get { return null; } }
        public string LoaderPath { get { return null; } }
        public string LogPath { get { return null; } }
        public string TempPath { get { return null; } }
        public string AgentLocation { get { return null; } }
        public string AppLocation { get { return this["ZTECH_LOC"]; } }
        public string RootLocation { get { return this["SPECT_TOP_LOC"]; } }
        public string RsProxyLocation { get { return null; } }
        public string this[string settingName] { get { return _values[settingName]; } }
    }

    [Collection("Settings")]
    public class AlertActionTests
    {
        public AlertActionTests()
        {
            // These settings feed AlertConsoleUrl: the web address, the "/es" location, and SSL
            // set to False, which selects the http scheme.
            EsConfigurationManager.SetAppSettings(new MemorySettings("SpectPasswordHash", "k3y-for-tests",
                "ZTECH_WEB_ADDR", "localhost:8080", "ZTECH_LOC", "/es", "ZTECH_SUPPORT_SSL", "False"));
        }

        private static AlertActionType ScomType()
        {
            // Id 3 with code "SCOM"; the action and handler classes are named as "Type,Assembly"
            // strings, which CreateAction and CreateHandler turn into instances.
            return new AlertActionType(3, "SCOM", "Operations Manager", false,
                "Obrotro.ObtaNo.Alerts.ScomAlertAction,Obrotro.ObtaNo.Alerts",
                "Obrotro.ObtaNo.Alerts.ScomAlertActionHandler,Obrotro.ObtaNo.Alerts", null);
        }

        [Fact]
        public void ActionTypeCreatesItsActionAndHandlerFromTheClassNames()
        {
            // Company id 12 ends up on the action, and an action that has not been saved keeps Id
            // 0.
            IAlertAction action = ScomType().CreateAction(12, "Acme", 7);

            Assert.IsType<ScomAlertAction>(action);
            Assert.Equal(0, action.Id);
            Assert.Equal(12, action.CompanyId);
            Assert.Equal(3, action.ActionType.Id);
            Assert.IsType<ScomAlertActionHandler>(ScomType().CreateHandler());
        }

        [Fact]
        public void ScomSettingsSurviveSaveAndLoadWithTheLongPasswordSplitAndEncrypted()
        {
            ScomAlertAction action = (ScomAlertAction)ScomType().CreateAction(12, "Acme", 7);
            action.RootManagementServer = "rms01";
            action.Domain = "CORP";
            action.UserName = "svc";
            // At 300 characters the stored form no longer fits one 255-character value, so it has
            // to be split.
            action.Password = new string('p', 300);
            NameValueCollection stored = new NameValueCollection();

            action.SaveToProperties(stored);

            Assert.Equal("rms01", stored["RMS"]);
            // No plain "Password" key is written; the parts carry three-digit suffixes starting at
            // _000.
            Assert.Null(stored["Password"]);
            Assert.NotNull(stored["Password_000"]);
            Assert.NotNull(stored["Password_001"]);
            // The first part is filled to the full 255 characters before the rest goes into _001.
            Assert.Equal(255, stored["Password_000"].Length);
            // No run of "ppp" is left across the parts, so the stored password is not the plain
            // text.
            Assert.DoesNotContain("ppp", stored["Password_000"] + stored["Password_001"]);

            ScomAlertAction loaded = (ScomAlertAction)ScomType().CreateAction(12, "Acme", 7);
            // Loading joins the numbered parts and decrypts them back to the 300-character
            // password.
            loaded.LoadFromProperties(stored);
            Assert.Equal(action.Password, loaded.Password);
            Assert.Equal("CORP", loaded.Domain);
            Assert.Equal("svc", loaded.UserName);
        }

        [Fact]
        public void ScomSettingsWithoutDomainAreRefusedAndNothingIsStored()
        {
            // The action is built without an action type and its Domain is never set.
            ScomAlertAction action = new ScomAlertAction();
            action.RootManagementServer = "rms01";
            action.UserName = "svc";
            action.Password = "secret";
            NameValueCollection stored = new NameValueCollection();

            // The refusal happens before anything is written, which the empty collection then
            // confirms.
            Assert.Throws<NotSupportedException>(() => action.SaveToProperties(stored));
            Assert.Equal(0, stored.Count);
        }

        [Fact]
        public void LaunchProcessSettingsLoadFromTheStoredStringAndKeepAbsentArgumentsEmpty()
        {
            LaunchProcessAlertAction action = new LaunchProcessAlertAction();
            action.ProcessPath = @"C:\tools\notify.exe";
            action.Timeout = 30;
            action.UserName = "svc";
            NameValueCollection stored = new NameValueCollection();
            action.SaveToProperties(stored);
            // Arguments and a domain that were never set produce no keys at all, rather than empty
            // values.
            Assert.Null(stored["ArgumentString_000"]);
            Assert.Null(stored["RunAsDomain_000"]);

            // The repository keeps the settings as one "key=value;key=value" string.
            string text = string.Empty;
            // Keys are joined with ";", so two keys a and b would give "a=1;b=2".
            foreach (string key in stored.AllKeys)
                text += (text.Length > 0 ? ";" : "") + key + "=" + stored[key];
            LaunchProcessAlertAction loaded = new LaunchProcessAlertAction();
            loaded.LoadFromProperties(text);

            Assert.Equal(@"C:\tools\notify.exe", loaded.ProcessPath);
            Assert.Equal(30, loaded.Timeout);
            Assert.Equal("svc", loaded.UserName);
            // A domain absent from the string loads as an empty string, not null.
            Assert.Equal(string.Empty, loaded.Domain);
        }

        [Fact]
        public void AlertConsoleLinkIsBuiltFromTheConfiguredWebAddress()
        {
            Assert.Equal("http://localhost:8080/es/smgr/alerting/default.aspx", AlertUtility.AlertConsoleUrl);
        }
    }
}
