using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Obrotro.CMI.CmiLib.DiscoveryManager.EventQueuing
{
    /// <summary>
    /// Queues the events of objects and hands them on one at a time, in the order they were raised,
    /// on a thread of its own: a handler never runs on the thread that raised the event, and never
    /// while the manager is paused (e.g. during discovery). Instead of subscribing to an object's
    /// event, an extension asks for an event proxy of it and subscribes to the proxy.
    /// </summary>
    public class EventManager
    {
        private readonly object m_lock = new object();
        private readonly Queue<ThreadStart> m_queue = new Queue<ThreadStart>();
        private readonly List<IBoundProxy> m_proxies = new List<IBoundProxy>();
        private Thread m_worker;
        private bool m_paused;
        private bool m_terminated;

        internal interface IBoundProxy
        {
            void Unbind();
        }

        public bool IsTerminated
        {
            get { lock (m_lock) return m_terminated; }
        }

        /// <summary>
        /// A proxy of the named event of the object (public or not). After Terminate the proxy is
        /// bound to nothing and never raises.
        /// </summary>
        public EventProxy<T> CreateEventProxy<T>(object eventTarget, string eventName) where T : EventArgs
        {
            EventProxy<T> proxy = new EventProxy<T>(this);
            lock (m_lock)
            {
                if (m_terminated) return proxy;
                proxy.Bind(eventTarget, eventName);
                m_proxies.Add(proxy);
            }
            return proxy;
        }

        /// <summary>Holds the events raised from now on until Unpause.</summary>
        public void Pause()
        {
            lock (m_lock)
            {
                m_paused = true;
            }
        }

        /// <summary>Hands on the events held while paused, then the new ones as they come.</summary>
        public void Unpause()
        {
            lock (m_lock)
            {
                m_paused = false;
                Monitor.PulseAll(m_lock);
            }
        }

        /// <summary>Drops the queued events, stops the thread and unsubscribes every proxy.</summary>
        public void Terminate()
        {
            List<IBoundProxy> proxies;
            lock (m_lock)
            {
                m_terminated = true;
                m_queue.Clear();
                proxies = new List<IBoundProxy>(m_proxies);
                m_proxies.Clear();
                Monitor.PulseAll(m_lock);
            }
            foreach (IBoundProxy proxy in proxies)
            {
                proxy.Unbind();
            }
        }

        internal void Enqueue(ThreadStart raise)
        {
            lock (m_lock)
            {
                if (m_terminated) return;
                m_queue.Enqueue(raise);
                if (m_worker == null)
                {
                    m_worker = new Thread(new ThreadStart(Deliver));
                    m_worker.IsBackground = true;
                    m_worker.Name = "CMI event queue";
                    m_worker.Start();
                }
                Monitor.PulseAll(m_lock);
            }
        }

        private void Deliver()
        {
            while (true)
            {
                ThreadStart next;
                lock (m_lock)
                {
                    while (!m_terminated && (m_paused || m_queue.Count == 0))
                    {
                        Monitor.Wait(m_lock);
                    }
                    if (m_terminated) return;
                    next = m_queue.Dequeue();
                }
                next();
            }
        }
    }

    /// <summary>
    /// Stands for one event of one object: what the object raises reaches EventReceived through
    /// the manager's queue.
    /// </summary>
    public class EventProxy<T> : EventManager.IBoundProxy where T : EventArgs
    {
        private readonly EventManager m_manager;
        private object m_target;
        private EventInfo m_event;
        private Delegate m_handler;

        public virtual event EventHandler<T> EventReceived;

        internal EventProxy(EventManager manager)
        {
            m_manager = manager;
        }

        internal void Bind(object eventTarget, string eventName)
        {
            EventInfo eventInfo = eventTarget.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (eventInfo == null)
            {
                throw new ArgumentException(eventTarget.GetType().FullName + " has no event " + eventName, "eventName");
            }
            MethodInfo receive = typeof(EventProxy<T>).GetMethod("Receive", BindingFlags.NonPublic | BindingFlags.Instance);
            m_handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, receive);
            eventInfo.GetAddMethod(true).Invoke(eventTarget, new object[] { m_handler });
            m_target = eventTarget;
            m_event = eventInfo;
        }

        void EventManager.IBoundProxy.Unbind()
        {
            if (m_event == null) return;
            m_event.GetRemoveMethod(true).Invoke(m_target, new object[] { m_handler });
            m_event = null;
            m_target = null;
        }

        private void Receive(object sender, T e)
        {
            m_manager.Enqueue(delegate { Raise(sender, e); });
        }

        private void Raise(object sender, T e)
        {
            EventHandler<T> handler = EventReceived;
            if (handler != null) handler(sender, e);
        }
    }
}
