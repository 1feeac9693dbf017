using System;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;
using Ironring.Management.MMC;

namespace Obrotro.CMI.PSE.Core.Extension
{
    /// <summary>
    /// Abstract extension class
    /// </summary>
    public abstract class CMIExtension : ICmiExtension2, IContextBasedDiscoveryHandler, IExtensionSuppliedMarketing, IServiceProvider
    {
        #region Private data

        private ICmiFramework3 m_framework;

        /// <summary>
        /// Same value as the Guid attribute on MMCExtension, so in Cps mode the extension reports
        /// the identifier its snap-in class is declared with.
        /// </summary>
        private static readonly Guid s_PSEGUID = new Guid("88A3E772-C170-4921-B37E-31BB039D6C41");
        private static readonly Guid s_TarponGUID = new Guid("3F2B5691-64B7-48c3-ABD0-C8DC9BB105E0");
        private bool m_persistInfoUpgraded;
        /// <summary>
        /// Index of this instance in m_instanceTable. It is assigned only in Initialise and stays 0
        /// until then.
        /// </summary>
        private int m_instanceId;

        /// <summary>
        /// DW folder provider to find out DW folder paths
        /// </summary>
        private IMonitoringProfileFolderProvider m_monitoringProfileProvider;

        /// <summary>
        /// Shared by every instance in the process. Unloaded slots are set to null rather than
        /// removed, so ids handed out earlier keep pointing at the same slot.
        /// </summary>
        private static List<CMIExtension> m_instanceTable = new List<CMIExtension>(1);
        /// <summary>
        /// Provider extension GUID that a monitoring profile folder provider must report to be
        /// picked in Cps mode.
        /// </summary>
        private static readonly Guid s_PseDwGuid = new Guid("aeb4dc69-0c61-4b92-bf2a-fdeceac6445b");

        #endregion
        #region Constructors and destructors

        /// <summary>
        /// Constructor. 
        /// </summary>
        protected CMIExtension(ICmiFramework3 framework)
        {
            // Checked before any handler is attached or any registration is made, so a null
            // framework leaves no AssemblyResolve handler or framework registration behind.
            if (framework == null)
            {
                throw new ArgumentNullException("framework");
            }

            m_framework = framework;

            m_ceos = new CollectionOfICeo();
            m_cboTypes = new CollectionOfICboType();

            // The assemlbies we reference are already strongnamed, so when our assemblies do a fusion lookup for them
            // (either when they reference them or get references to the types dynamically) the default fusion policy would
            // be to look in GAC (which they are not) rather than in our application directory. This event handler fools
            // fusion into thinking the assembly has been found - and this then triggers the default policy to go look in our
            // application dir where they really exist
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            // Register framework, so that framework can dispatch requests to this extension
            // This must be run before Help services (which could fire off a registration event - so must have registered first)
            m_framework.RegisterExtension(this);

            // This must be run AFTER the m_framework.RegisterExtension (otherwise it will fail)
            // Register framework with PSE services
            ServiceManager.Services.Help.RegisterFramework(m_framework);

            // Wait until framework initialisation is complete before intialising  the product types and services
            // This is because we require the Monitoring profile folder provider. We could make a lazy instantiation, but the framework initialisation
            // is quick enough that there is no problem with requiring the complete notification before doing initialisation
            m_framework.InitialisationCompleted += new EventHandler(FrameworkInitialisationCompleted);
        }

        #endregion

