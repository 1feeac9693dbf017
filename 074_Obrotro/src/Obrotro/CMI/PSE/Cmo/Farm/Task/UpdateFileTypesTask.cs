using System.Collections.ObjectModel;
using System.ComponentModel;

using Obrotro.CpsSdk.Common;

using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Alert;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Utils.FTA;
using NetRadePkg;


namespace Obrotro.CMI.PSE.Cmo.Farm.Task
{
    /// <summary>
    /// Updates the FTA's on the farm.
    /// </summary>
    public class UpdateFileTypesTask : BasicTaskBase
    {
        // It's a singleton
        private static UpdateFileTypesTask s_instance = null;
        /// <summary>
        /// Passed to ReadFtaDatas for every streamed app. The task is a singleton, so all runs
        /// share this one handler.
        /// </summary>
        private IPopupHandler m_popupHandler = PopupHandlerFactory.CreateNullInstance();

        private UpdateFileTypesTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.No, PSESubsystem.CMOFARM, "$UpdateFileTypesTaskName",
                 "$UpdateFileTypesTaskDesc", "$UpdateFileTypesTaskConfirm")
        {
            // ExecuteTask runs on the UI thread. The per-farm work runs in the BackgroundWorker
            // that ExecuteTask sets up.
            InvokeOnUIThread = true;
        }

        /// <summary>
        /// Gets the singleton instance of UpdateFileTypesTask.
        /// </summary>
        public static UpdateFileTypesTask Instance
        {
            get { 
                // Created on first access and reused afterwards, so state that belongs to one run
                // must not be kept in fields.
                if (s_instance == null)
                {
                    s_instance = new UpdateFileTypesTask();
                }
                return s_instance;
            }
        }

      
        /// <summary>
        /// This function is called from the UI thread when the update file types task is selected
        /// </summary>
        protected override void ExecuteTask(ActivateContext context)
        {
            // The worker is disposed when this block exits. Its DoWork handler and cancellation
            // support are therefore set before StartUpdateFileTypes receives it.
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                worker.DoWork += new DoWorkEventHandler(UpdateFarmFtasWorker);
                worker.WorkerSupportsCancellation = true;
                // UpdateFarmFtasWorker casts e.Argument to ActivateContext, so the context has to
                // reach the worker as its DoWork argument.
                UpdateFileTypes.StartUpdateFileTypes(worker, context);
            }
        }

        private void UpdateFarmFtasWorker(object sender, DoWorkEventArgs e)
        {
            ActivateContext context = (ActivateContext)e.Argument;
            e.Result = LaunchCompletionStatus.Complete;  // Need to assume that the task didn't do any work, until proven otherwise...

            foreach (FarmCmo farm in context.Cmos)
            {
                // Farm FTAs can only be UPDATED for servers, and only retrieved for
                // applicaitons and servers.  Streaming packages cannot have FTAs updated
                // on them, but if the FTA technology is free, those streaming FTAs
                // can be stored in the farms FTA lists.

                // First we process the servers, because the servers need to be updated
                // with the farm FTAs' before we retrieved the application FTA lists.
                foreach (ServerCmo server in farm.Servers)
                {
                    // Servers that lack the FTA licensable feature or the farm-administrator
                    // permission are skipped without affecting e.Result.
                    if (LicensableFeature.FileTypeAssociation.IsSupportedOn(server) && server.HasPermission(AdminTask.FarmAdministratorOptions))
                    {
                        LaunchCompletionStatus taskStatus = UpdateFileTypes.UpdateServer(e, server);
                        if (taskStatus == LaunchCompletionStatus.Canceled)
                        {
                            // Cancel ends the whole run, including farms not yet reached, and
                            // leaves e.Result as it was.
                            return;
                        }
                        if (taskStatus == LaunchCompletionStatus.Failed)
                        {
                            // Failed is sticky. A later Complete never resets it, and the
                            // remaining servers and farms are still processed.
                            e.Result = LaunchCompletionStatus.Failed;
                        }
                    }
                }
                // Cancellation is checked between phases, so a farm is never half-gathered when
                // UpdateFarm is called.
                if (e.Cancel)
                {
                    return;
                }
                // Now that the servers are (potentially) updated, we can gather
                // the application ftas of the farm...
                Collection<FtaData> ftasToUpdate = new Collection<FtaData>();
                foreach (AppCmo app in farm.Apps)
                {
                    LaunchCompletionStatus taskStatus = GetAppFtasToUpdate(e, ftasToUpdate, app);
                    if (taskStatus == LaunchCompletionStatus.Canceled)
                    {
                        return;
                    }
                    if (taskStatus == LaunchCompletionStatus.Failed)
                    {
                        e.Result = LaunchCompletionStatus.Failed;
                    }
                }
                if (e.Cancel)
                {
                    return;
                }
                // Called even when some servers failed or no app FTAs were collected, in which
                // case an empty collection is passed.
                LaunchCompletionStatus updateStatus = UpdateFileTypes.UpdateFarm(e, farm, ftasToUpdate);
                if (updateStatus == LaunchCompletionStatus.Failed)
                {
                    e.Result = LaunchCompletionStatus.Failed;
                }
            }
        }

        /// <summary>
        /// Appends the FTAs of one streamed app to ftasToUpdate. Returns Canceled when cancellation
        /// is pending, Complete for non-streamed apps, and Failed after posting an alert when the
        /// package FTAs cannot be read.
        /// </summary>
        private LaunchCompletionStatus GetAppFtasToUpdate(DoWorkEventArgs args, Collection<FtaData> ftasToUpdate, AppCmo appCmo)
        {
           
            if (args.Cancel)
            {
                return LaunchCompletionStatus.Canceled;
            }
           
            // Streaming applications can have FTAS updates.  Apps that are published,
            // not so much.
            if (!appCmo.IsStreamed)
            {
                return LaunchCompletionStatus.Complete;
            }

            // Retrieve the packages from the streaming package application...
            appCmo.StreamedPackageApplication.ReadFtaDatas(m_popupHandler);
            // A null list after ReadFtaDatas means the read failed. Only this app is marked
            // failed, and the caller continues with the other apps.
            if (appCmo.StreamedPackageApplication.FtaDatas == null)
            {
                FtaNotUpdatedAlertCmo.PostAlert(appCmo);
                return LaunchCompletionStatus.Failed;
            }

            if (args.Cancel)
            {
                return LaunchCompletionStatus.Canceled;
            }

            bool foundFta;
            // Configured FTAs are matched to retrieved ones by Name. Only the first retrieved
            // match is added, configured names with no match are dropped, and the same FTA from
            // two apps is added twice.
            foreach (FtaData configured in appCmo.ConfiguredFtas)
            {
                foundFta = false;
                foreach (FtaData retreived in appCmo.StreamedPackageApplication.FtaDatas)
                {
                    if (configured.Name == retreived.Name)
                    {
                        ftasToUpdate.Add(retreived);
                        foundFta = true;
                        break;
                    }
                }
            }

            return LaunchCompletionStatus.Complete;
        }
    } // class UpdateFileTypesTask
} // namespace Obrotro.CMI.PSE.Cmo.Farm.Task
