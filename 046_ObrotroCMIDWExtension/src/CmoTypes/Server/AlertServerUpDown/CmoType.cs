namespace Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown
{
    using System;
    using Obrotro.CMI;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.DWExtension;
    using Obrotro.CMI.DWExtension.BaseTypes;

    /// <summary>
    /// DWCmoType for the RM alerts
    /// </summary>
    public class CmoType : ICboType
    {
        #region Singleton

        /// <summary>
        /// Static constructor to initialise instance.
        /// </summary>
        static CmoType()
        {
            c_instance = new CmoType();
        }

        /// <summary>
        /// The instance of this class.
        /// </summary>
        private static CmoType c_instance;

        /// <summary>
        /// Gets the only instance of this class.
        /// </summary>
        public static CmoType Instance
        {
            get
            {
                return c_instance;
            }
        }

        #endregion Singleton

        #region ICboType Members

        /// <summary>
        /// Gets the name of the CmiObject.
        /// </summary>
        public string Name
        {
            get
            {
                return "RMSERVERUPDOWNALERT";
            }
        }

        /// <summary>
        /// Gets the localised name of the CmiObject.
        /// </summary>
        public string LocalisedName
        {
            get
            {
                return string.Empty; // if needed a string ID can be added here to the Strings_en-us.resx file
            }
        }

        /// <summary>
        /// Gets a value indicating whether this CmiObject is a collection or not.
        /// </summary>
        public bool IsCollection
        {
            get
            {
                return false;
            }
        }

        private CollectionOfICmiTask m_allTasks;

        /// <summary>
        /// Gets the tasks available for this CmiObject.
        /// </summary>
        public CollectionOfICmiTask Tasks
        {
            get
            {
                return m_allTasks;
            }
        }

        #endregion ICboType Members

        private readonly Guid m_Guid;

        /// <summary>
        /// Gets the CmoType's GUID.
        /// </summary>
        public Guid AlertGUID
        {
            get
            {
                return m_Guid;
            }
        }

        /// <summary>
        /// The underlying type of objects/props represented by this cbotype.
        /// </summary>
        public Type Type
        {
            get
            {
                return typeof (Cmo);
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        private CmoType()
        {
            m_allTasks = new CollectionOfICmiTask();

            //
            // Careful!  Do not change the guid here as it will unlink any previously existing triggered alerts.
            //
            m_Guid = new Guid("FC7E245B-A509-4743-9364-5D3F45B838A2");
        }
    }
}
