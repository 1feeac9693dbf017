using System;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.CommonUI.Dialogs.CredUI
{
    /// <summary>
    /// Factory class used for instantiating credential dialogs.
    /// </summary>
    public static class CredentialDialogFactory
    {
        /// <summary>
        /// Creates a new credential object. On systems older than Windows XP, uses the PSE dialog.
        /// For Windows XP and newer platforms, uses the Microsoft credential dialog.
        /// </summary>
        /// <param name="target">The target to display.</param>
        /// <returns>The new credential object that was created.</returns>
        public static ICredentialDialog CreateInstance(string target)
        {
            // Older than OS 5.1 (XP)
            if (Environment.OSVersion.Version < new Version(5, 1))
            {
                // Example: Windows 2000 reports 5.0.2195, which is below 5.1 and gets this form.
                // XP reports 5.1.2600 and gets the CredUI prompt.
                return new PSECredentialDialog(target);
            }
            else
            {
                return new MSCredentialDialog(target);
            }
        }
    }
}
