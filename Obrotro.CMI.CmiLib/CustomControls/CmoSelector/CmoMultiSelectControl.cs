/*
 * Lets the user choose managed objects in a tree whose items carry CmoTreeNode values in their
 * Tag, either with check boxes or as the single selected item, and reports changes through
 * SelectedNodesChanged. Reading the selection walks the tree and keeps only the objects that
 * IsSelectable accepts. Writing it clears every check and then re-checks the given objects, or
 * selects the first one. Checking an item passes the same state down to everything below it, and
 * the m_checking flag stops those passed-down and programmatic changes from cascading again or
 * raising the event.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.CmoSelector
{
    /// <summary>
    /// Picks managed objects from the tree below the root nodes: with MultiSelect each object has a check
    /// box, and checking a folder checks what is below it; without it, the one selected object is chosen.
    /// </summary>
    public class CmoMultiSelectControl : CmoSelectControlBase
    {
        /// <summary>
        /// True while the code itself is changing check states; OnAfterCheck ignores the AfterCheck
        /// events raised in that time.
        /// </summary>
        private bool m_checking;

        /// <summary>Raised when the user checks or selects other objects.</summary>
        public event EventHandler SelectedNodesChanged;

        public CmoMultiSelectControl()
        {
            Tree.AfterCheck += OnAfterCheck;
            // With check boxes on, OnAfterCheck reports the changes instead, so selecting an item
            // then does not change the chosen objects.
            Tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
            {
                if (!Tree.CheckBoxes)
                {
                    OnSelectedNodesChanged(EventArgs.Empty);
                }
            };
        }

        protected virtual void OnSelectedNodesChanged(EventArgs e)
        {
            if (SelectedNodesChanged != null)
            {
                SelectedNodesChanged(this, e);
            }
        }

        public bool MultiSelect
        {
            get { return Tree.CheckBoxes; }
            set
            {
                // The choice is read in the old mode and applied again in the new one, so
                // switching modes keeps the same selectable objects; going to single selection
                // keeps only the first of them.
                CollectionOfCmoTreeNode selected = SelectedNodes;
                Tree.CheckBoxes = value;
                SelectedNodes = selected;
            }
        }

        /// <summary>The chosen objects of the kinds that may be chosen, in tree order.</summary>
        public CollectionOfCmoTreeNode SelectedNodes
        {
            get { return GetSelection(); }
            set { SetSelection(value ?? new CollectionOfCmoTreeNode()); }
        }

        protected override CollectionOfCmoTreeNode GetSelection()
        {
            CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
            if (Tree.CheckBoxes)
            {
                AddChecked(Tree.Nodes, nodes);
            }
            else if (Tree.SelectedNode != null && IsSelectable((CmoTreeNode)Tree.SelectedNode.Tag))
            {
                nodes.Add((CmoTreeNode)Tree.SelectedNode.Tag);
            }
            return nodes;
        }

        /// <summary>
        /// Walks depth-first, each parent before its children, which gives tree order; it also
        /// descends into unchecked items, so a checked child of an unchecked folder is still found.
        /// </summary>
        private void AddChecked(TreeNodeCollection items, CollectionOfCmoTreeNode nodes)
        {
            foreach (TreeNode item in items)
            {
                CmoTreeNode node = (CmoTreeNode)item.Tag;
                if (item.Checked && IsSelectable(node))
                {
                    nodes.Add(node);
                }
                AddChecked(item.Nodes, nodes);
            }
        }

        protected override void SetSelection(CollectionOfCmoTreeNode nodes)
        {
            m_checking = true;
            try
            {
                if (Tree.CheckBoxes)
                {
                    // Everything is unchecked first, so that afterwards exactly the given objects
                    // are checked; objects that FindItem cannot place in the tree are skipped.
                    Uncheck(Tree.Nodes);
                    foreach (CmoTreeNode node in nodes)
                    {
                        TreeNode item = FindItem(Tree.Nodes, node);
                        if (item != null)
                        {
                            item.Checked = true;
                        }
                    }
                }
                else
                {
                    // Only the first object can be shown as selected; an empty collection clears
                    // the selection.
                    Tree.SelectedNode = nodes.Count > 0 ? FindItem(Tree.Nodes, nodes[0]) : null;
                }
            }
            finally
            {
                m_checking = false;
            }
        }

        private static void Uncheck(TreeNodeCollection items)
        {
            foreach (TreeNode item in items)
            {
                item.Checked = false;
                Uncheck(item.Nodes);
            }
        }

        /// <summary>
        /// Each assignment in SetChecked raises AfterCheck again; the flag stops those nested
        /// calls, so the cascade runs once from the item the user changed and the event is raised
        /// once.
        /// </summary>
        private void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_checking)
            {
                return;
            }
            m_checking = true;
            try
            {
                SetChecked(e.Node.Nodes, e.Node.Checked);
            }
            finally
            {
                m_checking = false;
            }
            OnSelectedNodesChanged(EventArgs.Empty);
        }

        private static void SetChecked(TreeNodeCollection items, bool value)
        {
            foreach (TreeNode item in items)
            {
                item.Checked = value;
                SetChecked(item.Nodes, value);
            }
        }
    }
}
