using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Controls
{
	/// <summary>A view tree node listed in a list view under its name.</summary>
	internal class ViewTreeListItem : ListViewItem
	{
		private readonly ViewTreeNode m_treeNode;

		internal ViewTreeListItem(ViewTreeNode treeNode) : base(treeNode.LocalisedName)
		{
			m_treeNode = treeNode;
		}

		internal ViewTreeNode TreeNode
		{
			get { return m_treeNode; }
		}
	}
}
