using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    namespace Custom
    {
        /// <summary>
        /// This task enables users to create a new custom active content task.
        /// After invoking this task, a dialog is shown, which allows the user
        /// to specify the definition of the task, which comprises up to two counters
        /// whose values will be graphed.
        /// </summary>
        public class NewCustomTask : BaseBasicTask
        {
            /// <summary>
            /// Owner of the custom task list that a confirmed new task is added to.
            /// </summary>
            private DWCmiExtension m_extension;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="extension">CMI Extension associated with new task</param>
            public NewCustomTask(DWCmiExtension extension) : 
                base("$NewCustomMetricTaskMenuName",
                "$NewCustomMetricTaskMenuDescription",
                1)
            {
                m_extension = extension;            
            }

            /// <summary>
            /// Invokes a dialog that gathers the necessary information about the new task and
            /// then adds the task to the the list of custom active content tasks if the user selected
            /// 'OK' from the dialog.
            /// </summary>
            /// <param name="scopeCmos">Scope that the task was selected within</param>
            /// <param name="context">DWPlugin for CMI is the only valid context</param>
            public override IActiveContentTask Activate(CollectionOfICmo scopeCmos, object context)
            {
                // The using block disposes the dialog whether or not the user confirms.
                using (NewCustomMetricDataTaskDialog dialog = new NewCustomMetricDataTaskDialog(scopeCmos, m_extension, context))
                {
                    dialog.SetExistingCustomTasks(m_extension.CustomActiveContentTasks);

                    // Nothing is added unless the user confirms with OK.
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The count is read before Add, so the new task's priority offset equals
                        // its index in the list. The first task gets 0 (priority 5497) and the
                        // second gets 1 (priority 5496).
                        int customTaskCount = m_extension.CustomActiveContentTasks.Count;
                        m_extension.CustomActiveContentTasks.Add(
                            new CustomActiveContentTask(dialog.GetCustomTaskInfo(),
                                customTaskCount)
                                );
                    }
                }

                // Always null: the dialog does the work, and nothing is left for the framework to
                // run.
                return null;
            }
         }
    }
}
