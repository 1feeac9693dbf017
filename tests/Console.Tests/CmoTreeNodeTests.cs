/*
 * Tests CmoTreeNode using a stub ICmo whose only real data is its name, which also serves as its
 * global identifier. One test moves a node to a new parent with AddChild and walks Descendents
 * from the root. The other checks that SortChildren compares names without regard to case.
 */
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Xunit;

namespace Console.Tests
{
    // The tree that discovery hands the console: moving a node and finding what lies below it.
    public class CmoTreeNodeTests
    {
        /// <summary>
        /// Stub ICmo: Name and GlobalObjectIdentifier both return the constructor's string, every
        /// other getter returns null or false, and renaming is always refused, so the tree tests
        /// depend on the name alone.
        /// </summary>
        private sealed class NamedCmo : ICmo
        {
            private readonly string m_name;
            public NamedCmo(string name) { m_name = name; }
            public string Name { get { return m_name; } }
            public string LocalisedDescription { get { return null; } }
            public ICboType CboType { get { return null; } }
            public CollectionOfICmiTask Tasks { get { return null; } }
            public Image SmallIcon { get { return null; } }
            public Image LargeIcon { get { return null; } }
            public Image SmallIcon16Colors { get { return null; } }
            public Image LargeIcon16Colors { get { return null; } }
            public object FrameworkObject { get; set; }
            public string GlobalObjectIdentifier { get { return m_name; } }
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
        /// Wraps a fresh NamedCmo in a node with no parent, so each call yields an unrelated node.
        /// </summary>
        private static CmoTreeNode Node(string name)
        {
            return new CmoTreeNode(new NamedCmo(name));
        }

        [Fact]
        public void AddChildMovesNodeFromItsOldParentAndDescendentsListDepthFirst()
        {
            CmoTreeNode farm = Node("farm");
            CmoTreeNode folderA = Node("a");
            CmoTreeNode folderB = Node("b");
            CmoTreeNode server = Node("server");
            farm.AddChild(folderA);
            farm.AddChild(folderB);
            folderA.AddChild(server);

            // server already belongs to folderA, so AddChild must detach it from folderA first, or
            // it would be listed under both parents.
            folderB.AddChild(server);

            Assert.Same(folderB, server.Parent);
            Assert.Equal(0, folderA.Children.Count);
            CollectionOfCmoTreeNode below = farm.Descendents;
            // Pre-order walk: a (now childless), then b, then b's child server, giving exactly
            // three entries.
            Assert.Equal(new[] { "a", "b", "server" }, new[] { below[0].Cmo.Name, below[1].Cmo.Name, below[2].Cmo.Name });
            // Descendents looks only downward, so an ancestor of the node must not appear in it.
            Assert.False(server.Descendents.Contains(farm));
        }

        [Fact]
        public void SortChildrenOrdersByNameIgnoringCase()
        {
            CmoTreeNode site = Node("site");
            site.AddChild(Node("beta"));
            site.AddChild(Node("Gamma"));
            site.AddChild(Node("alpha"));

            // An ordinal comparison would put Gamma first, because uppercase letters sort before
            // lowercase; the order alpha, beta, Gamma holds only when case is ignored.
            site.SortChildren();

            Assert.Equal("alpha", site.Children[0].Cmo.Name);
            Assert.Equal("beta", site.Children[1].Cmo.Name);
            Assert.Equal("Gamma", site.Children[2].Cmo.Name);
        }
    }
}
