using System;
using System.Data;
using System.Data.OleDb;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace ConfigurationLoggingReport
{
	/// <summary>
	/// A named connection to a logging database.
	/// </summary>
	[Serializable()]
	public class LDBDatabaseConnection : ISerializable
	{
		/// <summary>
		/// One lock guards subscribe, unsubscribe and the raise in GetObjectData.
		/// </summary>
		private static object c_Lock = new Object();
		private static Serialise c_Serialise;
		private string m_Name;
        private string m_ConnectionString;

        ///<summary>
        /// Creates a new database connection
        ///</summary>
        ///<param name="name">The name of the connection</param>
        ///<param name="connection">The connection string to be used</param>
        public LDBDatabaseConnection(string name, string connection)
        {
            m_Name = name;
            m_ConnectionString = connection;
        }


        /// <summary>
        /// Connection String to connect to the logging database.
        /// </summary>
        public string ConnectionString
        {
            get { return m_ConnectionString; }
        }

        ///<summary>
        /// Name of the connection represented
        ///</summary>
        public string Name
        {
            get 
            {
                return m_Name;
            }
            set 
            {
                // Renaming does not rename the specification file or re-key the cache entry.
                m_Name = value;
            }
        }

        /// <summary>
        /// Return the Name property.
        /// </summary>
        /// <returns>a string description of the object</returns>
        public override string ToString()
        {
            return Name;
        }

		#region ISerializable Members
		// Serialisation

		/// <summary>
		/// deserialisation constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public LDBDatabaseConnection(SerializationInfo info, StreamingContext context)
		{
			// The key strings must stay identical to those written in GetObjectData, or existing
			// files can no longer be read.
			m_Name = info.GetString("m_Name");
			m_ConnectionString = info.GetString("m_ConnectionString");
		}

		/// <summary>
		/// serialise object instance.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_Name", m_Name);
			info.AddValue("m_ConnectionString", m_ConnectionString);
			// The outer null test avoids taking the lock when there are no listeners. It is
			// repeated inside because a remove can clear the delegate in between. Handlers run
			// under the lock, so a subscribe or unsubscribe from another thread waits until they
			// return. The event fires when an instance is written, not when it is read back.
			if (c_Serialise != null) 
			{
				lock (c_Lock) 
				{
					if (c_Serialise != null) 
					{
						c_Serialise(this);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// On Serialisation this event is invoked.
		/// </summary>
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

		public delegate void Serialise(LDBDatabaseConnection db);

	}
}
