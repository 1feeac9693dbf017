/*
 * Declares the contracts for site and PNAgent client configurations, along with the enums they
 * use. Every configuration interface derives from IConfigurationBase, which carries import, export
 * and defaults. Site configurations go through IConfiguration, which adds farms, routing, logging
 * and global network settings. The versioned interfaces form inheritance chains, each step adding
 * members to the one before, so code holding IPNAConfiguration50 also reaches every member of 46,
 * 42 and IPNAConfiguration. Several enums give one value two names, which matters when values are
 * stored or printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration
{
    /// <summary>
    /// What a site configuration and a PNAgent client configuration share: they are read from and
    /// written to their configuration text, and know their version, type and technology.
    /// </summary>
    public interface IConfigurationBase
    {
        SiteType Type { get; }
        IVersion Version { get; }
        SiteTechnology Technology { get; }
        void DefaultConfiguration();
        /// <summary>
        /// There are two import overloads; the second lets the caller choose whether obsolete
        /// settings are removed, and the interface does not fix which choice the first overload
        /// makes.
        /// </summary>
        void ImportConfiguration(string configData);
        void ImportConfiguration(string configData, bool removeObsoleteSettings);
        void ExportConfiguration(out string configData);
    }

    public interface IConfiguration : IConfigurationBase
    {
        CultureInfo DefaultLocale { get; set; }
        IGlobalConfiguration GlobalConfig { get; }
        IMPSFarmConfig CreateMPSFarmConfig();
        /// <summary>
        /// Farm configurations are exposed as an untyped IEnumerable with a setter, so callers must
        /// cast each item themselves.
        /// </summary>
        IEnumerable MPSFarmConfigs { get; set; }
        IConnectionRoutingPolicy DMZRoutingPolicy { get; }
        IClientProxyPolicy ClientProxyPolicy { get; }
        IDiagnosticLogging DiagnosticLogging { get; }
        IApplicationDeploymentConfiguration ApplicationDeployment { get; }
    }

    public interface IGlobalConfiguration
    {
        int NumberOfPooledSockets { get; set; }
        int NetworkTimeout { get; set; }
        long NetworkTimeoutMillis { get; set; }
        int NetworkRetries { get; set; }
        bool SocketPooling { get; set; }
        SSLConnectionMode RequestClientSSLMode { get; set; }
        bool TrustClientSuppliedAddresses { get; set; }
        MPSAddressingType MPSAddressResolutionType { get; set; }
        MultiFarmAuthMode MultiFarmAuthenticationMode { get; set; }
    }

    public interface IMajorMinorVersion
    {
        string Version { get; }
        bool Equal(IMajorMinorVersion ver);
        bool NotEqual(IMajorMinorVersion ver);
        bool GreaterThan(IMajorMinorVersion ver);
        bool LessThan(IMajorMinorVersion ver);
        bool GreaterThanOrEqual(IMajorMinorVersion ver);
        bool LessThanOrEqual(IMajorMinorVersion ver);
    }

    public interface IMCMConfiguration : IConfiguration
    {
        IBrandingConfiguration BrandingConfiguration { get; set; }
        IMCMUIConfiguration UIConfiguration { get; set; }
        bool KioskMode { get; set; }
    }

    /// <summary>
    /// Adds no members, so anything typed as this offers exactly the IMCMConfiguration members; the
    /// same holds for IWIConfiguration46 over IWIConfiguration45.
    /// </summary>
    public interface IMCMConfiguration45 : IMCMConfiguration
    {
    }

    public interface IPNAClientConfiguration : IConfigurationBase
    {
        string Name { get; set; }
        ILogon LogonConfig { get; }
        IUserInterface UIConfig { get; }
        IShortcutDisplay ShortcutDisplayConfig { get; }
        IDesktopIntegration DIConfig { get; }
        ISession SessionConfig { get; }
        IConfigurationSource ConfigSource { get; }
        IRequests RequestConfig { get; }
        IReconnect ReconnectConfig { get; }
        IShortcutRemoval ShortcutRemovalConfig { get; }
        bool UseHTTPS { get; set; }
        IFailover FailoverConfig { get; }
        IChangePassword ChangePassword { get; }
    }

    public interface IPNAConfiguration : IConfiguration
    {
        IAuthenticationConfiguration AuthenticationConfiguration { get; }
        bool LocalConfigCheckDisabled { get; set; }
        int MaxRequestBytes { get; set; }
        void RecordWriteError();
        System.Collections.IEnumerable ClientConfigurations { get; }
        IPNAClientConfiguration GetClientConfiguration(string name);
        void AddClientConfiguration(IPNAClientConfiguration clientConfig);
        void RemoveClientConfiguration(IPNAClientConfiguration clientConfig);
        /// <summary>
        /// Client configurations are fetched, renamed and listed by name, and the list is untyped
        /// like the farm list.
        /// </summary>
        void RenameClientConfiguration(String oldName, String newName);
        bool UpdateFromClients();
    }

    public interface IPNAConfiguration42 : IPNAConfiguration
    {
        bool EnableFileTypeAssociation { get; set; }
    }

    public interface IPNAConfiguration46 : IPNAConfiguration42
    {
        ChangePasswordMethod ChangePasswordMethod { get; set; }
    }

    public interface IPNAConfiguration50 : IPNAConfiguration46
    {
        IClearTypeRemotingConfiguration ClearTypeRemotingConfiguration { get; set; }
    }

    public interface IVersion
    {
        string Version { get; }
        IMajorMinorVersion MajorMinor { get; }
        bool Malformed { get; }
        /// <summary>
        /// CompareTo has IComparable's signature, but IVersion does not inherit IComparable, so
        /// sorting code that needs that interface cannot rely on this declaration alone.
        /// </summary>
        int CompareTo(Object obj);
    }

    public interface IWIConfiguration : IConfiguration
    {
        IBrandingConfiguration BrandingConfiguration { get; set; }
        IWIUIConfiguration UIConfiguration { get; set; }
        IAuthenticationConfiguration AuthenticationConfiguration { get; }
        IWorkspaceControlConfiguration WorkspaceControlConfiguration { get; }
        bool AllowCustomizeSettings { get; set; }
        bool KioskMode { get; set; }
    }

    public interface IWIConfiguration45 : IWIConfiguration
    {
        IAccountSelfServiceConfiguration AccountSelfServiceConfiguration { get; }
        bool EnablePassthroughURLs { get; set; }
        int WebSessionTimeout { get; set; }
        int MinimumWebSessionTimeout { get; }
    }

    public interface IWIConfiguration46 : IWIConfiguration45
    {
    }

    public interface IWIConfiguration50 : IWIConfiguration46
    {
        IClearTypeRemotingConfiguration ClearTypeRemotingConfiguration { get; set; }
    }

    public enum MPSAddressingType
    {
        LocalhostIfBehindNFUSE,
        DNSPort,
        DNS,
        IPV4,
        IPV4Port,
        /// <summary>
        /// IP and IPPort are aliases, so IP equals IPV4 (3) and IPPort equals IPV4Port (4);
        /// DomainName then continues from IPPort at 5, and Advanced is 6.
        /// </summary>
        IP = IPV4,
        IPPort = IPV4Port,
        DomainName,
        Advanced
    }

    public enum MultiFarmAuthMode
    {
        /// <summary>
        /// No values are given explicitly: CredentialPassthrough is 0 and PrimaryConfigOnly is 4,
        /// so reordering the members changes the number each one stands for.
        /// </summary>
        CredentialPassthrough,
        All,
        Primary,
        Any,
        PrimaryConfigOnly
    }

    /// <summary>
    /// Unknown is 0 (SiteTechnologyStrings.FromInt takes 0 as Unknown without a lookup); OTHER is a
    /// stored code that is not known, which FromInt gives as Bad. Wing (047's local site) and
    /// XenApp (the site whose methods 106 lists) are one site.
    /// </summary>
    public enum SiteTechnology
    {
        Unknown = 0,
        ASP,
        JSP,
        Wing,
        XenApp = Wing,
        /// <summary>
        /// WISP follows XenApp, which equals Wing (3), so WISP is 4; likewise Azure follows OTHER
        /// (5) and is 6, up to StreamedDesktop at 10. Inserting a member shifts every later code.
        /// </summary>
        WISP,
        Bad,
        OTHER = Bad,
        Azure,
        None,
        PNAgent,
        Secure,
        StreamedDesktop
    }

    public enum SSLConnectionMode
    {
        Prohibited,
        Any,
        On,
        RequireGovCiphers,
        /// <summary>
        /// SSLAll, TLSGov and DetectAll repeat On (2), RequireGovCiphers (3) and Any (1).
        /// Enum.ToString on a shared value may return either name, so compare values rather than
        /// names.
        /// </summary>
        SSLAll = On,
        TLSGov = RequireGovCiphers,
        DetectAll = Any
    }
}
