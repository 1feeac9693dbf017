using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    namespace Custom
    {
        /// <summary>
        /// This task enables users to manage any custom active content tasks already in existence.
        /// It invokes a dialog which enables the user to alter or remove existing tasks.
        /// </summary>
        public class ManageCustomDataTasks : BaseBasicTask
        {
            /// <summary>
            /// Owner of the custom task list that the dialog reads and replaces.
            /// </summary>
            private DWCmiExtension m_extension;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="extension">CMI extension associated with task</param>
            public ManageCustomDataTasks(DWCmiExtension extension) : 
                base("$ManageCustomActiveContentTasksMenuName",
                "$ManageCustomActiveContentTasksMenuDescription",
                2)
            {
                m_extension = extension;            
            }

            /// <summary>
            /// Invokes a dialog that enables the user to alter or remove any existing custom active content tasks
            /// </summary>
            /// <param name="scopeCmos">Scope that the task was selected within</param>
            /// <param name="context">DWPlugin for CMI is the only valid context</param>
            public override IActiveContentTask Activate(CollectionOfICmo scopeCmos, object context)
            {
                // The using block disposes the dialog whether or not the user confirms.
                using (ManageCustomMetricDataTasksDialog dialog = new ManageCustomMetricDataTasksDialog(scopeCmos, m_extension, context))
                {
                    dialog.SetMetricDataTasks(m_extension.CustomActiveContentTasks);

                    // Only OK changes anything. The whole list is replaced by the one the dialog
                    // returns, so cancelling leaves every task as it was.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Do something with the tasks that have been passed back
                        m_extension.CustomActiveContentTasks = dialog.GetUpdatedMetricDataTasks();
                    }
                }

                // Always null: the work is done by the modal dialog, and nothing is left for the
                // framework to run.
                return null;
            }
        }
    }
}
