using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm
{
	#region CmoType

    /// <summary>
    /// Singleton type of farm CMOs. Serialization writes only a helper type, and deserialization
    /// resolves to Instance. Reference comparisons with Instance therefore still hold after a round
    /// trip, and the PSE tasks come from the live instance.
    /// </summary>
    [Serializable]
    public class CmoType : IKbCboType, ICboType, ISerializable
    {
        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // No fields are written. The helper type alone carries the identity.
            info.SetType(typeof(SerialisationHelper));
        }

        #endregion


        #region Inner class SerialisationHelper
        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            #region IObjectReference Members

            public object GetRealObject(StreamingContext ctx)
            {
                return CmoType.Instance;
            }

            #endregion
        }

        #endregion

        #region Static
        private static CmoType c_instance;
        /// <summary>
        /// The static constructor creates the only instance before first use. The private
        /// constructor blocks any other.
        /// </summary>
        static CmoType()
        {
            c_instance = new CmoType();
        }
        /// <summary>
        /// returns the one and only instance of the application type
        /// </summary>
        public static CmoType Instance
        { 
            get
            {
                return c_instance;
            }
        }
        #endregion

        #region Members
        private CollectionOfICmiTask m_allTasks;
        private string m_localisedName;
        #endregion

        #region constructors
        private CmoType()
        {
            this.m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Farm");
            this.m_allTasks = new CollectionOfICmiTask();
        }
        #endregion

        #region ICboType Members

        /// <summary>
        /// The internal name of the cmo type
        /// </summary>
        /// <value>MCS helper, do not localise</value>
        public string Name
        {
            get
            {
                // Unlike LocalisedName, this key never changes with the UI language.
                return "FARM";
            }
        }
        /// <summary>
        /// <see cref="ICboType">ICboType</see>
        /// </summary>
        public string LocalisedName
        {
            get
            {
                return m_localisedName;
            }
        }
        /// <summary>
        /// Tasks provided by the PSE
        /// </summary>
        /// <value>CollectionOfTasks</value>
        public CollectionOfICmiTask PseTasks
        {
            get
            {
              return m_pseTasks;
            }
            set
            {
              m_pseTasks = value;
            }
        }
        /// <summary>
        /// see <link>ICboType</link>
        /// </summary>
        public bool IsCollection
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// <see cref="ICboType">ICboType</see>
        /// </summary>
        public CollectionOfICmiTask Tasks
        {
            get
            {
                // Nothing is added to this list in this class. PSE tasks are kept apart in
                // PseTasks.
                return m_allTasks;
            }
        }

        private CollectionOfICmiTask m_pseTasks = new CollectionOfICmiTask(); // initialised so that it is never null, even if no PSE tasks are set
        /// <summary>
        /// Type of the cmo
        /// </summary>
        public Type Type
        {
            get
            {
                return typeof(Cmo);
            }
        }
        #endregion
    }
	#endregion
}
