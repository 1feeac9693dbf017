/*
 * Type descriptor for extra-hotfix server nodes, held as one statically created instance. Its task
 * collection starts empty and nothing adds to it.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes
{
    using System;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.HotfixExtension.Localisation;

    public class ExtraServerHotfixesCmoType : ICboType
    {
        /// <summary>
        /// Shared by every ExtraServerHotfixesCmo through its Tasks property, so anything added
        /// here would show on all of them.
        /// </summary>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        public ExtraServerHotfixesCmoType()
        {
        }

        public static ExtraServerHotfixesCmoType Instance { get { return s_instance; } }

        #region ICboType implementation
        public string LocalisedName { get { return LocalisedString.Load("SnapinGlobal_","$ExtraServerHotfixes"); } }

        public bool IsCollection { get { return false; } }

        public CollectionOfICmiTask Tasks { get { return m_tasks; } }

        /// <summary>
        /// Fixed internal type name, separate from the localised display name above.
        /// </summary>
        public string Name { get { return "EXTRASERVERHOTFIX"; } }

        public System.Type Type { get { return typeof(Cmos.ServerHotfixes.ExtraServerHotfixesCmo); } }
        #endregion

        /// <summary>
        /// The static initializer guarantees that Instance is set before first use.
        /// </summary>
        static ExtraServerHotfixesCmoType s_instance = new ExtraServerHotfixesCmoType();
    }
}
