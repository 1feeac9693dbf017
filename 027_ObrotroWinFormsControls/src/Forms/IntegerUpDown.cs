using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Up-down box for whole numbers: no decimal places, steps of one, and only digits (and a
	/// minus sign where Minimum is below zero) can be typed. A fractional value given to it is
	/// rounded to the nearest whole number.
	/// </summary>
	public class IntegerUpDown : NumericUpDown
	{
		private string m_ctxAccessibilityName = string.Empty;
		private bool m_rounding;

		public IntegerUpDown()
		{
			DecimalPlaces = 0;
			Increment = 1;
		}

		/// <summary>
		/// Name a screen reader gives the box; empty leaves the accessible name as it is.
		/// </summary>
		[Localizable(true), DefaultValue("")]
		public string CtxAccessibilityName
		{
			get { return m_ctxAccessibilityName; }
			set
			{
				m_ctxAccessibilityName = value ?? string.Empty;
				if (m_ctxAccessibilityName.Length > 0)
				{
					AccessibleName = m_ctxAccessibilityName;
					foreach (Control child in Controls)
					{
						child.AccessibleName = m_ctxAccessibilityName;
					}
				}
			}
		}

		protected override void OnValueChanged(EventArgs e)
		{
			decimal rounded = Math.Round(Value, 0, MidpointRounding.AwayFromZero);
			if (rounded != Value && !m_rounding)
			{
				// Setting Value raises ValueChanged again, with the whole number.
				m_rounding = true;
				try
				{
					Value = Math.Max(Minimum, Math.Min(Maximum, rounded));
				}
				finally
				{
					m_rounding = false;
				}
				return;
			}
			base.OnValueChanged(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!IsAllowedChar(e.KeyChar, Minimum < 0))
			{
				e.Handled = true;
				return;
			}
			base.OnKeyPress(e);
		}

		/// <summary>Digits and control keys; a minus sign only when negative values are allowed.</summary>
		internal static bool IsAllowedChar(char c, bool allowNegative)
		{
			return char.IsDigit(c) || char.IsControl(c) || (allowNegative && c == '-');
		}
	}
}
