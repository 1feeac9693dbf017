using System;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Exceptions;

using ObrotroCPSCOM;

namespace Obrotro.CpsSdk.Sessions
{
    /// <summary>
    /// Represents a server-side client session (ICA/RDP session).
    /// </summary>
    [Serializable]
    public class CpsSession : PropertyObject, ISerializable
    {
        /// <summary>
        /// Holds the last BASIC_DATA or DATE_TIME node. ConnectTime, DisconnectTime, LastInputTime
        /// and CurrentTime all read from it, so they work only after one of those two groups has
        /// been stored here.
        /// </summary>
        private XmlDataObj      m_objTime;
        private DateTime        m_logonTime;
        /// <summary>
        /// A zero TimeSpan marks the idle time as not yet loaded. GetIdleTime relies on this to
        /// decide whether it must derive the value.
        /// </summary>
        private TimeSpan        m_idleTime   = default(TimeSpan);
        private ClientInfo      m_clientInfo = new ClientInfo();
        private ClientCacheInfo m_cacheInfo  = new ClientCacheInfo();
        private SessionStatus   m_status     = new SessionStatus();

        /// <summary>
        /// Unexposed internal constructor.
        /// </summary>
        protected internal CpsSession() : base() {}

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        protected CpsSession(SerializationInfo info, StreamingContext context) : base(info,context)
        {
        }

        /// <summary>
        /// Internal method used to initialize lazy property groups.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            // BASIC_DATA and DATE_TIME both carry the time fields, so either node can serve the
            // time getters. Whichever of the two is loaded later replaces the earlier node.
            switch (groupId)
            {
                case PropertyGroup.DATE_TIME:          
                case PropertyGroup.BASIC_DATA: { m_objTime = obj; break; }
            }
 
            // LogonTime is copied out of the node because four groups deliver it, while only two
            // of them are kept in m_objTime. This keeps LogonTime readable after a RUNTIME or
            // DC_DATA load alone.
            if (groupId == PropertyGroup.BASIC_DATA ||
                groupId == PropertyGroup.DATE_TIME  ||
                groupId == PropertyGroup.RUNTIME    ||
                groupId == PropertyGroup.DC_DATA)
            {
                m_logonTime = obj.GetTimeStampProperty("LogonTime");
            }
            // Only RUNTIME data supplies a ready-made idle time. After any other group it stays
            // zero and is derived from CurrentTime and LastInputTime on first access.
            if (groupId == PropertyGroup.RUNTIME)
            {
                m_idleTime  = obj.GetTimeSpanProperty("IdleTime");
            }

            // The nested objects receive every group id, including ones not matched above. They
            // are updated in place; the instances themselves are never replaced.
            m_clientInfo.InitPropertyGroup(groupId, obj);
            m_cacheInfo.InitPropertyGroup(groupId,  obj);
            m_status.InitPropertyGroup(groupId,     obj);
         }
    
        /// <summary>
        /// Time when logon completed (isn't set until logon is really complete, unlike the connect time).
        /// Accessible via PropertyGroup(PropertyGroup.BASIC_DATA), PropertyGroup(PropertyGroup.DATE_TIME), PropertyGroup(PropertyGroup.RUNTIME), PropertyGroup(PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DC_DATA)]
        [PropertyGroup(PropertyGroup.DATE_TIME)]
        [PropertyGroup(PropertyGroup.BASIC_DATA, Default = true)]
        [PropertyGroup(PropertyGroup.RUNTIME)]
        public virtual DateTime LogonTime
        {
            // Reads the copied field rather than m_objTime, so this getter works after any of its
            // four groups.
            get { OnPropertyAccessed("LogonTime"); return Session.ThrowIfInvalidDate(Convert.ToDateTime(m_logonTime)); }
        }
    
