using System;
using System.Diagnostics;

using Obrotro.CMI.KnowledgeBaseExtension;
using Farm = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Server = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;

using Obrotro.CMI.CmiInterface;
using Obrotro.SMA;
using MetaFrameCOM;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    /// <summary>
    /// Encapsulates the basic SMA communications mechanism including the discovery of Sma interfaces.
    /// </summary>
    /// <remarks>
    /// Use this class to obtain SMA interfaces when communicating with SMA.
    /// Use <see cref="IsSmaAvailable"/> to ensure that SMA has been located on a server in a farm before
    /// attempting to use these methods.
    /// </remarks>
    public class SMACommsInfo : IDisposable
    {
		//===================
		// privates
		//===================
        ComMgr m_comMgr = null;
        /// <summary>
        /// The constructor writes the discovery result into this farm object's
        /// CurrentConnectionServer. Anything else holding the same Farm.Cmo sees that result,
        /// including null when no SMA server answered.
        /// </summary>
        Farm.Cmo m_farmCmo = null;
		bool m_smaAvailable = false;
        /// <summary>
        /// Set to true as soon as any contact with SMA is attempted, even if the attempt throws.
        /// False together with IsSmaAvailable false means no candidate server was ever tried.
        /// </summary>
        bool m_smaChecked = false;
        /// <summary>
        /// Never null. It starts empty, so ErrorOccured stays false until a contact attempt throws.
        /// </summary>
        ErrorInformation m_discoveryErrorInfo = new ErrorInformation();
		
		//===================
		// CLS props
		//===================
        /// <summary>
        /// Gets the <see cref="Farm.Cmo"/> for the farm associated with this object.
        /// </summary>
        public Farm.Cmo Farm
		{
			get { return m_farmCmo; }
		}

        /// <summary>
        /// Checks whether SMA has been located on at least one server in the farm.
        /// This value is set when the object is constructed.
        /// </summary>
		public bool IsSmaAvailable
		{
			get { return m_smaAvailable; }
		}

        /// <summary>
        /// True once discovery has tried to contact SMA on at least one server, whether or not that
        /// succeeded.
        /// </summary>
        public bool WasSmaChecked
        {
            get { return m_smaChecked; }
        }

        /// <summary>
        /// Returns any encountered discovery error information.
        /// </summary>
        public ErrorInformation DiscoveryErrorInformation
        {
            get
            {
                return m_discoveryErrorInfo;
            }
        }

		//===================
		// CLS methods
		//===================
		/// <summary>
        /// Constructs an SMACommunications object for the specified Farm.
        /// </summary>
        /// <param name="farmCmo">The Farm Cmo object</param>
		public SMACommsInfo( Farm.Cmo farmCmo )
		{
			m_comMgr = new ComMgr();

			m_farmCmo = farmCmo;

            // Discovery runs here, synchronously, and overwrites any earlier current connection
            // server. When this leaves it null, every GetISma* call goes through LocateSmaServer
            // again.
            m_farmCmo.CurrentConnectionServer = LocateSmaServer();

            if (m_farmCmo.CurrentConnectionServer != null)
            {
                m_smaAvailable = true;
            }
		}

        /// <summary>
        /// These four wrappers behave alike. A failure is traced, then rethrown when throwException
        /// is true, otherwise turned into null so the caller can decide what to do next.
        /// </summary>
        private ISma GetISma(string serverName, bool throwException)
        {
            try
            {
                ISma sma = SMACommunications.GetISmaForServer(serverName, m_comMgr);

                return sma;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                if (throwException)
                {
                    throw ex;
                }

                return null;
            }
        }

        private ISmaConfiguration GetISmaConfiguration(string serverName, bool throwException)
        {
            try
            {
                ISmaConfiguration smaConfig = SMACommunications.GetISmaConfigurationForServer(serverName, m_comMgr);

                return smaConfig;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                if (throwException)
                {
                    throw ex;
                }

                return null;
            }
        }

        private ISmaAlertEvents GetISmaAlertEventsForServer(string serverName, bool throwException)
        {
            try
            {
                ISmaAlertEvents sma = SMACommunications.GetISmaAlertEventsForServer(serverName, m_comMgr);

                return sma;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                if (throwException)
                {
                    throw ex;
                }

                return null;
            }
        }

        private ISmaConfigEvents GetISmaConfigEventsForServer(string serverName, bool throwException)
        {
            try
            {
                ISmaConfigEvents sma = SMACommunications.GetISmaConfigEventsForServer(serverName, m_comMgr);

                return sma;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                if (throwException)
                {
                    throw ex;
                }

                return null;
            }
        }

		/// <summary>
		/// Search order: first the default connection server, when named and MaySupportSMA(false),
		/// then the online servers of its zone, then the online servers of every other zone.
		/// Returns the first server that answers, or null.
		/// </summary>
		private Server.Cmo LocateSmaServer()
		{
            KbTrace.WriteLine("Enter LocateSmaServer()");

            // With an empty name the direct check is skipped, but the zone and farm lookups below
            // still go through DefaultConnectionServerName.
            if (m_farmCmo.DefaultConnectionServerName != "")
            {
                Server.Cmo serverCmo = null;
                // The current server is reused only on an exact, case-sensitive name match.
                // Otherwise the discovered servers are scanned with a case-insensitive comparison.
                if (m_farmCmo.CurrentConnectionServer != null && m_farmCmo.CurrentConnectionServer.Name == m_farmCmo.DefaultConnectionServerName)
                {
                    serverCmo = m_farmCmo.CurrentConnectionServer;
                }
                else
                {
                    foreach (Server.Cmo server in m_farmCmo.DiscoveredObjectLookup.ServersInFarm)
                    {
                        if (m_farmCmo.DefaultConnectionServerName.ToLower() == server.Name.ToLower())
                        {
                            serverCmo = server;
                            break;
                        }
                    }
                }

                bool foundSma = false;
                if (serverCmo != null)
                {
                    if (serverCmo.MaySupportSMA(false))
                    {
                        try
                        {
                            // Set before the call, so a contact attempt that throws still counts
                            // as checked.
                            m_smaChecked = true;

						    foundSma = SMACommunications.ContactSmaOnServer(m_farmCmo.DefaultConnectionServerName, m_farmCmo.Name);
					    }
					    catch (Exception e)
					    {
                            string title = "";
                            string details = "";

                            ExceptionHandling.GetExceptionDetails(e, out title, out details);

                            // This overwrites any earlier error. FindSmaServer only records an
                            // error while none is stored, so an error from the default server wins
                            // over later ones.
                            m_discoveryErrorInfo = new ErrorInformation(title, details);

                            KbTrace.WriteLine("Exception thrown trying to contact Sma on Server:" + m_farmCmo.DefaultConnectionServerName + " in Farm:" + m_farmCmo.Name);
                            KbTrace.Exception(e);
					    }

                        if (foundSma)
                        {
                            return serverCmo;
                        }
                    }
                }
            }

            // This ComMgr serves only the zone and farm queries. The using block disposes it on
            // every exit, including the early returns.
            using (ComMgr comMgr = new ComMgr())
            {
                try
                {
                    IMetaFrameServer mfServer = ComUtil.GetComObjectForServer(m_farmCmo.DefaultConnectionServerName, typeof(MetaFrameServerClass)) as IMetaFrameServer;
                    // Returning here skips the "could not be found" trace at the end of the
                    // method.
                    if (mfServer == null)
                    {
                        return null;
                    }

                    // Client security is set on each proxy before its first call. Initialize is
                    // that first call.
                    ComUtil.SetClientSecurity(mfServer, typeof(IMetaFrameServer), comMgr);

                    mfServer.Initialize(MetaFrameObjectType.metaFrameObjectTypeLocalServer, m_farmCmo.DefaultConnectionServerName);

                    KbTrace.WriteLine("discovery zone: " + mfServer.ZoneName);

                    IMetaFrameZone3 mfZone = ComUtil.GetComObjectForServer(m_farmCmo.DefaultConnectionServerName, typeof(MetaFrameZoneClass)) as IMetaFrameZone3;
                    // A null zone is not fatal: the farm-wide scan still runs. The same-zone skip
                    // below then never applies, so every zone is scanned.
                    if (mfZone != null)
                    {
                        ComUtil.SetClientSecurity(mfZone, typeof(IMetaFrameZone3), comMgr);

                        mfZone.Initialize(mfServer.ZoneName);

                        IMetaFrameServers onlineServers = mfZone.OnlineServers;
                        if (onlineServers != null)
                        {
                            Server.Cmo smaServerCmo = FindSmaServer(onlineServers, comMgr);
                            if (smaServerCmo != null)
                            {
                                return smaServerCmo;
                            }
                        }
                    }

                    //
                    // look for sma on the online servers of the other
                    // zones in the farm. we already checked the zone of
                    // the connection server just above, so if it's in
                    // the list again we don't inspect it again
                    //

                    IMetaFrameFarm4 mfFarm = null;
                    mfFarm = ComUtil.GetComObjectForServer(m_farmCmo.DefaultConnectionServerName, typeof(MetaFrameFarmClass)) as IMetaFrameFarm4;
                    if (mfFarm == null)
                    {
                        return null;
                    }

                    ComUtil.SetClientSecurity(mfFarm, typeof(IMetaFrameFarm4), comMgr);

                    mfFarm.Initialize(MetaFrameObjectType.metaFrameObjectTypeLocalFarm);

                    IMetaFrameZones zones = mfFarm.Zones;
                    if (zones == null)
                    {
                        return null;
                    }

                    // Each entry of the returned array already has client security set. That is
                    // why the loop iterates the array and not the collection.
                    object[] comZones = ComUtil.SetSecurityForList(zones, typeof(IMetaFrameZones), typeof(IMetaFrameZone3), comMgr);

                    foreach (IMetaFrameZone3 zoneInFarm in comZones)
                    {
                        // Skips the connection server's zone, compared case-insensitively, because
                        // it was scanned above.
                        if (mfZone != null && zoneInFarm.ZoneName.ToLower() == mfZone.ZoneName.ToLower())
                        {
                            continue;
                        }

                        IMetaFrameServers onlineServers = zoneInFarm.OnlineServers;
                        if (onlineServers != null)
                        {
                            Server.Cmo smaServerCmo = FindSmaServer(onlineServers, comMgr);
                            if (smaServerCmo != null)
                            {
                                return smaServerCmo;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any COM failure here ends the search. It is traced, and the method goes on
                    // to return null.
                    KbTrace.Exception(e);
                }
            }

            //
            // let the user know we couldn't find sma so they
            // can see what's going on in the event that we
            // return null.
            //

            KbTrace.WriteLine("An SMA enabled server could not be found in this farm : " + m_farmCmo.Name);

            return null;
		}

        /// <summary>
        /// Builds a candidate list from the online servers and tries each one in turn. The default
        /// connection server is excluded because LocateSmaServer already tried it. Servers for
        /// which MaySupportSMA(false) is false are never tried.
        /// </summary>
        private Server.Cmo FindSmaServer(IMetaFrameServers onlineServers, ComMgr comMgr)
        {
            //
            // set the client security on each of the online servers
            //
            object[] comServers = ComUtil.SetSecurityForList(onlineServers, typeof(IMetaFrameServers), typeof(IMetaFrameServer), comMgr);

            //
            // lets get the list of servers we know about in the farm
            // we will try them in this order:
            //     - servers announced as SMA servers
            //     - other servers that may support SMA
            //

            System.Collections.Generic.List<Server.Cmo> servers = new System.Collections.Generic.List<Server.Cmo>(comServers.Length);
            foreach (IMetaFrameServer comServer in comServers)
            {
                if (comServer.ServerName.ToLower() != m_farmCmo.DefaultConnectionServerName.ToLower())
                {
                    Server.Cmo server = m_farmCmo.DiscoveredObjectLookup.GetServerCmoByName(comServer.ServerName);
                    if (server.MaySupportSMA(true))
                    {
                        // Insert(0) reverses the announced servers relative to the COM order. For
                        // example, announced A then B are tried as B then A.
                        servers.Insert(0, server); // insert at front
                    }
                    else if (server.MaySupportSMA(false))
                    {
                        servers.Add(server); // put at end
                    }
                }
            }

            comServers = null;

			foreach (Server.Cmo server in servers)
			{
				bool foundSma = false;

                // Set before the attempt so that a throwing contact still counts.
                m_smaChecked = true;

                try
				{
                    KbTrace.WriteLine("Trying to contact Sma on Server:" + server.Name + " in Farm:" + m_farmCmo.Name );

                    foundSma = SMACommunications.ContactSmaOnServer(server.Name, m_farmCmo.Name);
				}
				catch (Exception e)
				{
                    // Keeps only the first error seen across the servers tried.
                    if (!m_discoveryErrorInfo.ErrorOccured)
                    {
                        string title = "";
                        string details = "";

                        ExceptionHandling.GetExceptionDetails(e, out title, out details);

                        m_discoveryErrorInfo = new ErrorInformation(title, details);
                    }

                    KbTrace.WriteLine("Exception thrown trying to contact Sma on Server:" + server.Name + " in Farm:" + m_farmCmo.Name);
                    KbTrace.Exception(e);
				}

				if (foundSma)
				{
                    KbTrace.WriteLine("Sma contacted on Server:" + server.Name + " in Farm:" + m_farmCmo.Name );

                    // A later success discards the errors from servers tried earlier.
                    // DiscoveryErrorInformation therefore reports only when no server answered.
                    m_discoveryErrorInfo = new ErrorInformation(); // Clear errors as we found Sma on another server.

                    return server;
				}
			}

            return null;
        }

		/// <summary>
		/// Returns an <see cref="ISma"/> for the farm supplied in the constructor.
		/// </summary>
		public ISma GetISma()
		{
            //
            // try the current connection server first; if that fails
            // locate sma on another server in the farm and use that one.
            //
            ISma sma = null;
            // Only ISma requires MaySupportSMA(false) on the current server before trying it. The
            // other three getters try the current server whenever one is set.
            if (m_farmCmo.CurrentConnectionServer != null &&
                m_farmCmo.CurrentConnectionServer.MaySupportSMA(false))
            {
                try
                {
                    sma = GetISma(m_farmCmo.CurrentConnectionServer.Name, true);
                }
                catch (Exception e) // if that fails, then we can try to locate sma
                {
                    // The server found here is used for this call only. CurrentConnectionServer is
                    // not updated, so the next call tries the failing server first again.
                    Server.Cmo server = LocateSmaServer();
                    if (server != null)
                    {
                        sma = GetISma(server.Name, false);
                        if (sma!= null)
                        {
                            return sma;
                        }
                    }
                    // If no other server yields an interface, the first server's exception is
                    // rethrown, not replaced by null.
                    throw e;
                }
            }
            else
            {
                Server.Cmo server = LocateSmaServer();
                if (server != null)
                {
                    // On this path a failure on the located server propagates. Null is returned
                    // only when no SMA server was located.
                    sma = GetISma(server.Name, true);
                    if (sma != null)
                    {
                        return sma;
                    }
                }
            }
            return sma;
		}

		/// <summary>
		/// Returns an <see cref="ISmaConfiguration"/> for the farm supplied in the constructor.
		/// </summary>
		public ISmaConfiguration GetISmaConfiguration()
		{
            //
            // try the current connection server first; if that fails
            // locate sma on another server in the farm and use that one.
            //
            ISmaConfiguration sma = null;
            // Same sequence as GetISma, but without the MaySupportSMA check.
            if (m_farmCmo.CurrentConnectionServer != null)
            {
                try
                {
                    sma = GetISmaConfiguration(m_farmCmo.CurrentConnectionServer.Name, true);
                }
                catch (Exception e) // if that fails, then we can try to locate sma
                {
                    Server.Cmo server = LocateSmaServer();
                    if (server != null)
				    {
                        sma = GetISmaConfiguration(server.Name, false);
                        if (sma != null)
                        {
                            return sma;
                        }
				    }
                    throw e;
                }
            }
            else
            {
                Server.Cmo server = LocateSmaServer();
                if (server != null)
                {
                    sma = GetISmaConfiguration(server.Name, true);
                    if (sma != null)
                    {
                        return sma;
                    }
                }
            }
			return sma;
		}

		/// <summary>
		/// Returns an <see cref="ISmaAlertEvents"/> for the farm supplied in the constructor.
		/// </summary>
		public ISmaAlertEvents GetISmaAlertEventsForServer()
		{
            //
            // try the current connection server first; if that fails
            // locate sma on another server in the farm and use that one.
            //
            ISmaAlertEvents sma = null;
            // Same sequence as GetISmaConfiguration, against the extension class.
            if (m_farmCmo.CurrentConnectionServer != null)
            {
                try
                {
                    sma = GetISmaAlertEventsForServer(m_farmCmo.CurrentConnectionServer.Name, true);
                }
                catch (Exception e) // if that fails, then we can try to locate sma
                {
                    Server.Cmo server = LocateSmaServer();
                    if (server != null)
                    {
                        sma = GetISmaAlertEventsForServer(server.Name, false);
                        if (sma != null)
                        {
                            return sma;
                        }
                    }
                    throw e;
                }
            }
            else
            {
                Server.Cmo server = LocateSmaServer();
                if (server != null)
                {
                    sma = GetISmaAlertEventsForServer(server.Name, true);
                    if (sma != null)
                    {
                        return sma;
                    }
                }
            }
            return sma;
		}

		/// <summary>
		/// Returns an <see cref="ISmaConfigEvents"/> for the farm supplied in the constructor.
		/// </summary>
		public ISmaConfigEvents GetISmaConfigEventsForServer()
		{
            //
            // try the current connection server first; if that fails
            // locate sma on another server in the farm and use that one.
            //
            ISmaConfigEvents sma = null;
            // Same sequence as GetISmaConfiguration.
            if (m_farmCmo.CurrentConnectionServer != null)
            {
                try
                {
                    sma = GetISmaConfigEventsForServer(m_farmCmo.CurrentConnectionServer.Name, true);
                }
                catch (Exception e) // if that fails, then we can try to locate sma
                {
                    Server.Cmo server = LocateSmaServer();
                    if (server != null)
                    {
                        sma = GetISmaConfigEventsForServer(server.Name, false);
                        if (sma != null)
                        {
                            return sma;
                        }
                    }
                    throw e;
                }
            }
            else
            {
                Server.Cmo server = LocateSmaServer();
                if (server != null)
                {
                    sma = GetISmaConfigEventsForServer(server.Name, true);
                    if (sma != null)
                    {
                        return sma;
                    }
                }
            }

            return sma;
		}

        public void Dispose()
        {
            // Only the ComMgr created in the constructor is disposed. The farm object and its
            // CurrentConnectionServer stay as discovery left them.
            m_comMgr.Dispose();
            m_comMgr = null;
        }
    }
}
