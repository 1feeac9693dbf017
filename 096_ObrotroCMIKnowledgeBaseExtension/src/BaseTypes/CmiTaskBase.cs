/*
 * Supplies a base task object that stores the fixed attributes a console task reports (type,
 * priority, multi-select, common-task flag, localised name and description, optional canned
 * search) and answers the remaining ICmiTask members with empty defaults that subclasses override.
 * BaseSearchTask builds on it as a task that is its own canned search: it fixes the type to
 * SearchResultSingle and points SearchQuery at itself, so derived classes only need to implement
 * Search. Because the constructor clears the common-task flag for SearchResultSingle, every
 * BaseSearchTask reports CommonTask as false even though it passes true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.KnowledgeBaseExtension.BaseTypes
{
	/// <summary>
	/// Base types used by this console extension.
	/// </summary>
	public class CmiTaskBase : ICmiTask2, ICmiTask
	{
		#region Data
		private TaskType m_TaskType;
		private int  m_TaskPriority;
		private bool m_MultiSelectAllowed;
		private bool m_CommonTask;
		private string	m_LocalisedName;
		private string	m_LocalisedDescription;
		private ICannedSearch m_SearchQuery;
		#endregion

		//You would not use this constructor to generate a canned search, as a spell out
		//the ICannedSearch interface to provide this functionality. This constructor should
		//always be used for other task types.
		protected CmiTaskBase(TaskType taskType, int taskPriority, bool multiSelectAllowed, bool commonTask, string localisedName, string localisedDescription) :this(taskType, taskPriority, multiSelectAllowed, commonTask, localisedName, localisedDescription, null) {}
		/// <summary>
		/// Every stored value comes straight from the arguments; the six-argument overload reaches
		/// here with a null search query.
		/// </summary>
		protected CmiTaskBase(TaskType taskType, int taskPriority, bool multiSelectAllowed, bool commonTask, string localisedName, string localisedDescription, ICannedSearch searchQuery)
		{
			m_TaskType = taskType;
			m_TaskPriority  = taskPriority;
			m_MultiSelectAllowed = multiSelectAllowed;
			m_CommonTask   = commonTask;
			m_LocalisedName = localisedName;
			m_LocalisedDescription = localisedDescription;

			m_SearchQuery = searchQuery;

            //Common tasks are never for single search results.
			if ( m_TaskType == TaskType.SearchResultSingle )
			{
				// Overrides whatever commonTask was passed, so the true supplied by BaseSearchTask
				// ends up false.
				m_CommonTask = false;
			}

		}

		//
		// ICmiTask
		//
		public virtual System.Drawing.Image SmallIcon
		{
			get
			{
				return null;
			}
		}
		public virtual System.Drawing.Image LargeIcon
		{
			get
			{
				return null;
			}
		}
		public virtual bool OpensInNewWindows
		{
			get
			{
				return false;
			}
		}
		public virtual string MenuLocationLocalisedName
		{
			get
			{
				return String.Empty;
			}
		}

		public virtual string MMCNewMenuName
		{
			get
			{
				return null;
			}
		}

		public virtual object SearchOperand
		{
			get
			{
				return null;
			}
		}

        /// <summary>
        /// The default supplies no view control; subclasses override this to provide one.
        /// </summary>
        public virtual UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
		{
			return null;
		}

		public ICmiTask Activate( object context, ICmiExtension extension, CollectionOfICmo theCmos )
		{
			// This three-argument overload is not virtual and always throws, so callers and
			// subclasses must go through the five-argument overload below.
			throw new System.ApplicationException ( "This method should never be called" );
		}

		public virtual ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
		{
			// The default activation returns no follow-on task.
			return null;
		}

		//
		// ICmiTask2
		//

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
			set
			{
				// Apart from SearchQuery, this is the only attribute that can change after
				// construction.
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
    }

    public abstract class BaseSearchTask : CmiTaskBase, ICannedSearch
    {
        public BaseSearchTask(int taskPriority, bool multiSelect, string localisedName, string localisedDescription)
            : base(TaskType.SearchResultSingle, taskPriority, multiSelect, true, localisedName, localisedDescription, null)
        {
            // This is set in the body rather than passed to the base constructor, because the
            // base-call argument list cannot use this; afterwards SearchQuery returns the task
            // itself.
            this.SearchQuery = this;
        }

        public virtual int Priority
        {
            get
            {
                return 0;
            }
        }

        public virtual string Name
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Derived search tasks supply the actual search; everything else has a default.
        /// </summary>
        public abstract SearchStatus Search(ISearchContext ctx, ICmiExtension extension);
    }
}
