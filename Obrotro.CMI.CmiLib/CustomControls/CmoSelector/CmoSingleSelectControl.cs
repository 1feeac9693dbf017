using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.CmoSelector
{
    /// <summary>
    /// Picks one managed object from the tree below the root nodes.
    /// </summary>
    public class CmoSingleSelectControl : CmoSelectControlBase
    {
        public event EventHandler SelectedNodeChanged;

        public CmoSingleSelectControl()
        {
            Tree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { OnSelectedNodeChanged(EventArgs.Empty); };
        }

        /// <summary>The chosen node, or null when nothing is chosen.</summary>
        public CmoTreeNode SelectedNode
        {
            get { return Tree.SelectedNode == null ? null : (CmoTreeNode)Tree.SelectedNode.Tag; }
            set { Tree.SelectedNode = value == null ? null : FindItem(Tree.Nodes, value); }
        }

        protected virtual void OnSelectedNodeChanged(EventArgs e)
        {
            if (SelectedNodeChanged != null)
            {
                SelectedNodeChanged(this, e);
            }
        }

        protected override CollectionOfCmoTreeNode GetSelection()
        {
            CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
            if (SelectedNode != null)
            {
                nodes.Add(SelectedNode);
            }
            return nodes;
        }

        protected override void SetSelection(CollectionOfCmoTreeNode nodes)
        {
            SelectedNode = nodes.Count > 0 ? nodes[0] : null;
        }
    }
}
