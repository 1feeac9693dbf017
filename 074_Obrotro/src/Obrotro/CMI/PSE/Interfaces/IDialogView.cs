using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for a view that can be displayed as a dialog.
    /// </summary>
    public interface IDialogView
    {
        /// <summary>
        /// parent is the owner window, and the returned DialogResult reports how the dialog closed.
        /// </summary>
        DialogResult Display(IWin32Window parent);
    }
}