        #region Public methods
        /// <summary>
        /// property which returns the mode of the operation for extension:
        /// can be Cps or Tarpon
        /// </summary>
        public static ExtensionMode ExtensionMode
        {
            // Fixed at Cps. Product id, GUID, icons, About text and every resource key built from
            // the mode name all follow this value, so changing it changes all of them together.
            get { return ExtensionMode.Cps; }
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Handles the FrameworkInitialisation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        /// <remarks>Initialises services and product types.</remarks>
        private void FrameworkInitialisationCompleted(object sender, EventArgs e)
        {
            // Register the services and product types
            InitialiseProductTypesAndServices();
        }

        #endregion

        #region ICmiExtension Members

        #region Virtual methods to be overridden by descendant classes

        /// <summary>
        /// Initialise extension.
        /// </summary>
        /// <param name="parent">Framework interface.</param>
        /// <param name="persistedStream">Serialized stream. Used for the persisted store.</param>
        public virtual void Initialise(ICmiFramework parent, System.IO.Stream persistedStream)
        {
            // The base ignores parent and persistedStream, and an override that skips this base
            // call leaves InstanceId at 0. The lock keeps the read of Count and the Add together,
            // so each instance gets a distinct id equal to its index. For example, with two
            // instances already added, this one gets id 2 at index 2.
            lock (m_instanceTable)
            {
                m_instanceId = m_instanceTable.Count;
                m_instanceTable.Add(this);
            }
        }

        /// <summary>
        /// Unload the plugin
        /// </summary>
        protected internal virtual void Unload()
        {
            // Nulls the slot instead of removing it, so ids of later instances stay equal to their
            // indexes. GetInstance returns null for this id afterwards.
            m_instanceTable[m_instanceId] = null;
            //if the framework exists and our extension 
            //is registered
            //then unregister extension
            //and unregister help
            if (m_framework != null)
            {
                // Runs in the reverse of the constructor's order: the extension first, then the
                // Help registration that the constructor requires to come after it.
                m_framework.UnRegisterExtension(this);

                ServiceManager.Services.Help.UnregisterFramework(m_framework);
            }
        }

        /// <summary>
        /// Saves the discovery configuration. Framework calls this method to save the configurations.
        /// </summary>
        public abstract void SaveDiscoveryConfiguration();

        /// <summary>
        /// Cancels the discovery configuration.
        /// </summary>
        public abstract void CancelDiscoveryConfiguration();

        /// <summary>
        /// The product level extension
        /// </summary>
        public abstract ICmo ProductLevelExtensionCmo
        {
            get;
            set;
        }

        /// <summary>
        /// The canned searches of this extension.
        /// </summary>
        public abstract CollectionOfICannedSearch CannedSearches
        {
            get;
        }

        /// <summary>
        /// The structured Cmo tree nodes of this extension.
        /// </summary>
        public abstract CollectionOfCmoTreeNode StructuredCmoTreeNodes
        {
            get;
        }

        /// <summary>
        /// Whether this extension requires discovery configuration.
        /// </summary>
        public abstract bool RequiresDiscoveryConfiguration
        {
            get;
        }

        /// <summary>
        /// The discovery configuration pages of this extension.
        /// </summary>
        public abstract CollectionOfIWizardPage ConfigurationPages
        {
            get;
        }

        /// <summary>
        /// Registered function that will be called by the UI when a UI element changed by
        /// CpsNotificationQueue.Instance.OnCmoChanged or NoteCmoChanged is present in the UI in
        /// some way. This method will get called on the CPS UI thread, and is intended to allow
        /// a plugin to do something in the UI. If a plugin uses CpsNotificationQueue.Instance.OnCmoChanged or
        /// NoteCmoChanged, the plugin must register for this event to be notified.
        /// </summary>
        /// <param name="theCmo">The changed Cmo</param>
        /// <param name="flags">Whether Cmo data or relationships have changed</param>
        public abstract void NoteCmoChanged(ICmo2 theCmo, NotificationFlags flags);

        /// <summary>
        /// Registered function that will be called by the UI when a UI element and a collection of
        /// UI elements changed by CpsNotificationQueue.Instance.OnCmosChanged or NoteCmosChanged is present
        /// in the UI in some way. This method will get called on the CPS UI thread, and is intended
        /// to allow a plugin to do something in the UI. If a plugin uses CpsNotificationQueue.Instance.OnCmosChanged
        /// or NoteCmosChanged, the plugin must register for this event to be notified.
        /// </summary>
        /// <param name="theCmos">The changed Cmos</param>
        /// <param name="flags">Whether Cmo data or relationships have changed</param>
        public abstract void NoteCmosChanged(CollectionOfICmo theCmos, NotificationFlags flags);

        /// <summary>
        /// Asks extension to update cmos.
        /// </summary>
        /// <param name="cmos">Cmos to refresh.</param>
        public abstract void UpdateCmos(CollectionOfICmo cmos);


        /// <summary>
        /// Gets the summary info.
        /// </summary>
        /// <returns>Returns collection of name-value pairs describing how many Cmos of which type are there left on the server after the discovery. 
        /// If there were no discovery, or extension doesnt want to return the summary returns null.</returns>
        public abstract System.Collections.IDictionary GetSummaryInfo();

        /// <summary>
        /// Starts the discovery.
        /// </summary>
        /// <param name="progress">The progress delegate. This delegate is used to report the progress of the
        /// current Discovery operation</param>
        /// <param name="discovered">The discovery delegate. This delegate is used to report Cmo from the current 
        /// Discovery operation</param>
        /// <param name="complete">The complete delegate. This function will end and alert the MMC that
        /// the Discovery operation has finished</param>
        /// <returns>Returns true if discovery supported and succesfully started, false otherwise.</returns>
        public abstract bool StartDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback discovered, DiscoveryCompleteCallback complete);

