/*
 * Connects the CDF feature to the CMI framework. The constructor fills the CEO and CBO-type lists,
 * registers the instance and builds a CrossProductDiscoveryManager over the PSE product guids plus
 * the MSAM guid. Framework discovery calls are forwarded to that manager. CreateDiscoveryState and
 * SetDiscoveryState build and record one state per product, keyed by its "CMIEXT:" goid, and
 * ServerCmos later reads server CMOs from those states under the same lock. Initialise restores a
 * PersistInfo from the console stream or builds a default one, SavePersistentState writes it back,
 * searches go to BaseSearch objects, and CMO refreshes run off the calling thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CmiInterface;
using Ironring.Management.MMC;
using Ironring.Management.MMC.Serialisation;
using Microsoft.Win32;
using Obrotro.CMI.CdfExtension;
using Obrotro.CMI.CdfExtension.Ceo;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.CmiInterface.Discovery;
using System.Security.Principal;

namespace Obrotro.CMI.CdfExtension
{
	/// <summary>
	/// This singleton class represents the connection point between CMI ExtensionLib and our snapin.
	/// </summary>
	public class Extension : ICmiExtension2, ISearch, ICrossProductDiscoveryFactory, IContextBasedDiscoveryHandler
	{
		#region Static Data

        /// <summary>
        /// The PSE and VDS guids always seed the PSE product list in InitialiseProductTypes. The
        /// MSAM guid is kept apart: the constructor appends it to the discovery manager's array,
        /// and CreateDiscoveryState and SetDiscoveryState recognise its goid separately.
        /// </summary>
        private static readonly Guid c_pseGuid = new Guid("88A3E772-C170-4921-B37E-31BB039D6C41");
        private static readonly Guid c_msamGuid = new Guid("A8C2E732-84CA-41ac-8E0F-34C8F492EC91");
        private static readonly Guid c_vdsGuid = new Guid("c0067412-5396-4fe5-9ce8-920e726e34a8");

		#endregion

		#region Fields

        private Obrotro.CMI.CmiInterface.ICmo m_toplevelCmo;
        /// <summary>
        /// Identity reported to the framework through the Guid property.
        /// </summary>
        private Guid c_guid = new Guid("{7C8A57E2-65A6-4FDB-8506-72253EDAEFF3}");
        private CollectionOfICeo m_cdfCeos = new CollectionOfICeo();
        private CollectionOfICboType m_cdfCboTypes = new CollectionOfICboType();
        private bool m_initialised = false;
        private ICmiFramework3 m_framework = null;
        private PersistInfo m_PersistInfo;
        /// <summary>
        /// Both lists stay null until the PseProductGuids or PseProductGoids property is first
        /// read, and InitialiseProductTypes then fills both together.
        /// </summary>
        private List<Guid> m_PseProductGuids;
        private List<string> m_PseProductGoids;
        /// <summary>
        /// Maps a product goid to its current discovery state. SetDiscoveryState and ServerCmos
        /// both lock on the dictionary's ICollection.SyncRoot, so an enumeration never overlaps a
        /// replacement.
        /// </summary>
        private Dictionary<string, ICrossProductDiscoveryState> m_productActiveStates = new Dictionary<string, ICrossProductDiscoveryState>();
        private CrossProductDiscoveryManager m_discoveryManager = null;

		#endregion

        #region Public Methods

        /// <summary>
        /// Get the active state for the given product guid id, necessary because active state
        /// is stored against ICmiExtension2 but that's not available through the ICmo interface. 
        /// </summary>
        /// <param name="productGuid"></param>
        /// <returns></returns>
        public ICrossProductDiscoveryState GetActiveState(String productGuid)
        {
            // The key is the goid string stored by SetDiscoveryState. If no state has been set for
            // it, the Dictionary indexer throws KeyNotFoundException.
            return m_productActiveStates[productGuid];
        }

        #endregion

        #region Properties

        public CrossProductDiscoveryManager DiscoveryManager
        {
            get
            {
                return m_discoveryManager;
            }
        }

        public ICmiFramework3 Framework { get => m_framework; }

        public CollectionOfICmo ServerCmos
        {
            get
            {
                CollectionOfICmo cmos = new CollectionOfICmo();

                // This is the same lock SetDiscoveryState takes, so the states cannot be replaced
                // while this loop enumerates them.
                lock (((System.Collections.ICollection)m_productActiveStates).SyncRoot)
                {
                    foreach (ICrossProductDiscoveryState state in m_productActiveStates.Values)
                    {
                        // Only PSE and MSAM states contribute server CMOs; a state of any other
                        // type is skipped.
                        PseDiscoveryState pseState = state as PseDiscoveryState;
                        if (pseState != null)
                        {
                            cmos.AddRange(pseState.ServerCmos);
                        }
                        else
                        {
                            MsamDiscoveryState msamState = state as MsamDiscoveryState;
                            if (msamState != null)
                            {
                                cmos.AddRange(msamState.ServerCmos);
                            }
                        }
                    }
                }

                // A new collection is built on every read, so callers get a snapshot that later
                // discovery changes do not alter.
                return cmos;
            }
        }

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
        internal PersistInfo PersistInfo
        {
            get
            {
                return m_PersistInfo;
            }
        }

        public bool Alerting
        {
            get
            {
                return (false);
            }
        }

        public WellKnownProductId ProductId
        {
            get
            {
                return ( WellKnownProductId.WkpCdf );
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: localisation is registered before the CEO and CBO types are created,
        /// and DiscoveryManager stays null until the last line, so nothing may use it during
        /// RegisterExtension.
        /// </summary>
        internal Extension(ICmiFramework3 framework)
		{
			// Load localisation file
			Localizer.Register();

			// Create CDF CEO
			m_cdfCeos.Add(new CdfCeo(this));

            // Tell CMI about our CDF CBO objects
            m_cdfCboTypes.Add(Obrotro.CMI.CdfExtension.CmoTypes.Server.ServerCmoType.Instance);
            m_cdfCboTypes.Add(Obrotro.CMI.CdfExtension.CmoTypes.Server.MsamServerCmoType.Instance);
            m_cdfCboTypes.Add(Obrotro.CMI.CdfExtension.CmoTypes.TraceSession.TraceSessionCmoType.Instance);

            // The framework is stored before registration because Unload and the Framework
            // property depend on it.
            m_framework = framework;

            // register MMC extension with framework
            m_framework.RegisterExtension(this);

            // The array has one slot per PSE guid plus one for MSAM. Example: with no registry
            // entries PseProductGuids holds 2 guids, so the array length is 3 and index 2 receives
            // c_msamGuid. Reading PseProductGuids here also triggers InitialiseProductTypes.
            Guid[] array = new Guid[PseProductGuids.Count + 1];
            PseProductGuids.CopyTo(array);
            // Add MSAM
            array[array.Length - 1] = c_msamGuid;

            m_discoveryManager = new CrossProductDiscoveryManager(this, m_framework, array);
        }

		
		/// <summary>
		/// Unregisters only when a framework was supplied.
		/// </summary>
		internal void Unload()
		{
			if (m_framework != null) 
			{
				m_framework.UnRegisterExtension(this);
			}
		}

		#endregion

		#region ICmiExtension Methods

		public CollectionOfIWizardPage ConfigurationPages
		{
			get
			{
				return null;
			}
		}

		public bool RequiresDiscoveryConfiguration
		{
			get
			{
				return false;
			}
		}

		public bool DeserializedDataUpgraded
		{
			get
			{
				return false;
			}
		}

		public string ExtensionLocalisedDescription
		{
			get
			{
				return null;
			}
		}
		
		public void SaveDiscoveryConfiguration()
		{
		}

		public CollectionOfIAlertPrototype AvailableAlerts( IAlertScope alertscope )
		{
			return (null);
		}

		public void CancelDiscoveryConfiguration()
		{
		}

		public IDictionary GetSummaryInfo()
		{
			return null;
		}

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
				return Localizer.Load("CDF_PRODUCT_", "$NAME");
			}
		}

		public int Priority
		{
            get { return 1000; }
		}

		public Image SmallIcon
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.IconId.CDF_SNAPIN); }
		}

		public Image LargeIcon
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.IconId.CDF_SNAPIN); }
		}

		public Image SmallIcon16Colors
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.IconId.CDF_SNAPIN); }
		}

		public Image LargeIcon16Colors
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.IconId.CDF_SNAPIN); }
		}

		public CollectionOfICeo CeoCollection
		{
			get { return m_cdfCeos; } 
		}

		public CollectionOfICannedSearch CannedSearches
		{
			get { return null; }
		}

		public CollectionOfILegacyTool LegacyTools
		{
			get { return null; }
		}

		public CollectionOfICboType CboTypes
		{
			get { return m_cdfCboTypes; }
		}

		
		public Guid Guid
		{
			get 
			{ 
				return c_guid;
			}
		}

		public CollectionOfIActiveContentTask ActiveContentTasks
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Called with the console's saved stream. Whenever the stream is null or cannot be read
		/// back as a PersistInfo, the code falls back to a fresh PersistInfo with a default data
		/// path, so m_PersistInfo is never left null after this call.
		/// </summary>
		public void Initialise(ICmiFramework parent, Stream persistedStream)
		{
			m_initialised = true;
            PersistInfo persistInfo = null;

            // restore lasting data member
            if (persistedStream != null)
            {
                BinaryFormatter bfe = new BinaryFormatter();
                // The helper's assembly mapping resolves type names first, and PersistInfoBinder
                // then rejects any resolved type outside its allow list by throwing
                // SerializationException, which the first catch turns into the default path.
                DeserialisationHelper helper = new DeserialisationHelper();
                helper.AddAssemblyMapping(typeof(PersistInfo).Assembly);
                bfe.Binder = new PersistInfoBinder(helper);
                try
                {
                    // The "as" cast also yields null when the stream holds some other allowed
                    // type, and that case takes the same fallback as a failed read.
                    persistInfo = bfe.Deserialize(persistedStream) as PersistInfo;
                }
                catch (SerializationException)
                {
                    persistInfo = null;
                }
                catch (FileNotFoundException e)
                {
                    // The file-load failures are traced and then treated the same as unreadable
                    // data. Exceptions of any other type propagate to the caller.
                    System.Diagnostics.Trace.WriteLine("CDFExt: Could not deserialize, may be a version conflict: " + e);
                    persistInfo = null;
                }
                catch (FileLoadException e)
                {
                    System.Diagnostics.Trace.WriteLine("CDFExt: Could not deserialize, may be a version conflict: " + e);
                    persistInfo = null;
                }
			}
			
			if (persistInfo != null)
			{
                m_PersistInfo = persistInfo;
			}
			else
			{
                m_PersistInfo = new PersistInfo();
                InitializePersistInfo();
			}
		}

        /// <summary>
        /// Only used for a fresh PersistInfo. It places data under the user's local application
        /// data folder, and the DataPath setter keeps the trailing backslash.
        /// </summary>
        private void InitializePersistInfo()
        {
            string datapath;
            datapath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            m_PersistInfo.DataPath = datapath + @"\Obrotro\CdfData\";
        }

		/// <summary>
		/// Writes the current settings with a plain BinaryFormatter. The method returns false only
		/// for a SerializationException; any other exception propagates.
		/// </summary>
		public bool SavePersistentState(Stream persistedStream)
		{
			// this method is calles when the console unloades
			BinaryFormatter fmt = new BinaryFormatter();

			try
			{
				fmt.Serialize(persistedStream, m_PersistInfo);
			}
			catch (SerializationException)
			{
				return false;
			}

			return true;
		}

		public CollectionOfCmoTreeNode StructuredCmoTreeNodes
		{
			get
			{
				return new CollectionOfCmoTreeNode();
			}
		}
		
		public CollectionOfIActiveContentTask GetActiveContentTasks()
		{
			return null;
		}

		public string GetLocalisedStringForID( string id )
		{
			return Localizer.Load("SnapinGlobal_", id);
		}

		public void GetCmoTreeNodes(System.Collections.IDictionary goidToTreeNodes)
		{
		}

		public static string GetHelpFileName()
		{
			return null;
		}

		public static string GetLinkedHelpFileNames()
		{
			return null;
		}

        private delegate void AsyncRefreshCmos(CollectionOfICmo cmos);
        /// <summary>
        /// Returns immediately. The delegate's BeginInvoke runs RefreshCmos on a thread-pool
        /// thread, and no callback or EndInvoke is attached.
        /// </summary>
        public void UpdateCmos(CollectionOfICmo cmos)
        {
            AsyncRefreshCmos refresh = new AsyncRefreshCmos(RefreshCmos);
            refresh.BeginInvoke(cmos, null, null);
        }
        /// <summary>
        /// Each CMO that implements IRefreshable is refreshed and sorted by the validity flag it
        /// reports. A CMO whose Refresh throws lands in neither list, and CMOs without IRefreshable
        /// are ignored.
        /// </summary>
        private void RefreshCmos(CollectionOfICmo cmos)
        {
            CollectionOfICmo updatedCmos = new CollectionOfICmo();
            CollectionOfICmo invalidatedCmos = new CollectionOfICmo();
            foreach (ICmo cmo in cmos)
            {
                if (cmo is IRefreshable)
                {
                    bool cmoStillValid = false;
                    try
                    {
                        ((IRefreshable)cmo).Refresh(out cmoStillValid);
                        if (cmoStillValid)
                        {
                            updatedCmos.Add(cmo);
                        }
                        else
                        {
                            invalidatedCmos.Add(cmo);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Invalidated CMOs are reported as alert and visibility changes, and still-valid ones
            // as property changes. An empty list sends no notification.
            if (invalidatedCmos.Count > 0)
            {
                Framework.NoteCmosChanged(invalidatedCmos, NotificationFlags.CsfAlerted | NotificationFlags.CsfVisible);
            }
            if (updatedCmos.Count > 0)
            {
                Framework.NoteCmosChanged(updatedCmos, NotificationFlags.CsfProperties);
            }
        }

		#endregion

		#region ISearch Members

		/// <summary>
		/// Only searches derived from BaseSearch are handled. They run against this extension, and
		/// any other search gets SSTS_NONE.
		/// </summary>
		public SearchStatus Search(ISearchContext ctx)
		{
			if (ctx.TheSearch is BaseSearch)
			{
                BaseSearch search = ctx.TheSearch as BaseSearch;
                return search.Search(ctx, this);
			}
			else
			{
				return SearchStatus.SSTS_NONE;
			}
            
        }

		#endregion

		#region ICmiExtension2 Members

		/// <summary>
		/// An ArgumentException from the manager is reported to the framework as an invalid-goid
		/// discovery error, and the method then returns false instead of throwing.
		/// </summary>
		public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode  cmoTree)
        {
            try
            {
                return DiscoveryManager.StartFeatureDiscovery(discoveryProgressCallBack, discoveryCallBack, discoveryCompleteCallBack, productLocalisedName, cmoTree);
            }
            catch (System.ArgumentException e)
            {
                Framework.AddDiscoveryError(e.Message, ErrorType.ErrInvalidDiscoveryRFGoid);
            }

            return false;
        }

        public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallback, System.Collections.Specialized.StringCollection path)
        {
            System.Diagnostics.Trace.WriteLine("StartLocalDiscovery -> Deprecated!");
            return false;
        }

        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, System.Collections.Specialized.StringCollection path, CmoTreeNode cmoTree)
        {
            System.Diagnostics.Trace.WriteLine("StartFeatureLocalDiscovery -> Deprecated!");
            return false;
        }

		public bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
		{
			Trace.WriteLine("Start Discovery Called For A Feature Extension!!!");
            return false;
		}

		public void DiscoveryCompleted( bool success )
		{
            // Forwards completion to the manager, which has existed since construction.
            DiscoveryManager.DiscoveryCompleted(success);
		}

		#endregion

        #region ICrossProductDiscoveryFactory Members

        public ICmiExtension2 CmiExtension
        {
                get { return this; }
        }


        /// <summary>
        /// PSE goids are checked first. The MSAM goid must match "CMIEXT:" plus the guid in the
        /// lowercase hyphenated form Guid produces. Any other goid gets null.
        /// </summary>
        public ICrossProductDiscoveryState CreateDiscoveryState(string productGoid)
        {
            if (PseProductGoids.Contains(productGoid))
            {
                return new PseDiscoveryState(this, productGoid);
            }
            else if (productGoid.Equals("CMIEXT:" + c_msamGuid))
            {
                return new MsamDiscoveryState(this);
            }

            return null;
        }

        /// <summary>
        /// Replaces any earlier state for the goid inside the lock. The state's CDF COM init
        /// manager is started only after the lock is released, so ServerCmos is not held up while
        /// it starts.
        /// </summary>
        public void SetDiscoveryState(ICrossProductDiscoveryState activeState, string productGoid)
        {
            lock (((ICollection)m_productActiveStates).SyncRoot)
            {
                // replace
                if (m_productActiveStates.ContainsKey(productGoid))
                {
                    m_productActiveStates.Remove(productGoid);
                }
                m_productActiveStates.Add(productGoid, activeState);
            }

            if (PseProductGoids.Contains(productGoid))
            {
                PseDiscoveryState activePseState = activeState as PseDiscoveryState;
                activePseState.StartCDFComInitManager();
            }

            if (productGoid.Equals("CMIEXT:" + c_msamGuid))
            {
                MsamDiscoveryState activeMsamState = activeState as MsamDiscoveryState;
                activeMsamState.StartCDFComInitManager();
            }
        }

        #endregion

        #region IContextBasedDiscoveryHandler members

        public void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
            DiscoveryManager.LocalDiscoveryCompleted(context);
        }

        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
               return DiscoveryManager.StartContextBasedFeatureLocalDiscovery(callbacks, context);
        }

        public bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            System.Diagnostics.Trace.WriteLine("We are not a product extension this should never be called.");
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lazily built, so the registry is read at most once per instance; the constructor's first
        /// read triggers it.
        /// </summary>
        internal List<Guid> PseProductGuids
        {
            get
            {
                if (m_PseProductGuids == null)
                {
                    InitialiseProductTypes();
                }
                return m_PseProductGuids;
            }
        }

        internal List<string> PseProductGoids
        {
            get
            {
                if (m_PseProductGoids == null)
                {
                    InitialiseProductTypes();
                }
                return m_PseProductGoids;
            }
        }

        /// <summary>
        /// The two built-in guids come first, followed by one guid per string value under the HKLM
        /// CDF discovery-products key. Empty or non-string values and unparsable guids are skipped
        /// one at a time. Any other registry error stops reading but keeps the guids already added.
        /// </summary>
        private void InitialiseProductTypes()
        {
            m_PseProductGuids = new List<Guid>();
            m_PseProductGoids = new List<string>();
            m_PseProductGuids.Add(Extension.c_pseGuid);
            m_PseProductGuids.Add(Extension.c_vdsGuid);

            RegistryKey discoveryRegKey = null;
            try
            {
                try
                {
                    discoveryRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Obrotro\\AMC\\Discovery Products\\CDF");
                    if (discoveryRegKey != null)
                    {
                        foreach (string valueName in discoveryRegKey.GetValueNames())
                        {
                            string productGuidStr = discoveryRegKey.GetValue(valueName) as string;
                            if (!string.IsNullOrEmpty(productGuidStr))
                            {
                                try
                                {
                                    m_PseProductGuids.Add(new Guid(productGuidStr));
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Runs even when reading fails, so the key is always closed.
                if (discoveryRegKey != null) discoveryRegKey.Close();
            }

            // Goids are built only after every guid is known, so the two lists stay index-aligned.
            // Example: a guid g gives "CMIEXT:" followed by g in lowercase hyphenated form.
            foreach (Guid guid in m_PseProductGuids)
            {
                // Define the GOID as CMIEXT:GUID
                m_PseProductGoids.Add("CMIEXT:" + guid);
            }
        }

        /// <summary>
        /// Wraps the deserialisation helper's binder and restricts the types a persisted stream may
        /// create.
        /// </summary>
        private sealed class PersistInfoBinder : SerializationBinder
        {
            private readonly SerializationBinder m_inner;

            public PersistInfoBinder(SerializationBinder inner)
            {
                m_inner = inner;
            }

            /// <summary>
            /// The inner binder's mapping is tried first, then a plain assembly-qualified lookup.
            /// An unresolved or disallowed type throws SerializationException, which Initialise
            /// catches.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = m_inner.BindToType(assemblyName, typeName);
                if (type == null)
                {
                    type = Type.GetType(typeName + ", " + assemblyName, false);
                }
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Unexpected type in persisted data: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays and List&lt;T&gt; are checked through their element type, so string[] is
            /// allowed and List&lt;Uri&gt; is rejected. Other types pass only if they come from
            /// PersistInfo's assembly or are primitives, enums, or the listed framework types.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return IsAllowed(type.GetGenericArguments()[0]);
                }
                return type.Assembly == typeof(PersistInfo).Assembly || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(Guid) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(decimal)
                    || type == typeof(StringCollection) || type == typeof(ArrayList);
            }
        }
        #endregion
    }
}
