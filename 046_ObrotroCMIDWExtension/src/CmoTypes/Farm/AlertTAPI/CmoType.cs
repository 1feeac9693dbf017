/*
 * Singleton type descriptor for the TAPI alert Cmo, named RMTAPIALERT, following the same pattern
 * as the SMS alert types. Its type reports the Cmo class of this namespace, and its task list
 * holds the legacy task. Serialization records only a helper whose GetRealObject returns Instance,
 * so the singleton survives a round trip.
 */
using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertTAPI
{
	[Serializable]
	public class CmoType : ICboType, ISerializable
	{
		public static CmoType Instance
		{
			get
			{
				return c_instance;
			}
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			// State is not serialized; the helper type stands in for the object in the stream.
			info.SetType(typeof(SerialisationHelper));
		}

		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			public SerialisationHelper () {}
			object IObjectReference.GetRealObject(StreamingContext ctx)
			{
				// Resolving to Instance keeps a single descriptor object even after
				// deserialization.
				return CmoType.Instance;
			}
		}
		
		static CmoType()
		{
			c_instance = new CmoType();
		}

		private static CmoType c_instance;

		public string Name
		{
			get
			{
				// Type name; the alert Cmo identifiers of the sibling kinds build on the matching
				// string.
				return "RMTAPIALERT";
			}
		}

		public string LocalisedName
		{
			get
			{
				return "";
			}
		}

		public bool IsCollection
		{
			get
			{
				return false;
			}
		}

		public CollectionOfICmiTask Tasks
		{
			get
			{
				return m_allTasks;
			}
		}

		public Type Type
		{
			get
			{
				return typeof(Cmo);
			}
		}

		private CollectionOfICmiTask m_allTasks;

		private CmoType()
		{
			m_allTasks = new CollectionOfICmiTask();
			// Built once by the private constructor, which only the static constructor calls.
			m_allTasks.Add(Obrotro.CMI.DWExtension.Tasks.Legacy.LegacyTask.Instance);
		}
	}
}
