namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Kind of an ErrorListViewItem. The value is the item's image index in the ErrorListView
	/// icon list (information, warning, error); None and SevereError lie outside it and show no
	/// icon.
	/// </summary>
	public enum ErrorMessageType
	{
		None = -1,
		Information = 0,
		Warning = 1,
		Error = 2,
		SevereError = 3
	}
}
