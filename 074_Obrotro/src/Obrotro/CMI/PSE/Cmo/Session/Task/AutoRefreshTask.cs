using System.Collections.Generic;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Session.Dialogs;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.Session.Task
{
    /// <summary>
    /// Admin auto refresh.
    /// </summary>
    public class AutoRefreshTask : BasicTaskBase
    {
        /// <summary>
        /// Keyed by CMO type, so every object of one type shares a single task object.
        /// </summary>
        private static Dictionary<CmoTypeBase, AutoRefreshTask> s_instances =
            new Dictionary<CmoTypeBase, AutoRefreshTask>();

        private AutoRefreshTask(IsACommonTask common)
            : base(IsMultiSelectable.Yes,
                   common,
                   "$SessionAutoRefreshTaskName",
                   "$SessionAutoRefreshTaskDesc",
                   string.Empty)
        {
            // The task opens a modal dialog owned by the main window, so it has to run on the UI
            // thread.
            InvokeOnUIThread = true;
        }

        /// <summary>
        /// Overridden to do the refresh.
        /// </summary>
        /// <param name="context"></param>
        protected override void ExecuteTask(ActivateContext context)
        {
            AutoRefreshDialog dlg = new AutoRefreshDialog();
            dlg.Initialize((Extension)context.CMIExtension);
            dlg.ShowDialog(context.CMIExtension.MainWindow);
        }

        /// <summary>
        /// Provides access to a single instance per CMO type (i.e. task implementations are not cached per CMO instance).
        /// </summary>
        /// <param name="cmo">The CMO type for which to obtain a task instance.</param>
        /// <returns>Returns a task instance for the given CMO type.</returns>
        public static AutoRefreshTask Instance(CmoTypeBase cmo, IsACommonTask common)
        {
            // The common flag only takes effect on the first call for a type. Later calls return
            // the cached task whatever value is passed.
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new AutoRefreshTask(common);
            }

            return s_instances[cmo];
        }
    }
}
