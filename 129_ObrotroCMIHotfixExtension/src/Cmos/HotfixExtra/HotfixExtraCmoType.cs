using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;
using System;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixExtra
{
    /// <summary>
    /// Single shared type for all extra-hotfix rows. It is not a collection and has no tasks.
    /// </summary>
    public class HotfixExtraCmoType : ICboType
    {       
        #region Instance Data

        /// <summary>
        /// Created eagerly when the class loads. HotfixExtraCmo always uses this instance, even
        /// though the constructor is public.
        /// </summary>
        private static HotfixExtraCmoType s_instance = new HotfixExtraCmoType();
        /// <summary>
        /// Never filled, so extra-hotfix rows show no tasks.
        /// </summary>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        #endregion

        #region Public Instance Methods/Properties

        public HotfixExtraCmoType()
        {
        }

        #region ICboType members

        public static HotfixExtraCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }

        public string LocalisedName
        {
            get
            {
                return LocalisedString.Load("SnapinGlobal_", "$Hotfix_Extra");
            }
        }

        /// <summary>
        /// Is this a collection type i.e. has Cmos beneath it.
        /// </summary>
        public bool IsCollection
        {
            get
            {
                return false;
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
                // Matches the prefix of HotfixExtraCmo.GlobalObjectIdentifier.
                return "HOTFIX_EXTRA";
            }
        }

        /// <summary>
        /// Get the class type of the cmo type instance
        /// </summary>
        public Type Type
        {
            get
            {
                // Must stay the class whose CboType returns this instance.
                return typeof(HotfixExtraCmo);
            }
        }
        #endregion
        #endregion
    }
}
