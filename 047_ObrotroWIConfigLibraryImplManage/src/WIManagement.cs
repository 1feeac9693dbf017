using System;
using System.Collections.Generic;
using Obrotro.WI.Management;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication; 
using Obrotro.WI.ConfigLibraryImpl.Management.Remote;
using System.Collections.Specialized;
using Obrotro.WI.ConfigLibraryImpl.Management.Local;
using Obrotro.WI.Management.Provider;

namespace Obrotro.WI.ConfigLibraryImpl.Management 
{
	/// <summary>
	/// Process-wide singleton. Sites are cached by component id and groups by unique id, and the
	/// caches persist across PopulateFrom calls.
	/// </summary>
	public class WIManagement 
	{
		private static WIManagement c_Instance = new WIManagement();
		// Provide a distinct bucket for errors encountered while iterating over the local deployment. The key needs to be long and unique
		// enough that no remote host name could be confused with it
		public static string LocallyConfiguredSiteErrorKey = ".local.";
		private LocalDeploymentManager  m_DeploymentManager;

		public LocalDeploymentManager DeploymentManager 
		{
			get {return m_DeploymentManager;}
		}
		
		public static WIManagement GetInstance()
		{
			return c_Instance;
		}
		private IDictionary<string, IConfigurableSite>      m_ConfigurableSites  = new Dictionary<string, IConfigurableSite>();
		private IDictionary<string, IConfigurableGroup>     m_ConfigurableGroups = new Dictionary<string, IConfigurableGroup>();
		
		private WIManagement() 
		{
			m_DeploymentManager = new LocalDeploymentManager();
		}
		
		/// <summary>
		/// Used to populate the stateful store (ConfigURIs collection+serviceId) from the specified 
		/// hosts; eliminates dependence on global install type and config source
		/// </summary>
		/// <returns>A collection of hosts that encountered a problem and the associated exception. A 
		/// problem becomes apparent only if the exception is rethrown with a message that is localized for display</returns>
		public IDictionary<string, Exception> PopulateFrom(IList<string> hostNames)
		{
			// Keys are host names, String.Empty for a null name, or LocallyConfiguredSiteErrorKey
			// for local failures.
			IDictionary<string, Exception> exceptions = new Dictionary<string, Exception>();
			
			// Mark all items in the cache as unavailable.
			foreach (ConfigurableSite site in m_ConfigurableSites.Values)
				site.Reset();
			// Mark all groups as having no valid providers.
			foreach (ConfigurableGroup group in m_ConfigurableGroups.Values)
				group.Reset();
			
			// First, use the stateless cache.
			IList<LocalSite> wiSites = new List<LocalSite>();
			// If local enumeration fails, wiSites stays empty and the remote hosts are still
			// processed.
			try 
			{
				wiSites = this.m_DeploymentManager.WISites;
			} 
			catch (Exception e) 
			{
				exceptions.Add(LocallyConfiguredSiteErrorKey, e);
			}
			
			foreach (LocalSite info in wiSites)
			{
				string uniqueId = info.SiteDeployment.ComponentId;
				IVersion version = info.m_Version;
				SiteType type = info.SiteDeployment.WISiteType;
				SiteTechnology technology = info.SiteDeployment.Technology;
				IAuthPoint authPoint = info.m_BootstrapData.AuthPoint;
				// GetConfigurableSite marks the site available again after the Reset above.
				ConfigurableSite site = (ConfigurableSite)GetConfigurableSite(uniqueId, type, technology, version, authPoint);
				// except for ConfigUI, the component id don't change, so the rest
				// of the properties may be outdated.
				site.Version = version;
				site.SetDeployer(info.SiteDeployment);
				if (info.Provider != null) site.AddProvider(info.Provider);
			}
			
			// Use an object dedicated to content management to update the cache
			StringCollection farmIds = new StringCollection();
			// Only the first reachable host of each farm is populated. For later hosts of the same
			// farm this only costs a FarmUniqueId call, so the order of hostNames decides which
			// host serves a farm.
			foreach (string siteName in hostNames) 
			{
				try 
				{
					RemoteSiteManager mgr = SiteManagerFactory.Instance().CreateSiteManager(siteName);

					String farmId = mgr.FarmUniqueId;

					// If farm is not added to farmIds yet, then populate it
					if (!farmIds.Contains(farmId))
					{
						// keeping track of farm ids
						farmIds.Add(farmId);

						mgr.Populate();
						PopulateRemoteSites(mgr);
						PopulateRemoteGroups(mgr);
					}

				}
				catch (Exception se) 
				{
					// Dictionary keys cannot be null
					if (siteName == null)
						exceptions.Add(String.Empty, se);
					else
						exceptions.Add(siteName, se);
				}
			}

			// Remove all sites that are no longer available -- either stateful sites lack a valid identifier or stateless
			// sites are too old.
			RemoveUnavailableSites();
			// Removal must follow population: anything not re-marked available during this call is
			// dropped.
			RemoveUnavailableGroups();

			return exceptions;
		}
		
