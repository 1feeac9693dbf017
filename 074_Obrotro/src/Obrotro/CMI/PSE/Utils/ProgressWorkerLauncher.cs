/*
 * Runs a BackgroundWorker behind a progress dialog and returns how it finished, leaving the owner
 * window to the popup handler.
 */
namespace Obrotro.CMI.PSE.Utils
{
    using System;
    using System.ComponentModel;
    using Obrotro.CMI.PSE.CommonUI.Dialogs;
    using Obrotro.CMI.PSE.Interfaces;

    public static class ProgressWorkerLauncher
    {
        /// <summary>
        /// Only worker and popupHandler are checked; args and both texts pass through as given. The
        /// dialog lives for the StartProgress call alone and is disposed after its result is
        /// returned.
        /// </summary>
        public static LaunchProgressResult LaunchProgressWorker(BackgroundWorker worker, object args, string progressText, string progressTitle, IPopupHandler popupHandler)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }

            if (popupHandler == null)
            {
                throw new ArgumentNullException("popupHandler");
            }

            using (ProgressDialog dialog = new ProgressDialog())
            {
                dialog.Description = progressText;
                dialog.Title = progressTitle;
                dialog.Worker = worker;
                dialog.Args = args;
                return popupHandler.StartProgress(dialog);
            }
        }
    }
}
