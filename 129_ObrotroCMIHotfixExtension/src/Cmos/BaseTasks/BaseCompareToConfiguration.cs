/*
 * Abstract ICmiTask2 base for the configuration comparison task. Its name and description are
 * localised under the "Hotfix_Cmo_" prefix. It reports priority 3010, the node-list task type,
 * single selection, and no view, icons or search. Subclasses supply the five-argument Activate,
 * the menu location and CommonTask. The explicit ICmiTask.Activate returns null, so activation
 * through the older interface does nothing.
 */
using Obrotro.CMI.CmiInterface;
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Views;
using Obrotro.CMI;
using Obrotro.CMI.HotfixExtension.Dialogs;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixConfiguration;
using Obrotro.CMI.HotfixExtension.Localisation;
using System.Collections.Specialized;

namespace Obrotro.CMI.HotfixExtension.Cmos.BaseTasks
{
    public abstract class BaseCompareToConfiguration : ICmiTask2
    {
        #region ICmiTask Members

        /// <summary>
        /// The ICmiTask2 entry point that also receives the node path and the framework; its
        /// behaviour is left entirely to the subclass.
        /// </summary>
        public abstract ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework);

        public string LocalisedName
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$ComparisonTask"); }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public string LocalisedDescription
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$ComparisonTask_Description"); }
        }

        /// <summary>
        /// The highest of the task priorities in these base classes, which range from 3001 to 3010.
        /// </summary>
        public int TaskPriority
        {
            get { return 3010; }
        }

        /// <summary>
        /// Returns null: this node-list task acts through Activate and has no view control.
        /// </summary>
        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            return null;
        }

        public TaskType TaskType
        {
            get { return TaskType.NodeListTask; }
        }

        public abstract string MenuLocationLocalisedName
        {
            get;
        }

        public string MMCNewMenuName
        {
            get { return null; }
        }

        public System.Drawing.Image LargeIcon
        {
            get { return null; }
        }

        public System.Drawing.Image SmallIcon
        {
            get { return null; }
        }

        public bool OpensInNewWindows
        {
            get { return false; }
        }

        public ICannedSearch SearchQuery
        {
            get { return null; }
        }

        public abstract bool CommonTask
        {
            get;
        }

        public bool MultiSelectAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// An explicit implementation, so it is reached only through an ICmiTask reference and
        /// never runs the subclass's Activate.
        /// </summary>
        ICmiTask ICmiTask.Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }
        #endregion
    }
}
