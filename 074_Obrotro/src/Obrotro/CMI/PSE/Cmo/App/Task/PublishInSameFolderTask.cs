/*
 * Opens the new-application wizard for the folder that holds the selected application, so the new
 * application is published next to it. The task allows one selection and runs on the UI thread.
 * ExecuteTask builds the wizard model for the parent folder and a dialog view that is disposed
 * when done. It then hands both to LaunchTask, which passes the same parent folder to the
 * folder-level publish task. Only a TaskFailureException is caught here; it is logged and shown as
 * a publish error.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    /// <summary>
    /// Implementation class for publish an application in App detail list.
    /// </summary>
    public class PublishInSameFolderTask : BasicTaskBase
    {
        private static PublishInSameFolderTask s_instance;

        private PublishInSameFolderTask() : base(IsMultiSelectable.No, IsACommonTask.No, Core.ServiceManager.Resources.PSESubsystem.PublishedApplication,
            "$PublishInSameFolderTaskName", "$PublishInSameFolderTaskDesc", string.Empty)
        {
            // The task shows a modal wizard, so it is asked to run on the UI thread.
            InvokeOnUIThread = true;
        }

        /// <summary>
        /// Returns the publish in same folder task.
        /// </summary>
        public static PublishInSameFolderTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PublishInSameFolderTask();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        protected override void ExecuteTask(Core.Classes.ActivateContext context)
        {
            // Only the first selected object is used. It must be an AppCmo, otherwise the cast
            // throws.
            var appCmo = (AppCmo)context.Cmos[0];
            AppPublishWizardPageManager model = AppPublishWizardPageManager.CreateInstance(appCmo.ParentFolder);
            using (DynamicWizardDialogView view = new DynamicWizardDialogView(model, Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.PublishedApplication, "$NewWizardTitle")))
            {
                try
                {
                    // Any TaskFailureException raised during the wizard or the publish step ends
                    // up in the catch below. Other exceptions propagate to the caller.
                    LaunchTask(appCmo, model, view);
                }
                catch (TaskFailureException tfe)
                {
                    Services.Exception.DumpException(tfe);
                    Services.Message.ShowError(context.CMIExtension, Core.ServiceManager.Resources.PSESubsystem.PublishedApplication, tfe.Message, "$ErrorPublishFailedTitle");
                }
            }
        }

        /// <summary>
        /// Takes the model and an IDialogView rather than building them, so a caller can supply its
        /// own view. The folder used is always the application's parent folder.
        /// </summary>
        internal static void LaunchTask(AppCmo appCmo, AppPublishWizardPageManager model, IDialogView view)
        {
            PublishTask.LaunchTask(appCmo.ParentFolder, model, view);
        }

    }
}
