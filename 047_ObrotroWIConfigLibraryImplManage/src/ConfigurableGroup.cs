/*
 * Wraps one group provider as a configurable group, passing name, technology, version,
 * configuration, configuration source and auth point through to it, and answering with null or
 * default values once the provider has been cleared. The group stores no site list of its own:
 * Sites is rebuilt on every read from the provider's site providers, each one looked up through
 * the WIManagement singleton. Adding or removing a site changes the provider and sets or clears
 * that site's parent group, and removal also copies the group's configuration onto the detached
 * site provider. UpgradeConfiguration needs SetState to have put the group into
 * State.UpgradedSite; it builds a new group on each site's second provider, then deletes each
 * site's first provider and the old group provider. Reset marks the group unavailable, returns the
 * state to None and drops the provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management.Remote;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;

namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    //###########################################################################
    //###########################################################################
    public class ConfigurableGroup : IConfigurableGroup
    {
        /// <summary>
        /// Set by the constructor and replaced through SetProvider; Reset sets it to null, which is
        /// why most getters below test it before use.
        /// </summary>
        private IGroupProvider m_Provider;
        private State m_State;
        /// <summary>
        /// Read from the provider once at construction, so it keeps its value after SetProvider or
        /// Reset replaces the provider.
        /// </summary>
        private string m_UniqueId;
        private bool m_PendingReloadConfiguration;
        /// <summary>
        /// Only changed through the IsAvailable setter, including the false written by Reset.
        /// </summary>
        private bool m_IsAvailable;

        //#######################################################################
        public ConfigurableGroup(IGroupProvider provider)
        {
            m_Provider = provider;
            // The provider is dereferenced here, so constructing with a null provider throws a
            // NullReferenceException.
            m_UniqueId = provider.UniqueId;
            m_State = State.None;
        }

        //#######################################################################
        // IConfigurableServerGroup properties
        public string CompoundDisplayName
        {
            get { return m_Provider != null ? m_Provider.DisplayName : String.Empty; }
            set { m_Provider.DisplayName = value;
            }
        }

        //#######################################################################
        public SiteTechnology Technology
        {
            get
            {
                // With no provider this returns the enum's zero value.
                return (m_Provider != null ? m_Provider.Technology : default(SiteTechnology));
            }
        }

        //#######################################################################
        public State State
        {
            get { return m_State; }
        }

        //#######################################################################
        public IConfigurableGroup CreateGroup(string name)
        {
            return null;
        }

        //#######################################################################
        public IConfigurableGroup ParentGroup
        {
            get
            {
                // There is no parent group or child groups in the WI Management objects.
                // There are groups (and sites) but these are looked upon as a flat hierarchy.
                // Groups and sites are aggregated together to form the whole.
                return null;
            }
            set
            {
                // There is no parent group or child groups in the WI Management objects.
                // There are groups (and sites) but these are looked upon as a flat hierarchy.
                // Groups and sites are aggregated together to form the whole.
            }
        }

        //#######################################################################
        public bool CanBeGrouped
        {
            get
            {
                // The WI Management objects do not support the grouping mechanism.
                // A group can have any number of sites as its members,
                // hence it cannot be added to yet another group!
                return false;
            }
        }

        //#######################################################################
        public IEnumerable GetCompatibleGroups()
        {
            return null;
        }

        //#######################################################################
        // IConfigurableServerGroup properties
        public IConfigurableProvider Provider
        {
            get { return m_Provider; }
        }

        //#######################################################################
        public IConfigurableProvider SourceUpgradeProvider
        {
            get
            {
                // Only a SetState call can move the group into UpgradedSite; until then this
                // getter throws instead of returning the provider.
                if (m_State != State.UpgradedSite)
                {
                    throw new InvalidOperationException("Group is not in an upgraded state.");
                }
                return Provider;
            }
        }

        //#######################################################################
        public IVersion Version
        {
            get { return (m_Provider != null ? m_Provider.Version : null); }
        }

        //#######################################################################
        public SiteType Type
        {
            // The literal 0 converts implicitly to the SiteType enum, giving its zero value when
            // there is no provider.
            get { return (m_Provider != null ? m_Provider.WISiteType : 0); }
        }

        //#######################################################################
        public List<IConfigurableSite> GetGroupCompatibleSites()
        {
            List<IConfigurableSite> sites = new List<IConfigurableSite>();

            // If the provider is cleared or is not a group provider, gp is null; the loop still
            // visits every ungrouped site but adds none, so the result is an empty list.
            IGroupProvider gp = Provider as IGroupProvider;
            foreach (IConfigurableSite site in WIManagement.GetInstance().UngroupedSites)
            {
                ISiteProvider sp = site.Provider as ISiteProvider;
                if (gp != null && gp.CanBeGroupedWith(sp))
                {
                    sites.Add(site);
                }
            }
            return sites;
        }

        //#######################################################################
        public IConfiguration Configuration
        {
            get
            {
                return (Provider != null ? Provider.SiteConfiguration : null);
            }
        }

        //#######################################################################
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
                if (m_Provider != null)
                {
                    source = m_Provider.ConfigurationSource;
                }

                return source;
            }
        }

        //#######################################################################
        // All IConfigurableGroups always have an auth point
        public IAuthPoint AuthPoint
        {
            get
            {
                return m_Provider != null ? m_Provider.AuthPoint : null;
            }
        }

        //#######################################################################
        // This is called when the associated IGroupProvider object is deleted from the provider.
        internal void Reset()
        {
            // Availability and state are cleared before the provider is dropped, so getters read
            // after this return their null or default answers.
            IsAvailable = false;
            m_State = State.None;
            SetProvider(null);
        }

        //#######################################################################
        internal bool IsAvailable
        {
            get
            {
                // currently not used for groups as they are never deleted.
                return m_IsAvailable;
            }
            set
            {
                m_IsAvailable = value;
            }
        }

        //#######################################################################
        internal void SetProvider(IConfigurableProvider provider)
        {
            // A null provider passes the cast unchanged; a non-null provider that is not an
            // IGroupProvider throws InvalidCastException.
            m_Provider = (IGroupProvider)provider;
        }

        //#######################################################################
        internal void SetState(State state)
        {
            m_State = state;
        }

        //#######################################################################
        internal IConfigurableGroup CreateUpgradedGroup(ISiteProvider siteProvider)
        {
            // The new group is created on the target site provider under the current display name,
            // wrapped through the singleton, and then given a copy of this group's configuration;
            // the two true flags are passed unchanged to CopyConfigurations.
            IGroupProvider upgradedGroupProvider = siteProvider.CreateGroup(CompoundDisplayName);

            IConfigurableGroup newConfigGroup = WIManagement.GetInstance().GetConfigurableGroup(upgradedGroupProvider);
            RemoteSiteProvider.CopyConfigurations(Provider, upgradedGroupProvider, true, true);

            return newConfigGroup;
        }

        //#######################################################################
        public void UpgradeConfiguration()
        {
            // Same state rule as SourceUpgradeProvider: without UpgradedSite nothing is created or
            // deleted.
            if (m_State != State.UpgradedSite)
            {
                throw new InvalidOperationException("Group is not in an upgraded state.");
            }

            IConfigurableGroup upgradedCG = null;
            try
            {
                // Sites is rebuilt from the provider on each read, so this loop and the deletion
                // loop below each take a fresh list.
                foreach (IConfigurableSite site in Sites)
                {
                    // Group upgrade only applies to Remote RTM sites having a local BETA site.
                    ISiteProvider targetSiteProvider = (ISiteProvider)site.AllProviders[1];
                    if (upgradedCG == null)
                    {
                        // Only the first site creates the upgraded group; the rest join it, so
                        // three sites give one CreateUpgradedGroup call and three AddSite calls.
                        upgradedCG = CreateUpgradedGroup(targetSiteProvider);
                    }
                    ((ConfigurableGroup)upgradedCG).AddSite(site, targetSiteProvider);
                }
            }
            catch (Exception )
            {
                // On any failure the partly built group is deleted; errors from that delete are
                // swallowed so that the bare throw below rethrows the original exception with its
                // stack trace.
                IGroupProvider gp = upgradedCG != null ? (IGroupProvider)upgradedCG.Provider : null;
                if (gp != null)
                {
                    try
                    {
                        gp.Delete();
                    }
                    catch (Exception)
                    {
                    }
                }
                throw;
            }

            // Reached only after every site has joined the new group; each site's index 0
            // provider, the earlier one in sort order, is deleted.
            foreach (IConfigurableSite site in Sites)
            {
                ISiteProvider sourceProvider = (ISiteProvider)site.AllProviders[0];
                sourceProvider.Delete();
            }
            // The old group provider is deleted last, after its sites' source providers.
            Provider.Delete();
        }

        //#######################################################################
        // This name is used when the separate Management side groups are written
        // out as a single group in the language-specific provider.
        // All Configurable groups are those that exist in the Admin group list.
        public string UniqueId
        {
            get
            {
                return m_UniqueId;
            }
        }

        //#######################################################################
        // The group currently does not support the concept of domains.
        public IEnumerable Sites
        {
            get
            {
                ArrayList sites = new ArrayList();
                // The version handed to each lookup comes from the group provider rather than the
                // site provider, and every site gets the group's auth point.
                IGroupProvider provider = (IGroupProvider)Provider;
                foreach (ISiteProvider siteProvider in provider.SiteProviders)
                {
                    string componentId = siteProvider.ComponentId;
                    SiteTechnology technology = siteProvider.Technology;
                    SiteType type = siteProvider.WISiteType;
                    IVersion version = provider.Version;
                    // The singleton resolves each site provider to a configurable site from
                    // component id, type, technology, version and auth point.
                    IConfigurableSite site = WIManagement.GetInstance().GetConfigurableSite(componentId, type, technology, version, AuthPoint);
                    sites.Add(site);
                }
                return sites;
            }
        }

        //#######################################################################
        public void AddSite(IConfigurableSite site)
        {
            // ConfigurableSite.Provider is null unless the site has exactly one provider and is in
            // State.None or State.MarlinSite; in other cases the overload below does nothing.
            ISiteProvider siteProvider = (ISiteProvider)site.Provider;
            AddSite(site, siteProvider);
        }

        //#######################################################################
        private void AddSite(IConfigurableSite site, ISiteProvider siteProvider)
        {
            IGroupProvider provider = (IGroupProvider)Provider;
            // When either provider is missing the call makes no change and raises no error.
            if (siteProvider != null && provider != null)
            {
                provider.AddSite(siteProvider);
                ((ConfigurableSite)site).SetParentGroup(this);
            }
        }

        //#######################################################################
        public void RemoveSite(IConfigurableSite site)
        {
            IGroupProvider provider = (IGroupProvider)Provider;
            ISiteProvider siteProvider = null;
            // The first of the site's providers whose Group compares equal to this group's
            // provider is the one removed; if none matches, nothing is changed.
            foreach (ISiteProvider prov in site.AllProviders)
            {
                if (prov.Group == provider)
                {
                    siteProvider = prov;
                    break;
                }
            }
            if (siteProvider != null && provider != null)
            {
                provider.RemoveSite(siteProvider);
                ((ConfigurableSite)site).SetParentGroup(null);
                // After the site leaves the group, the group provider's configuration is copied
                // onto the detached site provider, with both flags false.
                RemoteSiteProvider.CopyConfigurations(provider, siteProvider, false, false);
            }
        }
    }
}
