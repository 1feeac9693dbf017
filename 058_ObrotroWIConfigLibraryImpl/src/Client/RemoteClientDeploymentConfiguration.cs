/*
 * Two client deployment configurations, one for remote delivery and one for streamed delivery.
 * Each constructor reads the parent configuration's major and minor version and uses it to pick
 * the concrete client and connection types, then marks its first client as the default. Every
 * client is created with its owning configuration passed in. Each class keeps the concrete types
 * in private fields and exposes them only through read-only interface properties.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
    /// <summary>
    /// The clients offered for remote delivery. The local ICA client is the default until another
    /// client is made the default; from 4.5 the connection settings and from 4.6 the local client
    /// take their versioned types, which the parser and generator cast to.
    /// </summary>
    public class RemoteClientDeploymentConfiguration : ClientDeploymentConfiguration, IRemoteClientDeploymentConfiguration
    {
        /// <summary>
        /// The field is declared with the base type so it can hold either LocalICAClient or
        /// LocalICAClient46.
        /// </summary>
        private LocalICAClient localICAClient;
        private ICAWebClient icaWebClient;
        private JavaClient javaClient;
        private RDPWebClient rdpWebClient;
        private ClientConnectionConfiguration clientConnectionConfiguration;
        /// <summary>
        /// Nothing in this class sets the three flags below, so they start false.
        /// </summary>
        private bool autoFallBackToJavaClient;
        private bool legacyClientSupportEnabled;
        private bool allowCustomizeClients;

        public RemoteClientDeploymentConfiguration(IConfiguration parentConfig)
        {
            IMajorMinorVersion version = parentConfig.Version.MajorMinor;
            // GreaterThanOrEqual includes the boundary, so version 4.6 itself, and every later
            // version, gets LocalICAClient46.
            localICAClient = version.GreaterThanOrEqual(MajorMinorVersion.WI46) ? new LocalICAClient46(this) : new LocalICAClient(this);
            icaWebClient = new ICAWebClient(this);
            javaClient = new JavaClient(this);
            rdpWebClient = new RDPWebClient(this);
            // The connection type switches at 4.5, so a 4.5 configuration has the newer connection
            // settings but still the older local client type.
            clientConnectionConfiguration = version.GreaterThanOrEqual(MajorMinorVersion.WI45) ? new ClientConnectionConfiguration45() : new ClientConnectionConfiguration();
            // The flag is set only after localICAClient holds its version-specific instance, so it
            // lands on the object that LocalICAClientConfig exposes.
            localICAClient.Default = true;
        }

        internal override Client DefaultClient
        {
            // The override reads and writes the inherited defaultClient field directly.
            get { return defaultClient; }
            set { defaultClient = value; }
        }

        public ILocalICAClient LocalICAClientConfig { get { return localICAClient; } }
        public IICAWebClient ICAWebClientConfig { get { return icaWebClient; } }
        public IJavaClient JavaClientConfig { get { return javaClient; } }
        public IRDPWebClient RDPWebClientConfig { get { return rdpWebClient; } }
        public IClientConnectionConfiguration ClientConnectionConfiguration { get { return clientConnectionConfiguration; } }

        public bool AutoFallBackToJavaClient
        {
            get { return autoFallBackToJavaClient; }
            set { autoFallBackToJavaClient = value; }
        }

        public bool LegacyClientSupportEnabled
        {
            get { return legacyClientSupportEnabled; }
            set { legacyClientSupportEnabled = value; }
        }

        public bool AllowCustomizeClients
        {
            get { return allowCustomizeClients; }
            set { allowCustomizeClients = value; }
        }
    }

    /// <summary>
    /// The client offered for streamed delivery: the streaming client, in its 4.6 type from 4.6 on.
    /// </summary>
    public class StreamingClientDeploymentConfiguration : ClientDeploymentConfiguration, IStreamingClientDeploymentConfiguration
    {
        private RADEClient radeClient;

        public StreamingClientDeploymentConfiguration(IConfiguration parentConfig)
        {
            // The same boundary rule as the remote clients applies: version 4.6 or later gets
            // RADEClient46.
            radeClient = parentConfig.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46) ? new RADEClient46(this) : new RADEClient(this);
            // The streaming client is the only client here, so it is made the default.
            radeClient.Default = true;
        }

        internal override Client DefaultClient
        {
            get { return defaultClient; }
            set { defaultClient = value; }
        }

        public IRADEClient RADEClientConfig { get { return radeClient; } }
    }
}
