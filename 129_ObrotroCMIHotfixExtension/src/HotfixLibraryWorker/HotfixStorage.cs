/*
 * Holds hotfixes and product-server lists with custom serialization. GetObjectData hands the work
 * to a helper. The deserialization constructor only stores the info and context, and the fields
 * are filled in OnDeserialization once the whole object graph has been rebuilt.
 */
using System;

using System.Runtime.Serialization;

using Obrotro.CMI.HotfixInterface.Data;

namespace Obrotro.CMI.HotfixExtension.HotfixLibraryWorker
{
	[Serializable]
	public class HotfixStorage : ISerializable, IDeserializationCallback
	{
		public HotfixStorage()
		{
		}

		protected HotfixStorage(SerializationInfo info, StreamingContext context)
		{
			m_serializationInfo = info;
			m_streamingContext = context;
		}

		public void OnDeserialization(object sender)
		{
			Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
			// The info is dropped after use. The context field is left as it is.
			m_serializationInfo = null;
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
		}

		[NonSerialized()]
		private SerializationInfo m_serializationInfo;

		[NonSerialized()]
		StreamingContext m_streamingContext;
		
		private CollectionOfHotfix m_hotfixes = new CollectionOfHotfix();
		private CollectionOfProductServers m_products = new CollectionOfProductServers();

		public CollectionOfHotfix Hotfixes
		{
			get
			{
				return m_hotfixes;
			}
			set
			{
				m_hotfixes = value;
			}
		}

		public CollectionOfProductServers Products
		{
			get
			{
				return m_products;
			}
			set
			{
				m_products = value;
			}
		}
    }
}
