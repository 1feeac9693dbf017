using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Rich text box of the console's result pane: it takes the focus and keeps the arrow,
	/// Home and End keys, which the snap-in's pane would otherwise use to move the focus.
	/// </summary>
	public class ResultPaneRTFBox : RichTextBox
	{
		public ResultPaneRTFBox()
		{
			SetStyle(ControlStyles.Selectable, true);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return ResultPaneKeys.IsNavigationKey(keyData) || base.IsInputKey(keyData);
		}
	}

	/// <summary>
	/// Combo box of the console's result pane: it keeps the arrow, Home and End keys for its
	/// own list.
	/// </summary>
	public class ResultPaneComboBox : ComboBox
	{
		protected override bool IsInputKey(Keys keyData)
		{
			return ResultPaneKeys.IsNavigationKey(keyData) || base.IsInputKey(keyData);
		}
	}

	internal static class ResultPaneKeys
	{
		internal static bool IsNavigationKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
					return true;
				default:
					return false;
			}
		}
	}
}
