using System.Linq;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Xunit;

namespace WebInterface.Tests
{
    public class FarmTransportTests
    {
        [Fact]
        public void AFarmReadFromTheSiteFileIsWrittenBackWithItsTransport()
        {
            // What the parser reads as XMLServiceSSLRelay is the generator's SSL: a configured site's file is saved again as it was read.
            ConfigurationFactory.ConfigType configType = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.6.0.0"), SiteTechnology.ASP);
            configType.configData = "Farm1=xa1.corp.example,Name:Farm1,XMLPort:8080,Transport:SSL,SSLRelayPort:443\r\n";
            IConfiguration config = ConfigurationFactory.FromConfigType(configType);

            string exported;
            config.ExportConfiguration(out exported);

            string farm = exported.Split(new[] { "\r\n" }, System.StringSplitOptions.None).Single(l => l.StartsWith("Farm1="));
            Assert.Contains("XMLPort:8080,Transport:SSL,SSLRelayPort:443", farm);
        }
    }
}
