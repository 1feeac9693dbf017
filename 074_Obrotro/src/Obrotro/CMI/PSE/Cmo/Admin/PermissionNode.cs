/*
 * A checkable tree node that stands for one administrative privilege, stored in the node's Tag,
 * plus links used to keep check states consistent. Checking a node also checks the view task it
 * depends on, and unchecking it clears every node that depends on it. A parent is checked exactly
 * when all its children are, and a parent's state is pushed down to its children. A reentrancy
 * flag stops these cascades from looping when the owning tree raises check events for programmatic
 * changes. Nodes compare and test equal by their text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Admin
{
    public class PermissionNode : TreeNode, IComparable
    {
        public PermissionNode(AdminTask priv)
        {
            Priv = priv;
        }
        /// <summary>
        /// Registers this node as a dependent of dependsOn, so checking this node checks dependsOn
        /// and unchecking dependsOn unchecks this node.
        /// </summary>
        public PermissionNode(AdminTask priv, PermissionNode dependsOn)
            : this(priv)
        {
            ParentViewTask = dependsOn;
        }

        public void UpdatedChecked(bool newValue)
        {
            Checked = newValue;
            StateChanged(false);
        }

        public AdminTask Priv
        {
            get { return (AdminTask)Tag; }
            set { Tag = value; }
        }

        public bool ViewTask
        {
            get { return m_viewTask; }
            set { m_viewTask = value; }
        }

        /// <summary>
        /// Moves the node from the old view task's dependent list to the new one's; the new value
        /// must not be null.
        /// </summary>
        public PermissionNode ParentViewTask
        {
            get { return m_parentViewTask; }
            set
            {
                if (m_parentViewTask != null) // old, if any
                {
                    m_parentViewTask.m_subnodes.Remove(this);
                }
                m_parentViewTask = value;
                value.m_subnodes.Add(this);
            }
        }

        /// <summary>
        /// A node without its own folder takes its nearest ancestor's, so a folder only needs
        /// setting on top-level nodes. Returns null when no ancestor has one.
        /// </summary>
        public IBaseFolderCmo Folder
        {
            get
            {
                if (m_folder != null)
                    return m_folder;
                if (Parent != null)
                    return (Parent as PermissionNode).Folder;
                return null;
            }
            set { m_folder = value; }
        }

		public string FolderDN
		{
			get
			{
				IBaseFolderCmo folder = Folder;
				return folder != null ? folder.FolderDN : "";
			}
		}

	    /// <summary>
	    /// upwardsOnly true skips pushing this node's state to its children. RecalcState uses this
	    /// so that a parent updated from its children does not overwrite them.
	    /// </summary>
	    internal void StateChanged(bool upwardsOnly)
        {
            if (m_stateChanging)
                return;

            if (Checked)
            {
                if (ParentViewTask != null)
                {
                    ParentViewTask.UpdatedChecked(true);
                }
            }
            else
            {
                foreach (var node in m_subnodes)
                {
                    node.UpdatedChecked(false);
                }
            }

            if ((Parent as PermissionNode)!=null)
            {
                ((PermissionNode)Parent).RecalcState();
            }

            if (!upwardsOnly)
            {
                // While the flag is set, each child's RecalcState call on this node returns early,
                // so the parent is not recalculated once per child.
                m_stateChanging = true;
                foreach (PermissionNode node in Nodes)
                {
                    node.UpdatedChecked(Checked);
                }
                m_stateChanging = false;
            }
        }

        void RecalcState()
        {
            if (m_stateChanging)
                return;
            bool allOn = true;
            foreach (PermissionNode node in Nodes)
            {
                if (!node.Checked)
                {
                    allOn = false;
                    break;
                }
            }
            // Setting Checked raises the tree's AfterCheck, which calls StateChanged(false); the
            // flag makes that call return, so the new state is not pushed down over the children.
            // StateChanged(true) then applies the dependency rules and continues up the tree.
            // Example: with child A checked and child B unchecked the parent is unchecked;
            // checking B makes it checked.
            m_stateChanging = true;
            Checked = allOn;
            m_stateChanging = false;
            StateChanged(true);
        }

        #region IComparable Members

        /// <summary>
        /// Orders by Text; anything that is not a TreeNode makes this return 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as TreeNode;
            if (other != null)
            {
                return Text.CompareTo(other.Text);
            }

            return 1;
        }

        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }

        public static bool operator ==(PermissionNode left, PermissionNode right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            if ((object)left == null || (object)right == null)
            {
                return false;
            }
            else
            {
                return left.Equals(right);
            }
        }

        public static bool operator !=(PermissionNode left, PermissionNode right)
        {
            return !(left == right);
        }

        /// <summary>
        /// A null left operand is less than any non-null right operand, while &gt; never treats a
        /// null left operand as greater.
        /// </summary>
        public static bool operator <(PermissionNode left, PermissionNode right)
        {
            if (left == null)
                return right != null;
            return left.CompareTo(right) < 0;
        }

        public static bool operator >(PermissionNode left, PermissionNode right)
        {
            if (left == null)
                return false;

            return left.CompareTo(right) > 0;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region Private methods/Members
        private bool m_viewTask;
        private PermissionNode m_parentViewTask;

        private IBaseFolderCmo m_folder;

        private bool m_stateChanging;
        private readonly List<PermissionNode> m_subnodes = new List<PermissionNode>();

        #endregion
    }
}
