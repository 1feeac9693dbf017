using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;
using System;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixMissing
{
    /// <summary>
    /// Single shared type for all missing-hotfix rows. It is not a collection and has no tasks.
    /// </summary>
    public class HotfixMissingCmoType : ICboType
    {
        //===========================================================================
        // Data Members
        //===========================================================================
        #region Data Members

        private static HotfixMissingCmoType s_instance = new HotfixMissingCmoType();
        /// <summary>
        /// Never filled, so missing-hotfix rows show no tasks. Anything added here would apply to
        /// every such row, because they all share this instance.
        /// </summary>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        #endregion

        //===========================================================================
        // Methods
        //===========================================================================
        #region Methods
        #region Life-Time

        public HotfixMissingCmoType()
        {
        }

        #endregion
        #endregion

        #region Properties

        #region ICboType members

        /// <summary>
        /// Created eagerly when the class loads. HotfixMissingCmo always uses this instance, even
        /// though the constructor is public.
        /// </summary>
        public static HotfixMissingCmoType Instance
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
                // Loaded on every read, so it follows the current localisation.
                return LocalisedString.Load("SnapinGlobal_", "$Hotfix_Missing");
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
                // Matches the prefix of HotfixMissingCmo.GlobalObjectIdentifier; change both
                // together.
                return "HOTFIX_MISSING";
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
                return typeof(HotfixMissingCmo);
            }
        }
        #endregion
        #endregion
    }
}
