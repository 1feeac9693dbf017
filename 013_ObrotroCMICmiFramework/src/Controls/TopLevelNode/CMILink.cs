using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Controls.TopLevelNode
{
	/// <summary>Opens the node that a link leads to.</summary>
	public delegate void ActivateLinkDelegate(object sender, ViewTreeNode node);

	/// <summary>
	/// A link to a node of the console: its title as a link, its description below; clicking the title
	/// hands the node to the link's delegate.
	/// </summary>
	public class CMILink : UserControl
	{
		private readonly LinkLabel u_title = new LinkLabel();
		private readonly Label u_description = new Label();
		private ToolTip m_toolTip;
		private ViewTreeNode m_linkNode;
		private ActivateLinkDelegate m_link;

		public CMILink()
		{
			u_title.AutoSize = true;
			u_title.Location = new Point(0, 0);
			u_title.LinkClicked += new LinkLabelLinkClickedEventHandler(OnTitleClicked);
			u_description.AutoSize = false;
			Controls.Add(u_title);
			Controls.Add(u_description);
		}

		public string Title
		{
			get { return u_title.Text; }
			set { u_title.Text = value; LayOut(); }
		}

		public string Description
		{
			get { return u_description.Text; }
			set
			{
				u_description.Text = value;
				if (m_toolTip != null)
				{
					m_toolTip.SetToolTip(u_title, value);
				}
				LayOut();
			}
		}

		public ToolTip ToolTip
		{
			get { return m_toolTip; }
			set
			{
				m_toolTip = value;
				if (m_toolTip != null)
				{
					m_toolTip.SetToolTip(u_title, u_description.Text);
				}
			}
		}

		/// <summary>The node the link leads to.</summary>
		public ViewTreeNode LinkNode
		{
			get { return m_linkNode; }
			set { m_linkNode = value; }
		}

		public ActivateLinkDelegate Link
		{
			get { return m_link; }
			set { m_link = value; }
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayOut();
		}

		private void LayOut()
		{
			u_description.Location = new Point(0, u_title.Bottom);
			u_description.Width = Width;
			u_description.Height = u_description.Text.Length == 0 ? 0 : u_description.GetPreferredSize(new Size(Math.Max(1, Width), 0)).Height;
			Height = u_description.Bottom;
		}

		private void OnTitleClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (m_link != null && m_linkNode != null)
			{
				m_link(this, m_linkNode);
			}
		}
	}
}
