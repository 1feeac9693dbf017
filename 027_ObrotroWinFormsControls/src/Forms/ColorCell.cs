/*
 * Paints one colour as a swatch inset two pixels from the control's edge, with a border and, when
 * focused, a focus rectangle over the whole area. Setting Color repaints, rebuilds the accessible
 * name and raises ColorChanged; Accessible and AccessibleContext rebuild the name too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms.ColorLabel
{
	/// <summary>
	/// A swatch that shows one colour in a framed cell. When Accessible, a screen reader hears
	/// AccessibleContext followed by the colour's name.
	/// </summary>
	public class ColorCell : Control
	{
		private Color m_color = Color.Black;
		private bool m_accessible;
		private string m_accessibleContext = string.Empty;

		public event EventHandler ColorChanged;

		public ColorCell()
		{
			// ResizeRedraw repaints the whole cell on every resize, and double-buffered user
			// painting keeps it from flickering.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}

		public Color Color
		{
			get { return m_color; }
			set
			{
				m_color = value;
				UpdateAccessibleName();
				Invalidate();
				// Raised on every set, even when the new colour equals the old one.
				if (ColorChanged != null)
				{
					ColorChanged(this, EventArgs.Empty);
				}
			}
		}

		[DefaultValue(false)]
		public bool Accessible
		{
			get { return m_accessible; }
			set { m_accessible = value; UpdateAccessibleName(); }
		}

		[Localizable(true), DefaultValue("")]
		public string AccessibleContext
		{
			get { return m_accessibleContext; }
			set { m_accessibleContext = value ?? string.Empty; UpdateAccessibleName(); }
		}

		private void UpdateAccessibleName()
		{
			// While Accessible is false the current AccessibleName is left as it is, so turning
			// Accessible off does not clear a name set earlier.
			if (m_accessible)
			{
				// Example: Color.Red gives "Red", and Color.FromArgb(255, 128, 0) gives "RGB(255,
				// 128, 0)". With the context "Fill", the name becomes "Fill Red".
				string colorName = m_color.IsNamedColor ? m_color.Name : string.Format("RGB({0}, {1}, {2})", m_color.R, m_color.G, m_color.B);
				AccessibleName = (m_accessibleContext.Length > 0 ? m_accessibleContext + " " : string.Empty) + colorName;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle cell = ClientRectangle;
			cell.Inflate(-2, -2);
			using (SolidBrush brush = new SolidBrush(Enabled ? ObrotroColors.ConvertToStandardColor(m_color) : SystemColors.Control))
			{
				e.Graphics.FillRectangle(brush, cell);
			}
			ControlPaint.DrawBorder(e.Graphics, cell, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			if (Focused && ShowFocusCues)
			{
				ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
			}
		}
	}
}
