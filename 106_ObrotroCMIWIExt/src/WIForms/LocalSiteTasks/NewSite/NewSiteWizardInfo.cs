using System;
using System.Collections.Generic;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// This class contains the NewSiteConfiguration for the Web Interface site
    /// </summary>
    internal class NewSiteWizardInfo : SiteCreationInfo
    {
        /// <summary>
        /// Null until assigned. Nothing in this class fills it.
        /// </summary>
        private IWebServerSite[] m_IISSites;
        private string m_LoginURL;
        /// <summary>
        /// Defaults to false until the wizard sets it.
        /// </summary>
        private bool m_ConfigureNow;
        /// <summary>
        /// Null until assigned. Callers must not assume an empty list.
        /// </summary>
        private List<string> m_ContactableServers;
        private IConfigurableSite m_ConfigurableSite;
       
        /// <summary>
        /// Class constructor
        /// </summary>
        public NewSiteWizardInfo()
        {
            // Default Settings
            ConfigSource = new ConfigurationSource();
        }

        internal IWebServerSite[] IISSites
        {
            get { return m_IISSites; }
            set { m_IISSites = value; }
        }
        /// <summary>
        /// Login page URL of Web Interface Site
        /// </summary>
        public string LoginURL
        {
            get { return m_LoginURL; }
            set { m_LoginURL = value; }
        }
        /// <summary>
        /// Suggested ADFS return URL, derived from LoginURL
        /// </summary>
        public string SuggestedADFSReturnURL
        {
            get { return LoginURL.TrimEnd('/'); }
        }
        /// <summary>
        /// This property decides whether or not to use all the settings
        /// that are provided from New Site Wizard 
        /// true - If all settings from New Site Wizard needs to be used
        /// false - If you want to avoid settings from New Site Wizard.
        /// </summary>
        public bool ConfigureNow
        {
            get { return m_ConfigureNow; }
            set { m_ConfigureNow = value; }
        }
        /// <summary>
        /// Web Interface Site properties getter
        /// </summary>
        public List<String> ContactableServers
        {
            get { return m_ContactableServers; }
            set { m_ContactableServers = value; }
        }
        /// <summary>
        /// Web Interface Site properties getter
        /// </summary>
        public IConfigurableSite ConfigurableSite
        {
            get { return m_ConfigurableSite; }
            set { m_ConfigurableSite = value; }
        }
                
    }
}
