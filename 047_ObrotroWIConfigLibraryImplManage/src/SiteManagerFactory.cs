using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Obrotro.Diagnostics;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigMgr;
using Obrotro.WI.ConfigMgrSvr;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Remote;


namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    /// <summary>
    /// This class defines the interface for objects managing Web Interface storefarms.  As the object for 
    /// interacting with the central configuration store, this facilitates the access to all objects in Web 
    /// Interface configuration.
    /// </summary>
    /// <remarks>
    /// SiteManagerFactory objects are used to manage local sites on a particular web server.  
    /// <para>
    /// For remote site administration, a remote Configuration Service must be running.
    /// </para>
    /// </remarks>
    /// 
    public class SiteManagerFactory
    {
    
        /// <summary>
        /// Creates a SiteManagerFactory class.
        /// </summary>
        /// <returns>The new SiteManagerFactory object.</returns>
        static SiteManagerFactory c_Instance = new SiteManagerFactory();
        /// <summary>
        /// Managers registered here are matched by host name and returned before any tracing or
        /// service connection.
        /// </summary>
        ArrayList m_TestManagers = new ArrayList();
        public static SiteManagerFactory Instance()
        {
            return c_Instance;
        }

        #region private member variables

        /// <summary>
        /// Keyed by farm id. Two hosts serving the same farm share one RemoteSiteManager, which
        /// keeps the host it was first created with.
        /// </summary>
        Hashtable Managers = new Hashtable();
        IList COMReferences = new ArrayList();

        #endregion

        /// <summary>
        /// This method creates a SiteManager to administer WI farms located on 
        /// a remote system. 
        /// If no Configuration Service is available on configMgrHost, the method will throw an exception.
        /// </summary>
        /// <param name="configMgrHost">The name of the remote machine which is hosting the 
        /// Configuration Service.</param>
        /// <returns>The new RemoteSiteManager object.</returns>
        public RemoteSiteManager CreateSiteManager(string configMgrHost)
        {
            foreach (RemoteSiteManager test in this.m_TestManagers)
            {
                if (test.Hostname == configMgrHost)
                {
                    return test;
                }
            }
            Tracer.trace.TraceEntryExit("Enter: CreateSiteManager {0}", configMgrHost);
            RemoteSiteManager siteMgr = null;
            IConfigAdmin configAdmin = null;
            // A new remote Configuration Manager is activated on every call, even when a cached
            // manager is reused afterwards.
            IConfigurationManager configMgr = CreateConfigurationManager(configMgrHost);
            try
            {
                if (configMgr != null)
                {
                    object objConfigAdmin = null; 
                    StatusCode result = configMgr.CreateConfigAdmin(ref objConfigAdmin);
                    if (result == StatusCode.SUCCESS)
                    {
                        configAdmin = (IConfigAdmin)objConfigAdmin;
                        String farmId = "";
                        try 
                        {
                            farmId = configAdmin.FarmUniqueId;
                        }
                        catch (System.Runtime.InteropServices.COMException comEx)
                        {
                            throw ExceptionHelper.HRESULT2Exception(comEx);
                        }
                        catch (System.Exception e)
                        {
                            throw new ConfigurationManagerException(String.Format("Failed to get FarmId: iConfigAdmin.FarmUniqueId - {0}", e.Message));
                        }
                        // Reuse is decided by farm id, not by host name.
                        siteMgr = (RemoteSiteManager)Managers[farmId];
                        if (siteMgr == null)
                        {
                            Tracer.trace.TraceMsg5("Creating new SiteManager");
                            siteMgr = new RemoteSiteManager(configMgrHost, configAdmin, farmId);
                            if (siteMgr != null)
                            {
                                Managers[farmId] = siteMgr;
                            }
                            else
                            {
                                throw new ConfigurationObjectException("Failure initializing site manager", ErrCode.ITEM_EXISTS);
                            }
                        }
                        else
                        {
                            Tracer.trace.TraceMsg4("Using Site Manager connected to CS on host {0} for farm {1}, in preference to host {2}", siteMgr.Hostname, farmId, configMgrHost);
                            // test liveness of siteMgr reference - reference count may be greater than one if another machine has restarted last remote CS before the last
                            // local release, and applying the current version fix planted a new reference
                            try
                            {
                                // Liveness probe on the cached reference. Any failure, including a
                                // farm id mismatch, swaps in the freshly created ConfigAdmin so
                                // the cached manager stays usable.
                                String existingId = siteMgr.ConfigAdmin.FarmUniqueId;
                                if (existingId != farmId)
                                {
                                    throw new ConfigurationObjectException("FarmId mismatch", ErrCode.ITEM_DOES_NOT_EXIST);
                                }
                            }
                            catch (Exception e)
                            {
                                Tracer.trace.TraceMsg("Failure using existing object ref, server must have restarted {0}", e.Message);
                                Tracer.trace.TraceMsg("Saving new object reference");
                                siteMgr.ConfigAdmin = configAdmin;
                            }
                        }
                    }
                    else if (result == StatusCode.INSUFFICIENT_PRIVILEGES)
                    {
                        throw new ConfigurationObjectException("You do not have permission to use this Configuration Service", ErrCode.ACCESS_DENIED); 
                    }
                    else
                    {
                        throw new ConfigurationObjectException("Cannot administer sites using this Configuration Service", ErrCode.NOT_SITE_MGR);
                    }
                }
                else
                {
                    throw new ConfigurationObjectException("Could not contact Configuration Service", ErrCode.NOT_SITE_MGR);
                }
            }
            catch (ConfigurationObjectException wiEx)
            {
                // Rethrown here so that the SystemException handler below does not wrap it a
                // second time.
                throw wiEx;
            }
            catch (SystemException e)
            {
                // Other system exceptions, such as COM or cast failures, are wrapped with
                // ErrCode.ITEM_EXISTS.
                throw new ConfigurationObjectException("FAILED to create SiteManager!", e, ErrCode.ITEM_EXISTS);
            } 

            Tracer.trace.TraceEntryExit("Exit: CreateSiteManager {0}", configMgrHost);
            return siteMgr;
        }

        public void AddRemoteTestManager(RemoteSiteManager mgr)
        {
            m_TestManagers.Add(mgr);
        }

        private IConfigurationManager CreateConfigurationManager(string configMgrHost)
        {
            // The CLSID is taken from the interop class's GUID, so activation on the remote host
            // needs the same class registered there.
            Type configMgrType = typeof(ConfigurationManagerClass);
            Guid g = configMgrType.GUID;
            // throwOnError is true, so a CLSID that cannot be resolved on configMgrHost throws
            // here, outside the try below. A class that is not a COM import is created in this process.
            Type instanceType = configMgrType.IsCOMObject ? Type.GetTypeFromCLSID(g, configMgrHost, true) : configMgrType;

            object objConfig;

            try
            {
                objConfig = Activator.CreateInstance(instanceType);
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                throw ExceptionHelper.HRESULT2Exception(cex);
            }
            catch (Exception e)
            {
                throw new ConfigurationManagerException(String.Format("Failed to start the Configuration Server on host: {0}, {1}", configMgrHost, e.Message));
            }

            // Proxy impersonation is set on the proxy before any interface call is made through
            // it.
            Ole32Lib.SetProxyImpersonation(objConfig, typeof(IConfigurationManager));
            IConfigurationManager m_ConfigMgr = objConfig as IConfigurationManager;
            // The activated object is held for the factory's lifetime, and the list is never
            // cleared.
            COMReferences.Add(objConfig);
            return m_ConfigMgr;
        }
    }
}
