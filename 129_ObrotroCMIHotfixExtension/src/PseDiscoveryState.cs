using System;
using System.Collections;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.HotfixExtension.Cmos;
using Obrotro.Diagnostics;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer;
using Obrotro.CMI.HotfixExtension.Cmos.SuiteConfiguration;

namespace Obrotro.CMI.HotfixExtension
{
    /// <summary>
    /// Holds two views of one product. One is a pruned copy of its CMO hierarchy wrapped in
    /// HotfixContainerCmo. The other is a map from each host group CMO to a collection of its CMOs.
    /// </summary>
    public class PseDiscoveryState : ICrossProductDiscoveryState
    {
        /// <summary>
        /// m_supportedTree stays null until Discover finds the product. The add, move and delete
        /// handlers rebuild that tree, so Discover must have succeeded first.
        /// </summary>
        public PseDiscoveryState(Extension extension, string productGoid)
        {
            m_extension = extension;

            // Supported Roots
            m_cboTypeDictionary = m_extension.CboTypeDictionary;
            // Must be a Guid, optionally prefixed "CMIEXT:", or the Guid parse in
            // ConstructSupportedTree throws. Discover also compares it with each root child's
            // GlobalObjectIdentifier.
            m_ProductGoid = productGoid;
        }

        internal CmoTreeNode SupportedTree
        {
            get { return m_supportedTree; }
        }

        internal HybridDictionary SupportedCmos
        {
            get { return m_supportedCmos; }
        }

        /// <summary>
        /// The discovery method. Called to start initial discovery.
        /// </summary>
        /// <param name="discoveryCallback">The callback to call to notify CMI of discovered hierarchy.</param>
        /// <param name="productLocalisedName">The name of the product.</param>
        /// <param name="cmoTree">The tree of CMOs matching the conditions in IProviderCallback.</param>
        public void Discover(CrossProductDiscoveryCallback discoveryCallback,
                                string productLocalisedName, CmoTreeNode cmoTree)
        {
            if (DiscoveryManager.DiscoveryAborted)
            {
                return;
            }

			HotfixExtension.Trace.TraceEntryExit("Hotfix Extension::PseDiscovery entry");
           
			// Find the product node beneath the root and build a summary tree of its structure
			// (pruned to exclude leaf nodes of no interest), then callback with a separate lump
			// of the tree per child of the summary root.

			CmoTreeNode productNode = null;

			CmoTreeNode supportedHotfixesTree = null;
		
			foreach (CmoTreeNode node in cmoTree.Children)
			{
				// For entire tree
				if (m_ProductGoid == node.Cmo.GlobalObjectIdentifier)
				{
					productNode = node;
				
					supportedHotfixesTree = ConstructSupportedTree(node);
					// Stored before the abort check, so an aborted discovery still leaves the tree
					// set while m_supportedCmos may be partly filled.
					m_supportedTree = supportedHotfixesTree;

					if (DiscoveryManager.DiscoveryAborted)
					{
						return;
					}

					// We need to create a structured list of Desktop hostgroup folders to server
					foreach (CmoTreeNode hostGroup in node.Children)
					{
						CollectionOfICmo serverCmos = new CollectionOfICmo();
						
						// Create a structured list of Desktop->hostgroup->server
						foreach (CmoTreeNode serverNode in hostGroup.Children)
						{
							// The host group node itself is never tested, only the servers beneath
							// it and their descendants.
							WalkCmoTree(serverNode, serverCmos);
						}

						// HybridDictionary.Add throws on a duplicate key. This happens if the host
						// group is already present, for example after a second Discover.
						m_supportedCmos.Add(hostGroup.Cmo,serverCmos);
					}

					if (DiscoveryManager.DiscoveryAborted)
					{
						return;
					}
					
					// now emit callbacks for each hotfix specific node
					foreach (CmoTreeNode child in supportedHotfixesTree.Children)
					{
						// One callback per top-level child of the pruned copy, parented on the
						// original product node.
						discoveryCallback(productNode, child, null);
					}
					// Only the first root child matching the product goid is processed.
					return;
				}			
			}
        }

        private CrossProductDiscoveryManager DiscoveryManager
        {
            get { return m_extension.DiscoveryManager; }
        }

        /// <summary>
        /// Constructs a tree of supported CMOs.
        /// </summary>
        internal void ConstructSupportedTree()
        {
            // Clears the children but keeps the root object, so callers holding SupportedTree see
            // the rebuilt tree.
            m_supportedTree.Children.Clear();
            Guid productId = new Guid(m_ProductGoid.Replace("CMIEXT:", string.Empty));
            CollectionOfCmoTreeNode roots = DiscoveryManager.GetRootNodesForProduct(productId);

            // for all supplied roots...
            foreach (CmoTreeNode root in roots)
            {
                ConstructSupportedTree(m_supportedTree, root);
            }
        }

