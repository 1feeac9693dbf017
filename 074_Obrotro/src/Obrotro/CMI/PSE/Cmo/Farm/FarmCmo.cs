/*
 * Models one farm in the console tree: a wrapper around the farm SDK object that also owns the
 * tree below the farm. Construction takes the SDK farm and a snapshot of its servers; Discover
 * then builds the root server, application, administrator and zone nodes, and LoadBackgroundData
 * fills them. Most properties forward to the SDK farm's setting groups, so edits stay in that
 * object until CommitTransaction saves it; SaveState and RestoreState swap in a clone to undo
 * them, and TransactionStatus reads the farm afresh. Virtual IP ranges and administrators are read
 * and written through ComFactory on every access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Specialized;
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Threading;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Administrators;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.ServerFolder;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Cmo.ZoneFolder;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CMI.PSE.Core.Interfaces;
using ConfigurationLoggingInfo = Obrotro.CMI.PSE.Core.ServiceManager.Database.ConfigurationLoggingInfo;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Utils.Hmr;
using HmrTest = Obrotro.CMI.PSE.Utils.Hmr.HmrTest;
using Obrotro.CpsSdk.Reboot;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Servers;
using Obrotro.MfcomClient;

namespace Obrotro.CMI.PSE.Cmo.Farm
{
    /// <summary>
    /// The farm as the console shows it: the root of every other cmo of the extension. It holds
    /// the farm SDK object, the server the farm was discovered through (also used for the COM
    /// interface), the admin's permissions on the farm, and every server, application, folder
    /// and zone cmo found in it.
    /// </summary>
    public class FarmCmo : NonFarmCmoBase, ICmoInFarm, ISupportEditionChecks, IUseFarmSettings
    {
        /// <summary>The UID of a cmo whose farm object is not created yet.</summary>
        public const long UnitializedUID = 0;

        private readonly Extension m_extension;
        private readonly string m_comServerName;
        /// <summary>
        /// Not readonly, because Refresh and RestoreState replace it; every forwarding property
        /// follows whichever object is current.
        /// </summary>
        private Obrotro.CpsSdk.Farm m_cpsFarm;
        /// <summary>
        /// Copied from the servers passed in at construction; every member that searches or changes
        /// it locks on the list itself.
        /// </summary>
        private readonly List<Obrotro.CpsSdk.Server> m_serverInventory = new List<Obrotro.CpsSdk.Server>();
        /// <summary>
        /// Built from the farm's TaskPermissions at construction and again on each successful
        /// Refresh.
        /// </summary>
        private AdminPermissions m_permissions;
        private IComFactory m_comFactory;
        private bool m_comServerDisconnected;
        /// <summary>
        /// null means the answer has not been worked out yet; see IsRmServerPresentInFarm.
        /// </summary>
        private bool? m_isRmServerPresentInFarm;
        /// <summary>
        /// Starts at 0 and only ever goes down, so every fake UID is negative.
        /// </summary>
        private long m_lastFakeUID;
        /// <summary>
        /// Holds earlier SupportsEdition answers.
        /// </summary>
        private readonly SupportsEditionCache m_editionCache = SupportsEditionCache.CreateInstance();

        /// <summary>
        /// This class adds only the two root folders to these sets; it reads the sets to refresh
        /// session views.
        /// </summary>
        private readonly ServerSet m_servers = new ServerSet();
        private readonly AppSet m_apps = new AppSet();
        private readonly AppFolderSet m_appFolders = new AppFolderSet();
        private readonly ServerFolderSet m_serverFolders = new ServerFolderSet();
        private readonly ZoneSet m_zones = new ZoneSet();
        /// <summary>
        /// Set by Discover and null until then; the application root stays null when discovery
        /// found no application folder node.
        /// </summary>
        private ServerFolderCmo m_rootServerFolder;
        private AppFolderCmo m_rootAppFolder;
        private ZoneFolderCmo m_rootZoneFolder;
        /// <summary>
        /// Created by Discover only when the admin has the ViewAdmins permission.
        /// </summary>
        private AdministratorsCmo m_rootAdminFolder;

        /// <summary>An admin with QueryFarm permission gets the farm with its detail columns.</summary>
        public static FarmCmo Create(Extension extension, string comServerName, DiscoveryNode discoveryNode)
        {
            // Which variant is built is decided inside FarmDetailsCmo.Create.
            return FarmDetailsCmo.Create(extension, comServerName, discoveryNode);
        }

        public static FarmCmo CreateInstance(Extension extension, string comServerName, Obrotro.CpsSdk.Farm cpsFarm, ServerCollection cpsServers)
        {
            // Builds the plain farm without detail columns.
            return new FarmCmo(extension, comServerName, cpsFarm, cpsServers, FarmCmoType.Instance);
        }

        protected FarmCmo(Extension extension, string comServerName, Obrotro.CpsSdk.Farm cpsFarm,
                    ServerCollection cpsServers, ICboType type)
            : base(type)
        {
            // The SDK farm is required because Name, the permissions and every setting read from
            // it.
            if (cpsFarm == null)
                throw new ArgumentNullException("cpsFarm");

            m_extension = extension;
            m_comServerName = comServerName;
            m_cpsFarm = cpsFarm;
            // The permissions are a snapshot; changes on the farm reach them only through Refresh.
            m_permissions = new AdminPermissions(cpsFarm.TaskPermissions);
            // A null server collection leaves the inventory empty, so lookups by name or UID
            // answer null until servers are added.
            if (cpsServers != null)
            {
                foreach (Obrotro.CpsSdk.Server server in cpsServers)
                    m_serverInventory.Add(server);
            }
        }

        #region Identity

        public override string Name
        {
            get { return m_cpsFarm.Name; }
        }

        public override CmoIdentifier CmoIdentifier
        {
            // A new identifier object is built on each read.
            get { return new FarmCmoIdentifier(this); }
        }

        public FarmCmo Farm
        {
            // The farm is its own farm, which lets it stand wherever a cmo inside a farm is
            // expected.
            get { return this; }
        }

        public Extension Extension
        {
            get { return m_extension; }
        }

        /// <summary>The console path of the farm: the extension, then the farm.</summary>
        public StringCollection Path
        {
            get
            {
                StringCollection path = new StringCollection();
                // E.g. an extension whose Guid prints as G gives "CMIEXT:G" as the first entry and
                // the farm's global object identifier as the second.
                path.Add(CmoTypeName.CMIEXT.ToString() + ':' + m_extension.Guid);
                path.Add(GlobalObjectIdentifier);
                return path;
            }
        }

        #endregion

        #region Farm SDK and COM

        public Obrotro.CpsSdk.Farm CpsFarm
        {
            get { return m_cpsFarm; }
        }

        public FarmConnection CpsConnection
        {
            get { return m_cpsFarm.FarmConnection; }
        }

        /// <summary>The server the farm was discovered through, as the user named it.</summary>
        public string RawComServerName
        {
            get { return m_comServerName; }
        }

        /// <summary>The server the COM interface is reached on: the discovery server, in upper case.</summary>
        public string ComServerName
        {
            // E.g. "srv01" becomes "SRV01"; a null name stays null.
            get { return (m_comServerName == null) ? null : m_comServerName.ToUpperInvariant(); }
        }

        /// <summary>The farm SDK object of the server the COM interface is reached on, or null
        /// when that server is not (or no longer) in the farm.</summary>
        public Obrotro.CpsSdk.Server ComServer
        {
            // Looked up by name, with case ignored, in the current inventory on every read.
            get { return GetCpsServer(ComServerName); }
        }

        /// <summary>Created on first use, on the discovery server.</summary>
        public IComFactory ComFactory
        {
            get
            {
                // Built once, with the upper-cased name it has at that moment; later reads reuse
                // the same factory.
                if (m_comFactory == null)
                    m_comFactory = new ComFactory(ComServerName);
                return m_comFactory;
            }
        }

        /// <summary>Set when the COM server went away; the farm then offers no COM based tasks.</summary>
        public bool ComServerDisconnected
        {
            get { return m_comServerDisconnected; }
            set { m_comServerDisconnected = value; }
        }

        /// <summary>The farm's servers as the farm SDK reports them, kept up to date by the
        /// server added and deleted events.</summary>
        public IList<Obrotro.CpsSdk.Server> ServerInventory
        {
            // Hands out the list itself rather than a copy.
            get { return m_serverInventory; }
        }

        public void AddToServerInventory(Obrotro.CpsSdk.Server server)
        {
            lock (m_serverInventory)
            {
                // Removing by UID first makes a repeated add replace the server's entry instead of
                // duplicating it; the lock is re-entrant, so the nested lock in
                // RemoveFromServerInventory is taken again without blocking.
                RemoveFromServerInventory(server.Uid);
                m_serverInventory.Add(server);
            }
        }

        public void RemoveFromServerInventory(long serverUid)
        {
            lock (m_serverInventory)
            {
                // Removes every entry with that UID; a UID that is not there is no error.
                m_serverInventory.RemoveAll(delegate(Obrotro.CpsSdk.Server server) { return server.Uid == serverUid; });
            }
        }

        /// <summary>The farm SDK server of the given name (case ignored), or null.</summary>
        public Obrotro.CpsSdk.Server GetCpsServer(string serverName)
        {
            lock (m_serverInventory)
            {
                // Returns the first server that matches; Find answers null when none does.
                return m_serverInventory.Find(delegate(Obrotro.CpsSdk.Server server)
                {
                    return string.Equals(server.Name, serverName, StringComparison.OrdinalIgnoreCase);
                });
            }
        }

        /// <summary>The farm SDK server with the given UID, or null.</summary>
        public Obrotro.CpsSdk.Server GetCpsServer(long serverUid)
        {
            lock (m_serverInventory)
            {
                return m_serverInventory.Find(delegate(Obrotro.CpsSdk.Server server) { return server.Uid == serverUid; });
            }
        }

        #endregion

        #region Permissions

        public PrivilegeType Privilege
        {
            get { return m_cpsFarm.AdminPrivilege; }
        }

        public AdminPermissions Permissions
        {
            get { return m_permissions; }
        }

        public ValueCollection<AdminTask> TaskPermissions
        {
            get { return m_cpsFarm.TaskPermissions; }
        }

        public bool HasPermission(AdminTask task)
        {
            return m_permissions.HasPermission(task);
        }

        /// <summary>
        /// The farm supports an edition when at least one of its servers does. The answer is
        /// cached until the servers of any farm change.
        /// </summary>
        public bool SupportsEdition(EditionVersion edition)
        {
            bool supports;
            // A cached answer returns before the inventory lock is taken.
            if (m_editionCache.TryGetCachedSupportsEdition(edition, out supports))
                return supports;

            lock (m_serverInventory)
            {
                // Read once, outside the per-server test.
                Flags<ProductTypes> farmType = FarmType;
                // E.g. a farm with no servers answers false, and that false is cached like any
                // other answer.
                supports = m_serverInventory.Exists(delegate(Obrotro.CpsSdk.Server server)
                {
                    return LicensableFeature.ServerSupports(farmType, server, edition);
                });
            }
            m_editionCache.CacheSupportsEditionResult(edition, supports);
            return supports;
        }

        /// <summary>The product the farm runs, as flags.</summary>
        public Flags<ProductTypes> FarmType
        {
            // A new Flags value is built from the farm's ProductType on every read.
            get { return new Flags<ProductTypes>(m_cpsFarm.ProductType); }
        }

        #endregion

        #region Contents

        public ServerSet Servers
        {
            get { return m_servers; }
        }

        public AppSet Apps
        {
            get { return m_apps; }
        }

        public AppFolderSet AppFolders
        {
            get { return m_appFolders; }
        }

        public ServerFolderSet ServerFolders
        {
            get { return m_serverFolders; }
        }

        public ZoneSet Zones
        {
            get { return m_zones; }
        }

        public ServerFolderCmo RootServerFolder
        {
            get { return m_rootServerFolder; }
        }

        public AppFolderCmo RootAppFolder
        {
            get { return m_rootAppFolder; }
        }

        public ZoneFolderCmo RootZoneFolder
        {
            get { return m_rootZoneFolder; }
        }

        /// <summary>The node under the farm that lists the farm's administrators; null when the
        /// admin may not view them.</summary>
        public AdministratorsCmo RootAdminFolder
        {
            get { return m_rootAdminFolder; }
        }

        /// <summary>
        /// Builds the farm's folders from its discovery node: the root server folder (with every
        /// server below it), the root application folder when applications were discovered, and
        /// the zone folder; their nodes go under the farm's node. Returns false when the user
        /// cancelled.
        /// </summary>
        public bool Discover(DiscoveryNode discoveryNode, DiscoveryProgress progress)
        {
            if (discoveryNode == null)
                throw new ArgumentNullException("discoveryNode");
            if (progress == null)
                throw new ArgumentNullException("progress");

            // The server folder comes first, then applications, administrators and zones; a
            // cancelled server discovery returns before any of the others is created.
            DiscoveryNode serverFolderNode = discoveryNode.GetSubNode(NodeType.ServerFolder);
            if (serverFolderNode != null)
            {
                m_rootServerFolder = ServerFolderCmo.CreateRootFolder(this, serverFolderNode);
                m_serverFolders.Add(m_rootServerFolder);
                // The folder's node is attached under the farm before the folder discovers its
                // contents.
                Node.AddChild(m_rootServerFolder.Node);
                // false from a folder means the user cancelled; nodes that are already attached
                // stay in the tree.
                if (!m_rootServerFolder.Discover(serverFolderNode, progress))
                    return false;
            }

            DiscoveryNode appFolderNode = discoveryNode.GetSubNode(NodeType.AppFolder);
            if (appFolderNode != null)
            {
                m_rootAppFolder = AppFolderCmo.CreateRootFolder(this, appFolderNode);
                m_appFolders.Add(m_rootAppFolder);
                Node.AddChild(m_rootAppFolder.Node);
                if (!m_rootAppFolder.Discover(appFolderNode, progress))
                    return false;
            }

            if (HasPermission(AdminTask.ViewAdmins))
            {
                m_rootAdminFolder = new AdministratorsCmo(this);
                Node.AddChild(m_rootAdminFolder.Node);
            }

            // The zone folder is always created, and the result of its Discover becomes this
            // method's result.
            m_rootZoneFolder = new ZoneFolderCmo(this);
            Node.AddChild(m_rootZoneFolder.Node);
            return m_rootZoneFolder.Discover(progress);
        }

        /// <summary>
        /// Loads the background data of the farm's folders (recursively: of everything below
        /// them). Returns false when a root folder could not be loaded; its failing children are
        /// marked unreachable by the folders themselves.
        /// </summary>
        public bool LoadBackgroundData(bool recursively)
        {
            // Uses &=, which evaluates both sides, so every root folder loads even after another
            // has failed: a failing server folder with working application and zone folders still
            // loads all three and answers false.
            bool loaded = true;
            // A folder that discovery did not create is skipped and counts as loaded.
            if (m_rootServerFolder != null)
                loaded &= m_rootServerFolder.LoadBackgroundData(recursively);
            if (m_rootAppFolder != null)
                loaded &= m_rootAppFolder.LoadBackgroundData(recursively);
            if (m_rootZoneFolder != null)
                loaded &= m_rootZoneFolder.LoadBackgroundData(recursively);
            return loaded;
        }

        /// <summary>
        /// For each global object identifier that the dictionary holds as a key, stores the tree
        /// node of the farm's cmo with that identifier as its value. Keys of other farms are left
        /// as they are.
        /// </summary>
        public void GetCmoTreeNodes(IDictionary goidToTreeNodes)
        {
            if (goidToTreeNodes == null)
                throw new ArgumentNullException("goidToTreeNodes");

            // The farm's own node is searched along with all of its descendants.
            List<CmoTreeNode> nodes = new List<CmoTreeNode>();
            nodes.Add(Node);
            foreach (CmoTreeNode node in Node.Descendents)
                nodes.Add(node);

            foreach (CmoTreeNode node in nodes)
            {
                // Nodes without a cmo are skipped.
                string goid = (node.Cmo == null) ? null : node.Cmo.GlobalObjectIdentifier;
                // Only keys that are already present get filled; a later node with the same
                // identifier overwrites an earlier one.
                if (goid != null && goidToTreeNodes.Contains(goid))
                    goidToTreeNodes[goid] = node;
            }
        }

        /// <summary>An alert about an object of the farm is raised through the farm's extension.</summary>
        public void RaiseAlert(IAlert2 alert)
        {
            m_extension.RaiseAlert(alert);
        }

        /// <summary>Has the console show the sessions of each server again (views not shown are
        /// left alone by the console).</summary>
        public void RefreshServerSessionViews()
        {
            // Each server gets its sessions view refreshed through the framework of the farm's
            // extension.
            foreach (ServerCmo server in m_servers)
                m_extension.Framework.RefreshView(server, Obrotro.CMI.PSE.Cmo.Server.View.SessionsViewTask.Instance);
        }

        /// <summary>Has the console show the sessions of each server folder again.</summary>
        public void RefreshFolderSessionViews()
        {
            foreach (ServerFolderCmo folder in m_serverFolders)
                m_extension.Framework.RefreshView(folder, Obrotro.CMI.PSE.Cmo.ServerFolder.View.SessionsViewTask.Instance);
        }

        /// <summary>Has the console show the sessions of each application again.</summary>
        public void RefreshApplicationSessionViews()
        {
            foreach (AppCmo app in m_apps)
                m_extension.Framework.RefreshView(app, SessionViewTask.Instance);
        }

        /// <summary>The farm's administrators changed: the console shows their list again.</summary>
        public void AdminListUpdated()
        {
            // There is nothing to refresh when the administrator folder was never created.
            if (m_rootAdminFolder != null)
                m_extension.Framework.RefreshView(m_rootAdminFolder, Obrotro.CMI.PSE.Cmo.Farm.View.AdminsViewTask.Instance);
        }

        #endregion

        #region Refresh

        /// <summary>Reads the farm and the admin's permissions again.</summary>
        public virtual bool Refresh()
        {
            try
            {
                // GetFarm reads a new SDK object through the existing connection, and the old
                // object is dropped.
                m_cpsFarm = CpsConnection.GetFarm();
                // The permissions are rebuilt from the new farm so that they match it.
                m_permissions = new AdminPermissions(m_cpsFarm.TaskPermissions);
                return true;
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as false; when GetFarm throws, the previous
                // farm object stays in use.
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                return false;
            }
        }

        /// <summary>The plain farm shows no detail columns; FarmDetailsCmo fills its own.</summary>
        public virtual void UpdateDetailColumnsV2()
        {
        }

        #endregion

        #region Resource manager

        /// <summary>Whether any server of the farm runs the resource manager; worked out once
        /// and again after ResetIsRmServerPresentInFarm.</summary>
        public bool IsRmServerPresentInFarm
        {
            get
            {
                // The first read works the answer out; later reads return the stored answer until
                // it is reset.
                if (!m_isRmServerPresentInFarm.HasValue)
                {
                    bool present = false;
                    try
                    {
                        lock (m_serverInventory)
                        {
                            // If reading Monitoring throws for any server, the whole scan stops,
                            // the exception is logged and false is stored, and the answer stays
                            // false until ResetIsRmServerPresentInFarm.
                            present = m_serverInventory.Exists(delegate(Obrotro.CpsSdk.Server server) { return server.Monitoring.IsRmServer; });
                        }
                    }
                    catch (Exception e)
                    {
                        // A farm without monitoring has no resource manager server.
                        Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                    }
                    m_isRmServerPresentInFarm = present;
                }
                return m_isRmServerPresentInFarm.Value;
            }
        }

        public void ResetIsRmServerPresentInFarm()
        {
            // The next read scans the inventory again.
            m_isRmServerPresentInFarm = null;
        }

        #endregion

        #region Farm-wide settings (the farm SDK's Cps group)

        /// <summary>
        /// This and the pass-through properties below read and write only the SDK farm's Cps group;
        /// nothing reaches the farm until CommitTransaction saves it, and after Refresh or
        /// RestoreState they follow the new farm object.
        /// </summary>
        public bool SessionReliabilityEnabled
        {
            get { return m_cpsFarm.Cps.SessionReliabilityEnabled; }
            set { m_cpsFarm.Cps.SessionReliabilityEnabled = value; }
        }

        public int SessionReliabilityPort
        {
            get { return m_cpsFarm.Cps.SessionReliabilityPort; }
            set { m_cpsFarm.Cps.SessionReliabilityPort = value; }
        }

        public int SessionReliabilityTimeout
        {
            get { return m_cpsFarm.Cps.SessionReliabilityTimeout; }
            set { m_cpsFarm.Cps.SessionReliabilityTimeout = value; }
        }

        public int MaxConnectionsPerUser
        {
            get { return m_cpsFarm.Cps.MaxConnectionsPerUser; }
            set { m_cpsFarm.Cps.MaxConnectionsPerUser = value; }
        }

        public bool EnforceLimitOnAdmins
        {
            get { return m_cpsFarm.Cps.EnforceLimitOnAdmins; }
            set { m_cpsFarm.Cps.EnforceLimitOnAdmins = value; }
        }

        public bool LogOverLimitDenials
        {
            get { return m_cpsFarm.Cps.LogOverLimitDenials; }
            set { m_cpsFarm.Cps.LogOverLimitDenials = value; }
        }

        public bool LogAdminTasksEnabled
        {
            get { return m_cpsFarm.Cps.LogAdminTasksEnabled; }
            set { m_cpsFarm.Cps.LogAdminTasksEnabled = value; }
        }

        public bool RequireCredentialsOnClearLog
        {
            get { return m_cpsFarm.Cps.RequireCredentialsOnClearLog; }
            set { m_cpsFarm.Cps.RequireCredentialsOnClearLog = value; }
        }

        public bool AllowChangesWhileDisconnected
        {
            get { return m_cpsFarm.Cps.AllowChangesWhileDisconnected; }
            set { m_cpsFarm.Cps.AllowChangesWhileDisconnected = value; }
        }

        public int MemoryOptimizationHour
        {
            get { return m_cpsFarm.Cps.MemoryOptimizationHour; }
            set { m_cpsFarm.Cps.MemoryOptimizationHour = value; }
        }

        public int MemoryOptimizationMinute
        {
            get { return m_cpsFarm.Cps.MemoryOptimizationMinute; }
            set { m_cpsFarm.Cps.MemoryOptimizationMinute = value; }
        }

        public MemoryOptimizationWeekDays MemoryOptimizationWeekDay
        {
            // The SDK stores the weekday as an int, which is cast to and from the enum here.
            get { return (MemoryOptimizationWeekDays)m_cpsFarm.Cps.MemoryOptimizationWeekDay; }
            set { m_cpsFarm.Cps.MemoryOptimizationWeekDay = (int)value; }
        }

        public int MemoryOptimizationDayofMonth
        {
            get { return m_cpsFarm.Cps.MemoryOptimizationDayofMonth; }
            set { m_cpsFarm.Cps.MemoryOptimizationDayofMonth = value; }
        }

        public bool MemoryOptimizationUseLocalSystem
        {
            get { return m_cpsFarm.Cps.MemoryOptimizationUseLocalSystem; }
            set { m_cpsFarm.Cps.MemoryOptimizationUseLocalSystem = value; }
        }

        public bool MergeShadowPolicies
        {
            get { return m_cpsFarm.Cps.MergeShadowPolicies; }
            set { m_cpsFarm.Cps.MergeShadowPolicies = value; }
        }

        public bool EnableDNSAddressResolution
        {
            get { return m_cpsFarm.Cps.EnableDNSAddressResolution; }
            set { m_cpsFarm.Cps.EnableDNSAddressResolution = value; }
        }

        public string NDSPreferredTree
        {
            get { return m_cpsFarm.Cps.NDSPreferredTree; }
            set { m_cpsFarm.Cps.NDSPreferredTree = value; }
        }

        public bool DataCollectorsRespondToClientBroadcast
        {
            get { return m_cpsFarm.Cps.DataCollectorsRespondToClientBroadcast; }
            set { m_cpsFarm.Cps.DataCollectorsRespondToClientBroadcast = value; }
        }

        public bool RASRespondToClientBroadcast
        {
            get { return m_cpsFarm.Cps.RASRespondToClientBroadcast; }
            set { m_cpsFarm.Cps.RASRespondToClientBroadcast = value; }
        }

        public bool UseClientLocalTime
        {
            get { return m_cpsFarm.Cps.UseClientLocalTime; }
            set { m_cpsFarm.Cps.UseClientLocalTime = value; }
        }

        public bool DisableClientLocalTimeEstimation
        {
            get { return m_cpsFarm.Cps.DisableClientLocalTimeEstimation; }
            set { m_cpsFarm.Cps.DisableClientLocalTimeEstimation = value; }
        }

        public bool Enable32BitIconColorDepth
        {
            get { return m_cpsFarm.Cps.Enable32BitIconColorDepth; }
            set { m_cpsFarm.Cps.Enable32BitIconColorDepth = value; }
        }

        /// <summary>
        /// The first product version whose COM server stores published application icons at 32-bit
        /// colour depth. Earlier COM servers take icons only through the icon object.
        /// </summary>
        public static readonly Version ComServer32BitIconColorDepthVersion = new Version(4, 5);

        /// <summary>
        /// True when the server the console talks to for COM calls runs a version that supports
        /// 32-bit icon colour depth. An unknown server or version answers false.
        /// </summary>
        public bool ComServerBuildSupports32BitIconColorDepth
        {
            get
            {
                Obrotro.CpsSdk.Server server = ComServer;
                return server != null && server.ServerInfo != null
                    && VersionSupports32BitIconColorDepth(server.ServerInfo.Version);
            }
        }

        /// <summary>A version string such as "4.5" or "4.5.2000"; anything unparseable does not support it.</summary>
        public static bool VersionSupports32BitIconColorDepth(string version)
        {
            Version parsed;
            // Version.TryParse needs at least two parts: "4" fails and answers false, "4.0" is
            // below the threshold, "4.5" equals it and answers true, and "4.5.2000" is above it.
            if (string.IsNullOrEmpty(version) || !Version.TryParse(version, out parsed))
                return false;
            return parsed >= ComServer32BitIconColorDepthVersion;
        }

        /// <summary>
        /// Where configuration logging writes. Each get answers a new copy built from the farm's
        /// settings; a set stores the given settings in the farm (saved with the farm).
        /// </summary>
        public IConfigurationLoggingInfo ConfigurationLoggingInfo
        {
            get
            {
                // The stored ints are cast to the enums, and the password is wrapped in a new
                // read-only SecureString.
                FarmSettings cps = m_cpsFarm.Cps;
                return new ConfigurationLoggingInfo((DatabaseType)cps.ConfigLoggingDatabaseType,
                    (DatabaseAuthenticationMode)cps.ConfigLoggingAuthenticationMode, cps.ConfigLoggingConnectionString,
                    cps.ConfigLoggingUserName, ToSecureString(cps.ConfigLoggingPassword));
            }
            set
            {
                FarmSettings cps = m_cpsFarm.Cps;
                // Assigning null clears every logging setting: the database type becomes Unknown,
                // authentication becomes None and the strings become empty.
                if (value == null)
                {
                    cps.ConfigLoggingDatabaseType = (int)DatabaseType.Unknown;
                    cps.ConfigLoggingAuthenticationMode = (int)DatabaseAuthenticationMode.None;
                    cps.ConfigLoggingConnectionString = string.Empty;
                    cps.ConfigLoggingUserName = string.Empty;
                    cps.ConfigLoggingPassword = string.Empty;
                    return;
                }
                cps.ConfigLoggingDatabaseType = (int)value.DatabaseType;
                cps.ConfigLoggingAuthenticationMode = (int)value.AuthenticationMode;
                cps.ConfigLoggingConnectionString = value.ConnectionString;
                cps.ConfigLoggingUserName = value.Username;
                // The password goes back to a plain string, because the SDK property takes a
                // string.
                cps.ConfigLoggingPassword = FromSecureString(value.Password);
            }
        }

        private static SecureString ToSecureString(string text)
        {
            SecureString secure = new SecureString();
            // A null password gives an empty SecureString.
            foreach (char c in text ?? string.Empty)
                secure.AppendChar(c);
            // The copy is made read-only before it is handed out.
            secure.MakeReadOnly();
            return secure;
        }

        private static string FromSecureString(SecureString secure)
        {
            // Null or empty gives an empty string without touching unmanaged memory.
            if (secure == null || secure.Length == 0)
                return string.Empty;
            // SecureStringToBSTR copies the text into unmanaged memory; ZeroFreeBSTR in the
            // finally block wipes and frees that copy even if the conversion throws.
            IntPtr bstr = Marshal.SecureStringToBSTR(secure);
            try
            {
                return Marshal.PtrToStringBSTR(bstr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(bstr);
            }
        }

        public bool LogTarponApplicationEvents
        {
            get { return m_cpsFarm.Cps.LogTarponApplicationEvents; }
            set { m_cpsFarm.Cps.LogTarponApplicationEvents = value; }
        }

        public bool TrustTarponClients
        {
            get { return m_cpsFarm.Cps.TrustTarponClients; }
            set { m_cpsFarm.Cps.TrustTarponClients = value; }
        }

        public int OfflineLicensePeriod
        {
            get { return m_cpsFarm.Cps.OfflineLicensePeriod; }
            set { m_cpsFarm.Cps.OfflineLicensePeriod = value; }
        }

        /// <summary>
        /// The name and port here are only the stored settings; LicenseServerOk and
        /// ValidateServerLicense ask the farm about the server.
        /// </summary>
        public string LicenseServerName
        {
            get { return m_cpsFarm.Cps.LicenseServerName; }
            set { m_cpsFarm.Cps.LicenseServerName = value; }
        }

        public int LicenseServerPort
        {
            get { return m_cpsFarm.Cps.LicenseServerPort; }
            set { m_cpsFarm.Cps.LicenseServerPort = value; }
        }

        public bool RemoteConsoleConnectionsEnabled
        {
            get { return m_cpsFarm.Cps.RemoteConsoleConnectionsEnabled; }
            set { m_cpsFarm.Cps.RemoteConsoleConnectionsEnabled = value; }
        }

        public Obrotro.CpsSdk.Common.CpuManagementLevel CpuManagementLevel
        {
            get { return m_cpsFarm.Cps.CpuManagementLevel; }
            set { m_cpsFarm.Cps.CpuManagementLevel = value; }
        }

        public MetaFrameCOM.MFConnectionAccessControl ConnectionAccessControl
        {
            get { return (MetaFrameCOM.MFConnectionAccessControl)m_cpsFarm.Cps.ConnectionAccessControl; }
            set { m_cpsFarm.Cps.ConnectionAccessControl = (int)value; }
        }

        public MemoryOptimizationInterval MemoryOptimizationInterval
        {
            get { return (MemoryOptimizationInterval)m_cpsFarm.Cps.MemoryOptimizationInterval; }
            set { m_cpsFarm.Cps.MemoryOptimizationInterval = (int)value; }
        }

        /// <summary>The account memory optimization runs as; a new object on every read.</summary>
        public SimpleUser MemoryOptimizationUser
        {
            get
            {
                SimpleUser user = new SimpleUser();
                user.AAName = m_cpsFarm.Cps.MemoryOptimizationUserDomain;
                user.AccountName = m_cpsFarm.Cps.MemoryOptimizationUserName;
                // Marked clean, so the new object does not count as an edit.
                user.IsDirty = false;
                return user;
            }
            set
            {
                // Assigning null clears both domain and account name.
                m_cpsFarm.Cps.MemoryOptimizationUserDomain = (value == null) ? string.Empty : value.AAName;
                m_cpsFarm.Cps.MemoryOptimizationUserName = (value == null) ? string.Empty : value.AccountName;
            }
        }

        public SecureString MemoryOptimizationPassword
        {
            get
            {
                SecureString password = new SecureString();
                // Builds a new read-only copy from the stored plain password on every read.
                foreach (char c in m_cpsFarm.Cps.MemoryOptimizationPassword)
                    password.AppendChar(c);
                password.MakeReadOnly();
                return password;
            }
            set
            {
                // Null or empty clears the stored password.
                if (value == null || value.Length == 0)
                {
                    m_cpsFarm.Cps.MemoryOptimizationPassword = string.Empty;
                    return;
                }
                // The unmanaged BSTR copy is wiped and freed in the finally block, even if the
                // conversion throws.
                IntPtr bstr = Marshal.SecureStringToBSTR(value);
                try
                {
                    m_cpsFarm.Cps.MemoryOptimizationPassword = Marshal.PtrToStringBSTR(bstr);
                }
                finally
                {
                    Marshal.ZeroFreeBSTR(bstr);
                }
            }
        }

        /// <summary>
        /// The bounds for OfflineLicensePeriod come from the SDK and can only be read.
        /// </summary>
        public int OfflineLicensePeriodMin
        {
            get { return m_cpsFarm.Cps.OfflineLicensePeriodMin; }
        }

        public int OfflineLicensePeriodMax
        {
            get { return m_cpsFarm.Cps.OfflineLicensePeriodMax; }
        }

        /// <summary>Whether the farm can use the license server its settings name.</summary>
        public bool LicenseServerOk
        {
            get
            {
                try
                {
                    // Any status other than Valid, and any exception, gives false.
                    return m_cpsFarm.Cps.QueryLicenseServerStatus() == LicenseServerStatus.Valid;
                }
                catch (Exception e)
                {
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                    return false;
                }
            }
        }

        /// <summary>The users allowed offline access; each is kept as its authority type, authority,
        /// account type, account name and user id, separated by '|'.</summary>
        public ReadOnlyCollection<SimpleUser> OfflineUsers
        {
            get
            {
                List<SimpleUser> users = new List<SimpleUser>();
                foreach (string entry in m_cpsFarm.Cps.OfflineUsers)
                {
                    // Each entry has five '|' fields; e.g. "1|DOMAIN|2|user1|id1" gives authority
                    // type 1, authority DOMAIN, account type 2, account user1 and user id id1,
                    // with the numbers parsed in the invariant culture.
                    string[] parts = entry.Split('|');
                    SimpleUser user = new SimpleUser();
                    user.MfAAType = (MetaFrameCOM.MFAccountAuthorityType)int.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture);
                    user.AAName = parts[1];
                    user.MfAccountType = (MetaFrameCOM.MetaFrameAccountType)int.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture);
                    user.AccountName = parts[3];
                    user.UserId = parts[4];
                    // Freshly read from the farm, so not dirty.
                    user.IsDirty = false;
                    users.Add(user);
                }
                return new ReadOnlyCollection<SimpleUser>(users);
            }
            set
            {
                Collection<string> entries = m_cpsFarm.Cps.OfflineUsers;
                // The stored list is cleared first, so assigning null leaves it empty.
                entries.Clear();
                if (value == null)
                    return;
                foreach (SimpleUser user in value)
                {
                    // Writes the same five fields, in the same order and culture, that the getter
                    // reads.
                    entries.Add(string.Join("|", new string[] {
                        ((int)user.MfAAType).ToString(System.Globalization.CultureInfo.InvariantCulture), user.AAName,
                        ((int)user.MfAccountType).ToString(System.Globalization.CultureInfo.InvariantCulture), user.AccountName, user.UserId }));
                }
            }
        }

        /// <summary>Reads the farm-wide settings, the offline users with them, again when refresh is
        /// set or they were not read yet.</summary>
        public void LoadOfflineUsers(bool refresh)
        {
            m_cpsFarm.LoadPropertyGroups(Obrotro.CpsSdk.Farm.GroupIds.Cps, refresh);
        }

        public Collection<string> MemoryOptAppExclusionList
        {
            // This and the three collections below are the SDK farm's own collections, so changes
            // made to them become part of the pending settings.
            get { return m_cpsFarm.Cps.MemoryOptAppExclusionList; }
        }

        public Collection<string> VirtualIPProcesses
        {
            get { return m_cpsFarm.Cps.VirtualIPProcesses; }
        }

        public Collection<string> VirtualLoopbackProcesses
        {
            get { return m_cpsFarm.Cps.VirtualLoopbackProcesses; }
        }

        public Collection<long> VirtualLoopbackServerIds
        {
            get { return m_cpsFarm.Cps.VirtualLoopbackServerIds; }
        }

        #endregion

        #region Settings kept by the farm SDK

        /// <summary>The farm's settings may be changed by an admin who may edit the farm's configuration.</summary>
        public bool CanEditSettings
        {
            // Changing settings needs the EditFarmOther permission.
            get { return HasPermission(AdminTask.EditFarmOther); }
        }

        public bool CanViewRebootSettings
        {
            // Reboot settings show only when the farm supports reboot and the admin may view the
            // farm; editing them needs EditFarmOther instead.
            get { return m_cpsFarm.RebootOptions.IsRebootSupported && HasPermission(AdminTask.ViewFarm); }
        }

        public bool CanEditRebootSettings
        {
            get { return m_cpsFarm.RebootOptions.IsRebootSupported && HasPermission(AdminTask.EditFarmOther); }
        }

        public bool DisableLogonsBeforeReboot
        {
            get { return m_cpsFarm.RebootOptions.DisableLogonsBeforeReboot; }
            set { m_cpsFarm.RebootOptions.DisableLogonsBeforeReboot = value; }
        }

        public DisableLogons NumMinutesToDisableLogonsBeforeReboot
        {
            get { return m_cpsFarm.RebootOptions.NumMinutesToDisableLogonsBeforeReboot; }
            set { m_cpsFarm.RebootOptions.NumMinutesToDisableLogonsBeforeReboot = value; }
        }

        public bool SendRebootWarning
        {
            get { return m_cpsFarm.RebootOptions.SendRebootWarning; }
            set { m_cpsFarm.RebootOptions.SendRebootWarning = value; }
        }

        public FirstRebootMessage NumMinutesToSendMessageBeforeReboot
        {
            get { return m_cpsFarm.RebootOptions.NumMinutesToSendMessageBeforeReboot; }
            set { m_cpsFarm.RebootOptions.NumMinutesToSendMessageBeforeReboot = value; }
        }

        public ReminderRebootMessage ReminderRebootMessageIntervalInMinutes
        {
            get { return m_cpsFarm.RebootOptions.ReminderMessageFrequencyInMinutes; }
            set { m_cpsFarm.RebootOptions.ReminderMessageFrequencyInMinutes = value; }
        }

        public string RebootAdditionalWarningText
        {
            get { return m_cpsFarm.RebootOptions.AdditionalWarningText; }
            set { m_cpsFarm.RebootOptions.AdditionalWarningText = value; }
        }

        /// <summary>The share of servers that health monitoring may take offline, in percent.</summary>
        public int HCAPercentMaxOfflineServers
        {
            get { return m_cpsFarm.Hmr.PercentOfDisabledServers; }
            set { m_cpsFarm.Hmr.PercentOfDisabledServers = value; }
        }

        /// <summary>The farm-wide health monitoring tests, read again on every get.</summary>
        public ReadOnlyCollection<HmrTest> HmrTests
        {
            get { return HmrTest.ConvertFromSDK(m_cpsFarm.Hmr.Tests); }
            // Assigning writes the given tests into the SDK farm's own test list.
            set { HmrTest.ConvertToSDK(m_cpsFarm.Hmr.Tests, value); }
        }

        /// <summary>Reads the health monitoring settings again, leaving the rest of the farm as it is.</summary>
        public void RefreshHmrDataOnly()
        {
            // With refresh true the Hmr group is read again even if it is already loaded.
            m_cpsFarm.LoadPropertyGroups(Obrotro.CpsSdk.Farm.GroupIds.Hmr, true);
        }

        #endregion

        #region Server defaults (the farm's values of IUseFarmSettings)

        /// <summary>
        /// A server uses the farm's value where its flag is set; the farm's values are its own, so
        /// nothing reads these flags for the farm, and they stay false (the read-only view shows a
        /// value while its flag is false).
        /// </summary>
        public bool UseFarmSettingsForAutoClientReconnect { get; set; }
        public bool UseFarmSettingsForIcaDisplay { get; set; }
        public bool UseFarmSettingsForIcaKeepAlive { get; set; }
        public bool UseFarmSettingsForLicenseServer { get; set; }
        public bool UseFarmSettingsForCpuManagement { get; set; }
        public bool UseFarmSettingsForMemoryOptimization { get; set; }
        public bool UseFarmSettingsForContentRedirection { get; set; }
        public bool UseFarmSettingsForRemoteConsoleConnections { get; set; }
        public bool UseFarmSettingsForSnmpTraps { get; set; }
        public bool UseFarmSettingsForBrowserAcceleration { get; set; }
        public bool UseFarmSettingsForFlashAcceleration { get; set; }
        public bool UseFarmSettingsForMultimediaAcceleration { get; set; }
        public bool UseFarmSettingsForHmr { get; set; }
        public bool UseFarmSettingsForVirtualIPLogging { get; set; }

        public bool CanEditApplicationIsolationSettings
        {
            get { return HasPermission(AdminTask.EditIE); }
        }

        public bool CanEditLicenseSeverSettings
        {
            get { return HasPermission(AdminTask.EditLicenseSources); }
        }

        public LicenseServerStatus ValidateServerLicense()
        {
            try
            {
                // A failure is logged and the enum's default value is returned, so callers always
                // get a status and never an exception.
                return m_cpsFarm.Cps.QueryLicenseServerStatus();
            }
            catch (Exception e)
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                return default(LicenseServerStatus);
            }
        }

        /// <summary>
        /// Server defaults kept in the same Cps group as the farm-wide settings above, and saved
        /// the same way.
        /// </summary>
        public bool EnableAutoClientReconnect
        {
            get { return m_cpsFarm.Cps.EnableAutoClientReconnect; }
            set { m_cpsFarm.Cps.EnableAutoClientReconnect = value; }
        }

        public bool LogReconnectionAttempts
        {
            get { return m_cpsFarm.Cps.LogReconnectionAttempts; }
            set { m_cpsFarm.Cps.LogReconnectionAttempts = value; }
        }

        public bool DiscardQueuedImages
        {
            get { return m_cpsFarm.Cps.DiscardQueuedImages; }
            set { m_cpsFarm.Cps.DiscardQueuedImages = value; }
        }

        public bool CacheImageForSmoothScrolling
        {
            get { return m_cpsFarm.Cps.CacheImageForSmoothScrolling; }
            set { m_cpsFarm.Cps.CacheImageForSmoothScrolling = value; }
        }

        public int MaximumGraphicsMemory
        {
            get { return m_cpsFarm.Cps.MaximumGraphicsMemory; }
            set { m_cpsFarm.Cps.MaximumGraphicsMemory = value; }
        }

        public DegradationBias DegradationBias
        {
            get { return m_cpsFarm.Cps.DegradationBias; }
            set { m_cpsFarm.Cps.DegradationBias = value; }
        }

        public bool NotifyUserOfDegradation
        {
            get { return m_cpsFarm.Cps.NotifyUserOfDegradation; }
            set { m_cpsFarm.Cps.NotifyUserOfDegradation = value; }
        }

        public bool IcaKeepAliveTimeoutEnabled
        {
            get { return m_cpsFarm.Cps.IcaKeepAliveTimeoutEnabled; }
            set { m_cpsFarm.Cps.IcaKeepAliveTimeoutEnabled = value; }
        }

        public int IcaKeepAliveTimeout
        {
            get { return m_cpsFarm.Cps.IcaKeepAliveTimeout; }
            set { m_cpsFarm.Cps.IcaKeepAliveTimeout = value; }
        }

        public bool MemoryOptimizationEnabled
        {
            get { return m_cpsFarm.Cps.MemoryOptimizationEnabled; }
            set { m_cpsFarm.Cps.MemoryOptimizationEnabled = value; }
        }

        public bool ContentRedirectionEnabled
        {
            get { return m_cpsFarm.Cps.ContentRedirectionEnabled; }
            set { m_cpsFarm.Cps.ContentRedirectionEnabled = value; }
        }

        public bool SessionTrapsEnabled
        {
            get { return m_cpsFarm.Cps.SessionTrapsEnabled; }
            set { m_cpsFarm.Cps.SessionTrapsEnabled = value; }
        }

        public bool LogonTrap
        {
            get { return m_cpsFarm.Cps.LogonTrap; }
            set { m_cpsFarm.Cps.LogonTrap = value; }
        }

        public bool LogoffTrap
        {
            get { return m_cpsFarm.Cps.LogoffTrap; }
            set { m_cpsFarm.Cps.LogoffTrap = value; }
        }

        public bool DisconnectTrap
        {
            get { return m_cpsFarm.Cps.DisconnectTrap; }
            set { m_cpsFarm.Cps.DisconnectTrap = value; }
        }

        public bool SessionLimitReached
        {
            get { return m_cpsFarm.Cps.SessionLimitReached; }
            set { m_cpsFarm.Cps.SessionLimitReached = value; }
        }

        public int SessionLimitPerServer
        {
            get { return m_cpsFarm.Cps.SessionLimitPerServer; }
            set { m_cpsFarm.Cps.SessionLimitPerServer = value; }
        }

        public bool EnableBrowserAcceleration
        {
            get { return m_cpsFarm.Cps.EnableBrowserAcceleration; }
            set { m_cpsFarm.Cps.EnableBrowserAcceleration = value; }
        }

        public bool JpegCompressionEnabled
        {
            get { return m_cpsFarm.Cps.JpegCompressionEnabled; }
            set { m_cpsFarm.Cps.JpegCompressionEnabled = value; }
        }

        public CompressionLevel JpegCompressionLevel
        {
            get { return m_cpsFarm.Cps.JpegCompressionLevel; }
            set { m_cpsFarm.Cps.JpegCompressionLevel = value; }
        }

        public bool VariableImageCompression
        {
            get { return m_cpsFarm.Cps.VariableImageCompression; }
            set { m_cpsFarm.Cps.VariableImageCompression = value; }
        }

        public bool FlashAccelerationEnabled
        {
            get { return m_cpsFarm.Cps.FlashAccelerationEnabled; }
            set { m_cpsFarm.Cps.FlashAccelerationEnabled = value; }
        }

        public FlashAnimationOptimization FlashAccelerationOptimizationLevel
        {
            get { return m_cpsFarm.Cps.FlashAccelerationOptimizationLevel; }
            set { m_cpsFarm.Cps.FlashAccelerationOptimizationLevel = value; }
        }

        public bool MultimediaAccelerationEnabled
        {
            get { return m_cpsFarm.Cps.MultimediaAccelerationEnabled; }
            set { m_cpsFarm.Cps.MultimediaAccelerationEnabled = value; }
        }

        public bool UseDefaultSpeedScreenBuffer
        {
            get { return m_cpsFarm.Cps.UseDefaultSpeedScreenBuffer; }
            set { m_cpsFarm.Cps.UseDefaultSpeedScreenBuffer = value; }
        }

        public int CustomSpeedScreenBufferSeconds
        {
            get { return m_cpsFarm.Cps.CustomSpeedScreenBufferSeconds; }
            set { m_cpsFarm.Cps.CustomSpeedScreenBufferSeconds = value; }
        }

        public bool VirtualIPLoggingEnabled
        {
            get { return m_cpsFarm.Cps.VirtualIPLoggingEnabled; }
            set { m_cpsFarm.Cps.VirtualIPLoggingEnabled = value; }
        }

        /// <summary>Health monitoring as the farm SDK's farm holds it.</summary>
        public bool EnableHmr
        {
            get { return m_cpsFarm.Hmr.Enabled; }
            set { m_cpsFarm.Hmr.Enabled = value; }
        }

        public ReadOnlyCollection<HmrTest> FarmSpecificHmrTests
        {
            // The farm's specific tests are the same list that HmrTests returns.
            get { return HmrTests; }
        }

        public ReadOnlyCollection<int> HmrSupportedActions
        {
            get { return HmrTest.ConvertFromSDK(m_cpsFarm.Hmr.Actions); }
        }

        /// <summary>Files are browsed on the server the console talks to, in its install folder.</summary>
        public string InstallDirectory
        {
            get
            {
                Obrotro.CpsSdk.Server server = ComServer;
                // null when the COM server is not in the inventory.
                return server == null ? null : server.Cps.InstallPath;
            }
        }

        public string FileBrowseServerName
        {
            // Files are browsed on the same upper-cased server name that the COM interface uses.
            get { return ComServerName; }
        }

        #endregion

        #region Saving

        /// <summary>A copy of the farm SDK object with the cmo's own state, to go back to on cancel.</summary>
        public override IMemento SaveState()
        {
            // The memento clones the farm object, so changes made after this call do not reach it.
            return new FarmCmoState(m_cpsFarm, base.SaveState());
        }

        public override bool RestoreState(IMemento stateObject)
        {
            // A memento not made by SaveState fails the cast with InvalidCastException.
            FarmCmoState state = (FarmCmoState)stateObject;
            // If the base state cannot be restored, the farm object is left as it is.
            if (!base.RestoreState(state.BaseMemento))
                return false;

            // The cmo now works on the memento's clone, which drops every change made since
            // SaveState.
            m_cpsFarm = state.Farm;
            return true;
        }

        /// <summary>Writes the farm's changed settings.</summary>
        public void CommitTransaction()
        {
            // Saves the pending changes of whichever SDK farm object is current.
            m_cpsFarm.Save();
        }

        /// <summary>After a commit: on success the farm and permissions are read again; on
        /// failure the unsaved changes are dropped by reading the farm again too.</summary>
        public void TransactionStatus(bool succeeded)
        {
            // The farm is read again whatever the outcome; succeeded only chooses the warning's
            // wording, e.g. false gives "after a failed commit".
            if (!Refresh())
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Tracer.Main.Warning("The farm {0} could not be read again after {1} commit.", Name, succeeded ? "a" : "a failed");
        }

        private class FarmCmoState : IMemento
        {
            public readonly IMemento BaseMemento;
            public readonly Obrotro.CpsSdk.Farm Farm;

            public FarmCmoState(Obrotro.CpsSdk.Farm farm, IMemento baseMemento)
            {
                BaseMemento = baseMemento;
                // Cloned here so that the memento does not share the live object the cmo keeps
                // editing.
                Farm = farm.Clone();
            }
        }

        #endregion

        /// <summary>
        /// The farm's virtual IP ranges, read from the farm on every get. Setting writes each
        /// range (a range without a UID is created) and deletes from the farm the ranges that the
        /// new list no longer holds.
        /// </summary>
        public ReadOnlyCollection<VirtualIPRange> VirtualIPRanges
        {
            get
            {
                List<VirtualIPRange> ranges = new List<VirtualIPRange>();
                // A ComMgr is created for this one read and disposed when the block ends.
                using (ComMgr comMgr = new ComMgr())
                {
                    foreach (MetaFrameCOM.IMetaFrameVIPRange com in ComFactory.GetVipRanges(comMgr, ComFactory.GetFarmCom(comMgr)))
                    {
                        VirtualIPRange range = new VirtualIPRange();
                        // Each range takes its values from the COM object and its UID from the
                        // farm, and starts clean.
                        range.CopyFromCom(this, com, false);
                        range.UID = ComFactory.GetVipRangeUid(comMgr, com).ID64;
                        range.IsDirty = false;
                        ranges.Add(range);
                    }
                }
                return new ReadOnlyCollection<VirtualIPRange>(ranges);
            }
            set
            {
                List<long> kept = new List<long>();
                using (ComMgr comMgr = new ComMgr())
                {
                    // A null value counts as an empty list, which ends with every range in the
                    // farm deleted.
                    foreach (VirtualIPRange range in value ?? new ReadOnlyCollection<VirtualIPRange>(new List<VirtualIPRange>()))
                    {
                        // UID 0 marks a new range to create; any other UID opens the existing
                        // range.
                        MetaFrameCOM.IMetaFrameVIPRange com = (range.UID == 0) ? ComFactory.CreateVipRange(comMgr) : ComFactory.GetVipRange(comMgr, range.UID);
                        range.CopyToCom(this, com);
                        com.SaveData();
                        // The UID is read back after saving, so a newly created range has the UID
                        // the farm gave it before the deletion pass runs.
                        range.UID = ComFactory.GetVipRangeUid(comMgr, com).ID64;
                        // The passed range objects are updated in place with their UID and clean
                        // flag.
                        range.IsDirty = false;
                        kept.Add(range.UID);
                    }
                    // Every farm range whose UID was not just saved is deleted: with ranges 5 and
                    // 7 in the farm and a list of 7 plus a new range saved as 9, the kept UIDs are
                    // 7 and 9, so range 5 is deleted.
                    foreach (MetaFrameCOM.IMetaFrameVIPRange com in ComFactory.GetVipRanges(comMgr, ComFactory.GetFarmCom(comMgr)))
                    {
                        if (!kept.Contains(ComFactory.GetVipRangeUid(comMgr, com).ID64))
                            com.Delete();
                    }
                }
            }
        }

        /// <summary>The farm's administrators, read from the farm on every call.</summary>
        public Collection<SimpleUser> FarmAdministrators
        {
            get
            {
                // A new collection on every call; changing it does not change the farm's
                // administrators.
                Collection<SimpleUser> admins = new Collection<SimpleUser>();
                using (ComMgr comMgr = new ComMgr())
                {
                    foreach (MetaFrameCOM.IMetaFrameAdministrator4 admin in ComFactory.GetAdminsForFarm(comMgr))
                    {
                        SimpleUser user = new SimpleUser();
                        user.MfAAType = admin.AAType;
                        user.AAName = admin.AAName;
                        user.MfAccountType = admin.AccountType;
                        user.AccountName = admin.AccountName;
                        user.IsDirty = false;
                        admins.Add(user);
                    }
                }
                return admins;
            }
        }

        /// <summary>A negative UID, unique in the farm, for a folder that has no farm object.</summary>
        public long GetNextFakeUID()
        {
            // Interlocked makes the decrement atomic, so concurrent callers never get the same
            // value: the first call gives -1, the next -2, and none gives the uninitialized UID 0.
            return Interlocked.Decrement(ref m_lastFakeUID);
        }
    }
}
