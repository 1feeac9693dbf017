using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;

namespace Obrotro.MMC
{
	/// <summary>How a task link looks: always underlined, or underlined while the pointer is on it.</summary>
	public enum TaskLinkStyle
	{
		STATIC_STYLE,
		DYNAMIC_STYLE
	}

	/// <summary>
	/// A console task shown as a link, with its icon when asked; clicking the link runs the task and the
	/// tooltip shows its description.
	/// </summary>
	public class Task : UserControl
	{
		private const int c_iconGap = 4;
		private readonly IUITask m_task;
		private readonly PictureBox u_icon = new PictureBox();
		private readonly LinkLabel u_link = new LinkLabel();
		private ToolTip m_toolTip;
		private TaskLinkStyle m_linkStyle;

		public Task(IUITask task, bool showIcon)
		{
			m_task = task;
			u_icon.Size = new Size(16, 16);
			u_icon.SizeMode = PictureBoxSizeMode.StretchImage;
			u_icon.Image = task.SmallIcon;
			u_icon.Visible = showIcon;
			u_link.Text = task.LocalisedName;
			u_link.AutoSize = false;
			u_link.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
			Controls.Add(u_icon);
			Controls.Add(u_link);
			LinkStyle = TaskLinkStyle.STATIC_STYLE;
			FontHasChanged();
		}

		public ToolTip ToolTip
		{
			get { return m_toolTip; }
			set
			{
				m_toolTip = value;
				if (m_toolTip != null)
				{
					m_toolTip.SetToolTip(u_link, m_task.LocalisedDescription);
				}
			}
		}

		public TaskLinkStyle LinkStyle
		{
			get { return m_linkStyle; }
			set
			{
				m_linkStyle = value;
				u_link.LinkBehavior = value == TaskLinkStyle.DYNAMIC_STYLE ? LinkBehavior.HoverUnderline : LinkBehavior.AlwaysUnderline;
			}
		}

		/// <summary>Lays the link out again in the control's font.</summary>
		public void FontHasChanged()
		{
			u_link.Font = Font;
			int left = u_icon.Visible ? u_icon.Width + c_iconGap : 0;
			u_link.Location = new Point(left, 0);
			u_link.Size = new Size(Math.Max(0, Width - left), u_link.PreferredHeight);
			Height = Math.Max(u_link.Height, u_icon.Visible ? u_icon.Height : 0);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			u_link.Width = Math.Max(0, Width - u_link.Left);
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			m_task.Activate(true);
		}
	}
}