        /// <summary>
        /// Constructs a tree of supported CMOs.
        /// </summary>
        private CmoTreeNode ConstructSupportedTree(CmoTreeNode prodNode)
        {
            // The product root is always copied, even when no descendant is kept.
            CmoTreeNode prodNodeCopy = new CmoTreeNode(new HotfixContainerCmo(prodNode.Cmo, prodNode.Cmo.CboType));
            CollectionOfCmoTreeNode children = prodNode.Children;
            foreach (CmoTreeNode child in children)
            {
                ConstructSupportedTree(prodNodeCopy, child);
            }
            return prodNodeCopy;
        }

        /// <summary>
        /// Constructs a tree of supported CMOs.
        /// </summary>
        private bool ConstructSupportedTree(CmoTreeNode parent, CmoTreeNode node)
        {
            // Every child is walked with no early exit, because each kept child must be attached
            // to newNode. Copies of discarded children are simply dropped.
            bool thisOneToKeep = false;

            // A node without a CboType is skipped, as in WalkCmoTree, and its kept children go to
            // the parent.
            if (node.Cmo.CboType == null)
            {
                foreach (CmoTreeNode child in node.Children)
                {
                    if (ConstructSupportedTree(parent, child))
                    {
                        thisOneToKeep = true;
                    }
                }
                return thisOneToKeep;
            }

            CmoTreeNode newNode = new CmoTreeNode(new HotfixContainerCmo(node.Cmo, node.Cmo.CboType));

            bool hasChildrenInTree;
            foreach (CmoTreeNode child in node.Children)
            {
                hasChildrenInTree = ConstructSupportedTree(newNode, child);
                if (hasChildrenInTree)
                {
                    thisOneToKeep = true;
                }
            }

            // && binds tighter than ||, so a node with a kept descendant is kept even if it is the
            // suite configuration type. A missing type name gives null from the HybridDictionary.
            // Every node reaching here must have a CboType.
            if (thisOneToKeep ||
                m_cboTypeDictionary[node.Cmo.CboType.Name] != null &&
                !node.Cmo.CboType.Name.Equals(SuiteConfigurationCmoType.Instance.Name))
            {
                parent.AddChild(newNode);
                return true;
            }

            return false;
        }

        private void WalkCmoTree(CmoTreeNode node, CollectionOfICmo serverCmos)
        {
            // Nodes without a CboType are skipped, but their children are still walked.
            if (node.Cmo.CboType != null &&
                    m_cboTypeDictionary[node.Cmo.CboType.Name] !=
                    null &&
                    !node.Cmo.CboType.Name.Equals(SuiteConfigurationCmoType.Instance.Name))
            {
                // Flattens matches at any depth, so a matching node and its matching descendants
                // are both collected.
                serverCmos.Add(new HotfixContainerCmo(node.Cmo, node.Cmo.CboType));
            }
            
            foreach (CmoTreeNode child in node.Children)
            {
                WalkCmoTree(child,serverCmos);
            }
        }

        /// <summary>
        /// Called to notify the discovery manager that a new CMO or subtree of CMOs was added to the system.
        /// </summary>
        /// <param name="node">The sub-tree of added CMOs, if more than one is added any event notifications in between will be empty.</param>
        /// <param name="topLevelNode">The node imediately preceding the sub-tree; &lt;parent&gt; for the node argument.</param>
        /// <param name="path">The full path to the added item (stopping with &lt;parent&gt;.</param>
        /// <returns>An opaque object describing the CMO or subtree that is added. This object will be passed
        /// to delete once the CMO is deleted.</returns>
        /// <remarks>
        /// If EPA within a single provider is somehow re-entrant (you may want to look at MMC specialisation to avoid
        /// this)then the returned object no longer has to be an opaque value - it can be used to determine if
        /// 
        /// 1) The item has been dealt with on a higher callback - in which case you can just return null and it won't get dealt with.
        /// and
        /// 2) The item needs to be moved compared to the initial position where it was discovered.
        /// </remarks>
        public object AddCmoOrTreeNode(CmoTreeNode node, CmoTreeNode topLevelNode, StringCollection path)
        {
            // Returns a detached wrapper for a supported type, or null. Neither the tree nor
            // m_supportedCmos is changed here.
            if (node.Cmo.CboType != null && m_cboTypeDictionary[node.Cmo.CboType.Name] != null
                && !node.Cmo.CboType.Name.Equals(SuiteConfigurationCmoType.Instance.Name))
            {
                CmoTreeNode serverNode = new CmoTreeNode(new HotfixContainerCmo(node.Cmo, node.Cmo.CboType));
                return serverNode;
            }
            return null;
        }

