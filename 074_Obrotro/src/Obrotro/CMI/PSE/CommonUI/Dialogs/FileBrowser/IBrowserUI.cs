using System.Collections;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
    /// <summary>
    /// Extends IWin32Window, so an implementation can itself be passed as the owner of other
    /// dialogs.
    /// </summary>
    internal interface IBrowserUI : IWin32Window
    {
        /// <summary>
        /// Show the browser UI
        /// </summary>
        /// <param name="owner">owning form</param>
        /// <returns>DialogResult from the OpenFileDialog</returns>
        DialogResult ShowDialog(IWin32Window owner);

        /// <summary>
        /// The file selected in the UI
        /// </summary>
        string SelectedFile {
            // Has a setter, so a file can be set before ShowDialog as well as read after it.
            get; set; }

        /// <summary>
        /// Get or set the file type index selected in the UI
        /// </summary>
        int FileTypeIndex {
            get; set; }

        /// <summary>
        /// Construct a string representing the browsing path
        /// </summary>
        /// <returns></returns>
        string BuildFolder();

        /// <summary>
        /// Set the list of files to display in the browser
        /// </summary>
        /// <param name="list"></param>
        void SetContents(IEnumerable list );

        /// <summary>
        /// Set a new folder to browse
        /// </summary>
        /// <param name="folder"></param>
        void SetFolder(FBFile folder);

        /// <summary>
        /// Get the currently selected file typ filter
        /// </summary>
        /// <returns>the current file type filter</returns>
        string GetCurrentFileType();

        void AddFileType(string fileType);

        // FileSystemControl specific
        /// <summary>
        /// Gets or sets a value indicating whether we should just browse
        /// folders, or also files. This only affects FileSystemControl
        /// implementations.
        /// </summary>
        bool ShowFiles { 
            // The summary says only FileSystemControl implementations honor this flag. Every other
            // implementation must still provide both accessors.
            get; set; }
    }
}
