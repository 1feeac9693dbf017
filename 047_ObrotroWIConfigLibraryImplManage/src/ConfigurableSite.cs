using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management.Remote;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Deployer;
using Obrotro.WI.Management.Provider;

namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    //###########################################################################
    //###########################################################################
    public class ConfigurableSite : IConfigurableSite
    {
        public const string ReloadConfigHttpHeader = "X-Obrotro-ReloadConfiguration";
        internal const string RELOAD_CONFIG_SCRIPT_NAME_ASPX = "reloadConfiguration.aspx";
        internal const string RELOAD_CONFIG_SCRIPT_NAME_JSP = "reloadConfiguration.jsp";

        private ISiteDeployment m_Deployment;
        private SiteType m_SiteType;
        private SiteTechnology m_SiteTechnology;
        private State m_State;
        private IVersion m_Version;
        private string m_ComponentId;
        private IConfigurableGroup m_ParentGroup;
        private bool m_PendingReloadConfiguration;
        private bool m_IsAvailable;
        private IAuthPoint m_authPoint;
        /// <summary>
        /// Sorted by ProviderKey, version first and then farm id, so Values[0] is always the oldest
        /// provider and, with two, Values[1] the newer. UpgradeConfiguration, SourceUpgradeProvider
        /// and UpdateSiteState rely on this order.
        /// </summary>
        private SortedList<ProviderKey, IConfigurableProvider> m_AllProviders = new SortedList<ProviderKey, IConfigurableProvider>();

        //#######################################################################
        public ConfigurableSite(WIManagement siteManagement, string componentId, SiteType type, SiteTechnology tech, IVersion version, IAuthPoint authPoint)
        {
            m_ComponentId = componentId;
            m_SiteType = type;
            m_SiteTechnology = tech;
            m_Version = version;
            m_State = State.None;
            m_authPoint = authPoint;
        }

        //#######################################################################
        internal void SetDeployer(ISiteDeployment deployer)
        {
            // this function is only called when the IConfigurableSite is added.
            m_Deployment = deployer;
        }

        //#######################################################################
        internal void SetParentGroup(IConfigurableGroup parent)
        {
            m_ParentGroup = parent;
            // Recomputes state, because a single provider without configuration counts as
            // MarlinSite only when there is no parent group.
            UpdateSiteState(null);
        }

        //#######################################################################
        private ISiteProvider getConfiguredProvider()
        {
            ISiteProvider provider = null;

            // Provider is non-null only for a single provider in state None or MarlinSite;
            // otherwise one is picked from all providers.
            if (Provider == null)
            {
                int count = AllProviders.Count;
                if (count == 0)
                {
                    provider = null;
                }
                else
                {
                    // find a provider with configuration
                    foreach (ISiteProvider p in AllProviders)
                    {
                        // The loop does not stop at the first match, so the last configured
                        // provider in key order, the newest configured one, is chosen.
                        if (p.HasConfiguration)
                        {
                            provider = p;
                        }
                    }

                    // if no provider of all provider has config, then return the most recent version
                    if (provider == null)
                    {
                        provider = (ISiteProvider)AllProviders[count-1];
                    }
                }
            }
            else
            {
                // otherwise return this provider
                provider = (ISiteProvider)Provider;
            }
            return provider;

        }

        //#######################################################################
        // IConfigurableSite properties
        public string CompoundDisplayName
        {
            get
            {
                // Format is desired: orangename (component id) - e.g. Examplefarm@203.0.113.10:8080 (ZAP)
                string displayName = String.Empty;

                // For sites, use the provider's name if Admin's name is not available.
                ISiteProvider prov = this.getConfiguredProvider();

                // need to test both provider & deployment for null.
                // e.g. when no provider for a particular version of site, use the first available provider.
                //      will switch to another provider when user change to another version of site.
                string nick = (prov == null) ? null : prov.DisplayName;
                string name = (m_Deployment == null) ? null : m_Deployment.DisplayName;

                // Trimmed before comparing, so " Sales" and "Sales" count as equal and are shown
                // once.
                nick = (nick == null) ? String.Empty : nick.Trim();
                name = (name == null) ? String.Empty : name.Trim();

                // if both names are empty, set it to login url.
                if ((nick == String.Empty) && (name == String.Empty))
                {
                    // LoginUrl may be null, hence the ?? at the return.
                    displayName = this.LoginUrl;
                }
                else if (nick.Equals(name))
                {
                    // don't duplicate the display text when they happen to be equal
                    // set it to orange name only
                    displayName = name;
                }
                else
                {
                    // Example: deployment "Sales" and provider "Farm1" give "Sales (Farm1)"; if
                    // only one is non-empty, that one is shown.
                    displayName = (nick == String.Empty) ? name : (name == String.Empty) ? nick : name + " (" + nick + ")";
                }

                return displayName ?? String.Empty;
            }
            set
            {
                // The same name goes to the deployment and every provider, so afterwards the
                // getter shows it once.
                if (m_Deployment != null)
                {
                    m_Deployment.DisplayName = value;
                }
                foreach (IConfigurableProvider prov in AllProviders)
                {
                    prov.DisplayName = value;
                }
            }
        }

        //#######################################################################
        public SiteTechnology Technology
        {
            get
            {
                return m_SiteTechnology;
            }
        }

        //#######################################################################
        public State State
        {
            get
            {
                return m_State;
            }
        }

        //#######################################################################
        public string LoginUrl
        {
            get
            {
                string url = null;
                // The deployment wins for the login URL; UpdateUrl always comes from the
                // configured provider.
                if (m_Deployment != null)
                {
                    url = m_Deployment.LoginURL;
                }
                else
                {
                    ISiteProvider provider = this.getConfiguredProvider();
                    if (provider != null)
                    {
                        url = provider.LoginURL;
                    }
                }
                return url;
            }
        }

        //#######################################################################
        public string UpdateUrl
        {
            get
            {
                string url = null;
                ISiteProvider provider = this.getConfiguredProvider();
                if (provider != null)
                {
                    url = provider.UpdateURL;
                }
                return url;
            }
            set
            {
                ISiteProvider provider = this.getConfiguredProvider();
                if (provider != null)
                {
                    provider.UpdateURL = value;
                }
            }
        }

        //#######################################################################
        public bool RequestReloadConfiguration()
        {
            // Automatically take effect for Local case.
            if (ConfigurationSource.Local)
            {
                // Local configuration needs no request. ConfigurationSource must not be null, or
                // the check above throws.
                return true;
            }

            // For Remote case, send a ReloadConfiguration request to the same URL
            bool isReloadSuccess = false;
            string url = UpdateUrl;

            HttpWebResponse response = null;
            // A URL that fails validation is never requested and yields false.
            if (IsValidUpdateUrl(url))
            {
                try
                {
                    // Success means the response carries ReloadConfigHttpHeader, whatever the
                    // body. An HTTP error status makes GetResponse throw, and the catch turns that
                    // into false.
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    // The connection is not kept open for reuse after this single request.
                    request.KeepAlive = false;
                    request.UserAgent = "Obrotro ASC (" + String.Empty + ")";
                    response = (HttpWebResponse)request.GetResponse();
                    isReloadSuccess = response.Headers[ReloadConfigHttpHeader] != null ? true : false;
                }
                catch
                {
                    isReloadSuccess = false;
                }
                finally
                {
                    if (response != null)
                    {
                        // Closing releases the connection whether the reload succeeded, lacked the
                        // header or threw.
                        response.Close();
                    }
                }
            }

            return isReloadSuccess;
        }

        //#######################################################################
        private static bool IsValidUpdateUrl(string uriStr)
        {
            if (String.IsNullOrEmpty(uriStr))
            {
                return false;
            }

            bool validity = false;
            Uri uri = null;
            if (Uri.TryCreate(uriStr, UriKind.Absolute, out uri)
                && uri.IsWellFormedOriginalString()
                && Uri.CheckSchemeName(uri.Scheme) // CY64135, Addressed Fortify Vuln.Uri Built from Potentially Untrusted Sources
                && Uri.CheckHostName(uri.Host) != UriHostNameType.Unknown) // CY64135, Addressed Fortify Vuln.Uri Built from Potentially Untrusted Sources
            {
                if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    // A bare root path has the single segment "/", so at least two segments are
                    // needed.
                    if (uri.Query.Length == 0 && uri.Segments.Length > 1)
                    {
                        string lastSegment = uri.Segments[uri.Segments.Length - 1];
                        if (lastSegment == RELOAD_CONFIG_SCRIPT_NAME_ASPX ||
                            lastSegment == RELOAD_CONFIG_SCRIPT_NAME_JSP)
                        {
                            validity = true;
                        }
                    }
                }
            }
            return validity;
        }

        //#######################################################################
        // IConfigurableSite properties
        public bool PendingReloadConfiguration
        {
            get
            {
                return m_PendingReloadConfiguration;
            }
            set
            {
                m_PendingReloadConfiguration = value;
            }
        }

        //#######################################################################
        public IConfigurationSource ConfigurationSource
        {
            get
            {
                IConfigurationSource source = null;
                if (m_Deployment != null)
                {
                    // deployment is current version no matter what happened to providers
                    // configuration source is how people deploy sites
                    source = m_Deployment.ConfigurationSource;
                }
                else
                {
                    // should never get here!  If we do, we have no deployment & no providers!
                    // being robust - without deployment or providers we at least have some kind of
                    // default source
                    ISiteProvider provider = this.getConfiguredProvider();
                    if (provider != null)
                    {
                        source = provider.ConfigurationSource;
                    }
                }
                return source;
            }
        }

        //#######################################################################
        public void UpgradeConfiguration()
        {
            if (m_State != State.UpgradedSite)
            {
                throw new InvalidOperationException("Site is not in an upgraded state.");
            }

            // By key order the source is the older provider and the target the newer.
            // Configuration is copied before the source is deleted; in the other order the source
            // configuration would be gone before the copy.
            IConfigurableProvider sourceProvider = m_AllProviders.Values[0];
            IConfigurableProvider targetProvider = m_AllProviders.Values[1];

            RemoteSiteProvider.CopyConfigurations(sourceProvider, targetProvider, true, true);
            sourceProvider.Delete();

        }

        //#######################################################################
        public IConfigurableGroup CreateGroup(string name)
        {
            // Callable only while Provider is a RemoteSiteProvider; otherwise rp is null.
            RemoteSiteProvider rp = Provider as RemoteSiteProvider;
            IGroupProvider gp = rp.CreateGroup(name);
            return WIManagement.GetInstance().GetConfigurableGroup(gp);
        }

        //#######################################################################
        // Only sites that are not grouped can be added to a group.
        // Since we always return a list of ungrouped sites, all sites must
        // be grouppable.
        // With multiple versions of sites, we need to keep this method, override
        // it with site-specific (site version specific?) implementation
        public bool CanBeGrouped
        {
            get
            {
                bool grouped = false;
                ISiteProvider sp = Provider as ISiteProvider;
                if (sp != null)
                {
                    grouped = sp.CanBeGrouped;
                }
                return grouped;
            }
        }

        //#######################################################################
        // IConfigurableSite properties
        public IConfigurableProvider Provider
        {
            get
            {
                IConfigurableProvider provider = null;
                // Null with zero or several providers, or in any state other than None and
                // MarlinSite; callers then need SourceUpgradeProvider or AllProviders.
                if (m_State == State.None || m_State == State.MarlinSite)
                {
                    if (m_AllProviders.Count == 1)
                    {
                        provider = m_AllProviders.Values[0];
                    }
                }
                return provider;
            }
        }

        //#######################################################################
        public IConfigurableProvider SourceUpgradeProvider
        {
            get
            {
                if (m_State != State.UpgradedSite)
                {
                    throw new InvalidOperationException("Site is not in an upgraded state.");
                }
                // The oldest provider by key order.
                return m_AllProviders.Values[0];
            }
        }

        //#######################################################################
        public IVersion Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        //#######################################################################
        public SiteType Type
        {
            get { return m_SiteType; }
        }

        //#######################################################################
        public IConfiguration Configuration
        {
            get
            {
                IConfiguration siteConfig = null;
                // Any exception reading the configuration yields null, the same as having no
                // single provider.
                if (Provider != null)
                {
                    try
                    {
                        siteConfig = Provider.SiteConfiguration;
                    }
                    catch
                    {
                        // This exception will always happen for XenApp 6.5 sites.
                        // This is a no-op since all sites are expected to be configurable.
                    }
                }
                return siteConfig;
            }
        }

        //#######################################################################
        public IAuthPoint AuthPoint
        {
            get
            {
                return m_authPoint;
            }
        }

        //#######################################################################
        public ISiteDeployment Deployer
        {
            get
            {
                return m_Deployment;
            }
        }

        //#######################################################################
        public IConfigurableGroup ParentGroup
        {
            get
            {
                return m_ParentGroup;
            }
            set
            {
                // Unlike SetParentGroup, this setter leaves the state unchanged.
                m_ParentGroup = value;
            }
        }

        //#######################################################################
        public IEnumerable GetCompatibleGroups()
        {
            ArrayList list = new ArrayList();
            ISiteProvider sp = Provider as ISiteProvider;
            // A site without a single provider gets an empty list.
            if (sp != null)
            {
                foreach (IConfigurableGroup group in WIManagement.GetInstance().Groups)
                {
                    IGroupProvider gp = group.Provider as IGroupProvider;
                    if (sp.CanBeGroupedWith(gp))
                    {
                        list.Add(group);
                    }
                }
            }
            return list;
        }

        //#######################################################################
        public List<IConfigurableSite> GetGroupCompatibleSites()
        {
            List<IConfigurableSite> sites = new List<IConfigurableSite>();
            ISiteProvider sp = Provider as ISiteProvider;
            if (sp != null)
            {
                foreach (IConfigurableSite site in WIManagement.GetInstance().UngroupedSites)
                {
                    ISiteProvider otherSp = site.Provider as ISiteProvider;
                    if (sp.CanBeGroupedWith(otherSp))
                    {
                        sites.Add(site);
                    }
                }
            }
            return sites;
        }

        //#######################################################################
        // There is no concept of unique id for sites - they have a component id!
        public string ComponentId
        {
            get
            {
                return m_ComponentId;
            }
        }

        //#######################################################################
        internal class ProviderKey : IComparable
        {
            private string m_farmId;
            private IVersion m_version;

            /// <summary>
            /// FarmId defaults to empty so CompareTo, Equals and GetHashCode never meet a null farm
            /// id; version is required.
            /// </summary>
            internal ProviderKey(string farmId, IVersion version)
            {
                if (version == null)
                {
                    throw new ArgumentNullException("version");
                }
                m_farmId = farmId == null ? String.Empty : farmId;
                m_version = version;
            }
            internal string FarmId
            {
                get { return m_farmId; }
            }

            internal IVersion Version
            {
                get { return m_version; }
            }

            public override bool Equals(object obj)
            {
                ProviderKey key = obj as ProviderKey;
                return key != null && ((Version.Equals(key.Version)) && (FarmId == key.FarmId));
            }

            public override int GetHashCode()
            {
                return FarmId.GetHashCode() ^ Version.GetHashCode();
            }

            public int CompareTo(Object obj)
            {
                ProviderKey key = obj as ProviderKey;
                if (key == null)
                {
                    return 1;
                }
                // Version orders first and farm id only breaks ties: (4.5, "B") sorts before (5.0,
                // "A"). Anything that is not a ProviderKey sorts before this key.
                int result = Version.CompareTo(key.Version);
                if (result == 0)
                {
                    result = FarmId.CompareTo(key.FarmId);
                }
                return result;
            }
        }

        internal void AddProvider(ISiteProvider newProvider)
        {
            string farmId = null;

            if (newProvider is RemoteSiteProvider)
            {
                // Only remote providers carry a farm id; others key on version with an empty farm
                // id, so two of them with one version share a key.
                farmId = (newProvider as RemoteSiteProvider).FarmId;
            }

            ProviderKey key = new ProviderKey(farmId, newProvider.Version);

            // CY67022: Delete the configured BETA sites when discover "Local" RTM.
            if (m_Deployment != null && this.m_Deployment.ConfigurationSource.Local && newProvider.ConfigurationSource.Remote)
            {
                // With a Local deployment, a Remote provider is deleted and never stored, so it
                // neither counts towards the state nor appears in AllProviders.
                newProvider.Delete();
                return;
            }

            // Indexer assignment replaces a provider with the same version and farm id, so
            // rediscovering a provider does not add a second entry.
            m_AllProviders[key] = newProvider;
            UpdateSiteProperties(newProvider);
            UpdateSiteState(newProvider);
        }

        private void UpdateSiteProperties(IConfigurableProvider newProvider)
        {
            if (m_Deployment == null)
            {
                IVersion newVersion = newProvider.Version;
                // Only without a deployment does the newest major.minor seen decide Version,
                // Technology and Type; with a deployment they stay as constructed. Version must be
                // non-null here.
                if (newVersion.MajorMinor.GreaterThan(Version.MajorMinor))
                {
                    m_Version = newVersion;
                    m_SiteTechnology = newProvider.Technology;
                    m_SiteType = newProvider.WISiteType;
                }
            }
        }

        //#######################################################################
        // An RTM Local site is State.None
        // 2 providers ==> sites are upgraded, the site is State.UpgradedSite
        // Configured RTM Local sites are State.None even thought.
        //          they don't have a deployment.
        // Unconfigured RTM Marlin sites state are State.MarlinSite (46004, 46005)
        //
        // Transition is the same for a group as a single site,
        // just know that when the group is Upgraded, the User must supply which
        // sites will make up the upgraded group.
        // The WI Admin UI will take care of creating a new group, for each site in the
        // existing immutable group, with a name whether it is new or upgraded.
        // This provides WI Admin the flexibility in how to prepopulate the UI
        // when the group is added to the Management database.
        //
        private void UpdateSiteState(IConfigurableProvider newProvider)
        {
            // non-supported versions are state = error
            if (newProvider != null && !WIManagement.IsSupportedVersion(newProvider.Version))
            {
                // The provider has already been stored by AddProvider; only the state reflects
                // that it is unsupported.
                m_State = State.UnsupportedVersion;
                return;
            }

            switch (m_AllProviders.Count)
            {
                case 0:
                    m_State = State.None; // there are no providers (this is not expected)
                    break;
                case 1:
                    // if this is a marlin site (no config) but it has no parentGroup
                    // then it is an unconfigured marlin site so we should set the state correctly
                    if (!WIManagement.IsSupportedVersion(m_AllProviders.Values[0].Version))
                    {
                        m_State = State.UnsupportedVersion; // the only provider is of a non-supported version
                    }
                    else if (m_AllProviders.Values[0].HasConfiguration || ParentGroup != null)
                    {
                        m_State = State.None; // if there's one provider (and it has a config, or is a grouped site) assume nothing is happening
                    }
                    else
                    {
                        m_State = State.MarlinSite; // if it doesn't have a config, and has no parent group, then it is a marlin site
                    }
                    break;
                case 2:
                    // if the technology and sitetype match and MajorMinorVersion has upgraded we need to inform
                    // the client so it can ask the user what to do if we're dealing with a site
                    IConfigurableProvider sourceProvider = m_AllProviders.Values[0];
                    IConfigurableProvider targetProvider = m_AllProviders.Values[1];
                    // Two providers that are not a recognised upgrade pair are reported as
                    // UnsupportedVersion.
                    m_State = IsUpgraded(sourceProvider, targetProvider) ? State.UpgradedSite : State.UnsupportedVersion;
                    break;
                default:
                    m_State = State.UnsupportedVersion; // > 2 providers should never happen and is unsupported
                    break;
            }
        }

        //#######################################################################
        private bool IsUpgraded(IConfigurableProvider sourceProvider, IConfigurableProvider targetProvider)
        {
            bool isUpgraded = false;
            if (sourceProvider.Technology == targetProvider.Technology &&
                sourceProvider.WISiteType == targetProvider.WISiteType)
            {
                IMajorMinorVersion sourceMajorMinorVersion = sourceProvider.Version.MajorMinor;
                IMajorMinorVersion targetMajorMinorVersion = targetProvider.Version.MajorMinor;
                // Upgrade needs matching technology and site type and a strictly newer target.
                // Examples: 4.5 to 5.0 and 4.0 to 4.6 are upgrades; 4.0 to 5.0, 4.6 to 4.5 and 5.0
                // to anything are not.
                if (sourceMajorMinorVersion.GreaterThanOrEqual(targetMajorMinorVersion))
                {
                    isUpgraded = false;
                }
                else if (MajorMinorVersion.WI40.Equal(sourceMajorMinorVersion)
                         || MajorMinorVersion.WI41.Equal(sourceMajorMinorVersion)
                         || MajorMinorVersion.WI42.Equal(sourceMajorMinorVersion)
                         || MajorMinorVersion.WI45.Equal(sourceMajorMinorVersion)
                         || MajorMinorVersion.WI46.Equal(sourceMajorMinorVersion))
                {
                    // If no targetProvider is discovered, sourceProvider is 1.7700 or other versions not supported.
                    //
                    // WI 4.0 can't be upgraded directly to WI 5.0, because WI 4.0 Remote site can't be configured from Admin.
                    if (MajorMinorVersion.WI45.Equal(targetMajorMinorVersion)
                        || MajorMinorVersion.WI46.Equal(targetMajorMinorVersion)
                        || (MajorMinorVersion.WI50.Equal(targetMajorMinorVersion)
                            && !MajorMinorVersion.WI40.Equal(sourceMajorMinorVersion)))
                    {
                        isUpgraded = true;
                    }
                }
            }
            return isUpgraded;
        }

        //#######################################################################
        internal void Reset()
        {
            // With providers and deployment cleared, Provider is null and the next AddProvider may
            // set Version, Technology and Type again.
            m_AllProviders.Clear();
            m_Deployment = null;
            m_State = State.None;
            m_Version = WIVersion.ZERO;
            ParentGroup = null;
            IsAvailable = false;
        }

        //#######################################################################
        public IList<IConfigurableProvider> AllProviders
        {
            // A live, read-only view of the sorted values, oldest first.
            get { return m_AllProviders.Values; }
        }

        //#######################################################################
        internal bool IsAvailable
        {
            get
            {
                return m_IsAvailable;
            }
            set
            {
                m_IsAvailable = value;
            }
        }

        //#######################################################################
        public override string ToString()
        {
            return CompoundDisplayName;
        }
    }
}
