/*
 * Keeps a farm's alert objects in step with a WMI provider running on one server of the farm. A
 * start call picks that server by probing candidates in a fixed order, checks whether it also
 * offers farm-wide alerts, subscribes to server up/down and watcher events, requests an
 * asynchronous alert snapshot and starts a background check of the RM servers. Events that arrive
 * before the snapshot reply are buffered and merged into it by sequence number; after that, events
 * become alert Cmos at once and are raised in batches through the farm's discovery state. Start,
 * stop and each WMI reply handler serialize on one lock. The WMI calls here share m_WmiScope,
 * whose server path each probe rewrites, so the last probe decides where the subscriptions go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Management;
using System.Threading;

using Obrotro.CpsSdk;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Server.Alert;
using Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSPrimaryUpgrade;
using Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSBackupUpgrade;
using Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSUpgrade;
using Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSDown;
using Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertDCSError;
using Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertMAPI;
using Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSDBImport;
using Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSAnalog;
using Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSISDN;
using Obrotro.CMI.DWExtension.CmoTypes.Application.Alert;
using Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown;
using Obrotro.CMI.DWExtension.CmoTypes.Server.AlertNoWMIHotFix;
using Obrotro.CMI.DWExtension.CmoTypes.Server.AlertLocalUserAccount;


namespace Obrotro.CMI.DWExtension.WMI
{
    /// <summary>
    /// Per-farm reader: one instance holds the watchers, the pre-snapshot buffer, the down-server
    /// set and the farm-wide sequence table for the single farm Cmo it is constructed with.
    /// </summary>
    internal class FMSManager : WMIBase, IDisposable
    {
        /// <summary>
        /// Taken by both start paths, StopFarmReader and the three WMI reply handlers, so events
        /// from old watchers cannot be processed while the reader is being torn down and rebuilt.
        /// </summary>
        object m_WmiLock = new object();
  
        // Colorado Version Requirement constatnts.
        private const string c_NumBaseStr = "0123456789";
        private const int c_ColoradoMajorVersion = 0x1;
        private const int c_ColoradoMinorVersion = 0x1;
        // Scope and Path variables for WMI Connections
        private const string c_FarmMetricsPath = "FarmMetricsApi";
        /// <summary>
        /// WMI class whose instances carry the Version property read by SupportsFarmWideAlerts.
        /// </summary>
        private const string c_MgmtSchemaVersionPath = "MgmtSchemaVersion";
        /// <summary>
        /// Method on the FarmMetricsApi class, invoked asynchronously to fetch the initial alert
        /// snapshot.
        /// </summary>
        private const string c_GetAlertsSnapShotFunction = "GetWatcherSnapshot";
        /// <summary>
        /// The only class name ServerUpDownSubscriptionEventReply acts on; events of any other
        /// class are ignored there.
        /// </summary>
        private const string c_ServerUpDownClass = "ServerUpDownEvent";
        /// <summary>
        /// Class name of the per-server and per-application watcher events handled by
        /// AlertSubscriptionEventReply.
        /// </summary>
        private const string c_FarmAlertClass = "WatcherEvent";
        /// <summary>
        /// Method invoked synchronously by ReadRMServersSync; a successful call is also what
        /// AttemptFMSConnection counts as a working connection.
        /// </summary>
        private const string c_GetRMServersFunction = "EnumerateRMServers";

        // Farm Wide Alert variables
        private const string c_FarmWideAlertsClass = "FarmWideEvent";
        /// <summary>
        /// Method returning the current farm-wide alert table, read once per start by
        /// FarmWideAlertsSync.
        /// </summary>
        private const string c_FarmWideAlertsFunction = "QueryFarmWideStatus";
        /// <summary>
        /// Values are cast straight from the WMI eventId and EventIds numbers, so member order is
        /// the mapping: TAPI_CONFIGURATION is 0, each following member is one higher and
        /// SMS_ANALOG_CONFIG is 10; inserting a member shifts every later one.
        /// </summary>
        enum FARMWIDE_ALERT_TYPES : uint
        {
            TAPI_CONFIGURATION = 0,
            MAPI_CONFIGURATION,
            SDB_IMPORT,
            PRIMARY_FMS_REQUIRES_UPGRADE,
            SECONDARY_FMS_REQUIRES_UPGRADE,
            DCS_CONNECTION_ERROR,
            DCS_UNREACHABLE,
            DCS_REQUIRES_UPGRADE,
            DCS_UNCONFIGURED,
            // The two SMS_* enums below must be last for XPe compatibility.
            SMS_ISDN_CONFIG,
            SMS_ANALOG_CONFIG
        };
        /// <summary>
        /// Cast from the WMI status number; only 1 becomes ALERT, and UpdateFarmWideAlertCmos
        /// treats every other value as a cancel that sets the alarm to None.
        /// </summary>
        enum ALERTSTATUS : uint
        {
            CANCEL = 0,
            ALERT
        };

        // Class variables 
        ManagementEventWatcher m_ServerUPDownEventWatcher = null;
        /// <summary>
        /// Created by SubscribeToAlertUpdateEvents; InternalStopFarmReader stops it, detaches its
        /// handler and nulls it, so it is non-null only while a subscription set up since the last
        /// stop exists.
        /// </summary>
        ManagementEventWatcher m_FarmAlertEventWatcher = null;
        /// <summary>
        /// Holds watcher events that arrive while m_AlertWMIState is ConnectedWaiting, that is
        /// after subscribing but before the snapshot reply; the snapshot reply merges and clears
        /// it, and InternalStopFarmReader also clears it.
        /// </summary>
        ArrayList m_TempFMSAlertSequenceList = new ArrayList();
        /// <summary>
        /// Alert feed lifecycle: Unconnected after a stop, ConnectedWaiting once the alert watcher
        /// is created, MetricsValid after the snapshot reply, ImaError when a snapshot reports a
        /// nonzero ReturnValue; it is also passed by ref to DecodeException, which may change it.
        /// </summary>
        WMIBase.State m_AlertWMIState;

		Obrotro.CMI.CmiInterface.ICmiFramework m_Framework;
        Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo m_Farm;
        /// <summary>
        /// When true, ReadRMServersSync leaves RmServers untouched even for pre-Ohio farms.
        /// </summary>
        bool m_rmServersIdentifiedViaCom = false;

        /// <summary>
        /// Thread action for identifying servers that have the server down alarm active who need the WMI HotFix to avoid polling
        /// </summary>
        System.Threading.Thread m_WmiHotFixDetectorThread = null;

        // for tracking servers that are down
        Dictionary<long, object> m_downServers = new Dictionary<long, object>();

        // PSS Agent 1999
        // Used to fix being unable to get MetroFrame binding on XPe
        Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo m_BackupFmsCmo;
        
        /// <summary>
        /// Maps each FARMWIDE_ALERT_TYPES value to the highest sequence number seen for it, boxed
        /// as uint; UpdateFarmWideAlertCmos drops any event whose sequence is not strictly higher.
        /// Keyed by type only, so events of one type from different hosts share one counter.
        /// </summary>
        private Hashtable m_AlertsSequence;

        /// <summary>
        /// Passed to every alert Cmo created here and used for the change notification after
        /// servers come back up.
        /// </summary>
        DWCmiExtension m_Extension;
  
        #region class Constructor
        /// <summary>
        /// Only stores references; no WMI work happens until StartFarmReader is called.
        /// </summary>
        public FMSManager(Obrotro.CMI.CmiInterface.ICmiFramework framework, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm, DWCmiExtension extension)
        {
            m_Framework = framework;
            m_Farm = farm;
            // Created once per instance and not reset by StartFarmReader or
            // InternalStopFarmReader, so sequence numbers seen before a reconnect still filter
            // events after it.
            m_AlertsSequence = new Hashtable();
            m_Extension = extension;
        }
        #endregion
 
        #region class Instantiator
        /// <summary>
        /// Stops the readers of all given farms on one new background thread, so the caller returns
        /// without waiting for the stops to finish.
        /// </summary>
        internal static void StopWmiNotifications(ICollection<Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo> discoveredFarms)
        {
            StopFmsReaderThread stopFmsReader = new StopFmsReaderThread(discoveredFarms);
            stopFmsReader.Start();
        }

        /// <summary>
        /// Starts each farm's reader in turn on the calling thread, passing the framework and
        /// extension held by that farm's own Extension.
        /// </summary>
        internal static void StartWmiNotifications(ICollection<Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo> discoveredFarms)
        {
            // Start up the subscriptions for the Farm Cmos
            foreach (Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm in discoveredFarms)
            {
                farm.StartFMSReader(farm.Extension.Framework, farm.Extension );
            }
        }

        /// <summary>
        /// Carries a farm collection onto a background thread, which does not keep the process
        /// alive if it exits while stops are still running.
        /// </summary>
        class StopFmsReaderThread
        {
            ICollection<Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo> m_farms;
            Thread m_stopFmsThread;

            internal StopFmsReaderThread(ICollection<Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo> farms)
            {
                m_farms = farms;
                m_stopFmsThread = new Thread(new ThreadStart(Run));
                m_stopFmsThread.IsBackground = true;
            }

            /// <summary>
            /// Null entries in the collection are skipped.
            /// </summary>
            internal void Run()
            {
                foreach (Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm in m_farms)
                {
                    if (farm != null)
                    {
                        farm.StopFMSReader();
                    }
                }
            }

            internal void Start()
            {
                m_stopFmsThread.Start();
            }
        }
        #endregion
 
        #region Alert Update  Processing
       /// <summary>
       /// Order matters: both watchers are started before the snapshot is requested, so a watcher
       /// event raised while the snapshot is in flight is buffered in ConnectedWaiting rather than
       /// lost. Any failure is decoded, everything is torn down through InternalStopFarmReader and
       /// the exception is swallowed, except ThreadAbortException, which is rethrown.
       /// </summary>
       private void SubscribeToAlerts()
        {
            // Subscribe to the events, using try..catch to detect general problems. In the next
            // version, you should use specific execptions to detect the type of exception and 
            // display an appropirate message to the user
            try
            {
                // Setup the subscription to ServerDown/Up events
                SubscribeToServerUpDownEvents();

                // Setup the subscription to Alert update events
                SubscribeToAlertUpdateEvents();

                // Perform a snapshot query of the alerts 
                ReadAlertsSnapShotAsync();
            }
            catch (Exception e)
            {
                DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
                InternalStopFarmReader();

                // We don't want to eat thread abort exceptions
                if (e is System.Threading.ThreadAbortException)
                {
                    throw e;
                }
            }
        }
        #endregion

        #region Public FMS Reader Methods
        // StartFarmReader
        public void StartFarmReader()
        {
            // A fresh set on every start, so a server that the new provider reports as down raises
            // a ServerDown alert again even if the previous connection had already reported it.
            m_downServers = new Dictionary<long, object>();

            // Ohio and later farms fall back to their primary and backup FMS servers; older farms
            // fall back to scanning FMS candidates and then every other PSE server.
            if (m_Farm.FarmVersion >= CpsVersion.Ohio)
            {
                StartFarmReaderOhio();
            }
            else
            {
                StartFarmReaderPreOhio();
            }
        }

        #region attempt connection methods
        /// <summary>
        /// Test the PSE connection returned by the Admin SDK
        /// </summary>
        /// <returns>True if connection could be made, false if not</returns>
        private bool AttemptConnectionWithDiscoveryServers()
        {
            // Applies only when the SDK connection service reports a connection for this farm
            // name; the server it used is looked up by name in PseServers under that dictionary's
            // lock and then probed.
            if (m_Extension.SdkConnectionService.IsNewFarmConnected(m_Farm.Name))
            {
                string serverName = m_Farm.Extension.SdkConnectionService.GetConnectionServerForNewFarm(m_Farm.Name);
                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = null;
                lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    if (m_Farm.DiscoveredObjectsLookup.PseServers.ContainsKey(serverName))
                    {
                        server = m_Farm.DiscoveredObjectsLookup.PseServers[serverName];
                    }
                }

                // A name that is not in PseServers leaves server null, and the method returns
                // false without probing.
                if (server != null && AttemptFMSConnection(server))
                {
                    m_Farm.WmiConnectionServer = server;
                    return true;
                }
            }

            return false;
        }

       /// <summary>
        /// Test the local machine
        /// </summary>
        /// <returns>True if connection could be made, false if not</returns>
        private bool AttemptConnectionWithLocalServer()
        {
            // FindLocalMachine returns null when the DNS host name is not a discovered PSE server;
            // then no probe is made.
            Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo localServer = FindLocalMachine();

            if (localServer != null && AttemptFMSConnection(localServer))
            {
                m_Farm.WmiConnectionServer = localServer;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test our known fms candidates
        /// </summary>
        /// <returns>True if connection could be made, false if not</returns>
        private bool AttemptConnectionWithFmsAndBackupFmsServers()
        {
            // only use this for Ohio farms
            if (m_Farm.FarmVersion >= CpsVersion.Ohio)
            {
                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server;

                // The primary is tried before the backup, and the first that passes
                // AttemptFMSConnection becomes the connection server.
                server = m_Farm.PrimaryFmsServerCmo;

                if (server != null && AttemptFMSConnection(server))
                {
                    m_Farm.WmiConnectionServer = server;
                    return true;
                }

                server = m_Farm.BackupFmsServerCmo;

                if (server != null && AttemptFMSConnection(server))
                {
                    m_Farm.WmiConnectionServer = server;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs after a connection server has been chosen and returns true if that server, or
        /// failing it another FMS candidate, reports a management schema of 1.1 or higher. As side
        /// effects FarmVersion is raised to at least Hudson, and to at least Colorado on success,
        /// and m_WmiScope ends up on the chosen server or back on the original one; that is the
        /// server SubscribeToAlerts then subscribes to.
        /// </summary>
        private bool AttemptConnectionForFarmWideAlerts()
        {
            bool supportsFarmWideEvents = false;

            // if we do not know what version we are talking to, assume Hudson or better
            if (m_Farm.FarmVersion < CpsVersion.Hudson)
            {
                // Any version below Hudson, including one that was never set, is raised so the
                // farm is treated as Hudson from here on.
                m_Farm.FarmVersion = CpsVersion.Hudson;
            }

            // Kept so the connection server and the scope can be restored if no server passes the
            // check, because each SupportsFarmWideAlerts call repoints m_WmiScope.
            Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo originalWmiConnectionServer = m_Farm.WmiConnectionServer;

            //
            // find a server that supports farm wide alerts
            //
            // attack the problem by figure out whether the server we are currently connected supports farm wide alerts
            if (!SupportsFarmWideAlerts(m_Farm.WmiConnectionServer))
            {
                // Held for the whole scan, and each candidate is queried over WMI inside the loop,
                // so other users of PseServers wait until the scan ends.
                lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server in m_Farm.DiscoveredObjectsLookup.PseServers.Values)
                    {
                        // skip the WmiConnectionServer we just checked
                        if (m_Farm.WmiConnectionServer != null && m_Farm.WmiConnectionServer.Name.ToUpper().Equals(server.Name.ToUpper()))
                        {
                            continue;
                        }

                        // server is marked a MetroFrame server, possibly by the pre-hudson or (yuck!) Colorado apis
                        // trust the info and only try on servers we belive supports farm wide alerts.
                        if (server.FMSConnectionCandidate && SupportsFarmWideAlerts(server))
                        {
                            // The scope already points here because SupportsFarmWideAlerts just
                            // set it, so only the connection server needs updating.
                            m_Farm.WmiConnectionServer = server;
                            supportsFarmWideEvents = true;
                            break;
                        }
                    }

                    // unable to connect, reset back to the original 
                    if (!supportsFarmWideEvents)
                    {
                        // Restores the original server; the scope path is reset only when there
                        // was one, otherwise it stays on the last server queried.
                        m_Farm.WmiConnectionServer = originalWmiConnectionServer;
                        if (originalWmiConnectionServer != null)
                        {
                            m_WmiScope.Path.Server = originalWmiConnectionServer.Name;
                        }
                    }
                }

            }
            else
            {
                // good news, the server we are already connected to supports farm wide alerts
                supportsFarmWideEvents = true;
            }

            // a server that supports farm wide alerts on an older farm version is treated as Colorado
            if (supportsFarmWideEvents && m_Farm.FarmVersion < CpsVersion.Colorado)
            {
                // A farm already at Colorado or above keeps its version.
                m_Farm.FarmVersion = CpsVersion.Colorado;
            }


            return supportsFarmWideEvents;
        }
        #endregion

        /// <summary>
        /// Starts the reader.
        /// For pre-Ohio farms only
        /// </summary>
        public void StartFarmReaderPreOhio()
        {
            // The whole start runs under m_WmiLock, so the reply handlers, which take the same
            // lock, wait until the new subscriptions are in place.
            lock (m_WmiLock)
            {
                try
                {
                    // Any existing subscription is stopped first, so a restart never leaves two
                    // sets of watchers attached.
                    InternalStopFarmReader();

                    bool connectionSucceeded = AttemptConnectionWithDiscoveryServers();

                    if (!connectionSucceeded)
                    {
                        connectionSucceeded = AttemptConnectionWithLocalServer();
                    }

                    if (!connectionSucceeded)
                    {
                        // The local server already failed above; it is looked up again only so
                        // both passes below can skip it.
                        Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo localServer = FindLocalMachine();

                        // Try first anyone who claims to be a FMS candidate
                        lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.PseServers).SyncRoot)
                        {
                            foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCMO in m_Farm.DiscoveredObjectsLookup.PseServers.Values)
                            {
                                // First pass: only servers flagged FMSConnectionCandidate,
                                // skipping the local server and the current WmiConnectionServer.
                                if (serverCMO.FMSConnectionCandidate)
                                {
                                    if (localServer != null && localServer.Name.ToUpper().Equals(serverCMO.Name.ToUpper()))
                                    {
                                        continue;
                                    }

                                    // WmiConnectionServer still holds the server from an earlier
                                    // successful start, if any, because the failed attempts above
                                    // only set it on success.
                                    if (m_Farm.WmiConnectionServer != null && m_Farm.WmiConnectionServer.Name.ToUpper().Equals(serverCMO.Name.ToUpper()))
                                    {
                                        continue;
                                    }

                                    if (AttemptFMSConnection(serverCMO))
                                    {
                                        m_Farm.WmiConnectionServer = serverCMO;
                                        connectionSucceeded = true;
                                        break;
                                    }
                                }
                            }


                            // so we were unable to make a connection to a preferred candidate, try any other machine in the farm
                            if (!connectionSucceeded)
                            {
                                // Second pass over every non-candidate, still skipping the local
                                // server; unlike the first pass, it does not skip the previous
                                // connection server.
                                foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCMO in m_Farm.DiscoveredObjectsLookup.PseServers.Values)
                                {
                                    // Note the FMSConnectionCandidate check covers this, but check it again for speed sake i.e no sense trying what already failed.
                                    if (!serverCMO.FMSConnectionCandidate)
                                    {
                                        if (localServer != null && localServer.Name.ToUpper().Equals(serverCMO.Name.ToUpper()))
                                        {
                                            continue;
                                        }

                                        if (AttemptFMSConnection(serverCMO))
                                        {
                                            m_Farm.WmiConnectionServer = serverCMO;
                                            connectionSucceeded = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // has the connection succeeded in either case above?
                    if (connectionSucceeded)
                    {
                        // Must run before SubscribeToAlerts: it may move m_WmiScope to another
                        // server, and the watchers are created against whatever server the scope
                        // names at that moment.
                        bool supportsFarmWideEvents = this.AttemptConnectionForFarmWideAlerts();

                        // set up subscriptions to receive and initialize Farm Alert data
                        SubscribeToAlerts();

                        if (supportsFarmWideEvents)
                        {
                            // Reads the current farm-wide alert table once; later changes arrive
                            // as FarmWideEvent events through the alert watcher.
                            FarmWideAlertsSync(m_Farm.WmiConnectionServer);
                        }

                        // start a threaded task to detect servers that need the 
                        // WMI HotFix to avoid polling behavior
                        DiscoverServersMissingWMIHotFix(m_Farm);
                    }
                    else
                    {
                        // We must not have been able to subscribe to any servers 
                        m_Farm.WmiConnectionServer = null;
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // eat it
                }
                // General execption handler
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Starts the reader.
        /// For Ohio farms only
        /// </summary>
        public void StartFarmReaderOhio()
        {
            // Same flow as StartFarmReaderPreOhio except for the last fallback: only the farm's
            // primary and backup FMS servers are tried instead of scanning all PSE servers.
            lock (m_WmiLock)
            {
                try
                {
                    InternalStopFarmReader();

                    bool connectionSucceeded = AttemptConnectionWithDiscoveryServers();

                    if (!connectionSucceeded)
                    {
                        connectionSucceeded = AttemptConnectionWithLocalServer();
                    }

                    if (!connectionSucceeded)
                    {
                        // Makes no probe for an FMS Cmo that is null or already marked ServerDown.
                        connectionSucceeded = AttemptConnectionWithFmsAndBackupFmsServers();
                    }

                    //
                    // set up initial server cmos and subscriptions to receive farm alerts
                    //
                    if (connectionSucceeded)
                    {
                        // Same ordering rule as the pre-Ohio path: the scope must be settled
                        // before the watchers are created.
                        bool supportsFarmWideEvents = this.AttemptConnectionForFarmWideAlerts();

                        // set up subscriptions to receive and initialize Farm Alert data
                        SubscribeToAlerts();

                        if (supportsFarmWideEvents)
                        {
                            FarmWideAlertsSync(m_Farm.WmiConnectionServer);
                        }

                        // start a threaded task to detect servers that need the 
                        // WMI HotFix to avoid polling behavior
                        DiscoverServersMissingWMIHotFix(m_Farm);
                    }
                    else
                    {
                        // We must not have been able to subscribe to any servers 
                        m_Farm.WmiConnectionServer = null;
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // eat it
                }
                // General execption handler
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Probes a server by running ReadRMServersSync against it; servers already in ServerDown
        /// are skipped. The scope path is set before the probe and stays on this server whether or
        /// not it succeeds. On failure the error is decoded, any current watchers are torn down and
        /// false is returned; only ThreadAbortException escapes.
        /// </summary>
        private bool AttemptFMSConnection(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server)
        {
            if (server != null && server.AlarmState != AlarmState.ServerDown)
            {
                m_WmiScope.Path.Server = server.Name;

                try
                {
                    // For pre-Ohio farms a successful probe also rebuilds the RM server list.
                    ReadRMServersSync();

                    return (true);
                }
                catch (Exception e)
                {
                    DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
                    InternalStopFarmReader();

                    // We don't want to eat thread abort exceptions
                    if (e is System.Threading.ThreadAbortException)
                    {
                        throw e;
                    }
                }
            }

            return false;
        }

        // StopFarmReader
        public void StopFarmReader()
        {
            // Public entry that serializes with starts and reply handlers; InternalStopFarmReader
            // takes no lock itself because the start paths call it while already holding
            // m_WmiLock.
            lock (m_WmiLock)
            {
                InternalStopFarmReader();
            }
        }
        #endregion

        #region Private FMS Methods

        // InternalStopFarmReader
        private void InternalStopFarmReader()
        {
            // Resetting the state first means an event handled after the lock is released is
            // neither buffered nor processed, because AlertSubscriptionEventReply acts only in
            // ConnectedWaiting or MetricsValid.
            m_AlertWMIState = State.Unconnected;
            m_TempFMSAlertSequenceList.Clear();
            // Stop failures are swallowed so teardown always reaches the handler removal and
            // nulling below.
            try
            {
                if (m_FarmAlertEventWatcher != null)
                {
                    m_FarmAlertEventWatcher.Stop();
                }
            }
            catch { }

            try
            {
                if (m_ServerUPDownEventWatcher != null)
                {
                    m_ServerUPDownEventWatcher.Stop();
                }
            }
            catch { }
 
            if (m_FarmAlertEventWatcher != null)
            {
                // Removing a newly built delegate works because delegate equality compares target
                // and method, so it matches the one added in SubscribeToAlertUpdateEvents.
                m_FarmAlertEventWatcher.EventArrived -= new EventArrivedEventHandler(AlertSubscriptionEventReply);
            }
			if (m_ServerUPDownEventWatcher != null)
			{
				m_ServerUPDownEventWatcher.EventArrived -= new EventArrivedEventHandler(ServerUpDownSubscriptionEventReply);
			}

            // Nulling lets the next start create fresh watchers, and a second stop then only
            // resets the state and the buffer.
            m_FarmAlertEventWatcher = null;
            m_ServerUPDownEventWatcher = null;
        }

        // SubscribeToAlertUpdateEvents
        private void SubscribeToAlertUpdateEvents()
        {
            // Set the timeout for the watcher
            EventWatcherOptions watcherOptions = new EventWatcherOptions(null, new TimeSpan(0, 0, m_EventWatcherTimeOut), 1);

            // Create the watcher
            m_FarmAlertEventWatcher = new ManagementEventWatcher(m_WmiScope, new WqlEventQuery(c_EventQuery), watcherOptions);

            // Register an event handler.
            m_FarmAlertEventWatcher.EventArrived += new EventArrivedEventHandler(AlertSubscriptionEventReply);

            // Update the state, and return.
            m_AlertWMIState = State.ConnectedWaiting;
            // The state moved to ConnectedWaiting before Start, so the first events are buffered
            // rather than dropped; if Start throws, the error is decoded and rethrown for
            // SubscribeToAlerts to handle.
            try
            {
                m_FarmAlertEventWatcher.Start();
            }
            catch (Exception e)
            {
                DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
                throw e;
            }
        }

        // ReadAlertsSnapShotAsync
        private void ReadAlertsSnapShotAsync()
        {
            // Create a ManagementClass  using the c_FarmMetricsPath and the given options
            ObjectGetOptions objectOptions = new ObjectGetOptions();
            // The timeouts are whole seconds taken from m_ObjectGetTimeOut and
            // m_MethodInvokeTimeOut.
            objectOptions.Timeout = new TimeSpan(0, 0, m_ObjectGetTimeOut);
            ManagementClass managementClass = new ManagementClass(m_WmiScope, new ManagementPath(c_FarmMetricsPath), objectOptions);

            // Invoke the c_GetAlertsSnapShotFunction method
            InvokeMethodOptions methodOptions = new InvokeMethodOptions();
            methodOptions.Timeout = new TimeSpan(0, 0, m_MethodInvokeTimeOut);

            // The reply is delivered asynchronously to ReadAlertsSnapShotAsyncReply, so this
            // method returns before the snapshot is read.
            ManagementOperationObserver observer = new ManagementOperationObserver();
            observer.ObjectReady += new ObjectReadyEventHandler(ReadAlertsSnapShotAsyncReply);

            try
            {
                // Passing the observer makes the call asynchronous; only a failure to issue it is
                // decoded and rethrown here.
                managementClass.InvokeMethod(observer, c_GetAlertsSnapShotFunction, null, methodOptions);
            }
            catch (Exception e)
            {
                DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
                throw e;
            }
        }

        // ReadAlertsSnapShotAsyncReply
        private void ReadAlertsSnapShotAsyncReply(object sender, ObjectReadyEventArgs e)
        {
            // Merges the snapshot with the events buffered since subscribing. All snapshot entries
            // carry the snapshot's single sequence number, so the first entry's is used; a
            // buffered event newer than that overrides the state of the matching server, by
            // ImaHostID, or application, by MfAppUID. Example: the snapshot has sequence 10 and
            // lists host 5 as None; a buffered event with sequence 12 says host 5 is FarmWarn, so
            // host 5 is raised as FarmWarn, while a buffered event with sequence 9 or 10 is
            // ignored.
            lock (m_WmiLock)
            {
                bool fullSet = true;
                ArrayList fmsAlerts = ReadAlerts(e.NewObject, false, ref fullSet);

                // When the snapshot has no entries, this whole block is skipped, including the
                // merge and the buffer clear.
                if (fmsAlerts.Count > 0)
                {
                    if (m_TempFMSAlertSequenceList.Count > 0)
                    {
                        ulong lastSequence = ((FMSAlert)fmsAlerts[0]).SequenceNumber;

                        foreach (FMSAlert fmsAlert in m_TempFMSAlertSequenceList)
                        {
                            // A buffered event for a host or application that is not in the
                            // snapshot has no entry to update and is dropped when the buffer is
                            // cleared.
                            if (lastSequence < fmsAlert.SequenceNumber)
                            {
                                ServerWatcherData serverAlert = fmsAlert as ServerWatcherData;
                                ApplicationWatcherData appAlert = fmsAlert as ApplicationWatcherData;
                                foreach (FMSAlert alert in fmsAlerts)
                                {
                                    ServerWatcherData listServerAlert = alert as ServerWatcherData;
                                    if (listServerAlert != null && serverAlert != null && listServerAlert.ImaHostID == serverAlert.ImaHostID)
                                    {
                                        // For a server alert the state in the event from the snap 
                                        // shot is invalid because the WMI API is not able to get
                                        // the most up to date state so use the event in this case.
                                        listServerAlert.AlarmState = serverAlert.AlarmState;
                                    }
                                    else
                                    {
                                        ApplicationWatcherData listAppAlert = alert as ApplicationWatcherData;
                                        if (listAppAlert != null && appAlert != null &&
                                                    listAppAlert.MfAppUID == appAlert.MfAppUID)
                                        {
                                            // For a app alert the state in the event from the snap 
                                            // shot is invalid because the WMI API is not able to get
                                            // the most up to date state so use the event in this case.
                                            listAppAlert.AlarmState = appAlert.AlarmState;
                                        }
                                    }
                                }
                            }
                        }

                        m_TempFMSAlertSequenceList.Clear();
                    }

                    ProcessFMSAlerts(fmsAlerts);
                }
                // Only ConnectedWaiting advances to MetricsValid; an ImaError set by ReadAlerts
                // stays, and later watcher events are then neither buffered nor processed.
                if (m_AlertWMIState == State.ConnectedWaiting)
                {
                    m_AlertWMIState = State.MetricsValid;
                }
            }
        }

        // AlertSubscriptionEventReply
        private void AlertSubscriptionEventReply(object sender, EventArrivedEventArgs e)
        {
            // One watcher delivers both watcher events and farm-wide events, told apart by class
            // name; events of any other class are ignored.
            lock (m_WmiLock)
            {
                if (e.NewEvent.ClassPath.ClassName.Equals(c_FarmAlertClass))
                {
                    bool fullSet = false;
                    ArrayList fmsAlerts = ReadAlerts(e.NewEvent, true, ref fullSet);
                    // Before the snapshot reply, events are only buffered; after it, they are
                    // raised at once. In any other state, such as Unconnected or ImaError, the
                    // event is dropped.
                    if (m_AlertWMIState == State.ConnectedWaiting)
                    {
                        m_TempFMSAlertSequenceList.AddRange(fmsAlerts);
                    }
                    else if (m_AlertWMIState == State.MetricsValid)
                    {
                        ProcessFMSAlerts(fmsAlerts);
                    }
                }
                else if (e.NewEvent.ClassPath.ClassName.Equals(c_FarmWideAlertsClass))
                {
                    // Passes through the same sequence filter as the rows read by
                    // FarmWideAlertsSync, so an event already seen for this type is ignored.
                    UpdateFarmWideAlertCmos((uint)e.NewEvent["hostId"],
                                            (FARMWIDE_ALERT_TYPES)e.NewEvent["eventId"],
                                            (ALERTSTATUS)((uint)e.NewEvent["status"]),
                                            (uint)e.NewEvent["sequence"]);
                }
            }
        }

        // ProcessFMSAlerts
        private void ProcessFMSAlerts(ArrayList alerts)
        {
            // Turns watcher entries into Server.Alert or Application.Alert Cmos; entries whose
            // server or application cannot be resolved are dropped, and a null or empty list does
            // nothing.
            if (alerts != null && alerts.Count > 0)
            {
                CollectionOfICmo cmos = new CollectionOfICmo();
                foreach (FMSAlert alert in alerts)
                {
                    ServerWatcherData serverAlert = alert as ServerWatcherData;
                    if (serverAlert != null)
                    {
                        // The uint host id widens to the long key FindServer expects.
                        Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = FindServer(serverAlert.ImaHostID);
                        if (server != null)
                        {
                            cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.Alert.Cmo(server, m_Farm, serverAlert.AlarmState, m_Extension));
                        }
                    }
                    else
                    {
                        ApplicationWatcherData appAlert = alert as ApplicationWatcherData;
                        if (appAlert != null)
                        {
                            // Resolved through FindApplication, which may add the application to
                            // the MfAppUid cache on the way.
                            Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo application = FindApplication((long)appAlert.MfAppUID);
                            if (application != null)
                            {
                                cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Application.Alert.Cmo(application, m_Farm, appAlert.AlarmState, m_Extension));
                            }
                        }
                    }
                }

                // Only raise the alert if we found a PSE,App or Server cmo to hang this off.
                if (cmos.Count > 0)
                {
                    // Now raise all the cmos for this server
                    m_Farm.AssociatedDiscoveryState.RaiseAlerts(cmos);
                }
            }
        }

        /// <summary>
        /// Synchronously invokes EnumerateRMServers on the scope's current server; any failure is
        /// decoded and rethrown, which is what makes AttemptFMSConnection treat the server as
        /// unusable. For pre-Ohio farms, unless the RM list came from COM, the result also replaces
        /// RmServers.
        /// </summary>
        private void ReadRMServersSync()
        {
            // Create a ManagementClass  using the m_PathTypes and the given options
            ObjectGetOptions objectOptions = new ObjectGetOptions();
            objectOptions.Timeout = new TimeSpan(0, 0, m_ObjectGetTimeOut);
            try
            {
                ManagementClass managementClass = new ManagementClass(m_WmiScope, new ManagementPath(c_FarmMetricsPath), objectOptions);

                // Invoke the GetStates method
                InvokeMethodOptions methodOptions = new InvokeMethodOptions();
                methodOptions.Timeout = new TimeSpan(0, 0, m_MethodInvokeTimeOut);
                ManagementBaseObject outParams = managementClass.InvokeMethod(c_GetRMServersFunction, null, methodOptions);

                uint numberOfRMServers = (uint)outParams["NumberServers"];

                // We need to identify the rm servers the old way
                if (m_Farm.FarmVersion < CpsVersion.Ohio && numberOfRMServers > 0 && !m_rmServersIdentifiedViaCom)
                {
                    lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.RmServers).SyncRoot)
                    {
                        // The old list is emptied under its own lock; it is then rebuilt below
                        // under both the PseServers and RmServers locks, taken in that order.
                        m_Farm.DiscoveredObjectsLookup.RmServers.Clear();
                    }
                    Array hostIdInputs = outParams["HostIds"] as Array;
                    Array hostNameInputs = outParams["HostNames"] as Array;

                    lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.PseServers).SyncRoot)
                    lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.RmServers).SyncRoot)
                    {
                        // Only the host names are used: each is upper-cased and looked up in
                        // PseServers, and a match is stored under its own ImaHostID and flagged
                        // IsRMServer. Example: with NumberServers 2 and names web1 and db9, only
                        // WEB1 is added if DB9 was never discovered.
                        for (int i = 0; i < numberOfRMServers; i++)
                        {
                            string serverName = ((string)hostNameInputs.GetValue(i)).ToUpper();

                            if (m_Farm.DiscoveredObjectsLookup.PseServers.ContainsKey(serverName))
                            {
                                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = m_Farm.DiscoveredObjectsLookup.PseServers[serverName];
                                m_Farm.DiscoveredObjectsLookup.RmServers[server.ImaHostID] = server;
                                server.IsRMServer = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
                throw e;
            }

        }

        /// <summary>
        /// Builds at most one farm-wide alert Cmo for an event and raises it. It drops events whose
        /// sequence is not newer than the last one for this type, resolves the host, requires a
        /// server except for five host-less types, then picks the Cmo class and alarm level by
        /// type. Any exception is decoded and rethrown.
        /// </summary>
        private void UpdateFarmWideAlertCmos(uint hostId, FARMWIDE_ALERT_TYPES eventType, ALERTSTATUS status, uint sequenceNo)
        {
            try
            {

                // before anything else make sure this is a new alert, thanks WMI
                if (m_AlertsSequence[eventType] != null)
                {
                    // Example: with 7 stored for SDB_IMPORT, an incoming 7 or 6 returns here and
                    // an incoming 8 is stored and processed. The stored value is updated before
                    // the host check below, so an event dropped for an unknown host still uses up
                    // its sequence number.
                    if ((uint)m_AlertsSequence[eventType] < sequenceNo)
                    {
                        m_AlertsSequence[eventType] = sequenceNo;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    m_AlertsSequence[eventType] = sequenceNo;
                }

                CollectionOfICmo cmos = new CollectionOfICmo();

                Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm = m_Farm;
                // FindServer returns null for an id that matches no RM or PSE server.
                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = FindServer(hostId);

                // check if server is null, and event id is valid. all MF version events return a host id of 0xffffffff
                //  
                if (server == null &&
                     (eventType != FARMWIDE_ALERT_TYPES.SECONDARY_FMS_REQUIRES_UPGRADE) &&
                    (eventType != FARMWIDE_ALERT_TYPES.MAPI_CONFIGURATION) &&
                    (eventType != FARMWIDE_ALERT_TYPES.SMS_ANALOG_CONFIG) &&
                    (eventType != FARMWIDE_ALERT_TYPES.SMS_ISDN_CONFIG) &&
                    (eventType != FARMWIDE_ALERT_TYPES.TAPI_CONFIGURATION))
                {
                    return;
                }

                // NOTE: WMI passes this event out once!  After that you have to requery.
                switch (eventType)
                {
                    case FARMWIDE_ALERT_TYPES.MAPI_CONFIGURATION:
                        // Each case chooses the Cmo type and whether the alert hangs off the farm
                        // or a server; ALERT maps to FarmWarn in most cases, and any other status
                        // maps to None.
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertMAPI.Cmo(farm,
                                                                            farm,
                                                                            null,
                                                                            (status == ALERTSTATUS.ALERT) ? AlarmState.FarmWarn : AlarmState.None,
                                                                            m_Extension));
                        break;
                    case FARMWIDE_ALERT_TYPES.SDB_IMPORT:
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSDBImport.Cmo(farm,
                                                                                 farm,
                                                                                 server,
                                                                                 (status == ALERTSTATUS.ALERT) ? AlarmState.FarmWarn : AlarmState.None,
                                                                                 m_Extension));
                        break;
                    case FARMWIDE_ALERT_TYPES.PRIMARY_FMS_REQUIRES_UPGRADE:
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSPrimaryUpgrade.Cmo(server,
                                                                                           farm,
                                                                                           server,
                                                                                           (status == ALERTSTATUS.ALERT) ? AlarmState.FarmWarn : AlarmState.None,
                                                                                           m_Extension));
                        break;
                    case FARMWIDE_ALERT_TYPES.SECONDARY_FMS_REQUIRES_UPGRADE:
                        // A backup FMS event without a resolvable host reuses the last backup
                        // server seen, and is dropped if none has been seen yet.
                        if (server == null)
                        {
                            if (m_BackupFmsCmo != null)
                                server = m_BackupFmsCmo;
                            else
                                return;
                        }
                        else
                            m_BackupFmsCmo = server; // PSS Agent 1999

                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSBackupUpgrade.Cmo(server,
                                                                                     farm,
                                                                                     server,
                                                                                     (status == ALERTSTATUS.ALERT) ? AlarmState.FarmMinorWarn : AlarmState.None,
                                                                                     m_Extension));
                        break;
                    case FARMWIDE_ALERT_TYPES.DCS_CONNECTION_ERROR:
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertDCSError.Cmo(farm,
                                                                        farm,
                                                                        server,
                                                                        (status == ALERTSTATUS.ALERT) ? AlarmState.FarmWarn : AlarmState.None,
                                                                        m_Extension));
                        break;
                    case FARMWIDE_ALERT_TYPES.DCS_UNREACHABLE:
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSDown.Cmo(server,
                                                              farm,
                                                              server,
                                                              (status == ALERTSTATUS.ALERT) ? AlarmState.ServerDown : AlarmState.None,
                                                              m_Extension));
                        break;
                    case FARMWIDE_ALERT_TYPES.DCS_REQUIRES_UPGRADE:
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSUpgrade.Cmo(server,
                                                                           farm,
                                                                           server,
                                                                           (status == ALERTSTATUS.ALERT) ? AlarmState.FarmWarn : AlarmState.None,
                                                                           m_Extension));
                        break;
                    case FARMWIDE_ALERT_TYPES.SMS_ISDN_CONFIG:
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSISDN.Cmo(farm,
                                                                       farm,
                                                                       null,
                                                                       (status == ALERTSTATUS.ALERT) ? AlarmState.FarmWarn : AlarmState.None,
                                                                       m_Extension));
                        break;

                    case FARMWIDE_ALERT_TYPES.SMS_ANALOG_CONFIG:
                        cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSAnalog.Cmo(farm,
                                                                        farm,
                                                                        null,
                                                                        (status == ALERTSTATUS.ALERT) ? AlarmState.FarmWarn : AlarmState.None,
                                                                        m_Extension));
                        break;
                    // TAPI_CONFIGURATION, DCS_UNCONFIGURED and any number outside the enum reach
                    // the default and raise nothing.
                    case FARMWIDE_ALERT_TYPES.TAPI_CONFIGURATION:
                    //Do nothing for TAPI_CONFIGURATION
                    default:
                        break;
                }

                // Now raise all the cmos for this server
                if (cmos.Count > 0)
                {
                    m_Farm.AssociatedDiscoveryState.RaiseAlerts(cmos);
                }
            }
            catch (Exception e)
            {
                DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
                throw e;
            }

        }

        /// <summary>
        /// Determines if the specified server knows how to send farm wide alerts via the farm wide wmi namespace
        /// </summary>
        /// <param name="server">The server to test.  This cannot be null</param>
        /// <returns>True if the server supports farm wide alerts</returns>
        private bool SupportsFarmWideAlerts(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server)
        {
            // Repoints the shared scope at the server before querying; callers rely on this and
            // restore the scope if they choose another server. Returns true as soon as any
            // MgmtSchemaVersion instance reports 1.1 or higher, and false on errors other than
            // ThreadAbortException.
            if (server != null)
            {
                m_WmiScope.Path.Server = server.Name;

                // Create a ManagementClass  using the c_FarmMetricsPath and the given options
                ObjectGetOptions objectOptions = new ObjectGetOptions();
                objectOptions.Timeout = new TimeSpan(0, 0, m_ObjectGetTimeOut);

                try
                {
                    ManagementClass managementClass = new ManagementClass(m_WmiScope, new ManagementPath(c_MgmtSchemaVersionPath), objectOptions);

                    ManagementObjectCollection managementObjects = managementClass.GetInstances();
                    foreach (ManagementObject managementObject in managementObjects)
                    {
                        // The text from the first digit to the last digit is split on dots.
                        // Example: Version 2.0.1 gives 2, 0, 1, and major 2 is above 1, so true;
                        // Version 1.0.3 gives major 1 and minor 0, so not supported; a single
                        // component 1 also fails because a minor of at least 1 is required.
                        string version = managementObject.GetPropertyValue("Version").ToString();

                        // System.Management will return something like "\"Version 5.0.0.? \"
                        string[] numberComponents = version.Substring(version.IndexOfAny(c_NumBaseStr.ToCharArray()), version.LastIndexOfAny(c_NumBaseStr.ToCharArray()) - version.IndexOfAny(c_NumBaseStr.ToCharArray()) + 1).Split('.');

                        // We need to make sure this server can return all metrics so we check the version number        
                        if (numberComponents.Length > 0)
                        {
                            if (Convert.ToUInt32(numberComponents[0]) > 1)
                            {
                                return true;
                            }
                            else if (Convert.ToUInt32(numberComponents[0]) == 1 && numberComponents.Length > 1 && Convert.ToUInt32(numberComponents[1]) >= 1)
                            {
                                return true;
                            }
                        }
                    }
                    // Also reached when the class has no instances.
                    return false;
                }
                catch (Exception e)
                {
                    DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);

                    // We don't want to eat thread abort exceptions
                    if (e is System.Threading.ThreadAbortException)
                    {
                        throw e;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the farm-wide alert table once through QueryFarmWideStatus on the given server and
        /// feeds each row to UpdateFarmWideAlertCmos, whose sequence filter keeps rows already
        /// delivered as events from being raised twice. Errors other than ThreadAbortException are
        /// decoded and swallowed, so one failing row also ends processing of the rows after it
        /// without stopping the reader.
        /// </summary>
        private void FarmWideAlertsSync(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server)
        {
            if (server != null)
            {
                m_WmiScope.Path.Server = server.Name;

                // Create a ManagementClass  using the c_FarmMetricsPath and the given options
                ObjectGetOptions objectOptions = new ObjectGetOptions();
                objectOptions.Timeout = new TimeSpan(0, 0, m_ObjectGetTimeOut);

                try
                {
                    ManagementClass managementClass = new ManagementClass(m_WmiScope, new ManagementPath(c_FarmMetricsPath), objectOptions);

                    InvokeMethodOptions methodOptions = new InvokeMethodOptions();
                    methodOptions.Timeout = new TimeSpan(0, 0, m_MethodInvokeTimeOut);
                    ManagementBaseObject outParams = managementClass.InvokeMethod(c_FarmWideAlertsFunction, null, methodOptions);

                    ///////////////////// Task 3407 - CMC Launch ///////////////////////////////////
                    ICmiFramework2 framework2 = m_Framework as ICmiFramework2;
                    // Nothing is stored when the framework is not an ICmiFramework2; among the
                    // legacy tools, the one whose ToString matches the name is stored, and if
                    // several match, the last one wins.
                    if (framework2 != null)
                    {
                        foreach (ILegacyTool tool in framework2.LegacyTools)
                        {
                            if (tool.ToString() == "Obrotro.CMI.CMCLaunchExtension.CMC") // for now, look for CMC by name
                            {
                                Obrotro.CMI.DWExtension.CmoTypes.FarmWideAlertsCmo.CmcLaunchTool = tool;
                            }
                        }
                    }
                    ///////////////////// end Task 3407 ////////////////////////////////////////////

                    uint[] alertTypes = (uint[])outParams["EventIds"];
                    uint[] alertStates = (uint[])outParams["Status"];
                    uint[] hostIds = (uint[])outParams["HostIds"];
                    uint[] sequenceNos = (uint[])outParams["sequence"];

                    Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo[] rmServers;
                    lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.RmServers).SyncRoot)
                    {
                        rmServers = new Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo[m_Farm.DiscoveredObjectsLookup.RmServers.Values.Count];
                        m_Farm.DiscoveredObjectsLookup.RmServers.Values.CopyTo(rmServers, 0);
                    }

                    // Rows are paired by index, and the row count is the shortest of the EventIds,
                    // Status and HostIds arrays; for example lengths 5, 4 and 6 give 4 rows.
                    int numberEvents = (alertTypes.Length < alertStates.Length) ? alertTypes.Length : alertStates.Length;
                    numberEvents = (hostIds.Length < numberEvents) ? hostIds.Length : numberEvents;
                    for (int i = 0; i < numberEvents; i++)
                    {
                        FARMWIDE_ALERT_TYPES eventType = (FARMWIDE_ALERT_TYPES)alertTypes[i];
                        ALERTSTATUS status = (ALERTSTATUS)alertStates[i];
                        uint hostId = hostIds[i];
                        uint sequenceNo = sequenceNos[i];

                        UpdateFarmWideAlertCmos(hostId, eventType, status, sequenceNo);
                    }
                }
                catch (Exception e)
                {
                    DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);

                    // We don't want to eat thread abort exceptions
                    if (e is System.Threading.ThreadAbortException)
                    {
                        throw e;
                    }
                }
            }
        }

        // FindServer
        private Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo FindServer(long imaHostID)
        {
            // RM servers are checked first by key; otherwise every discovered PSE server is
            // scanned for a matching ImaHostID, and null is returned when neither has it.
            lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.RmServers).SyncRoot)
            {
                if (m_Farm.DiscoveredObjectsLookup.RmServers.ContainsKey(imaHostID))
                {
                    return m_Farm.DiscoveredObjectsLookup.RmServers[imaHostID];
                }
                else
                {
                    foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server in m_Farm.DiscoveredObjectsLookup.PseServers.Values)
                    {
                        if (server.ImaHostID == imaHostID)
                        {
                            return server;
                        }
                    }
                }
            }

            return null;
        }

        private Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo FindLocalMachine()
        {
            try
            {
                // Upper-cased to match the upper-case names PseServers is looked up with elsewhere
                // in this class; any error, including a DNS failure, yields null.
                string hostName = Dns.GetHostName().ToUpper() ;
                lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    if (m_Farm.DiscoveredObjectsLookup.PseServers.ContainsKey(hostName))
                    {
                        return m_Farm.DiscoveredObjectsLookup.PseServers[hostName];
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        // FindApplication
        private Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo FindApplication(long mfAppUid)
        {
            // The MfAppUid cache is tried first. On a miss the id is converted to a common app
            // uid, and only when isPub comes back 0 and that uid is a discovered farm application
            // is the application tagged with this MfAppUid and cached, so the next lookup is a
            // direct hit; otherwise null.
            lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.FarmApplications).SyncRoot)
            {
                if (m_Farm.DiscoveredObjectsLookup.MfAppUidLookUp.ContainsKey(mfAppUid))
                {
                    return m_Farm.DiscoveredObjectsLookup.MfAppUidLookUp[mfAppUid];
                }
                else
                {
                    long commonAppUid;
                    int isPub;
                    m_Farm.ConvertMfAppUidToCommonAppUid(mfAppUid, out commonAppUid, out isPub);
                    if (isPub == 0 && m_Farm.DiscoveredObjectsLookup.FarmApplications.ContainsKey(commonAppUid))
                    {
                        Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo application = m_Farm.DiscoveredObjectsLookup.FarmApplications[commonAppUid];
                        application.MfAppUid = mfAppUid;
                        m_Farm.DiscoveredObjectsLookup.MfAppUidLookUp[mfAppUid] = application;
                        return application;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Parses one WMI object, a snapshot reply or a watcher event, into ApplicationWatcherData
        /// and ServerWatcherData entries, all stamped with the object's single Sequence. For events
        /// fullSet comes from the Full property, for snapshots it is always true. Exceptions are
        /// decoded, and the entries parsed so far are returned.
        /// </summary>
        private ArrayList ReadAlerts(ManagementBaseObject wmiData, bool isSubscriptionEvent, ref bool fullSet)
        {
            ArrayList alerts = new ArrayList();
            ulong sequence = 0;

            uint numAppAlerts = 0;
            Array justAppIDS = null;
            Array appStates = null;
            
            uint numServerAlerts = 0;
            Array justSvrIDS = null;
            Array svrStates = null;

            try
            {
                if (!isSubscriptionEvent)
                {
                    // Only snapshot replies carry a ReturnValue; a nonzero one sets ImaError and
                    // yields an empty list, while subscription events clear m_LastError.
                    m_LastError = (uint)wmiData["ReturnValue"];
                }
                else
                {
                    m_LastError = 0;
                }

                if (m_LastError != 0)
                {
                    m_AlertWMIState = State.ImaError;
                }
                else
                {
                    sequence = (ulong)wmiData["Sequence"];

                    numAppAlerts = (uint)wmiData["NumberAppStates"];

                    if (numAppAlerts > 0)
                    {
                        justAppIDS = wmiData["AppIDs"] as System.Array;
                        appStates = wmiData["AppStates"] as System.Array;
                    }

                    numServerAlerts = (uint)wmiData["NumberServerStates"];

                    if (numServerAlerts > 0)
                    {
                        justSvrIDS = wmiData["ServerIDs"] as System.Array;
                        svrStates = wmiData["ServerStates"] as System.Array;
                    }

                    if (isSubscriptionEvent)
                    {
                        fullSet = (bool)wmiData["Full"];
                    }
                    else
                    {
                        fullSet = true;
                    }

                    if (numAppAlerts > 0)
                    {
                        // The counts come from NumberAppStates and NumberServerStates, not from
                        // the array lengths; application ids are ulong and server ids uint.
                        for (int i = 0; i < numAppAlerts; i++)
                        {
                            ApplicationWatcherData app = new ApplicationWatcherData((ulong)justAppIDS.GetValue(i), (uint)appStates.GetValue(i), sequence);
                            alerts.Add(app);
                        }
                    }

                    if (numServerAlerts > 0)
                    {
                        for (int i = 0; i < numServerAlerts; i++)
                        {
                            ServerWatcherData server = new ServerWatcherData((uint)justSvrIDS.GetValue(i), (uint)svrStates.GetValue(i), sequence);
                            alerts.Add(server);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
            }

            return alerts;
        }

        /// <summary>
        /// Same pattern as SubscribeToAlertUpdateEvents but leaves m_AlertWMIState alone; events go
        /// to ServerUpDownSubscriptionEventReply, which acts only on ServerUpDownEvent.
        /// </summary>
        private void SubscribeToServerUpDownEvents()
        {
            // Set the timeout for the watcher
            EventWatcherOptions watcherOptions = new EventWatcherOptions(null, new TimeSpan(0, 0, m_EventWatcherTimeOut), 1);

            // Create the watcher
            m_ServerUPDownEventWatcher = new ManagementEventWatcher(m_WmiScope, new WqlEventQuery(c_EventQuery), watcherOptions);

            // Register an event handler.
            m_ServerUPDownEventWatcher.EventArrived += new EventArrivedEventHandler(ServerUpDownSubscriptionEventReply);

            // Update the state, and return.
            try
            {
                m_ServerUPDownEventWatcher.Start();
            }
            catch (Exception e)
            {
                DecodeException(e, ref m_AlertWMIState, ref m_LastError, ref m_ExceptionMessage);
                throw e;
            }
        }

        /// <summary>
        /// Applies a ServerUpDownEvent to the server Cmos and m_downServers. Up servers are cleared
        /// and refreshed after a delay, down servers raise ServerDown once until they come back up,
        /// and a full event also clears any RM server still marked down but not listed. If the
        /// connection server is reported down, the reader is restarted after the lock is released;
        /// exceptions inside are swallowed.
        /// </summary>
        private void ServerUpDownSubscriptionEventReply(object sender, EventArrivedEventArgs e)
        {
            bool tryNewConnection = false;
            lock (m_WmiLock)
            {
                if (e.NewEvent.ClassPath.ClassName.Equals(c_ServerUpDownClass))
                {
                    try
                    {
                        Array hostIdsUp = null;
                        Array hostIdsDown = null;
                        // Obtain number of servers down
                        uint numberServersUp = (uint)e.NewEvent["NumberUpServers"];
                        if (numberServersUp > 0)
                        {
                            hostIdsUp = e.NewEvent["ServerUpIDs"] as System.Array;
                        }

                        uint numberServersDown = (uint)e.NewEvent["NumberDownServers"];
                        if (numberServersDown > 0)
                        {
                            hostIdsDown = e.NewEvent["ServerDownIDs"] as System.Array;
                        }

                        // First we need to check if the set is full
                        bool fullSet = (bool)e.NewEvent["Full"];
                        // A full event lists every down server, so the ids seen in it are
                        // collected here to clear stale ServerDown states afterwards.
                        Hashtable serverDownHash = null;
                        if (fullSet)
                        {
                            serverDownHash = new Hashtable();
                        }

                        CollectionOfICmo cmos = new CollectionOfICmo();
                        CollectionOfICmo serversWithCmoChanges = new CollectionOfICmo();
                        // Process the up servers
                        for (int i = 0; i < numberServersUp; i++)
                        {
                            uint hostId = (uint)hostIdsUp.GetValue(i);
                            Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = FindServer(hostId);
                            if (server != null)
                            {
                                // An up entry always resets the alarm and raises a None alert,
                                // even when the server was not recorded as down.
                                if (m_downServers.ContainsKey(server.ImaHostID))
                                {
                                    m_downServers.Remove(server.ImaHostID);
                                }

                                server.AlarmState = AlarmState.None;

                                cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown.Cmo(m_Farm, server, AlarmState.None, m_Extension));
                                serversWithCmoChanges.Add(server);
                            }
                        }

                        // bug 4161: Temp fix while we wait for a fix from MetaFrame:  
                        // put a 10 second delay before refreshing the server data
                        if (serversWithCmoChanges.Count > 0)
                        {
                            // Queued to the thread pool so the 10 second wait in
                            // UpdateServersThatHaveComeUp does not hold m_WmiLock.
                            ThreadPool.QueueUserWorkItem(UpdateServersThatHaveComeUp, serversWithCmoChanges);
                        }

                        // Process the down servers
                        for (int i = 0; i < numberServersDown; i++)
                        {
                            uint hostId = (uint)hostIdsDown.GetValue(i);
                            Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = FindServer(hostId);
                            if (server != null)
                            {
                                if (fullSet)
                                {
                                    serverDownHash[server.ImaHostID] = null;
                                }

                                // m_downServers acts as a set keyed by ImaHostID: a server already
                                // recorded as down raises nothing, so repeated down reports do not
                                // repeat the alert.
                                if (!m_downServers.ContainsKey(server.ImaHostID))
                                {
                                    m_downServers.Add(server.ImaHostID, null);
                                    server.AlarmState = AlarmState.ServerDown;
                                    cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown.Cmo(m_Farm, server, AlarmState.ServerDown, m_Extension));
                                    serversWithCmoChanges.Add(server);
                                    // A down report for the server the farm is connected through
                                    // marks that a reconnect is needed.
                                    if (m_Farm.WmiConnectionServer.ImaHostID == hostId)
                                    {
                                        tryNewConnection = true;
                                    }
                                }
                            }
                        }

                        // Example: RM servers A and B are marked ServerDown and a full event lists
                        // only B as down; A is not in serverDownHash, so it is reset to None and
                        // announced as up. This runs only when the event lists at least one down
                        // server.
                        if (fullSet && numberServersDown > 0)
                        {
                            lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.RmServers).SyncRoot)
                            {
                                foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server in m_Farm.DiscoveredObjectsLookup.RmServers.Values)
                                {
                                    if (server.AlarmState == AlarmState.ServerDown)
                                    {
                                        if (!serverDownHash.ContainsKey(server.ImaHostID))
                                        {
                                            m_downServers.Remove(server.ImaHostID);
                                            server.AlarmState = AlarmState.None;
                                            cmos.Add(new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown.Cmo(m_Farm, server, AlarmState.None, m_Extension));

                                            serversWithCmoChanges.Add(server);
                                        }
                                    }
                                }
                            }
                        }

                        if (cmos.Count > 0)
                        {
                            // Now raise all the cmos for this farm
                            m_Farm.AssociatedDiscoveryState.RaiseAlerts(cmos);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Runs outside the lock; StartFarmReader takes m_WmiLock itself and picks a new
            // server, and AttemptFMSConnection skips the one just marked ServerDown.
            if (tryNewConnection)
            {
                StartFarmReader();
            }
        }

        /// <summary>
        /// Thread-pool worker: waits 10 seconds, loads the SDK property groups for all given
        /// servers in one batch, rebuilds each server Cmo from that data and sends one Advise
        /// notification for the whole batch. A server whose SdkObject access throws is traced and
        /// left out of the batch load but is still reloaded below.
        /// </summary>
        private void UpdateServersThatHaveComeUp(object serversObj)
        {
            Thread.Sleep(10000);

            CollectionOfICmo serversWithCmoChanges = serversObj as CollectionOfICmo;
            ServerCollection serverCollection = new ServerCollection();
            foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server in serversWithCmoChanges)
            {
                try
                {
                    // Get the serverless management SDK object associated with the server
                    Obrotro.CpsSdk.Server serverSdk = server.SdkObject;
                    if (serverSdk != null)
                    {
                        serverCollection.Add(serverSdk);
                    }
                }
                catch (Exception e)
                {
                    DwTrace.Exception(e);
                }
            }

            // Load everything we could possibly need to re-create a server cmo
            try
            {
                // One LoadPropertyGroups call covers all servers; a failure is traced, and the
                // per-server reload below still runs.
                serverCollection.LoadPropertyGroups(Server.GroupIds.Basic | Server.GroupIds.Profile | Server.GroupIds.RmServer | Server.GroupIds.RmAlerts | Server.GroupIds.LicenceState | Server.GroupIds.Parent, true);
            }
            catch (Exception e)
            {
                DwTrace.Exception(e);
            }

            // reload the server cmos from the server collection
            foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server in serversWithCmoChanges)
            {
                server.ReloadServerData();

                // update the type flags
                server.ReFilterTasks();
                server.StateSpecificTasksChanged();

            }
            m_Extension.DiscoveryManager.NoteCmosChanged(serversWithCmoChanges, NotificationFlags.Advise);
        }
        #endregion

        #region DiscoverServersMissingWMIHotFix
        /// <summary>
        /// A detector still running from an earlier start is aborted, then a new background thread
        /// is started with the farm as its argument.
        /// </summary>
        private void DiscoverServersMissingWMIHotFix(Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm)
        {
            if (m_WmiHotFixDetectorThread != null && m_WmiHotFixDetectorThread.IsAlive)
            {
                try
                {
                    m_WmiHotFixDetectorThread.Abort();
                }
                catch (ThreadStateException)
                {
                    // thread didn't come up correctly, eat it
                }
            }

            m_WmiHotFixDetectorThread = new Thread(new ParameterizedThreadStart(WmiHotFixDetectorThreadWorker));
            m_WmiHotFixDetectorThread.IsBackground = true;
            m_WmiHotFixDetectorThread.Start(farm);
        }

        /// <summary>
        /// Copies RmServers to an array under its lock so the slower per-server WMI tests run
        /// without holding it. HotFixNotInstalled and UsingLocalUserAccount results produce alert
        /// Cmos, other results produce none, and all alerts are raised in one batch at the end. An
        /// abort from DiscoverServersMissingWMIHotFix is swallowed; other errors are traced.
        /// </summary>
        private void WmiHotFixDetectorThreadWorker(object param)
        {
            try
            {
                Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm = param as Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo[] rmServers;
                lock (((System.Collections.ICollection)m_Farm.DiscoveredObjectsLookup.RmServers).SyncRoot)
                {
                    rmServers = new Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo[m_Farm.DiscoveredObjectsLookup.RmServers.Values.Count];
                    m_Farm.DiscoveredObjectsLookup.RmServers.Values.CopyTo(rmServers, 0);
                }

                CollectionOfICmo cmos = new CollectionOfICmo();

                foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo rmServer in rmServers)
                {
                    ICmo cmo = null;

                    ServerLightBoardManager lightBoardManager = new ServerLightBoardManager(rmServer.Name);

                    switch (lightBoardManager.TestEventSubscription())
                    {
                        case ServerLightBoardManager.EventSubscriptionResult.HotFixNotInstalled:
                            cmo = new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertNoWMIHotFix.Cmo(farm, rmServer, m_Extension);
                            break;
                        case ServerLightBoardManager.EventSubscriptionResult.UsingLocalUserAccount:
                            cmo = new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertLocalUserAccount.Cmo(farm, rmServer, m_Extension);
                            break;
                    }

                    if (cmo != null)
                    {
                        cmos.Add(cmo);
                    }
                }

                if (cmos.Count > 0)
                {
                    m_Farm.AssociatedDiscoveryState.RaiseAlerts(cmos);
                }
            }
            catch (ThreadAbortException)
            {
                // eat it
            }
            catch (Exception e)
            {
                DwTrace.Exception(e);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Drops the references to the farm and to the remembered backup FMS server.
        /// </summary>
        public void Dispose()
        {
            m_BackupFmsCmo = null;

            m_Farm = null;
        }
        #endregion

        #region Private FMS Alert Classes
        /// <summary>
        /// Base for one parsed watcher entry: a sequence number fixed at construction and an alarm
        /// state that ReadAlertsSnapShotAsyncReply may overwrite during the merge.
        /// </summary>
        private abstract class FMSAlert
        {
            AlarmState m_State;
            ulong m_SequenceNumber;

            public FMSAlert(uint state, ulong sequenceNumber)
            {
                m_SequenceNumber = sequenceNumber;
                // WMI state numbers map 0 to None, 1 to FarmMinorWarn and 2 to FarmWarn; 3, 4, 5
                // and any other value become None.
                switch (state)
                {
                    case 0:
                        m_State = AlarmState.None;
                        break;
                    case 1:
                        m_State = AlarmState.FarmMinorWarn;
                        break;
                    case 2:
                        m_State = AlarmState.FarmWarn;
                        break;
                    case 3:
                        m_State = AlarmState.None;
                        break;
                    case 4:
                        m_State = AlarmState.None;
                        break;
                    case 5:
                        m_State = AlarmState.None;
                        break;
                    default:
                        m_State = AlarmState.None;
                        break;
                }
            }

            public AlarmState AlarmState
            {
                get
                {
                    return m_State;
                }
                set
                {
                    m_State = value;
                }
            }

            public ulong SequenceNumber
            {
                get
                {
                    return m_SequenceNumber;
                }
            }
        }

        /// <summary>
        /// Server entry identified by ImaHostID, matched against buffered events and resolved
        /// through FindServer.
        /// </summary>
        private class ServerWatcherData : FMSAlert
        {
            private uint m_ImaHostID;

            public ServerWatcherData(uint imaHostID, uint state, ulong sequenceNumber)
                : base(state, sequenceNumber)
            {
                m_ImaHostID = imaHostID;
            }

            public uint ImaHostID
            {
                get
                {
                    return m_ImaHostID;
                }
            }

        }

        /// <summary>
        /// Application entry identified by MfAppUID, matched against buffered events and resolved
        /// through FindApplication.
        /// </summary>
        private class ApplicationWatcherData : FMSAlert
        {
            private ulong m_MfAppUID;

            public ApplicationWatcherData(ulong mfAppUID, uint state, ulong sequenceNumber)
                : base(state, sequenceNumber)
            {
                m_MfAppUID = mfAppUID;
            }

            public ulong MfAppUID
            {
                get
                {
                    return m_MfAppUID;
                }
            }
        }
        #endregion
    }
}
