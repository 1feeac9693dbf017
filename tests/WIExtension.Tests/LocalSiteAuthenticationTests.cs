/*
 * Drives the WI authentication forms on in-memory site configurations and checks what they list,
 * describe and write back. Each test builds a configuration with ConfigurationFactory and opens a
 * form on a transaction over it. It then changes controls by name and closes with OK before
 * reading the configuration. The explicit property pages come from the form's private page builder
 * through reflection, so their controls can be changed without opening another window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.AGEURL;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;
using Obrotro.WinFormsControls.Forms;
using Xunit;

// libgdiplus crashes when forms measure text on two threads at once: the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WIExtension.Tests
{
    public class LocalSiteAuthenticationTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested controls too; the cast fails if the control found is not a T.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ALocalSiteListsItsMethodsAndItsExplicitPasswordSettingsAreWritten()
        {
            // 047 gives every site of this machine the technology Wing.
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            IWIConfiguration config = (IWIConfiguration)ConfigurationFactory.FromConfigType(type);
            config.AuthenticationConfiguration.ExplicitUDP.Enabled = true;

            using (WIAuthMethodsForm form = new WIAuthMethodsForm("Site", new Transaction<IWIConfiguration>(config)))
            {
                form.Show();
                ListView methods = Find<ListView>(form, "u_methodsList");
                // With explicit authentication enabled, the list shows five methods with the first
                // checked, and Properties starts enabled.
                Assert.Equal(5, methods.Items.Count);
                Assert.True(methods.Items[0].Checked);
                Assert.True(Find<Button>(form, "u_properties").Enabled);

                IList<BasicPropertyPage> pages = Pages(form);
                Assert.Single(pages.OfType<DomainRestrictionPage>());
                WIPasswordPage password = pages.OfType<WIPasswordPage>().Single();
                // These three choices appear in the export below as AllowUserPasswordChange=Always
                // and ShowPasswordExpiryWarning=Custom.
                Find<CheckBox>(password, "u_ChangePassword").Checked = true;
                Find<RadioButton>(password, "u_Always").Checked = true;
                Find<RadioButton>(password, "u_Custom").Checked = true;
                Assert.True(password.PageValidate(EditorNavigation.enOK));

                // DialogResult is set to OK before Close, so the form closes as accepted; the
                // export is read only after the form is disposed.
                form.DialogResult = DialogResult.OK;
                form.Close();
            }

            string written;
            // The export is text with key=value entries, which the assertions search by substring.
            config.ExportConfiguration(out written);
            Assert.Contains("AuthenticationMethods=Explicit", written);
            Assert.Contains("AllowUserPasswordChange=Always", written);
            Assert.Contains("ShowPasswordExpiryWarning=Custom", written);
        }

        /// <summary>The explicit pages that Properties opens, built as its click builds them.</summary>
        private static IList<BasicPropertyPage> Pages(Form form)
        {
            // Both the field and the method are private and reached by name, so renaming either
            // breaks these tests at run time rather than at compile time.
            object builder = form.GetType().GetField("m_AuthPageBuilder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return (IList<BasicPropertyPage>)builder.GetType().GetMethod("BuildPages", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(builder, null);
        }

        /// <summary>Authentication Type's user name settings for Domain user name or UPN, Domain user name only and UPN only.</summary>
        private static string[] Descriptions(Form form)
        {
            form.Show();
            ASPAuthTypePage page = Pages(form).OfType<ASPAuthTypePage>().Single();
            // Each radio button is checked in turn and the description label is read right after,
            // so the array keeps the order of these three names.
            return new[] { "u_bothValue", "u_domainUsernameValue", "u_UPNvalue" }
                .Select(choice => { Find<RadioButton>(page, choice).Checked = true; return Find<TLabel>(page, "u_SettingsDesc").UText; }).ToArray();
        }

        [Fact]
        public void AuthenticationTypeDescribesEachCredentialFormatOnAWebInterfaceAndAPNAgentSite()
        {
            ConfigurationFactory.ConfigType wiType = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            IWIConfiguration wi = (IWIConfiguration)ConfigurationFactory.FromConfigType(wiType);
            wi.AuthenticationConfiguration.ExplicitUDP.Enabled = true;
            using (WIAuthMethodsForm form = new WIAuthMethodsForm("Site", new Transaction<IWIConfiguration>(wi)))
            {
                Assert.Equal(new[] { "Users may log on with a domain user name or a UPN.", "Users log on with a domain user name; domains can be restricted.",
                    "Users may log on with a UPN; its accepted suffixes can be set." }, Descriptions(form));
            }

            // A PNAgent site whose users are prompted: a domain user name alone has no settings to describe.
            ConfigurationFactory.ConfigType pnaType = new ConfigurationFactory.ConfigType(SiteType.PNA, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            IPNAConfiguration pna = (IPNAConfiguration)ConfigurationFactory.FromConfigType(pnaType);
            // The PNA form works on a client configuration named config.xml, paired with the site
            // configuration in a PNATransaction.
            IPNAClientConfiguration client = ConfigurationFactory.CreateClientConfiguration("config.xml", pna);
            using (PNAAuthMethodsForm form = new PNAAuthMethodsForm("config.xml", new PNATransaction(pna, client)))
            {
                string upn = "Users may log on with a UPN; its accepted suffixes can be set.";
                // Only the middle choice, domain user name alone, gives an empty description here;
                // the other two give the UPN text.
                Assert.Equal(new[] { upn, "", upn }, Descriptions(form));
            }
        }

        [Fact]
        public void TheBookmarkChoiceIsSavedWithNormalSignOn()
        {
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            IWIConfiguration config = (IWIConfiguration)ConfigurationFactory.FromConfigType(type);
            // The test flips whatever value the site starts with, so it does not depend on the
            // default.
            bool before = ((IWIConfiguration45)config).EnablePassthroughURLs;

            using (AGEURLForm form = new AGEURLForm("Site", config.Version.MajorMinor, config))
            {
                form.Show();
                // Normal sign-on is the choice selected when the form opens.
                Assert.True(Find<RadioButton>(form, "u_normal").Checked);
                CheckBox bookmarks = Find<CheckBox>(form, "u_AllowBookmarks");
                bookmarks.Checked = !before;
                form.DialogResult = DialogResult.OK;
                form.Close();
            }

            // Reading the flipped value after the form is disposed shows that closing with OK
            // wrote it to the configuration.
            Assert.Equal(!before, ((IWIConfiguration45)config).EnablePassthroughURLs);
        }
    }
}
