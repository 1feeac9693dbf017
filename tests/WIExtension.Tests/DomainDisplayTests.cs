/*
 * Opens the domain and UPN suffix form on a WI 4.2 configuration with one domain. Choosing to hide
 * the domain field must then show a warning and disable adding domains. DoEvents after Show
 * processes the messages Show queued before any control is read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;
using Xunit;

namespace WIExtension.Tests
{
    public class DomainDisplayTests
    {
        private static Control Find(Control parent, string name)
        {
            // Controls.Find with true also searches nested controls; Single fails the test unless
            // exactly one control has the name.
            return parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DomainsAndUPNSuffixes_HidingTheDomainFieldWithOneSelectionDomainWarnsAndStopsAdding()
        {
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.2.0.0"), SiteTechnology.Wing);
            IWIConfiguration config = (IWIConfiguration)ConfigurationFactory.FromConfigType(type);
            config.AuthenticationConfiguration.ExplicitUDP.Domains = new List<string> { "CORP" };

            using (WIDomainUPNForm form = new WIDomainUPNForm(new Transaction<IWIConfiguration>(config)))
            {
                form.Show();
                Application.DoEvents();
                Control domains = Find(form, "u_domainDisplay");
                Button add = (Button)Find(domains, "u_AddButton");
                Assert.True(add.Enabled);

                ((RadioButton)Find(domains, "u_hideDomain")).Checked = true;

                Assert.True(Find(domains, "u_warningLabel").Visible);
                Assert.False(add.Enabled);
            }
        }
    }
}
