/*
 * Declares status values for asynchronous work and launch outcomes, plus an interface through
 * which code shows dialogs, progress dialogs and error messages.
 */
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Forms.Common
{
    enum AsyncStatus { ok, error };

    public enum LaunchCompletionStatus { Complete, Canceled, Failed};
    
    public interface IPopupHandler
    {
        DialogResult ShowDialog(CommonDialog dialog);
        LaunchProgressResult StartProgress(ProgressDialog dialog);
        void ShowError(string message, string title);
    }
}
