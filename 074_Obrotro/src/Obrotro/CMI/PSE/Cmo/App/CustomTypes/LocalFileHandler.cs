namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    #region Using directives

    using System;
    using System.IO;
    using System.Windows.Forms;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.WinFormsControls.Forms;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

    #endregion Using directives


    /// <summary>
    /// Represents an <see cref="IIcaFileHandler"/> which reads files from the user's local machine.
    /// </summary>
    public class LocalFileHandler : IIcaFileHandler
    {
        #region IIcaFileHandler

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public bool HasBrowsePermission
        {
            // Local browsing is always offered.
            get { return true; }
        }


        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public string Browse(Form owner, string currentSelection)
        {
            SaveFileDialog browser = new SaveFileDialog();
            // Starts in the nearest existing ancestor of the current selection, or in DefaultPath
            // if none is found.
            browser.InitialDirectory = FindRealDirectory(currentSelection);
            // Pre-fills a file name only when the selection is not itself an existing directory.
            browser.FileName = FindFileName(currentSelection);
            // The dialog asks before overwriting, which is why the loop below checks only the
            // directory.
            browser.OverwritePrompt = true;
            browser.DefaultExt = "ica";
            browser.AddExtension = true;
            // The filter needs description|pattern pairs. The resource text is paired with *.ica,
            // then the all-files pair follows.
            browser.Filter = ServiceManager.Services.ResString.Get(PSESubsystem.Applications, "$IcaFileFilter") + "|*.ica|" + ServiceManager.Services.File.AllFilesFilter;
            // Reopens the dialog until the target folder exists or has been created. Cancel
            // returns null.
            do
            {
                if (browser.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }
            } while (!ConfirmDirectory(owner, browser.FileName));

            return browser.FileName;
        }


        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public bool ConfirmDirectory(Form owner, string path)
        {
            string directory = null;
            try
            {
                // Throws ArgumentException on an invalid path. Returns null for a null path or a
                // root such as "C:\", and an empty string for a bare file name.
                directory = System.IO.Path.GetDirectoryName(path);
            }
            catch (ArgumentException)
            {
                // Leave "directory" null.
                // We want to catch and ignore this exception because its getting thrown when path is in an invalid Format.
                // Message in case of directory being null or empty:  Image/collage/collage01.jpg does not exist.  Do you want to create it?
                // We dont want to be behaving for this invalid format windows API giving bogus message.
            }

            // An invalid path, a null path or a root is reported as a folder that cannot be
            // created.
            if (directory == null)
            {
                string errorMsg = ServiceManager.Services.ResString.Get(
                    PSESubsystem.Applications, "$CreateDirectoryFailed", path);
                string errorTitle = ServiceManager.Services.ResString.GetGlobal("$ProductSuiteName");
                ServiceManager.Services.Message.ShowError(owner, errorMsg, errorTitle);
                return false;
            }

            // An empty directory means a bare file name in the current directory, so there is
            // nothing to create.
            if ((directory.Length > 0) && !System.IO.Directory.Exists(directory))
            {
                string confirmMsg = ServiceManager.Services.ResString.Get(
                    PSESubsystem.Applications, "$CreateDirectory", directory);
                // Declining returns false, so Browse shows the dialog again.
                if (ServiceManager.Services.Message.ShowConfirm(owner, confirmMsg, CtxButton.Yes))
                {
                    try
                    {
                        // Creates every missing level of the path.
                        System.IO.Directory.CreateDirectory(directory);
                        return true;
                    }
                    catch (Exception exception)
                    {
                        string errorMsg = ServiceManager.Services.ResString.Get(
                             PSESubsystem.Applications, "$CreateDirectoryFailed", directory);
                        string errorTitle = ServiceManager.Services.ResString.GetGlobal("$ProductSuiteName");
                        ServiceManager.Services.Exception.DisplayExceptionError(owner, exception, errorMsg, errorTitle);
                    }
                }

                // Reached after the user declines or after creation fails.
                return false;
            }

            return true;
        }


        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public bool ConfirmOverwrite(Form owner, string path)
        {
            // A file that does not exist needs no prompt.
            if (!File.Exists(path))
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
            get
            {
                // The trailing backslash lets a file name be appended directly. For example,
                // C:\Work becomes C:\Work\.
                string path = Environment.CurrentDirectory;
                if (!string.IsNullOrEmpty(path) && !path.EndsWith("\\"))
                {
                    path += "\\";
                }

                return path;
            }
        }

        #endregion IIcaFileHandler

        #region Helper functions

        private string FindRealDirectory(string path)
        {
            try
            {
                // Walks up the ancestors, for example C:\a\b\x.ica, then C:\a\b, then C:\a.
                // GetDirectoryName returns null at the root, which ends the loop.
                while (!string.IsNullOrEmpty(path))
                {
                    if (System.IO.Directory.Exists(path))
                    {
                        return path;
                    }
                    path = System.IO.Path.GetDirectoryName(path);
                }
            }
            catch (ArgumentException)
            {
                // We want to catch and ignore this exception because its getting thrown when path is in an invalid Format.
                // Message in case of directory being null or empty:  Image/collage/collage01.jpg does not exist.  Do you want to create it?
                // We dont want to be behaving for this invalid format windows API giving bogus message.
            }

            // Also reached when the path is empty or has an invalid format.
            return DefaultPath;
        }


        private static string FindFileName(string path)
        {
            try
            {
                // avoid throwing an exception when we get a partial UNC path (\\server)
                if (!System.IO.Directory.Exists(path))
                {
                    // For example, C:\a\x.ica gives x.ica. A path ending in a backslash gives an
                    // empty string.
                    return Path.GetFileName(path);
                }
            }
            catch (ArgumentException)
            {
                // We want to catch and ignore this exception because its getting thrown when path is in an invalid Format.
                // Message in case of directory being null or empty:  Image/collage/collage01.jpg does not exist.  Do you want to create it?
                // We dont want to be behaving for this invalid format windows API giving bogus message.
            }

            return string.Empty;
        }
        #endregion Helper functions
    }
}