		private void RemoveUnavailableSites()
		{
			// The values are copied first because removing entries while enumerating the
			// dictionary would throw.
			IList<IConfigurableSite> configuredSites = new List<IConfigurableSite>(this.m_ConfigurableSites.Values);
			foreach (ConfigurableSite site in configuredSites)
				if (!site.IsAvailable)
					this.m_ConfigurableSites.Remove(site.ComponentId);		
		}
		
		private void RemoveUnavailableGroups()
		{
			List<IConfigurableGroup> configuredGroups = new List<IConfigurableGroup>(this.m_ConfigurableGroups.Values);
			foreach (ConfigurableGroup group in configuredGroups)
				if (!group.IsAvailable)
					this.m_ConfigurableGroups.Remove(group.UniqueId);
		}
		
		/// <summary>
		/// A site is treated as corrupted if its version is malformed, or if it is 4.6 or older
		/// with type or technology OTHER. Corrupted entries never enter the cache and are deleted
		/// only after enumeration of mgr.Sites ends.
		/// </summary>
		private void PopulateRemoteSites(RemoteSiteManager mgr)
		{
			List<RemoteSiteProvider> remote = new List<RemoteSiteProvider>();
			foreach (RemoteSiteProvider rsProvider in mgr.Sites)
			{
				// This should always be available, or else the code is in very serious trouble.
				String uniqueId = rsProvider.ComponentId;
				IVersion version = rsProvider.Version;
				SiteType type = rsProvider.WISiteType;
				SiteTechnology technology = rsProvider.Technology;
				IAuthPoint authPoint = rsProvider.AuthPoint;
				
				// Remove sites that might be corrupted.
				if (version.Malformed || (version.MajorMinor.LessThanOrEqual(MajorMinorVersion.WI46) && 
						(type == SiteType.OTHER || technology == SiteTechnology.OTHER)))
				{
					remote.Add(rsProvider);
					continue;
				}	
				
				ConfigurableSite site = (ConfigurableSite)GetConfigurableSite(uniqueId, type, technology, version, authPoint);
				site.AddProvider(rsProvider);
			}
			
			// Remove remote entries only.
			foreach (RemoteProvider provider in remote)
				provider.Delete();
		}
		
		/// <summary>
		/// Retrieves the configurable site corresponding to the specified properties; it is created
		/// if necessary and returned
		/// </summary>
		internal IConfigurableSite GetConfigurableSite(String componentId, SiteType type, SiteTechnology technology,
			IVersion version, IAuthPoint authPoint)
		{
			// Look up the site in the cache
			IConfigurableSite site = null;
			// A null componentId makes the dictionary throw ArgumentNullException.
			this.m_ConfigurableSites.TryGetValue(componentId, out site);
			if (site == null)
			{
				// Type, technology, version and authPoint apply only when the site is created; a
				// cached site keeps its earlier values.
				site = new ConfigurableSite(this, componentId, type, technology, version, authPoint);
				this.m_ConfigurableSites[componentId] = site;
			}

			// Because the cache is not synchronized, there is a risk that sites won't get reset (by the appropriate callback,
			// above). So this object must be re-marked as in use here. Because the sites will be added to the tree facing the
			// user it will be immediately apparent that the sites are out of date (and should be refreshed).
			((ConfigurableSite)site).IsAvailable = true;
			return site;
		}

		/// <summary>
		/// Retrieves the configurable group corresponding to the specified properties.
		/// </summary>
		internal IConfigurableGroup GetConfigurableGroup(IGroupProvider provider)
		{
			// Look up the group in the cache; uniqueId is guaranteed to be non-null
			string uniqueId = provider.UniqueId;
			
			IConfigurableGroup group = null;
			this.m_ConfigurableGroups.TryGetValue(uniqueId, out group);
			if (group == null)
			{
				group = new ConfigurableGroup(provider);
				this.m_ConfigurableGroups[uniqueId] = group;
			}
			((ConfigurableGroup)group).SetProvider(provider);
			// This MUST be before PopulateRemoteSites/Groups, at least until the cache is synchronized.
			((ConfigurableGroup)group).IsAvailable = true;
			return group;
		}
		
