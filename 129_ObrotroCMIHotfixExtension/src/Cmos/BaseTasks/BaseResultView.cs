/*
 * Abstract object task that shows the outcome of a configuration comparison. Other code in the
 * assembly stores three collections through the internal properties: the configurations, the
 * missing hotfixes and the extra hotfixes. CreateViewControl passes whatever is stored at that
 * moment to a new Results control and ignores its own arguments. The properties therefore have to
 * be set before the framework asks for the view. Unlike the other base tasks, CommonTask is fixed
 * to false here, so subclasses supply only the menu location.
 */
using Obrotro.CMI.CmiInterface;
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Views;
using Obrotro.CMI;
using Obrotro.CMI.HotfixExtension.Dialogs;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.BaseTasks
{
    public abstract class BaseResultView : ICmiTask
    {
        //cache a result here to pass into ResultView control
        CollectionOfHotfixConfiguration m_hotfixConfigurations;
        /// <summary>
        /// Missing hotfix entries cached for the view; stays null until MissingHotfixes is set.
        /// </summary>
        CollectionOfMissingHotfixConfiguration m_missingHotfixes;     
        /// <summary>
        /// Extra hotfixes cached for the view; stays null until ExtraHotfixes is set.
        /// </summary>
        CollectionOfHotfix m_extraHotfixes;

        /// <summary>
        /// Internal accessors form the only way to load the cached results; nothing in this class
        /// fills them.
        /// </summary>
        internal CollectionOfHotfixConfiguration HotfixConfigurations
        {
            get { return m_hotfixConfigurations; }
            set { m_hotfixConfigurations = value; }
        }

        internal CollectionOfMissingHotfixConfiguration MissingHotfixes
        {
            get { return m_missingHotfixes; }
            set { m_missingHotfixes = value; }
        }

        internal CollectionOfHotfix ExtraHotfixes
        {
            get { return m_extraHotfixes; }
            set { m_extraHotfixes = value; }
        }


        #region ICmiTask Members

        public string LocalisedName
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$Comparison_Result_View"); }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public string LocalisedDescription
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$Comparison_Result_View_Description"); }
        }

        /// <summary>
        /// The lowest task priority among these base classes.
        /// </summary>
        public int TaskPriority
        {
            get { return 3001; }
        }

        /// <summary>
        /// Each call builds a new Results from the three collections held at that moment; the
        /// extension and selection arguments are not used.
        /// </summary>
        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            return new Results(m_hotfixConfigurations, m_missingHotfixes, m_extraHotfixes);
        }

        public TaskType TaskType
        {
            get { return TaskType.ObjectTask; }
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

        /// <summary>
        /// Fixed to false here, whereas the other base tasks leave CommonTask to subclasses.
        /// </summary>
        public bool CommonTask
        {
            get { return false; }
        }

        //this property is added for ICmiTask2
        public bool MultiSelectAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// Returns null: the result is shown through CreateViewControl.
        /// </summary>
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }

        #endregion
    }
}
