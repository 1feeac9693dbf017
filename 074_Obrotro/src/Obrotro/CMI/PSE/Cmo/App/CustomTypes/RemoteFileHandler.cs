/*
 * RemoteFileHandler lets a user choose an ICA file path on a farm server's file system instead of
 * the local machine. The constructor picks a discovery server: the farm's COM server name, or else
 * the first server in the inventory. Browse opens a file chooser restricted to that server and
 * loops until the chosen path passes ConfirmDirectory and ConfirmOverwrite, or the user cancels.
 * Both checks call DirectoryExists and FileExists, which list directory entries on the farm's COM
 * server.
 */
namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    #region Using directives

    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using Obrotro.CMI.PSE.Cmo.Farm;
    using Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CpsSdk.Exceptions;
    using Obrotro.WinFormsControls.Forms;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

    using FarmServer = Obrotro.CpsSdk.Server;
    #endregion Using directives



    /// <summary>
    /// Represents an <see cref="IIcaFileHandler"/> which reads files from a remote server's local machine, 
    /// using the existing CRM "IMA File Remote Browser".
    /// </summary>
    public class RemoteFileHandler : IIcaFileHandler
    {
        private FarmCmo m_farm;
        private string discoveryServer;

        /// <summary>
        /// Creates a <see cref="RemoteFileHandler"/>.
        /// </summary>
        /// <param name="farm">The farm which owns the server whose contents we will browse.</param>
        public RemoteFileHandler(FarmCmo farm)
        {
            m_farm = farm;

            discoveryServer = m_farm.ComServerName;

            // When the farm has no COM server name, the first server in the inventory is used
            // instead.
            if (string.IsNullOrEmpty(discoveryServer))
            {
                discoveryServer = m_farm.ServerInventory[0].Name;
            }
        }


        #region IIcaFileHandler

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public bool HasBrowsePermission
        {
            get
            {
                // Browsing needs the ManageServerLog permission on the discovery server. A null
                // server name, or one not found in Servers after upper-casing, gives false.
                if (discoveryServer != null)
                {
                    string disc = discoveryServer.ToUpper(CultureInfo.CurrentCulture);
                    if (m_farm.Servers[disc] != null)
                    {
                        if (m_farm.Servers[disc].HasPermission(CpsSdk.Common.AdminTask.ManageServerLog))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public string Browse(Form owner, string currentSelection)
        {
            ImaFileSystem fileSystem = new ImaFileSystem(m_farm);
            FileChooser browser = new FileChooser(fileSystem);

            string originalSelection = currentSelection;
            // If the selection names an existing remote directory, a backslash is appended so the
            // chooser opens inside it, e.g. "c:\temp" becomes "c:\temp\". DirectoryExists returns
            // true when there is no COM server, so in that case any selection without a trailing
            // backslash gets one.
            if (!originalSelection.EndsWith("\\"))
            {
                string dir = originalSelection;
                if (DirectoryExists(m_farm.ComServer, dir))
                {
                    originalSelection += "\\";
                }
            }

            browser.RestrictPath(discoveryServer, string.Empty);
            // The selected file is prefixed with the server's path from the file system, so the
            // chooser starts on the discovery server.
            browser.SelectedFile = fileSystem.PathToServer(discoveryServer) + originalSelection;
            browser.ExtensionFilter = ServiceManager.Services.ResString.Get(
                        PSESubsystem.Applications, "$IcaFileFilter");

            string fileName = null;
            // The dialog is shown again until both checks accept the path. Cancelling at any point
            // returns null.
            do
            {
                if (browser.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }

                fileName = browser.GetPath(browser.SelectedFile);
            } while (!ConfirmDirectory(owner, fileName) || !ConfirmOverwrite(owner, fileName));

            return fileName;
        }


        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public bool ConfirmDirectory(Form owner, string path)
        {
            // folder starts as the full path, so the error message still names something if
            // GetDirectoryName throws.
            string folder = path;

            try
            {
                folder = System.IO.Path.GetDirectoryName(path);
                // GetDirectoryName returns null for a root such as "c:\", which falls through to
                // the error message.
                if (folder != null)
                {
                    if (DirectoryExists(m_farm.ComServer, folder))
                    {
                        return true;
                    }
                }
            }
            catch (ArgumentException)
            {
                // We want to catch and ignore this exception because its getting thrown when path is in an invalid Format.
                // Message in case of directory being null or empty:  Image/collage/collage01.jpg does not exist.  Do you want to create it?
                // We dont want to be behaving for this invalid format windows API giving bogus message.
            }

            string errorStr = ServiceManager.Services.ResString.Get(
                    PSESubsystem.Applications, "$DirectoryDoesNotExist",
                    folder);

            ServiceManager.Services.Message.ShowError(owner, errorStr);
            return false;
        }


        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public bool ConfirmOverwrite(Form owner, string path)
        {
            // FileExists returns false when there is no COM server, so no overwrite prompt is
            // shown then.
            if (!FileExists(m_farm.ComServer, path))
            {
                return true;
            }

            string confirmMsg = ServiceManager.Services.ResString.Get(
                        PSESubsystem.Applications, "$ConfirmOverwrite", path);

            return ServiceManager.Services.Message.ShowConfirm(owner, confirmMsg, CtxButton.Yes);
        }


        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public string DefaultPath
        {
            // A fixed drive root, not derived from the discovery server.
            get { return @"c:\"; }
        }

        #endregion IIcaFileHandler

        #region Static helper methods

        private static bool DirectoryExists(FarmServer server, string directory)
        {
            if (server == null)
            {
                // With no server to ask, every directory is treated as existing.
                return true;
            }

            // Trailing separators are trimmed before the parent is listed. E.g. "c:\temp\logs\"
            // becomes "c:\temp\logs", so "c:\temp\*" is queried and an entry named "logs" is
            // looked for. "c:\" becomes "c:", sets doSlash and queries "c:\*" itself.
            directory = directory.TrimEnd(Path.DirectorySeparatorChar);
            bool doSlash = string.IsNullOrEmpty(directory) || directory.EndsWith(":");
            string parent = doSlash ? directory : Path.GetDirectoryName(directory);

            try
            {
                var list = server.QueryDirEntries(parent + "\\*", null);

                // For an empty path or drive root, a query that does not throw is enough to count
                // the directory as existing.
                if (doSlash)
                {
                    return true;
                }

                if (list == null)
                {
                    return false;
                }

                string name = Path.GetFileName(directory);
                foreach (Obrotro.CpsSdk.Servers.DirEntry e in list)
                {
                    // Names are compared without regard to case. The first matching entry decides,
                    // and it must carry the directory attribute.
                    if (e.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return ((e.Attributes & Obrotro.CpsSdk.Servers.DirEntry.AttributeValues.ATTR_DIRECTORY) != 0);
                    }
                }
            }
            catch (ServerException)
            {
            }

            // Reached on a ServerException or when no entry matches.
            return false;
        }


        private static bool FileExists(FarmServer server, string fileName)
        {
            if (server == null)
            {
                return false;
            }

            try
            {
                var list = server.QueryDirEntries(fileName, null);
                // The file counts as existing only if the query returns exactly one entry, so a
                // name that matches several entries reports false.
                return ((list != null) && (list.Count == 1));
            }
            catch (ServerException)
            {
            }

            return false;
        }
        #endregion Static helper methods
    }
}
