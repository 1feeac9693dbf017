/*
 * Abstract ICmiTask2 base for the task that creates a new comparison configuration. The
 * five-argument Activate ignores its arguments, opens a fresh CompareFileEditor as a modal dialog
 * and returns null. The explicit ICmiTask.Activate returns null without opening anything. All
 * other members return fixed values, except the menu location and CommonTask, which subclasses
 * supply.
 */
using System.Windows.Forms;
using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension.Dialogs;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixConfiguration;
using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
using Obrotro.CMI.HotfixExtension.Localisation;
using System.Collections.Specialized;

namespace Obrotro.CMI.HotfixExtension.Cmos.BaseTasks
{
    public abstract class BaseNewConfigurationFile : ICmiTask2
    {
        #region ICmiTask Members

        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            // ShowDialog blocks until the user closes the editor, and only then does Activate
            // return null. A new editor is created for each activation.
            new CompareFileEditor().ShowDialog();
            return null;
        }

        public string LocalisedName
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$NewConfigurationTask"); }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public string LocalisedDescription
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$NewConfigurationTask_Description"); }
        }


        /// <summary>
        /// Shares priority 3005 with the detailed view task.
        /// </summary>
        public int TaskPriority
        {
            get { return 3005; }
        }

        /// <summary>
        /// Returns null: the work happens in the dialog, not in a view control.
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
        /// Explicit implementation: a caller holding only an ICmiTask reference gets null and no
        /// dialog opens.
        /// </summary>
        ICmiTask ICmiTask.Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }
        #endregion
    }
}
