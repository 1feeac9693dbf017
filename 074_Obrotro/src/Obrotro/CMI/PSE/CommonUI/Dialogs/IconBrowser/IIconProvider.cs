using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    /// <summary>
    /// An interface for any object that can supply a list of icons.
    /// </summary>
    public interface IIconProvider
    {
        /// <summary>
        /// Named for IconSourceIcons: a listener rereads that list when this event fires.
        /// </summary>
        event EventHandler IconSourceIconsChanged;
        string      IconSourceNameToken     { get; }
        UserControl IconSourceUI            { get; }
        IconList    IconSourceIcons         { get; }
    }
}
