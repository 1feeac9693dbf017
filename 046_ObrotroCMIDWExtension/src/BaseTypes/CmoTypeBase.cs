/*
 * Describes one kind of CMO: its type name, its localised display name, whether it is a
 * collection, the runtime class that implements it, and the tasks offered on objects of that kind.
 * Tasks are added through AddTask, which either keeps each task's own priority or gives it one
 * from a descending counter. A second constructor builds a type from an inherited one. It takes
 * that type's names, collection flag and task collection but records a different runtime class.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.BaseTypes
{
    public abstract class CmoTypeBase : ICboType, IPLVPermissionsProvider
    {
        private readonly bool    m_isCollection;
        private readonly string  m_typeName;
        private readonly string  m_localisedNameKey;
        private readonly Type    m_actualClassType;
        private CollectionOfICmiTask m_tasks;

        protected CmoTypeBase(Type actualClassType, string typeName, string localisedNameKey)
            : this(actualClassType, typeName, localisedNameKey, false)
        {
        }

        /// <summary>
        /// Each instance starts at 60000, including one built from an inherited type, because the
        /// inherited counter is not copied. The first auto-assigned task gets 60000, the next
        /// 59999, and so on.
        /// </summary>
        private int m_TaskPriority = 60000;

        protected CmoTypeBase(Type actualClassType, string typeName, string localisedNameKey, bool isCollection)
        {
            m_actualClassType = actualClassType;
            m_typeName        = typeName;
            // Holds the loaded localised text rather than the key, and LocalisedName returns it
            // unchanged.
            m_localisedNameKey  = LocalisedString.Load(localisedNameKey);
            m_isCollection    = isCollection;
            m_tasks           = new CollectionOfICmiTask();
        }

        protected CmoTypeBase(Type actualClassType, CmoTypeBase theInheritedCmoType) 
        {
            m_actualClassType = actualClassType;
            m_typeName        = theInheritedCmoType.m_typeName;
            m_localisedNameKey  = theInheritedCmoType.m_localisedNameKey;
            m_isCollection    = theInheritedCmoType.m_isCollection;
            // Takes the inherited type's task collection object instead of creating a new one.
            m_tasks = theInheritedCmoType.m_tasks;
        }

        /// <summary>
        /// Implementations should always assign a CmiTask a prority in range: [1-10000]
        /// </summary>
        public void AddTask(CmiTaskBase task)
        {
            m_tasks.Add(task);
        }

        /// <summary>
        /// If the options are AddTaskOptions.AutoAssignPriority, then the tasks that are added have
        /// the tasks task priority overwritten so that tasks appear in the order they
        /// are added, however their priorities all stay >10000, which means fixed
        /// tasks will appear first in lists with dynamic tasks.
        /// </summary>
        public void AddTask(CmiTaskBase task, AddTaskOptions options)
        {
            if (options == AddTaskOptions.AutoAssignPriority)
            {
                // Post-decrement: the task receives the current counter value, then the counter
                // drops by one for the next task.
                task.TaskPriority = m_TaskPriority--;
            }

            m_tasks.Add(task);
        }

        public string Name
        {
            get
            {
                return m_typeName;
            }
        }

        public string LocalisedName
        {
            get
            {
			    return m_localisedNameKey;
            }
        }

        public bool IsCollection
        {
            get
            {
                return m_isCollection;
            }
        }

        public CollectionOfICmiTask Tasks
        {
            get
            {
                return m_tasks;
            }
        }

        public Type Type
        {
            get
            {
                return m_actualClassType;
            }
        }

        public virtual IPLVPermissions Permissions
        {
            get
            {
                return PLVPermissions.DefaultPLVPermissions;
            }
        }
    }
}
