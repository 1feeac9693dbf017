/*
 * Checks that a summary box turns its $-prefixed keys into words and that the three transport
 * types print as words. The summary is built by starting a section, adding a subheading with its
 * value and writing the section. The text of the inner u_box control must then hold the resolved
 * headings and no string-id marker.
 */
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;
using Obrotro.WI.Configuration.Routing.Server;
using Xunit;

namespace WIExtension.Tests
{
    public class TextTests
    {
        /// <summary>New Site's summary names its authentication lines in words, and the transport choices read as words, not string ids.</summary>
        [Fact]
        public void NewSiteSummaryAndTransportChoicesShowWordsNotIds()
        {
            using (SummaryBox box = new SummaryBox())
            {
                box.StartSection("$CreateSiteSummary_Authentication");
                box.AddSubHeading("$CreateSiteSummary_AuthenticationPoint", "At the Web Interface");
                box.WriteSection();
                string text = box.Controls.Find("u_box", true).Single().Text;
                Assert.Contains("Authentication", text);
                Assert.Contains("Users authenticate:", text);
                Assert.DoesNotContain("(string ", text);
            }
            Assert.Equal(new[] { "HTTP", "HTTPS", "SSL Relay" },
                new[] { XMLServiceTransport.HTTP, XMLServiceTransport.HTTPS, XMLServiceTransport.SSLRELAY }
                    .Select(t => XMLTransportType.FromXMLServiceTransport(t).ToString()));
        }
    }
}
