using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;
using Xunit;

// libgdiplus crashes when forms measure text on two threads at once: the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WIExtension.Tests
{
    public class LocalSiteAuthenticationTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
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
                Assert.Equal(5, methods.Items.Count);
                Assert.True(methods.Items[0].Checked);
                Assert.True(Find<Button>(form, "u_properties").Enabled);

                // The pages that Properties opens, built as its click builds them.
                object builder = typeof(WIAuthMethodsForm).GetField("m_AuthPageBuilder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                IList<BasicPropertyPage> pages = (IList<BasicPropertyPage>)builder.GetType().GetMethod("BuildPages", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(builder, null);
                Assert.Single(pages.OfType<DomainRestrictionPage>());
                WIPasswordPage password = pages.OfType<WIPasswordPage>().Single();
                Find<CheckBox>(password, "u_ChangePassword").Checked = true;
                Find<RadioButton>(password, "u_Always").Checked = true;
                Find<RadioButton>(password, "u_Custom").Checked = true;
                Assert.True(password.PageValidate(EditorNavigation.enOK));

                form.DialogResult = DialogResult.OK;
                form.Close();
            }

            string written;
            config.ExportConfiguration(out written);
            Assert.Contains("AuthenticationMethods=Explicit", written);
            Assert.Contains("AllowUserPasswordChange=Always", written);
            Assert.Contains("ShowPasswordExpiryWarning=Custom", written);
        }
    }
}
