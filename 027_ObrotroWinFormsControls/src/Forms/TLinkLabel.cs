using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Link label that knows when its text does not fit. Single-line text is cut with an ellipsis
	/// and the full text is offered as a tooltip; the tooltip texts for the truncated and the
	/// whole case can be set apart.
	/// </summary>
	public class TLinkLabel : LinkLabel
	{
		/// <summary>
		/// How Tab moves: InLink steps through the links inside the label first; Combined treats
		/// the label as one stop and leaves it on Tab.
		/// </summary>
		public enum KeyHandling
		{
			InLink,
			Combined
		}

		private ToolTip m_toolTip;
		private ToolTip m_ownToolTip;
		private string m_truncatedToolTipText;
		private string m_unTruncatedToolTipText;
		private bool m_showTruncatedTextToolTip;
		private bool m_multiLine;
		private KeyHandling m_keyHandlingMode = KeyHandling.InLink;

		/// <summary>Raised when Tab is pressed while the label has the focus.</summary>
		public event EventHandler TabKeyDown;

		public TLinkLabel()
		{
			AutoEllipsis = true;
		}

		/// <summary>The label's text.</summary>
		[Localizable(true)]
		public string UText
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>The text shown, for callers that treat the label as a display.</summary>
		[Browsable(false)]
		public string DisplayText
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>
		/// Multi-line text wraps at the label's width; single-line text is cut with an ellipsis.
		/// </summary>
		[DefaultValue(false)]
		public bool MultiLine
		{
			get { return m_multiLine; }
			set
			{
				m_multiLine = value;
				AutoEllipsis = !value;
				Invalidate();
				UpdateToolTip();
			}
		}

		/// <summary>
		/// The tooltip component that shows the truncated and untruncated texts; null shows none,
		/// unless ShowTruncatedTextToolTip has the label use its own.
		/// </summary>
		[DefaultValue(null)]
		public ToolTip ToolTip
		{
			get { return m_toolTip; }
			set
			{
				if (m_toolTip != null)
				{
					m_toolTip.SetToolTip(this, null);
				}
				m_toolTip = value;
				UpdateToolTip();
			}
		}

		/// <summary>Tooltip text while the text is cut; empty shows the full text instead.</summary>
		[Localizable(true), DefaultValue(null)]
		public string TruncatedToolTipText
		{
			get { return m_truncatedToolTipText; }
			set { m_truncatedToolTipText = value; UpdateToolTip(); }
		}

		/// <summary>Tooltip text while the whole text fits; empty shows none.</summary>
		[Localizable(true), DefaultValue(null)]
		public string UnTruncatedToolTipText
		{
			get { return m_unTruncatedToolTipText; }
			set { m_unTruncatedToolTipText = value; UpdateToolTip(); }
		}

		/// <summary>
		/// With no ToolTip set, whether the label uses a tooltip of its own to show the texts.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowTruncatedTextToolTip
		{
			get { return m_showTruncatedTextToolTip; }
			set { m_showTruncatedTextToolTip = value; UpdateToolTip(); }
		}

		[DefaultValue(KeyHandling.InLink)]
		public KeyHandling KeyHandlingMode
		{
			get { return m_keyHandlingMode; }
			set { m_keyHandlingMode = value; }
		}

		/// <summary>
		/// True when the text needs more room than the label has: wider than it on one line, or,
		/// multi-line, taller than it once wrapped at its width.
		/// </summary>
		[Browsable(false)]
		public bool IsTruncated
		{
			get { return TextTruncation.IsTruncated(Text, Font, ClientSize, m_multiLine, AutoSize); }
		}

		/// <summary>The tooltip that applies now, or null for none.</summary>
		[Browsable(false)]
		public string CurrentToolTipText
		{
			get
			{
				return TextTruncation.ToolTipFor(IsTruncated, Text, m_truncatedToolTipText, m_unTruncatedToolTipText);
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if ((keyData & Keys.KeyCode) == Keys.Tab && (keyData & (Keys.Control | Keys.Alt)) == Keys.None)
			{
				OnTabKeyDown(EventArgs.Empty);
				if (m_keyHandlingMode == KeyHandling.Combined)
				{
					// The whole label is one stop: Tab leaves it instead of visiting its links.
					Control parent = Parent;
					if (parent != null)
					{
						return parent.SelectNextControl(this, (keyData & Keys.Shift) == Keys.None, true, true, true);
					}
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		protected virtual void OnTabKeyDown(EventArgs e)
		{
			if (TabKeyDown != null)
			{
				TabKeyDown(this, e);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			UpdateToolTip();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateToolTip();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			UpdateToolTip();
		}

		private void UpdateToolTip()
		{
			ToolTip toolTip = m_toolTip;
			if (toolTip == null && m_showTruncatedTextToolTip)
			{
				if (m_ownToolTip == null)
				{
					m_ownToolTip = new ToolTip();
				}
				toolTip = m_ownToolTip;
			}
			if (m_ownToolTip != null && toolTip != m_ownToolTip)
			{
				m_ownToolTip.SetToolTip(this, null);
			}
			if (toolTip != null)
			{
				toolTip.SetToolTip(this, CurrentToolTipText);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_ownToolTip != null)
			{
				m_ownToolTip.Dispose();
				m_ownToolTip = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// The measuring and tooltip choice shared by TLabel and TLinkLabel.
	/// </summary>
	internal static class TextTruncation
	{
		internal static bool IsTruncated(string text, Font font, Size room, bool multiLine, bool autoSize)
		{
			if (string.IsNullOrEmpty(text) || autoSize || room.Width <= 0)
			{
				return false;
			}
			if (multiLine)
			{
				Size needed = TextRenderer.MeasureText(text, font, new Size(room.Width, int.MaxValue),
					TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
				return needed.Height > room.Height;
			}
			Size line = TextRenderer.MeasureText(text, font, new Size(int.MaxValue, int.MaxValue),
				TextFormatFlags.SingleLine);
			return line.Width > room.Width;
		}

		/// <summary>
		/// Cut text shows TruncatedToolTipText, or the full text when that is empty; whole text
		/// shows UnTruncatedToolTipText, which may be none.
		/// </summary>
		internal static string ToolTipFor(bool truncated, string text, string truncatedText, string unTruncatedText)
		{
			if (truncated)
			{
				return string.IsNullOrEmpty(truncatedText) ? text : truncatedText;
			}
			return string.IsNullOrEmpty(unTruncatedText) ? null : unTruncatedText;
		}
	}
}
