using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using ObrotroIMACOM;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Diagnostics;

namespace Obrotro.CpsSdk.Events
{
    /// <summary>
    /// Manages the firing of events from MetaFrame. It maintains a separate thread which reads
    /// from a MF event queue and fires them onto registered delegates.
    /// </summary>
    [Serializable]
    abstract internal class EventQueueManager
    {
        /// <summary>
        /// Delegate use to communicate with delegates registered to receive events
        /// </summary>
        /// <param name="subsysID">The subsystem id of the event</param>
        /// <param name="eventID">The id of the event</param>
        /// <param name="data">The COM data from the event</param>
        protected delegate void ImaEventCallback(UInt16 subsysID, UInt16 eventID, byte[] data);

        /// <summary>
        /// Derived classes pass these as subsystem ids when subscribing, so they must match the ids
        /// the farm queue reports.
        /// </summary>
        protected const ushort MF_SERVER_SSID = 8;
        protected const ushort MF_APP_SSID = 29;
        protected const ushort RADE_APP_SSID = 73;
        protected const ushort CRMS_MONITOR_SSID = 23;
        protected const ushort SMA_SSID = 70;
        protected const ushort COMSRV_SSID = 28;
        protected const ushort COMAPP_SSID = 13;
        protected const ushort PRINTER_SSID = 38;
        protected const ushort AIE_SSID = 68;
        protected const ushort BROWSER_SSID = 16;
        protected const ushort ADMIN_TOOL_SSID = 22;

        /// <summary>
        /// Serialisable because queued instances are held in m_queue, which is serialised with the
        /// manager.
        /// </summary>
        [Serializable]
        private class QueuedEvent
        {
            private UInt16 m_subsystemID;
            private UInt16 m_eventID;
            private byte[] m_data;

            public QueuedEvent(UInt16 subsystemID, UInt16 eventID, byte[] data)
            {
                m_subsystemID = subsystemID;
                m_eventID = eventID;
                m_data = data;
            }

            public UInt16 SubSysID { get { return m_subsystemID; } }

            public UInt16 EventID { get { return m_eventID; } }

            public byte[] Data { get { return m_data; } }
        }

        /// <summary>
        /// Passed to the queue's Create every time the COM thread builds a queue, so it limits
        /// which events the farm delivers.
        /// </summary>
        protected abstract ObrotroIMACOM.EventType[] GetEventTypes();

        private string m_eventQueueName;
        /// <summary>
        /// A live connection and thread cannot be serialised, so they are excluded.
        /// </summary>
        [NonSerialized]
        private FarmConnection m_conn;
        //EventQueueManager.COMThread
        [NonSerialized]
        private volatile Thread m_COMThread;
        private EventHandler m_connectedEvent;
        private EventHandler m_disconnectedEvent;
        /// <summary>
        /// The COM thread adds to this queue and the firing thread drains it. Enqueue and dequeue
        /// lock the queue itself, which is also the monitor the firing thread waits on.
        /// </summary>
        private Queue<QueuedEvent> m_queue = new Queue<QueuedEvent>();
        /// <summary>
        /// The key is subsystem id, event id and network scope, and the value is a multicast
        /// delegate. Locking this dictionary also guards the start and stop checks.
        /// </summary>
        private Dictionary<ObrotroIMACOM.EventType, ImaEventCallback> m_subscriptions = new Dictionary<ObrotroIMACOM.EventType, ImaEventCallback>();
        private object m_connectionLock = new object();
        private object m_COMThreadLock = new object();
        /// <summary>
        /// The COM thread reads this without a lock as its loop condition. It is volatile so a
        /// cleared flag is seen on the next pass.
        /// </summary>
        private volatile bool m_ComThreadRequired;

        /// <summary>
        /// Initialise an instance
        /// </summary>
        protected EventQueueManager(FarmConnection conn, String queueName)
        {
            m_conn = conn;
            m_eventQueueName = queueName;

            // Delivery follows the connection. Opening starts the COM thread if there are
            // subscriptions, and closing asks it to stop.
            conn.Opened += new EventHandler(ConnectionOpenedHandler);
            conn.Closed += new EventHandler(ConnectionClosedHandler);
        }

        /// <summary>
        /// Called when the connection is made to the farm
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Event args</param>
        internal void ConnectionOpenedHandler(object sender, EventArgs args)
        {
            StartEvents();
        }

        /// <summary>
        /// Called when the connection is closed from the farm
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Event args</param>
        internal void ConnectionClosedHandler(object sender, EventArgs args)
        {
            StopEvents();
        }

