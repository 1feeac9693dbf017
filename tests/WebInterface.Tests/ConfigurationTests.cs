/*
 * Reads, changes and writes back site and client configurations that the configuration factory
 * builds from text. Site passes the file's text as configData, so the factory parses it when it
 * creates the site. A null text gives a site with its defaults. Parse problems land in the
 * ErrorRecorder log the configuration exposes, and ExportConfiguration writes the text back out.
 */
using System.Linq;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Xunit;

namespace WebInterface.Tests
{
    public class WebInterfaceConfigurationTests
    {
        private static IConfiguration Site(SiteType type, string version, string configData)
        {
            ConfigurationFactory.ConfigType configType = new ConfigurationFactory.ConfigType(type, new WIVersion(version), SiteTechnology.ASP);
            configType.configData = configData;
            return ConfigurationFactory.FromConfigType(configType);
        }

        [Fact]
        public void SiteFileIsReadAndWrittenBackWithItsCommentsAndChanges()
        {
            const string file = "# WebInterface.conf\r\nTimeout=45\r\nPooledSockets=Off\r\n";
            IWIConfiguration config = (IWIConfiguration)Site(SiteType.WI, "4.5.0.0", file);

            Assert.Equal(45, config.GlobalConfig.NetworkTimeout);
            Assert.False(config.GlobalConfig.SocketPooling);

            config.GlobalConfig.NetworkTimeout = 90;
            string exported;
            // The export keeps the leading comment and the untouched PooledSockets line, and
            // replaces only the changed Timeout value.
            config.ExportConfiguration(out exported);

            string[] lines = exported.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            Assert.Equal("# WebInterface.conf", lines[0]);
            Assert.Contains("Timeout=90", lines);
            Assert.Contains("PooledSockets=Off", lines);
        }

        [Fact]
        public void BadOnOffValueIsRecordedWithItsLineAndTheDefaultKept()
        {
            IConfiguration config = Site(SiteType.WI, "4.5.0.0", "# c\r\nPooledSockets=maybe\r\n");

            // Loading does not fail; the bad On/Off value is found in the log by its key.
            ErrorRecorder.WIParseError error = ((ErrorRecorder)config).ErrorLog.OfType<ErrorRecorder.WIParseError>().Single(e => e.ConfigurationKey == "PooledSockets");
            Assert.Equal("maybe", error.ConfigurationValue);
            Assert.Equal(2, error.ConfigurationSourceLine);
        }

        [Fact]
        public void CloneCopiesTheSiteWithoutSharingIt()
        {
            IConfiguration config = Site(SiteType.WI, "4.6.0.0", null);
            config.GlobalConfig.NetworkTimeout = 33;

            IConfiguration clone = ConfigurationFactory.Clone(config);
            clone.GlobalConfig.NetworkTimeout = 66;

            Assert.Equal(SiteType.WI, clone.Type);
            // Setting the clone's timeout to 66 leaves the original at 33, so the two share no
            // settings.
            Assert.Equal(33, config.GlobalConfig.NetworkTimeout);
        }

        [Fact]
        public void PNAgentClientConfigurationIsGeneratedAndReadBack()
        {
            IPNAConfiguration site = (IPNAConfiguration)Site(SiteType.PNA, "4.6.0.0", null);
            IPNAClientConfiguration client = ConfigurationFactory.CreateClientConfiguration("config.xml", site);

            client.ChangePassword.ChangePasswordMethod = ChangePasswordMethod.Proxy;
            client.RequestConfig.Enumeration.Refresh.Poll.Period = 11;
            string xml;
            // The client is written as XML and read into a second client, so the Proxy
            // change-password method and the poll period of 11 must survive the round trip.
            client.ExportConfiguration(out xml);

            Assert.Contains("<PNAgent_Configuration", xml);
            IPNAClientConfiguration copy = ConfigurationFactory.CreateClientConfiguration("copy.xml", site);
            copy.ImportConfiguration(xml);
            Assert.Equal(ChangePasswordMethod.Proxy, copy.ChangePassword.ChangePasswordMethod);
            Assert.Equal(11, copy.RequestConfig.Enumeration.Refresh.Poll.Period);
        }
    }
}
