using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;

using ObrotroRADECOM;
using SMACOMPIA;
using ObrotroCPSCOM;

namespace Obrotro.CpsSdk.Sessions
{
    /// <summary>
    /// 
    /// Represents a server-side session within a farm. It is created from CSS application instances
    /// and represents meeting sessions created via the CSS platform.
    /// 
    /// </summary>
    [Serializable]
    public class CssSession : PropertyObject, ISerializable
    {
        /// <summary>
        /// Filled only by a DC_DATA load. Until then the getters return null strings, zero, or
        /// DateTime.MinValue.
        /// </summary>
        private DateTime m_StartTime;
        private string   m_SessionGuid;
        private int      m_ProductType;
        private int      m_SessionType;
        private string   m_ClientName;
        private string   m_ClientId;
        private string   m_FileServerPath;
        private string   m_LaunchedBrowserName;

        /// <summary>
        /// Unexposed internal constructor.
        /// </summary>
        protected internal CssSession() : base() {}

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        protected CssSession(SerializationInfo info, StreamingContext context) : base(info,context)
        {
        }

        /// <summary>
        /// Internal method used to initialize lazy property groups.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            // Other group ids are ignored, so only DC_DATA ever reaches these fields.
            if (groupId == PropertyGroup.DC_DATA)
            {
                m_StartTime = obj.GetTimeStampProperty("StartTime");
                // The reply's SessionID is kept as the GUID. The primary key is built from
                // ClientID instead, through GetPrimaryKeyValue.
                m_SessionGuid = obj.GetStringProperty("SessionID");
                m_SessionType = obj.GetIntProperty("SessionType");
                m_ProductType = obj.GetIntProperty("ProductType");
                m_ClientName = obj.GetStringProperty("ClientName");
                m_ClientId = obj.GetStringProperty("ClientID");
                m_FileServerPath = obj.GetStringProperty("FileServerPath");
                m_LaunchedBrowserName = obj.GetStringProperty("LaunchedBrowserName");
            }
         }
    
        /// <summary>
        /// Server time when processing logon.
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual DateTime StartTime
        {
            // Returned without the invalid-date check that the CpsSession time getters apply.
            get { OnPropertyAccessed("StartTime"); return m_StartTime; }
        }
    
        /// <summary>
        /// Session ID.
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual string SessionGuid
        {
            get { OnPropertyAccessed("SessionGuid"); return m_SessionGuid; }
        }

        /// <summary>
        /// CSS session type (Interactive/Streaming).
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual int SessionType
        {
            get { OnPropertyAccessed("SessionType"); return m_SessionType; }
        }
    
        /// <summary>
        /// CSS product type (JCE/WFC).
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual int ProductType
        {
            get { OnPropertyAccessed("ProductType"); return m_ProductType; }
        }
    
        /// <summary>
        /// Client host name (determined by client code, *not* reported by socket).
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual string ClientName
        {
            get { OnPropertyAccessed("ClientName"); return m_ClientName; }
        }

        /// <summary>
        /// Client ID.
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual string ClientId
        {
            get { OnPropertyAccessed("ClientId"); return m_ClientId; }
        }

        /// <summary>
        /// The path where the file server for JE sessions is located.
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual string FileServerPath
        {
            get { OnPropertyAccessed("FileServerPath"); return m_FileServerPath; }
        }

        /// <summary>
        /// The name of the browser launched by the Meeting Wizard.
        /// Accessible via PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        public virtual string LaunchedBrowserName
        {
            get { OnPropertyAccessed("LaunchedBrowserName"); return m_LaunchedBrowserName; }
        }

        /// <summary>
        /// Enumerates all sessions in the farm.
        /// </summary>
        internal static SessionCollection EnumSessionsInFarm(FarmConnection farmConnection)
        {
            SessionCollection sessions = new SessionCollection();

            using (InterfaceWrapper<IRADESession> conn = farmConnection.ImaCoreConnection.GetInterface<IRADESession>())
            {
                // One call covers the whole farm, and this path produces no error array.
                byte[] buf = conn.Interface.GetSessionsData();

                // Sessions are registered as Streaming with DC_DATA loaded, the only group
                // CssSession.InitPropertyGroup reads.
                sessions = Session.EnumSessions(farmConnection, buf, SessionProtocolType.Streaming, PropertyGroup.DC_DATA);
            }

            return sessions;
        }

        /// <summary>
        /// Enumerates all sessions for a given application.
        /// </summary>
        /// <param name="apps">Application or IList of applications</param>
        internal static SessionCollection EnumAppSessions(FarmConnection farmConnection, IList apps)
        {
            SessionCollection sessions = new SessionCollection();

            // One request per application, with results appended in the order of apps. apps must
            // not be null.
            foreach (object obj in apps)
            {
                IList app = new object[]{obj};

                byte[] keys = XmlDataObj.GetXmlKeys(app, "ApplicationKeys", new XmlWriterDelegate(App.WriteXmlKey));

                // A fresh interface is obtained and released for each application.
                using (InterfaceWrapper<IRADESession> conn = farmConnection.ImaCoreConnection.GetInterface<IRADESession>())
                {
                    byte[] buf =  conn.Interface.GetAppSessions(keys);

                    SessionCollection appSessions = Session.EnumSessions(farmConnection, buf, SessionProtocolType.Streaming, PropertyGroup.DC_DATA);

                    foreach(Session s in appSessions)
                    {
                        sessions.Add(s);
                    }
                }
            }
            return sessions;
        }

