using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
    /// <summary>
    /// Defines the methods used by categories that provide icons to the
    /// icon file browser dialog.
    /// </summary>
    public interface IFileSystem
    {
        string Root { get; }
        System.Collections.Specialized.StringCollection GetFiles(string folder);
        /// <summary>
        /// Returns an IconList for one file, so a single file can supply several icons.
        /// </summary>
        Obrotro.CMI.PSE.Utils.IconList GetIcons(string file);
    }
}
