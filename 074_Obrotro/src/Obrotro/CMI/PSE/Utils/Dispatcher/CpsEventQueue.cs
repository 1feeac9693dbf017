namespace Obrotro.CMI.PSE.Utils.Dispatcher
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Queue of CPS change events shared by producers and consumers. Every access to the list
    /// happens under lock(this), and Enqueue, Suspended and Dispose pulse that same monitor.
    /// </summary>
    public class CpsEventQueue : IDisposable
    {
        private const int PER_EVENT_TIMEOUT = 1000; // Number of milliseconds that we can block before checking the queue
        private const int MAX_WAIT_TIME = 10000;    // Number of milliseconds that we will allow a queue to remain un-Dequeued. Typically, events in the CPS event queue are dequeued as quickly as possible, but on occasion a deep event queue could slow down the queue.

        private List<CpsEventArgs> m_queue;

        public CpsEventQueue()
        {
            this.m_queue = new List<CpsEventArgs>();
        }

        public int Count
        {
            get
            {
                return m_queue.Count;
            }
        }

        public void Enqueue(CpsEventArgs item)
        {
            lock (this)
            {
                // Loop through all elements of any type, and remove their identical causes.
                // If that gets to be 0, we should drop the whole element
                for (int i = 0; i < m_queue.Count; i++)
                {
                    CpsEventArgs curItem = m_queue[i];
                    // A new event first strips its own causes from every queued item. Items left
                    // with no causes are dropped, and i-- keeps the index on the element that slid
                    // into the removed slot.
                    curItem.RemoveDups(item);
                    if (curItem.Count == 0)
                    {
                        m_queue.RemoveAt(i--);
                    }
                }

                // Loop backwards, from most recent to oldest. Find and merge with any CpsEventArgs whose
                // EventType were the same -- this way, if a change alert and a completed alert both
                // exist in the queue, they'll be merged (possibly into a moved alert)
                int index;
                // Searches from newest to oldest, and merges only with an item equal to the new
                // one. Items in the other group (Alerted versus non-Alerted) are skipped, as are
                // same-group items when both sides are Changed or Moved. Any other same-group item
                // ends the search with index -1, so the event is appended.
                for (index = m_queue.Count - 1; index >= 0; index--)
                {
                    CpsEventArgs candidateItem = m_queue[index];
                    if (item.Equals(candidateItem))
                    {
                        break;
                    }
                    if ((item.EventType == CpsEventType.Alerted) == (candidateItem.EventType == CpsEventType.Alerted))
                    {
                        if ((item.EventType != CpsEventType.Changed) && (item.EventType != CpsEventType.Moved))
                        {
                            index = -1;
                            break;
                        }
                        if ((candidateItem.EventType != CpsEventType.Changed) && (candidateItem.EventType != CpsEventType.Moved))
                        {
                            index = -1;
                            break;
                        }
                    }
                }

                // An Alerted event absorbs the match and moves to the tail. A Changed event
                // absorbs it and goes just before the trailing run of Alerted events. Any other
                // type is folded into the queued item, which keeps its place.
                if (index < 0)
                {
                    this.m_queue.Add(item);
                }
                else if (item.EventType == CpsEventType.Alerted)
                {
                    item.Add(this.m_queue[index]);
                    this.m_queue.RemoveAt(index);
                    this.m_queue.Add(item);
                }
                else if (item.EventType == CpsEventType.Changed)
                {
                    item.Add(this.m_queue[index]);
                    this.m_queue.RemoveAt(index);

                    // Move ahead of any alerted events, and any possible admin LoadChange events
                    int newIndex = this.m_queue.Count - 1;
                    for (; newIndex >= 0; newIndex--)
                    {
                        if (this.m_queue[newIndex].EventType != CpsEventType.Alerted)
                        {
                            break;
                        }
                    }

                    // Example: for the queue [Changed, Alerted, Alerted], newIndex stops at 0 and
                    // the item goes to index 1. If every item is Alerted, newIndex ends at -1 and
                    // the item goes to the head.
                    this.m_queue.Insert(newIndex + 1, item);
                }
                else
                {
                    this.m_queue[index].Add(item);
                }
                Monitor.Pulse(this); // Everything's on the queue. Wake any Dequeue()s
            }
        }

        // Blocks until the queue is non-empty.
        public CpsEventArgs BlockingDequeue()
        {
            lock (this)
            {
                bool defeatBlock = false;
                int startTickCount = this.CurrentTickCount;
                // Waits while suspended or empty. With 1 to 4 items it also waits until a Wait
                // times out with no pulse, or MAX_WAIT_TIME has passed, so small batches can
                // gather.
                while (suspended || (this.Count == 0 || (this.Count < 5 && !defeatBlock)))
                {
                    defeatBlock = !Monitor.Wait(this, this.PerEventTimeout, true);
                    if (this.suspended)
                    {
                        startTickCount = this.CurrentTickCount;
                    }
                    else
                    {
                        int currentTickCount = this.CurrentTickCount;
                        int elapsedTickCount;
                        if (startTickCount < currentTickCount)
                        {
                            elapsedTickCount = currentTickCount - startTickCount;
                        }
                        else
                        {
                            // Note: This elapsed tick count calc should work even in the case of tick count wrap
                            elapsedTickCount = int.MaxValue - startTickCount + (currentTickCount - int.MinValue);
                        }
                        if (elapsedTickCount > MAX_WAIT_TIME)
                        {
                            defeatBlock = true;
                        }
                    }
                    // Dispose sets killed and pulses every waiter, so a blocked consumer returns
                    // null instead of an item.
                    if (this.killed)
                    {
                        return null;
                    }
                }

                CpsEventArgs item = m_queue[0];
                m_queue.RemoveAt(0);
                return item;
            }
        }

        /// <summary>
        /// Virtual so a test can supply its own clock.
        /// </summary>
        protected virtual int CurrentTickCount
        {
            get
            {
                return System.Environment.TickCount;
            }
        }

        private bool suspended = false;

        /// <summary>
        /// Clearing the flag pulses one waiter so it rechecks the queue. While suspended, the wait
        /// clock restarts on each wake, so MAX_WAIT_TIME counts from the resume.
        /// </summary>
        public bool Suspended
        {
            get
            {
                return this.suspended;
            }
            set
            {
                lock (this)
                {
                    this.suspended = value;
                    if (!value)
                    {
                        Monitor.Pulse(this); // Wake any Dequeue()s
                    }
                }
            }
        }

        private bool killed = false;

        private int perEventTimeout = PER_EVENT_TIMEOUT;

        // Useful for unit testing; lets you speed testing with a way shortened PerEventTimeout
        internal int PerEventTimeout
        {
            get
            {
                return this.perEventTimeout;
            }
            set
            {
                this.perEventTimeout = value;
            }
        }

        /// <summary>
        /// Only the explicit Dispose path clears the queue and releases waiters; the finalizer path
        /// touches nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (this)
                {
                    this.killed = true;
                    m_queue.Clear();
                    Monitor.PulseAll(this); // Wake all Dequeue()s
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CpsEventQueue()
        {
            this.Dispose(false);
        }
        #endregion
    }
}
