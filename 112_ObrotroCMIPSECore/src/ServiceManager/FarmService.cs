using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Classes;
using DNode = Obrotro.CMI.PSE.Core.Classes.Discovery.DiscoveryNode;
using CpsApp  = Obrotro.CpsSdk.App;
using CpsFarm = Obrotro.CpsSdk.Farm;
using CpsServer = Obrotro.CpsSdk.Server;
using DType = Obrotro.CMI.PSE.Core.Classes.Discovery.NodeType;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    /// <summary>
    /// Builds a discovery tree for a farm: one root node for the farm, the server folder and app
    /// folder hierarchies beneath it, and the SDK objects placed in the folder nodes that hold
    /// them.
    /// </summary>
    public class FarmService: ServiceBase
    {
        #region Internal

        /// <summary>
        /// Internal, so instances are created only from within this assembly.
        /// </summary>
        internal FarmService()
        {
            // Empty
        }

        #endregion

        #region Public

        protected override bool InitializeServiceImp()
        {
            // Empty
            return true;
        }

        protected override void UnloadServiceImp()
        {
            // Empty
        }
        /// <summary>
        /// Opens a new FarmConnection for serverName on every call and returns the farm read
        /// through it.
        /// </summary>
        public Farm GetFarm(string serverName)
        {
            using (Profiler.Section("FarmService.GetFarm"))
            {
                FarmConnection conn = new FarmConnection();
                conn.Open(serverName);
                return conn.GetFarm();

            }
        }
        
        /*!
         * \brief Discover an entire CPS farm
         * 
         * Discovers all posible information about components of the farm.  Creates CpsSdk
         * objects for installed nodes and wraps these up in a Discovery Node hierarchy.
         * 
         * \return DiscoveryNode with a tree of CpsSdk objects attached. 
         * 
         * Discovery is a long running process.
         */
        public DNode DiscoverFarm(Farm farm, DiscoveryProgress progress)
        {
            using (Profiler.Section("FarmService.DiscoverFarm"))
            {
                WaitCallback appDiscovery = null;
                // Checked before any work because both discovery paths report errors and
                // cancellation through progress.
                if (progress == null)
                {
                    throw new ArgumentNullException("progress");
                }

                //--
                //-- Create the root discovery node for the entire farm
                //--
                DNode farmNode = DNode.CreateNode(DType.Farm, "/");
                farmNode.CpsObject = farm;

                //--
                //-- Spawn a thread to begin application discovery, if the
                //-- farm permits listing applications.
                //--
                WaitableThreadPool threadPool = new WaitableThreadPool();
                // Apps are discovered on a pool thread, in parallel with the server discovery
                // below, and only when the farm grants ListLocalApps; without it the tree gets no
                // app folders.
                if (farm.TaskPermissions.Contains(AdminTask.ListLocalApps))
                {
                    threadPool.QueueUserWorkItem(appDiscovery ?? (appDiscovery = delegate
                     {
                         DiscoverApps(farm, farmNode, progress);
                     }));
                }

                //--
                //-- Discover all of the servers.
                //--
                ServerCollection servers   = DiscoverServers (farm, farmNode, progress);

                // The server collection is attached to the farm node itself, so servers stay
                // reachable even when no folder hierarchy was built for them.
                farmNode.AddObject(servers);

                //--
                //-- Wait for the threads to finish before giving the rest of
                //-- results to the caller.
                //--
                threadPool.Wait();

                //--
                //-- Return our collection of CpsSdk objects in a DiscoveryNode.
                //--
                return farmNode;
            }
        }


        /*!
         * \brief Discover entire server hierarchy
         * \param farm SDK object that represents the root of farm hierarchy
         * \param discoveryNode Discovery Node the found object will be attached to
         * \param progress ProgressInterface (e.g. to update more the screen)
         * \return ServerCollection containing all objects dsicovered.
         *  
         * If the farm permits it, the server folders are enumerated first and a hierarchy
         * of discovery nodes mirroring them is attached to discoveryNode.  All servers are
         * then enumerated, their server information is loaded, and each server is added to
         * the node of the folder that holds it.
         */
        private ServerCollection DiscoverServers(Farm farm, DNode discoveryNode, DiscoveryProgress progress)
        {
            using (Profiler.Section("FarmService.DiscoverServers"))
            {
                DNode serverFolders = null;
                IDictionary<string, DNode> nodesByDn = null;
                KeyedObjectCollection<ServerFolder> folders = null;
                // Server folders are listed only when the farm grants at least one of these tasks.
                // Otherwise folders, nodesByDn and serverFolders stay null, the lookup table is
                // empty, and AddLeafNodes places no server in a folder.
                if ((farm.TaskPermissions.Contains(AdminTask.ListServer) == true) ||
                     (farm.TaskPermissions.Contains(AdminTask.ListZone)   == true) ||
                     (farm.TaskPermissions.Contains(AdminTask.ListWorkerGroup) == true) ||
                     (farm.TaskPermissions.Contains(AdminTask.ListPolicy)  == true) ||
                     (farm.TaskPermissions.Contains(AdminTask.ViewPolicyEvents) == true) ||
                     (farm.TaskPermissions.Contains(AdminTask.ViewPolicyComputerResultant) == true) ||
                     (farm.TaskPermissions.Contains(AdminTask.ViewPolicyUserResultant) == true))
                {
                    using (Profiler.Section("FarmService.DiscoverServers", "farm.FarmConnection.EnumObjects<ServerFolder>"))
                    {
                        folders = farm.FarmConnection.EnumObjects<ServerFolder>();
                    }
                    // An empty folder list also leaves serverFolders null, with the same outcome
                    // as a missing permission.
                    if (folders.Count > 0)
                    {
                        serverFolders = CreateFolderHierarchy(folders, DType.ServerFolder, out nodesByDn);
                        discoveryNode.AddSubNode(serverFolders);
                    }
                }

                // Find all servers
                ServerCollection cpsServers;
                using (Profiler.Section("FarmService.DiscoverServers", "farm.FarmConnection.EnumObjects<Server>"))
                {
                    cpsServers = (ServerCollection)farm.FarmConnection.EnumObjects<Server>();
                }

                // Load extended props
                try
                {
                    using (Profiler.Section("FarmService.DiscoverServers", "serverCollection.LoadPropertyGroups"))
                    {
                        cpsServers.LoadPropertyGroups(PropertyGroup.ServerInformation);
                    }
                }
                catch (Exception ex)
                {
                    // A failure to load server information is logged and discovery continues;
                    // those servers may then fail in AddLeafNodes and be left out of the folder
                    // tree.
                    progress.LogDiscoveryException(ex);
                }

                // Built from the same folders that keyed nodesByDn, so every folder key in this
                // table has a node there.
                IDictionary<string, string> folderReverseTable = BuildReverseLookupTable(folders);

                // Now put all of our leaf nodes into their proper nodes
                bool shouldCancel = AddLeafNodes(cpsServers, nodesByDn, progress,  serverFolders, folderReverseTable);
                // Cancellation surfaces as a DiscoveryException, so DiscoverFarm does not return
                // the farm node.
                if (shouldCancel)
                {
                    throw new DiscoveryException("User aborted discovery", DiscoveryResult.Other);
                }
                return cpsServers;
            }
        }


        //-------------------------------------------------------------------------------------
        /*! 
         * \brief Build table to get the folder DN of a given object
         * 
         * Each DiscoveryNode represents an object (server or app) or a folder (server folder or 
         *  app folder).  Discovery does not tie individual server or applications objects to the
         * server folder or app folder they are located.  To determine this information, we can build
         * a lookup table mapping the server or app key (technically the item GUID) to their parent
         * folder DN.  To build the table take all of the Server/App keys from the parent object and 
         * build a lookup table from the keys to the folders DN.
         * 
         * \arg folderCollection the collection objects
         * \return IDictionary containg key = object key, value = object's parent dn
         */
        private static IDictionary<string, string> BuildReverseLookupTable(KeyedObjectCollection<ServerFolder> folderCollection)
        {
            // A key listed by several folders keeps the folder seen last, since each assignment
            // overwrites. Values are folder keys, matching the keys of the node table built by
            // CreateFolderHierarchy.
            Dictionary<string, string> map = new Dictionary<string, string>();

            if (folderCollection == null)
            {
                return map;
            }

            foreach (ServerFolder folder in folderCollection)
            {
                foreach (string serverKey in folder.ServerKeys)
                {
                    map[serverKey] = folder.Key;
                }
            }
            return map;
        }

        /*! 
         * \brief Build table to get the folder DN of a given object
         * 
         * Each DiscoveryNode represents an object (server or app) or a folder (server folder or 
         *  app folder).  Discovery does not tie individual server or applications objects to the
         * server folder or app folder they are located.  To determine this information, we can build
         * a lookup table mapping the server or app key (technically the item GUID) to their parent
         * folder DN.  To build the table take all of the Server/App keys from the parent object and 
         * build a lookup table from the keys to the folders DN.
         * 
         * \arg folderCollection the collection objects
         * \return IDictionary containg key = object key, value = object's parent dn
         */
        private static IDictionary<string, string> BuildReverseLookupTable(KeyedObjectCollection<AppFolder> folderCollection)
        {
            // Same rules as the ServerFolder overload: null gives an empty table, and the last
            // folder listing a key wins.
            Dictionary<string, string> map = new Dictionary<string, string>();

            if (folderCollection == null)
            {
                return map;
            }

            foreach (AppFolder folder in folderCollection)
            {
                foreach (string appKey in folder.AppKeys)
                {
                    map[appKey] = folder.Key;
                }
            }
            return map;
        }


        /// <summary>
        /// Runs on a pool thread. App folders are enumerated without a permission check, and apps
        /// reach the tree only through folder nodes, so an app that no folder lists is not attached
        /// anywhere.
        /// </summary>
        private void DiscoverApps(Farm farm, DNode discoveryNode, DiscoveryProgress progress)
        {
            using (Profiler.Section("FarmService.DiscoverApps"))
            {
                KeyedObjectCollection<AppFolder> folders;
                using (Profiler.Section("FarmService.DiscoverApps", "farm.FarmConnection.EnumObjects<AppFolder>"))
                {
                    folders = farm.FarmConnection.EnumObjects<AppFolder>();
                }

                IDictionary<string,DNode> nodesByDn = null;
                // With no app folders the result is null, and AddLeafNodes then returns at once
                // without placing any app.
                DNode appFolders = CreateFolderHierarchy (folders, DType.AppFolder, out nodesByDn);
                discoveryNode.AddSubNode(appFolders);
                
                AppCollection cpsApps;
                using (Profiler.Section("FarmService.DiscoverApps", "farm.FarmConnection.EnumObjects<App>"))
                {
                    cpsApps = (AppCollection)farm.FarmConnection.EnumObjects<App>();
                }

                // Load extended props
                try
                {
                    using (Profiler.Section("FarmService.DiscoverApps", "apps.LoadPropertyGroups"))
                    {
                        cpsApps.LoadPropertyGroups(PropertyGroup.ApplicationInformation);
                    }
                }
                catch (Exception ex)
                {
                    progress.LogDiscoveryException(ex);
                }

                IDictionary<string, string> folderReverseTable = BuildReverseLookupTable(folders);

                // Now put all of our leaf nodes into their proper nodes
                bool shouldCancel = AddLeafNodes(new ArrayList(cpsApps),nodesByDn, progress, appFolders, folderReverseTable);
                if (shouldCancel)
                {
                    // Thrown on the pool thread, not on the thread that called DiscoverFarm.
                    throw new DiscoveryException("User aborted discovery", DiscoveryResult.Other);
                }
            }
        }

        /*!
         * \brief Create root node of a folder tree
         * 
         * For each object in the folder array, create a discovery node that mirrors the
         * folder hierarchy.  This method takes all of the folders and builds a hierarchy
         * of discovery nodes that match the type passed in as the discovery type.
         */
        private DNode CreateFolderHierarchy (ICollection folders, DType discoveryType, out IDictionary<string, DNode> realCpsNodes)
        {
            using (Profiler.Section("FarmService.CreateFolderHierarchy"))
            {
                DNode rootNode = null;
                string normalizedDn = null;

                // Now map out all of the other folders
                Dictionary<string, DNode> nodes = new Dictionary<string, DNode>();
                realCpsNodes = new Dictionary<string, DNode>();
                // discoveryType must be AppFolder or ServerFolder; for any other value
                // normalizedDn is never set from the folder.
                foreach (KeyedObject kob in folders)
                {
                    switch (discoveryType)
                    {
                    case DType.AppFolder:
                        normalizedDn = ((AppFolder)kob).DN;
                        break;
                    case DType.ServerFolder:
                        normalizedDn = ((ServerFolder)kob).DN;
                        break;
                    }
                    // Backslashes become slashes and the text is brought to Unicode normal form C,
                    // so DNs that differ only in separator or normal form share one node.
                    normalizedDn = normalizedDn.Replace('\\', '/');
                    if (!normalizedDn.IsNormalized())
                    {
                        normalizedDn = normalizedDn.Normalize();
                    }

                    DNode leafNode;
                    // See if the folder exists, adding it if it doesn't
                    if (!nodes.TryGetValue (normalizedDn, out leafNode))
                    {
                        // A folder whose DN was already created as a prefix of an earlier folder
                        // reuses that node, so folder order does not matter; the node gains its
                        // CpsObject only here.
                        leafNode = CreateDNNodePath(discoveryType, ref rootNode, nodes, normalizedDn);
                    }

                    leafNode.CpsObject = kob;
                    // Keyed by folder key, not DN; AddLeafNodes looks up parent folders by this
                    // key.
                    realCpsNodes[kob.Key.ToString()] = leafNode;
                }

                return rootNode;
            }
        }

        /// <summary>
        /// Walks the prefixes of the DN from the top and creates the missing nodes. The first node
        /// ever created becomes the root, and a later top-level name that differs is attached under
        /// it, so the tree always has a single root. Returns the node for the full DN;
        /// "Servers/East" yields nodes "Servers" and "Servers/East".
        /// </summary>
        private DNode CreateDNNodePath(DType discoveryType, ref DNode rootNode, Dictionary<string, DNode> nodes, string distinguishedName)
        {
            DNode curNode = rootNode;
            DNode leafNode = null;
            List<string> paths = GetDNNodeNames(distinguishedName);

            foreach (string path in paths)
            {
                if (!nodes.TryGetValue(path, out leafNode))
                {
                    // add the new node to our existing tree
                    leafNode = DNode.CreateNode(discoveryType, path);

                    if (rootNode == null)
                    {
                        rootNode = leafNode;
                    }
                    else
                    {
                        curNode.AddSubNode(leafNode);
                    }
                    // Registered under its full prefix path so later DNs sharing the prefix find
                    // it.
                    nodes[path] = leafNode;

                    // make the child node our starting point
                    curNode = leafNode;
                }
                else
                {
                    curNode = leafNode;
                }
            }
            return leafNode;
        }
        /// <summary>
        /// Returns each cumulative prefix of the DN: "A/B/C" gives "A", "A/B", "A/B/C". A leading
        /// slash adds an empty first name, so "/foo/bar" gives "", "foo", "foo/bar", because the
        /// empty segment leaves the builder empty.
        /// </summary>
        private List<string> GetDNNodeNames(string folderDN)
        {
            List<string> names = new List<string>();
            string[] currentNodes = folderDN.Split('/');
            StringBuilder nodeName = new StringBuilder();

            // Make sure to add the WHOLE path in steps as a path would be some thing like "/foo/bar"
            foreach (string curNode in currentNodes)
            {
                if (nodeName.Length != 0)
                {
                    nodeName.Append("/");
                    nodeName.Append(curNode);
                }
                else
                {
                    nodeName = new StringBuilder(curNode);
                }
                names.Add (nodeName.ToString());
            }

            return names;
        }


        /*!
         * \brief Places each CpsSdk object under the node of its parent folder
         * 
         * Argument parentKeyMapping maps each object key to the key of its parent folder,
         * and nodeTable maps folder keys to discovery nodes.  An object whose parent node
         * is null is added to rootNode instead.  Servers without a service pack mark that
         * legacy servers were discovered.
         * 
         * \return true if the user cancelled discovery
         */
        private static bool AddLeafNodes (ICollection cpsObjects, IDictionary<string, DNode> nodeTable, DiscoveryProgress progress, DNode rootNode, IDictionary <string, string> parentKeyMapping)
        {
            using (Profiler.Section("FarmService.AddLeafNodes"))
            {
                // A null root, table or collection means no folder tree exists; nothing is placed,
                // and discovery is not treated as cancelled.
                if (rootNode == null || nodeTable == null || cpsObjects == null)
                {
                    return false;
                }

                // Now put all of our leaf nodes into their proper nodes
                foreach (KeyedObject curCpsObject in cpsObjects)
                {
                    // Cancellation is checked before each object, so objects placed before it stay
                    // in the tree.
                    if (progress.UserCancelDiscovery)
                    {
                        return true;
                    }
                    string parentKey;
                    parentKeyMapping.TryGetValue(curCpsObject.Key, out parentKey);

                    CpsServer cpsServer = curCpsObject as CpsServer;
                    if (cpsServer != null)
                    {
                        // Only reading the service pack is guarded. Any exception there is dumped
                        // and the server is skipped, so it is not placed in a folder. The legacy
                        // flag is set only in Cps extension mode.
                        try
                        {
                            // Servers without a service pack are potentially legacy servers.
                            if (CMIExtension.ExtensionMode == ExtensionMode.Cps &&
                                (string.IsNullOrEmpty(cpsServer.ServerInfo.ServicePack) == true))
                            {
                                // This is potentially a legacy server
                                progress.LegacyServersDiscovered = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(ex);
                            continue;
                        }
                    }
                    // An object that no folder lists has a null parentKey and is not attached to
                    // any node.
                    if (parentKey != null)
                    {
                        // parentKey is a folder key taken from parentKeyMapping, and nodeTable
                        // holds a node for every such key, so the lookup finds an entry.
                        DNode parentNode = nodeTable[parentKey];

                        // check to see if the node exists
                        if (parentNode != null)
                        {
                            parentNode.AddObject(curCpsObject);
                        }
                        else
                        {
                            // Default to the root node

                            rootNode.AddObject(curCpsObject);
                        }
                    }
                }
                return false;
            }
        }
        #endregion
    }
}
