using System.Windows.Forms;

namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl
{
    /// <summary>
    /// Reason that the selection has changed.
    /// <p>
    /// Use this value to filter out some of the SelectedChanged events from
    /// unwanted sources.
    /// </p>
    /// </summary>
    public enum SelectionSource
    {
        /// <summary>
        /// Other covers every source that is neither mouse nor keyboard, so a handler that wants
        /// only user input should test the first two.
        /// </summary>
        Mouse,
        Keyboard,
        Other,
    }

    /// <summary>
    /// A delegate method for handling that selection has changed.
    /// </summary>
    public delegate void SelectedChangedEventHandler( object sender, SelectedChangedEventArgs e );
}
