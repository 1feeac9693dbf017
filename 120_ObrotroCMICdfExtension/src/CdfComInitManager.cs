/*
 * Runs InitializeCDFCom for queued servers one at a time on a single background thread that the
 * constructor starts. Callers add, replace or remove queued servers under the queue's lock, and
 * Monitor.Pulse wakes the worker whenever servers are enqueued.
 */
using System.Collections.Generic;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CmiInterface;
using System.Threading;
using System.Collections;

namespace Obrotro.CMI.CdfExtension
{
    class CdfComInitManager
    {

        Thread m_WorkerThread;

        Queue<ServerCmo> m_ServerQueue = new Queue<ServerCmo>();

        public CdfComInitManager()
        {

            m_WorkerThread = new Thread(new ThreadStart(IntialiseCDFComWorker));
            m_WorkerThread.IsBackground = true;
            m_WorkerThread.Start();
        }

        void IntialiseCDFComWorker()
        {
            while (true)
            {
                ServerCmo pServerCmo = null;

                // When the queue is empty the worker waits, which releases the lock, then loops
                // back to recheck because nothing was dequeued on that pass.
                lock (m_ServerQueue)
                {
                    if (m_ServerQueue.Count > 0)
                    {
                        pServerCmo = m_ServerQueue.Dequeue();
                    }
                    else
                    {
                        Monitor.Wait(m_ServerQueue);
                    }
                }

                // Initialisation runs outside the lock so callers are not blocked; a server
                // already dequeued is not affected by a later DeleteServers.
                if (pServerCmo != null)
                {
                    pServerCmo.InitializeCDFCom();
                }
            }
        }

        public void AddServers(CollectionOfICmo servers)
        {
            ServerCmo pServer;

            lock (m_ServerQueue)
            {
                foreach (ICmo cmo in servers)
                {
                    // Each element must be a ServerCmo; otherwise the cast throws
                    // InvalidCastException.
                    pServer = (ServerCmo)cmo;
                    m_ServerQueue.Enqueue(pServer);
                }

                Monitor.Pulse(m_ServerQueue);
            }
        }

        public void StartInitialisation(CollectionOfICmo servers)
        {
            ServerCmo pServer;
            lock (m_ServerQueue)
            {
                // Clearing first makes the given collection replace any servers still waiting
                // rather than add to them.
                m_ServerQueue.Clear();

                foreach (ICmo cmo in servers)
                {
                    pServer = (ServerCmo)cmo;
                    m_ServerQueue.Enqueue(pServer);
                }

                Monitor.Pulse(m_ServerQueue);
            }
        }

        public void DeleteServers(CollectionOfICmo deletedServers)
        {
            ServerCmo pServerToRemove;
            ServerCmo pServer;
            bool removeServer;

            lock (m_ServerQueue)
            {
                // Dequeues each original entry once and re-enqueues those not matched by
                // GlobalObjectIdentifier, so the remaining servers keep their order; no pulse is
                // needed because nothing is added.
                for (int serverNum = m_ServerQueue.Count; serverNum > 0; serverNum--)
                {
                    pServerToRemove = m_ServerQueue.Dequeue();
                    removeServer = false;

                    foreach (ICmo cmo in deletedServers)
                    {
                        pServer = (ServerCmo)cmo;
                        if (pServerToRemove.GlobalObjectIdentifier == pServer.GlobalObjectIdentifier)
                        {
                            removeServer = true;
                            break;
                        }
                    }

                    if (removeServer == false)
                    {
                        m_ServerQueue.Enqueue(pServerToRemove);
                    }
                }
            }
        }
    }
}
