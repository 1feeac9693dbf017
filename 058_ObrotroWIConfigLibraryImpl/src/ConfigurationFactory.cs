/*
 * Builds version-specific configuration objects from a ConfigType request, choosing the concrete
 * class first by site type and then by major/minor version. Each new object is filled either from
 * the serialized data supplied or from defaults. Cloning reuses the same path: the source is
 * exported to a string and a new object of the same type, version and technology is built from it.
 * For PNA sites, each client configuration is then copied by its own export and import. All work
 * runs through a single private instance created by the static constructor, so callers only use
 * the static methods.
 */
using System;

using Obrotro.WI;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;

using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.Client;

namespace Obrotro.WI.ConfigLibraryImpl
{
    public class ConfigurationFactory
    {
        /// <summary>
        /// Carries the inputs for FromConfigType. The constructor assigns through the Version
        /// property, so a null version throws ArgumentNullException before any object is built. A
        /// null configData means defaults are applied, and bootstrapAuthPoint is only used for WI
        /// sites at 4.1 and above.
        /// </summary>
        public class ConfigType
        {
            private IVersion version;

            public SiteType          siteType;
            public SiteTechnology    technology;
            public string            configData;
            public IAuthPoint        bootstrapAuthPoint;

            public IVersion Version
            {
                get
                {
                    return this.version;
                }
                set
                {
                    if (value == null)
                    {
                        throw new ArgumentNullException("version must not be null");
                    }
                    this.version = value;
                }
            }

            public ConfigType(SiteType siteType, IVersion version, SiteTechnology technology)
            {
                this.siteType       = siteType;
                this.technology     = technology;
                this.Version         = version;
            }
        }

        private static ConfigurationFactory instance = null;

        private ConfigurationFactory()
        {

        }

        /// <summary>
        /// Creates the only instance when the type is first used; the private constructor keeps
        /// other code from making more.
        /// </summary>
        static ConfigurationFactory()
        {
            instance = new ConfigurationFactory();
        }

        /// <summary>
        /// Dispatches on site type alone. A site type other than WI, MCM or PNA returns null, and
        /// each Create method can also return null when no version branch matches, in which case
        /// PopulateConfiguration does nothing.
        /// </summary>
        public static IConfiguration FromConfigType(ConfigType configType)
        {
            IConfiguration config = null;

            switch(configType.siteType)
            {
                case SiteType.WI:
                    config = instance.CreateWIConfiguration(configType);
                    break;

                case SiteType.MCM:
                    config = instance.CreateMCMConfiguration(configType);
                    break;

                case SiteType.PNA:
                    config = instance.CreatePNAConfiguration(configType);
                    break;

                default:
                    break;
            }

            return config;
        }

        /// <summary>
        /// Rebuilds the source from its exported string. For the Configuration classes, a source
        /// with no settings loaded exports null, so the clone is filled from its version's default
        /// template instead. Client configurations of a PNA source are copied one by one against
        /// the new parent.
        /// </summary>
        public static IConfiguration Clone(IConfiguration config)
        {
            ConfigType configType   = new ConfigType(config.Type, config.Version, config.Technology);
            config.ExportConfiguration(out configType.configData);

            IConfiguration cloneConfig = FromConfigType(configType);

            if (cloneConfig is PNAConfiguration)
            {
                IPNAConfiguration pnaSrcConfig  = config as IPNAConfiguration;
                PNAConfiguration pnaDestConfig  = cloneConfig as PNAConfiguration;

                foreach (IPNAClientConfiguration clientConfig in pnaSrcConfig.ClientConfigurations)
                {
                    Clone(clientConfig, pnaDestConfig);
                }
            }

            return cloneConfig;
        }

        private static IPNAClientConfiguration Clone(IPNAClientConfiguration config, PNAConfiguration parent)
        {
            // The copy takes the source client's name and is tied to the new parent, then receives
            // the source client's exported data through the IConfigurationBase import.
            PNAClientConfiguration cloneConfig  = new PNAClientConfiguration(config.Name, parent);
            string configData;

            config.ExportConfiguration(out configData);
            ((IConfigurationBase)cloneConfig).ImportConfiguration(configData);

            return cloneConfig;
        }

