/*
 * Builds and shows a publish wizard for the selected application folder, as a single shared task
 * instance. ExecuteTask creates the page manager and the wizard view inside a profiler section,
 * then passes both to LaunchTask. LaunchTask checks its arguments, builds the page list and
 * displays the view over the main window of the folder's farm extension. The view is disposed once
 * LaunchTask returns.
 */
using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.AppFolder.Task
{
    public class PublishTask : BasicTaskBase
    {
        /// <summary>
        /// Created by the first read of Instance and returned to every later caller.
        /// </summary>
        private static PublishTask s_instance;

        private PublishTask() : base(IsMultiSelectable.No, IsACommonTask.Yes,
                    PSESubsystem.AppFolder, "$NewTaskName", "$NewTaskDesc", string.Empty)
        {
            // The wizard is a window, so the task is set to run on the UI thread.
            InvokeOnUIThread = true;
            LocalizerSubsystem = PSESubsystem.AppFolder;
            FailureErrorText = "$ErrorPublishFailedText";
            FailureErrorTitle = "$ErrorPublishFailedTitle";
            MenuLocationLocalisedName = ResString.GetGlobal("$NewMenuName");
        }

        public static PublishTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PublishTask();
                }
                return s_instance;
            }
        }

        public override string MMCNewMenuName
        {
            get
            {
                // Uses the same subsystem and key as the task name given to the constructor, so
                // the New menu entry matches the task's own name.
                return Obrotro.CMI.PSE.Core.ServiceManager.Services.ResString.Get(
                            Obrotro.CMI.PSE.Core.ServiceManager.Resources.PSESubsystem.AppFolder, "$NewTaskName");
            }
        }
        
        protected override void ExecuteTask(ActivateContext context)
        {
            Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard.DynamicWizardDialogView view;
            IPageManager pageManager;

            // Only the construction of the page manager and the view is timed; the time the wizard
            // is on screen falls outside the section.
            using (IDisposable section = Profiler.Section("PublishTask.ExecuteTask"))
            {
                // Hard cast: if the first selected item is not an AppFolderCmo, this throws
                // InvalidCastException before any UI is built, so the later as-cast cannot yield
                // null.
                AppFolderCmo folder = (AppFolderCmo)context.Cmos[0];
                CurrentCmo = folder;

                pageManager = Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories.AppPublishWizardPageManager.CreateInstance(folder);
                view = new Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard.DynamicWizardDialogView(pageManager, ResString.Get(PSESubsystem.PublishedApplication, "$NewWizardTitle"));
            }

            // Disposes the view once LaunchTask returns, including when it throws.
            using (view)
            {
                LaunchTask(context.Cmos[0] as AppFolderCmo, pageManager, view);
            }
        }

        /// <summary>
        /// Public and static, so a caller can supply its own page manager and dialog view. Each of
        /// the three arguments must be non-null, and a missing one throws ArgumentNullException
        /// naming it.
        /// </summary>
        public static void LaunchTask(IHasFarm folder, IPageManager pageManager, IDialogView view)
        {
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }
            if (pageManager == null)
            {
                throw new ArgumentNullException("pageManager");
            }
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            // The page list is built before Display, so the wizard has its pages when it opens.
            pageManager.CreatePageList(null);
            Services.Tracer.Main.Info("PublishTask.LaunchTask showing wizard");
            view.Display(folder.Farm.Extension.MainWindow);
        }
    }
}
