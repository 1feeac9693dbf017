namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
    /// <summary>
    /// Icons being used inside the file browser.
    /// </summary>
    internal enum Icons
    {
        Up = 0,
        /// <summary>
        /// Only Up is pinned, to 0. Inserting a member shifts the value of every later one.
        /// </summary>
        Folder,
        Default,
        EXE,
        DLL,
        MSI,
        ADF,
        Server,
        Root
    }
}
