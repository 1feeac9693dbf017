using System;
using System.Collections.Generic;
using System.Reflection;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.Exceptions;
using System.Xml.XPath;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Events;
using ObrotroIMACOM;
using SMACOMPIA;
using Obrotro.CpsSdk.Common;
using System.Security;
using System.Runtime.InteropServices;


namespace Obrotro.CpsSdk
{
	/// <summary>
	/// The exposed entry point of the FarmConnection API.
	/// </summary>
	[Guid("fad79301-b668-11d9-ad97-005056c00008")]
	[ComSourceInterfaces(typeof(CpsSdk.ComInterop.IFarmConnectionEventsDispatch), typeof(CpsSdk.ComInterop.IFarmConnectionEvents))]
	[ProgId("Obrotro.CpsSdk.FarmConnection")]
	public class FarmConnection : CpsSdk.ComInterop.IFarmConnection, IDisposable
	{
		#region Fields 

		/// <summary>
		/// A lock object used to sync access to the connection manager.
		/// </summary>
		private object m_connectionLock = new object();

		/// <summary>
		/// A flag indicating whether the connection has been disposed.
		/// </summary>
		private bool m_disposed = false;
		
		/// <summary>
		/// A flag indicated whether the connection has been established.
		/// </summary>
		private bool m_connected = false;

		/// <summary>
		/// A flag indicated whether the connection managers have been created.
		/// </summary>
		private bool m_connectionsInitialized = false;

		/// <summary>
		/// The ConnectionManager instance used to manage IMA connections.
		/// </summary>
		[NonSerialized]
		private ImaCoreConnectionManager m_imaCoreConnectionManager;

		/// <summary>
		/// The ConnectionManager instance used to manage RM connections.
		/// </summary>
		[NonSerialized]
		private RmConnectionManager m_rmConnectionManager;

		/// <summary>
		/// The name of the server that the connection has been established to.
		/// </summary>
		private string m_connectionServerName = string.Empty;

		/// <summary>
		/// The version of the server that the connection has been established to.
		/// </summary>
		private Version m_connectionServerVersion;

		/// <summary>
		/// The name of the farm that the connection has been established to.
		/// </summary>
		private string m_farmName = string.Empty;

		/// <summary>
		/// The type of the farm that the connection has been established to.
		/// </summary>
		private ProductTypes m_farmType;

		/// <summary>
		/// The username used to establish the current connection, or
		/// String.Empty if a trusted connection was used.
		/// </summary>
		private string m_userName = string.Empty;

		/// <summary>
		/// The default Farm instance which is returned from API methods.
		/// </summary>
		private Farm m_defaultFarmInstance;

		/// <summary>
		/// The version of the client API.
		/// </summary>
		private static readonly Version c_clientVersion = Assembly.GetExecutingAssembly().GetName().Version;

		/// <summary>
		/// Event for notifications that the connection has been opened.
		/// </summary>
		[NonSerialized]
		private EventHandler m_openedEvent = null;

		/// <summary>
		/// Event for notifications that the connection has been closed.
		/// </summary>
		[NonSerialized]
		private EventHandler m_closedEvent = null;

		[NonSerialized]
		private FarmEvents m_farmEvents;

		[NonSerialized]
		private MonitoringEvents m_monitoringEvents;

		[NonSerialized]
		private bool? m_monitoringSupported;

		#endregion

		#region Constructors / Destructor

		/// <summary>
		/// Creates a new instance of the FarmConnection class.
		/// </summary>
		public FarmConnection()
		{
			// The event relays are created here rather than in Open. Handlers can be attached
			// before connecting, and Close leaves them in place.
			InitializeEvents();
		}

		~FarmConnection() 
		{ 
			// This runs on the finalizer thread and must not touch the connection managers.
			Dispose(false);
		}
		#endregion

		#region properties

		/// <summary>
		/// Gets the version of the client API.
		/// </summary>
		public virtual Version ClientVersion
		{
			// The value is this assembly's version. It is the same for every instance and needs no
			// connection.
			get { return c_clientVersion; }
		}

		/// <summary>
		/// Gets the version of the server this client connects to.
		/// </summary>
		public virtual Version ServerVersion
		{
			get 
			{
				lock(m_connectionLock)
				{
					// Unlike FarmName and ConnectionServerName, which return empty strings when
					// closed, this throws until the connection is open.
					if (!IsOpen)
					{
						throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_FARM_NOT_CONNECTED"));
					}
					return m_connectionServerVersion;
				}
			}
		}
		
