using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Reflection;
using System.Security.Permissions;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk.Reboot;
using Obrotro.CpsSdk.Servers;
using Obrotro.CpsSdk.Framework;
using System.Runtime.InteropServices;
using System.Xml;
using ObrotroIMACOM;
using ObrotroCPSCOM;
using SMACOMPIA;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Sessions;

namespace Obrotro.CpsSdk
{

    /// <summary>
    /// This class provides server specific information and methods.
    /// It allows the user to query, load data properties and save the data properties back to the server..
    /// The server data properties inherits from <see cref="KeyedObject"/> object.Specifically this class provides
    /// information associated with the ... servers in farm.
    /// </summary>
    /// <remarks>The UID property defined in the inherent, basic and Cps-specific property
    /// groups <see cref="PropertyGroupIds.Inherent"/>, <see cref="PropertyGroupIds.Basic"/>, and
    /// <see cref="PropertyGroupIds.CpsExp"/>, is always set to -1 for all XPe servers.</remarks>
    [Serializable]
    public class Server : KeyedObject, ILoadable, ISaveable, IMoveable, IQuerySessions, ISerializable
    {
        #region property groups

        /// <summary>
        /// This class maintains group ids that identify individual property groups.
        /// </summary>
        [ComVisible(false)]
        public static class GroupIds
        {
            /// <summary>
            /// The group of properties that are always loaded.
            /// Properties belonging to this group cannot be loaded independently.
            /// </summary>
            public const int Inherent = 0;

            /// <summary>
            /// The group which defines basic server attributes. For Presentation Servers, the
            /// Properties belonging to this group of properties include <see cref="Server.Zone"/>,
            /// <see cref="Server.IPAddresses"/>, <see cref="Server.OperatingSystem"/>,
            /// <see cref="Server.UseFarmSettings"/>.For Hosted Shared desktop servers,
            /// this group also includes an additional property <see cref="Server.LicenseServer"/>
            /// </summary>
            public const int Basic = 1;

            /// <summary>
            /// The group which defines Cps specific attributes.
            /// Properties belonging to this group include <see cref="Server.XmlService"/>
            /// </summary>
            public const int CpsExp = 2;

            ///<summary>
            /// The group which defines browser properties.
            /// Properties belonging to this group of properties include <see cref="Server.Cps"/>.
            /// Effective only on Cps based farms.
            ///</summary>
            public const int Browser = 4;

            /// <summary>
            /// The group of properties provide information on how the server worker acts as a Printer Service for a XenApp Plugin.
            /// Properties belonging to this group include <see cref="Server.Cps"/>.
            /// Effective only on Cps based farms.
            /// </summary>
            public const int Printer = 8;

            /// <summary>
            /// The group which defines AppConnect AIE properties.
            /// Properties belonging to this group include <see cref="Server.Cps"/>.
            /// Effective only on Cps based farms.
            /// </summary>
            public const int Aie = 16;

            /// <summary>
            /// The group of properties which provide Monitoring profiles.
            /// Properties belonging to this group of properties include <see cref="Server.Monitoring"/> object.
            /// Effective on Cps based farms when monitoring is supported.
            /// </summary>
            public const int Profile = 32;

            /// <summary>
            /// The group which defines server status.
            /// Properties belonging to this group include <see cref="ServerMonitoring.IsRmServer"/>
            /// Effective on Cps based farms when monitoring is supported.
            /// </summary>
            public const int RmServer = 64;

            /// <summary>
            /// The group which defines properties associated with alerts generated.
            /// Properties belonging to this group include <see cref="ServerMonitoring.AlertsState"/>,
            /// <see cref="ServerMonitoring.SnoozedAlertsWakeUpTime"/>
            /// Effective on Cps based farms when monitoring is supported.
            /// </summary>
            public const int RmAlerts = 128;

            /// <summary>
            /// The group containing hosted resource settings for a <see cref="IImaAie"/>.
            /// Properties belonging to this group of properties include <see cref="Server.Hmr"/> object.
            /// Effective only on Cps based farms.
            /// </summary>
            public const int Hmr = 256;

            /// <summary>
            /// The group which defines license state properties.
            /// Properties belonging to this group include <see cref="ServerMonitoring.IsLicensed"/>.
            /// Effective on Cps based farms when monitoring is supported.
            /// </summary>
            public const int LicenceState = 512;

            /// <summary>
            /// The group which defines Parent folder
            /// Properties belonging to this group include <see cref="Server.ParentFolderKey"/>.
            /// </summary>
            public const int Parent = 1024;

            /// <summary>
            /// The group containing settings for monitoring servers for required reboots.
            /// Properties belonging to this group include <see cref="Server.Reboot"/> object.
            /// Effective only on Cps based farms.
            /// </summary>
            public const int RebootSettings = 2048;
        }

        /// <summary>
        /// The changes that a farm event reports for a server, as the property groups they touch.
        /// </summary>
        public enum Change
        {
            MonitoringProfile = GroupIds.Profile,
            UpdateAlerts = GroupIds.RmAlerts
        }

        #endregion

        // object keys
        private long m_uid;
        private string m_name;

        // basic properties
        private TypedKey<ServerFolder> m_parentFolderKey;
        /// <summary>
        /// This holds the folder as last loaded or moved. When it differs from m_parentFolderKey, a
        /// move is pending and the Parent save sends it.
        /// </summary>
        private TypedKey<ServerFolder> m_origParentKey;

        // dataobj, one for each group id
        private XmlDataObj m_obj;
        /// <summary>
        /// This holds one data object for each group that has been loaded. A group with no entry
        /// here has no data context.
        /// </summary>
        private Dictionary<int, XmlDataObj> m_dataObjs = new Dictionary<int, XmlDataObj>();

        // members functions exposed to user
        private ServerMonitoring m_monitoring = new ServerMonitoring();
        private ServerReboot m_reboot = new ServerReboot();
        private CpsServer m_cpsServer = new CpsServer();
        private ServerInfo m_psInfo = new ServerInfo();
        private XmlService m_xmlService = new XmlService();
        private LicenseServer m_licenseServer = new LicenseServer();
        private OSInfo m_osInfo = new OSInfo();
        private Hmr m_Hmr = new Hmr();
        private StringCollection m_ipAddresses = new StringCollection();
        private ServerZone m_zone = new ServerZone();
        private UseCommonFarmSettings m_useFarmSettings = new UseCommonFarmSettings();

        #region contructors
        private Server(FarmConnection farmConnection, TypedKey<Server> key) : base(farmConnection, key)
        {
        }

        ///<summary>
        /// Infrastructure. Not intended for direct use
        ///</summary>
        ///<param name="info">Infrastructure. Not intended for direct use.</param>
        ///<param name="context">Infrastructure. Not intended for direct use.</param>
        protected Server(SerializationInfo info, StreamingContext context) : base (info, context){}

        ///<summary>
        /// Infrastructure. Not intended for direct use.
        ///</summary>
        protected Server() : base()
        {

        }

        internal static Server Create(long uid, string name, FarmConnection farmConnection)
        {
            Server server = new Server(farmConnection, new TypedKey<Server>(uid));
            server.m_uid = uid;
            server.m_name = name;
            server.Initialise();
            return server;
        }

        internal static Server Create(TypedKey<Server> key, FarmConnection farmConnection)
        {
            Server server = new Server(farmConnection, key);
            // A key holds either a uid or a name. The missing one is set to -1 or null, and
            // UpdateServerKeys fills it in when Basic data arrives. A key with any other property
            // name leaves both unset.
            server.m_uid = key.PropertyName == "Uid" ? Convert.ToInt64(key.Value) : -1;
            server.m_name = key.PropertyName == "Name" ? Convert.ToString(key.Value) : null;
            server.Initialise();
            return server;
        }
        #endregion

        #region  public override properties

