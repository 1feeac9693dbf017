/*
 * Variant of the metric delete task for server-default monitoring. It inherits the confirmation,
 * removal and save logic unchanged and differs only in requiring the alert configuration edit
 * privilege instead of the monitoring-profile edit privilege.
 */
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics
{
    public class DeleteDefaultServerPerfmonMetricTask : DeletePerfmonMetricTask
    {

        #region members

        private static DeleteDefaultServerPerfmonMetricTask s_instance;

        private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio,
             CpsVersion.Ohio,
             DWPermissions.MFPrivilegeEditKcAlertConfig,
             DWPermissions.None);

        private DeleteDefaultServerPerfmonMetricTask()
        {
        }

        /// <summary>
        /// Gets the PLV permissions for this task
        /// </summary>
        public override IPLVPermissions Permissions
        {
            // This override returns the subclass's own field, so the base class's permissions are
            // not reported for this task.
            get { return plvPermissions; }
        }

        /// <summary>
        /// Singleton instance retrieval
        /// </summary>
        public static DeleteDefaultServerPerfmonMetricTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DeleteDefaultServerPerfmonMetricTask();
                }
                return s_instance;
            }
        }


        #endregion
    }
}
