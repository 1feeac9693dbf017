using System;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using System.Collections.Specialized;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;

namespace Obrotro.CMI.CdfExtension
{
    /// <summary>
    /// There is an instance of this class for discovery. It is responsible for
    /// storing the discovered servers and initialising COM.
    /// </summary>
    abstract class DiscoveryState : ICrossProductDiscoveryState, ICommonDiscoveryState, IDisposable
    {
        private Extension m_extension;   // owner of the state machine
        private string m_ProductGoid;    // Used to identify the products section of the Navigation tree
        private string m_CboTypeName;    // identify the Cbo type which represents a obrotro server.

        // Cache of servers found - this can be accessed from multiple threads
        private CollectionOfICmo m_serverCmos = new CollectionOfICmo();
        /// <summary>
        /// Constructing the manager starts its worker thread, so each state owns a running thread
        /// from creation.
        /// </summary>
        private CdfComInitManager m_CDFComInitManager = new CdfComInitManager();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="extension">A reference to the extension object that owns this state.</param>
        /// <param name="productGoid">Goid used to query the navigation tree for all obrotro servers.</param>
        /// <param name="cboTypeName">Cbo type name used to query the navigation tree for all obrotro servers.</param>
        public DiscoveryState(Extension extension, string productGoid, string cboTypeName)
        {
            m_extension = extension;
            m_ProductGoid = productGoid;
            m_CboTypeName = cboTypeName;
        }

        /// <summary>
        /// Find all obrotro servers in the product section (p1 in the implementation)
        /// </summary>
        /// <param name="discoveryCallback">Callback function to be invoked when discovery is complete.</param>
        /// <param name="productLocalisedName">Localised Server. Not used for anything in this state machine.</param>
        /// <param name="cmoTree">Cmo Tree with all the information.</param>
        public void Discover(
                                CrossProductDiscoveryCallback discoveryCallback,
                                string productLocalisedName,
                                CmoTreeNode cmoTree )
        {
            // Abort is checked both before and after the walk. An aborted discovery leaves the
            // cache unchanged and never invokes the callback.
            if (DiscoveryManager.DiscoveryAborted)
            {
                return;
            }

            CollectionOfICmo recurseSearchResult = new CollectionOfICmo();
            HybridDictionary presenceObjectsCache = new HybridDictionary(true);
            // Stays null if no child matches the product goid. The callback then receives a null
            // node and an empty server list.
            CmoTreeNode p1 = null;

            // discover all servers in the cmo tree under the product tree node.
            foreach (CmoTreeNode node in cmoTree.Children)
            {
                // Only the first child with a matching goid is walked.
                if (this.m_ProductGoid == node.Cmo.GlobalObjectIdentifier)
                {
                    p1 = node;
                    CdfWalkCmoTree(node, recurseSearchResult, presenceObjectsCache);
                    break;
                }
            }
            if (DiscoveryManager.DiscoveryAborted)
            {
                // Leave... Discovery aborted
                return;
            }

            // push all results into the found servers list, and then invoke a callback
            lock (m_serverCmos)
            {
                // Clearing and refilling happen under one lock, so ServerCmos never returns a
                // half-filled list.
                m_serverCmos.Clear();
                m_serverCmos.AddRange(recurseSearchResult);
            }
            // The callback receives the cache itself, not a copy as ServerCmos returns, and it
            // runs outside the lock.
            discoveryCallback(p1, null, m_serverCmos);
        }
        #region CrossProductDiscoveryState members

        /// <summary>
        /// Accessor for common discovery manager
        /// </summary>
        private CrossProductDiscoveryManager DiscoveryManager
        {
            get { return m_extension.DiscoveryManager; }
        }

        /// <summary>
        /// Get Obrotro servers from the current node
        /// </summary>
        public CollectionOfICmo ServerCmos
        {
            get 
            {
                lock (m_serverCmos)
                {
                    // The copy is taken under the lock so callers can enumerate it while other
                    // threads add or remove servers.
                    return new CollectionOfICmo(m_serverCmos);
                }
            }
        }

        #endregion

        #region Structured enumeration methods

