/*
 * Loads hotfix plugins from subfolders of this assembly's folder, runs discovery through them, and
 * answers queries from the products and hotfixes that discovery stores through RegistryHelper.
 * Discovery (BuildLibraryWorker) runs on a thread-pool thread, started by StartProductDiscovery or
 * ProcessAddedCmos, or synchronously inside Refresh. It stores products first and then hotfixes.
 * m_bBuildLibraryThreadRunning is a shared 0/1 busy flag, and m_stoppedEvent is reset when work
 * starts and set when it ends. While the flag is 1, the detail and summary queries return empty
 * results with bDiscoveryRunning true, and Refresh refuses to start. Initialize must run first: it
 * fills the plugin list and backs up, then clears, the store.
 */
using System;
using System.Reflection; 
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Threading;

using Obrotro.CMI.HotfixInterface;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.CmiInterface;
using Obrotro.Diagnostics;

namespace Obrotro.CMI.HotfixExtension.HotfixLibraryWorker 
{
	public class HotfixLibrary
	{
		public HotfixLibrary()
		{
			// Starts signalled, which means no discovery is in progress.
			m_stoppedEvent = new AutoResetEvent(true);
		}

		public CollectionOfIHotfixInterface HotfixPlugins
		{
			get
			{
				return m_hotfixPlugins;
			}
		}
		
		/// <summary>
		/// Looks only in the immediate subfolders, not in the assembly folder itself and not
		/// deeper. Every type that implements IHotfixInterface is created through its parameterless
		/// constructor and kept only if its Initialize returns true. An exception skips the rest of
		/// that file's types, but plugins already added from it stay, and scanning continues with
		/// the next file.
		/// </summary>
		public void Initialize()
		{
			HotfixLibrary.Tracer.TraceEntryExit("Initialize enter");
			// The folder of this assembly, e.g. a\b\c.dll gives a\b.
			string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			string[] pluginPaths = Directory.GetDirectories(path);

			foreach(string directory in pluginPaths) 
			{
				foreach(string file in Directory.GetFiles(directory, @"*HotfixPlugin.dll"))
				{
					try 
					{
						// GetTypes can throw while loading a plugin, and the per-file catch below
						// records that.
						Assembly pluginAssembly = Assembly.LoadFrom(file);
						foreach(Type type in pluginAssembly.GetTypes()) 
						{
							foreach(Type iface in type.GetInterfaces())
							{
								if (iface.Equals(typeof(Obrotro.CMI.HotfixInterface.IHotfixInterface)))
								{ 
									IHotfixInterface plugin = (IHotfixInterface)Activator.CreateInstance(type);
									bool bInitOK = plugin.Initialize();
									if (bInitOK)
									{
										m_hotfixPlugins.Add(plugin);
									}
									else
									{
										HotfixLibrary.Tracer.TraceErr("Plugin Initlize failed for {0}", type.Name);
									}
									// Stops checking further interfaces of this type once it has
									// been handled.
									break;
								} 
							}
						}
                    }
					catch (Exception exp)
					{
						HotfixLibrary.Tracer.LogErrMsg("Exception occured while finding {0}.\n{1}", file, exp.ToString());
					}
				}
			}
			
			// Done last so that discovery starts from an empty store, with the previous contents
			// kept as a backup.
			InitializeRegistry();
		}

		public void Uninitialize()
		{
			HotfixLibrary.Tracer.TraceEntryExit("Uninitialize enter");
			RegistryHelper.ClearBackupRegistry();
		}
		
		/// <summary>
		/// Only the first plugin whose ProductGoid matches is used. If none matches, nothing is
		/// started.
		/// </summary>
		public void StartProductDiscovery(string productGoid, HybridDictionary farmServers)
		{
			HotfixLibrary.Tracer.TraceEntryExit("StartDiscovery enter");
			m_stoppedEvent.Reset();
			foreach (IHotfixInterface iface in m_hotfixPlugins)
			{
				if (iface.ProductGoid.Equals(productGoid))
				{
					iface.StartDiscoveryNotification(farmServers);
					BuildLibraryDelegate buildLibDel = new BuildLibraryDelegate(BuildLibraryWorker);
					// BeginInvoke runs the worker on the thread pool and returns at once. The
					// delegate is passed as the state so that BuildLibraryDone can call EndInvoke
					// on it.
					buildLibDel.BeginInvoke(iface, farmServers, new AsyncCallback(BuildLibraryDone), buildLibDel);
					break;
				}
			}
		}

