using System;
using System.Collections.Generic;
using System.Reflection;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk.Reboot;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Servers;
using Obrotro.CpsSdk.Streaming;
using System.Xml;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Represents a XenApp farm
    /// </summary>
    [Serializable]
    public class Farm :
        KeyedObject,
        ILoadable,
        ISaveable,
        ITaskPermissions,
        IQuerySessions,
        ISerializable
    {
        #region Private fields

        // Key properties:
        private string m_farmName;

        // Aggregation properties:
        private ProductTypes m_farmType;
        private TypedKey<ServerFolder> m_rootServerFolderKey;
        private TypedKey<AppFolder> m_rootAppFolderKey;
        private FarmMonitoring m_monitoring;
        private RebootOptions m_rebootOptions;
        private Hmr m_Hmr;
        private FarmSettings m_cps;
        private PrivilegeType m_privilege;
        private ValueCollection<AdminTask> m_permissions;
        private CssFarm m_CssFarm;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the key as TypedKey&lt;Farm&gt; on "Name", which is what lets the TypedKey
        /// property cast base.TypedKey back without checking. The embedded objects are created here
        /// so their getters never return null before a load.
        /// </summary>
        private Farm(
            FarmConnection farmConnection,
            string farmName,
            ProductTypes farmType
            ) : base(farmConnection, new TypedKey<Farm>("Name", farmName))
        {
            // Save key properties:
            m_farmName = farmName;

            // Save static properties:
            m_farmType = farmType;

            // Create embedded objects:
            m_monitoring = new FarmMonitoring();
            m_rebootOptions = new RebootOptions();
            m_Hmr = new Hmr();
            m_cps = new FarmSettings();
            m_CssFarm = new CssFarm();
        }

        #endregion

        #region Serialization constructor

        /// <summary>
        /// Needed for the serialization interface. Do not use.
        /// </summary>
        protected Farm(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #region Default constructor

        /// <summary>
        /// Needed for COM interop. Do not use.
        /// </summary>
        protected Farm(): base() { }

        #endregion

        #region Internal factory
        /// <summary>
        /// Instances are only made through this factory, so Initialise always runs after the fields
        /// are set.
        /// </summary>
        internal static Farm Create(
            FarmConnection farmConnection,
            string farmName,
            ProductTypes farmType)
        {
            Farm f = new Farm(farmConnection, farmName, farmType);
            f.Initialise();
            return f;
        }

        internal static KeyedObject GetCpsObject(TypedKeyBase key, FarmConnection farmConnection)
        {
            // Expects exactly one key, and returns the first entry. A key for any other farm
            // throws ArgumentException from GetCpsObjects.
            return GetCpsObjects(new TypedKeyCollection<Farm>() { (TypedKey<Farm>)key }, farmConnection)[0];
        }

        /// <summary>
        /// A connection serves a single farm, so every key must name that farm. Each valid key adds
        /// the same GetFarm() result, so duplicate keys give duplicate entries and an empty key
        /// collection gives an empty result.
        /// </summary>
        internal static KeyedObjectCollection<Farm> GetCpsObjects(
            Obrotro.CpsSdk.TypedKeyCollection<Farm> keys,
            FarmConnection farmConnection)
        {
            KeyedObjectCollection<Farm> col = new KeyedObjectCollection<Farm>();
            foreach (TypedKeyBase key in keys)
            {
                TypedKey<Farm> k = key as TypedKey<Farm>;
                // Rejects keys of another type and names that differ from the connection's farm
                // name. The comparison is ordinal and case-sensitive, so "Farm1" does not match
                // "farm1".
                if (k == null || (String)k.Value != farmConnection.FarmName)
                    throw new ArgumentException();

                col.Add(farmConnection.GetFarm());
            }
            return col;
        }

        internal static KeyedObjectCollection<Farm> EnumFarmObjects(FarmConnection farmConnection)
        {
            // One connection is one farm, so enumeration always yields a single element.
            return new KeyedObjectCollection<Farm>() { farmConnection.GetFarm() };
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The key of this object
        /// </summary>
        [ComVisible(false)]
        public virtual TypedKey<Farm> TypedKey
        {
            get { return (TypedKey<Farm>)base.TypedKey; }
        }

        /// <summary>
        /// A user-defined name identifying this object
        /// </summary>
        [PropertyGroup(GroupIds.Inherent)]
        [Key(Primary = true)]
        public virtual string Name
        {
            get { return m_farmName; }
        }

        /// <summary>
        /// The name of this XenApp farm
        /// </summary>
        [PropertyGroup(GroupIds.Inherent)]
        public override string ObjectName
        {
            get { return Name; }
        }

        /// <summary>
        /// The type of farm (Presentation Server, XenApp, etc...)
        /// </summary>
        [PropertyGroup(GroupIds.Inherent)]
        public virtual ProductTypes ProductType
        {
            get { return m_farmType; }
        }

        /// <summary>
        /// The typed key of the root server folder
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.RootFolders)]
        [ComVisible(false)]
        public virtual TypedKey<ServerFolder> RootServerFolderTypedKey
        {
            get
            {
                OnPropertyAccessed("RootServerFolderTypedKey");
                return m_rootServerFolderKey;
            }
        }

        /// <summary>
        /// The key of the root server folder in string format
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.RootFolders)]
        public virtual string RootServerFolderKey
        {
            get
            {
                OnPropertyAccessed("RootServerFolderKey");
                return TypedKeyBase.NullableToString(this.RootServerFolderTypedKey);
            }
        }

        /// <summary>
        /// The typed-key of the application root folder
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [ComVisible(false)]
        [PropertyGroup(GroupIds.RootFolders)]
        public virtual TypedKey<AppFolder> RootAppFolderTypedKey
        {
            get
            {
                OnPropertyAccessed("RootAppFolderTypedKey");
                return m_rootAppFolderKey;
            }
        }

        /// <summary>
        /// The key of the application root folder in string format
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.RootFolders)]
        public virtual string RootAppFolderKey
        {
            get
            {
                OnPropertyAccessed("RootAppFolderKey");
                return TypedKeyBase.NullableToString(this.RootAppFolderTypedKey);
            }
        }

        /// <summary>
        /// The benchmark, throttling and fault-response profiles options for the farm
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.Monitoring)]
        public virtual FarmMonitoring Monitoring
        {
            get
            {
                // The support check runs before the access is recorded, so an unsupported farm
                // throws without marking the group as touched.
                this.FarmConnection.RaiseExceptionIfMonitoringNotSupported();
                OnPropertyAccessed("Monitoring");
                return m_monitoring;
            }
        }

        /// <summary>
        /// The farm-wide reboot options
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.RebootOptions)]
        public virtual RebootOptions RebootOptions
        {
            get
            {
                OnPropertyAccessed("RebootOptions");
                return m_rebootOptions;
            }
        }

        /// <summary>
        /// The user's current administration privilege level in relation to this farm
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.Permissions)]
        public virtual PrivilegeType AdminPrivilege
        {
            get
            {
                OnPropertyAccessed("AdminPrivilege");
                return m_privilege;
            }
        }

        /// <summary>
        /// Obrotro Independent Management Architecture core-connection settings
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        /// <summary>
        /// The farm-wide settings (the Cps group).
        /// </summary>
        [PropertyGroup(GroupIds.Cps)]
        public virtual FarmSettings Cps
        {
            get
            {
                this.FarmConnection.ThrowIfNotCps();
                OnPropertyAccessed("Cps");
                return m_cps;
            }
        }

        [PropertyGroup(GroupIds.Hmr)]
        public virtual Hmr Hmr
        {
            get
            {
                // Hmr is only reachable on farms whose connection passes the Cps check. Css below
                // needs the Css check instead, matching IsSupported.
                this.FarmConnection.ThrowIfNotCps();
                OnPropertyAccessed("Hmr");
                return m_Hmr;
            }
        }

        /// <summary>
        /// Represents a DSS farm (XenApp)
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.Css)]
        public virtual CssFarm Css
        {
            get
            {
                this.FarmConnection.ThrowIfNotCss();
                OnPropertyAccessed("Css");
                return m_CssFarm;
            }
        }

        /// <summary>
        /// The permissions the user has in relation to this farm
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [PropertyGroup(GroupIds.Permissions)]
        public virtual ValueCollection<AdminTask> TaskPermissions
        {
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
            get
            {
                OnPropertyAccessed("TaskPermissions");
                return m_permissions;
            }
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Get a collection of all Sessions in the farm from the data collector
        /// </summary>
        /// <returns>
        /// A collection of sessions on all servers in the farm
        /// </returns>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        /// <remarks>
        /// <para>
        /// Session information is not collected from the servers directly, so it is unlikely
        /// that many of the Session properties will be populated (WindowsUserName will usually
        /// not be populated). If you require more up to date session information then you should
        /// call Session.Load on each Session individually.
        /// </para>
        /// <para>
        /// <b>WARNING</b>: The method Session.GetServerSessionCount may be a better choice for
        /// performance and(or) responsiveness reasons. e.g. if you simply need a count of sessions
        /// on a particular server. This is important as this method can be very slow to execute
        /// when you have a lot of sessions in your farm.
        /// </para>
        /// </remarks>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public virtual SessionCollection QuerySessions()
        {
            return Session.EnumFarmObjects(this.FarmConnection);
        }

        /// <summary>
        /// Takes a count of all Sessions in the farm from the data collector
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        public virtual int QuerySessionCount()
        {
            return (int)Session.GetServerSessionCount(this.FarmConnection, null, false);
        }

        /// <summary>
        /// Gets the typed keys of the servers in the farm from the data collector
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        [ComVisible(false)]
        public virtual TypedKeyCollection<Server> QueryIMServersTypedKeys()
        {
            TypedKeyCollection<Server> col = new TypedKeyCollection<Server>();
            using (InterfaceWrapper<ObrotroIMACOM.IIMAServer> iimaServer =
                this.FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAServer>())
            {
                // The server list comes back as an XML blob. Each Servers/Server node becomes one
                // key, in document order.
                byte[] blob = iimaServer.Interface.GetAllServers(59);
                List<XmlDataObj> servers = XmlDataObj.GetXmlNodesFromXml("Servers/Server", blob);

                string name;
                foreach (XmlDataObj server in servers)
                {
                    // The key holds whatever ServerName text is in the node. Entries are not
                    // de-duplicated.
                    name = server.GetStringProperty("ServerName");
                    col.Add(new TypedKey<Server>("Name", name));
                }
            }
            return col;
        }

        /// <summary>
        /// Gets the keys of the servers in the farm from the data collector
        /// (Returns the same values as used to retrieve each server
        /// individually using a ServerCollection)
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        public virtual StringCollection QueryIMServersKeys()
        {
            return TypedKeyCollection<Server>.NullableStringCollection(QueryIMServersTypedKeys());
        }

            #endregion

        #region Hidden methods

        /// <summary>
        /// Copies the values of this farm into a new farm.
        /// </summary>
        /// <returns>
        /// A new Farm with values identical to this Farm
        /// </returns>
        public virtual Farm Clone()
        {
            return (Farm)this.CloneObj();
        }

        /// <summary>
        /// Loads the current values for all properties of the object from the farm.
        /// This method is an alterative to the Load method provided by the KeyedObjects
        /// class. It is recommened that this method is used when programming in .NET
        /// as it is a more natural function for object oriented programming.
        /// </summary>
        [ComVisible(false)]
        public virtual void Load()
        {
            this.InternalLoad();
        }

        /// <summary>
        /// Loads the current values for all properties of the object from the farm.
        /// For COM compatibility an explicit load method must be called when programming
        /// with COM-based programming languages such as Visual Basic Classic.
        /// </summary>
        /// <param name="refresh">When set to true, fresh data will always be retrieved from the farm</param>
        public virtual void Load(bool refresh)
        {
            this.InternalLoad(refresh);
        }

        /// <summary>
        /// Loads the current values for all properties of the object from the farm
        /// for each of the supplied groups. For performance reasons it is
        /// recommended that Load() or Load(bool refresh) isUsed instead of this method.
        /// </summary>
        /// <param name="groupIds">The property groups to load</param>
        [ComVisible(false)]
        public virtual void LoadPropertyGroups(int groupIds)
        {
            this.InternalLoadPropertyGroups(groupIds);
        }

        /// <summary>
        /// Loads the current values for all properties of the object from the farm
        /// for each of the supplied groups. For performance reasons it is
        /// recommended that Load() or Load(bool refresh) is UsED instead of this method.
        /// </summary>
        /// <param name="groupIds">The property groups to load</param>
        /// <param name="refresh">When set to true, fresh data will always be retrieved from the farm</param>
        public virtual void LoadPropertyGroups(int groupIds, bool refresh)
        {
            this.InternalLoadPropertyGroups(groupIds, refresh);
        }

        /// <summary>
        /// Refreshes the values of all loaded property groups from the farm. This
        /// method does not affect the status of the unloaded property groups.
        /// </summary>
        public virtual void Refresh()
        {
            this.InternalRefresh();
        }

        /// <summary>
        /// Unloads all property groups and releases most of the memory used for storage
        /// </summary>
        public virtual void Unload()
        {
            this.InternalUnload();
        }

        #endregion

        #region Internal properties
        #endregion

        #region Internal methods

        /// <summary>
        /// Returns false if it is known that the property will not be supported
        /// </summary>
        /// <param name="prop">The property information</param>
        protected override bool IsSupported(PropertyInfo prop)
        {
            // FarmType is a flag set, so each product is tested with a mask. For example, a farm
            // flagged only Css keeps Css but loses Hmr and Monitoring. Monitoring additionally
            // needs the connection to report support when Cps is present.
            if ((this.FarmConnection.FarmType & ProductTypes.Css) != ProductTypes.Css &&
                prop.PropertyType == typeof(CssFarm))
            {
                return false;
            }

            if ((this.FarmConnection.FarmType & ProductTypes.Cps) != ProductTypes.Cps)
            {
                if (prop.PropertyType == typeof(Hmr))
                {
                    return false;
                }
                if (prop.PropertyType == typeof(FarmMonitoring))
                {
                    return false;
                }
            }
            else
            {
                // Only need to check for monitoring when CPS is actually enabled
                if (prop.PropertyType == typeof(FarmMonitoring))
                {
                    return this.FarmConnection.IsMonitoringSupported();
                }
            }

            return true;
        }


        #region Load properties

        /// <summary>
        /// Both root folder keys are stored before the group is marked loaded, so readers never see
        /// one key without the other.
        /// </summary>
        private void LoadRootFolders()
        {
            using (InterfaceWrapper<ObrotroIMACOM.IIMAFolder> iimaFolder =
                this.FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFolder>())
            {
                object appsFolderId = iimaFolder.Interface.GetApplicationRootFolderID();
                m_rootAppFolderKey = new TypedKey<AppFolder>(appsFolderId);

                object serversFolderId = iimaFolder.Interface.GetServerRootFolderID();
                m_rootServerFolderKey = new TypedKey<ServerFolder>(serversFolderId);

                OnGroupLoaded(GroupIds.RootFolders);
            }
        }

        private void LoadPermissions()
        {
            using (InterfaceWrapper<ObrotroIMACOM.IIMAAdmin> iimaAdmin =
                this.FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAAdmin>())
            {
                int[] results;
                // Asks for admin data kind 1. Its XML must contain an AdminInfo node.
                byte[] blob = CallGetAdminData(iimaAdmin.Interface, 1, out results);
                List<XmlDataObj> adminInfo = XmlDataObj.GetXmlNodesFromXml("AdminInfo", blob);

                // Relies on at least one AdminInfo node. An empty result throws from the list
                // indexer before any field changes.
                m_privilege = (PrivilegeType)adminInfo[0].GetIntProperty("UserType");

                // Custom privilege reads the explicit task list from the server. ViewOnly and Full
                // are derived locally by filtering the known task catalogue on its categories.
                switch (m_privilege)
                {
                    case PrivilegeType.Custom:
                    {
                        List<String> permissions = adminInfo[0].GetChildNodes("TaskPermissions/TaskPermission");
                        m_permissions = new ValueCollection<AdminTask>();
                        foreach (string permission in permissions)
                        {
                            // Each TaskPermission node's text must parse as an Int32. Non-numeric
                            // text throws FormatException, and the group is then not marked
                            // loaded.
                            m_permissions.Add(ImaUtil.ConvertToAdminTask(Convert.ToInt32(permission)));
                        }
                        break;
                    }
                    case PrivilegeType.ViewOnly:
                    {
                        m_permissions = XmlDataObj.GetPermissions(
                            new AdminTaskFilter(delegate(StringCollection cats) { return cats.Contains("ViewOnly"); }));
                        break;
                    }
                    case PrivilegeType.Full:
                        m_permissions = XmlDataObj.GetPermissions(
                            new AdminTaskFilter(delegate(StringCollection cats) { return true; }));
                        break;
                }

                // Sealed so callers of TaskPermissions cannot alter the list the farm reported.
                m_permissions.SetReadOnly(true);

                OnGroupLoaded(GroupIds.Permissions);
            }
        }

        /// <summary>
        /// kindOfData is sent as a single byte, so only values 0–255 survive the cast. Servers that
        /// reject the one-byte buffer with NotImplementedException are asked again with a null
        /// buffer. Any other failure propagates unchanged.
        /// </summary>
        internal static byte[] CallGetAdminData(ObrotroIMACOM.IIMAAdmin admin, int kindOfData, out int[] results)
        {
            try
            {
                byte[] input = new byte[] { (byte)kindOfData };
                return admin.GetAdminData(input, out results);
            }
            catch (ConnectionException e)
            {
                // If the call fails with a NotImplementedException,
                // retry it with a null input buffer.
                if (e.InnerException is NotImplementedException)
                    return admin.GetAdminData((byte[])null, out results);
                // A bare throw keeps the original stack trace of the ConnectionException.
                throw;
            }
        }

        /// <summary>
        /// An InvalidCastException inside the ConnectionException means this connection does not
        /// offer IIMAFarm2. In that case the options fall back to RebootOptions(false) and the
        /// group still counts as loaded. Other connection errors propagate.
        /// </summary>
        private void LoadRebootOptions()
        {
            // Starts as null so the later null test can tell "interface not offered" apart from a
            // wrapper that was obtained.
            InterfaceWrapper<ObrotroIMACOM.IIMAFarm2> iimaFarm2 = null;
            try
            {
                iimaFarm2 = this.FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFarm2>();
            }
            catch (ConnectionException e)
            {
                // Targeted to earlier than XenApp 5.0
                if (!(e.InnerException is InvalidCastException))
                    throw;
            }

            if (iimaFarm2 == null)
            {
                m_rebootOptions = new RebootOptions(false);
            }
            else
            {
                int scheduleState;
                uint scheduleReference;
                uint failedRetryInterval;
                int startTimesLeft;
                string startTime;
                uint userAccessSecondsLeft;

                try
                {
                    iimaFarm2.Interface.GetGlobalRebootScheduleDetails(out scheduleState, out scheduleReference,
                        out failedRetryInterval, out startTimesLeft, out startTime, out userAccessSecondsLeft);
                }
                finally
                {
                    // Released in finally so the COM interface is freed even when the call throws.
                    // The out values were already copied, so the conversion below does not need
                    // the wrapper.
                    iimaFarm2.Dispose();
                }

                // This replaces the RebootOptions instance. A reference a caller took before the
                // load keeps the old values, unlike Monitoring, which is updated in place.
                m_rebootOptions = RebootOptions.FromComFarmRebootOptions(scheduleState, scheduleReference,
                    failedRetryInterval, startTimesLeft, startTime, userAccessSecondsLeft);
            }

            OnGroupLoaded(GroupIds.RebootOptions);
        }

        /// <summary>
        /// Gathers everything from three monitoring interfaces before touching m_monitoring. A bad
        /// response therefore leaves the previous monitoring values intact.
        /// </summary>
        private void LoadMonitoring()
        {
            this.FarmConnection.RaiseExceptionIfMonitoringNotSupported();

            // UInt64.MaxValue acts as a "no answer" marker. For the ref arguments it also catches
            // a call that leaves the value untouched.
            ulong rootMonitoringProfileFolderUid = UInt64.MaxValue;
            ulong farmProfileUid = UInt64.MaxValue;
            ulong factoryProfileUid = UInt64.MaxValue;
            ulong primaryFmsServerUid = UInt64.MaxValue;
            ulong backupFmsServerUid = UInt64.MaxValue;
            string[] smsGatewayNames;

            // IMetaframePresentationServer2
            using (InterfaceWrapper<SMACOMPIA.IMPSalInterop> iimcPSAdmin = this.FarmConnection.RmConnection.GetInterface<SMACOMPIA.IMPSalInterop>())
            {
                iimcPSAdmin.Interface.GetRootFolder(out rootMonitoringProfileFolderUid);
                iimcPSAdmin.Interface.GetDefaultServerProfile(ref farmProfileUid);
                iimcPSAdmin.Interface.GetObrotroServerProfile(ref factoryProfileUid);
            }

            // IMonitorSubsystemSAL7
            using (InterfaceWrapper<RMCOMPIA.IMonitorSubsystemSAL7Interop> iimcMonitorSubsystemSAL7 
                = this.FarmConnection.RmConnection.GetInterface<RMCOMPIA.IMonitorSubsystemSAL7Interop>())
            {
                iimcMonitorSubsystemSAL7.Interface.EnumerateFMSServers(out primaryFmsServerUid, out backupFmsServerUid);
            }

            // IAlertsHandlerSAL2
            using (InterfaceWrapper<RMCOMPIA.IAlertsHandlerSAL2Interop> iimcAlertsHandler 
                = this.FarmConnection.RmConnection.GetInterface<RMCOMPIA.IAlertsHandlerSAL2Interop>())
            {
                iimcAlertsHandler.Interface.EnumSMSGateways(out smsGatewayNames);
            }

            // Any identifier still equal to the marker is treated as a malformed server reply
            // rather than stored as a key.
            if (rootMonitoringProfileFolderUid == UInt64.MaxValue
                || farmProfileUid == UInt64.MaxValue || factoryProfileUid == UInt64.MaxValue
                || primaryFmsServerUid == UInt64.MaxValue || backupFmsServerUid == UInt64.MaxValue)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            m_monitoring.ServerDefaultMonitoringProfileTypedKey = new TypedKey<MonitoringProfile>("Uid", farmProfileUid);
            m_monitoring.FactoryDefaultMonitoringProfileTypedKey = new TypedKey<MonitoringProfile>("Uid", factoryProfileUid);
            m_monitoring.RootMonitoringProfileFolderTypedKey = new TypedKey<MonitoringProfileFolder>("Uid", rootMonitoringProfileFolderUid);

            // A uid of 0 becomes a null key rather than a key for a server with uid 0. The same
            // rule applies to the backup server below.
            if (primaryFmsServerUid == 0)
            {
                m_monitoring.PrimaryFmsServerTypedKey = null;
            }
            else
            {
                m_monitoring.PrimaryFmsServerTypedKey = new TypedKey<Server>("Uid", primaryFmsServerUid);
            }

            if (backupFmsServerUid == 0)
            {
                m_monitoring.BackupFmsServerTypedKey = null;
            }
            else
            {
                m_monitoring.BackupFmsServerTypedKey = new TypedKey<Server>("Uid", backupFmsServerUid);
            }

            // Copies into the SDK's StringCollection so the public property does not expose the
            // interop array.
            StringCollection smsGatewayNamesCol = new StringCollection();
            foreach (string gateway in smsGatewayNames)
            {
                smsGatewayNamesCol.Add(gateway);
            }
            m_monitoring.SmsGatewayNames = smsGatewayNamesCol;

            OnGroupLoaded(GroupIds.Monitoring);
        }

        /// <summary>
        /// Only Monitoring depends on the connection. Every other group id, including unknown ones,
        /// counts as available.
        /// </summary>
        private static bool IsGroupAvailable(
            FarmConnection farmConnection,
            int groupId)
        {
            if (groupId == GroupIds.Monitoring && !farmConnection.IsMonitoringSupported())
                return false;

            return true;
        }

        internal override void LoadGroup(
            int groupId,
            List<ServerErrorTracker> errors)
        {
            // An unavailable group is marked loaded without recording an error, so later accesses
            // do not keep retrying it. This path returns before base.LoadGroup runs.
            if (!IsGroupAvailable(this.FarmConnection, groupId))
            {
                // No error here, the group will just not be available on this
                // version of the affected product.
                OnGroupLoaded(groupId);
                return;
            }

            // Group ids without a case here, such as Inherent, load nothing locally and go
            // straight to the base class.
            switch (groupId)
            {
                case GroupIds.Css:
                    CssFarm.LoadFarmData(this);
                    break;

                case GroupIds.Permissions:
                    LoadPermissions();
                    break;

                case GroupIds.RootFolders:
                    LoadRootFolders();
                    break;

                case GroupIds.Monitoring:
                    LoadMonitoring();
                    break;

                case GroupIds.RebootOptions:
                    LoadRebootOptions();
                    break;

                case GroupIds.Hmr:
                    Hmr.LoadFarmData(this);
                    break;

                case GroupIds.Cps:
                    FarmSettings.LoadFarmData(this);
                    break;
            }
            
            base.LoadGroup(groupId, errors);
        }

        internal void InitGroup(int groupId)
        {
            OnGroupLoaded(groupId);
        }

        internal void InitSettingsGroup(XmlDataObj obj)
        {
            m_cps.InitPropertyGroup(obj);
            OnGroupLoaded(GroupIds.Cps);
        }

        /// <summary>
        /// The data object always goes to the Hmr part, whatever groupId is passed.
        /// </summary>
        private void InitGroup(int groupId, XmlDataObj obj)
        {            
            m_Hmr.InitPropertyGroup(groupId, obj);
            OnGroupLoaded(groupId);
        }

        internal static void InitGroups(
            XmlDataObj obj,
            Farm farm,
            int groupId,
            int[] results)
        {
            // Initialises only when the first result code is 0. Otherwise the group stays unloaded
            // and is fetched again on demand. results must hold at least one element.
            if (results[0] == 0)
            {
                farm.InitGroup(groupId, obj);
            }
        }

        #endregion

        #region Save properties

        /// <summary>
        /// Accepts either a farm key or a Farm. A key on a property other than Name, or any other
        /// object, writes no element.
        /// </summary>
        internal static void WriteXmlKey(object obj, XmlWriter writer)
        {
            string key = null;

            TypedKey<Farm> typedKey = obj as TypedKey<Farm>;
            if (typedKey != null)
            {
                if (typedKey.PropertyName == "Name")
                {
                    key = Convert.ToString(typedKey.Value);
                }
            }
            else
            {
                Farm farm = obj as Farm;
                if (farm != null)
                {
                    key = farm.Name;
                }
            }

            if (key != null)
                writer.WriteElementString("Name", key);
        }

        /// <summary>
        /// Saves the values in the object that have been changed since the last save occured
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException">If a server error occurs</exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ConnectionException">If a connectivity error occurs</exception>
        /// <remarks>
        /// <para>The Save(bool force) overload of this method allows you to indicate whether
        /// to update all property groups regardless of whether they have been modified,
        /// or to only update modified property groups.  This allows you to minimize network
        /// traffic as well as exceptions resulting from attempts to modify other users'
        /// settings.  Also, since there is a risk that user may save changes to groups
        /// for which she doesn't have permission, if you have depended on all information
        /// being retrieved, by either calling Load or checking to see whether the AdminPrivilege
        /// is sufficient to call Save, and if you want to call Save with force=true, you should
        /// call the Load overload with a groupIds parameter that retrieves all property groups.
        /// </para>
        /// <para>This method is not available to COM clients.  Use Save(bool force) or
        /// SaveAll() for COM functionality.
        /// </para>
        /// </remarks>
        public virtual void Save()
        {
            this.InternalSave();
        }

        internal override void SaveGroup(
            int groupId,
            List<ServerErrorTracker> errors)
        {
            // SaveObjects marks the group saved itself, before the base class handles the group.
            SaveObjects(this, groupId);
            base.SaveGroup(groupId, errors);
        }

        internal static void SaveObjects(
            Farm farm,
            int groupId
            )
        {
            // Only Hmr and RebootOptions write anything to the server. Every other group is marked
            // saved without a server call.
            switch (groupId)
            {
                case GroupIds.Hmr:
                    Hmr.SaveFarmData(farm);
                    break;
                case GroupIds.RebootOptions:
                    farm.SaveRebootOptions();
                    break;
                case GroupIds.Cps:
                    FarmSettings.SaveFarmData(farm);
                    break;
            }
            farm.OnGroupSaved(groupId);
        }

        /// <summary>
        /// Mirrors LoadRebootOptions. When IIMAFarm2 is not offered, nothing is written, but the
        /// group is still marked saved.
        /// </summary>
        private void SaveRebootOptions()
        {
            InterfaceWrapper<ObrotroIMACOM.IIMAFarm2> ima2 = null;
            try
            {
                ima2 = this.FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFarm2>();
            }
            catch (ConnectionException e)
            {
                // Targeted to earlier than XenApp 5.0
                if (!(e.InnerException is InvalidCastException))
                    throw;
            }

            if (ima2 != null)
            {
                int scheduleState;
                uint scheduleReference;
                uint failedRetryInterval;
                int startTimesLeft;
                string startTime;
                uint userAccessSecondsLeft;

                // Converts before the call so a conversion error cannot leave the wrapper open
                // without the finally below.
                RebootOptions.ToComFarmRebootOptions(out scheduleState, out scheduleReference,
                    out failedRetryInterval, out startTimesLeft, out startTime, out userAccessSecondsLeft,
                    m_rebootOptions);
                try
                {
                    ima2.Interface.SetGlobalRebootScheduleDetails(scheduleState, scheduleReference,
                        failedRetryInterval, startTimesLeft, startTime, userAccessSecondsLeft);
                }
                finally
                {
                    ima2.Dispose();
                }
            }
            OnGroupSaved(GroupIds.RebootOptions);
        }

        #endregion

        #endregion

        #region Serialization

        /// <summary>
        /// Needed for the serialization interface. Do not use.
        /// </summary>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion

        #region Public enums

        /// <summary>
        /// Apart from Inherent, each id is a distinct power of two, so ids can be ORed into a mask
        /// without clashing. For example, Permissions | RootFolders = 4 | 8 = 12. Inherent is 0 and
        /// adds nothing to a mask.
        /// </summary>
        [ComVisible(false)]
        public static class GroupIds
        {
            /// <summary>
            /// Group ID to be supplied to Load or Save for properties that are inherent to the Farm object
            /// i.e. those that can't be changed and are set when the object is created:
            /// FarmName, FarmType
            /// </summary>
            public const int Inherent = 0;

            /// <summary>
            /// Group ID to be supplied to Load or Save for the Monitoring property
            /// </summary>
            public const int Monitoring = 1;

            /// <summary>
            /// Group ID to be supplied to Load or Save for the Cps property
            /// </summary>
            public const int Cps = 2;

            /// <summary>
            /// Group ID to be supplied to Load or Save for the Permissions property
            /// </summary>
            public const int Permissions = 4;

            /// <summary>
            /// Group ID internally used to load server and app folders
            /// </summary>
            public const int RootFolders = 8;

            /// <summary>
            /// Group ID to be supplied to Load or Save for the Css property
            /// </summary>
            public const int Css = 16;

            /// <summary>
            /// Group ID to be supplied to Load or Save for the Hmr property
            /// </summary>
            public const int Hmr = 256;

            /// <summary>
            /// Group ID to be supplied to Load or Save for the RebootOptions property
            /// </summary>
            public const int RebootOptions = 512;
        }

        #endregion

    }
}
