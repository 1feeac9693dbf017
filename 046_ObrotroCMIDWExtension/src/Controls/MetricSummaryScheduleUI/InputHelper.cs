using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
	/// <summary>
	/// Reads the live keyboard and mouse state at call time, not the state from an event.
	/// </summary>
	public class InputHelper
	{
		public static bool ShiftKey
		{
			get
			{
				return ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
			}
		}

		public static bool ControlKey
		{
			get
			{
				return ((Control.ModifierKeys & Keys.Control) == Keys.Control);
			}
		}

		public static bool LeftMouseButton
		{
			get
			{
				return ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left);
			}
		}

		public static bool IncludesShift(Keys keyData)
		{
			return IncludesKey(keyData, Keys.Shift);
		}

		public static bool IncludesUp(Keys keyData)
		{
			return IncludesKey(keyData, Keys.Up);
		}

		public static bool IncludesDown(Keys keyData)
		{
			return IncludesKey(keyData, Keys.Down);
		}

		public static bool IncludesLeft(Keys keyData)
		{
			return IncludesKey(keyData, Keys.Left);
		}

		public static bool IncludesRight(Keys keyData)
		{
			return IncludesKey(keyData, Keys.Right);
		}

		private static bool IncludesKey(Keys data, Keys key)
		{
			// For a modifier, true when every bit of key is set in data; otherwise true when the
			// key code of data equals key. For example, IncludesShift detects the
			// modifier in Keys.Shift | Keys.Tab.
			bool modifierState = ((key & Keys.Modifiers) != 0) ? ((data & key) == key) : ((data & Keys.KeyCode) == key);
			return modifierState;
		}

		public static bool IncludesTab(Keys data)
		{
			return IncludesKey(data, Keys.Tab);
		}
	}
}
