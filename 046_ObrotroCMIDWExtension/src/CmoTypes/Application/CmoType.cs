/*
 * Describes the application Cmo type as one shared instance named "MFAPP". The private constructor
 * loads its localised name once and starts it with an empty task list. Serialisation stores only a
 * helper type whose GetRealObject returns Instance, so deserialised references resolve to the
 * existing singleton and no field values are carried across.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes.Application
{
    using System;
    using System.Runtime.Serialization;
    using CmiInterface;
    using Localisation;
    using Permissions;

    [Serializable]
    public class CmoType : ICboType, ISerializable
    {
        private const string c_TypeString = "MFAPP";

        private static CmoType c_instance;

        private CollectionOfICmiTask m_allTasks;
        private string m_LocalisedName;
        #region ICboType Members

        /// <summary>
        /// Runs before Instance is first used, so the single instance and its localised name exist
        /// before any caller reads them.
        /// </summary>
        static CmoType()
        {
            c_instance = new CmoType();
        }

        public static CmoType Instance
        {
            get { return c_instance; }
        }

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
            get { return m_LocalisedName; }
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
            // Loaded once here rather than in the getter, so LocalisedName returns the same string
            // for the life of the process.
            m_LocalisedName = LocalisedString.Load("$Application");
             m_allTasks = new CollectionOfICmiTask();        
        }
        #endregion

        #region Serialisation
        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            /// <summary>
            /// Returning the singleton means that any number of deserialised references all point
            /// to one object.
            /// </summary>
            public Object GetRealObject(StreamingContext ctx)
            {
                return CmoType.Instance;
            }
        }
        #endregion
    }
}
