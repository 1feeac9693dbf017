using System;
using System.Collections;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.CmoSelector
{
    /// <summary>
    /// A tree of the managed objects below the root nodes, from which the user picks objects.
    /// Only objects of CboTypes are shown for choosing (all, when it is empty), with the folders that lead
    /// to them (only those of ContainerCboTypes, when it is not empty); a node that a filter excludes is left
    /// out, a folder only when ApplyFiltersToFolderCmos; the root nodes, where the display starts, always show.
    /// ShowFlatCmoList shows the chosen kinds in one list.
    /// </summary>
    public abstract class CmoSelectControlBase : UserControl
    {
        private readonly TreeView m_tree = new TreeView();
        private readonly ArrayList m_filters = new ArrayList();
        private readonly ArrayList m_guiFilters = new ArrayList();
        private ICmiFramework2 m_framework;
        private CollectionOfCmoTreeNode m_rootNodes = new CollectionOfCmoTreeNode();
        private CollectionOfICboType m_cboTypes = new CollectionOfICboType();
        private CollectionOfICboType m_containerCboTypes = new CollectionOfICboType();
        private bool m_showFlatCmoList;
        private bool m_applyFiltersToFolderCmos = true;

        protected CmoSelectControlBase()
        {
            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            Controls.Add(m_tree);
        }

        protected TreeView Tree
        {
            get { return m_tree; }
        }

        public ICmiFramework2 Framework
        {
            get { return m_framework; }
            set { m_framework = value; }
        }

        public CollectionOfCmoTreeNode RootNodes
        {
            get { return m_rootNodes; }
            set { m_rootNodes = value ?? new CollectionOfCmoTreeNode(); Rebuild(); }
        }

        public CollectionOfICboType CboTypes
        {
            get { return m_cboTypes; }
            set { m_cboTypes = value ?? new CollectionOfICboType(); Rebuild(); }
        }

        public CollectionOfICboType ContainerCboTypes
        {
            get { return m_containerCboTypes; }
            set { m_containerCboTypes = value ?? new CollectionOfICboType(); Rebuild(); }
        }

        public bool ShowFlatCmoList
        {
            get { return m_showFlatCmoList; }
            set { m_showFlatCmoList = value; Rebuild(); }
        }

        public bool ApplyFiltersToFolderCmos
        {
            get { return m_applyFiltersToFolderCmos; }
            set { m_applyFiltersToFolderCmos = value; Rebuild(); }
        }

        public void AddFilter(ExcludeCmoTreeNodeDelegate filter)
        {
            m_filters.Add(filter);
            Rebuild();
        }

        public void RemoveFilter(ExcludeCmoTreeNodeDelegate filter)
        {
            m_filters.Remove(filter);
            Rebuild();
        }

        /// <summary>
        /// Adds a filter the user turns on and off from the tree's menu; while it filters, it leaves
        /// nodes out as the other filters do.
        /// </summary>
        public void AddGuiFilter(CmoGuiFilterBase filter)
        {
            m_guiFilters.Add(filter);
            if (m_tree.ContextMenuStrip == null)
            {
                m_tree.ContextMenuStrip = new ContextMenuStrip();
                m_tree.ContextMenuStrip.Opening += delegate { FillFilterMenu(); };
            }
            Rebuild();
        }

        private void FillFilterMenu()
        {
            ContextMenuStrip menu = m_tree.ContextMenuStrip;
            menu.Items.Clear();
            foreach (CmoGuiFilterBase filter in m_guiFilters)
            {
                if (menu.Items.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                for (int i = 0; i < filter.MenuItems.Length; i++)
                {
                    CmoGuiFilterBase owner = filter;
                    int index = i;
                    ToolStripMenuItem item = new ToolStripMenuItem(filter.MenuItems[i]);
                    item.Checked = filter.IsChecked(i);
                    item.Enabled = !filter.IsDisabled;
                    item.Click += delegate { owner.Activated(index); Rebuild(); };
                    menu.Items.Add(item);
                }
            }
        }

        /// <summary>The tree is filled again when it is first shown: a filter may take its exclusions after it was added.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Rebuild();
        }

        /// <summary>True when the node is of a kind the user may choose.</summary>
        protected bool IsSelectable(CmoTreeNode node)
        {
            return m_cboTypes.Count == 0 || (node.Cmo != null && m_cboTypes.Contains(node.Cmo.CboType));
        }

        private bool IsExcluded(CmoTreeNode node)
        {
            foreach (ExcludeCmoTreeNodeDelegate filter in m_filters)
            {
                if (filter(node))
                {
                    return true;
                }
            }
            foreach (CmoGuiFilterBase filter in m_guiFilters)
            {
                if (filter.IsFiltering && filter.Exclude(node))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Fills the tree again from the root nodes, keeping the selection where it still shows.</summary>
        protected void Rebuild()
        {
            CollectionOfCmoTreeNode selected = GetSelection();
            m_tree.BeginUpdate();
            m_tree.Nodes.Clear();
            foreach (CmoTreeNode root in m_rootNodes)
            {
                if (m_showFlatCmoList)
                {
                    AddFlat(root);
                }
                else
                {
                    TreeNode item = BuildNode(root, true);
                    if (item != null)
                    {
                        m_tree.Nodes.Add(item);
                    }
                }
            }
            m_tree.ExpandAll();
            m_tree.EndUpdate();
            SetSelection(selected);
        }

        private void AddFlat(CmoTreeNode node)
        {
            foreach (CmoTreeNode child in node.Children)
            {
                if (IsSelectable(child) && !IsExcluded(child))
                {
                    m_tree.Nodes.Add(NewItem(child));
                }
                AddFlat(child);
            }
        }

        private TreeNode BuildNode(CmoTreeNode node, bool root)
        {
            bool selectable = IsSelectable(node);
            bool folder = !selectable || node.Children.Count > 0;
            if (!root && ((selectable && !folder) || m_applyFiltersToFolderCmos))
            {
                if (IsExcluded(node))
                {
                    return null;
                }
            }

            TreeNode item = NewItem(node);
            foreach (CmoTreeNode child in node.Children)
            {
                TreeNode childItem = BuildNode(child, false);
                if (childItem != null)
                {
                    item.Nodes.Add(childItem);
                }
            }

            if (selectable)
            {
                return item;
            }
            bool containerAllowed = m_containerCboTypes.Count == 0 || (node.Cmo != null && m_containerCboTypes.Contains(node.Cmo.CboType));
            return root || (containerAllowed && (item.Nodes.Count > 0 || node.Parent == null)) ? item : null;
        }

        private static TreeNode NewItem(CmoTreeNode node)
        {
            TreeNode item = new TreeNode(node.Cmo == null ? string.Empty : node.Cmo.Name);
            item.Tag = node;
            return item;
        }

        /// <summary>The shown item of the node, found by the node itself or its object's identifier.</summary>
        protected TreeNode FindItem(TreeNodeCollection items, CmoTreeNode node)
        {
            foreach (TreeNode item in items)
            {
                CmoTreeNode shown = (CmoTreeNode)item.Tag;
                if (shown == node || (shown.Cmo != null && node.Cmo != null && shown.Cmo.GlobalObjectIdentifier == node.Cmo.GlobalObjectIdentifier))
                {
                    return item;
                }
                TreeNode found = FindItem(item.Nodes, node);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        protected abstract CollectionOfCmoTreeNode GetSelection();

        protected abstract void SetSelection(CollectionOfCmoTreeNode nodes);
    }
}