        /// <summary>
        /// Time when client connected, or invalid (unset) if not connected.
        /// Accessible via PropertyGroup(PropertyGroup.DATE_TIME), PropertyGroup(PropertyGroup.BASIC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DATE_TIME)]
        [PropertyGroup(PropertyGroup.BASIC_DATA, Default = true)]
        public virtual DateTime ConnectTime
        {
            // Reads m_objTime, so a BASIC_DATA or DATE_TIME node must have been stored by the time
            // OnPropertyAccessed returns.
            get { OnPropertyAccessed("ConnectTime"); return Session.ThrowIfInvalidDate(m_objTime.GetTimeStampProperty("ConnectTime")); }
        }
    
        /// <summary>
        /// Time when client disconnected, or invalid (unset) if not disconnected
        /// Accessible via PropertyGroup(PropertyGroup.DATE_TIME), PropertyGroup(PropertyGroup.BASIC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DATE_TIME)]
        [PropertyGroup(PropertyGroup.BASIC_DATA, Default = true)]
        public virtual DateTime DisconnectTime
        {
            get { OnPropertyAccessed("DisconnectTime"); return Session.ThrowIfInvalidDate(m_objTime.GetTimeStampProperty("DisconnectTime")); }
        }

        /// <summary>
        /// Time of last user input from client keyboard or mouse - set by ICA auto disconnect thread
        /// Accessible via PropertyGroup(PropertyGroup.DATE_TIME), PropertyGroup(PropertyGroup.BASIC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DATE_TIME)]
        [PropertyGroup(PropertyGroup.BASIC_DATA, Default = true)]
        public virtual DateTime LastInputTime
        {
            get { OnPropertyAccessed("LastInputTime"); return Session.ThrowIfInvalidDate(m_objTime.GetTimeStampProperty("LastInputTime")); }
        }

        /// <summary>
        /// Server UTC system time.
        /// Accessible via PropertyGroup(PropertyGroup.DATE_TIME), PropertyGroup(PropertyGroup.BASIC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.DATE_TIME)]
        [PropertyGroup(PropertyGroup.BASIC_DATA, Default = true)]
        public virtual DateTime CurrentTime
        {
            get { OnPropertyAccessed("CurrentTime"); return Session.ThrowIfInvalidDate(m_objTime.GetTimeStampProperty("CurrentTime")); }
        }

        /// <summary>
        /// Total idle time
        /// Accessible via PropertyGroup(PropertyGroup.RUNTIME), PropertyGroup(PropertyGroup.BASIC_DATA), PropertyGroup(PropertyGroup.DATE_TIME)
        /// Time-calculated property - ignores PropertyGroup mask and always available
        /// </summary>
        [PropertyGroup(PropertyGroup.DATE_TIME)]
        [PropertyGroup(PropertyGroup.BASIC_DATA, Default = true)]
        [ComVisible(false)]
        [PropertyGroup(PropertyGroup.RUNTIME)]
        public virtual TimeSpan IdleTime
        {
            // Derived on demand when no RUNTIME idle time was loaded, so this value also works
            // after a BASIC_DATA or DATE_TIME load.
            get { OnPropertyAccessed("IdleTime"); return GetIdleTime(); }
        }
        
        /// <summary>
        /// Total idle seconds
        /// Accessible via PropertyGroup(PropertyGroup.BASIC_DATA), PropertyGroup(PropertyGroup.RUNTIME), PropertyGroup(PropertyGroup.DATE_TIME)
        /// Time-calculated property - ignores PropertyGroup mask and always available
        /// </summary>
        [PropertyGroup(PropertyGroup.RUNTIME)]
        [PropertyGroup(PropertyGroup.DATE_TIME)]
        [PropertyGroup(PropertyGroup.BASIC_DATA, Default = true)]
        public virtual long IdleSeconds
        {
            // Access is reported under "IdleTime", the same name the IdleTime getter uses.
            // Convert.ToInt64 rounds halves to even: 90.5 s gives 90 and 91.5 s gives 92.
            get { OnPropertyAccessed("IdleTime"); return Convert.ToInt64(GetIdleTime().TotalSeconds); }
        }
        
