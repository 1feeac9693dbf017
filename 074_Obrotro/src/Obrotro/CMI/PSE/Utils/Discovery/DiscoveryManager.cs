/*
 * Manages discovery of server farms from the server names entered on a wizard page and keeps two
 * discovery states: the active one, whose farms callers read, and the newest one the base class
 * created. A DiscoveryState walks each server name, builds FarmCmo trees, and registers each farm
 * with an event dispatcher. The dispatcher's batched events then edit the CMO tree and report node
 * and change notifications through the manager. Discover pauses event and alert delivery, and the
 * background-data worker queued after a successful discovery resumes it. State swaps and reads
 * share one lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.CmiLib.DiscoveryManager.EventQueuing;
using Obrotro.CMI.InterExtensionCommunication.PSE;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Alert;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.ServerFolder;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils.Dispatcher;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Events;
using Obrotro.CpsSdk.Exceptions;
using Farm = Obrotro.CpsSdk.Farm;
using PSEExtension = Obrotro.CMI.PSE.Assembly.Extension;
using Services = Obrotro.CMI.PSE.Core.ServiceManager.Services;
namespace Obrotro.CMI.PSE.Utils.Discovery
{
    /// <summary>
    /// This isn't a singleton. This class needs a back pointer to the extension to
    /// correctly do notifications, so the discovery manager can't simply be made a
    /// singleton.
    /// </summary>
    internal class DiscoveryManager
        : ProductDiscoveryManager, IConnectionService, IBasicDataService, IProductDiscoveryFactory, IDiscoveryAborted
    {
        #region Event code for ConnectionLost
        /// <summary>
        /// Backing delegate for ConnectionLost. The accessors and FireConnectionLost all lock on
        /// this instance, so subscribing or unsubscribing waits while handlers are running.
        /// </summary>
        private event ConnectionLostHandler m_connectionLostHandler;
        //-----------------------------------------------------------
        //  public event ConnectionLostHandler ConnectionLost
        //-----------------------------------------------------------
        public event ConnectionLostHandler ConnectionLost
        {
            // Combines the new handler under the same lock that FireConnectionLost holds while
            // invoking.
            add
            {
                lock (this)
                {
                    m_connectionLostHandler += value;
                }
            }
            // Removes the handler under the lock; removing a handler that was never added leaves
            // the delegate unchanged.
            remove
            {
                lock (this)
                {
                    m_connectionLostHandler -= value;
                }
            }
        }
        //-----------------------------------------------------------
        //  internal void FireConnectionLost
        //
        //-----------------------------------------------------------
        internal void FireConnectionLost(string farm)
        {
            // The event arguments are built before locking, so the lock covers only the null check
            // and the call. Handlers run on the caller's thread while the lock on this instance is
            // held.
            ConnectionLostEventArgs args = new ConnectionLostEventArgs(farm);
            lock (this)
            {
                // Null when nobody has subscribed. In that case FarmDisconnected's call does
                // nothing beyond building the arguments.
                if (m_connectionLostHandler != null)
                {
                    m_connectionLostHandler(this, args);
                }
            }
        }

        /// <summary>
        /// Fires all BasicServerDataUpdated event handlers
        /// </summary>
        /// <param name="farmName">farm on which HostID has changed</param>
        /// <param name="serverUid">Uid of the server</param>
        /// <param name="serverName">Name of the server</param>
        internal void OnBasicServerDataUpdated(string farmName, long serverUid, string serverName)
        {
            // BasicServerDataUpdated is a field-like event and is read here without a lock.
            // OnServerUpdated calls this once for each server it refreshed, after the refresh, so
            // handlers see the updated server data.
            if (BasicServerDataUpdated != null)
            {
                BasicServerDataUpdated(this, new BasicServerDataUpdatedEventArgs(farmName, serverUid, serverName));
            }
        }
        #endregion BasicServerDataUpdates

        #region IBasicDataService Members
        /// <summary>
        /// Event handlers for BasicServerDataUpdated
        /// </summary>
        public event BasicServerDataUpdatedHandler BasicServerDataUpdated;
        #endregion
        /// <summary>
        /// Attempt to get a server version from a cmo that was just discovered
        /// </summary>
        /// <param name="farmName"></param>
        /// <param name="serverName"></param>
        /// <param name="newState"> </param>
        /// <returns></returns>
        public string GetServerVersion(string farmName, string serverName, bool newState)
        {
            // newState picks the farm set to search: true searches the state being built, false
            // the active one. A server that is not found ends in ArgumentException, and an empty
            // farm or server name ends in ArgumentNullException from GetServerCmo.
            ServerCmo cmo = GetServerCmo(farmName, serverName, newState);
            if (cmo != null)
            {
                return cmo.CpsServer.ServerInfo.Version;
            }
            else
            {
                throw new ArgumentException("Unable to identify server using : " + farmName + ", " + serverName);
            }
        }

        /// <summary>
        /// Attempt to get a server edition from a cmo that was just discovered
        /// </summary>
        /// <param name="farmName"></param>
        /// <param name="serverName"></param>
        /// <param name="newState"> </param>
        /// <returns></returns> 
        public string GetServerEdition(string farmName, string serverName, bool newState)
        {
            // Same lookup as GetServerVersion, but returns the Edition that the server CMO holds.
            ServerCmo cmo = GetServerCmo(farmName, serverName, newState);
            if (cmo != null)
            {
                return cmo.Edition;
            }
            else
            {
                throw new ArgumentException("Unable to identify server using : " + farmName + ", " + serverName);
            }
        }

        /// <summary>
        /// Attempt to get a server uid from a cmo that was just discovered
        /// </summary>
        /// <param name="farmName"></param>
        /// <param name="serverName"></param>
        /// <param name="newState"> </param>
        /// <returns></returns> 
        public long GetServerUid(string farmName, string serverName, bool newState)
        {
            // Same lookup as GetServerVersion, but returns the CMO's UID, the key the farm's
            // Servers collection also accepts.
            ServerCmo cmo = GetServerCmo(farmName, serverName, newState);
            if (cmo != null)
            {
                return cmo.UID;
            }
            else
            {
                throw new ArgumentException("Unable to identify server using : " + farmName + ", " + serverName);
            }
        }
        /// <summary>
        /// Get the distinguished name of the parent folder of this server
        /// </summary>
        /// <param name="farmName"></param>
        /// <param name="serverName"></param>
        /// <param name="newState"> </param>
        /// <returns></returns>
        public string GetServersParentFolderDn(string farmName, string serverName, bool newState)
        {
            // Same lookup as GetServerVersion, then reads the distinguished name of the folder
            // currently holding the server. OnServerMoved changes that folder.
            ServerCmo cmo = GetServerCmo(farmName, serverName, newState);
            if (cmo != null)
            {
                return cmo.ParentFolder.FolderDN;
            }
            else
            {
                throw new ArgumentException("Unable to identify server using : " + farmName + ", " + serverName);
            }
        }
        /// <summary>
        /// Converts IMF App Uids to Common App Uids.
        /// In IMA, app uids of MF apps and CMC apps were the same. However, in CPS, MF apps and CMC apps have 
        /// unique uids. Because MFtray sends back only MF app uids to find out the appropriate experience point, 
        /// we have to convert those MF app uids to common uids that MF pse understands.
        /// Convert App UIDs from MF internal App UIDs to Common App UIDs
        /// </summary>
        /// <param name="farmName"></param>
        /// <param name="mfAppUids"></param>
        /// <param name="newState"> </param>
        /// <returns></returns>
        public long[] ConvertMFAppUidsToCommonAppUids(string farmName, long[] mfAppUids, bool newState)
        {
            // Chooses the new or active farm by name and hands the whole array to that farm's
            // ComFactory. The factory does the conversion, so the result has whatever order and
            // length it produces.
            FarmCmo cmo = (newState) ? GetNewFarm(farmName) : Farms[farmName];
            return cmo.ComFactory.ConvertMFAppUidsToCommonAppUids(mfAppUids);            
        }
        /// <summary>
        /// Returns the server cmo information when provided with the farm name and server name.
        /// </summary>
        /// <param name="farmName"></param>
        /// <param name="serverName"></param>
        /// <param name="newState"> </param>
        /// <returns></returns>
        private ServerCmo GetServerCmo(string farmName, string serverName, bool newState)
        {
            // IsNullOrEmpty means an empty string is rejected too, with ArgumentNullException
            // rather than ArgumentException.
            if (string.IsNullOrEmpty(farmName))
            {
                throw new ArgumentNullException("farmName");
            }
            if (string.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }
            // GetNewFarm reads m_newState under the lock, and Farms reads m_activeState under the
            // same lock. Each read takes the lock on its own, so the choice made here is not held
            // for the lookups that follow.
            FarmCmo farm = (newState) ? GetNewFarm(farmName) : Farms[farmName];
                // Servers is searched by name here. A missing server gives null, which every
                // public caller above turns into ArgumentException.
                if (farm.Servers.Contains(serverName))
                {
                    return farm.Servers[serverName];
                }
            return null;
        }

        /// <summary>
        /// Looks only in the active farm set. An unknown farm name returns quietly; a known one
        /// goes through FarmDisconnected, which marks it, flags it, fires ConnectionLost and shows
        /// an error.
        /// </summary>
        public void OnConnectionFailure(string farm)
        {
            if(string.IsNullOrEmpty(farm))
            {
                throw new ArgumentNullException("farm");
            }
            FarmCmo farmcmo = Farms[farm];
            if (farmcmo == null)
            {
                return;
            }
            FarmDisconnected(farmcmo);
        }

        #region InterExtensionCommunication.PSE.IConnectionService Members
        /// <summary>
        /// Guards reads and swaps of m_activeState and m_newState, and disposal of them.
        /// DiscoveryState has its own m_sync for pause counting.
        /// </summary>
        private object m_discoveryStateLockObj = new object();

        /// <summary>
        /// Back pointer used for Framework and Guid, notifications, message boxes and
        /// IProductDiscoveryFactory.CmiExtension.
        /// </summary>
        private PSEExtension m_extension;
        /// <summary>
        /// Wizard page holding the configured server names. RenewDisposedPage replaces it when the
        /// wizard has disposed it.
        /// </summary>
        private DiscoveryPage m_discoveryPage;
        /// <summary>
        /// One-entry page collection handed to the wizard; slot 0 always holds the current
        /// m_discoveryPage.
        /// </summary>
        private CollectionOfIWizardPage m_pages;
        /// <summary>
        /// State whose Farms, Pause, Resume, RaiseAlerts and UpdateCmosAsynchronously are used.
        /// SetDiscoveryState replaces it and disposes the previous one.
        /// </summary>
        private IDiscoveryState m_activeState;
        /// <summary>
        /// Most recently created state. It can differ from m_activeState while a new discovery
        /// runs, and the newState lookups read it.
        /// </summary>
        private IDiscoveryState m_newState;

        /// <summary>
        /// The base class receives the extension's Framework and Guid. Setting DiscoveryFactory to
        /// this lets the base create and install states through the explicit
        /// IProductDiscoveryFactory members below.
        /// </summary>
        public DiscoveryManager(PSEExtension extension) : base(extension.Framework, extension.Guid)
        {
            m_extension = extension;
            DiscoveryFactory = this;
            // Init must run before any property that touches the page or a state, because both
            // start as null.
            Init();
        }

        private void Init()
        {
            // Both fields point at one NullDiscoveryState, so Farms is an empty set rather than
            // null before the first discovery. CreateDiscoveryState's reference comparison keeps
            // this shared object from being disposed through m_newState while it is also active.
            m_newState = m_activeState = new NullDiscoveryState();

            // The page and the collection are created together, and the page goes in as the
            // collection's first and only entry.
            m_discoveryPage = new DiscoveryPage();
            m_pages = new CollectionOfIWizardPage();
            m_pages.Add(m_discoveryPage);
        }

        /// <summary>
        /// Returns the active state's FarmSet under the lock. The lock covers only fetching the
        /// reference, not later use of the set.
        /// </summary>
        public FarmSet Farms
        {
            get
            {
                lock (m_discoveryStateLockObj)
                {
                    return m_activeState.Farms;
                }
            }
        }

        public PSEExtension Extension
        {
            get { return m_extension; }
        }

        public Guid ProviderExtensionsGuid
        {
            get { return Extension.Guid; }
        }

        public bool RequiresDiscoveryConfiguration
        {
            // Discovery needs configuration only when the page lists no server names at all.
            get { return m_discoveryPage.ServerNames.Count == 0; }
        }

        public IList ServerNames
        {
            get { return m_discoveryPage.ServerNames; }
            // The page is renewed before assigning, so the names land on a live page and not on
            // one the wizard already disposed.
            set
            {
                RenewDisposedPage();
                m_discoveryPage.ServerNames = value;
            }
        }

        public CollectionOfIWizardPage ConfigurationPages
        {
            get
            {
                // Renewing before returning means the wizard never receives a disposed page in
                // slot 0.
                RenewDisposedPage();
                return m_pages;
            }
        }

        /// <summary>
        /// The wizard disposes the page when it goes back past it and when it closes; a disposed
        /// page is made anew, listing the servers the old one listed, when it is needed again.
        /// </summary>
        private void RenewDisposedPage()
        {
            // The old page's ServerNames list is read after disposal and handed to the new page,
            // so the configured servers survive the replacement.
            if (m_discoveryPage.IsDisposed)
            {
                IList serverNames = m_discoveryPage.ServerNames;
                m_discoveryPage = new DiscoveryPage();
                m_discoveryPage.ServerNames = serverNames;
                m_pages[0] = m_discoveryPage;
            }
        }

        /// <summary>
        /// Explicit implementation that exposes the base class's DiscoveryAborted flag through
        /// IDiscoveryAborted.
        /// </summary>
        bool IDiscoveryAborted.DiscoveryHasAborted
        {
            get { return DiscoveryAborted; }
        }

        /// <summary>
        /// Forwards to the active state. NullDiscoveryState throws InvalidOperationException here,
        /// so this only works once a DiscoveryState is active.
        /// </summary>
        public void Pause()
        {
            lock (m_discoveryStateLockObj)
            {
                m_activeState.Pause();
            }
        }
        /// <summary>
        /// Forwards to the active state. As with Pause, a NullDiscoveryState throws.
        /// </summary>
        public void Resume()
        {
            lock (m_discoveryStateLockObj)
            {
                m_activeState.Resume();
            }
        }

        /// <summary>
        /// A NullDiscoveryState fails the cast and reports false, so this never throws, unlike
        /// Pause and Resume.
        /// </summary>
        public bool IsPaused
        {
            get
            {
                lock (m_discoveryStateLockObj)
                {
                    DiscoveryState state = m_activeState as DiscoveryState;
                    return state != null && state.IsPaused;
                }
            }
        }
        
        /// <summary>
        /// Any exception from the base start is logged, reported to the framework as a fatal
        /// discovery error using its message, and turned into a false return.
        /// </summary>
        public override bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
        {
            try
            {
                return base.StartDiscovery(discoveryProgressCallBack, discoveryCallBack, discoveryCompleteCallBack);
            }
            catch (System.Exception e)
            {
                Services.Exception.DumpException(e);
                Framework.AddDiscoveryError(e.Message, ErrorType.Fatal);
                return false;
            }
        }

        /// <summary>
        /// On failure, the half-built state is disposed and replaced under the lock before the base
        /// class is told. On success, background loading is queued after the base call returns.
        /// </summary>
        public override void DiscoveryCompleted(bool success)
        {
            if (!success)
            {
                lock (m_discoveryStateLockObj)
                {
                    // Disposing a DiscoveryState sets its terminating flag, unregisters its
                    // dispatcher handlers and disposes the dispatcher and alert queue. A
                    // NullDiscoveryState's Dispose does nothing.
                    m_newState.Dispose();
                    m_newState = new NullDiscoveryState();
                }
            }

            base.DiscoveryCompleted(success);

            // Only kick off DMPs if discovery succeeded
            if (success)
            {
                // m_newState is read without the lock here, and it may be a NullDiscoveryState, in
                // which case the cast gives null and no background work is queued.
                DiscoveryState state = m_newState as DiscoveryState;
                // The queued worker calls Resume in its finally block, which balances the Pause
                // that Discover made after a completed, uncancelled pass.
                if (state != null)
                    state.LoadAllBackgroundData();
            }
        }

        /// <summary>
        /// Builds a one-entry dictionary whose key is a localized label and whose value is the
        /// StringBuilder itself. Each server name is followed by a new line: names "a" and "b" give
        /// "a", newline, "b", newline.
        /// </summary>
        public IDictionary GetSummaryInfo()
        {
            IDictionary sinfo = new ListDictionary();
            StringBuilder servers = new StringBuilder();
            foreach (string server in ServerNames)
            {
                servers.Append(server);
                servers.Append(Environment.NewLine);
            }

            sinfo[ResString.Get(PSESubsystem.PSE, "$Configuration_Servers")] = servers;
            return sinfo;
        }
        public virtual void UpdateCmosAsynchronously(CollectionOfICmo cmos)
        {
            // m_activeState is read once, without the lock, into a local, so the whole call goes
            // to one state even if SetDiscoveryState swaps it meanwhile. A NullDiscoveryState
            // throws InvalidOperationException.
            IDiscoveryState activeState = m_activeState;
            activeState.UpdateCmosAsynchronously(cmos);
        }

        /// <summary>
        /// Forwards to the active state's alert queue. A NullDiscoveryState throws, so alerts can
        /// only be raised once a DiscoveryState is active.
        /// </summary>
        public void RaiseAlerts(CollectionOfIAlert2 alerts)
        {
            m_activeState.RaiseAlerts(alerts);
        }

        /// <summary>
        /// The order is: mark the farm unreachable, set ComServerDisconnected so
        /// IsActiveFarmConnected reports false, notify ConnectionLost subscribers by farm name,
        /// then show the user an error naming the farm.
        /// </summary>
        public void FarmDisconnected(FarmCmo farm)
        {
            if (farm == null)
            {
                throw new ArgumentNullException("farm");
            }

            UnreachableAlertCmo.MarkUnreachable(farm);

            farm.ComServerDisconnected = true;
            FireConnectionLost(farm.Name);
            //Notify that Farm is disconnected.
            Message.ShowError(m_extension, ResString.GetGlobal("$FarmDisconnected", farm.Name));
        }

        /// <summary>
        /// Builds a fresh DiscoveryState for the base class. The previous new state is disposed
        /// only when it is not also the active one; otherwise the state callers are reading would
        /// be torn down mid-use.
        /// </summary>
        IProductDiscoveryState IProductDiscoveryFactory.CreateDiscoveryState()
        {
            lock (m_discoveryStateLockObj)
            {
                if (m_newState != m_activeState)
                    m_newState.Dispose();
                m_newState = new DiscoveryState(this);
                return m_newState;
            }
        }

        /// <summary>
        /// Disposes the current active state and installs the given one. The cast requires a
        /// DiscoveryState and fails on any other IProductDiscoveryState. m_newState is left
        /// unchanged.
        /// </summary>
        void IProductDiscoveryFactory.SetDiscoveryState(IProductDiscoveryState newState)
        {
            lock (m_discoveryStateLockObj)
            {
                if (m_activeState != null)
                {
                    m_activeState.Dispose();
                }

                m_activeState = (DiscoveryState)newState;
            }
        }
        #endregion

        /// <summary>
        /// Checks if a farm is connected
        /// </summary>
        /// <param name="farmName">farm name</param>
        /// <returns>true if farm is connected; false if it isn't connected</returns>
        public bool IsActiveFarmConnected(string farmName)
        {
            // Checks the active farm set; see IsFarmConnected for the result rules.
            return (IsFarmConnected(farmName, false));
        }

        /// <summary>
        /// Checks the state under construction, which may hold farms not yet active.
        /// </summary>
        public bool IsNewFarmConnected(string farmName)
        {
            return (IsFarmConnected(farmName, true));
        }

        /// <summary>
        /// Empty names throw. An unknown farm reports false, and a known farm reports true until
        /// FarmDisconnected sets ComServerDisconnected.
        /// </summary>
        private bool IsFarmConnected(string farmName, bool getNewFarm)
        {
            // sanity checks
            if (string.IsNullOrEmpty(farmName))
            {
                throw new ArgumentNullException("farmName");
            }

            FarmCmo farmCmo = (getNewFarm) ? GetNewFarm(farmName) : Farms[farmName];

            if (farmCmo == null)
            {
                return false;
            }

            return !farmCmo.ComServerDisconnected;
        }

        /// <summary>
        /// Gets the server that is used to connect to the farm.
        /// </summary>
        /// <param name="farmName">farm name</param>
        /// <returns>Null if it can't be found; Server (full name) if it can</returns>
        /// <exception cref="ArgumentNullException"> if farmName is null</exception>
        public string GetConnectionServerForActiveFarm(string farmName)
        {
            // Active-state variant; null when the farm is unknown.
            return GetConnectionServerForFarm(farmName, false);            
        }

        /// <summary>
        /// New-state variant, for callers working with a discovery that is still in progress.
        /// </summary>
        public string GetConnectionServerForNewFarm(string farmName)
        {
            return GetConnectionServerForFarm(farmName, true);
        }

        /// <summary>
        /// Returns the raw connection server name from the chosen farm CMO, or null when that farm
        /// set has no such farm. An empty name throws ArgumentNullException.
        /// </summary>
        public string GetConnectionServerForFarm(string farmName, bool getNewFarm)
        {
            // sanity checks
            if (string.IsNullOrEmpty(farmName))
            {
                throw new ArgumentNullException("farmName");
            }

            FarmCmo farmCmo = (getNewFarm) ? GetNewFarm(farmName) : Farms[farmName];

            if (farmCmo == null)
            {
                return null;
            }

            return farmCmo.RawComServerName;
        }

        /// <summary>
        /// Looks for the farm in the new discovery state, which may already have
        /// replaced the active one because a new discovery has started.
        /// </summary>
        /// <param name="farmName">The farm name</param>
        /// <returns></returns>
        private FarmCmo GetNewFarm(string farmName)
        {
            // The lock makes the read of m_newState and the lookup in its Farms happen together,
            // so a concurrent CreateDiscoveryState cannot swap the state between them.
            FarmCmo farm;
            lock (m_discoveryStateLockObj)
            {
                farm = m_newState.Farms[farmName];
            }
            return farm;
        }

        #region IProductDiscoveryFactory Members

        /// <summary>
        /// Lets the base class reach the extension as an ICmiExtension2 without a public member on
        /// this type.
        /// </summary>
        ICmiExtension2 IProductDiscoveryFactory.CmiExtension
        {
            get { return m_extension; }
        }
        #endregion
        #region IDisposable Members
        #region IDisposable Members

        /// <summary>
        /// This destructor will run only if the Dispose method does not get called.
        /// It gives your base class the opportunity to finalize.
        /// Do not provide destructors in types derived from this class.
        /// </summary>
        ~DiscoveryManager()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        /// <summary>
        /// Standard implementation of dispose pattern
        /// </summary>
        /// <param name="disposing">Dispose managed and unmanaged resources</param>
        /// <remarks>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
            // lock to protect all disposable resources
            lock (m_discoveryStateLockObj)
            {
                // Managed disposal of the active state and the page runs only when called from
                // Dispose. Both fields are cleared in either case, so later calls that use
                // m_activeState, such as Farms or Pause, fail with a null reference.
                if (disposing)
                {
                    if (m_activeState != null)
                        m_activeState.Dispose();

                    if (m_discoveryPage != null)
                        m_discoveryPage.Dispose();
                }

                // Clearing the field under the lock means a concurrent reader sees either the old
                // state or null, never a half-disposed swap.
                m_activeState = null;
                m_discoveryPage = null;
            }
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// To the layman - Call this to release resources.
        /// To the power user - Implementation of the IDisposable interface. Do not call this method
        /// if you intend to reuse this object. Once the object is disposed any attempt to use it will
        /// be pointless.
        /// </summary>
        public void Dispose()
        {
            // Disposing first and then suppressing finalization means the finalizer's
            // Dispose(false) never runs after an explicit Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

        /// <summary>
        /// Handling of event notifications is processed through a double buffer. One buffer
        /// is a queue. We use this queue to suspend event notifications while reloading the tree.
        /// The other buffer is managed by the CPS SDK EventManager.
        /// </summary>
        private sealed class DiscoveryState : IDiscoveryState
        {
            // Notification flags raised for refreshed background data
            private const NotificationFlags BackgroundDataNotifications = (NotificationFlags)15;

            /// <summary>
            /// Back pointer used for ServerNames, the extension, and the tree operations AddNodes,
            /// RemoveNodes, MoveNodes, RenameNode and NoteCmosChanged.
            /// </summary>
            private DiscoveryManager m_discoveryManager;

            /// <summary>
            /// Receives the SDK events for every farm registered in DiscoverAFarm and raises the
            /// batched events wired up in RegisterEventsWithDispatcher. Setting DispatcherSuspended
            /// holds them back.
            /// </summary>
            private IEventDispatcher m_eventDispatcher;
            /// <summary>
            /// Holds alerts back while paused; created with the manager so FireQueuedAlerts can
            /// call NoteAlertsChanged.
            /// </summary>
            private AlertQueue m_alertQueue;

            /// <summary>
            /// Farms found by this state, keyed by farm name. DiscoverAFarm adds to it and
            /// LoggedInAdminChanged removes from it.
            /// </summary>
            private FarmSet m_farms;
            /// <summary>
            /// Created by Discover, so it is null before Discover runs; Dispose checks for that
            /// before flagging it.
            /// </summary>
            private DiscoveryProgress m_progress;
            /// <summary>
            /// Per-state number used only in trace and profiler text, to tell overlapping states
            /// apart in logs.
            /// </summary>
            private int m_id;
            /// <summary>
            /// Shared across all states; GetNextId increments it atomically, so the first state
            /// gets 1, the next 2, and so on.
            /// </summary>
            static private int s_nextId = 0;

            public DiscoveryState(DiscoveryManager discoveryManager)
            {
                m_discoveryManager = discoveryManager;

                // The dispatcher comes from the generic factory, with EventDispatcher as the type
                // it creates.
                m_eventDispatcher = GenericClassFactory<IEventDispatcher, EventDispatcher>.CreateInstance();
                m_alertQueue = new AlertQueue(discoveryManager);

                // Handlers are wired before any farm is registered, so no dispatched batch can
                // arrive without a handler attached.
                RegisterEventsWithDispatcher();

                Farms = new FarmSet();

                // Taken after setup so the Created trace line carries the final id.
                m_id = GetNextId();
                Tracer.Discovery.Info("DiscoveryState {0}: Created", m_id);
            }

            #region IDiscoveryState Members


            public FarmSet Farms
            {
                get { return m_farms; }
                private set { m_farms = value; }
            }
            #endregion

            /// <summary>
            /// Guards m_pauseRequests and the suspend and unsuspend calls that depend on it.
            /// </summary>
            private object m_sync = new object();
            /// <summary>
            /// Nesting count of Pause calls not yet matched by Resume. It never goes below zero.
            /// </summary>
            private int m_pauseRequests;
            /// <summary>
            /// Set by Dispose and checked by both workers before each farm or CMO, so a disposed
            /// state stops background work at the next item. It is read without m_sync.
            /// </summary>
            private bool m_terminating;

            private DiscoveryManager DiscoveryManager
            {
                get { return m_discoveryManager; }
            }

            private PSEExtension Extension
            {
                get { return m_discoveryManager.Extension; }
            }

            private DiscoveryProgress Progress
            {
                get { return m_progress; }
            }

            #region IDiscoveryState Members

            /// <summary>
            /// Pauses nest: only the call that raises the count from 0 to 1 suspends the dispatcher
            /// and pauses the alert queue. Two Pause calls followed by one Resume leave the count
            /// at 1, so delivery stays held.
            /// </summary>
            public void Pause()
            {
                lock (m_sync)
                {
                    m_pauseRequests++;

                    Tracer.Discovery.Info("DiscoveryState {0}: Pause Notifications, request {1}", m_id, m_pauseRequests);

                    if (m_pauseRequests == 1)
                    {
                        m_eventDispatcher.DispatcherSuspended = true;
                        m_alertQueue.Pause();
                    }
                }
            }

            public void Resume()
            {
                lock (m_sync)
                {
                    Tracer.Discovery.Info("DiscoveryState {0}: Resume Notifications, request {1}", m_id, m_pauseRequests);

                    // A Resume with no outstanding Pause leaves the count at zero rather than
                    // going negative.
                    if (m_pauseRequests > 0)
                        m_pauseRequests--;

                    // Zero is also reached by an unmatched Resume, which unsuspends the dispatcher
                    // and unpauses the queue again even though nothing was paused.
                    if (m_pauseRequests == 0)
                    {
                        m_eventDispatcher.DispatcherSuspended = false;
                        m_alertQueue.Unpause();

                        Tracer.Discovery.Info("DiscoveryState {0}: Resume Notifications, granted", m_id);
                    }
                }
            }

            /// <summary>
            /// Reads the counter without m_sync; the result can be stale by the time the caller
            /// uses it.
            /// </summary>
            public bool IsPaused
            {
                get { return m_pauseRequests > 0; }
            }

            public void Discover(DiscoveryCallback discoveryCallback)
            {
                // Progress ties this pass to the base's callback and collects warnings,
                // cancellation and the legacy-server flag that StartDiscovery reads.
                m_progress = new DiscoveryProgress(m_discoveryManager, discoveryCallback);

                // Only a pass that ran to the end pauses. A user cancel returns false and leaves
                // delivery running, and no background worker will later call Resume for it.
                if (StartDiscovery())
                {
                    Pause();
                }
            }

            public void LoadAllBackgroundData()
            {
                // Runs on a thread-pool thread; see LoadAllBackgroundDataWorker for its delay and
                // its Resume.
                ThreadPool.QueueUserWorkItem(LoadAllBackgroundDataWorker);
            }

            public void UpdateCmosAsynchronously(CollectionOfICmo cmos)
            {
                // The collection travels as the work item's state object and is cast back in
                // UpdateCmosWorker.
                ThreadPool.QueueUserWorkItem(UpdateCmosWorker, cmos);
            }

            #endregion IDiscoveryState

            /// <summary>
            /// Alerts go through the queue rather than straight to the manager, so a paused state
            /// holds them until Resume.
            /// </summary>
            public void RaiseAlerts(CollectionOfIAlert2 alerts)
            {
                m_alertQueue.RaiseAlerts(alerts);
            }

            /// <summary>
            /// Discovers each configured server in order, collects per-server errors, warnings and
            /// notes, and reports them together at the end. It returns false only when the user
            /// cancels.
            /// </summary>
            private bool StartDiscovery()
            {
                // The 'using' forces calling Dispose when an exception is thrown in user's code
                using (Profiler.Section("DiscoveryState.StartDiscovery", string.Format(CultureInfo.CurrentCulture, "DiscoveryState {0}", m_id)))
                {
                    // Keyed by server name, so each server yields at most one error entry of
                    // whichever kind was recorded first.
                    Dictionary<string, ErrorDetails> errorServerNames = new Dictionary<string, ErrorDetails>();

                    // 1.) Discover the farm of each configured server
                    foreach (string serverName in m_discoveryManager.ServerNames)
                    {
                        // Returns a result code; DiscoverAFarm catches exceptions itself and does
                        // not let them escape.
                        DiscoveryResult result = DiscoverAFarm(serverName);
                        // Cancelled counts as no error here. Cancellation is acted on below
                        // through Progress.UserCancelDiscovery.
                        if (result != DiscoveryResult.Success && result != DiscoveryResult.Cancelled)
                        {
                            string message = result.ToString();
                            // In Cmc mode, five result codes use an alternate resource key:
                            // NotFarm becomes "Css_NotFarm", so the lookup below uses
                            // "$Css_NotFarm". The other codes keep their plain name.
                            if (CMIExtension.ExtensionMode == ExtensionMode.Cmc)
                            {
                                switch (result)
                                {
                                    case DiscoveryResult.NotFarm:
                                    case DiscoveryResult.CannotDetermineVersion:
                                    case DiscoveryResult.VersionTooLow:
                                    case DiscoveryResult.UnauthorizedOperation:
                                    case DiscoveryResult.AccessDenied:
                                        message = "Css_" + message;
                                        break;
                                }
                            }
                            // The resource key is "$" followed by the result name, formatted with
                            // the server name. For example, VersionTooLow outside Cmc mode looks
                            // up "$VersionTooLow".
                            message = ResString.Get(PSESubsystem.PSE, "$" + message, serverName);
                            errorServerNames.Add(serverName, new ErrorDetails(message, ErrorType.Error));
                        }
                        else
                        {
                            // On success or cancel, any warnings gathered for this server become
                            // one Error entry. Clearing them afterwards keeps them from being
                            // charged to the next server.
                            if (Progress.Warnings.Count > 0)
                            {
                                errorServerNames.Add(serverName, new ErrorDetails(Progress.Warnings, ErrorType.Error));
                                Progress.Warnings.Clear();
                            }
                        }
                        // The legacy flag is reset per server so each server reports it at most
                        // once. It is recorded as Info only when the server has no other entry
                        // yet.
                        if (Progress.LegacyServersDiscovered)
                        {
                            // Reset the flag for #217341 - print only once for each discoveredServer, since this piece of info is not a global one.
                            Progress.LegacyServersDiscovered = false;
                            // If already some errors registered for the server, discard this piece of info
                            // Otherwise add a info element for this server
                            ErrorDetails detail;
                            if (!errorServerNames.TryGetValue(serverName, out detail))
                            {
                                errorServerNames.Add(serverName, new ErrorDetails(ResString.Get(PSESubsystem.PSE, "$LegacyServersDiscovered"), ErrorType.Info));
                            }
                            else
                            {
                                Tracer.Discovery.Warning("'LegacyServersDiscovered' information discarded due to warnings/errors in discovery");
                            }
                        }
                        // Cancelling stops the loop at once and skips the error report, so errors
                        // already collected for earlier servers are never shown.
                        if (Progress.UserCancelDiscovery)
                            return false;
                    }
                    // 2) Report the servers that couldn't be discovered
                    if (!Progress.UserCancelDiscovery && errorServerNames.Count > 0)
                    {
                        ShowDiscoveryErrors(errorServerNames);
                    }
                }
                // True means every configured server was attempted; Discover pauses delivery on
                // this result.
                return true;
            }

            /// <summary>
            /// Looks up the farm a server belongs to, checks product type, duplicates and
            /// permission, then discovers the farm tree and adds its CMO. Each exception type is
            /// mapped to a DiscoveryResult.
            /// </summary>
            private DiscoveryResult DiscoverAFarm(string serverName)
            {
                Farm hostFarm;
                FarmCmo discoveredFarm;
                DiscoveryNode farmNode;
                
                // The 'using' forces Dispose calls when an exception is thrown in user code
                using (Profiler.Section("DiscoveryState.DiscoverAFarm", string.Format(CultureInfo.CurrentCulture, "DiscoveryState {0}", m_id)))
                {
                    try
                    {
                        // Resolves the farm through the given server; connection failures here
                        // land in the ConnectionException handler below.
                        hostFarm = Services.Farm.GetFarm(serverName);
                        // Both mode accepts the two product types named below and Cmc accepts only
                        // ControlPoint. Any other mode skips the product check.
                        switch (CMIExtension.ExtensionMode)
                        {
                            case ExtensionMode.Both:
                                if (hostFarm.ProductType != ProductTypes.PresentationServer && hostFarm.ProductType != ProductTypes.MetaFrame)
                                    return DiscoveryResult.BadVersion;
                                break;

                            case ExtensionMode.Cmc:
                                if (hostFarm.ProductType != ProductTypes.ControlPoint)
                                    return DiscoveryResult.BadVersion;
                                break;
                        }

                        // With servers A and B both in farm F, A discovers F. For B, F is already
                        // present, and B is listed in F's servers, so the result is Success with
                        // no second discovery. A server missing from the found farm gives
                        // ConflictingDiscovery.
                        if (Farms.Contains(hostFarm.Name))
                        {
                            if (Farms[hostFarm.Name].Servers.Contains(serverName))
                            {
                                return DiscoveryResult.Success;
                            }
                            else
                            {
                                return DiscoveryResult.ConflictingDiscovery;
                            }
                        }

                        // Farms where the logged-in admin lacks the ManageServers task are
                        // rejected before any tree is built.
                        if (!hostFarm.TaskPermissions.Contains(AdminTask.ManageServers))
                        {
                            return DiscoveryResult.UnauthorizedOperation;
                        }

                        // Builds the farm's discovery tree, reporting through Progress. This is
                        // where user cancellation can take effect.
                        farmNode = Services.Farm.DiscoverFarm(hostFarm, Progress);

                        //Create Farmcmo from discovered node
                        discoveredFarm = FarmCmo.Create(Extension, serverName, farmNode);

                        // The farm is registered with this state's dispatcher before its CMO tree
                        // is filled and before it joins Farms.
                        m_eventDispatcher.RegisterFarm(discoveredFarm);
                        discoveredFarm.Discover(farmNode, Progress);
                        // The farm is added even if the user cancelled during DiscoverFarm; the
                        // final return then reports Cancelled for it.
                        Farms.Add(discoveredFarm);

                        using (Profiler.Section("DiscoveryState.DiscoverAFarm", "Progress.FarmCompleted"))
                        {
                            // Progress learns of the finished farm only after it is in Farms.
                            Progress.FarmCompleted(discoveredFarm.Node);
                        }
                    }
                    catch (ConnectionException e)
                    {
                        // Classification order: an UnauthorizedAccessException anywhere in the
                        // chain, then the first COMException in the chain by its code, then a
                        // COMException directly inside a directly nested ConnectionException.
                        // Anything else counts as NotFarm.
                        Tracer.Discovery.Error("ConnectionException in DiscoveryState.DiscoverOneFarm");
                        Services.Exception.DumpException(e);

                        // Searches the caught exception and every inner exception, not only the
                        // first level.
                        UnauthorizedAccessException unauthorized = GetInnerExceptionOfType<UnauthorizedAccessException>(e);
                        if (unauthorized != null)
                        {
                            return DiscoveryResult.AccessDenied;
                        }

                        COMException comEx = GetInnerExceptionOfType<COMException>(e);
                        if (comEx != null)
                        {
                            // Only the codes listed here are mapped; a COMException with any other
                            // code falls through to the nested check and then to NotFarm.
                            switch (comEx.ErrorCode)
                            {
                                // These two codes both map to AccessDenied.
                                case -2147221164: // 0x80040154
                                case -2147483626:
                                    return DiscoveryResult.AccessDenied;

                                // RPC server is unavailable (0x800706BA)
                                case -2147023174:
                                    return DiscoveryResult.CannotDetermineVersion;

                                // This code maps to CannotFindFarmServer.
                                case -2147467225:
                                    return DiscoveryResult.CannotFindFarmServer;
                            }
                        }

                        // This checks only one level: the caught exception's direct inner
                        // ConnectionException and that exception's direct inner COMException.
                        ConnectionException exception = e.InnerException as ConnectionException;
                        if (exception != null)
                        {
                            comEx = exception.InnerException as COMException;

                            if (comEx != null)
                            {
                                switch (comEx.ErrorCode)
                                {
                                    //RPC server is unavailable - in most cases returned when server is not present on the network.
                                    case -2147467225:
                                        return DiscoveryResult.CannotFindFarmServer;
                                }
                            }
                        }

                        // Fallback when no listed cause is found, logged with the exception dump
                        // above.
                        return DiscoveryResult.NotFarm;
                    }
                    catch (ServerException e)
                    {
                        Tracer.Discovery.Error("ServerException in DiscoveryState.DiscoverOneFarm");
                        Services.Exception.DumpException(e);

                        // Only a direct inner ImaException whose message equals that text exactly,
                        // with case-sensitive comparison, gives UnauthorizedOperation; every other
                        // ServerException counts as NotFarm.
                        ImaException exception = e.InnerException as ImaException;
                        // This special case handles downlevel from server (with admin) to a client (without server) to a 3.0 server (without admin) to the server again (with admin)
                        if (exception != null && exception.Message.Equals("IMA_RESULT_ACCESS_DENIED"))
                        {
                            return DiscoveryResult.UnauthorizedOperation;
                        }
                        return DiscoveryResult.NotFarm;
                    }
                    catch (DiscoveryException e)
                    {
                        Tracer.Discovery.Error("DiscoveryException in DiscoveryState.DiscoverOneFarm");
                        Services.Exception.DumpException(e);
                        // A DiscoveryException already carries its result, which is passed back
                        // unchanged.
                        return e.DiscoveryResult;
                    }
                    catch (System.Exception e)
                    {
                        Tracer.Discovery.Error("Exception in DiscoveryState.DiscoverOneFarm");
                        Services.Exception.DumpException(e);
                        // Any other exception is logged and counted as NotFarm, so one failing
                        // server never stops the loop over the rest.
                        return DiscoveryResult.NotFarm;
                    }
                    
                    // Reached only after the try body finished. A cancel during DiscoverFarm turns
                    // a completed farm into Cancelled.
                    return (Progress.UserCancelDiscovery) ? DiscoveryResult.Cancelled : DiscoveryResult.Success;
                }
            }

            /// <summary>
            /// Iterates the exception's Inner and goes on searching the desired type
            /// </summary>
            private static T GetInnerExceptionOfType<T>(System.Exception ex) where T : System.Exception
            {
                // Checks the exception itself first, then each inner one. For example, a
                // ConnectionException wrapping a COMException, searched for COMException, returns
                // the inner one. Null comes back when no link matches.
                while (ex != null)
                {
                    if (ex is T)
                        return (T)ex;

                    ex = ex.InnerException;
                }

                return null;
            }

            private void ShowDiscoveryErrors(Dictionary<string, ErrorDetails> errorServerNames)
            {
                // The title resource is a format string filled with each server name. Every server
                // becomes one AddDiscoveryError call carrying its messages and severity.
                string title = ResString.Get(PSESubsystem.PSE, "$Error_Title");
                foreach (string serverName in errorServerNames.Keys)
                {
                    Extension.Framework.AddDiscoveryError(string.Format(CultureInfo.CurrentCulture, title, serverName), errorServerNames[serverName].Message, errorServerNames[serverName].Type);
                }
            }

            /// <summary>
            /// The parameter exists only to match the thread-pool callback shape.
            /// </summary>
            private void LoadAllBackgroundDataWorker(object notUsed)
            {
                // HACK: Give the tree control a little more time to react to the discovery completing so that we
                // don't load up the data behind on a currently closing window and not update the GUI. This will
                // likely have to change when we do intermediate SDK calls from the main thread, but the user won't
                // see them as often as the background data thread.
                Thread.Sleep(500);

                // The 'using' forces Dispose calls when an exception is thrown in user code
                using (Profiler.Section("DiscoveryState.LoadAllBackgroundDataWorker", string.Format(CultureInfo.CurrentCulture, "DiscoveryState {0}: LoadAllBackgroundDataWorker on thread {1}", m_id, Thread.CurrentThread.ManagedThreadId)))
                {
                    // A return inside this try still runs the finally, so Resume is called whether
                    // the loop ends normally, is stopped by m_terminating, or throws.
                    try
                    {
                        // Farms is enumerated without a lock, while LoggedInAdminChanged can
                        // remove entries from the same set on the dispatcher's side.
                        foreach (FarmCmo farm in Farms)
                        {
                            if (m_terminating)
                                return;

                            // A farm whose background load succeeds gets a change note with the
                            // background-data flags; a failed load marks the farm unreachable
                            // instead.
                            if (farm.LoadBackgroundData(true))
                            {
                                Extension.NoteCmoChanged(farm, BackgroundDataNotifications);
                            }
                            else
                            {
                                UnreachableAlertCmo.MarkUnreachable(farm);
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Exceptions are logged and swallowed, so a failure on one farm ends the
                        // loop for the rest without reaching the thread pool.
                        Tracer.Discovery.Error("=========================================");
                        Tracer.Discovery.Error("Exception: LoadAllBackgroundDataWorker on thread " + Thread.CurrentThread.ManagedThreadId);
                        Services.Exception.DumpException(e);
                    }
                    finally
                    {
                        // Balances the Pause that Discover made for a completed pass, letting
                        // queued events and alerts through. A Resume without a matching Pause
                        // leaves the count at zero.
                        Resume();
                    }
                }
            }

            private void UpdateCmosWorker(object aCollectionOfCmos)
            {
                // Start time for the total-time figure in the closing trace line.
                DateTime startTime = DateTime.Now;
                // The work item's state object, the collection given to UpdateCmosAsynchronously.
                CollectionOfICmo collectionOfCmos = (CollectionOfICmo)aCollectionOfCmos;
                // Only CMOs whose refresh succeeded go here, so the closing notification names
                // none that failed.
                CollectionOfICmo updatedCmos = new CollectionOfICmo();

                // The finally block runs after an early return on m_terminating or after an
                // exception, so CMOs refreshed before that point are still reported in one
                // NoteCmosChanged call.
                try
                {
                    Tracer.Discovery.Info("DiscoveryState {0}: Started, LoadAllBackgroundDataWorker for {1} cmos, on thread {2}", m_id, collectionOfCmos.Count.ToString(CultureInfo.CurrentCulture), Thread.CurrentThread.ManagedThreadId);

                    foreach (ICmo cmo in collectionOfCmos)
                    {
                        if (m_terminating)
                            return;

                        // CMOs that are not IRefreshable are skipped silently; they are neither
                        // refreshed nor marked unreachable.
                        IRefreshable r = cmo as IRefreshable;
                        if (r != null)
                        {
                            // A failed refresh marks the CMO unreachable through the extension
                            // instead of adding it to the notified set.
                            if (r.Refresh())
                                updatedCmos.Add(cmo);
                            else
                                UnreachableAlertCmo.MarkUnreachable(cmo, Extension);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // Logged and swallowed; the loop ends, but the notification in finally still
                    // goes out for what was refreshed.
                    Tracer.Discovery.Error("=========================================");
                    Tracer.Discovery.Error("Exception: LoadBackgroundDataWorker on thread " + Thread.CurrentThread.ManagedThreadId);
                    Services.Exception.DumpException(e);
                }
                finally
                {
                    // Send a change for each CMO that has been updated
                    Extension.NoteCmosChanged(updatedCmos, BackgroundDataNotifications);

                    // The total time is the wall-clock difference from startTime, so it includes
                    // time spent waiting inside each Refresh call.
                    Tracer.Discovery.Info("DiscoveryState {0}: Finished, LoadAllBackgroundDataWorker for {1} cmos, on thread {2}: Total time = {3}", m_id, collectionOfCmos.Count.ToString(CultureInfo.CurrentCulture), Thread.CurrentThread.ManagedThreadId, DateTime.Now - startTime);
                }
            }

            /// <summary>
            /// The finalizer passes false and only sets the flag. Unregistering and disposing the
            /// dispatcher and queue happen only on an explicit Dispose.
            /// </summary>
            private void Dispose(bool disposing)
            {
                // This flag must be set first to prevent new work from starting once we acquire the lock below.
                m_terminating = true;

                // The object's unmanaged resources will always
                // be released when this method is called.
                // The object's managed resources will only be
                // released when disposing is true. Do not attempt to
                // reference other objects inside this conditional
                // unless disposing is true.
                if (disposing)
                {
                    // The managed work runs in this order: flag the progress, unregister the
                    // handlers, dispose the dispatcher, dispose the alert queue, flush the trace.
                    Tracer.Discovery.Info("DiscoveryState {0}: Disposing", m_id);

                    // Give the discovery progress hint that we're finishing up in case it still is running
                    if (Progress != null)
                        Progress.DiscoveryStateDisposed = true;

                    // Handlers are detached before the dispatcher is disposed, so none of them can
                    // run on this state afterwards.
                    UnregisterEventsWithDispatcher();
                    // Disposes the dispatcher on which the farms were registered.
                    m_eventDispatcher.Dispose();
                    // Detaches FireQueuedAlerts from the queue's event proxy.
                    m_alertQueue.Dispose();

                    // This shouldn't really be here, but it was to reduce the impact of crashes. Since the log is no
                    // longer flushed in the exception handler (because it could crash the CPS), we need to make sure
                    // that we flush it somewhere. We shouldn't flush the log multiple times in a second or so, but
                    // definitely need to flush the log at least every couple seconds.
                    Trace.Flush();
                }
            }
            
            /// <summary>
            /// Disposes unmanaged resources
            /// </summary>
            public void Dispose()
            {
                // Explicit disposal; DiscoveryManager calls it when replacing or discarding a
                // state.
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Finalizer fallback; only sets m_terminating, because other objects may already be
            /// finalized.
            /// </summary>
            ~DiscoveryState()
            {
                Dispose(false);
            }
            /// <summary>
            /// Interlocked.Increment returns the new value, so ids start at 1 and are unique even
            /// when states are created on several threads.
            /// </summary>
            private static int GetNextId()
            {
                return Interlocked.Increment(ref s_nextId);
            }

            /// <summary>
            /// Wires all 19 handlers: four each for apps, app folders, servers and server folders,
            /// plus farm, admin and alert events. Each handler receives a batch of events for one
            /// farm.
            /// </summary>
            private void RegisterEventsWithDispatcher()
            {
                // Register for events.
                m_eventDispatcher.AppCreated += OnAppCreated;
                m_eventDispatcher.AppDeleted += OnAppDeleted;
                m_eventDispatcher.AppMoved += OnAppMoved;
                m_eventDispatcher.AppUpdated += OnAppUpdated;

                m_eventDispatcher.AppFolderCreated += OnAppFolderCreated;
                m_eventDispatcher.AppFolderDeleted += OnAppFolderDeleted;
                m_eventDispatcher.AppFolderMoved += OnAppFolderMoved;
                m_eventDispatcher.AppFolderUpdated += OnAppFolderUpdated;

                m_eventDispatcher.ServerCreated += OnServerCreated;
                m_eventDispatcher.ServerDeleted += OnServerDeleted;
                m_eventDispatcher.ServerMoved += OnServerMoved;
                m_eventDispatcher.ServerUpdated += OnServerUpdated;

                m_eventDispatcher.ServerFolderCreated += OnServerFolderCreated;
                m_eventDispatcher.ServerFolderDeleted += OnServerFolderDeleted;
                m_eventDispatcher.ServerFolderMoved += OnServerFolderMoved;
                m_eventDispatcher.ServerFolderUpdated += OnServerFolderUpdated;

                m_eventDispatcher.FarmUpdated += OnFarmUpdated;
                m_eventDispatcher.AdminUpdated += OnAdminUpdated;

                m_eventDispatcher.Alerted += OnAlerted;
            }

            /// <summary>
            /// Must remove exactly the handlers RegisterEventsWithDispatcher added; any left
            /// attached keeps this disposed state receiving events.
            /// </summary>
            private void UnregisterEventsWithDispatcher()
            {
                // Unregister for events.
                m_eventDispatcher.AppCreated -= OnAppCreated;
                m_eventDispatcher.AppDeleted -= OnAppDeleted;
                m_eventDispatcher.AppMoved -= OnAppMoved;
                m_eventDispatcher.AppUpdated -= OnAppUpdated;

                m_eventDispatcher.AppFolderCreated -= OnAppFolderCreated;
                m_eventDispatcher.AppFolderDeleted -= OnAppFolderDeleted;
                m_eventDispatcher.AppFolderMoved -= OnAppFolderMoved;
                m_eventDispatcher.AppFolderUpdated -= OnAppFolderUpdated;

                m_eventDispatcher.ServerCreated -= OnServerCreated;
                m_eventDispatcher.ServerDeleted -= OnServerDeleted;
                m_eventDispatcher.ServerMoved -= OnServerMoved;
                m_eventDispatcher.ServerUpdated -= OnServerUpdated;

                m_eventDispatcher.ServerFolderCreated -= OnServerFolderCreated;
                m_eventDispatcher.ServerFolderDeleted -= OnServerFolderDeleted;
                m_eventDispatcher.ServerFolderMoved -= OnServerFolderMoved;
                m_eventDispatcher.ServerFolderUpdated -= OnServerFolderUpdated;

                m_eventDispatcher.FarmUpdated -= OnFarmUpdated;
                m_eventDispatcher.AdminUpdated -= OnAdminUpdated;

                m_eventDispatcher.Alerted -= OnAlerted;
            }

            /// <summary>
            /// Static because it uses nothing of this state; alerts go to the RaiseAlerts of the
            /// farm's extension.
            /// </summary>
            private static void OnAlerted(object sender, CpsAlertEventArgs e) 
            {
                e.FarmCmo.Extension.RaiseAlerts(e.Alerts);
            }

            /// <summary>
            /// Looks a folder up by the numeric value of the typed key. The handlers treat a null
            /// result as an unknown folder.
            /// </summary>
            private static AppFolderCmo GetAppFolder(FarmCmo farm, TypedKey<AppFolder> folderKey)
            {
                return farm.AppFolders[(long)folderKey.Value];
            }

            /// <summary>
            /// Handles a batch of new apps in one farm. Each app is added under its parent folder,
            /// all tree nodes are added in one AddNodes call, and each affected folder is refreshed
            /// once and reported once for Membership.
            /// </summary>
            private void OnAppCreated(object sender, CpsEventArgs<App, ObjectAddedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathTreeNodePair> nodesToAdd = new List<PathTreeNodePair>();
                List<long> foldersUpdated = new List<long>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();

                foreach (CpsEvent<App, ObjectAddedEventArgs> e in args)
                {
                    App cpsApp = e.CpsObject;
                    // The folder comes from the app's parent key; apps in unknown folders are
                    // skipped with a warning.
                    AppFolderCmo folder = GetAppFolder(farm, cpsApp.ParentFolderTypedKey);

                    if (folder == null)
                    {
                        Tracer.Discovery.Warning("AppCreated in unknown app folder " + cpsApp.ParentFolderTypedKey);
                        continue;
                    }
                    // An app the farm already holds is skipped, which keeps a repeated creation
                    // event from adding a second node.
                    if (farm.Apps.Contains(cpsApp.Uid))
                    {
                        Tracer.Discovery.Warning("AppCreated for already existing app " + cpsApp.Name);
                        continue;
                    }

                    // The uid list keeps each folder to a single entry: three apps created in one
                    // folder give one folder to refresh and three nodes to add.
                    if (!foldersUpdated.Contains(folder.UID))
                    {
                        foldersUpdated.Add(folder.UID);
                        foldersToRefresh.Add(folder);
                    }

                    AppCmoIdentifier identity = new AppCmoIdentifier(farm.Name, cpsApp.Uid);
                    // AddChild creates the child CMO and returns it; its Node is paired with the
                    // parent's path so AddNodes knows where it goes.
                    nodesToAdd.Add(new PathTreeNodePair(folder.AddChild(identity).Node, folder.Path));
                }
                // All new nodes go to the tree together, before the folders refresh.
                DiscoveryManager.AddNodes(nodesToAdd.ToArray());

                foreach (AppFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with AddNodes below

                // One Membership notification covers every folder touched by the batch.
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles deleted apps: each is detached from its parent, its tree node is removed,
            /// and each parent folder is refreshed and reported once.
            /// </summary>
            private void OnAppDeleted(object sender, CpsEventArgs<App, ObjectDeletedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<StringCollection> nodesToDelete = new List<StringCollection>();
                List<long> foldersUpdated = new List<long>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();

                foreach (CpsEvent<App, ObjectDeletedEventArgs> e in args)
                {
                    long appUid = (long)e.TypedKey.Value;
                    // Lookup by uid; an app this farm does not hold is skipped with a warning.
                    AppCmo app = farm.Apps[appUid];

                    if (app == null)
                    {
                        Tracer.Discovery.Warning("AppDeleted received for unknown app " + (appUid));
                        continue;
                    }

                    IFolderCmo parentFolder = app.ParentFolder;

                    if (!foldersUpdated.Contains(parentFolder.UID))
                    {
                        foldersUpdated.Add(parentFolder.UID);
                        foldersToRefresh.Add(parentFolder);
                    }

                    // The path is read before the app is detached from its parent, so RemoveNodes
                    // gets the location the node still has in the tree.
                    nodesToDelete.Add(app.Path);
                    parentFolder.RemoveChild(app.CmoIdentifier);
                }
                // Removes all deleted apps' nodes in one call, after every CMO has been detached.
                DiscoveryManager.RemoveNodes(nodesToDelete.ToArray());

                foreach (AppFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with RemoveNodes below

                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles moved apps: each known app is reparented, its node is moved from the old
            /// path under the new folder's path, and both folders are refreshed and reported.
            /// </summary>
            private void OnAppMoved(object sender, CpsEventArgs<App, ObjectMovedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathPair> nodesToMove = new List<PathPair>();
                List<long> foldersUpdated = new List<long>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                CollectionOfICmo appsToRefresh = new CollectionOfICmo();

                foreach (CpsEvent<App, ObjectMovedEventArgs> e in args)
                {
                    AppCmoIdentifier appId = new AppCmoIdentifier(farm.Name, (long)e.TypedKey.Value);
                    AppCmo app = farm.Apps[appId];

                    if (app == null)
                    {
                        Tracer.Discovery.Warning("AppMoved for unknown app " + (string.Concat(appId)));
                        continue;
                    }

                    // Added before the target checks, so an app whose move is skipped as unknown
                    // or a no-op still gets Refresh(true) below.
                    appsToRefresh.Add(app);

                    AppFolderCmo newFolder = GetAppFolder(farm, (TypedKey<AppFolder>)e.CpsEventArg.ToTypedKey);

                    if (newFolder == null)
                    {
                        Tracer.Discovery.Warning("AppMoved to unknown folder " + (e.CpsEventArg.ToTypedKey));
                        continue;
                    }
                    // A move to the current parent changes nothing and is skipped after logging.
                    if (app.ParentFolder == newFolder)
                    {
                        Tracer.Discovery.Warning("AppMoved no-op, " + newFolder.Name + " is already parent of " + app.Name);
                        continue;
                    }

                    // Old and new parent share one uid list, so a folder that is both a source and
                    // a target in a batch is refreshed only once.
                    if (!foldersUpdated.Contains(app.ParentFolder.UID))
                    {
                        foldersUpdated.Add(app.ParentFolder.UID);
                        foldersToRefresh.Add(app.ParentFolder);
                    }
                    if (!foldersUpdated.Contains(newFolder.UID))
                    {
                        foldersUpdated.Add(newFolder.UID);
                        foldersToRefresh.Add(newFolder);
                    }

                    // The pair holds the app's current path and the new folder's path; it is
                    // captured before ParentFolder is changed so the old location is still
                    // correct.
                    nodesToMove.Add(new PathPair(app.Path, newFolder.Path));
                    app.ParentFolder = newFolder;
                }
                DiscoveryManager.MoveNodes(nodesToMove.ToArray());

                foreach (AppFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // Don't notify - we'll do that below
                
                // Apps refresh with notification, because moving changes which folder's
                // permissions apply to them.
                foreach (AppCmo app in appsToRefresh)
                    app.Refresh(true);  // need to update apps for permissions changes in both folders

                // Only folders get the Membership note; the apps reported through their own
                // Refresh(true).
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles changed apps: renames tree nodes where needed, reloads the SDK apps'
            /// property groups in one batch, refreshes each app CMO once, and sends two change
            /// notifications.
            /// </summary>
            private void OnAppUpdated(object sender, CpsEventArgs<App, ObjectChangedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                AppCollection updatedApps = new AppCollection();
                CollectionOfICmo updatedAppCmos = new CollectionOfICmo();

                foreach (CpsEvent<App, ObjectChangedEventArgs> e in args)
                {
                    App cpsApp;

                    // Reading CpsObject can throw for an app the SDK cannot resolve; such an event
                    // is logged and skipped.
                    try
                    {
                        cpsApp = e.CpsObject;
                    }
                    catch (System.Exception ex)
                    {
                        Tracer.Discovery.Warning("AppUpdated received for unknown app.");
                        Services.Exception.DumpException(ex);
                        continue;
                    }
                    
                    string newName = cpsApp.Name;

                    AppCmo appCmo = farm.Apps[cpsApp.Uid];

                    if (appCmo == null)
                    {
                        Tracer.Discovery.Warning("AppUpdated received for unknown app " + newName);
                        continue;
                    }
                    // Each app CMO is handled once per batch even when several events name it.
                    if (!updatedAppCmos.Contains(appCmo))
                    {
                        // A pending rename request forces the rename even when the names already
                        // match; the request flag is cleared here.
                        if (appCmo.RenameRequested || !appCmo.Name.Equals(newName))
                        {
                            appCmo.RenameRequested = false;
                            DiscoveryManager.RenameNode(appCmo.Path, newName);
                        }
                        updatedApps.Add(appCmo.CpsApp);
                        updatedAppCmos.Add(appCmo);
                    }
                }

                // EnumProperties={Properties, Alerts} as CPS 2.0 AppImpl::Refresh does
                if (updatedApps.Count > 0)
                {
                    // One load covers the whole batch, using the property groups the first app has
                    // loaded for every app in the collection.
                    updatedApps.LoadPropertyGroups(updatedApps[0].GroupsLoaded, true);
                }

                foreach (AppCmo app in updatedAppCmos)
                    app.Refresh(false);  // don't notify - we'll do that below
                
                // ConfigurationData and Membership go out first, then Images in a separate call.
                DiscoveryManager.NoteCmosChanged(updatedAppCmos, NotificationFlags.ConfigurationData | NotificationFlags.Membership);
                DiscoveryManager.NoteCmosChanged(updatedAppCmos, NotificationFlags.Images);

            }

            /// <summary>
            /// Handles new app folders: each is added under its parent, all nodes are added in one
            /// call, and each parent is refreshed and reported once.
            /// </summary>
            private void OnAppFolderCreated(object sender, CpsEventArgs<AppFolder, ObjectAddedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathTreeNodePair> nodesToAdd = new List<PathTreeNodePair>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<AppFolder, ObjectAddedEventArgs> e in args)
                {
                    AppFolder cpsFolder = e.CpsObject;
                    long folderUid = cpsFolder.Uid;
                    AppFolderCmo parentFolder = GetAppFolder(farm, cpsFolder.ParentFolderTypedKey);

                    if (parentFolder == null)
                    {
                        Tracer.Discovery.Warning("AppFolderCreated received with unknown parent " + cpsFolder.ParentFolderTypedKey);
                        continue;
                    }

                    // The parent is queued for refresh before the duplicate check, so a repeated
                    // creation event still refreshes the parent, unlike OnAppCreated.
                    if (!foldersUpdated.Contains(parentFolder.UID))
                    {
                        foldersToRefresh.Add(parentFolder);
                        foldersUpdated.Add(parentFolder.UID);
                    }

                    if (farm.AppFolders.Contains(folderUid))
                    {
                        Tracer.Discovery.Warning("AppFolderCreated for already existing folder " + cpsFolder.Name);
                        continue;
                    }

                    AppFolderCmoIdentifier folderId = new AppFolderCmoIdentifier(farm.Name, folderUid);
                    // The new folder's node is paired with the parent's path, as for apps.
                    nodesToAdd.Add(new PathTreeNodePair(parentFolder.AddChild(folderId).Node, parentFolder.Path));
                }
                DiscoveryManager.AddNodes(nodesToAdd.ToArray());

                foreach (AppFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with AddNodes below
                
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles deleted app folders: each is detached from its parent and its node is
            /// removed, then each parent is refreshed and reported once.
            /// </summary>
            private void OnAppFolderDeleted(object sender, CpsEventArgs<AppFolder, ObjectDeletedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<StringCollection> nodesToDelete = new List<StringCollection>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<AppFolder, ObjectDeletedEventArgs> e in args)
                {
                    long folderUid = (long)e.TypedKey.Value;
                    AppFolderCmo folder = farm.AppFolders[folderUid];

                    if (folder == null)
                    {
                        Tracer.Discovery.Warning("AppFolderDeleted received for unknown folder " + (folderUid));
                        continue;
                    }

                    // The parent must be an AppFolderCmo; a folder with any other parent is
                    // skipped.
                    AppFolderCmo parentFolder = folder.ParentFolder as AppFolderCmo;

                    if (parentFolder == null)
                    {
                        Tracer.Discovery.Warning("AppFolderMoved with invalid current parent");
                        continue;
                    }

                    if (!foldersUpdated.Contains(parentFolder.UID))
                    {
                        foldersToRefresh.Add(parentFolder);
                        foldersUpdated.Add(parentFolder.UID);
                    }

                    // Here the child is detached before its path is read, the reverse of the order
                    // OnAppDeleted uses.
                    parentFolder.RemoveChild(folder.CmoIdentifier);
                    nodesToDelete.Add(folder.Path);
                }
                DiscoveryManager.RemoveNodes(nodesToDelete.ToArray());

                foreach (AppFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with RemoveNodes below
                
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles moved app folders: each folder is reparented and its node moved, both
            /// parents are refreshed quietly, and the moved folders refresh with notification.
            /// </summary>
            private void OnAppFolderMoved(object sender, CpsEventArgs<AppFolder, ObjectMovedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathPair> nodesToMove = new List<PathPair>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                CollectionOfICmo appFoldersToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<AppFolder, ObjectMovedEventArgs> e in args)
                {
                    AppFolderCmoIdentifier folderId = new AppFolderCmoIdentifier(farm.Name, (long)e.TypedKey.Value);
                    AppFolderCmo folder = farm.AppFolders[folderId];

                    if (folder == null)
                    {
                        Tracer.Discovery.Warning("AppFolderMoved on unknown folder " + (string.Concat(folderId)));
                        continue;
                    }

                    // Queued before the target checks, so a folder whose move is skipped still
                    // gets Refresh(true).
                    appFoldersToRefresh.Add(folder);

                    AppFolderCmo newParent = GetAppFolder(farm, (TypedKey<AppFolder>)e.CpsEventArg.ToTypedKey);

                    if (newParent == null)
                    {
                        Tracer.Discovery.Warning("AppFolderMoved to unknown folder " + (e.CpsEventArg.ToTypedKey));
                        continue;
                    }
                    if (newParent == folder.ParentFolder)
                    {
                        Tracer.Discovery.Warning("AppFolderMoved no-op, " + newParent + " is already parent of " + folder);
                        continue;
                    }

                    // The current parent must be an AppFolderCmo; otherwise the move is skipped
                    // after the no-op check.
                    AppFolderCmo oldParent = folder.ParentFolder as AppFolderCmo;
                    if (oldParent == null)
                    {
                        Tracer.Discovery.Warning("AppFolderMoved with invalid current parent");
                        continue;
                    }

                    if (!foldersUpdated.Contains(oldParent.UID))
                    {
                        foldersToRefresh.Add(oldParent);
                        foldersUpdated.Add(oldParent.UID);
                    }

                    if (!foldersUpdated.Contains(newParent.UID))
                    {
                        foldersToRefresh.Add(newParent);
                        foldersUpdated.Add(newParent.UID);
                    }

                    // The old path is captured before ParentFolder changes, as MoveNodes needs the
                    // node's current location.
                    nodesToMove.Add(new PathPair(folder.Path, newParent.Path));
                    folder.ParentFolder = newParent;
                }
                DiscoveryManager.MoveNodes(nodesToMove.ToArray());

                foreach (AppFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // Don't notify - we'll do that below
                
                // The moved folders refresh with notification to re-enumerate what the admin may
                // see under the new parent.
                foreach (AppFolderCmo folder in appFoldersToRefresh)
                    folder.Refresh(true);  // Need to notify with current scope - re-enumerate permitted objects

                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles changed app folders: renames nodes whose names differ, refreshes the SDK
            /// folders in one batch, then refreshes each folder CMO quietly and reports them
            /// together.
            /// </summary>
            private void OnAppFolderUpdated(object sender, CpsEventArgs<AppFolder, ObjectChangedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                CollectionOfICmo updatedFolders = new CollectionOfICmo();
                AppFolderCollection updatedCpsFolders = new AppFolderCollection();

                foreach (CpsEvent<AppFolder, ObjectChangedEventArgs> e in args)
                {
                    var cpsFolder = e.CpsObject;
                    var folderName = cpsFolder.Name;
                    // Looked up through the event's own key; unknown folders are skipped.
                    var folderCmo = GetAppFolder(farm, e.TypedKey);

                    if (folderCmo == null)
                    {
                        Tracer.Discovery.Warning("AppFolderRenamed received for unknown folder " + e.TypedKey);
                        continue;
                    }
                    // A folder already gathered in this batch is skipped, so several events for
                    // one folder cause one rename and one refresh.
                    if (updatedCpsFolders.Contains(cpsFolder))
                        continue;

                    if (!folderCmo.Name.Equals(folderName))
                        DiscoveryManager.RenameNode(folderCmo.Path, cpsFolder.Name);

                    updatedCpsFolders.Add(folderCmo.CpsFolder);
                    updatedFolders.Add(folderCmo);
                }
                // One batched SDK refresh covers every gathered folder before the CMOs re-read
                // their data.
                updatedCpsFolders.Refresh();

                foreach (AppFolderCmo folder in updatedFolders)
                    folder.Refresh(false);  // don't notify - we'll do that below

                DiscoveryManager.NoteCmosChanged(updatedFolders, NotificationFlags.ConfigurationData | NotificationFlags.Membership);
            }

            /// <summary>
            /// Server-folder counterpart of GetAppFolder: looks up by the numeric value of the
            /// typed key.
            /// </summary>
            private static ServerFolderCmo GetServerFolder(FarmCmo farmCmo, TypedKey<ServerFolder> key)
            {
                return farmCmo.ServerFolders[(long)key.Value];
            }

            /// <summary>
            /// Handles new servers: each is added under its folder and to the farm's server
            /// inventory, and outside Cmc mode its zone is created or queued for refresh. Nodes are
            /// added, zones refreshed in the background, folders refreshed and reported.
            /// </summary>
            private void OnServerCreated(object sender, CpsEventArgs<Server, ObjectAddedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathTreeNodePair> nodesToAdd = new List<PathTreeNodePair>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                CollectionOfICmo zonesToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<Server, ObjectAddedEventArgs> e in args)
                {
                    Server cpsServer = e.CpsObject;
                    long uid = cpsServer.Uid;
                    // Servers in unknown folders, or ones the farm already holds, are skipped
                    // before any zone or inventory change.
                    ServerFolderCmo folder = GetServerFolder(farm, cpsServer.ParentFolderTypedKey);

                    if (folder == null)
                    {
                        Tracer.Discovery.Warning("ServerCreated in unknown folder " + cpsServer.ParentFolderTypedKey);
                        continue;
                    }
                    if (farm.Servers.Contains(uid))
                    {
                        Tracer.Discovery.Warning("ServerCreated for already existing server " + cpsServer.Name);
                        continue;
                    }

                    if (!foldersUpdated.Contains(folder.UID))
                    {
                        foldersToRefresh.Add(folder);
                        foldersUpdated.Add(folder.UID);
                    }

                    ServerCmoIdentifier serverIdentity = new ServerCmoIdentifier(farm.Name, uid);
                    nodesToAdd.Add(new PathTreeNodePair(folder.AddChild(serverIdentity).Node, folder.Path));

                    // Zones are kept only outside Cmc mode. Two new servers in one batch in a new
                    // zone Z: the first creates Z and adds its node under the root zone folder,
                    // and the second finds Z and queues it for refresh.
                    if (CMIExtension.ExtensionMode != ExtensionMode.Cmc)
                    {
                        if (farm.Zones.Contains(cpsServer.Zone.Name))
                        {
                            // Existing zones are refreshed when a child server is added
                            ZoneCmo z = farm.Zones[cpsServer.Zone.Name];
                            if (!zonesToRefresh.Contains(z))
                            {
                                zonesToRefresh.Add(z);
                            }
                        }
                        else
                        {
                            // Add new zones to the root folder of a farm
                            ZoneCmo newZone = new ZoneCmo(farm, cpsServer.Zone.Name);
                            farm.Zones.Add(newZone);
                            nodesToAdd.Add(new PathTreeNodePair(newZone.Node, farm.RootZoneFolder.Path));
                        }
                    }

                    // Only servers that passed the checks join the inventory, which
                    // OnServerUpdated searches by uid.
                    farm.AddToServerInventory(cpsServer);
                }
                DiscoveryManager.AddNodes(nodesToAdd.ToArray());

                // Goes through the manager, so the refresh runs on the active state's thread-pool
                // worker. In Cmc mode the collection is empty.
                DiscoveryManager.UpdateCmosAsynchronously(zonesToRefresh);

                foreach (ServerFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with AddNodes below

                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
                // Called after every batch, including one where every server was skipped.
                farm.ResetIsRmServerPresentInFarm();
            }

            /// <summary>
            /// Handles deleted servers: drops each from the inventory, detaches its CMO and node,
            /// queues its zone for refresh outside Cmc mode, and tells every app the server is
            /// gone.
            /// </summary>
            private void OnServerDeleted(object sender, CpsEventArgs<Server, ObjectDeletedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<StringCollection> nodesToDelete = new List<StringCollection>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                CollectionOfICmo zonesToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<Server, ObjectDeletedEventArgs> e in args)
                {
                    long serverUid = (long)e.TypedKey.Value;
                    // The inventory entry is removed before the unknown-server check, so even a
                    // server without a CMO leaves the inventory.
                    farm.RemoveFromServerInventory(serverUid);
                    ServerCmo server = farm.Servers[serverUid];

                    if (server == null)
                    {
                        Tracer.Discovery.Warning("ServerDeleted for unknown server " + (serverUid));
                        continue;
                    }

                    IFolderCmo parentFolder = server.ParentFolder;

                    if (!foldersUpdated.Contains(parentFolder.UID))
                    {
                        foldersToRefresh.Add(parentFolder);
                        foldersUpdated.Add(parentFolder.UID);
                    }

                    nodesToDelete.Add(server.Path);
                    parentFolder.RemoveChild(server.CmoIdentifier);

                    if (CMIExtension.ExtensionMode != ExtensionMode.Cmc)
                    {
                        // Only ServerDetailsCmo instances carry a zone; other server CMOs skip the
                        // zone refresh.
                        var details = server as ServerDetailsCmo;

                        if (details != null)
                        {
                            var zone = farm.Zones[details.Zone];

                            if (farm.Zones.Contains(details.Zone) && !zonesToRefresh.Contains(zone))
                            {
                                zonesToRefresh.Add(zone);
                            }
                        }
                    }

                    // Server is removed. Remove the server from all the apps where it was registered.
                    foreach (AppCmo appCmo in farm.Apps)
                    {
                        appCmo.ServerWasRemovedFromFarm(serverUid);
                    }

                }
                // All nodes are removed in one call after every server has been detached.
                DiscoveryManager.RemoveNodes(nodesToDelete.ToArray());

                DiscoveryManager.UpdateCmosAsynchronously(zonesToRefresh);

                foreach (ServerFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with RemoveNodes below
                
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
                farm.ResetIsRmServerPresentInFarm();
            }

            /// <summary>
            /// Handles moved servers: reparents each, moves its node, refreshes both folders
            /// quietly, refreshes the servers with notification, and reports the folders.
            /// </summary>
            private void OnServerMoved(object sender, CpsEventArgs<Server, ObjectMovedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathPair> nodesToMove = new List<PathPair>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                CollectionOfICmo serversToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();
                CmoIdentifier serverId;

                foreach (CpsEvent<Server, ObjectMovedEventArgs> e in args)
                {
                    serverId = new ServerCmoIdentifier(farm.Name, (long)e.TypedKey.Value);
                    ServerCmo server = farm.Servers[serverId];

                    if (server == null)
                    {
                        Tracer.Discovery.Warning("ServerMoved on unknown server " + (serverId));
                        continue;
                    }

                    // Queued before the target checks, so a server whose move is skipped still
                    // gets Refresh(true).
                    serversToRefresh.Add(server);

                    ServerFolderCmo newParent = GetServerFolder(farm, (TypedKey<ServerFolder>)e.CpsEventArg.ToTypedKey);

                    if (newParent == null)
                    {
                        Tracer.Discovery.Warning("ServerMoved to unknown folder " + (e.CpsEventArg.ToTypedKey));
                        continue;
                    }
                    if (newParent == server.ParentFolder)
                    {
                        Tracer.Discovery.Warning("ServerMoved no-op, " + newParent + " is already parent of " + server);
                        continue;
                    }

                    // Source and target folders share one uid list, so each folder is refreshed
                    // once per batch.
                    if (!foldersUpdated.Contains(server.ParentFolder.UID))
                    {
                        foldersUpdated.Add(server.ParentFolder.UID);
                        foldersToRefresh.Add(server.ParentFolder);
                    }
                    if (!foldersUpdated.Contains(newParent.UID))
                    {
                        foldersUpdated.Add(newParent.UID);
                        foldersToRefresh.Add(newParent);
                    }
                    // The server's path is captured before its ParentFolder changes, giving
                    // MoveNodes the current location.
                    nodesToMove.Add(new PathPair(server.Path, newParent.Path));
                    server.ParentFolder = newParent;
                }
                DiscoveryManager.MoveNodes(nodesToMove.ToArray());

                foreach (ServerFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // Don't notify - we'll do that below
                
                foreach (ServerCmo server in serversToRefresh)
                    server.Refresh(true);    // Need to notify with current scope - re-enumerate permitted objects

                // Folders get ChildImages as well as Membership, unlike the app and folder move
                // handlers.
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership | NotificationFlags.ChildImages);
            }

            /// <summary>
            /// Handles changed servers: drops events that only touch the last access time, gathers
            /// each server's SDK object once, refreshes them in one batch, clears the edition
            /// cache, then refreshes each CMO and raises BasicServerDataUpdated.
            /// </summary>
            private void OnServerUpdated(object sender, CpsEventArgs<Server, ObjectChangedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                CollectionOfICmo updatedServers = new CollectionOfICmo();
                ServerCollection cpsServersUpdated = new ServerCollection();

                foreach (CpsEvent<Server, ObjectChangedEventArgs> e in args)
                {
                    // You know, we're updating the winserver information, too, but
                    // for some reason CPS fires two updated events back to back for
                    // the server sometimes. We need to optimize here so we don't build
                    // up the access control entries for the server, which can be lengthy
                    // on a large farm, more than once (it actually gets added twice - bad!)
                    // Note that you can test performance on this using the BuildAccessControlEntries counters
                    // with an outcalled copy of CPS, but you're going to need a farm with
                    // more than 2000 administrators for the effect to be dramatic. We
                    // can also test this with 1500 administrators and an outcalled copy
                    // of CPS and see a difference of ~1500 rows if we force the two
                    // updated events.

                    // Cheap way to throw out the events that are because of the last_access_time
                    // in the server data table
                    if ((e.CpsEventArg.PropertyGroupsHint & (~ServerPropertyGroupAttributes.LastAccessTime)) != 0)
                    {
                        // The mask clears the LastAccessTime bit: a hint of LastAccessTime alone
                        // becomes zero and is ignored, while LastAccessTime plus any other group
                        // leaves a nonzero value and is processed.
                        long serverUid = (long)e.TypedKey.Value;
                        ServerCmo server = farm.Servers[serverUid];

                        // Each server CMO is handled once per batch.
                        if (!updatedServers.Contains(server))
                        {
                            // CPSSDK does not send any notification for metric changes.
                            // We need to refresh the complete farm
                            foreach (Server serverCps in farm.ServerInventory)
                            {
                                // The inventory entry with the same uid is refreshed as well when
                                // it is not the very object the CMO holds, or when there is no
                                // CMO.
                                if (serverCps.Uid == serverUid)
                                {
                                    if (server == null || !object.ReferenceEquals(server.CpsServer, serverCps))
                                        cpsServersUpdated.Add(serverCps);

                                    break;
                                }
                            }
                            // With no CMO the event is skipped after logging, though a matching
                            // inventory entry was already gathered for the refresh.
                            if (server == null)
                            {
                                Tracer.Discovery.Warning("ServerUpdated for unknown server " + (e.TypedKey));
                                continue;
                            }

                            updatedServers.Add(server);
                            cpsServersUpdated.Add(server.CpsServer);
                        }
                    }
                }
                // One SDK refresh for the whole batch, then the edition cache is cleared so
                // edition checks read the new data.
                cpsServersUpdated.Refresh();
                SupportsEditionCache.ClearAll();

                foreach (ServerCmo server in updatedServers)
                {
                    server.Refresh(false);  // don't notify - we'll do that below
                    // Raised after the CMO refresh, with the farm name and the server's uid and
                    // name.
                    DiscoveryManager.OnBasicServerDataUpdated(farm.Name, server.UID, server.Name);
                }

                DiscoveryManager.NoteCmosChanged(updatedServers, NotificationFlags.SystemData | NotificationFlags.ConfigurationData | NotificationFlags.ConnectionData |
                                                              NotificationFlags.ConnectionArbitrarySessionData | NotificationFlags.DiskData | NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles new server folders exactly as OnAppFolderCreated handles app folders:
            /// parents are queued before the duplicate check, nodes are added in one call, and
            /// parents are reported once.
            /// </summary>
            private void OnServerFolderCreated(object sender, CpsEventArgs<ServerFolder, ObjectAddedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathTreeNodePair> nodesToAdd = new List<PathTreeNodePair>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<ServerFolder, ObjectAddedEventArgs> e in args)
                {
                    ServerFolder cpsFolder = e.CpsObject;
                    long folderUid = cpsFolder.Uid;
                    ServerFolderCmo parentFolder = GetServerFolder(farm, cpsFolder.ParentFolderTypedKey);

                    if (parentFolder == null)
                    {
                        Tracer.Discovery.Warning("ServerFolderCreated received with unknown parent " + cpsFolder.ParentFolderTypedKey);
                        continue;
                    }
                    if (!foldersUpdated.Contains(parentFolder.UID))
                    {
                        foldersToRefresh.Add(parentFolder);
                        foldersUpdated.Add(parentFolder.UID);
                    }

                    if (farm.ServerFolders.Contains(folderUid))
                    {
                        Tracer.Discovery.Warning("ServerFolderCreated for already existing folder " + cpsFolder.Name);
                        continue;
                    }

                    ServerFolderCmoIdentifier folderId = new ServerFolderCmoIdentifier(farm.Name, folderUid);
                    nodesToAdd.Add(new PathTreeNodePair(parentFolder.AddChild(folderId).Node, parentFolder.Path));
                }
                DiscoveryManager.AddNodes(nodesToAdd.ToArray());

                foreach (ServerFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with AddNodes below
                
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles deleted server folders: the parent must be a ServerFolderCmo, the child is
            /// detached before its path is read, then nodes are removed and parents refreshed and
            /// reported.
            /// </summary>
            private void OnServerFolderDeleted(object sender, CpsEventArgs<ServerFolder, ObjectDeletedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<StringCollection> nodesToDelete = new List<StringCollection>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<ServerFolder, ObjectDeletedEventArgs> e in args)
                {
                    long folderUid = (long)e.TypedKey.Value;
                    ServerFolderCmo folder = farm.ServerFolders[folderUid];

                    if (folder == null)
                    {
                        Tracer.Discovery.Warning("ServerFolderDeleted received for unknown folder " + (e.TypedKey.Value));
                        continue;
                    }

                    ServerFolderCmo parentFolder = folder.ParentFolder as ServerFolderCmo;

                    if (parentFolder == null)
                    {
                        Tracer.Discovery.Warning("ServerFolderMoved with invalid current parent");
                        continue;
                    }

                    if (!foldersUpdated.Contains(parentFolder.UID))
                    {
                        foldersToRefresh.Add(parentFolder);
                        foldersUpdated.Add(parentFolder.UID);
                    }
                    parentFolder.RemoveChild(folder.CmoIdentifier);
                    nodesToDelete.Add(folder.Path);
                }
                DiscoveryManager.RemoveNodes(nodesToDelete.ToArray());

                foreach (ServerFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // don't notify - we'll do that with RemoveNodes below
                
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles moved server folders: each is reparented and its node moved, both parents
            /// are refreshed quietly, and the moved folders refresh with notification.
            /// </summary>
            private void OnServerFolderMoved(object sender, CpsEventArgs<ServerFolder, ObjectMovedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                List<PathPair> nodesToMove = new List<PathPair>();
                CollectionOfICmo foldersToRefresh = new CollectionOfICmo();
                CollectionOfICmo serverFoldersToRefresh = new CollectionOfICmo();
                List<long> foldersUpdated = new List<long>();

                foreach (CpsEvent<ServerFolder, ObjectMovedEventArgs> e in args)
                {
                    ServerFolderCmo folder = farm.ServerFolders[(long)e.TypedKey.Value];
                    if (folder == null)
                    {
                        Tracer.Discovery.Warning("ServerFolderMoved for unknown folder " + (e.TypedKey));
                        continue;
                    }

                    // Queued before the target checks, so a folder whose move is skipped still
                    // gets Refresh(true).
                    serverFoldersToRefresh.Add(folder);

                    ServerFolderCmo newParent = GetServerFolder(farm, (TypedKey<ServerFolder>)e.CpsEventArg.ToTypedKey);

                    if (newParent == null)
                    {
                        Tracer.Discovery.Warning("ServerFolderMoved to unknown folder " + (e.CpsEventArg.ToTypedKey));
                        continue;
                    }
                    if (newParent == folder.ParentFolder)
                    {
                        Tracer.Discovery.Warning("ServerFolderMoved no-op, " + newParent + " is already parent of " + folder);
                        continue;
                    }

                    // The current parent must be a ServerFolderCmo; otherwise the move is skipped.
                    ServerFolderCmo oldParent = folder.ParentFolder as ServerFolderCmo;
                    if (oldParent == null)
                    {
                        Tracer.Discovery.Warning("ServerFolderMoved with invalid current parent");
                        continue;
                    }

                    if (!foldersUpdated.Contains(oldParent.UID))
                    {
                        foldersToRefresh.Add(oldParent);
                        foldersUpdated.Add(oldParent.UID);
                    }

                    if (!foldersUpdated.Contains(newParent.UID))
                    {
                        foldersToRefresh.Add(newParent);
                        foldersUpdated.Add(newParent.UID);
                    }

                    // The old path is taken before ParentFolder changes.
                    nodesToMove.Add(new PathPair(folder.Path, newParent.Path));
                    folder.ParentFolder = newParent;
                }
                DiscoveryManager.MoveNodes(nodesToMove.ToArray());

                foreach (ServerFolderCmo folder in foldersToRefresh)
                    folder.Refresh(false);  // Don't notify - we'll do that below
                
                foreach (ServerFolderCmo folder in serverFoldersToRefresh)
                    folder.Refresh(true);   // need to notify with current scope - re-enumerate permitted objects
                
                DiscoveryManager.NoteCmosChanged(foldersToRefresh, NotificationFlags.Membership);
            }

            /// <summary>
            /// Handles changed server folders: renames nodes whose names differ, refreshes the SDK
            /// folders in one batch, then the folder CMOs, and reports them together.
            /// </summary>
            private void OnServerFolderUpdated(object sender, CpsEventArgs<ServerFolder, ObjectChangedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                ServerFolderCollection updatedCpsFolders = new ServerFolderCollection();
                CollectionOfICmo updatedFolders = new CollectionOfICmo();

                foreach (CpsEvent<ServerFolder, ObjectChangedEventArgs> e in args)
                {
                    ServerFolder cpsFolder = e.CpsObject;
                    // Unlike the app folder handler, the CMO is found by the SDK folder's uid.
                    ServerFolderCmo folderCmo = farm.ServerFolders[cpsFolder.Uid];

                    if (folderCmo == null)
                    {
                        Tracer.Discovery.Warning("ServerFolderRenamed received for unknown folder " + cpsFolder.Name);
                        continue;
                    }
                    // A folder already gathered in this batch is skipped, so it is renamed and
                    // refreshed once.
                    if (updatedCpsFolders.Contains(cpsFolder))
                        continue;

                    if (!folderCmo.Name.Equals(cpsFolder.Name))
                        DiscoveryManager.RenameNode(folderCmo.Path, cpsFolder.Name);

                    updatedCpsFolders.Add(folderCmo.CpsFolder);
                    updatedFolders.Add(folderCmo);
                }
                updatedCpsFolders.Refresh();

                foreach (ServerFolderCmo folder in updatedFolders)
                    folder.Refresh(false);  // don't notify - we'll do that below

                DiscoveryManager.NoteCmosChanged(updatedFolders, NotificationFlags.ConfigurationData | NotificationFlags.Membership);
            }

            /// <summary>
            /// Refreshes the SDK farm before the farm CMO so the CMO reads current data, then
            /// clears the edition cache and reports the farm with six change flags.
            /// </summary>
            private void OnFarmUpdated(object sender, CpsEventArgs<Farm, ObjectChangedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;
                farm.CpsFarm.Refresh();
                farm.Refresh();
                SupportsEditionCache.ClearAll();

                DiscoveryManager.NoteCmoChanged(farm, NotificationFlags.ConfigurationData | NotificationFlags.SystemData | NotificationFlags.ConnectionData |
                                                NotificationFlags.ConnectionArbitrarySessionData | NotificationFlags.DiskData | NotificationFlags.Images);
            }

            /// <summary>
            /// Checks whether the logged-in admin's view of the farm changed: privilege, farm task
            /// permissions, and the set and permissions of server and app folders. Any difference
            /// or exception removes the farm through LoggedInAdminChanged; no difference calls
            /// AdminListUpdated.
            /// </summary>
            private void OnAdminUpdated(object sender, CpsEventArgs<Farm, ObjectChangedEventArgs> args)
            {
                FarmCmo farm = args.FarmCmo;

                try
                {
                    // Fetches a fresh farm object from the connection to compare with what the CMO
                    // holds.
                    Farm cpsFarm = farm.CpsConnection.GetFarm();

                    if (cpsFarm.AdminPrivilege != farm.Privilege || !farm.Permissions.PermissionsEquals(cpsFarm.TaskPermissions))
                    {
                        LoggedInAdminChanged(farm);
                        return;
                    }

                    KeyedObjectCollection<ServerFolder> folderList = farm.CpsConnection.EnumObjects<ServerFolder>();
                    // Compares the folder count the connection returns with the CMOs whose stored
                    // DN matches their SDK folder's DN; any difference means the visible folders
                    // changed.
                    if (folderList.Count != ServerFolderCount(farm.ServerFolders))
                    {
                        LoggedInAdminChanged(farm);
                        return;
                    }

                    // Every visible folder must be known and must carry equal task permissions;
                    // the first mismatch ends the check.
                    foreach (ServerFolder serverFolder in folderList)
                    {
                        if (!farm.ServerFolders.Contains(serverFolder.Uid))
                        {
                            LoggedInAdminChanged(farm);
                            return;
                        }

                        ServerFolderCmo folderCmo = farm.ServerFolders[serverFolder.Uid];
                        if (!folderCmo.Permissions.PermissionsEquals(serverFolder.TaskPermissions))
                        {
                            LoggedInAdminChanged(farm);
                            return;
                        }
                    }

                    // The same count, presence and permission checks are repeated for app folders.
                    KeyedObjectCollection<AppFolder> appFolderlist = farm.CpsConnection.EnumObjects<AppFolder>();
                    if (appFolderlist.Count != AppFolderCount(farm.AppFolders))
                    {
                        LoggedInAdminChanged(farm);
                        return;
                    }

                    foreach (AppFolder serverFolder in appFolderlist)
                    {
                        if (!farm.AppFolders.Contains(serverFolder.Uid))
                        {
                            LoggedInAdminChanged(farm);
                            return;
                        }

                        AppFolderCmo folderCmo = farm.AppFolders[serverFolder.Uid];
                        if (!folderCmo.Permissions.PermissionsEquals(serverFolder.TaskPermissions))
                        {
                            LoggedInAdminChanged(farm);
                            return;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // An exception counts as a change. The catch does not return, so
                    // AdminListUpdated also runs after LoggedInAdminChanged on this path.
                    Services.Exception.DumpException(e);
                    LoggedInAdminChanged(farm);
                }

                // Reached when every comparison matched, or after the exception path; the mismatch
                // paths return before it.
                farm.AdminListUpdated();
            }

            /// <summary>
            /// Marks the farm unreachable, drops it from this state's farm set and removes its node
            /// from the tree, then warns that privileges changed.
            /// </summary>
            private void LoggedInAdminChanged(FarmCmo farm)
            {
                UnreachableAlertCmo.MarkUnreachable(farm);

                // This is needed to avoid cancelling wizard, when farm gets removed,
                // thus causing disposal of discovery collection object that is added as a value to the property
                // Ideally we should have a check somewhere for connection lost and remove those nodes
                // from the discovery collection.
                Farms.Remove(farm.Name);
                // The farm's node is removed by its path in a one-element array, like the batched
                // removals above.
                DiscoveryManager.RemoveNodes(new[] { farm.Path });
                Message.ShowWarning(farm.Extension, PSESubsystem.PSE, "$PrivsChanged");
            }

            /// <summary>
            /// Counts folders whose stored DN equals their SDK folder's DN, ignoring case by the
            /// current culture, and skips those without an SDK folder. Three folders, one without
            /// an SDK folder, one matching only in case, one differing, count as 1.
            /// </summary>
            private static int AppFolderCount(CmoBaseSet<AppFolderCmo> cmos)
            {
                int count = 0;

                foreach (AppFolderCmo serverFolder in cmos)
                {
                    if (serverFolder.CpsFolder is null) continue;
                    if (serverFolder.FolderDN.Equals(serverFolder.CpsFolder.DN, StringComparison.CurrentCultureIgnoreCase))
                        count++;
                }
                return count;
            }

            /// <summary>
            /// Server-folder twin of AppFolderCount, with the same null skip and case-insensitive
            /// DN comparison.
            /// </summary>
            private static int ServerFolderCount(CmoBaseSet<ServerFolderCmo> cmos)
            {
                int count = 0;

                foreach (ServerFolderCmo serverFolder in cmos)
                {
                    if (serverFolder.CpsFolder is null) continue;
                    if (serverFolder.FolderDN.Equals(serverFolder.CpsFolder.DN, StringComparison.CurrentCultureIgnoreCase))
                        count++;
                }
                return count;
            }

            /// <summary>
            /// Queues alerts while the Dispatcher is paused. This way, discovery doesn't depend on any
            /// ordering of when the Dispatcher was paused.
            /// </summary>
            private class AlertQueue : EventManager, IDisposable
            {
                #region Event code for AlertQueueHandler
                //-----------------------------------------------------------
                //  event public AlertQueueHandler m_alertQueueHandler 
                //
                //-----------------------------------------------------------
                public event AlertQueueHandler m_alertQueueHandler;
                //-----------------------------------------------------------
                //  public delegate void AlertQueueHandler(object source, RaiseAlertArgs args);
                //
                //-----------------------------------------------------------
                public delegate void AlertQueueHandler(object source, RaiseAlertArgs args);
                //-----------------------------------------------------------
                //  public class RaiseAlertArgs : EventArgs
                //-----------------------------------------------------------
                public class RaiseAlertArgs : EventArgs
                {
                    /// <summary>
                    /// Public field as well as a read-only property; both give the same collection.
                    /// </summary>
                    public CollectionOfIAlert2 m_alerts;

                    public RaiseAlertArgs(CollectionOfIAlert2 alerts)
                    {
                        m_alerts = alerts;
                    }

                    public CollectionOfIAlert2 Alerts
                    {
                        get { return m_alerts; }
                    }
                }
                #endregion

                /// <summary>
                /// Target of FireQueuedAlerts, which passes the alerts to the manager's
                /// NoteAlertsChanged.
                /// </summary>
                private DiscoveryManager m_discoveryManager;

                public AlertQueue(DiscoveryManager discoveryManager)
                {
                    m_discoveryManager = discoveryManager;
                    // The proxy finds the event by the name string, so renaming the
                    // m_alertQueueHandler event without changing this string would cut alerts off
                    // from FireQueuedAlerts.
                    var ep = CreateEventProxy<RaiseAlertArgs>(this, "m_alertQueueHandler");
                    ep.EventReceived += FireQueuedAlerts;
                }

                /// <summary>
                /// Raises the event only when something is subscribed; the proxy attached in the
                /// constructor is what receives it and later calls FireQueuedAlerts.
                /// </summary>
                public void RaiseAlerts(CollectionOfIAlert2 alerts)
                {
                    if (m_alertQueueHandler != null)
                    {
                        m_alertQueueHandler(this, new RaiseAlertArgs(alerts));
                    }
                }

                private void FireQueuedAlerts(object source, RaiseAlertArgs args)
                {
                    // The collection is copied into an array of the same length because
                    // NoteAlertsChanged takes an array.
                    IAlert2[] alertArray = new IAlert2[args.Alerts.Count];
                    args.Alerts.CopyTo(alertArray, 0);
                    m_discoveryManager.NoteAlertsChanged(alertArray);
                }

                private void Dispose(bool disposing)
                {
                    if (disposing)
                    {
                        // Unsubscribing detaches FireQueuedAlerts only if this call yields the
                        // same proxy the constructor subscribed to.
                        var ep = CreateEventProxy<RaiseAlertArgs>(this, "m_alertQueueHandler");
                        ep.EventReceived -= FireQueuedAlerts;
                    }
                }

                /// <summary>
                /// Called from DiscoveryState.Dispose after the dispatcher is disposed.
                /// </summary>
                public void Dispose()
                {
                    Dispose(true);
                    GC.SuppressFinalize(this);
                }

                /// <summary>
                /// The finalizer passes false, so it does no unsubscribing.
                /// </summary>
                ~AlertQueue()
                {
                    Dispose(false);
                }
            }

            /// <summary>
            /// One server's discovery report: one or more message lines and the severity passed to
            /// AddDiscoveryError.
            /// </summary>
            private struct ErrorDetails
            {
                public StringCollection Message;
                public ErrorType Type;

                public ErrorDetails(string message, ErrorType type)
                {
                    // A single message becomes a one-line collection.
                    Message = new StringCollection();
                    Message.Add(message);
                    this.Type = type;
                }

                /// <summary>
                /// Each warning is copied into a new collection, so clearing Progress.Warnings
                /// right after building this entry does not empty it.
                /// </summary>
                public ErrorDetails(Collection<string> messages, ErrorType type)
                {
                    Message = new StringCollection();
                    foreach (string m in messages)
                    {
                        Message.Add(m);
                    }
                    this.Type = type;
                }
            }
        }

        /// <summary>
        /// Placeholder state before the first discovery and after a failed one. It offers an empty
        /// farm set and a do-nothing Dispose; every other operation throws
        /// InvalidOperationException.
        /// </summary>
        private class NullDiscoveryState : IDiscoveryState
        {
            private FarmSet m_noFarms;

            /// <summary>
            /// The farm set is never filled, so lookups in it find nothing.
            /// </summary>
            public NullDiscoveryState()
            {
                Farms = new FarmSet();
            }

            #region IDiscoveryState Members

            public FarmSet Farms
            {
                get { return m_noFarms; }
                private set { m_noFarms = value; }
            }

            public void UpdateCmosAsynchronously(CollectionOfICmo cmos)
            {
                throw new InvalidOperationException("Shouldn't be calling UpdateCmosAsynchronously on a Null Discovery State object");
            }

            public void RaiseAlerts(CollectionOfIAlert2 alerts)
            {
                throw new InvalidOperationException("Shouldn't be calling RaiseAlerts on a Null Discovery State object");
            }

            public void Discover(DiscoveryCallback discoveryCallback)
            {
                throw new InvalidOperationException("Shouldn't be calling Discover on a Null Discovery State object");
            }

            public void Pause()
            {
                throw new InvalidOperationException("Shouldn't be calling Pause on a Null Discovery State object");
            }

            public void Resume()
            {
                throw new InvalidOperationException("Shouldn't be calling Resume on a Null Discovery State object");
            }

            /// <summary>
            /// A no-op, so the manager can dispose this placeholder in DiscoveryCompleted and
            /// CreateDiscoveryState without a type check.
            /// </summary>
            public void Dispose()
            {
                // Do nothing since we have nothing to dispose of
            }
            #endregion
        }

        /// <summary>
        /// The operations the manager needs from a state on top of the base product state and
        /// IDisposable: its farm set, pause and resume, background CMO refresh, and alert raising.
        /// </summary>
        private interface IDiscoveryState : IProductDiscoveryState, IDisposable
        {
            FarmSet Farms { get; }

            void Pause();
            void Resume();
            void UpdateCmosAsynchronously(CollectionOfICmo cmos);
            void RaiseAlerts(CollectionOfIAlert2 alerts);
        }
    }
}
