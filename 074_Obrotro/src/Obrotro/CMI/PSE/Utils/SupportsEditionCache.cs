using System.Collections.Generic;

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// Used to cache SupportsEdition responses for a single scan.
    /// </summary>
    public class SupportsEditionCache
    {
        #region Constructor

        /// <summary>
        /// Each instance starts at the current global sequence number, so a later ClearAll makes it
        /// stale.
        /// </summary>
        private SupportsEditionCache()
        {
            lock (m_sync)
            {
                m_sequenceNumber = m_globalSequenceNumber;
            }
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <returns></returns>
        public static SupportsEditionCache CreateInstance()
        {
            return new SupportsEditionCache();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Try to get a previously cached result.
        /// </summary>
        /// <param name="edition">The edition.</param>
        /// <param name="supportsEdition">Whether the cmo supports that edition.</param>
        /// <returns>True if a cached result was found.</returns>
        public bool TryGetCachedSupportsEdition(EditionVersion edition, out bool supportsEdition)
        {
            bool result;
            lock (m_sync)
            {
                // ClearAll only bumps the global counter, and each instance drops its entries here
                // on its next read. Clear takes m_sync again, which is allowed because Monitor
                // locks are reentrant.
                if (m_sequenceNumber != m_globalSequenceNumber)
                    Clear();
                result = m_supportsEditionCache.TryGetValue(edition, out supportsEdition);
            }
            return result;
        }

        /// <summary>
        /// Cache the result of a SupportsEdition query.
        /// </summary>
        /// <param name="edition">The edition.</param>
        /// <param name="supportsEdition">Whether the cmo supports that edition.</param>
        public void CacheSupportsEditionResult(EditionVersion edition, bool supportsEdition)
        {
            lock (m_sync)
            {
                m_supportsEditionCache[edition] = supportsEdition;
            }
        }

        /// <summary>
        /// Clears any previous cached value.
        /// </summary>
        public void Clear()
        {
            lock (m_sync)
            {
                m_supportsEditionCache.Clear();
                m_sequenceNumber = m_globalSequenceNumber;
            }
        }

        /// <summary>
        /// Clears all instances.
        /// </summary>
        public static void ClearAll()
        {
            lock (m_sync)
            {
                // Instances are not tracked anywhere. Invalidation works only by making every
                // instance's number differ from the global one.
                m_globalSequenceNumber++;
            }
        }

        #endregion

        #region Private Members

        private IDictionary<EditionVersion, bool> m_supportsEditionCache = new Dictionary<EditionVersion, bool>();
        private int m_sequenceNumber;

        /// <summary>
        /// The lock is static because the sequence counter it guards is shared by all instances.
        /// </summary>
        private static object m_sync = new object();
        private static int m_globalSequenceNumber = 0;
        
        #endregion
    }
}
