/*
 * Publishes an application onto the selected servers by opening the publish wizard pre-filled with
 * them. ExecuteTask takes the farm of the first selected server, creates a wizard page manager for
 * that farm's root app folder, appends a server binding for each selected server to the bindings
 * already in the wizard's data model, and hands the manager and a new wizard dialog to
 * PublishTask.LaunchTask. Servers from different farms stop the task with an error before the data
 * model is changed. One shared instance is used.
 */
using System;
using System.Collections.Generic;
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

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    /// <summary>
    /// Publish App into server cmo context.
    /// </summary>
    public class PublishAppOnServersTask : Obrotro.CMI.PSE.BaseClasses.BasicTaskBase
    {
        private PublishAppOnServersTask():
            base( Obrotro.CMI.PSE.BaseClasses.IsMultiSelectable.Yes,
                Obrotro.CMI.PSE.BaseClasses.IsACommonTask.No,
                PSESubsystem.OtherTasks,
                "$PublishAppOnServersTaskName",
                "$PublishAppOnServersTaskDesc", string.Empty)
        {
            // The wizard dialog is created and shown from ExecuteTask, so the task is marked to
            // run on the UI thread.
            this.InvokeOnUIThread = true;
        }

        private static PublishAppOnServersTask s_instance;
        /// <summary>
        /// Get instance of this task
        /// </summary>
        public static PublishAppOnServersTask Instance
        {
            get {
                // Created on first access and the same object returned afterwards; the private
                // constructor makes this the only way to get one.
                if (s_instance == null)
                {
                    s_instance = new PublishAppOnServersTask();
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
                        
            //get a reference to the root appfolder (for convenient use later
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = ((ServerCmo) context.Cmos[0]).Farm;
            // The first selected server's farm fixes the root app folder the wizard publishes
            // from; Cmos[0] is visited again in the loop below, where it passes the farm check
            // trivially.
            Cmo.AppFolder.AppFolderCmo rootAppFolderCmo = farm.RootAppFolder;
            
            //create wizard page manager
            Cmo.App.PropertyPages.PageFactories.AppPublishWizardPageManager pageManager =
                Cmo.App.PropertyPages.PageFactories.AppPublishWizardPageManager.CreateInstance(rootAppFolderCmo);

            //start from the server bindings already in the data model
            System.Collections.Generic.List<Obrotro.CMI.PSE.Cmo.App.CustomTypes.AppServerBinding> bindings =
                new System.Collections.Generic.List<Obrotro.CMI.PSE.Cmo.App.CustomTypes.AppServerBinding>(pageManager.AppDataModel.ServerBindings);

            //verify CMos from the same farm
            foreach (Obrotro.CMI.CmiInterface.ICmo cmo in context.Cmos)
            {
                // Each selection must be a ServerCmo; anything else throws InvalidCastException.
                ServerCmo serverCmo = (Obrotro.CMI.PSE.Cmo.Server.ServerCmo) cmo;
                // Farms are compared by reference. On a mismatch the method returns before
                // bindings is written back, so the data model keeps only its original bindings and
                // no wizard opens.
                if( farm != serverCmo.Farm)
                {
                    Core.ServiceManager.Services.Message.ShowError(farm.Extension, "$ErrorCmosNotInSameFarmText", "$ErrorCmosNotInSameFarmTitle");
                    return;
                }

                // One binding per selected server for the app UID held by the page manager's data
                // model; e.g. a model with two bindings and three selected servers ends up with
                // five.
                bindings.Add(new Obrotro.CMI.PSE.Cmo.App.CustomTypes.AppServerBinding(farm, pageManager.AppDataModel.AppUid, serverCmo.UID, false));
            }

            //update info.
            pageManager.AppDataModel.ServerBindings = new System.Collections.ObjectModel.ReadOnlyCollection<Obrotro.CMI.PSE.Cmo.App.CustomTypes.AppServerBinding>(bindings);

            //create wizard dialog view as shell
            CommonUI.Controls.DynamicWizard.DynamicWizardDialogView dlg =
                new CommonUI.Controls.DynamicWizard.DynamicWizardDialogView(pageManager);
            
            // Only TaskFailureException is caught and reported with its message; any other
            // exception propagates after the dialog is disposed.
            try
            {
                Obrotro.CMI.PSE.Cmo.AppFolder.Task.PublishTask.LaunchTask( rootAppFolderCmo, pageManager, dlg );
                
            }
            catch (Utils.TaskFailureException ex)
            {
                Core.ServiceManager.Services.Exception.DumpException(ex);
                Core.ServiceManager.Services.Message.ShowError(context.CMIExtension, PSESubsystem.RootCmoView, ex.Message, "$ErrorPublishFailedTitle");
            }
            finally
            {
                // Runs whether LaunchTask returns, fails with a reported error, or throws.
                if( dlg != null )
                {
                    dlg.Dispose();
                }
            }
        }
    }
}
