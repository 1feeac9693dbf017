/*
 * Builds a query-string monitor from an XML configuration section and uses it to copy request
 * query-string values into the signed-in user's session. QSMonitorSectionHandler turns the section
 * into a QSMonitor. The constructor reads the required "enabled" flag, creates one handler object
 * per element under "handlers", and records a QSMonitorValueDef per element under "values".
 * Instance fetches the monitor once from the "edgeSettings/queryStringMonitor" web configuration
 * section and caches it. Store then writes every query-string pair into the session and passes
 * control to each loaded handler, in configuration order, for custom values.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Configuration;
using System.Xml;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web
{
    public class QSMonitor
    {
        private static QSMonitor _instance;
        /// <summary>
        /// Guards the check-and-assign of _instance so concurrent first requests read the
        /// configuration section only once.
        /// </summary>
        private static object _instanceLock = new object();

        private bool _enabled = true;
        private System.Collections.ArrayList _handlers = new System.Collections.ArrayList();
        private QSMonitorValueDefCollection _valueDefs = new QSMonitorValueDefCollection();

        /// <summary>
        /// The "enabled" attribute is required: a missing one throws ConfigurationErrorsException,
        /// and text that is not a boolean makes Convert.ToBoolean throw FormatException.
        /// </summary>
        public QSMonitor( XmlNode configSection )
        {
            this._enabled = Convert.ToBoolean( GetAttributeValue( configSection, "enabled" ) );
            XmlNode handlersNode = configSection.SelectSingleNode( "handlers" );
            if ( handlersNode != null )
            {
                foreach ( XmlNode handlerItem in handlersNode.ChildNodes )
                {
                    // Comments and whitespace nodes are skipped, so they don't fail the required
                    // "type" attribute check.
                    if ( handlerItem.NodeType != XmlNodeType.Element )
                        continue;
                    // Handlers keep document order, and Store calls them in that same order.
                    _handlers.Add( this.LoadHandler( GetAttributeValue( handlerItem, "type" ) ) );
                }
            }

            XmlNode valuesNode = configSection.SelectSingleNode( "values" );
            if ( valuesNode != null )
            {
                foreach ( XmlNode valueItem in valuesNode.ChildNodes )
                {
                    if ( valueItem.NodeType != XmlNodeType.Element )
                        continue;
                    string name = GetAttributeValue( valueItem, "name" );
                    string companySpecificStr = GetAttributeValue( valueItem, "companySpecific", false );
                    // A value without a "companySpecific" attribute counts as company specific, so
                    // <add name="x"/> yields companySpecific true.
                    if ( companySpecificStr == null )
                        companySpecificStr = "true";
                    bool companySpecific = Convert.ToBoolean( companySpecificStr );
                    // NameObjectCollectionBase.BaseAdd adds a second entry for a repeated name,
                    // and lookup by that name returns the first one added.
                    _valueDefs.Add( name, new QSMonitorValueDef( name, companySpecific ) );
                }
            }
        }

        public bool Enabled
        {
            get
            { return _enabled; }
        }

        public static QSMonitor Instance
        {
            get
            {
                lock ( _instanceLock )
                {
                    // The cast throws InvalidCastException if the section yields another type. A
                    // null result is not cached, so the section is read again on the next access.
                    if ( _instance == null )
                        _instance = (QSMonitor)WebConfigurationManager.GetSection( "edgeSettings/queryStringMonitor" );
                }
                return _instance;
            }
        }

        public QSMonitorValueDefCollection ValueDefs
        {
            get
            { return _valueDefs; }
        }


        private string GetAttributeValue( XmlNode node, string attrName )
        { return GetAttributeValue( node, attrName, true ); }

        /// <summary>
        /// With throwException false, a missing attribute comes back as null rather than an
        /// exception.
        /// </summary>
        private string GetAttributeValue( XmlNode node, string attrName, bool throwException )
        {
            XmlAttribute attr = node.Attributes[attrName];
            string result = attr == null ? null : attr.Value;
            if ( result == null && throwException )
            {
                // Passing the node lets the configuration error point at the offending element.
                throw new ConfigurationErrorsException( "Missing required attribute: " + attrName, node );
            }
            return result;
        }

        private IQSMonitorHandler LoadHandler( string type )
        {
            // A type of "Ns.MyHandler,MyAsm" gives className "Ns.MyHandler" and assemblyName
            // "MyAsm". Any parts after the second comma are ignored, and with no comma the null
            // assembly name makes Activator search the executing assembly.
            string[] typeItems = type.Split( ',' );
            string className = typeItems[0];
            string assemblyName = typeItems.Length > 1 ? typeItems[1] : null;

            ObjectHandle objectHandle = Activator.CreateInstance( assemblyName, className );
            object handlerObj = objectHandle.Unwrap();
            // The "as" cast yields null for a type that does not implement IQSMonitorHandler, and
            // that case becomes an exception naming the class and assembly.
            IQSMonitorHandler handler = handlerObj as IQSMonitorHandler;
            if ( handler == null )
            {
                throw new Exception( string.Format( "Unknown or invalid query string monitor handler. Class: {0}, Assembly: {1}", className, assemblyName ) );
            }
            return handler;
        }

        /// <summary>
        /// Does nothing when the monitor is disabled, when there is no current HttpContext or user,
        /// or when the identity is not a CoreIdentity.
        /// </summary>
        public void Store()
        {
            if ( this._enabled )
            {
                HttpContext context = HttpContext.Current;
                if ( context != null && context.User != null )
                {
                    CoreIdentity identity = context.User.Identity as CoreIdentity;
                    if ( identity != null )
                    {
                        SessionQSValues sessionQS = identity.Session.QSValues;
                        // Store the actual query string values
                        NameValueCollection queryString = context.Request.QueryString;
                        // Each key overwrites any earlier session value. NameValueCollection joins
                        // repeated keys with commas, so "a=1&a=2" stores "1,2".
                        foreach ( string key in queryString.AllKeys )
                        {
                            sessionQS[key] = queryString[key];
                        }

                        // Store custom values
                        foreach ( IQSMonitorHandler handler in _handlers )
                        {
                            // Handlers run after the raw copy and receive the monitor itself, so
                            // they can consult ValueDefs and override what was just stored.
                            handler.Store( this, queryString, sessionQS );
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs a configured value name with its company-specific flag. Both are set only through the
    /// constructor.
    /// </summary>
    public class QSMonitorValueDef
    {
        private bool _companySpecific;
        private string _name;

        private QSMonitorValueDef()
        {
        }

        public QSMonitorValueDef( string name, bool companySpecific )
        {
            _name = name;
            _companySpecific = companySpecific;
        }

        public bool CompanySpecific
        {
            get
            { return _companySpecific; }
        }

        public string Name
        {
            get
            { return _name; }
        }
    }

    /// <summary>
    /// Collection of the QSMonitor.
    /// </summary>
    [Serializable()]
    public class QSMonitorValueDefCollection : System.Collections.Specialized.NameObjectCollectionBase
    {
        public QSMonitorValueDefCollection()
        { }

        /// <summary>
        /// Lets NameObjectCollectionBase rebuild the collection when it is deserialized.
        /// </summary>
        protected QSMonitorValueDefCollection( SerializationInfo info, StreamingContext context )
            : base( info, context )
        { }

        /// <summary>
        /// Gets a QSMonitor object with the specified index.
        /// </summary>
        public QSMonitorValueDef this[int index]
        {
            get
            { return (QSMonitorValueDef)BaseGet( index ); }
        }

        /// <summary>
        /// Gets a QSMonitor object with the specified string.
        /// </summary>
        public QSMonitorValueDef this[string name]
        {
            get
            { return (QSMonitorValueDef)BaseGet( name ); }
        }

        /// <summary>
        /// Gets all the keys.
        /// </summary>
        public string[] AllKeys
        {
            get
            { return BaseGetAllKeys(); }
        }

        /// <summary>
        /// Gets all the QSMonitor objects.
        /// </summary>
        public QSMonitorValueDef[] AllValues
        {
            // Passing the element type makes the base return a QSMonitorValueDef[] array, so the
            // cast succeeds.
            get
            { return (QSMonitorValueDef[])BaseGetAllValues( typeof( QSMonitorValueDef ) ); }
        }

        /// <summary>
        /// Gets a value indicating whether the NameObjectCollectionBase contains keys that are not null.
        /// </summary>
        public bool HasKeys
        {
            get
            { return BaseHasKeys(); }
        }

        /// <summary>
        /// Adds an entry with the specified name and value to the QSMonitor.
        /// </summary>
        public void Add( string name, QSMonitorValueDef valueDef )
        {
            BaseAdd( name, valueDef );
        }

        /// <summary>
        /// Removes all entries from the QSMonitorCollection.
        /// </summary>
        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// Removes the entries with the specified name from the QSMonitorCollection.
        /// </summary>
        public void Remove( string name )
        {
            BaseRemove( name );
        }

        /// <summary>
        /// Removes the entry at the specified index of the QSMonitorCollection.
        /// </summary>
        public void RemoveAt( int index )
        {
            BaseRemoveAt( index );
        }

        /// <summary>
        /// Sets the value of an entry in the QSMonitorCollection.
        /// </summary>
        public void Set( int index, QSMonitorValueDef valueDef )
        {
            BaseSet( index, valueDef );
        }



        /// <summary>
        /// Sets the value of an entry in the QSMonitorCollection.
        /// </summary>
        public void Set( string name, QSMonitorValueDef valueDef )
        {
            // BaseSet by name replaces the first entry with that name, or adds a new entry when
            // none exists.
            BaseSet( name, valueDef );
        }
    }

    public class QSMonitorSectionHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Ignores parent and context, so each call builds a fresh QSMonitor from this section's
        /// XML only.
        /// </summary>
        public object Create( object parent, object context, XmlNode section )
        { return new QSMonitor( section ); }

        #endregion
    }
}
