using System;
using Obrotro.CMI.CmiInterface;
using System.ComponentModel;
using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.MfcomClient;
using MetaFrameCOM;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    /// <summary>
    /// Implementation class for delete an application from App detail list.
    /// </summary>
    public class DeleteTask : BasicTaskBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
		private DeleteTask() : base(IsMultiSelectable.Yes, IsACommonTask.Yes, Core.ServiceManager.Resources.PSESubsystem.PublishedApplication, "$DeleteTaskName", 
		    "$DeleteTaskDesc", "$DeleteTaskConfirm")
		{
			// Runs on the UI thread only to start the progress UI. The deletes themselves run in
			// DeleteAppsWorker on the background worker.
			LocalizerSubsystem = Core.ServiceManager.Resources.PSESubsystem.PublishedApplication;
			FailureErrorText = "$ErrorDeleteFailedText";
			FailureErrorTitle = "$ErrorDeleteFailedTitle";
            InvokeOnUIThread = true;
		}

        private static DeleteTask s_instance;

        /// <summary>
        /// Gets singleton instance of delete task.
        /// </summary>
        public static DeleteTask Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new DeleteTask();
				}

				return s_instance;
			}
		}

        /// <summary>
        /// The actual worker that runs on the background thread.
        /// </summary>
        /// <param name="context">Click context.</param>
        protected override void ExecuteTask(ActivateContext context)
        {
            // Background worker
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                // Cancellation is off, so a started delete is not interrupted from the progress
                // UI.
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += DeleteAppsWorker;

                // Launch progress worker
                ProgressWorkerLauncher.LaunchProgressWorker(worker, context.Cmos,
                    Services.ResString.GetGlobal("$DeletingObjectsText"),
                    Services.ResString.GetGlobal("$DeletingObjectsTitle"),
                    PopupHandlerFactory.CreateInstance((Obrotro.CMI.PSE.Assembly.Extension)context.CMIExtension));
            }
        }

        /// <summary>
        /// Background working to delete apps.
        /// </summary>
        /// <param name="sender">Object sending request.</param>
        /// <param name="e"><see cref="DoWorkEventArgs"/></param>
        private void DeleteAppsWorker(object sender, DoWorkEventArgs e)
        {
            // e.Argument is the context.Cmos passed to LaunchProgressWorker. The first item is
            // read, so at least one app must be selected.
            CollectionOfICmo cmos = (CollectionOfICmo) e.Argument;

            // Quick save current CMO
            CurrentCmo = cmos[0];
            // The farm of the first selected app is used below to look up the app named in a
            // server error.
            FarmCmo farmCmo = ((AppCmo)CurrentCmo).Farm;

            // Sort by farm
            var cmosByFarm = CmosByFarm.Sort(cmos);

            // One Delete call is made per farm. A failure stops the remaining farms, while farms
            // already processed stay deleted.
            try
            {
                // Delete all the objects in this farm at once
                foreach (var cmoByFarm in cmosByFarm.Values)
                {
                    // Get list of CPS objects to delete at once
                    var appDeleteCollection = new AppCollection();
                    foreach (var cmoDeletion in cmoByFarm)
                    {
                        AppCmo cmoDeletionApp = (AppCmo) cmoDeletion;
                        appDeleteCollection.Add(cmoDeletionApp.CpsApp);
                    }

                    // Make the call
                    appDeleteCollection.Delete();
                }
            }
            catch (ServerException se)
            {
                // Report current
                if (se.ObjectExceptions != null)
                {
                    // CurrentCmo moves to the first failing app found in ObjectExceptions so the
                    // failure report names it. If none is found, it stays on the first selected
                    // app.
                    foreach (object key in se.ObjectExceptions.Keys)
                    {
                        Obrotro.CpsSdk.App serverKey = key as Obrotro.CpsSdk.App;
                        if (serverKey != null)
                        {
                            // Apps is indexed by UID, and the loop stops at the first match.
                            CurrentCmo = farmCmo.Apps[serverKey.Uid];
                            break;
                        }
                    }
                }

                // Rethrow
                throw;
            }
        }
    }
}
