/*
 * Implements the licensing extension that the framework loads. It registers itself on construction
 * and exposes one CEO and the license server CMO type. It keeps the list of known license servers
 * across sessions by binary-serialising it in SavePersistentState and reading it back in
 * Initialise. Initialise must run before the server list or tree nodes are read, since both
 * collections are created there. Discovery is answered at once with no results, and most other
 * framework queries return fixed or null values. RemoveLSTask edits the server list through
 * LicenseServers and notifies through Framework.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Ironring.Management.MMC;
using System.ComponentModel;
using System.IO;
using Obrotro.CMI.LicensingExtension.Ceos;
using System.Windows.Forms;
using Obrotro.CMI.LicensingExtension.Localisation;
using System.Collections.Specialized;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer;
using System.Resources;
using Obrotro.CMI.LicensingExtension.CmoTypes;
using Ironring.Management.MMC.Serialisation;
using System.Collections;
using Obrotro.CMI.LicensingExtension.Ceos.Ceo1;

namespace Obrotro.CMI.LicensingExtension
{
	/// <summary>
	/// Extension class for Licensing
	/// </summary>
	public class Extension : ICmiExtension2
	{
		/// <summary>
		/// Stays null until the framework assigns it through ProductLevelExtensionCmo.
		/// </summary>
		private ICmo m_toplevelCmo;
		private bool m_initialised;
		/// <summary>
		/// Holds the single Ceo built in the constructor; CeoCollection returns this same object
		/// each time.
		/// </summary>
		private CollectionOfICeo m_ceoCollection;
		private IWin32Window m_mainWindow;
        private Ceos.Ceo1.Ceo ceo;
        /// <summary>
        /// Backing field for DeserializedDataUpgraded. It is copied from the binder in Initialise
        /// and is false otherwise.
        /// </summary>
        private bool m_persistInfoUpgraded;
        /// <summary>
        /// Created empty in Initialise. StructuredCmoTreeNodes copies its values, so that property
        /// needs Initialise to have run first.
        /// </summary>
        private HybridDictionary m_cmoTrees;
        private ICmiFramework3 m_framework;
        /// <summary>
        /// The server list that is persisted and that RemoveLSTask locks and edits; it is null
        /// until Initialise runs.
        /// </summary>
        private CollectionOfICmo m_LicenseServers;
        public CollectionOfICmo LicenseServers { get { return m_LicenseServers; } }

        public ICmiFramework3 Framework { get { return m_framework; } }
        public IWin32Window MainWindow { get { return m_mainWindow; } }
        /// <summary>
        /// Fixed identifier returned by Guid, the same for every instance.
        /// </summary>
        private Guid c_guid = new Guid("F614243F-84C9-4902-B109-6D80D4DFA158");

        internal Extension(ICmiFramework3 framework, IWin32Window mainWindow)
        {
            m_framework = framework;
            m_mainWindow = mainWindow;
            m_ceoCollection = new CollectionOfICeo();
            // The Ceo receives this extension. The collection is filled before RegisterExtension,
            // so it is already complete when the instance is handed to the framework.
            ceo = new Ceo(this);
            m_ceoCollection.Add(ceo);
            m_framework.RegisterExtension(this);
        }

        internal void Unload()
        {
            // Skips unregistering when the extension was built without a framework.
            if (m_framework != null)
            {
                m_framework.UnRegisterExtension(this);
            }
        }

        #region ICmiExtension Members

        public WellKnownProductId ProductId { get { return WellKnownProductId.Unknown; } }
        public string ProductLocalisedName { get { return null; } }
        public string ProductFeatureLocalisedName { get { return null; } }
        public int Priority { get { return 6000; } }
		public System.Drawing.Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.SnapIn, false); } }
         public System.Drawing.Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.SnapIn, false); } }
        public System.Drawing.Image SmallIcon16Colors { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.SnapIn, true); } }
        public System.Drawing.Image LargeIcon16Colors { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.SnapIn, true); } }
        public CollectionOfICeo CeoCollection { get { return m_ceoCollection; } }
        public CollectionOfICannedSearch CannedSearches { get { return null; } }
        public CollectionOfILegacyTool LegacyTools { get { return null; } }
		/// <summary>
		/// A new list is built on every read, always holding just the CmoType singleton.
		/// </summary>
		public CollectionOfICboType CboTypes
		{
			get
			{
				CollectionOfICboType list = new CollectionOfICboType();
				list.Add(CmoType.Instance);
				return list;
			}
		}
		public Guid Guid { get { return c_guid; } }

		/// <summary>
		/// specifies the C.M.O which should be displayed in the product picker dialog
		/// </summary>
		public ICmo ProductLevelExtensionCmo
		{
			get { return m_toplevelCmo; }
			set { m_toplevelCmo = value; }

		}

		public CollectionOfIActiveContentTask ActiveContentTasks { get { return null; } }

		/// <summary>
		/// Specifies whether the extension supports alerting.
		/// </summary>
		public bool Alerting { get { return false; } }
	
		/// <summary>
		/// Typically this is used to implement caching.  Upon first load of an extension, it will called 
		/// with null, subsequently Save will be called prior to unloading to allow the extension to 
		/// save any state it needs for future use.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="persistedStream"></param>
		public  void Initialise(ICmiFramework parent, Stream persistedStream)
        {
            // Set before either branch, so it is true after any return or caught error.
            m_initialised = true;
            m_cmoTrees = new HybridDictionary();
            // First load without a saved stream: start with an empty server list and skip
            // deserialisation.
            if (persistedStream == null)
            {
                m_LicenseServers = new CollectionOfICmo();
                return;
            }

            // A DeserialisationHelper, given the assembly that defines PersistentData, becomes the
            // binder that resolves type names while reading. Its DeserialisedDataUpgraded flag is
            // copied after a successful read.
            BinaryFormatter formatter = new BinaryFormatter();
            DeserialisationHelper helper = new DeserialisationHelper();
            helper.AddAssemblyMapping(typeof(PersistentData).Assembly);
            formatter.Binder = helper;
            PersistentData data;

            try
            {
                // A stream holding some other root type yields null through the as cast rather
                // than an exception.
                data = formatter.Deserialize(persistedStream) as PersistentData;
                DeserializedDataUpgraded = helper.DeserialisedDataUpgraded;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // Only a SerializationException is absorbed, and it replaces the saved data with
                // an empty server list. Other exceptions propagate to the caller, and the upgraded
                // flag is left unchanged.
                data = new PersistentData(new CollectionOfICmo());
            }

            // The deserialised collection becomes the live list shared with RemoveLSTask.
            m_LicenseServers = data.LicenseServers;
        }

		/// <summary>
		/// Save any persistent state to the specified stream.  This should be used with corresponding 
		/// Initialise to allow the extension to restore the state it had when it last disconnected.
		/// </summary>
		/// <param name="persistedStream"></param>
		/// <returns>true if Save succeeds, false otherwise</returns>
		public bool SavePersistentState(Stream persistedStream)
        {
            // The live collection is wrapped as is and written without a custom binder. The method
            // reports true whenever Serialize returns and lets exceptions propagate.
            PersistentData data = new PersistentData(m_LicenseServers);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(persistedStream, data);
            return true;
		}


		#endregion

		#region ICmiDiscovery Members

		/// <summary>
		/// Gets an array containing the StructuredCmoTreeRoot objects. 
		/// This is the top-level structured tree layer in the GUI.
		/// </summary>
		public CollectionOfCmoTreeNode StructuredCmoTreeNodes
		{
			get
			{
				// Copies the cached tree nodes into a new array, so the returned collection is a
				// snapshot that later changes to m_cmoTrees do not affect.
				CmoTreeNode[] array = new CmoTreeNode[m_cmoTrees.Values.Count];
				m_cmoTrees.Values.CopyTo(array, 0);
				return new CollectionOfCmoTreeNode(array);
			}
		}

		/*
         * Discovery is currently not supported by this extension.  There is support
         * in the Framework for multiple levels of discovery, but this is not
         * supported by license servers.
         */

		/// <summary>
		/// This is called by framework. Has to return fast. 
		/// Return true if the discovery finished in this call without asynchronous 
		/// discovery processes
		/// </summary>
		/// <param name="discoveryProgressCallBack"></param>
		/// <param name="discoveryCallBack"></param>
		/// <param name="discoveryCompleteCallBack"></param>
		/// <returns></returns>
		public bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
		{
            // False reports that discovery did not finish within this call; no callback is
            // invoked.
            return false;
		}

		/// <summary>
		/// This is called by framework to start discovery on CMO at level hierarchy.
		/// Has to return fast.
		/// Return true if the discovery finished in this call without 
		/// asynchronous discovery process
		/// </summary>
		/// <param name="discoveryProgressCallBack"></param>
		/// <param name="discoveryCallback"></param>
		/// <param name="discoveryCompleteCallBack"></param>
		public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode cmoTree)
		{
            // The completion callback is required because it is invoked synchronously below.
            if (discoveryCompleteCallBack == null)
                throw new ArgumentNullException("discoveryCompleteCallBack");

            // Completes at once with 0 and false, and the true result tells the framework
            // discovery finished inside this call.
            discoveryCompleteCallBack(0,false);
            return true;
        }

		public void DiscoveryCompleted(bool success)
		{

        }

		/// <summary>
		/// A bit hackish - there is no default implementation of this in CMI, but it is desirable
		/// to allow this functionality in some extensions, notably those extensions with more
		/// granularity (SmallIcon/LargeIcon) than CMO level.
		/// </summary>
		public string GetLocalisedStringForID(string id)
        {
            // Keys are built by prefixing "$", so id "LaunchLicenseServer" looks up
            // "$LaunchLicenseServer", the same form the task classes load.
            return LocalisedString.Load("", "$" + id);
        }

		/// <summary>
		/// Called from framework (C.M.O-tree) to get the cmoTrees from the extension
		/// - each of the cached cmotrees gets return 
		/// if framework doesn't have the cached cmotrees.
		/// </summary>
		/// <param name="goidToTreeNodes">a hashmap which contains the GOID-Cmotree pair</param>
		public void GetCmoTreeNodes(System.Collections.IDictionary goidToTreeNodes)
		{

        }
		#endregion

		#region other members

		/// <summary>
		/// Gets the name of the context-sensitive help file
		/// </summary>
		public static string HelpFileName { get { return null; } }
		public static string LinkedHelpFileNames { get { return null; } }

		/// <summary>
		/// API function to update the Cmo collection for checking server validation
		/// </summary>
		/// <param name="cmos">Cmo collection to be validated</param>
		public void UpdateCmos(CollectionOfICmo cmos)
        {
        }
		/// <summary>
		/// Returns an empty collection, never null, so no alerts are offered.
		/// </summary>
		public CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertScope)
		{
			return new CollectionOfIAlertPrototype();
		}


		public void CancelDiscoveryConfiguration()
		{

		}

		/// <summary>
		/// Used to configure CMI discovery.
		/// </summary>
		public CollectionOfIWizardPage ConfigurationPages { get { return null; } }


        /// <summary>
        /// Returns true if the persisted data was saved by a different
        /// version of the program, so has been upgraded.
        /// Set in Initialise()
        /// </summary>
        public bool DeserializedDataUpgraded
        {
            get { return m_persistInfoUpgraded; }
            // Only this class or subclasses can set the flag; Initialise is its only shown writer.
            protected set { m_persistInfoUpgraded = value; }
        }

		/// <summary>
		/// Description to be displayed when selecting extensions.
		/// </summary>
		public string ExtensionLocalisedDescription { get { return null; } }

		public System.Collections.IDictionary GetSummaryInfo()
		{
			return null;
		}

		/// <summary>
		/// Determines if we need to configure in the pages
		/// </summary>
		public bool RequiresDiscoveryConfiguration { get { return false; } }

		/// <summary>
		/// Saves the data in Discovery configuration pages
		/// </summary>
		public void SaveDiscoveryConfiguration()
		{
		}

        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, StringCollection path, CmoTreeNode cmoTree)
        {
            // Reports that local feature discovery did not finish within the call, without
            // invoking any callback.
            return false;
        }

		/// <summary>
		/// Specific DiscoveryMethod to pickup "global" or "local" Cmo's.
		/// </summary>
		/// <param name="discoveryProgressCallback"></param>
		/// <param name="discoveryCallback"></param>
		/// <param name="discoveryCompleteCallback"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		[Obsolete("Use IContextBasedDiscoveryHandler.")]
		public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallback, StringCollection path)
		{
			// Same fixed false as StartFeatureLocalDiscovery; no callback runs.
			return false;
		}
		#endregion
    }
}
