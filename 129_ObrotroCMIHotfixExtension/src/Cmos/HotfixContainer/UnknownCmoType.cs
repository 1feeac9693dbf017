using Obrotro.CMI.CmiInterface;
using System;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer
{
	/// <summary>
	/// Fallback type that HotfixContainerCmo uses when its saved type name is not registered. It
	/// reports the saved name, localised name and collection flag unchanged.
	/// </summary>
	public class UnknownCmoType : ICboType
    {
        #region Construction

        public UnknownCmoType(string name, string localisedName, bool isCollection)
        {
            m_name = name;
            m_localisedName = localisedName;
            m_isCollection = isCollection;
        }

        #endregion

        #region Instance Data

        private string m_name;
        private string m_localisedName;
        private bool m_isCollection;
        /// <summary>
        /// Never filled, so objects of an unknown type offer no tasks.
        /// </summary>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        #endregion

        #region Public Instance Methods/Properties

        #region ICboType members

        public string LocalisedName
        {
            get
            {
                return m_localisedName;
            }
        }

        /// <summary>
        /// Is this a collection type i.e. has Cmos beneath it.
        /// </summary>
        public bool IsCollection
        {
            get
            {
                return m_isCollection;
            }
        }

        /// <summary>
        /// Get the collection of tasks that can operate on objects of this type =none for bad type
        /// </summary>
        public CollectionOfICmiTask Tasks
        {
            get
            {
                return m_tasks;
            }
        }

        /// <summary>
        /// Get the name of the cmo type resides within the ICboTypeCollection object parent.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// Get the class type of the cmo type instance
        /// </summary>
        public Type Type
        {
            get
            {
                // Always HotfixContainerCmo whatever the name, because only that class creates
                // this type.
                return typeof(HotfixContainerCmo);
            }
        }

        #endregion

        #endregion
    }
}