        /// <summary>
        /// Client information
        /// Accessible via PropertyGroup(PropertyGroup.EXT_DATA | PropertyGroup.DC_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.EXT_DATA | PropertyGroup.DC_DATA)]
        public virtual ClientInfo ClientInfo
        {
            get 
            { 
                OnPropertyAccessed("ClientInfo"); 
                // Always the instance created with the session. Loading fills it in place, so a
                // reference kept by a caller sees later loads.
                return m_clientInfo; 
            }
        }
        
        /// <summary>
        /// Client cache file information
        /// Accessible via PropertyGroup(PropertyGroup.EXT_DATA)
        /// </summary>
        [PropertyGroup(PropertyGroup.EXT_DATA)]
        public virtual ClientCacheInfo ClientCacheInfo 
        { 
            get 
            { 
                OnPropertyAccessed("ClientCacheInfo"); 
                return m_cacheInfo; 
            }
        }
        
        /// <summary>
        /// Sessions statistics, like compression ratio etc.
        /// Accessible via PropertyGroup(PropertyGroup.STATISTICS)
        /// </summary>
        [PropertyGroup(PropertyGroup.STATISTICS)]
        public virtual SessionStatus Status 
        { 
            get 
            { 
                OnPropertyAccessed("Status"); 
                return 
                    m_status; 
            } 
        }
        
        /// <summary>
        /// Logs off server session.
        /// </summary>
        /// <remarks>
        /// Note that pre-logoff timeouts only apply to a specific user if he is the last user for the application with a timeout defined. If you
        /// need to guarantee a pre-logoff timeout, you should disconnect users instead.
        /// </remarks>
        public virtual void Logoff() 
        {           
            // The single session goes through the shared list path. disconnectOnly false selects
            // ICPSSession.Logoff, and batch false is handed on to ImaUtil.ProcessImaResults.
            CloseSessions(GetSession().FarmConnection, new Session[] { GetSession() }, false, false);
        }

        /// <summary>
        /// Resets (logs off) the session.
        /// </summary>
        /// <exception cref="CpsServerException">May fail if the IMA service is disabled</exception>
        /// <exception cref="CpsServerException">This method requires Java Enhanced Client 8.0 or later</exception>
        /// <remarks>
        /// Note that servers must be using Java Enhanced Client 8.0 or later
        /// </remarks>
        public virtual void Reset()
        {
            CloseSessions(GetSession().FarmConnection, new Session[] { GetSession() }, false, false);
        }

        /// <summary>
        /// Disconnects server session.
        /// </summary>
        /// <remarks>
        /// Note that servers must be using Java Enhanced Client 8.0 or later
        /// </remarks>
        public virtual void Disconnect()
        {
            // disconnectOnly true selects ICPSSession.Disconnect instead of Logoff.
            CloseSessions(GetSession().FarmConnection, new Session[] { GetSession() }, true, false);
        }
 