        /// <summary>
        /// Walks all the nodes underneath the product (p1) node and test for cbo types
        /// which are of type Cdf Servers.
        /// </summary>
        /// <remarks>
        /// A dictionary is used to prevent dual listing of a server under the same name.
        /// </remarks>
        /// <param name="node">cmotreenode to walk the Cmo tree from. (topmost node will be the product.)</param>
        /// <param name="serverCmos"></param>
        /// <param name="dictionary">A list used to test state between iterations of the function.</param>
        private void CdfWalkCmoTree(CmoTreeNode node, CollectionOfICmo serverCmos, HybridDictionary dictionary)
        {
                      //recurse into children
            foreach (CmoTreeNode child in node.Children)
            {
                // Children are visited before their parent, so the first matching name found in
                // that order is the one kept.
                this.CdfWalkCmoTree(child, serverCmos, dictionary);
            }

            // Add Cbo types of type Cdf Servers.
            if( node.Cmo.CboType.Name ==  m_CboTypeName ) {             
                // Names are compared case-insensitively, since the dictionary was built that way.
                // "SRV1" and "srv1" yield a single server.
                if (dictionary.Contains(node.Cmo.Name) == false)
                {
                    ServerCmo serverCmo = new ServerCmo(node.Cmo.Name, m_CboTypeName, node.Cmo.GlobalObjectIdentifier, m_extension);
                    serverCmos.Add(serverCmo);
                    dictionary.Add(node.Cmo.Name, null);
                }
            }
        }
        #endregion

        #region Node rationalisation callbacks

        /// <remarks>
        /// This is only being called because of the way CPnet notifications built. We should explicitly
        /// filter based upon Cbo type membership, this is just a guard to ensure that in the unlikely
        /// event that this should be called the checks are maintained
        /// </remarks>
        public object AddCmoOrTreeNode(CmoTreeNode node, CmoTreeNode topLevelNode, StringCollection path )
        {
            // Returns a new ServerCmo for the server type and null for every other type.
            ICmo cmo = node.Cmo;
            if(cmo.CboType.Name == m_CboTypeName) {
                ServerCmo serverCmo;
                serverCmo = new ServerCmo(cmo.Name, m_CboTypeName, cmo.GlobalObjectIdentifier, m_extension);
                return serverCmo;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Structured deletions, moves, pause, resume and dispose need no action in this state.
        /// </summary>
        public void DeleteStructuredCmos(CollectionOfICmo cmos)
        {
        }

        public void DeleteUnstructuredCmos(CollectionOfICmo cmos)
        {
            // remove any that have been deleted
            CollectionOfICmo deletedCmos = new CollectionOfICmo();
            foreach (ICmo cmo in cmos)
            {
                if (cmo.CboType.Name == m_CboTypeName)
                {
                    lock (m_serverCmos)
                    {
                        m_serverCmos.Remove(cmo);
                    }
                    // Deleted servers also leave the pending initialisation queue, matched there
                    // by GlobalObjectIdentifier. Each must be a ServerCmo or the cast there
                    // throws.
                    deletedCmos.Add(cmo);
                }
            }

            if (deletedCmos.Count > 0)
            {
                m_CDFComInitManager.DeleteServers(deletedCmos);
            }
        }

        public void Pause()
        {
        }

        public void ProcessAddedCmos(CollectionOfICmo cmos)
        {
            CollectionOfICmo addedCmos = new CollectionOfICmo();
            foreach (ICmo cmo in cmos)
            {
                if (cmo.CboType.Name == m_CboTypeName)
                {
                    addedCmos.Add(cmo);
                }
            }

            if (addedCmos.Count > 0)
            {
                // New servers are queued for initialisation before joining the cache. Both steps
                // require ServerCmo items.
                m_CDFComInitManager.AddServers(addedCmos);

                lock (m_serverCmos)
                {
                    m_serverCmos.AddRange(addedCmos);
                }
            }
        }
        

        public void ProcessMovedCmos(CollectionOfICmo cmos)
        {
        }

        public void Resume()
        {
        }

        #endregion

        public void Dispose()
        {
        }

        public void StartCDFComInitManager()
        {
            // The cache lock is held while the queue copies it, so discovery cannot change the
            // list mid-enumeration. This is the only path that nests the two locks, always cache
            // lock first, then queue lock.
            lock (m_serverCmos)
            {
                m_CDFComInitManager.StartInitialisation(m_serverCmos);
            }
        }

    }
}
