/*
 * Collects path and tree-node pairs queued by AddNode and passes them to the discovery manager in
 * one AddNodes call when PerformBatchAdd runs; nothing reaches the manager before that call.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.DiscoveryManager;

namespace Obrotro.CMI.DWExtension.COM
{
    internal class AddNodeAggregator
    {
        private FeatureDiscoveryManager m_discoveryManager;
        private List<PathTreeNodePair> m_nodesToAdd = new List<PathTreeNodePair>();

        internal AddNodeAggregator(FeatureDiscoveryManager discoveryManager)
        {
            m_discoveryManager = discoveryManager;
        }

        internal void AddNode(StringCollection path, CmoTreeNode node)
        {
            // Each call appends, so a path added twice is sent twice.
            m_nodesToAdd.Add(new PathTreeNodePair(node, path));
        }

        internal void PerformBatchAdd()
        {
            if (m_nodesToAdd.Count > 0)
            {
                m_discoveryManager.AddNodes(m_nodesToAdd.ToArray());
            }
        }
    }
}
