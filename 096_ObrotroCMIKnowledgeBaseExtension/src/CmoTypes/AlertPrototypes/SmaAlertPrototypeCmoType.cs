/*
 * Single shared type descriptor for alert prototypes. The static constructor loads the localized
 * type name and creates the one instance. Serialization writes only a helper type whose
 * GetRealObject returns that instance, so deserializing never makes a second descriptor. Tasks
 * lists every task a prototype can offer, and each prototype picks its own subset.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes 
{
    [SerializableAttribute]
	public class SmaAlertPrototypeCmoType : ICboType, ISerializable
	{
		#region Singleton
		private static SmaAlertPrototypeCmoType c_instance;

        static SmaAlertPrototypeCmoType()
		{
			// The localized name is loaded before the instance exists, so LocalisedName is already
			// set when Instance is first read.
			c_localisedName = LocalisedString.Load("KnowledgeCenterExtension_AlertPrototype_", "$CmoTypeLocName");
			c_instance = new SmaAlertPrototypeCmoType();
		}

		public static SmaAlertPrototypeCmoType Instance 
		{
			get { return c_instance; }
		}
		#endregion

		#region ISerializable Members

        [SerializableAttribute]
        private class SerialisationHelper : IObjectReference 
        {
            public Object GetRealObject(StreamingContext ctx) 
            {
                return Instance;
            }
        }

        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext ctx)
        {
            // Only the helper type is recorded and no fields are written, because the reader
            // resolves to Instance.
            info.SetType(typeof(SerialisationHelper));
        }
		#endregion

		#region ICboType Members
		private static string c_localisedName;

		public string Name
		{
            get { return "KBALERTPROTOTYPE"; }
		}

		public string LocalisedName
		{
            get { return c_localisedName; }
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
			get { return typeof(SmaAlertPrototypeCmo); }
		}

		#endregion

		#region Private Constructor


		private SmaAlertPrototypeCmoType()
		{
			// Enable, Disable and Configure are the same singleton tasks that
			// SmaAlertPrototypeCmo.UpdateTasksAndRollovers chooses from for each prototype.
			m_allTasks = new CollectionOfICmiTask();
            m_allTasks.Add(EnableAlertTask.Instance);
            m_allTasks.Add(DisableAlertTask.Instance);
			m_allTasks.Add(ConfigureAlertTask.Instance);
		}
		#endregion
	}
}
