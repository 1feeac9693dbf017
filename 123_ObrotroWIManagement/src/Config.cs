using System;
using System.Collections.Generic;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management.Provider;
using Obrotro.WI.Management.Deployer;

namespace Obrotro.WI.Management
{
    /// <summary>
    /// The values are explicit, and Undefined = 0 is what an unset field holds.
    /// </summary>
    public enum ConfigurationType
    {
        Undefined = 0,
        WI = 1,
        PNA = 2,
        PNA_CLIENT = 3,
        MCM = 4,
        // The names the remote providers give the same stored types: a site's own configuration
        // (web, PNAgent common, console) and a PNAgent client configuration.
        SiteConfiguration = WI,
        Web = WI,
        DesktopViewerConfiguration = PNA,
        WebCommon = PNA,
        PNAConfiguration = PNA_CLIENT,
        Client = PNA_CLIENT,
        DesktopConfiguration = MCM,
        Console = MCM
    }

    /// <summary>
    /// The implicit values start at 0, so an unset State reads as Intact, and reordering the
    /// members renumbers them.
    /// </summary>
    public enum State
    {
        Intact,
        Upgraded,
        Misconfigured,
        Unconfigured,
        // The names the configurable sites and groups give these states: a site as it should be,
        // one with a newer version beside it, one whose version is not supported, one never
        // configured; a group is VALID, BROKEN, or NONE when none of its sites is valid yet.
        None = Intact,
        VALID = Intact,
        UpgradedSite = Upgraded,
        UNKNOWN = Upgraded,
        UnsupportedVersion = Misconfigured,
        BROKEN = Misconfigured,
        MarlinSite = Unconfigured,
        NONE = Unconfigured,
        // The names the console extension gives the same states.
        Normal = Intact,
        Ok = Intact,
        Connected = Intact,
        Modifiable = Intact,
        Accepted = Intact,
        PresentOnServer = Intact,
        IdleNeedsUpgrade = Upgraded,
        Offline = Misconfigured,
        New = Unconfigured,
        NotFound = Unconfigured
    }

    /// <summary>
    /// Likewise, Success is 0 and is the value of an unset StatusCode.
    /// </summary>
    public enum StatusCode
    {
        Success,
        Failure,
        AlreadyInGroup,
        BadConfiguration,
        IMAFailure,
        ObjectDeleted,
        // What the Configuration Service answers when it hands out its administration object.
        InsufficientPrivileges,
        SUCCESS = Success,
        INSUFFICIENT_PRIVILEGES = InsufficientPrivileges
    }

    /// <summary>
    /// Members shared by single sites and site groups, which IConfigurableSite and
    /// IConfigurableGroup extend.
    /// </summary>
    public interface IConfigurable
    {

        /// <summary>
        /// Technology of the site. EG, ASP, JSP, WISP
        /// </summary>
        SiteTechnology Technology
        {
            get;
        }

        /// <summary>
        /// Type of the site EG, PNA, MCM, WI
        /// </summary>
        SiteType Type
        {
            get;
        }

        /// <summary>
        /// Site Display Name
        /// </summary>
        string CompoundDisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Site Version
        /// </summary>
        IVersion Version
        {
            get;
        }
            
        /// <summary>
        /// State of the site configuration.
        /// </summary>
        State State
        {
            get;
        }

        /// <summary>
        /// AuthPoint of the site.
        /// </summary>
        IAuthPoint AuthPoint
        {
            get;
        }

        /// <summary>
        /// Owning Provider object
        /// </summary>
        IConfigurableProvider Provider
        {
            get;
        }

        IConfigurableProvider SourceUpgradeProvider
        {
            get;
        }

        /// <summary>
        /// Read-only here. ISiteProvider exposes a flag of the same name at provider level.
        /// </summary>
        bool CanBeGrouped
        {
            get;
        }

        IConfiguration Configuration
        {
            get;
        }

        IConfigurationSource ConfigurationSource
        {
            get;
        }

        void UpgradeConfiguration();
        bool PendingReloadConfiguration
        {
            get;
            set;
        }
        List<IConfigurableSite> GetGroupCompatibleSites();
        IConfigurableGroup ParentGroup
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A single site, adding deployment, URLs and group creation to IConfigurable.
    /// </summary>
    public interface IConfigurableSite : IConfigurable
    {
        string ComponentId
        {
            get;
        }

        /// <summary>
        /// Corresponding Deployment object
        /// </summary>
        ISiteDeployment Deployer
        {
            get;
        }

        /// <summary>
        /// Reload the configuration of this site from the infrastructure.
        /// Please call this member only if the site source is the infrastructure.
        /// </summary>
        bool RequestReloadConfiguration();

        /// <summary>
        /// Login URL
        /// </summary>
        string LoginUrl
        {
            get;
        }

        /// <summary>
        /// Update URL
        /// </summary>
        string UpdateUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the new group as IConfigurableGroup. ISiteProvider.CreateGroup is the
        /// provider-level counterpart.
        /// </summary>
        IConfigurableGroup CreateGroup( string groupName );
        IList<IConfigurableProvider> AllProviders
        {
            get;
        }

        System.Collections.IEnumerable GetCompatibleGroups();
    }

    /// <summary>
    /// A group of sites. AddSite, RemoveSite and Sites manage its members.
    /// </summary>
    public interface IConfigurableGroup : IConfigurable
    {

        string UniqueId
        {
            get;
        }
        void AddSite(IConfigurableSite iSite);
        void RemoveSite(IConfigurableSite iSite);

        System.Collections.IEnumerable Sites
        {
            get;
        }
    }

    /// <summary>
    /// Where configuration is read from: service hosts, their port and transport, and an SSL relay
    /// host and port.
    /// </summary>
    public interface IConfigurationSource
    {
        string[] Services
        {
            get;
            set;
        }

        int ServicePort
        {
            get;
            set;
        }

        Obrotro.WI.Configuration.Routing.Server.XMLServiceTransport TransportType
        {
            get;
            set;
        }

        string SSLRelayHost
        {
            get;
            set;
        }

        int SSLRelayPort
        {
            get;
            set;
        }
        bool Local
        {
            get;
            set;
        }
        bool Remote
        {
            get;
            set;
        }

    }
}
