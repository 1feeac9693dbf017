/*
 * Describes the application alert type as one shared instance, created in the static constructor.
 * The instance has the type name "RMAPPALERT", an empty localised name, an empty task collection
 * and Cmo as its object type. Serialising it writes only a helper type, and deserialising that
 * helper returns Instance, so a round trip gives the same shared object rather than a copy.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes.Application.Alert
{
    using System;
    using System.Runtime.Serialization;
    using CmiInterface;

    [Serializable]
    public class CmoType 
        : ICboType, ISerializable
    {
        #region ICboType Members
        private const string c_TypeString = "RMAPPALERT";

        private static CmoType c_instance;

        /// <summary>
        /// FarmWideAlertsBaseCmo builds each alert's own task list from this collection.
        /// </summary>
        private CollectionOfICmiTask m_allTasks;


        static CmoType() 
        {
            c_instance = new CmoType();
        }

        public static CmoType Instance
        {
            get { return c_instance; }
        }

        /// <summary>
        /// Only the helper's type is recorded and no fields are written, so the task collection is
        /// not carried through serialisation.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            info.SetType(typeof(SerialisationHelper));
        }

        public string Name
        {
            get { return c_TypeString; }
        }

        public string LocalisedName
        {
            get { return ""; }
        }

        public bool IsCollection
        {
            get { return false; }
        }

        public CollectionOfICmiTask Tasks
        {
            get { return m_allTasks; }
        }

        public Type Type
        {
            get { return typeof(Cmo); }
        }

        #endregion ICboType
        #region Ctors and Ctor Helpers
        private CmoType()
        {
             m_allTasks = new CollectionOfICmiTask();        
        }
        #endregion
        #region Serialisation 
        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            /// <summary>
            /// The formatter calls this after deserialising the helper and puts the process-wide
            /// singleton in its place.
            /// </summary>
            public Object GetRealObject(StreamingContext ctx)
            {
                return CmoType.Instance;
            }
        }
        #endregion
    }
}