        /// <summary>
        /// Sends message to client or console
        /// </summary>
        /// <param name="title">Message title</param>
        /// <param name="message">Message text</param>
        /// <param name="icon">Icon to display</param>
        /// <param name="timeout">Timeout before message times out on server</param>
        public virtual void SendMessage(string title, string message, MsgBoxIconTypes icon, int timeout)
        {
            int[] errorArray;

            // Uses the extended key writer, which takes server MfUID, user name and client name
            // from the Session object.
            byte[] sessionKeys = XmlDataObj.GetXmlKeys(new Session[] { GetSession() }, "SessionKeys", 
                new XmlWriterDelegate(WriteXmlKeyEx));

            using ( InterfaceWrapper<ICPSSession> conn = GetSession().FarmConnection.ImaCoreConnection.GetInterface<ICPSSession>() ) 
            {
                conn.Interface.SendMessageW(sessionKeys, title, message, Convert.ToInt32(icon), timeout, out errorArray);
            }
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
        /// Throws InvalidCastException if Parent is not a Session. Every instance action in this
        /// class depends on this cast.
        /// </summary>
        private Session GetSession() { return (Session) Parent; }

        /// <summary>
        /// Returns the idle time, calculating it from the current and last input time if it wasn't loaded.
        /// </summary>
        private TimeSpan GetIdleTime()
        {
            // Because zero is the not-loaded marker, a real idle time of exactly zero is
            // recomputed on every call. Otherwise the value is cached until a RUNTIME load
            // overwrites it.
            if (!m_idleTime.Equals(default(TimeSpan)))
            {
                return m_idleTime;
            }

            // Example: CurrentTime 10:05:00 and LastInputTime 10:02:30 give 2 min 30 s. Both
            // getters pass through ThrowIfInvalidDate and read m_objTime.
            m_idleTime = CurrentTime - LastInputTime;
            return m_idleTime;
        }

        /// <summary>
        /// XML writer
        /// </summary>
        internal static void WriteXmlKey(object obj, XmlWriter writer)
        {
            string serverName = null;
            string sessionId  = null;

            // Could be either a key or an object
            TypedKey<Session> key = obj as TypedKey<Session>;
            // A TypedKey or a Session yields server name and session ID. Any other object leaves
            // both null, and WriteElementString then writes empty elements.
            if (key != null)
            {
                GetValuesFromKey(key, ref serverName, ref sessionId);
            }
            else
            {
                Session session = obj as Session;
                if (session != null)
                {
                    GetValuesFromKey(session.TypedKey, ref serverName, ref sessionId);
                }
            }

            // The element names and nesting are what the ICPSSession calls receive as a session
            // key.
            writer.WriteStartElement("SessionKey");

            writer.WriteStartElement("ServerKey");
            writer.WriteElementString("ServerName", serverName);
            writer.WriteEndElement();

            writer.WriteElementString("SessionID", sessionId);
            
            writer.WriteEndElement();
        }

        /// <summary>
        /// XML writer
        /// </summary>
        internal static void WriteXmlKeyEx(object obj, XmlWriter writer)
        {
            string serverName = null;
            string sessionId  = null;
            string userName   = null;
            string clientName = null;
            long   mfUid      = 0;

            // Needs to be a session to get the extra bits of information
            Session session = obj as Session;
            // Only a full Session supplies user name, client name and the server MfUID. A bare
            // TypedKey writes these elements empty, and the MfUID element is omitted.
            if (session != null)
            {
                session.InternalGetSessionInfo(ref serverName, ref sessionId, ref userName, ref clientName, ref mfUid);
            }

            writer.WriteStartElement("SessionKey");

            writer.WriteStartElement("ServerKey");
            writer.WriteElementString("ServerName", serverName);

            // Zero means the MfUID is unknown, so the element is left out rather than written as
            // "0".
            if (mfUid != 0)
            {
                writer.WriteElementString("ServerMfUID", mfUid.ToString());
            }

            writer.WriteEndElement();

            writer.WriteElementString("SessionID", sessionId);
            writer.WriteElementString("UserName",  userName);
            writer.WriteElementString("ClientName", clientName);
            
            writer.WriteEndElement();
        }

        /// <summary>
        /// Keys are built before the interface is obtained. Results are checked only after the
        /// using block has released it, so an error raised there cannot leave the interface held.
        /// </summary>
        internal static void CloseSessions(FarmConnection farmConnection, IList sessions, bool disconnectOnly, bool batch)
        {
            int[] errorArray = null;

            // Build the object key
            byte[] sessionKeys = XmlDataObj.GetXmlKeys(sessions, "SessionKeys", 
                new XmlWriterDelegate(WriteXmlKeyEx));       

            Trace.WriteLine("Session Count in CloseSessions" + sessions.Count);

            using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                if (disconnectOnly)
                {
                    conn.Interface.Disconnect(sessionKeys, ref errorArray);
                }
                else
                {
                    conn.Interface.Logoff(sessionKeys, ref errorArray);
                }
            }

            // Check out array for broken connections
            ImaUtil.ProcessImaResults(sessions, errorArray, batch);
        }

