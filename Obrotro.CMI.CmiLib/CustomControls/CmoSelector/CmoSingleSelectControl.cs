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
        private CmoTreeNode m_selectedNode;

        public CmoSingleSelectControl()
        {
            Tree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { m_selectedNode = (CmoTreeNode)e.Node.Tag; OnSelectedNodeChanged(EventArgs.Empty); };
        }

        /// <summary>
        /// The chosen node, or null when nothing is chosen. It is kept here as well, as dialogs read it after they close, and
        /// Mono's tree forgets its selection when the dialog's window goes.
        /// </summary>
        public CmoTreeNode SelectedNode
        {
            get { return m_selectedNode; }
            set
            {
                TreeNode item = value == null ? null : FindItem(Tree.Nodes, value);
                Tree.SelectedNode = item;
                m_selectedNode = item == null ? null : value;
            }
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
