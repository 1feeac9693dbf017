/*
 * Exercises the extension's list controls, the client proxy dialog and its helpers for validation,
 * unique naming, accessible names, help topics and icons. The list tests host each control through
 * Host, add rows straight to its ManagedList, and drive it through its public methods or buttons.
 * The proxy test edits the mapping inside ClientProxyForm, closes the form with OK and reads the
 * saved rules from the configuration the form was given.
 */
using System.Collections;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ClientProxy;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing.Client;
using Xunit;

namespace WIExtension.Tests
{
    public class WIExtensionTests
    {
        /// <summary>Shows the control on a form, so that its list keeps a selection.</summary>
        private static Form Host(Control control)
        {
            Form form = new Form();
            // Dock Fill gives the control, and the list and buttons inside it, the form's size.
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ClientProxyMappingsAreSavedToTheSiteInListOrderBeforeTheDefault()
        {
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.5.0.0"), SiteTechnology.ASP);
            IConfiguration config = ConfigurationFactory.FromConfigType(type);

            using (ClientProxyForm form = new ClientProxyForm("Site", config))
            {
                AERUDMapping mapping = Find<AERUDMapping>(form, "u_mapping");
                ClientProxyListViewItem rule = new ClientProxyListViewItem(false);
                rule.Address = IPAddress.Parse("10.1.0.0");
                rule.Mask = IPAddress.Parse("255.255.0.0");
                rule.Method = new ProxyMethod(ProxyType.HTTP);
                rule.ProxyAddress = "proxy.example";
                rule.ProxyPort = 8080;
                // AddItem places the new row above the default row, so the default ends up at
                // index 1.
                mapping.AddItem(rule);

                // The default row stays last, below the added mapping.
                Assert.True(((ClientProxyListViewItem)mapping.ManagedList.Items[1]).IsDefault);

                form.Show();
                form.DialogResult = DialogResult.OK;
                form.Close();
            }

            // Single requires exactly one rule: the added mapping is saved, and the default row is
            // not saved among the rules.
            IClientProxyRule saved = config.ClientProxyPolicy.Rules.Cast<IClientProxyRule>().Single();
            Assert.Equal(IPAddress.Parse("10.1.0.0"), saved.Condition.Subnet);
            Assert.Equal(ProxyType.HTTP, saved.Result.Type);
            Assert.Equal("proxy.example", saved.Result.Address.Host);
            Assert.Equal(8080, saved.Result.Address.Port);
        }

        [Fact]
        public void TheLockedDefaultRouteIsNeitherRemovedNorMoved()
        {
            AERUDClientRoute routes = new AERUDClientRoute();
            using (Host(routes))
            {
                ListView list = routes.ManagedList;
                list.Items.Add(new ListViewItem("a"));
                list.Items.Add(new ListViewItem("default"));
                // The two rows added straight to ManagedList bypass AddItem. AddItem then puts b
                // before the last row, giving a, b, default.
                routes.AddItem(new ListViewItem("b"));
                Assert.Equal(new[] { "a", "b", "default" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                foreach (ListViewItem item in list.Items)
                {
                    // Every row is selected, the default included, yet RemoveSelectedItems leaves
                    // the locked default.
                    item.Selected = true;
                }
                routes.RemoveSelectedItems();
                Assert.Equal("default", list.Items.Cast<ListViewItem>().Single().Text);
            }
        }

        [Fact]
        public void ListButtonsRaiseTheirEventsAndMoveTheSelectedItem()
        {
            CustomManagedListView view = new CustomManagedListView();
            using (Host(view))
            {
                ListView list = view.ManagedList;
                list.Items.AddRange(new[] { new ListViewItem("one"), new ListViewItem("two") });
                int removes = 0;
                view.Remove += delegate(object sender, ItemManagementEventArgs e) { removes++; };

                Button remove = Find<Button>(view, "u_RemoveButton");
                Button down = (Button)view.Controls.Find("u_MoveDownButton", true).Single();
                remove.PerformClick();
                Assert.Equal(0, removes);   // nothing selected

                list.Items[0].Selected = true;
                // Remove must be enabled first, because PerformClick does nothing on a disabled
                // button.
                Assert.True(remove.Enabled);
                remove.PerformClick();
                Assert.Equal(1, removes);

                // Row one is still present after the Remove event, so the control does not delete
                // the row when it raises the event. Move Down then moves the still-selected row
                // below two.
                down.PerformClick();
                Assert.Equal(new[] { "two", "one" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void SitePathsAreNormalisedAndChecked()
        {
            // Spaces are trimmed, doubled slashes are folded and a trailing slash is added; an
            // empty path becomes the root.
            Assert.Equal("/Obrotro/XenApp/", Validator.NormaliseSitePath("  //Obrotro//XenApp "));
            Assert.Equal("/", Validator.NormaliseSitePath(""));
            Assert.True(Validator.IsValidSitePath("/Obrotro/XenApp/"));
            // A dot inside a path segment makes the path invalid.
            Assert.False(Validator.IsValidSitePath("/Obrotro/Xen.App/"));
        }

        [Fact]
        public void DomainsAndUpnSuffixesFollowTheNameRules()
        {
            Assert.True(Validator.IsValidDomain("corp-1.example.com"));
            // A label may hold hyphens but may not begin or end with one, and may not hold a
            // space; 68 letters exceeds the allowed length.
            Assert.False(Validator.IsValidDomain("-corp"));
            Assert.False(Validator.IsValidDomain("corp-"));
            Assert.False(Validator.IsValidDomain("my corp"));
            Assert.False(Validator.IsValidDomain(new string('a', 68)));
            // A suffix that carries an @ is rejected.
            Assert.False(Validator.IsValidUPNSuffix("user@example.com"));
        }

        [Fact]
        public void ClientConfigNamesGetTheXmlExtension()
        {
            string plain = "client";
            Assert.True(Validator.IsValidClientConfigName(ref plain));
            // The name is passed by ref and rewritten: a missing extension is added and an
            // upper-case one is lowered. Any other extension, or a second dot, fails.
            Assert.Equal("client.xml", plain);

            string upper = "client.XML";
            Assert.True(Validator.IsValidClientConfigName(ref upper));
            Assert.Equal("client.xml", upper);

            string other = "client.txt";
            Assert.False(Validator.IsValidClientConfigName(ref other));
            string twoDots = "a.b.xml";
            Assert.False(Validator.IsValidClientConfigName(ref twoDots));
        }

        [Fact]
        public void PortsAndUpdateUrlsAreChecked()
        {
            int port;
            Assert.True(Validator.IsValidPortNumber(" 8080 ", out port));
            Assert.Equal(8080, port);
            Assert.False(Validator.IsValidPortNumber("70000", out port));
            Assert.False(Validator.IsValidPortNumber("x", out port));
            // A failed parse leaves port at -1; 70000 is above the largest port number, 65535.
            Assert.Equal(-1, port);

            // Only an http URL that ends at the reload page passes; a bare site folder or an ftp
            // scheme fails.
            Assert.True(Validator.IsValidUpdateUrl("http://web.example/Obrotro/XenApp/reloadConfiguration.aspx"));
            Assert.False(Validator.IsValidUpdateUrl("http://web.example/Obrotro/XenApp/"));
            Assert.False(Validator.IsValidUpdateUrl("ftp://web.example/reloadConfiguration.aspx"));
        }

        [Fact]
        public void UniqueNamesAreNumberedPastTheTakenOnes()
        {
            Hashtable taken = new Hashtable { { "Site", null }, { "Site (2)", null } };
            // Numbering skips names already taken: Site and Site (2) are in the table, so the next
            // free name is Site (3).
            Assert.Equal("Site (3)", UIStringsHelper.CreateUniqueName("{1}{0}", taken, "Site", ' '));

            Hashtable clients = new Hashtable { { "web_1.xml", null } };
            // The base name comes from the given file, here web. web_1.xml is taken, so the first
            // free name is web_2.xml.
            Assert.Equal("web_2.xml", UIStringsHelper.CreateUniquePNAClientName(clients, "web.config"));
        }

        [Fact]
        public void AccessKeysAreTakenOutOfAccessibleNames()
        {
            Assert.Equal("Server name:", UIStringsHelper.TrimAccessibleName("&Server name:"));
            // Both a leading & and a trailing (&N) access key are removed.
            Assert.Equal("Name", UIStringsHelper.TrimAccessibleName("Name(&N)"));
        }

        [Fact]
        public void HelpTopicsNameTheirPages()
        {
            Assert.Equal("Adding_server_farms.htm", HelpTopicFile.GetFile(HelpTopic.addEditFarm));
            Assert.Null(HelpTopicFile.GetFile(HelpTopic.inherit));
        }

        [Fact]
        public void IconsAreReadFromTheExtensionResources()
        {
            // Names are built from the id, Dis when disabled, the colour depth and the size.
            Assert.NotNull(IconLibrary.GetSmallImage(IconLibrary.ImageID.WISite, false));
            Assert.NotNull(IconLibrary.GetImage(IconLibrary.ImageID.Alternate, false));
        }
    }
}
