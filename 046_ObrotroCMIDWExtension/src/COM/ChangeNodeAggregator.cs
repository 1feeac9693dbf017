/*
 * Queues changed CMOs, ORs their notification flags together, and reports the whole set with the
 * combined flags in one NoteCmosChanged call.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.DiscoveryManager;

namespace Obrotro.CMI.DWExtension.COM
{
    internal class ChangeNodeAggregator
    {
        private FeatureDiscoveryManager m_discoveryManager;
        private CollectionOfICmo m_cmosToUpdate = new CollectionOfICmo();
        private NotificationFlags m_flags = 0x0;

        internal ChangeNodeAggregator(FeatureDiscoveryManager discoveryManager)
        {
            m_discoveryManager = discoveryManager;
        }

        internal void AddCmoChange(ICmo cmo, NotificationFlags flags)
        {
            m_cmosToUpdate.Add(cmo);
            m_flags |= flags;
        }

        public void PeformBatchChange()
        {
            // This call is made even when no CMO was queued, in which case the flags are still
            // zero.
            m_discoveryManager.NoteCmosChanged(m_cmosToUpdate, m_flags);
        }


    }
}