		/// <summary>
		/// Gets a flag indicating whether the connection to a server has been
		/// oppened.
		/// </summary>
		public virtual bool IsOpen
		{
			// This is true only between a successful OnOpened and the next OnClosed.
			get { return m_connected; }
		}

		/// <summary>
		/// Gets the Connection manager used for IMA connections.
		/// </summary>
		internal ImaCoreConnectionManager ImaCoreConnection
		{
			get 
			{
				lock(m_connectionLock)
				{
					// This checks m_connectionsInitialized, not IsOpen. LoadConnectionData and the
					// default Farm use it during InternalOpen, before OnOpened has set
					// m_connected.
					if (!m_connectionsInitialized)
					{
						throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_FARM_NOT_CONNECTED"));
					}
					if (null == m_imaCoreConnectionManager)
					{
						throw new NotSupportedException(LocalisedStrings.GetString("ERROR_FARM_UNSUPPORTED_CONNECTION"));
					}
					return m_imaCoreConnectionManager;
				}
			}
		}

		/// <summary>
		/// Gets the Connection manager used for RM connections.
		/// </summary>
		internal RmConnectionManager RmConnection
		{
			get 
			{
				lock(m_connectionLock)
				{
					if (!m_connectionsInitialized)
					{
						throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_FARM_NOT_CONNECTED"));
					}
					return m_rmConnectionManager;
				}
			}
		}

		/// <summary>
		/// Gets the name of the farm.
		/// </summary>
		public virtual string FarmName
		{
			get { return m_farmName; }
		}

		/// <summary>
		/// Gets the type of the farm.
		/// </summary>
		internal ProductTypes FarmType
		{
			get { return m_farmType; }
		}

		/// <summary>
		/// Gets the name of the Connection server.
		/// </summary>
		public virtual string ConnectionServerName
		{
			get { return m_connectionServerName; }
		}

		/// <summary>
		/// Gets the username that was used to establsih the connection, or
		/// String.Empty if a trusted connection was used.
		/// </summary>
		public virtual string ConnectionUserName
		{
			get { return m_userName; }
		}

		/// <summary>
		/// Gets the default farm instance, the instance returned by GetFarm().
		/// </summary>
		internal Farm DefaultFarmInstance
		{
			get { return m_defaultFarmInstance; }
		}
		#endregion

		#region operations

		/// <summary>
		/// Opens a connection to a Connection server using the current users credentials. The connection will be made to the IMA core service (the master node in the case of a farm).
		/// </summary>
		/// <param name="serverName">The name of the server to connect to.</param>
		private void InternalOpen(string serverName, Credentials creds)
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			if (null == serverName)
			{
				throw new ArgumentNullException("serverName");
			}
			// A second Open on a live connection is refused; Close must be called first.
			if (m_connected)
			{
				throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_FARM_ALREADY_CONNECTED"));
			}
			lock(m_connectionLock)
			{
				try
				{
					Tracer.Instance.TraceMsg("Initializing farm connection to: " + serverName);
					InitializeConnections(serverName, creds);
					Tracer.Instance.TraceMsg("Initializing farm data...");
					LoadConnectionData();

					// The default Farm must come after LoadConnectionData, which supplies FarmName
					// and FarmType. Its connection property group is loaded inside the try, so
					// failing to load it undoes the whole open.
					m_defaultFarmInstance = Farm.Create(this, this.FarmName, this.FarmType);
					m_defaultFarmInstance.LoadPropertyGroups(PropertyGroup.Connection);

					Tracer.Instance.TraceMsg("Initialised");
				}
				catch (Exception)
				{
					// Any failure rolls back: it can come from a manager constructor, from
					// LoadConnectionData or from building the default Farm. Both managers are
					// disposed and the fields are reset, so the object is closed again and Open
					// may be retried. The original exception is rethrown unchanged.
					UninitializeConnections();
					throw;
				}
				// OnOpened runs only after every step above has succeeded. It is what sets
				// m_connected, so IsOpen stays false for the whole of the loading phase.
				OnOpened();
			}
		}

		/// <summary>
		/// Opens a connection to a Connection server using the current user's credentials. The connection will be made to the IMA core service (the master node in the case of a farm).
		/// </summary>
		/// <param name="serverName">The name of the server to connect to.</param>
		public virtual void Open(string serverName)
		{
			InternalOpen(serverName, null);
		}

