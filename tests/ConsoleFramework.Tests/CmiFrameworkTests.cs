/*
 * Exercises the console framework with test extensions whose discovery returns prepared
 * CmoTreeNode trees, run through the Discover helper or the real discovery dialog. Most tests
 * start from Discovered, which registers one extension and runs a global discovery, so the farm F1
 * holds the servers s1 and S2. The tests check how trees from several extensions are joined, how
 * local discovery replaces a subtree, how discovery times are kept, and how an aborted discovery
 * behaves. They also cover feature extensions, the search menu, selections, the discovery wizard,
 * title strings and the launch snap-in. Where a dialog waits for activation before it starts work,
 * OnActivated is invoked through reflection.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Controls.ObjectSelection;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Discovery.Wizard;
using Obrotro.CMI.CmiFramework.Search;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using ErrorListViewItem = Obrotro.WinFormsControls.Forms.ErrorListViewItem;
using ErrorMessageType = Obrotro.WinFormsControls.Forms.ErrorMessageType;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class CmiFrameworkTests
    {
        /// <summary>
        /// Shared type instances; a separate TestCboType with the same name is used later to show
        /// that titles name each type once.
        /// </summary>
        private static readonly TestCboType Farm = new TestCboType("Farm");
        private static readonly TestCboType Server = new TestCboType("Server");

        /// <summary>A framework with one extension that discovers farm F1 with servers S1 and S2.</summary>
        private static CmiFramework Discovered(out TestExtension extension)
        {
            CmiFramework framework = new CmiFramework();
            extension = new TestExtension("Publishing");
            // Arguments are display name, global identifier, type and children. S2 is given before
            // s1, so the tests can see the framework sort them.
            extension.TopNodes.Add(Discover.Node("F1", "farm1", Farm,
                Discover.Node("S2", "server2", Server), Discover.Node("s1", "server1", Server)));
            framework.RegisterExtension(extension);
            // The global request covers every registered extension, and the view tree is read only
            // after Run returns.
            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));
            return framework;
        }

        [Fact]
        public void GlobalDiscoveryThroughTheProgressDialogFillsTheDiscoveredTree()
        {
            CmiFramework framework = new CmiFramework();
            TestExtension extension = new TestExtension("Publishing");
            extension.TopNodes.Add(Discover.Node("F1", "farm1", Farm, Discover.Node("S1", "server1", Server)));
            framework.RegisterExtension(extension);

            using (DiscoveryProgress dialog = new DiscoveryProgress(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), true))
            {
                // Xvfb has no window manager to activate the dialog, which is when it starts discovering.
                dialog.Shown += delegate { typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty }); };
                // ShowDialog returns only once discovery has ended and the dialog has closed, so
                // the tree is read afterwards.
                dialog.ShowDialog();
            }

            // The root holds one node per product, named after the extension, with the discovered
            // farm below it.
            ViewTreeNode product = Assert.Single(framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>());
            Assert.Equal("Publishing", product.LocalisedName);
            ViewTreeNode farm = Assert.Single(product.Children.Cast<ViewTreeNode>());
            Assert.Equal("F1", farm.LocalisedName);
            Assert.NotNull(framework.GetGlobalObject("server1"));
            Assert.True(framework.DiscoveryTimes.GlobalDiscoveryHasRun);
            // Completed records each completion report from the extension; a single true means one
            // successful run.
            Assert.Equal(new[] { true }, extension.Completed);
        }

        [Fact]
        public void NodesOfTheSameObjectFromTwoExtensionsAreJoinedAndChildrenSortedByName()
        {
            TestExtension first;
            CmiFramework framework = Discovered(out first);
            ViewTreeNode farm = framework.FindViewTreeNode(Discover.Path("farm1"));
            // s1 comes before S2 because children are ordered by name without regard to case,
            // whatever order the extension returned them in.
            Assert.Equal(new[] { "s1", "S2" }, farm.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName));

            TestExtension second = new TestExtension("Monitoring");
            // Same identifier farm1 under another name, so the framework must join it with the
            // first extension's farm.
            second.TopNodes.Add(Discover.Node("F1 (monitored)", "farm1", Farm));
            framework.RegisterExtension(second);
            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));

            ICmo firstFarm = first.TopNodes[0].Cmo;
            ICmo secondFarm = second.TopNodes[0].Cmo;
            // The global object farm1 now holds both Cmos, each farm reports the other as
            // associated, and both tree nodes are kept.
            Assert.Equal(2, framework.GetGlobalObject("farm1").Cmos.Count);
            Assert.Same(secondFarm, Assert.Single(framework.GetCmosAssociatedWith(firstFarm).Cast<ICmo>()));
            Assert.Equal(2, framework.GetCmoTreeNodesForObject(firstFarm).Count);
            // Each Cmo still maps back to the extension that created it.
            Assert.Same(second, framework.GetExtensionInfoForCmo(secondFarm));
        }

        [Fact]
        public void AFolderOfTransientCollectionsIsATransientNode()
        {
            CmiFramework framework = new CmiFramework();
            TestExtension extension = new TestExtension("Publishing");
            // The second argument makes the type a collection; with the Cmo transient, the node
            // becomes a ViewTreeTransientFolderNode.
            TestCboType folder = new TestCboType("Folder", true);
            CmoTreeNode transient = new CmoTreeNode(new TestCmo("Sessions", "sessions", folder, true));
            extension.TopNodes.Add(transient);
            framework.RegisterExtension(extension);
            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));

            ExplorerNode node = Assert.IsAssignableFrom<ExplorerNode>(framework.FindViewTreeNode(Discover.Path("sessions")));
            Assert.IsType<ViewTreeTransientFolderNode>(node);
            Assert.True(node.IsTransientNode);
        }

        [Fact]
        public void LocalDiscoveryReplacesTheChildrenBelowThePathAndNotesItsTime()
        {
            TestExtension extension;
            CmiFramework framework = Discovered(out extension);
            CmoTreeNode farm = extension.TopNodes[0];
            // Each LocalNodes entry pairs a parent node with a node the extension returns below it
            // on local discovery; here the farm gets S3 alone.
            extension.LocalNodes.Add(new System.Collections.Generic.KeyValuePair<CmoTreeNode, CmoTreeNode>(farm, Discover.Node("S3", "server3", Server)));

            Discover.Run(framework, DiscoveryRequest.CreateLocalDiscoveryRequest(framework, Discover.Path("farm1")));

            ViewTreeNode farmNode = framework.FindViewTreeNode(Discover.Path("farm1"));
            // The old servers are replaced, not merged: only S3 remains, and server1 is gone from
            // the global objects.
            Assert.Equal(new[] { "S3" }, farmNode.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName));
            Assert.Null(framework.GetGlobalObject("server1"));
            DateTime time;
            bool isGlobal;
            // A node found by a local discovery carries a local time.
            framework.DiscoveryTimes.GetDiscoveryTime(framework.FindViewTreeNode(Discover.Path("farm1", "server3")), out time, out isGlobal);
            Assert.False(isGlobal);

            // A global discovery supersedes the local one.
            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));
            framework.DiscoveryTimes.GetDiscoveryTime(framework.FindViewTreeNode(Discover.Path("farm1")), out time, out isGlobal);
            Assert.True(isGlobal);
        }

        [Fact]
        public void AnExtensionAsksForTheObjectsBelowAPathToBeDiscoveredAgain()
        {
            TestExtension extension;
            CmiFramework framework = Discovered(out extension);
            extension.LocalNodes.Add(new System.Collections.Generic.KeyValuePair<CmoTreeNode, CmoTreeNode>(extension.TopNodes[0], Discover.Node("S3", "server3", Server)));

            // Xvfb has no window manager to activate the discovery dialog, which is when it starts discovering.
            Timer activate = new Timer { Interval = 50 };
            // Polls every 50 ms until DiscoveryLock holds a visible form, then activates it once
            // and stops, so discovery starts while DiscoverCmoTree is waiting.
            activate.Tick += delegate
            {
                Form dialog = framework.DiscoveryLock as Form;
                if (dialog != null && dialog.Visible)
                {
                    activate.Stop();
                    typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty });
                }
            };
            activate.Start();
            ((ICmiFramework2)framework).DiscoverCmoTree(Discover.Path("farm1"));

            // The lock is released once the dialog's discovery has ended.
            Assert.Null(framework.DiscoveryLock);
            Assert.Equal(new[] { "S3" }, framework.FindViewTreeNode(Discover.Path("farm1")).Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName));
            // Two completions: the first global run and this local one.
            Assert.Equal(new[] { true, true }, extension.Completed);
        }

        [Fact]
        public void LocalDiscoveryTimesOfObjectsNoLongerDiscoveredAreDropped()
        {
            TestExtension extension;
            CmiFramework framework = Discovered(out extension);
            // A separate DiscoveryTimes, not the framework's, so only the entry added here is
            // counted.
            DiscoveryTimes times = new DiscoveryTimes();
            times.AddLocalDiscoveryTime(framework.FindViewTreeNode(Discover.Path("farm1", "server1")), DateTime.Now);
            Assert.True(times.AnyDiscoveryHasRun);

            // Children[1] is s1, because the extension's own list keeps its S2, s1 order. Deleting
            // it removes the server1 global object.
            framework.NoteCmoChanged(extension.TopNodes[0].Children[1].Cmo, NotificationFlags.Deleted);
            Assert.Null(framework.GetGlobalObject("server1"));
            // The recorded node no longer resolves, so its local time is dropped and no discovery
            // counts as run.
            times.UpdateIntegrityOfLocalDiscoveryTimes(framework);
            Assert.False(times.AnyDiscoveryHasRun);
        }

        [Fact]
        public void AnAbortedDiscoverySkipsTheExtensionsNotYetAskedAndARejectedOneKeepsTheTree()
        {
            TestExtension extension;
            CmiFramework framework = Discovered(out extension);
            TestExtension other = new TestExtension("Monitoring");
            framework.RegisterExtension(other);
            extension.TopNodes.Clear();
            extension.TopNodes.Add(Discover.Node("F2", "farm2", Farm));
            // This extension now ends its discovery cancelled. The other extension is never asked,
            // the old farm1 tree stays, and farm2 is not added.
            extension.CancelDiscovery = true;

            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), false);

            Assert.Equal(0, other.DiscoveryCalls);
            Assert.NotNull(framework.FindViewTreeNode(Discover.Path("farm1")));
            Assert.Null(framework.FindViewTreeNode(Discover.Path("farm2")));
            Assert.False(extension.Completed.Last());
        }

        [Fact]
        public void AFeatureDiscoversBelowWhatItsProductFoundUnderTheProductsName()
        {
            CmiFramework framework = new CmiFramework();
            TestExtension product = new TestExtension("Publishing");
            CmoTreeNode farm = Discover.Node("F1", "farm1", Farm);
            product.TopNodes.Add(farm);
            // A null product name with a feature name makes a feature extension, which is
            // discovered below its product's nodes.
            TestExtension feature = new TestExtension(null, "Hotfixes");
            feature.LocalNodes.Add(new System.Collections.Generic.KeyValuePair<CmoTreeNode, CmoTreeNode>(farm, Discover.Node("H1", "hotfix1", Server)));
            // A node handed back below the product's node is a top node of the product.
            feature.LocalNodes.Add(new System.Collections.Generic.KeyValuePair<CmoTreeNode, CmoTreeNode>(null, Discover.Node("H2", "hotfix2", Server)));
            framework.RegisterExtension(feature);
            // The feature is registered before its product, so tying it to its product must not
            // depend on the order of registration.
            framework.RegisterExtension(product);

            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));

            Assert.Equal("Publishing", feature.FeatureProductName);
            CmoTreeNode productNode = Assert.Single(feature.FeatureTree.Children.Cast<CmoTreeNode>());
            // The feature sees its product as a node whose identifier is CMIEXT: followed by the
            // product's Guid.
            Assert.Equal("CMIEXT:" + product.Guid, productNode.Cmo.GlobalObjectIdentifier);
            Assert.Same(farm, Assert.Single(productNode.Children.Cast<CmoTreeNode>()));
            // The product's farm is listed as that node's child, yet its Parent stays null, so the
            // product's own tree is left as it was.
            Assert.Null(farm.Parent);
            Assert.NotNull(framework.FindViewTreeNode(Discover.Path("farm1", "hotfix1")));
            // Under the single product node, the view shows F1 and the feature's H2 side by side.
            Assert.Equal(new[] { "F1", "H2" }, Assert.Single(framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>()).Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName));
            Assert.Same(feature, framework.GetExtensionInfoForCmo(framework.GetGlobalObject("hotfix1").Cmos[0]));
        }

        [Fact]
        public void DiscoveryErrorsReachTheDialogWithTheirSeverity()
        {
            CmiFramework framework = new CmiFramework();
            System.Collections.Generic.List<ErrorListViewItem> added = new System.Collections.Generic.List<ErrorListViewItem>();
            framework.DiscoveryErrorAdded += added.Add;

            // Fatal is shown as SevereError and NonCritical as Warning, in the order the errors
            // were added.
            framework.AddDiscoveryError("farm down", ErrorType.Fatal);
            framework.AddDiscoveryError("slow", "took 10s", ErrorType.NonCritical);

            Assert.Equal(new[] { ErrorMessageType.SevereError, ErrorMessageType.Warning }, added.Select(e => e.Type).ToArray());
            Assert.Equal(2, framework.DiscoveryErrors.Length);
        }

        [Fact]
        public void SearchMenuMergesSearchesOfOneNameAndTheConsolesSearchFindsByName()
        {
            TestExtension extension;
            CmiFramework framework = Discovered(out extension);
            TestExtension other = new TestExtension("Monitoring");
            // Two searches with the same name from different extensions.
            TestSearch first = new TestSearch("Servers", 5), second = new TestSearch("Servers", 1);
            extension.Searches.Add(first);
            other.Searches.Add(second);
            framework.RegisterExtension(other);

            ArrayList menu = framework.SearchMenu;
            MergedCannedSearch servers = menu.Cast<MergedCannedSearch>().Single(m => m.Name == "Servers");
            // They are merged into one entry of two, and starting it calls each search only for
            // its own extension.
            Assert.Equal(2, servers.Count);
            Assert.Same(servers, menu[1]); // the console's own search has the highest priority
            framework.SearchNode.StartNewSearch(framework.DiscoveredViewTree, servers, "x");
            Assert.Equal(new ICmiExtension[] { extension }, first.CalledFor);
            Assert.Equal(new ICmiExtension[] { other }, second.CalledFor);

            // menu[0] is the console's own search by name.
            MergedCannedSearch byName = (MergedCannedSearch)menu[0];
            framework.SearchNode.StartNewSearch(framework.FindViewTreeNode(Discover.Path("farm1")), byName, "S");
            // Searching below farm1 for S finds both s1 and S2.
            Assert.Equal(new[] { "s1", "S2" }, framework.SearchNode.ContentCmos.Cast<ICmo>().Select(c => c.Name));
            // F1. matches nothing, yet the search still ends in the completed state.
            framework.SearchNode.StartNewSearch(framework.DiscoveredViewTree, byName, "F1.");
            Assert.Empty(framework.SearchNode.ContentCmos);
            Assert.Equal(ViewTreeSearchNode.SearchNodeState.SEARCHCOMPLETED, framework.SearchNode.State);
        }

        [Fact]
        public void SelectionsAreGatheredByTypeExpandedAndRefreshed()
        {
            TestExtension extension;
            CmiFramework framework = Discovered(out extension);
            Collection<string> servers = new Collection<string> { "Server" };

            // Candidates are all objects of type Server, named by their path of display names and
            // identified by their path of global identifiers.
            Collection<ISelectedObject> candidates = framework.GatherSelectionCandidates(servers);
            Assert.Equal(new[] { "F1/s1", "F1/S2" }, candidates.Select(c => c.FullName));
            Assert.Equal(new[] { "farm1", "server1" }, candidates[0].GoidPath.Cast<string>());

            Collection<ISelectedObject> farm = framework.GatherSelectionCandidates(new Collection<string> { "Farm" });
            // Expanding farm F1 to servers gives its two servers; passing true raises the count
            // from 2 to 3.
            Assert.Equal(2, framework.ExpandSelection(farm, servers, false).Count);
            Assert.Equal(3, framework.ExpandSelection(farm, servers, true).Count);

            // Removes S2 from the extension's tree and discovers again, so refreshing the old
            // candidates leaves only s1.
            extension.TopNodes[0].Children.RemoveAt(0);
            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));
            Assert.Equal(new[] { "s1" }, framework.RefreshSelection(candidates, servers).Select(c => c.Name));
        }

        [Fact]
        public void TreeNodeForAPathIsThatOfTheNamedProduct()
        {
            TestExtension extension;
            CmiFramework framework = Discovered(out extension);

            // The product is named by its Guid string in upper case. An unregistered Guid, or an
            // unknown path, gives null.
            CmoTreeNode node = framework.GetCmoTreeNodeForPath(Discover.Path("farm1", "server1"), extension.Guid.ToString().ToUpperInvariant());
            Assert.Equal("s1", node.Cmo.Name);
            Assert.Null(framework.GetCmoTreeNodeForPath(Discover.Path("farm1", "server1"), Guid.NewGuid().ToString()));
            Assert.Null(framework.GetCmoTreeNodeForPath(Discover.Path("farm1", "server9"), extension.Guid.ToString()));
        }

        [Fact]
        public void TheWizardSortsFeaturesBelowTheirProductAndDiscoversWhatWasChosen()
        {
            CmiFramework framework = new CmiFramework();
            TestExtension product = new TestExtension("Publishing");
            TestExtension feature = new TestExtension(null, "Hotfixes");
            // With an undefined product, an extension with a feature name is filed under Common
            // Infrastructure, while one without a feature name goes to the cross-product list.
            TestExtension orphan = new TestExtension(null, "Licensing") { Product = WellKnownProductId.Undefined };
            TestExtension cross = new TestExtension(null) { Product = WellKnownProductId.Undefined };
            framework.RegisterExtension(product);
            framework.RegisterExtension(feature);
            framework.RegisterExtension(orphan);
            framework.RegisterExtension(cross);

            ExtensionSorter sorter = new ExtensionSorter(framework);
            ProductEntry[] products = sorter.Cast<ProductEntry>().ToArray();
            Assert.Equal(new[] { "Publishing", "Common Infrastructure" }, products.Select(p => p.Name));
            Assert.Same(feature, Assert.Single(products[0].Cast<ProductEntry>()).Extension);
            Assert.Same(orphan, Assert.Single(products[1].Cast<ProductEntry>()).Extension);
            Assert.Same(cross, Assert.Single(sorter.CrossProductList.Cast<ProductEntry>()).Extension);

            // The request names a null product and the feature Licensing, and it yields orphan and
            // cross.
            DiscoveryRequest request = DiscoveryRequest.CreateGlobalDiscoveryRequest(framework, new ArrayList { null }, new ArrayList { "Licensing" });
            Assert.Equal(new ICmiExtension[] { orphan, cross }, request.Extensions.Cast<ICmiExtension>());
        }

        [Fact]
        public void TheWizardAddsTheConfigurationPagesOfTheChosenExtensionsOnly()
        {
            CmiFramework framework = new CmiFramework();
            // Skipping the welcome page leaves the wizard with one page to start.
            framework.DiscoverySettings["SkipWizardWelcomePage"] = true;
            TestExtension chosen = new TestExtension("Publishing");
            TestExtension dropped = new TestExtension("Monitoring") { Product = WellKnownProductId.PM };
            chosen.Pages.Add(new Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase());
            dropped.Pages.Add(new Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase());
            framework.RegisterExtension(chosen);
            framework.RegisterExtension(dropped);

            using (DiscoveryWizard wizard = new DiscoveryWizard(framework))
            {
                Assert.Equal(1, wizard.Pages.Count);
                // m_sorter is private, so it is read through reflection in order to untick the
                // Monitoring entry.
                ProductEntry monitoring = ((IEnumerable)typeof(DiscoveryWizard).GetField("m_sorter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard))
                    .Cast<ProductEntry>().Single(p => p.Extension == dropped);
                monitoring.Discover = false;

                // Only chosen's page is added, because dropped is no longer to be discovered.
                wizard.AddConfigurationPages();
                Assert.Equal(2, wizard.Pages.Count);
                Assert.Contains(chosen.Pages[0], wizard.Pages.Cast<object>());

                // Going back takes the pages away and keeps what they hold; cancelling the wizard drops it.
                wizard.RemoveConfigurationPages();
                Assert.Equal(1, wizard.Pages.Count);
                Assert.Equal(0, chosen.ConfigurationCancelled);
                // OnCancel is non-public, so it is invoked through reflection; it cancels the
                // configuration of the chosen extension only.
                typeof(DiscoveryWizard).GetMethod("OnCancel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { EventArgs.Empty });
                Assert.Equal(1, chosen.ConfigurationCancelled);
                Assert.Equal(0, dropped.ConfigurationCancelled);
            }
        }

        [Fact]
        public void SelectionTitleNamesEachTypeOnce()
        {
            CollectionOfICboType types = new CollectionOfICboType(new ICboType[] { Server, new TestCboType("Server"), Farm });
            // Server is named once, even though two type objects carry that name.
            Assert.Equal("Select objects of these types: Server type, Farm type", TypeSelectionString.Get(types, "$SelectItems"));
            // With no types, the plain message is used.
            Assert.Equal("Select items", TypeSelectionString.Get(null, "$SelectItems"));
        }

        [Fact]
        public void TheLaunchSnapinRegistersWithTheConsoleAndTakesPartInDiscovery()
        {
            CmiFramework framework = new CmiFramework();
            // Constructing the snap-in registers its extension with this framework.
            new CmcLaunchExtensionTests.StartedSnapin(framework);
            ICmiExtension launch = Assert.IsType<ExtensionInfo>(Assert.Single(framework.ExtensionList.Cast<object>())).Extension;

            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));

            // The launch extension adds nothing to the tree and has no product name, yet the
            // global discovery still completes.
            Assert.Empty(framework.DiscoveredViewTree.Children);
            Assert.True(framework.DiscoveryTimes.GlobalDiscoveryHasRun);
            Assert.Null(framework.ProductNameOfExtension(launch));
        }
    }
}
