/*
 * Runs the change-type wizard for a single selected app as a single shared task instance. The task
 * builds an AppDataModel in ChangeType mode, saves its state, and shows a dynamic wizard driven by
 * AppChangeTypePageManager. It restores the model state in a finally block, whether the dialog
 * completes or throws.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    public class ChangeTypeTask : BasicTaskBase
    {
        /// <summary>
        /// The singleton instance is created on the first read of Instance and reused afterwards.
        /// </summary>
        private static ChangeTypeTask s_instance;

        private ChangeTypeTask()
            : base(IsMultiSelectable.No,
            IsACommonTask.No,
            Core.ServiceManager.Resources.PSESubsystem.App,
            "$ChangeTypeTaskName",
            "$ChangeTypeTaskDesc",
            String.Empty /* The wizard doesn't have a default page ID */ )
        {
            InvokeOnUIThread = true; // Wizard needs to run on UI thread
            LocalizerSubsystem = Core.ServiceManager.Resources.PSESubsystem.App;
            FailureErrorText = "$FailedChangeTypeText";
            FailureErrorTitle = "$FailedChangeTypeTitle";
        }

        public static ChangeTypeTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ChangeTypeTask();
                }
                return s_instance;
            }
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            // Multi-selection is disabled in the base constructor, so only the first object is
            // taken.
            CurrentCmo = context.Cmos[0];

            // The model is disposed when the using block ends, after RestoreState has run.
            using (AppDataModel dataModel = AppDataModel.CreateInstance(context.Cmos, AppDataModelMode.ChangeType))
            {
                dataModel.SaveState();
                try
                {
                    IPageManager pageManager = AppChangeTypePageManager.CreateInstance(dataModel);
                    using (var dialog = new CommonUI.Controls.DynamicWizard.DynamicWizardDialogView(pageManager, Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.App, "$ChangeTypeTaskName")))
                    {
                        // The page list must be built before Display shows the wizard.
                        pageManager.CreatePageList(null);
                        // The wizard is shown modally over the farm extension's main window.
                        dialog.Display(dataModel.Farm.Extension.MainWindow);
                    }
                }
                finally
                {
                    dataModel.RestoreState();
                }
            }
        }
    }
}