        /// <summary>
        /// Raised when the event subscriptions are connected to the event system
        /// </summary>
        internal event EventHandler Connected
        {
            add
            {
                // Shares the lock held while the event is raised, so an add or remove waits for a
                // raise in progress.
                lock (m_connectionLock)
                {
                    m_connectedEvent += value;
                }
            }
            remove
            {
                lock (m_connectionLock)
                {
                    m_connectedEvent -= value;
                }
            }
        }

        /// <summary>
        /// Raised when the event subscriptions are no longer connected to the event system
        /// </summary>
        internal event EventHandler Disconnected
        {
            add
            {
                lock (m_connectionLock)
                {
                    m_disconnectedEvent += value;
                }
            }
            remove
            {
                lock (m_connectionLock)
                {
                    m_disconnectedEvent -= value;
                }
            }
        }

        /// <summary>
        /// Runs on the COM thread once a queue exists. Handler exceptions are traced and swallowed
        /// so the firing thread is still started. The new thread is handed back through the ref so
        /// the COM thread can stop it.
        /// </summary>
        private void OnConnected(ref Thread firingThread)
        {
            lock (m_connectionLock)
            {
                try
                {
                    if (m_connectedEvent != null)
                        m_connectedEvent(FarmConnection, new EventArgs());
                }
                catch (Exception ex)
                {
                    Tracer.Instance.TraceErr("Exception raised during OnConnected: " + ex.Message);
                }

                // Start the thread that will do the callback to the subscribers
                firingThread = new Thread(new ThreadStart(this.FiringThread));
                firingThread.Start();
            }
        }

        /// <summary>
        /// Handler exceptions are swallowed so the firing thread is still stopped. Nulling the ref
        /// makes the next connect start a fresh thread.
        /// </summary>
        private void OnDisconnected(ref Thread firingThread)
        {
            lock (m_connectionLock)
            {
                try
                {
                    if (m_disconnectedEvent != null)
                        m_disconnectedEvent(FarmConnection, new EventArgs());
                }
                catch (Exception ex)
                {
                    Tracer.Instance.TraceErr("Exception raised during OnDisconnected: " + ex.Message);
                }

                // Stop the firing thread
                if (firingThread != null)
                {
                    // FiringThread loops forever, so Abort is the only way it ends. A callback
                    // that is running gets cut off.
                    firingThread.Abort();
                    firingThread = null;
                }
            }
        }

        /// <summary>
        /// The lock order is m_COMThreadLock, then m_subscriptions, and StopEvents uses the same
        /// order.
        /// </summary>
        private void StartEvents()
        {
            lock (m_COMThreadLock)
            {
                // If the thread is already required, repeated opens and subscribes do nothing.
                if (m_ComThreadRequired == false)
                {
                    lock (m_subscriptions)
                    {
                        if (m_subscriptions.Count > 0 && FarmConnection.IsOpen)
                        {
                            m_ComThreadRequired = true;
                            // If the flag was cleared but the old thread has not exited, it is
                            // kept. That thread rechecks the flag under m_COMThreadLock before
                            // leaving, so setting the flag again keeps it running.
                            if (m_COMThread == null)
                            {
                                m_COMThread = new Thread(new ThreadStart(this.COMThread));
                                m_COMThread.Start();

                                // Releases only m_COMThreadLock and blocks until the new thread's
                                // first Pulse. m_subscriptions stays held, so the COM thread must
                                // not take it before pulsing.
                                Monitor.Wait(m_COMThreadLock);
                            }
                        }
                    }
                }
            }
        }

        private void StopEvents()
        {
            lock (m_COMThreadLock)
            {
                if (m_ComThreadRequired == true)
                {
                    lock (m_subscriptions)
                    {
                        // Stops only when no subscriptions remain or the connection is closed. The
                        // thread is not joined; it exits after seeing the flag, within one
                        // 10-second Wait.
                        if (m_subscriptions.Count == 0 || FarmConnection.IsOpen == false)
                        {
                            m_ComThreadRequired = false;
                        }
                    }
                }
            }
        }

