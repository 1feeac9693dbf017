/*
 * Singleton type descriptor for application nodes, named MFAPP. It has an empty task list of its
 * own and a settable PseTasks list, which Application.Cmo.ReadPseTasks fills from the wrapped
 * object's type. Serialization records a helper whose GetRealObject returns Instance, so the
 * singleton is kept across deserialization.
 */
#region

using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

#endregion

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application 
{
    [SerializableAttribute]
	public class CmoType: IKbCboType, ISerializable
	{
		#region Singleton
		private static CmoType c_instance;

		static CmoType()
		{
			c_instance = new CmoType();	    
		}

		public static CmoType Instance 
		{
			get { return c_instance; }
		}
		#endregion

		#region ISerializable Members

        [SerializableAttribute()]
        private class SerialisationHelper : IObjectReference 
        {
            public Object GetRealObject(StreamingContext ctx) 
            {
                return Instance;
            }
        }

        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext ctx)
        {
            info.SetType(typeof(SerialisationHelper));
        }
		#endregion

		#region ICboType Members
		public string Name
		{
            get { return "MFAPP"; }
		}

		public string LocalisedName
		{
			get { return m_localisedName; }
		}

        /// <summary>
        /// Starts empty, so AffectedObjectTask lookups in SmaAlertPrototypeCmo find nothing until
        /// an application Cmo has been built. The setter stores the given reference and does not
        /// copy it.
        /// </summary>
        private CollectionOfICmiTask m_pseTasks = new CollectionOfICmiTask();
        public CollectionOfICmiTask PseTasks
        {
            get { return m_pseTasks; }
            set { m_pseTasks = value; }
        }

		public bool IsCollection
		{
			get { return false; }
		}

		private CollectionOfICmiTask m_allTasks;
		public CollectionOfICmiTask Tasks
		{
			get { return m_allTasks; }
		}

		public Type Type
		{
			get { return typeof(Cmo); }
		}

		#endregion

		#region Private Constructor

		private string m_localisedName;

		private CmoType()
		{
            // Loaded in the private constructor; since only the static constructor calls it, this
            // runs once.
            m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Application");

            // The type itself offers no tasks; only PseTasks carries tasks from the wrapped
            // object.
            m_allTasks = new CollectionOfICmiTask();
		}
		#endregion
    }
}
