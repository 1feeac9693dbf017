/*
 * Serves the configuration of a site whose configuration is stored in a local file rather than a
 * remote source. The site configuration is either read lazily from the path
 * LocalSite.GetLocalConfigPath gives or built fresh by CreateConfiguration. Both go through
 * InitialiseConfiguration, which also loads PNA client configurations for PNA sites. The save
 * methods write the configuration back to that file, and grouping is not supported.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
	using System;
    using System.IO;
    using System.Text;

	using Obrotro.WI.Configuration;
	using Obrotro.WI.Management;
    using Obrotro.WI.Management.Provider;
    using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;

	using Diagnostics;

	public class LocalProvider : ISiteProvider, IConfigurableProvider
	{
		private LocalSite m_LocalSite;
        private IConfiguration m_SiteConfiguration;
        private LocalPNAProvider m_PNAProvider;

		public LocalProvider(LocalSite site)
		{
			m_LocalSite = site;
			// Only PNA sites get a client configuration provider; for every other type PNAProvider
			// stays null.
			if (site.m_SiteType == SiteType.PNA)
			{
				m_PNAProvider = new LocalPNAProvider(site, this);
			}
		}
		
		public IGroupProvider CreateGroup(string name)
		{
			return null;
		}

		public bool CanBeGrouped
		{
			get { return false; }
		}

		public bool CanBeGroupedWith(IConfigurableProvider candidate)
		{
			return false;
		}

        public IGroupProvider Group
        {
            get { return null; }
        }

		public SiteTechnology Technology
		{
			get
			{
				return SiteTechnology.Wing;
			}
		}

		public string DisplayName
		{
			get
			{
				// The getter returns the name copied from bootstrap data at the site's last
				// reload, while the setter only changes the in-memory bootstrap data without
				// writing it.
				return m_LocalSite.m_SiteName;
			}

			set
			{
				m_LocalSite.m_BootstrapData.DisplayName = value;
			}
		}

        public IConfiguration SiteConfiguration
        {
            get
            {
                // If the file is missing or unreadable, or the bootstrap names no config file, the
                // configuration stays null and the read is tried again on the next access.
                if (null == m_SiteConfiguration)
                {
					string configData = null;

					try
					{
						string localConfigPath = m_LocalSite.GetLocalConfigPath();

						if (File.Exists(localConfigPath))
						{
							configData = File.ReadAllText(localConfigPath, Encoding.UTF8);
						}
					}
					catch (Exception)
					{
						// swallow exceptions, run with corrupt data.
					}

					if (null != configData)
					{
						InitialiseConfiguration(configData);
					}
				}
				return m_SiteConfiguration;
			}
		}

		public void SaveSiteConfiguration()
		{
            string strConfig;

            // Requires a configuration already loaded or created; write failures are rethrown as
            // LOCAL_CONFIG_NOT_WRITTEN.
            m_SiteConfiguration.ExportConfiguration(out strConfig);

			try
			{
                File.WriteAllText(m_LocalSite.GetLocalConfigPath(), strConfig, Encoding.UTF8);
			}
			catch (Exception)
			{
				throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.LOCAL_CONFIG_NOT_WRITTEN));
			}
		}

		public void SaveAllConfigurations()
		{
			// The site configuration is written before the client configurations.
			SaveSiteConfiguration();

			if (null != m_PNAProvider)
				m_PNAProvider.SaveClientConfigs();
		}

		public IConfigurablePNAProvider PNAProvider
		{
			get
			{
				return m_PNAProvider;
			}
		}

		public void Delete()
		{
		}

        public IVersion Version
        {
            get
            {
                return m_LocalSite.m_Version;
            }
        }

        public string UniqueId
        {
            get
            {
				// This is used to determine whether a config is already stored. It must be unique across Configurable and non Configurable sites.
				// Configurable providers and sites are more likely to be stored in bootstraps. Adding version ensures that we can have the same 
				// component id, as long as it's across 2 different versions. (eg WI 4.5 and WI 5.0)
				return m_LocalSite.m_BootstrapData.ComponentId + ":" + Version.ToString();
            }
        }

        public bool HasConfiguration
        {
            get
            {
				bool result = true;

				// A configuration already in memory counts as present; otherwise only the file's
				// existence is checked, and a bootstrap that names no config file gives false.
				if (null == m_SiteConfiguration)
				{
					try
					{
						string fileName = m_LocalSite.GetLocalConfigPath();

						result = File.Exists(fileName);
					}
					catch
					{
						result = false;
					}
				}
				return result;
            }
        }

        public IConfiguration CreateConfiguration()
        {
            // Replaces any loaded configuration with a new one seeded from the bootstrap's
            // AuthPoint.
            InitialiseConfiguration(null);
            return m_SiteConfiguration;
        }

        public SiteType WISiteType
        {
            get
            {
                return m_LocalSite.m_SiteType;
            }
        }

        public IConfigurationSource ConfigurationSource
        {
            get 
            { 
                return m_LocalSite.m_ConfigSource; 
            }
        }

        public string ComponentId
        {
            get
            {
                return m_LocalSite.m_ComponentId;
            }
        }

        public string LoginURL
        {
            get
            {
                return m_LocalSite.LoginURL;
            }
            set 
            {
            }
        }

        public string UpdateURL
        {
            get
            {
                return String.Empty;
            }
            set 
            {
            }
        }

        public Obrotro.WI.Configuration.Authentication.IAuthPoint AuthPoint
        {
            get
            {
                return this.m_LocalSite.m_BootstrapData.AuthPoint;
            }
        }

        #region Private Methods

		private void InitialiseConfiguration(string configData)
		{
            ConfigurationFactory.ConfigType configType = new ConfigurationFactory.ConfigType(this.WISiteType, Version, Technology);

            // only set this if we're creating a new config
            configType.bootstrapAuthPoint = null;

            // A parsed configuration keeps its own auth point; only a new, empty one takes the
            // bootstrap's.
            if (null == configData)
                configType.bootstrapAuthPoint = m_LocalSite.m_BootstrapData.AuthPoint;

            configType.configData = configData;

            m_SiteConfiguration = ConfigurationFactory.FromConfigType(configType);

            // Client configurations are loaded from their files only after the site configuration
            // exists to hold them.
            if ((null != m_SiteConfiguration) && (null != m_PNAProvider) && (WISiteType == SiteType.PNA))
            {
                m_PNAProvider.InitializeClientConfigs((PNAConfiguration)m_SiteConfiguration);
            }
		}

		#endregion
	}
}