		private void PopulateRemoteGroups(RemoteSiteManager mgr)
		{
			foreach (RemoteGroupProvider grp in mgr.Groups)
			{
				ConfigurableGroup group = (ConfigurableGroup)GetConfigurableGroup(grp);
				// The rules for calculating the groups 
				State groupState = State.NONE;
				bool nonValidSiteExists = false;
				foreach (ISiteProvider provider in grp.SiteProviders) 
				{
					ConfigurableSite configurableSite = (ConfigurableSite)GetConfigurableSite(
						provider.ComponentId, provider.WISiteType, provider.Technology, provider.Version,
						provider.AuthPoint);
					configurableSite.ParentGroup = group;
					// After BROKEN, the remaining sites still get ParentGroup set; only the state
					// evaluation is skipped.
					if (groupState == State.BROKEN)
						continue;
					switch (configurableSite.State)
					{
					case State.BROKEN:
						groupState = State.BROKEN; break;
					case State.VALID:
						groupState = nonValidSiteExists ? State.BROKEN : State.VALID;
						break;
					case State.NONE:
					case State.UNKNOWN:
						nonValidSiteExists = true;
						groupState = groupState == State.VALID ? State.BROKEN : State.NONE;
						break;
					}
				}
				// An additional check for valid groups:  make sure that versions of the component sites are the same (WI
				// always maintains homogeneity within a group).
				if (groupState == State.VALID)
				{
					// A group whose sites are all VALID still becomes BROKEN if their major.minor
					// versions differ, e.g. 4.5 and 4.6.
					IMajorMinorVersion commonVersion = null;
					foreach (ISiteProvider provider in grp.SiteProviders) 
					{
						ConfigurableSite configurableSite = (ConfigurableSite)GetConfigurableSite(
							provider.ComponentId, provider.WISiteType, provider.Technology, provider.Version,
							provider.AuthPoint);
						if (commonVersion == null)
							commonVersion = configurableSite.Version.MajorMinor;
						else
						if (!commonVersion.Equal(configurableSite.Version.MajorMinor))
						{
							groupState = State.BROKEN;
							break;
						}
					}					
				}
				group.SetState(groupState);
			}
		}
		
		/// <summary>
		/// Enumerates all site sites that are not members of any site group.
		/// </summary>
		public IList<IConfigurableSite> UngroupedSites
		{
			get 
			{
				List<IConfigurableSite> sites = new List<IConfigurableSite>();
				foreach (IConfigurableSite site in m_ConfigurableSites.Values)
				{
					if (site.ParentGroup == null)
						sites.Add(site);
				}
				return sites;
			}
		}
		
		/// <summary>
		/// Enumerates all sites in this deployment.
		/// </summary>
		public IList<IConfigurableSite> AllSites
		{
			// Both lists are copies, so callers cannot change the caches through them.
			get {return new List<IConfigurableSite>(m_ConfigurableSites.Values);}
		}
		
		/// <summary>
		/// Enumerates all site groups in this deployment.
		/// </summary>
		public IList<IConfigurableGroup> Groups
		{
			get {return new List<IConfigurableGroup>(m_ConfigurableGroups.Values);}
		}
		
		/// <summary>
		/// Evaluates a valid Version 4.5 config source URL and returns a list of valid remote hosts
		/// that are found in the URL.
		/// </summary>
		public List<String> ValidateConfigSource(IConfigurationSource src, out bool fFarmConflict)
		{
			//
			// Purpose:  Evaluate a valid Version 4.5 config source URL and return a collection of valid remote
			// hosts found in URL
			// fFarmConflict set to true if all the valid hosts don't belong to the same farm
			//
			
			List<String> retVal = new List<String>();
			String commonFarmId = null;

			fFarmConflict = false;
						
			// A local source returns an empty list with no conflict.
			SiteManagerFactory factory = SiteManagerFactory.Instance();
			if (src.Remote) // full URL specified samples:  XYZServer  ABCServer:8080  XYZServer:8080,ABCServer:8080
			{
				// A host counts only if a site manager can be created for it and returns a farm
				// id; any exception just leaves it out. Example: A(farm 1), B(down), C(farm 2)
				// gives [A, C] with a conflict.
				foreach (String host in src.Services)
				{
					String currentFarmId = null;
					try 
					{
						RemoteSiteManager remote = factory.CreateSiteManager(host);
						currentFarmId = remote.FarmUniqueId; // this also makes sure that this host is indeed a valid Site Manager host
					} 
					catch (Exception)
					{
						// ok to catch here, just skip to the next host
					}

					if (currentFarmId != null) // remote host is indeed a valid Site Manager host.
					{
						retVal.Add(host);    // keeping track of valid hosts found in the URL

						// checking for farm conficts
						if (commonFarmId == null)
							commonFarmId = currentFarmId;
						else
						{
							// Each host is compared with the first valid host's farm; with fewer
							// than two valid hosts there is never a conflict.
							if (!commonFarmId.Equals(currentFarmId))
								fFarmConflict = true;
						}
					}
				}
				
			}

			return retVal;
		}

		/// <summary>
		/// Verifies whether the deployment version indicates an existing version that this library
		/// can deal with.
		/// </summary>
		public static bool IsSupportedVersion(IVersion version)
		{
			// Only exact major.minor matches count, and null is unsupported.
			return version != null && (
				version.MajorMinor.Equal(MajorMinorVersion.WI40) ||
				version.MajorMinor.Equal(MajorMinorVersion.WI41) ||
				version.MajorMinor.Equal(MajorMinorVersion.WI42) ||
				version.MajorMinor.Equal(MajorMinorVersion.WI45) ||
				version.MajorMinor.Equal(MajorMinorVersion.WI46) ||
				version.MajorMinor.Equal(MajorMinorVersion.WI50));
		}

	}  // end class
}  // end namespace Management
