/*
 * Connects the PSE console to the CMI framework. The constructor registers every CMO and alert
 * type. Most framework callbacks are then forwarded to a DiscoveryManager, which is created on
 * first use. User settings live in a PersistInfo that Initialise reads from the persisted stream
 * and SavePersistentState writes back with binary serialisation. Members that must not create the
 * manager check DiscoveryManagerCreated first. DiscoveryCompleted publishes this instance to
 * PropertyPageCache and starts up to three System.Timers timers; their intervals come from
 * PersistInfo, and their handlers refresh session views on every farm unless the manager is
 * paused.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;
using System.Collections.ObjectModel;
using System.Timers;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiInterface.Discovery;
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Cmo.Alert;
using Obrotro.CMI.PSE.Cmo.Administrators;
using Obrotro.CMI.PSE.Cmo.Admin;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Fta;
using Obrotro.CMI.PSE.Cmo.OfflineSession;
using Obrotro.CMI.PSE.Cmo.Product;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.ServerFolder;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.Cmo.Module;
using Obrotro.CMI.PSE.Cmo.Process;
using Obrotro.CMI.PSE.Cmo.User;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Cmo.ZoneFolder;
using Obrotro.CMI.PSE.AdvSearches;
using System.Collections.Generic;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Utils.Discovery;
using Obrotro.CMI.PSE.Utils.Utils;
using Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule;
using Obrotro.CMI.PSE.Utils.Hmr;
using Obrotro.CMI.PSE.Utils.PrefetchCmos;
using Obrotro.CpsSdk.Monitoring;
using Ironring.Management.MMC;
using Ironring.Management.MMC.Serialisation;

namespace Obrotro.CMI.PSE.Assembly
{
    #region PSEConsole

    /// <summary>
    /// Obrotro Management Interface Extension.
    /// </summary>
    public class Extension : CMIExtension, IDisposable, IRunLocalDiscoveryOnStart
    {
		/// <summary>
		/// The manager for discovery across multiple servers.
		/// </summary>
		/// <remarks>
		/// Because PSE sets up its own processing thread for events, this manager
		/// must be created on that thread, so don't do this work in the constructor.
		/// </remarks>
		private DiscoveryManager m_discoveryManager;

        #region User settings

        /// <summary>
        /// User settable and persistable private member variables.
        /// </summary>
        private PersistInfo m_persistInfo;

        #endregion

        #region General private member variables

        /// <summary>
        /// Product level CMO.
        /// </summary>
        private ICmo m_productCmo;

        /// <summary>
        /// Flag to indicate whether the extension has been initialised before.
        /// </summary>
        private bool m_initialised;

        /// <summary>
        /// The class to Prefetch data for the object in the view
        /// </summary>
        private PrefetchCmosHelper prefetchCmosHelper;

        /// <summary> 
        /// The permission dialog provider.
        /// </summary>
        private PermissionsDialogProvider m_permissionsDialogProvider;

        /// <summary>
        /// Known types of alerts.
        /// </summary>
        private CollectionOfIAlertPrototype m_alertPrototypes;

        /// <summary>
        /// Timer for AutoRefreshSessionServer.
        /// </summary>
        private System.Timers.Timer m_autoRefreshSessionServerTimer;

        /// <summary>
        /// Timer for AutoRefreshSessionFolderServer.
        /// </summary>
        private System.Timers.Timer m_autoRefreshSessionServerFolderTimer;

        /// <summary>
        /// Timer for AutoRefreshSessionApplication.
        /// </summary>
        private System.Timers.Timer m_autoRefreshSessionApplicationTimer;
        #endregion

        #region Constructors, etc.

        /// <summary>
        /// Constructor for the class.
        /// </summary>
        /// <param name="framework">The framework the extension should talk to.</param>
        public Extension(ICmiFramework3 framework): base(framework)
        {
			// The extension mode picks the product-level CMO here and, further down, the matching
			// product CMO type, so the two branches must stay in step. Every other type is
			// registered in both modes.
			if (ExtensionMode == ExtensionMode.Tarpon)
			{
				m_productCmo = new TarponProductCmo();
			}
			else
			{
				m_productCmo = new PSProductCmo();
			}

			// Register the cbo types of this extension.

			CboTypes.Add(AdministratorsCmoType.Instance);
			CboTypes.Add(AdminCmoType.Instance);
			// These six alert types correspond one to one with the six prototypes that
			// AlertPrototypes builds. AlertPrototype finds a prototype by comparing type names, so
			// a new alert needs an entry in both places.
			CboTypes.Add(UnreachableAlertType.Instance);
			CboTypes.Add(AppWithoutUsersAlertType.Instance);
			CboTypes.Add(AppWithoutServersAlertType.Instance);
			CboTypes.Add(AppNotFoundOnServerAlertType.Instance);
			CboTypes.Add(AppWithIncompatibleServerAlertType.Instance);
			CboTypes.Add(FtaNotUpdatedAlertType.Instance);
			CboTypes.Add(AppCmoType.Instance);
			CboTypes.Add(AppFolderCmoType.Instance);
			CboTypes.Add(FarmCmoType.Instance);
			CboTypes.Add(FarmDetailsCmoType.Instance);
			CboTypes.Add(FtaCmoType.Instance);
			CboTypes.Add(OfflineSessionCmoType.Instance);

			if (ExtensionMode == ExtensionMode.Tarpon)
			{
				CboTypes.Add(TarponProductCmoType.Instance);
			}
			else
			{
				CboTypes.Add(PSProductCmoType.Instance);
			}

			CboTypes.Add(ServerCmoType.Instance);
			CboTypes.Add(ServerDetailsCmoType.Instance);
			CboTypes.Add(ServerFolderCmoType.Instance);
			CboTypes.Add(UserSessionCmoType.Instance);
			CboTypes.Add(ServerSessionCmoType.Instance);
			CboTypes.Add(ModuleCmoType.Instance);
			CboTypes.Add(ProcessCmoType.Instance);
			CboTypes.Add(UserCmoType.Instance);
			CboTypes.Add(ZoneCmoType.Instance);
			CboTypes.Add(ZoneFolderCmoType.Instance);
			CboTypes.Add(TransientServerCmoType.Instance);

			// Defaults apply until Initialise replaces them from a persisted stream: all skip
			// flags are false and all three refresh intervals start at -1, which keeps the timers
			// off.
			m_persistInfo = new PersistInfo();

			prefetchCmosHelper = new PrefetchCmosHelper();
			// The helper is initialised with the same framework that was passed to the base
			// constructor, before any caller can reach it through PrefetchCmosHelper.
			prefetchCmosHelper.Initialize(framework);

			// The provider holds this extension, and GetService returns it for
			// IPermissionsDialogProvider.
			m_permissionsDialogProvider = new PermissionsDialogProvider(this);

			//Register external resources to HMR
			HmrExternalResourceLocator.RegisterResources();
        }

        /// <summary>
        /// Handles our access to the PrefetchHelper class
        /// </summary>
        internal PrefetchCmosHelper PrefetchCmosHelper
        {
            get
            {
                return prefetchCmosHelper;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Farms stored in the discovery manager.
        /// </summary>
        public FarmSet Farms
        {
            get
            {
                // Reading Farms goes through the DiscoveryManager property, so the first read
                // creates the manager on whichever thread makes that read.
                return DiscoveryManager.Farms;
            }
        }

        /// <summary>
        /// To get product lvel Cmo
        /// </summary>
        public override ICmo ProductLevelExtensionCmo
        {
            get
            {
                // Always returns the object chosen by mode in the constructor. Values passed to
                // the setter are discarded.
                return m_productCmo;
            }
            set
            {
                // Setter is unused
            }
        }

        /// <summary>
        /// Get the list of convenient searches that the framework can delegate to us.
        /// </summary>
        public override CollectionOfICannedSearch CannedSearches
        {
            get
            {
                // A new collection holding the two searches is built on every read.
                CollectionOfICannedSearch cannedSearches = new CollectionOfICannedSearch();
                cannedSearches.Add(new UserAppSearch());
                cannedSearches.Add(new UserSessionSearch());
                return cannedSearches;
            }
        }

        /// <summary>
        /// Interface for structured CMO tree.
        /// </summary>
        public override CollectionOfCmoTreeNode StructuredCmoTreeNodes
        {
            get
            {
                // Built anew on each read, with one top-level node per farm in the order the
                // FarmSet enumerates them. With no farms the collection is empty.
                CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
                foreach(Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farmCmo in Farms)
                {
                    nodes.Add(farmCmo.Node);
                }
                return nodes;
            }
        }

		/// <summary>
		/// Whether we need discovery settings.
		/// </summary>
		public override bool RequiresDiscoveryConfiguration
		{
			get
			{
				return DiscoveryManager.RequiresDiscoveryConfiguration;
			}
		}

		/// <summary>
		/// The configuration pages for discovery.
		/// </summary>
		public override CollectionOfIWizardPage ConfigurationPages
		{
			get
			{
				return DiscoveryManager.ConfigurationPages;
			}
		}

		/// <summary>
		/// Retrieve a service.
		/// </summary>
		/// <param name="serviceType">Service required.</param>
		/// <returns>The given service or null.</returns>
		public override object GetService(Type serviceType)
		{
			// Only three service types get an answer. Any other type, including null, falls
			// through to the final null.
			if (serviceType == typeof(Obrotro.CMI.CmiInterface.IPermissionsDialogProvider))
			{
				return m_permissionsDialogProvider;
			}

			// The connection service and the basic-data service are both the same DiscoveryManager
			// object, and asking for either creates the manager if it does not exist yet.
			if (serviceType == typeof(InterExtensionCommunication.PSE.IConnectionService))
			{
				return DiscoveryManager;
			}

			if (serviceType == typeof(InterExtensionCommunication.PSE.IBasicDataService))
			{
				return DiscoveryManager;
			}

			return null;
		}
        #endregion

        #region Event processing

        /// <summary>
        /// Pause event processing on our own thread (if it exists).
        /// </summary>
		public void PauseEventProcessing()
		{
			// Checking DiscoveryManagerCreated instead of touching the property means a pause or
			// resume never creates the manager. With no manager the call does nothing.
			if (DiscoveryManagerCreated)
			{
				DiscoveryManager.Pause();
			}
		}

        /// <summary>
        /// Resume event processing on our own thread (if it exists).
        /// </summary>
		public void ResumeEventProcessing()
		{
			if (DiscoveryManagerCreated)
			{
				DiscoveryManager.Resume();
			}
		}
        #endregion

        #region Alerts

        /// <summary>
        /// The PSE extension recognises a number of alert types.
        /// </summary>
        /// <returns>Collection of types of alert supported.  The same objects are returned for all scopes (because PSE does, too).</returns>
        internal CollectionOfIAlertPrototype AlertPrototypes
        {
            get
            {
                //lazilly initialise
                if (m_alertPrototypes == null)
                {
                    // Built once, on first read. The same six instances, each holding this
                    // extension, are then shared by every alert scope and searched by
                    // AlertPrototype.
                    m_alertPrototypes = new CollectionOfIAlertPrototype();

                    m_alertPrototypes.Add(new UnreachableAlertCmo(this));
                    m_alertPrototypes.Add(new AppWithoutUsersAlertCmo(this));
                    m_alertPrototypes.Add(new AppWithoutServersAlertCmo(this));
                    m_alertPrototypes.Add(new AppNotFoundOnServerAlertCmo(this));
                    m_alertPrototypes.Add(new AppWithIncompatibleServerAlertCmo(this));
                    m_alertPrototypes.Add(new FtaNotUpdatedAlertCmo(this));
                }

                return m_alertPrototypes;
            }
        }
        #endregion

        #region State handling

        /// <summary>
        /// Whether the welcome step of AppPublishingWizard should be skipped.
        /// </summary>
        public bool SkipAppPublishingWelcomeStep
        {
            get
            {
                return m_persistInfo.SkipAppPublishingWelcomeStep;
            }
            set
            {
                m_persistInfo.SkipAppPublishingWelcomeStep = value;
            }
        }

		/// <summary>
		/// Whether the welcome step of the reboot wizard should be skipped.
		/// </summary>
		public bool SkipRebootWelcomeStep
		{
			get
			{
				return m_persistInfo.SkipRebootWelcomeStep;
			}
			set
			{
				m_persistInfo.SkipRebootWelcomeStep = value;
			}
		}

		/// <summary>
		/// Reboot Schedule.
		/// </summary>
		public ScheduleDayCollection DaysOfWeekToRebootServers
		{
			get
			{
				// Each read converts the seven stored integers, index 0 to 6, with
				// ScheduleDay.FromInt and wraps the resulting array with
				// ScheduleDayCollection.Create.
				ScheduleDay[] days = new ScheduleDay[7];
				for (int i = 0; i < 7; ++i)
				{
					days[i] = ScheduleDay.FromInt(m_persistInfo.DaysOfWeekToRebootServers[i]);
				}
				return ScheduleDayCollection.Create(days);
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				// The value must supply entries at indices 0 to 6. Each entry is converted with
				// ScheduleDay.ToInt and written into the persisted array in place.
				for (int i = 0; i < 7; ++i)
				{
					m_persistInfo.DaysOfWeekToRebootServers[i] = ScheduleDay.ToInt(value[i]);
				}
			}
		}

        /// <summary>
        /// Whether the welcome step of ApplicationType dialog should be skipped.
        /// </summary>
        public bool SkipAppChangeTypeWelcomeStep
        {
            get
            {
                return m_persistInfo.SkipAppChangeTypeWelcomeStep;
            }
            set
            {
                m_persistInfo.SkipAppChangeTypeWelcomeStep = value;
            }
        }

		/// <summary>
		/// Whether we should skip display of the XML trust warning dialog.
		/// </summary>
		public bool SkipXmlTrustWarningDialog
		{
			get
			{
				return m_persistInfo.SkipXmlTrustWarningDialog;
			}
			set
			{
				m_persistInfo.SkipXmlTrustWarningDialog = value;
			}
		}

		/// <summary>
		/// Whether we should skip display of the LocalObjectPicker warning dialog.
		/// </summary>
		public bool SkipLocalObjectPickerWarningDialog
		{
			get
			{
				return m_persistInfo.SkipLocalObjectPickerWarningDialog;
			}
			set
			{
				m_persistInfo.SkipLocalObjectPickerWarningDialog = value;
			}
		}

		/// <summary>
		/// Past content addresses.
		/// </summary>
		public Collection<string> PastContentAddresses
		{
			get
			{
				return m_persistInfo.PastContentAddresses;
			}
		}

		/// <summary>
		/// Past Access Gateway farms.
		/// </summary>
		public Collection<string> PastAccessGatewayFarms
		{
			get
			{
				return m_persistInfo.PastAccessGatewayFarms;
			}
		}

		/// <summary>
		/// Past Access Gateway filters.
		/// </summary>
		public Collection<string> PastAccessGatewayFilters
		{
			get
			{
				return m_persistInfo.PastAccessGatewayFilters;
			}
		}

		/// <summary>
		/// The session refresh interval.
		/// </summary>
		public int SessionRefreshIntervalServer
		{
			get
			{
                return m_persistInfo.SessionRefreshIntervalServer;
			}
			set
			{
				// The interval is stored before the timer is reset, because ResetAutoRefreshTimer
				// reads it back through the getter. For example, setting 30 makes the server timer
				// fire every 30000 ms, and setting 0 or less stops and disposes it.
				m_persistInfo.SessionRefreshIntervalServer = value;
                // The lock serialises timer replacement with the other two interval setters and
                // with ResetAutoRefreshSessionTimers, which all lock on this instance.
                lock (this)
                {
					ResetAutoRefreshTimer(
						SessionRefreshIntervalServer, 
						ref m_autoRefreshSessionServerTimer, 
						new ElapsedEventHandler(this.SessionRefreshServer));                
				}
			}
		}

		/// <summary>
		/// The session refresh interval.
		/// </summary>
		public int SessionRefreshIntervalServerFolder
		{
			get
			{
				return m_persistInfo.SessionRefreshIntervalServerFolder;
			}
			set
			{
				m_persistInfo.SessionRefreshIntervalServerFolder = value;
				lock (this)
				{
					ResetAutoRefreshTimer(
						SessionRefreshIntervalServerFolder,
						ref m_autoRefreshSessionServerFolderTimer,
						new ElapsedEventHandler(this.SessionRefreshServerFolder));
				}
			}
		}

		/// <summary>
		/// The session refresh interval.
		/// </summary>
		public int SessionRefreshIntervalApplication
		{
			get
			{
				return m_persistInfo.SessionRefreshIntervalApplication;
			}
			set
			{
				m_persistInfo.SessionRefreshIntervalApplication = value;
				lock (this)
				{
					ResetAutoRefreshTimer(
						SessionRefreshIntervalApplication, 
						ref m_autoRefreshSessionApplicationTimer, 
						new ElapsedEventHandler(this.SessionRefreshApplication));
				}
			}
		}
        #endregion

        #region Framework-supplied data, handling of changes etc.

        /// <summary>
        /// We've noted changes that the framework caused, but needs to tell us about.
        /// </summary>
        /// <param name="theCmo">The cmo changed.</param>
        /// <param name="flags">Notification flags.</param>
		public override void NoteCmoChanged(Obrotro.CMI.CmiInterface.ICmo2 theCmo, NotificationFlags flags)
		{
			// A null CMO is rejected outright, unlike in NoteCmosChanged, which accepts a null
			// collection.
			if (theCmo == null)
			{
				throw new ArgumentNullException("theCmo");
			}

			// Transient CMOs go straight back to the framework and never reach the discovery
			// manager. Other changes are dropped while no manager exists.
			if (theCmo.IsTransient)
			{
				Framework.NoteCmoChanged(theCmo, flags);
				return;
			}

			if (DiscoveryManagerCreated)
			{
				// Pass through to our discovery manager.
				DiscoveryManager.NoteCmoChanged(theCmo, flags);
			}
		}

        /// <summary>
        /// We've changed CMOs
        /// </summary>
        /// <param name="theCmos">The CMOs that have been updated.</param>
        /// <param name="flags">The changed state of the CMO.</param>
		public override void NoteCmosChanged(CollectionOfICmo theCmos, NotificationFlags flags)
		{
			// It is assumed that due to the scope of this notification, the CMOs
			// either will all be, or they will all not be transient.
			if (theCmos != null && theCmos.Count > 0 && theCmos[0].IsTransient)
			{
				// Only the first element is tested, so a mixed collection is routed by its first
				// CMO. A null or empty collection goes on to the discovery manager, if one exists.
				Framework.NoteCmosChanged(theCmos, flags);
				return;
			}

			if (DiscoveryManagerCreated)
			{
				// Pass through to our discovery manager.
				DiscoveryManager.NoteCmosChanged(theCmos, flags);
			}
		}

		/// <summary>
		/// Raise a new alert, based on environment detected.
		/// </summary>
		/// <param name="alert">The alert to raise.</param>
		public virtual void RaiseAlert(IAlert2 alert)
		{
			// The single alert is wrapped in a one-item collection so both raise methods share
			// DiscoveryManager.RaiseAlerts. Alerts raised before the manager exists are dropped.
			CollectionOfIAlert2 alerts = new CollectionOfIAlert2();
			alerts.Add(alert);

			if (DiscoveryManagerCreated)
			{
				DiscoveryManager.RaiseAlerts(alerts);
			}
		}

		/// <summary>
		/// Raise new alerts, based on environment detected.
		/// </summary>
		/// <param name="alerts">The alert to raise.</param>
		public void RaiseAlerts(CollectionOfIAlert2 alerts)
		{
			if (DiscoveryManagerCreated)
			{
				DiscoveryManager.RaiseAlerts(alerts);
			}
		}

        /// <summary>
        /// Called to find out what alerts are available (for a given detection scope, CMO).
        /// </summary>
        /// <param name="alertScope">The scope we need alert types for.</param>
        /// <returns>A collection of alert types, null if there are none.</returns>
        public override CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertScope)
        {
            // Returns null when the scope is null, when Farms is null, or when the scope's name is
            // not one of the known farms. Every other scope gets the same shared prototype
            // collection.
            if (alertScope == null || Farms == null || !Farms.Contains(alertScope.Name))
            {
                return null;
            }

            return AlertPrototypes;
        }
        #endregion

        #region CMI Callbacks

        /// <summary>
        /// Initializes and persists the extension/console instance for the current MMC snapin view.
        /// </summary>
        /// <param name="parent">The framework the extension should talk to.</param>
        /// <param name="persistedStream">The stream from which one might extract the persisted extension/console state.</param>
        public override void Initialise(ICmiFramework parent, Stream persistedStream)
        {
            // Initialise may run only once per instance, and only with the framework that was
            // given to the constructor. Both checks run before the base class sees the stream.
            if (m_initialised)
            {
                throw new InvalidOperationException("Initialised twice");
            }

            if (parent != Framework)
            {
                throw new ArgumentException("Don't know my own parent properly", "parent");
            }

            base.Initialise(parent, persistedStream);

            // With no stream, the default PersistInfo created by the constructor is kept.
            if (persistedStream != null)
            {
                BinaryFormatter bf = new BinaryFormatter();
                // DeserialisationHelper becomes the formatter's binder, with PersistInfo's
                // assembly added as a mapping.
                DeserialisationHelper dh = new DeserialisationHelper();
                dh.AddAssemblyMapping(typeof(PersistInfo).Assembly);
                bf.Binder = dh;

                try
                {
                    m_persistInfo = bf.Deserialize(persistedStream) as PersistInfo;
                    // After a successful read, the helper's DeserialisedDataUpgraded flag is
                    // copied to DeserializedDataUpgraded.
                    DeserializedDataUpgraded = dh.DeserialisedDataUpgraded;
                }
                catch (SerializationException se)
                {
                    // Every failure, whether a serialisation error, a missing file or any other
                    // exception, is reported and replaced by a default PersistInfo. Initialise
                    // therefore still completes, with default settings.
                    Tracer.Main.Error("Could not deserialize: " + se);
                    Core.ServiceManager.Services.Exception.DumpException(se);
                    m_persistInfo = new PersistInfo();
                }
                catch (FileNotFoundException fnfe)
                {
                    Core.ServiceManager.Services.Exception.DumpException(fnfe);
                    m_persistInfo = new PersistInfo();
                }
                catch (System.Exception e)
                {
                    Core.ServiceManager.Services.Exception.DumpException(e);
                    m_persistInfo = new PersistInfo();
                }
            }

            // This is the first use of DiscoveryManager unless something earlier created it. It
            // seeds the manager with the saved server names, or with the empty default list when
            // nothing was persisted.
            DiscoveryManager.ServerNames = m_persistInfo.DiscoveryServerNames;

            // The flag is set last, so an exception thrown above leaves the instance free to call
            // Initialise again.
            m_initialised = true;
        }

        /// <summary>
        /// Saves the extension/console state to the specified stream.
        /// </summary>
        /// <param name="persistedStream">The stream to which one might persist the extension/console state.</param>
        /// <returns>True if successful.</returns>
        public override bool SavePersistentState(Stream persistedStream)
        {
            BinaryFormatter bf = new BinaryFormatter();

            try
            {
                // The whole PersistInfo graph is written. Only SerializationException is caught
                // and reported as false; any other exception reaches the caller.
                bf.Serialize(persistedStream, m_persistInfo);
                return true;
            }
            catch (SerializationException se)
            {
                Tracer.Main.Error("Could not serialize: " + se);
                Core.ServiceManager.Services.Exception.DumpException(se);
                return false;
            }
        }

        /// <summary>
        /// Populates a supplied IDictionary (containing just the CMO fake id) with the corresponding CmoTreeNode, for this extension's CMO Tree View.
        /// </summary>
        /// <param name="goidToTreeNodes">The dictionary to populate.</param>
        public override void GetCmoTreeNodes(IDictionary goidToTreeNodes)
        {
            // Each farm adds its own entries to the caller's dictionary. With no farms the
            // dictionary is left unchanged.
            foreach (FarmCmo farm in Farms)
            {
                farm.GetCmoTreeNodes(goidToTreeNodes);
            }
        }

        /// <summary>
        /// Summary (of the journal) of changes made after checkpoint.
        /// </summary>
        /// <returns>Collection of entries.</returns>
        public override IDictionary GetSummaryInfo()
        {
            return DiscoveryManager.GetSummaryInfo();
        }

        /// <summary>
        /// We may have been asked to do some discovery configuration - persist it.
        /// </summary>
        public override void SaveDiscoveryConfiguration()
        {
            // Assigns the manager's ServerNames to the settings, so the next SavePersistentState
            // writes these names and CancelDiscoveryConfiguration restores to them.
            m_persistInfo.DiscoveryServerNames = DiscoveryManager.ServerNames;
        }

        /// <summary>
        /// Discovery configuration has been cancelled - restore the saved settings.
        /// </summary>
        public override void CancelDiscoveryConfiguration()
        {
            DiscoveryManager.ServerNames = m_persistInfo.DiscoveryServerNames; // Restore from last save, if any.
        }

        /// <summary>
        /// Start a 'complete' first discovery.
        /// </summary>
        /// <param name="discoveryProgressCallBack">Progress, regularly allows us to tell the user what's going on.</param>
        /// <param name="discoveryCallBack">An object useful for CMO creation.</param>
        /// <param name="discoveryCompleteCallBack">Completion callback.</param>
        /// <returns>True if discovery begins without error, false otherwise.</returns>
        public override bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
        {
			using (Core.Classes.Profiler.Section("Extension.StartDiscovery"))
			{
				// The using block closes the profiler section whether StartDiscovery returns or
				// throws. The boolean result is the manager's own.
				return DiscoveryManager.StartDiscovery(discoveryProgressCallBack, discoveryCallBack, discoveryCompleteCallBack);
			}
        }

        /// <summary>
        /// Start a 'completely up to date but with least impact' context local discovery.
        /// </summary>
        /// <param name="callbacks">Abilities to find out stuff from the user.</param>
        /// <param name="context">Information known that should aid discovery.</param>
        /// <returns>True if discovery begins without error, false otherwise.</returns>
		public override bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
			using (Core.Classes.Profiler.Section("Extension.StartContextBasedLocalDiscovery"))
			{
				return DiscoveryManager.StartContextBasedLocalDiscovery(callbacks, context);
			}
        }

        /// <summary>
        /// Called after a first discovery completes successfully, or every time our extension is loaded after a successful first discovery.
        /// </summary>
        /// <param name="success">Indicates whether the discovery was a success.</param>
        public override void DiscoveryCompleted(bool success)
        {
			// The manager finishes first. Only afterwards is PropertyPageCache given this instance
			// and prewarmed, whatever the value of success.
			using (Core.Classes.Profiler.Section("Extension.DiscoveryCompleted"))
			{
				DiscoveryManager.DiscoveryCompleted(success);
			}

			// Make the extension reachable from the property page cache through a static.
			PropertyPageCache.Extension = this;
			// We want to see the views more quickly, so lets prewarm now
			PropertyPageCache.Prewarm();

            // Timers start only here and in the interval setters. Intervals of 0 or less, such as
            // the default -1, leave the matching timer off.
            ResetAutoRefreshSessionTimers();
        }

        /// <summary>
        /// Called after a context based discovery completes successfully, or every time our extension is loaded after a successful first discovery.
        /// </summary>
		public override void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
		{
			using (Core.Classes.Profiler.Section("Extension.LocalDiscoveryCompleted"))
			{
				DiscoveryManager.LocalDiscoveryCompleted(context);
			}
        }

        /// <summary>
        /// Update the given CMOs.
        /// </summary>
        /// <param name="cmos">The CMOs to update.</param>
        public override void UpdateCmos(CollectionOfICmo cmos)
        {
			DiscoveryManager.UpdateCmosAsynchronously(cmos);
        }
        #endregion

        /// <summary>
        /// Tell the discovery manager that a farm has been disconnected.
        /// </summary>
        /// <param name="farm">The disconnected farm.</param>
        public void FarmDisconnected(FarmCmo farm)
        {
            DiscoveryManager.FarmDisconnected(farm);
        }

        /// <summary>
        /// Get a prototype alert given the type of the alert.
        /// </summary>
        /// <param name="type">The type of CMO to find.</param>
        /// <returns>Alert prototype (null if not found).</returns>
        public AlertPrototypeBase AlertPrototype(CmoTypeName type)
        {
            // Returns the first prototype whose CboType.Name equals type.ToString(), or null if
            // none matches. Every entry is cast to AlertPrototypeBase, so each prototype must
            // derive from it or the cast throws.
            foreach (IAlertPrototype p in AlertPrototypes)
            {
                AlertPrototypeBase ab = (AlertPrototypeBase)p;
                if (ab.CboType.Name == type.ToString())
                {
                    return ab;
                }
            }
            return null;
        }

        #region Illness recovery code 

        /// <summary>
        /// Dispose this object
        /// </summary>
        /// <param name="disposing">Whether managed resources should be released.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the discovery manager is released, and only when it exists, so disposing never
            // creates one. From the finalizer, disposing is false and nothing is done.
            if (disposing)
            {
				if (DiscoveryManagerCreated)
				{
					DiscoveryManager.Dispose();
				}
            }
        }

        #region IDisposable Members

        /// <summary>
        /// IDisposable.Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalisation after a full dispose stops the finalizer from calling
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Finalize this class.
        /// </summary>
        ~Extension()
        {
            Dispose(false);
        }
        #endregion

		/// <summary>
		/// Whether the discovery manager has been created.
		/// </summary>
		internal bool DiscoveryManagerCreated
		{
			get
			{
				return m_discoveryManager != null;
			}
		}

		/// <summary>
		/// Discovery manager.
		/// </summary>
		private DiscoveryManager DiscoveryManager
		{
			get
			{
				// The manager is created on the first access, from whichever thread makes it, and
				// then kept for the life of the extension. Any member that uses this property,
				// rather than DiscoveryManagerCreated, can trigger the creation.
				if (!DiscoveryManagerCreated)
				{
					m_discoveryManager = new DiscoveryManager(this);
				}

				return m_discoveryManager;
			}
		}

		#region Auto Refresh Timer members
		
		/// <summary>
		/// Resets the auto refresh session timers.
		/// </summary>
		private void ResetAutoRefreshSessionTimers()
		{
			// Reapplies all three persisted intervals under the same lock that the interval
			// setters take.
			lock (this)
			{
				// Server page
				ResetAutoRefreshTimer(
					SessionRefreshIntervalServer, 
					ref m_autoRefreshSessionServerTimer, 
					new ElapsedEventHandler(this.SessionRefreshServer));

				// Server folder page
				ResetAutoRefreshTimer(
					SessionRefreshIntervalServerFolder,
					ref m_autoRefreshSessionServerFolderTimer,
					new ElapsedEventHandler(this.SessionRefreshServerFolder));

				// Application page
				ResetAutoRefreshTimer(
					SessionRefreshIntervalApplication, 
					ref m_autoRefreshSessionApplicationTimer, 
					new ElapsedEventHandler(this.SessionRefreshApplication));
			}
		}

		/// <summary>
		/// Resets the timer.
		/// </summary>
		/// <param name="interval">The interval.</param>
		/// <param name="timer">The timer.</param>
		/// <param name="handler">The handler.</param>
		private static void ResetAutoRefreshTimer(int interval, ref System.Timers.Timer timer, ElapsedEventHandler handler)
		{
			// Zero or negative means off: an existing timer is stopped, unhooked and disposed. The
			// caller's field is then cleared through the ref parameter, which is why the field
			// itself is passed.
			if (interval <= 0)
			{
				if (timer != null)
				{
					// disable
					timer.Stop();
					// Removing a newly created delegate works because delegates compare equal by
					// target and method, so it matches the handler added when the timer was made.
					timer.Elapsed -= handler;
					timer.Dispose();
					timer = null;
				}
			}
			else
			{
				// enable or modify
				if (timer == null)
				{
					// Intervals are in seconds; for example, 15 gives a period of 15000 ms.
					// AutoReset keeps the timer firing repeatedly until it is disabled.
					timer = new System.Timers.Timer(interval * 1000.0);
					timer.AutoReset = true;
					timer.Elapsed += handler;
					timer.Start();
				}
				else
				{
					// An existing timer only gets the new period. Its handler is not added again,
					// so it still fires once per tick.
					timer.Interval = interval * 1000.0;
				}
			}
		}

        #region Session and Process Management

		/// <summary>
		/// Refreshes the Session page for servers
		/// </summary>
		/// <param name="sender">The timer.</param>
		/// <param name="args">The event data.</param>
        private void SessionRefreshServer(Object sender, System.Timers.ElapsedEventArgs args)
        {
			// With no SynchronizingObject set, System.Timers raises Elapsed on a thread-pool
			// thread. While the manager is paused, the tick is skipped, not queued.
			if (DiscoveryManager.IsPaused)
			{
				return;
			}

            // Each farm refreshes its own server session views. The folder and application
            // handlers below follow the same pattern with their own farm methods.
            foreach (FarmCmo farm in Farms)
            {
                farm.RefreshServerSessionViews();
            }
        }

		/// <summary>
		/// Refreshes the Session page for servers folders
		/// </summary>
		/// <param name="sender">The timer.</param>
		/// <param name="args">The event data.</param>
		private void SessionRefreshServerFolder(Object sender, System.Timers.ElapsedEventArgs args)
		{
			if (DiscoveryManager.IsPaused)
			{
				return;
			}

			foreach (FarmCmo farm in Farms)
			{
				farm.RefreshFolderSessionViews();
			}
		}

		/// <summary>
		/// Refreshes the Session page for apps
		/// </summary>
		/// <param name="sender">The timer.</param>
		/// <param name="args">The event data.</param>
		private void SessionRefreshApplication(Object sender, System.Timers.ElapsedEventArgs args)
		{
			if (DiscoveryManager.IsPaused)
			{
				return;
			}

			foreach (FarmCmo farm in Farms)
			{
				farm.RefreshApplicationSessionViews();
			}
		}
		#endregion

		#endregion
    }

    #endregion
}