        /// <summary>
        /// Maps versions to classes: 4.0; 4.1 and 4.2, which share WIConfiguration41; 4.5; 4.6; and
        /// anything from 5.0 upward, so a 5.1 request (verNum 5.1 &gt;= 5.0) gets
        /// WIConfiguration50. The AuthPoint is set only after population because import or defaults
        /// replace the settings that back it.
        /// </summary>
        private IWIConfiguration CreateWIConfiguration(ConfigType configType)
        {
            IWIConfiguration config = null;

            if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI40))
            {
                config = new WIConfiguration(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI41) ||
                     configType.Version.MajorMinor.Equal(MajorMinorVersion.WI42))
            {
                config = new WIConfiguration41(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI45))
            {
                config = new WIConfiguration45(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI46))
            {
                config = new WIConfiguration46(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                config = new WIConfiguration50(configType.Version, configType.technology);
            }                       

            // populate the config from config type
            PopulateConfiguration(config, configType);
            
            // Always set the AuthPoint only when provided since the backing store of AuthPoint
            // is Configuration data itself
            if (configType.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI41) && configType.bootstrapAuthPoint != null)
            {
                ((IAuthenticationConfiguration41)config.AuthenticationConfiguration).AuthPoint = configType.bootstrapAuthPoint;
            }

            return config;
        }
        /// <summary>
        /// Only 4.0 through 4.6 are handled here, with 4.0, 4.1 and 4.2 sharing MCMConfiguration. A
        /// 5.0 or later request leaves config null, and null is what gets returned.
        /// </summary>
        private IMCMConfiguration CreateMCMConfiguration(ConfigType configType)
        {
            IMCMConfiguration config = null;
            
            if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI40) ||
                configType.Version.MajorMinor.Equal(MajorMinorVersion.WI41) ||
                configType.Version.MajorMinor.Equal(MajorMinorVersion.WI42))
            {
                config = new MCMConfiguration(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI45))
            {
                config = new MCMConfiguration45(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI46))
            {
                config = new MCMConfiguration46(configType.Version, configType.technology);
            }
            
            PopulateConfiguration(config, configType);
            
            return config;
        }

        /// <summary>
        /// 4.0 and 4.1 share PNAConfiguration, while 4.2 has its own class. As with WI sites, 5.0
        /// and every later version map to PNAConfiguration50.
        /// </summary>
        private IPNAConfiguration CreatePNAConfiguration(ConfigType configType)
        {
            IPNAConfiguration config = null;

            if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI40) ||
                configType.Version.MajorMinor.Equal(MajorMinorVersion.WI41))
            {
                config = new PNAConfiguration(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI42))
            {
                config = new PNAConfiguration42(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI45))
            {
                config = new PNAConfiguration45(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.Equal(MajorMinorVersion.WI46))
            {
                config = new PNAConfiguration46(configType.Version, configType.technology);
            }
            else if (configType.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                config = new PNAConfiguration50(configType.Version, configType.technology);
            }                       

            PopulateConfiguration(config, configType);

            return config;
        }

        /// <summary>
        /// A null configData loads the default template for the object's major/minor version and
        /// stamps the full version string into the settings. Any other value is parsed as given.
        /// </summary>
        private void PopulateConfiguration(IConfiguration config, ConfigType configType)
        {
            if ( config != null)
            {
                if ( configType.configData == null )
                {
                    config.DefaultConfiguration();
                }
                else
                {
                    config.ImportConfiguration(configType.configData);
                }
            }
        }

        /// <summary>
        /// The parent must be a PNAConfiguration, because the cast throws InvalidCastException for
        /// any other IPNAConfiguration implementation. The new client starts from its defaults.
        /// </summary>
        public static IPNAClientConfiguration CreateClientConfiguration(string name, IPNAConfiguration parentConfig)
        {
            PNAConfiguration config = (PNAConfiguration) parentConfig;
            PNAClientConfiguration   clientConfig = new PNAClientConfiguration(name, config);
            clientConfig.DefaultConfiguration();
            return clientConfig;
        }
    }
}
