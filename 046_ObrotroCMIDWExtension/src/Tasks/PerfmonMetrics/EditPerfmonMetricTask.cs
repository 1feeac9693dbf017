/*
 * Opens a configuration dialog for the selected performance monitor metrics from the details menu.
 * Activate hands the framework and the whole selection to MetricConfigDialog and shows it modally.
 * The dialog's result is ignored, so whatever happens to the edits happens inside the dialog. The
 * protected constructor lets the server-default edit task reuse this Activate with different
 * permissions.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Forms.PerfmonMetric;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics
{
    public class EditPerfmonMetricTask : CmiBasicTask
    {
        /// <summary>
        /// Initializes a new instance of the EditPerfmonMetricTask class.
        /// </summary>
        protected EditPerfmonMetricTask()
            : base(MMCMenus.DETAILS, true, true, "$EditPerfMonMetricTaskName", "$EditPerfMonMetricTaskDescription")
        {
        }

        /// <summary>
        /// Gets the PLV permissions for this task
        /// </summary>
        public override IPLVPermissions Permissions
        {
            get { return plvPermissions; }
        }

        /// <summary>
        /// Performs the task - displays the MetricConfigDialog
        /// </summary>
        public override ICmiTask Activate(object context, DWCmiExtension extension, 
            CollectionOfICmo theObjects, 
            System.Collections.Specialized.StringCollection path, 
            ICmiFramework3 framework)
        {
            MetricConfigDialog dlg = new MetricConfigDialog(framework, theObjects);
            // Blocks until the dialog closes; OK and Cancel lead to the same null return.
            dlg.ShowDialog();
            
            return null;

        }


        #region members

        private static EditPerfmonMetricTask s_instance;

        /// <summary>
        /// Uses the monitoring-profile edit privilege; the server-default subclass hides this field
        /// with one that requires the alert configuration edit privilege.
        /// </summary>
        private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditMonProfiles,
            DWPermissions.None);

        /// <summary>
        /// Singleton instance retrieval
        /// </summary>
        public static EditPerfmonMetricTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new EditPerfmonMetricTask();
                }
                return s_instance;
            }
        }


        #endregion

    }
}