		/// <summary>
		/// Works like StartProductDiscovery, but the plugin is first told about the added farms and
		/// servers.
		/// </summary>
		public void ProcessAddedCmos(string productGoid, HybridDictionary farmServers)
		{
			HotfixLibrary.Tracer.TraceEntryExit("ProcessAddedCmos enter");
			if (m_stoppedEvent != null)
			{
				m_stoppedEvent.Reset();
			}
			foreach (IHotfixInterface iface in m_hotfixPlugins)
			{
				if (iface.ProductGoid.Equals(productGoid))
				{
					iface.AddNewFarmsAndServers(farmServers);
					BuildLibraryDelegate buildLibDel = new BuildLibraryDelegate(BuildLibraryWorker);
					buildLibDel.BeginInvoke(iface, farmServers, new AsyncCallback(BuildLibraryDone), buildLibDel);
					break;
				}
			}
		}

		/// <summary>
		/// Runs synchronously. Setting the busy flag makes the queries report discovery as running
		/// while servers are being removed. The plugin fills deletedServers with the names to drop,
		/// and each one is removed from the store.
		/// </summary>
		public void ProcessDeletedCmos(string productGoid, CollectionOfICmo cmos)
		{
			Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 1);
			m_stoppedEvent.Reset();
			foreach (IHotfixInterface iface in m_hotfixPlugins)
			{
				if (iface.ProductGoid.Equals(productGoid))
				{
					StringCollection deletedServers = new StringCollection();
					iface.RemoveServers(cmos, deletedServers);
					foreach (string serverName in deletedServers)
					{
						RegistryHelper.RemoveServer(serverName);
					}
					break;
				}
			}
			// The event and flag are cleared whether or not any plugin matched.
			m_stoppedEvent.Set();
			Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 0);
		}

		/// <summary>
		/// The backup is what RevertRegistryToBackup restores when Refresh fails.
		/// </summary>
		public void InitializeRegistry()
		{
			RegistryHelper.BackupRegistry();
			RegistryHelper.ClearRegistry();
		}

		private delegate bool BuildLibraryDelegate(IHotfixInterface iface, HybridDictionary farmServers);

		/// <summary>
		/// EndInvoke rethrows any exception from the worker. In that case the worker never cleared
		/// the flag or set the event, so this callback does both. The worker's bool result is not
		/// used.
		/// </summary>
		private void BuildLibraryDone(IAsyncResult ar)
		{
			try
			{
				((BuildLibraryDelegate)ar.AsyncState).EndInvoke(ar);
			}
			catch (Exception exp)
			{
				HotfixLibrary.Tracer.LogErrMsg("Exception occured while building library.\n{0}", exp.ToString());
				Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 0);
				m_stoppedEvent.Set();
			}
		}

		/// <summary>
		/// Each plugin call reports success through the ref flag. If either step fails, the flag is
		/// cleared, the event is set, and false is returned. Products already stored stay in place
		/// when only the hotfix step fails.
		/// </summary>
		private bool BuildLibraryWorker(IHotfixInterface iface, HybridDictionary farmServers)
		{
			HotfixLibrary.Tracer.TraceEntryExit("BuildLibraryWorker enter");
			Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 1);
			//Retriving and updation of products
			bool bInitOK = false;
			CollectionOfProductServers products = iface.GetInstalledProducts(farmServers, ref bInitOK);
			if (bInitOK == false)
			{
				Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 0);
				m_stoppedEvent.Set();
				HotfixLibrary.Tracer.TraceEntryExit("GetInstalledProducts failed for iface = {0}", iface.Name);
				return false;
			}
			RegistryHelper.AddProducts(products);

			//Retriving and updation of hotfixes
			bInitOK = false;
			CollectionOfHotfix hotfixes = iface.GetInstalledHotfixes(farmServers, ref bInitOK);
			if (bInitOK == false)
			{
				Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 0);
				m_stoppedEvent.Set();
				HotfixLibrary.Tracer.TraceEntryExit("GetInstalledHotfixes failed for iface = {0}", iface.Name);
				return false;
			}
			RegistryHelper.AddHotfixes(hotfixes);
			Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 0);	
			m_stoppedEvent.Set();
			HotfixLibrary.Tracer.TraceEntryExit("BuildLibraryWorker exit");
			return true;
		}

		/// <summary>
		/// This function refreshes the configuration of the scope (COmpany or Main)
		/// Eg. If refreshing is done on Company Level then there is no need of renewing Main Level entries
		/// </summary>
		/// <param name="cmiTree">The tree nodes describing the scope to refresh</param>
		public bool Refresh(CollectionOfCmoTreeNode cmiTree)
		{
			HotfixLibrary.Tracer.TraceEntryExit("Refresh enter");
			// CompareExchange sets the flag to 1 only if it was 0 and returns the old value. A
			// returned 1 means discovery or a removal is already running, so Refresh returns false
			// without changing anything.
			int bThreadRunning = Interlocked.CompareExchange(ref m_bBuildLibraryThreadRunning, 1, 0);
			if (bThreadRunning == 1)
			{
				return false;	
			}
			bool bDiscoveryStatus = false;
			// The store is backed up so that a failed rediscovery can be undone at the end.
			RegistryHelper.BackupRegistry();
			m_stoppedEvent.Reset();
			
			StringDictionary servers = GetServers(cmiTree);
			// No servers in scope means a full refresh: the store is cleared and every plugin
			// rediscovers. bDiscoveryStatus keeps only the result of the last plugin.
			if (servers.Count == 0)
			{
				RegistryHelper.ClearRegistry();
				foreach(IHotfixInterface iface in HotfixPlugins)
				{
					string productGoid = iface.ProductGoid;
					HybridDictionary farmServers = HotfixExtension.Extension.GetSupportedCmos(productGoid);
					bDiscoveryStatus = BuildLibraryWorker(iface, farmServers);
				}
			}
			else
			{
				foreach (string serverName in servers.Values)
				{
					RegistryHelper.RemoveServer(serverName);
				}
			
				// Walks up from the first node to the nearest CMIEXT ancestor, or to the top node
				// if there is none. That node's identifier selects the plugin and its supported
				// objects.
				CmoTreeNode rootNode = cmiTree[0];
				CmoTreeNode extCmoTreeNode = rootNode;
				while (extCmoTreeNode.Parent != null && extCmoTreeNode.Cmo.CboType.Name != "CMIEXT")
				{
					extCmoTreeNode = extCmoTreeNode.Parent;
				}
				string extCMOGoid = extCmoTreeNode.Cmo.GlobalObjectIdentifier;
				HybridDictionary farmServers = HotfixExtension.Extension.GetSupportedCmos(extCMOGoid);
				foreach (IHotfixInterface iface in HotfixPlugins)
				{
					// If no plugin matches, bDiscoveryStatus stays false and the store is reverted
					// below.
					if (iface.ProductGoid == extCMOGoid)
					{
						bDiscoveryStatus = BuildLibraryWorker(iface, farmServers);
						break;
					}
				}
			}
			
			Interlocked.Exchange(ref m_bBuildLibraryThreadRunning, 0);
			m_stoppedEvent.Set();
			// On success the backup is no longer needed. On failure, the state from before the
			// refresh is restored.
			if (bDiscoveryStatus)
			{
				RegistryHelper.ClearBackupRegistry();
			}
			else
			{
				RegistryHelper.RevertRegistryToBackup();
			}
			return bDiscoveryStatus;
		}

		public CollectionOfHotfix GetHotfixDetails(CollectionOfCmoTreeNode cmiTreeNodes, out bool bDiscoveryRunning)
		{
			HotfixLibrary.Tracer.TraceEntryExit("GetHotfixDetails enter");
			bDiscoveryRunning = false;
			// The flag is read without a lock, so a query started just before discovery begins may
			// still read the store.
			if (m_bBuildLibraryThreadRunning == 1)
			{
				HotfixLibrary.Tracer.TraceMsg("GetHotfixDetails Discovery running");
				bDiscoveryRunning = true;
				return new CollectionOfHotfix();
			}
			StringDictionary servers = GetServers(cmiTreeNodes);
			
			// An empty server set is queried only when the first node is of the management type.
			// Any other node yields an empty result.
			if (servers.Count == 0)
			{
				CmoTreeNode node = cmiTreeNodes[0];
				if (!node.Cmo.CboType.Name.Equals(new Obrotro.CMI.HotfixExtension.Cmos.Management.ManagementCmo().CboType.Name))
				{
					return new CollectionOfHotfix();
				}
			}
			CollectionOfHotfix hotfixes = RegistryHelper.GetHotfixDetails(servers.Values);
			return hotfixes;
		}

		/// <summary>
		/// Uses the same busy check and management-node rule as GetHotfixDetails, but returns
		/// summaries.
		/// </summary>
		public CollectionOfHotfixSummary GetHotfixSummaries(CollectionOfCmoTreeNode cmiTreeNodes, out bool bDiscoveryRunning)
		{
			HotfixLibrary.Tracer.TraceEntryExit("GetHotfixSummaries enter");
			bDiscoveryRunning = false;
			if (m_bBuildLibraryThreadRunning == 1)
			{
				HotfixLibrary.Tracer.TraceMsg("GetHotfixSummaries Discovery running");
				bDiscoveryRunning = true;
				return new CollectionOfHotfixSummary();
			}
			StringDictionary servers = GetServers(cmiTreeNodes);
			if (servers.Count == 0)
			{
				CmoTreeNode node = cmiTreeNodes[0];
				if (!node.Cmo.CboType.Name.Equals(new Obrotro.CMI.HotfixExtension.Cmos.Management.ManagementCmo().CboType.Name))
				{
					return new CollectionOfHotfixSummary();
				}
			}
			CollectionOfHotfixSummary hotfixSummaries = RegistryHelper.GetHotfixSummary(servers.Values);
			return hotfixSummaries;
		}

		public int GetInstalledServerCount(string hotfixName)
		{
			return RegistryHelper.GetInstalledServerCount(hotfixName);
		}


		/// <summary>
		/// All plugins write into the same StringDictionary. Its values are the server names used
		/// by the other methods.
		/// </summary>
		public StringDictionary GetServers(CollectionOfCmoTreeNode cmiTreeNodes)
		{
			HotfixLibrary.Tracer.TraceEntryExit("GetServers enter");
			StringDictionary servers = new StringDictionary();
			foreach (IHotfixInterface iface in m_hotfixPlugins)
			{
				iface.GetServers(servers, cmiTreeNodes);
			}
			return servers;
		}

		public StringDictionary GetServers(CollectionOfICmo cmos)
		{
			HotfixLibrary.Tracer.TraceEntryExit("GetServers cmos enter");
			StringDictionary servers = new StringDictionary();
			foreach (IHotfixInterface iface in m_hotfixPlugins)
			{
				iface.GetServers(servers, cmos);
			}
			return servers;
		}
		
		public string[] GetAllServers()
		{
			HotfixLibrary.Tracer.TraceEntryExit("GetAllServers enter");
			return RegistryHelper.GetAllServerNames();
		}

		public CollectionOfHotfix GetAllHotfixes()
		{
			HotfixLibrary.Tracer.TraceEntryExit("GetAllHotfixes enter");
			CollectionOfHotfix hotfixes = new CollectionOfHotfix();
    
			string[] serverList;
			serverList = RegistryHelper.GetAllServerNames();
			// A null server list leaves the empty collection created above.
			if (serverList != null)
			{
				hotfixes = RegistryHelper.GetHotfixDetails(serverList);
			}
			return hotfixes;
		}

		public CollectionOfProduct GetAllProducts()
		{
			HotfixLibrary.Tracer.TraceEntryExit("GetAllProducts enter");
			CollectionOfProduct products = new CollectionOfProduct();
			HybridDictionary productDictionary = new HybridDictionary();
			CollectionOfProductServers cmoProductServers = RegistryHelper.GetProducts();
			foreach (ProductServers cmoProductServer in cmoProductServers)
			{
				// Products are deduplicated by the key name:version:language, and the first
				// occurrence keeps its place. For example, two servers with the same product,
				// version and language give one entry.
				string productKey = cmoProductServer.Product.Name + ":" + cmoProductServer.Product.Version + ":" + cmoProductServer.Product.Language;
				if (productDictionary[productKey] == null)
				{
					productDictionary[productKey] = cmoProductServer.Product;
					products.Add(cmoProductServer.Product);
				}
			}
			return products;
		}

		/// <summary>
		/// This function compares the installed hotfixes/product/language for product installed
		/// in servers with the configurations specified
		/// </summary>
		/// <param name="scope">Whether the scope is company level or main level</param>
		/// <param name="configurations">The configurations that shows the installed hotfixes/products/languages</param>
		/// <param name="missingHotfix">Out parameter. Shows the list of hotfix that are expected to be installed but missing on server</param>
		/// <param name="extraHotfix">Out parameter. Shows the list of installed hotfix that are unknown</param>
		public void CompareToConfiguration(CollectionOfCmoTreeNode scope, CollectionOfHotfixConfiguration configurations, out CollectionOfMissingHotfixConfiguration missingHotfix, out CollectionOfHotfix extraHotfix)
		{	
			missingHotfix = new CollectionOfMissingHotfixConfiguration();
			extraHotfix = new CollectionOfHotfix();
			StringDictionary servers = GetServers(scope);
			foreach (string eachServerName in servers.Values)
			{
				StringCollection installedProducts = new StringCollection();
				
				//Gets the list of products installed for the server
				string[] products = RegistryHelper.GetInstalledProductNames(eachServerName);
				if (products != null)
				{
					installedProducts.AddRange(products);
				}

				//Gets all the installed hotfix
				CollectionOfHotfix allInstalledHotfix = RegistryHelper.GetHotfixDetails(eachServerName);
                bool? is64Bit = RegistryHelper.Is64Bit(eachServerName);
				
				foreach (HotfixConfiguration hotfixConfiguration in configurations)
				{
                    // check if the architecture matches
                    if (is64Bit.HasValue && hotfixConfiguration.Is64Bit.HasValue)
                    {
                        // Reached only when both architectures are known. For example, a 64-bit
                        // server skips a configuration with Is64Bit false. A null on either side
                        // means the configuration is checked regardless of architecture.
                        if (is64Bit.GetValueOrDefault() != hotfixConfiguration.Is64Bit.GetValueOrDefault() || is64Bit.HasValue != hotfixConfiguration.Is64Bit.HasValue)
                        {
                            continue;
                        }
                    }

					// Checks whether the product's configuration is installed in the server
					if (installedProducts.Contains(hotfixConfiguration.ProductName) == false)
					{
						continue;
					}
					
					bool bFound = false;
					foreach (Hotfix hotfix in allInstalledHotfix)
					{
						// compares the hotfix and product name
						if	(hotfix.Name == hotfixConfiguration.HotfixName &&
								hotfix.TargetProduct.Name == hotfixConfiguration.ProductName &&
								hotfix.OSPlatform == hotfixConfiguration.OSPlatform)
						{
							// Hotfixes are language neutral are given highest priority
							// Eg. CPS400W002-E101: XenApp 5.0 supports E101
							// So where ever this hotfix is present even thou our system is
							// non-english it will match. ie. CPS400W002-E101 matches CPS400W002
							// installed in French language system even thou they are nowhere
							// near the same language

							// 127 is the LCID of the neutral (invariant) language
							if (hotfixConfiguration.Language.LCID == 127 ||
								hotfix.Language.LCID == hotfixConfiguration.Language.LCID)
							{
								bFound = true;
								// The tag marks this hotfix as expected for the extra-hotfix pass
								// below. The match does not check the tag, so one installed hotfix
								// can satisfy several configurations.
								hotfix.Tag = "found";
								break;
							}
						}
					}
					
					// If hotfix is expected but not found then store this in 
					// missing hotfix collection
					if(bFound == false)
					{
						missingHotfix.Add(new MissingHotfixConfiguration(eachServerName, hotfixConfiguration));
					}
				}
				
				// The remaining untagged in installed hotfix are unknown ie. installed but not 
				// mentioned in configuration file. So, gather such hotfixes.
				foreach (Hotfix hotfix in allInstalledHotfix)
				{
					if (hotfix.Tag == null)
					{
						extraHotfix.Add(hotfix);
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the name of servers that does not contain the hotfix.
		/// </summary>
		/// <param name="hotfixName">The hotfix name</param>
		/// <param name="servers">Names of the servers to check</param>
		/// <returns>The names of the servers without the hotfix</returns>
		public StringCollection GetServerWithoutHotfix(string hotfixName, ICollection servers)
		{
			StringCollection serverWithoutHotfix = new StringCollection();
			
			foreach (string eachServerName in servers)
			{
				// Get all the installed hotfix
				
				CollectionOfHotfix allInstalledHotfix = RegistryHelper.GetHotfixDetails(eachServerName);
				
				bool bFound = false;
				foreach (Hotfix hotfix in allInstalledHotfix)
				{
					if (hotfix.Name.ToUpper() == hotfixName.ToUpper())
					{
						bFound = true;
						break;
					}
				}
				
				// If hotfix is not found then the server is without it
				if(bFound == false)
				{
					serverWithoutHotfix.Add(eachServerName);
				}
			}
			return serverWithoutHotfix;
		}
		
		#region Class Members
		/// <summary>
		/// Filled only by Initialize. The other methods iterate over it.
		/// </summary>
		private CollectionOfIHotfixInterface m_hotfixPlugins = new CollectionOfIHotfixInterface();
		/// <summary>
		/// 0 means idle and 1 means discovery or a removal is in progress. It is written through
		/// Interlocked and read directly by the queries.
		/// </summary>
		private int m_bBuildLibraryThreadRunning;
		private AutoResetEvent m_stoppedEvent;
		internal static Obrotro.Diagnostics.Trace Tracer
		{
			get
			{
				return s_trace;
			}
		}

		/// <summary>
		/// One trace object shared by all instances. HotfixConfiguration also logs through
		/// HotfixLibrary.Tracer.
		/// </summary>
		private static Obrotro.Diagnostics.Trace s_trace = new Obrotro.Diagnostics.Trace(typeof(HotfixLibraryTraceModule));
#endregion
	}
}
