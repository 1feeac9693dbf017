/*
 * Holds the single flag saying whether discovery has run. ISerializable writes it and reads it
 * back under the key "m_DiscoveryHasBeenRun", so GetObjectData and the deserialising constructor
 * must use identical keys.
 */
using System;
using System.Runtime.Serialization;

namespace Obrotro.CMI.ReportCentreExtension
{
	[Serializable]
	internal sealed class PersistentData : ISerializable
	{
		private bool m_DiscoveryHasBeenRun;

		public PersistentData()
		{
		}

		public PersistentData(SerializationInfo info, StreamingContext context)
		{
			m_DiscoveryHasBeenRun = info.GetBoolean("m_DiscoveryHasBeenRun");
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_DiscoveryHasBeenRun", m_DiscoveryHasBeenRun);
		}

		public bool DiscoveryHasBeenRun
		{
			get
			{
				return m_DiscoveryHasBeenRun;
			}

			set
			{
				m_DiscoveryHasBeenRun = value;
			}
		}
	}
}
