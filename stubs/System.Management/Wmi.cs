// Stand-in of System.Management (WMI) with the members that the console's extensions call. WMI is the
// Windows host's management service, and none runs here: this machine's repository holds the root
// namespace and no provider, and no other machine can be reached (no DCOM). So a scope on this machine
// connects to root only, any other namespace is InvalidNamespace and any class InvalidClass, and a scope
// on another server fails as an unreachable RPC server does; every call that needs a provider connects
// first and fails with that answer, as WMI would on a machine where the product is not installed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Management
{
    public enum ManagementStatus
    {
        NoError = 0,
        Failed = unchecked((int)0x80041001),
        NotFound = unchecked((int)0x80041002),
        AccessDenied = unchecked((int)0x80041003),
        InvalidNamespace = unchecked((int)0x8004100E),
        InvalidClass = unchecked((int)0x80041010),
        ProviderLoadFailure = unchecked((int)0x80041013),
        InvalidObjectPath = unchecked((int)0x8004103A),
    }

    public enum AuthenticationLevel { PacketPrivacy = 6 }

    public class ManagementException : SystemException
    {
        private readonly ManagementStatus m_ErrorCode;

        internal ManagementException(ManagementStatus errorCode, string message)
            : base(message)
        {
            m_ErrorCode = errorCode;
            HResult = (int)errorCode;
        }

        public ManagementStatus ErrorCode { get { return m_ErrorCode; } }
    }

    /// <summary>A WMI object path: \\server\namespace:Class.key=value.</summary>
    public class ManagementPath
    {
        public ManagementPath() { }

        public ManagementPath(string path)
        {
            string rest = path ?? "";
            if (rest.StartsWith(@"\\"))
            {
                int end = rest.IndexOf('\\', 2);
                Server = end < 0 ? rest.Substring(2) : rest.Substring(2, end - 2);
                rest = end < 0 ? "" : rest.Substring(end + 1);
            }
            int colon = rest.IndexOf(':');
            NamespacePath = colon < 0 ? (Server != null ? rest : null) : rest.Substring(0, colon);
            string relative = colon < 0 ? (Server != null ? "" : rest) : rest.Substring(colon + 1);
            int dot = relative.IndexOf('.');
            ClassName = dot >= 0 ? relative.Substring(0, dot) : (relative.Contains("=") ? null : relative);
        }

        public string Server { get; set; }
        public string NamespacePath { get; set; }
        public string ClassName { get; set; }
    }

    public class ManagementNamedValueCollection { }

    public abstract class ManagementOptions
    {
        public TimeSpan Timeout { get; set; }
    }

    public class ConnectionOptions : ManagementOptions
    {
        public string Username { get; set; }
        public AuthenticationLevel Authentication { get; set; }
    }

    public class ObjectGetOptions : ManagementOptions { }

    public class InvokeMethodOptions : ManagementOptions { }

    public class EventWatcherOptions : ManagementOptions
    {
        /// <summary>
        /// Only the timeout is kept, and context and blockSize are ignored; in System.Management
        /// they become the options' Context and BlockSize.
        /// </summary>
        public EventWatcherOptions(ManagementNamedValueCollection context, TimeSpan timeout, int blockSize)
        {
            Timeout = timeout;
        }
    }

    /// <summary>A connection to the WMI of one server and namespace.</summary>
    public class ManagementScope
    {
        private const string c_Root = "root";

        /// <summary>
        /// The options are dropped here; System.Management keeps them as the scope's Options, whose
        /// credentials and authentication level it uses when it connects.
        /// </summary>
        public ManagementScope(ManagementPath path, ConnectionOptions options)
        {
            Path = path ?? new ManagementPath();
        }

        public ManagementPath Path { get; private set; }
        public bool IsConnected { get; private set; }

        public void Connect()
        {
            string server = Path.Server;
            if (!IsThisMachine(server))
            {
                throw new COMException("The RPC server is unavailable. (" + server + ")", unchecked((int)0x800706BA));
            }

            string space = (Path.NamespacePath ?? "").Trim('\\');
            if (space.Length == 0)
            {
                space = @"root\cimv2";
            }
            if (!string.Equals(space, c_Root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException(ManagementStatus.InvalidNamespace, "Invalid namespace " + space);
            }
            IsConnected = true;
        }

        private static bool IsThisMachine(string server)
        {
            if (string.IsNullOrEmpty(server) || server == "." || string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            try
            {
                string host = Dns.GetHostName();
                foreach (IPAddress address in Dns.GetHostAddresses(server))
                {
                    if (IPAddress.IsLoopback(address) || Array.IndexOf(Dns.GetHostAddresses(host), address) >= 0)
                    {
                        return true;
                    }
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            return false;
        }

        /// <summary>Connects, then finds the class: this repository holds none, so it is InvalidClass.</summary>
        internal void FindClass(string className)
        {
            Connect();
            throw new ManagementException(ManagementStatus.InvalidClass, "Invalid class " + className);
        }

        /// <summary>The scope a path names, or this one where the path names no server or namespace.</summary>
        internal static ManagementScope For(ManagementScope scope, ManagementPath path)
        {
            if (path != null && (path.Server != null || path.NamespacePath != null))
            {
                ManagementPath scopePath = new ManagementPath();
                scopePath.Server = path.Server ?? (scope == null ? null : scope.Path.Server);
                scopePath.NamespacePath = path.NamespacePath ?? (scope == null ? null : scope.Path.NamespacePath);
                return new ManagementScope(scopePath, null);
            }
            return scope ?? new ManagementScope(null, null);
        }
    }

    public class PropertyData
    {
        public object Value { get; }
    }

    public class PropertyDataCollection
    {
        /// <summary>A property of the object's class: no class is held here, so none is found.</summary>
        public PropertyData this[string propertyName]
        {
            get { throw new ManagementException(ManagementStatus.NotFound, "Not found " + propertyName); }
        }
    }

    public class ManagementBaseObject
    {
        private readonly PropertyDataCollection m_Properties = new PropertyDataCollection();

        internal ManagementBaseObject() { ClassPath = new ManagementPath(); }

        public ManagementPath ClassPath { get; protected set; }

        public virtual PropertyDataCollection Properties { get { return m_Properties; } }

        public object this[string propertyName] { get { return GetPropertyValue(propertyName); } }

        public object GetPropertyValue(string propertyName) { return Properties[propertyName].Value; }
    }

    public class ManagementObject : ManagementBaseObject, IDisposable
    {
        public ManagementObject() { Path = new ManagementPath(); }

        internal ManagementObject(ManagementScope scope, ManagementPath path)
        {
            Scope = scope;
            Path = path ?? new ManagementPath();
        }

        public ManagementScope Scope { get; private set; }

        public virtual ManagementPath Path
        {
            get { return ClassPath; }
            set { ClassPath = value ?? new ManagementPath(); }
        }

        /// <summary>An instance's properties are read from its class, once the object is bound.</summary>
        public override PropertyDataCollection Properties
        {
            get
            {
                ManagementScope.For(Scope, Path).FindClass(Path.ClassName);
                return base.Properties;
            }
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            ManagementScope.For(Scope, Path).FindClass(Path.ClassName);
            return null;
        }

        /// <summary>
        /// The watcher is ignored and the call runs synchronously; System.Management runs it
        /// asynchronously and delivers its results through the watcher's ObjectReady and Completed
        /// events.
        /// </summary>
        public void InvokeMethod(ManagementOperationObserver watcher, string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            InvokeMethod(methodName, inParameters, options);
        }

        /// <summary>
        /// The args array is ignored, and the call goes synchronously through the three-argument
        /// overload; System.Management passes args to the method as its inputs and reports the
        /// outcome through the watcher.
        /// </summary>
        public void InvokeMethod(ManagementOperationObserver watcher, string methodName, object[] args)
        {
            InvokeMethod(methodName, null, null);
        }

        public void Dispose() { }
    }

    public class ManagementClass : ManagementObject
    {
        /// <summary>
        /// The options are ignored; System.Management keeps them as the class's Options for
        /// retrieving it.
        /// </summary>
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(scope, path)
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            ManagementScope.For(Scope, Path).FindClass(Path.ClassName);
            return new ManagementObjectCollection(new List<ManagementBaseObject>());
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> m_Objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects) { m_Objects = objects; }

        public ManagementObjectEnumerator GetEnumerator() { return new ManagementObjectEnumerator(m_Objects.GetEnumerator()); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public class ManagementObjectEnumerator : IEnumerator
        {
            private List<ManagementBaseObject>.Enumerator m_Inner;

            internal ManagementObjectEnumerator(List<ManagementBaseObject>.Enumerator inner) { m_Inner = inner; }

            public ManagementBaseObject Current { get { return m_Inner.Current; } }
            object IEnumerator.Current { get { return Current; } }
            public bool MoveNext() { return m_Inner.MoveNext(); }
            public void Reset() { throw new NotSupportedException(); }
        }
    }

    public abstract class ManagementQuery
    {
        private readonly string m_QueryString;

        protected ManagementQuery(string queryString) { m_QueryString = queryString; }

        /// <summary>The class after FROM, the one a provider must hold.</summary>
        internal string ClassName
        {
            get
            {
                string[] words = (m_QueryString ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int from = Array.FindIndex(words, w => string.Equals(w, "FROM", StringComparison.OrdinalIgnoreCase));
                return from >= 0 && from + 1 < words.Length ? words[from + 1] : null;
            }
        }
    }

    public class ObjectQuery : ManagementQuery
    {
        public ObjectQuery(string query) : base(query) { }
    }

    public class SelectQuery : ObjectQuery
    {
        public SelectQuery(string queryOrClassName) : base(queryOrClassName) { }
    }

    public class EventQuery : ManagementQuery
    {
        public EventQuery(string query) : base(query) { }
    }

    public class WqlEventQuery : EventQuery
    {
        public WqlEventQuery(string queryOrEventClassName) : base(queryOrEventClassName) { }
    }

    public class ManagementObjectSearcher
    {
        private readonly ManagementScope m_Scope;
        private readonly ObjectQuery m_Query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            m_Scope = scope;
            m_Query = query;
        }

        /// <summary>
        /// The watcher is ignored and the lookup runs synchronously; System.Management's
        /// Get(watcher) queries asynchronously, handing each result to ObjectReady and the end of
        /// the query to Completed.
        /// </summary>
        public void Get(ManagementOperationObserver watcher)
        {
            ManagementScope.For(m_Scope, null).FindClass(m_Query.ClassName);
        }
    }

    /// <summary>A component, as WMI's is: its callers, built against WMI, dispose of it through Component.</summary>
    public class ManagementEventWatcher : System.ComponentModel.Component
    {
        private readonly ManagementScope m_Scope;
        private readonly EventQuery m_Query;

        public ManagementEventWatcher(ManagementScope scope, EventQuery query)
            : this(scope, query, null)
        {
        }

        /// <summary>
        /// The options are ignored; System.Management applies them to the subscription's timeout
        /// and batching.
        /// </summary>
        public ManagementEventWatcher(ManagementScope scope, EventQuery query, EventWatcherOptions options)
        {
            m_Scope = scope;
            m_Query = query;
        }

        /// <summary>
        /// This stub never raises the event; System.Management raises it for each event delivered
        /// after Start.
        /// </summary>
        public event EventArrivedEventHandler EventArrived;

        /// <summary>Subscribes to the query's event class, which its provider must hold.</summary>
        public void Start()
        {
            ManagementScope.For(m_Scope, null).FindClass(m_Query.ClassName);
        }

        /// <summary>
        /// Stop does nothing, since Start never subscribes here; System.Management cancels the
        /// subscription in Stop.
        /// </summary>
        public void Stop() { }
    }

    public class ManagementOperationObserver
    {
        public event ObjectReadyEventHandler ObjectReady;
        public event CompletedEventHandler Completed;
    }

    public class ObjectReadyEventArgs : EventArgs
    {
        public ManagementBaseObject NewObject { get; }
    }

    public class CompletedEventArgs : EventArgs
    {
        public ManagementStatus Status { get; }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        public ManagementBaseObject NewEvent { get; }
    }

    public delegate void ObjectReadyEventHandler(object sender, ObjectReadyEventArgs e);
    public delegate void CompletedEventHandler(object sender, CompletedEventArgs e);
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);
}
