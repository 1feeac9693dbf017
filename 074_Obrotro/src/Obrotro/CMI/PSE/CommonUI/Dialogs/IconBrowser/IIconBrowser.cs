/*
 * Icon browser dialog, shown through IDialogView.Display, that takes icons from the providers
 * added to it and exposes the chosen icon.
 */
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    /// <summary>
    /// The UI interface for IIconBrowser
    /// </summary>
    public interface IIconBrowser : IDialogView
    {
        void AddIconProvider(IIconProvider provider,bool isDefault);
        CtxIcon SelectedIcon { get; }
    }
}
