/*
 * Base for view tasks that fixes the task type to ViewTask and marks it a common task, so derived
 * classes only supply the view control.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.BaseTypes
{
    public abstract class CmiViewTask : CmiTaskBase
    {
        public CmiViewTask(  int taskPriority, bool multiSelect, string localisedName, string localisedDescription)
            : base(TaskType.ViewTask, taskPriority, multiSelect, true, localisedName, localisedDescription)
        {
        }

        public abstract override UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos);

    }
}
