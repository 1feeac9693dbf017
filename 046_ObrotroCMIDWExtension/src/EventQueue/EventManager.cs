using System;
using System.Collections.Generic;
using System.Threading;

namespace Obrotro.CMI.DWExtension.EventQueue
{
    /// <summary>
    /// Event received arguments.
    /// </summary>
    public class EventReceivedEventArgs : EventArgs
    {
        private Object eventSender;
        private EventArgs eventArgs;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EventReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The event args.</param>        
        public EventReceivedEventArgs( Object eventSender, EventArgs eventArgs)
        {
            this.eventSender = eventSender;
            this.eventArgs = eventArgs;
        }
        
        /// <summary>
        /// Gets the event sender.
        /// </summary>
        /// <value>The event sender.</value>
        public Object EventSender
        {
            get {  return this.eventSender; }
        }
        
	    /// <summary>
	    /// Gets the event args.
	    /// </summary>
	    /// <value>The event args.</value>
        public EventArgs EventArgs
        {
            get {  return eventArgs; }
        }
    }

    /// <summary>
    /// A centralized location to deal with adding events handlers to events on CMI objects.  CMI events are not serialized
    /// by default which means that if the CMI object that raises the event is call it's GUI methods from the event thread it
    /// will deadlock on the main GUI thread as the while the event is firing the main thread is blocked waiting for the event
    /// to be completed.  This can happen due to deadlock abortion when a call into a COM object is made from one thread then
    /// .NET delays marshalling the call into the calling thread.
    /// So how do we use this class, simply instead of doing
    /// eventSource.EventHandlerName += new EventHandler&lt;EventArgType&gt;( MethodInEventReceiver ); do
    /// 
    /// EventProxy&lt; EventArgType & gt; eventProxy = eventManager.CreateEventProxy&lt; EventArgType & gt;( eventSourceObject, &quot;EventHandlerName&quot; ) ;
    /// eventProxy.EventReceived += new EventProxy&lt;EventArgType&gt;
    /// </summary>
    public class EventManager
    {    
        /// <summary>
        /// Set only by Terminate and never cleared. Once set, CreateEventProxy hands out inert
        /// proxies and EventProxyDelegate drops incoming events.
        /// </summary>
        bool isTerminated;
        bool useQueue = true;

        /// <summary>
        /// Lock around checking if queue processing thread is allocated.
        /// </summary>
        object processThreadCreateLock = new Object();

        /// <summary>
        /// The lock around checking the eventQueue, useQueue and paused.
        /// </summary>
        object eventQueueLock = new Object();
		Queue<QueuedEvent> eventQueue = new Queue<QueuedEvent>();

        bool isPaused;
        /// <summary>
        /// These are AutoResetEvents, so a wait that consumes a Set resets it. Several Sets made
        /// before the worker waits count as one wake-up.
        /// </summary>
        AutoResetEvent pauseQueueEvent = new AutoResetEvent(false);
        AutoResetEvent unpauseQueueEvent = new AutoResetEvent(false);
        AutoResetEvent terminateQueueEvent = new AutoResetEvent(false);
        AutoResetEvent processQueueEvent = new AutoResetEvent(false);

        WaitHandle[] waitHandles;
        /// <summary>
        /// The order must match the indexes filled in the constructor, because WaitForAnyEvent maps
        /// the index from WaitHandle.WaitAny back onto these values. None means nothing was
        /// signalled.
        /// </summary>
        enum WaitHandles { Process, Pause, Unpause, Terminate, None }

		private class QueuedEvent
        {
            private BaseEventProxy proxy;
            private EventReceivedEventArgs eventReceivedEventArgs;
            
            public QueuedEvent(BaseEventProxy proxy, EventReceivedEventArgs receivedArgs)
            {
                this.proxy = proxy;
                this.eventReceivedEventArgs = receivedArgs;
            }

            public EventReceivedEventArgs WrappedEventArgs
            {
                get { return eventReceivedEventArgs; }
            }

			public void Raise()
			{
				this.proxy.RaiseEvent( this.eventReceivedEventArgs );
			}
		}

        /// <summary>
        /// Returned after termination. It ignores subscriptions and raises nothing, so callers
        /// still get a usable object. It is not added to proxyCache.
        /// </summary>
        private class NullEventProxy<T> : EventProxy<T> where T : EventArgs
        {
            public NullEventProxy() : base(delegate(Object sender, EventReceivedEventArgs e) { })
            {}

            public override event EventHandler<T> EventReceived
            {
                add { }
                remove { }
            }

