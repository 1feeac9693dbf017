/*
 * Abstract ICboType base whose constructor stores the given task collection and System.Type;
 * read-only properties expose them along with a name, a localised name and a collection flag.
 */
using System;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.HotfixInterface.Data
{
	public abstract class BaseCmoType : ICboType
	{
        protected CollectionOfICmiTask m_tasks;
        /// <summary>
        /// The constructor leaves these three fields at null and false, so a derived class must
        /// assign them.
        /// </summary>
        protected string m_localizedName;
        protected bool m_isCollection;
        protected string m_name;
        protected Type m_type;

        public BaseCmoType(CollectionOfICmiTask tasks, Type type)
        {
            m_tasks = tasks;
            m_type = type;
        }

        public string LocalisedName { get { return m_localizedName; } }
        public bool IsCollection { get { return m_isCollection; } }
        public CollectionOfICmiTask Tasks { get { return m_tasks; } }
        public string Name {get { return m_name; }}
        public System.Type Type {get { return m_type; }}
    }
}
