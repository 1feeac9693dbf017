/*
 * Dialog exposing user names as a string array and reporting an ErrorType per name.
 */
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    internal interface ITypeNamesUI
    {
        DialogResult ShowDialog(IWin32Window owner);
        string[] Users { get; set; }
        bool ShowError(string user, ErrorType error);
    }
}
