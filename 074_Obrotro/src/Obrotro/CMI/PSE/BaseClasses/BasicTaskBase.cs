using System;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.CmiInterface;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// A simple implementation of the base task class which performs the 
    /// operations asynchronously and in both viewed and hidden state by default.
    /// </summary>
    public abstract class BasicTaskBase : TaskBase
    {
        /// <summary>
        /// Static, so every BasicTaskBase instance shares it. The busy check and marking is atomic
        /// across all tasks, not just within one task.
        /// </summary>
        private static object m_isBusyLock = new object();
        private bool m_invokeOnUIThread;
        /// <summary>
        /// Empty means Activate runs the task without a confirmation prompt.
        /// </summary>
        private string m_localisedConfirmation = string.Empty;
        /// <summary>
        /// Event processing is paused during execution unless a derived class turns this off.
        /// </summary>
        private bool m_pauseEventQueue = true;


        /// <summary>
        /// Initializes a new instance of the BasicTaskBase class.
        /// </summary>
        /// <param name="multiSelectAllowed">Specifies whether this task supports multi-selection or not.</param>
        /// <param name="commonTask">Specifies whether this task has been 
        /// registered as a common task or not.</param>
        /// <param name="localSubsystem">The Localised Subsystem for loading the localised strings.</param>
        /// <param name="localLocalisedNameKey">The name of this task.</param>
        /// <param name="localLocalisedDescriptionKey">The description of this task.</param>
        /// <param name="localLocalisedConfirmationKey">The confirmation string of this task.</param>
        protected BasicTaskBase(
            IsMultiSelectable multiSelectAllowed,
            IsACommonTask commonTask,
			PSESubsystem localSubsystem,
            string localLocalisedNameKey,
            string localLocalisedDescriptionKey,
            string localLocalisedConfirmationKey)
            : base(multiSelectAllowed, commonTask, localSubsystem, localLocalisedNameKey, localLocalisedDescriptionKey)
        {
            // The default task type; derived constructors may overwrite it afterwards.
            TaskType = TaskType.AsyncVisibleAndHidden;

            if (localLocalisedConfirmationKey != null && localLocalisedConfirmationKey.Length > 0)
                m_localisedConfirmation = ResString.Get(localSubsystem, localLocalisedConfirmationKey);
        }

        /// <summary>
        /// Initializes a new instance of the BasicTaskBase class.
        /// </summary>
        /// <param name="multiSelectAllowed">Specifies whether this task supports multi-selection or not.</param>
        /// <param name="commonTask">Specifies whether this task has been 
        /// registered as a common task or not.</param>
        /// <param name="globalLocalisedNameKey">The name of this task.</param>
        /// <param name="globalLocalisedDescriptionKey">The description of this task.</param>
        /// <param name="globalLocalisedConfirmationKey">The confirmation string of this task.</param>
        protected BasicTaskBase(
            IsMultiSelectable multiSelectAllowed,
            IsACommonTask commonTask,
            string globalLocalisedNameKey,
            string globalLocalisedDescriptionKey,
            string globalLocalisedConfirmationKey)
            : base(multiSelectAllowed, commonTask, globalLocalisedNameKey, globalLocalisedDescriptionKey)
        {
            // Same default as the subsystem-based constructor.
            TaskType = TaskType.AsyncVisibleAndHidden;

            if (globalLocalisedConfirmationKey != null && globalLocalisedConfirmationKey.Length > 0)
                m_localisedConfirmation = ResString.GetGlobal(globalLocalisedConfirmationKey);
        }

        /// <summary>
        /// Activates the task through the framework invocation path.
        /// </summary>
        /// <param name="context">The current context being processed.</param>
        /// <returns>A Task ICmiTask.</returns>
        protected override ICmiTask Activate(ActivateContext context)
        {
            // Confirm that they really want to do this operation.
            if (!String.IsNullOrEmpty(m_localisedConfirmation) && (!Message.ShowConfirm(context.CMIExtension, m_localisedConfirmation, CtxButton.No)))
                return null;

            // The helper is always the entry point, so busy marking, event pausing and exception
            // display happen on whichever thread runs it.
            TaskThreadStart executeTask = new TaskThreadStart(this.ExecuteTaskHelper);
            // When not on the UI thread, the helper is started with a delegate BeginInvoke on a
            // thread-pool thread. No EndInvoke is called, so the helper must not let exceptions
            // escape.
            if (InvokeOnUIThread)
            {
                // Execute this on the UI thread if necessary
                if (context.CMIExtension.UiThreadHelper.InvokeRequired)
                {
                    // Asynchronous: Activate returns before the task has run.
                    context.CMIExtension.UiThreadHelper.BeginInvoke(executeTask, new object[] { context });
                }
                else
                {
                    // Already on the UI thread, so the task runs synchronously and Activate blocks
                    // until it finishes.
                    executeTask(context);
                }
            }
            else
            {
                // Multithreaded CMI tasks implements IDispatch::invoke async
                // and need to call BeginInvoke explicitly
                executeTask.BeginInvoke(context, null, executeTask);
            }

            // Always null, whichever way the task was started.
            return null;
        }

        /// <summary>
        /// The actual implementation of the task has to be defined in ExecuteTask.
        /// </summary>
        /// <param name="context">Context to use for executing this task.</param>
        protected abstract void ExecuteTask(ActivateContext context);

        /// <summary>
        /// Executes ExecuteTask(), catching exceptions in a helper function.
        /// This is necessary because the exception event handler in the framework thrown when
        /// the task is invoked in a multithreaded manner isn't getting handled properly
        /// </summary>
        /// <seealso cref="Obrotro.CMI.PSE.Core.Interfaces.TaskThreadStart"/>
        /// <param name="context">Context.</param>
        private void ExecuteTaskHelper(ActivateContext context)
        {
            // Tracks whether pausing actually happened, so finally resumes only what was paused.
            bool pauseEventQueueActivated = false;
            // All CMOs are checked before any is marked. If one is busy, none are marked and the
            // task is skipped. Every item in context.Cmos must be a NonFarmCmoBase, or the foreach
            // cast throws.
            lock (m_isBusyLock)
            {
                // check if CMO is busy
                foreach (NonFarmCmoBase cmo in context.Cmos)
                {
                    if (cmo.IsBusy)
                    {
                        Tracer.Main.Info("Task {0}: not executing because CMO {1} is busy.", LocalisedName,
                            cmo.Name);

                        // Returns before the try, so no notification is sent, no flags change and
                        // the user sees no error; only the trace records it.
                        return;
                    }
                }

                // Mark the CMO as busy
                foreach (NonFarmCmoBase cmo in context.Cmos)
                {
                    cmo.IsBusy = true;
                }
            }

            // From here the CMOs are marked busy, and finally must clear them whatever ExecuteTask
            // does.
            try
            {
                // Tells views to refresh so they can show the busy state before the work starts.
                context.CMIExtension.Framework.NoteCmosChanged(context.Cmos,
                    Obrotro.CMI.CmiInterface.NotificationFlags.ObservableDataModified |
                    Obrotro.CMI.CmiInterface.NotificationFlags.ObservableViewModified);

                // Pause event listener so that we do not react on first change event before
                // API call is complete
                if (PauseEventQueue)
                {
                    ((Extension)context.CMIExtension).PauseEventProcessing();
                    pauseEventQueueActivated = true;
                }
                // Runs on the thread chosen in Activate.
                ExecuteTask(context);

            }
            catch (System.Exception e)
            {
                // Exceptions never propagate from the helper. The message uses FailureErrorText
                // and FailureErrorTitle as resolved at the moment of failure, with whatever
                // CurrentCmo is then.
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(context.CMIExtension, e, FailureErrorText,
                    FailureErrorTitle);
            }
            finally
            {
                // Event processing resumes before the CMOs are released.
                if (pauseEventQueueActivated)
                {
                    ((Extension)context.CMIExtension).ResumeEventProcessing();
                }

                // Cleared under the same shared lock, so another task's busy check never sees a
                // partial set.
                lock (m_isBusyLock)
                {
                    // unlock the CMOs
                    foreach (NonFarmCmoBase cmo in context.Cmos)
                    {
                        // Cleared even when ExecuteTask threw.
                        cmo.IsBusy = false;
                    }
                }

                // Update the views
                context.CMIExtension.Framework.NoteCmosChanged(context.Cmos,
                    Obrotro.CMI.CmiInterface.NotificationFlags.ObservableDataModified |
                    Obrotro.CMI.CmiInterface.NotificationFlags.ObservableViewModified);
            }
        }

        /// <summary>
        /// Specifies whether the task will be performed on the UI thread or not.
        /// </summary>
        protected bool InvokeOnUIThread
        {
            get
            {
                return m_invokeOnUIThread;
            }
            set
            {
                // Defaults to false, so tasks run on a thread-pool thread unless a derived class
                // sets this.
                m_invokeOnUIThread = value;
            }
        }

        /// <summary>
        /// Specifies whether the Task Event queue should be paused (and resumed) while the task is executing.
        /// </summary>
        protected bool PauseEventQueue
        {
            get { return m_pauseEventQueue; }
            set { m_pauseEventQueue = value; }
        }
    }
}