        /// <summary>
        /// Loads session status in a session collection.
        /// </summary>
        internal static void LoadSessionStatus(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            int[]  errorArray     = null;
            byte[] byXML          = null;
            
            // Keyed by FarmSessionId. A duplicate id in objectsToLoad makes Dictionary.Add throw
            // ArgumentException.
            var sessionDict = new Dictionary<string, Session>();

            // Remove Conference Sessions - always fails
            foreach (Session session in objectsToLoad)
            {
                // CSS sessions are marked loaded without being sent to the server.
                if (session.Product == ProductTypes.Css)
                {
                    session.NotifyGroupLoaded(groupId);
                }
                else
                {
                    sessionDict.Add(session.FarmSessionId, session);
                }
            }

            // Returns before opening a connection when every session was CSS or the list was
            // empty.
            if (sessionDict.Count == 0)
                return;

            // Keys, parsed nodes and error results all use this one array, so their orders stay
            // aligned.
            Session[] addSessionArray = new Session[sessionDict.Count];
            sessionDict.Values.CopyTo(addSessionArray, 0);

            byte[] sessionKeys = XmlDataObj.GetXmlKeys(addSessionArray, "SessionKeys", 
                new XmlWriterDelegate(WriteXmlKeyEx));

            using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                byXML = conn.Interface.GetSessionStatistics(sessionKeys, ref errorArray);
            }

            List<XmlDataObj> xmlNodes = XmlDataObj.GetXmlNodesFromXml("Sessions/Session", byXML);

            // Store information the lazy load caches
            Session.InitSessionGroups(xmlNodes, addSessionArray, groupId, errorArray);