		/// <summary>
		/// Opens a connection to a Connection server using the specified credentials. The connection will be made to the IMA core service (the master node in the case of a farm) of the specified server.
		/// </summary>
		/// <param name="serverName">The name of the server to connect to.</param>
		/// <param name="user">The login name of the user. 
		/// <example> Can be specified as "user1" or "user1@domain1.local"</example></param>
		/// <param name="domain">The domain of the user, or the server name if the user is local to the server.</param>
		/// <param name="password">The password.</param>
		[ComVisible(false)]
		public virtual void OpenAs(string serverName, string user, string domain, SecureString password)
		{
			// serverName is checked later in InternalOpen, so a null server name still raises
			// ArgumentNullException.
			if (null == user)
			{
				throw new ArgumentNullException("user");
			}
			if (null == domain)
			{
				throw new ArgumentNullException("domain");
			}
			if (null == password)
			{
				throw new ArgumentNullException("password");
			}
			// We need to create the credentials object here, do some validation
			// and only that will the private method know whether to use trusted connection or not.
			InternalOpen(serverName, new Credentials(user, domain, password));
		}

		/// <summary>
		/// Opens a connection to a Connection server using the current user's credentials. The connection will be made to the IMA core service (the master node in the case of a farm) of the local machine.  The client and server must be on the same domain.
		/// </summary>
		public virtual void OpenLocal()
		{
			Open("localhost");
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public virtual void Close()
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			if (!m_connected)
			{
				throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_FARM_NOT_CONNECTED"));
			}
			lock(m_connectionLock)
			{
				UninitializeConnections();
				OnClosed();
			}
		}

		/// <summary>
		/// Gets infomation about the underlying farm.
		/// </summary>
		private void LoadConnectionData()
		{
			using(InterfaceWrapper<ObrotroIMACOM.IIMAFarm> iimaCom = ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFarm>())
			{
				byte[] response = iimaCom.Interface.GetFarmInfo();

				List<XmlDataObj> objs = XmlDataObj.GetXmlNodesFromXml("Farm", response);
				// Exactly one Farm node is expected. Zero or several raise an unexpected-response
				// ServerException, which makes InternalOpen roll back.
				if(objs.Count != 1)
				{
					throw ServerException.NewUnexpectedResponseException();
				}
				XmlDataObj farmProps = objs[0];
				m_farmName = farmProps.GetStringProperty("FarmName");
				m_farmType = ImaUtil.ConvertToProductTypes(farmProps.GetIntProperty("FarmType"));
				// The four integer parts form the version, e.g. Major 4, Minor 5, Build 1200,
				// Revision 0 gives 4.5.1200.0. A negative part makes the Version constructor throw
				// ArgumentOutOfRangeException.
				m_connectionServerVersion = new Version(farmProps.GetIntProperty("Version/Major"),
					farmProps.GetIntProperty("Version/Minor"),
					farmProps.GetIntProperty("Version/Build"),
					farmProps.GetIntProperty("Version/Revision"));
			}
		}

		/// <summary>
		/// Creates the connection managers.
		/// </summary>
		private void InitializeConnections(string serverName, Credentials creds)
		{
			if(null==creds)
			{
				// Null credentials mean the current user's identity, so no user name is recorded.
				m_imaCoreConnectionManager = new ImaCoreConnectionManager(this, serverName);
				m_rmConnectionManager = new RmConnectionManager(this, serverName);
				m_userName = string.Empty;
			}
			else
			{
				m_imaCoreConnectionManager = new ImaCoreConnectionManager(this, serverName, creds);
				m_rmConnectionManager = new RmConnectionManager(this, serverName, creds);
				// FullName is stored as the connection user. A trusted connection leaves this
				// empty.
				m_userName = creds.FullName;
			}
			//Both connection have been made successfully to get to here
			m_connectionServerName = serverName;
			// This is set only once both managers have been constructed.
			m_connectionsInitialized = true;
		}

		/// <summary>
		/// Disposes the connection managers.
		/// </summary>
		private void UninitializeConnections()
		{
			// Each manager is disposed only if it exists. This covers a partial
			// InitializeConnections, where the IMA manager was built but the RM constructor threw.
			if (null != m_imaCoreConnectionManager)
			{
				m_imaCoreConnectionManager.Dispose();
				m_imaCoreConnectionManager = null;
			}
			if (null != m_rmConnectionManager)
			{
				m_rmConnectionManager.Dispose();
				m_rmConnectionManager = null;
			}
			// Farm name, server name and user name are reset. Farm type and server version keep
			// their last values; ServerVersion hides its value behind IsOpen.
			m_connectionsInitialized = false;
			m_farmName = string.Empty;
			m_connectionServerName = string.Empty;
			m_userName = string.Empty;
		}

