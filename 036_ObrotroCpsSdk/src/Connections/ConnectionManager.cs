/*
 * Hands out interfaces to one server, keeping a single ComInterfaceProxy per interface type and
 * reusing it until it is freed. GetInterface finds or adds a Connection for the type, connects it
 * on demand through ConnectInterface, and returns a wrapper built on the shared proxy with
 * HandleException as its error handler. ConnectInterface chooses between COM activation and a
 * redirection assembly from the server name's prefix, and COM activation itself falls back to
 * redirection when no coclass is known. A fatal COM error seen by HandleException frees the
 * matching proxy so that the next GetInterface reconnects. Subclasses supply the coclass lookup
 * and the HRESULT rules through the virtual methods, and Dispose releases every live proxy.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Obrotro.CpsSdk.Diagnostics;

namespace Obrotro.CpsSdk.Connections
{
    internal class ConnectionManager : IDisposable
    {
        #region Constants

        /// <summary>
        /// Bit mask: an HRESULT with this bit set is treated as carrying a server code, which is
        /// recovered by clearing the bit; for example 0x2000005 gives 5.
        /// </summary>
        internal const int c_ImaFacilityCode = 0x2000000;
        protected const string c_dbRedirectAsmName = "CpsSdkClient.DbRedirection";
        protected const string c_dbRedirectPrefix = "DbRedirect:";
        protected static readonly string c_defaultDbPath;

        internal static bool ServerNameIsDbRedirect(string serverName)
        {
            // The comparison ignores case under the current culture, so "dbredirect:x" also
            // matches.
            return serverName.StartsWith(c_dbRedirectPrefix, StringComparison.CurrentCultureIgnoreCase);
        }

        internal static string GetInitStringFromDbRedirect(string serverName)
        {
            // Callers must check the prefix first; the text after it is returned unparsed, so
            // "DbRedirect:abc" yields "abc".
            return serverName.Substring(c_dbRedirectPrefix.Length);
        }

        static ConnectionManager()
        {
            // CodeBase is a URI, so LocalPath turns it into a file path; the default database is
            // "cps.mdf" in the folder the SDK assembly was loaded from.
            Uri asmUri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            c_defaultDbPath = Path.Combine(Path.GetDirectoryName(asmUri.LocalPath), "cps.mdf");
        }
        #endregion

        /// <summary>
        /// One slot per interface type; a null RefCountedItf means not yet connected or freed, and
        /// callers lock the Connection instance while they read or change it.
        /// </summary>
        protected class Connection
        {
            private readonly Type m_type;
            private ComInterfaceProxy m_refCountedItf;

            public Connection(Type itfType)
            {
                m_type = itfType;
            }

            public Type Type
            {
                get { return m_type; }
            }

            public ComInterfaceProxy RefCountedItf 
            { 
                get { return m_refCountedItf; } 
                set { m_refCountedItf = value; }
            }

            public void FreeInterface()
            {
                // Drops the one reference the slot holds, and clearing the field marks the slot
                // for reconnection by GetInterface; RefCountedItf must be non-null when this is
                // called.
                m_refCountedItf.Release();
                m_refCountedItf = null;
            }
        }

        #region Members
        /// <summary>
        /// Keyed by interface type and locked on every access; entries are never removed, only
        /// their proxies are freed.
        /// </summary>
        Dictionary<Type, Connection> m_connections = new Dictionary<Type, Connection>();

        /// <summary>
        /// Farm connection that owns this connection manager
        /// </summary>
        private readonly FarmConnection m_farmConnection;
        /// <summary>
        /// Server name connections are to be made to
        /// </summary>
        private readonly string m_serverName;
        /// <summary>
        /// Credentials informaiton to use when making connections
        /// </summary>
        private readonly Credentials m_credentials;

        // Cached asm class info
        private MethodInfo m_asmFactoryMethod;
        private object m_asmFactory;
        /// <summary>
        /// used to ensure the factory class and factory method objects are only created once on arbitrary connects to avoid memory leaks
        /// </summary>
        private object m_asmConnectionLock = new object();

        #endregion


        #region Construction/Related methods
        internal ConnectionManager(FarmConnection farmConnection, string serverName)
        {
            m_farmConnection = farmConnection;
            m_serverName = serverName;
        }


        internal ConnectionManager(FarmConnection farmConnection, string serverName, Credentials creds) : this(farmConnection, serverName)
        {
            m_credentials = creds;            
        }

        ~ConnectionManager()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Connects the requested interface and returns a reference counted wrapper for it
        /// </summary>
        internal virtual InterfaceWrapper<TInterface> GetInterface<TInterface>()
        {
            Type type = typeof(TInterface);

            Connection localConnection = null;
            // The dictionary lock is held only long enough to find or add the slot, and connecting
            // happens under the slot's own lock, so different interfaces can connect at the same
            // time while two callers asking for the same type wait for one connection.
            lock (m_connections)
            {
                if (!m_connections.TryGetValue(type, out localConnection))
                {
                    localConnection = new Connection(type);
                    m_connections.Add(type, localConnection);
                }
            }

            lock (localConnection)
            {
                if (localConnection.RefCountedItf == null)
                {
                    ConnectInterface(localConnection);
                    // check for InvalidCastException which indicates that object we received does not support the required interface.
                    // this should only happen as the result of a User setting the DBRedirection registry setting and then trying
                    // to communicate with a server that does not support that interface.
                    try
                    {
                        // The cast result is thrown away; only whether the cast throws matters.
                        TInterface testItf = (TInterface)localConnection.RefCountedItf.Proxy;
                    }
                    catch (InvalidCastException e)
                    {
                        // Freeing the new proxy leaves the slot empty, so a later call tries to
                        // connect again.
                        localConnection.FreeInterface();
                        throw new Exceptions.ConnectionException(Localisation.LocalisedStrings.GetString("ERROR_CONNECTION_QI_FAILED"), e, this.FarmConnection, m_serverName);
                    }
                }

                // dont want to do this on connection (only once per thread)
                localConnection.RefCountedItf.SetComSecurityForCallingThread(m_credentials);

                // Return a wrapper that manages the AddRef/Release counts for the interface
                return new InterfaceWrapper<TInterface>(localConnection.RefCountedItf, HandleException);
            }
        }

        /// <summary>
        /// Builds the exception the caller sees: a COM error carrying the server bit becomes a
        /// ServerException around an ImaException, and everything else becomes a
        /// ConnectionException, after the proxy's slot is freed when the error counts as fatal.
        /// </summary>
        internal virtual Exception HandleException(ComInterfaceProxy itf, Exception exc)
        {
            Exception localExc = null;

            // If the exception is a com exception, handle accordingly
            if (exc is COMException)
            {
                COMException comExc = (COMException)exc;
                if (IsHresultImaCode(comExc.ErrorCode))
                {
                    Exceptions.ImaException imaException = new Exceptions.ImaException(ConvertHresultToImaCode(comExc.ErrorCode));
                    localExc = new Exceptions.ServerException(Localisation.LocalisedStrings.GetString("ERROR_SERVER_ERROR", imaException.Message), imaException);
                }
                else if (IsHresultFatal(comExc.ErrorCode)) // if its a fatal, must add an explicit case for all fatal errors
                {
                    Connection conn = null;
                    // Locks the dictionary and then the slot, the same order as Dispose, and frees
                    // the slot only if it still holds this proxy, so a slot that was already
                    // reconnected keeps its newer proxy.
                    lock (m_connections)
                    {
                        if (m_connections.TryGetValue(itf.InterfaceType, out conn))
                        {
                            if (conn != null)
                            {
                                lock (conn)
                                {
                                    if (conn.RefCountedItf == itf)
                                    {
                                        conn.FreeInterface();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached for non-COM exceptions and for every COM error without the server bit, fatal
            // or not.
            if (localExc == null)
            {
                localExc = new Exceptions.ConnectionException(Localisation.LocalisedStrings.GetString("ERROR_CONNECTION_CALL_FAILED", exc.Message), exc, this.FarmConnection, m_serverName);
            }

            return localExc;
        }

        /// <summary>
        /// Connects the interface described by the connection, either via COM or via the DbRedirection assembly.
        /// </summary>
        /// <param name="connection">Connection object that describes the interface to connect to.</param>
        protected virtual void ConnectInterface(Connection connection)
        {
            Tracer.Instance.TraceMsg("Connecting Interface to connection: " + connection.ToString());
            try
            {
                if (ServerNameIsDbRedirect(m_serverName))
                {
                    // DbRedirect server names skip COM entirely; the text after the prefix
                    // initialises the redirection factory.
                    connection.RefCountedItf = ConnectAsmInterface(c_dbRedirectAsmName, GetInitStringFromDbRedirect(m_serverName), connection.Type);
                }
                else
                {
                    connection.RefCountedItf = ConnectComInterface(m_serverName, connection.Type, m_credentials);
                }

                Tracer.Instance.TraceMsg("Interface connected");

            }
            catch (Exception exc)
            {
                // Any failure in either path, including a ConnectionException already raised
                // below, is wrapped in a new ConnectionException.
                Tracer.Instance.TraceErr("Failed to connect interface");

                throw new Exceptions.ConnectionException(Localisation.LocalisedStrings.GetString("ERROR_CONNECTION_CONNECT_FAILED", exc.Message), exc, this.FarmConnection, m_serverName);
            }
        }

        protected virtual ComInterfaceProxy ConnectComInterface(string serverName, Type itfType, Credentials creds)
        {
            object comItf = null;
            // GetCoClass returns null in this class, so here COM activation always falls back to
            // redirection; subclasses map interface types to coclasses.
            Type comType = GetCoClass(itfType);

            // If we don't have a com class, the server doesn't support that interface and we must 
            // fall back to redirection
            if (comType == null)
            {
                Tracer.Instance.LogInfoMsg(string.Format("Server does not support interface of type '{0}', using DbRedirection instead.", itfType.ToString()));

                return ConnectAsmInterface(c_dbRedirectAsmName, c_defaultDbPath, itfType);
            }

          
            try
            {
                // Without credentials the plain activation call is used; with them the Ex variant
                // receives them.
                if (creds == null)
                {
                    comItf = ComUtil.CoCreateInstance(comType, itfType, serverName);
                }
                else
                {
                    comItf = ComUtil.CoCreateInstanceEx(comType, itfType, serverName, creds);
                }
            }
            catch (COMException comExc)
            {
                // Only this HRESULT gets its own message; other COM errors are rethrown unchanged
                // and then wrapped by ConnectInterface.
                if (comExc.ErrorCode == unchecked((int)0x80004027))// complus disabled
                {
                    throw new Exceptions.ConnectionException(Localisation.LocalisedStrings.GetString("ERROR_CONNECTION_COMPLUS_DISABLED"), comExc, this.FarmConnection, m_serverName);
                }
                else
                {
                    throw;
                }
            }

            // Each proxy gets this manager's HandleException, so a failure on it can free its
            // slot.
            return ComInterfaceProxy.Create(comItf, itfType, HandleException);
        }

        protected virtual ComInterfaceProxy ConnectAsmInterface(string asmSimpleName, string initialisationString, Type itfType)
        {
            string asmFactoryClass = "Obrotro.CpsSdk.DbRedirection.Factory";
            string asmFactoryMethod = "GetInterface";

            // The factory is created once per manager; later calls reuse it together with the
            // initialisation string it was built with and ignore the one they are passed.
            lock (m_asmConnectionLock)
            {
                if ((m_asmFactory == null) || (m_asmFactoryMethod == null))
                {
                    AssemblyName currentAsmName = Assembly.GetExecutingAssembly().GetName();
                    // The redirection assembly is named with the executing assembly's public key,
                    // version and culture, so the loader picks the build that matches this SDK.
                    AssemblyName asmName = new AssemblyName(asmSimpleName);
                    asmName.SetPublicKey(currentAsmName.GetPublicKey());
                    asmName.Version = currentAsmName.Version;
                    asmName.CultureInfo = currentAsmName.CultureInfo;
                    Assembly rmAsm = Assembly.Load(asmName);

                    // With throwOnError and ignoreCase both true, a missing factory class throws
                    // instead of returning null.
                    Type factoryType = rmAsm.GetType(asmFactoryClass, true, true);

                    // Requires a GetInterface overload that takes exactly one Type parameter.
                    m_asmFactoryMethod = factoryType.GetMethod(asmFactoryMethod, new Type[] { typeof(Type) });

                    if (m_asmFactoryMethod == null)
                    {
                        throw new NotSupportedException(String.Format("Factory class does not support the required method '{0}'", asmFactoryMethod));
                    }

                    // The factory's constructor receives the initialisation string, which is a
                    // database path on the fallback route.
                    m_asmFactory = Activator.CreateInstance(factoryType, new object[] { initialisationString });

                }
            }

            // Called outside the lock; the cached factory and method are only written under it.
            object asmItf = m_asmFactoryMethod.Invoke(m_asmFactory, new object[] { itfType });

            return ComInterfaceProxy.Create(asmItf, itfType, HandleException);
        }

        protected virtual Type GetCoClass(Type itfType)
        {
            // Default behaviour when no matches are found is to return null
            return null;
        }

        /// <summary>
        /// By default every COM error without the server bit counts as fatal and frees its slot.
        /// </summary>
        protected virtual bool IsHresultFatal(int hresult)
        {
            // If the HRESULT is not explicitly marked as Non-Fatal, then its Fatal
            return true;
        }

        protected virtual bool IsHresultImaCode(int hresult)
        {
            return ((hresult & ConnectionManager.c_ImaFacilityCode) != 0);
        }

        protected virtual int ConvertHresultToImaCode(int hresult)
        {
            return hresult & ~ConnectionManager.c_ImaFacilityCode;
        }

        #region IDisposable Members

        /// <summary>
        /// Proxies are released only on an explicit Dispose; the finalizer path does nothing here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (m_connections)
                {
                    foreach (Connection conn in m_connections.Values)
                    {
                        lock (conn)
                        {
                            if (conn.RefCountedItf != null)
                            {
                                conn.FreeInterface();
                            }
                        }
                    }
                }
            }
        }

        protected FarmConnection FarmConnection
        {
            get { return m_farmConnection; }
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already released the proxies.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
