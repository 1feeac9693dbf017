/*
 * Exposes a server's CPS settings as properties backed by XmlDataObj instances, one per property
 * group, and loads or saves those groups for batches of servers through the ICPSServer COM
 * interface. A load serializes the server keys, calls the interface getter for the group, splits
 * the reply into Servers/Server nodes, and passes them with the returned result codes to
 * Server.InitServerGroups and ImaUtil.ProcessImaResults. InitPropertyGroup attaches each group's
 * object to the CpsServer and forwards the same object to eleven child setting objects, so child
 * properties read the same XmlDataObj. A save serializes the group's data, calls the matching
 * setter, then notifies the servers and processes the result codes. CssServer runs the same load
 * and save steps for groups 1 and 2 over IRADEServer.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using ObrotroCPSCOM;
using ObrotroRADECOM;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;
using System.Runtime.Serialization;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Use CpsSdk.Servers.CpsServer class to load Server data from
    /// the CPS Data store. It also allows the administrator to store new
    /// server data into the IMA server.
    /// A server can has CPS Server data only if it is a Server in a
    /// CPS farm. A server that is part of a non-CPS farm will
    /// not have this data.
    /// <para>
    /// Pages in the legacy CPS Admin Tool that used this data,
    /// "Streaming Streaming Properties","Misc Options" , "Banner Options",
    /// "Browsing Options" ,"Printing options", "Session reliability",
    /// "Advanced Options" , "Session Properties""
    /// and "Audit Logging".
    /// </para>
    /// 
    /// </summary>
    /// <seealso cref="T:CpsSdk.Servers.Server"></seealso>
    [Serializable]
    public class CpsServer : PropertyObject
    {
        /// <summary>
        /// Hands back the Shadowing child built in the constructor; that child reads its own values
        /// from the CPS_CPSSERVER and CPS_CPSSERVER_EXP objects that InitPropertyGroup forwards to
        /// it.
        /// </summary>
        [PropertyGroup(3)]
        public virtual Shadowing Shadowing
        {
            get
            {
                OnPropertyAccessed("Shadowing");
                return m_shadowing;
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual int IcaPortNumber
        {
            get
            {
                // Each accessor reports the public property name to OnPropertyAccessed before
                // reading. That name and the XML key are separate literals, so renaming a property
                // means keeping both strings in step.
                OnPropertyAccessed("IcaPortNumber");
                return m_obj.GetIntProperty("IcaPortNumber");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER_EXP)]
        public virtual int RdpPortNumber
        {
            get
            {
                // Reads m_objEx, so this works only once the CPS_CPSSERVER_EXP group has been
                // initialised, independently of the CPS_CPSSERVER data behind IcaPortNumber.
                OnPropertyAccessed("RdpPortNumber");
                return m_objExp.GetIntProperty("RdpPortNumber");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_BROWSERCONFIG)]
        public virtual IcaBrowser IcaBrowser
        {
            get
            {
                // CpsServer keeps the CPS_BROWSERCONFIG object only in m_dataObjs; its values are
                // reached through this child, which stores the same object in its own field.
                OnPropertyAccessed("IcaBrowser");
                return m_icaBrowser;
            }
        }
        [PropertyGroup(PropertyGroups.CPS_PRINTING)]
        public virtual int IcaPrinterBandwidth
        {
            get
            {
                OnPropertyAccessed("IcaPrinterBandwidth");
                // The stored value is unsigned; in the default unchecked context a value above
                // int.MaxValue, such as 4294967295, comes back as -1.
                return (int)(m_objPrt.GetUIntProperty("PrintingBandwidth"));
            }
            set
            {
                // Setters keep one order: report access, write into the group's XmlDataObj, then
                // report the modification. SaveData later sends a server only when that group
                // object's ChangesExist returns true.
                OnPropertyAccessed("IcaPrinterBandwidth");
                // The reverse cast maps a negative input onto the top of the uint range, so -1 is
                // stored as 4294967295 with no exception.
                m_objPrt.SetUIntProperty("PrintingBandwidth", (uint)value);
                OnPropertyModified("IcaPrinterBandwidth");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual string InstallPath
        {
            get
            {
                OnPropertyAccessed("InstallPath");
                return m_obj.GetStringProperty("InstallPath");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual bool LogonsEnabled
        {
            get
            {
                OnPropertyAccessed("LogonsEnabled");
                // The property is LogonsEnabled but the key is EnableLogon, and the other Enable*
                // keys below follow the same split between property name and stored key.
                return m_obj.GetBooleanProperty("EnableLogon");
            }
            set
            {
                OnPropertyAccessed("LogonsEnabled");
                m_obj.SetBooleanProperty("EnableLogon", value);
                OnPropertyModified("LogonsEnabled");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual AutoClientReconnect AutoClientReconnect
        {
            get
            {
                OnPropertyAccessed("AutoClientReconnect");
                return m_autoClientReconnect;
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual IcaDisplay IcaDisplay
        {
            get
            {
                OnPropertyAccessed("IcaDisplay");
                return m_icaDisplay;
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual IcaKeepAlive IcaKeepAlive
        {
            get
            {
                OnPropertyAccessed("IcaKeepAlive");
                return m_icaKeepAlive;
            }
        }
        /// <summary>
        /// CpsServer keeps no field for CPS_CPSSERVER_AIE; the AIE data reaches this child only
        /// through the forwarding in InitPropertyGroup.
        /// </summary>
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER_AIE)]
        public virtual IsolationEnvironment IsolationEnvironment
        {
            get
            {
                OnPropertyAccessed("IsolationEnvironment");
                return m_aie;
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual bool CpuManagementEnabled
        {
            get
            {
                OnPropertyAccessed("CpuManagementEnabled");
                return m_obj.GetBooleanProperty("EnableCPUManagement");
            }
            set
            {
                OnPropertyAccessed("CpuManagementEnabled");
                m_obj.SetBooleanProperty("EnableCPUManagement", value);
                OnPropertyModified("CpuManagementEnabled");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual CpuManagementLevel CpuManagementLevel
        {
            get
            {
                OnPropertyAccessed("CpuManagementLevel");
                // The key holds an int. ImaUtil.ConvertToCpuManagementLevel turns it into the enum
                // here, and the setter's call turns the enum back into an int.
                return ImaUtil.ConvertToCpuManagementLevel(m_obj.GetIntProperty("CpuManagementLevel"));
            }
            set
            {
                OnPropertyAccessed("CpuManagementLevel");
                m_obj.SetIntProperty("CpuManagementLevel", ImaUtil.ConvertToCpuManagementLevel(value));
                OnPropertyModified("CpuManagementLevel");

            }
        }
        /// <summary>
        /// The backing field is m_maloo; it is created in the constructor and fed by
        /// InitPropertyGroup like the other children.
        /// </summary>
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual MemoryOptimization MemoryOptimization
        {
            get
            {
                OnPropertyAccessed("MemoryOptimization");
                return m_maloo;
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual bool ContentRedirectionEnabled
        {
            get
            {
                OnPropertyAccessed("ContentRedirectionEnabled");
                return m_obj.GetBooleanProperty("EnableContentRedirection");
            }
            set
            {
                OnPropertyAccessed("ContentRedirectionEnabled");
                m_obj.SetBooleanProperty("EnableContentRedirection", value);
                OnPropertyModified("ContentRedirectionEnabled");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual bool RemoteConsoleEnabled
        {
            get
            {
                OnPropertyAccessed("RemoteConsoleEnabled");
                return m_obj.GetBooleanProperty("EnableRemoteConsoleConnections");
            }
            set
            {
                OnPropertyAccessed("RemoteConsoleEnabled");
                m_obj.SetBooleanProperty("EnableRemoteConsoleConnections", value);
                OnPropertyModified("RemoteConsoleEnabled");
            }
        }
        [PropertyGroup(3)]
        public virtual SnmpTraps SnmpTraps
        {
            get
            {
                OnPropertyAccessed("SnmpTraps");
                return m_snmpTraps;
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual SpeedScreen SpeedScreen
        {
            get
            {
                OnPropertyAccessed("SpeedScreen");
                return m_speedScreen;
            }
        }
        [PropertyGroup(3)]
        public virtual VirtualIP Vip
        {
            get
            {
                OnPropertyAccessed("Vip");
                return m_vip;
            }
        }
        [PropertyGroup(17)]
        public virtual UseFarmSettings UseFarmSettings
        {
            get
            {
                OnPropertyAccessed("UseFarmSettings");
                return m_useFarmSettings;
            }
        }
        #region Private Methods

        /// <summary>
        /// Loads one optional group (extended, browser, printing or AIE) for every server in
        /// objectsToLoad with a single interface call. results is filled by reference by the COM
        /// call and then passed unchanged to InitServerGroups and ProcessImaResults.
        /// </summary>
        internal static void LoadCpsData(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            // Serializes each server's key with Server.WriteXmlKey under a ServerKeys root; this
            // byte array is the whole request.
            byte[] serverKeys = XmlDataObj.GetXmlKeys(objectsToLoad, "ServerKeys", Server.WriteXmlKey);
            byte[] serverData = null;
            int[] results = null;
            // The using block disposes the interface wrapper right after the call, before the
            // reply is parsed.
            using (InterfaceWrapper<ICPSServer> iface = farmConnection.ImaCoreConnection.GetInterface<ICPSServer>())
            {
                // No case handles CPS_CPSSERVER or any other id. For those, serverData stays null
                // and the method returns without changing objectsToLoad or errors; the basic group
                // is loaded by LoadCommonData instead.
                switch (groupId)
                {
                    case PropertyGroups.CPS_CPSSERVER_EXP:
                        serverData = iface.Interface.GetCPSExpServerData(serverKeys, ref results);
                        break;
                    case PropertyGroups.CPS_BROWSERCONFIG:
                        serverData = iface.Interface.GetServerBrowserData(serverKeys, ref results);
                        break;
                    case PropertyGroups.CPS_PRINTING:
                        serverData = iface.Interface.GetServerPrinterData(serverKeys, ref results);
                        break;
                    case PropertyGroups.CPS_CPSSERVER_AIE:
                        serverData = iface.Interface.GetServerAIEData(serverKeys, ref results);
                        break;

                }
            }
            if (serverData != null)
            {
                // The reply is split into one XmlDataObj per Servers/Server node, and
                // InitServerGroups receives them together with the objects being loaded for this
                // group.
                List<XmlDataObj> serverDataList = XmlDataObj.GetXmlNodesFromXml("Servers/Server", serverData);
                Server.InitServerGroups(serverDataList, objectsToLoad, groupId, results);
                ImaUtil.ProcessImaResults(objectsToLoad, results, groupId, errors);
            }
        }

        /// <summary>
        /// Looks up the XmlDataObj this server holds for groupId and reports whether it carries
        /// changes. It relies on InitPropertyGroup having registered that group, since
        /// GetDataContext gives null otherwise.
        /// </summary>
        internal static bool ChangesExist(CpsServer server, int groupId)
        {
            XmlDataObj currentObj = server.GetDataContext(groupId);
            return currentObj.ChangesExist();
        }

        /// <summary>
        /// Saves one group for a batch of servers, sending only those whose group data has changes.
        /// Servers without changes are still notified as saved, so each element of objectsToSave is
        /// notified either singly or through the batch call.
        /// </summary>
        internal static void SaveData(FarmConnection farmConnection, ICollection objectsToSave, int groupId, List<ServerErrorTracker> errors)
        {
            int[] results = null;
            List<Server> serverList = new List<Server>();
            // foreach casts each element to Server, so objectsToSave must hold only Server
            // objects; the change check goes through each server's Cps property.
            foreach (Server server in objectsToSave)
            {
                if (ChangesExist(server.Cps, groupId))
                {
                    serverList.Add(server);
                }
                else
                {
                    Server.NotifyServerGroupsSaved(server, groupId);
                }
            }

            // When nothing has changed, no interface is requested and ProcessImaResults is not
            // called, so errors is left untouched.
            if (serverList.Count > 0)
            {
                byte[] serverData;
                using (InterfaceWrapper<ICPSServer> iface = farmConnection.ImaCoreConnection.GetInterface<ICPSServer>())
                {
                    // Built inside the using block from serverList alone, with
                    // Server.WriteXmlGroup writing each server's part for groupId.
                    serverData = XmlDataObj.GetXmlFromDataObjChanges(serverList, "Servers", groupId, Server.WriteXmlGroup);
                    switch (groupId)
                    {
                        case PropertyGroups.CPS_CPSSERVER_EXP:
                            iface.Interface.SetCPSServerData(serverData, ref results);
                            break;
                        case PropertyGroups.CPS_PRINTING:
                            iface.Interface.SetServerPrinterData(serverData, ref results);
                            break;

                        case PropertyGroups.CPS_BROWSERCONFIG:
                            iface.Interface.SetServerBrowserData(serverData, ref results);
                            break;

                        case PropertyGroups.CPS_CPSSERVER_AIE:
                            iface.Interface.SetServerAIEData(serverData, ref results);
                            break;
                    }
                }

                Server.NotifyServerGroupsSaved(serverList, results, groupId);
                ImaUtil.ProcessImaResults(serverList, results, groupId, errors);
            }
        }

        /// <summary>
        /// Sends the basic CPS_CPSSERVER group for every object in objectsToSave. Unlike SaveData,
        /// it does not filter by ChangesExist, and it acquires the interface even for an empty
        /// collection.
        /// </summary>
        internal static void SaveServerBasicData(FarmConnection farmConnection, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            int[] results = null;
            using (InterfaceWrapper<ICPSServer> iface = farmConnection.ImaCoreConnection.GetInterface<ICPSServer>())
            {
                byte[] serverData = XmlDataObj.GetXmlFromDataObjChanges(objectsToSave, "Servers", PropertyGroups.CPS_CPSSERVER, Server.WriteXmlGroup);
                iface.Interface.SetCPSServerData(serverData, ref results);
            }

            Server.NotifyServerGroupsSaved(objectsToSave, results, PropertyGroups.CPS_CPSSERVER);
            ImaUtil.ProcessImaResults(objectsToSave, results, PropertyGroups.CPS_CPSSERVER, errors);

        }

        /// <summary>
        /// Loads the basic CPS_CPSSERVER group through GetCPSDSServerData. It follows the same key,
        /// fetch, split and result steps as LoadCpsData, but always for this one group.
        /// </summary>
        internal static void LoadCommonData(FarmConnection farmConnection, IList objectsToLoad, List<ServerErrorTracker> errors)
        {
            byte[] serverKeys = XmlDataObj.GetXmlKeys(objectsToLoad, "ServerKeys", Server.WriteXmlKey);
            byte[] serverData;
            int[] results = null;

            using (InterfaceWrapper<ICPSServer> iface = farmConnection.ImaCoreConnection.GetInterface<ICPSServer>())
            {
                serverData = iface.Interface.GetCPSDSServerData(serverKeys, ref results);
            }
            List<XmlDataObj> serverDataList = XmlDataObj.GetXmlNodesFromXml("Servers/Server", serverData);
            Server.InitServerGroups(serverDataList, objectsToLoad, PropertyGroups.CPS_CPSSERVER, results);
            ImaUtil.ProcessImaResults(objectsToLoad, results, PropertyGroups.CPS_CPSSERVER, errors);
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// This method is not supported for the CpsServer object (it's not serializable). It's only implemented
        /// because the Server object is serializable (and the CpsServer is a member of the Server object).
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only defers to PropertyObject; the two SecurityPermission attributes require callers
            // to hold the SerializationFormatter permission.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Creates all eleven child setting objects up front, so InitPropertyGroup can forward to
        /// each of them without a null check.
        /// </summary>
        protected internal CpsServer()
        {
            m_icaBrowser = new IcaBrowser();
            m_shadowing = new Shadowing();
            m_autoClientReconnect = new AutoClientReconnect();
            m_icaDisplay = new IcaDisplay();
            m_icaKeepAlive = new IcaKeepAlive();
            m_snmpTraps = new SnmpTraps();
            m_speedScreen = new SpeedScreen();
            m_vip = new VirtualIP();
            m_aie = new IsolationEnvironment();
            m_maloo = new MemoryOptimization();
            m_useFarmSettings = new UseFarmSettings();
        }

        /// <summary>
        /// Restores only what PropertyObject's deserialization constructor restores. m_dataObjs
        /// still gets its empty dictionary from the field initializer, but no other field is
        /// assigned here.
        /// </summary>
        protected CpsServer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Private Constructors
        #endregion

        #region Private and Internal Fiels
        /// <summary>
        /// Maps each group id to its XmlDataObj, including groups with no field of their own.
        /// GetDataContext reads it, and a later InitPropertyGroup for the same id replaces the
        /// entry.
        /// </summary>
        private Dictionary<int, XmlDataObj> m_dataObjs = new Dictionary<int, XmlDataObj>();
        /// <summary>
        /// m_obj, m_objExp and m_objPrt hold the CPS_CPSSERVER, CPS_CPSSERVER_EXP and CPS_PRINTING
        /// objects for the getters here, and each stays null until InitPropertyGroup receives that
        /// group.
        /// </summary>
        private XmlDataObj m_obj;
        private XmlDataObj m_objExp;
        private XmlDataObj m_objPrt;
        private IcaBrowser m_icaBrowser;
        private Shadowing m_shadowing;
        private AutoClientReconnect m_autoClientReconnect;
        private IcaDisplay m_icaDisplay;
        private IcaKeepAlive m_icaKeepAlive;
        private SnmpTraps m_snmpTraps;
        private SpeedScreen m_speedScreen;
        private VirtualIP m_vip;
        private IsolationEnvironment m_aie;
        private MemoryOptimization m_maloo;
        private UseFarmSettings m_useFarmSettings;
        #endregion
        #region Internal Methods

        /// <summary>
        /// Attaches the data for one group. It records the object by id, caches it in a typed field
        /// for the three groups CpsServer reads directly, then passes the same pair to every child
        /// so each can keep the groups it uses. Calling it again for a group replaces the earlier
        /// object in m_dataObjs and in the typed field.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            // Add to the dictionary, because some XmlDataObj's are shared across groups
            // and SetObjxxx assumes implicitly the group.
            m_dataObjs[groupId] = obj;
            switch (groupId)
            {
                case PropertyGroups.CPS_CPSSERVER:
                    m_obj = obj;
                    break;
                case PropertyGroups.CPS_CPSSERVER_EXP:
                    m_objExp = obj;
                    break;
                case PropertyGroups.CPS_PRINTING:
                    m_objPrt = obj;
                    break;
            }



            // Every child gets every group, and each child's own switch decides what to keep:
            // IcaBrowser keeps only CPS_BROWSERCONFIG, and Shadowing keeps only CPS_CPSSERVER and
            // CPS_CPSSERVER_EXP.
            m_icaBrowser.InitPropertyGroup(groupId, obj);
            m_shadowing.InitPropertyGroup(groupId, obj);
            m_autoClientReconnect.InitPropertyGroup(groupId, obj);
            m_icaDisplay.InitPropertyGroup(groupId, obj);
            m_icaKeepAlive.InitPropertyGroup(groupId, obj);
            m_snmpTraps.InitPropertyGroup(groupId, obj);
            m_speedScreen.InitPropertyGroup(groupId, obj);
            m_vip.InitPropertyGroup(groupId, obj);
            m_aie.InitPropertyGroup(groupId, obj);
            m_maloo.InitPropertyGroup(groupId, obj);
            m_useFarmSettings.InitPropertyGroup(groupId, obj);
        }
        /// <summary>
        /// Returns the object registered for groupId, or null when no InitPropertyGroup call has
        /// supplied that group.
        /// </summary>
        private XmlDataObj GetDataContext(int groupId)
        {
            XmlDataObj xmlDataObj;
            if (m_dataObjs.TryGetValue(groupId, out xmlDataObj))
            {
                return xmlDataObj;
            }
            else
            {
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Server data from RADE (affects all other services.)
    /// </summary>
    [Serializable]
    internal class CssServer : PropertyObject
    {
        #region Protected Methods
        protected internal CssServer()
        {
        }

        protected CssServer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Sends group 1 of every object in objectsToSave through IRADEServer.SetRADEServerData,
        /// with no change filter. The interface is released before the notify and result steps run.
        /// </summary>
        internal static void SaveServerBasicData(FarmConnection farmConnection, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            int[] results = null;
            using (InterfaceWrapper<IRADEServer> iface = farmConnection.ImaCoreConnection.GetInterface<IRADEServer>())
            {
                byte[] serverData = XmlDataObj.GetXmlFromDataObjChanges(objectsToSave, "Servers", 1, Server.WriteXmlGroup);
                iface.Interface.SetRADEServerData(serverData, ref results);
            }
            Server.NotifyServerGroupsSaved(objectsToSave, results, 1);
            ImaUtil.ProcessImaResults(objectsToSave, results, 1, errors);

        }
        #endregion

        #region Internal Load Methods
        /// <summary>
        /// Loads group 1 for all servers in objectsToLoad through GetRADEDSServerData, using the
        /// same key, fetch, split and result steps as CpsServer.LoadCommonData.
        /// </summary>
        internal static void LoadCommonData(FarmConnection farmConnection, IList objectsToLoad, List<ServerErrorTracker> errors)
        {
            byte[] serverKeys = XmlDataObj.GetXmlKeys(objectsToLoad, "ServerKeys", Server.WriteXmlKey);
            byte[] serverData;
            int[] results = null;

            using (InterfaceWrapper<IRADEServer> iface = farmConnection.ImaCoreConnection.GetInterface<IRADEServer>())
            {
                serverData = iface.Interface.GetRADEDSServerData(serverKeys, ref results);
            }
            List<XmlDataObj> serverDataList = XmlDataObj.GetXmlNodesFromXml("Servers/Server", serverData);
            Server.InitServerGroups(serverDataList, objectsToLoad, 1, results);
            ImaUtil.ProcessImaResults(objectsToLoad, results, 1, errors);
        }

        /// <summary>
        /// Takes the same steps as LoadCommonData, but fetches GetRADEExpServerData and files the
        /// nodes under group 2.
        /// </summary>
        internal static void LoadExpData(FarmConnection farmConnection, IList objectsToLoad, List<ServerErrorTracker> errors)
        {
            byte[] serverKeys = XmlDataObj.GetXmlKeys(objectsToLoad, "ServerKeys", Server.WriteXmlKey);
            byte[] serverData;
            int[] results = null;
            using (InterfaceWrapper<IRADEServer> iface = farmConnection.ImaCoreConnection.GetInterface<IRADEServer>())
            {
                serverData = iface.Interface.GetRADEExpServerData(serverKeys, ref results);
            }
            List<XmlDataObj> serverDataList = XmlDataObj.GetXmlNodesFromXml("Servers/Server", serverData);
            Server.InitServerGroups(serverDataList, objectsToLoad, 2, results);
            ImaUtil.ProcessImaResults(objectsToLoad, results, 2, errors);
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// This method is not supported for CssServer (it's not serializable).
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only defers to PropertyObject, as in CpsServer.
            base.GetObjectData(info, context);
        }
        #endregion

    }

}
