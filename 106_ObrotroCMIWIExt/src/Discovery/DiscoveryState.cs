/*
 * Builds the tree the FeatureDiscoveryManager receives, using the DiscoveryController for its cmo
 * factory, persisted configuration and error logging. Discover clears the previous configuration
 * alerts and repopulates management from the chosen configuration servers, logging each per-server
 * error. It then adds ungrouped site nodes and group nodes, with their PNA client configuration
 * nodes, under a node wrapping the controller's AppAccessCmo, and sorts them. Whatever has been
 * built, even after an exception, is passed to the discovery callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;

using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo.AppAccess;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.Group;

using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management;

using PNASite = Obrotro.CMI.WIExt.Cmo.PNASite;

namespace Obrotro.CMI.WIExt.Discovery
{
	////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// DiscoveryState - the discovery state used by the feature discovery manager
	/// to build the tree of sites, groups and PNA client configurations.
	/// </summary>
	public class DiscoveryState : IFeatureDiscoveryState
    {
        public DiscoveryState(DiscoveryController helper)
        {
            m_discoveryController = helper;
            m_siteComparer = new ConfigurableSiteComparer();
        }

        public void Dispose()
        {
        }

        public void Pause()
        {
            
        }

        public void Resume()
        {
            
        }

        public object AddCmoOrTreeNode(CmoTreeNode node, CmoTreeNode rootTreeNode, StringCollection path)
        {
            return null;
        }

		public void ProcessAddedCmos(CollectionOfICmo cmos)
		{
			foreach (ICmo cmo in cmos)
			{
			}
		}

		public void ProcessMovedCmos(CollectionOfICmo cmos)
		{
		}

        public void DeleteUnstructuredCmos(CollectionOfICmo cmos)
        {
            foreach (ICmo cmo in cmos)
            {
            }
        }

        public void DeleteStructuredCmos(CollectionOfICmo cmos)
        {
            foreach (ICmo cmo in cmos)
            {
            }
        }

		/// <summary>
		/// Core implementation method to query discovery infrastructure (e.g. WI Management)
		/// and populate the returned CmoTreeNode tree structure.
		/// </summary>
		public void Discover(FeatureDiscoveryCallback discoveryCallback, string productLocalisedName, CmoTreeNode cmoTree)
        {
            bool cancel = false;

            m_discoveryController.ClearConfigurableCmoAlerts();

            IList<string> configurationServers;
            AppAccessCmo waCmo = m_discoveryController.WIExtensionCmo;
            CmoTreeNode fwCmoTreeNode = new CmoTreeNode(waCmo); // This ties the returned cmo tree with the registered cmo

            // Unless ContactConfigurationServers is set, the list stays empty and PopulateFrom is
            // given no servers.
            configurationServers = new List<string>();
            // Add any explicitly requested configuration servers.
            if (m_discoveryController.DiscoveryConfiguration.PersistInfo.ContactConfigurationServers)
            {
                configurationServers = m_discoveryController.DiscoveryConfiguration.PersistInfo.ConfigurationServers;
            }

            try
            {
                // Per-server failures come back as a dictionary and are logged as warnings without
                // stopping the build; only an exception thrown here or during the build aborts it.
                IDictionary<string, Exception> errors = WIManagement.GetInstance().PopulateFrom(configurationServers);

                foreach (KeyValuePair<string, Exception> error in errors)
                {
                    string configServer = error.Key;
                    Exception e = error.Value;
                    m_discoveryController.LogDiscoveryError(configServer, e, ErrorType.Warning);
                }

                // Ungrouped sites are added before groups, but the sort that follows reorders all
                // children with m_siteComparer.
                CreateSiteNodes(fwCmoTreeNode, WIManagement.GetInstance().UngroupedSites);
                CreateGroupNodes(fwCmoTreeNode, WIManagement.GetInstance().Groups);
                fwCmoTreeNode.SortChildren(m_siteComparer);
            }
            catch (Exception e)
            {
                // The exception is logged with an empty server name, and the partly built tree is
                // still delivered.
                m_discoveryController.LogDiscoveryError(String.Empty, e, ErrorType.Warning);
            }
            finally
            {
                // Runs in finally, so the manager receives a tree even when population failed
                // early, in which case the tree has no children.
                discoveryCallback(fwCmoTreeNode, new CollectionOfICmo(), out cancel);
            }
        }

        private void CreateSiteNodes(CmoTreeNode appAccessNode, IList<IConfigurableSite> sites)
        {
            foreach (IConfigurableSite site in sites)
            {
                CmoTreeNode siteNode = CreateSiteNode(site);
                if (siteNode != null)
                {
                    appAccessNode.AddChild(siteNode);
                }
            }
        }

        private CmoTreeNode CreateSiteNode(IConfigurableSite site)
        {
            SiteCmo cmo = m_discoveryController.CmoFactory.CreateSiteCmo(site);
            CmoTreeNode siteNode = null;
            if (cmo != null)
            {
                siteNode = new CmoTreeNode(cmo);

                // PNA client nodes go under a site only when it has a provider and no parent
                // group; grouped sites get them at group level instead. These children use the
                // default sort.
                if (site.Provider != null && site.ParentGroup == null)
                {
                    IConfigurablePNAProvider pnaProvider = site.Provider.PNAProvider;
                    TryCreatePNAClientNodes(siteNode, site);
                    siteNode.SortChildren();
                }
            }
            return siteNode;
        }

        private void CreateGroupNodes(CmoTreeNode appAccessNode, IList<IConfigurableGroup> groups)
        {
            foreach (IConfigurableGroup group in groups)
            {
                CmoTreeNode groupNode = CreateGroupNode(group);
                if (groupNode != null)
                {
                    appAccessNode.AddChild(groupNode);
                }
            }
        }

        private CmoTreeNode CreateGroupNode(IConfigurableGroup group)
        {
            GroupCmo cmo = m_discoveryController.CmoFactory.CreateGroupCmo(group);

            CmoTreeNode groupNode = null;
            if (cmo != null)
            {
                groupNode = new CmoTreeNode(cmo);

                // The group's own PNA client nodes are added only in the Normal state and come
                // before its site nodes; the site comparer then orders all of them together.
                if (group.State == State.Normal)
                {
                    TryCreatePNAClientNodes(groupNode, group);
                }

                foreach (IConfigurableSite site in group.Sites)
                {
                    CmoTreeNode siteNode = CreateSiteNode(site);
                    if (siteNode != null)
                    {
                        groupNode.AddChild(siteNode);
                    }
                }
                groupNode.SortChildren(m_siteComparer);
            }

            return groupNode;
        }

        private void TryCreatePNAClientNodes(CmoTreeNode siteNode, IConfigurable site)
        {
            IConfigurableProvider waProvider = site.Provider;
            if (waProvider != null)
            {
                IConfigurablePNAProvider pnaProvider = waProvider.PNAProvider;
                if (pnaProvider != null)
                {
                    // siteCmo is null if the node's cmo is not an IConfigurableCmo, and it is
                    // passed to the factory as it is. One child is added for each client
                    // configuration name.
                    IConfigurableCmo siteCmo = siteNode.Cmo as IConfigurableCmo;
                    foreach (string name in pnaProvider.ClientConfigurationNames)
                    {
                        CmoTreeNode node = CreatePNAClientNode(siteCmo, name);
                        if (node != null)
                        {
                            siteNode.AddChild(node);
                        }
                    }
                }
            }
        }

        private CmoTreeNode CreatePNAClientNode(IConfigurableCmo siteCmo, string configName)
        {
            PNASite.PNAClientConfigCmo cmo = m_discoveryController.CmoFactory.CreatePNAClientConfigCmo(siteCmo, configName);

            return new CmoTreeNode(cmo);
        }

        #region members
        DiscoveryController m_discoveryController;

        private ConfigurableSiteComparer m_siteComparer;
        #endregion
    }
}
