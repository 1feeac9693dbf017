/*
 * Keeps PNA client configurations for a locally configured site in step between the site
 * configuration held by LocalProvider and files on disk. Which files count depends on the site
 * manager version: before WI 4.5 every .xml file in conf\clientconfigs\, and from 4.5 only
 * config.xml in conf\. InitializeClientConfigs loads those files into the site configuration.
 * Create, rename, delete and save update both the files and the in-memory configuration.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Text;

    using Obrotro.WI.Configuration;
    using Obrotro.WI.Management;
    using Obrotro.WI.Management.Provider;
    using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;

    using Diagnostics;

    public class LocalPNAProvider : IConfigurablePNAProvider
    {
        private LocalProvider m_ConfigurableProvider;
        private LocalSite m_Site;

        public LocalPNAProvider(LocalSite site, LocalProvider provider)
        {
            m_Site = site;
            m_ConfigurableProvider = provider;
        }


        /// <summary>
        /// Returns null and writes nothing when the provider has no site configuration or it is not
        /// a PNA one; otherwise the new client configuration is saved to its file straight away.
        /// </summary>
        public IPNAClientConfiguration CreateClientConfig(string shortName)
        {
            Obrotro.WI.Configuration.IPNAConfiguration siteConfig =
                m_ConfigurableProvider.SiteConfiguration as Obrotro.WI.Configuration.IPNAConfiguration;
            
            Obrotro.WI.Configuration.IPNAClientConfiguration clientConf = null;
            
            if (null != siteConfig)
            {
                clientConf = ConfigurationFactory.CreateClientConfiguration(shortName, siteConfig);
                SaveClientConfig(clientConf);
            }

            return clientConf;
        }

        public void DeleteClientConfig(string shortName)
        {
            // Keys are exact file names, so shortName must match the file on disk, including case
            // and any .xml extension; a missing key gives null and no file is deleted.
            FileInfo fileInfo = (FileInfo)GetAllClientFileInfo()[shortName];
            if (null != fileInfo)
            {
                fileInfo.Delete();
            }
            PNAConfiguration SiteConfig = (PNAConfiguration)m_ConfigurableProvider.SiteConfiguration;
            if ((null != SiteConfig))
            {
                IPNAClientConfiguration clientConfigToRenamed = SiteConfig.GetClientConfiguration(shortName);
                if (null != clientConfigToRenamed)
                {
                    SiteConfig.RemoveClientConfiguration(clientConfigToRenamed);
                }
            }
        }

        public void RenameClientConfig(string oldName, string newName)
        {
            PNAConfiguration SiteConfig = (PNAConfiguration)m_ConfigurableProvider.SiteConfiguration;
            if ((null != SiteConfig))
            {
                // The in-memory entry is renamed first; FileInfo.MoveTo then throws IOException if
                // a file named newName already exists in the same folder.
                SiteConfig.RenameClientConfiguration(oldName, newName);
            }

            FileInfo fileInfo = (FileInfo)GetAllClientFileInfo()[oldName];
            if (null != fileInfo)
            {
                fileInfo.MoveTo(Path.Combine(fileInfo.DirectoryName, newName));
            }
        }

        public IEnumerable ClientConfigurationNames
        {
            get
            {
                // Names come from the files on disk, not from the loaded site configuration.
                return new ArrayList(GetAllClientFileInfo().Keys);
            }
        }

        public IEnumerable ClientConfigurations
        {
            get
            {
                IPNAConfiguration SiteConfig = (IPNAConfiguration)m_ConfigurableProvider.SiteConfiguration;
                return SiteConfig.ClientConfigurations;
            }
        }

        #region Public API used internally by provider

        public void SaveClientConfigs()
        {
            foreach (IPNAClientConfiguration clientConf in this.ClientConfigurations)
            {
                SaveClientConfig(clientConf);
            }
        }
        
        private void SaveClientConfig(IPNAClientConfiguration clientConfig)
        {
            // The file takes the configuration's Name as its file name in the version-dependent
            // client config folder, and any write failure is rethrown as LOCAL_CONFIG_NOT_WRITTEN.
            DirectoryInfo directory = m_Site.GetLocalClientConfigPath();
            string fileName = Path.Combine(directory.FullName, clientConfig.Name);
            string strConfig;

            clientConfig.ExportConfiguration(out strConfig);

            try
            {
                File.WriteAllText(fileName, strConfig, Encoding.UTF8);
            }
            catch (Exception)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.LOCAL_CONFIG_NOT_WRITTEN));
            }
        }

        public IPNAClientConfiguration GetClientConfiguration(string shortName)
        {
            IPNAClientConfiguration foundConfiguration = null;

            // Linear search returning the first configuration whose Name matches exactly, or null
            // if none does.
            foreach (IPNAClientConfiguration config in this.ClientConfigurations)
            {
                if (config.Name == shortName)
                {
                    foundConfiguration = config;
                    break;
                }
            }
            return foundConfiguration;
        }

        internal void InitializeClientConfigs(PNAConfiguration siteConfig)
        {
            Hashtable allFileInfo = GetAllClientFileInfo();

            foreach (string clientConfigName in allFileInfo.Keys)
            {
                FileInfo fileInfo = (FileInfo)allFileInfo[clientConfigName];
                string configData = null;

                try
                {
                    // An unreadable file leaves configData null and is skipped, so the remaining
                    // files still load.
                    configData = File.ReadAllText(fileInfo.FullName, Encoding.UTF8);
                }
                catch
                {
                    // swallow exceptions, run with corrupt data.
                }

                if (null != configData)
                {
                    // A configuration already present under this name is updated in place;
                    // otherwise one is created from the factory before the file contents are
                    // imported.
                    IPNAClientConfiguration config = siteConfig.GetClientConfiguration(clientConfigName);

                    if (null == config)
                    {
                        config = ConfigurationFactory.CreateClientConfiguration(clientConfigName, siteConfig);
                    }

                    config.ImportConfiguration(configData);
                }
            }
        }

        private Hashtable GetAllClientFileInfo()
        {
            Hashtable clientFiles = new Hashtable();
            DirectoryInfo localFileSourceDir = m_Site.GetLocalClientConfigPath();
            FileInfo[] localFileInfo = localFileSourceDir.GetFiles();
            
            foreach (FileInfo fileInfo in localFileInfo)
            {
                string Name = fileInfo.Name;
                // Example: for a manager older than WI 4.5, a.xml and B.XML are both taken, keyed
                // as "a.xml" and "B.XML". For a newer manager only config.xml, in any letter case,
                // is taken, and the scan stops there.
                if (m_Site.m_LocalSiteManager.Version.MajorMinor.LessThan(MajorMinorVersion.WI45))
                {
                    if (Name.ToLower().EndsWith(".xml"))
                        clientFiles.Add(Name, fileInfo);
                }
                else if (Name.ToLower().Equals("config.xml"))
                {
                    clientFiles.Add(Name, fileInfo);
                    break;
                }
            }

            return clientFiles;
        }

        #endregion
    }
}
