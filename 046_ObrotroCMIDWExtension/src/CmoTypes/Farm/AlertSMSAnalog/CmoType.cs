/*
 * Singleton ICboType describing the SMS analog alert Cmo: its type name, its .NET type and its
 * task list. Serialization is routed through a private helper, so a deserialized reference
 * resolves back to the one static instance rather than to a copy.
 */
using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSAnalog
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
		
		/// <summary>
		/// No fields are written; only the helper type is recorded, and that helper produces the
		/// instance when the stream is read back.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			info.SetType(typeof(SerialisationHelper));
		}

		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			public SerialisationHelper () {}
			/// <summary>
			/// Deserialization ends here and yields the existing singleton, so reference
			/// comparisons against Instance still hold afterwards.
			/// </summary>
			object IObjectReference.GetRealObject(StreamingContext ctx)
			{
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
				// Same prefix that the matching Cmo puts in front of its global identifiers.
				return "RMSMSANALOGALERT";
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
			// The list holds just the legacy task and is built once, since the private constructor
			// runs only from the static constructor.
			m_allTasks.Add(Obrotro.CMI.DWExtension.Tasks.Legacy.LegacyTask.Instance);
		}
	}
}
