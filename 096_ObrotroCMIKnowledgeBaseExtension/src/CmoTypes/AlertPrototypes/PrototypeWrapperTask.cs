using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes
{
    /// <summary>
    /// This class wraps a task of an alert prototype.
    /// </summary>
	public class PrototypeWrapperTask : ICmiTask
    {
        /// <summary>
        /// Base task hidden by this wrapper.
        /// </summary>
        private ICmiTask m_baseTask;
        /// <summary>
        /// Gets or sets the base task.
        /// </summary>
        public ICmiTask BaseTask
	    {
            get
            {
                return m_baseTask;
            }
            set
            {
                // Changing the base task redirects an existing wrapper. The cache entry stays
                // keyed by the task it was created for.
                m_baseTask = value;
            }
	    }

        /// <summary>
        /// The text on the task menu, this is the most commonly displayed columns,
        /// so use an ordinary verb if possibleand capitalise the first letter.
        /// </summary>
        /// <value>Return inner task's localisedName.</value>
        public string LocalisedName
		{
			get
			{
                // Every property forwards to the base task, so the wrapper displays exactly like
                // it.
                return m_baseTask.LocalisedName;
			}
		}

        /// <summary>
        /// The description of the task.
        /// </summary>
        /// <value>Return inner task's LocalisedDescription.</value>
        public string LocalisedDescription
		{
			get
			{
                return m_baseTask.LocalisedDescription;
			}
		}

        /// <summary>
        /// Indicates whether this task should be shown when multiple objects
        /// in the details view are selected.
        /// </summary>
        /// <value>Return inner task's MultiSelectAllowed.</value>
        public bool MultiSelectAllowed
		{
            get
            {
                return m_baseTask.MultiSelectAllowed;
            }
		}

        /// <summary>
        /// Gets the small image.
        /// </summary>
        /// <value>Return inner task's SmallIcon.</value>
        public Image SmallIcon
		{
			get
			{
				return m_baseTask.SmallIcon;
			}
		}

		/// <summary>
		/// Gets the large image.
		/// </summary>
        /// <value>Return inner task's LargeIcon.</value>
		public Image LargeIcon
		{
			get
			{
				return m_baseTask.LargeIcon;
			}
		}

		/// <summary>
		/// True to show this task in the Result view task list.
		/// </summary>
        /// <value>Return inner task's CommonTask.</value>
		public bool CommonTask
		{
			get
			{
				return m_baseTask.CommonTask;
			}
		}
		/// <summary>
		/// Bigger number means higher priority
		/// </summary>
        /// <value>Return inner task's TaskPriority.</value>
		public int TaskPriority
		{    
			get
			{
				return m_baseTask.TaskPriority;
			}
		}

		/// <summary>
		/// Localised location for Task menu.
		/// </summary>
        /// <value>Return inner task's MenuLocationLocalisedName.</value>
		public string MenuLocationLocalisedName
		{
			get
			{
				return m_baseTask.MenuLocationLocalisedName;
			}
		}
		/// <summary>
		/// The name used to identify the child menu under New.
		/// </summary>
        /// <value>Return inner task's MMCNewMenuName.</value>
		public string MMCNewMenuName
		{
			get
			{
				return m_baseTask.MMCNewMenuName;
			}
		}
		/// <summary>
		/// The type of the task.
		/// </summary>
        /// <value>Return inner task's TaskType.</value>
		public TaskType TaskType
		{
			get
			{
				return m_baseTask.TaskType;
			}
		}

		/// <summary>
		/// The saved search hosting this search query.
		/// </summary>
        /// <value>Return inner task's SearchQuery.</value>
		public ICannedSearch SearchQuery
		{
			get
			{
				return m_baseTask.SearchQuery;
			}
		}
		/// <summary>
		/// Which field and value have been chosen for this control objects query state
		/// </summary>
        /// <value>Return inner task's SearchOperand.</value>
        public object SearchOperand
		{
			get
			{
				return m_baseTask.SearchOperand;
			}
		}

		/// <summary>
		/// Indicates whether to always open a new window or not
		/// </summary>
        /// <value>Return inner task's OpensInNewWindows.</value>
		public bool OpensInNewWindows
		{
			get
			{
				return m_baseTask.OpensInNewWindows;
			}
		}

		/// <summary>
		/// We create a view control that contains the inner alert prototype instead
		/// of the wrappers.
		/// </summary>
		/// <param name="extension">The extension.</param>
		/// <param name="theCmos">The KB alert prototype wrappers.</param>
		/// <returns>The base task's view control.</returns>
		public virtual UserControl CreateViewControl(
			ICmiExtension extension, CollectionOfICmo theCmos)
		{
			// Switchover the wrapped KB alert prototypes for inner alert prototype.
			CollectionOfICmo alertPrototypes = new CollectionOfICmo();
			// The base task only knows inner prototypes. Wrappers are swapped for their inner
			// prototype, other CMOs pass through unchanged, and the order is kept.
			foreach (ICmo o in theCmos)
			{
				if (o is PrototypeWrapperCmo)
				{
					alertPrototypes.Add(((PrototypeWrapperCmo)o).InnerAlertPrototype);
				}
				else
				{
					alertPrototypes.Add(o);
				}
			}
			// The view control is built from the unwrapped list, so it never sees this wrapper
			// type.
			return m_baseTask.CreateViewControl(extension, alertPrototypes);
		}

		/// <summary>
		/// We activate the base CMO task with the inner alert prototype instead of the
		/// wrapper.
        /// This callback is called after the user has clicked on the task.
		/// </summary>
		/// <param name="context">Pass back data to a framework active call.</param>
		/// <param name="extension">The extension.</param>
		/// <param name="theCmos">The CMO context this task has been activated on.</param>
		/// <returns>The task returned by the base task.</returns>
		public virtual ICmiTask Activate(
			object context, ICmiExtension extension, CollectionOfICmo theCmos)
		{
			// Switchover the wrapped KB alert prototypes for inner alert prototype.
			CollectionOfICmo alertPrototypes = new CollectionOfICmo();
			foreach (ICmo o in theCmos)
			{
				if (o is PrototypeWrapperCmo)
				{
					alertPrototypes.Add(((PrototypeWrapperCmo)o).InnerAlertPrototype);
				}
				else
				{
					alertPrototypes.Add(o);
				}
			}
			// The task returned by the base task is passed on as it is, without a wrapper.
			return m_baseTask.Activate(context, extension, alertPrototypes);
		}

		/// <summary> Get an instance of PrototypeWrapperTask wrapping a task.
		/// Always return the same instance for the same task.
		/// </summary>
		/// <param name="baseTask">The task to wrap.</param>
		/// <returns>The wrapping task instance.</returns>
		public static PrototypeWrapperTask Instance(ICmiTask baseTask)
		{
			// The Hashtable indexer returns null for a missing key, so a null result means no
			// wrapper exists yet. Keys use the base task's Equals and GetHashCode, and a null base
			// task makes the Hashtable throw.
			PrototypeWrapperTask task = 
				c_wrapperInstances[baseTask] as PrototypeWrapperTask;
			if (task == null)
			{
				task = new PrototypeWrapperTask(baseTask);
				// Entries are never removed, so each cached wrapper and its base task stay
				// reachable for the life of the process.
				c_wrapperInstances[baseTask] = task;
			}
			
			return task;
		}

		/// <summary>
		/// Hidden constructor to support singleton pattern.
        /// Wraps the basetask in this wrapper.
		/// </summary>
		private PrototypeWrapperTask(ICmiTask baseTask)
		{
			m_baseTask = baseTask;
		}

		/// <summary>
		/// This hashtable stores the instances of PrototypeWrapperTask that wrap the
		/// base tasks.
		/// </summary>
		static private Hashtable c_wrapperInstances = new Hashtable();
	}
}
