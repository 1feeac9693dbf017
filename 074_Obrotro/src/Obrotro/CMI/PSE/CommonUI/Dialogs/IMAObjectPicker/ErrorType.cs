/*
 * Results passed with a user name to ITypeNamesUI.ShowError; Success is zero.
 */
namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    internal enum ErrorType
    {
        Success,
        Malformed,
        NoSuchAA,
        NoSuchUser,
    }
}