        #region Event handling
        /// <summary>
        /// Subscribe to the specified event
        /// </summary>
        /// <remarks>Duplicate subsciption requests are ignored</remarks>
        /// <param name="subsysID">The subsystem ID</param>
        /// <param name="eventID">The Event ID</param>
        /// <param name="callback">The callback to pass the results to</param>
        protected void Subscribe(UInt16 subsysID, UInt16 eventID, ImaEventCallback callback)
        {
            ObrotroIMACOM.EventType e;

            lock (m_subscriptions)
            {
                e = CreateEventType(subsysID, eventID);

                // Another callback for the same event is combined into the multicast delegate.
                // Subscribing the same callback twice adds it twice.
                if (m_subscriptions.ContainsKey(e))
                {
                    m_subscriptions[e] = (ImaEventCallback)System.Delegate.Combine(m_subscriptions[e], callback);
                }
                else
                {
                    m_subscriptions.Add(e, callback);
                }
            }

            // Called after the subscriptions lock is released, to keep StartEvents' lock order.
            StartEvents();
        }

        /// <summary>
        /// Unsubscibe for the specified event
        /// </summary>
        /// <param name="subsysID">The subsystem ID</param>
        /// <param name="eventID">The Event ID</param>
        /// <param name="callback">The callback to pass the results to</param>
        protected void Unsubscribe(UInt16 subsysID, UInt16 eventID, ImaEventCallback callback)
        {
            EventType e;

            lock (m_subscriptions)
            {
                e = CreateEventType(subsysID, eventID);

                if (m_subscriptions.ContainsKey(e))
                {
                    // Delegate.Remove drops the last matching occurrence and returns null once
                    // none remain. An unknown callback leaves the entry unchanged.
                    m_subscriptions[e] = (ImaEventCallback)System.Delegate.Remove(m_subscriptions[e], callback);

                    //remove the event id subscription if there are no more subscribers for this eventid
                    if (m_subscriptions[e] == null)
                        m_subscriptions.Remove(e);
                }
            }

            // Stops the COM thread only if this removed the last subscription.
            StopEvents();
        }
        #endregion

        protected static EventType CreateEventType(ushort subsysID, ushort eventID, EventScope scope)
        {
            EventType e = new EventType();

            e.SubSysId = subsysID;
            e.EventId = eventID;
            e.Scope = scope;

            return e;
        }

        /// <summary>
        /// Subscriptions and incoming-event lookups both use network scope, so their keys match.
        /// </summary>
        protected static EventType CreateEventType(ushort subsysID, ushort eventID)
        {
            return CreateEventType(subsysID, eventID, EventScope.EVENT_SCOPE_NETWORK);
        }

        protected FarmConnection FarmConnection
        {
            get
            {
                return m_conn;
            }
        }

        #region Threading
        private void FiringThread()
        {
            // The wait is bounded at 30 seconds, after which the queue is checked again.
            const int wait = 1000*30;

            Tracer.Instance.TraceEntryExit("EventQueueManager.FiringThread started");
            Thread.CurrentThread.Name = "Event FiringThread : " + m_eventQueueName;

            while (true)
            {
                QueuedEvent evt = null;

                lock(m_queue)
                {
                    // After a timeout or an early wake, an empty queue leaves evt null and the
                    // loop simply goes round again.
                    if (m_queue.Count == 0)
                        Monitor.Wait(m_queue, wait);

                    if (m_queue.Count > 0)
                        evt = m_queue.Dequeue();
                }

                if (evt != null)
                {
                    ObrotroIMACOM.EventType e = CreateEventType(evt.SubSysID, evt.EventID);

                    ImaEventCallback callback = null;
                    lock (m_subscriptions)
                    {
                        if (m_subscriptions.ContainsKey(e))
                        {
                            // Copied under the lock and invoked outside it, so a callback can
                            // Subscribe or Unsubscribe without deadlocking.
                            callback = ((ImaEventCallback)m_subscriptions[e].Clone());
                        }
                    }

                    if (callback != null)
                    {
                        try
                        {
                            callback(evt.SubSysID, evt.EventID, evt.Data);
                        }
                        catch (ThreadAbortException)
                        {
                            Tracer.Instance.TraceMsg("EventQueueManager.FiringThread: Thread aborting");
                            throw;
                        }
                        catch (Exception ex)
                        {
                            // A failing callback is traced and dropped so later events are still
                            // delivered.
                            Tracer.Instance.TraceErr("FiringThread: Exception raised during callback: " + ex.Message);
                        }
                    }
                }
            }
        }

