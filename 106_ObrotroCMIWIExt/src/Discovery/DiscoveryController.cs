/*
 * Coordinates discovery for the extension by owning the FeatureDiscoveryManager, the
 * DiscoveryConfiguration and the single AppAccessCmo that roots the extension's tree, and by
 * creating the DiscoveryState objects the manager uses. A run starts through StartFeatureDiscovery
 * or through the context-based local variant, which clears the pending alert flags first. While
 * DiscoveryState builds the tree, LogDiscoveryError reports each failure to the framework and
 * records a pending flag. When a run ends with success, DiscoveryCompleted raises those recorded
 * alerts and then the per-site and per-group configuration alerts. The query helpers read the node
 * the framework holds for the AppAccessCmo, while the alert passes read the manager's root nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;
using Obrotro.CMI.CmiLib.DiscoveryManager;

using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Cmo.AppAccess;
using Obrotro.CMI.WIExt.ConsolePersistence;

using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Configuration;

using Site = Obrotro.CMI.WIExt.Cmo.Site;
using Group = Obrotro.CMI.WIExt.Cmo.Group;

namespace Obrotro.CMI.WIExt.Discovery
{
	////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// A class that handles multi-threaded discovery for the Web Interface Extension
	/// </summary>
	/// 

	public class DiscoveryController
    {
        #region Construction

        /// <summary>
        /// Create an instance of the discovery controller class
        /// Intentionally made internal, since the discovery controller will only be 
        /// instantiated by the extension
        /// </summary>
        /// <param name="extension">The reference to the main Obrotro.CMI.WIExt.WIExtension extension object</param>
        /// <param name="framework">The mmc framework to which the console attaches.</param>
        internal DiscoveryController(WIExtension extension, ICmiFramework3 framework, WIPersistInfoV1 info)
        {
            m_Extension = extension;
            m_Framework = framework;

            // The DiscoveryConfiguration and the AppAccessCmo both receive this controller so they
            // can call back into it; the manager is built last and is given the extension, the
            // framework and s_configToolsGuid.
            m_discoveryConfiguration = new DiscoveryConfiguration(this, framework, info);

            m_cmoFactory = new CmoFactory(extension);

            m_WIExtensionCmo = new AppAccessCmo(m_Extension, this);
            m_discoveryManager = new FeatureDiscoveryManager(m_Extension, m_Framework, s_configToolsGuid);
        }

        #endregion

        #region Public

        /// <summary>
        /// Exactly one manager root yields that root copied into a new collection; zero or several
        /// roots yield a fresh node wrapping the extension's AppAccessCmo, so the result holds one
        /// node in either case.
        /// </summary>
        public CollectionOfCmoTreeNode StructuredCmoTreeNodes
        {
            get
            {
                if (m_discoveryManager.RootNodes.Count == 1)
                {
                    CmoTreeNode[] nodes = new CmoTreeNode[m_discoveryManager.RootNodes.Count];
                    m_discoveryManager.RootNodes.CopyTo(nodes, 0);
                    return new CollectionOfCmoTreeNode(nodes);
                }
                else
                {
                    CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
                    CmoTreeNode node = new CmoTreeNode(WIExtensionCmo);
                    nodes.Add(node);
                    return nodes;
                }
            }
        }

        public ICmiExtension2 CmiExtension
        {
            get 
            {
                return m_Extension;
            }
        }

        /// <summary>
        /// Makes a new discovery state object and returns the state object.
        /// </summary>
        public IFeatureDiscoveryState CreateDiscoveryState()
        {
            return new DiscoveryState(this);
        }

        /// <summary>
        /// Registers the discovery state for the Feature Discovery Manager to use.
        /// </summary>
        public void SetDiscoveryState(IFeatureDiscoveryState activeState)
        {
            // The cast throws InvalidCastException for any IFeatureDiscoveryState that is not a
            // DiscoveryState; null passes through unchanged.
            m_activeState = (DiscoveryState)activeState;
        }

		/// <summary>
		/// Start the feature tree discovery process for the specified product through
		/// the feature discovery manager.
		/// </summary>
		/// <returns>true if started successfully, otherwise false</returns>
		public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, 
			DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack, 
			string productLocalisedName, CmoTreeNode cmoTree)
		{
            return m_discoveryManager.StartFeatureDiscovery(discoveryProgressCallBack, discoveryCallBack, discoveryCompleteCallBack, productLocalisedName, cmoTree);
		}

        /// <summary>
        /// The manager is told first. The pending discovery flags and the configuration alerts are
        /// raised only on success, so after a failed run the flags stay set until the next
        /// ClearDiscoveryAlerts.
        /// </summary>
        internal void DiscoveryCompleted(bool success)
        {
            m_discoveryManager.DiscoveryCompleted(success);
            if (success)
            {
                RaiseDiscoveryAlerts();
                RaiseConfigurableCmoAlerts();
            }
        }

        /// <summary>
        /// Resets the alerts shown on the AppAccessCmo and the three pending flags that
        /// RecordDiscoveryAlert sets, so the next run reports only its own failures.
        /// </summary>
        private void ClearDiscoveryAlerts()
        {
            m_WIExtensionCmo.ClearDiscoveryAlerts();

            m_PendingDiscoveryNotAdminAlert = false;
            m_PendingDiscoveryNotRegisteredAlert = false;
            m_PendingDiscoveryMiscAlert = false;
        }

        /// <summary>
        /// Each flag is checked separately, so one run can raise up to three alerts. The flags are
        /// not reset here.
        /// </summary>
        private void RaiseDiscoveryAlerts()
        {
            if (m_PendingDiscoveryNotAdminAlert)
            {
                m_WIExtensionCmo.RaiseDiscoveryNotAdminAlert();
            }
            if (m_PendingDiscoveryNotRegisteredAlert)
            {
                m_WIExtensionCmo.RaiseDiscoveryNotRegisteredAlert();
            }
            if (m_PendingDiscoveryMiscAlert)
            {
                m_WIExtensionCmo.RaiseDiscoveryMiscAlert();
            }
        }

        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            // Alerts are cleared before either branch is taken, so the pending flags refer only to
            // this run.
            ClearDiscoveryAlerts();
            // Deletes and paths deeper than two levels go to the manager's local discovery; any
            // other operation reruns full feature discovery with a null tree. For example, a
            // non-delete context whose path has two entries takes the second branch.
            if (context.Operation == LocalDiscoveryOperations.Delete || context.Path.Count > 2)
            {
                return m_discoveryManager.StartContextBasedFeatureLocalDiscovery(callbacks, context);
            }
            else
            {
                return StartFeatureDiscovery(callbacks.DiscoveryProgressCallback, callbacks.DiscoveryCallback, callbacks.DiscoveryCompleteCallback, context.ProductLocalisedName, null);
            }
        }

        /// <summary>
        /// Deletes and paths deeper than two levels end through the manager. Any other depth of two
        /// or less ends through DiscoveryCompleted(true), which raises alerts again.
        /// </summary>
        public void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
            // Uses the same test as StartContextBasedFeatureLocalDiscovery, so each run ends
            // through the path that started it.
            if (context.Operation == LocalDiscoveryOperations.Delete || context.Path.Count > 2)
            {
                m_discoveryManager.LocalDiscoveryCompleted(context);
            }
            else
            {
                DiscoveryCompleted(true);
            }
        }

        /// <summary>
        /// Runs only when the manager has exactly one root. It walks that root's direct children,
        /// the site and group nodes built by Discover, and clears whichever alert matches each
        /// one's current state.
        /// </summary>
        internal void ClearConfigurableCmoAlerts()
        {
            CollectionOfCmoTreeNode rootCmoNodes = m_discoveryManager.RootNodes;
            if (rootCmoNodes.Count == 1)
            {
                IConfigurableCmo configurableCmo;
                foreach (CmoTreeNode siteOrGroup in rootCmoNodes[0].Children)
                {
                    configurableCmo = siteOrGroup.Cmo as IConfigurableCmo;
                    ClearAlerts(configurableCmo);
                }
            }
        }

        private void ClearAlerts(IConfigurableCmo cmo)
        {
            if (cmo != null)
            {
                if (cmo.Configurable != null)
                {
                    IConfigurable configurable = cmo.Configurable;
                    // Only the alert for the current state is cleared. A Normal configurable
                    // clears provider-not-found whenever Provider is null, which is a wider test
                    // than RaiseAlerts uses, since that also needs a remote configuration source.
                    if (configurable.State == State.Upgraded)
                    {
                        cmo.ClearUpgradedAlert();
                    }
                    else if (configurable.State == State.Misconfigured)
                    {
                        cmo.ClearMisconfiguredAlert();
                    }
                    else if (configurable.State == State.Unconfigured)
                    {
                        cmo.ClearUnconfiguredAlert();
                    }
                    else if (configurable.State == State.Normal && configurable.Provider == null)
                    {
                        cmo.ClearProviderNotFoundAlert();
                    }
                    // The unreachable alert is cleared only for sites currently flagged
                    // Unreachable.
                    Site.SiteCmo site = cmo as Obrotro.CMI.WIExt.Cmo.Site.SiteCmo;
                    if (site != null && site.Unreachable)
                    {
                        site.ClearUpdateUrlUnreachableAlert();
                    }
                    Group.GroupCmo group = cmo as Obrotro.CMI.WIExt.Cmo.Group.GroupCmo;
                    if (group != null)
                    {
                        // Group members come from the framework's tree through
                        // GetSiteCmosForGroup, not from the manager's roots. That list holds only
                        // SiteCmo objects, so the typed foreach cast cannot fail.
                        IEnumerable sitesInGroup = GetSiteCmosForGroup(group);

                        foreach (Site.SiteCmo siteInGroup in sitesInGroup)
                        {
                            if (siteInGroup != null && siteInGroup.Unreachable)
                            {
                                siteInGroup.ClearUpdateUrlUnreachableAlert();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors ClearConfigurableCmoAlerts and also needs exactly one manager root. Each direct
        /// child node is passed along with its cmo so that group nodes can reach their site
        /// children.
        /// </summary>
        internal void RaiseConfigurableCmoAlerts()
        {
            CollectionOfCmoTreeNode rootCmoNodes = m_discoveryManager.RootNodes;
            if (rootCmoNodes.Count == 1)
            {
                IConfigurableCmo configurableCmo;
                foreach (CmoTreeNode siteOrGroup in rootCmoNodes[0].Children)
                {
                    configurableCmo = siteOrGroup.Cmo as IConfigurableCmo;
                    RaiseAlerts(siteOrGroup, configurableCmo);
                }
            }
        }

        private static void RaiseAlerts(CmoTreeNode cmoTreeNode, IConfigurableCmo cmo)
        {
            // Cmos that are not IConfigurableCmo, and those with a null Configurable, are skipped.
            if (cmo != null)
            {
                if (cmo.Configurable != null)
                {
                    IConfigurable configurable = cmo.Configurable;
                    switch (configurable.State)
                    {
                        case State.Upgraded:
                            cmo.RaiseUpgradedAlert();
                            break;
                        case State.Misconfigured:
                            cmo.RaiseMisconfiguredAlert();
                            break;
                        case State.Unconfigured:
                            cmo.RaiseUnconfiguredAlert();
                            break;
                        // A Normal state raises provider-not-found only when Provider is null and
                        // ConfigurationSource is non-null and remote. For example, a Normal site
                        // with no provider whose source has Remote false raises nothing.
                        case State.Normal:
                            if (configurable.Provider == null &&
                                configurable.ConfigurationSource != null &&
                                configurable.ConfigurationSource.Remote)
                            {
                                cmo.RaiseProviderNotFoundAlert();
                            }
                            break;
                    }
                    // A pending reload pokes this cmo itself. Only when no reload is pending and
                    // the configurable is a group are its child sites checked and poked one by
                    // one.
                    if (configurable.PendingReloadConfiguration)
                    {
                        cmo.AsyncPokeWI();
                    }
                    else if (configurable is IConfigurableGroup)
                    {
                        // If the group isn't pending a reload then it's
                        // possible that the sites within the group are.
                        foreach (CmoTreeNode cmoSite in cmoTreeNode.Children)
                        {
                            // Children that are not IConfigurableCmo, or that lack a Configurable,
                            // are skipped.
                            IConfigurableCmo cmoSiteConfigurable = cmoSite.Cmo as IConfigurableCmo;
                            if (cmoSiteConfigurable != null && cmoSiteConfigurable.Configurable != null && cmoSiteConfigurable.Configurable.PendingReloadConfiguration)
                            {
                                cmoSiteConfigurable.AsyncPokeWI();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Internal
        /// <summary>
        /// Adds a new node wrapping the AppAccessCmo to the collection stored under its
        /// GlobalObjectIdentifier, but only if the caller already placed that key in the
        /// dictionary. The stored value must be a CollectionOfCmoTreeNode, or the cast throws.
        /// </summary>
        internal void GetCmoTreeNodes(IDictionary goidToNodes)
        {
            CmoTreeNode cmoTreeNode = new CmoTreeNode(m_WIExtensionCmo);
            string goid = cmoTreeNode.Cmo.GlobalObjectIdentifier;
            if (goidToNodes.Contains(goid))
            {
                ((CollectionOfCmoTreeNode)goidToNodes[goid]).Add(cmoTreeNode);
            }
        }

        /// <summary>
        /// Get all sites from the configuration server that are not grouped and are
        /// remote and have a non-null provider and are of the given type.
        /// </summary>
        /// <param name="type">The site type to get.</param>
        internal List<IConfigurableSite> GetUngroupedRemoteSites(SiteType type)
        {
            List<IConfigurableSite> sites = new List<IConfigurableSite>();

            // Direct children of the framework node are the ungrouped entries, because grouped
            // sites sit beneath their group nodes. A missing or duplicated framework node yields
            // an empty list.
            CmoTreeNode waTreeNode = GetWebInterfaceTreeNodeFromFramework();
            if (waTreeNode == null)
            {
                return sites;
            }
            foreach (CmoTreeNode cmoTreeNode in waTreeNode.Children)
            {
                Site.SiteCmo cmoSite = cmoTreeNode.Cmo as Site.SiteCmo;
                // The Configurable is checked to be an IConfigurableSite before the cast. The site
                // is kept only when its Type matches and its source is remote with a non-null
                // provider.
                if (cmoSite != null && cmoSite.Configurable is IConfigurableSite)
                {
                    IConfigurableSite site = (IConfigurableSite)cmoSite.Configurable;
                    if (cmoSite.Type == type &&
                        site.ConfigurationSource != null && site.ConfigurationSource.Remote &&
                        site.Provider != null)
                    {
                        sites.Add(site);
                    }
                }
            }
            return sites;
        }

        /// <summary>
        /// Get a list of groups from the configuration server
        /// </summary>
        /// <returns>List of complete groups.</returns>
        internal IList<IConfigurableGroup> GetGroups()
        {
            IList<IConfigurableGroup> groups = new List<IConfigurableGroup>();

            CmoTreeNode waTreeNode = GetWebInterfaceTreeNodeFromFramework();
            if (waTreeNode == null)
            {
                return groups;
            }
            // Only group nodes whose Configurable is an IConfigurableGroup are returned; site
            // nodes are skipped.
            foreach (CmoTreeNode cmoTreeNode in waTreeNode.Children)
            {
                Group.GroupCmo cmoGroup = cmoTreeNode.Cmo as Group.GroupCmo;
                if (cmoGroup != null)
                {
                    IConfigurableGroup configGroup = cmoGroup.Configurable as IConfigurableGroup;

                    if (configGroup != null)
                    {
                        groups.Add(configGroup);
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// Count the number of sites that are of the given sitetype and are not grouped.
        /// </summary>
        /// <param name="type">The type (XenApp or StoreFront) of the sites to count.</param>
        /// <returns>The number of sites of the given type not in a group.</returns>
        internal int CountIndependentSites(SiteType type)
        {
            int sites = 0;
            CmoTreeNode waTreeNode = null;

            waTreeNode = GetWebInterfaceTreeNodeFromFramework();
            if (waTreeNode == null)
            {
                return sites;
            }

            // Counts direct site children of the matching type, with no remote or provider test,
            // unlike GetUngroupedRemoteSites. For example, two sites of the type, one site of
            // another type and one group give 2.
            foreach (CmoTreeNode cmoTreeNode in waTreeNode.Children)
            {
                if (cmoTreeNode.Cmo is Site.SiteCmo)
                {
                    Site.SiteCmo cmoSite = (Site.SiteCmo)cmoTreeNode.Cmo;
                    if (type == cmoSite.Type)
                    {
                        sites++;
                    }
                }
            }

            return sites;
        }

        /// <summary>
        /// Count the number of groups of the given sitetype.
        /// </summary>
        /// <param name="type">The type (XenApp or StoreFront) of the groups to count.</param>
        /// <param name="numGroupedSites">The number of sites in all of the groups of the given type.</param>
        /// <returns>The number of groups of the given type.</returns>
        internal int CountGroups(SiteType type, out int numGroupedSites)
        {
            int groups = 0;
            // The out value is set before the early return, so it is 0 when the framework node is
            // missing.
            numGroupedSites = 0;

            CmoTreeNode waTreeNode = GetWebInterfaceTreeNodeFromFramework();
            if (waTreeNode == null)
            {
                return groups;
            }

            // For example, group A of the matching type with 3 site children and 1 non-site child,
            // plus group B of another type, returns 1 with numGroupedSites 3, because
            // CountSitesInGroup counts only SiteCmo children.
            foreach (CmoTreeNode cmoTreeNode in waTreeNode.Children)
            {
                if (cmoTreeNode.Cmo is Group.GroupCmo)
                {
                    Group.GroupCmo cmoGroup = (Group.GroupCmo)cmoTreeNode.Cmo;
                    if (type == cmoGroup.Type)
                    {
                        groups++;
                        numGroupedSites += CountSitesInGroup(cmoTreeNode);
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// Counts the number of sites in the group.
        /// </summary>
        /// <param name="groupNode">The group to count.</param>
        /// <returns>The number of sites in the group.</returns>
        private int CountSitesInGroup(CmoTreeNode groupNode)
        {
            int numSitesInGroup = 0;

            foreach (CmoTreeNode node in groupNode.Children)
            {
                if (node.Cmo is Site.SiteCmo)
                {
                    numSitesInGroup++;
                }
            }

            return numSitesInGroup;
        }

        /// <summary>
        /// Get the sites in the given group.
        /// </summary>
        internal IEnumerable GetSiteCmosForGroup(Group.GroupCmo groupCmo)
        {
            ArrayList siteCmos = new ArrayList();
            CmoTreeNode waTreeNode = GetWebInterfaceTreeNodeFromFramework();
            if (waTreeNode == null)
            {
                return siteCmos;
            }
            foreach (CmoTreeNode subtree in waTreeNode.Children)
            {
                // Groups are matched by reference to the cmo held in each node, and the search
                // stops at the first match. An unknown group or a missing framework node gives an
                // empty list.
                if (groupCmo == subtree.Cmo)
                {
                    foreach (CmoTreeNode leaf in subtree.Children)
                    {
                        if (leaf.Cmo is Site.SiteCmo)
                        {
                            siteCmos.Add(leaf.Cmo);
                        }
                    }
                    break;
                }
            }
            return siteCmos;
        }

        internal void Repopulate()
        {
            // Copies the persisted server list and repopulates management from it, without the
            // ContactConfigurationServers test that Discover applies.
            List<string> configurationServers = new List<string>(DiscoveryConfiguration.PersistInfo.ConfigurationServers);
            WIManagement.GetInstance().PopulateFrom(configurationServers);
        }

        internal void AddDiscoveryMessage(Exception e, string configServer, ErrorType level)
        {
            // The locally configured error key is replaced by a localized label before any message
            // is built.
            if (configServer == WIManagement.LocallyConfiguredSiteErrorKey)
            {
                configServer = Localizer.Load("SnapinGlobal_", "$ColumnValue_LocalConfigSource");
            }

            if (e is ConfigurationObjectException)
            {
                ConfigurationObjectException ex = (ConfigurationObjectException)e;
                string additionalDetails = ex.ErrorCode.ToString();

                // Known codes choose a localization key and pass the code itself as the extra
                // detail; a code not listed adds no message. For example, 523 gives "$NoRPC" and
                // 516 gives "$NotRegistered".
                switch (ex.ErrorCode)
                {
                    case 517:
                        AddDiscoveryMessage("$NotAdmin", configServer, additionalDetails, level);
                        break;
                    case 513:
                    case 518:
                    case 519:
                    case 520:
                    case 521:
                        AddDiscoveryMessage("$Other", configServer, additionalDetails, level);
                        break;
                    case 523:
                        AddDiscoveryMessage("$NoRPC", configServer, additionalDetails, level);
                        break;
                    case 516:
                    case 522:
                        AddDiscoveryMessage("$NotRegistered", configServer, additionalDetails, level);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Any other exception is shown as "$Other", with its full ToString text as the
                // detail.
                AddDiscoveryMessage("$Other", configServer, e.ToString(), level);
            }
        }

        internal void RecordDiscoveryAlert(Exception e)
        {
            if (e is ConfigurationObjectException)
            {
                ConfigurationObjectException ex = (ConfigurationObjectException)e;
                // The code grouping differs from AddDiscoveryMessage. Code 523 sets the
                // not-registered flag even though its message uses "$NoRPC", and any unlisted
                // code, which adds no message, still sets the misc flag.
                switch (ex.ErrorCode)
                {
                    case 517:
                        m_PendingDiscoveryNotAdminAlert = true;
                        break;
                    case 516:
                    case 522:
                    case 523:
                        m_PendingDiscoveryNotRegisteredAlert = true;
                        break;
                    default:
                        m_PendingDiscoveryMiscAlert = true;
                        break;
                }
            }
            else
            {
                m_PendingDiscoveryMiscAlert = true;
            }
        }

        private void AddDiscoveryMessage(string locKey, string configServer, string additionalDetails, ErrorType errType)
        {
            string mainMsg;
            // For example, "$NotAdmin" becomes the key "$NotAdmin_Err" in the DiscoveryError_
            // table.
            string key = locKey + "_Err";
            // These three keys receive the server as an argument to Localizer.Load. Other keys get
            // the server as a "server: " prefix instead, which is skipped when the server is null.
            if (locKey == "$NotAdmin" || locKey == "$NotRegistered" || locKey == "$NoRPC")
            {
                mainMsg = Localizer.Load("DiscoveryError_", key, configServer);
            }
            else
            {
                mainMsg = Localizer.Load("DiscoveryError_", key);
                if (configServer != null)
                {
                    mainMsg = configServer + ": " + mainMsg;
                }
            }

            StringCollection details = new StringCollection();
            // Details hold the localized "<key>_Details" text first, followed by the extra detail
            // when one is given.
            string subMsg = Localizer.Load("DiscoveryError_", locKey + "_Details");
            details.Add(subMsg);
            if (additionalDetails != null)
            {
                details.Add(additionalDetails);
            }

            m_Framework.AddDiscoveryError(mainMsg, details, errType);
        }

        /// <summary>
        /// Reports the error to the framework at once and records the matching pending flag, which
        /// RaiseDiscoveryAlerts reads only after a successful run.
        /// </summary>
        internal void LogDiscoveryError(string configServer, Exception error, ErrorType severity)
        {
            AddDiscoveryMessage(error, configServer, severity);
            RecordDiscoveryAlert(error);
        }

        internal bool IsWIInstalledLocally
        {
            get
            {
                // True when the deployment manager reports a latest version.
                return WIManagement.GetInstance().DeploymentManager.LatestVersion != null;
            }
        }

        internal bool HasInaccessibleSiteManager
        {
            get
            {
                return WIManagement.GetInstance().DeploymentManager.Inaccessible;
            }
        }

        internal DiscoveryConfiguration DiscoveryConfiguration
        {
            get
            {
                return m_discoveryConfiguration;
            }
        }

        public FeatureDiscoveryManager DiscoveryManager
        {
            get
            {
                return m_discoveryManager;
            }
        }

        internal AppAccessCmo WIExtensionCmo
        {
            get
            {
                return m_WIExtensionCmo;
            }
        }

        internal CmoFactory CmoFactory
        {
            get
            {
                return m_cmoFactory;
            }
        }

        /// <summary>
        /// Returns the tree node for the WebInterface node.
        /// As the WebInterface node can only be inserted once it can only be
        /// obtained from one tree node as well.
        /// </summary>
        /// <returns>A tree node for the WebInterface node if one exists in the tree, otherwise null.</returns>
        internal CmoTreeNode GetWebInterfaceTreeNodeFromFramework()
        {
            // The node is looked up by the AppAccessCmo; zero matches and several matches both
            // give null, which callers treat as an empty tree.
            CollectionOfCmoTreeNode cmoTreeNodes = m_Framework.GetCmoTreeNodesForObject(m_WIExtensionCmo);
            if (cmoTreeNodes.Count != 1)
            {
                return null;
            }
            return cmoTreeNodes[0];
        }

        #endregion

        #region Members

        /// <summary>
        /// Passed to the FeatureDiscoveryManager at construction.
        /// </summary>
        static readonly Guid s_configToolsGuid = new Guid("B7A7D03C-E556-48B6-AE45-E0B877349E4F");
        private WIExtension m_Extension;
        private ICmiFramework3 m_Framework;
        private DiscoveryConfiguration m_discoveryConfiguration;
        private AppAccessCmo m_WIExtensionCmo;
        private CmoFactory m_cmoFactory;

        /// <summary>
        /// Set by RecordDiscoveryAlert during a run, raised by RaiseDiscoveryAlerts on success and
        /// reset by ClearDiscoveryAlerts.
        /// </summary>
        private bool m_PendingDiscoveryNotAdminAlert;
        private bool m_PendingDiscoveryNotRegisteredAlert;
        private bool m_PendingDiscoveryMiscAlert;

        private FeatureDiscoveryManager m_discoveryManager;
        /// <summary>
        /// Holds the state last registered through SetDiscoveryState.
        /// </summary>
        private DiscoveryState m_activeState;

        #endregion
    }
}
