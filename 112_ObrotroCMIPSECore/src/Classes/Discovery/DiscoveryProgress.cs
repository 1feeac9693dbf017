using System;
using System.Collections.ObjectModel;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Core.Classes.Discovery
{
    /// <summary>
    /// What one discovery run reports as it goes: whether the user cancelled, the warnings met on
    /// the way, whether legacy servers were seen, and each farm as it completes.
    /// </summary>
    public class DiscoveryProgress
    {
        private readonly IDiscoveryAborted m_aborted;
        private readonly DiscoveryCallback m_discoveryCallback;
        private readonly Collection<string> m_warnings = new Collection<string>();
        private bool m_legacyServersDiscovered;
        private bool m_discoveryStateDisposed;

        public DiscoveryProgress(IDiscoveryAborted aborted, DiscoveryCallback discoveryCallback)
        {
            if (aborted == null)
                throw new ArgumentNullException("aborted");

            m_aborted = aborted;
            m_discoveryCallback = discoveryCallback;
        }

        public bool UserCancelDiscovery
        {
            get { return m_aborted.DiscoveryHasAborted; }
        }

        /// <summary>The messages of the exceptions logged since the caller last cleared them.</summary>
        public Collection<string> Warnings
        {
            get { return m_warnings; }
        }

        public bool LegacyServersDiscovered
        {
            get { return m_legacyServersDiscovered; }
            set { m_legacyServersDiscovered = value; }
        }

        /// <summary>Once the discovery state is disposed, completed farms are no longer handed on.</summary>
        public bool DiscoveryStateDisposed
        {
            get { return m_discoveryStateDisposed; }
            set { m_discoveryStateDisposed = value; }
        }

        /// <summary>Dumps the exception and keeps its message as a warning of this run.</summary>
        public void LogDiscoveryException(Exception ex)
        {
            if (ex == null)
                throw new ArgumentNullException("ex");

            Services.Exception.DumpException(ex);
            lock (m_warnings)
            {
                m_warnings.Add(ex.Message);
            }
        }

        /// <summary>Hands the tree of a discovered farm to the console.</summary>
        public void FarmCompleted(CmoTreeNode farmNode)
        {
            if (m_discoveryStateDisposed || m_discoveryCallback == null)
                return;

            m_discoveryCallback(null, farmNode, null);
        }
    }
}
