/*
 * Turns a console tree of farm, server, server-folder and application nodes into per-farm Cmo
 * objects and lookups. Where it can, it then gives each farm its SDK server objects, a monitoring
 * configuration subtree and a background data load. Discover does this in two passes. First a
 * recursive walk creates farm Cmos and records servers and applications in a
 * DiscoveryDataCollector that lasts only for the run. Then a per-farm pass reads that collector,
 * reports errors one farm at a time and hands each farm's unstructured Cmos to the discovery
 * callback. The farm map and the per-farm lookups outlive the run and serve later event handlers,
 * alert raising and view refreshes. Events pass through one EventManager, which Pause, Resume and
 * Dispose control.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.WMI;
using Obrotro.CpsSdk;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.DWExtension.EventQueue;
using Obrotro.CMI.DWExtension.SortComparers;
using Obrotro.CMI.DWExtension.Interfaces;

namespace Obrotro.CMI.DWExtension
{
    /// <summary>
    /// Discovery state for one extension: it is rebuilt by each Discover call, and callers use it
    /// afterwards to look up farms, raise alerts, refresh views after local additions and tear down
    /// per-farm resources.
    /// </summary>
    class DiscoveryState : IFeatureDiscoveryState, ICommonDiscoveryState, IDisposable
    {
        /// <summary>
        /// Maps a farm name to the Cmo of the first SERVERFOLDER node met under that farm during
        /// the tree walk. Later folders for the same farm are ignored. It is cleared at the start
        /// of every Discover.
        /// </summary>
        private Dictionary<string, ICmo> m_topLevelServerFolderCmos = new Dictionary<string, ICmo>();
        /// <summary>
        /// Farm name to farm Cmo, filled by the tree walk and cleared at the start of Discover. A
        /// second FARM node with the same name replaces the first entry. The farm still stays in
        /// the per-run farm list.
        /// </summary>
        private Dictionary<string, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo> m_farms = new Dictionary<string, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo>();
        /// <summary>
        /// Owning extension; supplies the framework for error reporting and view refreshes, the SDK
        /// error handler, the discovery manager and the connection and PSE data services.
        /// </summary>
        private DWCmiExtension m_extension;
        /// <summary>
        /// Single event manager for this state. Both event proxies below are created from it, so
        /// pausing it holds back their events until it is unpaused.
        /// </summary>
        private EventManager m_cpssdkEventManager = new EventManager();
        /// <summary>
        /// Server Cmos reported through ProcessAddedCmos. ProcessViewUpdates reads them to choose
        /// which farms need a view refresh, and Pause and ProcessViewUpdates clear the list.
        /// </summary>
        private List<Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo> m_serverCmosAddedDuringLocalDiscovery = new List<Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo>();
        /// <summary>
        /// Per-run collector. It is created at the start of Discover and set to null when the run
        /// ends or the tree walk fails. Code that reads it must run inside Discover.
        /// </summary>
        private DiscoveryDataCollector m_discoveryDataCollector;
        /// <summary>
        /// Proxy that delivers RaiseAlertsEvent of this object through the event manager to
        /// ActuallyRaiseAlerts.
        /// </summary>
        private EventProxy<RaiseAlertsArgs> m_raiseAlertsHandler;

        /// <summary>
        /// Proxy on the PSE basic data service's BasicServerDataUpdated event; its deliveries go to
        /// BasicServerDataUpdated.
        /// </summary>
        EventProxy<InterExtensionCommunication.PSE.BasicServerDataUpdatedEventArgs> m_basicDataUpdatedHandler;

        // Debugging aid
        DateTime m_timerStart;


        #region constructionDestruction

        /// <summary>
        /// Event payload that carries the collection of alert Cmos from RaiseAlerts to
        /// ActuallyRaiseAlerts.
        /// </summary>
        public class RaiseAlertsArgs : EventArgs
        {
            private CollectionOfICmo m_alerts;

            public RaiseAlertsArgs(CollectionOfICmo alerts)
            {
                m_alerts = alerts;
            }

            public CollectionOfICmo Alerts
            {
                get { return m_alerts; }
            }
        }
        
        /// <summary>
        /// Wires two event paths through the event manager. Alerts raised on this object go to
        /// ActuallyRaiseAlerts, and basic-data updates from the PSE service go to
        /// BasicServerDataUpdated. Dispose unhooks both.
        /// </summary>
        public DiscoveryState(DWCmiExtension extension)
        {
            m_extension = extension;
            // The proxy is bound to this object's own event by the name "RaiseAlertsEvent".
            // RaiseAlerts therefore reaches the discovery manager only through the queue.
            m_raiseAlertsHandler = EventQueue.CreateEventProxy<RaiseAlertsArgs>(this, "RaiseAlertsEvent");
            m_raiseAlertsHandler.EventReceived += ActuallyRaiseAlerts;

            m_basicDataUpdatedHandler = EventQueue.CreateEventProxy<InterExtensionCommunication.PSE.BasicServerDataUpdatedEventArgs>(extension.PseBasicDataService, "BasicServerDataUpdated");
            m_basicDataUpdatedHandler.EventReceived += BasicServerDataUpdated;
        }

        /// <summary>
        /// Routes a basic-data update to the matching server Cmo. The farm is found by name in
        /// m_farms and the server by name in that farm's PseServers. An update for an unknown farm
        /// or server is dropped silently.
        /// </summary>
        void BasicServerDataUpdated(object source, InterExtensionCommunication.PSE.BasicServerDataUpdatedEventArgs args)
        {
            Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm;
            Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server;
            if (m_farms.TryGetValue(args.FarmName, out farm) &&
                farm.DiscoveredObjectsLookup.PseServers.TryGetValue(args.ServerName, out server))
            {
                server.BasicDataUpdated();
            }
        }

        /// <summary>
        /// Forwards activation to every PSE server Cmo of every farm found by the last Discover. A
        /// farm with no servers contributes nothing.
        /// </summary>
        internal void StateIsNowActive()
        {
            foreach (var farm in m_farms.Values)
            {
                foreach (var server in farm.DiscoveredObjectsLookup.PseServers.Values)
                {
                    server.StateIsNowActive();
                }
            }
        }

        #endregion

        #region not-part-of-interface
        /// <summary>
        /// Returns the SERVERFOLDER Cmo recorded for the farm by AddServerFolder. An unknown farm
        /// name makes the dictionary indexer throw KeyNotFoundException rather than return null.
        /// </summary>
        internal ICmo GetTopLevelServerFolderForFarm(string farmName)
        {
            return m_topLevelServerFolderCmos[farmName];
        }

        /// <summary>
        /// Read through the extension on each access, so the abort flag checked in Discover is
        /// always the manager's current one.
        /// </summary>
        private FeatureDiscoveryManager DiscoveryManager
        {
            get { return m_extension.DiscoveryManager; }
        }
        public EventManager EventQueue
        {
            get { return this.m_cpssdkEventManager; }
        }

        /// <summary>
        /// Get the Farm that has the name farmName
        /// </summary>
        /// <param name="farmName"></param>
        /// <returns>The farm or null</returns>
        internal Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo GetFarm(string farmName)
        {
            // Returns null both for a null name and for a name that the last Discover did not
            // record. The explicit null check avoids the ArgumentNullException that the dictionary
            // would throw.
            if ((null != farmName) && (m_farms.ContainsKey(farmName)))
            {
                return m_farms[farmName];
            }
            return null;
        }

        /// <summary>
        /// Live view of the farm map's values, so it reflects any later Discover or Clear.
        /// </summary>
        internal ICollection<Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo> DiscoveredFarms
        {
            get { return m_farms.Values; }
        }
        #endregion

        #region Event Handlers

        public void ProcessMovedCmos(CollectionOfICmo cmos)
        {
        }

        /// <summary>
        /// Handles Cmos added outside a full discovery. Each server Cmo is remembered for a later
        /// view refresh and bound to its SDK server object within its farm. Other Cmo types are
        /// ignored.
        /// </summary>
        public void ProcessAddedCmos(CollectionOfICmo cmos)
        {
            foreach (ICmo cmo in cmos)
            {
                if (cmo is Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo)
                {
                    Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo = cmo as Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo;
                    // The server is recorded before its SDK lookup. A server whose lookup fails is
                    // still refreshed by ProcessViewUpdates.
                    m_serverCmosAddedDuringLocalDiscovery.Add(serverCmo);

                    try
                    {
                        // Looks the server up in its farm's SDK object by ImaUID and then
                        // registers a new tree node in the farm's lookup. Both steps depend on
                        // FarmCmo already having an SDK object.
                        serverCmo.SdkObject = serverCmo.FarmCmo.SdkObject.GetObject<Obrotro.CpsSdk.Server>(new Obrotro.CpsSdk.TypedKey<Obrotro.CpsSdk.Server>(serverCmo.ImaUID));
                        serverCmo.FarmCmo.DiscoveredObjectsLookup.AddNode(new CmoTreeNode(serverCmo));
                    }
                    catch (Exception exp)
                    {
                        // After the first failure the method returns, so any later Cmos in the
                        // same collection are not processed.
                        m_extension.SDKErrorHandler.HandleSdkException(exp);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for a single node added under a known top-level node. The top-level node's
        /// Cmo name is used as the farm name. The result is whatever AddCmoIfNecessary creates, or
        /// null.
        /// </summary>
        public Object AddCmoOrTreeNode(CmoTreeNode node, CmoTreeNode topLevelNode, StringCollection path)
        {
            // If the name matches no discovered farm, GetFarm yields null. The add helpers then
            // pass a null farm on to the Cmo constructors.
            return AddCmoIfNecessary(node, GetFarm(topLevelNode.Cmo.Name));
        }

        public void DeleteStructuredCmos(CollectionOfICmo cmos)
        {
        }

        /// <summary>
        /// Deletes only Cmos that implement IDiscoveryDelete; any other Cmo in the collection is
        /// left untouched.
        /// </summary>
        public void DeleteUnstructuredCmos(CollectionOfICmo cmos)
        {
            foreach (ICmo cmo in cmos)
            {
                IDiscoveryDelete deletable = cmo as IDiscoveryDelete;
                if (null != deletable)
                {
                    deletable.Delete();
                }
            }
        }

        /// <summary>
        /// Runs a full discovery. Both maps are reset and a fresh collector is built. The tree is
        /// then walked once to create the farm, server and application Cmos. After that each farm
        /// is finished separately, so one farm's failure is reported under its own name and the
        /// next farm is still attempted. The total time is traced however the method exits.
        /// </summary>
        public void Discover(FeatureDiscoveryCallback discoveryCallback, string productLocalisedName, CmoTreeNode cmoTree)
        {
            DateTime start = DateTime.Now;
            
            #region log
            DwTrace.WriteLine(">>> Starting Discovery Operation");
            #endregion

            // Both maps are cleared before the walk, so lookups made during the walk never see
            // farms from an earlier run.
            m_topLevelServerFolderCmos.Clear();
            m_farms.Clear();

            try
            {
                // The collector must exist before the walk: ExamineFeatureTreeAndCreateNodes and
                // InitialiseServerSdkObjectsAndAddToFarm both write to or read from it.
                m_discoveryDataCollector = new DiscoveryDataCollector();

                // An abort before the walk returns without touching the tree. The finally block
                // still logs the duration.
                if (this.DiscoveryManager.DiscoveryAborted)
                {
                    return;
                }

                // Filled by the walk with new farm tree nodes, in the order their FARM nodes are
                // met. The second pass and its callbacks follow the same order.
                List<CmoTreeNode> farms = new List<CmoTreeNode>();
                try
                {
                    // This first pass walks the whole tree. Any exception reports a single
                    // discovery error and ends the run before any farm callback.
                    // The console's tree stands for no object itself: the walk starts at its top nodes.
                    foreach (CmoTreeNode top in cmoTree.Children)
                    {
                        ExamineFeatureTreeAndCreateNodes(top, farms, null);
                    }
                }
                catch (Exception exp)
                {
                    #region Unexpected Exception Handling
                    StringCollection errorDetails = new StringCollection();
                    errorDetails.Add(exp.Message);
                    m_extension.Framework.AddDiscoveryError(LocalisedString.Load("$DiscoveryError"), errorDetails, ErrorType.Error);
                    // The collector is dropped before returning, so nothing from a failed walk is
                    // used.
                    m_discoveryDataCollector = null;
                    DwTrace.WriteLine("Error examining feature tree and creating nodes!");
                    DwTrace.Exception(exp);
                    return;
                    #endregion
                }
                // Second pass, one farm at a time. Any exception other than NotSupportedException
                // becomes a discovery error named after that farm, and the loop moves to the next
                // farm.
                foreach (CmoTreeNode farmNode in farms)
                {
                    try
                    {
                        CpsSdk.ServerCollection serverCollection = null;
                        try
                        {
                            // The SDK handler decides whether a failure here can be tolerated.
                            // Only the ObdaFailureHandled outcome lets the farm continue, with a
                            // null server collection. Any other outcome rethrows into the per-farm
                            // catch below.
                            serverCollection = InitialiseServerSdkObjectsAndAddToFarm(farmNode);
                        }
                        catch (System.Exception e)
                        {
                            if (m_extension.SDKErrorHandler.HandleSdkException(e, false).ExceptionState !=
                                SdkExceptionHandledState.ObdaFailureHandled)
                            {
                                throw e;
                            }
                        }
                        // The monitoring configuration subtree is built only when the farm's
                        // privilege set-up succeeds. A failed set-up records a permissions error
                        // but still lets the farm reach the callback.
                        bool ok = (farmNode.Cmo as Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo).SetUpPrivilegesCom();
                        if (!ok)
                        {
                            StringCollection errorDetails = new StringCollection();
                            errorDetails.Add(LocalisedString.Load("$FarmPermissionsDiscoveryErrorDetails", farmNode.Cmo.Name));
                            m_extension.Framework.AddDiscoveryError(LocalisedString.Load("$FarmPermissionsDiscoveryError", farmNode.Cmo.Name), errorDetails, ErrorType.Error);
                        }
                        else
                        {
                            // discover monitoring config node
                            DiscoverMonitoringConfigurationTree(farmNode);
                        }
                        // An abort is checked after each farm's set-up. A farm that has just been
                        // set up then gets neither a background load nor a callback.
                        if (this.DiscoveryManager.DiscoveryAborted)
                        {
                            return;
                        }
                        if (serverCollection != null)
                        {
                            // The slower property loads run on the thread pool with the farm as
                            // lock object. The callback below does not wait for them.
                            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(LoadServerDataInBackground),
                                new LoadServerData(serverCollection, (farmNode.Cmo as Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo)));
                        }
                        bool more = false;
                        // Hands the farm node and the Cmos the walk recorded for this farm name to
                        // the discovery manager. A farm with none gets an empty collection.
                        discoveryCallback(farmNode, m_discoveryDataCollector.GetUnstructuredCmosFor(farmNode.Cmo.Name), out more);
                    }
                    catch (NotSupportedException notsup)
                    {
                        // A NotSupportedException from any step above skips the rest of that farm
                        // without recording a discovery error.
                        DwTrace.WriteLine("Caught NotSupportedException - ignoring error: " + notsup.Message);
                    }
                    catch (Exception exp)
                    {
                        #region Unexpected Exception Handling
                        StringCollection errorDetails = new StringCollection();
                        errorDetails.Add(exp.Message);
                        m_extension.Framework.AddDiscoveryError(LocalisedString.Load("$FarmDiscoveryError", farmNode.Cmo.Name), errorDetails, ErrorType.Error);
                        DwTrace.WriteLine("Error Initialising Farm " + farmNode.Cmo.Name);
                        DwTrace.Exception(exp);
                        #endregion
                    }
                }

                // The collector is released only after every farm has been processed, because
                // InitialiseServerSdkObjectsAndAddToFarm reads it by global object identifier.
                m_discoveryDataCollector = null;

            }
            finally
            {
                #region log
                TimeSpan duration = DateTime.Now.Subtract(start);
                DwTrace.WriteLine("<<< Finished Discovery Operation : Total Time (MilliSeconds) = {0}", duration.TotalMilliseconds);
                #endregion
            }
        }

        /// <summary>
        /// Keeps only the first SERVERFOLDER seen per farm name; no Cmo is returned, so folders
        /// never become unstructured Cmos.
        /// </summary>
        void AddServerFolder(CmoTreeNode node, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo)
        {
            if (!m_topLevelServerFolderCmos.ContainsKey(farmCmo.Name))
            {
                m_topLevelServerFolderCmos.Add(farmCmo.Name, node.Cmo);
            }
        }

        /// <summary>
        /// Creates an application Cmo and registers it in the farm's FarmApplications under its
        /// CommonAppUID. Any exception, including a duplicate UID in the dictionary Add, makes the
        /// method return null. The node is then not recorded as unstructured.
        /// </summary>
        ICmo AddApplication(CmoTreeNode node, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo)
        {
            try
            {
                Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo appCmo = new Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo(node.Cmo, farmCmo);

                // The lock uses the dictionary's SyncRoot, so writers that use the same convention
                // cannot modify FarmApplications at the same time.
                lock (((System.Collections.ICollection)farmCmo.DiscoveredObjectsLookup.FarmApplications).SyncRoot)
                {
                    farmCmo.DiscoveredObjectsLookup.FarmApplications.Add(appCmo.CommonAppUID, appCmo);
                }
                return appCmo;
            }
            catch (Exception)
            {
                // do nothing with the exception for the moment (untill we do element discovery)
            }
            return null;
        }

        /// <summary>
        /// Creates a server Cmo and registers it in the farm's PseServers under its name. A
        /// duplicate name makes Add throw, the exception is swallowed and null is returned. Only
        /// the first server with a given name is kept.
        /// </summary>
        ICmo AddServer(CmoTreeNode node, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo)
        {
            try
            {
                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo = new Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo(node.Cmo, farmCmo);
                // PseServers is locked by its SyncRoot here.
                // InitialiseServerSdkObjectsAndAddToFarm uses the same lock while it iterates and
                // reads the collection.
                lock (((System.Collections.ICollection)farmCmo.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    farmCmo.DiscoveredObjectsLookup.PseServers.Add(serverCmo.Name, serverCmo);
                }
                return serverCmo;
            }
            catch (Exception)
            {
                // do nothing with the exception for the moment (untill we do element discovery)
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the node's type name. SERVER and MFAPP produce a Cmo. SERVERFOLDER is only
        /// recorded and yields null. Any other type, FARM included, yields null.
        /// </summary>
        ICmo AddCmoIfNecessary(CmoTreeNode node, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo)
        {
            if (null == node)
            {
                return null;
            }
            ICmo addedCmo = null;

            // The match is on exact, case-sensitive type names; a name not listed falls through
            // and nothing is created.
            switch (node.Cmo.CboType.Name)
            {
                case "SERVERFOLDER":
                    AddServerFolder(node, farmCmo);
                    break;
                case "SERVER":
                    addedCmo = AddServer(node, farmCmo);
                    break;

                case "MFAPP":
                    addedCmo = AddApplication(node, farmCmo);
                    break;

            }

            return addedCmo;
        }


        /// <summary>
        /// Depth-first walk that carries the nearest enclosing farm down the tree. For example, a
        /// SERVER node under a FARM named A is added to A's PseServers and recorded as an
        /// unstructured Cmo under "A".
        /// </summary>
        void ExamineFeatureTreeAndCreateNodes(CmoTreeNode parent, List<CmoTreeNode> farms, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo currentFarmCmo)
        {
            if (null == parent)
            {
                return;
            }

            // A FARM node starts a new farm scope. Its descendants are attached to this farm until
            // a nested FARM replaces it.
            if ("FARM" == parent.Cmo.CboType.Name)
            {
                // The farm Cmo gets a fresh tree node of its own rather than the console's node.
                // Monitoring configuration children are added to that fresh node later, and the
                // farm Cmo keeps a back-reference to it.
                var farmCmo = new Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo(parent.Cmo, m_extension, this);
                var farm = new CmoTreeNode(farmCmo);
                farmCmo.CmoTreeNode = farm;
                farms.Add(farm);
                currentFarmCmo = farmCmo;
                // Indexer assignment, so a repeated farm name overwrites the earlier entry instead
                // of throwing.
                m_farms[farmCmo.Name] = farmCmo;
                m_discoveryDataCollector.AddStructuredFarmTreeNode(farm);
            }

            // Runs for the FARM node itself as well, where it returns null because FARM has no
            // case in AddCmoIfNecessary.
            ICmo topLevelCmo = AddCmoIfNecessary(parent, currentFarmCmo);
            if (null != topLevelCmo)
            {
                // The new Cmo is wrapped in its own node and filed under the farm's name and its
                // global object identifier. A duplicate identifier makes the collector's Add
                // throw, and Discover's first pass reports that as a discovery error.
                m_discoveryDataCollector.AddUnstructuredCmoTreeNode(currentFarmCmo.Name, new CmoTreeNode(topLevelCmo));
            }

            // Children of a ZONEFOLDER node are not walked, so nothing below a zone folder is
            // discovered.
            if (!(parent.Cmo.CboType.Name.Equals("ZONEFOLDER")))
            {
                foreach (CmoTreeNode child in parent.Children)
                {
                    ExamineFeatureTreeAndCreateNodes(child, farms, currentFarmCmo);
                }
            }
        }

        /// <summary>
        /// Discovers all monitoring configuration nodes that apply to this farm
        /// </summary>
        /// <param name="farmNode"></param>
        void DiscoverMonitoringConfigurationTree(CmoTreeNode farmNode)
        {
            try
            {
                #region log
                DwTrace.WriteLine(">>> Discovering Monitoring Configuration Tree");
                #endregion
                Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo = farmNode.Cmo as Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;
                // FarmVersion is set by InitialiseServerSdkObjectsAndAddToFarm from the highest RM
                // server version. A farm with no RM servers keeps Unknown and gets no monitoring
                // configuration node.
                if (farmCmo.FarmVersion > CpsVersion.Unknown)
                {
                    /* create top level monitoring cmo */
                    MonitoringConfigCmo monitoringConfigCmo = new MonitoringConfigCmo(farmCmo, m_extension);
                    CmoTreeNode monitoringConfigNode = new CmoTreeNode(monitoringConfigCmo);
                    monitoringConfigCmo.CmoTreeNode = monitoringConfigNode;
                    farmNode.AddChild(monitoringConfigNode);
                    #region log
                    DwTrace.WriteLine("Created Top Level Monitoring Config Node");
                    #endregion
                    /* create farm monitoring node */
                    FarmMonitoringConfigCmo farmMonitoringConfigCmo = new FarmMonitoringConfigCmo(farmCmo, m_extension);
                    CmoTreeNode farmMonitoringConfigNode = new CmoTreeNode(farmMonitoringConfigCmo);
                    farmMonitoringConfigCmo.CmoTreeNode = farmMonitoringConfigNode;
                    monitoringConfigNode.AddChild(farmMonitoringConfigNode);

                    #region log
                    DwTrace.WriteLine("Created Farm Monitoring Config Node");
                    #endregion

                    /* create server monitoring node */
                    PLVPermissions perms = new PLVPermissions(CpsVersion.Unknown, CpsVersion.Ohio,
                        DWPermissions.MFPrivilegeViewKcAlertConfig,
                        DWPermissions.MFPrivilegeEditKcAlertConfig);
                    // The view check evaluates the permission set against this farm. The server
                    // monitoring subtree is skipped when the user may not view it.
                    PLVContext context = new PLVContext(farmCmo);
                    CmoTreeNode serverMonitoringNode = null;
                    if (PLVCheck.PermittedToView(perms, context))
                    {
                        ServerMonitoringCmo serverMonitoringCmo = new ServerMonitoringCmo(farmCmo, m_extension);
                        serverMonitoringNode = new CmoTreeNode(serverMonitoringCmo);
                        #region log
                        DwTrace.WriteLine("Created Server Monitoring Config Node");
                        #endregion
                        // found the server monitoring node - now discover the default profile node and the folders/profiles below it
                        ServerDefaultMonitoringConfigCmo serverDefaultProfileCmo = new ServerDefaultMonitoringConfigCmo(farmCmo, m_extension);
                        // only add it to the tree if we could retrieve it
                        if (serverDefaultProfileCmo.SdkObject != null)
                        {
                            // The server monitoring node is attached to the tree only once the
                            // default profile's SDK object exists. An unusable profile leaves
                            // nothing half-built.
                            monitoringConfigNode.AddChild(serverMonitoringNode);
                            CmoTreeNode serverDefaultProfileNode = new CmoTreeNode(serverDefaultProfileCmo);
                            serverDefaultProfileCmo.CmoTreeNode = serverDefaultProfileNode;
                            serverMonitoringNode.AddChild(serverDefaultProfileNode);
                            farmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo = serverDefaultProfileCmo;
                            farmCmo.DiscoveredObjectsLookup.AddNode(serverDefaultProfileNode);
                            #region log
                            DwTrace.WriteLine("Created Server Default Configuration Node");
                            #endregion
                        }
                        else
                        {
                            // Resetting to null tells DiscoverMonitoringProfileFolders to create
                            // its own server monitoring node if it finds visible profile folders.
                            serverMonitoringNode = null;
                        }
                    }

                    // discover the monitoring profile folders and cached monitoring profiles for this farm
                    DiscoverMonitoringProfileFolders(farmCmo, serverMonitoringNode, monitoringConfigNode);
                }
                else
                {
                    DwTrace.WriteLine("No RM servers found - no Monitoring Configuration node created");
                }
            }
            finally
            {
                #region log
                DwTrace.WriteLine("<<< Finished Discovering Monitoring Configuration Tree");
                #endregion
            }
        }

        /// <summary>
        /// Populates <paramref name="serverMonitoringNode"/> (if required) with the monitoring profile folders and cached monitoring profiles from the farm Cmo object
        /// </summary>
        /// <param name="farmCmo">farm data object to discover server monitoring nodes in</param>
        /// <param name="serverMonitoringNode">serverMonitoring node to examine - this may be null in which case we create it</param>
        /// <param name="monitoringConfigNode">container node for all monitoring related data</param>
        void DiscoverMonitoringProfileFolders(Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo, CmoTreeNode serverMonitoringNode, CmoTreeNode monitoringConfigNode)
        {
            DateTime start = DateTime.Now;
            try
            {
                #region log
                // Builds the folder and profile subtree. Every folder and profile node is first
                // registered in the farm's lookup. The nodes are linked from the root folder only
                // after all of them exist, so the SDK's enumeration order does not matter.
                DwTrace.WriteLine(">>> Discovery monitoring profile folders");
                #endregion
                CmoTreeNode rootProfileNode = null;
                MonitoringProfileFolderCollection profileFolders;
                // load all the monitoring profile folders and cached monitoring profiles
                try
                {
                    //select all the folders that we can see
                    profileFolders = (MonitoringProfileFolderCollection)farmCmo.SdkObject.EnumObjects<MonitoringProfileFolder>();
                }
                catch (Exception exp)
                {
                    #region log
                    DwTrace.WriteLine("Error enumerating monitoring profile folders!");
                    DwTrace.Exception(exp);
                    #endregion
                    return;
                }
                //check if we see the root
                bool foundRoot = false;
                // Scans every folder instead of stopping at the first root; any visible folder
                // flagged as root is enough.
                foreach (MonitoringProfileFolder folder in profileFolders)
                {
                    if (folder.IsRootFolder)
                    {
                        foundRoot = true;
                    }
                }
                //if we can't see the root, stop
                if (!foundRoot || profileFolders.Count == 0)
                {
                    #region log
                    DwTrace.WriteLine("Insufficient OBDA permission to see root monitoring profile folder");
                    #endregion
                    return;
                }
                // create a server monitoring node to stick all this data under if this farm doesn't have any RM servers
                if (null == serverMonitoringNode)
                {
                    // A fresh server monitoring node is added under the container only when the
                    // caller had none, so the profile folders always have a parent.
                    ServerMonitoringCmo cmo = new ServerMonitoringCmo(farmCmo, m_extension);
                    serverMonitoringNode = new CmoTreeNode(cmo);
                    monitoringConfigNode.AddChild(serverMonitoringNode);
                }
                // Every visible folder is registered by key. Only the root is attached here;
                // sub-folders are attached later by ConnectProfileNodes.
                foreach (MonitoringProfileFolder folder in profileFolders)
                {
                    /* create monitoring profile folder cmo */
                    MonitoringProfileFolderCmo folderCmo = new MonitoringProfileFolderCmo(farmCmo, folder, m_extension);
                    CmoTreeNode folderNode = new CmoTreeNode(folderCmo);
                    folderCmo.CmoTreeNode = folderNode;
                    // Registration lets ConnectProfileNodes find this node later by the SDK typed
                    // key of its folder.
                    farmCmo.DiscoveredObjectsLookup.AddNode(folderNode);
                    #region log
                    DwTrace.WriteLine("Created monitoring profile folder {0}", folder.Name);
                    #endregion
                    // Attachment is decided by the Cmo's RootFolder property, not the SDK folder's
                    // IsRootFolder flag used in the visibility check above.
                    if (folderCmo.RootFolder)
                    {
                        // this is the root folder - stick it in the tree now
                        // if this folder is NOT the root folder we wait until we've got all of the folders before attempting to connect lower level folder nodes
                        // to their parents - this is to avoid having to re-order the profile folders so that we can guarantee that we always add a parent node before
                        // its child node
                        serverMonitoringNode.AddChild(folderNode);
                        // Kept as the start point for ConnectProfileNodes and SortFolderNodes.
                        rootProfileNode = folderNode;
                    }
                }

                /* create monitoring profile cmos */
                CpsSdk.MonitoringProfileCollection monitoringProfiles;
                // A failure here goes to the SDK error handler and returns. The folders registered
                // above then stay unlinked below the root.
                try
                {
                    monitoringProfiles = (MonitoringProfileCollection)farmCmo.SdkObject.EnumObjects<CpsSdk.MonitoringProfile>();
                }
                catch (Exception exp)
                {
                    m_extension.SDKErrorHandler.HandleSdkException(exp);
                    return;
                }
                // Each profile is registered by key for linking. Its name is recorded in the farm
                // lookup, and no node is attached to the tree yet.
                foreach (MonitoringProfile profile in monitoringProfiles)
                {
                    MonitoringProfileCmo profileCmo = new MonitoringProfileCmo(farmCmo, profile, m_extension);
                    #region log
                    DwTrace.WriteLine("Created monitoring profile {0}", profile.Name);
                    #endregion
                    CmoTreeNode profileNode = new CmoTreeNode(profileCmo);
                    profileCmo.CmoTreeNode = profileNode;
                    farmCmo.DiscoveredObjectsLookup.AddNode(profileNode);
                    farmCmo.DiscoveredObjectsLookup.AddProfileName(profileCmo.Name);
                }
                // Links the registered folders and profiles from the root down, following the
                // SDK's own parent-to-child keys.
                ConnectProfileNodes((MonitoringProfileFolderCmo)rootProfileNode.Cmo);
                // Sorting runs after linking, so each level is ordered once, with all its children
                // present.
                SortFolderNodes(rootProfileNode);
            }
            finally
            {
                #region log
                TimeSpan duration = DateTime.Now.Subtract(start);
                DwTrace.WriteLine("<<< Finished Discovering monitoring profile folders : Time ms = {0}", duration.TotalMilliseconds);
                #endregion
            }
        }

        /// <summary>
        /// Attach the discovered sub-folder nodes (recursively) and profile nodes of a folder to the folder's tree node
        /// </summary>
        /// <param name="parentFolderCmo"></param>
        void ConnectProfileNodes(MonitoringProfileFolderCmo parentFolderCmo)
        {
            CmoTreeNode childFolderNode;
            // Follows the parent's sub-folder keys from the SDK. A key with no registered node,
            // for example a folder the user cannot see, is skipped, and so is everything below it.
            foreach (TypedKey<MonitoringProfileFolder> folderKey in parentFolderCmo.SdkObject.SubFolderTypedKeys)
            {
                childFolderNode = parentFolderCmo.FarmCmo.DiscoveredObjectsLookup.GetNode(folderKey);
                if (null != childFolderNode)
                {
                    parentFolderCmo.CmoTreeNode.AddChild(childFolderNode);
                    // Recursion is depth-first, so a whole branch is linked before the next
                    // sibling folder.
                    ConnectProfileNodes((MonitoringProfileFolderCmo)childFolderNode.Cmo);
                }
            }

            CmoTreeNode childProfileNode;
            // Profiles are linked after sub-folders, but only as direct children of this folder.
            // Profiles without a registered node are skipped.
            foreach (TypedKey<MonitoringProfile> profileKey in parentFolderCmo.SdkObject.MonitoringProfileTypedKeys)
            {
                childProfileNode = parentFolderCmo.FarmCmo.DiscoveredObjectsLookup.GetNode(profileKey);
                if (null != childProfileNode)
                {
                    parentFolderCmo.CmoTreeNode.AddChild(childProfileNode);
                }
            }
        }
        /// <summary>
        /// Re-arrange the order of the cmo tree - profile folders always above profiles - both in alphabetical order
        /// </summary>
        /// <param name="rootNode"></param>
        void SortFolderNodes(CmoTreeNode rootNode)
        {
            // Each level is sorted with the shared comparer before the method recurses into it.
            // Every node of the subtree, leaves included, gets its own Children sorted.
            rootNode.Children.Sort(MpfAndMpComparer.Instance);
            foreach (CmoTreeNode node in rootNode.Children)
            {
                SortFolderNodes(node);
            }
        }

        /// <summary>
        /// Tracing helper. StopTimer measures from the most recent StartTimer call on this
        /// instance, whichever thread made that call.
        /// </summary>
        void StartTimer(string message)
        {
            #region log
            DwTrace.WriteLine(">>>> Start Timer: {0}", message);
            #endregion
            m_timerStart = DateTime.Now;
        }

        /// <summary>
        /// Logs the time elapsed since the last StartTimer. The message passed here is logged as-is
        /// and is not matched to the start call's message.
        /// </summary>
        void StopTimer(string message)
        {
            TimeSpan duration;
            DateTime timerStop = DateTime.Now;

            duration = timerStop.Subtract(m_timerStart);
            #region log
            DwTrace.WriteLine(">>>> Stop Timer: {0} : Time ms: {1}", message, duration.TotalMilliseconds);
            #endregion
        }

        /// <summary>
        /// Initialise all Server Sdk objects
        /// Also determines the farm version so the rest of the service uses the correct sdk object
        /// </summary>
        /// <param name="farm">farm cmo tree node</param>
        /// <returns>The collection containing all the SDK servers for this farm</returns>
        CpsSdk.ServerCollection InitialiseServerSdkObjectsAndAddToFarm(CmoTreeNode farm)
        {
            // Loads the farm's SDK server objects and binds each PSE server Cmo to its match by
            // UID. It then computes the farm version and starts a perfmon load for the connection
            // server. The collection is returned for the background load that Discover queues.
            DateTime start = DateTime.Now;

            CpsSdk.ServerCollection servers = null;

            try
            {
                #region log
                DwTrace.WriteLine(">>> Initialising Server SDK objects.");
                #endregion

                Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo = (Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo)farm.Cmo;

                // Reload SDK object, just in case we created the local farm ourselves first - and if the user changes the admin folder things should be refreshed
                StartTimer("Loading Server SDK Objects");
                // Enumerated fresh on every discovery, so server objects from a previous run are
                // not reused.
                servers = (CpsSdk.ServerCollection)farmCmo.SdkObject.EnumObjects<CpsSdk.Server>();
                StopTimer("Finished Loading SDK Objects");

                // A null enumeration is turned into an exception. Discover's per-farm handling
                // then deals with it like any other SDK failure.
                if (null == servers)
                {
                    throw new System.ApplicationException(LocalisedString.Load("$ServerSDKError"));
                }

                StartTimer("Loading RM Server Data");
                // This property group is loaded synchronously, before server versions are read
                // below; the other groups are left to LoadServerDataInBackground.
                servers.LoadPropertyGroups(64);
                StopTimer("Loading RM Server Data");

                StartTimer("Initialisation of cahces and stuff");
                // UID lookup for the binding loop. A repeated UID in the SDK collection would make
                // Add throw.
                Dictionary<Int64, CpsSdk.Server> tmpServerLookup = new Dictionary<Int64, CpsSdk.Server>();
                foreach (CpsSdk.Server server in servers)
                {
                    tmpServerLookup.Add(server.Uid, server);
                }

                // work out the max farm server version to determine which SDK version we should use

                lock (((System.Collections.ICollection)farmCmo.DiscoveredObjectsLookup.RmServers).SyncRoot)
                {
                    // Cleared under its own SyncRoot so a rediscovery starts this farm's RM server
                    // list empty.
                    farmCmo.DiscoveredObjectsLookup.RmServers.Clear();
                }

                // Starts at the lowest value. If no PSE server is an RM server, the farm version
                // stays Unknown.
                CpsVersion farmVersion = CpsVersion.Unknown;
                CpsVersion serverVersion;
                StopTimer("Initialisation of cahces and stuff");

                StartTimer("Working out maximum server version");
                // PSE servers were registered by the tree walk. Each one is bound under the same
                // SyncRoot that AddServer uses.
                lock (((System.Collections.ICollection)farmCmo.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server in farmCmo.DiscoveredObjectsLookup.PseServers.Values)
                    {
                        // The indexer throws KeyNotFoundException when a server found by the tree
                        // walk has no SDK object with that UID. The whole farm then fails in
                        // Discover.
                        server.SdkObject = tmpServerLookup[server.ImaUID];
                        // Registers the node the tree walk stored for this server's global object
                        // identifier. This requires the collector that Discover creates for the
                        // run.
                        farmCmo.DiscoveredObjectsLookup.AddNode(m_discoveryDataCollector.GetNodeForGoid(server.GlobalObjectIdentifier));

                        // Keeps the highest RM server version. For example, RM servers at two
                        // versions where the second compares greater leave farmVersion at the
                        // second; non-RM servers never affect it.
                        if (server.IsRMServer)
                        {
                            serverVersion = server.CpsServerVersion;
                            if (serverVersion > farmVersion)
                            {
                                farmVersion = serverVersion;
                            }
                        }
                    }
                }
                farmCmo.FarmVersion = farmVersion;
                #region log
                DwTrace.WriteLine("Farm version {0}", farmCmo.FarmVersion);
                #endregion
                StopTimer("Working out maximum server version");

                StartTimer("Creating COM connection");
                // Make sure we have a com connection set up.
                string connectionServer = m_extension.SdkConnectionService.GetConnectionServerForNewFarm(farmCmo.Name);
                // The connection server chosen for the farm is also used below as a PSE server
                // name.
                StopTimer("Finished creating COM connection");

                StartTimer("Updating PSE Cache");
                lock (((System.Collections.ICollection)farmCmo.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    // The perfmon background load starts only when the connection server is one of
                    // this farm's PSE servers.
                    if (farmCmo.DiscoveredObjectsLookup.PseServers.ContainsKey(connectionServer))
                    {
                        farmCmo.DiscoveredObjectsLookup.PerfmonObjects.PerformBackgroundObjectLoadFor(
                            farmCmo.DiscoveredObjectsLookup.PseServers[connectionServer]);
                    }
                }
                StopTimer("Updating PSE Cache");
            }
            finally
            {
                TimeSpan duration = DateTime.Now.Subtract(start);
                #region log
                DwTrace.WriteLine("<<< Finished Initialising Server SDK objects, total time milli seconds {0}", duration.TotalMilliseconds);
                #endregion
            }

            return servers;
        }

        /// <summary>
        /// Single-object state passed through QueueUserWorkItem to LoadServerDataInBackground.
        /// </summary>
        class LoadServerData
        {
            public CpsSdk.ServerCollection m_servers; // data to initialise
            public Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo m_farm; // farm to use as lock
            public LoadServerData(CpsSdk.ServerCollection servers, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm)
            {
                m_servers = servers;
                m_farm = farm;
            }
        }

        /// <summary>
        /// Per-run index of the tree walk's results. It holds the farm tree nodes by farm name, the
        /// unstructured nodes by farm name and every unstructured node by global object identifier.
        /// </summary>
        class DiscoveryDataCollector
        {
            /// <summary>
            /// Unstructured nodes per farm name, in walk order; this is what GetUnstructuredCmosFor
            /// returns for the callback.
            /// </summary>
            private Dictionary<string, CollectionOfCmoTreeNode> m_unstructuredFarmCmoTreeNodes = new Dictionary<string, CollectionOfCmoTreeNode>();
            /// <summary>
            /// Farm tree nodes by farm name; a repeated name overwrites the earlier node.
            /// </summary>
            private Dictionary<string, CmoTreeNode> m_CmoTrees = new Dictionary<string, CmoTreeNode>();
            /// <summary>
            /// Global object identifier to node; Add makes identifiers unique across all farms in a
            /// run.
            /// </summary>
            private Dictionary<string, CmoTreeNode> m_goidToNodeMap = new Dictionary<string, CmoTreeNode>();

            internal void AddStructuredFarmTreeNode(CmoTreeNode farmNode)
            {
                m_CmoTrees[farmNode.Cmo.Name] = farmNode;
            }

            /// <summary>
            /// The farm's list is created on first use. The identifier map uses Add, so a second
            /// node with the same identifier throws after it has already been appended to the farm
            /// list.
            /// </summary>
            internal void AddUnstructuredCmoTreeNode(string farm, CmoTreeNode node)
            {
                if (!m_unstructuredFarmCmoTreeNodes.ContainsKey(farm))
                {
                    m_unstructuredFarmCmoTreeNodes.Add(farm, new CollectionOfCmoTreeNode());
                }
                m_unstructuredFarmCmoTreeNodes[farm].Add(node);
                m_goidToNodeMap.Add(node.Cmo.GlobalObjectIdentifier, node);
            }

            /// <summary>
            /// Throws KeyNotFoundException for an identifier the walk did not record.
            /// </summary>
            internal CmoTreeNode GetNodeForGoid(string goid)
            {
                return m_goidToNodeMap[goid];
            }

            internal CmoTreeNode GetStructuredFarmTreeNode(string farmName)
            {
                return m_CmoTrees[farmName];
            }

            /// <summary>
            /// Always returns a new collection; an unknown farm yields an empty one, not null.
            /// </summary>
            internal CollectionOfICmo GetUnstructuredCmosFor(string farm)
            {
                CollectionOfICmo cmos = new CollectionOfICmo();
                if (m_unstructuredFarmCmoTreeNodes.ContainsKey(farm))
                {
                    foreach (CmoTreeNode node in m_unstructuredFarmCmoTreeNodes[farm])
                    {
                        cmos.Add(node.Cmo);
                    }
                }
                return cmos;
            }
        }

        /// <summary>
        /// Thread-pool body. It loads further property groups for all of a farm's servers and then
        /// asks each bound server Cmo to update its detail columns. Load failures are traced and do
        /// not stop the column update.
        /// </summary>
        void LoadServerDataInBackground(Object data)
        {
            LoadServerData loadServerData = (LoadServerData)data;
            CpsSdk.ServerCollection servers = loadServerData.m_servers;
            Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm = loadServerData.m_farm;

            // Locking the farm object serialises background loads for the same farm with any other
            // code that locks it.
            lock (farm)
            {
                // A farm with no associated discovery state is skipped without loading anything.
                if (farm.AssociatedDiscoveryState == null)
                    return;

                StartTimer("LoadServerDataInBackground");
                // Load the OverView data for all SDK objects
                try
                {
                    // 32 is the OverView data group
                    servers.LoadPropertyGroups(32, true);
                }
                catch (Exception exp)
                {
                    #region log
                    DwTrace.WriteLine("Error batch loading server data in the background");
                    DwTrace.Exception(exp);
                    #endregion
                }
                try
                {
                    // Tried even if the previous group failed, since each load has its own catch.
                    servers.LoadPropertyGroups(128, true);
                }
                catch (Exception exp)
                {
                    #region log
                    DwTrace.WriteLine("Error batch loading alerts data in the background");
                    DwTrace.Exception(exp);
                    #endregion
                }

                // We also need to call this method on all cmos in this farm so they can UpdateCmiDetailColumns
                foreach (CpsSdk.Server server in servers)
                {
                    // Servers whose typed key has no Cmo in the farm lookup are skipped.
                    ICmo cmo = farm.DiscoveredObjectsLookup.GetCmo(server.TypedKey);
                    if (null != cmo)
                    {
                        (cmo as Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo).UpdateCmiDetailColumns();
                    }
                }

                StopTimer("LoadServerDataInBackground");
            }
        }
        #endregion

        #region Alert State Changes

        public delegate void RaiseAlertsHandler(object source, RaiseAlertsArgs args);
        public event RaiseAlertsHandler RaiseAlertsEvent;

        /// <summary>
        /// Raises the event only when it has subscribers. The constructor's proxy is one of them
        /// and forwards the alerts through the event manager. After Dispose clears the event, this
        /// does nothing.
        /// </summary>
        internal void RaiseAlerts(CollectionOfICmo alerts)
        {
            if (null != RaiseAlertsEvent)
            {
                RaiseAlertsEvent(this, new RaiseAlertsArgs(alerts));
            }
        }

        /// <summary>
        /// Receives the queued event. It copies the alert Cmos into an IAlert array, the form
        /// NoteAlertsChanged takes.
        /// </summary>
        void ActuallyRaiseAlerts(object source, RaiseAlertsArgs args)
        {
            IAlert[] alerts = new IAlert[args.Alerts.Count];
            args.Alerts.CopyTo(alerts, 0);
            m_extension.DiscoveryManager.NoteAlertsChanged(alerts);
        }

        #endregion

        #region IFeatureDiscoveryState Members

        /// <summary>
        /// Pauses event delivery and drops the pending server additions, so those servers get no
        /// view refresh on resume.
        /// </summary>
        public void Pause()
        {
            m_cpssdkEventManager.Pause();
            m_serverCmosAddedDuringLocalDiscovery.Clear();
        }

        /// <summary>
        /// Unpauses event delivery first, then refreshes views for servers added since the pause.
        /// </summary>
        public void Resume()
        {
            m_cpssdkEventManager.Unpause();

            ProcessViewUpdates();
        }

        /// <summary>
        /// Refreshes each affected farm once. For example, three added servers spread over two
        /// farms give two RefreshView calls, each on that farm's server default configuration Cmo.
        /// The pending list is cleared whether or not anything was refreshed.
        /// </summary>
        internal void ProcessViewUpdates()
        {
            if (m_serverCmosAddedDuringLocalDiscovery.Count > 0)
            {
                Dictionary<Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo, ServerDefaultMonitoringConfigCmo> farmsToRefresh = new Dictionary<Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo, ServerDefaultMonitoringConfigCmo>();

                foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo in m_serverCmosAddedDuringLocalDiscovery)
                {
                    if (!farmsToRefresh.ContainsKey(serverCmo.FarmCmo))
                    {
                        // Dictionary keys deduplicate by farm, so the first server of each farm
                        // determines the entry.
                        farmsToRefresh.Add(serverCmo.FarmCmo, serverCmo.FarmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo);
                    }
                }

                foreach (ServerDefaultMonitoringConfigCmo cmo in farmsToRefresh.Values)
                {
                    m_extension.Framework.RefreshView(cmo, ServersTask.Instance);
                }
            }
            m_serverCmosAddedDuringLocalDiscovery.Clear();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stops the event manager and unhooks both proxies, then clears alert subscribers. Farms
        /// are disposed before the manager is flushed and dropped. Stopping WMI notifications last
        /// still sees every farm, because m_farms is not cleared.
        /// </summary>
        public void Dispose()
        {
            m_cpssdkEventManager.Terminate();
            // Unhooking prevents either handler from running for this state after disposal.
            m_raiseAlertsHandler.EventReceived -= ActuallyRaiseAlerts;
            m_basicDataUpdatedHandler.EventReceived -= BasicServerDataUpdated;

            RaiseAlertsEvent = null;

            foreach (Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm in DiscoveredFarms)
            {
                farm.Dispose();
            }

            // Flushed after the farms are disposed. The field is then set to null, so EventQueue
            // returns null after disposal.
            m_cpssdkEventManager.Flush();
            m_cpssdkEventManager = null;

            FMSManager.StopWmiNotifications(DiscoveredFarms);
        }

        #endregion
    }
}
