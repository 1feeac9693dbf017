using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Ironring.Management.MMC.Serialisation;

using System.Security.Policy;
using System.Runtime.InteropServices;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;
using Obrotro.CMI.WIExt.ConsolePersistence;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Discovery;
using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Cmo.Alert;
using Obrotro.CMI.WIExt.Cmo.WISite;
using Obrotro.CMI.WIExt.Cmo.PNASite;
using Obrotro.CMI.WIExt.Cmo.MCMSite;
using Obrotro.CMI.WIExt.Cmo.AppAccess;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.WI.Configuration;

using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt
{
	/// <summary>
	/// Web Interface extension to the management framework.
	/// </summary>
    public class WIExtension : ICmiExtension2, ICmiExtension, IFeatureDiscoveryFactory, IContextBasedDiscoveryHandler, IRunLocalDiscoveryOnStart
	{
        private DiscoveryController m_WIDiscoveryController;
        private static readonly Guid c_GUID = new Guid("FD6F48C5-86B7-4199-9EB6-0075EFC00167");
        private ICmiFramework3 m_Framework;

        private bool m_Initialised;

        private CollectionOfICeo m_CEOs = new CollectionOfICeo();
        private CollectionOfICboType m_CboTypes = new CollectionOfICboType();

        private bool m_Unloaded;

        public WIExtension(ICmiFramework3 framework)
		{
            m_Framework = framework;

            Localizer.Register();

            // Build list of valid CboTypes, we're not going to have direct Discovery
            // implementations for this so just build the list now
            m_CboTypes.Add(UpdateUrlUnreachableAlertType.Instance);
			m_CboTypes.Add(AppAccessCmoType.Instance);
            m_CboTypes.Add(WISiteCmoType.Instance);
            m_CboTypes.Add(WIGroupCmoType.Instance);
            m_CboTypes.Add(MCMSiteCmoType.Instance);
            m_CboTypes.Add(MCMGroupCmoType.Instance);
            m_CboTypes.Add(PNASiteCmoType.Instance);
            m_CboTypes.Add(PNAClientConfigCmoType.Instance);
            m_CboTypes.Add(PNAGroupCmoType.Instance);
            // Register with the framework
            m_Framework.RegisterExtension(this);
        }

        #region ICmiExtension Members
        /// <summary>
        /// Set to True if this extension supports Active Content. Note that this *does not*
        /// include legacy alerts.
        /// </summary>
        public bool Alerting { get { return true; } }
        /// <summary>
        /// This should be set to all the CBO Types that this extension constructs
        /// </summary>
        public CollectionOfICboType CboTypes { get { return m_CboTypes; } }

        /// <summary>
        /// This should be a collection of all the CEOs managed by this extension
        /// </summary>
        public CollectionOfICeo CeoCollection { get { return m_CEOs; } }
        public Guid Guid { get { return c_GUID;  } }
        public System.Drawing.Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.Extension, false); } }
        public System.Drawing.Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.Extension, false); } }
        public System.Drawing.Image SmallIcon16Colors { get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.Extension, true); } }
        public System.Drawing.Image LargeIcon16Colors { get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.Extension, true); } }
        public int Priority { get { return 101; } }
        public string ProductLocalisedName { get { return Localizer.Load("SnapinGlobal_", "$CommonInfrastructure_Name"); } }
        public string ProductFeatureLocalisedName { get { return Localizer.Load("CMO_", "$AppAccess_Name"); } }
        public WellKnownProductId ProductId { get { return WellKnownProductId.WebInterface; } }
        public bool DeserializedDataUpgraded
        {
            get { return false; }
        }
        /// <summary>
        /// Localised description of the extension.
        /// </summary>
        public string ExtensionLocalisedDescription { get { return Localizer.Load("ExtGlobal_", "$WIExtension_Desc"); } }
        /// <summary>
        /// Populates the given dictionary of GOIDs with their tree nodes
        /// </summary>
        /// <param name="goidToNodes"></param>
        public void GetCmoTreeNodes(System.Collections.IDictionary goidToNodes)
        {
            m_WIDiscoveryController.GetCmoTreeNodes(goidToNodes);
        }

        public string GetLocalisedStringForID(string id)
        {
            return Localizer.Load("SnapinGlobal_", id);
        }

        /// <summary>
        /// Initialised the extension with persisted context data.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="persistedStream"></param>
        public void Initialise(ICmiFramework parent, Stream persistedStream)
        {
            m_Initialised = true;

            // Get the persisted data if it's any good
            WIPersistInfoV1 persistInfo = null;

            if (persistedStream != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Ensure the binder can handle types that may need upgrading, and reads no other types
                DeserialisationHelper helper = new PersistInfoBinder();
                helper.AddAssemblyMapping(typeof(WIPersistInfoV1).Assembly);
                formatter.Binder = helper;
                try
                {
                    persistInfo = formatter.Deserialize(persistedStream) as WIPersistInfoV1;
                }
                catch (Exception)
                {
                }
            }

            // Defer the creation of the controller until our framework is up and going (as it interacts with it)
            m_WIDiscoveryController = new DiscoveryController(this, m_Framework, persistInfo);
        }

        /// <summary>
        /// Binds as DeserialisationHelper does, but only the types that a saved WIPersistInfoV1 holds:
        /// any other type in the stream fails the read, before an object of it is made.
        /// </summary>
        private class PersistInfoBinder : DeserialisationHelper
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                if (type != typeof(WIPersistInfoV1) && type != typeof(List<string>))
                {
                    throw new SerializationException("Not a type of the persisted state: " + typeName);
                }
                return type;
            }
        }

        public bool SavePersistentState(Stream persistedStream)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            try
            {
                formatter.Serialize(persistedStream, m_WIDiscoveryController.DiscoveryConfiguration.PersistInfo);
            }
            catch (SerializationException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Retrieve available alerts (if any) from extension taking into account what alert context has been
        /// passed in.
        /// </summary>
        /// <param name="alertscope">alert scope from which to select alert prototypes</param>
        /// <returns>an empty collection</returns>
        public CollectionOfIAlertPrototype AvailableAlerts(CmiInterface.IAlertScope alertscope)
        {
            return new CollectionOfIAlertPrototype();
        }
        #endregion

        #region ICmiExtension2 Members

        public bool RequiresDiscoveryConfiguration
        {
            get
            {
                return m_WIDiscoveryController.DiscoveryConfiguration.RequiresDiscoveryConfiguration;
            }
        }

        public CollectionOfIWizardPage ConfigurationPages
        {
            get
            {
                return m_WIDiscoveryController.DiscoveryConfiguration.ConfigurationPages;
            }
        }

        public void SaveDiscoveryConfiguration()
        {
            m_WIDiscoveryController.DiscoveryConfiguration.SaveDiscoveryConfiguration();
        }

        public void CancelDiscoveryConfiguration()
        {
            m_WIDiscoveryController.DiscoveryConfiguration.CancelDiscoveryConfiguration();
        }

		public bool StartFeatureDiscovery( DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack
            , DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode cmoTree
			)
		{
			return m_WIDiscoveryController.StartFeatureDiscovery(discoveryProgressCallBack, discoveryCallBack
                , discoveryCompleteCallBack, productLocalisedName, cmoTree);
		}

		public void DiscoveryCompleted(bool success)
		{
			m_WIDiscoveryController.DiscoveryCompleted(success);
        }

        public CollectionOfCmoTreeNode StructuredCmoTreeNodes
        {
            get
            {
                return m_WIDiscoveryController.StructuredCmoTreeNodes;
            }
        }

        /// <summary>
        /// Get and return the discovery configuration's
        /// GUI presentable/readable summary information
        /// </summary>
        /// <returns></returns>
        public IDictionary GetSummaryInfo()
        {
            return m_WIDiscoveryController.DiscoveryConfiguration.GetSummaryInfo();
        }

        internal List<IConfigurableSite> GetUngroupedRemoteSites( SiteType type )
        {
            return m_WIDiscoveryController.GetUngroupedRemoteSites( type );
        }

        #endregion

        #region Individual local CmiObject update
        public void UpdateCmos(CollectionOfICmo cmos)
        {
        }
        #endregion

        #region Internal Methods
        internal ICmiFramework3 Framework { get { return m_Framework; } }

        /// <summary>
        /// This method is called so that we have a point where we can unregister
        /// from the framework
        /// </summary>
        internal void Unload()
        {
            if (!m_Unloaded && m_Framework != null)
            {
                m_Framework.UnRegisterExtension(this);
            }
            m_Unloaded = true;
        }
        
        internal DiscoveryController WIDiscoveryController { get { return m_WIDiscoveryController; } }
        #endregion;

        ICmiExtension2 IFeatureDiscoveryFactory.CmiExtension { get { return this; } }

        /// <summary>
        /// Create a new instance of feature discovery state that the caller can
        /// populate.
        /// </summary>
        /// <returns>A valid IFeatureDiscoveryState that the caller can populate</returns>
        public IFeatureDiscoveryState CreateDiscoveryState()
        {
            return m_WIDiscoveryController.CreateDiscoveryState();
        }

        public void SetDiscoveryState(IFeatureDiscoveryState activeState)
        {
            m_WIDiscoveryController.SetDiscoveryState( activeState );
        }

        public void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
            m_WIDiscoveryController.LocalDiscoveryCompleted(context);
        }
        #region Context Based Local Discovery
        //
        // Methods for use with context based local discovery.
        //

        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            return m_WIDiscoveryController.StartContextBasedFeatureLocalDiscovery(callbacks, context);
        }

        public bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            return false;
        }

        #endregion

        #region Obsolete discovery interfaces
        // Obsolete interfaces not supported
        public bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback,
            DiscoveryCompleteCallback discoveryCompleteCallback, System.Collections.Specialized.StringCollection path)
        {
            return false;
        }

        public bool StartDiscovery(DiscoveryProgressCallback progressCallback, DiscoveryCallback discoveredCallback,
            DiscoveryCompleteCallback completeCallback)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Not supported by this extension.
        /// </summary>
        public Obrotro.CMI.CmiInterface.CollectionOfIActiveContentTask ActiveContentTasks
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Not supported by this extension.
        /// </summary>
        public Obrotro.CMI.CmiInterface.CollectionOfICannedSearch CannedSearches
        {
            get
            {
                return null;
            }
        }

        public Obrotro.CMI.CmiInterface.CollectionOfILegacyTool LegacyTools
        {
            get
            {
                return null;
            }
        }
        
        public CmiInterface.ICmo ProductLevelExtensionCmo
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Not supported by this extension.
        /// </summary>
        /// <returns>false</returns>
        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, System.Collections.Specialized.StringCollection path, CmiInterface.CmoTreeNode cmoTree)
        {
            return false;
        }
    }
}
