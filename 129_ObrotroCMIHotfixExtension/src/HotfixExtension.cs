/*
 * Adds hotfix inventory to a CMI management snap-in and drives discovery through the hotfix
 * plugins. HotfixExtension is the snap-in entry point: when it is handed an ICmiFramework3 it
 * creates one shared Extension, and it unloads that Extension on Dispose. The Extension
 * constructor collects CBO types and product goids from the plugins the hotfix library loads, then
 * registers with the framework. It then hands the plugin guids, plus the config-tools guid, to a
 * CrossProductDiscoveryManager and passes itself in as the factory. CreateDiscoveryState builds a
 * state for each product, and SetDiscoveryState records that state, keeps its tree and starts the
 * plugin's discovery. Initialise reads the persisted state back with BinaryFormatter and a binder
 * that limits which types load, and SavePersistentState writes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.HotfixInterface;

namespace Obrotro.CMI.HotfixExtension
{
    public class Extension : ICmiExtension2, ISearch, ICrossProductDiscoveryFactory, IContextBasedDiscoveryHandler, IRequireConfigToolsDiscoveryOnStart
    {
        private ICmiFramework3 m_framework;
        private Guid m_guid;
        private bool m_initialised;
        private PersistentData m_persistentData;
        /// <summary>
        /// Maps a product goid to the CmoTreeNode of that product's active state; SupportedTree
        /// rebuilds its children from these entries.
        /// </summary>
        private HybridDictionary m_productTrees = new HybridDictionary();
        /// <summary>
        /// Maps a product goid to the state last passed to SetDiscoveryState for it; a second call
        /// for the same goid replaces the first entry instead of throwing.
        /// </summary>
        private Dictionary<string, ICrossProductDiscoveryState> m_productActiveStates = new Dictionary<string, ICrossProductDiscoveryState>();
        /// <summary>
        /// Maps a CBO type name to its type; it is built from m_cboTypes, so a later type with the
        /// same name overwrites an earlier one here while both stay in the collection.
        /// </summary>
        private HybridDictionary m_cboTypeDictionary;
        private CollectionOfICboType m_cboTypes;
        private CmoTreeNode m_supportedTree;
        private HotfixLibraryWorker.HotfixLibrary m_library;
        private CollectionOfICannedSearch m_cannedSearches;
        /// <summary>
        /// Holds the same plugins as m_PseProductGoids, in the same order, each holding the guid
        /// parsed from the matching goid.
        /// </summary>
        private List<Guid> m_PseProductGuids;
        private List<string> m_PseProductGoids;
        private CrossProductDiscoveryManager m_discoveryManager;
        private ICmo m_productLevelExtensionCmo;

        /// <summary>
        /// Goes last in the guid list given to the discovery manager, and its "CMIEXT:" goid form
        /// selects ConfigToolsDiscoveryState in CreateDiscoveryState.
        /// </summary>
        private static readonly Guid c_configToolsGuid = new Guid("B7A7D03C-E556-48B6-AE45-E0B877349E4F");

        /// <summary>
        /// Returns null when SetDiscoveryState has not yet stored a state for this goid. The key is
        /// the goid string used there, not a bare guid.
        /// </summary>
        public ICrossProductDiscoveryState GetActiveState(string productGuid)
        {
            if (this.m_productActiveStates.ContainsKey(productGuid))
            {
                return this.m_productActiveStates[productGuid];
            }
            return null;
        }

        /// <summary>
        /// Called only from HotfixExtension.InitialiseExtension, which creates at most one instance
        /// until Dispose clears it.
        /// </summary>
        internal Extension(ICmiFramework3 framework)
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::Extension constructor entry");
            this.m_guid = new Guid("0BB71370-0140-48BB-B51B-211EF393C4AA");
            this.m_cboTypes = new CollectionOfICboType();
            this.m_cboTypes.Add(Cmos.Management.ManagementCmoType.Instance);
            this.m_cboTypes.Add(Cmos.Hotfix.HotfixCmoType.Instance);
            this.m_cboTypes.Add(Cmos.HotfixSummary.HotfixSummaryCmoType.Instance);
            this.m_cboTypes.Add(Cmos.HotfixConfiguration.HotfixConfigurationCmoType.Instance);
            this.m_cboTypes.Add(Cmos.HotfixExtra.HotfixExtraCmoType.Instance);
            this.m_cboTypes.Add(Cmos.HotfixMissing.HotfixMissingCmoType.Instance);
            this.m_cboTypes.Add(Cmos.ServerHotfixes.MissingServerHotfixesCmoType.Instance);
            this.m_cboTypes.Add(Cmos.ServerHotfixes.ExtraServerHotfixesCmoType.Instance);
            this.m_cboTypes.Add(Cmos.SuiteConfiguration.SuiteConfigurationCmoType.Instance);
            // The library has to be initialised here, because the plugin loop below reads
            // HotfixPlugins.
            this.m_library = new HotfixLibraryWorker.HotfixLibrary();
            this.m_library.Initialize();
            // These tasks are offered to every plugin, so each one can return the CBO types it
            // supports beneath a HotfixContainerCmo.
            CollectionOfICmiTask supportedTasks = new CollectionOfICmiTask();
            supportedTasks.Add(Cmos.HotfixContainer.Task.CompareToConfiguration.Instance);
            supportedTasks.Add(Cmos.HotfixContainer.Task.DetailedView.Instance);
            supportedTasks.Add(Cmos.HotfixContainer.Task.NewConfigurationFile.Instance);
            supportedTasks.Add(Cmos.HotfixContainer.Task.OpenConfigurationFile.Instance);
            supportedTasks.Add(Cmos.HotfixContainer.Task.ResultView.Instance);
            supportedTasks.Add(Cmos.HotfixContainer.Task.SummaryView.Instance);
            this.m_PseProductGoids = new List<string>();
            this.m_PseProductGuids = new List<Guid>();
            foreach (IHotfixInterface hotfixInterface in this.m_library.HotfixPlugins)
            {
                CollectionOfICboType cboTypes = hotfixInterface.GetSupportedCboTypes(supportedTasks, typeof(Cmos.HotfixContainer.HotfixContainerCmo));
                foreach (ICboType cboType in cboTypes)
                {
                    this.m_cboTypes.Add(cboType);
                }
                string str = hotfixInterface.ProductGoid;
                this.m_PseProductGoids.Add(str);
                // Replace removes every "CMIEXT:" in the goid, and the rest must parse as a guid;
                // if it does not, the Guid constructor throws and construction fails.
                this.m_PseProductGuids.Add(new Guid(str.Replace("CMIEXT:", "")));
            }
            this.m_cboTypeDictionary = new HybridDictionary();
            foreach (ICboType cboType in this.m_cboTypes)
            {
                this.m_cboTypeDictionary[cboType.Name] = cboType;
            }
            // The root of the tree that SupportedTree hands out; only its children change after
            // this point.
            this.m_supportedTree = new CmoTreeNode(new Cmos.SuiteConfiguration.SuiteConfigurationCmo(true));
            this.m_cannedSearches = new CollectionOfICannedSearch();
            this.m_cannedSearches.Add(new Obrotro.CMI.HotfixExtension.Search.MissingServers());
            // The framework is stored and registered before the discovery manager exists, so
            // DiscoveryManager stays null until the last line of the constructor runs.
            this.m_framework = framework;
            this.m_framework.RegisterExtension(this);
            // One slot is added for the config-tools guid. With two plugins, for example, the
            // array has length 3: CopyTo fills slots 0 and 1 and slot 2 gets c_configToolsGuid.
            Guid[] guidArray = new Guid[this.PseProductGuids.Count + 1];
            this.PseProductGuids.CopyTo(guidArray);
            guidArray[guidArray.Length - 1] = c_configToolsGuid;
            this.m_discoveryManager = new CrossProductDiscoveryManager(this, this.m_framework, guidArray);
        }

        /// <summary>
        /// The library is uninitialised first. Unregistering is skipped when there is no framework.
        /// </summary>
        internal void Unload()
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::Unload entry");
            this.m_library.Uninitialize();
            if (this.m_framework != null)
            {
                this.m_framework.UnRegisterExtension(this);
            }
        }

        /// <summary>
        /// Null until Initialise runs; after Initialise it is never null, because a failed or
        /// missing load falls back to a new PersistentData.
        /// </summary>
        internal PersistentData PersistentData
        {
            get
            {
                return this.m_persistentData;
            }
        }

        /// <summary>
        /// Each read clears the root's children and re-adds the current product trees, in the
        /// dictionary's order. The same root instance is returned every time, so anyone holding it
        /// sees the next rebuild.
        /// </summary>
        internal CmoTreeNode SupportedTree
        {
            get
            {
                this.m_supportedTree.Children.Clear();
                foreach (DictionaryEntry o in this.m_productTrees)
                {
                    CmoTreeNode node = o.Value as CmoTreeNode;
                    this.m_supportedTree.AddChild(node);
                }
                return this.m_supportedTree;
            }
        }

        internal HotfixLibraryWorker.HotfixLibrary HotfixLibrary
        {
            get
            {
                return this.m_library;
            }
        }

        internal HybridDictionary CboTypeDictionary
        {
            get
            {
                return this.m_cboTypeDictionary;
            }
        }

        public CrossProductDiscoveryManager DiscoveryManager
        {
            get
            {
                return this.m_discoveryManager;
            }
        }

        public ICmiFramework3 Framework
        {
            get
            {
                return this.m_framework;
            }
        }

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
                return Localisation.LocalisedString.Load("SnapinGlobal_", "$ManagementDescription");
            }
        }

        public void SaveDiscoveryConfiguration()
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::SaveDiscoveryConfiguration entry");
        }

        public CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertscope)
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::AvailableAlerts entry");
            return null;
        }

        public void CancelDiscoveryConfiguration()
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::CancelDiscoveryConfiguration entry");
        }

        public IDictionary GetSummaryInfo()
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::GetSummaryInfo entry");
            return null;
        }

        public Guid Guid
        {
            get
            {
                return this.m_guid;
            }
        }

        public int Priority
        {
            get
            {
                return 1000;
            }
        }

        public string ProductFeatureLocalisedName
        {
            get
            {
                return Localisation.LocalisedString.Load("Hotfix_Global_", "$FeatureName");
            }
        }

        public string ProductLocalisedName
        {
            get
            {
                return null;
            }
        }

        public WellKnownProductId ProductId
        {
            get
            {
                return WellKnownProductId.Undefined;
            }
        }

        public Image LargeIcon16Colors
        {
            get
            {
                return Localisation.IconLibrary.GetLargeImage(Localisation.IconLibrary.IconId.SNAPIN, true);
            }
        }

        public Image SmallIcon16Colors
        {
            get
            {
                return Localisation.IconLibrary.GetSmallImage(Localisation.IconLibrary.IconId.SNAPIN, true);
            }
        }

        public Image LargeIcon
        {
            get
            {
                return Localisation.IconLibrary.GetLargeImage(Localisation.IconLibrary.IconId.SNAPIN, false);
            }
        }

        public Image SmallIcon
        {
            get
            {
                return Localisation.IconLibrary.GetSmallImage(Localisation.IconLibrary.IconId.SNAPIN, false);
            }
        }

        public bool Alerting
        {
            get
            {
                return false;
            }
        }

        public CollectionOfICeo CeoCollection
        {
            get
            {
                return null;
            }
        }

        public CollectionOfCmoTreeNode StructuredCmoTreeNodes
        {
            get
            {
                HotfixExtension.Trace.TraceEntryExit("get_StructuredCmoTreeNodes called");
                CollectionOfCmoTreeNode nodes = null;
                // Uses the nodes that discovery found for the config-tools product when there are
                // any. The nodes are copied into a new collection, so the caller does not share
                // the manager's collection.
                CollectionOfCmoTreeNode rootNodesForProduct = this.DiscoveryManager.GetRootNodesForProduct(c_configToolsGuid);
                if (rootNodesForProduct.Count >= 1)
                {
                    CmoTreeNode[] destArray = new CmoTreeNode[rootNodesForProduct.Count];
                    rootNodesForProduct.CopyTo(destArray, 0);
                    nodes = new CollectionOfCmoTreeNode(destArray);
                }
                else
                {
                    // Before any config-tools nodes exist, this builds a fresh two-level default
                    // tree on every call: a suite configuration node with one management node
                    // under it.
                    nodes = new CollectionOfCmoTreeNode();
                    CmoTreeNode item = new CmoTreeNode(new Cmos.SuiteConfiguration.SuiteConfigurationCmo());
                    CmoTreeNode node2 = new CmoTreeNode(new Cmos.Management.ManagementCmo());
                    item.AddChild(node2);
                    nodes.Add(item);
                }
                return nodes;
            }
        }

        public CollectionOfIActiveContentTask ActiveContentTasks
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
                return this.m_cannedSearches;
            }
        }

        public ICmo ProductLevelExtensionCmo
        {
            get
            {
                return this.m_productLevelExtensionCmo;
            }
            set
            {
                this.m_productLevelExtensionCmo = value;
            }
        }

        public CollectionOfILegacyTool LegacyTools
        {
            get
            {
                return null;
            }
        }

        public CollectionOfICboType CboTypes
        {
            get
            {
                HotfixExtension.Trace.TraceEntryExit("Extension::get_CboTypes");
                return this.m_cboTypes;
            }
        }

        /// <summary>
        /// The binder of the persisted state: it maps the assemblies as the helper does, and lets
        /// only PersistentData, the one type that SavePersistentState writes, through.
        /// </summary>
        private class PersistentDataBinder : Ironring.Management.MMC.Serialisation.DeserialisationHelper
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The base helper resolves the type through the assembly mappings added in
                // Initialise. Only the result is checked here, so a name that maps to any other
                // type stops the whole deserialization with a SerializationException.
                Type bound = base.BindToType(assemblyName, typeName);
                if (bound != typeof(PersistentData))
                {
                    throw new SerializationException("The persisted state holds another type: " + typeName);
                }
                return bound;
            }
        }

        public void Initialise(ICmiFramework parent, Stream persistedStream)
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::Initialise entry");
            // The flag is set even when the assert fires, so a second call still goes on to reload
            // the data.
            HotfixExtension.Trace.Assert(!this.m_initialised, "Initialised twice");
            this.m_initialised = true;
            // Compares by reference with the framework given to the constructor.
            HotfixExtension.Trace.Assert(parent == this.m_framework, "Don't know my own parent properly");
            PersistentData data = null;
            if (persistedStream != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                Ironring.Management.MMC.Serialisation.DeserialisationHelper helper = new PersistentDataBinder();
                // The mappings cover this assembly, the hotfix interface assembly and the assembly
                // of every loaded plugin, so the binder can resolve types from any of them.
                helper.AddAssemblyMapping(typeof(PersistentData).Assembly);
                helper.AddAssemblyMapping(typeof(IHotfixInterface).Assembly);
                foreach (IHotfixInterface ifc in this.HotfixLibrary.HotfixPlugins)
                {
                    Type type = ifc.GetType();
                    HotfixExtension.Trace.LogErrMsg("Add assembly mapping for plugin = " + type.AssemblyQualifiedName);
                    helper.AddAssemblyMapping(type.Assembly);
                }
                formatter.Binder = helper;
                try
                {
                    // The "as" cast yields null when the stream holds a different top-level
                    // object, and that null leads to a new PersistentData further down.
                    data = formatter.Deserialize(persistedStream) as PersistentData;
                }
                catch (SerializationException e)
                {
                    HotfixExtension.Trace.LogErrMsg("Could not deserialize: " + e);
                    System.Diagnostics.Trace.WriteLine("HFE: Could not deserialize: " + e);
                    data = null;
                }
                catch (FileNotFoundException fnfe)
                {
                    HotfixExtension.Trace.LogErrMsg("Could not deserialize: " + fnfe);
                    System.Diagnostics.Trace.WriteLine("HFE: Could not deserialize, may be a version conflict: " + fnfe);
                    data = null;
                }
                catch (FileLoadException fle)
                {
                    HotfixExtension.Trace.LogErrMsg("Could not deserialize: " + fle);
                    System.Diagnostics.Trace.WriteLine("HFE: Could not deserialize, may be a version conflict: " + fle);
                    data = null;
                }
            }
            if (data != null)
            {
                this.m_persistentData = data;
            }
            else
            {
                this.m_persistentData = new PersistentData();
            }
        }

        /// <summary>
        /// Returns false only for a SerializationException; other exceptions thrown by the
        /// formatter or the stream reach the caller.
        /// </summary>
        public bool SavePersistentState(Stream persistedStream)
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::SavePersistentState entry");
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(persistedStream, this.m_persistentData);
            }
            catch (SerializationException e)
            {
                HotfixExtension.Trace.LogErrMsg("Could not serialize: " + e);
                return false;
            }
            return true;
        }

        public string GetLocalisedStringForID(string id)
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::GetLocalisedStringForID entry");
            return Localisation.LocalisedString.Load("SnapinGlobal_", id);
        }

        public void UpdateCmos(CollectionOfICmo cmos)
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::UpdateCmos entry");
        }

        public void GetCmoTreeNodes(IDictionary goidToTreeNodes)
        {
        }

        /// <summary>
        /// Only BaseSearch searches are run, and each one gets this extension so it can reach the
        /// library and discovery state. Any other search type reports Failure.
        /// </summary>
        public SearchStatus Search(ISearchContext ctx)
        {
            HotfixExtension.Trace.TraceEntryExit("Extension::Search entry");
            if (ctx.TheSearch is BaseSearch)
            {
                BaseSearch theSearch = ctx.TheSearch as BaseSearch;
                return theSearch.Search(ctx, this);
            }
            return SearchStatus.Failure;
        }

        /// <summary>
        /// Discovery is handed to the manager. Any exception is logged, reported to the framework
        /// as a local discovery error, and turned into a false return.
        /// </summary>
        public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode cmoTree)
        {
            try
            {
                return this.DiscoveryManager.StartFeatureDiscovery(discoveryProgressCallBack, discoveryCallBack, discoveryCompleteCallBack, productLocalisedName, cmoTree);
            }
            catch (Exception e)
            {
                HotfixExtension.Trace.LogErrMsg("Hotfix discovery failed");
                HotfixExtension.Trace.LogErrMsg(e.ToString());
                this.Framework.AddDiscoveryError(e.Message, ErrorType.Local);
            }
            return false;
        }

        public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallback, StringCollection path)
        {
            System.Diagnostics.Trace.WriteLine("StartFeatureLocalDiscovery -> Deprecated!");
            return false;
        }

        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, StringCollection path, CmoTreeNode cmoTree)
        {
            System.Diagnostics.Trace.WriteLine("StartFeatureLocalDiscovery -> Deprecated!");
            return false;
        }

        public bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
        {
            System.Diagnostics.Trace.WriteLine("Start Discovery Called For A Feature Extension!!!");
            return false;
        }

        public void DiscoveryCompleted(bool success)
        {
            this.DiscoveryManager.DiscoveryCompleted(success);
        }

        public ICmiExtension2 CmiExtension
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Plugin goids get a PseDiscoveryState bound to that goid. The config-tools goid compares
        /// against "CMIEXT:" plus the guid's default text form, which is lowercase with hyphens.
        /// Any other goid also gets a ConfigToolsDiscoveryState.
        /// </summary>
        public ICrossProductDiscoveryState CreateDiscoveryState(string productGoid)
        {
            if (this.PseProductGoids.Contains(productGoid))
            {
                return new PseDiscoveryState(this, productGoid);
            }
            else if (productGoid.Equals("CMIEXT:" + c_configToolsGuid))
            {
                return new ConfigToolsDiscoveryState(this);
            }

            return new ConfigToolsDiscoveryState(this);
        }

        /// <summary>
        /// The stored state and the stored tree for the goid are both replaced. For a plugin goid,
        /// the new state's tree is recorded first and then the library starts that product's
        /// discovery with the state's supported CMOs. For the config-tools goid, no tree is kept
        /// and the library is not called.
        /// </summary>
        public void SetDiscoveryState(ICrossProductDiscoveryState activeState, string productGoid)
        {
            if (this.m_productActiveStates.ContainsKey(productGoid))
            {
                this.m_productActiveStates.Remove(productGoid);
            }
            this.m_productActiveStates.Add(productGoid, activeState);
            if (this.m_productTrees.Contains(productGoid))
            {
                this.m_productTrees.Remove(productGoid);
            }
            if (this.PseProductGoids.Contains(productGoid))
            {
                PseDiscoveryState pseActiveState = activeState as PseDiscoveryState;
                this.m_productTrees.Add(productGoid, pseActiveState.SupportedTree);
                this.HotfixLibrary.StartProductDiscovery(productGoid, pseActiveState.SupportedCmos);
            }
        }

        /// <summary>
        /// The first path element is taken as the product goid. For plugin products the stored tree
        /// is swapped for the active state's current tree before the manager is told that local
        /// discovery is done.
        /// </summary>
        public void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
            string productGoid = context.Path[0];
            if (this.PseProductGoids.Contains(productGoid))
            {
                this.m_productTrees.Remove(productGoid);
                PseDiscoveryState state = GetActiveState(productGoid) as PseDiscoveryState;
                this.m_productTrees.Add(productGoid, state.SupportedTree);
            }
            this.DiscoveryManager.LocalDiscoveryCompleted(context);
        }

        /// <summary>
        /// Local discovery runs only when a state is already active for the goid at the head of the
        /// path. The &amp;&amp; skips the manager call otherwise.
        /// </summary>
        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            string productGoid = context.Path[0];
            return ((GetActiveState(productGoid) != null) && (DiscoveryManager.StartContextBasedFeatureLocalDiscovery(callbacks, context)));
        }

        public bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            System.Diagnostics.Trace.WriteLine("We are a product extension this should never be called.");
            return false;
        }

        /// <summary>
        /// Returns a new empty dictionary, never null, when the goid is not a plugin product or no
        /// plugin state is active for it. Changes a caller makes to that fallback are not stored
        /// anywhere.
        /// </summary>
        internal HybridDictionary GetSupportedCmos(string productGoid)
        {
            if (this.PseProductGoids.Contains(productGoid))
            {
                PseDiscoveryState state = GetActiveState(productGoid) as PseDiscoveryState;
                if (state != null)
                {
                    return state.SupportedCmos;
                }
            }
            return new HybridDictionary();
        }

        /// <summary>
        /// The constructor always assigns both lists, so the lazy creation here and in
        /// PseProductGoids only runs if the field has been set to null.
        /// </summary>
        internal List<Guid> PseProductGuids
        {
            get
            {
                if (this.m_PseProductGuids == null)
                {
                    this.m_PseProductGuids = new List<Guid>();
                }
                return this.m_PseProductGuids;
            }
        }

        internal List<string> PseProductGoids
        {
            get
            {
                if (this.m_PseProductGoids == null)
                {
                    this.m_PseProductGoids = new List<string>();
                }
                return this.m_PseProductGoids;
            }
        }
    }

    [Guid("4BA6F3AE-AACA-45E9-A639-E97F51612362"), ComVisible(true), Ironring.Management.MMC.AboutSnapin(typeof(HotfixExtension))]
    public class HotfixAbout : Ironring.Management.MMC.About
    {
        /// <summary>
        /// Registration failures are turned into an assert, so the type initializer does not throw
        /// and the About object can still be built.
        /// </summary>
        static HotfixAbout()
        {
            try
            {
                Localisation.LocalisedString.Register();
            }
            catch (Exception e)
            {
                HotfixExtension.Trace.Assert(false, "Failed to register localised strings DB: {0}", e);
            }
        }

        /// <summary>
        /// These loads depend on the string registration done in the static constructor, which the
        /// runtime always runs before this constructor.
        /// </summary>
        public HotfixAbout()
        {
            this.Description = Localisation.LocalisedString.Load("Hotfix_Global_", "$Description");
            this.Provider = Localisation.LocalisedString.Load("Hotfix_Global_", "$Provider");
            this.Version = Localisation.LocalisedString.Load("Hotfix_Global_", "$Version");
            this.MainIconIco = Localisation.IconLibrary.GetLargeIcon(Localisation.IconLibrary.IconId.SNAPIN, false);
            this.SmallOpenImageIco = Localisation.IconLibrary.GetOpenIcon(Localisation.IconLibrary.IconId.SNAPIN, false);
            this.SmallClosedImageIco = Localisation.IconLibrary.GetClosedIcon(Localisation.IconLibrary.IconId.SNAPIN, false);
            this.LargeImageIco = Localisation.IconLibrary.GetLargeIcon(Localisation.IconLibrary.IconId.SNAPIN, false);
        }
    }

    [Guid("915F6175-8601-45F2-A659-D1C00EA9B6DC"), ComVisible(true), ProgId("Obrotro.CMI.HotfixExtension.HotfixExt"), Ironring.Management.MMC.SnapinIn("Obrotro Hotfix Inventory Extension", "Obrotro Systems, Inc.", false, "1.0.0.0", "HotfixResource.dll", 1000), Ironring.Management.MMC.SnapinImport("{4F5F7E64-778B-4A73-8805-4C52B7801BC7}", "Namespace")]
    public class HotfixExtension : Ironring.Management.MMC.ExtensionBase, IDisposable
    {
        private static Obrotro.Diagnostics.Trace s_trace;
        /// <summary>
        /// Static, so every snap-in instance in the process shares one framework and one Extension.
        /// </summary>
        private static ICmiFramework3 s_framework;
        private static Obrotro.CMI.HotfixExtension.Extension s_cmiExtension;

        /// <summary>
        /// The trace object is created before registration is attempted, so the catch block can
        /// already report through Trace.
        /// </summary>
        static HotfixExtension()
        {
            s_trace = new Obrotro.Diagnostics.Trace(typeof(HotfixTraceModule));
            try
            {
                Localisation.LocalisedString.Register();
            }
            catch (Exception e)
            {
                Trace.Assert(false, "Failed to register localised strings DB: {0}", e);
            }
        }

        public HotfixExtension()
        {
        }

        internal static Obrotro.Diagnostics.Trace Trace
        {
            get
            {
                return s_trace;
            }
        }

        internal static ICmiFramework3 Framework
        {
            get
            {
                return s_framework;
            }
        }

        internal static Obrotro.CMI.HotfixExtension.Extension Extension
        {
            get
            {
                return s_cmiExtension;
            }
        }

        /// <summary>
        /// Unloads the shared Extension and clears it, so a later InitialiseExtension call builds a
        /// new one. Disposing any instance affects all of them.
        /// </summary>
        public void Dispose()
        {
            if (s_cmiExtension != null)
            {
                s_cmiExtension.Unload();
                s_cmiExtension = null;
            }
        }

        /// <summary>
        /// Only the first call that brings an ICmiFramework3 creates the Extension; later calls
        /// return at once. Any other object only asserts, and no Extension is created for it.
        /// </summary>
        protected override void InitialiseExtension(object cmiObject)
        {
            if (s_cmiExtension != null)
            {
                return;
            }
            
            ICmiFramework3 framework3 = cmiObject as ICmiFramework3;
            if (framework3 != null)
            {
                // The Extension is created before s_framework is set, so the Framework property is
                // still null while the Extension constructor runs.
                s_cmiExtension = new Obrotro.CMI.HotfixExtension.Extension(framework3);
                s_framework = framework3;
            }
            else
            {
                Trace.Assert(false, "Extending a non-CMI snap-in?");
            }
        }
    }

}
