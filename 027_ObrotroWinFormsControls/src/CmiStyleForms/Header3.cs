using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.CmiStyleForms
{
	/// <summary>Look of a console heading.</summary>
	public enum HeaderStyle
	{
		/// <summary>Bold, in the window text colour.</summary>
		Normal,
		/// <summary>Bold and a size larger.</summary>
		Emphasized,
		/// <summary>Bold, in the product orange.</summary>
		Orange
	}

	/// <summary>
	/// Heading bar of the console's panes: a title drawn from LeftPadding, an optional link at
	/// the right end and an optional collapse/expand button before it. Clicking the button
	/// flips Expanded and raises ExpandedChanged.
	/// </summary>
	public class Header3 : Control
	{
		private static readonly Color s_orange = Color.FromArgb(255, 153, 0);

		private HeaderStyle m_style = HeaderStyle.Normal;
		private string m_titleText = string.Empty;
		private string m_uTitleText;
		private int m_leftPadding = 4;
		private bool m_expanded = true;
		private ToolTip m_toolTip;
		private string m_linkToolTipText;
		private Forms.TLinkLabel m_link;
		private Button m_expandButton;

		public event LinkLabelLinkClickedEventHandler LinkClicked;
		public event EventHandler ExpandedChanged;

		public Header3()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Selectable, false);
			// Adding the parts lays the heading out, which needs both parts: lay out once, at the end.
			SuspendLayout();

			m_expandButton = new Button();
			m_expandButton.FlatStyle = FlatStyle.Flat;
			m_expandButton.Size = new Size(16, 16);
			m_expandButton.Visible = false;
			m_expandButton.Click += new EventHandler(m_expandButton_Click);
			Controls.Add(m_expandButton);

			m_link = new Forms.TLinkLabel();
			m_link.AutoSize = true;
			m_link.Visible = false;
			m_link.LinkClicked += new LinkLabelLinkClickedEventHandler(m_link_LinkClicked);
			Controls.Add(m_link);

			ApplyStyle();
			UpdateExpandButton();
			ResumeLayout(false);
		}

		[DefaultValue(HeaderStyle.Normal)]
		public HeaderStyle Style
		{
			get { return m_style; }
			set { m_style = value; ApplyStyle(); }
		}

		[Localizable(true)]
		public string TitleText
		{
			get { return m_titleText; }
			set { m_titleText = value ?? string.Empty; AccessibleName = DisplayedTitle; Invalidate(); }
		}

		/// <summary>A title that, when set, is shown in place of TitleText.</summary>
		[Localizable(true), DefaultValue(null)]
		public string UTitleText
		{
			get { return m_uTitleText; }
			set { m_uTitleText = value; AccessibleName = DisplayedTitle; Invalidate(); }
		}

		/// <summary>The title drawn: UTitleText where set, else TitleText.</summary>
		[Browsable(false)]
		public string DisplayedTitle
		{
			get { return string.IsNullOrEmpty(m_uTitleText) ? m_titleText : m_uTitleText; }
		}

		[DefaultValue(4)]
		public int LeftPadding
		{
			get { return m_leftPadding; }
			set { m_leftPadding = value; Invalidate(); }
		}

		[Localizable(true)]
		public string LinkText
		{
			get { return m_link.Text; }
			set { m_link.Text = value; m_link.Visible = !string.IsNullOrEmpty(value); LayoutParts(); }
		}

		[Localizable(true), DefaultValue(null)]
		public string LinkToolTipText
		{
			get { return m_linkToolTipText; }
			set { m_linkToolTipText = value; m_link.UnTruncatedToolTipText = value; m_link.TruncatedToolTipText = value; }
		}

		[DefaultValue(false)]
		public bool LinkVisible
		{
			get { return m_link.Visible; }
			set { m_link.Visible = value; LayoutParts(); }
		}

		/// <summary>The tooltip component that shows LinkToolTipText over the link.</summary>
		[DefaultValue(null)]
		public ToolTip ToolTip
		{
			get { return m_toolTip; }
			set { m_toolTip = value; m_link.ToolTip = value; }
		}

		/// <summary>Whether the heading takes focus when tabbed to (screen readers need it to).</summary>
		[DefaultValue(false)]
		public bool Selectable
		{
			get { return GetStyle(ControlStyles.Selectable); }
			set { SetStyle(ControlStyles.Selectable, value); }
		}

		[DefaultValue(false)]
		public bool CollapseExpandButtonVisible
		{
			get { return m_expandButton.Visible; }
			set { m_expandButton.Visible = value; LayoutParts(); }
		}

		[DefaultValue(true)]
		public bool Expanded
		{
			get { return m_expanded; }
			set
			{
				if (m_expanded != value)
				{
					m_expanded = value;
					UpdateExpandButton();
					OnExpandedChanged(EventArgs.Empty);
				}
			}
		}

		protected virtual void OnExpandedChanged(EventArgs e)
		{
			if (ExpandedChanged != null)
			{
				ExpandedChanged(this, e);
			}
		}

		protected virtual void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			if (LinkClicked != null)
			{
				LinkClicked(this, e);
			}
		}

		/// <summary>Font of a style, made from the given base font.</summary>
		internal static Font StyleFont(HeaderStyle style, Font baseFont)
		{
			float size = style == HeaderStyle.Emphasized ? baseFont.SizeInPoints * 1.2f : baseFont.SizeInPoints;
			return new Font(baseFont.FontFamily, size, baseFont.Style | FontStyle.Bold, GraphicsUnit.Point);
		}

		protected virtual void ApplyStyle()
		{
			Font = StyleFont(m_style, Obrotro.WinFormsControls.SystemFonts.IconFont);
			ForeColor = m_style == HeaderStyle.Orange ? ObrotroColors.ConvertToStandardColor(s_orange) : SystemColors.WindowText;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int right = ClientSize.Width;
			if (m_link.Visible)
			{
				right = m_link.Left;
			}
			if (m_expandButton.Visible)
			{
				right = Math.Min(right, m_expandButton.Left);
			}
			Rectangle bounds = new Rectangle(m_leftPadding, 0, Math.Max(0, right - m_leftPadding), ClientSize.Height);
			TextRenderer.DrawText(e.Graphics, DisplayedTitle, Font, bounds, ForeColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			LayoutParts();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (m_titleText.Length == 0)
			{
				TitleText = Text;
			}
		}

		private void LayoutParts()
		{
			int right = ClientSize.Width;
			if (m_link.Visible)
			{
				m_link.Location = new Point(Math.Max(0, right - m_link.Width), (ClientSize.Height - m_link.Height) / 2);
				right = m_link.Left - 4;
			}
			if (m_expandButton.Visible)
			{
				m_expandButton.Location = new Point(Math.Max(0, right - m_expandButton.Width), (ClientSize.Height - m_expandButton.Height) / 2);
			}
			Invalidate();
		}

		private void UpdateExpandButton()
		{
			m_expandButton.Text = m_expanded ? "-" : "+";
		}

		private void m_expandButton_Click(object sender, EventArgs e)
		{
			Expanded = !Expanded;
		}

		private void m_link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnLinkClicked(e);
		}
	}

	/// <summary>A lower heading: the Header3 bar in the plain icon font, not bold.</summary>
	public class Header4 : Header3
	{
		protected override void ApplyStyle()
		{
			base.ApplyStyle();
			if (Style == HeaderStyle.Normal)
			{
				Font = Obrotro.WinFormsControls.SystemFonts.IconFont;
			}
		}
	}
}
