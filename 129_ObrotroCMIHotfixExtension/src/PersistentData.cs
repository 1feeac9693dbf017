using System;
using System.Runtime.Serialization;
using Ironring.Management.MMC;

namespace Obrotro.CMI.HotfixExtension
{	
	/// <summary>
	/// Persistent data that will be stored by the framework into the queryView file under 
	/// the name of ExtensionData and the type CustomPersistsHeader. This object is available 
	/// so that we have the capability of storing some persistent data if needed.
	/// </summary>
	[Serializable()] 
	public class PersistentData : ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// The only persisted state. It is read and written through the Serialisation helpers, not
		/// by this class directly.
		/// </summary>
		private bool m_doNotShowViewSwitchMessage;

		[NonSerialized()] 
		private SerializationInfo m_serializationInfo;
		[NonSerialized()] 
		private StreamingContext m_streamingContext;

		public PersistentData() {}		
		
		public bool DoNotShowViewSwitchMessage
		{
			get 
			{
				return m_doNotShowViewSwitchMessage;
			}
			set 
			{
				m_doNotShowViewSwitchMessage = value;
			}
		}

		/// <summary>
		/// Only stores the info. DoNotShowViewSwitchMessage stays false until OnDeserialization
		/// copies the data in.
		/// </summary>
		protected PersistentData(SerializationInfo info, StreamingContext context)
		{
			m_serializationInfo = info;
			m_streamingContext = context;
		}

		public void OnDeserialization(Object sender)
		{
			// Must run before m_serializationInfo is cleared below.
			Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);

			// Discard no-longer-needed info
			m_serializationInfo = null;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
		}
	}
}
