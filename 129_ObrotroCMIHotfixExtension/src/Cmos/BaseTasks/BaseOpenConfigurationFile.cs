/*
 * Abstract ICmiTask2 base for the task that opens an existing comparison configuration. The
 * five-argument Activate ignores its arguments, creates a fresh CompareFileEditor, calls its
 * OpenFromFile and returns null. The explicit ICmiTask.Activate returns null without creating an
 * editor. All other members return fixed values, except the menu location and CommonTask, which
 * subclasses supply.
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
    public abstract class BaseOpenConfigurationFile : ICmiTask2
    {
        #region ICmiTask Members

        //this method is added to ICmiTask2
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            // Each activation builds a new editor. Activate returns only after OpenFromFile
            // returns, and it always returns null.
            new CompareFileEditor().OpenFromFile();
            return null;
        }

        public string LocalisedName
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$OpenConfigurationTask"); }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public string LocalisedDescription
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$OpenConfigurationTask_Description"); }
        }

        /// <summary>
        /// Priority 3003 places this task between the result view (3001) and the summary view
        /// (3004).
        /// </summary>
        public int TaskPriority
        {
            get { return 3003; }
        }

        /// <summary>
        /// Returns null: this node-list task has no view of its own.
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
        /// Explicit implementation, reached only through an ICmiTask reference; it never calls
        /// OpenFromFile.
        /// </summary>
        ICmiTask ICmiTask.Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }

        #endregion
    }
}
