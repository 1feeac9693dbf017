/*
 * Menu separator entry that wraps another active content task. It reports the name "-" and a
 * priority one below the wrapped task, so it sorts next to that task. Every other member, settings
 * included, is forwarded to the wrapped task.
 */
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;


namespace Obrotro.CMI.DWExtension.Tasks
{
    public class TaskSeparator : IActiveContentTask
    {
        /// <summary>
        /// Each member dereferences this task, so a null task makes them throw
        /// NullReferenceException.
        /// </summary>
        private IActiveContentTask insertAfterTask;

        public TaskSeparator(IActiveContentTask insertAfter)
        {
            insertAfterTask = insertAfter;
        }


        #region IActiveContentTask Members

        public object ActiveContentSettings
        {
            get
            {
                // Reading or assigning settings works on the wrapped task's settings; the
                // separator holds none of its own.
                return insertAfterTask.ActiveContentSettings;
            }
            set
            {
                insertAfterTask.ActiveContentSettings = value;
            }
        }

        public int TaskPriority
        {
            // Example: wrapping a single-bar task at 6200 gives 6199, which puts the separator
            // right next to it unless another task also uses 6199.
            get { return insertAfterTask.TaskPriority - 1; }
        }

        public string LocalisedName
        {
            get
            {
                // one dash used to indicate a menu separator depending on the type of CMO underwhich the task is registered
                return "-";
            }
        }

        public string LocalisedDescription
        {
            get { return string.Empty; }
        }

        public bool EditActiveContentSettings(ICmiExtension iCmiExtension, ref object settings)
        {
            // Editing goes to the wrapped task, so editing the separator edits that task's
            // settings.
            return insertAfterTask.EditActiveContentSettings(iCmiExtension, ref settings);
        }

        public Image LargeIcon
        {
            get { return insertAfterTask.LargeIcon; }
        }

        public CollectionOfICboType CmoTypeMask
        {
            get { return insertAfterTask.CmoTypeMask; }
        }

        public string MenuLocationLocalisedName
        {
            get { return insertAfterTask.MenuLocationLocalisedName; }
        }

        public bool ShowEditLink
        {
            get { return insertAfterTask.ShowEditLink; }
        }

        public Image SmallIcon
        {
            get { return insertAfterTask.SmallIcon; }
        }

        public Control GetActiveContentLegend(ICmiExtension iCmiExtension, object settings)
        {
            return insertAfterTask.GetActiveContentLegend(iCmiExtension, settings);
        }

        #endregion
    }
}
