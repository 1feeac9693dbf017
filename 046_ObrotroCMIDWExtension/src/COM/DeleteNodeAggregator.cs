/*
 * Queues tree paths passed to RemoveNode and removes them through the discovery manager in a
 * single RemoveNodes call when PerformBatchDelete runs.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.DiscoveryManager;

namespace Obrotro.CMI.DWExtension.COM
{
    internal class DeleteNodeAggregator
    {

        private FeatureDiscoveryManager m_discoveryManager;
        private List<StringCollection> m_nodesToDelete = new List<StringCollection>();

        internal DeleteNodeAggregator(FeatureDiscoveryManager discoveryManager)
        {
            m_discoveryManager = discoveryManager;
        }

        internal void RemoveNode(StringCollection path)
        {
            m_nodesToDelete.Add(path);
        }

        internal void PerformBatchDelete()
        {
            // An empty batch skips the manager; otherwise every queued path, duplicates included,
            // is sent in queue order in one array.
            if (m_nodesToDelete.Count > 0)
            {
                m_discoveryManager.RemoveNodes(m_nodesToDelete.ToArray());
            }
        }
    }
}
