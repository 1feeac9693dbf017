/*
 * Static helpers for WinForms controls: one shows a checkbox as indeterminate while its value is
 * the default, and one greys a control's text to show it is disabled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.Util
{
	public class UIControlsHelper
	{
		private static readonly Color ENABLED_TEXT = SystemColors.ControlText;
		private static readonly Color DISABLED_TEXT = SystemColors.GrayText;

		/// <summary>
		/// Private contructor because all methods are static
		/// </summary>
		private UIControlsHelper()
		{}

		public static void UpdateCheckboxState(CheckBox checkbox, bool isDefault)
		{
			// Captured first, so leaving the default state restores the checked value;
			// Indeterminate counts as checked, so it comes back as Checked.
			bool currentChecked = checkbox.Checked;
			if (isDefault)
			{
				checkbox.ThreeState = true;
				checkbox.CheckState = CheckState.Indeterminate;
				checkbox.Checked = true;
			}
			else
			{
				checkbox.ThreeState = false;
				checkbox.CheckState = currentChecked ? CheckState.Checked : CheckState.Unchecked ;
			}    
		}

		public static void UpdateEnabledState(Control control, bool enabled)
		{
			// Only the text color changes; the control's Enabled property is left as it is.
			Color parentColor = enabled ? ENABLED_TEXT : DISABLED_TEXT;
			control.ForeColor = parentColor;
		}
	}
}
