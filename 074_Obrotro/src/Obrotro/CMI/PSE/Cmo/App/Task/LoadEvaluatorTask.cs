/*
 * Single-selection task that opens a load evaluator dialog for the chosen application and saves
 * the dialog's changes only when the user closes it with OK.
 */
using Obrotro.CMI.PSE.Cmo.App.Dialog;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    internal class LoadEvaluatorTask : BasicTaskBase
    {
        private LoadEvaluatorTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.Application, "$LoadEvaluatorTaskName", "$LoadEvaluatorTaskDesc", "")
        {
            // ExecuteTask shows a modal dialog owned by the main window, so the task is run on the
            // UI thread.
            InvokeOnUIThread = true;
            LocalizerSubsystem = PSESubsystem.Application;
            FailureErrorText = "$ErrorLoadEvaluatorFailedText";
            FailureErrorTitle = "$ErrorLoadEvaluatorFailedTitle";
        }
        private static LoadEvaluatorTask s_instance;
        public static LoadEvaluatorTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new LoadEvaluatorTask();
                }
                return s_instance;
            }
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            CurrentCmo = context.Cmos[0];
            // The "as" cast yields null for a non-AppCmo, and that null is passed to the model
            // unchanged.
            AppLoadEvaluatorModel model = new AppLoadEvaluatorModel(CurrentCmo as AppCmo);
            AppLoadEvaluatorDialog dialog = new AppLoadEvaluatorDialog(model);
            // Any result other than OK discards the edits, because Save is skipped.
            if (dialog.ShowDialog(context.CMIExtension.MainWindow) == System.Windows.Forms.DialogResult.OK)
                dialog.Save();
        }
    }
}
