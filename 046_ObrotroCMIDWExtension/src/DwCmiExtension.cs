/*
 * Serves as the single object the CMI framework talks to for this extension. The constructor
 * builds the CMO type list, registers the object and hooks framework events. The remaining members
 * answer framework queries for tree nodes, tasks, alerts, search, help and services. Setup happens
 * in two stages: the discovery manager and the product's connection and basic-data services are
 * only looked up once the framework raises InitialisationCompleted, so they read as null before
 * then. Discovery is delegated to a FeatureDiscoveryManager, which obtains DiscoveryState objects
 * through CreateDiscoveryState and hands the active one back through SetDiscoveryState; that state
 * then decides which tasks and alerts are offered. Persistent settings, including user-defined
 * custom tasks, are read in Initialise and written back in SavePersistentState with
 * BinaryFormatter.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.InterExtensionCommunication;
using Obrotro.CMI.InterExtensionCommunication.PSE;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Tasks;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.WMI;
using Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.ActiveContentV2;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Permissions;
using Ironring.Management.MMC.Serialisation;

namespace Obrotro.CMI.DWExtension
{
    /// <summary>
    /// defines the shape of our extension. All the required base interfaces to be a CMI extension
    /// together with a structure for the SDK and helper methods used by the structure.
    /// </summary>

	// Implements CMI's interface requirements
	public class DWCmiExtension : ICmiExtension2, ICmiExtension, ISearch, IServiceProvider,
        Obrotro.CMI.CmiInterface.Discovery.IContextBasedDiscoveryHandler, IFeatureDiscoveryFactory, IHelp
	{
        #region CmiExtension interface

        /// <summary>
        /// Extension identity, returned both by the static ExtensionGuid and by the instance Guid
        /// property, so both always report the same value.
        /// </summary>
        internal static Guid c_guid = new Guid("AEB4DC69-0C61-4b92-BF2A-FDECEAC6445B");
        /// <summary>
        /// Product GUID copied into m_productGuid during InitialiseProductTypesAndServices;
        /// framework services are matched against it through their ProviderExtensionsGuid.
        /// </summary>
        private static Guid c_pseGuid = new Guid("88A3E772-C170-4921-B37E-31BB039D6C41"); 

        /// <summary>
        /// Help file name searched for beside the assembly by GetHelpFileName and under the
        /// framework help install path by ShowHelp, in both cases trying a language subfolder
        /// first.
        /// </summary>
        const string c_HelpFile = @"asc_help_pse.chm";
        /// <summary>
        /// Topic anchor that GetHelpTopic appends to the resolved chm path; the leading "::/" is
        /// the compiled-help syntax for a page stored inside the chm file.
        /// </summary>
        const string c_HelpFileTopic = @"::/displaying_performance_data.htm";

        /// <summary>
        /// Only written through the ProductLevelExtensionCmo setter; nothing else in this class
        /// assigns it.
        /// </summary>
        private ICmo m_toplevelCmo = null;
        private bool m_initialised = false;
        /// <summary>
        /// Null until Initialise runs; afterwards it is never null, because every branch of
        /// Initialise assigns an instance. ExtensionData and CustomActiveContentTasks read through
        /// it, so they need Initialise to have run first.
        /// </summary>
        private PersistentData m_ExtensionData;
        private ICmiFramework3 m_framework;
        private ActiveContentManagerV2 m_ACMv2;
        private CollectionOfICboType m_cboTypes;
        private IMonitoringProfileFolderProvider m_monitoringProfileFolderProvider;
        private IConnectionService m_connectionService;
        /// <summary>
        /// Like m_connectionService and m_discoveryManager, this stays null until
        /// FrameworkInitialisationCompleted resolves it, and stays null if no service reports the
        /// product GUID.
        /// </summary>
        private IBasicDataService m_pseBasicDataService;
        private string m_productFeatureLocalisedName;
        private FeatureDiscoveryManager m_discoveryManager;
        private DiscoveryState m_activeDiscoveryState;
        /// <summary>
        /// Static field, so it holds the handler created by the most recently constructed extension
        /// and is shared by every instance.
        /// </summary>
        static private SDKErrorHandler m_SdkErrorHandler;
        private Guid m_productGuid;

		public IPermissionsDialogProvider PermissionsDialogProvider
		{
			get
			{
				// Resolved through the framework's service lookup on every read rather than
				// cached; the "as" cast yields null when no provider is registered or the returned
				// object has another type.
				IPermissionsDialogProvider provider = m_framework.GetService(typeof(IPermissionsDialogProvider)) as IPermissionsDialogProvider;
				return provider;
			}
		}

        /// <summary>
        /// Subscribes to ActiveContentAdded and InitialisationCompleted here, so product services
        /// are resolved only when the framework signals it is ready. Until that signal,
        /// DiscoveryManager, SdkConnectionService and PseBasicDataService all return null.
        /// </summary>
        public DWCmiExtension(ICmiFramework3 framework)
		{
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // The resource key carries a leading "$", the same convention GetLocalisedStringForID
            // follows when it prefixes ids.
            m_productFeatureLocalisedName = LocalisedString.Load(@"$FeatureLocalisedName");
			// define all the CMO types we use, we do this first
			// because other things rely on them existing

			DefineAllCmoTypes();

            m_framework = framework;
			m_framework.RegisterExtension(this);
            // Created before the ActiveContentAdded subscription below, so OnActiveContentAdded
            // never runs against a null m_ACMv2.
            m_ACMv2 = new ActiveContentManagerV2(this);
            m_framework.ActiveContentAdded += new ActiveContentAddedEventHandler(OnActiveContentAdded);
            m_SdkErrorHandler = new SDKErrorHandler(this);
            m_framework.InitialisationCompleted += new EventHandler(FrameworkInitialisationCompleted);
            m_monitoringProfileFolderProvider = new MonitoringProfileFolderProvider(this);
		}

        /// <summary>
        /// Runs when the framework has finished its own start-up; this is the only path that sets
        /// the product GUID, the discovery manager and the two product services.
        /// </summary>
        void FrameworkInitialisationCompleted(object sender, EventArgs e)
        {
            InitialiseProductTypesAndServices();
        }
        
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception unhandled = (Exception)e.ExceptionObject;
        }

        public static Guid ExtensionGuid
        {
            get
            {
                return c_guid;
            }
        }

        /// <summary>
        /// Fills m_cboTypes with the singleton type instances for farms, servers and applications,
        /// their alert kinds, and the monitoring configuration types. The framework reads the list
        /// through CboTypes. A new CMO type must be added here to become known to the framework.
        /// </summary>
        private void DefineAllCmoTypes()
        {
            m_cboTypes = new CollectionOfICboType();

            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Farm.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertDCSError.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertMAPI.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSDBImport.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSAnalog.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSISDN.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.Alert.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.LightBoard.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.Metric.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSBackupUpgrade.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSPrimaryUpgrade.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSDown.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSUpgrade.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.AlertLocalUserAccount.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.AlertNoWMIHotFix.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Application.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Application.Alert.CmoType.Instance);

            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Config.MonitoringConfigCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Config.FarmMonitoringConfigCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Config.ServerDefaultMonitoringConfigCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Config.MonitoringProfileFolderCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Config.MonitoringProfileCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Config.PerfmonMetricCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.DWExtension.CmoTypes.Config.ServerMonitoringCmoType.Instance);
        }

        internal FeatureDiscoveryManager DiscoveryManager
        {
            get
            {
                return m_discoveryManager;
            }
        }

        internal SDKErrorHandler SDKErrorHandler
        {
            get
            {
                return m_SdkErrorHandler;
            }
        }

        public PersistentData ExtensionData
        {
            get
            {
                return m_ExtensionData;
            }
        }

        internal ActiveContentManagerV2 ActiveContentManager
        {
            get
            {
                return m_ACMv2;
            }
        }

        public ICmiFramework3 Framework
        {
            get
            {
                return m_framework;
            }
        }

        // The top level CMO for this extension, only one of these
        // may be present in any CMI instance
        public ICmo ProductLevelExtensionCmo
        {
            get
            {
                return m_toplevelCmo;
            }
            set
            {
                m_toplevelCmo = value;
            }
        }

        public IBasicDataService PseBasicDataService
        {
            get { return m_pseBasicDataService; }
        }

        public IConnectionService SdkConnectionService
        {
            get { return m_connectionService; }
        }

        internal Guid ProductGuid
        {
            get
            {
                return m_productGuid;
            }
        }

        /// <summary>
        /// Sets the product GUID first, because both the discovery manager and the service matching
        /// below depend on it.
        /// </summary>
        private void InitialiseProductTypesAndServices()
        {
            m_productGuid = c_pseGuid;

            // The manager receives this extension, which it can use as the
            // IFeatureDiscoveryFactory that creates and activates DiscoveryState objects.
            m_discoveryManager = new FeatureDiscoveryManager(this, m_framework, m_productGuid);

            // Each loop keeps the last service whose ProviderExtensionsGuid equals the product
            // GUID. For example, if the second and fourth of four enumerated services both match,
            // the fourth one is kept. With no match, the field stays null.
            foreach (IConnectionService connectionService in Framework.GetServices(typeof(IConnectionService)))
            {
                if (connectionService.ProviderExtensionsGuid == m_productGuid)
                {
                    m_connectionService = connectionService;                    
                }
            }

            foreach (IBasicDataService basicDataService in Framework.GetServices(typeof(IBasicDataService)))
            {
                if (basicDataService.ProviderExtensionsGuid == m_productGuid)
                {
                    m_pseBasicDataService = basicDataService;
                }
            }
        }

        /// <summary>
        /// Stops WMI notifications for the farms of the active discovery state before unregistering
        /// from the framework. Both steps are null-guarded, so Unload still completes when
        /// discovery never ran or the framework was never set.
        /// </summary>
        internal void Unload()
        {
            if (m_activeDiscoveryState != null)
            {
                FMSManager.StopWmiNotifications(m_activeDiscoveryState.DiscoveredFarms);
            }
            if (m_framework != null)
            {
                m_framework.UnRegisterExtension(this);
            }
        }

	    /// <summary>
	    /// Delegates the farm-name lookup to the active discovery state, so SetDiscoveryState must
	    /// have been called before this is used.
	    /// </summary>
	    public ICmo GetTopLevelServerFolderCmoForFarm(string farmName)
	    {
	        return m_activeDiscoveryState.GetTopLevelServerFolderForFarm(farmName);
	    }

		/// <summary>
		/// This property and those down to LegacyTools return fixed values: no product name, icons,
		/// CEOs, canned searches or legacy tools are supplied, and Priority is always -1.
		/// </summary>
		public string ProductLocalisedName
		{
			get
			{
				return null;
			}
		}

        public string ProductFeatureLocalisedName
        {
            get
            {
                return m_productFeatureLocalisedName;
            }
        }

		public int Priority
		{
			get
			{
				return -1;
			}
		}

		public Image SmallIcon
		{
			get
			{
				return null;
			}
		}

		public Image LargeIcon
		{
			get
			{
				return null;
			}
		}

		public Image SmallIcon16Colors
		{
			get
			{
				return null;
			}
		}

		public Image LargeIcon16Colors
		{
			get
			{
				return null;
			}
		}

		public CollectionOfICeo CeoCollection
		{
			get
			{
				return null;
			}
		}

		public CollectionOfICannedSearch CannedSearches
		{
			get
			{
				return null;
			}
		}

		public CollectionOfILegacyTool LegacyTools
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the collection built by DefineAllCmoTypes, which is filled in the constructor
		/// and so is never null here.
		/// </summary>
		public CollectionOfICboType CboTypes
		{
			get
			{				
				return m_cboTypes;
			}
		}

		public CollectionOfCmoTreeNode StructuredCmoTreeNodes
		{			
			get
			{				
			    if (DiscoveryManager == null)
			    {   // SDK still connecting, user clicked the plus node in the tree before we ever got here.
			        return new CollectionOfCmoTreeNode();
			    }
				// The root nodes are copied into a new array and wrapped in a new collection, so
				// the caller gets its own collection rather than the manager's RootNodes; zero
				// roots yield an empty collection.
				CmoTreeNode[] nodeArray = new CmoTreeNode[DiscoveryManager.RootNodes.Count];

				// copy the CMO tree node array into a new collection
				// of tree nodes and return that to the invoker
				DiscoveryManager.RootNodes.CopyTo(nodeArray, 0);
				return new CollectionOfCmoTreeNode(nodeArray);
			}
		}

		public Guid Guid
		{
			get
			{
				return c_guid;
			}
		}

		/// <summary>		
		/// Indicates whether it's possible to set alerts against Obrotro Delivery Services 
		/// applications.
		/// </summary>
		public bool Alerting
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The framework reads this fixed product identifier to associate the extension with its
		/// product.
		/// </summary>
		public WellKnownProductId ProductId
		{
			get
			{
				return WellKnownProductId.PresentationServer;
			}
		}

		public IWin32Window MainWindow
		{
			get
			{
				// MainWindow is answered with the framework's DiscoveryLock object, so whatever
				// DiscoveryLock returns is what dialogs parented on MainWindow use.
				return m_framework.DiscoveryLock;
			}
		}

		public ISynchronizeInvoke UiThreadHelper
		{
			get
			{
				// Exposes the framework's invoker for marshalling calls onto the UI thread.
				return m_framework.UIThreadInvoker;
			}
		}

		#endregion // CmiExtension interface

		#region Serialization and alerts support

		/// <summary>
		/// Invoked when the snap-in is loaded. Will read a previously
		/// saved state from the <see cref="Stream"/> if one exists.
		/// </summary>
		/// <param name="parent">The framework object that is loading us.</param>
		/// <param name="persistedStream">
		/// A new <see cref="Stream"/> instance that will be used to read our
		/// saved state.  If there is no saved state the stream will have 0 bytes
		/// available to read.
		/// </param>
		public void Initialise(ICmiFramework parent, Stream persistedStream)
		{
			m_initialised = true;

			// A null stream, an empty stream and unreadable data all end in a fresh
			// PersistentData; only SerializationException is caught, and any other exception
			// propagates to the caller.
			if (persistedStream != null)
			{
				// Read and deserialise the persistent state
				BinaryFormatter formatter = new BinaryFormatter();
				// The binder is given the assembly that defines PersistentData before being
				// attached to the formatter, so the mapping is in place for the Deserialize call
				// below.
				DeserialisationHelper binder = new DeserialisationHelper();
				// Tell the binder where to find 
				binder.AddAssemblyMapping(typeof(Types.PersistentData).Assembly);
				formatter.Binder = binder;

				try
				{
                    // BinaryFormatter throws SerializationException when the stream has no bytes,
                    // which is how the empty-stream case described above reaches the catch block.
                    m_ExtensionData = (PersistentData)formatter.Deserialize(persistedStream);
				}
				catch (SerializationException)
				{
                    m_ExtensionData = new PersistentData();
				}
			}
			else
			{
                m_ExtensionData = new PersistentData();
			}
		}

		/// <summary>
		/// MMC calls this when saving our state, we can decide if we would like to
		/// write anything into the <see cref="Stream"/>, which will be saved until 
		/// next time MMC is opened and <see cref="Initialise"/> is called.
		/// </summary>
		/// <param name="persistedStream">
		/// The <see cref="Stream"/> used to save our state.  If we do not
		/// need to save off any state, just ignore this method call.
		/// </param>
		/// <returns>Always returns true.</returns>
		public bool SavePersistentState(Stream persistedStream)
		{
			// Writes the whole ExtensionData graph, including any custom tasks stored in it, so
			// every object reachable from PersistentData must be serializable. A
			// SerializationException is swallowed, and true is still returned.
			BinaryFormatter formatter = new BinaryFormatter();

			try
			{
                formatter.Serialize(persistedStream, ExtensionData);
			}
			catch (SerializationException)
			{
			}

			return true;
		}

		/// <summary>
		/// The alerting system calls this function to obtain all CMOs that are
		/// of a specific type. It wants a <see cref="IDictionary"/> that maps a 
		/// <see cref="System.String"/> containing the CMO CBO Type ID to a 
		/// <see cref="CmoTreeNode"/> array from the tree build on the CMO CBO
		/// Type.
		/// </summary>
		/// <param name="goidToNodes">A <see cref="IDictionary"/>, will never be null.</param>
		public void GetCmoTreeNodes(IDictionary goidToNodes)
		{
			// this will never be called, we do not support alert dependencies.
		}

        /// <summary>
        /// The result is null unless an active discovery state contains at least one farm whose
        /// version is above PreHudson. For example, one PreHudson farm plus one newer farm gives
        /// the full list. The list holds the built-in tasks, then NewCustomTask and
        /// ManageCustomDataTasks, and then a separator and the user's custom tasks only when there
        /// are any.
        /// </summary>
        public CollectionOfIActiveContentTask ActiveContentTasks
		{
			get
			{
				// if we have any active content tasks return the list
				// of tasks, otherwise return null. NOTE we need to
				// do some conversions on some of the types.

                bool returnV2Tasks = false;
                CollectionOfIActiveContentTask tasks = null;

                if (ActiveDiscoveryState != null)
                {
                    foreach (Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm in ActiveDiscoveryState.DiscoveredFarms)
                    {
                        // A single qualifying farm is enough, so the loop stops at the first one
                        // found.
                        if (farm.FarmVersion > CpsVersion.PreHudson)
                        {
                            returnV2Tasks = true;
                            break;
                        }
                    }
                }

                if (returnV2Tasks)
                {
                    tasks = new CollectionOfIActiveContentTask();
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.CPULoad());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.CPULoadMemory());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.DiskSpace());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.Memory());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.MemoryDiskSpace());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.SessionsActive());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.SessionsActiveCPULoad());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.SessionsActiveSessionsInactive());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.SessionsInactive());
                    tasks.Add(new Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom.NewCustomTask(this));

                    Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom.ManageCustomDataTasks manageExceptionsTask = new Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom.ManageCustomDataTasks(this);
                    tasks.Add(manageExceptionsTask);      

                    // Reads the persisted custom tasks, so this depends on Initialise having set
                    // m_ExtensionData.
                    if (this.CustomActiveContentTasks.Count > 0)
                    {
                        // add the separator line to the task list
                        tasks.Add(new Obrotro.CMI.DWExtension.Tasks.TaskSeparator(manageExceptionsTask));

                        // add the custom tasks as well
                        foreach (IActiveContentTask customTask in CustomActiveContentTasks)
                        {
                            tasks.Add(customTask);
                        }
                    }
                }

				return tasks;
			}
		}

        /// <summary>
        /// Backed by the persistent data, so tasks assigned here are written by SavePersistentState
        /// and restored by the next Initialise.
        /// </summary>
        internal CollectionOfIActiveContentTask CustomActiveContentTasks
        {
            get
            {
                return m_ExtensionData.CustomTasks;
            }
            set
            {
                m_ExtensionData.CustomTasks = value;
            }
        }

        public string GetLocalisedStringForID(String id)
		{
            // Applies the "$" key prefix used by the localised resources; for example, id "Foo"
            // loads "$Foo".
            return LocalisedString.Load("$" + id);
		}

		/// <summary>
		/// Retrieves a help topic for this extension.
		/// </summary>
		/// <returns>
		/// The help topic of this extension if the help file was found,
		/// otherwise <see cref="System.String.Empty"/> is returned.
		/// </returns>
		public static string GetHelpTopic()
		{
			// The topic anchor is appended only when a chm was found; for example, a resolved
			// "<dir>\en\asc_help_pse.chm" yields
			// "<dir>\en\asc_help_pse.chm::/displaying_performance_data.htm".
			string strHelpFile = GetHelpFileName();
			if (strHelpFile.Length > 0)
			{
				return strHelpFile + c_HelpFileTopic;
			}
			else
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Cache for GetHelpFileName: null means not yet resolved, and an empty string means it was
		/// resolved but no file was found, so a missing file is not searched for again in this
		/// process.
		/// </summary>
		private static string s_HelpFilePath = null;

		/// <summary>
		/// Retrieves the file name for use in help topics for this extension.
		/// </summary>
		/// <returns>
		/// Filename for extension help files
		/// </returns>
		public static string GetHelpFileName()
		{
			if (s_HelpFilePath == null)
			{
				// Looks beside the executing assembly, first in a subfolder named after the
				// two-letter UI language code such as "de", then in the assembly folder itself.
				// The first answer is cached, so a later change of UI culture is not picked up.
				string strExtensionDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

				string strLoc = Path.Combine(strExtensionDir,
					CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

				// first try the localised one
				if (File.Exists(Path.Combine(strLoc, c_HelpFile)))
				{
					s_HelpFilePath = Path.Combine(strLoc, c_HelpFile);
				}
				else
				{
					// if we have failed, try the plain one
					if (File.Exists(Path.Combine(strExtensionDir, c_HelpFile)))
					{
						s_HelpFilePath = Path.Combine(strExtensionDir, c_HelpFile);
					}
					else
					{
						s_HelpFilePath = string.Empty;
					}
				}
			}

			return s_HelpFilePath;
		}

		// Helper method for showing localised help pages. For this to work
		// properly localised help files have to be named identically and
		// placed below the help install path in the appropriate language tree.
		internal void ShowHelp(string topic)
		{
            // MMC help does work like ours, where there are sub-directories for each localisation
            // and a fall back to the default language. We anchor links with these rules.
            string topicLink = GetLocHelpFile(c_HelpFile) + @"::/HTM_Files/" + topic + ".htm";
            m_framework.ShowHelp(topicLink);
		}

		/// <summary>
		/// Provides the filenames that the CMI framework should associate with this
		/// extension's help topics when appending documentation to the help list and tree
		/// </summary>
		/// <returns>
		/// List of help files to be opened in the help choices page if this extension is selected
		/// and "Help" button is invoked or return null to disable the addition of linked help
		/// </returns>
		public static string GetLinkedHelpFileNames()
		{
			// We're not doing this - separate help source
			return null;
		}

		/// <summary>
		/// Called when existing CMOs provided by this product are updated in the CMI tree.
		/// Refreshes the active content if any of them is a server CMO.
		/// </summary>
		/// <param name="cmos">
		/// A collection of CMOs to query.
		/// </param>
		public void UpdateCmos(CollectionOfICmo cmos)
		{
            // A null collection does nothing. Otherwise active content is refreshed once, at the
            // first server CMO found, and CMOs of other types are ignored.
            if (cmos != null)
            {
                foreach (ICmo cmo in cmos)
                {
                    if (cmo is Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo)
                    {
                        this.ActiveContentManager.Refresh();
                        break;
                    }
                }
            }
		}

        #region ICmiExtension2 Members

        /// <summary>
        /// Gets the collection of <see cref="IWizardPage"/> that defines the configuration 
        /// pages in the Configure Discovery wizard.  The Configure Discovery wizard is 
        /// executed if this property returns a non-null value, the <see cref="StartDiscovery"/>
        /// method is called in this case immediately after the wizard ends.
        /// </summary>
        public CollectionOfIWizardPage ConfigurationPages
        {
            get 
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the extension requires discovery configuration.
        /// </summary>
        public bool RequiresDiscoveryConfiguration
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a description of why discovery configuration is necessary in the local language.
        /// </summary>
        public string ExtensionLocalisedDescription
        {
            get { return null; }
        }

        /// <summary>
        /// Informs the extension to save the current discovery configuration.
        /// </summary>
        public void SaveDiscoveryConfiguration()
        {
        }

        /// <summary>
        /// Informs the extension that the discovery configuration was cancelled.
        /// </summary>
        public void CancelDiscoveryConfiguration()
        {
        }
        #endregion

        #region IExtensionInformation Members        

        /// <summary>
        /// No summary information is provided by this extension.
        /// </summary>
        public IDictionary GetSummaryInfo()
        {
            return null;
        }

        public bool DeserializedDataUpgraded
        {
            get
            {
                return false;
            }
        }
        #endregion        

        #endregion

        #region ICmiExtension Members

        /// <summary>
        /// The scope name is looked up as a farm in the active discovery state; an unknown farm
        /// gives null. Application, server and server up/down alerts are always Undefined. The farm
        /// and infrastructure alerts carry farmAlertStatus, which is UnavailableServerFault for
        /// farms below Colorado and Undefined from Colorado onwards.
        /// </summary>
        public CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertscope)
        {
            Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo = this.ActiveDiscoveryState.GetFarm(alertscope.Name);
            if (farmCmo != null)
            {
                // Farm level and server infrastructure alerts are only
                // available from farm version 4 onwards
                AlertPrototypeStatus farmAlertStatus = AlertPrototypeStatus.UnavailableServerFault;
                if (farmCmo.FarmVersion >= CpsVersion.Colorado)
                {
                    farmAlertStatus = AlertPrototypeStatus.Undefined;
                }
                CollectionOfIAlertPrototype alerts = new CollectionOfIAlertPrototype();
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Application.Alert.Cmo(
                                                         this), AlertPrototypeStatus.Undefined));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.Alert.Cmo(this),
                                                     AlertPrototypeStatus.Undefined));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown.Cmo(
                                                         this), AlertPrototypeStatus.Undefined));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertDCSError.Cmo(this),
                                                     farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertMAPI.Cmo(this),
                                                     farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSDBImport.Cmo(this),
                                                     farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSAnalog.Cmo(this),
                                                     farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSISDN.Cmo(this),
                                                     farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSDown.Cmo(this),
                                                     farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSBackupUpgrade.
                                                         Cmo(this), farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertFMSPrimaryUpgrade.
                                                         Cmo(this), farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSUpgrade.Cmo(this),
                                                     farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertNoWMIHotFix.Cmo(
                                                         this), farmAlertStatus));
                alerts.Add(new AlertPrototypeWrapper(this,
                                                     new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertLocalUserAccount.Cmo
                                                         (this), farmAlertStatus));
                return alerts;
            }
            else
            {
                return null;
            }
        }

        public SearchStatus Search(ISearchContext ctx)
        {
            // Only CmiSearchTask searches are handled, and the task does the search with this
            // extension passed in; any other search reports Canceled.
            if (ctx.TheSearch is CmiSearchTask)
            {
                CmiSearchTask task = ctx.TheSearch as CmiSearchTask;
                return task.Search(ctx, this);
            }

            return SearchStatus.Canceled;
        }

        /// <summary>
        /// Called whenever a new Active Content host is created. Will be connected to existing hosts when MMC starts.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnActiveContentAdded(object sender, ActiveContentAddedEventArgs args)
        {
            
            // Starts the active content providers for each newly added host through the manager
            // created in the constructor.
            m_ACMv2.StartProvidersForHost(args.Host);            
        }

        // Discovery is performed through the FeatureDiscoveryManager instead.
        public bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack,
            DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
        {
            return false;
        }       

        public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback,
            DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode cmoTree)
        {
            try
            {
                // Any exception from the manager is reported to the framework as a discovery error
                // and turned into a false return, so it never propagates to the framework's
                // caller.
                return m_discoveryManager.StartFeatureDiscovery(discoveryProgressCallBack, discoveryCallback,
                    discoveryCompleteCallBack, productLocalisedName, cmoTree);
            }
            catch (Exception e)
            {
                Framework.AddDiscoveryError(e.Message, ErrorType.Error);
                return false;
            }
        }

        public void DiscoveryCompleted(bool success)
        {
            // Requires the discovery manager, so this is only usable after InitialisationCompleted
            // has fired.
            m_discoveryManager.DiscoveryCompleted(success);
        }

        // Ignore this, no local discovery
        public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback,
            DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallback,
            System.Collections.Specialized.StringCollection path)
        {
            return false;
        }

        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack,
            DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack,
            string productLocalisedName, System.Collections.Specialized.StringCollection path, CmoTreeNode cmoTree)
        {
            return false;
        }

        public bool StartContextBasedLocalDiscovery(Obrotro.CMI.CmiInterface.Discovery.ILocalDiscoveryCallbacks callbacks, Obrotro.CMI.CmiInterface.Discovery.ILocalDiscoveryContext context)
        {
            return false;
        }

        public void LocalDiscoveryCompleted(Obrotro.CMI.CmiInterface.Discovery.ILocalDiscoveryContext context)
        {
            // Forwarded to the discovery manager even though StartContextBasedLocalDiscovery
            // itself returns false.
            m_discoveryManager.LocalDiscoveryCompleted(context);
        }

        public bool StartContextBasedFeatureLocalDiscovery(Obrotro.CMI.CmiInterface.Discovery.ILocalDiscoveryCallbacks callbacks, Obrotro.CMI.CmiInterface.Discovery.ILocalDiscoveryContext context)
        {
            // The timing sits in a finally block, so the elapsed milliseconds are traced whether
            // the manager returns normally or throws.
            DateTime startTime = DateTime.Now;
            try
            {
                return m_discoveryManager.StartContextBasedFeatureLocalDiscovery(callbacks, context);
            }
            finally
            {
                System.TimeSpan duration = DateTime.Now - startTime;
                Trace.WriteLine("DW: Local discovery time ms: " + duration.TotalMilliseconds);
            }
        }

        public ICmiExtension2 CmiExtension
        {
            get { return this; }
        }

        #endregion

        #region IFeatureDiscoveryFactory Members

        public IFeatureDiscoveryState CreateDiscoveryState()
        {
            // Each call creates a new state bound to this extension; SetDiscoveryState is how one
            // of them becomes the active state.
            return new DiscoveryState(this);
        }

        public void SetDiscoveryState(Obrotro.CMI.CmiLib.DiscoveryManager.IFeatureDiscoveryState activeState)
        {
            // The state must be a DiscoveryState, normally one made by CreateDiscoveryState, or
            // the cast yields null. WMI notifications are then started for its farms; Unload stops
            // them.
            m_activeDiscoveryState = activeState as DiscoveryState;
            FMSManager.StartWmiNotifications(m_activeDiscoveryState.DiscoveredFarms);
        }

        internal DiscoveryState ActiveDiscoveryState
        {
            get { return m_activeDiscoveryState; }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Only IMonitoringProfileFolderProvider is served, using the instance created in the
        /// constructor; every other service type gives null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IMonitoringProfileFolderProvider))
            {
                // Allow DW to look at DW folder so it can update itself
                return m_monitoringProfileFolderProvider;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Uses the same localised-then-default search as GetHelpFileName, but rooted at the
        /// framework help install path and not cached. It returns an empty string when neither file
        /// exists.
        /// </summary>
        public string GetLocHelpFile(string fileName)
        {
            // Get the correct path. It will be localized if possible.
            string strCmiPath = Obrotro.CMI.CmiLib.Utils.HelpFileInstallPath;

            string strLoc = Path.Combine(strCmiPath, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            string fileAndPath = string.Empty;

            // Try the localized one
            if (File.Exists(Path.Combine(strLoc, fileName)))
            {
                fileAndPath = Path.Combine(strLoc, fileName);
            }
            // No localized file found, so use the default
            else if (File.Exists(Path.Combine(strCmiPath, fileName)))
            {
                fileAndPath = Path.Combine(strCmiPath, fileName);
            }

            // If no help file was found, an empty string is returned
            return fileAndPath;
        }
    }
}