        /// <summary>
        /// Enumerates all sessions for a given server in the farm.
        /// </summary>
        /// <param name="servers">Server or IList of servers</param>
        internal static SessionCollection EnumSessionsForServers(FarmConnection farmConnection, IList servers, bool batch)
        {
            SessionCollection sessions = new SessionCollection();
            int[] errorArray = null;

            // Null means every server. A non-null empty list returns an empty collection without a
            // call.
            if (servers == null || servers.Count > 0)
            {
                // Because a null is allowed for "all sessions" we cannot type this to Server
                byte[] keys = XmlDataObj.GetXmlKeys(servers, "ServerKeys", 
                    new XmlWriterDelegate(Server.WriteXmlKey));

                using (InterfaceWrapper<IRADESession> conn = farmConnection.ImaCoreConnection.GetInterface<IRADESession>())
                {
                    byte[] buf = conn.Interface.GetServerSessions(keys);
                    sessions = Session.EnumSessions(farmConnection, buf, SessionProtocolType.Streaming, PropertyGroup.DC_DATA);
                }

                // Check out array for broken connections
                ImaUtil.ProcessImaResults(servers, errorArray, batch);
            }

            return sessions;
        }

        /// <summary>
        /// Calculates the total session count for the given servers.
        /// </summary>
        /// <param name="servers">Server or IList of servers</param>
        internal static int GetSessionCountForServers(FarmConnection farmConnection, IList servers)
        {
            int count = 0;

            using (InterfaceWrapper<IRADESession> conn = farmConnection.ImaCoreConnection.GetInterface<IRADESession>())
            {
                // Because a null is allowed for "all sessions" we cannot type this to Server
                byte[] keys = null;

                if (servers != null)
                {
                    keys = XmlDataObj.GetXmlKeys(servers, "ServerKeys", new XmlWriterDelegate(Server.WriteXmlKey));
                }

                int[] countArray = conn.Interface.GetSessionCount(keys);
                // Only the first element of the returned array is read, and an empty array throws
                // IndexOutOfRangeException.
                count = countArray[0];
            }

            return count;
        }
        /// <summary>
        /// Calculates the total session count for the given apps.
        /// </summary>
        /// <param name="apps">Application or IList of applications</param>
        internal static int GetSessionCountForApps(FarmConnection farmConnection, IList apps)
        {
            int count = 0;

            using (InterfaceWrapper<IRADESession> conn = farmConnection.ImaCoreConnection.GetInterface<IRADESession>())
            {
                byte[] keys = null;

                // Same GetSessionCount call as the server overload. Only the ApplicationKeys root
                // element tells the two apart.
                keys = XmlDataObj.GetXmlKeys(apps, "ApplicationKeys", new XmlWriterDelegate(App.WriteXmlKey));

                int[] countArray = conn.Interface.GetSessionCount(keys);
                count = countArray[0];
            }

            return count;
        }

        /// <summary>
        /// Serializes the session.
        /// </summary>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #region Internal implementation


        /// <summary>
        /// XML writer
        /// </summary>
        internal static void WriteXmlKey(object obj, XmlWriter writer)
        {
            string clientId = null;

            // Could be either a key or an object
            TypedKey<Session> key = obj as TypedKey<Session>;
            if (key != null)
            {
                // Leaves clientId unchanged unless the key splits into exactly two parts.
                GetValuesFromKey(key, ref clientId);
            }
            else
            {
                Session session = obj as Session;
                if (session != null)
                {
                    GetValuesFromKey(session.TypedKey, ref clientId);
                }
            }

            writer.WriteStartElement("SessionKey");

            // The client ID alone identifies a CSS session in the key XML.
            writer.WriteElementString("ClientID", clientId.ToString());            

            writer.WriteEndElement();
        }

        /// <summary>
        /// Return primary key value of Session.
        /// </summary>
        internal static object GetPrimaryKeyValue(string clientId)
        {
            // Example: client ID "abc" gives Css\abc. A backslash inside the ID changes the split
            // count in GetValuesFromKey.
            return String.Format(@"Css\{0}", clientId);
        }

        /// <summary>
        /// Returns whether the session is a CSS session based on analysis of the primary key
        /// </summary>
        internal static bool IsCssSession(TypedKeyBase key)
        {
            string primaryKeyValue = Convert.ToString(key.Value);
            // Case-sensitive prefix test, so "css\" is not recognised.
            return primaryKeyValue.StartsWith(@"Css\");

        }


        internal static string GetValuesFromKey(TypedKeyBase key, ref string clientId)
        {
            string primaryKeyValue = Convert.ToString(key.Value);

            string[] keyValues = primaryKeyValue.Split('\\');

            // Any other part count leaves clientId as the caller passed it.
            if (keyValues.Length == 2)
            {
                clientId = keyValues[1];
            }

            // Returns the full key string even when no client ID was extracted.
            return primaryKeyValue;
        }

        private Session GetSession() { return (Session) Parent; }

        #endregion
    }
}
