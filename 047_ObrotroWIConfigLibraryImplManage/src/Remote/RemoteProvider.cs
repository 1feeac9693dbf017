/*
 * Exposes configurations held by a remote configuration manager, reached through IConfigAdmin, as
 * configurable providers, groups and PNA client configurations. RemoteSiteManager owns the
 * connection and two caches keyed by unique id. Populate clears those caches, refreshes the remote
 * side, then wraps each component as a RemoteSiteProvider and each group as a RemoteGroupProvider.
 * RemoteProvider holds the shared handling of a site-level configuration wrapper and an optional
 * RemotePNAProvider; subclasses supply identity, type and version and decide where new
 * configurations attach. New configurations are built locally from defaults, exported to text and
 * created remotely through RemoteSiteManager.CreateRemoteConfiguration, which converts COM errors
 * like the other remote calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Management.Local;
using Obrotro.WI.ConfigMgr;
using IConfiguration = Obrotro.WI.Configuration.IConfiguration;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Remote
{
    //============================================================================
    public abstract class RemoteProvider : IConfigurableProvider
    {
        /// <summary>
        /// Shared manager: the source of the host name and farm id, and the creator of remote
        /// configurations.
        /// </summary>
        protected RemoteSiteManager      m_SiteMgr;
        /// <summary>
        /// Wrapper around the site-level configuration. It is null until a subclass loads one or
        /// CreateConfiguration makes one, and the members below check for that.
        /// </summary>
        protected ConfigWrapper          m_RemoteSiteConfig = null;
        /// <summary>
        /// Stays null for providers without PNA services; RemoteGroupProvider creates it only for
        /// DesktopViewer groups.
        /// </summary>
        protected RemotePNAProvider      m_RemotePNAProvider = null;
        
        //------------------------------------------------------------------------------
        // IConfigurableProvider
        //------------------------------------------------------------------------------
        public abstract SiteTechnology Technology { get; }


        public abstract void Delete();

        public abstract IVersion Version { get; }

        public abstract SiteType WISiteType { get; }

        public abstract string DisplayName { get; set; }

        public abstract string UniqueId { get; }

        public abstract IAuthPoint AuthPoint { get; }

        /// <summary>
        /// Attaches a newly created remote configuration to the remote object the subclass
        /// represents; called after the configuration exists on the server.
        /// </summary>
        internal abstract void AddConfigInfo(ConfigurationInfo info);

        public RemoteProvider(RemoteSiteManager siteMgr)
        {
            m_SiteMgr = siteMgr;            
        }

        /// <summary>
        /// Gives null rather than throwing when no site configuration has been loaded or created.
        /// </summary>
        public IConfiguration SiteConfiguration
        {
            get
            {
                IConfiguration siteConfiguration = null;
                if (m_RemoteSiteConfig != null)
                {
                    siteConfiguration =  (IConfiguration)m_RemoteSiteConfig.ConfigurationModel;
                }
                return siteConfiguration;
            }
        }

        public IConfigurablePNAProvider PNAProvider
        {
            get
            {
                return m_RemotePNAProvider;
            }
        }

        public void SaveSiteConfiguration()
        {
            if (m_RemoteSiteConfig != null)
            {
                m_RemoteSiteConfig.Save();
            }
        }

        /// <summary>
        /// Saves the site configuration first and then each PNA client configuration; either part
        /// is skipped when its holder is null.
        /// </summary>
        public void SaveAllConfigurations()
        {
            SaveSiteConfiguration();
            if (m_RemotePNAProvider != null)
            {
                m_RemotePNAProvider.SaveClientConfigs();
            }
        }

        public bool HasConfiguration
        {
            get
            {
                return (m_RemoteSiteConfig != null) ;
            }
        }

        /// <summary>
        /// Returns an existing configuration unchanged. Otherwise the site type picks both the
        /// configuration type and its server path; for example, DesktopViewer gives
        /// DesktopViewerConfiguration at the PNASvcs path. A default model is built locally and
        /// exported, and that text becomes the initial content of the new remote configuration.
        /// </summary>
        public virtual IConfiguration CreateConfiguration()
        {
            if (m_RemoteSiteConfig == null)
            {
                int configType = 0;
                string name = "";
                switch (WISiteType)
                {
                    case SiteType.Enterprise:
                        configType = (int)ConfigurationType.SiteConfiguration;
                        name = "/Obrotro/MPSWI/Config/WebInterface.conf";
                        break;
                    case SiteType.DesktopWeb:
                        configType = (int)ConfigurationType.DesktopConfiguration;
                        name = "/Obrotro/MCMWI/Config/WebInterface.conf";
                        break;
                    case SiteType.DesktopViewer:
                        configType = (int)ConfigurationType.DesktopViewerConfiguration;
                        name = "/Obrotro/PNASvcs/Config/WebInterface.conf";
                        break;
                }
                IConfigurationBase newSiteConfigurationModel = CreateDefaultConfigurationModel(configType,name);
                string exportedContent = ""; 
                newSiteConfigurationModel.ExportConfiguration(out exportedContent);
                ConfigurationInfo initSiteConfig = m_SiteMgr.CreateRemoteConfiguration(name,
                                                                                       configType,
                                                                                       exportedContent);

                // The wrapper pairs the server record with the in-memory model just built.
                // AddConfigInfo then attaches the record to the owning remote object, which for a
                // group means adding it to the group.
                m_RemoteSiteConfig = new ConfigWrapper(initSiteConfig,newSiteConfigurationModel);
                AddConfigInfo(initSiteConfig);
            }
            return (IConfiguration)m_RemoteSiteConfig.ConfigurationModel;
        }

        public IConfigurationSource ConfigurationSource
        {
            get
            {
                // Creates a new object on every read, marked remote, with this manager's host as
                // the only service.
                ConfigurationSource src = new ConfigurationSource();
                src.Remote = true;                                              
				src.Services = new string[] { m_SiteMgr.Hostname };
                return src;
            }

        }

        /// <summary>
        /// Two providers can share a group only if the candidate is also remote and every check
        /// passes: same farm id, same technology, equal MajorMinor version, same site type, and
        /// auth points equal under object.Equals, so two null auth points match. Any other
        /// candidate, including a non-remote one, gives false.
        /// </summary>
        public bool CanBeGroupedWith(IConfigurableProvider candidate)
        {
            bool canBeGrpd = false;
            RemoteProvider remoteCandidate = candidate as RemoteProvider;
            if (remoteCandidate != null)
            {
                string checkFarmUniId = remoteCandidate.m_SiteMgr.FarmUniqueId ;
                bool sameFarm = (checkFarmUniId == m_SiteMgr.FarmUniqueId)  ;
                if (sameFarm)
                {
                    if (candidate.Technology == Technology)
                    {
                       if (candidate.Version.MajorMinor.Equal(Version.MajorMinor))
                       {
                            if (candidate.WISiteType == WISiteType)
                            {
                                if (object.Equals(candidate.AuthPoint,AuthPoint))
                                {
                                    canBeGrpd = true;
                                }
                            }
                       }
                    }
                }
            }
            return canBeGrpd;
        }      

        /// <summary>
        /// Maps the numeric type to a site type and builds a default model through
        /// ConfigurationFactory, seeding it with this provider's version, technology and auth
        /// point. The PNA type instead creates a client configuration under the existing site
        /// model. That branch gives null when there is no site model or the model is not an
        /// IPNAConfiguration, and an unrecognised type also yields null.
        /// </summary>
        internal IConfigurationBase CreateDefaultConfigurationModel(int configType, string name)
        {
            IConfigurationBase newConfigModel = null;
            SiteType cfgType = default(SiteType);
            switch ((ConfigurationType)configType)
            {
                case ConfigurationType.SiteConfiguration:
                    cfgType = SiteType.Enterprise;
                    break;
                case ConfigurationType.DesktopConfiguration:
                    cfgType = SiteType.DesktopWeb;
                    break;
                case ConfigurationType.DesktopViewerConfiguration:
                    cfgType = SiteType.DesktopViewer;
                    break;
                case ConfigurationType.PNAConfiguration:
                    IPNAConfiguration rootConfig = null;
                    if (m_RemoteSiteConfig != null)
                    {
                        rootConfig = m_RemoteSiteConfig.ConfigurationModel as IPNAConfiguration;  
                        if (rootConfig != null)
                        {
                            newConfigModel = ConfigurationFactory.CreateClientConfiguration(name,rootConfig);
                        }
                    }
                    break;
            }
            // default(SiteType) marks that no site type was chosen, which covers the PNA branch
            // and unknown types.
            if ((newConfigModel == null) && (cfgType != default(SiteType)))
            {
                ConfigurationFactory.ConfigType newConfigType = new ConfigurationFactory.ConfigType(cfgType,Version,Technology);
                newConfigType.bootstrapAuthPoint = AuthPoint;
                newConfigModel = ConfigurationFactory.FromConfigType(newConfigType);
            }
            return newConfigModel;
        }
    }

    //============================================================================
    public class RemoteGroupProvider : RemoteProvider , IGroupProvider
    {
        /// <summary>
        /// Snapshot of the remote group; the DisplayName setter keeps its cached name in step with
        /// the server.
        /// </summary>
        private GroupInfo                m_GroupInfo;
        /// <summary>
        /// Taken from the bootstrap data of the group's SiteConfiguration entry; stays null when
        /// the group has none.
        /// </summary>
        private IAuthPoint               m_AuthPoint;

        public RemoteGroupProvider(RemoteSiteManager siteMgr, GroupInfo groupInfo)
            : base(siteMgr)
        {
            // Must be set first, because WISiteType below reads the group's type from it.
            m_GroupInfo = groupInfo;

            // Enterprise Sites do not have PNA services, so don't bother initializing PNA client configuration

            if (this.WISiteType == SiteType.DesktopViewer)
            {
                // Created before InitializeConfigurations, which drops PNA configurations when
                // there is no PNA provider to receive them.
                m_RemotePNAProvider = new RemotePNAProvider(siteMgr, this); 
            }
            InitializeConfigurations();
        }

        /// <summary>
        /// Built fresh on each read from the group's current component list. Components the manager
        /// has no cached site for, such as before Populate, are left out.
        /// </summary>
        public IList<ISiteProvider> SiteProviders
        {
            get
            {
                IList<ISiteProvider> sites = new List<ISiteProvider>();
                foreach (ComponentInfo compInfo in m_GroupInfo.Group.Components)
                {
                    ISiteProvider siteProvider = m_SiteMgr.GetSite(compInfo.UniqueId);
                    if (siteProvider != null)
                    {
                        sites.Add(siteProvider);
                    }

                }
                return sites;
            }
        }

        /// <summary>
        /// Deletes on the server first; if that throws, the provider stays in the manager's cache.
        /// </summary>
        public override void Delete()
        {
            m_GroupInfo.Group.Delete();
            m_SiteMgr.RemoveGroupProvider(this);
        }

        /// <summary>
        /// Creates a new WIVersion on every read, built from the group's stored version.
        /// </summary>
        public override IVersion Version
        {
            get 
            {    
                return  new WIVersion(m_GroupInfo.Version);
            }
        }

        public override SiteType WISiteType
        {
            get
            {
                return SiteTypeStrings.FromInt(m_GroupInfo.Type);
            }
        }

        public override SiteTechnology Technology
        {
            get
            {
                return SiteTechnologyStrings.FromInt(m_GroupInfo.Technology);
            }
        }

        public override string DisplayName
        {
            get
            {
                return m_GroupInfo.DisplayName;
            }
            set
            {
                // The remote group is renamed first and then the cached GroupInfo, so DisplayName
                // reads the new value without a reload.
                m_GroupInfo.Group.DisplayName = value;
                m_GroupInfo.DisplayName = value;
            }
        }

        public override string UniqueId
        {
            get 
            { 
                return m_GroupInfo.UniqueId;
            }
        }

        public override IAuthPoint AuthPoint
        {
            get
            {
                return m_AuthPoint;
            }
        }

        /// <summary>
        /// The site must be a RemoteSiteProvider, otherwise the cast throws InvalidCastException.
        /// The change goes straight to the remote group.
        /// </summary>
        public void AddSite(IConfigurableProvider site)
        {
            ComponentInfo ci = ((RemoteSiteProvider)site).RemoteComponent;
            IComponent component = ci.Component;
            m_GroupInfo.Group.AddComponent(component);
        }

        public void RemoveSite(IConfigurableProvider site)
        {
            ComponentInfo ci = ((RemoteSiteProvider)site).RemoteComponent;
            IComponent component = ci.Component;
            m_GroupInfo.Group.RemoveComponent(component);
        }

        internal override void AddConfigInfo(ConfigurationInfo info)
        {
            // Links the new configuration to the remote group.
            m_GroupInfo.Group.AddConfiguration(info.Configuration);
        }

        /// <summary>
        /// Sorts the group's stored configurations by type. Site and desktop types all become the
        /// site-level wrapper, so if several exist the last one read wins. PNA entries go to the
        /// PNA provider when there is one, and other types are ignored.
        /// </summary>
        private void InitializeConfigurations()
        {
            ConfigurationInfo[] configurations = m_GroupInfo.Group.Configurations;
            foreach (ConfigurationInfo ci in configurations)
            {
                switch ((ConfigurationType)ci.Type)
                {
                    case ConfigurationType.SiteConfiguration:
                        // The configuration text is turned back into a UTF-8 stream so
                        // BootstrapData, created with this group's version, can read it and
                        // extract the auth point before the wrapper is made.
                        byte[] bytes = UTF8Encoding.UTF8.GetBytes(ci.Configuration.Data);
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes))
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(ms))
                        {
                            BootstrapData bsdata = new BootstrapData(this.Version);

                            bsdata.LoadFrom(sr);
                            m_AuthPoint = bsdata.AuthPoint;
                        }
                        m_RemoteSiteConfig = new ConfigWrapper(ci, this);
                        break;
                    case ConfigurationType.DesktopConfiguration:                  
                    case ConfigurationType.DesktopViewerConfiguration:
                        m_RemoteSiteConfig = new ConfigWrapper(ci, this);
                        break;                        
                    case ConfigurationType.PNAConfiguration:
                        if (m_RemotePNAProvider != null)
                        {
                            m_RemotePNAProvider.Add(new ClientConfigWrapper(ci,this));
                        }
                        break;                        
                    default:
                        break;
                }
            }
        }
    }

    //============================================================================
    public class RemotePNAProvider : IConfigurablePNAProvider
    {
        /// <summary>
        /// Creates the remote records for new client configurations.
        /// </summary>
        private RemoteSiteManager m_SiteManager;
        /// <summary>
        /// Owner whose site configuration serves as the PNA root and which receives new
        /// configuration records.
        /// </summary>
        private RemoteProvider m_ConfigurableProvider;
        /// <summary>
        /// ClientConfigWrapper instances keyed by short name, with case-sensitive keys. Hashtable
        /// keeps no insertion order, so the name and configuration lists come back in no set order.
        /// </summary>
        private Hashtable m_ClientConfigs = new Hashtable();

        public RemotePNAProvider(RemoteSiteManager siteManager, RemoteProvider provider)
        {
            m_SiteManager = siteManager;
            m_ConfigurableProvider = provider; 
        }

        /// <summary>
        /// Create a new PNA client configuration (Default) and add it 
        /// as a child of the root configuration or PNA configuration.
        /// </summary>
        /// <param name="shortName">Configuration name</param>
        /// <returns>A new, default IPNAClientConfiguration</returns>
        public IPNAClientConfiguration CreateClientConfig(string shortName)
        {
            // Needs the owner's site configuration to be a PNA configuration; otherwise nothing is
            // created and null is returned.
            IPNAConfiguration root = m_ConfigurableProvider.SiteConfiguration as IPNAConfiguration;
            IPNAClientConfiguration newConfig = null;

            if (root != null)
            {
                // The steps run in this order: build the client model under the root, export it,
                // create the remote record at the full path, track it locally, attach it to the
                // owner, then save everything so the root model is written too.
                newConfig = ConfigurationFactory.CreateClientConfiguration(shortName, root);
                string exportedContent = "";
                newConfig.ExportConfiguration(out exportedContent);
                // For example, "Default" becomes "/Obrotro/PNASvcs/ClientConfig/Default".
                string name = "/Obrotro/PNASvcs/ClientConfig/" + shortName;
                ConfigurationInfo cfgInfo = m_SiteManager.CreateRemoteConfiguration(name, (int)ConfigurationType.PNAConfiguration, exportedContent);

                Add(new ClientConfigWrapper(cfgInfo,newConfig));
                m_ConfigurableProvider.AddConfigInfo(cfgInfo);
                m_ConfigurableProvider.SaveAllConfigurations(); // save the root configurations 
            }

            return newConfig;
        }

        /// <summary>
        /// Delete named configuration 
        /// </summary>
        /// <param name="shortName"></param>
        public void DeleteClientConfig(string shortName)
        {
            // Unknown names are ignored. Otherwise the client is removed from the root model, its
            // wrapper is deleted and the local entry is dropped; the root model change is not
            // saved here.
            ConfigWrapper configWrapper = (ConfigWrapper)m_ClientConfigs[shortName];

            if (configWrapper != null)
            {
                IPNAConfiguration pnaConfig = m_ConfigurableProvider.SiteConfiguration as IPNAConfiguration;
                if (pnaConfig != null)
                {
                    pnaConfig.RemoveClientConfiguration((IPNAClientConfiguration)configWrapper.ConfigurationModel);
                }

                configWrapper.Delete();
                m_ClientConfigs.Remove(shortName);
            }
        }

        public void RenameClientConfig(string oldName, string newName)
        {
            // Updates the wrapper's full path and the dictionary key, and also the name inside the
            // root model when the site configuration is the concrete PNAConfiguration type. An
            // existing entry under newName is replaced, and an unknown oldName does nothing.
            ClientConfigWrapper configWrapper = (ClientConfigWrapper)m_ClientConfigs[oldName];
            if (configWrapper != null)
            {
                PNAConfiguration pnaConfig = m_ConfigurableProvider.SiteConfiguration as PNAConfiguration;
                configWrapper.FullName = "/Obrotro/PNASvcs/ClientConfig/" + newName;
                m_ClientConfigs.Remove(oldName);
                m_ClientConfigs[newName] = configWrapper;
                if (pnaConfig != null)
                {
                    pnaConfig.RenameClientConfiguration(oldName,newName);
                }
            }
        }

        public IEnumerable ClientConfigurationNames
        {
            get
            {
                // Names are read from each wrapper's ShortName rather than from the dictionary
                // keys.
                ArrayList names = new ArrayList(m_ClientConfigs.Count);
                foreach (ClientConfigWrapper wrapper in m_ClientConfigs.Values)
                {
                    names.Add(wrapper.ShortName); 
                }
                return names;
            }
        }

        public System.Collections.IEnumerable ClientConfigurations
        {
            get
            {
                ArrayList cfgs = new ArrayList(m_ClientConfigs.Count);
                foreach (ConfigWrapper wrapper in m_ClientConfigs.Values)
                {
                    cfgs.Add(wrapper.ConfigurationModel);
                }
                return cfgs;
            }
        }

        /// <summary>
        /// Saves every tracked client configuration, each through its own wrapper.
        /// </summary>
        public void SaveClientConfigs()
        {
            foreach (ConfigWrapper configWrapper in m_ClientConfigs.Values)
            {
                configWrapper.Save();
            }
        }

        public IPNAClientConfiguration GetClientConfiguration(string shortName)
        {
            // Returns null for an unknown name, since Hashtable gives null for a missing key.
            ConfigWrapper configWrapper = m_ClientConfigs[shortName] as ConfigWrapper;
            IPNAClientConfiguration config = null ;
            if (configWrapper != null)
            {
                config = configWrapper.ConfigurationModel as IPNAClientConfiguration;
            }
            return config;
        }

        // Specific interface of PNAProvider
        internal void Add(ClientConfigWrapper clientConfig)
        {
            // A short name already present keeps its first wrapper and later ones are ignored, so
            // loading and creating cannot add duplicates.
            string key = clientConfig.ShortName;
            if (!m_ClientConfigs.Contains(key))
            {
                m_ClientConfigs.Add(clientConfig.ShortName, clientConfig);
            }
        }
    }

    //============================================================================
    public class RemoteSiteManager
    {
        private string m_Hostname;
        private IConfigAdmin iConfigAdmin;
        /// <summary>
        /// Compared by CanBeGroupedWith to decide whether two providers belong to the same farm.
        /// </summary>
        private string m_FarmUniqueId;
        /// <summary>
        /// Site providers keyed by component unique id, rebuilt by Populate.
        /// </summary>
        Hashtable m_SiteProviders;
        /// <summary>
        /// Group providers keyed by group unique id. Populate and CreateRemoteGroup fill it, and
        /// RemoveGroupProvider takes entries out.
        /// </summary>
        Hashtable m_GroupProviders;

        //------------------------------------
        // public interface
        //------------------------------------
        public RemoteSiteManager(string server, IConfigAdmin ConfigAdmin, string farmUniqueId)
        {
            Tracer.trace.TraceEntryExit5("RemoteSiteManager - '{0}'", server);
            m_Hostname = server;
            iConfigAdmin = ConfigAdmin;
            m_FarmUniqueId = farmUniqueId;
            m_SiteProviders = new Hashtable();
            m_GroupProviders = new Hashtable();
        }
        
        public string FarmUniqueId
        {
            get
            {
                return m_FarmUniqueId;
            }
        }
        
        public string Hostname
        {
            get { return m_Hostname; }
        }

        public IEnumerable Groups
        {
            get 
            {
                return this.m_GroupProviders.Values;
            }
        }

        public IEnumerable Sites
        {
            get 
            {
                return this.m_SiteProviders.Values;
            }
        }

        // Specific routines of this class
        internal IGroupProvider CreateRemoteGroup(string displayName, IConfigurableProvider siteProvider)
        {
            // Type, version and technology are copied from the template provider so the new group
            // matches it.
            SiteType siteType = siteProvider.WISiteType ;
            string version = siteProvider.Version.Version ;
            SiteTechnology technology = siteProvider.Technology ;
            Tracer.trace.TraceEntryExit5("RemoteSiteManager.CreateRemoteGroup('{0}', type {1}, {2}, tech {3})", displayName,siteType,version,technology);
            IGroupProvider grpProvider = null;
            GroupInfo gi ;
            try
            {
                gi = iConfigAdmin.CreateGroup(displayName, (int)siteType, version, (int)technology);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw ExceptionHelper.HRESULT2Exception(e);
            }
            catch (Exception e)
            {
                // Catch any other exception we may have missed
                throw new ConfigurationManagerException("Remote call to Configuration Manager failed: iConfigAdmin.CreateGroup - " + e.Message);
            }
            // The provider's constructor loads whatever configurations the new group already has.
            // The result is cached under its unique id, and Hashtable.Add throws if that id is
            // already present.
            switch (siteType)
            {
                case SiteType.DesktopViewer:
                case SiteType.DesktopWeb:
                case SiteType.Enterprise:
                    grpProvider = new RemoteGroupProvider(this,gi);
                    break;
            }
            m_GroupProviders.Add(grpProvider.UniqueId,grpProvider);
            return grpProvider;
        }

        /// <summary>
        /// Both caches are emptied before the remote refresh, so if the refresh fails they stay
        /// empty rather than stale. Every provider object is rebuilt, so references obtained
        /// earlier are no longer the cached ones.
        /// </summary>
        public void Populate()
        {
            Tracer.trace.TraceEntryExit("Populate");
            m_GroupProviders.Clear();
            m_SiteProviders.Clear();
            try
            {
                iConfigAdmin.Populate();
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw ExceptionHelper.HRESULT2Exception(e);
            }
            catch (Exception e)
            {
                // Catch any other exception we may have missed
                throw new ConfigurationManagerException("Remote call to Configuration Manager failed: iConfigAdmin.Populate() - " + e.Message);
            }
            PopulateSites(iConfigAdmin.Components);
            PopulateGroups(iConfigAdmin.Groups);
        }

 
        //-----------------------------------
        //  Private routines
        // -----------------------------------
        private void PopulateSites(ComponentInfo[] components)
        {
            Tracer.trace.TraceEntryExit5("PopulateSites");
            if (components == null)
            {
                throw new System.ArgumentNullException("components","SiteManager.PopulateSites");
            }
            // A repeated unique id makes Hashtable.Add throw ArgumentException, leaving the cache
            // partly filled.
            foreach (ComponentInfo c in components)
            {
                IConfigurableProvider siteProvider = new RemoteSiteProvider(this, c);
                m_SiteProviders.Add(c.UniqueId,siteProvider);
            }
        }

        private void PopulateGroups(GroupInfo[] groups)
        {
            Tracer.trace.TraceEntryExit5("PopulateGroups");
            if (groups == null)
            {
                throw new System.ArgumentNullException("groups", "SiteManager.PopulateGroups");
            }
            foreach (GroupInfo gi in groups)
            {
                Tracer.trace.TraceMsg5("Group '{0}'", gi.DisplayName);
                RemoteGroupProvider groupProvider = new RemoteGroupProvider(this, gi);
                m_GroupProviders.Add(gi.UniqueId, groupProvider);

            }
        }

        /// <summary>
        /// Returns null rather than throwing when the id is not cached.
        /// </summary>
        public ISiteProvider GetSite(string uniqueId)
        {
            ISiteProvider site = null;
            if (m_SiteProviders.Contains(uniqueId))
            {
                site = (ISiteProvider)m_SiteProviders[uniqueId];
            }
            return site;
        }

        public IGroupProvider GetGroupProvider(string uniqueId)
        {
            IGroupProvider groupProvider = null;
            if (m_GroupProviders.Contains(uniqueId))
            {
                groupProvider = (IGroupProvider)m_GroupProviders[uniqueId];
            }
            return groupProvider;
        }

        /// <summary>
        /// Replacing the admin leaves both caches as they are; Populate rebuilds them from the new
        /// one.
        /// </summary>
        internal IConfigAdmin ConfigAdmin
        {
            get
            {
                return iConfigAdmin;
            }
            set
            {
                iConfigAdmin = value; 
            }
        }


        // create a remote configuration and return its info
        internal ConfigurationInfo CreateRemoteConfiguration(string name, int configType, string initialContent)
        {
            // Both catch blocks rethrow, so callers see either the HRESULT-mapped exception or a
            // ConfigurationManagerException carrying the original message.
            try
            {
                return iConfigAdmin.CreateConfiguration(name, configType, initialContent);
            } 
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw ExceptionHelper.HRESULT2Exception(e);
            }
            catch (Exception e)
            {
                // Catch any other exception we may have missed
                string msg = "Remote call to Configuration Manager failed:" +
                    " IConfigAdmin.CreateConfiguration: " + e.Message;

                throw new ConfigurationManagerException(msg);
            }
        }

        /// <summary>
        /// Only drops the local cache entry and deletes nothing on the server. A provider that is
        /// not cached is logged as an error instead of throwing, so removing twice only logs.
        /// </summary>
        internal void RemoveSiteProvider(IConfigurableProvider provider)
        {
            if (provider == null)
            {
                throw new System.ArgumentNullException("provider","RemoteSiteManager.RemoveSiteProvider");
            }
            string key = provider.UniqueId;
            if (m_SiteProviders.Contains(key))
            {
                m_SiteProviders.Remove(key);
            }
            else
            {
                Tracer.trace.TraceErr("RemoteSiteManager.RemoveSiteProvider - provider not found for site : '{0}'", provider.DisplayName);
            }
        }

        /// <summary>
        /// Follows the same rules as RemoveSiteProvider; RemoteGroupProvider.Delete calls it after
        /// the server-side delete.
        /// </summary>
        internal void RemoveGroupProvider(IGroupProvider provider)
        {
            if (provider == null)
            {
                throw new System.ArgumentNullException("provider","RemoteSiteManager.RemoveGroup");
            }
            if (m_GroupProviders.Contains(provider.UniqueId))
            {
                m_GroupProviders.Remove(provider.UniqueId);
            }
            else
            {
                Tracer.trace.TraceErr("RemoteSiteManager.RemoveGroupProvider - Group not found! : '{0}'", provider.DisplayName);
            }
        }

    }
}
