using System.Collections.Generic;

using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Cmo.Session.Dialogs;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.CmiLib;

namespace Obrotro.CMI.PSE.Cmo.Session.Task
{
    /// <summary>
    /// Determines if a session is accessible from its current server.
    /// </summary>
    public class StatusTask : BasicTaskBase
    {
        /// <summary>
        /// One task object per CMO type, shared by all sessions of that type.
        /// </summary>
        private static Dictionary<CmoTypeBase, StatusTask> s_instances = new Dictionary<CmoTypeBase, StatusTask>();

        private StatusTask()
            : base(IsMultiSelectable.No, IsACommonTask.Yes,
                   PSESubsystem.SESSIONSUBSYSTEM,
                   "$StatusTaskName",
                   "$StatusTaskDesc",
                   string.Empty)
        {
            InvokeOnUIThread = true;
            // The unreachable-session text and title are read once, when the task is constructed,
            // and reused for every run.
            FailureErrorText = Core.ServiceManager.Services.ResString.Get(
                PSESubsystem.SESSIONSUBSYSTEM, "$ErrorSessionUnreachableText");
            FailureErrorTitle = Core.ServiceManager.Services.ResString.Get(
                PSESubsystem.SESSIONSUBSYSTEM, "$ErrorSessionUnreachableTitle");
        }

        /// <summary>
        /// Provides access to a single instance per CMO type (i.e. task implementations are not cached per CMO instance).
        /// </summary>
        /// <param name="cmo">The CMO type for which to obtain a task instance.</param>
        /// <returns>Returns a task instance for the given CMO type.</returns>
        public static StatusTask Instance(CmoTypeBase cmo)
        {
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new StatusTask();
            }

            return s_instances[cmo];
        }

        /// <summary>
        /// Launches the dialog to perform the status task.
        /// </summary>
        /// <param name="context">Provides access to any contextual information associated with the activation.</param>
        protected override void ExecuteTask(ActivateContext context)
        {
            // The task is single-select, so only one session is in the context.
            SessionCmo sessionCMO = (SessionCmo)context.Cmos[0];
            // The context extension must be this assembly's Extension, or the cast throws.
            StatusDialog.ShowFor((Extension)context.CMIExtension, sessionCMO.FarmName, sessionCMO.CpsSession);
        }
    }
}
