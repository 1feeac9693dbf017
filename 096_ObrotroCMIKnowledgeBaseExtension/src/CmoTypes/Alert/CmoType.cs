using System;
using MetaFrameCOM;
using System.Runtime.Serialization;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

/*
 * This file contains the CmoType for the KnowledgeCenterExtension 
 * 
*/

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Alert
{

    /// <summary>
    /// This is the single type descriptor shared by every alert Cmo. Serialization substitutes a
    /// helper, so deserializing gives back the same Instance and reference identity holds.
    /// </summary>
    [Serializable]
	public class CmoType : ICboType, ISerializable
	{
        private static CmoType c_instance;
        private CollectionOfICmiTask m_allTasks;

        
        /// <summary>
        /// The CLR runs the static constructor once, so exactly one instance exists per AppDomain.
        /// </summary>
        static CmoType()
        {
            c_instance = new CmoType();
        }

        /// <summary>
        /// The single instance of the CmoType
        /// </summary>
        public static CmoType Instance
        {
            get{return c_instance;}
        }


        #region ISerializable Members

        /// <summary>
        /// No fields are written. Only the helper type is recorded, and it resolves to Instance on
        /// load.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Special handling for singleton types
            info.SetType(typeof(SerialisationHelper));
        }
        #endregion


        #region Properties

        /// <summary>
        /// The name of the cbo / point type.
        /// </summary>
        public string Name
        {
            get
            {
                // Cmo.GlobalObjectIdentifier uses this as its prefix, so changing it changes every
                // alert identifier.
                return "KBGENERICALERT" ;
            }
        }

        /// <summary>
        /// The Localised Name
        /// </summary>
        public string LocalisedName
        {
            get
            {
                return LocalisedString.Load("KnowledgeCenterExtension_Global_", "$AlertCboName");
            }
        }
 

        /// <summary>
        /// IsCollection is false to signify that this is a cbo, not a collection of cbos.
        /// </summary>
        public bool IsCollection
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// An array of actions that can be performed on this cbo / point type
        /// </summary>
        public CollectionOfICmiTask Tasks
        {
            get
            {
                return m_allTasks;
            }
        }


        /// <summary>
        /// The System.Type of the object that this object type tag represents.
        /// </summary>
        public Type Type
        {
            get
            {
                return typeof(Cmo);
            }
        }

        #endregion


        #region Private Members
        /// <summary>
        /// A private constructor that is used to initialise the object tree.
        /// </summary>
        private CmoType()
        {
            // This lists every task any alert may offer. Each Cmo.Tasks is a subset that depends
            // on privilege, prototype status and the cap subclass.
            m_allTasks = new CollectionOfICmiTask();
            m_allTasks.Add(ResolveAlertTask.Instance);
            m_allTasks.Add(EnableAlertTask.Instance);
            m_allTasks.Add(ConfigureAlertTask.Instance);
            m_allTasks.Add(DisableAlertTask.Instance);
            m_allTasks.Add(ReleaseCappedAlert.Instance);
        }
        #endregion

        [Serializable]
       private class SerialisationHelper : IObjectReference
		{
			/// <summary>
			/// Deserialization calls this and swaps the helper for the existing singleton.
			/// </summary>
			public object GetRealObject(StreamingContext ctx)
			{
				return CmoType.Instance;
			}
		}
    }
}
