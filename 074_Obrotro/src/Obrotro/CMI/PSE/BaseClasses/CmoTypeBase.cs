namespace Obrotro.CMI.PSE.BaseClasses
{
    using System;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
    using Obrotro.CMI.PSE.Utils;

    /// <summary>
    /// Base class that all types should derive from.
    /// </summary>
    public abstract class CmoTypeBase : ICboType
    {
        /// <summary>
        /// Gap between automatically assigned priorities: tasks added through AddTask(task) get
        /// 7991, 7961, 7931 and so on, in call order.
        /// </summary>
        private const int TASK_PRIORITY_OFFSET = 30;
        /// <summary>
        /// Priority given to the first task added without an explicit priority.
        /// </summary>
        private const int INITIAL_TASK_PRIORITY = 7991;
        private readonly bool m_isCollection;
        private readonly CmoTypeName m_typeName;
        private readonly string m_typeNameString;
        private readonly string m_localisedName;
        private readonly Type m_actualClassType;
        private CollectionOfICmiTask m_tasks;
        /// <summary>
        /// This counter belongs to each instance and is not shared. A type built from
        /// theInheritedCmoType restarts at 7991, even though it shares that type's task list.
        /// </summary>
        private int m_nextTaskPriority = CmoTypeBase.INITIAL_TASK_PRIORITY;

        // PSE Subsystem constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CmoTypeBase"/> class.
        /// </summary>
        /// <param name="actualClassType">Type of the actual class.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="localSubsystem">The local subsystem.</param>
        /// <param name="localLocalisedNameKey">The local localised name key.</param>
        protected CmoTypeBase(Type actualClassType, CmoTypeName typeName, PSESubsystem localSubsystem, string localLocalisedNameKey)
            :
            this(actualClassType, typeName, localSubsystem, localLocalisedNameKey, false)
        {
        }

        // PSE Subsystem constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CmoTypeBase"/> class.
        /// </summary>
        /// <param name="actualClassType">Type of the actual class.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="localSubsystem">The local subsystem.</param>
        /// <param name="localLocalisedNameKey">The local localised name key.</param>
        /// <param name="isCollection">if set to <c>true</c> [is collection].</param>
        protected CmoTypeBase(Type actualClassType, CmoTypeName typeName, PSESubsystem localSubsystem, string localLocalisedNameKey, bool isCollection)
        {
            m_actualClassType = actualClassType;
            m_typeName = typeName;
            // Cached once, so Name returns this string rather than converting on every call.
            m_typeNameString = m_typeName.ToString();
            // These constructors resolve the name key within the given subsystem; the global ones
            // use ResString.GetGlobal.
            m_localisedName = ResString.Get(localSubsystem, localLocalisedNameKey);
            m_isCollection = isCollection;
            m_tasks = new CollectionOfICmiTask();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmoTypeBase"/> class.
        /// </summary>
        /// <param name="actualClassType">Type of the actual class.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="globalLocalisedNameKey">The global localised name key.</param>
        protected CmoTypeBase(Type actualClassType, CmoTypeName typeName, string globalLocalisedNameKey)
            :
            this(actualClassType, typeName, globalLocalisedNameKey, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmoTypeBase"/> class.
        /// </summary>
        /// <param name="actualClassType">Type of the actual class.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="globalLocalisedNameKey">The global localised name key.</param>
        /// <param name="isCollection">if set to <c>true</c> [is collection].</param>
        protected CmoTypeBase(Type actualClassType, CmoTypeName typeName, string globalLocalisedNameKey, bool isCollection)
        {
            m_actualClassType = actualClassType;
            m_typeName = typeName;
            m_typeNameString = m_typeName.ToString();
            m_localisedName = ResString.GetGlobal(globalLocalisedNameKey);
            m_isCollection = isCollection;
            m_tasks = new CollectionOfICmiTask();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmoTypeBase"/> class.
        /// </summary>
        /// <param name="actualClassType">Type of the actual class.</param>
        /// <param name="theInheritedCmoType">The one to inherit from.</param>
        protected CmoTypeBase(Type actualClassType, CmoTypeBase theInheritedCmoType)
        {
            if (theInheritedCmoType == null)
            {
                throw new ArgumentNullException("theInheritedCmoType");
            }

            m_actualClassType = actualClassType;
            m_typeName = theInheritedCmoType.m_typeName;
            m_typeNameString = m_typeName.ToString();
            m_localisedName = theInheritedCmoType.m_localisedName;
            m_isCollection = theInheritedCmoType.m_isCollection;
            // This is the same collection instance, not a copy, so tasks added through either type
            // appear in both.
            m_tasks = theInheritedCmoType.m_tasks;
        }

        /// <summary>
        /// Adds the task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <exception cref="System.ArgumentNullException">The task must not be null.</exception>
        protected void AddTask(TaskBase task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            // Always overwrites any priority the task already had, then moves the counter down for
            // the next call.
            task.TaskPriority = m_nextTaskPriority;
            m_nextTaskPriority -= CmoTypeBase.TASK_PRIORITY_OFFSET;
            m_tasks.Add(task);
        }

        /// <summary>
        /// Adds the task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="taskPriority">The task priority.</param>
        /// <exception cref="System.ArgumentNullException">The task must not be null.</exception>
        protected void AddTask(TaskBase task, int taskPriority)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            int taskPriorityOld = task.TaskPriority;

            // -1 marks a task with no priority yet. A task that already has one keeps it, and
            // taskPriority is ignored. The automatic counter is not advanced here.
            if (taskPriorityOld == -1)
            {
                task.TaskPriority = taskPriority;
            }

            m_tasks.Add(task);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return m_typeNameString; }
        }

        /// <summary>
        /// Gets the name of the localised.
        /// </summary>
        /// <value>The name of the localised.</value>
        public string LocalisedName
        {
            get { return m_localisedName; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is collection.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is collection; otherwise, <c>false</c>.
        /// </value>
        public bool IsCollection
        {
            get { return m_isCollection; }
        }

        /// <summary>
        /// Gets the tasks.
        /// </summary>
        /// <value>The tasks.</value>
        public CollectionOfICmiTask Tasks
        {
            get { return m_tasks; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type
        {
            get
            {
                return m_actualClassType;
            }
        }
    }
}
