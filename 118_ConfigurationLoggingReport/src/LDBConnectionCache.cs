using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
    
namespace ConfigurationLoggingReport
{
	/// <summary>
	/// A share cache mapping connection name to LDBDatabaseConnection.
	/// </summary>
	public class LDBConnectionCache : DictionaryBase
	{
		/// <summary>
		/// Give global access to this object.
		/// </summary>
		public static readonly LDBConnectionCache Instance = new LDBConnectionCache();

		/// <summary>
		/// Create the backing object.
		/// </summary>
		private LDBConnectionCache() 
		{
			// The lock is taken before subscribing. A connection serialised on another thread
			// while the specifications load then fails TryEnter in New and is queued. It is not
			// written into the dictionary while the dictionary is being filled.
			Monitor.Enter(m_NewQueue);
			LDBDatabaseConnection.OnSerialise += new LDBDatabaseConnection.Serialise(New);
			try 
			{
				// add everything found in _specifications
				foreach (LDBSpecification s in LDBSpecification.GetSpecifications()) 
				{
					if(s != null)
					{
						Type t = s.GetType();
						// Only public instance properties whose type is exactly
						// LDBDatabaseConnection and that are both readable and writable are read,
						// for example LDB.
						MemberInfo[] mi = t.FindMembers(MemberTypes.Property, BindingFlags.Public|BindingFlags.Instance, new MemberFilter(PropertyTypeFilter), typeof(LDBDatabaseConnection));
						try 
						{
							foreach (PropertyInfo p in mi) 
							{
								LDBDatabaseConnection  conn = (LDBDatabaseConnection) p.GetValue(s, null);
								// A later specification whose connection has the same Name
								// replaces the earlier entry. A null connection throws
								// NullReferenceException, and the SystemException handler below
								// catches it. That specification is then skipped.
								this[conn.Name] = conn;
							}
						}
						catch (ArgumentException _e) 
						{ 
							String _text = _e.Message;
						}
						catch (TargetException _e) 
						{ 
							String _text = _e.Message;
						}
						catch (TargetParameterCountException _e) 
						{
							String _text = _e.Message;
						}
						catch (MethodAccessException _e) 
						{ 
							String _text = _e.Message;
						}
						catch (System.SystemException _e) 
						{ 
							String _Message = _e.Message;
						}
					}
				}

				// Now add any LDB instances that were created during the enumeration process.
				lock (m_QueueLock)
				{
					while (m_NewQueue.Count > 0) 
					{
						LDBDatabaseConnection db = m_NewQueue.Dequeue() as LDBDatabaseConnection;
						if (db != null) 
						{
							this[db.Name] = db;
						}
					}
					m_Constructed = true;
				}
			}
			finally 
			{
				Monitor.Exit(m_NewQueue);
			}
		}

		/// <summary>
		/// Key based access to entries in cache.
		/// Must not be used to add entries.
		/// </summary>
		public LDBDatabaseConnection this[string key] 
		{
			get 
			{ 
				// A missing key returns null rather than throwing.
				return ((LDBDatabaseConnection) (Dictionary[key])); 
			}
			set 
			{
				if (m_ReadOnly) 
				{
					throw new System.InvalidOperationException();
				}
				Dictionary[key] = value; 
			}
		}

		public System.Collections.ICollection Keys 
		{
			get 
			{
				return Dictionary.Keys;
			}
		}

		public System.Collections.ICollection Values 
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
			{
				throw new System.InvalidOperationException();
			}
			Dictionary.Remove(key);
		}

		private readonly Queue m_NewQueue = new Queue();
		private readonly object m_QueueLock = new object();
		private bool m_Constructed;
		private bool m_ReadOnly;

		/// <summary>
		/// properties with Read / Write must be serialised
		/// </summary>
		private static bool PropertyTypeFilter(MemberInfo info, object context) 
		{
			Type t = (Type) context;
			PropertyInfo pi = (PropertyInfo) info;
			// context is the Type passed to FindMembers.
			return (((pi.PropertyType == t)) && (pi.CanRead) && (pi.CanWrite) ) ? true : false;
		}

		/// <summary>
		/// Saves the connection as a specification of the same name.
		/// </summary>
		/// <param name="connection">The connection to save</param>
		public static void Update(LDBDatabaseConnection connection) { 
			// The file is named after connection.Name, and any existing specification file of that
			// name is overwritten.
			LDBSpecification s = new LDBSpecification();
			s.Name = connection.Name;
			s.LDB = connection;
			s.SaveToFile();
		}


		/// <summary>
		/// Returns null when the name is usable, otherwise a message. A name whose file already
		/// exists counts as unusable.
		/// </summary>
		public static string ValidateName(string connName)
		{
			LDBSpecification s = new LDBSpecification();
			s.Name = connName;
			return (s.ValidateName());
		}
		/// <summary>
		/// when a connection instance is serialised it will report it here if there is sufficient
		/// time. This is necessary because of potential deadlocks during deserialisation
		/// </summary>
		/// <param name="db"></param>
		private void New (LDBDatabaseConnection db) 
		{
			// TryEnter does not wait. While the constructor holds the lock, the connection is
			// queued for the constructor to add. The same thread re-enters the lock, so a
			// connection serialised during the constructor's own enumeration is added directly.
			if (Monitor.TryEnter(m_NewQueue)) 
			{
				this[db.Name] = db;
				Monitor.Exit (m_NewQueue);
				return;
			}
			lock (m_QueueLock)
			{
				if (!m_Constructed)
				{
					m_NewQueue.Enqueue (db);
					return;
				}
			}
			lock (m_NewQueue)
			{
				this[db.Name] = db;
			}
		}

	}

}
