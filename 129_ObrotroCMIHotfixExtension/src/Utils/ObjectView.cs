/*
 * Writes a tree of managed objects to the extension trace as a single message. A depth-first walk
 * puts each node's name, its type name in brackets and its global identifier on its own line,
 * indented two spaces per level. A null tree logs a placeholder instead.
 */
using System.Text;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.HotfixExtension.Utils
{
    /// <summary>
    /// Writes a tree of managed objects to the extension's trace, one node a line, indented by depth.
    /// </summary>
    public sealed class ObjectView
    {
        /// <summary>
        /// Private, because the class has only static members.
        /// </summary>
        private ObjectView()
        {
        }

        public static void DumpTree(CmoTreeNode tree)
        {
            if (tree == null)
            {
                HotfixExtension.Trace.TraceMsg("(no tree)");
                return;
            }
            StringBuilder text = new StringBuilder();
            AppendNode(text, tree, 0);
            HotfixExtension.Trace.TraceMsg(text.ToString());
        }

        private static void AppendNode(StringBuilder text, CmoTreeNode node, int depth)
        {
            text.Append(' ', depth * 2);
            // A node whose type is null shows empty brackets; the node itself and its object must
            // not be null.
            text.AppendFormat("{0} [{1}] {2}", node.Cmo.Name, node.Cmo.CboType == null ? "" : node.Cmo.CboType.Name, node.Cmo.GlobalObjectIdentifier);
            text.AppendLine();
            foreach (CmoTreeNode child in node.Children)
            {
                // Children are written straight after their parent, one level deeper: a root at
                // column 0, its child at column 2, a grandchild at column 4.
                AppendNode(text, child, depth + 1);
            }
        }
    }
}
