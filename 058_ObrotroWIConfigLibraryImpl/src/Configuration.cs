using System;
using System.Collections;
using System.Globalization;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.Routing.Client;

using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.Routing.Server;
using Obrotro.WI.ConfigLibraryImpl.Routing.Client;
using Obrotro.WI.ConfigLibraryImpl.Logging;
using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Templates;


namespace Obrotro.WI.ConfigLibraryImpl
{
    /// <summary>
    /// This class represents the basic, version independant, parts
    /// of the Web Interface configuration. It represents the main
    /// collection of settings, in terms of the interfaces. Version
    /// specific configurations derive from this class.
    /// </summary>
    public abstract class Configuration : ErrorRecorder, IConfiguration
    {
        /// <summary>
        /// Null until a configuration is imported or assigned through Settings. While it is null,
        /// ExportConfiguration returns null.
        /// </summary>
        private ConfigurationDataMap theSettings;

        private IVersion m_ConfigurationVersion;

        private SiteTechnology m_SiteTechnology;
        
        /// <summary>
        /// Used until a caller assigns another culture.
        /// </summary>
        private CultureInfo defaultLocale = new CultureInfo("en-US");
        
        // Default configuration templates, keyed by major/minor version.
        private static Hashtable wiConfigurationTemplates;

        //-----------------------------------------------------------
        // INTERNAL METHODS
        //-----------------------------------------------------------

        // The concrete subclass parses the imported settings
        internal abstract void ParseConfiguration();

        // The concrete subclass implements the clear operation
        internal abstract void ClearConfiguration();

        //-----------------------------------------------------------
        // INTERNAL DATA STRUCTURES
        //-----------------------------------------------------------

        // The objects representing the interface methods and properties
        // for version independant settings.

        private GlobalConfiguration globalConfig;
        /// <summary>
        /// mpsFarms keeps the farm order and mpsFarmSet indexes the same farms by name. The
        /// MPSFarmConfigs setter replaces both together so they stay in step.
        /// </summary>
        private ArrayList mpsFarms;
        private Hashtable mpsFarmSet;
        private ConnectionRoutingPolicy dmzRoutingPolicy;
        private ClientProxyPolicy clientProxyPolicy;
        private DiagnosticLogging diagnosticLogging;
        
        // The concrete subclass initializes this object since it's
        // dependant on version.
        protected ApplicationDeploymentConfiguration applicationDeploymentConfig;


        
        // Method that serializes configuration sttings into a
        // stored string representation.
        protected abstract string GetConfiguration();

        public abstract SiteType Type
        {
            get;
        }



        //-----------------------------------------------------------
        // PUBLIC EXPOSERS
        //-----------------------------------------------------------

        // Construction
        internal Configuration(IVersion version, SiteTechnology technology)
        {
            m_ConfigurationVersion = version;
            m_SiteTechnology = technology;

            // Version independant settings
            globalConfig            = new GlobalConfiguration();
            mpsFarms                = new ArrayList();
            mpsFarmSet              = new Hashtable();
            dmzRoutingPolicy        = new ConnectionRoutingPolicy();
            clientProxyPolicy       = new ClientProxyPolicy();
            diagnosticLogging       = new DiagnosticLogging();
            

            // Load the default config templates
            if (wiConfigurationTemplates == null)
            {
                // Built once by the first constructor and then shared by all instances. Lookups by
                // a MajorMinorVersion key go through its Equals and GetHashCode overrides.
                wiConfigurationTemplates = new Hashtable();
                wiConfigurationTemplates[MajorMinorVersion.WI40] = new WIConfig_4_0();
                wiConfigurationTemplates[MajorMinorVersion.WI41] = new WIConfig_4_1();
                wiConfigurationTemplates[MajorMinorVersion.WI42] = new WIConfig_4_2();
                wiConfigurationTemplates[MajorMinorVersion.WI45] = new WIConfig_4_5();
                wiConfigurationTemplates[MajorMinorVersion.WI46] = new WIConfig_4_6();
                wiConfigurationTemplates[MajorMinorVersion.WI50] = new WIConfig_5_0();
            }
        }
        
        public CultureInfo DefaultLocale
        {
            get
            {
                return defaultLocale;
            }
            set
            {
                defaultLocale = value;
            }
        }

        // Property to get and set settings directly.
        public ConfigurationDataMap Settings
        {
            set
            {
                theSettings = value;
            }
            get
            {
                return theSettings;
            }
        }

        //-----------------------------------------------------------
        // Subobject propery exposers
        //-----------------------------------------------------------

