/*
 * Builds CmiFramework instances over a test extension and checks My Views folders, saved views,
 * the search dialog, default column merging and the object picker. Discovered registers an
 * extension and runs a global discovery, after which nodes are found by path. TestFrame answers
 * the dialogs' frame calls with fixed values and records the node a dialog asks to load, which the
 * search test reads back. ColumnedServer and ColumnedFarm carry only detail column attributes;
 * TypedCboType registers them as extension types so that the column merger reads those attributes.
 */
using System;
using System.Collections;
using System.Linq;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Controls.ObjectSelection;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Tasks;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class ConsoleViewsTests
    {
        /// <summary>
        /// Static, so every test's discovery uses the same type objects for farm and server nodes.
        /// </summary>
        private static readonly TestCboType Farm = new TestCboType("Farm");
        private static readonly TestCboType Server = new TestCboType("Server");

        public class ColumnedServer
        {
            /// <summary>
            /// Column order 2, width 80, header Load; the fourth argument false makes it a
            /// non-default column, as the column test expects.
            /// </summary>
            [CmiDetailColumn(2, 80, "Load", false)]
            public int Load { get { return 0; } }

            [CmiDetailColumn(1, 120, "Name")]
            public string Name { get { return null; } }
        }

        public class ColumnedFarm
        {
            /// <summary>
            /// Name again, but with width 150; the merged columns keep one Name at width 120, from
            /// the server type registered first.
            /// </summary>
            [CmiDetailColumn(1, 150, "Name")]
            public string Name { get { return null; } }

            /// <summary>
            /// Order 3 puts Zone after Load in the merged columns.
            /// </summary>
            [CmiDetailColumn(3, 60, "Zone")]
            public string Zone { get { return null; } }
        }

        /// <summary>
        /// Presents a CLR type to the framework as a non-collection type with no tasks, named after
        /// the type itself.
        /// </summary>
        private sealed class TypedCboType : ICboType
        {
            private readonly Type m_type;
            public TypedCboType(Type type) { m_type = type; }
            public string Name { get { return m_type.Name; } }
            public string LocalisedName { get { return m_type.Name; } }
            public bool IsCollection { get { return false; } }
            public CollectionOfICmiTask Tasks { get { return null; } }
            public Type Type { get { return m_type; } }
        }

        /// <summary>
        /// Answers the frame calls with the framework, the shown node and the detail view; its
        /// other members return null.
        /// </summary>
        private sealed class TestFrame : IFrame
        {
            private readonly CmiFramework m_framework;
            private readonly ExplorerNode m_shown;
            public TestFrame(CmiFramework framework, ExplorerNode shown) { m_framework = framework; m_shown = shown; }
            public CmiFramework Framework { get { return m_framework; } }
            public ExplorerNode ConsoleVTN { get { return m_shown; } }
            public IFrameControl IFrameControl { get { return null; } }
            public ExplorerView ExplorerViewType { get { return ExplorerView.Detail; } }
            public System.Windows.Forms.Control GetDisplayedView() { return null; }
            public IColumnConfig GetColumnConfigForView(ExplorerNode node) { return null; }
            /// <summary>
            /// The node of the last LoadView call, for the search test to compare.
            /// </summary>
            public ViewTreeNode Loaded;
            public void LoadView(ViewTreeNode node, IUITask task, bool addToHistory) { Loaded = node; }
        }

        /// <summary>
        /// Registration must come before the global discovery so that the extension's nodes are
        /// found.
        /// </summary>
        private static CmiFramework Discovered(TestExtension extension)
        {
            CmiFramework framework = new CmiFramework();
            framework.RegisterExtension(extension);
            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));
            return framework;
        }

        [Fact]
        public void NewMyViewsFoldersGetTheFirstFreeNameAndRenamingKeepsNamesUnique()
        {
            CmiFramework framework = new CmiFramework();
            CreateMyViewFolderTask first = new CreateMyViewFolderTask(framework.CustomViewTree);
            // Activate(false) creates the folder without selecting it; the second folder,
            // activated with true, must become the current node.
            first.Activate(false);
            CreateMyViewFolderTask second = new CreateMyViewFolderTask(framework.CustomViewTree);
            second.Activate(true);

            // The second folder takes the first free name, New Folder with the suffix (2).
            Assert.Equal(new[] { "New Folder", "New Folder (2)" }, framework.CustomViewTree.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName));
            Assert.Same(second.CreatedViewTreeNode, framework.CurrentNode);
            // NameExists matches case-insensitively and skips the node given as the one being
            // renamed: the name is second's, so it exists when first is skipped but not when
            // second is.
            Assert.True(first.CreatedViewTreeNode.NameExists(framework.CustomViewTree, first.CreatedViewTreeNode, "new folder (2)"));
            Assert.False(first.CreatedViewTreeNode.NameExists(framework.CustomViewTree, second.CreatedViewTreeNode, "new folder (2)"));

            // The rename trims surrounding spaces; AssertNamed checks both the node's name and its
            // single scope object's name.
            Assert.True(second.CreatedViewTreeNode.OnRename(" Servers ", false));
            AssertNamed(second.CreatedViewTreeNode, "Servers");
        }

        private static void AssertNamed(ViewTreeNode folder, string expected)
        {
            Assert.Equal(expected, folder.LocalisedName);
            Assert.Equal(expected, Assert.Single(folder.ScopeCmos.Cast<ICmo>()).Name);
        }

        [Fact]
        public void ASavedViewFindsItsObjectsAgainAfterDiscoveryAndItsCopyIsIndependent()
        {
            TestExtension extension = new TestExtension("Publishing");
            // A farm with two servers; the second argument of each node is the segment that
            // Discover.Path looks up.
            extension.TopNodes.Add(Discover.Node("F1", "farm1", Farm, Discover.Node("S1", "server1", Server), Discover.Node("S2", "server2", Server)));
            CmiFramework framework = Discovered(extension);

            ExplorerNode farm = (ExplorerNode)framework.FindViewTreeNode(Discover.Path("farm1"));
            // Cloning a discovered node's view gives a My View node listing the same servers.
            MyViewExplorerNode view = (MyViewExplorerNode)farm.CloneView();
            framework.CustomViewTree.AddChild(view);
            Assert.Equal(new[] { "S1", "S2" }, view.ContentCmos.Cast<ICmo>().Select(c => c.Name));

            MyViewExplorerNode copy = (MyViewExplorerNode)view.CloneView();
            // Clearing the copy's options leaves the original's two, so the two views do not share
            // their customisation.
            copy.ViewTreeNodeCustomisation.CollectionOfGoglOptions.Clear();
            Assert.Equal(2, view.ViewTreeNodeCustomisation.CollectionOfGoglOptions.Count);

            // With server2 removed and discovery run again, the saved view finds its objects anew
            // and lists only S1.
            extension.TopNodes[0].Children.RemoveAt(1);
            Discover.Run(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework));
            Assert.Equal(new[] { "S1" }, view.ContentCmos.Cast<ICmo>().Select(c => c.Name));
        }

        [Fact]
        public void SaveAsMyViewKeepsTheShownObjectsUnderMyViews()
        {
            TestExtension extension = new TestExtension("Publishing");
            extension.TopNodes.Add(Discover.Node("F1", "farm1", Farm, Discover.Node("S1", "server1", Server), Discover.Node("S2", "server2", Server)));
            CmiFramework framework = Discovered(extension);
            ExplorerNode farm = (ExplorerNode)framework.FindViewTreeNode(Discover.Path("farm1"));

            // The frame reports the farm node as the one shown, so that node's contents are what
            // gets saved.
            using (Obrotro.CMI.CmiFramework.Controls.SaveAsMyView.SaveAsMyView dialog = new Obrotro.CMI.CmiFramework.Controls.SaveAsMyView.SaveAsMyView(new TestFrame(framework, farm)))
            {
                dialog.Show();
                System.Windows.Forms.Control[] name = dialog.Controls.Find("u_viewName", true);
                name[0].Text = "Farm servers";
                ((System.Windows.Forms.Button)dialog.Controls.Find("u_OK", true)[0]).PerformClick();
            }

            MyViewExplorerNode view = Assert.IsType<MyViewExplorerNode>(Assert.Single(framework.CustomViewTree.Children.Cast<ViewTreeNode>()));
            Assert.Equal("Farm servers", view.LocalisedName);
            Assert.Equal(new[] { "S1", "S2" }, view.ContentCmos.Cast<ICmo>().Select(c => c.Name));
            // A view saved from the dialog starts without auto-arrange and with a column
            // configuration of its own.
            Assert.False(view.ViewTreeNodeCustomisation.AutoArrangeOnDisplay);
            Assert.IsType<ColumnConfig>(view.ColumnConfiguration);
        }

        [Fact]
        public void TheSearchDialogShowsWhatTheChosenSearchFoundBelowTheChosenNode()
        {
            TestExtension extension = new TestExtension("Publishing");
            extension.TopNodes.Add(Discover.Node("F1", "farm1", Farm, Discover.Node("Web1", "server1", Server), Discover.Node("Db1", "server2", Server)));
            CmiFramework framework = Discovered(extension);
            // No shown node; the search dialog is given the farm node to search below.
            TestFrame frame = new TestFrame(framework, null);

            using (Obrotro.CMI.CmiFramework.Controls.Search.SearchDialog dialog = new Obrotro.CMI.CmiFramework.Controls.Search.SearchDialog(framework, frame, framework.FindViewTreeNode(Discover.Path("farm1"))))
            {
                dialog.Show();
                // The asserts expect this padded, lower-case text to find Web1 alone, so the
                // search trims it and ignores case.
                dialog.Controls.Find("u_containingTextBox", true)[0].Text = " web ";
                ((System.Windows.Forms.Button)dialog.Controls.Find("u_searchButton", true)[0]).PerformClick();
            }

            // The dialog loads the framework's search node into the frame, which records it in
            // Loaded.
            Assert.Same(framework.SearchNode, frame.Loaded);
            Assert.Equal(new[] { "Web1" }, framework.SearchNode.ContentCmos.Cast<ICmo>().Select(c => c.Name));
            Assert.Equal(ViewTreeSearchNode.SearchNodeState.ADVANCEDSEARCHCOMPLETED, framework.SearchNode.State);
        }

        [Fact]
        public void DefaultColumnsAreTheTypesDetailColumnsInColumnOrderEachOnce()
        {
            TestExtension extension = new TestExtension("Publishing");
            // The server type is registered first, so its Name column, width 120, is the one kept.
            extension.Types.Add(new TypedCboType(typeof(ColumnedServer)));
            extension.Types.Add(new TypedCboType(typeof(ColumnedFarm)));
            CmiFramework framework = new CmiFramework();
            framework.RegisterExtension(extension);

            // Merges the detail columns of all types, ordered by column order: Name 1, Load 2,
            // Zone 3 get indexes 0, 1, 2, with Name once.
            IColumnConfigSettings columns = (IColumnConfigSettings)framework.GlobalColMerger.DefaultColumnConfig;
            IColumnConfigItem[] items = columns.Items.Cast<IColumnConfigItem>().ToArray();
            Assert.Equal(new[] { "Name", "Load", "Zone" }, items.Select(i => i.PropertyName));
            Assert.Equal(new[] { 0, 1, 2 }, items.Select(i => i.ColumnIndex));
            Assert.Equal(new[] { true, false, true }, items.Select(i => i.Default));
            Assert.Equal(120, items[0].Width);

            // The clone's items are independent: changing the copy's width leaves the original at
            // 120.
            IColumnConfigSettings copy = (IColumnConfigSettings)((ICloneable)columns).Clone();
            copy.Items[0].Width = 10;
            Assert.Equal(120, items[0].Width);
        }

        [Fact]
        public void ObjectPickerOffersOnlyNodesOfTheWantedTypesAndNoTransientOnes()
        {
            TestExtension extension = new TestExtension("Publishing");
            extension.TopNodes.Add(Discover.Node("F1", "farm1", Farm, Discover.Node("S1", "server1", Server)));
            // The sessions object, built with its fourth argument true, must never be offered,
            // even with no type filter.
            extension.TopNodes.Add(new CmoTreeNode(new TestCmo("Sessions", "sessions", Server, true)));
            CmiFramework framework = Discovered(extension);
            ViewTreeNode farm = framework.FindViewTreeNode(Discover.Path("farm1"));
            ViewTreeNode server = framework.FindViewTreeNode(Discover.Path("farm1", "server1"));

            using (SelecterControl picker = new SelecterControl())
            {
                picker.RootNode = framework.DiscoveredViewTree;
                // With no type filter, the farm node counts.
                Assert.True(picker.HasAnAppropriateCmo(farm));
                Assert.False(picker.HasAnAppropriateCmo(framework.FindViewTreeNode(Discover.Path("sessions"))));

                // Limiting to Server rules out the farm node and admits the server node.
                picker.CboTypes = new CollectionOfICboType(new ICboType[] { Server });
                Assert.False(picker.HasAnAppropriateCmo(farm));
                Assert.True(picker.HasAnAppropriateCmo(server));

                // The exclusion list holds node types; excluding the server node's own type rules
                // it out.
                picker.ExclusionList = new ArrayList { server.GetType() };
                Assert.False(picker.HasAnAppropriateCmo(server));

                picker.ExclusionList = null;
                // With only folder nodes included, the server node is ruled out.
                picker.InclusionList = new ArrayList { typeof(ViewTreeFolderNode) };
                Assert.False(picker.HasAnAppropriateCmo(server));

                // Drilling down stops at the farm, the one node with anything to pick below it.
                picker.InclusionList = null;
                picker.DrillDown();
                Assert.Same(farm, picker.SelectedLookInNode);
            }
        }
    }
}
