/*
 * Event data carrying the SelectionSource that caused a selection change, fixed at construction
 * and read-only afterwards.
 */
using System;

namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
	public class SelectedChangedEventArgs : EventArgs
	{
		SelectionSource selectionSource;

		public SelectedChangedEventArgs(SelectionSource source)
		{
			selectionSource = source;
		}

		public SelectionSource SelectionSource
		{
			get
			{
				return selectionSource;
			}
		}
	}
}