        public abstract bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context);

        /// <summary>
        /// Notifies extension that discovery has finished succesfully or not.
        /// </summary>
        /// <param name="success">True if discovery finished successfully.</param> 
        public abstract void DiscoveryCompleted(bool success);

        public abstract void LocalDiscoveryCompleted(ILocalDiscoveryContext context);

        /// <summary>
        /// Saves the persistent state.
        /// </summary>
        /// <param name="persistedStream">Stream to which we should save our configuration.</param>
        /// <returns>If true, CMI framework writes configuration information to the stream.</returns>
        public abstract bool SavePersistentState(System.IO.Stream persistedStream);

        /// <summary>
        /// Gets the CMO tree nodes.
        /// </summary>
        /// <param name="goidToTreeNodes"></param>
        public abstract void GetCmoTreeNodes(System.Collections.IDictionary goidToTreeNodes);

        /// <summary>
        /// Get the available alerts for the given Cmo scope
        /// </summary>
        public abstract CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertScope);

        #endregion // Virtual methods to be overridden by descendant classes

        /// <summary>
        /// Gets the id of this instance in the instance table.
        /// </summary>
        public int InstanceId
        {
            get { return m_instanceId; }
        }

        /// <summary>
        /// Gets the CMI framework.
        /// </summary>
        public ICmiFramework3 Framework
        {
            get { return m_framework; }
        }

        /// <summary>
        /// Helper function to get the main window to parent under from CMI framework.
        /// </summary>
        public System.Windows.Forms.IWin32Window MainWindow
        {
            get { return m_framework.DiscoveryLock; }
        }

        /// <summary>
        /// This method returns an interface for synchronising UI with operations.
        /// This replaces the UiThreadHelper member.
        /// </summary>
        /// <value>The UI thread invoker.</value>
        public System.ComponentModel.ISynchronizeInvoke UiThreadHelper
        {
            get { return m_framework.UIThreadInvoker; }
        }

        /// <summary>
        /// Initialises the product types and services.
        /// </summary>
        private void InitialiseProductTypesAndServices()
        {
            // Guid.Empty is kept for any mode other than Cps. In Tarpon mode only a provider
            // reporting Guid.Empty would match.
            Guid providerExtensionsGuid = Guid.Empty;

            if (ExtensionMode == ExtensionMode.Cps)
            {
                providerExtensionsGuid = s_PseDwGuid;
            }
            else if (ExtensionMode == ExtensionMode.Tarpon)
            {
                // currently does not support DW
                providerExtensionsGuid = Guid.Empty;
            }

            // Every registered provider is checked and the last one with a matching GUID wins.
            // With no match the field keeps its previous value, which is null on the first run.
            foreach (IMonitoringProfileFolderProvider provider in Framework.GetServices(typeof(IMonitoringProfileFolderProvider)))
            {
                if (provider.ProviderExtensionsGuid == providerExtensionsGuid)
                {
                    m_monitoringProfileProvider = provider;
                }
            }
        }

        /// <summary>
        /// The monitoring profile folder provider.
        /// </summary>
        public IMonitoringProfileFolderProvider MonitoringProfileFolderProvider
        {
            // Null until the framework raises InitialisationCompleted, and still null afterwards
            // if no provider matched.
            get { return m_monitoringProfileProvider; }
        }

        /// <summary>
        /// The unique identifier of the product that this extension extends.
        /// </summary>
        public WellKnownProductId ProductId
        {
            // Any mode other than Cps or Tarpon throws here. Guid falls back to the PSE GUID in
            // the same case instead.
            get
            {
                //based on mode determine product id
                if (ExtensionMode == ExtensionMode.Cps)
                {
                    return WellKnownProductId.BackEnd;
                }
                else if (ExtensionMode == ExtensionMode.Tarpon)
                {
                    return WellKnownProductId.Monitoring;
                }
                else
                {
                    throw new InvalidOperationException("Unknown extension mode");
                }
            }
        }

        /// <summary>
        /// The locale aware version of the product name that this extension extends.
        /// </summary>
        public string ProductLocalisedName
        {
            get { return null; }
        }

        /// <summary>
        /// The locale aware version of the feature name this extension provides.
        /// </summary>
        public string ProductFeatureLocalisedName
        {
            get { return null; }
        }

        /// <summary>
        /// The priority of this extension for loading settings from the persistent store.
        /// </summary>
        public int Priority
        {
            get { return 100; }
        }

        /// <summary>
        /// Whether this extension supports generating alerts.
        /// </summary>
        public bool Alerting
        {
            get { return true; }
        }

        private CollectionOfICeo m_ceos = new CollectionOfICeo();

        private CollectionOfICboType m_cboTypes = new CollectionOfICboType();
        
        /// <summary>
        /// Collection of extension defined Ceo's.
        /// </summary>
        public CollectionOfICeo CeoCollection
        {
            // The same collection is returned on every read, so subclasses fill it in place.
            get { return m_ceos; }
        }

        /// <summary>
        /// The collection of extension defined LegacyTools.
        /// </summary>
        public CollectionOfILegacyTool LegacyTools
        {
            // Returns null rather than an empty collection.
            get { return null; }
        }

        /// <summary>
        /// Collection of extension defined Cbo Types.
        /// </summary>
        public CollectionOfICboType CboTypes
        {
            get { return m_cboTypes; }
        }

        public CollectionOfIActiveContentTask ActiveContentTasks
        {
            // Returns null rather than an empty collection.
            get { return null; }
        }

        /// <summary>
        /// Gets the GUID.
        /// </summary>
        public Guid Guid
        {
            get
            {
                // Note that the CMO's that we create have our product guid in them. This means
                // that if we change the guid, we will change the products recognized by the CMOs, and
                // CMOs in the database will no longer be able to load.
                ExtensionMode mode = ExtensionMode;

                // Any mode other than Tarpon, including values outside the enum, yields the PSE
                // GUID.
                switch (mode)
                {
                    case ExtensionMode.Tarpon:
                        return s_TarponGUID;
                    case ExtensionMode.Cps:
                    default:
                        return s_PSEGUID;
                }
            }
        }

        /// <summary>
        /// Gets a small icon representing this extension
        /// </summary>
        public System.Drawing.Image SmallIcon
        {
            get
            {
                // Always the extension icon, whatever the mode. The 16Colors variants below ask
                // for the same icon at 4-bit depth instead of 8-bit.
                return ServiceManager.Services.ResIcon.GetCachedImage(
                    IconId.Extension,
                    IconType.Normal16x16,
                    IconColorDepth.Color8Bit
                    );
            }
        }

        /// <summary>
        /// Gets a large icon representing this extension
        /// </summary>
        public System.Drawing.Image LargeIcon
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(
                    IconId.Extension,
                    IconType.Normal32x32,
                    IconColorDepth.Color8Bit
                    );
            }
        }

        /// <summary>
        /// Gets a small icon compatible with 16 colored systems representing this extension
        /// </summary>
        /// <remarks>If not available, return the standard SmallIcon
        /// This icon is primarily used by 15-bit color display</remarks>
        public System.Drawing.Image SmallIcon16Colors
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(
                    IconId.Extension,
                    IconType.Normal16x16,
                    IconColorDepth.Color4Bit
                    );
            }
        }

        /// <summary>
        /// Gets a large icon compatible with 16 colored systems representing this extension
        /// </summary>
        /// <remarks>If not available, return the standard LargeIcon
        /// This icon is primarily used by 15-bit color display</remarks>
        public System.Drawing.Image LargeIcon16Colors
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(
                    IconId.Extension,
                    IconType.Normal32x32,
                    IconColorDepth.Color4Bit
                    );
            }
        }

        /// <summary>
        /// Gets the extension localised description.
        /// </summary>
        public string ExtensionLocalisedDescription
        {
            get
            {
                ExtensionMode mode = ExtensionMode;

                // Only Tarpon has its own key, and every other mode uses $PSProductDesc. These
                // keys are fixed, unlike the marketing keys below, which are built from the mode
                // name.
                if (mode == ExtensionMode.Tarpon)
                {
                    return ServiceManager.Services.ResString.GetGlobal("$TarponProductDesc");
                }

                return ServiceManager.Services.ResString.GetGlobal("$PSProductDesc");
                
            }
        }

        #endregion

        #region Plugin Serialisation Mechanism

        /// <summary>
        /// Query whether persistInfo upgraded.
        /// </summary>
        public bool DeserializedDataUpgraded
        {
            // Only a subclass can set this. The base never does, so it stays false unless a
            // subclass sets it during deserialisation.
            get
            {
                return m_persistInfoUpgraded;
            }

            // Sets the deserialized data upgraded.
            protected set { m_persistInfoUpgraded = value; }
        }

        #endregion

        /// <summary>
        /// Gets the instance.
        /// It gets CMIExtension object stored in m_instanceTable.
        /// </summary>
        /// <param name="id">The id of object that we want to get.</param>
        /// <returns></returns>
        public static CMIExtension GetInstance(int id)
        {
            // Throws ArgumentOutOfRangeException for a negative id or one never assigned. Returns
            // null for an id whose instance has been unloaded.
            return m_instanceTable[id];
        }

        /// <summary>
        /// Gets the localised string for ID.
        /// </summary>
        /// <param name="id">The id of string that we want from resources.</param>
        /// <returns>Returns the string from resources with the given ID.</returns>
        public string GetLocalisedStringForID(string id)
        {
            // Looks the id up as a column name, not through GetGlobal like the other string
            // lookups here.
            return ServiceManager.Services.ResString.GetColumnName(id);
        }

        #region ICmiExtension Members


        /// <summary>
        /// Starts the feature discovery.
        /// </summary>
        /// <param name="progress">The progress delegate. This delegate is used to report the progress of the
        /// current Discovery operation</param>
        /// <param name="finished">The discovery delegate. This delegate is used to report Cmo from the current 
        /// Discovery operation</param>
        /// <param name="complete">The complete delegate. This function will end and alert the MMC that
        /// the Discovery operation has finished</param>
        /// <param name="productLocalisedName">Name of the Product whose representation is to be discovered</param>
        /// <param name="cmoTree">The Cmo's tree node.</param>
        /// <returns>True if successful.</returns>
        public bool StartFeatureDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback finished, DiscoveryCompleteCallback complete, string productLocalisedName, CmoTreeNode cmoTree)
        {
            // Feature discovery is not offered by the base. False reports that nothing was
            // started, and none of the callbacks is ever called.
            return false;
        }

        /// <summary>
        /// Starts the feature local discovery.
        /// </summary>
        /// <param name="discoveryProgressCallBack">The progress call back.</param>
        /// <param name="discoveryCallback">The discovery call back.</param>
        /// <param name="discoveryCompleteCallBack">The complete call back.</param>
        /// <param name="productLocalisedName">Name of the localised product.</param>
        /// <param name="path">The StringCollection to store the path.</param>
        /// <param name="cmoTree">The Cmo's tree node.</param>
        /// <returns>True if successful.</returns>
        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, System.Collections.Specialized.StringCollection path, CmoTreeNode cmoTree)
        {
            // Not supported here. Returns false without calling any callback.
            return false;
        }


        /// <summary>
        /// Starts the local discovery.
        /// </summary>
        /// <param name="discoveryProgressCallback">The discovery progress callback.</param>
        /// <param name="discoveryCallback">The discovery callback.</param>
        /// <param name="discoveryCompleteCallback">The discovery complete callback.</param>
        /// <param name="path">The path,</param>
        /// <returns>True if discovery is supported and succesfully started.</returns>
        [Obsolete("Use IContextBasedDiscoveryHandler.")]
        public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallback, System.Collections.Specialized.StringCollection path)
        {
            return false;
        }

        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            // Not supported here. Returns false without calling any callback.
            return false;
        }

        /// <summary>
        /// Searches the given context.
        /// </summary>
        /// <param name="ctx">The context to search</param>
        /// <returns>The status of the search</returns>
        public SearchStatus Search(ISearchContext ctx)
        {
            // A null context throws. A search that is not an ISearchOrView is not inspected and
            // gets Continue.
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }

            // For a non IExtensionSearcher interface CboType, just take the next step in the
            // search, as the view is fixed
            if (ctx.TheSearch is ISearchOrView)
            {
                // The view carries the search logic and is handed this extension as the one being
                // searched.
                ISearchOrView view = ctx.TheSearch as ISearchOrView;
                return view.Search(ctx, this);
            }

            //otherwise return a continue, 
            return SearchStatus.Continue;
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to 
        /// get.</param>
        /// <returns>
        /// A service object of type serviceType.
        /// </returns>
        public virtual object GetService(Type serviceType)
        {
            // The base provides no services, so every type gets null. Subclasses override this to
            // add services.
            return null;
        }


        /// <summary>
        /// Currents the domain_ assembly resolve.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.ResolveEventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender,
            ResolveEventArgs args)
        {
            // The cast assumes the handler is attached only to AppDomain.AssemblyResolve, where
            // the sender is the AppDomain. Any other sender throws InvalidCastException.
            AppDomain ad = (AppDomain)sender;
            // First see if the assembly is already loaded
            foreach (System.Reflection.Assembly doesALLofThisSuckOrWhat in ad.GetAssemblies())
            {
                // Exact string match on the full display name. A partial name, or one whose
                // version, culture or public key token differs from the loaded assembly's, finds
                // nothing here.
                if (doesALLofThisSuckOrWhat.FullName == args.Name)
                {
                    return doesALLofThisSuckOrWhat;
                }
            }
            return null;        // To be continued in default.
        }

        #endregion
        #region IExtensionSuppliedMarketing Members

        /// <summary>
        /// Gets the link string for this extension - for products used when the user is prompted
        /// to purchase this product. This is normally a short marketing oriented product link name.
        /// </summary>
        public string LinkName
        {
            get
            {
                // The key is built from the enum member name, so Cps gives
                // "$Cps_Product_LinkName". Renaming an ExtensionMode member changes every key
                // built this way.
                return ServiceManager.Services.ResString.GetGlobal("$" + ExtensionMode.ToString() + "_Product_LinkName");
            }
        }

        /// <summary>
        /// Gets the link URL for this extension.
        /// </summary>
        public string LinkURL
        {
            get
            {
                return ServiceManager.Services.ResString.GetGlobal("$" + ExtensionMode.ToString() + "_Product_LinkUrl");
            }
        }

        /// <summary>
        /// Gets the localised description for Product, which is a 2 element array of strings. The first string is the 
        /// description pre Discovery, and the second string is the description post Discovery
        /// </summary>
        /// <remarks>The localized description strings are intended to be long strings describing the product.</remarks>
        public string[] LocalisedDescription
        {
            get
            {
                // A new two-element array is returned on every read. Index 0 is the pre-discovery
                // text and index 1 the post-discovery text, for example
                // "$Cps_Product_Description_PreDiscovery" and
                // "$Cps_Product_Description_PostDiscovery".
                return new string[] {
						ServiceManager.Services.ResString.GetGlobal("$" + ExtensionMode.ToString() + "_Product_Description_PreDiscovery"),
						ServiceManager.Services.ResString.GetGlobal("$" + ExtensionMode.ToString() +"_Product_Description_PostDiscovery")
					};
            }
        }

        /// <summary>
        /// Gets the localised name for this extension - in Obrotro's marketing friendly form.
        /// </summary>
        public string LocalisedName
        {
            get
            {
                return ServiceManager.Services.ResString.GetGlobal("$" + ExtensionMode.ToString() + "_Product_Name");
            }
        }

        /// <summary>
        /// Gets standard sized product image.
        /// </summary>
        public System.Drawing.Image ProductImage
        {
            get
            {
                // Product images use ProductIconId, which follows the mode. SmallIcon and
                // LargeIcon above always use IconId.Extension.
                return ServiceManager.Services.ResIcon.GetCachedImage(ProductIconId, IconType.Product, IconColorDepth.Best);
            }
        }

        /// <summary>
        /// Gets reduced size product image.
        /// </summary>
        /// <remarks>This is usually provided by the extension for devices that cannot support the standard product
        /// image.</remarks>
        public System.Drawing.Image ProductImageLowRes
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(ProductIconId, IconType.Product, IconColorDepth.Color4Bit);
            }
        }

        /// <summary>
        /// Gets the 16x16 icon.
        /// </summary>
        public System.Drawing.Image Icon16
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(ProductIconId, IconType.Normal16x16, IconColorDepth.Best);
            }
        }

        /// <summary>
        /// Gets the 16x16 reduced color icon.
        /// </summary>
        public System.Drawing.Image Icon16LowRes
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(ProductIconId, IconType.Normal16x16, IconColorDepth.Color4Bit);
            }
        }

        /// <summary>
        /// Gets the 32x32 icon.
        /// </summary>
        public System.Drawing.Image Icon32
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(ProductIconId, IconType.Normal32x32, IconColorDepth.Best);
            }
        }

        /// <summary>
        /// Gets the 32x32 reduced color icon.
        /// </summary>
        public System.Drawing.Image Icon32LowRes
        {
            get
            {
                return ServiceManager.Services.ResIcon.GetCachedImage(ProductIconId, IconType.Normal32x32, IconColorDepth.Color4Bit);
            }
        }

        /// <summary>
        /// Gets the product icon id.
        /// </summary>
        /// <value>The product icon id.</value>
        private static IconId ProductIconId
        {
            get
            {
                // Static because it reads only the static ExtensionMode. Tarpon gets Rade and
                // every other mode gets Cps.
                ExtensionMode mode = ExtensionMode;

                if (mode == ExtensionMode.Tarpon)
                {
                    return IconId.Rade;
                }
                return IconId.Cps;
            }
        }
        #endregion

    }
}