            protected override void OnRaiseEvent(EventReceivedEventArgs e)
            {}

            protected override void OnUnsubscribe()
            {}
        }

        private Thread queueProcessorThread = null;

        List<BaseEventProxy> proxyCache = new List<BaseEventProxy>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EventManager" /> class.
        /// </summary>
        public EventManager()
        {
            // WaitAny returns the lowest signalled index. A pending Process signal therefore wins
            // over Pause and Terminate in WaitForAnyEvent, and Process checks for those itself
            // between events.
            this.waitHandles = new WaitHandle[4];
            this.waitHandles[(int)WaitHandles.Process] = processQueueEvent;
            this.waitHandles[(int)WaitHandles.Pause] = pauseQueueEvent;
            this.waitHandles[(int)WaitHandles.Unpause] = unpauseQueueEvent;
            this.waitHandles[(int)WaitHandles.Terminate] = terminateQueueEvent;            
        }

        public bool IsTerminated
        {
            get { return isTerminated; }
        }

        /// <summary>
        /// Creates an event proxy.  This binds an event on a CLR object to a method on this object using reflection.  This is done
        /// so that the event handlers can be called from a known thread so that GUI operation can be performed inside the event handler.
        /// </summary>
        /// <typeparam name="T"> The type of the event to handle.</typeparam>
        /// <param name="eventTarget">The event target.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <returns>An event proxy to handle that event.</returns>
        public EventProxy<T> CreateEventProxy<T>( object eventTarget, string eventName )
            where T : EventArgs
        {
            // proxyCache is also the lock that orders creation against Terminate. A proxy is
            // either created before Terminate and unsubscribed by it, or replaced by a null proxy.
            lock (proxyCache)
            {

                if ( isTerminated )
                {
                    return new NullEventProxy<T>();
                }

                
                EventProxy<T> proxy = new EventProxy<T>(EventProxyDelegate);
                proxy.BindEvent(eventTarget, eventName);

                proxyCache.Add(proxy);

                return proxy;
            }
        }

        /// <summary>
        /// Pauses the event queuing.
        /// </summary>
        public void Pause()
        {
            lock (this.eventQueueLock)
            {
                this.isPaused = true;
            }
            // The flag decides whether EventProxyDelegate signals the worker. The event stops a
            // worker that is already draining the queue, between two events.
            this.pauseQueueEvent.Set();
        }

        /// <summary>
        /// Unpauses the event queue, automatically starting the queue processing again.
        /// </summary>
        public void Unpause()
        {
            lock (this.eventQueueLock)
            {
                this.isPaused = false;
            }

            this.unpauseQueueEvent.Set();
        }

        /// <summary>
        /// After this, new events are raised at once on the thread that fires them. With flush set,
        /// queued events are discarded; otherwise they stay queued until the worker next processes.
        /// </summary>
        public void StopQueue( bool flush )
		{
			lock ( this.eventQueueLock )
			{
				this.useQueue = false;
                if (flush)
                {
                    this.eventQueue.Clear();
                }
			}
		}

        public void StartQueue()
		{
			lock ( this.eventQueue )
			{
				this.useQueue = true;
			}

            // Will Automatically process events if not paused.
            this.processQueueEvent.Set();
		}

		public void Flush()
		{
			lock ( this.eventQueueLock )
			{
				this.eventQueue.Clear();
			}
		}

        public void Terminate()
        {
            lock (this.proxyCache)
            {
                this.isTerminated = true;

                // The worker is created on the first event, so there may be none to signal.
                if ( queueProcessorThread != null && queueProcessorThread.IsAlive )
                {
                    this.terminateQueueEvent.Set();
                }
                foreach (BaseEventProxy proxy in this.proxyCache)
                {
                    proxy.Unsubscribe();
                }
            }
        }

