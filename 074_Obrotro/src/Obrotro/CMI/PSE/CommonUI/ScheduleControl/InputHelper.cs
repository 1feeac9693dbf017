namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl {
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for InputHelper.
	/// </summary>
	public class InputHelper {
		/// <summary>
		/// These read the live keyboard and mouse state at the moment of the call, not the state
		/// carried by an event.
		/// </summary>
		public static bool ShiftKey {
			get {
				return ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
			}
		}

		public static bool ControlKey {
			get {
				return ((Control.ModifierKeys & Keys.Control) == Keys.Control);
			}
		}

		public static bool LeftMouseButton {
			get {
				return ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left);
			}
		}
		
		public static bool IncludesShift(Keys keyData) {
			return IncludesKey(keyData, Keys.Shift);
		}
	
		public static bool IncludesUp(Keys keyData) {
			return IncludesKey(keyData, Keys.Up);
		}

		public static bool IncludesDown(Keys keyData) {
			return IncludesKey(keyData, Keys.Down);
		}

		public static bool IncludesLeft(Keys keyData) {
			return IncludesKey(keyData, Keys.Left);
		}

		public static bool IncludesRight(Keys keyData) {
			return IncludesKey(keyData, Keys.Right);
		}

		/// <summary>
		/// True when data carries key: modifier keys are matched by their bits and other keys by
		/// the key code, so extra modifier bits in data do not prevent a match.
		/// </summary>
		static bool IncludesKey(Keys data, Keys key) {
			bool includesKey = ((key & Keys.Modifiers) != 0) ? ((data & key) == key) : ((data & Keys.KeyCode) == key);
			return includesKey;
		}

		public static bool IncludesTab(Keys data) {
			return IncludesKey(data, Keys.Tab);
		}
	}
}
