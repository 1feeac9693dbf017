using System;
using System.Collections;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// A node of the tree of managed objects that an extension's discovery hands the console.
    /// </summary>
    public class CmoTreeNode
    {
        private readonly ICmo m_cmo;
        private CmoTreeNode m_parent;
        private readonly CollectionOfCmoTreeNode m_children = new CollectionOfCmoTreeNode();

        public CmoTreeNode(ICmo cmo)
        {
            m_cmo = cmo;
        }

        public ICmo Cmo
        {
            get { return m_cmo; }
        }

        public CmoTreeNode Parent
        {
            get { return m_parent; }
        }

        public CollectionOfCmoTreeNode Children
        {
            get { return m_children; }
        }

        /// <summary>
        /// Every node below this one, children before their own children, depth first.
        /// </summary>
        public CollectionOfCmoTreeNode Descendents
        {
            get
            {
                CollectionOfCmoTreeNode descendents = new CollectionOfCmoTreeNode();
                AddDescendents(descendents);
                return descendents;
            }
        }

        /// <summary>
        /// Adds the node as the last child; a node that had another parent leaves it.
        /// </summary>
        public void AddChild(CmoTreeNode child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            if (child.m_parent != null)
            {
                child.m_parent.m_children.Remove(child);
            }

            child.m_parent = this;
            m_children.Add(child);
        }

        /// <summary>
        /// Orders the children with the comparer; their own children keep their order.
        /// </summary>
        public void SortChildren(IComparer comparer)
        {
            m_children.Sort(comparer);
        }

        /// <summary>
        /// Orders the children by the names of their objects, ignoring case.
        /// </summary>
        public void SortChildren()
        {
            m_children.Sort(new NameComparer());
        }

        private void AddDescendents(CollectionOfCmoTreeNode descendents)
        {
            foreach (CmoTreeNode child in m_children)
            {
                descendents.Add(child);
                child.AddDescendents(descendents);
            }
        }

        private sealed class NameComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                ICmo first = ((CmoTreeNode)x).Cmo;
                ICmo second = ((CmoTreeNode)y).Cmo;
                return string.Compare(first == null ? null : first.Name, second == null ? null : second.Name, StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
