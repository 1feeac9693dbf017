using Obrotro.WI.Configuration.Client;

namespace Obrotro.WI.Configuration
{
    /// <summary>
    /// A stack of checkpoints over a configuration: edits go to the newest checkpoint, Commit folds it
    /// into the one below (into the base itself at the bottom), Rollback drops it.
    /// </summary>
    public interface ITransaction
    {
        IConfiguration Configuration { get; }
        void CreateCheckpoint();
        bool Commit();
        bool Rollback();
        int Depth { get; }
    }

    public interface ITransaction<T> : ITransaction where T : IConfiguration
    {
        new T Configuration { get; }
    }

    /// <summary>
    /// A transaction over a PNAgent site that also carries one of its client configurations.
    /// </summary>
    public interface IPNATransaction : ITransaction<IPNAConfiguration>
    {
        IPNAClientConfiguration ClientConfiguration { get; }
    }
}

namespace Obrotro.WI.Configuration.Client
{
    /// <summary>
    /// The clients a site offers for remote (ICA or RDP) application delivery.
    /// </summary>
    public interface IRemoteClientDeploymentConfiguration
    {
        ILocalICAClient LocalICAClientConfig { get; }
        IICAWebClient ICAWebClientConfig { get; }
        IJavaClient JavaClientConfig { get; }
        IRDPWebClient RDPWebClientConfig { get; }
        bool AutoFallBackToJavaClient { get; set; }
        bool LegacyClientSupportEnabled { get; set; }
        bool AllowCustomizeClients { get; set; }
        IClientConnectionConfiguration ClientConnectionConfiguration { get; }
    }

    /// <summary>
    /// The client a site offers for streamed application delivery.
    /// </summary>
    public interface IStreamingClientDeploymentConfiguration
    {
        IRADEClient RADEClientConfig { get; }
    }
}

namespace Obrotro.WI.Configuration.Logging
{
    /// <summary>
    /// How often the site writes a repeated log entry.
    /// </summary>
    public interface IDiagnosticLogging
    {
        int DuplicateLogInterval { get; set; }
        int DuplicateLogLimit { get; set; }
    }
}
