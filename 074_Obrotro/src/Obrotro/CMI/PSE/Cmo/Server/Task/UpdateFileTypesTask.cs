/*
 * Refreshes file type associations on the selected servers through a BackgroundWorker. ExecuteTask
 * creates a cancellable worker, attaches UpdateServerFtasWorker as its work method and passes it
 * with the activation context to UpdateFileTypes.StartUpdateFileTypes. The work method expects
 * that context as its argument, updates each server through UpdateFileTypes.UpdateServer, and
 * reports an overall LaunchCompletionStatus in e.Result.
 */
using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Server;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using System.Windows.Forms;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CMI.PSE.Utils;
using System.ComponentModel;
using Obrotro.CMI.PSE.Utils.FTA;

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    public class UpdateFileTypesTask : Obrotro.CMI.PSE.BaseClasses.BasicTaskBase
    {

        
        private UpdateFileTypesTask():
            base( Obrotro.CMI.PSE.BaseClasses.IsMultiSelectable.Yes,
                Obrotro.CMI.PSE.BaseClasses.IsACommonTask.No,
                PSESubsystem.OtherTasks, 
                "$UpdateFileTypesTaskName",
                "$UpdateFileTypesTaskDesc", string.Empty)
        {
            // The task itself is marked to run on the UI thread; the per-server work is done in
            // the BackgroundWorker handler.
            this.InvokeOnUIThread = true;
        }

        private static UpdateFileTypesTask s_instance;
        /// <summary>
        /// Get instance of this task
        /// </summary>
        public static UpdateFileTypesTask Instance
        {
            get {
                // Created on first access and reused; the private constructor makes this the only
                // source of instances.
                if (s_instance == null)
                {
                    s_instance = new UpdateFileTypesTask();
                }
                return s_instance;
            }
        }                

        /// <summary>
        /// Task execution method.
        /// </summary>
        /// <param name="context">Current activate context</param>
        protected override void ExecuteTask(Core.Classes.ActivateContext context)
        {            

            // start BackgroundWorker, Use the using-statement to ensure Dispose is called when the BackgroundWorker completes                   
            using (BackgroundWorker bw = new BackgroundWorker())
            {                
                bw.DoWork += new DoWorkEventHandler(UpdateServerFtasWorker);
                bw.WorkerSupportsCancellation = true;
                                
                // The using block disposes the worker as soon as this call returns.
                UpdateFileTypes.StartUpdateFileTypes(bw, context);
            }            
        }

        /// <summary>
        /// BackgroundWorker's DoWork delegate
        /// </summary>
        private void UpdateServerFtasWorker(object sender, DoWorkEventArgs e)
        {                       
            // e.Argument must be the ActivateContext; the result starts as Complete and is only
            // ever lowered to Failed.
            ActivateContext context = (ActivateContext)e.Argument;
            e.Result = LaunchCompletionStatus.Complete;
            
            foreach (Obrotro.CMI.CmiInterface.ICmo cmo in context.Cmos)
            {
                ServerCmo serverCmo = (Obrotro.CMI.PSE.Cmo.Server.ServerCmo) cmo;

                LaunchCompletionStatus status = UpdateFileTypes.UpdateServer(e, serverCmo);

                //Check for cancel or failure
                if (status == LaunchCompletionStatus.Canceled)
                {
                    // Cancellation skips the remaining servers and returns without changing
                    // e.Result, which stays Complete or Failed from earlier servers.
                    return;
                }
                else if (status == LaunchCompletionStatus.Failed)
                {
                    // A failure doesn't stop the loop, so later servers are still updated; e.g.
                    // server A failing and server B completing gives Failed overall.
                    e.Result = LaunchCompletionStatus.Failed;
                }
            }
        }
    }
}