		/// <summary>
		/// Raises the Opened event to notify interested parties.
		/// </summary>
		private void OnOpened()
		{
			// The flag is set before handlers run, so they see IsOpen true. Handlers run one by
			// one on the opening thread while m_connectionLock is held. A throwing handler is
			// traced and does not stop the others or fail Open.
			m_connected = true;
			if (null != m_openedEvent)
			{
				foreach(Delegate d in m_openedEvent.GetInvocationList())
				{
					try
					{
						d.DynamicInvoke(new object[] {this, new EventArgs()});
					}
					catch(Exception e)
					{
						Tracer.Instance.TraceErr(e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Raises the Closed event to notify interested parties.
		/// </summary>
		private void OnClosed()
		{
			// The flag is cleared first, so Closed handlers see IsOpen false. As with Opened, a
			// throwing handler is only traced.
			m_connected = false;
			if (null != m_closedEvent)
			{
				foreach(Delegate d in m_closedEvent.GetInvocationList())
				{
					try
					{
						d.DynamicInvoke(new object[] {this, new EventArgs()});
					}
					catch(Exception e)
					{
						Tracer.Instance.TraceErr(e.Message);
					}
				}
			}
		}

		#endregion

		#region events
		/// <summary>
		/// Fired when the Connection is opened.
		/// </summary>
		public event EventHandler Opened
		{
			[ComVisible(false)]
			add 
			{
				lock(m_connectionLock)
				{
					m_openedEvent += value;
				}
			}
			[ComVisible(false)]
			remove
			{
				lock(m_connectionLock)
				{
					m_openedEvent -= value;
				}
			}
		}

		/// <summary>
		/// Fired when the Connection is closed.
		/// </summary>
		public event EventHandler Closed
		{
			[ComVisible(false)]
			add 
			{
				lock(m_connectionLock)
				{
					m_closedEvent += value;
				}
			}
			[ComVisible(false)]
			remove
			{
				lock(m_connectionLock)
				{
					m_closedEvent -= value;
				}
			}
		}
		#endregion

		#region support for generic/COM object manipulation

		/// <summary>
		/// Returms the Farm object associated with this connection.
		/// </summary>
		/// returns the Farm object associated with this connection
		/// throws ObjectDisposedException if the connection has been disposed.
		/// throws InvalidOperationException if the connection is not open
		/// throws Everything inherited from Farm.Create
		public virtual Farm GetFarm()
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			if (!m_connectionsInitialized)
			{
				throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_FARM_NOT_CONNECTED"));
			}
			// Each call builds a new Farm from the cached name and type. It does not return
			// DefaultFarmInstance. It checks m_connectionsInitialized, so it also works during
			// InternalOpen.
			return Farm.Create(this, this.m_farmName, this.m_farmType);
		}

		/// <summary>
		///	Checks that we are connected to a cps farm
		/// </summary>
		internal void ThrowIfNotCps()
		{
			// FarmType is treated as flags. The farm passes only if every bit of Cps is set,
			// whatever other product bits it carries.
			if ((FarmType& ProductTypes.Cps) != ProductTypes.Cps)
			{
				throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NOT_SUPPORTED_BY_PRODUCT"));
			}
		}

		/// <summary>
		///	Checks that we are connected to a css farm
		/// </summary>
		internal void ThrowIfNotCss()
		{
			if ((FarmType& ProductTypes.Css) != ProductTypes.Css)
			{
				throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NOT_SUPPORTED_BY_PRODUCT"));
			}
		}


		/// <summary>
		/// This calls a static factory on t found by name. Arguments: usesParam gives (paramValue,
		/// this), and it wins over usesConn. usesConn alone gives (this). Otherwise no arguments
		/// are passed. A missing method leaves m null, and the NullReferenceException from Invoke
		/// becomes an ArgumentException naming the type and method.
		/// </summary>
		private object InvokeMethod(Type t, string methodName, bool usesParam, object paramValue, bool usesConn)
		{
			object ret;
			try
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (usesParam)
				{
					ret = m.Invoke(null, new object[] {paramValue, this});
				}
				else if (usesConn)
				{
					ret = m.Invoke(null, new object[] {this});
				}
				else
				{
					ret = m.Invoke(null, null);
				}
			}
			catch (NullReferenceException)
			{
				throw new ArgumentException(LocalisedStrings.GetString("ERROR_MISSING_FACTORY_METHOD", new object[] { t.Name, methodName }));
			}
			// exceptions thrown from within the thunk(method invocation) are packed
			// in TargetInvocationException. We are only interested in the InnerException.
			catch (System.Reflection.TargetInvocationException tie)
			{
				Tracer.Instance.TraceErr("Failed to call method " + methodName + ": " + tie.Message + "\n" + tie.StackTrace);
				if (null != tie.InnerException)
				{
					// Callers see the factory's own exception type rather than the reflection
					// wrapper.
					throw tie.InnerException;
				}
				//if there is no inner exception, rethrow the target invocation exception.
				throw;
			}
			catch (Exception e)
			{
				Tracer.Instance.TraceErr("Caught exception: " + e.ToString() + "\n" + e.StackTrace);
				if(null != e.InnerException)
				{
					Tracer.Instance.TraceErr("Inner exception: " + e.InnerException.ToString() + "\n" + e.InnerException.StackTrace);
				}
				// Other failures, such as a factory whose signature does not match the argument
				// list, are traced with any inner exception and rethrown as they are.
				throw;
			}
			return ret;
		}

		/// <summary>
		/// The type's static GetCpsObject(key, connection) does the retrieval. If it returns
		/// something other than T, "as" gives null.
		/// </summary>
		[ComVisible(false)]
		public virtual T GetObject<T>(TypedKey<T> key) where T : KeyedObject
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			if (null == key)
			{
				throw new ArgumentNullException("key");
			}

			// let the object handle the retrieval, we only do the connection
			return InvokeMethod(typeof(T), "GetCpsObject", true, key, true) as T;
		}

		[ComVisible(false)]
		public virtual KeyedObjectCollection<T> GetObjects<T>(TypedKeyCollection<T> keys) where T : KeyedObject
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			if (null == keys)
			{
				throw new ArgumentNullException("keys");
			}
			// An empty key collection returns a new empty collection without calling the type's
			// factory.
			if (keys.Count == 0)
			{
				return new KeyedObjectCollection<T>();
			}

			// Let the object handle the retrieval, we only do the connection.
			return InvokeMethod(typeof(T), "GetCpsObjects", true, keys, true) as KeyedObjectCollection<T>;
		}

		[ComVisible(false)]
		public virtual KeyedObjectCollection<T> EnumObjects<T>() where T : KeyedObject
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			return InvokeMethod(typeof(T), "EnumFarmObjects", false, null, true) as KeyedObjectCollection<T>;
		}

