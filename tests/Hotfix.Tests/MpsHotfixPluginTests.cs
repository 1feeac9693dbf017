/*
 * Drives an MpsHotfix plug-in through the calls the console makes. The constructor asks the
 * plug-in for its object types. The helpers use them to build FarmCmo objects, farm-to-server maps
 * in the shape discovery hands over, and one-item collections for RemoveServers. Each test feeds
 * discovery with StartDiscoveryNotification, settles it with EndDiscoveryNotification, then reads
 * the plug-in's maps back through RemoveServers, GetServers or the inventory calls. xUnit builds a
 * new test class instance for every test, so each test starts with a fresh plug-in and no
 * discovered farms.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixPlugins.MPS;
using Xunit;

namespace Hotfix.Tests
{
    // The presentation-server plug-in: the farm/server maps that discovery builds, keeps and restores,
    // the servers it picks out of what the console hands it, and the object types it offers.
    public class MpsHotfixPluginTests
    {
        /// <summary>
        /// A minimal ICmo that carries only a name and a type; every other member returns null or
        /// false, or does nothing. It does not override Equals, so two FarmCmo built with the same
        /// name are different dictionary keys. The tests below pass newly built farms and servers
        /// to RemoveServers and expect hits, so the plug-in has to match them by something other
        /// than object identity.
        /// </summary>
        private sealed class FarmCmo : ICmo
        {
            private readonly string m_name;
            private readonly ICboType m_type;
            public FarmCmo(string name, ICboType type) { m_name = name; m_type = type; }
            public string Name { get { return m_name; } }
            public string LocalisedDescription { get { return null; } }
            public ICboType CboType { get { return m_type; } }
            public CollectionOfICmiTask Tasks { get { return null; } }
            public Image SmallIcon { get { return null; } }
            public Image LargeIcon { get { return null; } }
            public Image SmallIcon16Colors { get { return null; } }
            public Image LargeIcon16Colors { get { return null; } }
            public object FrameworkObject { get; set; }
            /// <summary>
            /// The "MPS:" prefix is joined to the name, so two objects with the same name share
            /// this identifier.
            /// </summary>
            public string GlobalObjectIdentifier { get { return "MPS:" + m_name; } }
            public AlarmState AlarmState { get; set; }
            public bool IsTransient { get { return false; } }
            public bool CanBeRenamed { get { return false; } }
            public bool OnRename(string newName) { return false; }
            public void OnRenameRollback() { }
            public CollectionOfIRollOverControl RollOverControls { get { return null; } }
            public bool HasRollOverControl(out string LocalisedName) { LocalisedName = null; return false; }
            public UserControl CreateRollOverControl(ICmiExtension extension) { return null; }
        }

        /// <summary>
        /// Field initialisers run before the constructor body, so m_types below comes from this
        /// same plug-in.
        /// </summary>
        private readonly MpsHotfix m_plugin = new MpsHotfix();
        private readonly CollectionOfICboType m_types;

        public MpsHotfixPluginTests()
        {
            // The type list is read once; Cmo looks types up in it by Name.
            m_types = m_plugin.GetSupportedCboTypes(new CollectionOfICmiTask(), typeof(FarmCmo));
        }

        /// <summary>
        /// Returns null when no type has the given name; the callers here only pass FARM, SERVER
        /// and SERVERFOLDER.
        /// </summary>
        private ICmo Cmo(string typeName, string name)
        {
            foreach (ICboType type in m_types)
                if (type.Name == typeName)
                    return new FarmCmo(name, type);
            return null;
        }

        /// <summary>
        /// Builds a one-entry map from a farm to its children: one SERVER per name, then a
        /// SERVERFOLDER named "Servers". For example, Farm("Farm1", "S1", "S2") gives Farm1 → [S1,
        /// S2, Servers]. The folder entry makes discovery tell servers apart from other children.
        /// </summary>
        private HybridDictionary Farm(string farm, params string[] servers)
        {
            CollectionOfICmo cmos = new CollectionOfICmo();
            foreach (string server in servers)
                cmos.Add(Cmo("SERVER", server));
            cmos.Add(Cmo("SERVERFOLDER", "Servers"));
            HybridDictionary farmServers = new HybridDictionary();
            farmServers[Cmo("FARM", farm)] = cmos;
            return farmServers;
        }

        /// <summary>
        /// Wraps one object in a collection and returns the server names that RemoveServers wrote
        /// into its output. Removing a FARM object reports every server still mapped to it.
        /// </summary>
        private StringCollection Remove(MpsHotfix plugin, string typeName, string name)
        {
            CollectionOfICmo cmos = new CollectionOfICmo();
            cmos.Add(Cmo(typeName, name));
            StringCollection removed = new StringCollection();
            plugin.RemoveServers(cmos, removed);
            return removed;
        }

        /// <summary>
        /// Copies into an array so Assert.Equal compares the names in order.
        /// </summary>
        private static string[] Names(StringCollection names)
        {
            string[] array = new string[names.Count];
            names.CopyTo(array, 0);
            return array;
        }

        [Fact]
        public void OffersFarmServerAndServerFolderTypesWithTheirLocalisedNames()
        {
            Assert.Equal(new[] { "FARM", "SERVER", "SERVERFOLDER" }, new[] { m_types[0].Name, m_types[1].Name, m_types[2].Name });
            Assert.Equal(new[] { "Farm", "Server", "Servers" }, new[] { m_types[0].LocalisedName, m_types[1].LocalisedName, m_types[2].LocalisedName });
            Assert.Equal(new[] { true, false, true }, new[] { m_types[0].IsCollection, m_types[1].IsCollection, m_types[2].IsCollection });
            // A second call with null arguments returns the identical collection, so the plug-in
            // builds its type list only once.
            Assert.Same(m_types, m_plugin.GetSupportedCboTypes(null, null));
            Assert.Equal("Obrotro Presentation Server", m_plugin.ProductLocalizedName);
        }

        [Fact]
        public void DiscoveryMapsOnlyServersAndRemovingAServerThenItsFarmReportsEachServerOnce()
        {
            m_plugin.StartDiscoveryNotification(Farm("Farm1", "S1", "S2"));
            m_plugin.EndDiscoveryNotification(true);
            // Trace: discovery maps Farm1 to S1 and S2. Merging S2 and S3 gives S1, S2 and S3,
            // with S2 only once. Removing S1 reports it, and removing it again reports nothing.
            // Removing Farm1 then reports the remaining S2 and S3 once each, after which S3 is no
            // longer mapped.
            m_plugin.AddNewFarmsAndServers(Farm("Farm1", "S2", "S3"));

            Assert.Equal(new[] { "S1" }, Names(Remove(m_plugin, "SERVER", "S1")));
            Assert.Empty(Remove(m_plugin, "SERVER", "S1"));
            Assert.Equal(new[] { "S2", "S3" }, Names(Remove(m_plugin, "FARM", "Farm1")));
            Assert.Empty(Remove(m_plugin, "SERVER", "S3"));
        }

        [Fact]
        public void FailedRediscoveryRestoresTheMapsOfTheLastGoodDiscovery()
        {
            m_plugin.StartDiscoveryNotification(Farm("Farm1", "S1"));
            m_plugin.EndDiscoveryNotification(true);

            m_plugin.StartDiscoveryNotification(Farm("Farm2", "S9"));
            // A rediscovery that ends with false discards Farm2 and brings back the maps from the
            // earlier successful run.
            m_plugin.EndDiscoveryNotification(false);

            Assert.Empty(Remove(m_plugin, "FARM", "Farm2"));
            Assert.Equal(new[] { "S1" }, Names(Remove(m_plugin, "FARM", "Farm1")));
        }

        [Fact]
        public void PersistedMapsSurviveSerialisationIntoANewPlugin()
        {
            m_plugin.StartDiscoveryNotification(Farm("Farm1", "S1", "S2"));
            m_plugin.EndDiscoveryNotification(true);

            // The BinaryFormatter round trip shows that the PersistedData object graph is
            // serialisable and that assigning it to a new plug-in rebuilds the farm map.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, m_plugin.PersistedData);
            stream.Position = 0;
            MpsHotfix reloaded = new MpsHotfix();
            reloaded.PersistedData = formatter.Deserialize(stream);

            Assert.Equal(new[] { "S1", "S2" }, Names(Remove(reloaded, "FARM", "Farm1")));
        }

        [Fact]
        public void GetServersFindsNestedServerNodesOnceWhateverTheirCase()
        {
            CmoTreeNode farm = new CmoTreeNode(Cmo("FARM", "Farm1"));
            CmoTreeNode folder = new CmoTreeNode(Cmo("SERVERFOLDER", "Servers"));
            farm.AddChild(folder);
            folder.AddChild(new CmoTreeNode(Cmo("SERVER", "S1")));
            // This node differs from the nested S1 only in case and sits at another depth. The
            // result holds a single entry, because StringDictionary keys are case-insensitive, and
            // its value is "S1".
            farm.AddChild(new CmoTreeNode(Cmo("SERVER", "s1")));
            CollectionOfCmoTreeNode trees = new CollectionOfCmoTreeNode();
            trees.Add(farm);

            StringDictionary servers = new StringDictionary();
            Assert.True(m_plugin.GetServers(servers, trees));

            Assert.Equal(1, servers.Count);
            Assert.Equal("S1", servers["s1"]);
        }

        [Fact]
        public void InventoryReadsTheProductsAndHotfixesThatTheServerReports()
        {
            // The inventory calls are expected to read HF1.xml, named after the server, from the
            // folder that METAFRAME_SERVERS points to.
            string folder = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "HF1.xml"), "<Server WinNTVerMajor='5' WinNTVerMinor='2'><Product ProductName='P' Version='4.5' LanguageID='1033'/>"
                + "<Hotfix name='H1' Product='P' InstalledBy='alice' InstalledOn='2026-10-01T09:30:00' LanguageID='1033'/>"
                + "<Hotfix name='H2' Product='P' InstalledBy='bob' InstalledOn='2026-11-02T10:00:00' LanguageID='1033' Replaces='H1'/></Server>");
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", folder);
            // Discovery is started but not ended, which is enough to put HF1 in a discovered farm;
            // the last test shows that a server outside every discovered farm fails.
            m_plugin.StartDiscoveryNotification(Farm("Farm1", "HF1"));
            bool productsRead = false, hotfixesRead = false;

            CollectionOfProductServers products = m_plugin.GetInstalledProducts(Farm("Farm1", "HF1"), ref productsRead);
            CollectionOfHotfix hotfixes = m_plugin.GetInstalledHotfixes(Farm("Farm1", "HF1"), ref hotfixesRead);

            Assert.True(productsRead && hotfixesRead);
            Assert.Equal("P 4.5", products[0].Product.Name + " " + products[0].Product.Version);
            Assert.Equal(new[] { "H1", "H2" }, new[] { hotfixes[0].Name, hotfixes[1].Name });
            // H2's Replaces attribute comes back as HotfixesReplaced.
            Assert.Equal("H1", hotfixes[1].HotfixesReplaced);
            // The platform and the 64-bit flag come from the Server element's WinNTVerMajor 5 and
            // WinNTVerMinor 2, since the Hotfix elements carry neither.
            Assert.Equal("Windows Server 2003", hotfixes[0].OSPlatform);
            Assert.Equal(false, hotfixes[0].Is64Bit);
        }

        [Fact]
        public void InventoryOfAServerOutsideEveryDiscoveredFarmFails()
        {
            // The flag starts as true, so the assertion shows that the call itself sets it to
            // false.
            bool result = true;
            CollectionOfHotfix hotfixes = m_plugin.GetInstalledHotfixes(Farm("Farm1", "S1"), ref result);

            Assert.False(result);
            Assert.Equal(0, hotfixes.Count);
        }
    }
}