        /// <summary>
        /// Gets the typedKeyobject
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Inherent)]
        [ComVisible(false)]
        public new virtual TypedKey<Server> TypedKey
        {
            get
            {
                return (TypedKey<Server>)base.TypedKey;
            }
        }


        #endregion

        #region inherent properties

        /// <summary>
        /// Retrieves the Uid property from a <see cref="Server"/>. Intended for internal use
        /// <remarks>This property is always set to -1 for Hosted Shared Desktops Servers. Property non-changeable.</remarks>
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Inherent)]
        [Key(Primary = true)]
        public virtual long Uid
        {
            get { OnPropertyAccessed(); return m_uid; }
        }

        /// <summary>
        /// Gets the string representation of the Uid property of the server.
        /// Intended for internal use
        /// <see cref="Server.Uid"/>
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Inherent)]
        public virtual string UidString
        {
          get { OnPropertyAccessed(); return m_uid.ToString(); }
        }

        /// <summary>
        /// Retrieves the Name property from a <see cref="Server"/>.
        /// <remarks>Property non-changeable.</remarks>
        /// </summary>
        /// <example>
        /// <code>
        /// Farm farm = GetFarm();
        /// Servers servers = farm.QueryServers();
        /// foreach(Server server in servers)
        /// {
        ///    Console.WriteLine("-----------------------");
        ///    Console.WriteLine("Server Name: "+ server.Name);
        /// }
        /// </code>
        /// </example>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Inherent)]
        [Key]    //non volatile key can be used for lookup
        public virtual string Name
        {
            get {OnPropertyAccessed(); return m_name;}
        }

        
        /// <summary>
        /// Gets the name of the object, which is the name of the server.
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Inherent)]
        public override string ObjectName
        {
            get { return Name; }
        }

        #endregion

        #region properties of ServerBasic

        #region ParentFolder

        /// <summary>
        /// Retrieves (or Sets) the Parent folder key property of the server
        /// This method is not compliant with RAD guidelines. Compliant way to retrieve parent key
        /// using <see cref="Server.ParentFolderTypedKey"/>.
        /// <remarks>Property <b>Changeable</b>. This property also depends on the <see cref="UseFarmSettings"/> property,
        /// i.e if the server is set to use farm default settings, then the value of this property is determined by the value of the
        /// <see cref="CommonFarmSettings.ParentFolderTypedKey"/> property. If the value in this property differs from the value in
        /// the <see cref="CommonFarmSettings.ParentFolderTypedKey"/> property, then save the property to move the server to this folder.
        /// </remarks>
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Parent | GroupIds.Basic)]
        [Obrotro.CpsSdk.Framework.NoCopy]
        public virtual string ParentFolderKey
        {
            get
            {
                OnPropertyAccessed();
                return TypedKeyBase.NullableToString(ParentFolderTypedKey);
            }
            set
            {
                OnPropertyAccessed();
                // The string is wrapped in a TypedKey and passed through ParentFolderTypedKey, so
                // both setters share one field and one change notification.
                ParentFolderTypedKey = new TypedKey<ServerFolder>(value);
                OnPropertyModified();
            }
        }

        /// <summary>
        /// Retrieves (or Sets) the Parent folder key property of the server.
        /// <remarks>Property <b>Changeable</b>. This property also depends on the <see cref="UseFarmSettings"/> property,
        /// i.e if the server is set to use farm default settings, then the value of this property is determined by the value of the
        /// <see cref="CommonFarmSettings.ParentFolderTypedKey"/> property. If the value in this property differs from the value in
        /// the <see cref="CommonFarmSettings.ParentFolderTypedKey"/> property, then save the property to move the server to this folder.
        /// </remarks>
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Parent | GroupIds.Basic)]
        [ComVisible(false)]
        public virtual TypedKey<ServerFolder> ParentFolderTypedKey
        {
            get { OnPropertyAccessed(); return m_parentFolderKey; }
            set { OnPropertyAccessed(); m_parentFolderKey = value; OnPropertyModified(); }
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="ServerZone"/> object.
        /// </summary>
        /// <example>
        /// <code>
        /// static void updateZoneData(Server srv)
        /// {
        ///     // obtain some dummy ipaddress. I'll use same as one used in other aspects of this sample.
        ///     IPAddress addr = IPAddress.Parse("172.16.67.132");
        ///     //obtain zone
        ///     Console.WriteLine("Setting Zone ");
        ///     ServerZone zone = srv.Zone;
        ///     zone.IPAddress = addr;
        ///     zone.SubnetMask = System.Convert.ToSByte(24);
        ///     // save zone
        ///     srv.Save();
        /// }
        /// </code>
        /// </example>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic)]
        public virtual ServerZone Zone
        {
            get { OnPropertyAccessed();  return m_zone; }
        }

        /// <summary>
        /// Gets the string collection of IP Addresses associated with the server.
        /// <remarks>Currently, this property is read-only and cannot be modified.</remarks>
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic)]
        public virtual StringCollection IPAddresses
        {
            get { OnPropertyAccessed(); return m_ipAddresses; }
        }

        /// <summary>
        /// Retrieves the <see cref="OSInfo"/> object.
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic)]
        public virtual OSInfo OperatingSystem
        {
            get { OnPropertyAccessed(); return m_osInfo; }
        }

        /// <summary>
        /// Retrieves a <see cref="UseCommonFarmSettings"/> object that indicates which server configuration items are set to use the
        /// values for the corresponding server configuration items set for the farm.
        /// </summary>
        /// <example>
        /// <code>
        /// static void UpdateFarmSettings(Server server)
        /// {
        ///         Console.WriteLine("Setting Use Farm Settings");
        ///         UseCommonFarmSettings farmSettings = server.UseFarmSettings;
        ///         farmSettings.IsTelnetSecured = true;
        ///         farmSettings.IsLicenseServerUsingCpsFarmDefault = false;
        ///         server.Save();
        /// }
        ///</code>
        ///</example>
        ///<remarks>To override the farm default, to specific server settings, this property needs to be set to false, overriding
        /// the farm default behaviour.</remarks>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic | GroupIds.Hmr)]
        public virtual UseCommonFarmSettings UseFarmSettings
        {
            get { OnPropertyAccessed(); return m_useFarmSettings; }
        }

        /// <summary>
        /// Retrieves the <see cref="LicenseServer"/> object.
        /// </summary>
        /// <example>
        /// <code>
        ///protected static void UpdateWithValidLicenseServer(Server srv)
        /// {
        ///       Console.WriteLine("LicenseServer on Server :"+ srv.Name);
        ///       if (!srv.UseFarmSettings.IsLicenseServerUsingFarmDefault)
        ///       {
        ///              Console.WriteLine("LicenseServer as :" + "(Port, Name, Edition, Model) = (" + srv.LicenseServer.Port + "," + srv.LicenseServer.Name + "," + srv.Cps.Edition);
        ///              LicenseServer srvlic = srv.LicenseServer;
        ///              srvlic.Port = licport;
        ///              srvlic.Name = licname;
        ///              //Cps edition is a Server Exp specific property. see : Cps edition sample
        ///              srv.Cps.Edition = ProductEdition.AirImpactEdition;
        ///              srv.Save();
        ///              Console.WriteLine("");
        ///     }
        ///}
        ///</code>
        /// </example>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic)]
        public virtual LicenseServer LicenseServer
        {
            get { OnPropertyAccessed(); return m_licenseServer; }
        }

        #endregion

        #region properties of ServerExp
        /// <summary>
        /// Gets the Xml service object.
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic | GroupIds.CpsExp)]
        public virtual XmlService XmlService
        {
            get { OnPropertyAccessed(); return m_xmlService; }
        }


        /// <summary>
        /// Gets the <see cref="Servers.Hmr"/> object, which provides access to the Hosted resource settings properties.
        /// </summary>
        /// <example>
        /// <code>
        /// static void UpdateHostedResource(Server srv, ulong msrvport, string idleUserContactInfo, bool isTransparentSession)
        ///  {
        ///         Console.WriteLine("Server:" + srv.Name);
        ///         Hmr hrd = srv.Hmr;
        ///         Console.WriteLine("\t Current Multistream Server Port:" + hrd.MultiStreamServerPort);
        ///         Console.WriteLine("\t Current AIE type" + hrd.AieType);
        ///         Console.WriteLine("\t Current Persistence State:" + hrd.PersistenceState);
        ///         Console.WriteLine("\t Current Fdeny state" + hrd.DenyTokenValueFileSystemDenyState);
        ///         Console.WriteLine("\t Current Idleuser Contact info" + hrd.IdleUserContactInformation);
        ///         Console.WriteLine("\t Current TransparentMode:" + hrd.IsTransparentSession);
        ///
        ///         hrd.MultiStreamServerPort = msrvport;
        ///         hrd.IdleUserContactInformation = idleUserContactInfo;
        ///         hrd.IsTransparentSession = isTransparentSession;
        ///         hrd.PersistenceState = (ProductPersistenceState)msrvport;
        ///         hrd.AieType = ApplicationInterceptionAieType.GeneralApplicationsType;
        ///         hrd.DenyTokenValueFileSystemDenyState = true;
        ///         srv.Save();
        ///}
        /// </code>
        ///</example>
        ///<remarks>This property is valid only for Presentation Servers running the XenApp.</remarks>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Hmr)]
        public virtual Hmr Hmr
        {
            get
            {
                // This throws before the access is recorded if the farm is not Cps based.
                this.FarmConnection.ThrowIfNotCps();
                OnPropertyAccessed(); return m_Hmr;
            }
        }

        /// <summary>
        /// Gets the <see cref="ServerInfo"/> object.
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic)]
        public virtual ServerInfo ServerInfo
        {
            get {OnPropertyAccessed(); return m_psInfo;}
        }

        /// <summary>
        /// Gets the <see cref="CpsServer"/> object.
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Basic | GroupIds.Browser | GroupIds.Printer | GroupIds.Aie | GroupIds.CpsExp)]
        public virtual CpsServer Cps
        {
            get
            {
                this.FarmConnection.ThrowIfNotCps();
                OnPropertyAccessed(); return m_cpsServer;
            }
        }

        #endregion

        #region properties of ServerMonitoring

        /// <summary>
        ///  Gets the <see cref="ServerMonitoring"/> object.
        /// <remarks>This property is valid only for Presentation Servers running the XenApp.</remarks>
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.Profile | GroupIds.RmAlerts | GroupIds.RmServer | GroupIds.LicenceState)]
        public virtual ServerMonitoring Monitoring
        {
            get
            {
                // This throws before the access is recorded if the farm does not support
                // monitoring.
                this.FarmConnection.RaiseExceptionIfMonitoringNotSupported();
                OnPropertyAccessed();
                return m_monitoring;
            }
        }

        #endregion
        
        /// <summary>
        /// Gets the <see cref="ServerReboot"/> object.
        /// </summary>
        [Obrotro.CpsSdk.Base.PropertyGroup(GroupIds.RebootSettings)]
        public virtual ServerReboot Reboot
        {
            get { OnPropertyAccessed(); return m_reboot; }
        }

        #region public methods

        /// <summary>
        /// Load all basic, Exp-specific and default Cps properties.
        /// If the object is already Loaded, this API nops.
        /// </summary>
        /// <example>
        /// <code>
        /// Farm farm = GetFarm();
        /// ServerCollection servers = farm.QueryServers();
        /// Server server = servers[0];
        /// server.Load();
        ///</code>
        /// </example>
        [ComVisible(false)]
        public virtual void Load()
        {
            InternalLoad();
        }
        /// <summary>
        /// Loads all basic, Exp-specific and  default Cps properties.
        /// </summary>
        /// <param name="refresh">If True, this API refreshes all the required properties. If False,
        /// nops if the object is already loaded.</param>
        /// <example>
        /// <code>
        /// Farm farm = GetFarm();
        /// ServerCollection servers = farm.QueryServers();
        /// Server server = servers[0];
        /// server.Load(true);
        ///</code>
        /// </example>
        public virtual void Load(bool refresh)
        {
            InternalLoad(refresh);
        }

        /// <summary>
        /// Loads the specified properties.
        /// </summary>
        /// <remarks>This API cannot be used as a mechanism to refresh the already loaded properties.
        /// If you wish to refresh the properties, please use the .Refresh() API.
        /// </remarks>
        /// <param name="groupIds">
        /// A bit mask that specifies the properties to load.
        /// This is a combination of one or more of the following predefined class members:
        /// <para><see cref="PropertyGroupIds.Inherent"/></para>
        /// <para><see cref="PropertyGroupIds.Basic"/></para>
        /// <para><see cref="PropertyGroupIds.CpsExp"/></para>
        /// <para><see cref="PropertyGroupIds.Browser"/></para>
        /// <para><see cref="PropertyGroupIds.Printer"/></para>
        /// <para><see cref="PropertyGroupIds.Aie"/></para>
        /// <para><see cref="PropertyGroupIds.Profile"/></para>
        /// <para><see cref="PropertyGroupIds.RmServer"/></para>
        /// <para><see cref="PropertyGroupIds.RmAlerts"/></para>
        /// <para><see cref="PropertyGroupIds.Hmr"/></para>
        /// <para><see cref="PropertyGroupIds.LicenceState"/></para>
        /// <para><see cref="PropertyGroupIds.Parent"/></para>
        /// <para><see cref="PropertyGroupIds.RebootSettings"/></para>
        /// To retrieve a bit mask that represents all the property groups use <see cref="PropertyGroupIds.AllProperties"/> class member
        /// </param>
        [ComVisible(false)]
        public virtual void LoadPropertyGroups(int groupIds) { InternalLoadPropertyGroups(groupIds); }


        /// <summary>
        /// This method interprets the specified value as a bit mask that specifies the native property groups to be loaded.
        /// </summary>
        /// <param name="groupIds">
        /// A bit mask that specifies the properties to load.
        /// This is a combination of one or more of the following predefined class members:
        /// <para><see cref="PropertyGroupIds.Inherent"/></para>
        /// <para><see cref="PropertyGroupIds.Basic"/></para>
        /// <para><see cref="PropertyGroupIds.CpsExp"/></para>
        /// <para><see cref="PropertyGroupIds.Browser"/></para>
        /// <para><see cref="PropertyGroupIds.Printer"/></para>
        /// <para><see cref="PropertyGroupIds.Aie"/></para>
        /// <para><see cref="PropertyGroupIds.Profile"/></para>
        /// <para><see cref="PropertyGroupIds.RmServer"/></para>
        /// <para><see cref="PropertyGroupIds.RmAlerts"/></para>
        /// <para><see cref="PropertyGroupIds.Hmr"/></para>
        /// <para><see cref="PropertyGroupIds.LicenceState"/></para>
        /// <para><see cref="PropertyGroupIds.Parent"/></para>
        /// <para><see cref="PropertyGroupIds.RebootSettings"/></para>
        /// To retrieve a bit mask that represents all the property groups use <see cref="PropertyGroupIds.AllProperties"/> class member
        /// </param>
        /// <param name="refresh">
        /// Indicates whether to refresh property groups that are already loaded.
        /// If this parameter is trueand one or more of the specified property groups is already loaded,
        /// this method reloads those property groups from the associated data source for the farm.
        /// Otherwise, this method nops.
        /// </param>
        public virtual void LoadPropertyGroups(int groupIds, bool refresh) { InternalLoadPropertyGroups(groupIds, refresh); }

        /// <summary>
        /// Updates the specified property groups.
        /// This method refreshes the previously loaded property groups from the configuration datasource and
        /// and lazy-load the properties not yet loaded from the configuration database on demand.
        /// </summary>
        public virtual void Refresh() { InternalRefresh(); }

        /// <summary>
        /// Renders all the loaded basic, Exp-specific and Cps-specific default properties
        /// to a pristine unloaded state.
        /// This method internally creates and populates an empty instance of the associated object.
        /// Unloading has no effect on the local instance of the object or its associated data
        /// in the configuration data source.
        /// </summary>
        /// <example>
        /// <code>
        /// static void ReloadExistingServerProperties(Server server)
        /// {
        ///    try
        ///    {
        ///       if (server.Load())
        ///       {
        ///           server.Unload();
        ///           PrintServerDetails(server);
        ///       }
        ///    } catch (Exception ex){ Console.WriteLine(ex.ToString()); }
        /// }
        ///</code>
        ///</example>
        public virtual void Unload() { InternalUnload(); }
       
        /// <summary>
        /// This server goes through the same batch path as a collection, as a one-element array,
        /// before the base class handles the group.
        /// </summary>
        internal override void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
            LoadObjects(this.FarmConnection, new Server[] { this }, groupId, errors);
            base.LoadGroup(groupId, errors);
        }

        /// <summary>
        /// Overriden from <see cref="SdkObject"/>
        /// </summary>
        /// <param name="prop">The property info</param>
        /// <returns>True, if the property is supported; False otherwise.</returns>
        protected override bool IsSupported(PropertyInfo prop)
        {
            // On Css farms, properties of type Hmr or CpsServer are hidden. ServerMonitoring is
            // hidden wherever monitoring is not supported. This matches the groups rejected by
            // IsGroupAvailable.
            if (FarmConnection.FarmType == ProductTypes.Css)
            {
                // Remove properties not supported by Css
                if (prop.PropertyType == typeof(Hmr) ||
                    prop.PropertyType == typeof(CpsServer))
                {
                    return false;
                }
            }

            if (!FarmConnection.IsMonitoringSupported())
            {
                // Remove properties not supported by unmanaged Css
                if (prop.PropertyType == typeof(ServerMonitoring))
                {
                    return false;
                }
            }

            return true;
        }

        ///<summary>
        /// Saves the basic, Exp-specific and Cps-specific data.
        ///</summary>
        /// <remarks>This method also saves the Monitoring data such as <see cref="ServerAlert"/>, <see cref="MonitoringProfile"/>,
        /// <see cref="ServerMonitoring"/>. It also saves the Cps-specific data such as <see cref="Cps"/>, <see cref="Hmr"/> object,
        /// and the <see cref="ServerReboot"/> settings.
        /// </remarks>
        /// <example>
        /// <code>
        /// static void UpdateExistingServer(Server server)
        /// {
        ///      if (server.Load())
        ///      {
        ///        Console.WriteLine("Updating  existing server ");
        ///        server.UseFarmSettings.IsLicenseServerUsingFarmDefault = false;
        ///        server.LicenseServer.Name = "updatedlicense";
        ///        server.LicenseServer.Port = 2800;
        ///        server.Cps.Edition = ProductEdition.StandardEdition;
        ///        server.Save();
        ///        server.Load(true); //refresh loaded properties
        ///     }
        /// }
        /// </code>
        /// This example verifies whether the server object has been loaded.
        /// If the server object has been loaded then basic, Exp-specific Cps-specific data is written back to datasource.
        /// </example>
        public virtual void Save() { InternalSave(); }

        /// <summary>
        /// Called after a group has been saved
        /// </summary>
        /// <param name="groupId">The unique id of the group</param>
        protected override void OnGroupSaved(int groupId)
        {
            base.OnGroupSaved(groupId);
            // Committing clears the pending changes. The next ChangesExist check is then false and
            // the group is not written again. Groups that were never loaded have no data object,
            // so nothing is committed for them.
            XmlDataObj dataContext = GetDataContext(groupId);
            if (dataContext != null)
            {
                dataContext.CommitDataObjChanges();
            }
        }

        internal override void SaveGroup(int groupId, List<ServerErrorTracker> errors)
        {
            ICollection objectsToSave = new Server[] { this };
            SaveObjects(FarmConnection, objectsToSave, groupId, errors);
        }

        internal XmlDataObj GetDataContext(int groupId)
        {
            XmlDataObj dataObj;
            if (m_dataObjs.TryGetValue(groupId, out dataObj))
            {
                return dataObj;
            }
            else
            {
                return null;
            }
        }

        internal static void NotifyServerGroupsSaved(Server server, int groupId)
        {
            server.OnGroupSaved(groupId);
        }

        internal static void NotifyServerGroupsSaved(ICollection objectsToSave, int[] results, int groupId)
        {
            int i = 0;
            foreach (Server server in objectsToSave)
            {
                // A null results array means every server counts as saved. The index moves only
                // when results is not null. The || stops before results[i++] is read, so a null
                // array is never indexed.
                if (results == null || results[i++] == 0)
                {
                    server.OnGroupSaved(groupId);
                }
            }
        }

        private static void SaveBasicData(FarmConnection farmConnection, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            List<Server> servers = new List<Server>();
            foreach (Server server in objectsToSave)
            {
                // Servers with no pending Basic changes are marked saved without calling the farm.
                // Only changed servers are sent.
                if (server.m_obj.ChangesExist())
                {
                    servers.Add(server);
                }
                else
                {
                    server.OnGroupSaved(GroupIds.Basic);
                }
            }

            if (servers.Count > 0)
            {
                // Cps is tested as a flag bit, while Css must match exactly. For any other farm
                // type nothing is sent, and changed servers are not marked saved.
                if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
                {
                    CpsServer.SaveServerBasicData(farmConnection, servers, errors);
                }
                else if (farmConnection.FarmType == ProductTypes.Css)
                {
                    CssServer.SaveServerBasicData(farmConnection, servers, errors);
                }
            }
        }

        private static void SaveExpData(FarmConnection farmConnection, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                CpsServer.SaveData(farmConnection, objectsToSave, GroupIds.CpsExp, errors);
            }
            else if (farmConnection.FarmType == ProductTypes.Css)
            {
                CssServer.SaveServerBasicData(farmConnection, objectsToSave, errors);
            }
        }

        private static void MoveServers(FarmConnection farmConnection, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            using (InterfaceWrapper<IIMAFolder> wrapper = farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                // Partition list according to source and destination folders
                Dictionary<string, List<Server>> servPartition = new Dictionary<string, List<Server>>();
                string key;
                foreach (Server server in objectsToSave)
                {
                    // Servers are grouped by their source and destination folders together, so
                    // each group needs just one MoveServers call. Two servers moving from the same
                    // folder to the same folder share a key and a call. Servers moving to the same
                    // folder from different folders get separate calls.
                    key = server.m_origParentKey.ToString() + "-" + server.m_parentFolderKey.ToString();
                    if (!servPartition.ContainsKey(key))
                    {
                        servPartition[key] = new List<Server>();
                    }
                    servPartition[key].Add(server);
                }

                foreach (List<Server> servers in servPartition.Values)
                {
                    // Construct Xml data CMC expects
                    int[] results = null;
                    byte[] servKeys = XmlDataObj.GetXmlKeys(servers, "ServerKeys", new XmlWriterDelegate(WriteXmlKey));

                    // One key per partition is enough. Every server in the partition has the same
                    // original and target folder, so servers[0] speaks for all of them.
                    byte[] fromFldKeys = XmlDataObj.GetXmlKeys(
                        new TypedKey<ServerFolder>[] { servers[0].m_origParentKey }, 
                        "FolderKeys",
                        ServerFolder.WriteXmlKey);

                    byte[] toFldKeys = XmlDataObj.GetXmlKeys(
                        new TypedKey<ServerFolder>[] { servers[0].m_parentFolderKey },
                        "FolderKeys",
                        ServerFolder.WriteXmlKey);

                    wrapper.Interface.MoveServers(servKeys, fromFldKeys, toFldKeys, ref results);
                    // The results array follows the order of servers within the partition. Only
                    // the servers that were moved are marked saved and get a new original key. A
                    // failed server keeps its old original key, so the next save tries the move
                    // again from the same source.
                    for (int i = 0; i < servers.Count; i++)
                    {
                        if (results[i] == 0)
                        {
                            servers[i].OnGroupSaved(GroupIds.Parent);

                            // reset original parent key
                            servers[i].m_origParentKey = servers[i].m_parentFolderKey;
                        }
                    }
                    ImaUtil.ProcessImaResults(servers, results, GroupIds.Parent, errors);
                }
            }
        }
        
        internal static void SaveObjects(FarmConnection farmConnection, ICollection objectsToSave, int groupId, List<ServerErrorTracker> errors)
        {
            switch(groupId)
            {
                // RmServer and LicenceState are read-only and Inherent has nothing to write. These
                // groups are not marked saved in this switch.
                case GroupIds.Inherent:
                    // do nothing.
                    break;
                case GroupIds.Basic:
                    SaveBasicData(farmConnection, objectsToSave, errors);
                    break;
                case GroupIds.CpsExp:
                    SaveExpData(farmConnection, objectsToSave, errors);
                    break;
                case GroupIds.Browser:
                case GroupIds.Printer:
                case GroupIds.Aie:
                    CpsServer.SaveData(farmConnection, objectsToSave, groupId, errors);
                    break;
                case GroupIds.Profile:
                    SaveProfileData(farmConnection, objectsToSave);
                    break;
                case GroupIds.RmServer:
                    // this data is read only. ident to ima farms not loaded
                    break;
                case GroupIds.RmAlerts:
                    SaveRmAlertsData(objectsToSave);
                    break;
                case GroupIds.Hmr:
                    Hmr.SaveServerData(farmConnection, objectsToSave);
                    break;
                case GroupIds.LicenceState:
                    // this data is read only. ident to ima farms not loaded
                    break;
                case GroupIds.Parent:
                    MoveServers(farmConnection, objectsToSave, errors);
                    break;
                case GroupIds.RebootSettings:
                    SaveRebootSettings(farmConnection, objectsToSave);
                    break;
            }
        }

        private static void SaveRebootSettings(FarmConnection farmConnection, ICollection objectsToSave)
        {
            ulong[] uids = new ulong[objectsToSave.Count];
            ComRebootSettings[] rebootSettings = new ComRebootSettings[objectsToSave.Count];
            int i = 0;
            foreach (Server server in objectsToSave)
            {
                ulong uid = ImaUtil.ConvertToUnsignedUid(server.Uid);
                uids[i] = uid;
                rebootSettings[i] = ServerReboot.ToComRebootSettings(uid, server.Reboot);
                ++i;
            }

            InterfaceWrapper<IIMAServer2> wrapper = null;

            // A ConnectionException wrapping an InvalidCastException means IIMAServer2 cannot be
            // obtained on this connection. The reboot save is then skipped and wrapper stays null.
            // Any other ConnectionException is rethrown unchanged.
            try
            {
                wrapper = farmConnection.ImaCoreConnection.GetInterface<IIMAServer2>();
            }
            catch (ConnectionException ex)
            {
                if (!(ex.InnerException is InvalidCastException))
                {
#pragma warning disable 56031
                    throw;
#pragma warning restore 56031
                }
            }

            if(wrapper != null)
            {
                using (wrapper)
                {
                    int[] results;

                    wrapper.Interface.SetServerRebootSettings(uids, rebootSettings, out results);
                    ImaUtil.ProcessImaResults(uids, results, true);
                }
            }
            // Every server is marked saved here. This also happens when no call was made because
            // IIMAServer2 was unavailable, provided ProcessImaResults returned without throwing.
            foreach (Server server in objectsToSave)
            {
                server.OnGroupSaved(GroupIds.RebootSettings);
            }
        }


        private static void SaveRmAlertsData(ICollection objectsToSave)
        {
            foreach (Server aServer in objectsToSave)
            {
                ServerAlertsHelper.SaveAlerts(aServer);
                aServer.OnGroupSaved(GroupIds.RmAlerts);
            }
        }

        private static void SaveProfileData(FarmConnection farmConnection, ICollection objectsToSave)
        {
            // Servers are grouped by their assigned profile key, so each profile gets one
            // AssignServers call with all its server uids.
            Dictionary<TypedKey<MonitoringProfile>, List<ulong>> typedKeyToServerRelation = new Dictionary<TypedKey<MonitoringProfile>, List<ulong>>();
            foreach (Server aServer in objectsToSave)
            {
                if (!typedKeyToServerRelation.ContainsKey(aServer.Monitoring.AssociatedMonitoringProfileTypedKey))
                {
                    typedKeyToServerRelation.Add(aServer.Monitoring.AssociatedMonitoringProfileTypedKey, new List<ulong>());
                }
                List<ulong> uidsList = typedKeyToServerRelation[aServer.Monitoring.AssociatedMonitoringProfileTypedKey];
                uidsList.Add(ImaUtil.ConvertToUnsignedUid(aServer.Uid));
            }
            foreach (TypedKey<MonitoringProfile> aTypedKey in typedKeyToServerRelation.Keys)
            {
                List<ulong> serversList = typedKeyToServerRelation[aTypedKey];
                ulong[] uids = new ulong[serversList.Count];
                serversList.CopyTo(uids);

                int[] results = null;
                ulong uid = ImaUtil.ConvertToUnsignedUid(aTypedKey);
                using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
                {
                    wrapper.Interface.AssignServers(uid, uids, ref results);
                }

                ImaUtil.ProcessImaResults(uids, results, true);
            }
        }

        #region IQuerySessions Members

        #region ICollection<Session> Members
        /// <summary>
        /// Enumerates through all the sessions of the server. Only applicable for PS.
        /// </summary>
        /// <example>
        /// <code>
        /// Server server = farm.QueryServers()[0];
        /// SessionCollection sessions = server.QuerySessions();
        /// Console.WriteLine("Session count : " + sessions.Count);
        /// foreach (Session session in sessions)
        /// {
        ///    Console.WriteLine("-----------------------");
        ///    Console.WriteLine("Session Count : " + sessions.Count);
        ///}
        /// </code>
        /// </example>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(Obrotro.CpsSdk.ComInterop.WrapperMarshaler))]
        public virtual SessionCollection QuerySessions()
        {
            // The batch session enumeration is reused by passing an array that holds only this
            // server.
            IList serverCollection = new Server[] { this };
            return Session.EnumServerObjects(FarmConnection, serverCollection, false, false);
        }

        /// <summary>
        /// Provides the complete number of all the sessions of the server. Only applicable for PS.
        /// </summary>
        public virtual int QuerySessionCount()
        {
            IList serverCollection = new Server[] { this };
            return (int)Session.GetServerSessionCount(FarmConnection, serverCollection, false);
        }

        /// <summary>
        /// Retrieves the session with the specified id on this server. Only applicable for Cps based farms.
        /// </summary>
        /// <param name="sessionId">The id of the session on this server.</param>
        public virtual Session QuerySession(long sessionId)
        {
            this.FarmConnection.ThrowIfNotCps();
            // The session key is built from m_name. For a server created from a uid key, the
            // name is filled in by a Basic load, which is done here if the name is still missing.
            if (string.IsNullOrEmpty(m_name))
            {
                InternalLoadPropertyGroups(GroupIds.Basic);
            }
            object primaryKey = CpsSession.GetPrimaryKeyValue(m_name, Convert.ToString(sessionId));
            return this.FarmConnection.GetObject<Session>(new TypedKey<Session>(primaryKey));
        }

        #endregion
        #endregion

        internal static int InternalQuerySessionCount(IList<Server> servers)
        {
            // A null or empty list gives 0 without contacting the farm. Otherwise the connection
            // of the first server is used for all of them.
            if (null == servers || servers.Count == 0) return 0;

            int[] hResults = null;
            uint sessionCount = 0;

            FarmConnection farmConnection = servers[0].FarmConnection;

            Server[] servs = new Server[servers.Count];
            servers.CopyTo(servs, 0);

            //IIMSession.GetSessionCount is not in the Back level Interface
            using (InterfaceWrapper<ICPSSession> wrapper = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                byte[] servKeys = XmlDataObj.GetXmlKeys(servs, "ServerKeys", new XmlWriterDelegate(WriteXmlKey));
                uint[] sessionCounts = wrapper.Interface.GetSessionCount(servKeys, ref hResults);

                // The counts are added as uint and cast to int on return. For example, per-server
                // counts {3, 0, 7} give 10.
                foreach (uint count in sessionCounts)
                    sessionCount += count;
            }

            // Per-server failures are processed after the counts are added, so a total may include
            // servers that reported an error.
            ImaUtil.ProcessImaResults(servs, hResults, true);

            return (int)sessionCount;
        }

        #endregion

        #region public methods for servers

        /// <summary>
        /// Removes the server from the farm.
        /// </summary>
        public virtual void RemoveFromFarm()
        {
            // batch is false because this is a single-server removal.
            IList serverCollection = new Server[] { this };
            RemoveServersFromFarm(FarmConnection, serverCollection, false);
        }

        #region ICollection<DirEntry> Members

        /// <summary>
        /// Enumerates through all the directories of the server.
        /// </summary>
        /// <param name="path">A directory path specification, the values are * or C:*.</param>
        /// <param name="filter">*, *.exe, or *.cmd to limit the number of items to be returned.</param>
        /// <example>
        /// <code>
        /// static void QueryDirEntries(Server srv)
        /// {
        ///    String path = "*";
        ///    String filter = "*";
        ///    Console.WriteLine("*******************" + srv.Name + "*********");
        ///    DirEntryCollection direntries = srv.QueryDirEntries(path, filter);
        ///    foreach (DirEntry direntry in direntries)
        ///    {
        ///        Console.WriteLine("*********"+ direntry.Path + "******size : "+ direntry.Size);
        ///    }
        /// }
        ///</code>
        ///</example>
        public virtual DirEntryCollection QueryDirEntries(string path, string filter)
        {
            DirEntryCollection dirEntries = DirEntryCollection.Create();
            using (InterfaceWrapper<IIMAFile> wrapper = FarmConnection.ImaCoreConnection.GetInterface<IIMAFile>())
            {
                // The file enumeration calls address the server by host id derived from the uid,
                // not by the uid itself.
                uint hostId = ImaUtil.ConvertUidToHostId(m_uid);
                byte[] data = wrapper.Interface.GetFolderEnumData(hostId, path, filter);
                List<XmlDataObj> dirDescriptions = XmlDataObj.GetXmlNodesFromXml("Files/File", data);
                // Create additional folders as they found
                dirEntries.InitCollection(this, path, dirDescriptions);
            }
            return dirEntries;
        }

        /// <summary>
        /// Enumerates through all the directories of the server.
        /// </summary>
        /// <param name="path">A directory path specification, the values are * or C:*.</param>
        /// <example>
        /// <code>
        /// static void QueryIconStreams(Server server)
        /// {
        ///    String path = "*";
        ///    Byte[][] icons;
        ///
        ///    Console.WriteLine("*******************" + server.Name+"*********");
        ///
        ///    icons = server.QueryIconStreams(path);
        ///    if (icons != null)
        ///    {
        ///        foreach (byte[] icon in icons)
        ///        {
        ///            Console.WriteLine("*********");
        ///            Console.Write(icon);
        ///            Console.WriteLine("");
        ///            Console.WriteLine("******size : " + icon.Length);
        ///            Console.WriteLine("*******");
        ///        }
        ///    }
        ///    }
        ///</code>
        ///</example>
        public virtual byte[][] QueryIconStreams(string path)
        {
            byte[][] iconStreams = null;
            DirEntryCollection dirEntries = DirEntryCollection.Create();
            uint hostId = ImaUtil.ConvertUidToHostId(m_uid);
            byte[] xmlResult;
            InterfaceWrapper<IIMAFile2> wrapperfile2 = null;
            // IIMAFile2 is tried first. A ConnectionException from getting the interface or from
            // GetFileIcons2 falls back to GetFileIcons on IIMAFile.
            try
            {

                wrapperfile2 = FarmConnection.ImaCoreConnection.GetInterface<IIMAFile2>();

                xmlResult = wrapperfile2.Interface.GetFileIcons2(hostId, path, 1, 0);
            }
            catch (ConnectionException)
            {

                using (InterfaceWrapper<IIMAFile> wrapper = FarmConnection.ImaCoreConnection.GetInterface<IIMAFile>())
                {

                    xmlResult = wrapper.Interface.GetFileIcons(hostId, path, 1, 0);

                }

            }
            finally
            {
                // wrapperfile2 is disposed on both the success path and the fallback path. It
                // stays null if GetInterface threw.
                if (wrapperfile2 != null)
                    wrapperfile2.Dispose();
            }
            {
                List<XmlDataObj> iconsDescriptions = XmlDataObj.GetXmlNodesFromXml("Icons/Icon", xmlResult);
                // An empty Icons list gives an empty array, not null.
                iconStreams = new byte[iconsDescriptions.Count][];
                for (int i = 0; i < iconsDescriptions.Count; i++)
                {
                    XmlDataObj icon = iconsDescriptions[i];
                    // Each IconStream is Base64 text. A malformed value throws FormatException and
                    // stops the whole call.
                    iconStreams[i] = Convert.FromBase64String(icon.GetStringProperty("IconStream"));
                }
                return iconStreams;
            }
        }

        #endregion

        /// <summary>
        /// Returns a new, independent and identical copy of all of the loaded properties of the object.
        /// </summary>
        public virtual Server Clone()
        {
            return (Server)CloneObj();
        }
        
        #endregion

        #region static methods for servers

        internal static void RemoveServersFromFarm(FarmConnection farmConnection, IList objects, bool batch)
        {
            int[] results = null;
            using (InterfaceWrapper<IIMAServer> wrapper = farmConnection.ImaCoreConnection.GetInterface<IIMAServer>())
            {
                byte[] servKeys = XmlDataObj.GetXmlKeys(objects, "ServerKeys", new XmlWriterDelegate(WriteXmlKey));
                
                wrapper.Interface.RemoveServersFromFarm(servKeys, ref results);
                ImaUtil.ProcessImaResults(objects, results, batch);
            }
        }

        internal static ServerCollection EnumFarmObjects(FarmConnection farmConnection)
        {
            ServerCollection servers = new ServerCollection();

            using (InterfaceWrapper<IIMAServer> wrapper = farmConnection.ImaCoreConnection.GetInterface<IIMAServer>())
            {
                byte[] data = wrapper.Interface.GetAllServers(12);

                List<XmlDataObj> servs = XmlDataObj.GetXmlNodesFromXml("Servers/Server", data);

                foreach (XmlDataObj serv in servs)
                {
                    // Uid and name are both taken from the listing, so each server has a complete
                    // key before any group is loaded.
                    long uid = serv.GetUidProperty("ServerUID");
                    string name = serv.GetStringProperty("ServerName");
                    servers.Add(Server.Create(uid, name, farmConnection));
                }
            }
            return servers;
        }

        internal static KeyedObject GetCpsObject(TypedKeyBase key, FarmConnection farmConnection)
        {
            // Only Basic is loaded up front. Other groups are loaded when first used.
            Server server = Server.Create((TypedKey<Server>)key, farmConnection);
            //Basic properties
            server.InternalLoadPropertyGroups(GroupIds.Basic);

            return server;
        }

        internal static ServerCollection GetCpsObjects(TypedKeyCollection<Server> keys, FarmConnection farmConnection)
        {
            ServerCollection servers = new ServerCollection();

            foreach (TypedKey<Server> key in keys)
            {
                // Servers are created from their keys alone. LoadOnDemand is passed to the
                // collection so groups are loaded there rather than here.
                servers.Add(Create(key, farmConnection));
            }
            servers.LoadGroups(Framework.Flags.Empty);
            return servers;
        }

        internal static ServerCollection CreateCollectionObject()
        {
            return new ServerCollection();
        }

        internal static void InitServerGroups(List<XmlDataObj> objs, IList objectsToLoad, int groupId, int[] results)
        {
            int j = 0;
            // The objs list holds entries only for servers whose result is zero, so j moves
            // forward only on success. The results and objectsToLoad lists share one index. For
            // example, results {0, 5, 0} takes objs[0] for the first server and objs[1] for the
            // third. The second server gets no data and is not marked loaded here.
            for (int i = 0; i < results.Length; ++i)
            {
                Server server = (Server)objectsToLoad[i];
                if (results[i] == 0)
                {
                    Tracer.Instance.TraceMsg("Loading " + server.m_name);
                    server.InitServerGroup(groupId, objs[j++]);
                }
            }
        }

        private static void LoadCommonData(FarmConnection farmConnection, IList objectsToLoad, List<ServerErrorTracker> errors)
        {
            if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                CpsServer.LoadCommonData(farmConnection, objectsToLoad, errors);
            }
            else if (farmConnection.FarmType == ProductTypes.Css)
            {
                CssServer.LoadCommonData(farmConnection, objectsToLoad, errors);
            }
        }

        private static void LoadExpData(FarmConnection farmConnection, IList objectsToLoad, List<ServerErrorTracker> errors)
        {
            if ((farmConnection.FarmType & ProductTypes.Cps) == ProductTypes.Cps)
            {
                CpsServer.LoadCpsData(farmConnection, objectsToLoad, GroupIds.CpsExp, errors);
            }
            else if (farmConnection.FarmType == ProductTypes.Css)
            {
                CssServer.LoadExpData(farmConnection, objectsToLoad, errors);
            }
        }

        private static void MarkGroupLoaded(IList objectsToLoad, int groupId)
        {
            foreach (Server server in objectsToLoad)
            {
                server.OnGroupLoaded(groupId);
            }
        }

        private static bool IsGroupAvailable(FarmConnection farmConnection, int groupId)
        {
            // Browser, Printer, Aie, Hmr and the monitoring groups are not available on Css farms.
            // The monitoring groups are also unavailable on any farm without monitoring support.
            if (farmConnection.FarmType == ProductTypes.Css)
            {
                // Filter out properties not supported by Css
                switch(groupId)
                {
                    case GroupIds.Browser:
                    case GroupIds.Printer:
                    case GroupIds.Aie:
                    case GroupIds.Profile:
                    case GroupIds.RmServer:
                    case GroupIds.RmAlerts:
                    case GroupIds.Hmr:
                    case GroupIds.LicenceState:
                        return false;
                    default:
                        break;
                }
            }

            if (!farmConnection.IsMonitoringSupported())
            {
                // Filter out properties not supported by unmanaged Css
                switch (groupId)
                {
                    case GroupIds.Profile:
                    case GroupIds.RmServer:
                    case GroupIds.RmAlerts:
                    case GroupIds.LicenceState:
                        return false;
                    default:
                        break;
                }
            }
            return true;
        }

        internal static void LoadObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            // Groups the farm cannot provide are marked loaded without any request. Their
            // properties stay at their defaults and are not fetched again on each access.
            if (IsGroupAvailable(farmConnection, groupId) == false)
            {
                MarkGroupLoaded(objectsToLoad, groupId);
                return;
            }
            switch (groupId)
            {
                case GroupIds.Inherent:
                    // do nothing. The properties in this group are always loaded
                    break;
                case GroupIds.Basic:
                    LoadCommonData(farmConnection, objectsToLoad, errors);
                    break;

                case GroupIds.CpsExp:
                    LoadExpData(farmConnection, objectsToLoad, errors);
                    break;

                case GroupIds.Browser:
                case GroupIds.Printer:
                case GroupIds.Aie:
                    CpsServer.LoadCpsData(farmConnection, objectsToLoad, groupId, errors);
                    break;

                // IsGroupAvailable has already rejected this case when monitoring is unsupported,
                // so the else branch here is only a second guard.
                case GroupIds.Profile:
                    if (farmConnection.IsMonitoringSupported())
                    {
                        LoadProfileData(farmConnection, objectsToLoad, errors);
                    }
                    else
                    {
                        MarkGroupLoaded(objectsToLoad, groupId);
                    }
                    break;

                case GroupIds.RmServer:
                    if (farmConnection.IsMonitoringSupported())
                    {
                        LoadRmServerData(farmConnection, objectsToLoad);
                    }
                    else
                    {
                        MarkGroupLoaded(objectsToLoad, groupId);
                    }
                    break;

                case GroupIds.RmAlerts:
                    if (farmConnection.IsMonitoringSupported())
                    {
                        LoadRmAlertsData(farmConnection, objectsToLoad, errors);
                    }
                    else
                    {
                        MarkGroupLoaded(objectsToLoad, groupId);
                    }
                    break;

                case GroupIds.Hmr:
                    Hmr.LoadHmrServerData(farmConnection, objectsToLoad, errors);
                    break;

                case GroupIds.LicenceState:
                    if (farmConnection.IsMonitoringSupported())
                    {
                        LoadLicenseStates(farmConnection, objectsToLoad);
                    }
                    else
                    {
                        MarkGroupLoaded(objectsToLoad, groupId);
                    }
                    break;

                // Parent needs no request of its own. The folder key comes from the Basic data in
                // LoadParentServerFolderKey. This group only has to be flagged as loaded.
                case GroupIds.Parent:
                    MarkGroupLoaded(objectsToLoad, groupId);
                    break;

                case GroupIds.RebootSettings:
                    LoadRebootSettings(farmConnection, objectsToLoad, errors);
                    break;
            }
        }
        private static void LoadRebootSettings(FarmConnection farmConnection, IList objectsToLoad, List<ServerErrorTracker> errors)
        {
            ulong[] uids = new ulong[objectsToLoad.Count];
            int i = 0;
            foreach (Server server in objectsToLoad)
            {
                uids[i++] = ImaUtil.ConvertToUnsignedUid(server.Uid);
            }

            ComRebootSettings[] rebootSettings = null;
            int[] results = null;

            InterfaceWrapper<IIMAServer2> wrapper = null;

            // This follows the same rule as the save path. A missing IIMAServer2, seen as an
            // InvalidCastException inside the ConnectionException, is not an error. It marks
            // reboot as unsupported instead.
            try
            {
                wrapper = farmConnection.ImaCoreConnection.GetInterface<IIMAServer2>();
            }
            catch(ConnectionException ex)
            {
                if (!(ex.InnerException is InvalidCastException))
                {
#pragma warning disable 56031
                    throw;
#pragma warning restore 56031
                }
            }

            // When the interface is missing, IsRebootSupported is set to false on the existing
            // m_reboot and the group still counts as loaded. This stops the group from being
            // requested again.
            if (wrapper == null)
            {
                foreach (Server server in objectsToLoad)
                {
                    // The existing reboot object is kept and flagged as unsupported, so callers
                    // can check IsRebootSupported instead of catching an error.
                    server.m_reboot.IsRebootSupported = false;
                    server.OnGroupLoaded(GroupIds.RebootSettings);
                }
            }
            else
            {
                using (wrapper)
                {
                    wrapper.Interface.GetServerRebootSettings(uids, ref rebootSettings, ref results);
                }

                i = 0;
                foreach (Server server in objectsToLoad)
                {
                    // A failed server keeps its current reboot settings but is still marked
                    // loaded. Its error goes into the errors list through ProcessImaResults below.
                    if (results[i] == 0)
                    {
                        // This swaps in a new object. A ServerReboot reference taken earlier
                        // through the Reboot property still points to the old one.
                        server.m_reboot = ServerReboot.FromComRebootSettings(rebootSettings[i]);
                    }
                    server.OnGroupLoaded(GroupIds.RebootSettings);
                    ++i;
                }

                ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.RebootSettings, errors);
            }
        }        

        private static void LoadRmAlertsData(FarmConnection farmConnection, ICollection objectsToLoad, List<ServerErrorTracker> errors)
        {
            uint[] hostIds = new uint[objectsToLoad.Count];
            int i = 0;
            foreach (Server server in objectsToLoad)
            {
                hostIds[i++] = ImaUtil.ConvertUidToHostId(server.Uid);
            }
            using (InterfaceWrapper<ISmaSal2Interop> wrapper = farmConnection.RmConnection.GetInterface<ISmaSal2Interop>())
            {
                bool[] blockAlerts;
                bool[] snoozeAlerts;
                ulong[] snoozeWakeupTimes;
                int[] results;

                wrapper.Interface.GetServersAlertState(hostIds, out blockAlerts, out snoozeAlerts, out snoozeWakeupTimes, out results);

                i = 0;
                foreach (Server server in objectsToLoad)
                {
                    if (results[i] == 0)
                    {
                        // Snoozed takes priority over disabled, and disabled over enabled. A
                        // server that is both snoozed and blocked is reported as Snoozed.
                        if (snoozeAlerts[i])
                        {
                            server.Monitoring.AlertsState = AlertsState.Snoozed;
                            // The wake-up time is read as DateTime ticks in UTC, counted in 100 ns
                            // units from 0001-01-01. For example, 10,000,000 is one second past
                            // that date. A value above DateTime.MaxValue.Ticks throws
                            // ArgumentOutOfRangeException. So does a ulong that becomes negative
                            // when cast to long.
                            server.Monitoring.SnoozedAlertsWakeUpTime = new DateTime((long)snoozeWakeupTimes[i], DateTimeKind.Utc);
                        }
                        else if (blockAlerts[i])
                        {
                            server.Monitoring.AlertsState = AlertsState.Disabled;
                        }
                        else
                        {
                            server.Monitoring.AlertsState = AlertsState.Enabled;
                        }
                    }
                    server.OnGroupLoaded(GroupIds.RmAlerts);
                    ++i;
                }
                ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.RmAlerts, errors);
            }
        }

        private static void LoadRmServerData(FarmConnection farmConnection, ICollection objectsToLoad)
        {
            ulong[] uids = new ulong[objectsToLoad.Count];
            ulong[] rmSrvUids = null;

            int i = 0;
            foreach (Server server in objectsToLoad)
            {
                uids[i++] = ImaUtil.ConvertToUnsignedUid(server.Uid);
            }
            using (InterfaceWrapper<ISmaSal2Interop> wrapper = farmConnection.RmConnection.GetInterface<ISmaSal2Interop>())
            {
                wrapper.Interface.EnumerateRMServers(uids, ref rmSrvUids);

                i = 0;
                foreach (Server server in objectsToLoad)
                {
                    // A server is an RM server only if its unsigned uid appears in the returned
                    // list. This step only ever sets the flag to true. Servers not in the list
                    // keep whatever value they already had.
                    foreach (ulong uid in rmSrvUids)
                    {
                        if (ImaUtil.ConvertToUnsignedUid(server.Uid) == uid)
                        {
                            server.Monitoring.IsRmServer = true;
                        }
                    }
                    server.OnGroupLoaded(GroupIds.RmServer);
                }
            }
        }

        private static void LoadProfileData(FarmConnection farmConnection, ICollection objectsToLoad, List<ServerErrorTracker> errors)
        {
            ulong[] uids = new ulong[objectsToLoad.Count];
            ulong[] profileUids = new ulong[objectsToLoad.Count];

            int i = 0;
            foreach (Server server in objectsToLoad)
            {
                uids[i++] = ImaUtil.ConvertToUnsignedUid(server.Uid);
            }

            int[] results = null;
            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.GetAssignedProfiles(uids, ref profileUids, ref results);

                i = 0;
                foreach (Server server in objectsToLoad)
                {
                    if(results[i] == 0)
                    {
                        // The profile key is built by uid from the value returned at the same
                        // index as the server.
                        TypedKey<MonitoringProfile> profile = new TypedKey<MonitoringProfile>("Uid", profileUids[i]);
                        server.m_monitoring.AssociatedMonitoringProfileTypedKey = profile;
                    }
                    server.OnGroupLoaded(GroupIds.Profile);
                    ++i;
                }
                ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.Profile, errors);
            }
        }

        private static void LoadLicenseStates(FarmConnection farmConnection, ICollection objectsToLoad)
        {
            ulong[] uids = new ulong[objectsToLoad.Count];
            bool[] states = new bool[objectsToLoad.Count];

            int i = 0;
            foreach (Server server in objectsToLoad)
            {
                uids[i++] = ImaUtil.ConvertToUnsignedUid(server.Uid);
            }
            int[] results = null;
            using (InterfaceWrapper<ISmaSal2Interop> wrapper = farmConnection.RmConnection.GetInterface<ISmaSal2Interop>())
            {
                wrapper.Interface.GetLicenseStates(uids, ref states, ref results);

                i = 0;
                foreach (Server server in objectsToLoad)
                {
                    // If the license state cannot be read, the server is reported as unlicensed
                    // and the failure is traced. The group is still marked loaded for every
                    // server.
                    if (results[i] == 0)
                    {
                        server.Monitoring.IsLicensed = states[i];
                    }
                    else
                    {
                        Tracer.Instance.TraceErr("Failed to retrieve license state for server {0}", server.Name);
                        server.Monitoring.IsLicensed = false;
                    }
                    server.OnGroupLoaded(GroupIds.LicenceState);
                    ++i;
                }
                // Unlike the other monitoring loads, the results here go through the batch
                // overload rather than into the errors list.
                ImaUtil.ProcessImaResults(objectsToLoad, results, true);
            }
        }

        /// <summary>
        /// This accepts either a TypedKey&lt;Server&gt; or a Server. Any other object writes an
        /// empty ServerKey element.
        /// </summary>
        internal static void WriteXmlKey(Object obj, XmlWriter writer)
        {
            string name = null;
            long uid = -1;

            TypedKey<Server> key = obj as TypedKey<Server>;
            if (key != null)
            {
                if (key.PropertyName == "Name")
                {
                    name = Convert.ToString(key.Value);
                }
                else if (key.PropertyName == "Uid")
                {
                    uid = Convert.ToInt64(key.Value);
                }
            }
            else
            {
                Server server = obj as Server;
                if (server != null)
                {
                    name = server.m_name;
                    uid = server.m_uid;
                }
            }

            writer.WriteStartElement("ServerKey");

            if (name != null)
            {
                writer.WriteElementString("ServerName", name);
            }
            // -1 means the uid is unknown, so the element is left out and the server is identified
            // by name only.
            if (uid != -1)
            {
                writer.WriteElementString("ServerMfUID", uid.ToString());
            }

            writer.WriteEndElement();
        }
        
        internal static void WriteXmlNameKey(Object obj, XmlWriter writer)
        {			
			// The obj must be a string. Any other type throws InvalidCastException.
			string name = (string) obj;
			
			writer.WriteStartElement("ServerKey");
			
			writer.WriteElementString("ServerName", name);
			
			writer.WriteEndElement();
        }

        /// <summary>
        /// The group must have been loaded through InitServerGroup first, or GetDataContext returns
        /// null. A server with no pending changes writes nothing and is left out of the request.
        /// </summary>
        internal static void WriteXmlGroup(Object obj, int groupId, XmlWriter writer)
        {
            Server server = (Server)obj;
            XmlDataObj objDataContext = server.GetDataContext(groupId);
            if (objDataContext.ChangesExist())
            {
                writer.WriteStartElement("Server");
                writer.WriteElementString("ServerUID", server.Uid.ToString());
                objDataContext.WriteXmlChanges(writer);
                writer.WriteEndElement();
            }
        }
        #endregion

        #region initialisation methods
        private void UpdateServerKeys(XmlDataObj obj)
        {
            // -1 means the server was created from a name key. The uid from the data replaces the
            // key, because Uid is the primary key.
            if (m_uid == -1)
            {
                m_uid = obj.GetUidProperty("ServerUID");
                SetKey(new TypedKey<Server>(m_uid));
            }

            // Our name is part of the key, so if our key was constructed from
            // the uid, then the name will be uninitialized (null or an empty string).
            // In that case initialize the name variable
            if (m_name == null || m_name.Length == 0)
            {
                m_name = obj.GetStringProperty("ServerName");
            }
        }

        private void LoadParentServerFolderKey(XmlDataObj obj)
        {
            //server in scan state doesnt have this
            if (!obj.IsColumnValid("ServerFolderUID"))
            {
                return;
            }

            m_parentFolderKey = new TypedKey<ServerFolder>(obj.GetUidProperty("ServerFolderUID"));
            // Both keys are set to the same value, which means no move is pending. A later
            // ParentFolderTypedKey change makes them differ, and MoveServers then moves the
            // server.
            m_origParentKey = m_parentFolderKey;
        }


        private void LoadServerIpAddresses(XmlDataObj obj)
        {
            // A new read-only collection is built on each Basic load. A collection taken earlier
            // through IPAddresses keeps the old addresses.
            m_ipAddresses = new StringCollection();
            List<string> ipaddrs = obj.GetChildNodes("TCPAddresses/TCPAddress");
            foreach (string ipaddr in ipaddrs)
            {
                m_ipAddresses.Add(ipaddr);
            }
            m_ipAddresses.SetReadOnly(true);
        }

        /// <summary>
        /// Each group's data object is kept so that OnGroupSaved and WriteXmlGroup can find it
        /// later by group id.
        /// </summary>
        private void InitServerGroup(int groupId, XmlDataObj obj)
        {
            m_dataObjs[groupId] = obj;
            switch (groupId)
            {
                case GroupIds.Basic:
                    // m_obj is the Basic data object. SaveBasicData reads it, so Basic must have
                    // been loaded before a Basic save.
                    m_obj = obj;
                    LoadServerIpAddresses(obj);
                    LoadParentServerFolderKey(obj);
                    break;
                case GroupIds.Parent:
                    // done in the above call
                    break;
            }

            // Every sub-object is handed every group. Each one picks out only the groups it uses.
            m_licenseServer.InitPropertyGroup(groupId, obj);
            m_xmlService.InitPropertyGroup(groupId, obj);
            m_osInfo.InitPropertyGroup(groupId, obj);
            m_Hmr.InitPropertyGroup(groupId, obj);
            m_cpsServer.InitPropertyGroup(groupId, obj);
            m_psInfo.InitPropertyGroup(groupId, obj);
            m_zone.InitPropertyGroup(groupId, obj);
            m_useFarmSettings.InitPropertyGroup(groupId, obj);
			
            // This runs after the sub-objects are set up, so a server keyed by name gets its uid
            // from the same data, and the other way round.
            UpdateServerKeys(obj);

            // The group is marked loaded only after all state above has been filled in.
            OnGroupLoaded(groupId);

        }
        #endregion

        #region ISerializable Members

        ///<summary>
        /// Infrastructure. Not intended for direct use.
        ///</summary>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion

    }
}
