using System;
using System.Runtime.Serialization;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for DatabaseConnection.
	/// </summary>
	[Serializable]
	public class DatabaseConnection : ISerializable
	{
		/// <summary>
		/// Static, so every handler is told about every instance that is serialised, not just one.
		/// </summary>
		private static Serialise c_Serialise;
		private static object c_Lock = new Object();

		public delegate void Serialise (DatabaseConnection db);
		public static event Serialise OnSerialise
		{
			add
			{
				lock (c_Lock)
				{
					c_Serialise += value;
				}
			}
			remove
			{
				lock (c_Lock)
				{
					c_Serialise -= value;
				}
			}
		}

		string m_Name;
		string m_ConnectionString;

		public DatabaseConnection(string name, string connection)
		{
			m_Name = name;
			m_ConnectionString = connection;
		}

		public string ConnectionString
		{
			get
			{
				return m_ConnectionString;
			}
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		/// <summary>
		/// Returns Name, so list controls display the connection by its name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		# region "serialisation"
		public DatabaseConnection(SerializationInfo info, StreamingContext context)
		{
			//Restore State
			m_Name = info.GetString("m_Name");
			m_ConnectionString = info.GetString("m_ConnectionString");
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			//Store State
			info.AddValue ("m_Name", m_Name);
			// These keys must match those read by the deserialising constructor. Renaming either
			// side breaks reading existing streams.
			info.AddValue ("m_ConnectionString", m_ConnectionString);

			// The unlocked check skips the lock when nobody listens. It is repeated inside because
			// a handler may be removed in between.
			if (c_Serialise != null)
			{
				lock (c_Lock)
				{
					//Fire the serialisation event, we don't make the garurantee
					//that it HAS to be called but that it will be called at some point
					if (c_Serialise != null)
					{
						// Handlers run while the lock is held, so subscribing or unsubscribing
						// from another thread waits until they return.
						c_Serialise (this);
					}
				}
			}
		}
		#endregion
	}
}
