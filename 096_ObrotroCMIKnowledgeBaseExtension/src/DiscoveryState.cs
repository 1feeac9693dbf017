/*
 * Tracks discovery for one product extension, whose GUID is parsed from a "CMIEXT:"-prefixed
 * identifier. Discover walks the CMO tree, wraps nodes this extension owns in farm, server,
 * application, zone and monitoring CMO types attached to their farm, and sorts farms into
 * temporary discovered and undiscovered sets by SMA availability. RefreshFarmsAndListeners must
 * run after Discover. It promotes those sets to the extension and restarts alert listeners. Alerts
 * raised through RaiseAlerts pass through an event proxy on the queued event manager to
 * ActuallyRaiseAlerts, which reports them to the discovery manager. Pause and Resume hold and
 * release that queue.
 */
using System;
using System.Collections.Specialized;
using System.Data.OracleClient;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.CmiLib.DiscoveryManager.EventQueuing;

using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Server = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server;
using Farm = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Zone = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Zone;
using Application = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.ServerDefaultMonitoring;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.FarmWideMonitoring;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

using Obrotro.CMI.InterExtensionCommunication.PSE;

using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
   /// <summary>
   /// Carries the alert CMOs from RaiseAlerts to ActuallyRaiseAlerts.
   /// </summary>
   public class RaiseAlertsArgs : System.EventArgs
   {
	   public RaiseAlertsArgs(CollectionOfICmo alerts)
	   {
		   m_alerts = alerts;
	   }

	   public CollectionOfICmo Alerts
	   {
		   get { return m_alerts; }
	   }

	   private CollectionOfICmo m_alerts;
   }

	public class DiscoveryState : ICrossProductDiscoveryState, ICommonDiscoveryState, IDisposable
	{
		private CMIExtension m_extension;
		private string m_productGoid;
		private System.Guid m_productGuid;
		/// <summary>
		/// Keyed by farm name, each value being the farm's tree node. Set by Discover and set back
		/// to null by RefreshFarmsAndListeners once promoted.
		/// </summary>
		private HybridDictionary m_tempDiscoveredFarms;
		private HybridDictionary m_tempUndiscoveredFarms;
		private EventManager m_cpssdkEventManager = new EventManager();
		public EventManager EventQueue { get { return m_cpssdkEventManager; } }
		private EventProxy<RaiseAlertsArgs> m_raiseAlertsEventProxy;
		IConnectionService m_connectionService;
		IBasicDataService m_basicDataService;

		public DiscoveryState(CMIExtension extension, string productGoid)
		{
			m_extension = extension;
			// ActuallyRaiseAlerts handles what this proxy receives on the event queue.
			m_raiseAlertsEventProxy = EventQueue.CreateEventProxy<RaiseAlertsArgs>(this, "RaiseAlertsEvent");
			m_raiseAlertsEventProxy.EventReceived += new EventHandler<RaiseAlertsArgs>(ActuallyRaiseAlerts);
			m_productGoid = productGoid;
			// Strips the "CMIEXT:" prefix before parsing. If the remainder is not a valid GUID
			// string, the Guid constructor throws a FormatException and construction fails.
			m_productGuid = new System.Guid(productGoid.Replace("CMIEXT:", string.Empty));

			// If several services match the product GUID, the last one wins. If none match, the
			// field stays null and is passed to every farm built later.
			foreach(IConnectionService service in m_extension.Framework.GetServices(typeof(IConnectionService)))
			{
				if(service.ProviderExtensionsGuid == m_productGuid)
				{
					m_connectionService = service;
				}
			}

			foreach(IBasicDataService service in m_extension.Framework.GetServices(typeof(IBasicDataService)))
			{
				if(service.ProviderExtensionsGuid == m_productGuid)
				{
					m_basicDataService = service;
				}
			}
		}

		public void Discover(CrossProductDiscoveryCallback discoveryCallback, string productLocalisedName, CmoTreeNode cmoTree)
		{
			DateTime startDiscoveryTime = System.DateTime.Now;
			KbTrace.WriteLine("Starting discovery");

			try
			{
                // Fresh sets on each run, so any sets not yet promoted by RefreshFarmsAndListeners
                // are dropped.
                m_tempDiscoveredFarms = new HybridDictionary();
                m_tempUndiscoveredFarms = new HybridDictionary();
				CollectionOfCmoTreeNode farms = new CollectionOfCmoTreeNode();

                // An aborted run returns without calling the callback, leaving the temporary sets
                // empty or partly filled. The finally block still logs the elapsed time.
                if (DiscoveryManager.DiscoveryAborted)
                {
                    return;
                }

				CollectionOfICmo unstructuredCmos = new CollectionOfICmo();
				KbTrace.WriteLine("Starting to examine tree");
				foreach(CmoTreeNode node in cmoTree.Children)
				{
					// Top-level children start with no current farm, so a monitoring, server,
					// application or zone node must sit below a farm node.
					ExamineTree(node, farms, null, unstructuredCmos);
				}
				KbTrace.WriteLine("Finished tree examiniation");
			
				foreach(CmoTreeNode farmNode in farms)
				{
                    Farm.Cmo farmCmo = (Farm.Cmo)farmNode.Cmo;
					AlertScope farmAlertScope = new AlertScope(m_extension, farmCmo, this);
					if(!farmAlertScope.IsSmaAvailable)
					{
						// A discovery error is reported only when SMA was actually checked. It
						// uses the error details if one occurred and otherwise the "SMA disabled"
						// text; either way the farm goes into the undiscovered set.
						if(farmAlertScope.WasSmaChecked)
						{
							string disputeTitle = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$DiscoveryErrorTitle", new object[]{ farmCmo.Name });
							StringCollection disputeDetails = new StringCollection();
							if(farmAlertScope.DiscoveryErrorInformation.ErrorOccured)
							{
								disputeDetails.Add(farmAlertScope.DiscoveryErrorInformation.ErrorDetails);
							}
							else
							{
								disputeDetails.Add(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SmaDisabled"));
							}
							((ICmiFramework2)m_extension.Framework).AddDiscoveryError(disputeTitle, disputeDetails, ErrorType.NonCritical);
						}
			
						// Keyed by name, so a later farm with the same name replaces an earlier
						// one.
						m_tempUndiscoveredFarms[farmCmo.Name] = farmNode;
					}
					else
					{
						m_tempDiscoveredFarms[farmCmo.Name] = farmNode;
					}

                    if (DiscoveryManager.DiscoveryAborted)
                    {
                        return;
                    }
				}

				// Hands back only the first child of the root together with every CMO collected,
				// so the tree must have at least one child.
				discoveryCallback(cmoTree.Children[0], null, unstructuredCmos);
			}
			finally
			{
				DateTime endDiscoveryTime = System.DateTime.Now;
				TimeSpan timeTaken = endDiscoveryTime.Subtract(startDiscoveryTime);
				// Runs whether discovery completes, aborts or throws. For example, 1 minute 2.5
				// seconds is logged as "0.0:1:2:500".
				KbTrace.WriteLine("Discovery Completed: Time (Days.Hours:Minutes:Seconds:milliseconds) = " + timeTaken.Days + "." + timeTaken.Hours + ":" + timeTaken.Minutes + ":" + timeTaken.Seconds + ":" + timeTaken.Milliseconds);
			}
		}

		#region "Helpers"

		private CrossProductDiscoveryManager DiscoveryManager { get { return m_extension.DiscoveryManager; } }

		internal HybridDictionary DiscoveredFarms
		{
			get { return m_extension.DiscoveredFarms; }
			set { m_extension.DiscoveredFarms = value; }
		}

		internal HybridDictionary UndiscoveredFarms
		{
			get { return m_extension.UndiscoveredFarms; }
			set { m_extension.UndiscoveredFarms = value; }
		}

		/// <summary>
		/// Recursive walk: farmNode starts as the inherited farm and is replaced when a FARM node
		/// is met, so descendants are attached to the nearest enclosing farm.
		/// </summary>
		private void ExamineTree(CmoTreeNode parent, CollectionOfCmoTreeNode farms, CmoTreeNode currentFarmNode, CollectionOfICmo unstructuredCmos)
		{
			if(parent == null)
				return;

            ICmiExtension extInfo = m_extension.Framework.GetExtensionInfoForCmo(parent.Cmo);
			CmoTreeNode farmNode = currentFarmNode;

			switch(parent.Cmo.CboType.Name)
			{
				case ("SERVER_DEFAULT_MONITORING"):
					ServerDefaultMonCmo serverDefaultMonCmo = new ServerDefaultMonCmo(parent.Cmo, (Farm.Cmo)currentFarmNode.Cmo);
					currentFarmNode.AddChild(new CmoTreeNode(serverDefaultMonCmo));
					unstructuredCmos.Add(serverDefaultMonCmo);
					break;
				case("FARM_MONITORING"):
					FarmWideMonCmo farmWideMonCmo = new FarmWideMonCmo(parent.Cmo, (Farm.Cmo)currentFarmNode.Cmo);
					currentFarmNode.AddChild(new CmoTreeNode(farmWideMonCmo));
					unstructuredCmos.Add(farmWideMonCmo);
					break;
				case ("MONITORING_CONFIG"):
					((Farm.Cmo)currentFarmNode.Cmo).MonitoringConfigNodeDiscovered = true;
					MonConfigCmo monConfigCmo = new MonConfigCmo(parent.Cmo, (Farm.Cmo)currentFarmNode.Cmo);
					((Farm.Cmo)currentFarmNode.Cmo).MonitoringConfig = monConfigCmo;
					currentFarmNode.AddChild(new CmoTreeNode(monConfigCmo));
					unstructuredCmos.Add(monConfigCmo);
					break;
				case ("FARM"):
                    // A farm owned by another extension is matched by global object identifier
                    // against farms already collected, so its children can attach to that farm.
                    // With no match, the inherited farm stays current.
                    if (extInfo.Guid != this.m_productGuid) //Need to engage the Framework
                    {
                        foreach (CmoTreeNode farm in farms)
                        {
                            if (farm.Cmo.GlobalObjectIdentifier == parent.Cmo.GlobalObjectIdentifier)
                            {
                                farmNode = farm;
                                break;
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            Farm.Cmo farmCmo = new Farm.Cmo(parent.Cmo, m_extension.Framework, m_connectionService, m_basicDataService);
                            CmoTreeNode farmCmoTreeNode = new CmoTreeNode(farmCmo);
                            farms.Add(farmCmoTreeNode);
                            unstructuredCmos.Add(farmCmo);
                            farmNode = farmCmoTreeNode;
                        }
                        catch (Exception ex)
                        {
                            KbTrace.WriteLine("Error Identifying Farm");
                            KbTrace.Exception(ex);
                        }
                    }
					break;
				case("SERVER"):
                    // Servers from other extensions are skipped, but their children are still
                    // walked below.
                    if (extInfo.Guid != this.m_productGuid) //Need to engage the Framework
                    {  
                        break;
                    }
                    try
                    {
                        Farm.Cmo currentFarm = (Farm.Cmo)currentFarmNode.Cmo;
				        Server.Cmo serverCmo = new Server.Cmo(parent.Cmo, currentFarm);
				        currentFarmNode.AddChild(new CmoTreeNode(serverCmo));

                        // Only a default connection name containing a dot is compared against this
                        // server.
                        if(currentFarm.DefaultConnectionServerName.IndexOf(".") != -1)
                            NormaliseDefaultConnectionServerName(currentFarm, serverCmo);
                        unstructuredCmos.Add(serverCmo);
                        currentFarm.DiscoveredObjectLookup.AddObject(serverCmo);
                    }
                    catch (Exception ex)
                    {
                        KbTrace.WriteLine("Error Identifying Server");
                        KbTrace.Exception(ex);
                    }
					break;
				case("MFAPP"):
                    if (extInfo.Guid != this.m_productGuid) //Need to engage the Framework
                    {  
                        break;
                    }
                    try
                    {
                        Farm.Cmo currentFarm = (Farm.Cmo)currentFarmNode.Cmo;
                        Application.Cmo appCmo = new Application.Cmo(parent.Cmo, currentFarm);
                        currentFarmNode.AddChild(new CmoTreeNode(appCmo));
                        unstructuredCmos.Add(appCmo);
                        currentFarm.DiscoveredObjectLookup.AddObject(appCmo);
                    }
                    catch (Exception ex)
                    {
                        KbTrace.WriteLine("Error Identifying Application");
                        KbTrace.Exception(ex);
                    }
					break;
				case("ZONE"):
                    Farm.Cmo cmo = (Farm.Cmo)currentFarmNode.Cmo;

                    // Zones are recorded in the farm's lookup and the collected list but are not
                    // added as tree children.
                    if (extInfo.Guid == this.m_productGuid)
                    {
                        Zone.Cmo zoneCmo = new Zone.Cmo(parent.Cmo, cmo);
                        unstructuredCmos.Add(zoneCmo);
                        cmo.DiscoveredObjectLookup.AddObject(zoneCmo);
                    }
					break;
			}

			// Children of ZONE nodes are never walked; every other node type recurses.
			if(!((CmiInterface.ICbo)parent.Cmo).CboType.Name.Equals("ZONE"))
			{
				foreach(CmoTreeNode child in parent.Children)
				{
					ExamineTree(child, farms, farmNode, unstructuredCmos);
				}
			}
		}

		/// <summary>
		/// Acts only when both temporary sets exist, that is, once after each Discover that set
		/// them. Listeners on the previously promoted farms are stopped before the swap, so old and
		/// new listeners never run together.
		/// </summary>
		internal void RefreshFarmsAndListeners()
		{
			if(m_tempDiscoveredFarms != null && m_tempUndiscoveredFarms != null)
			{
				if(DiscoveredFarms != null && DiscoveredFarms.Count > 0)
				{
					foreach(CmoTreeNode node in DiscoveredFarms.Values)
					{
						((Farm.Cmo)node.Cmo).AlertScope.StopListeners();
					}
				}

				DiscoveredFarms = m_tempDiscoveredFarms;
				UndiscoveredFarms = m_tempUndiscoveredFarms;
				m_tempDiscoveredFarms = null;
				m_tempUndiscoveredFarms = null;
			
				AlertScope alertScope;
				foreach(CmoTreeNode node in DiscoveredFarms.Values)
				{
					alertScope = ((Farm.Cmo)node.Cmo).AlertScope;
					// Farms in the discovered set start listeners only while SMA is still
					// available; the others are initialised without listeners.
					if(alertScope.IsSmaAvailable)
					{
						alertScope.InitialiseListeners(null);
					}
					else
					{
						alertScope.InitialiseWithoutListeners();
					}
				}

				foreach(CmoTreeNode node in UndiscoveredFarms.Values)
					((Farm.Cmo)node.Cmo).AlertScope.InitialiseWithoutListeners();
			}
		}

		/// <summary>
		/// Replaces a dotted default name with the server's short name when the part before the
		/// first dot equals that name, or when the server's TCP address contains the full default
		/// name. For example, default "SRV1.DOM" and server "SRV1": index 4 and Substring(0,4) is
		/// "SRV1", so the default becomes "SRV1".
		/// </summary>
		private static void NormaliseDefaultConnectionServerName(Farm.Cmo farm, Server.Cmo server)
		{
			int index = farm.DefaultConnectionServerName.IndexOf(".");
			if(index != -1 && server.Name == farm.DefaultConnectionServerName.Substring(0,index)
				|| (server.TCPAddress != null && server.TCPAddress.IndexOf(farm.DefaultConnectionServerName) != -1))
            {
                farm.DefaultConnectionServerName = server.Name;
            }
            
		}
		#endregion

		#region ICrossProductDiscoveryState Members

		/// <summary>
		/// Resolves the farm from the top-level node's identifier through the discovery manager. It
		/// returns null when that object is not a farm CMO.
		/// </summary>
		public object AddCmoOrTreeNode(CmoTreeNode node, CmoTreeNode topLevelNode, StringCollection path)
		{
			Farm.Cmo farm = DiscoveryManager.GetCmoFromGoid(topLevelNode.Cmo.GlobalObjectIdentifier) as Farm.Cmo;
			if(farm == null)
				return null;

			return AddCmoIfNecessary(node, farm);
		}

        public void DeleteStructuredCmos(CollectionOfICmo cmos)
        {
        }

        /// <summary>
        /// Removes servers, zones and applications from their farm's lookup; other CMO types are
        /// ignored.
        /// </summary>
        public void DeleteUnstructuredCmos(CollectionOfICmo cmos)
        {
            foreach (ICmo cmo in cmos)
            {
                switch (cmo.CboType.Name)
                {
                    case "SERVER":
                        Server.Cmo server = cmo as Server.Cmo;
                        server.Farm.DiscoveredObjectLookup.RemoveServer(server);
                        break;
                    case "ZONE":
                        Zone.Cmo zone = cmo as Zone.Cmo;
                        zone.Farm.DiscoveredObjectLookup.RemoveZone(zone);
                        break;
                    case "MFAPP":
                        Application.Cmo app = cmo as Application.Cmo;
                        app.Farm.DiscoveredObjectLookup.RemoveApplication(app);
                        break;
                }
            }
        }

		/// <summary>
		/// The event manager is null after Dispose, so Pause and Resume must not be called after
		/// it.
		/// </summary>
		public void Pause()
		{
			m_cpssdkEventManager.Pause();
		}

		public void ProcessAddedCmos(CollectionOfICmo cmos)
        {
		}

		public void ProcessMovedCmos(CollectionOfICmo cmos)
		{
		}

		public void Resume()
		{
			m_cpssdkEventManager.Unpause();
		}

		/// <summary>
		/// Returns null when the node is null, when the farm's SMA is unavailable, or when the type
		/// is not handled. Server, application and zone CMOs return what the farm lookup's
		/// AddObject gives back. Monitoring CMOs are built but not added to the lookup, and a
		/// MONITORING_CONFIG also becomes the farm's monitoring configuration.
		/// </summary>
		private static ICmo AddCmoIfNecessary(CmoTreeNode node, Farm.Cmo farmCmo)
		{
			if(node == null)
				return null;

			if(!farmCmo.AlertScope.IsSmaAvailable)
				return null;

			ICmo cmo = null;
			switch (node.Cmo.CboType.Name)
			{
				case ("SERVER_DEFAULT_MONITORING"):
                    ServerDefaultMonCmo serverDefaultMonCmo = new ServerDefaultMonCmo(node.Cmo, farmCmo);
					cmo = serverDefaultMonCmo;
					break;
				case("FARM_MONITORING"):
                    FarmWideMonCmo farmWideMonCmo = new FarmWideMonCmo(node.Cmo, farmCmo);
					cmo = farmWideMonCmo;
					break;
				case ("MONITORING_CONFIG"):
                    MonConfigCmo monConfigCmo = new MonConfigCmo(node.Cmo, farmCmo);
					farmCmo.MonitoringConfig = monConfigCmo;
					cmo = monConfigCmo;
					break;
				case("SERVER"):
                    Server.Cmo serverCmo = new Server.Cmo(node.Cmo, farmCmo);
                    cmo = farmCmo.DiscoveredObjectLookup.AddObject(serverCmo);
					break;
				case("MFAPP"):
                    Application.Cmo appCmo = new Application.Cmo(node.Cmo, farmCmo);
                    cmo = farmCmo.DiscoveredObjectLookup.AddObject(appCmo);
					break;
				case("ZONE"):
                    Zone.Cmo zoneCmo = new Zone.Cmo(node.Cmo, farmCmo);
                    cmo = farmCmo.DiscoveredObjectLookup.AddObject(zoneCmo);
                    break;
			}

			return cmo;
		}

		#endregion
		#region IDisposable Members

		/// <summary>
		/// Stops listeners on discovered farms that were never promoted, then terminates the queue.
		/// It detaches the proxy handler and clears all alert subscribers.
		/// </summary>
		public void Dispose()
		{
			if(m_tempDiscoveredFarms != null)
			{
				foreach(CmoTreeNode node in m_tempDiscoveredFarms.Values)
				{
					((Farm.Cmo)node.Cmo).AlertScope.StopListeners();
				}
			}

			m_cpssdkEventManager.Terminate();
			m_raiseAlertsEventProxy.EventReceived -= new EventHandler<RaiseAlertsArgs>(ActuallyRaiseAlerts);
			RaiseAlertsEvent = null;
			m_cpssdkEventManager = null;
		}

		#endregion

		public event RaiseAlertsHandler RaiseAlertsEvent;

		/// <summary>
		/// Invokes subscribers directly on the caller's thread; it does nothing if there are none.
		/// </summary>
		internal void RaiseAlerts(CollectionOfICmo alerts)
		{
			if (RaiseAlertsEvent != null)
				RaiseAlertsEvent(this, new RaiseAlertsArgs(alerts));
		}

		/// <summary>
		/// Copies the alerts into an IAlert array for the discovery manager's change notification.
		/// </summary>
		private void ActuallyRaiseAlerts(object source, RaiseAlertsArgs args)
		{
			IAlert[] alerts = new IAlert[args.Alerts.Count];
			args.Alerts.CopyTo(alerts,0);
			m_extension.DiscoveryManager.NoteAlertsChanged(alerts);
		}
	}
}
