using System.Windows.Forms;

using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.CommonUI.Dialogs;  // for ProgressDialog

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for a class that handles opening and showing dialogs.
    /// </summary>
    public interface IPopupHandler
    {
        /// <summary>
        /// Show a common dialog.
        /// </summary>
        /// <param name="dialog">CommonDialog object</param>
        /// <returns>Dialog result.</returns>
        DialogResult ShowDialog( CommonDialog dialog );

        /// <summary>
        /// Start a progress dialog.
        /// </summary>
        /// <param name="dialog">ProgressDialog object</param>
        /// <returns>Result of process.</returns>
        LaunchProgressResult StartProgress( ProgressDialog dialog );

        /// <summary>
        /// Show a MessageBox error.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="title">Caption or title of message.</param>
        void ShowError( string message, string title );
    }
}
