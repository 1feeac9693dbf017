/*
 * Defines the farm-level task that publishes a new application. One lazily created instance is
 * exposed through Instance. Running the task takes the selected farm's root application folder and
 * builds a publish-wizard page manager for it. It wraps that manager in a dynamic wizard dialog
 * and hands the folder, manager and dialog to PublishTask.LaunchTask. A TaskFailureException from
 * the launch is logged and shown as an error; any other exception propagates to the caller.
 */
using System;
using Obrotro.CMI.PSE.Core.ServiceManager;

using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;



namespace Obrotro.CMI.PSE.Cmo.Farm.Task
{
    public class PublishAppTask : BasicTaskBase
    {
        private static PublishAppTask s_instance;

        private PublishAppTask()
            : base(IsMultiSelectable.No, IsACommonTask.Yes, PSESubsystem.PublishedApplication,
                    "$NewTaskName",
                   "$NewTaskDesc", String.Empty)
        {
			MenuLocationLocalisedName = ResString.GetGlobal("$NewMenuName");
			InvokeOnUIThread = true;
        }

        public static PublishAppTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PublishAppTask();
                }
                return s_instance;
            }
        }

        public override string MMCNewMenuName
        {
            get
            {
                return ResString.Get(PSESubsystem.PublishedApplication, "$NewTaskName");
            }
        }

        protected override void ExecuteTask(Core.Classes.ActivateContext context)
        {
            // The first selected object is cast straight to FarmCmo, so a selection that is not a
            // farm throws InvalidCastException before any dialog exists.
            FarmCmo belongsTo = (FarmCmo) context.Cmos[0];
            AppFolderCmo rootAppFolder = belongsTo.RootAppFolder;

            AppPublishWizardPageManager mgr = AppPublishWizardPageManager.CreateInstance(rootAppFolder);

            // The dialog is disposed when this block ends, whether LaunchTask returns or throws.
            using(DynamicWizardDialogView wizard = new DynamicWizardDialogView(mgr, ResString.Get(PSESubsystem.PublishedApplication, "$NewWizardTitle")))
            {
                try
                {
                    PublishTask.LaunchTask(rootAppFolder, mgr, wizard);
                }
                catch (Obrotro.CMI.PSE.Utils.TaskFailureException e)
                {
                    // The failure is logged first, then its message is shown under the
                    // publish-failure title.
                    Services.Exception.DumpException(e);
                    Message.ShowError(context.CMIExtension, PSESubsystem.PublishedApplication, e.Message, "$ErrorPublishFailedTitle");
                }
            }
        }
    }
}