        /// <summary>
        /// Called to notify the discovery manager that some CMOs have been deleted from the system.
        /// </summary>
        /// <param name="cmos">The CMOs deleted.</param>
        public void DeleteStructuredCmos(CollectionOfICmo cmos)
        {
            // The library is updated before the tree is rebuilt from the discovery manager's
            // current roots.
            m_extension.HotfixLibrary.ProcessDeletedCmos(m_ProductGoid, cmos);
            ConstructSupportedTree();

            // We may have notifications of servers other than host groups or servers within hostgroups
            // We should find which ones we care about and delete them from the LUT
            foreach (ICmo cmo in cmos)
            {
                foreach (DictionaryEntry entry in m_supportedCmos)
                {
                    // Every value in m_supportedCmos is a CollectionOfICmo, as all shown adds
                    // store one.
                    CollectionOfICmo serverSubCollection = entry.Value as CollectionOfICmo;
                    if (serverSubCollection.Contains(cmo))
                    {
                        // Removing from a value collection, not from the dictionary, keeps the
                        // enumeration of m_supportedCmos valid. The break means only the first
                        // host group holding the CMO loses it.
                        serverSubCollection.Remove(cmo);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called to notify the discovery manager that some CMOs have been deleted from the system.
        /// This is called instead of deleteCmo or deleteStructuredCmos, when discovery deleteNotification
        /// for structured CMOs is requested for specialised deleted CMOs.
        /// This means the cms are no longer in the DCS </summary>
        /// <param name="cmos">The deleted CMOs.</param>
        public void DeleteUnstructuredCmos(CollectionOfICmo cmos)
        {
        }

        /// <summary>
        /// Processes the added objects
        /// </summary>
        /// <param name="cmos">The objects to process.</param>
        public void ProcessAddedCmos(CollectionOfICmo cmos)
        {
            //Processes the Cmos (i.e divide Cmos per product/Subscriptions
            HybridDictionary cmosPerProduct = ProcessCmos(cmos);

            //Processed the Cmos (i.e add corresponding hotfixes to update the state)
            m_extension.HotfixLibrary.ProcessAddedCmos(m_ProductGoid, cmosPerProduct);

            // Rebuilt after the library has processed the additions.
            ConstructSupportedTree();
        }

        /// <summary>
        /// Processes the moved objects
        /// </summary>
        /// <param name="cmos">The objects to process.</param>
        public void ProcessMovedCmos(CollectionOfICmo cmos)
        {
            // Only the tree is rebuilt. m_supportedCmos keeps its existing host group entries.
            ConstructSupportedTree();
        }
        
        /// <summary>
        /// Obsolete.
        /// </summary>
        public void Pause()
        {
        }

        /// <summary>
        /// obsolete.
        /// </summary>
        public void Resume()
        {
        }

        /// <summary>
        /// Processes the Cmos - maintains mapping of Cmos to products
        /// </summary>        
        /// <returns>HybridDictionary of Cmos to product</returns>
        private HybridDictionary ProcessCmos(CollectionOfICmo cmos)
        {
            // Keyed by host group CMO. For example, c1 and c2 under host A and c3 under host B
            // give {A: [c1, c2], B: [c3]}.
            HybridDictionary cmosPerProduct = new HybridDictionary();
            foreach (ICmo cmo in cmos)
            {
                //Get the node
                CmoTreeNode node = DiscoveryManager.GetNodeFromGoid(cmo.GlobalObjectIdentifier);

                //Get the path
                StringCollection path = DiscoveryManager.GetPathForNode(node);
                for (int i = 0; i < path.Count; i++)
                {
                    System.Diagnostics.Trace.WriteLine(path[i]);
                }
                // Entry 1 of the path is taken as the host group. A path with fewer than two
                // entries throws ArgumentOutOfRangeException.
                CmoTreeNode host = DiscoveryManager.GetNodeFromGoid(path[1]);

                //The hotfixes and corresponding servers are stored as CMO
                //So create collection of CMOs and add to dictionary by product
                CollectionOfICmo serverCmos = null;
                if (cmosPerProduct.Contains(host.Cmo))
                {
                    serverCmos = cmosPerProduct[host.Cmo] as CollectionOfICmo;
                }
                else
                {
                    serverCmos = new CollectionOfICmo();
                    cmosPerProduct.Add(host.Cmo, serverCmos);
                }
                serverCmos.Add(cmo);

                CollectionOfICmo subscriptionCmos = null;
                // Also recorded in m_supportedCmos, adding a host group that discovery did not
                // see. Unlike WalkCmoTree, the raw CMO is stored unwrapped.
                if (m_supportedCmos.Contains(host.Cmo))
                {
                    subscriptionCmos = m_supportedCmos[host.Cmo] as CollectionOfICmo;
                }
                else
                {
                    subscriptionCmos = new CollectionOfICmo();
                    m_supportedCmos.Add(host.Cmo, subscriptionCmos);
                }
                subscriptionCmos.Add(cmo);
            }

            return cmosPerProduct;
        }
        
        #region IDisposable Members
        public void Dispose()
        {
        }

        #endregion

        private Extension m_extension;
        private CmoTreeNode m_supportedTree;
        private HybridDictionary m_supportedCmos = new HybridDictionary();
        private HybridDictionary m_cboTypeDictionary;
        private string m_ProductGoid;
    }
}
