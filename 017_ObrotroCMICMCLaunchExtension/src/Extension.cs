/*
 * Implements the console extension that contributes the launch task and keeps the recent-servers
 * list between sessions. The constructor reads the external console's executable and install
 * directory from the local-machine registry. It builds the tool collection only if both are known,
 * then registers with the framework. The framework later calls Initialise, which stores the
 * framework, creates the tree-node table and restores recent servers from the persisted stream;
 * SavePersistentState writes them back. Discovery, searches, alerts and configuration pages are
 * not provided: those members return false, null or empty collections, or do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Resources;
using System.IO;
using System.Drawing;
using System.Security.Permissions;

using Ironring.Management.MMC.Serialisation;

using Microsoft.Win32;

using Obrotro.WinFormsControls;
using Obrotro.CMI.CmiInterface;
using Obrotro.ExtensionResources;

namespace Obrotro.CMI.CMCLaunchExtension
{
    public class Extension : ICmiExtension2
    {
        #region Constants

        private const String CmcPathRegKeyName = @"SOFTWARE\Obrotro\Obrotro Management Console";
        private const String CmcPathRegValName = "InstallPath";
        private const String CmcExeRegKeyName = @"SOFTWARE\Obrotro\IMA";
        private const String CmcExeRegValName = "AdminToolEXEPath";
        /// <summary>
        /// Matches the Guid attribute on the snap-in class and is what the Guid property returns.
        /// </summary>
        private Guid c_guid = new Guid("47147579-8808-4dee-93D9-97F589DD2BDF");
        #endregion

        #region Private

        /// <summary>
        /// Static, so the located paths are shared by all instances and read by the launch dialog
        /// through CmcPath and CmcExe. Constructing another instance can overwrite them.
        /// </summary>
        private static string m_cmcPath;
        private static string m_cmcExe;
        private bool m_initialised;
        private ICmo m_toplevelCmo;
        private ICmiFramework m_framework;
        private IWin32Window m_window;
        private Boolean m_persistInfoUpgraded;
        private CollectionOfILegacyTool m_toolCollection; //  a collection of task objects

        /// <summary>
        /// Created empty in Initialise. StructuredCmoTreeNodes reads it, so that property needs
        /// Initialise to have run first.
        /// </summary>
        private HybridDictionary m_cmoTrees; // goid To treenode
        /// <summary>
        /// Null until Initialise runs. The launch dialog locks on and edits this collection
        /// directly, and SavePersistentState serialises it.
        /// </summary>
        private StringCollection m_recentServers; // to be saved to persistence
        #endregion

        #region Properties
        public static string CmcPath
        {
            get
            {
                return m_cmcPath;
            }

        }

        public static string CmcExe
        {
            get
            {
                return m_cmcExe;
            }

        }

        public StringCollection RecentServers
        {
            get
            {
                return m_recentServers;
            }
        }

        public ICmiFramework Framework
        {
            get
            {
                return m_framework;
            }
        }

        public IWin32Window MainWindow
        {
            get
            {
                return m_window;
            }
        }
        #endregion

        #region Constructors and Destructors

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        internal Extension(ICmiFramework framework, IWin32Window window)
        {
            m_window = window;

            // A missing key or value leaves the field as it was. The value is cast to string, so a
            // non-string registry value would throw here.
            RegistryKey regKeyCmcExe = Registry.LocalMachine.OpenSubKey(CmcExeRegKeyName);

            if (regKeyCmcExe != null)
            {
                Object exeValue = regKeyCmcExe.GetValue(CmcExeRegValName);
                if (exeValue != null)
                {
                    m_cmcExe = (string)exeValue;
                }

                regKeyCmcExe.Close();
            }

            RegistryKey regKeyCmc = Registry.LocalMachine.OpenSubKey(CmcPathRegKeyName);
            if (regKeyCmc != null)
            {
                Object pathValue = regKeyCmc.GetValue(CmcPathRegValName);
                if (pathValue != null)
                {
                    m_cmcPath = (string)pathValue;
                }

                regKeyCmc.Close();
            }

            // With no executable value, the executable is assumed to sit in the install directory.
            // That path is kept only if the file exists.
            if (m_cmcExe == null && m_cmcPath != null)
            {
                m_cmcExe = m_cmcPath + "\\ctxload.exe";
                if (!File.Exists(m_cmcExe))
                {
                    m_cmcExe = null;
                }
            }

            // With no install path, the directory is cut from the executable path at its last
            // backslash. For example, C:\Tools\run.exe gives C:\Tools.
            if (m_cmcPath == null && m_cmcExe != null)
            {
                int idx = m_cmcExe.LastIndexOf('\\');
                if (idx > 0)
                {
                    m_cmcPath = m_cmcExe.Remove(idx, m_cmcExe.Length - idx);
                }
            }

            // If no backslash exists past the first character, the directory becomes an empty
            // string rather than null, so the task is still offered.
            if (m_cmcPath == null && m_cmcExe != null)
            {
                m_cmcPath = "";
            }
            // The task is offered only when both the path and the executable are known. Otherwise
            // LegacyTools returns null.
            if (m_cmcPath != null && m_cmcExe != null)
            {
                m_toolCollection = new CollectionOfILegacyTool();
                m_toolCollection.Add(new CMC(this));
            }
            else
            {
                Trace.WriteLine("CMCLaunchExtension: Could not locate installed CMC");

                m_toolCollection = null;
            }

            // Registration comes last, after the tool collection has been decided.
            framework.RegisterExtension(this);
        }
        #endregion

        #region Methods
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        internal void Unload()
        {
            // m_framework is set only by Initialise, so unloading before Initialise skips
            // unregistering.
            if (m_framework != null)
            {
                m_framework.UnRegisterExtension(this);
            }
        }
        #endregion

        #region ICmiExtension2 Members

        public WellKnownProductId ProductId
        {
            get
            {
                return WellKnownProductId.None;
            }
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
                return null;
            }
        }

        public Image SmallIcon
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.Snapin, false);
            }
        }

        public Image LargeIcon
        {
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.Snapin, false);
            }
        }

        public Image SmallIcon16Colors 
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.Snapin, true);
            }
        }

        public Image LargeIcon16Colors 
        {
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.Snapin, true);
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
                // Copies the current tree nodes into a new array, so callers get a snapshot rather
                // than the live table.
                CmoTreeNode[] treenodes = new CmoTreeNode[m_cmoTrees.Values.Count];
                m_cmoTrees.Values.CopyTo(treenodes, 0);
                return new CollectionOfCmoTreeNode(treenodes);
            }
        }

        public CollectionOfILegacyTool LegacyTools
        {
            get
            {
                return m_toolCollection;
            }
        }

        public CollectionOfICannedSearch CannedSearches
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
                // Returns a new, empty collection on every call: the extension defines no object
                // types.
                return new CollectionOfICboType();
            }
        }

        public int Priority
        {
            get
            {
                return 1000;
            }
        }

        public System.Guid Guid
        {
            get
            {
                return c_guid;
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

        /// <summary>
        /// gets collection of active content task
        /// </summary>
        public CollectionOfIActiveContentTask ActiveContentTasks
        {
            get
            {
                return null;
            }
        }

        public bool Alerting
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each call replaces the tree table and the recent-servers list. A null stream starts with
        /// an empty list.
        /// </summary>
        public void Initialise(ICmiFramework parent, System.IO.Stream persistedStream)
        {
            m_initialised = true;
            m_framework = parent;
            m_cmoTrees = new HybridDictionary();

            if (persistedStream == null)
            {
                m_recentServers = new StringCollection();
                return;
            }

            BinaryFormatter formatter = new BinaryFormatter();
            DeserialisationHelper helper = new DeserialisationHelper();
            // The binder maps type names in the stream to this assembly and reports whether older
            // persisted data was upgraded. That result is copied into DeserializedDataUpgraded.
            helper.AddAssemblyMapping(typeof(PersistentData).Assembly);
            formatter.Binder = helper;

            PersistentData persistentData;
            try
            {
                persistentData = formatter.Deserialize(persistedStream) as PersistentData;
                DeserializedDataUpgraded = helper.DeserialisedDataUpgraded;
            }
            catch (SerializationException)
            {
                persistentData = new PersistentData(new StringCollection());
            }

            m_recentServers = persistentData.RecentServers;
        }

        public bool SavePersistentState(System.IO.Stream persistedStream)
        {
            // Always returns true; serialisation errors propagate to the caller instead of
            // producing false.
            PersistentData persistentData = new PersistentData(m_recentServers);
            BinaryFormatter BinFormatter = new BinaryFormatter();
            BinFormatter.Serialize(persistedStream, persistentData);

            return true;
        }

        public bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack,
                                   DiscoveryCallback discoveryCallBack,
                                   DiscoveryCompleteCallback discoveryCompleteCallBack)
        {
            return false;
        }

        /// <summary>
        /// For use by extensions such as CMC / CMS that need to perform multiple custom discoveries, when the 
        /// Console calls StartDiscovery for any feature in an extension.
        /// Extensions may override to return false if not applicable. 
        /// </summary>
        /// <param name="discoveryProgressCallBack">Console progress callback</param>
        /// <param name="discoveryCallback">Console discovery callback</param>
        /// <param name="discoveryCompleteCallBack">Console discovery callback</param>
        /// <param name="productLocalisedName">Legacy Id of the feature to discover (eg XAServer)</param>
        /// <param name="cmoTree">CmoTree to discover (may be null for products such as MS that wish to perform local discovery)</param>
        public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack,
                                   DiscoveryCallback discoveryCallback,
                                   DiscoveryCompleteCallback discoveryCompleteCallBack,
                                   String productLocalisedName,
                                   CmoTreeNode cmoTree)
        {
            // A null completion callback is rejected. Otherwise completion is reported at once
            // with no error and false, and true tells the console the call was handled.
            if (discoveryCompleteCallBack == null)
            {
                throw new ArgumentNullException("discoveryCompleteCallBack");
            }

            discoveryCompleteCallBack((int)DiscoveryErrorLevel.NoError, false);

            return true;
        }

        public void DiscoveryCompleted(bool success) {}

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public string GetLocalisedStringForID(string id)
        {
            // No lookup is made; the id is only wrapped. For example, "$Name" returns Loc:
            // "$Name", including the quotes.
            return "Loc: \"" + id + "\"";
        }

        public void GetCmoTreeNodes(System.Collections.IDictionary goidToTreeNodes)
        {
        }

        public void UpdateCmos(CollectionOfICmo cmos)
        {
        }
        
        public CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertScope)
        {
            // Returns a new, empty collection on each call, so no alerts are offered for any
            // scope.
            return new CollectionOfIAlertPrototype();
        }

        /// <summary>
        /// Call by console if the config wizard is cancelled.
        /// Extensions should override the method if there needs to be any fall back done on
        /// cancelling the config wizard.
        /// Note: There are no UI changes allowed within this method, since Console is not guaranteed 
        /// to lock the Console framework for certain steps in the wizard.
        /// </summary>
        public void CancelDiscoveryConfiguration()
        {
        }

        /// <summary>
        /// Returns the collection of ConfigWizardPages used to configure the extension for discovery.
        /// Invoked by Console for extensions registering RequiredDiscoveryConfiguration in their manifest. 
        /// In addition these extensions must also register for : 
        /// 1) RequiresDiscoveryConfigurationDialog 
        /// 2) RequiresOwnThreadForDiscovery.
        /// </summary>
        public CollectionOfIWizardPage ConfigurationPages { get { return null; } }

        /// <summary>
        /// If this method returns true then the Console will allow this extension to be engaged to use the
        /// RequiredDiscoveryConfigurationDialog feature. This feature is engaged by a community when it detects the extension
        /// loaded and when the customer has selected the extension's community's product(s) and feature(s).
        /// The Dialog feature allows the console to defer calling StartDiscovery on this extension until after the
        /// console has engaged the RequiredDiscoverConfigurationDialog in this extension. the method that engages the 
        /// dialog is SaveDiscoveryConfiguration.
        /// </summary>
        public bool RequiresDiscoveryConfiguration { get { return false; } }

        /// <summary>
        /// called by console when extension signals the console to go into configuration page
        /// to gather information (wizard) about discoveribility.
        /// cobstoe calls this method to save the extensions wizard results (if any) and kjick start 
        /// the extension's discovery sequence, Discovery is invoked  by console and dict notabling to 
        /// clled for this extension until after this method is complete.
        /// </summary>
        public void SaveDiscoveryConfiguration() { }
        
        /// <summary>
        /// Denotes whether the extension has deserialised persisted data from a previous version of the product.
        /// If this is true, then the Console will re-serialise all the necessary persisted data when the 
        /// console is closed.
        /// </summary>
        public bool DeserializedDataUpgraded
        {
            get
            {
                return m_persistInfoUpgraded;
            }
            // Only this class and subclasses can set it; Initialise does so after deserialising.
            protected set 
            {
                m_persistInfoUpgraded = value;
            }
        }

        public string ExtensionLocalisedDescription
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// For use by extensions such as CMC / CMS that need to perform multiple custom discoveries (ex: normal and special), this
        /// method, when called by specific extensions, will initiate Extension-specific discovery of objects WITHIN the console. 
        /// Console will call method only for extensions that request this capability in the manifest. 
        /// Root extension (such as CAG) must not request this capability since they merely  sub contract such extensions such as CMC and  CMS.
        /// Extensions may return false in the discoveryCompleteCallback to force the Console to abandon further discovery in the Console process.
        /// </summary>
        public bool StartFeatureLocalDiscovery(
                DiscoveryProgressCallback discoveryProgressCallBack,
                DiscoveryCallback discoveryCallback,
                DiscoveryCompleteCallback discoveryCompleteCallBack,
                String productLocalisedName,
                System.Collections.Specialized.StringCollection path,
                CmoTreeNode cmoTree)
        { 
            return false; 
        }

        [Obsolete("Use IContextBasedDiscoveryHandler.")]
        public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallback, StringCollection path)
        {
            return false;
        }

        public IDictionary GetSummaryInfo() {
            return null;
        }
        #endregion
    }
}
