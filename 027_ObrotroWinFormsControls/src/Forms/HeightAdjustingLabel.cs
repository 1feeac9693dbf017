using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Text that a screen reader can reach: a read-only, borderless text box that takes the
	/// focus and whose height follows its text wrapped at its width. Forms put it in place of a
	/// plain label while a screen reader is on.
	/// </summary>
	public class HeightAdjustingLabel : UserControl
	{
		private TextBox m_textBox;
		private bool m_adjusting;

		public HeightAdjustingLabel()
		{
			m_textBox = new TextBox();
			m_textBox.ReadOnly = true;
			m_textBox.Multiline = true;
			m_textBox.WordWrap = true;
			m_textBox.BorderStyle = BorderStyle.None;
			m_textBox.TabStop = true;
			m_textBox.Dock = DockStyle.Fill;
			m_textBox.BackColor = BackColor;
			Controls.Add(m_textBox);
		}

		/// <summary>The text shown; the control's height follows it.</summary>
		[Localizable(true)]
		public string DisplayText
		{
			get { return m_textBox.Text; }
			set
			{
				m_textBox.Text = value;
				AccessibleName = value;
				AdjustHeight();
			}
		}

		/// <summary>
		/// Height the text needs, wrapped at the given width, in the given font.
		/// </summary>
		public static int MeasureHeight(string text, Font font, int width)
		{
			if (string.IsNullOrEmpty(text))
			{
				return font.Height;
			}
			Size size = TextRenderer.MeasureText(text, font, new Size(Math.Max(width, 1), int.MaxValue),
				TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
			return Math.Max(size.Height, font.Height);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			m_textBox.BackColor = BackColor;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			m_textBox.Font = Font;
			AdjustHeight();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			AdjustHeight();
		}

		private void AdjustHeight()
		{
			if (m_adjusting || Width <= 0)
			{
				return;
			}
			m_adjusting = true;
			try
			{
				int border = Height - ClientSize.Height;
				Height = MeasureHeight(m_textBox.Text, Font, ClientSize.Width - Padding.Horizontal) + Padding.Vertical + border;
			}
			finally
			{
				m_adjusting = false;
			}
		}
	}
}
