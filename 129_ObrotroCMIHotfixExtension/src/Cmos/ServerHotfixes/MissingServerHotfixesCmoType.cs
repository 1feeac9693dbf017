/*
 * Type descriptor for missing-hotfix server nodes, held as one statically created instance. Its
 * task list is empty because nothing adds to it.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes
{
    using System;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.HotfixExtension.Localisation;

    public class MissingServerHotfixesCmoType : ICboType
    {
        /// <summary>
        /// Shared by every MissingServerHotfixesCmo through Tasks, so any later addition would
        /// appear on all of them.
        /// </summary>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        public MissingServerHotfixesCmoType()
        {
        }

        public static MissingServerHotfixesCmoType Instance { get { return s_instance; } }

        #region ICboType implementation
        public string LocalisedName { get { return LocalisedString.Load("SnapinGlobal_","$MissingServerHotfixes"); } }

        public bool IsCollection { get { return false; } }

        public CollectionOfICmiTask Tasks { get { return m_tasks; } }

        /// <summary>
        /// Fixed internal type name, separate from the localised LocalisedName.
        /// </summary>
        public string Name { get { return "MISSINGSERVERHOTFIX"; } }

        public System.Type Type { get { return typeof(Cmos.ServerHotfixes.MissingServerHotfixesCmo); } }
        #endregion

        /// <summary>
        /// Built by the static initializer, so Instance has a value from first use.
        /// </summary>
        static MissingServerHotfixesCmoType s_instance = new MissingServerHotfixesCmoType();
    }
}
