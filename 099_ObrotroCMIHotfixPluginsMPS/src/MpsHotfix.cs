/*
 * Collects installed product and hotfix inventories from farm servers over MetaFrameCOM for the
 * hotfix framework. Discovery calls build two persisted maps, one from farm name to an ordered
 * server list and one from server name back to its farm; RemoveServers and
 * EndDiscoveryNotification edit or restore these maps. GetInstalledProducts and
 * GetInstalledHotfixes gather unique server names from the farm members, then resolve each one to
 * a COM server object through GetServerObject. That method tries the farm's servers in list order,
 * rotates the list, and remembers per farm whether only legacy servers answer. Each server query
 * runs inside its own ComMgr, and a failure partway returns what was collected with the result
 * flag left false.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using MetaFrameCOM;
using Obrotro.Diagnostics;
using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixInterface;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixPlugins.MPS.CboTypes;
using Obrotro.CMI.HotfixPlugins.MPS.Localisation;

namespace Obrotro.CMI.HotfixPlugins.MPS
{
    /// <summary>
    /// The attribute registers this trace module under a name and GUID; RunInstaller(true) lets
    /// installer tools pick the class up, and the class needs no body because TraceModule supplies
    /// the behaviour.
    /// </summary>
    [TracingModule("CMI_Hotfix_Plugin_Mps", "3066F25E-E4A8-4AD8-9723-296F2382CD48")]
    [RunInstaller(true)]
    public class MpsHotfixTraceModule : TraceModule {}		

    /// <summary>
    /// Every member has an explicit number, so each name keeps its code even if members are
    /// reordered or added.
    /// </summary>
    public enum DiscoveryResult
    {
        OK				= 0,
        OTHER			= 1,
        NO_RPC			= 2,
        NOT_REGISTERED	= 3,	
        NOT_ADMIN		= 4,
        CANT_CAST		= 5,
        DUPLICATE_FARM	= 6,
        IS_DISABLED		= 7,
    }

    [Serializable]
    public class MpsHotfix : IHotfixInterface
    {
        /// <summary>
        /// Shared by all instances and set once in the static constructor, so the Trace property
        /// never returns null after type initialization.
        /// </summary>
        static Trace			s_trace					= null;

        /// <summary>
        /// A failure to register the localized string database is only asserted through the trace,
        /// so type initialization still completes and the plugin stays loadable.
        /// </summary>
        static MpsHotfix()
        {
            s_trace = new Trace(typeof(MpsHotfixTraceModule));
            try
            {
                LocalisedString.Register();
            }
            catch (Exception e)
            {
                s_trace.Assert(false,"Failed to register localised strings DB: {0}",e);
            }
        }

        internal static Trace Trace
        {
            get
            {
                return s_trace;
            }
        }

        public MpsHotfix()
        {
            // Construct any data that is to be persisted
            m_persistedData = new PersistedDataClass();
            m_persistedData.FarmToServer = new HybridDictionary();
            m_persistedData.ServerToFarm = new HybridDictionary();

            m_isLegacyFarm = new HybridDictionary();
        }

        public string Name
        {
            get
            {
                return "MPS Hotfix Plugin";
            }
        }

        public string ProductGoid
        {
            get
            {
                return "CMIEXT:88a3e772-c170-4921-b37e-31bb039d6c41";
            }
        }

        public string ProductLocalizedName
        {
            get
            {
                return LocalisedString.Load("Cmo_","$MPS_LocalizedName");
            }
        }

        /// <summary>
        /// Does no setup beyond tracing; the maps are already built by the constructor.
        /// </summary>
        public bool Initialize()
        {
            Trace.TraceEntryExit("Initialize entered");
            return true;
        }

        public bool Uninitialize()
        {
            Trace.TraceEntryExit("Uninitialize entered");
            return false;
        }

        /// <summary>
        /// Begins a full discovery: the current maps move to the backup fields and fresh empty maps
        /// take their place, so the new maps hold only what this discovery reports and
        /// EndDiscoveryNotification(false) can put the old ones back.
        /// </summary>
        public void StartDiscoveryNotification(HybridDictionary farmServers)
        {
            // Keep a backup to restore in case things don't go well
            m_backupServerToFarm = m_persistedData.ServerToFarm;
            // A new dictionary rather than Clear(), because the old instance must stay intact as
            // the backup.
            m_persistedData.ServerToFarm = new HybridDictionary();
            m_backupFarmToServer = m_persistedData.FarmToServer;
            m_persistedData.FarmToServer = new HybridDictionary();

            GetPreferredServers(farmServers,m_persistedData.FarmToServer,m_persistedData.ServerToFarm);
        }

        /// <summary>
        /// Unlike StartDiscoveryNotification, the live maps are not replaced; the backup fields
        /// refer to the same dictionaries that GetPreferredServers then adds to, so new farms and
        /// servers merge into the existing mappings.
        /// </summary>
        public void AddNewFarmsAndServers(HybridDictionary farmServers)
        {
            // Keep a backup to restore in case things don't go well
            m_backupServerToFarm = m_persistedData.ServerToFarm;
            m_backupFarmToServer = m_persistedData.FarmToServer;

            GetPreferredServers(farmServers,m_persistedData.FarmToServer,m_persistedData.ServerToFarm);
        }

        /// <summary>
        /// Keeps both maps consistent for each removed object: a SERVER loses its reverse entry and
        /// its place in its farm's list, while a FARM loses its list and every server mapped
        /// through it. Each removed server name is appended to serverNames; when the caller passes
        /// null, the names go into a local collection the caller never sees.
        /// </summary>
        public void RemoveServers(CollectionOfICmo cmos, StringCollection serverNames)
        {
            if (serverNames == null)
            {
                serverNames = new StringCollection();
            }

            foreach (ICmo cmo in cmos)
            {
                switch (cmo.CboType.Name)
                {
                    case "SERVER":

                        // A server not in the reverse map was never discovered or is already
                        // removed, so it is skipped and not reported.
                        string farmName = m_persistedData.ServerToFarm[cmo.Name] as string;
                        if (farmName == null)
                        {
                            continue;
                        }
                        m_persistedData.ServerToFarm.Remove(cmo.Name);
                        serverNames.Add(cmo.Name);

                        StringCollection servers = m_persistedData.FarmToServer[farmName] as StringCollection;
                        if (servers == null)
                        {
                            continue;
                        }
                        // The loop breaks right after Remove, so the enumerator is never advanced
                        // over the changed collection.
                        foreach (string serverInList in servers)
                        {
                            if (serverInList.Equals(cmo.Name))
                            {
                                servers.Remove(cmo.Name); // Remove this server
                                break;
                            }
                        }
                        m_persistedData.FarmToServer[farmName] = servers; // Update the encoded servers list
                        break;

                    case "FARM":
                        // A farm with no list still has its key removed below, so a partly built
                        // entry is cleaned up.
                        StringCollection servers1 = m_persistedData.FarmToServer[cmo.Name] as StringCollection;
                        if (servers1 != null)
                        {
                            foreach (string serverName in servers1)
                            {
                                m_persistedData.ServerToFarm.Remove(serverName);
                                serverNames.Add(serverName);
                            }
                        }

                        m_persistedData.FarmToServer.Remove(cmo.Name);
                        break;
                }
            }
        }

        /// <summary>
        /// On success the backups are dropped; on failure both maps are restored from them. A
        /// restore relies on StartDiscoveryNotification or AddNewFarmsAndServers having filled the
        /// backups first; otherwise the maps become null.
        /// </summary>
        public void EndDiscoveryNotification(bool success)
        {
            if (success)
            {
                m_backupServerToFarm = null;
                m_backupFarmToServer = null;
                return;
            }

            m_persistedData.ServerToFarm = m_backupServerToFarm;
            m_persistedData.FarmToServer = m_backupFarmToServer;
        }

        /// <summary>
        /// The host stores and restores state through this property; the setter casts, so a value
        /// that is not a PersistedDataClass throws InvalidCastException.
        /// </summary>
        public object PersistedData
        {
            get
            {
                return m_persistedData;
            }
            set
            {
                m_persistedData = (PersistedDataClass) value;
            }
        }

        /// <summary>
        /// Built once and cached, so the tasks and ownerCmoType passed on later calls are ignored.
        /// </summary>
        public CollectionOfICboType GetSupportedCboTypes(CollectionOfICmiTask tasks, Type ownerCmoType)
        {
            if (m_cboTypes == null)
            {
                m_cboTypes = new CollectionOfICboType();
                m_cboTypes.Add(new MpsFarmCmoType(tasks,ownerCmoType));
                m_cboTypes.Add(new MpsServerCmoType(tasks,ownerCmoType));
                m_cboTypes.Add(new MpsServersCmoType(tasks,ownerCmoType));
            }
            return m_cboTypes;
        }

        /// <summary>
        /// Resolves a server name to a connected IMetaFrameServer by connecting to members of its
        /// farm in list order. A farm not yet seen is marked non-legacy; while non-legacy, only a
        /// server of type Server whose WinServerObject implements IMetaFrameWinServer5 is accepted,
        /// and a legacy answer is kept aside as a fallback. Returns null when the server has no
        /// farm, the farm has no servers, or nothing connected.
        /// </summary>
        private IMetaFrameServer GetServerObject(ComMgr comMgr, string serverName)
        {
            string farmName = (string) m_persistedData.ServerToFarm[serverName];
            if (farmName == null)
            {
                Trace.TraceErr("Server {0} did not resolve to a farm", serverName);
                return null;
            }

            // m_isLegacyFarm is keyed by farm name and holds a bool; a missing key means the farm
            // has not been probed yet.
            if (m_isLegacyFarm[farmName] == null)
            {
                m_isLegacyFarm[farmName] = false;
            }

            StringCollection servers = (StringCollection) m_persistedData.FarmToServer[farmName];
            if (servers == null)
            {
                Trace.TraceErr("Farm {0} did not return servers", farmName);
                return null;
            }

            int count = servers.Count;
            if (count == 0)
            {
                Trace.TraceErr("Farm {0} did not return servers.  String collection was empty.", farmName);
                return null;
            }

            IMetaFrameServer legacyServerRetVal = null; //Maintain connection in case we need it.
            IMetaFrameServer serverObject = null;

            // count bounds the attempts to one per listed server, and reading index 0 each time
            // works because every unsuccessful pass moves the head to the tail. Example: [A,B,C],
            // A fails, giving [B,C,A]; B succeeds and the loop breaks before rotating, so the next
            // call starts with B again.
            for (int i = 0; i < count; i++)
            {
                string server = servers[0];
                Trace.TraceMsg("Connecting to {0}", server);

                // Get the correct server object (new or old)
                serverObject = ComUtil.GetComObjectForServer(server,typeof(MetaFrameServerClass)) as IMetaFrameServer;
                if (serverObject != null)
                {
                    ComUtil.SetClientSecurity(serverObject,typeof(IMetaFrameServer),comMgr);
                    // The object is initialized for serverName, the server being asked about,
                    // while the connection goes to server, the farm member at the head of the
                    // list.
                    serverObject.Initialize(MetaFrameObjectType.metaFrameObjectTypeServer, serverName);
                    if ((bool)m_isLegacyFarm[farmName] == false)
                    {
                        // A server counts as legacy when it reports a type other than Server or
                        // lacks IMetaFrameWinServer5; it is held in legacyServerRetVal, and the
                        // loop keeps looking for a newer one.
                        if (serverObject.ServerType != MetaFrameObjectType.metaFrameObjectTypeServer || !(serverObject.WinServerObject is IMetaFrameWinServer5))
                        {
                            legacyServerRetVal = serverObject;
                            serverObject = null;
                            Trace.TraceMsg("Legacy server found: {0}", server);
                        }
                        else
                        {
                            Trace.TraceMsg("Connection established to Colorado or higher: {0}", server);
                            break;
                        }
                    }
                    else
                    {
                        // Once a farm is marked legacy, the first server that connects is accepted
                        // without checking its type.
                        Trace.TraceMsg("Connection established to legacy: {0}", server);
                        break;
                    }
                }
                else
                {
                    Trace.TraceMsg("Connection failed to {0}", server);
                }

                // Rotate the server list so that we get a different server next time
                servers.RemoveAt(0); // Remove at head of list.  Kind of cheesy, but ok.
                servers.Add(server);

            } // for each server
            //Only one can be a legacy farm, (they are far older then this code) so if we didn't find a connection, use the legacy.
            if (!(bool)m_isLegacyFarm[farmName])
            {
                if (serverObject == null && legacyServerRetVal != null)
                {
                    m_isLegacyFarm[farmName] = true;
                    serverObject = legacyServerRetVal;
                }
            }
            return serverObject;
        }

        //  'result' is set to 'false' if an error occurs during this method.  'result' is set to 'true' if the method completes successfully.
        public CollectionOfProductServers GetInstalledProducts(HybridDictionary farmServers, ref bool result)
        {
            // Set to false first so that every early return and the catch report failure; only a
            // full pass reaches the true assignment.
            result = false;
            CollectionOfProductServers productList = new CollectionOfProductServers();
            // StringDictionary keys are stored in lower case, so names differing only in case
            // count as one server; the loop below reads Values, which keep the original spelling.
            StringDictionary serverList = new StringDictionary();		
            foreach (DictionaryEntry de in farmServers)  // For each farm
            {
                GetServers(serverList,de.Value as CollectionOfICmo);
            }

            try
            {
                // For each server in each farm.  (We still have the old server names, not the new CBO pointers
                foreach (string serverName in serverList.Values)
                {
                    // Each server gets its own ComMgr, passed to every SetClientSecurity call and
                    // disposed when that server is done.
                    using (ComMgr comMgr = new ComMgr())
                    {
                        // For each server.
                        IMetaFrameServer serverObject = GetServerObject(comMgr,serverName);
                        if (serverObject == null)
                        {
                            Trace.LogErrMsg ("Failed to get server object");
                            // One unresolvable server ends the whole scan; products already
                            // gathered from earlier servers are still returned.
                            return productList;
                        }

                        // Objects that are not of type Server are skipped without counting as an
                        // error.
                        if(serverObject.ServerType != MetaFrameObjectType.metaFrameObjectTypeServer )
                        {
                            continue;
                        }
                        // One Server instance is shared by every product entry reported for this
                        // server, so Is64Bit set here applies to all of them.
                        Server ExactServer = new Server(serverName);

                        //Card to support CPU Type detection
                        IMetaFrameWinServer6 winServer6 = (serverObject.WinServerObject as IMetaFrameWinServer6);
                        // Only servers exposing IMetaFrameWinServer6 report a CPU type; otherwise
                        // Is64Bit keeps its default.
                        if (winServer6 != null)
                        {
                            ComUtil.SetClientSecurity(winServer6,typeof(IMetaFrameWinServer6), comMgr);
                            ExactServer.Is64Bit = is64bit(winServer6.CPUType);
                        }
                        IMetaFrameWinServer5 winServer5 = (serverObject.WinServerObject as IMetaFrameWinServer5);

                        int size = 0;
                        if (winServer5 != null)
                        {
                            ComUtil.SetClientSecurity(winServer5,typeof(IMetaFrameWinServer5), comMgr);
                            IMetaFrameProducts productsObject = winServer5.MetaFrameProducts;
                            ComUtil.SetClientSecurity(productsObject, typeof(IMetaFrameProducts), comMgr);
                            size = productsObject.Count;
                            for(int i=0;i<size;i++)
                            {
                                IMetaFrameProduct metaFrameProduct = (IMetaFrameProduct)productsObject[i];
                                ComUtil.SetClientSecurity(metaFrameProduct, typeof(IMetaFrameProduct), comMgr);
                                ProductServers product = new ProductServers();

                                product.Product.Name = metaFrameProduct.ProductName;
                                product.Product.Version = metaFrameProduct.Version;

                                product.Servers.Add(ExactServer);
                                try
                                {
                                    // An unknown LanguageID makes CultureInfo throw
                                    // ArgumentException, and the product falls back to the
                                    // invariant culture instead of failing the scan.
                                    product.Product.Language = new CultureInfo(metaFrameProduct.LanguageID);
                                }
                                catch (ArgumentException)
                                {
                                    product.Product.Language = new CultureInfo(127);  // Invariant language
                                }

                                productList.Add(product);
                            }
                        }
                        // A server with no IMetaFrameWinServer5, or one listing zero products,
                        // still yields a single entry under a fixed product name; its version
                        // comes from IMetaFrameWinServer2 when available and is left unset
                        // otherwise.
                        if(winServer5 == null || size == 0)//Means we are a legacy winServer4 or winServer5 with no products.. we report it as PS4.5, yeah  hardcoding it sucks
                        {
                            ProductServers productLegacy = new ProductServers();
                            productLegacy.Product.Name = "Obrotro Presentation Server";
                            productLegacy.Product.Language = new CultureInfo(127);  // Invariant language
                            productLegacy.Servers.Add(ExactServer);

                            IMetaFrameWinServer2 winServer2 = (serverObject.WinServerObject as IMetaFrameWinServer2);
                            if (winServer2 != null)
                            {
                                ComUtil.SetClientSecurity(winServer2,typeof(IMetaFrameWinServer2), comMgr);
                                productLegacy.Product.Version = VersionToString(winServer2.MFWinVerMajor,winServer2.MFWinVerMinor,winServer2.MFWinBuild);
                            }
                            productList.Add(productLegacy);
                        }
                    } // using (ComMgr comMgr = new ComMgr())
                } //for each server
            }
            catch (System.Exception )
            {
                return productList;
            }

            result = true;	//It worked!
            return productList;
        }


        //  'result' is set to 'false' if an error occurs during this method.  'result' is set to 'true' if the method completes successfully.
        public CollectionOfHotfix GetInstalledHotfixes(HybridDictionary farmServers, ref bool result)
        {
            // Set to false first, so every early return and the catch report failure.
            result = false;
            CollectionOfHotfix hotfixList = new CollectionOfHotfix();
            StringDictionary serverList = new StringDictionary();		

            // Servers are deduplicated across all farms, so a server listed in two farms is
            // queried once.
            foreach (DictionaryEntry de in farmServers) // For each farm
            {
                // Aggregate all unique servers
                GetServers(serverList,de.Value as CollectionOfICmo);
            }

            try
            {
                // For each server in each farm.  (We still have the old server names, not the new CBO pointers
                foreach (string serverName in serverList.Values)
                {
                    using (ComMgr comMgr = new ComMgr())
                    {
                        // For each server.
                        IMetaFrameServer serverObject = GetServerObject(comMgr,serverName);
                        if (serverObject == null)
                        {
                            Trace.LogErrMsg ("Failed to get server object");
                            return hotfixList;
                        }

                        // Objects that are not of type Server are skipped silently, while a Server
                        // without IMetaFrameWinServer2 aborts the scan below.
                        if(serverObject.ServerType == MetaFrameObjectType.metaFrameObjectTypeServer )
                        {
                            if(serverObject.WinServerObject is IMetaFrameWinServer2 )
                            {
                                IMetaFrameWinServer2 metaServer = serverObject.WinServerObject as IMetaFrameWinServer2;
                                if (metaServer != null)
                                {
                                    ComUtil.SetClientSecurity(metaServer,typeof(IMetaFrameWinServer2), comMgr);
                                    // Fetched before the hotfix loop so its security is set once
                                    // and each hotfix can read CPUType for Is64Bit.
                                    IMetaFrameWinServer6 winServer6 = (serverObject.WinServerObject as IMetaFrameWinServer6);
                                    if (winServer6 != null)
                                    {
                                        ComUtil.SetClientSecurity(winServer6,typeof(IMetaFrameWinServer6), comMgr);
                                    }
                                    object[] hotfixes = metaServer.Hotfixes;
                                    if (hotfixes != null && hotfixes.Length > 0)
                                    {
                                        // The first element decides which interface the whole
                                        // array is read through. The foreach casts every element
                                        // to that interface, so a mixed array throws
                                        // InvalidCastException. An empty array is skipped. A
                                        // mixed array makes the outer catch end the scan with
                                        // result false.
                                        if(hotfixes[0] is IMetaFrameHotfix2 )
                                        {
                                            foreach(IMetaFrameHotfix2 metaHotfix in hotfixes)
                                            {
                                                ComUtil.SetClientSecurity(metaHotfix,typeof(IMetaFrameHotfix2), comMgr);
                                                // Invalid entries are dropped here; an entry that is
                                                // valid but has an empty InstalledBy is still built
                                                // and then dropped at the final check.
                                                if (metaHotfix.Valid != 0)	// Byte, so we don't have to worry about negative value
                                                {
                                                    Hotfix hotfix = new Hotfix();

                                                    hotfix.Name = metaHotfix.name;
                                                    hotfix.ServerName = metaHotfix.ServerName;
                                                    IMetaFrameTime time = metaHotfix.InstalledOn;
                                                    ComUtil.SetClientSecurity(time,typeof(IMetaFrameTime), comMgr);
                                                    try
                                                    {
                                                        // Components out of DateTime's range make the
                                                        // constructor throw, and the timestamp falls back to
                                                        // zero ticks (DateTime.MinValue) instead of losing
                                                        // the hotfix.
                                                        hotfix.InstalledOn = new DateTime(time.Year,time.Month,time.Day,time.Hour,time.Minute,time.Second,time.MilliSecond);
                                                    }
                                                    catch (ArgumentOutOfRangeException)
                                                    {
                                                        hotfix.InstalledOn = new DateTime(0);
                                                    }
                                                    hotfix.InstalledBy = metaHotfix.InstalledBy;
                                                    hotfix.OSPlatform = GetUserFriendlyOSName(metaServer.WinNTVerMajor,metaServer.WinNTVerMinor);
                                                    hotfix.Valid = true;
                                                    hotfix.HotfixType = metaHotfix.HotfixType;

                                                    try
                                                    {
                                                        hotfix.Language = new CultureInfo(metaHotfix.LanguageID);
                                                    }
                                                    catch (ArgumentException)
                                                    {
                                                        hotfix.Language = new CultureInfo(127);  // Invariant language
                                                    }

                                                    IMetaFrameMultiString strings = metaHotfix.HotfixesReplaced;
                                                    ComUtil.SetClientSecurity(strings,typeof(IMetaFrameMultiString), comMgr);
                                                    // Replaced hotfix names are joined with ':'
                                                    // separators: ["A","B"] builds "A:B:" and TrimEnd
                                                    // gives "A:B"; no names gives an empty string.
                                                    string resultStrings = "";
                                                    int strCount = strings.Count;
                                                    for(int j=0;j<strCount;j++)
                                                    {
                                                        resultStrings += strings[j]+":";
                                                    }
                                                    resultStrings = resultStrings.TrimEnd(':');
                                                    hotfix.HotfixesReplaced = resultStrings;
                                                    hotfix.Url = metaHotfix.Url;
                                                    // The time of this scan on the local machine, not a
                                                    // value read from the server.
                                                    hotfix.LastUpdateDate = System.DateTime.Now;

                                                    IMetaFrameProduct targetProduct = null;
                                                    // An InvalidCastException while reading the target
                                                    // product, or an ArgumentException such as an
                                                    // unknown LanguageID, leaves an empty name and
                                                    // version with the invariant culture rather than
                                                    // skipping the hotfix.
                                                    try
                                                    {
                                                        targetProduct = metaHotfix.TargetProduct;
                                                        ComUtil.SetClientSecurity(targetProduct,typeof(IMetaFrameProduct), comMgr);
                                                        hotfix.TargetProduct.Name = targetProduct.ProductName;
                                                        hotfix.TargetProduct.Language = new CultureInfo(targetProduct.LanguageID);
                                                        hotfix.TargetProduct.Version = targetProduct.Version;						

                                                    }
                                                    catch (InvalidCastException)
                                                    {
                                                        hotfix.TargetProduct.Name = "";
                                                        hotfix.TargetProduct.Language = new CultureInfo(127);  // Invariant language
                                                        hotfix.TargetProduct.Version = "";
                                                    }
                                                    catch (ArgumentException )
                                                    {
                                                        hotfix.TargetProduct.Name = "";
                                                        hotfix.TargetProduct.Language = new CultureInfo(127);  // Invariant language
                                                        hotfix.TargetProduct.Version = "";
                                                    }

                                                    if(winServer6 != null)
                                                    {
                                                        hotfix.Is64Bit = is64bit(winServer6.CPUType);
                                                    }

                                                    // Only entries with a non-empty InstalledBy reach
                                                    // the result list.
                                                    if (hotfix.InstalledBy != null && hotfix.InstalledBy.Length > 0)
                                                    {
                                                        hotfixList.Add(hotfix);		// Save it to the list
                                                    }									

                                                } // if hotfix->Valid != 0
                                            } // for each hotfix
                                        }
                                        else if (hotfixes[0] is IMetaFrameHotfix )
                                        {
                                            foreach(IMetaFrameHotfix metaHotfix in hotfixes)
                                            {
                                                ComUtil.SetClientSecurity(metaHotfix,typeof(IMetaFrameHotfix), comMgr);
                                                // The older interface applies the validity and
                                                // InstalledBy filters before building the entry, so
                                                // rejected hotfixes are never constructed.
                                                if (metaHotfix.Valid != 0 && metaHotfix.InstalledBy != null && metaHotfix.InstalledBy.Length > 0) 
                                                    // Byte, so we don't have to worry about negative value
                                                {
                                                    Hotfix hotfix = new Hotfix();

                                                    hotfix.Name = metaHotfix.name;
                                                    hotfix.ServerName = metaHotfix.ServerName;
                                                    IMetaFrameTime time = metaHotfix.InstalledOn;
                                                    ComUtil.SetClientSecurity(time,typeof(IMetaFrameTime), comMgr);
                                                    try
                                                    {
                                                        hotfix.InstalledOn = new DateTime(time.Year,time.Month,time.Day,time.Hour,time.Minute,time.Second,time.MilliSecond);
                                                    }
                                                    catch (ArgumentOutOfRangeException)
                                                    {
                                                        hotfix.InstalledOn = new DateTime(0);
                                                    }
                                                    hotfix.InstalledBy = metaHotfix.InstalledBy;
                                                    hotfix.OSPlatform = GetUserFriendlyOSName(metaServer.WinNTVerMajor,metaServer.WinNTVerMinor);
                                                    hotfix.Valid = true;
                                                    // IMetaFrameHotfix exposes no type, language,
                                                    // replaced list or target product, so these get
                                                    // fixed defaults.
                                                    hotfix.HotfixType = "";
                                                    hotfix.Language = new CultureInfo(127);  // Invariant language
                                                    hotfix.HotfixesReplaced = "";
                                                    hotfix.Url = "http://support.vendor.example/";
                                                    hotfix.LastUpdateDate = System.DateTime.Now;
                                                    hotfix.TargetProduct.Name = "Obrotro Presentation Server";
                                                    hotfix.TargetProduct.Language = new CultureInfo(127);  // Invariant language
                                                    // The target version is taken from the server's own
                                                    // version numbers, the same values the legacy
                                                    // product entry uses.
                                                    hotfix.TargetProduct.Version = VersionToString(metaServer.MFWinVerMajor,metaServer.MFWinVerMinor,metaServer.MFWinBuild);						
                                                    hotfixList.Add(hotfix);		// Save it to the list

                                                } // if hotfix->Valid != 0
                                            } // for each hotfix
                                        }
                                    }
                                }
                            } // if winserver2
                            else
                            {
                                // A server without IMetaFrameWinServer2 stops the whole scan with
                                // result false, returning hotfixes from earlier servers.
                                Trace.LogErrMsg ("Server does not support new MFCOM interface");
                                return hotfixList;
                            }
                        }
                    } // using (ComMgr comMgr = new ComMgr())
                } // for each server
            }
            catch (Exception )
            {
                // Any exception ends the scan with the partial list and result still false.
                return hotfixList;
            }

            result = true;
            return hotfixList;
        }

        /// <summary>
        /// Merges the farm members into the two maps given: each farm's list is created if missing
        /// and reused otherwise, and only SERVER objects not already in that farm's list are
        /// appended. A server name added under a second farm has its reverse entry overwritten, so
        /// the reverse map points to the farm processed last.
        /// </summary>
        private void GetPreferredServers(HybridDictionary farmServers, HybridDictionary farmToServers, HybridDictionary serversToFarm)
        {
            foreach(DictionaryEntry de in farmServers)
            {
                ICmo farmCmo = de.Key as ICmo;
                CollectionOfICmo cmos = de.Value as CollectionOfICmo;

                StringCollection serverNames = (StringCollection) farmToServers[farmCmo.Name];
                if (serverNames == null)
                {
                    serverNames = new StringCollection();
                    farmToServers[farmCmo.Name] = serverNames;
                }
                foreach (ICmo cmo in cmos)
                {
                    //
                    // Only add if it is a server type and if the name isn't already in the list
                    //
                    if (cmo.CboType.Name == "SERVER" && !serverNames.Contains(cmo.Name))
                    {
                        // New servers go to the tail, so servers already in the list, including
                        // one moved to the head by GetServerObject's rotation, keep their order.
                        serverNames.Add(cmo.Name);
                        serversToFarm[cmo.Name] = farmCmo.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search in pre-order: the node itself is checked before its children, and the
        /// first match found is returned, or null when no node in the subtree has the identifier.
        /// </summary>
        private CmoTreeNode FindTreeNode(CmoTreeNode treeNode, string goid)
        {
            if (treeNode.Cmo.GlobalObjectIdentifier == goid)
            {
                return treeNode;
            }

            foreach(CmoTreeNode child in treeNode.Children)
            {
                CmoTreeNode newNode = FindTreeNode(child,goid);
                if (newNode != null)
                {
                    return newNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks every tree recursively through FindServerNode; the return value is always true.
        /// </summary>
        public bool GetServers(StringDictionary servers, CollectionOfCmoTreeNode cmoTrees)
        {
            foreach(CmoTreeNode tree in cmoTrees)
            {
                FindServerNode(servers,tree);
            }
            return true;
        }

        /// <summary>
        /// Only direct members are examined, not nested objects; duplicates are skipped by key, and
        /// the result is always true.
        /// </summary>
        public bool GetServers(StringDictionary servers, CollectionOfICmo cmos)
        {
            foreach (ICmo cmo in cmos)
            {
                if ((cmo.CboType.Name == "SERVER") && (!(servers.ContainsKey(cmo.Name))))
                {
                    servers[cmo.Name] = cmo.Name;
                }
            }
            return true;
        }

        /// <summary>
        /// Recurses into every child whatever the node's type, so servers nested under non-server
        /// nodes are still found.
        /// </summary>
        private void FindServerNode(StringDictionary servers, CmoTreeNode treeNode)
        {
            if (treeNode.Cmo.CboType.Name == "SERVER")
            {
                if (!(servers.ContainsKey(treeNode.Cmo.Name)))
                {
                    servers[treeNode.Cmo.Name] = treeNode.Cmo.Name;
                }
            }
            foreach (CmoTreeNode child in treeNode.Children)
            {
                FindServerNode(servers,child);
            }
        }

        #region private support methods

        /// <summary>
        /// Maps known NT version pairs to display names; any other pair is formatted generically,
        /// for example 6 and 1 give "Windows 6.1".
        /// </summary>
        private static string GetUserFriendlyOSName(int VersionMajor, int VersionMinor)
        {
            string tmp;
            if (VersionMajor == 3 && VersionMinor == 51)
            {
                tmp = "Windows NT 3.51";
            }
            else if (VersionMajor == 4 && VersionMinor == 0)
            {
                tmp = "Windows NT 4.0";
            }
            else if (VersionMajor == 5 && VersionMinor == 0)
            {
                tmp = "Windows 2000";
            }
            else if (VersionMajor == 5 && VersionMinor == 1)
            {
                tmp = "Windows XP";
            }
            else if (VersionMajor == 5 && VersionMinor == 2)
            {
                tmp = "Windows Server 2003";
            }
            else if (VersionMajor == 6 && VersionMinor == 0)
            {
                tmp = "Windows Server 2008";
            }
            else
            {
                tmp = string.Format("Windows {0}.{1}",VersionMajor,VersionMinor);
            }
            return tmp;
        }
        /// <summary>
        /// Both Itanium and x64 CPU types count as 64-bit; any other value, including unknown ones,
        /// gives false.
        /// </summary>
        private static bool is64bit(MetaFrameCPUType cpuType)
        {
            return (cpuType == MetaFrameCPUType.cpuIA64 || cpuType == MetaFrameCPUType.cpuX64);
        }

        // Formats major and minor version numbers into a string for display.
        private static string VersionToString(int major, int minor, int build)
        {
            // Joins the three numbers with dots, for example 4, 5 and 1234 give "4.5.1234".
            return string.Format("{0}.{1}.{2}",major,minor,build);
        }
        #endregion

        #region private classes

        /// <summary>
        /// The state handed to the host through PersistedData: ServerToFarm maps a server name to
        /// its farm name, and FarmToServer maps a farm name to a StringCollection of server names
        /// whose head is tried first by GetServerObject.
        /// </summary>
        [Serializable]
        internal class PersistedDataClass
        {
            internal HybridDictionary ServerToFarm;
            internal HybridDictionary FarmToServer;
        }

        #endregion

        #region private members

        /// <summary>
        /// Filled on the first GetSupportedCboTypes call and reused after that.
        /// </summary>
        CollectionOfICboType	m_cboTypes;
        PersistedDataClass		m_persistedData;
        /// <summary>
        /// Set by StartDiscoveryNotification and AddNewFarmsAndServers, used by
        /// EndDiscoveryNotification on failure, and cleared on success.
        /// </summary>
        HybridDictionary		m_backupServerToFarm;
        HybridDictionary		m_backupFarmToServer;
        /// <summary>
        /// Keys are farm names with bool values, filled lazily by GetServerObject; this is not part
        /// of PersistedDataClass, so it is not returned through PersistedData.
        /// </summary>
        HybridDictionary		m_isLegacyFarm; // List of server name that map to legacy farms.

        #endregion
    } // class MpsHotfix

} // namespace ...
