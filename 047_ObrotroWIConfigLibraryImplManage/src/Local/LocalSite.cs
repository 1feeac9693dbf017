/*
 * Holds the state of one locally installed site: fields filled in by its LocalSiteManager plus the
 * contents of conf\bootstrap.conf under m_LocalPath. ReloadBootstrapData must run before
 * SiteDeployment or Provider return anything. It creates the LocalDeployment and, for a local
 * configuration source, the LocalProvider. All file paths are built by plain concatenation onto
 * m_LocalPath.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
	using System;
	using System.IO;
	using Obrotro.WI.Configuration;
	using Obrotro.WI.Management;
	using Obrotro.WI.Management.Deployer;
	using Obrotro.WI.Management.Provider;
	using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
	using Diagnostics;

	/// <summary>
	/// Represents a local site
	/// </summary>

	public class LocalSite
	{
		private ISiteProvider m_Provider;
		
		private ISiteDeployment m_Deployment;
		
		private const string CONF_FOLDER_NAME = @"conf\";
		
		private const string CLIENT_CONF_FOLDER_NAME = @"clientconfigs\";

		private const string BOOTSTRAP_FILE_NAME = @"bootstrap.conf";


		internal BootstrapData m_BootstrapData;
		internal string m_ComponentId;
		
		internal LocalSiteManager m_LocalSiteManager;
		
        internal SiteType m_SiteType; 
		internal IWebServerSite m_IISSite;
		internal bool m_Default;
		internal string m_ApplyChangesURL;
		internal string m_SitePath; 
		internal string m_LoginURL;
		internal IConfigurationSource m_ConfigSource;
		/// <summary>
		/// Concatenated directly with folder names, so it must end with a path separator; for
		/// example "C:\Site\" gives "C:\Site\conf\bootstrap.conf".
		/// </summary>
		internal string m_LocalPath;
        internal IVersion m_Version;
        internal string m_SiteName;
		
		internal LocalSite(LocalSiteManager mgr)
		{
			m_LocalSiteManager = mgr;
			m_BootstrapData = new BootstrapData(mgr.Version);
		}

		internal void ReloadBootstrapData()
		{
            string bootstrapFile = m_LocalPath + CONF_FOLDER_NAME + BOOTSTRAP_FILE_NAME;
			using (StreamReader reader = new StreamReader(bootstrapFile))
			{
				m_BootstrapData.LoadFrom(reader);
			}
			// LocalDeployment reads m_SiteType in its constructor, so the site type must already
			// be set before this reload.
			m_Deployment = new LocalDeployment(this);
            m_ComponentId = m_BootstrapData.ComponentId;
			m_SiteName = m_BootstrapData.DisplayName; 
			m_ConfigSource = m_BootstrapData.ConfigSource;
			// For a non-local source the existing m_Provider is left as it was.
			if (m_ConfigSource.Local)
			{
				m_Provider = new LocalProvider(this);
			}
		}


		internal IConfigurationSource ConfigurationSource
		{
			get 
			{
				return m_BootstrapData.ConfigSource;
			}
		}
		
		internal void SaveBootstrapData()
		{
            string bootstrapFile = m_LocalPath + CONF_FOLDER_NAME + BOOTSTRAP_FILE_NAME;
            using (StreamWriter writer = new StreamWriter(bootstrapFile))
            {
			    m_BootstrapData.SaveTo(writer);
            }
		}

		internal string GetLocalConfigPath()
		{
			string ConfigFile = m_BootstrapData.LocalConfigurationFileName;

			if (ConfigFile == null)
			{
				throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.LOCAL_CONFIG_NOT_FOUND));
			}
			// Throws LOCAL_CONFIG_NOT_FOUND when the bootstrap names no local config file.
			return m_LocalPath + CONF_FOLDER_NAME + ConfigFile;
		}

		internal DirectoryInfo GetLocalClientConfigPath()
		{
            string configPath = m_LocalPath + CONF_FOLDER_NAME;
			// Managers older than WI 4.5 keep client configs in conf\clientconfigs\, newer ones in
			// conf\ itself.
			if (m_LocalSiteManager.Version.MajorMinor.LessThan(MajorMinorVersion.WI45))
			{
				configPath += CLIENT_CONF_FOLDER_NAME;
			}
			return new DirectoryInfo(configPath);
		}

		internal ISiteDeployment SiteDeployment
		{
            get
            {
                return m_Deployment;
            }
		}

		internal ISiteProvider Provider
		{
            get
            {
                return m_Provider;
            }
		}

		internal string LoginURL
		{
            get
            {
				// A failed suggestion leaves the URL null, so it is computed again on the next
				// read.
				if (m_LoginURL == null)
				{
					try
					{
						m_LoginURL = m_LocalSiteManager.SuggestFullURL(m_IISSite, m_SitePath);
					}
					catch
					{
	                    //swallow
					}
				}
				return m_LoginURL;
			}
		}
	}
}
