/*
 * Represents one farm session that is either a CPS session, keyed by server name and session id,
 * or a CSS session, keyed by client id. One of three Create factories fixes the key, the farm
 * session id and the product, and the product then decides which of the two per-product
 * sub-objects receives loaded data and which accessor throws. Property values arrive by group:
 * LoadGroup passes a group id to LoadObjects, which routes the request to CpsSession loaders, and
 * the returned XML comes back through InitSessionGroup. Static Enum and count methods combine CPS
 * and CSS results according to the farm type flags.
 */
using System;
using System.Collections;
using System.Data;
using ConnectionState = Obrotro.CpsSdk.Sessions.ConnectionState;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Servers;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Sessions;
using ObrotroDc;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk
{
    [Serializable]
    public class Session : KeyedObject, ILoadable, ISerializable
    {
        /// <summary>
        /// Each id apart from Inherent is a single bit (1, 2, 4, 8, 0x10, 0x20), so ids can be OR'd
        /// into a mask, e.g. Basic | Dc = 3; Inherent (0) tags properties whose values are set when
        /// the session is created rather than by a group load.
        /// </summary>
        [ComVisible(false)]
        public static class GroupIds
        {
            public const int Inherent = 0;
            public const int Basic = 1;
            public const int Dc = 2;
            public const int Ws = 4;
            public const int Time = 8;
            public const int Client = 0x10;
            public const int Status = 0x20;
        }

        /// <summary>
        /// Name, state, user, application and client fields are filled by InitSharedProperties; the
        /// server name and session id may also come from Create or UpdateSessionKeys.
        /// </summary>
        private string m_sessionName;
        private String m_userName;
        private String m_clientName;
        private ConnectionState m_sessionState;
        private String m_application;
        private String m_serverName;
        private String m_sessionId;
        /// <summary>
        /// Set only in CreateSessionObj for non-streaming sessions loaded with the Dc or Ws group;
        /// zero means unknown, and InternalGetSessionInfo then reports a server uid of 0.
        /// </summary>
        private int m_hostid;
        private String m_farmSessionId;
        private ProductTypes m_product;

        /// <summary>
        /// Both sub-objects are created for every session, but InitSessionGroup fills only the one
        /// matching m_product, and only that one is reachable through the Cps or Css accessor.
        /// </summary>
        private CpsSession m_cpsSession = new CpsSession();
        private CssSession m_cssSession = new CssSession();

        /// <summary>
        /// Private so that instances come from the Create factories, which set the key fields and
        /// product before calling Initialise.
        /// </summary>
        private Session(FarmConnection farmConnection, TypedKey<Session> key)
            : base(farmConnection, key)
        {
        }

        protected Session(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected Session()
        {
        }

        /// <summary>
        /// The farm session id is the string form of the same value used for the key, so
        /// FarmSessionId and the key agree; Initialise runs last, after all identity fields are
        /// set.
        /// </summary>
        internal static Session Create(string serverName, String sessionId, FarmConnection farmConnection)
        {
            Session session = new Session(farmConnection, new TypedKey<Session>(CpsSession.GetPrimaryKeyValue(serverName, sessionId)));
            session.m_serverName = serverName;
            session.m_sessionId = sessionId;
            session.m_farmSessionId = Convert.ToString(CpsSession.GetPrimaryKeyValue(serverName, sessionId));
            session.m_product = ProductTypes.Cps;
            session.Initialise();
            return session;
        }

        /// <summary>
        /// Server name and session id stay unset here; UpdateSessionKeys returns early for non-CPS
        /// keys, so m_sessionId is never filled for CSS sessions and SessionId reads it as 0.
        /// </summary>
        internal static Session Create(string clientId, FarmConnection farmConnection)
        {
            Session session = new Session(farmConnection, new TypedKey<Session>(CssSession.GetPrimaryKeyValue(clientId)));
            session.m_farmSessionId = Convert.ToString(CssSession.GetPrimaryKeyValue(clientId));
            session.m_product = ProductTypes.Css;
            session.Initialise();
            return session;
        }

        /// <summary>
        /// The product is recovered from the key itself: a CPS key yields server name and session
        /// id through the ref parameters, a CSS key's client id is discarded, and any other key
        /// gets product None with empty ids.
        /// </summary>
        internal static Session Create(TypedKey<Session> key, FarmConnection farmConnection)
        {
            Session session = new Session(farmConnection, key);

            if(CpsSession.IsCpsSession(key))
            {
                session.m_farmSessionId = CpsSession.GetValuesFromKey(key, ref session.m_serverName, ref session.m_sessionId);
                session.m_product = ProductTypes.Cps;
            }
            else if(CssSession.IsCssSession(key))
            {
                string dummy = null;
                session.m_farmSessionId = CssSession.GetValuesFromKey(key, ref dummy);
                session.m_product = ProductTypes.Css;
            }
            else
            {
                session.m_farmSessionId = "";
                session.m_serverName = "";
                // With product None, ThrowIfNotCss rejects the Css accessor and InitSessionGroup
                // sends data to the CPS sub-object, since those checks only test for Css.
                session.m_product = ProductTypes.None;
            }

            session.Initialise();
            return session;
        }

        #region Public Properties

        [ComVisible(false)]
        public virtual TypedKey<Session> TypedKey
        {
            // The cast holds because every constructor and SetKey call in this class passes a
            // TypedKey<Session>.
            get { return (TypedKey<Session>)base.TypedKey; }
        }

        [PropertyGroup(GroupIds.Inherent)]
        public virtual int SessionId
        {
            get
            {
                OnPropertyAccessed("SessionId");
                // Convert.ToInt32 returns 0 for a null string, which is the CSS case; a
                // non-numeric id would throw FormatException.
                return Convert.ToInt32(m_sessionId);
            }
        }
        
        /// <summary>
        /// Listed in Basic, Dc and Ws, so loading any of them can fill it; InitSharedProperties
        /// sets it only while empty, so the first value loaded is kept.
        /// </summary>
        [PropertyGroup(GroupIds.Basic, Default = true)]
        [PropertyGroup(GroupIds.Dc)]
        [PropertyGroup(GroupIds.Ws)]
        public virtual String Name
        {
            get 
            {
                OnPropertyAccessed("Name");
                return m_sessionName;
            }
        }

        [PropertyGroup(GroupIds.Dc)]
        [PropertyGroup(GroupIds.Basic, Default = true)]
        [PropertyGroup(GroupIds.Ws)]
        public override string ObjectName
        {
            get
            {
                // Delegates to Name, so the access is reported under "Name".
                return Name;
            }
        }

        [PropertyGroup(GroupIds.Inherent)]
        public virtual String ServerName
        {
            get
            {
                OnPropertyAccessed("ServerName");
                return m_serverName;
            }
        }

        [PropertyGroup(GroupIds.Inherent)]
        [Key(Primary = true)]
        public virtual String FarmSessionId
        {
            get
            {
                // Unlike the other getters this one does not call OnPropertyAccessed; its value is
                // set at creation and can be replaced by UpdateSessionKeys.
                return m_farmSessionId;
            }
        }
        [PropertyGroup(GroupIds.Inherent)]
        public virtual ProductTypes Product
        {
            get
            {
                OnPropertyAccessed("Product");
                return m_product;
            }
        }

        [PropertyGroup(GroupIds.Dc)]
        [PropertyGroup(GroupIds.Basic, Default = true)]
        [PropertyGroup(GroupIds.Ws)]
        public virtual String UserName
        {
            get
            {
                // Overwritten on every Basic, Dc or Ws load, unlike the name, server name and
                // application, which keep their first value.
                OnPropertyAccessed("UserName");
                return m_userName;
            }
        }

        [PropertyGroup(GroupIds.Ws)]
        [PropertyGroup(GroupIds.Basic, Default = true)]
        [PropertyGroup(GroupIds.Dc)]
        public virtual String AppName
        {
            get
            {
                OnPropertyAccessed("AppName");
                return m_application;
            }
        }

        [PropertyGroup(GroupIds.Ws)]
        [PropertyGroup(GroupIds.Dc)]
        [PropertyGroup(GroupIds.Basic, Default = true)]
        public virtual ConnectionState State
        {
            get
            {
                OnPropertyAccessed("State");
                // Converted on each load with a mapping chosen by product, CSS states and other
                // states using different ImaUtil conversions.
                return m_sessionState;
            }
        }

        /// <summary>
        /// 63 is 0x3F, the OR of all six loadable group bits; ThrowIfCss runs first, so a CSS
        /// session gets NotSupportedException before any access is reported.
        /// </summary>
        [PropertyGroup(63)]
        public virtual CpsSession Cps
        {
            get
            {
                ThrowIfCss();
                OnPropertyAccessed("Cps");
                return m_cpsSession;
            }
        }

        [PropertyGroup(GroupIds.Dc)]
        public virtual CssSession Css
        {
            get
            {
                // Throws for every product other than Css, including None.
                ThrowIfNotCss();
                OnPropertyAccessed("Css");
                return m_cssSession;
            }
        }
        #endregion Public Properties


        #region Public Methods
        public virtual Session Clone()
        {
            return (Session)CloneObj();
        }

        [ComVisible(false)]
        public virtual void Load()
        {
            InternalLoad();
        }

        public virtual void Load(bool refresh)
        {
            InternalLoad(refresh);
        }

        [ComVisible(false)]
        public virtual void LoadPropertyGroups(int groupIds)
        {
            InternalLoadPropertyGroups(groupIds);
        }

        public virtual void LoadPropertyGroups(int groupIds, bool refresh)
        {
            InternalLoadPropertyGroups(groupIds, refresh);
        }

        public virtual void Refresh()
        {
            InternalRefresh();
        }

        public virtual void Unload()
        {
            InternalUnload();
        }
        #endregion Public Methods


        #region Internal Methods

        internal override void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
            Tracer.Instance.TraceMsg(string.Format("**** Called LoadGroup({0})", groupId));
            // Wrapping this one session in a single-element array makes LoadObjects take the
            // individual path; the base LoadGroup runs after the data has been loaded.
            LoadObjects(FarmConnection, new Session[]{this}, groupId, errors);
            base.LoadGroup(groupId, errors);
        }

        /// <summary>
        /// Hides the sub-object property that does not match the product; product None is treated
        /// like CPS, so the CssSession property is unsupported for it.
        /// </summary>
        protected override bool IsSupported(System.Reflection.PropertyInfo prop)
        {
            if (m_product == ProductTypes.Css && prop.PropertyType == typeof(CpsSession))
                return false;
            if (m_product != ProductTypes.Css && prop.PropertyType == typeof(CssSession))
                return false;
            return true;
        }

        internal static KeyedObject GetCpsObject(TypedKeyBase key, FarmConnection farmConnection)
        {
            
            // Builds the session from its key and loads the Basic group straight away.
            Session session = Create((TypedKey<Session>)key, farmConnection);
            session.InternalLoadPropertyGroups(GroupIds.Basic);
            return session;
        }

        internal static SessionCollection GetCpsObjects(TypedKeyCollection<Session> keys, FarmConnection farmConnection)
        {
            SessionCollection sessions = new SessionCollection();

            foreach(TypedKey<Session> key in keys)
                sessions.Add(Create(key, farmConnection));
            // Several sessions load the Dc group, one or none loads Basic; LoadCollectionObjects
            // handles Dc but has no Basic case.
            if (sessions.Count > 1)
                sessions.LoadGroups(GroupIds.Dc);
            else
                sessions.LoadGroups(GroupIds.Basic);
            return sessions; 
        }

        internal static SessionCollection EnumFarmObjects(FarmConnection farmConnection)
        {
            SessionCollection sessions = null;
            // FarmType is a flag mask, so a farm can carry both products; with neither flag set
            // the method returns null.
            if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                sessions = CpsSession.EnumSessionsForServers(farmConnection, null, true, false);
            }
            if ((farmConnection.FarmType & ProductTypes.Css) == ProductTypes.Css)
            {
                SessionCollection cssSessions = sessions;//Back up cps sessions, if exists
                // In a mixed farm the CSS enumeration becomes the result and the CPS sessions are
                // appended after it, so CSS sessions come first.
                sessions = CssSession.EnumSessionsInFarm(farmConnection);
                if (cssSessions != null)
                {
                    foreach (Session session in cssSessions)
                        sessions.Add(session);
                }
            }
            return sessions;
        }

        internal static SessionCollection EnumServerObjects(FarmConnection farmConnection, IList servers, bool queryDc, bool batch)
        {
            SessionCollection sessions = null;
            if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                sessions =  CpsSession.EnumSessionsForServers(farmConnection, servers, queryDc, batch);
            }
            if ((farmConnection.FarmType & ProductTypes.Css) == ProductTypes.Css)
            {
                SessionCollection cssSessions = sessions;//Back up cps sessions, if exists
                sessions = CssSession.EnumSessionsForServers(farmConnection, servers, batch);
                if (cssSessions != null)
                {
                    foreach (Session session in cssSessions)
                        sessions.Add(session);
                }
            }
            return sessions;
        }

        internal static SessionCollection EnumAppObjects(FarmConnection farmConnection, IList apps, bool batch)
        {
            SessionCollection sessions = null;
            if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                sessions =  CpsSession.EnumAppSessions(farmConnection, apps, batch);
            }
            if ((farmConnection.FarmType & ProductTypes.Css) == ProductTypes.Css)
            {
                SessionCollection cssSessions = sessions;//Back up cps sessions, if exists
                sessions = CssSession.EnumAppSessions(farmConnection, apps);
                if (cssSessions != null)
                {
                    foreach (Session session in cssSessions)
                        sessions.Add(session);
                }
            }
            return sessions;
        }

        internal static SessionCollection CreateCollectionObject()
        {
            return new SessionCollection(); 
        }

        internal static uint GetServerSessionCount(FarmConnection farmConnection, IList servers, bool batch)
        {
            uint count = 0;
            if((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                count += CpsSession.GetTotalSessionCountForServers(farmConnection, servers, batch);
            }
            // CPS is tested as a flag, but CSS is counted only when FarmType equals Css exactly; a
            // farm with Cps | Css returns the CPS count alone.
            if (farmConnection.FarmType == ProductTypes.Css)
            {
                count += (uint)CssSession.GetSessionCountForServers(farmConnection, servers);
            }
            return count;
        }

        internal static int GetAppSessionCount(FarmConnection farmConnection, IList apps, bool batch)
        {
            int count = 0;
            if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                count += CpsSession.GetSessionCountForApps(farmConnection, apps, batch);
            }
            // Same rule as GetServerSessionCount: the CSS count is added only for a CSS-only farm.
            if (farmConnection.FarmType == ProductTypes.Css)
            {
                count += CssSession.GetSessionCountForApps(farmConnection, apps);
            }
            return count;
        }

        internal static DateTime ThrowIfInvalidDate(DateTime dateTime)
        {
            // default(DateTime) equals DateTime.MinValue and is treated as a value the session
            // state cannot supply; any other value is returned unchanged so the call can be used
            // inline.
            if(dateTime == default(DateTime))
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NOT_SUPPORTED_BY_SESSION_STATE"));

            return dateTime;
        }

        internal void ThrowIfCss()
        {
            if (m_product == ProductTypes.Css)
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NOT_SUPPORTED_BY_SESSION"));
        }

        internal void ThrowIfNotCss()
        {
            if (m_product != ProductTypes.Css)
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NOT_SUPPORTED_BY_SESSION"));
        }

        #endregion Internal Methods

        #region Private Methods
        /// <summary>
        /// Loads a set of parameters into a collection of Session objects. 
        /// More than one session is loaded with a collection query, 
        /// a single session is loaded individually.
        /// </summary>
        internal static void LoadObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            // An empty list does nothing; two or more go to the collection query, exactly one to
            // the individual query.
            if (objectsToLoad.Count == 0)
                return;
            if(objectsToLoad.Count > 1)
            {
                LoadCollectionObjects(farmConnection, objectsToLoad, groupId, errors);
            }
            else
            {
                LoadIndividualObjects(farmConnection, objectsToLoad, groupId, errors);
            }

        }

        private static Session CreateSessionObj(FarmConnection farmConnection, XmlDataObj obj, SessionProtocolType SessionType, int groupId)
        {
            Session session = null;
            // Streaming data yields a CSS session keyed by ClientID; any other protocol yields a
            // CPS session keyed by ServerName and SessionID.
            if (SessionType == SessionProtocolType.Streaming)
            {
                string clientid = obj.GetStringProperty("ClientID");
                session = Session.Create(clientid, farmConnection);
            }
            else
            {
                string sessionid = obj.GetStringProperty("SessionID");
                string servername = obj.GetStringProperty("ServerName");
                session = Session.Create(servername, sessionid, farmConnection);

                if (groupId == GroupIds.Dc || groupId == GroupIds.Ws)
                {
                    session.m_hostid = obj.GetIntProperty("HostID");
                }
                
            }
            // Fills the group's fields and marks the group loaded, so the new session needs no
            // further load for this group.
            session.InitSessionGroup(groupId, obj);

            return session;
        }

        internal static SessionCollection EnumSessions(FarmConnection farmConnection, byte[] xml, SessionProtocolType SessionType, int groupId)
        {
            SessionCollection sessions = new SessionCollection();
            // One session is created per Sessions/Session node, in document order; with no nodes
            // the returned collection is empty.
            List<XmlDataObj> objs = XmlDataObj.GetXmlNodesFromXml("Sessions/Session", xml);

            foreach (XmlDataObj obj in objs)
            {
                Session session = CreateSessionObj(farmConnection, obj, SessionType, groupId);
                sessions.Add(session);
            }
            return sessions;
        }

        private static void LoadIndividualObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            // Group ids from Basic to Client share one CPS loader and Status uses a separate one;
            // any other id, such as 0 or a combined mask like 3, matches no case and loads
            // nothing.
            switch(groupId)
            {
                case Session.GroupIds.Basic:
                case Session.GroupIds.Dc:
                case Session.GroupIds.Ws:
                case Session.GroupIds.Time:
                case Session.GroupIds.Client:
                    CpsSession.LoadIndividualObjects(farmConnection, objectsToLoad, groupId, errors);
                    break;
                case Session.GroupIds.Status:
                    CpsSession.LoadSessionStatus(farmConnection, objectsToLoad, groupId, errors);
                    break;
            }
        }

        private static void LoadCollectionObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            // Basic and Ws have no case here, so those groups load nothing for several sessions at
            // once.
            switch (groupId)
            {
                case Session.GroupIds.Dc:
                case Session.GroupIds.Time:
                case Session.GroupIds.Client:
                    CpsSession.LoadCollectionObjects(farmConnection, objectsToLoad, groupId, errors);
                    break;
                case Session.GroupIds.Status:
                    CpsSession.LoadSessionStatus(farmConnection, objectsToLoad, groupId, errors);
                    break;
            }
        }

        private void UpdateSessionKeys(XmlDataObj obj)
        {
            // Only CPS keys are backfilled; existing non-empty values are kept, and only missing
            // parts are read from the XML fields ID and ServerName.
            if (!CpsSession.IsCpsSession(TypedKey))
                return;
            if (string.IsNullOrEmpty(m_sessionId) || string.IsNullOrEmpty(m_serverName))
            {
                if (string.IsNullOrEmpty(m_sessionId))
                    m_sessionId = obj.GetStringProperty("ID");
                if (string.IsNullOrEmpty(m_serverName))
                    m_serverName = obj.GetStringProperty("ServerName");
                // Re-keys the session and recomputes the farm session id from the same value,
                // keeping the two in step.
                SetKey(new TypedKey<Session>(CpsSession.GetPrimaryKeyValue(m_serverName, m_sessionId)));
                m_farmSessionId = Convert.ToString(CpsSession.GetPrimaryKeyValue(m_serverName, m_sessionId));
            }
        }

        /// <summary>
        /// results runs parallel to objectsToLoad, while objs holds entries for successful queries
        /// only, packed in order.
        /// </summary>
        internal static void InitSessionGroups(List<XmlDataObj> objs, IList objectsToLoad, int groupId, int[] results)
        {
            int objIndex = 0;
            for(int j=0;j<results.Length;j++)
            {
                Session session = (Session)objectsToLoad[j];
                // objIndex advances only on success; for results [Success, failure, Success],
                // session 0 gets objs[0], session 2 gets objs[1], and session 1 is left unloaded.
                if (results[j] == (int)IcaQueryStatus.Success)
                {
                    session.InitSessionGroup(groupId, objs[objIndex++]);
                }
            }
        }

        internal void InitSessionGroup(int groupId, XmlDataObj obj)
        {
            // Shared fields are set first, so a ServerName from this XML is already in place when
            // UpdateSessionKeys checks for missing key parts.
            InitSharedProperties(groupId, obj);
            if(m_product == ProductTypes.Css)
                m_cssSession.InitPropertyGroup(groupId, obj);
            else
                m_cpsSession.InitPropertyGroup(groupId, obj);
            
            UpdateSessionKeys(obj);
            // Marking the group loaded comes last, after every field for the group has been
            // written.
            OnGroupLoaded(groupId);
        }

        internal void NotifyGroupLoaded(int groupId)
        {
            // Marks a group loaded without reading data, for load paths that do not go through
            // InitSessionGroup.
            OnGroupLoaded(groupId);
        }

        internal void InitSharedProperties(int groupId, XmlDataObj obj)
        {
            // Only Basic, Dc and Ws carry these shared fields; Time, Client and Status leave them
            // untouched.
            if (groupId == GroupIds.Basic || groupId == GroupIds.Dc || groupId == GroupIds.Ws)
            {
                if (string.IsNullOrEmpty(m_serverName))
                    m_serverName = obj.GetStringProperty("ServerName");//Css doesn't have a server name
                if (string.IsNullOrEmpty(m_sessionName))
                    m_sessionName = obj.GetStringProperty("SessionName");

                if (m_product == ProductTypes.Css)
                    m_sessionState = ImaUtil.ConvertToCssSessionState(obj.GetIntProperty("SessionState"));
                else
                    m_sessionState = ImaUtil.ConvertToSessionState(obj.GetIntProperty("SessionState"));

                m_userName = obj.GetStringProperty("UserName");
                // Application and client names come only with the Dc or Ws groups; a Basic load
                // leaves them as they were.
                if (groupId == GroupIds.Dc || groupId == GroupIds.Ws)
                {
                    if (string.IsNullOrEmpty(m_application))
                        m_application = obj.GetStringProperty("ApplicationName");
                    m_clientName = obj.GetStringProperty("ClientName");
                }
            }
        }

        internal void InternalGetSessionInfo(ref String serverName, ref String sessionId, ref String userName, ref String clientName, ref Int64 serveruid)
        {
            serverName = m_serverName;
            sessionId = m_sessionId;
            userName = m_userName;
            clientName = m_clientName;

            // A zero host id, the value for CSS sessions and sessions never loaded with Dc or Ws,
            // gives a server uid of 0 instead of calling CreateUid.
            if (m_hostid != 0)
            {
                serveruid = ImaUtil.CreateUid(m_hostid, 12, 0);
            }
            else
            {
                serveruid = 0;
            }
        }

        internal void UpdateClientName(string clientName)
        {
            // A later Dc or Ws load replaces this value through InitSharedProperties.
            m_clientName = clientName;
        }
        #endregion Private Methods

        #region ISerializable Members
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the KeyedObject.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data</param>
        /// <param name="context">The destination for this serialization</param> 
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Delegates entirely to the base; this override adds no Session fields to info.
            base.GetObjectData(info, context);
        }
        #endregion ISerializable Members
    }
}//End namespace Obrotro.CpsSdk
