/*
 * Acts as the extension object the host framework loads. It supplies CBO types, icons, help,
 * persisted settings, alert prototypes, searches and knowledge tasks, and it forwards discovery to
 * a cross-product discovery manager. The constructor registers the CBO types, loads localised
 * strings, registers the instance with the framework and creates the discovery manager. Initialise
 * must run next: it builds the tasks, loads the SMA alert prototypes, creates the two farm
 * dictionaries and restores persisted settings. The farm dictionaries are keyed by farm name and
 * hold CmoTreeNode values. AvailableAlerts, GetCmoTreeNodes and GetKnowledgeTasksAndRollovers read
 * them, and they are null until Initialise has run.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.KnowledgeBaseExtension.BaseTypes;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Alert;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.FarmWideMonitoring;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.ServerDefaultMonitoring;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Searches;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers;
using Ironring.Management.MMC.Serialisation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
    /// <summary>
    /// Main Extension entry point into the Knowledge Base Extension module.
    /// </summary>
    public class CMIExtension : ICmiExtension2, ICmiExtension, ISearch,
           Obrotro.CMI.CmiInterface.Discovery.IContextBasedDiscoveryHandler,
           Obrotro.CMI.CmiLib.DiscoveryManager.ICrossProductDiscoveryFactory,
           IKnowledgeBase
    {
        /// <summary>
        /// Identity of this extension, returned by the Guid property.
        /// </summary>
        static readonly Guid c_guid = new Guid("BF29D8E6-644B-417e-9919-06ADEB4BAD0C");

        /// <summary>
        /// This is the only product GUID the discovery manager is given. SetDiscoveryState also
        /// compares against it in string form.
        /// </summary>
        static readonly Guid c_presentationServerGuid = new Guid("88A3E772-C170-4921-B37E-31BB039D6C41");

        /// <summary>
        /// Cache for GetHelpFileName. Null means not yet resolved, and an empty string means
        /// resolved but no help file was found. Being static, it is resolved once for every
        /// instance in the process.
        /// </summary>
        private static string c_fullHelpPath = null;

        /// <summary>
        /// Backing field for ProductLevelExtensionCmo; it holds whatever value the setter last
        /// received.
        /// </summary>
        ICmo m_toplevelCmo;

        // Basically, indicates if the framework has called Initialize on this class yet
        bool m_initialised;

        // Framework passed in through Initialise
        ICmiFramework3 m_framework;

        //
        //  Deserialized data upgraded
        //
        private bool m_persistInfoUpgraded = false;

        /// <summary>
        /// Keys are farm names, matched against alertscope.Name and alert.AlertRoot.Name. Values
        /// are CmoTreeNode objects whose Cmo is cast to a Farm Cmo wherever it is read. Initialise
        /// replaces this with a new empty dictionary.
        /// </summary>
        private HybridDictionary m_discoveredFarms;
        /// <summary>
        /// Same shape as m_discoveredFarms. Lookups consult it only after the discovered dictionary
        /// has no entry for the name.
        /// </summary>
        private HybridDictionary m_undiscoveredFarms;

        /// <summary>
        /// Defaults to true. Initialise overwrites it from persisted data when deserialisation
        /// succeeds, and SavePersistentState writes it out.
        /// </summary>
        private bool m_showCompanyDatabaseInformation = true;

        /// <summary>
        /// Framework passed in through Initialize
        /// </summary>
        public ICmiFramework3 Framework
        {
            get
            {
                return m_framework;
            }
        }

        /// <summary>
        /// The setters let other code in the assembly swap in a different dictionary, which every
        /// lookup in this class then sees.
        /// </summary>
        internal HybridDictionary DiscoveredFarms { get { return m_discoveredFarms; } set { m_discoveredFarms = value; } }
        internal HybridDictionary UndiscoveredFarms { get { return m_undiscoveredFarms; } set { m_undiscoveredFarms = value; } }

        /// <summary>
        /// Created empty here, so it is never null. LoadAlertPrototypes.Load fills it during
        /// Initialise.
        /// </summary>
        private CollectionOfSmaAlertPrototypeCmo m_smaAlertPrototypes = new CollectionOfSmaAlertPrototypeCmo();

        /// <summary>
        /// The collection of SMA Alert Prototypes
        /// </summary>
        public CollectionOfSmaAlertPrototypeCmo AllSmaAlertPrototypes
        {
            // Returns the live collection instance rather than a copy.
            get { return m_smaAlertPrototypes; }
        }

        /// <summary>
        /// Filled once in the constructor and exposed through CboTypes.
        /// </summary>
        CollectionOfICboType m_cboTypes = new CollectionOfICboType();
        /// <summary>
        /// Null until Initialise creates it. GetKnowledgeTasksAndRollovers adds this single shared
        /// instance to callers' task lists.
        /// </summary>
        private ICmiTask m_displayKnowledgeTask;
        // Task for Adding knowledge into MyKnowledge
        private ICmiTask m_addKnowledgeTask;

        /// <summary>
        /// Task to call Smart Alert Central for alert resolution
        /// </summary>
        public ICmiTask DisplayKnowledgeTask
        {
            get
            {
                return m_displayKnowledgeTask;
            }
        }

        /// <summary>
        /// Task to Add Knowledge into MyKnowledge
        /// </summary>
        public ICmiTask AddKnowledgeTask
        {
            get
            {
                return m_addKnowledgeTask;
            }
        }

        /// <summary>
        /// Created in the constructor; every discovery entry point below forwards to it.
        /// </summary>
        CrossProductDiscoveryManager m_discoveryManager;

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="framework">Interface</param>
        internal CMIExtension(ICmiFramework3 framework)
        {
            // Add CBO types - this CBO types exist for all alerts.
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.CmoType.Instance);
            // Each CBO type comes from a singleton Instance, so every CMIExtension shares the same
            // type objects.
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Alert.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes.SmaAlertPrototypeCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes.PrototypeWrapperCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration.MonConfigCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.FarmWideMonitoring.FarmWideMonCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.ServerDefaultMonitoring.ServerDefaultMonCmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application.CmoType.Instance);
            m_cboTypes.Add(Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Zone.CmoType.Instance);

            // Register the localised resources            
            try
            {
                // Any exception from registration is swallowed, so construction carries on to the
                // string load, registration and discovery-manager setup.
                LocalisedString.Register();
            }
            catch (Exception)
            {
            }
            // Loaded once and cached for ProductFeatureLocalisedName. It uses the same table and
            // "$" key form as GetLocalisedStringForID.
            m_productFeatureLocalisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$FeatureName");

            // The framework field must be set before the next two lines, because both registration
            // and the discovery manager use it.
            m_framework = framework;
            m_framework.RegisterExtension(this);
            // The extension passes itself, which also implements ICrossProductDiscoveryFactory. It
            // also passes a one-element array holding c_presentationServerGuid.
            m_discoveryManager = new CrossProductDiscoveryManager(this, m_framework, new Guid[] { c_presentationServerGuid });
        }

        /// <summary>
        /// Displays online help
        /// </summary>    
        public void ShowHelp()
        {
            // Passes a null topic, leaving the choice of page to the framework.
            m_framework.ShowHelp(null);
        }

        /// <summary>
        /// Displays online help.  
        /// </summary>    
        /// <param name="topic">Topic</param>
        public void ShowHelp(string topic)
        {
            // Builds "<help file>::/<topic>", for example
            // "<dir>\asc_help_myknowledge.chm::/Configuring_your_company_knowledge_base.htm". If
            // no help file exists, GetHelpFileName returns "" and the result is just "::/<topic>".
            m_framework.ShowHelp(GetLocalizedHelpFile() + "::/" + topic);
        }

        /// <summary>
        /// Gets localized help file path
        /// </summary>
        /// <returns>Full localized help file path</returns>
        private string GetLocalizedHelpFile()
        {
            // Localisation happens inside GetHelpFileName through its culture subfolder probe.
            return GetHelpFileName();
        }


        internal void Unload()
        {
            // Guards against a null framework before unregistering.
            if (m_framework != null)
            {
                m_framework.UnRegisterExtension(this);
            }
        }

        #region ICmiExtension members

        /// <summary>
        /// Productid
        /// </summary>
        public WellKnownProductId ProductId { get { return WellKnownProductId.LocalKnowledge; } }

        /// <summary>
        /// Product localized name.  Not provided by this extension.
        /// </summary>
        public string ProductLocalisedName
        {
            // Always null; only the feature name is localised by this extension.
            get { return null; }
        }

        string m_productFeatureLocalisedName;

        /// <summary>
        /// Product feature localized name (product associated knowledge).  This value is displayed in the Discovery Tasks
        /// and tool tips inside discovery tasks.
        /// </summary>
        public string ProductFeatureLocalisedName
        {
            get { return m_productFeatureLocalisedName; }
        }

        /// <summary>
        /// Returns the priority of the Extension
        /// </summary>
        public int Priority
        {
            // A fixed value of 1000, which the inline note marks as high.
            get { return 1000; /* high */ }
        }

        /// <summary>
        /// The 20 x 20 icon for displaying the Discovery Task that added this Extension
        /// </summary>
        public Image SmallIcon
        {
            // All four icon getters use the same IconId and colour mode.
            get { return IconLibrary.GetSmallImage(IconLibrary.IconId.SNAPIN, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode); }
        }

        /// <summary>
        /// The 32 x 32 icon for displaying the Discovery Task that added this Extension
        /// </summary>
        public Image LargeIcon
        {
            get { return IconLibrary.GetLargeImage(IconLibrary.IconId.SNAPIN, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode); }
        }

        /// <summary>
        /// The 16 Color variant of the icon
        /// </summary>
        public Image SmallIcon16Colors
        {
            // Returns exactly what SmallIcon returns.
            get { return IconLibrary.GetSmallImage(IconLibrary.IconId.SNAPIN, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode); }
        }

        /// <summary>
        /// The 16 Color variant of the icon
        /// </summary>
        public Image LargeIcon16Colors
        {
            // Returns exactly what LargeIcon returns.
            get { return IconLibrary.GetLargeImage(IconLibrary.IconId.SNAPIN, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode); }
        }

        /// <summary>
        /// Indicates that Alerting is supported on the object.  The KBE supports alerting on its members.
        /// </summary>
        public bool Alerting
        {
            get { return true; }
        }

        /// <summary>
        /// CEO Collection.  Returns Null - unused by the KBE
        /// </summary>
        /// <returns>Null</returns>
        public CollectionOfICeo CeoCollection
        {
            get { return null; }
        }

        /// <summary>
        /// Returns Null - unused by the KBE - creating and Saved Searches into the CMI Database
        /// </summary>
        /// <returns>Null</returns>
        public CollectionOfICannedSearch CannedSearches
        {
            get { return null; }
        }

        /// <summary>
        /// Returns Null - unused by the KBE.  Creating a Legacy Tool that's launched from the Tasks Pad of CMI
        /// </summary>
        /// <returns>Null</returns>
        public CollectionOfILegacyTool LegacyTools
        {
            get { return null; }
        }

        /// <summary>
        /// Collection of Cbo Types added by this extension.
        /// </summary>
        public CollectionOfICboType CboTypes
        {
            get { return m_cboTypes; }
        }

        /// <summary>
        /// Returns an empty collection - unused by the KBE.
        /// </summary>
        /// <returns>Empty collection</returns>
        public CollectionOfCmoTreeNode StructuredCmoTreeNodes
        {
            get
            {
                // A new empty collection is created on each call, so nothing a caller does to it
                // reaches this object.
                return new CollectionOfCmoTreeNode();
            }
        }

        /// <summary>
        /// Guid of the Extension
        /// </summary>
        public Guid Guid
        {
            get { return c_guid; }
        }

        /// <summary>
        /// Not read anywhere else in this class; it only stores and returns the assigned CMO.
        /// </summary>
        public ICmo ProductLevelExtensionCmo
        {
            get { return m_toplevelCmo; }
            set { m_toplevelCmo = value; }
        }

        /// <summary>
        /// Persisted by SavePersistentState and restored in Initialise.
        /// </summary>
        public bool ShowCompanyDatabaseInformation
        {
            get { return m_showCompanyDatabaseInformation; }
            set { m_showCompanyDatabaseInformation = value; }
        }

        internal CrossProductDiscoveryManager DiscoveryManager { get { return m_discoveryManager; } }

        /// <summary>
        /// The order of steps matters: tasks first, then prototypes, then fresh farm dictionaries,
        /// and last the persisted settings. A second call discards any farms held before. Only
        /// ShowCompanyDatabaseInformation and the upgrade flag are restored from the stream.
        /// </summary>
        public void Initialise(ICmiFramework parent, Stream persistedStream)
        {
            // flag that we are initialised
            m_initialised = true;
            // create CAP Alert Tasks singletons
            m_displayKnowledgeTask = new DisplayKnowledgeTask(this);
            // Both tasks receive this instance.
            m_addKnowledgeTask = new AddKnowledgeTask(this);

            // Collect SMA Alert Prototypes
            LoadAlertPrototypes.Load(ALERTS_XML_FILE, ALERTNAMES_FILE, m_smaAlertPrototypes);

            // Creating new dictionaries here drops every farm held from earlier discovery.
            m_discoveredFarms = new HybridDictionary();
            m_undiscoveredFarms = new HybridDictionary();

            // A null stream means there is no saved state, so the defaults stand.
            if (persistedStream != null)
            {
                IFormatter formatter = new BinaryFormatter();
                DeserialisationHelper helper = new DeserialisationHelper();
                // The helper becomes the formatter's binder, set up with PersistentData's
                // assembly, and it reports whether an upgrade took place.
                helper.AddAssemblyMapping(typeof(PersistentData).Assembly);
                formatter.Binder = helper;
                PersistentData data = null;
                try
                {
                    // Only the three exception types below are caught; any other exception
                    // propagates to the caller of Initialise.
                    data = (PersistentData)formatter.Deserialize(persistedStream);
                    // The flag is set only when deserialisation succeeds; on failure it keeps its
                    // previous value.
                    DeserializedDataUpgraded = helper.DeserialisedDataUpgraded;
                    m_showCompanyDatabaseInformation = data.ShowCompanyDatabaseInformation;
                }
                catch (SerializationException e)
                {
                    // Failures are only traced, and ShowCompanyDatabaseInformation keeps its
                    // current value, which is true on a first Initialise.
                    Trace.WriteLine("KBE: Deserialization failed" + e);
                }
                catch (FileNotFoundException f)
                {
                    Trace.WriteLine("KBE: Deserialization failed" + f);
                }
                catch (FileLoadException g)
                {
                    Trace.WriteLine("KBE: Deserialization failed" + g);
                }
            }
        }

        /// <summary>
        /// Gives the farm, then each server, application and zone in its DiscoveredObjectLookup,
        /// the associated CMO found by LocateAssociatedPseCmo. Null is passed whenever no match
        /// exists.
        /// </summary>
        private void ReinitialisePseTasks(ICmiFramework parent, CmoTypes.Farm.Cmo farmCmo)
        {
            farmCmo.ReadPseTasks(LocateAssociatedPseCmo(parent, farmCmo));

            foreach (CmoTypes.Server.Cmo server in farmCmo.DiscoveredObjectLookup.ServersInFarm)
            {
                server.ReadPseTasks(LocateAssociatedPseCmo(parent, server));
            }
            foreach (CmoTypes.Application.Cmo appCmo in farmCmo.DiscoveredObjectLookup.ApplicationsInFarm)
            {
                appCmo.ReadPseTasks(LocateAssociatedPseCmo(parent, appCmo));
            }
            foreach (CmoTypes.Zone.Cmo zone in farmCmo.DiscoveredObjectLookup.ZonesInFarm)
            {
                zone.ReadPseTasks(LocateAssociatedPseCmo(parent, zone));
            }            

            
        }

        /// <summary>
        /// Returns the first CMO associated with cmo whose owning extension reports ProductId
        /// PerformanceStatistics. It returns null when the association list is null or empty, or
        /// when nothing matches.
        /// </summary>
        private ICmo LocateAssociatedPseCmo(ICmiFramework parent, ICmo cmo)
        {
            CollectionOfICmo cmoList = parent.GetCmosAssociatedWith(cmo);
            if( null != cmoList ) { 
                foreach(ICmo cmoAssociated in cmoList ) {
                   ICmiExtension extension = parent.GetExtensionInfoForCmo(cmoAssociated);              

                   if ((null != extension) && (WellKnownProductId.PerformanceStatistics == extension.ProductId))
                   {
                       return cmoAssociated;
                   }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes only ShowCompanyDatabaseInformation. A SerializationException reaches the caller,
        /// and on success the method returns true; it never returns false.
        /// </summary>
        public bool SavePersistentState(Stream persistedStream)
        {
            PersistentData persistedData = new PersistentData();
            persistedData.ShowCompanyDatabaseInformation = m_showCompanyDatabaseInformation;
            IFormatter formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(persistedStream,persistedData);
            }
            catch (SerializationException e)
            {
                throw e;
            }
            return true;
        }

        /* The following functions implement ICmiExtension discovery functions.
         */

        public bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack,
                    DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
        {
            // Always returns false; this extension does no standalone discovery.
            return false;
        }

        public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack,
                    DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack,
                    string productLocalisedName, CmoTreeNode cmoTree)
        {
            try
            {
                // Any exception from the manager is reported through the framework as a discovery
                // error, and false is returned instead of the exception.
                return m_discoveryManager.StartFeatureDiscovery(discoveryProgressCallBack, discoveryCallback,
                    discoveryCompleteCallBack, productLocalisedName, cmoTree);
            }
            catch (Exception e)
            {
                // Framework returns the same object as m_framework.
                Framework.AddDiscoveryError(e.Message, ErrorType.Error);
            }
            return false;
        }

        public void DiscoveryCompleted(bool success)
        {
            // Forwards the result to the discovery manager.
            m_discoveryManager.DiscoveryCompleted(success);
        }

        #endregion

        /// <summary>
        /// Returns an empty collection of active content tasks
        /// </summary>
        public CollectionOfIActiveContentTask ActiveContentTasks
        {
            get
            {

                // A new empty collection is returned on each call.
                CollectionOfIActiveContentTask ActiveContentTasks = new CollectionOfIActiveContentTask();

                return ActiveContentTasks;
            }
        }

        public string GetLocalisedStringForID(string id)
        {
            // Builds the key as "$" plus id. For example, id "FeatureName" gives "$FeatureName",
            // the same string the constructor caches for ProductFeatureLocalisedName.
            return LocalisedString.Load("KnowledgeCenterExtension_Global_", "$" + id);
        }

        /// <summary>
        /// The caller seeds goidToNodes with GOID keys mapped to CollectionOfCmoTreeNode. Every
        /// node in both farm trees whose GOID is already a key is appended to that collection; no
        /// new keys are added. Discovered farms are walked before undiscovered ones.
        /// </summary>
        public void GetCmoTreeNodes(IDictionary goidToNodes)
        {
            foreach (CmoTreeNode nodeCmoTree in m_discoveredFarms.Values)
            {
                GetCmoTreeNodes(nodeCmoTree, goidToNodes);
            }
            foreach (CmoTreeNode nodeCmoTree in m_undiscoveredFarms.Values)
            {
                GetCmoTreeNodes(nodeCmoTree, goidToNodes);
            }
        }

        private void GetCmoTreeNodes(CmoTreeNode ct, IDictionary goidToNodes)
        {
            // Example: if goidToNodes maps "X" to an empty collection, and a farm node and one of
            // its children both have GOID "X", the collection ends with the farm node then the
            // child, in depth-first pre-order.
            string goid = ct.Cmo.GlobalObjectIdentifier;
            // The cast requires every value in goidToNodes to be a CollectionOfCmoTreeNode.
            if (goidToNodes.Contains(goid))
                ((CollectionOfCmoTreeNode)goidToNodes[goid]).Add(ct);

            // Recursion depth equals the depth of the tree.
            foreach (CmoTreeNode nodeCmoTree in ct.Children)
            {
                GetCmoTreeNodes(nodeCmoTree, goidToNodes);
            }
        }

        /// <summary>
        /// Returns the help file path
        /// </summary>
        /// <returns>The full path of the help file associated with this module, localised if available, or an empty string if none is found.</returns>
        public static string GetHelpFileName()
        {
            // Resolved lazily on the first call and cached in c_fullHelpPath.
            if (c_fullHelpPath == null)
            {
                // Set to empty before probing, so that when neither file exists later calls return
                // "" without touching the disk again.
                c_fullHelpPath = "";

                string rootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // With UI culture fr-FR, for example, "<assemblyDir>\fr\asc_help_myknowledge.chm"
                // is tried first, then "<assemblyDir>\asc_help_myknowledge.chm". Because the
                // result is cached, a later change of UI culture does not change the path.
                string localisedPath = Path.Combine(rootPath, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

                if (File.Exists(Path.Combine(localisedPath, c_helpFilename)))
                {
                    c_fullHelpPath = Path.Combine(localisedPath, c_helpFilename);
                }
                else if (File.Exists(Path.Combine(rootPath, c_helpFilename)))
                {
                    c_fullHelpPath = Path.Combine(rootPath, c_helpFilename);
                }
            }
            return c_fullHelpPath;
        }

        /// <summary>
        /// LinkedHelpChmFileNames
        /// </summary>
        public static string GetLinkedHelpFileNames()
        {
            // Always null.
            return null;
        }

        const string c_helpFilename = "asc_help_myknowledge.chm";
        const string c_defaultHelpTopic = "Configuring_your_company_knowledge_base.htm";

        //
        // Constants used for loading SMA Alerts
        //
        const string ALERTS_XML_FILE = "SmaAlerts.xml";
        /// <summary>
        /// Both names are passed to LoadAlertPrototypes.Load during Initialise.
        /// </summary>
        const string ALERTNAMES_FILE = "SmaAlertStrings";

        /// <summary>
        /// Update the CMOs after an extended base monitoring call.
        /// </summary>
        /// <param name="cmos"></param>
        public void UpdateCmos(CollectionOfICmo cmos)
        {
            // Not implemented for knowledge base extension.
        }

        /// <summary>
        /// This and the members below up to GetSummaryInfo return fixed null or false values, or do
        /// nothing.
        /// </summary>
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

        public void CancelDiscoveryConfiguration()
        {
        }

        public IDictionary GetSummaryInfo()
        {
            return null;
        }

        // Deserialized data upgraded return flag
        public bool DeserializedDataUpgraded
        {
            get
            {
                return m_persistInfoUpgraded;
            }
            protected set
            {
                m_persistInfoUpgraded = value;
            }
        }

        public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback,
                    DiscoveryCompleteCallback discoveryCompleteCallback, System.Collections.Specialized.StringCollection path)
        {
            // Always false; plain local discovery is not performed.
            return false;
        }

        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback,
                    DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, System.Collections.Specialized.StringCollection path, CmoTreeNode cmoTree)
        {
            // The callback runs synchronously, before true is returned, so the caller sees
            // completion first. A null callback would throw NullReferenceException here.
            discoveryCompleteCallBack(0, false); // Signify complete with no discovery
            return true;
        }

        /// <summary>
        /// Returns available alerts for the extension.  The alert itself is returned
        /// since it is valid for every monitorable feature.
        /// </summary>
        /// <param name="alertscope">Alert Scope</param>
        /// <returns>Available Alerts</returns>
        public CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertscope)
        {
            // The HybridDictionary indexer yields null for a missing key, so the "as" cast is null
            // when no farm of that name is held. The discovered farms are searched first.
            CmoTreeNode nodeCmoTree = m_discoveredFarms[alertscope.Name] as CmoTreeNode;
            if( null == nodeCmoTree ) 
                nodeCmoTree = m_undiscoveredFarms[alertscope.Name] as CmoTreeNode;

            // Example: if scope "FarmA" is only in m_undiscoveredFarms, the second lookup finds it
            // and its SMA prototypes are returned. If the name is in neither dictionary, the
            // method returns null.
            if( null != nodeCmoTree )
            {
                // This assumes every node in the farm dictionaries holds a Farm Cmo.
                AlertScope scope = ((CmoTypes.Farm.Cmo)nodeCmoTree.Cmo).AlertScope;

                CollectionOfIAlertPrototype alertPrototypes = new CollectionOfIAlertPrototype();

                foreach (Object alertPrototype in scope.SmaAlertPrototypes.Values)
                {
                    // Any value that is not an IAlertPrototype would be added as null by the "as"
                    // cast.
                    alertPrototypes.Add(alertPrototype as IAlertPrototype);
                }

                return alertPrototypes;
            }

            return null;
        }

        // ISearch interface
        public SearchStatus Search(ISearchContext ctx)
        {
            // Dispatches on the runtime type of the search; any type other than these two yields
            // BadRequest.
            if (ctx.TheSearch is BaseSearch)
            {
                BaseSearch search = ctx.TheSearch as BaseSearch;
                return search.Search(ctx, this);
            }

            if (ctx.TheSearch is BaseSearchTask)
            {
                BaseSearchTask search = ctx.TheSearch as BaseSearchTask;
                return search.Search(ctx, this);
            }
            return SearchStatus.BadRequest;
        }

        public event KnowledgeUpdateHandler KnowledgeTasksAndRolloversUpdated;
        protected virtual void OnKnowledgeTasksAndRolloversUpdated(KnowledgeUpdateEventArgs args)
        {
            // The null check makes raising the event a no-op when there are no subscribers.
            if (KnowledgeTasksAndRolloversUpdated != null)
            {
                KnowledgeTasksAndRolloversUpdated(this, args);
            }
        }

        public void NotifyKnowledgeTasksAndRolloversUpdated(string farmName)
        {
            // Subscribers receive only the farm name inside KnowledgeUpdateEventArgs.
            KnowledgeUpdateEventArgs args = new KnowledgeUpdateEventArgs(farmName);
            OnKnowledgeTasksAndRolloversUpdated(args);
        }

        public void GetKnowledgeTasksAndRollovers(IAlert2 alert, CollectionOfICmiTask knowledgeTasks, CollectionOfIRollOverControl knowledgeRollovers)
        {
            // There are three cases. A typed alert with a root is matched to a farm by root name.
            // Otherwise, an alert with knowledge gets the display task and rollover
            // unconditionally.
            if (alert.AlertTypeGUID != Guid.Empty && alert.AlertRoot != null)
            {
                CmoTreeNode nodeCmoTree = m_discoveredFarms[alert.AlertRoot.Name] as CmoTreeNode;

                if ( null != nodeCmoTree )
                {
                    // For a discovered farm, nothing is added unless the farm's SMA check
                    // succeeded.
                    bool isSmaDatabaseAvailable = ((CmoTypes.Farm.Cmo)nodeCmoTree.Cmo).AlertScope.WasSmaChecked;

                    if (isSmaDatabaseAvailable)
                    {
                        // Either way the display task is added exactly once. The built-in
                        // knowledge rollover is added only when the alert has knowledge.
                        bool addedKB = false;
                        if (alert.HasObrotroKnowledge)
                        {
                            knowledgeTasks.Add(m_displayKnowledgeTask);
                            knowledgeRollovers.Add(new ObrotroKnowledgeBaseRollover(alert));
                            addedKB = true;
                        }

                        if (!addedKB)
                        {
                            knowledgeTasks.Add(m_displayKnowledgeTask);
                        }

                        CompanyDatabase database = ((CmoTypes.Farm.Cmo)nodeCmoTree.Cmo).AlertScope.CompanyDatabase;
                        // Company knowledge needs a set connection string. The add-knowledge task
                        // additionally needs write privileges, while the company rollover is added
                        // for any privilege level.
                        if (database != null && database.IsConnectionStringSet)
                        {
                            if (database.DBPrivilege == CompanyDatabase.DBPrivileges.WRITEPRIVILEGES)
                            {
                                knowledgeTasks.Add(m_addKnowledgeTask);
                            }

                            knowledgeRollovers.Add(new CompanyKnowledgeBaseRollover(this, alert));

                            return;
                        }
                    }
                }
                // If the farm is not discovered, try and match the nearest neighboring farm
                else if( alert.HasObrotroKnowledge ) {

                    // For a farm that is not discovered, the undiscovered farm of the same name is
                    // used first, then any discovered farm that passed its SMA check.
                    bool isSmaDbAvailable = false;
                    
                    nodeCmoTree = m_undiscoveredFarms[alert.AlertRoot.Name] as CmoTreeNode;

                    if( null != nodeCmoTree ) {
                        isSmaDbAvailable = ((CmoTypes.Farm.Cmo)nodeCmoTree.Cmo).AlertScope.WasSmaChecked;
                    }
                    else {
                        AlertScope alertScopeUndiscoveredFarm;
                        // Example: alert root "FarmB" is in neither dictionary, and the discovered
                        // farms are FarmA with WasSmaChecked false and FarmC with true. The loop
                        // reaches FarmC, so the display task and rollover are added. Only whether
                        // a match exists matters, not the iteration order.
                        foreach( CmoTreeNode nodeCmoTreeDummy in m_discoveredFarms.Values ) {                            
                            alertScopeUndiscoveredFarm = ((CmoTypes.Farm.Cmo)nodeCmoTreeDummy.Cmo).AlertScope;

                            if( alertScopeUndiscoveredFarm != null && alertScopeUndiscoveredFarm.WasSmaChecked ) {
                                isSmaDbAvailable = true;
                                break;
                            }
                        }
                    }

                    if(isSmaDbAvailable) {
                        knowledgeTasks.Add( m_displayKnowledgeTask );
                        knowledgeRollovers.Add( new ObrotroKnowledgeBaseRollover( alert ) );
                    }
                }
            }
            else if( alert.HasObrotroKnowledge )
            {
                // An alert with no type GUID or no root skips all farm and database checks.
                knowledgeTasks.Add(m_displayKnowledgeTask);
                knowledgeRollovers.Add(new ObrotroKnowledgeBaseRollover(alert));
            }
        }

        /////////////////////////////////
        ///
        /// CONTEXT BASED DISCOVERY
        ///
        /////////////////////////////////
        public void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
            // This and the two context-based entry points below forward unchanged to the discovery
            // manager.
            m_discoveryManager.LocalDiscoveryCompleted(context);
        }


        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            return m_discoveryManager.StartContextBasedFeatureLocalDiscovery(callbacks, context);
        }

        public bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            return m_discoveryManager.StartContextBasedLocalDiscovery(callbacks, context);
        }

        public ICmiExtension2 CmiExtension
        {
            get
            {
                // Returns this same instance viewed as ICmiExtension2.
                return this;
            }
        }

        #region ICrossProductDiscoveryFactory Members

        public ICrossProductDiscoveryState CreateDiscoveryState(string productGuid)
        {
            // A new state is created on every call, bound to this extension and the given product
            // GUID string.
            return new DiscoveryState(this, productGuid);
        }

        DiscoveryState m_activeState;
        internal DiscoveryState ActiveState { get { return m_activeState; } }

        public void SetDiscoveryState(ICrossProductDiscoveryState activeState, string productGuid)
        {
            // The Guid converts to its default lowercase, hyphenated form. The case-sensitive
            // Equals therefore matches only "CMIEXT:" followed by that exact lowercase text, and
            // states for any other product are ignored.
            if (productGuid != null && productGuid.Equals("CMIEXT:" + c_presentationServerGuid))
            {
                m_activeState = activeState as DiscoveryState;
                // The refresh runs on a thread-pool thread, so this method returns at once. The
                // delegate reads the m_activeState field when it runs, so a newer
                // SetDiscoveryState call made before then changes which state gets refreshed.
                System.Threading.ThreadPool.QueueUserWorkItem(delegate(object a)
                {
                    // we need to do this asynchronous
                    m_activeState.RefreshFarmsAndListeners();
                });
            }
        }
         
        #endregion
        public static string CAP_ALERT_GUID_STRING = "97940a18-9e72-4899-8d39-6e16d1af9914";
        /// <summary>
        /// Parsed once from CAP_ALERT_GUID_STRING during type initialisation; assigning the string
        /// later does not change this Guid.
        /// </summary>
        public static Guid CAP_ALERT_GUID = new Guid(CAP_ALERT_GUID_STRING);
    }
}