		/// <summary>
		/// Creates a new object of the specified type.
		/// </summary>
		[ComVisible(false)]
		public virtual T CreateObject<T>() where T : KeyedObject
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			return InvokeMethod(typeof(T), "CreateCpsObject", false, null, true) as T;
		}

		[ComVisible(false)]
		public virtual KeyedObjectCollection<T> CreateCollection<T>() where T : KeyedObject
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException("FarmConnection");
			}
			// CreateCollectionObject is called without the connection, so this needs neither an
			// open connection nor the farm.
			return InvokeMethod(typeof(T), "CreateCollectionObject", false, null, false) as KeyedObjectCollection<T>;
		}

		private static bool GenericMethodSearchCriteria(MemberInfo memberInfo, Object criteria)
		{
			if (memberInfo.MemberType == MemberTypes.Method && ((MethodInfo)memberInfo).IsGenericMethod && memberInfo.Name == criteria.ToString())
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Only public instance generic methods of FarmConnection match. This skips the non-generic
		/// COM overloads with the same name, e.g. GetObject(string). The first match is taken. No
		/// match makes memberInfo[0] throw IndexOutOfRangeException.
		/// </summary>
		private static MethodInfo GetGenericMethod (string methodName)
		{
			MemberInfo[] memberInfo = typeof(FarmConnection).FindMembers(MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public, new MemberFilter(GenericMethodSearchCriteria), methodName);
			return (MethodInfo)memberInfo[0];
		}


		/// <summary>
		/// The type name is resolved in this assembly, in Farm's namespace, ignoring case: "farm"
		/// finds Farm. It must derive from KeyedObject; KeyedObject itself is refused. The generic
		/// method is invoked with no arguments, so only parameterless ones fit (EnumObjects,
		/// CreateObject, CreateCollection).
		/// </summary>
		private object InvokeMethod(string type, string methodName)
		{
			if (null == type)
			{
				throw new ArgumentNullException("type");
			}
			// throwOnError is false, so an unknown name yields null and is reported below as
			// ERROR_BAD_OBJECT_TYPE.
			Type t = Assembly.GetExecutingAssembly().GetType(typeof(Farm).Namespace+"."+type, false, true);
			if (null == t)
			{
				throw new ArgumentException(LocalisedStrings.GetString("ERROR_BAD_OBJECT_TYPE", type));
			}
			if (!t.IsSubclassOf(typeof(KeyedObject)))
			{
				throw new ArgumentException(LocalisedStrings.GetString("ERROR_BAD_OBJECT_TYPE", type));
			}
			MethodInfo m = GetGenericMethod(methodName);
			try
			{
				MethodInfo specialisedM = m.MakeGenericMethod(new Type[] {t});
				return specialisedM.Invoke(this, new object[] {});
			}
			// exceptions thrown from within the thunk(method invocation) are packed
			// in TargetInvocationException.
			catch (System.Reflection.TargetInvocationException tie)
			{
				if (null != tie.InnerException)
				{
					throw tie.InnerException;
				}
				throw;
			}
		}

		/// <summary>
		/// Gets the supplied object from the server.
		/// </summary>
		/// <param name="key">The key of the object to get.</param>
		/// <returns>The retrieved object.</returns>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public object /* variant */ GetObject(string key)
		{
			// The key string carries its own object type, and that type picks the specialisation
			// of GetObject<T>.
			TypedKeyBase tk = TypedKeyBase.FromString(key);

			Type type = tk.Type;
			MethodInfo m = GetGenericMethod("GetObject");
			try
			{
				MethodInfo specialisedM = m.MakeGenericMethod(new Type[] {type});
				return specialisedM.Invoke(this, new object[] {tk});
			}
			// exceptions thrown from within the thunk(method invocation) are packed
			// in TargetInvocationException.
			catch (System.Reflection.TargetInvocationException tie)
			{
				if (null != tie.InnerException)
				{
					throw tie.InnerException;
				}
				throw;
			}
		}

		/// <summary>
		/// The COM collection must be this library's StringCollection. Any other IStringCollection
		/// implementation is reported as a null argument.
		/// </summary>
		object CpsSdk.ComInterop.IFarmConnection.GetObjects(CpsSdk.ComInterop.IStringCollection keys)
		{
			StringCollection k = keys as StringCollection;
			if(null==k)
			{
				throw new ArgumentNullException("keys");
			}
			return GetObjects(k);
		}
		/// <summary>
		/// Gets the supplied object collection from the server. If the collection is not homogeneous, this method fails with ArgumentException.
		/// </summary>
		/// <param name="keys">A collection of keys.</param>
		/// <returns>A collection of the objects identified by the keys.</returns>
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
		public virtual object /* variant */ GetObjects([MarshalAs(UnmanagedType.IDispatch)] StringCollection keys)
		{
			if (null == keys)
			{
				throw new ArgumentNullException("keys");
			}
			// Unlike GetObjects<T>, an empty collection is rejected here, because the element type
			// comes from the first key.
			if (keys.Count == 0)
			{
				throw new ArgumentException(LocalisedStrings.GetString("ERROR_INVALID_ARGUMENT", new object[] { "keys" }), "keys");
			}

			//Convert the first key to find out the type we will be dealing with.
			Type collType = TypedKeyBase.FromString(keys[0]).Type;
			//Create a key collection for the type of the first item.
			Type keyCollectionType = typeof(TypedKeyCollection<>).MakeGenericType(new Type[] {collType});
			// TypedKeyCollection<collType> is built with its parameterless constructor. Keys are
			// added through reflection because collType is known only at run time.
			Object[] param = new Object[] {};
			object typeKeyCollection = Activator.CreateInstance(keyCollectionType, param);
			MethodInfo addKeyMethod = keyCollectionType.GetMethod("Add");

			//Step 1: Convert each key with TypedKeyBase.FromString() and add it to the typed collection.
			foreach(string k in keys)
			{
				TypedKeyBase tk = TypedKeyBase.FromString(k);
				// All keys must have the type of keys[0]. One mismatch aborts before any object is
				// fetched.
				if (tk.Type != collType)
				{
					throw new ArgumentException(LocalisedStrings.GetString("ERROR_MIXED_KEY_COLLECTION"));
				}
				addKeyMethod.Invoke(typeKeyCollection, new Object[] {tk});
			}
			//Step 2: Call GetObjects() with the typed key collection as the arg
			MethodInfo m = GetGenericMethod("GetObjects");
			try
			{
 				MethodInfo specialisedM = m.MakeGenericMethod(new Type[] {collType});
				return specialisedM.Invoke(this, new object[] {typeKeyCollection});
			}
			// exceptions thrown from within the thunk(method invocation) are packed
			// in TargetInvocationException.
			catch (System.Reflection.TargetInvocationException tie)
			{
				if (null != tie.InnerException)
				{
					throw tie.InnerException;
				}
				throw;
			}
		}

		/// <summary>
		/// Enumerates the objects of the specified type on the server.
		/// </summary>
		/// <param name="type">The name of the type of objects to enumerate.</param>
		/// <returns>A collection of the objects.</returns>
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
		public object /* variant */ EnumObjects(string type)
		{
			return InvokeMethod(type, "EnumObjects");
		}

		/// <summary>
		/// Creates a default object server side and returns a local instance of the object.
		/// </summary>
		/// <param name="type">The name of the type of object to create.</param>
		/// <returns>The created object.</returns>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public object /* variant */ CreateObject(string type)
		{
			return InvokeMethod(type, "CreateObject");
		}


		/// <summary>
		/// Creates an empty collection of objects of the specified type.
		/// </summary>
		/// <param name="type">The type of objects to be included in the collection.</param>
		/// <returns>An empty collection.</returns>
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
		public object /* variant */ CreateCollection(string type)
		{
			return InvokeMethod(type, "CreateCollection");
		}
		#endregion

		#region events support
		
		private void InitializeEvents()
		{
			m_farmEvents = new FarmEvents(this);
			m_monitoringEvents = new MonitoringEvents(this);
		}
		
		/// <summary>
		/// Notifies subscribers that the events connection to the server has been created.
		/// </summary>
		public event EventHandler EventsConnected {
			[ComVisible(false)]
			add {m_farmEvents.Connected += value;}
			[ComVisible(false)]
			remove { m_farmEvents.Connected -= value; }
		}

		/// <summary>
		/// Notifies subscribers that the events connection to the server has been lost.
		/// </summary>
		public event EventHandler EventsDisconnected {
			[ComVisible(false)]
			add {m_farmEvents.Disconnected += value;}
			[ComVisible(false)]
			remove { m_farmEvents.Disconnected -= value;}
		}

		/// <summary>
		/// Notifies subscribers that an object was added.
		/// </summary>
		public event ObjectAddedEventHandler ObjectAdded
		{
			[ComVisible(false)]
			add {m_farmEvents.ObjectAdded += value;}
			[ComVisible(false)]
			remove { m_farmEvents.ObjectAdded -= value;}
		}

		/// <summary>
		/// Notifies subscribers that an object was deleted.
		/// </summary>
		public event ObjectDeletedEventHandler ObjectDeleted
		{
			[ComVisible(false)]
			add {m_farmEvents.ObjectDeleted += value;}
			[ComVisible(false)]
			remove { m_farmEvents.ObjectDeleted -= value;}
		}

		/// <summary>
		/// Notifies subscribers that an object was changed.
		/// </summary>
		public event ObjectChangedEventHandler ObjectChanged
		{
			[ComVisible(false)]
			add {m_farmEvents.ObjectChanged += value;}
			[ComVisible(false)]
			remove { m_farmEvents.ObjectChanged -= value;}
		}

		/// <summary>
		/// Notifies subscribers that an object was moved.
		/// </summary>
		public event ObjectMovedEventHandler ObjectMoved
		{
			[ComVisible(false)]
			add {m_farmEvents.ObjectMoved += value;}
			[ComVisible(false)]
			remove { m_farmEvents.ObjectMoved -= value;}
		}
		#endregion

		#region monitoring support
		/// <summary>
		/// This probes once by calling GetRootFolder over the RM connection and caches the answer
		/// for the life of this object. Close and a later Open do not clear it. Only
		/// ConnectionException and ServerException mean "unsupported". Any other exception leaves
		/// nothing cached, so the next call probes again. That includes the
		/// InvalidOperationException from RmConnection when not connected.
		/// </summary>
		internal bool IsMonitoringSupported()
		{
			if (!m_monitoringSupported.HasValue)
			{
				try
				{
					using ( InterfaceWrapper<IMPSalInterop> iwrap = RmConnection.GetInterface<IMPSalInterop>())
					{
						ulong rfId;
						iwrap.Interface.GetRootFolder(out rfId);
					}
					m_monitoringSupported = true;
				}
				catch (ConnectionException)
				{
					m_monitoringSupported = false;
				}
				catch (ServerException)
				{
					m_monitoringSupported = false;
				}
			}
			return m_monitoringSupported.Value;
		}

		/// <summary>
		/// This reuses the unsupported-connection message. The probe result is cached as described
		/// for IsMonitoringSupported.
		/// </summary>
		internal void RaiseExceptionIfMonitoringNotSupported()
		{
			if (!IsMonitoringSupported())
			{
				throw new NotSupportedException(LocalisedStrings.GetString("ERROR_FARM_UNSUPPORTED_CONNECTION"));
			}
		}

		internal Obrotro.CpsSdk.Events.MonitoringEvents MonitoringEvents
		{
			get
			{
				return m_monitoringEvents;
			}
		}
		#endregion

		internal FarmEvents FarmEvents
		{
			get { return m_farmEvents; }
		}

		#region dispose logic
		/// <summary>
		/// Implement IDispose.  Disconnects from the server.
		/// </summary>
		[ComVisible(false)]
		public void Dispose()
		{
			Dispose(true);
			// Cleanup has already run, so the finalizer must not call Dispose(false) again.
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases all references.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// A second call does nothing. With disposing true, an open connection is closed under
			// the lock. From the finalizer only the flag is set, and the managers are not touched.
			if(!m_disposed)
			{
				if(disposing)
				{
					// clean up managed resources
					lock(m_connectionLock)
					{
						if (IsOpen)
						{
							// Close takes m_connectionLock again. That works because a C# lock is
							// reentrant on the same thread. It also fires Closed, so handlers run
							// during Dispose.
							Close();
						}
						// This is set only after Close, because Close throws
						// ObjectDisposedException once the flag is set.
						m_disposed = true;
					}
				}
				else
				{
					// Dispose called during garbage collection
					// don't attempt to dereference any managed resources.
					m_disposed=true;
				}
			}
		}
		#endregion

		#region ComInterop.IFarmConnection Members

        /// <summary>
        /// COM late-bound clients get and set this object's properties by name through
        /// ComInvokeHelper. The generic argument fixes the expected property type.
        /// </summary>
        string CpsSdk.ComInterop.IFarmConnection.GetStringProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
        }

        void CpsSdk.ComInterop.IFarmConnection.SetStringProp(string propertyName, string value)
        {
            Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeSetProp<string>(this, propertyName, value);
        }

        int CpsSdk.ComInterop.IFarmConnection.GetInt32Prop(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        void CpsSdk.ComInterop.IFarmConnection.SetInt32Prop(string propertyName, int value)
        {
            Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeSetProp<int>(this, propertyName, value);
        }

        long CpsSdk.ComInterop.IFarmConnection.GetInt64Prop(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<long>(this, propertyName);
        }

        bool CpsSdk.ComInterop.IFarmConnection.GetBoolProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
        }

        void CpsSdk.ComInterop.IFarmConnection.SetBoolProp(string propertyName, bool value)
        {
            Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeSetProp<bool>(this, propertyName, value);
        }

        object /* variant */ CpsSdk.ComInterop.IFarmConnection.GetVarProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        void CpsSdk.ComInterop.IFarmConnection.SetVarProp(string propertyName, object /* variant */ value)
        {
            Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeSetProp<object>(this, propertyName, value);
        }

        CpsSdk.ComInterop.IStringCollection CpsSdk.ComInterop.IFarmConnection.GetStringCollProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<CpsSdk.ComInterop.IStringCollection>(this, propertyName);
        }

        object /* IList */ CpsSdk.ComInterop.IFarmConnection.GetInt32CollProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        CpsSdk.ComInterop.IPropertyObject CpsSdk.ComInterop.IFarmConnection.GetObjectProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<CpsSdk.ComInterop.IPropertyObject>(this, propertyName);
        }

        CpsSdk.ComInterop.IPropertyObjectCollection CpsSdk.ComInterop.IFarmConnection.GetObjectCollProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<CpsSdk.ComInterop.IPropertyObjectCollection>(this, propertyName);
        }

        CpsSdk.ComInterop.IValueCollection CpsSdk.ComInterop.IFarmConnection.GetValueCollProp(string propertyName)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeGetProp<CpsSdk.ComInterop.IValueCollection>(this, propertyName);
        }

        /// <summary>
        /// COM clients call methods of this object by name, with the arguments passed through
        /// unchanged.
        /// </summary>
        object /* value */ CpsSdk.ComInterop.IFarmConnection.ExecMethod(string methodName, params object[] /* value[] */ args)
        {
            return Obrotro.CpsSdk.ComInterop.ComInvokeHelper.InvokeMethod(this, methodName, args);
        }

		#endregion
    }
}