        public IGlobalConfiguration GlobalConfig
        {
            get
            {
                return globalConfig;
            }
        }

        public IMPSFarmConfig CreateMPSFarmConfig()
        {
            MPSFarmConfig mpsFarmConfig = new MPSFarmConfig(this);
            return mpsFarmConfig;
        }

        // Control access to the Farm set in the main configuration, as we need
        // to be able to manipulate the key.
        // Returns true if called renames the Farm. False if the new name is already in use.
        internal bool RenameMPSFarmConfig(ref string name, string newName)
        {
            // name is passed by ref so the caller's own name changes only when the rename
            // succeeds. Renaming to the name already held fails, because the new name is then
            // already a key.
            bool success = false;

            if (mpsFarmSet.ContainsKey(name))
            {
                if (!mpsFarmSet.ContainsKey(newName))
                {
                    object obj = mpsFarmSet[name];
                    mpsFarmSet.Remove(name);
                    mpsFarmSet.Add(newName, obj);
                    name = newName;
                    success = true;
                }
            }
            else
            {
                // if the object does not exist, then had we been able to, we
                // could have renamed it so we say it was renamed OK
                name = newName;
                // A farm not yet in the set adopts the new name with no collision check.
                success = true;
            }

            return success;
        }

        public IEnumerable MPSFarmConfigs
        {
            get
            {
                return mpsFarms;
            }
            set
            {   
                // The new list is validated into fresh tables first. If an exception is thrown,
                // the current farms are left untouched. A farm with a null Name makes
                // Hashtable.ContainsKey throw ArgumentNullException.
                Hashtable hashtable = new Hashtable();
                ArrayList plist     = new ArrayList();
                
                foreach(Object ob in value)
                {
                    if (ob is IMPSFarmConfig)
                    {
                        IMPSFarmConfig farm = ob as IMPSFarmConfig;
                        if (hashtable.ContainsKey(farm.Name))
                        {
                            throw new ConfigurationException("Duplicate farm name in list");
                        }
                        else
                        {
                            hashtable.Add(farm.Name, farm);
                            plist.Add(farm);
                        }
                    }
                    else
                    {
                        // Type error
                        throw new ConfigurationException("MPSFarmConfigs (Set): Object not an IMPSFarmConfig");
                    }
                }

                // At this point, it's validated, so put it into the actual structure

                mpsFarms = plist;
                mpsFarmSet = hashtable;
            }
        }

        public IConnectionRoutingPolicy DMZRoutingPolicy
        {
            get
            {
                return dmzRoutingPolicy;
            }
        }

        public IClientProxyPolicy ClientProxyPolicy
        {
            get
            {
                return clientProxyPolicy;
            }
        }

        public IDiagnosticLogging DiagnosticLogging
        {
            get
            {
                return diagnosticLogging;
            }
        }

        public IApplicationDeploymentConfiguration ApplicationDeployment
        {
            get
            {
                return applicationDeploymentConfig;
            }
        }

        //-----------------------------------------------------------
        // General operations
        //-----------------------------------------------------------
        public void DefaultConfiguration()
        {
            string configData = "";
            // Versions with no template, for example 5.1, fall back to importing an empty string.
            IConfigurationTemplate cfgTmpl = wiConfigurationTemplates[Version.MajorMinor] as IConfigurationTemplate;
            if (cfgTmpl != null)
            {
                configData = cfgTmpl.Contents;
            }
            // The version is written after the import because the import replaces theSettings. A
            // value written earlier would be lost.
            ImportConfiguration(configData);

            // Set the version into the file as default, as otherwise we cannot calculate the "version"
            theSettings["Version"] = m_ConfigurationVersion.Version;
        }

        public void ImportConfiguration(string configData)
        {
            ImportConfiguration(configData, false);
        }

        public void ImportConfiguration(string configData, bool removeObsoleteSettings)
        {
            // Replaces the whole map, so no earlier setting survives. The obliteration flag is set
            // before parsing so ParseConfiguration sees it.
            theSettings = new ConfigurationDataMap(configData);
            theSettings.ObliterationEnabled = removeObsoleteSettings;
            ParseConfiguration();
        }

        public void ExportConfiguration(out string configData)
        {
            // Null rather than empty when nothing has been imported.
            configData = null;
            
            // Only produce serialized data if we have something to serialize
            if (theSettings != null) 
            {
                configData = GetConfiguration();
            }
        }

        public IVersion Version
        {
            get
            {
                return m_ConfigurationVersion;
            }
        }

        public SiteTechnology Technology
        {
            get
            {
                return m_SiteTechnology;
            }
        }
    }


}
