/*
 * Server-default variant of the metric edit task. It reuses the inherited dialog-based Activate
 * and only swaps in the alert configuration edit privilege in place of the monitoring-profile one.
 */
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics
{
    public class EditServerDefaultPerfmonMetricTask : EditPerfmonMetricTask
    {

        #region members

        private static EditServerDefaultPerfmonMetricTask s_instance;

        private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditKcAlertConfig,
            DWPermissions.None);

        private EditServerDefaultPerfmonMetricTask()
        {
        }

        /// <summary>
        /// Gets the PLV permissions for this task
        /// </summary>
        public override IPLVPermissions Permissions
        {
            // Overridden so that the subclass's own field is reported rather than the hidden base
            // field.
            get { return plvPermissions; }
        }

        /// <summary>
        /// Singleton instance retrieval
        /// </summary>
        public static EditServerDefaultPerfmonMetricTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new EditServerDefaultPerfmonMetricTask();
                }
                return s_instance;
            }
        }


        #endregion

    }
}
