/*
 * Presents one site registered with a remote configuration service as an ISiteProvider, reading
 * its identity and type from a ComponentInfo and its registration properties. The constructor
 * builds the registration properties first, because the site type that decides whether a PNA
 * provider is created is read from them. Only then does it wrap the component's configurations, so
 * client configurations have a PNA provider to join. Grouping, deletion and renaming go through
 * both the component and the owning RemoteSiteManager, and CopyConfigurations moves site and
 * client settings between any two configurable providers as exported XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;
using Obrotro.Diagnostics;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigMgr;
using IConfiguration = Obrotro.WI.Configuration.IConfiguration;
using Obrotro.WI.ConfigLibraryImpl.Management;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Remote
{
    public class RemoteSiteProvider : RemoteProvider, ISiteProvider, IConfigurableProvider
    {
        private ComponentInfo m_ComponentInfo;
        /// <summary>
        /// Source of the site type, technology, authentication point and the login and update URLs;
        /// set once by InitializeSiteProperties.
        /// </summary>
        RegistrationProperties m_RegistrationProperties;

        public RemoteSiteProvider(RemoteSiteManager siteMgr, ComponentInfo compInfo)
            : base(siteMgr)
        {
            m_ComponentInfo = compInfo;
            InitializeSiteProperties();
            if (WISiteType == SiteType.PNA)
            {
                m_RemotePNAProvider = new RemotePNAProvider(siteMgr, this);
            }

            InitializeConfigurations();

        }

        private void InitializeSiteProperties()
        {
            try
            {
                m_RegistrationProperties = new RegistrationProperties(m_ComponentInfo);
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                // COM failures are turned into exceptions from their HRESULT by ExceptionHelper;
                // any other failure becomes a ConfigurationManagerException that carries the
                // original message.
                throw ExceptionHelper.HRESULT2Exception(cex);
            }
            catch (Exception e)
            {
                throw new ConfigurationManagerException(String.Format("Failed to populate object lists: compInfo.Component.RegistrationInfo - {0}", e.Message));
            }
        }

        private void InitializeConfigurations()
        {
            // Go through all configuration objects and add to the appropriate lists depending on their type.
            ConfigurationInfo[] infos = m_ComponentInfo.Component.Configurations;
            foreach (ConfigurationInfo info in infos)
            {
                // Web, WebCommon and Console configurations all go to m_RemoteSiteConfig, so when
                // several are present the last one in the array wins; Client configurations are
                // dropped unless this is a PNA site.
                switch (info.Type)
                {
                    case (int)ConfigurationType.Web:
                    case (int)ConfigurationType.WebCommon:
                    case (int)ConfigurationType.Console:
                        m_RemoteSiteConfig = new ConfigWrapper(info, this);
                        break;
                    case (int)ConfigurationType.Client:
                        if (m_RemotePNAProvider != null)
                        {
                            m_RemotePNAProvider.Add(new ClientConfigWrapper(info, this));
                        }
                        break;
                }
            }
        }

        public override String UniqueId
        {
            get
            {
                return m_ComponentInfo.UniqueId;
            }
        }

        public IGroupProvider Group
        {
            get
            {
                IGroupProvider provider = null;
                IGroup group = m_ComponentInfo.Component.Group;
                if(group != null)
                {
                    String id = group.UniqueId;
                    provider = m_SiteMgr.GetGroupProvider(id);
                }
                return provider;
            }
        }

        public IGroupProvider CreateGroup(string groupDisplayName)
        {
            IGroupProvider groupProvider = null;
            groupProvider = m_SiteMgr.CreateRemoteGroup(groupDisplayName, this);
            groupProvider.CreateConfiguration();
            // Copies this site's settings and every client configuration into the new group
            // without deleting settings the group already had; CopyConfigurations also calls
            // CreateConfiguration on the group itself.
            CopyConfigurations(this, groupProvider, false, false);
           return groupProvider; 
        }

        /// <summary>
        /// If either provider is null, nothing is copied or saved. The site configuration is
        /// exported to XML and imported into the destination's, with deleteObsoleteSettings passed
        /// through to that import.
        /// </summary>
        internal static void CopyConfigurations(IConfigurableProvider sourceProvider, IConfigurableProvider destProvider, bool singleClientConfigOnly, bool deleteObsoleteSettings)
        {
            if (sourceProvider != null && destProvider != null)
            {
                IConfiguration destConfig = destProvider.CreateConfiguration();
                IConfiguration srcConfig = sourceProvider.SiteConfiguration;
                if (srcConfig != null)
                {
                    string xmlString = "";
                    srcConfig.ExportConfiguration(out xmlString);
                    destConfig.ImportConfiguration(xmlString, deleteObsoleteSettings);
                }

                IConfigurablePNAProvider sourcePNAProvider = sourceProvider.PNAProvider;
                IConfigurablePNAProvider destPNAProvider = destProvider.PNAProvider;
                if (sourcePNAProvider != null && destPNAProvider != null)
                {
                    System.Collections.IEnumerable sourceClientConfigNames;
                    System.Collections.IEnumerable destClientConfigNames;
                    // With singleClientConfigOnly both sides use just "config.xml": the
                    // destination's config.xml is deleted and replaced with the source's, and any
                    // other destination client configurations are left in place.
                    if (singleClientConfigOnly)
                    {
                        // Just use config.xml
                        StringCollection singleClientConfig = new StringCollection();
                        singleClientConfig.Add("config.xml");
                        sourceClientConfigNames = singleClientConfig;
                        destClientConfigNames = singleClientConfig;
                    }
                    else
                    {
                        sourceClientConfigNames = sourcePNAProvider.ClientConfigurationNames;
                        destClientConfigNames = destPNAProvider.ClientConfigurationNames;
                    }

                    // Every listed destination client configuration is deleted before the copy, so
                    // a name the source lacks does not survive; a source name whose configuration
                    // comes back null is skipped, leaving nothing under that name.
                    foreach (String clientConfigName in destClientConfigNames)
                    {
                        destPNAProvider.DeleteClientConfig(clientConfigName);
                    }

                    foreach (string clientConfigName in sourceClientConfigNames)
                    {
                        IPNAClientConfiguration srcClientConfig = sourcePNAProvider.GetClientConfiguration(clientConfigName);
                        if (srcClientConfig != null)
                        {
                            string xmlString = "";
                            srcClientConfig.ExportConfiguration(out xmlString);

                            IPNAClientConfiguration destClientConfig = destPNAProvider.CreateClientConfig(clientConfigName);
                            destClientConfig.ImportConfiguration(xmlString);
                        }
                    }
                }
                // Saves even when no site or client configuration was copied.
                destProvider.SaveAllConfigurations();
            }
        }

        public bool CanBeGrouped
        {
            // True only when Group yields null, as it does when the component has no group.
            get { return Group == null; }
        }

        public override SiteType WISiteType
        {
            get { return m_RegistrationProperties.WISiteType; }
        }

        public override SiteTechnology Technology
        {
            get { return m_RegistrationProperties.Technology; }
        }

        public override IVersion Version
        {
            get 
            {
                // A new WIVersion is built from the component's version string on every read.
                return new WIVersion(m_ComponentInfo.Version);
            }
        }

        public override void Delete()
        {
            // The remote component is deleted before the site manager drops this provider, so a
            // failed delete leaves the provider registered.
            m_ComponentInfo.Component.Delete();
            m_SiteMgr.RemoveSiteProvider(this);
        }

        internal override void AddConfigInfo(ConfigurationInfo info)
        {
            m_ComponentInfo.Component.AddConfiguration(info.Configuration);
        }

        public override String DisplayName
        {
            get { return m_ComponentInfo.DisplayName; }
            set
            {
                // Both the remote component and the cached ComponentInfo are updated, so the
                // getter returns the new name without reading the component again.
                m_ComponentInfo.Component.DisplayName = value;
                m_ComponentInfo.DisplayName = value;
            }
        }

        public String ComponentId
        {
            get
            {
                return m_ComponentInfo.ComponentId;
            }
        }

        public string LoginURL
        {
            get { return m_RegistrationProperties.LoginURL; }
            // Each set saves the registration properties at once, so setting both LoginURL and
            // UpdateURL saves twice.
            set { m_RegistrationProperties.LoginURL = value; m_RegistrationProperties.Save();}
        }

        public string UpdateURL
        {
            get { return m_RegistrationProperties.UpdateURL; }
            set { m_RegistrationProperties.UpdateURL = value; m_RegistrationProperties.Save();}
        }

        internal ComponentInfo RemoteComponent
        {
            get { return m_ComponentInfo; }
        }

        internal string FarmId
        {
            get { return m_SiteMgr.FarmUniqueId; }
        }

        public override IAuthPoint AuthPoint
        {
            get 
            {
                return m_RegistrationProperties.AuthPoint;
            }
        }
    }
}
