using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Controls.ViewTreeNodeComboBox
{
	/// <summary>
	/// A "look in" box: lists the nodes from the root down to the selected node, each indented by its
	/// depth and drawn with its icon. Selecting a node lists its ancestors from the root again.
	/// </summary>
	internal class ViewTreeNodeComboBox : ComboBox
	{
		private const int c_indent = 10;
		private ViewTreeNode m_root;

		public ViewTreeNodeComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		internal ViewTreeNode RootViewTreeNode
		{
			get { return m_root; }
			set
			{
				m_root = value;
				SelectedViewTreeNode = value;
			}
		}

		/// <summary>The node selected; setting a node outside the root's tree selects nothing.</summary>
		internal ViewTreeNode SelectedViewTreeNode
		{
			get
			{
				ViewTreeNodeComboBoxItem item = SelectedItem as ViewTreeNodeComboBoxItem;
				return item == null ? null : item.Node;
			}
			set
			{
				ArrayList chain = new ArrayList();
				for (ViewTreeNode node = value; node != null; node = node.Parent)
				{
					chain.Insert(0, node);
					if (node == m_root)
					{
						break;
					}
				}
				BeginUpdate();
				Items.Clear();
				if (chain.Count > 0 && chain[0] == m_root)
				{
					for (int depth = 0; depth < chain.Count; depth++)
					{
						Items.Add(new ViewTreeNodeComboBoxItem((ViewTreeNode)chain[depth], depth));
					}
				}
				EndUpdate();
				if (Items.Count > 0)
				{
					SelectedIndex = Items.Count - 1;
				}
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < Items.Count)
			{
				ViewTreeNodeComboBoxItem item = (ViewTreeNodeComboBoxItem)Items[e.Index];
				// The edit portion shows the node without indentation.
				int x = e.Bounds.X + ((e.State & DrawItemState.ComboBoxEdit) != 0 ? 0 : item.Depth * c_indent);
				Image icon = item.Node.SmallIcon;
				int size = e.Bounds.Height - 2;
				e.Graphics.DrawImage(icon, x, e.Bounds.Y + 1, size, size);
				using (Brush brush = new SolidBrush(e.ForeColor))
				{
					e.Graphics.DrawString(item.ToString(), e.Font, brush, x + size + 2, e.Bounds.Y);
				}
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}

	/// <summary>A node in the look-in box, with its depth below the root.</summary>
	internal class ViewTreeNodeComboBoxItem
	{
		private readonly ViewTreeNode m_node;
		private readonly int m_depth;

		internal ViewTreeNodeComboBoxItem(ViewTreeNode node, int depth)
		{
			m_node = node;
			m_depth = depth;
		}

		internal ViewTreeNode Node
		{
			get { return m_node; }
		}

		internal int Depth
		{
			get { return m_depth; }
		}

		public override string ToString()
		{
			return m_node.LocalisedName;
		}
	}
}