        private void COMThread()
        {
            Thread firingThread = null;
            bool fLoop = true;
            // Kept so the final cleanup only clears shared state if no newer thread has replaced
            // this one.
            Thread comThread = m_COMThread;

            Tracer.Instance.TraceEntryExit("EventQueueManager.COMThread started");
            Thread.CurrentThread.Name = "Event COMThread: " + m_eventQueueName;

            try
            {
                do
                {
                    lock (m_COMThreadLock)
                    {
                        // Ensure the thread is alive before we start trying to use it
                        Monitor.Pulse(m_COMThreadLock);
                    }

                    //do all the work inside a while loop
                    int wait = 0;

                    // Get a COM interface to the queue
                    Obrotro.CpsSdk.Connections.InterfaceWrapper<IIMAEventQueue> pIMAQueue = null;
                    try
                    {
                        pIMAQueue = FarmConnection.ImaCoreConnection.GetInterface<IIMAEventQueue>();
                    }
                    catch (Exception)
                    {
                        Tracer.Instance.TraceErr("EventQueueManager.COMThread failed to get interface");
                        // Retry after 10 seconds when the interface cannot be obtained.
                        wait = 10000;
                    }

                    if (pIMAQueue != null)
                    {
                        uint queueId = 0;
                        //Timeout this query regularly so we can check if we need to keep going.
                        wait = 10000;

                        try
                        {
                            // Create the event queue and store its ID
                            pIMAQueue.Interface.Create(GetEventTypes(), 1024, ref queueId);
                            Tracer.Instance.TraceMsg("EventQueueManager.COMThread queue id = " + queueId);
                            wait = 0;
                            //clear out any cached events we may have recieved after the connection closed last time
                            m_queue.Clear();

                            Tracer.Instance.TraceMsg("EventQueueManager.COMThread Signalling connected");
                            OnConnected(ref firingThread);

                            // Now go to town processing events
                            while (m_ComThreadRequired)
                            {
                                UInt16 subSysId = 0;
                                UInt16 eventId = 0;
                                byte[] data = new byte[0];
                                pIMAQueue.Interface.Wait(
                                    queueId, // QID of the event queue
                                    1000 * 10, // WaitTime - wait for at most 10 seconds
                                    ref subSysId, // SubSysID of the event which triggered the wakeup (0 if nothing happens before wakeup)
                                    ref eventId, // EventID of the event
                                    ref data); //bytes that comprises of the event

                                // Zero ids mean the wait timed out with no event. Events that
                                // arrive after the flag is cleared are dropped.
                                if (m_ComThreadRequired && subSysId != 0 && eventId != 0)
                                {
                                    // Handle event fire wakeup
                                    QueuedEvent evt = new QueuedEvent(subSysId, eventId, data);

                                    lock (m_queue)
                                    {
                                        m_queue.Enqueue(evt);
                                        // Wakes the firing thread if it is waiting on an empty
                                        // queue.
                                        Monitor.Pulse(m_queue);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Tracer.Instance.TraceErr("EventQueueManager.COMThread: Caught COM exception " + ex.Message);
                        }
                        finally
                        {
                            // Remove the queue and free up the COM interface
                            try
                            {
                                Tracer.Instance.TraceMsg("EventQueueManager.COMThread deleting queue");
                                // Runs even when Create failed and queueId is 0. Errors are only
                                // traced.
                                pIMAQueue.Interface.Delete(queueId);
                            }
                            catch (Exception e)
                            {
                                Tracer.Instance.TraceErr("EventQueueManager.COMThread caught exception " + e + " \n" + e.StackTrace);
                            }
                            pIMAQueue.Dispose();

                            // Disconnected is raised only when Create produced a queue id, pairing
                            // it with an earlier connected signal.
                            if (queueId != 0)
                            {
                                queueId = 0;
                                Tracer.Instance.TraceMsg("EventQueueManager.COMThread signalling disconnected");
                                OnDisconnected(ref firingThread);
                            }
                        }
                    }

                    // Back off before retrying. Skipped when stopping so the thread exits
                    // promptly.
                    if (m_ComThreadRequired)
                    {
                        Thread.Sleep(wait);
                    }

                    lock (m_COMThreadLock)
                    {
                        // Determine if we should restart as we dont do the OnConnected in the finally clause
                        if (m_ComThreadRequired == false)
                        {
                            fLoop = false;
                            m_COMThread = null;
                        }
                    }
                }
                while (fLoop);
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceErr("EventQueueManager.COMThread: Caught exception " + e.Message);
            }
            finally
            {
                lock (m_COMThreadLock)
                {
                    // Clears state only if this thread still owns it. After a normal exit
                    // m_COMThread is already null, so nothing changes.
                    if (m_COMThread == comThread)
                    {
                        m_ComThreadRequired = false;
                        m_COMThread = null;
                    }
                }
            }
            Tracer.Instance.TraceEntryExit("EventQueueManager.COMThread terminated");
        }
        #endregion
    }
}
