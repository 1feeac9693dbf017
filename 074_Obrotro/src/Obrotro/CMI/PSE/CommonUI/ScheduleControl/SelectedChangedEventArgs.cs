/*
 * Event data telling handlers what caused a selection change, as the read-only SelectionSource
 * given at construction.
 */
namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl {
    using System;

    /// <summary>
    /// Summary description for SelectedChangedEventArgs.
    /// </summary>
    public class SelectedChangedEventArgs : EventArgs {
		SelectionSource selectionSource;
		public SelectedChangedEventArgs(SelectionSource source) {
			selectionSource = source;
		}

		public SelectionSource SelectionSource {
			get {return selectionSource;}
		}
	}
}
