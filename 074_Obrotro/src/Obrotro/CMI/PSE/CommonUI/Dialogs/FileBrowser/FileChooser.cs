namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Obrotro.CMI.PSE.Core;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

    /// <summary>
    /// A class which implements selection of files or folders from a virtual file system
    /// </summary>
    public class FileChooser
    {
        private IBrowserUI m_ui;
        private IFileSystem m_fileSystem;
        private bool m_selectFolders;
        private bool m_showFiles = true;
        private List<FBFile> m_currentFolder = new List<FBFile>();
        private string m_restrictPath = "";

        /// <summary>
        /// Create a file browser.
        /// </summary>
        /// <param name="fileSystem">virtual file system providing files through which to browse.</param>
        public FileChooser(IFileSystem fileSystem) : this(fileSystem, null) { }
        internal FileChooser(IFileSystem fileSystem, IBrowserUI ui)
        {
            m_fileSystem = fileSystem;
            // The UI must exist before SetCurrentFolder below, which pushes the listing into it.
            m_ui = ui == null ? new FileBrowserUI(this) : ui;

            // The chooser opens at the file system root.
            SetCurrentFolder(m_fileSystem.Root);
        }

        /// <summary>
        /// Get or set a flag defining whether we can select folders.
        /// </summary>
        public bool AllowFolderSelection
        {
            get { return m_selectFolders; }
            // Only stored; unlike ShowFiles, it is not pushed to the UI here.
            set { m_selectFolders = value; }
        }

        /// <summary>
        /// Get or set a flag defining whether we can select files.
        /// </summary>
        public bool ShowFiles
        {
            get { return m_showFiles; }
            set
            {
                m_showFiles = value;
                // Kept in step with the UI; DoFilter reads the local copy.
                m_ui.ShowFiles = value;
            }
        }

        /// <summary>
        /// Restrict the area of the disk accessible through the file browser
        /// </summary>
        /// <param name="serverName">The server on which to find the specified folder</param>
        /// <param name="path">The path of the folder we want to restrict access to.</param>
        public void RestrictPath(string serverName, string path)
        {
            // Example: server "S1" and path "Apps" give Root + "S1\Apps".
            string restriction = m_fileSystem.Root + serverName + "\\" + path;

            try
            {
                StringCollection result = m_fileSystem.GetFiles(restriction);
                // The restriction is accepted only if the listing is not empty and its first entry
                // starts with the restriction, ignoring case; an empty folder fails.
                if ((result.Count == 0)
                    || !result[0].StartsWith(restriction, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // Thrown inside the try so a mismatch shows the same error dialog as a failed
                    // read.
                    throw new ArgumentException("Invalid path restriction");
                }
            }
            catch (Exception e)
            {
                string errorText = ServiceManager.Services.ResString.Get(PSESubsystem.PSE,
                                                                         "$ErrorReadingFilesText",
                                                                         serverName, path);
                // Turns the two literal characters backslash and n from the resource into a blank
                // line.
                errorText = errorText.Replace("\\n", Environment.NewLine + Environment.NewLine);
                ServiceManager.Services.Exception.DisplayExceptionError((Control)m_ui,
                                                                        e,
                                                                        errorText,
                                                                        ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$ErrorReadingFilesTitle"));
                // The earlier restriction stays in force because m_restrictPath is set only after
                // success.
                throw new ArgumentException("Invalid path restriction");
            }
            m_restrictPath = restriction;
            // SetCurrentFolder keeps every later folder change inside this restriction.
            SetCurrentFolder(m_restrictPath);
        }

        /// <summary>
        /// Get the full path of the currently selected file
        /// </summary>
        public string SelectedFile
        {
            get
            {
                try
                {
                    // If combining throws ArgumentException, the fallback below joins folder and
                    // name with no root.
                    return ServiceManager.Services.File.CombinePaths(m_fileSystem.Root, m_ui.BuildFolder(), m_ui.SelectedFile, true);

                }
                catch (ArgumentException)
                {

                    return m_ui.BuildFolder() + m_ui.SelectedFile;
                }
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    // Null or empty selects the root folder.
                    value = m_fileSystem.Root;
                }

                FBFile f = new FBFile(value);
                // A trailing backslash marks a folder; anything else is treated as a file.
                if (f.IsFolder)
                {
                    SetCurrentFolder(value);
                }
                else
                {
                    // Lists the file's parent folder, then selects the file by name in it.
                    UpFromFolder(value);
                    m_ui.SelectedFile = f.LastElement.Text;
                }
            }
        }

        /// <summary>
        /// The file type shown, written like "Programs (*.exe)". Setting it adds the type to the
        /// choices and selects it.
        /// </summary>
        public string ExtensionFilter
        {
            get { return m_ui.GetCurrentFileType(); }
            set { m_ui.AddFileType(value); }
        }

        /// <summary>
        /// Get or set the index of the file filter currently selected by the user
        /// </summary>
        public int FileTypeIndex
        {
            get { return m_ui.FileTypeIndex; }
            set { m_ui.FileTypeIndex = value; }
        }

        /// <summary>
        /// Displays a stand alone Browse window.
        /// </summary>
        /// <param name="owner"></param>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            return m_ui.ShowDialog(owner);
        }

        /// <summary>
        /// Get the name of the server from the full path
        /// </summary>
        /// <param name="fullPath">Full path of the file we want to determine the server for</param>
        /// <returns>The name of the server.</returns>
        public string GetServer(string fullPath)
        {
            // Example: Root + "S1\Apps\x.exe" gives "S1"; Root + "S1" with no later backslash
            // gives an empty string.
            if (string.IsNullOrEmpty(fullPath)) return string.Empty;
            // This prefix test is case-sensitive.
            if (!fullPath.StartsWith(m_fileSystem.Root)) return string.Empty;

            fullPath = fullPath.Substring(m_fileSystem.Root.Length);
            while (fullPath.StartsWith("\\")) fullPath = fullPath.Remove(0, 1);

            int secondSlash = fullPath.IndexOf("\\");

            if (secondSlash >= 0) return fullPath.Substring(0, secondSlash);

            return string.Empty;
        }

        /// <summary>
        /// 
        /// Gets the path of the specified fully qualified path
        /// </summary>
        /// <param name="fullPath">fully qualified path of the file</param>
        /// <returns>The path of the file</returns>
        public string GetPath(string fullPath)
        {
            // Example: Root + "S1\Apps\x.exe" gives "Apps\x.exe" when some root entry ends with
            // "S1\"; otherwise the whole remainder is kept.
            if (fullPath == null)
                return "";

            // Remove any Root that might be there
            if (fullPath.StartsWith(m_fileSystem.Root))
            {
                fullPath = fullPath.Substring(m_fileSystem.Root.Length);
            }

            //Filter out leading '\\'
            fullPath = fullPath.TrimStart('\\');

            // Find the partial path within the server
            int firstBackSlash = fullPath.IndexOf('\\');

            string partialPath = null;
            if (firstBackSlash != -1)
                partialPath = fullPath.Substring(0, firstBackSlash + 1);

            // See if its a server and not a path (if we found a \\)
            if (partialPath != null)
            {
                // Get list of all servers
                foreach (string server in m_fileSystem.GetFiles(m_fileSystem.Root))
                {
                    if (server.EndsWith(partialPath))
                    {
                        // Its a server so chop the server part
                        fullPath = fullPath.Substring(firstBackSlash + 1);
                        break;
                    }
                }
            }
            return fullPath.TrimStart('\\');
        }

        /// <summary>
        /// Change the current folder we are viewing
        /// </summary>
        /// <param name="newFolder">The new current folder</param>
        internal void SetCurrentFolder(string newFolder)
        {
            // Any folder outside the restriction is replaced by the restricted folder itself.
            if (!string.IsNullOrEmpty(m_restrictPath))
                if (!newFolder.StartsWith(m_restrictPath, System.StringComparison.InvariantCultureIgnoreCase))
                    newFolder = m_restrictPath;

            try
            {
                StringCollection files = m_fileSystem.GetFiles(newFolder);
                // A null listing means the folder cannot be opened; climb one level at a time,
                // never above the root.
                while (files == null)
                {
                    if (newFolder == m_fileSystem.Root)
                    {
                        throw new InvalidOperationException("Unable to read " + newFolder);
                    }
                    // Can't open this file in the file system - try one layer less
                    newFolder = RemoveLastElement(newFolder);
                    if (newFolder.Length < m_fileSystem.Root.Length)
                    {
                        newFolder = m_fileSystem.Root;
                    }
                    files = m_fileSystem.GetFiles(newFolder);
                }
                // The old listing is replaced only after the new one has been read.
                m_currentFolder.Clear();
                foreach (string f in files)
                {
                    m_currentFolder.Add(new FBFile(f));
                }
                // Filtered by the file type the UI currently shows.
                DoFilter(m_ui.GetCurrentFileType());

                // The folder is passed to the UI after its contents.
                m_ui.SetFolder(new FBFile(newFolder));
            }
            catch (Exception e)
            {
                // Splits the folder after the root into server and path for the error text.
                string errorText = newFolder.Substring(m_fileSystem.Root.Length);
                int idx = errorText.IndexOf('\\');

                string server = idx < 0 ? errorText : errorText.Substring(0, idx);
                string path = idx < 0 ? string.Empty : errorText.Substring(idx + 1);

                errorText = ServiceManager.Services.ResString.Get(PSESubsystem.PSE,
                                                                  "$ErrorReadingFilesText",
                                                                  server, path);
                errorText = errorText.Replace("\\n", Environment.NewLine + Environment.NewLine);
                ServiceManager.Services.Exception.DisplayExceptionError((Control)m_ui,
                                                  e,
                                                  errorText,
                                                  ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$ErrorReadingFilesTitle"));
            }
        }

        /// <summary>
        /// Filter the contents of the folder according to the new file type requested
        /// </summary>
        /// <param name="newType">File extension to filter</param>
        internal void DoFilter(string newType)
        {
            if (m_ui == null)
                return;

            char[] filter = new char[] { '.', ')' };
            // Example: "Programs (*.exe)" splits into "Programs (*", "exe" and "", giving "exe";
            // "(*.*)" gives "*".
            string[] parts = newType.Split(filter);
            // The type must contain a '.' or ')', or the index here is -1 and throws.
            string wantedExtension = parts[parts.Length - 2];

            ArrayList filtered = new ArrayList();
            // With "*" and files shown, everything is kept without testing names.
            if (wantedExtension == "*" && ShowFiles)
            {
                filtered.AddRange(m_currentFolder);
            }
            else
            {
                foreach (FBFile f in m_currentFolder)
                {
                    // Folders always stay so the user can navigate; files stay only when shown and
                    // the extension matches, ignoring case.
                    if (f.IsFolder || (ShowFiles && f.LastElement.Text.EndsWith("." + wantedExtension, System.StringComparison.CurrentCultureIgnoreCase)))
                    {
                        filtered.Add(f);
                    }
                }
            }

            // FBFile.CompareTo puts folders before files, each group ordered by name ignoring
            // case.
            filtered.Sort();

            m_ui.SetContents(filtered);
        }

        /// <summary>
        /// Enter the folder above the specified folder
        /// </summary>
        /// <param name="currentFolder">The folder which we are currently viewing</param>
        internal void UpFromFolder(string currentFolder)
        {
            if (currentFolder == m_fileSystem.Root)
            {
                // At the root there is nothing above, so the root is listed again.
                SetCurrentFolder(currentFolder);
            }
            else
            {
                if (m_restrictPath.Length == 0 || currentFolder.StartsWith(currentFolder))
                {
                    SetCurrentFolder(RemoveLastElement(currentFolder));
                }
            }

        }
        /// <summary>
        /// Remove the last element from a path name, respecting '\\' characters at the end of the string.
        /// </summary>
        /// <param name="path">path name to manipulate</param>
        /// <returns>Path name without last element</returns>
        private static string RemoveLastElement(string path)
        {
            // Trailing backslashes are dropped first so the last real element is removed, not an
            // empty one.
            while (path.EndsWith("\\"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            int lastBackSlash = path.LastIndexOf('\\');

            if (lastBackSlash != -1)
            {
                // Example: "R\S1\Apps\" becomes "R\S1\"; the kept trailing backslash still marks a
                // folder. A path with no backslash comes back unchanged except for the trimming.
                path = path.Substring(0, lastBackSlash + 1);
            }

            return path;
        }
    }
}
