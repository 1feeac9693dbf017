/*
 * Tells where a selection change came from and gives the signature for selection-change handlers.
 */
namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
	public enum SelectionSource
	{
		Mouse,
		Keyboard,
		Other
	}

	public delegate void SelectedChangedEventHandler(object sender, SelectedChangedEventArgs e);
}
