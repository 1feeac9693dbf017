using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.BaseTypes
{
    /// <summary>
    /// Derive from this class to implement tasks for adding to CmoTypes. Rather than deriving from ICmiTask directly.
    /// </summary>
    public class CmiTaskBase : ICmiTask2, IPLVPermissionsProvider
    {
        /// <summary>
        /// Name, description and menu names are kept already localised. Callers pass localisation
        /// keys.
        /// </summary>
        private TaskType       m_TaskType;
        private int            m_TaskPriority;
        private bool           m_MultiSelectAllowed;
        private bool           m_CommonTask;
        private string         m_LocalisedName;
        private string         m_LocalisedDescription;
        private ICannedSearch  m_SearchQuery;
		private string		   m_newMenuName;
        private bool m_opensInNewWindow;

        /// <summary>
        /// Leaves SearchQuery null. Search tasks set it themselves after construction.
        /// </summary>
        protected CmiTaskBase(TaskType taskType, int taskPriority, bool multiSelectAllowed, bool commonTask, string localisedName, string localisedDescription)
            : this(taskType, taskPriority, multiSelectAllowed, commonTask, localisedName, localisedDescription, null)
        {
        }

        /// <summary>
        /// Starts empty, not null. m_newMenuName stays null until SetMmcNewMenuName is called.
        /// </summary>
        string m_menuLocalisedName = string.Empty;

        protected CmiTaskBase(TaskType taskType, int taskPriority, bool multiSelectAllowed, bool commonTask, string localisedName, string localisedDescription, ICannedSearch searchQuery)
        {
            m_TaskType             = taskType;
            m_TaskPriority         = taskPriority;
            m_MultiSelectAllowed   = multiSelectAllowed;
            m_CommonTask           = commonTask;
            // Keys are loaded once here, not on each read of the properties.
            m_LocalisedName        = LocalisedString.Load(localisedName);
            m_LocalisedDescription = LocalisedString.Load(localisedDescription);
            m_SearchQuery          = searchQuery;

            // 'Commontask' has no meaning for claim search tasks.
            if (m_TaskType == TaskType.ClaimCannedSearch)
                m_CommonTask = false;
        }

        /// <summary>
        /// A graphic that can be displayed next to the task.
        /// </summary>
        public virtual Image SmallIcon
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// A larger graphic for the task.
        /// </summary>
        public virtual Image LargeIcon
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Whether the task's view is opened in a new window. Default is false.
        /// </summary>
        public virtual bool OpensInNewWindows
        {
            // False unless a derived task or caller sets it, since the field starts at the bool
            // default.
            get { return m_opensInNewWindow; }
            set { m_opensInNewWindow = value; }
        }

        /// <summary>
        /// A name indicating the custom menu structure where this task can be found.
        /// </summary>
        public virtual string MenuLocationLocalisedName
        {
            get
            {
                return m_menuLocalisedName;
            }
        }

        /// <summary>
        /// Set menu 'location' name for this task. (Sets <see cref="MenuLocationLocalisedName"/>).
        /// </summary>
        /// <param name="menuNameLocalisationKey">Localisation key of the menu name.</param>
        protected void SetMenuLocationLocalisedName(string menuNameLocalisationKey)
        {
            m_menuLocalisedName = LocalisedString.Load(menuNameLocalisationKey);
        }

        /// <summary>
        /// Name of this task in the MMC new menu.
        /// </summary>
        public virtual string MMCNewMenuName
        {
            get
            {
                // Null until SetMmcNewMenuName is called.
                return m_newMenuName;
            }
        }

        /// <summary>
        /// Set nice MMC new menu name for this task. (Sets <see cref="MMCNewMenuName"/>).
        /// </summary>
        /// <param name="menuNameLocalisationKey">Localisation key of the menu name.</param>
        protected void SetMmcNewMenuName(string menuNameLocalisationKey)
        {
            m_newMenuName = LocalisedString.Load(menuNameLocalisationKey);
        }

        /// <summary>
        /// An object that is supplied along with the search of this task. Defaults to null.
        /// </summary>
        public virtual object SearchOperand
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// For all Task types besides ViewTask
        /// </summary>
        public virtual UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            return null;
        }

        /// <summary>
        /// Only for ClaimSearchTask
        /// </summary>
        public ICmiTask Activate(
            object context, ICmiExtension extension, CollectionOfICmo theCmos)
        {
            // This overload always throws and is not virtual, so derived tasks cannot replace it.
            throw new ApplicationException("This method should never be called");
        }

        /// <summary>
        /// Only for ActionTask
        /// </summary>
        public virtual ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            // Returns null by default. CmiBasicTask overrides this to forward to its typed
            // overload.
            return null;
        }

        public TaskType TaskType
        {
            get
            {
                return m_TaskType;
            }
        }

        public int TaskPriority
        {
            get
            {
                return m_TaskPriority;
            }
            // CmoTypeBase.AddTask uses this setter with SetTaskPriority to overwrite the priority
            // given at construction.
            set
            {
                m_TaskPriority = value;
            }
        }

        public bool MultiSelectAllowed
        {
            get
            {
                return m_MultiSelectAllowed;
            }
        }

        public bool CommonTask
        {
            // Always false for ClaimCannedSearch tasks, whatever value was passed to the
            // constructor.
            get
            {
                return m_CommonTask;
            }
        }

        public string LocalisedName
        {
            get
            {
                return m_LocalisedName;
            }
        }

        public string LocalisedDescription
        {
            get
            {
                return m_LocalisedDescription;
            }
        }

        public ICannedSearch SearchQuery
        {
            get
            {
                return m_SearchQuery;
            }
            set
            {
                m_SearchQuery = value;
            }
        }

        public virtual IPLVPermissions Permissions
        {
            get
            {
                // Default permissions. Derived tasks override this to restrict who sees the task.
                return PLVPermissions.DefaultPLVPermissions;
            }
        }
    }
}
