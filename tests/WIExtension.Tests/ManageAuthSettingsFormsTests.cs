using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;
using Xunit;

namespace WIExtension.Tests
{
    /// <summary>The settings dialogs of a web site's explicit authentication type, with their own words, in sight.</summary>
    public class ManageAuthSettingsFormsTests
    {
        /// <summary>
        /// Each call makes a new configuration, so no two tests share or see each other's edits.
        /// </summary>
        private static Transaction<IWIConfiguration> Site()
        {
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            return new Transaction<IWIConfiguration>((IWIConfiguration)ConfigurationFactory.FromConfigType(type));
        }

        private static Control Find(Control parent, string name)
        {
            // Single throws when no control, or more than one, carries the name, so a renamed or
            // duplicated control fails the test here.
            return parent.Controls.Find(name, true).Single();
        }

        /// <summary>OK and Cancel stand below the dialog's parts, and the dialog fits a 1280x900 screen.</summary>
        private static void AssertInSight(Form form, string body)
        {
            Assert.True(Find(form, "u_bottomPanel").Top >= Find(form, body).Bottom, Find(form, "u_bottomPanel").Top + " < " + Find(form, body).Bottom);
            Assert.True(form.Width <= 1280 && form.Height <= 900, form.Size.ToString());
        }

        [Fact]
        public void DomainsAndUPNSuffixes_ShowsItsTitleAndUPNSuffixes()
        {
            using (WIDomainUPNForm form = new WIDomainUPNForm(Site()))
            {
                form.Show();
                // DoEvents lets the shown form finish its layout before the asserts read control
                // text and bounds.
                Application.DoEvents();
                Assert.Equal("Domains and UPN Suffixes", form.Text);
                Assert.True(Find(form, "u_upnSuffixes").Visible);
                AssertInSight(form, "u_bodyPanel");
            }
        }

        [Fact]
        public void NDSSettings_ShowsEachChoiceUnderItsOwnLabel()
        {
            using (NDSSettingsForm form = new NDSSettingsForm(Site()))
            {
                form.Show();
                Application.DoEvents();
                string[] choices = new[] { "u_context", "u_ignoreContext", "u_contextless", "u_ignoreContextless" }.Select(n => Find(form, n).Text).ToArray();
                // A count of 4 distinct texts means no two of the four options show the same
                // words.
                Assert.Equal(4, choices.Distinct().Count());
                AssertInSight(form, "u_flowPanel");
            }
        }
    }
}