		internal void EventProxyDelegate(object sender, EventReceivedEventArgs e)
        {
            if (!isTerminated)
            {
                // Create a new thread to process the event queue if one hasn't been for the life of the event manager.
                lock ( this.processThreadCreateLock )
                {
                    // Created at most once for the manager's life and never replaced, even after
                    // it exits on Terminate.
                    if ( queueProcessorThread == null )
                    {
                        queueProcessorThread = new Thread(new ThreadStart(ProcessQueue));
                        // Background, so a worker blocked in WaitAny does not keep the process
                        // alive.
                        queueProcessorThread.IsBackground = true;
                        queueProcessorThread.Start();
                    }
                }

                bool useQ;
                bool paused;

                // Both flags are read in the same lock as the enqueue. A concurrent Pause or
                // StopQueue then applies wholly before or wholly after this event.
                lock ( this.eventQueueLock )
                {
                    useQ = this.useQueue;
                    paused = this.isPaused;
					if (useQ)
					{
						// Queue the event, it will either be processed as parts of the thread's processing (unpause, etc.) or
						// through an explicit signal.
						QueuedEvent q = new QueuedEvent(sender as BaseEventProxy, e);

						this.eventQueue.Enqueue(q);
					}
                }
                
                // If queuing is turned off fire the event immediately in this thread, there is nothing else queued to be causing the object proxied
                // to have been added in the wrong order.
				if (!useQ)
				{
                    (sender as BaseEventProxy).RaiseEvent(e);
				}
                // Otherwise if the queue isn't paused, signal that an event is ready for processing.
                else if (!paused)
                {
                    this.processQueueEvent.Set();
                }
            }
        }

        void ProcessQueue()
		{
            WaitHandles result;
			// The loop ends only on Terminate. An Unpause with no Pause before it matches no case
			// and just waits again.
			while ((result = WaitForAnyEvent()) != WaitHandles.Terminate)
			{
				switch (result)
				{
                case WaitHandles.Process:
                    result = Process();
                    break;
                }
                // A Pause, whether signalled or consumed while processing, waits here. While
                // paused, a Process signal stays set and is consumed on a later pass. Events
                // queued meanwhile remain in the queue.
                while (result == WaitHandles.Pause)
                {
                    result = WaitForUnpauseOrTerminate();
                    if (result == WaitHandles.Unpause)
                    {
                        result = Process();
                    }
                }
                if (result == WaitHandles.Terminate)
                {
                    return;
                }
			}
		}

        private WaitHandles WaitForPauseOrTerminate()
        {
            // Check to see if the thread is supposed to pause or terminate.
            // This uses a zero timeout since these may have been signalled
            // already and we don't want them to block.
            if (this.terminateQueueEvent.WaitOne(0, false))
            {
                return WaitHandles.Terminate;
            }
            else if (this.pauseQueueEvent.WaitOne(0, false) )
            {
                return WaitHandles.Pause;
            }
            return WaitHandles.None;
        }

        /// <summary>
        /// Called to pause the event queue ... when the queue is
        /// paused this will wait until it is unpaused again.
        /// </summary>
        private WaitHandles WaitForUnpauseOrTerminate()
        {            
            // Index 0 is unpause; if both are signalled, WaitAny reports unpause.
            if (WaitHandle.WaitAny(new WaitHandle[] { this.unpauseQueueEvent, this.terminateQueueEvent}) == 0)
            {
                return WaitHandles.Unpause;
            }
            else { return WaitHandles.Terminate; }
        }

        private WaitHandles WaitForAnyEvent()
        {
            switch (WaitHandle.WaitAny(this.waitHandles))
            {
                case 0: return WaitHandles.Process;
                case 1: return WaitHandles.Pause;
                case 2: return WaitHandles.Unpause;
                case 3: return WaitHandles.Terminate;
                default: return WaitHandles.None;
            }
        }
        
        
        /// <summary>
        /// Called to process the event queue ... the event queue will be processed until there are
        /// no more entries on the queue.
        /// </summary>
        private WaitHandles Process()
		{
			// Each event is dequeued under the lock but raised outside it. Handlers can therefore
			// queue more events or call Pause or StopQueue without blocking on the lock. Example:
			// with 3 queued and no pause, three events are raised and the loop stops when count
			// reads 0.
			WaitHandles result;
            int count;
            do
            {
                {
                    QueuedEvent eventToProcess = null;

                    lock( this.eventQueueLock )
                    {
                        // Something could have cleared the queue while this thread was processing and it already being signalled, so check.
                        if ( this.eventQueue.Count > 0 )
                        {
                            eventToProcess = this.eventQueue.Dequeue();
                        }

                        // count is read after the dequeue, so an empty queue gives one pass that
                        // raises nothing.
                        count = this.eventQueue.Count;
                    }
                    
                    if (eventToProcess != null)
                    {
                        eventToProcess.Raise();
                    }
                }

                // A zero-timeout check after every event, so Pause or Terminate takes effect
                // between events and leaves the rest queued.
                if ((result = WaitForPauseOrTerminate()) != WaitHandles.None)
				{
					return result;
				}
            } while (count > 0);
			return WaitHandles.None;
		}
	}
}
