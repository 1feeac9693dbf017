/*
 * Keeps one DatabaseConnection per connection name, gathered from the DatabaseConnection
 * properties of every report specification and from connections announced through
 * DatabaseConnection.OnSerialise. The singleton's constructor subscribes to that event first and
 * then scans the specifications while holding a lock on m_NewQueue. New adds an announced
 * connection directly when it can take that lock and queues it otherwise, and the constructor
 * drains the queue before releasing the lock. Update works the other way, writing a connection
 * back into every specification that uses its name and saving those files.
 */
namespace Obrotro.CMI.ReportCentreExtension.UI
{
	using System;
	using System.Collections;
	using System.Reflection;
	using Obrotro.CMI.ReportCentre.Interface;

	/// <summary>
	/// Cache of the database connections used by the report specifications.
	/// </summary>
	public class DBConnectionCache : DictionaryBase
	{
		public static readonly DBConnectionCache Instance = new DBConnectionCache();

		bool m_ReadOnly = false;
		/// <summary>
		/// Holds connections announced while another thread holds the lock, and is also the lock
		/// object, so its field initialiser must run before the constructor body.
		/// </summary>
		Queue m_NewQueue = new Queue();

		private DBConnectionCache()
		{
			System.Threading.Monitor.Enter(m_NewQueue);
			// Subscribing before the scan means connections serialised during the scan are not
			// missed.
			DatabaseConnection.OnSerialise+= new DatabaseConnection.Serialise(New);

			try
			{
				// Locate current connections

				foreach (ReportSpecification rs in ReportSpecification.GetSpecifications())
				{
					if (rs == null || rs.ReportType == null)
						continue;
					MemberInfo[] members = rs.ReportType.GetType().FindMembers(MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public,
						new MemberFilter(PropertyTypeFilter), typeof(DatabaseConnection));
					foreach (MemberInfo m in members)
					{
						PropertyInfo prop = (PropertyInfo) m;
						DatabaseConnection cnx = (DatabaseConnection) prop.GetValue(rs.ReportType, null);
						// Entries are keyed by name, so specifications that share a name leave one
						// entry, the last one scanned.
						this[cnx.Name] = cnx;
					}
				}

				// Update with new connections
				while(m_NewQueue.Count > 0)
				{
					DatabaseConnection reserve = m_NewQueue.Dequeue() as DatabaseConnection;
					if (reserve != null)
						this[reserve.Name] = reserve;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(m_NewQueue);
			}
		}

		public DatabaseConnection this[string key]
		{
			get
			{
				return (DatabaseConnection)Dictionary[key];
			}
			set
			{
				if (m_ReadOnly)
					throw new InvalidOperationException();
				Dictionary[key] = value;
			}
		}

		public ICollection Keys
		{
			get
			{
				return Dictionary.Keys;
			}
		}

		public ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}

		public bool Contains(string key)
		{
			return Dictionary.Contains(key);
		}

		public void Remove(string key)
		{
			if (m_ReadOnly)
				throw new InvalidOperationException();
			Dictionary.Remove(key);
		}

		private void New(DatabaseConnection db)
		{
			// Monitor is re-entrant, so this succeeds at once on the thread that already holds the
			// lock; it fails only while another thread holds it, and then the connection waits in
			// the queue.
			if (System.Threading.Monitor.TryEnter(m_NewQueue))
			{
				this[db.Name] = db;
				System.Threading.Monitor.Exit(m_NewQueue);
			}
			else
				m_NewQueue.Enqueue(db);		// Queue until re-entrant call has unwound to avoid infinite recursion in Add
		}

		private static bool PropertyTypeFilter(MemberInfo info, object context)
		{
			Type filterType = (Type)context;
			PropertyInfo pInfo = (PropertyInfo)info;
			// Only properties of exactly the DatabaseConnection type that are both readable and
			// writable qualify; properties of derived types do not match.
			if (pInfo.PropertyType == filterType && pInfo.CanRead && pInfo.CanWrite)
			{
				return true;
			}
			else
			{
				return false;
			}	
		}

		public static void Update(DatabaseConnection connection)
		{
			foreach (ReportSpecification rs in ReportSpecification.GetSpecifications())
			{
				if (rs == null || rs.ReportType == null)
					continue;
  				bool updateStore = false;
				MemberInfo[] members = rs.ReportType.GetType().FindMembers(MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public,
									new MemberFilter(PropertyTypeFilter), typeof(DatabaseConnection));
				foreach (MemberInfo m in members)
				{
					PropertyInfo prop = (PropertyInfo) m;
					DatabaseConnection cnx = (DatabaseConnection) prop.GetValue(rs.ReportType, null);
					// Matching is by name only, so every property holding a connection with that
					// name gets the given instance.
					if (cnx.Name.Equals(connection.Name))
					{
						prop.SetValue(rs.ReportType, connection, null);
						updateStore = true;
					}
				}
				// Only specifications that changed are written back to file.
				if (updateStore)
					rs.SaveToFile();
			}
		}

	}
}