            // Check out array for broken connections
            ImaUtil.ProcessImaResults(addSessionArray, errorArray, groupId, errors);
        }

        /// <summary>
        /// Loads specific session property groups into the Session objects array passed.
        /// </summary>
        /// <remarks>
        /// This method is designed only for individual loading of session objects - it does
        /// not support batch loading. It also doesn't support session collection loading. 
        /// </remarks>
        internal static void LoadIndividualObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            // Only the first entry decides the CSS check and the group mapping, but keys are built
            // from the whole list. objectsToLoad must hold at least one Session.
            Session session = (Session) objectsToLoad[0];

            // Special check for CSS sessions
            if (session.Product == ProductTypes.Css)
            {
                session.NotifyGroupLoaded(groupId);
                return;
            }

            // No per-session call exists for DC_DATA or RUNTIME. The requested group is marked
            // loaded, and BASIC_DATA is fetched instead, which also sets LogonTime.
            if (groupId == PropertyGroup.DC_DATA || groupId == PropertyGroup.RUNTIME)
            {
                session.NotifyGroupLoaded(groupId);
                groupId = PropertyGroup.BASIC_DATA;
            }

            int[]  errorArray   = null;
            byte[] byXML        = null;

            byte[] sessionKeys = XmlDataObj.GetXmlKeys(
                objectsToLoad, "SessionKeys", new XmlWriterDelegate(WriteXmlKeyEx));

            using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                // Any group id without a case here leaves byXML null.
                switch(groupId)
                {
                    case PropertyGroup.BASIC_DATA:      byXML = conn.Interface.GetSessionBasicData(sessionKeys, ref errorArray); break;
                    case PropertyGroup.DATE_TIME:       byXML = conn.Interface.GetSessionTimeData(sessionKeys, ref errorArray); break;
                    case PropertyGroup.EXT_DATA:        byXML = conn.Interface.GetSessionClientInfoData(sessionKeys, ref errorArray); break;
                    case PropertyGroup.STATISTICS:      byXML = conn.Interface.GetSessionStatistics(sessionKeys, ref errorArray); break;
                }
            }

            List<XmlDataObj> xmlNodes = XmlDataObj.GetXmlNodesFromXml("Sessions/Session", byXML);

            // Store information the lazy load caches
            Session.InitSessionGroups(xmlNodes, objectsToLoad, groupId, errorArray);
            
            // Check out array for broken connections
            ImaUtil.ProcessImaResults(objectsToLoad, errorArray, groupId, errors);
        }

        /// <summary>
        /// Loads specific session property groups into the Session objects array passed.
        /// </summary>
        internal static void LoadCollectionObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            byte[] byXML        = null;
            int[]  errorArray   = null;
            
            // Holds each server name once, in sorted order. The same list is passed to
            // ProcessImaResults, so the server errors line up with the ServerKeys order.
            var serversToLoad  = new SortedList<string, string>();
            var sessionDict = new Dictionary<string, Session>();

            foreach (Session session in objectsToLoad)
            {
                // Remove Conference Sessions - always fails
                if (session.Product == ProductTypes.Css)
                    continue;
                
                // A session without a FarmSessionId still adds its server, but it can never be
                // matched to a returned node.
                if (session.FarmSessionId != null && !sessionDict.ContainsKey(session.FarmSessionId))
                    sessionDict.Add(session.FarmSessionId, session);

                // Remove duplicates
                if (session.ServerName != null && !serversToLoad.ContainsKey(session.ServerName))
                    serversToLoad.Add(session.ServerName, session.ServerName);
            }

            // Sessions without a server name are never queried. If none has one, nothing is loaded
            // and no error is processed.
            if (serversToLoad.Count == 0)
                return;

            string[] serversToLoadStrArray = new string[serversToLoad.Count];
            serversToLoad.Keys.CopyTo(serversToLoadStrArray, 0);
            // Queries by server, so the reply holds every session on those servers, not only the
            // requested ones.
            byte[] serverKeys = XmlDataObj.GetXmlKeys(serversToLoadStrArray, "ServerKeys", new XmlWriterDelegate(Server.WriteXmlNameKey));

            using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                // Only DC_DATA, EXT_DATA and DATE_TIME have per-server calls. Any other group
                // leaves byXML null.
                switch(groupId)
                {
                    case PropertyGroup.DC_DATA:          byXML = conn.Interface.GetSessionsDCData(serverKeys, ref errorArray); break;
                    case PropertyGroup.EXT_DATA:         byXML = conn.Interface.GetSessionsClientInfoData(serverKeys, ref errorArray); break;
                    case PropertyGroup.DATE_TIME:        byXML = conn.Interface.GetSessionsTimeData(serverKeys, ref errorArray); break;
                }
            }

            List<XmlDataObj> xmlNodes = XmlDataObj.GetXmlNodesFromXml("Sessions/Session", byXML);
            
            foreach(XmlDataObj xmlNode in xmlNodes)
            {
                // Matching works only when FarmSessionId has the form produced by
                // GetPrimaryKeyValue. Nodes for sessions that were not requested are skipped.
                string key = (string) GetPrimaryKeyValue(xmlNode.GetStringProperty("ServerName"), xmlNode.GetStringProperty("SessionID"));

                if (sessionDict.ContainsKey(key))
                {
                    // Get the back reference to the specified session.
                    Session session = sessionDict[key];

                    session.InitSessionGroup(groupId, xmlNode);
                }
            }

            // Check out array for broken connections
            ImaUtil.ProcessImaResults(serversToLoad, errorArray, groupId, errors);
        }

        //
        // SESSION UTILITIES
        //
        /// <summary>
        /// Return primary key value of Session.
        /// </summary>
        internal static object GetPrimaryKeyValue(string serverName, string sessionId)
        {
            // Example: server "SRV1" and session "5" give Cps\SRV1\5. A backslash inside either
            // part changes the split count, and GetValuesFromKey then returns empty strings.
            return String.Format(@"Cps\{0}\{1}", serverName, sessionId);
        }

        /// <summary>
        /// Check if this is if session is a CPS sessions based on its primary key
        /// </summary>
        internal static bool IsCpsSession(TypedKeyBase key)
        {
            string primaryKeyValue = Convert.ToString(key.Value);
            // Case-sensitive prefix test, so "cps\" is not recognised.
            return primaryKeyValue.StartsWith(@"Cps\");

        }

        /// <summary>
        /// Extract (server name,session ID from primary key value
        /// </summary>
        internal static string GetValuesFromKey(TypedKeyBase key, ref string serverName, ref string sessionId)
        {
            string primaryKeyValue = Convert.ToString(key.Value);

            string[] keyValues = primaryKeyValue.Split('\\');

            // Any other part count, such as a two-part Css\ key, yields empty strings rather than
            // throwing.
            if (keyValues.Length == 3)
            {
                serverName  = keyValues[1];
                sessionId   = keyValues[2];
            }
            else
            {
                serverName  = String.Empty;
                sessionId   = String.Empty;
            }

            // Returns the full key string whether or not it could be split.
            return primaryKeyValue;
        }

        /// <summary>
        /// Enumerates all sessions for a given application.
        /// </summary>
        /// <param name="apps">Application or IList of applications</param>
        internal static SessionCollection EnumAppSessions(FarmConnection farmConnection, IList apps, bool batch)
        {
            SessionCollection sessions = new SessionCollection();
            int[]  errorArray = null;

            // A null or empty list returns an empty collection without a server call or error
            // processing.
            if (apps != null && apps.Count > 0)
            {
                // All applications go in one request, whereas CssSession.EnumAppSessions queries
                // them one at a time.
                byte[] keys = XmlDataObj.GetXmlKeys(apps, "ApplicationKeys", new XmlWriterDelegate(App.WriteXmlKey));

                using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
                {
                    byte[] buf = conn.Interface.GetAppSessions(keys, ref errorArray);

                    // Returned sessions are registered with DC_DATA already loaded.
                    sessions = Session.EnumSessions(farmConnection, buf, SessionProtocolType.Ica, PropertyGroup.DC_DATA);
                }

                // Little trick here - this routine can return CPS_ERROR_INVALID_APP_INSTANCE_UID (-2147483641 = 0x80000007)
                // if an app is being enumerated for a specific published application instead of all apps. This should
                // be transparent to the user - they should not see the error.

                // Therefore, we clear the error in this case to prevent it from returning back to the user!
                if (errorArray != null)
                {
                    for (int i = 0; i < errorArray.Length; i++)
                    {
                        if (errorArray[i] == -2147483641)
                            errorArray[i] = 0;
                    }
                }

                // Check out array for broken connections
                ImaUtil.ProcessImaResults(apps, errorArray, batch);
            }

            return sessions;
        }

        /// <summary>
        /// Enumerates all sessions for a given server in the farm.
        /// </summary>
        /// <param name="servers">Server or IList of servers</param>
        internal static SessionCollection EnumSessionsForServers(FarmConnection farmConnection, IList servers, bool queryDc, bool batch)
        {
            SessionCollection sessions = new SessionCollection();
            int[] errorArray = null;

            //
            // "servers == null" means pull all ICA sessions in the farm. Otherwise pull sessions per server.
            //
            if (servers == null || servers.Count > 0)
            {
                // Because a null is allowed for "all sessions" we cannot type this to Server
                byte[] keys = XmlDataObj.GetXmlKeys(servers, "ServerKeys", new XmlWriterDelegate(Server.WriteXmlKey));

                using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
                {
                    byte[] buf;
                    int groupId;

                    if (servers == null)
                    {
                        // Null keys request every session in the farm.
                        buf = conn.Interface.GetSessionsDCData(null, ref errorArray);
                        groupId = PropertyGroup.DC_DATA;
                    }
                    else if (queryDc)
                    {
                        buf = conn.Interface.GetSessionsDCData(keys, ref errorArray);
                        groupId = PropertyGroup.DC_DATA;
                    }
                    else
                    {
                        buf = conn.Interface.GetServerSessionsWSBasicData(keys, ref errorArray);
                        // The reply is registered as RUNTIME, the group that sets both LogonTime
                        // and IdleTime.
                        groupId = PropertyGroup.RUNTIME;
                    }

                    sessions = Session.EnumSessions(farmConnection, buf, SessionProtocolType.Ica, groupId);
                }

                // Check for null edge case
                // Batching from ServerManager would batch this to empty set never throws any error
                if(queryDc || (servers != null && servers.Count == 1))
                {
                    // Check out array for broken connections
                    ImaUtil.ProcessImaResults(servers, errorArray, batch);
                }
            }

            return sessions;
        }

        /// <summary>
        /// Calculates the total session count for the given servers.
        /// </summary>
        /// <param name="servers">Server or IList of servers</param>
        internal static uint[] GetSessionCountForServers(FarmConnection farmConnection, IList servers, bool batch)
        {
            int[] errorArray = null;
            uint[] countArray = null;
        
            using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                // Because a null is allowed for "all sessions" we cannot type this to Server
                byte[] keys = null;

                if (servers != null)
                {
                    keys = XmlDataObj.GetXmlKeys(servers, "ServerKeys", new XmlWriterDelegate(Server.WriteXmlKey));
                }

                // Null keys are sent when servers is null, which matches the "all sessions" form.
                countArray = conn.Interface.GetSessionCount(keys, ref errorArray);
            }

            // Check out array for broken connections
            ImaUtil.ProcessImaResults(servers, errorArray, batch);

            return countArray;
        }
      
        /// <summary>
        /// Calculates the total session count for the given servers.
        /// </summary>
        /// <param name="servers">Server or IList of servers</param>
        internal static uint[] GetSessionCountForServers(FarmConnection farmConnection, IList servers, int groupid, List<ServerErrorTracker> errors)
        {
            int[] errorArray = null;
            uint[] countArray = null;
        
            using (InterfaceWrapper<ICPSSession> conn = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                // Because a null is allowed for "all sessions" we cannot type this to Server
                byte[] keys = null;

                if (servers != null)
                {
                    keys = XmlDataObj.GetXmlKeys(servers, "ServerKeys", new XmlWriterDelegate(Server.WriteXmlKey));
                }

                countArray = conn.Interface.GetSessionCount(keys, ref errorArray);
            }

            // Check out array for broken connections
            ImaUtil.ProcessImaResults(servers, errorArray, groupid, errors);

            return countArray;
        }

        internal static uint GetTotalSessionCountForServers(FarmConnection farmConnection, IList servers, bool batch)
        {
            uint totalSessionCount = 0;

            var counts = GetSessionCountForServers(farmConnection, servers, batch);

            // Example: counts {3, 0, 12} give 15. counts is read without a null check, so the
            // interface must return an array.
            foreach(var count in counts)
            {
                totalSessionCount += count;
            }

            return totalSessionCount;
        }
        /// <summary>
        /// Calculates the total session count for the given apps.
        /// </summary>
        /// <param name="apps">Application or IList of applications</param>
        internal static int GetSessionCountForApps(FarmConnection farmConnection, IList apps, bool batch)
        {
            // Can't use GetSessionCountForApps optimized call as it doesn't handle published application inherited AdminFolder
			// permissions properly. So, we need to enumerate the sessions and count them...
            SessionCollection sessionsForApps = EnumAppSessions(farmConnection, apps, batch);
 
            return sessionsForApps.Count;
        }

        #endregion
    }
}
