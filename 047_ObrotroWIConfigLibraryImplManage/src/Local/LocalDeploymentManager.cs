/*
 * Finds which local site manager versions can load on this machine and routes requests through
 * them. The constructor tries each known LocalSiteManager subclass and keeps those that construct
 * in a list sorted by version. It also records whether a failure was an access-denied error.
 * Queries for IIS sites, URL suggestions, new sites and the latest version go to the
 * highest-versioned manager, while WISites gathers sites from every loaded manager.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;

	using Obrotro.WI.Configuration;

	using Obrotro.WI.Management;
	using Obrotro.WI.Management.Provider;
	using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;

	public class LocalDeploymentManager : IDeploymentManager
	{
    	/// <summary>
    	/// Filled from the latest manager on the first read of WebSites and reused afterwards, so
    	/// later reads return the same list.
    	/// </summary>
    	private ArrayList m_iisWebSites;
		private bool m_Inaccessible;
		
		/// <summary>
		/// Keyed by each manager's Version.Version, so the last entry by index is the newest
		/// manager whatever order they were added in.
		/// </summary>
		private SortedList m_AllSiteManagers = new SortedList();

		internal LocalDeploymentManager()
		{
			// Versions in the list should be sorted in increasing order
			// for properly searching for Deployment Manager.
			List<Type> LocalDeploymentManagers = new List<Type>();
			LocalDeploymentManagers.Add(typeof(Manager.LocalSiteManager40));
			LocalDeploymentManagers.Add(typeof(Manager.LocalSiteManager41));
			LocalDeploymentManagers.Add(typeof(Manager.LocalSiteManager42));
			LocalDeploymentManagers.Add(typeof(Manager.LocalSiteManager45));
			LocalDeploymentManagers.Add(typeof(Manager.LocalSiteManager46));
			LocalDeploymentManagers.Add(typeof(Manager.LocalSiteManager50));

			foreach (Type ldmType in LocalDeploymentManagers)
			{
				if (ldmType != null)
				{
					try
					{
						// Activator wraps exceptions thrown by the constructor in
						// TargetInvocationException, which is why the inner exception is unwrapped
						// below.
						Manager.LocalSiteManager ldm = (Manager.LocalSiteManager)Activator.CreateInstance(ldmType);
						AddLocalManager(ldm);
					}
					catch (LocalSiteManagerException localSiteException) 
					{
					    // Each failure overwrites the flag, so the last failing manager decides
					    // it, and a later successful load does not clear it.
					    m_Inaccessible = 
					        (localSiteException.Error.ErrorCategory == LocalSiteManagerError.Category.ACCESS_DENIED);
					} 
					catch (TargetInvocationException tie) 
					{
					    LocalSiteManagerException localSiteException = 
					        tie.InnerException as LocalSiteManagerException;
					    if (localSiteException != null)
					    {
					        m_Inaccessible = 
					            (localSiteException.Error.ErrorCategory == LocalSiteManagerError.Category.ACCESS_DENIED);
					    }
					}
					catch
					{
						// ignore - probably missing component
					}
				}
			}
		}
		public void AddLocalManager(Management.Local.Manager.LocalSiteManager lsm)
		{	
			// SortedList.Add throws ArgumentException if a manager with the same version key is
			// already present.
			m_AllSiteManagers.Add(lsm.Version.Version, lsm);
		}

		private Management.Local.Manager.LocalSiteManager GetLatestManager()
		{
			Management.Local.Manager.LocalSiteManager LatestManager = null;
			if (m_AllSiteManagers.Count > 0)
			{
				LatestManager = (Management.Local.Manager.LocalSiteManager)m_AllSiteManagers.GetByIndex(m_AllSiteManagers.Count - 1);
			}
			return LatestManager;
		}

		/// <summary>
		/// Builds a new list on each call, asking every manager in ascending version order for its
		/// sites.
		/// </summary>
		internal IList<LocalSite> WISites
		{
			get 
			{ 
				var sites = new List<LocalSite>();
			
				foreach (Management.Local.Manager.LocalSiteManager mgr in m_AllSiteManagers.Values)
				{
					LocalSite[] sitesManagedByThisLSM = mgr.GetWISites();
					sites.AddRange(sitesManagedByThisLSM);
				}
				return sites; 
			}
		}

		public bool Inaccessible
		{
			get
			{
				return m_Inaccessible;
			}
		}

		public IEnumerable WebSites 
		{
            get 
			{
                if (m_iisWebSites == null) 
                {
                    m_iisWebSites = new ArrayList(GetLatestManager().GetIISSites());
                }
                return m_iisWebSites;
            }
        }

		public IConfigurable CreateNewSite(ISiteCreationInfo siteCreationInfo, out string warnings)
		{
			if (!siteCreationInfo.Valid)
				throw new ArgumentException("Site creation information is not valid");
			_ = (ConfigurationSource)siteCreationInfo.ConfigSource;

			string error = null;
            IConfigurableSite adIs = null;
			warnings = null;
            
			if (m_AllSiteManagers.Count > 0)
			{
				Management.Local.Manager.LocalSiteManager LatestManager = GetLatestManager();

				// The creation error text, possibly null, is passed on to GetConfigurableSite
				// along with the latest manager's version. With no managers loaded, nothing is
				// created and null is returned with null warnings.
				error = LatestManager.CreateSite(siteCreationInfo, out warnings);

				IVersion version = LatestManager.Version;
				const SiteTechnology siteTechType = SiteTechnology.Wing;
				adIs = WIManagement.GetInstance().GetConfigurableSite(error, siteCreationInfo.Type, siteTechType, version, siteCreationInfo.AuthPoint);
			}
			return adIs;
		}

		public string SuggestFullURL(IWebServerSite iisSite, string sitePath)
		{
			Management.Local.Manager.LocalSiteManager LatestManager = GetLatestManager();
			string SuggestedFullURL = null;
			if (null != LatestManager)
			{
				SuggestedFullURL = LatestManager.SuggestFullURL(iisSite, sitePath);
			}
			return SuggestedFullURL;
		}

		public IVersion LatestVersion
		{
			get 
			{
				IVersion LatestVersion = null;
				Management.Local.Manager.LocalSiteManager LatestManager = GetLatestManager();
				if (null != LatestManager)
				{
					LatestVersion = LatestManager.Version;
				}
				return LatestVersion; 
			}
		}
	}
}
