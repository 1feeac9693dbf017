/*
 * Receives CPS object and alert events through a CpsEventQueue and raises them again as typed C#
 * events on one background thread. Farms register by name, and a new farm gets a FarmEventListener
 * built around that same queue. The dispatch thread drops any dequeued event whose farm name is
 * not in the farm map at that moment. Dispatch picks a handler by ObjectType and then EventType,
 * and casts the base args to the matching generic type before raising the event. The farm map is
 * shared between callers and the dispatch thread under its own lock, and Dispose tears down the
 * listeners, then the queue, then waits for the thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Events;

using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Utils.Dispatcher
{
	/// <summary>
	/// Every event below is raised on the dispatch thread, not on the thread that enqueued or
	/// registered anything, so subscribers must handle their own synchronisation.
	/// </summary>
	public class EventDispatcher : IEventDispatcher, IDisposable
	{
		// C# event definitions

		// Object events
		public event EventHandler<CpsEventArgs<App, ObjectAddedEventArgs>>           AppCreated;
		public event EventHandler<CpsEventArgs<App, ObjectDeletedEventArgs>>         AppDeleted;
		public event EventHandler<CpsEventArgs<App, ObjectMovedEventArgs>>           AppMoved;
		public event EventHandler<CpsEventArgs<App, ObjectChangedEventArgs>>         AppUpdated;

		public event EventHandler<CpsEventArgs<AppFolder, ObjectAddedEventArgs>>     AppFolderCreated;
		public event EventHandler<CpsEventArgs<AppFolder, ObjectDeletedEventArgs>>   AppFolderDeleted;
		public event EventHandler<CpsEventArgs<AppFolder, ObjectMovedEventArgs>>     AppFolderMoved;
		public event EventHandler<CpsEventArgs<AppFolder, ObjectChangedEventArgs>>   AppFolderUpdated;

		public event EventHandler<CpsEventArgs<Server, ObjectAddedEventArgs>>        ServerCreated;
		public event EventHandler<CpsEventArgs<Server, ObjectDeletedEventArgs>>      ServerDeleted;
		public event EventHandler<CpsEventArgs<Server, ObjectMovedEventArgs>>        ServerMoved;
		public event EventHandler<CpsEventArgs<Server, ObjectChangedEventArgs>>      ServerUpdated;

		public event EventHandler<CpsEventArgs<ServerFolder, ObjectAddedEventArgs>>  ServerFolderCreated;
		public event EventHandler<CpsEventArgs<ServerFolder, ObjectDeletedEventArgs>> ServerFolderDeleted;
		public event EventHandler<CpsEventArgs<ServerFolder, ObjectMovedEventArgs>>  ServerFolderMoved;
		public event EventHandler<CpsEventArgs<ServerFolder, ObjectChangedEventArgs>> ServerFolderUpdated;

		public event EventHandler<CpsEventArgs<Farm, ObjectChangedEventArgs>>        FarmUpdated;
		/// <summary>
		/// AdminUpdated carries Farm-typed args, because OnAdminChanged casts Admin events to the
		/// same generic type used for farm changes.
		/// </summary>
		public event EventHandler<CpsEventArgs<Farm, ObjectChangedEventArgs>>        AdminUpdated;

		// Alert events
		public event EventHandler<CpsAlertEventArgs>                                 Alerted;

		// Other fields
		private readonly IDictionary<String, FarmEventListener> m_farms = new Dictionary<String, FarmEventListener>();
		/// <summary>
		/// Created once in the constructor and handed to every FarmEventListener, so all farms feed
		/// one queue that a single thread drains.
		/// </summary>
		private readonly CpsEventQueue                          m_eventQueue;
		private readonly Thread                                 m_dispatchThread;


		// Constructors
		public EventDispatcher()
		{
			m_eventQueue = new CpsEventQueue();

			m_dispatchThread = new Thread(this.EventDispatchThreadProc);
			m_dispatchThread.Name = "EventDispatcher";
			m_dispatchThread.IsBackground = true;
			// The thread starts before any farm is registered, and events that arrive before
			// registration are dropped by the name check in the dispatch loop. As a background
			// thread it does not keep the process alive on its own.
			m_dispatchThread.Start();
		}

		// Public methods

		/// <summary>
		/// Enable/disable the event dispatcher
		/// </summary>
		public bool DispatcherSuspended
		{
			// Suspension state lives on the queue itself; the dispatcher keeps no flag of its own.
			get { return m_eventQueue.Suspended; }
			set { m_eventQueue.Suspended = value; }
		}

		/// <summary>
		/// Register a farm with the event dispatcher
		/// </summary>
		/// <param name="farmCmo"></param>
		public void RegisterFarm(FarmCmo farmCmo)
		{
			if (farmCmo == null)
				return;

			// Farms are keyed by Name. Registering the same name again keeps the existing listener
			// and only swaps its FarmCmo. The farm map is shared with the dispatch thread, so every
			// use of it holds its lock.
			lock (m_farms)
			{
				if (m_farms.ContainsKey(farmCmo.Name))
				{
					FarmEventListener farmListener = m_farms[farmCmo.Name];
					farmListener.FarmCmo = farmCmo;
				}
				else
				{
					// The new listener gets the shared queue, which is how its events reach
					// EventDispatchThreadProc.
					this.RegisterFarmListener(new FarmEventListener(farmCmo, m_eventQueue));
				}
			}
		}

        internal void RegisterFarmListener(FarmEventListener farmEventListener)
        {
            // Dictionary.Add throws on a duplicate name, so RegisterFarm checks for one first, and
            // holds the farm map's lock around both.
            m_farms.Add(farmEventListener.FarmCmo.Name, farmEventListener);
        }

		/// <summary>
		/// Remove a farm from the event dispatcher
		/// </summary>
		/// <param name="farmCmo"></param>
		public void UnregisterFarm(FarmCmo farmCmo)
		{
			if (farmCmo == null)
				return;

			lock (m_farms)
			{
				if (m_farms.ContainsKey(farmCmo.Name))
				{
					FarmEventListener farmListener = m_farms[farmCmo.Name];
					// The listener is disposed before its entry is removed, and both happen under
					// the lock, so the dispatch thread never sees a name whose listener is half
					// torn down.
					farmListener.Dispose();
					m_farms.Remove(farmCmo.Name);
				}
			}
		}

		/// <summary>
		/// The event dispatch thread procedure
		/// </summary>
		private void EventDispatchThreadProc()
		{
			while (true)
			{
				// Wait to be notified that an event has been received
				CpsEventArgs changedEvent = m_eventQueue.BlockingDequeue();
				// A null from BlockingDequeue is the loop's exit signal and ends the thread.
				if (changedEvent == null)
					return;

				// The lock covers only the membership check. Handlers run after it is released, so
				// an event checked just before its farm is unregistered can still be delivered.
				lock (m_farms)
				{
					if (!m_farms.ContainsKey(changedEvent.FarmCmo.Name))
						continue;
				}

				// Dispatch the event to all registered clients
				this.DispatchEvent(changedEvent);
			}
		}

		private void DispatchEvent(CpsEventArgs cpsEvent)
		{
			// Any exception from a cast or a subscriber is logged here, and the dispatch loop
			// carries on with the next event. A throwing handler stops the rest of that event's
			// invocation list.
			try
			{
				ServiceManager.Services.Tracer.Discovery.Info("Dispatching " + cpsEvent.Count + " " + cpsEvent.EventType + " event(s) for " + cpsEvent.ObjectType);

				// An ObjectType with no case here is dequeued and silently ignored.
				switch (cpsEvent.ObjectType)
				{
					case CpsObjectType.App:          this.OnAppChanged         (cpsEvent); break;
					case CpsObjectType.AppFolder:    this.OnAppFolderChanged   (cpsEvent); break;
					case CpsObjectType.Server:       this.OnServerChanged      (cpsEvent); break;
					case CpsObjectType.ServerFolder: this.OnServerFolderChanged(cpsEvent); break;
					case CpsObjectType.Farm:         this.OnFarmChanged        (cpsEvent); break;
					case CpsObjectType.Admin:        this.OnAdminChanged       (cpsEvent); break;
					case CpsObjectType.Alert:        this.OnAlerted((CpsAlertEventArgs)cpsEvent); break;
				}
			}
			catch (Exception e)
			{
				ServiceManager.Services.Tracer.Main.Error("Exception in DispatchEvent");
				ServiceManager.Services.Exception.DumpException(e);
			}
		}

		/// <summary>
		/// Each cast assumes the runtime args type matches the ObjectType and EventType pair. A
		/// mismatch throws InvalidCastException, which DispatchEvent catches and logs. An EventType
		/// with no case does nothing.
		/// </summary>
		private void OnAppChanged(CpsEventArgs args)
		{
			switch(args.EventType)
			{
				case CpsEventType.Added:   this.OnAppCreated (( CpsEventArgs<App,ObjectAddedEventArgs>   )args); break;
				case CpsEventType.Deleted: this.OnAppDeleted ( ( CpsEventArgs<App,ObjectDeletedEventArgs> )args); break;
				case CpsEventType.Moved:   this.OnAppMoved   ( ( CpsEventArgs<App,ObjectMovedEventArgs>   )args); break;
				case CpsEventType.Changed: this.OnAppUpdated ( ( CpsEventArgs<App,ObjectChangedEventArgs> )args); break;
			}
		}

		private void OnAppFolderChanged(CpsEventArgs  args)
		{
			switch (args.EventType)
			{
				case CpsEventType.Added:   this.OnAppFolderCreated((CpsEventArgs<AppFolder, ObjectAddedEventArgs>   )args); break;
				case CpsEventType.Deleted: this.OnAppFolderDeleted((CpsEventArgs<AppFolder, ObjectDeletedEventArgs> )args); break;
				case CpsEventType.Moved:   this.OnAppFolderMoved  ((CpsEventArgs<AppFolder, ObjectMovedEventArgs>   )args); break;
				case CpsEventType.Changed: this.OnAppFolderUpdated((CpsEventArgs<AppFolder, ObjectChangedEventArgs> )args); break;
			}
		}

		private void OnServerChanged(CpsEventArgs args)
		{
			switch (args.EventType)
			{
				case CpsEventType.Added:   this.OnServerCreated((CpsEventArgs<Server, ObjectAddedEventArgs>   )args); break;
				case CpsEventType.Deleted: this.OnServerDeleted((CpsEventArgs<Server, ObjectDeletedEventArgs> )args); break;
				case CpsEventType.Moved:   this.OnServerMoved  ((CpsEventArgs<Server, ObjectMovedEventArgs>   )args); break;
				case CpsEventType.Changed: this.OnServerUpdated((CpsEventArgs<Server, ObjectChangedEventArgs> )args); break;
			}
		}

		private void OnServerFolderChanged(CpsEventArgs args)
		{
			switch (args.EventType)
			{
				case CpsEventType.Added:   this.OnServerFolderCreated((CpsEventArgs<ServerFolder, ObjectAddedEventArgs>   )args); break;
				case CpsEventType.Deleted: this.OnServerFolderDeleted((CpsEventArgs<ServerFolder, ObjectDeletedEventArgs> )args); break;
				case CpsEventType.Moved:   this.OnServerFolderMoved  ((CpsEventArgs<ServerFolder, ObjectMovedEventArgs>   )args); break;
				case CpsEventType.Changed: this.OnServerFolderUpdated((CpsEventArgs<ServerFolder, ObjectChangedEventArgs> )args); break;
			}
		}

		/// <summary>
		/// EventType is not checked here: every Farm event is treated as a change.
		/// </summary>
		private void OnFarmChanged(CpsEventArgs args)
		{
			this.OnFarmUpdated((CpsEventArgs<Farm, ObjectChangedEventArgs>)args);
		}

		/// <summary>
		/// Admin events are likewise always treated as changes and use Farm-typed args.
		/// </summary>
		private void OnAdminChanged(CpsEventArgs args)
		{
			this.OnAdminUpdated((CpsEventArgs<Farm, ObjectChangedEventArgs>)args);
		}

		
		// Simple pass through functions

		private void OnAppCreated     (CpsEventArgs<App, ObjectAddedEventArgs>    args) { if (this.AppCreated     != null) this.AppCreated     (this, args); }
		/// <summary>
		/// Each pass-through raises its event only when it has at least one subscriber, with the
		/// dispatcher as sender.
		/// </summary>
		private void OnAppDeleted     (CpsEventArgs<App, ObjectDeletedEventArgs>  args) { if (this.AppDeleted     != null) this.AppDeleted     (this, args); }
		private void OnAppMoved       (CpsEventArgs<App, ObjectMovedEventArgs>    args) { if (this.AppMoved       != null) this.AppMoved       (this, args); }
		private void OnAppUpdated     (CpsEventArgs<App, ObjectChangedEventArgs>  args) { if (this.AppUpdated     != null) this.AppUpdated     (this, args); }

		private void OnAppFolderCreated(CpsEventArgs<AppFolder, ObjectAddedEventArgs>   args) { if (this.AppFolderCreated != null) this.AppFolderCreated(this, args); }
		private void OnAppFolderDeleted(CpsEventArgs<AppFolder, ObjectDeletedEventArgs> args) { if (this.AppFolderDeleted != null) this.AppFolderDeleted(this, args); }
		private void OnAppFolderMoved  (CpsEventArgs<AppFolder, ObjectMovedEventArgs>   args) { if (this.AppFolderMoved   != null) this.AppFolderMoved  (this, args); }
		private void OnAppFolderUpdated(CpsEventArgs<AppFolder, ObjectChangedEventArgs> args) { if (this.AppFolderUpdated != null) this.AppFolderUpdated(this, args); }

		private void OnServerCreated  (CpsEventArgs<Server, ObjectAddedEventArgs>    args) { if (this.ServerCreated  != null) this.ServerCreated  (this, args); }
		private void OnServerDeleted  (CpsEventArgs<Server, ObjectDeletedEventArgs>  args) { if (this.ServerDeleted  != null) this.ServerDeleted  (this, args); }
		private void OnServerMoved    (CpsEventArgs<Server, ObjectMovedEventArgs>    args) { if (this.ServerMoved    != null) this.ServerMoved    (this, args); }
		private void OnServerUpdated  (CpsEventArgs<Server, ObjectChangedEventArgs>  args) { if (this.ServerUpdated  != null) this.ServerUpdated  (this, args); }

		private void OnServerFolderCreated(CpsEventArgs<ServerFolder, ObjectAddedEventArgs>   args) { if (this.ServerFolderCreated != null) this.ServerFolderCreated(this, args); }
		private void OnServerFolderDeleted(CpsEventArgs<ServerFolder, ObjectDeletedEventArgs> args) { if (this.ServerFolderDeleted != null) this.ServerFolderDeleted(this, args); }
		private void OnServerFolderMoved  (CpsEventArgs<ServerFolder, ObjectMovedEventArgs>   args) { if (this.ServerFolderMoved   != null) this.ServerFolderMoved  (this, args); } 
		private void OnServerFolderUpdated(CpsEventArgs<ServerFolder, ObjectChangedEventArgs> args) { if (this.ServerFolderUpdated != null) this.ServerFolderUpdated(this, args); }

		private void OnFarmUpdated (CpsEventArgs<Farm, ObjectChangedEventArgs> args) { if (this.FarmUpdated  != null) this.FarmUpdated (this, args); }
		private void OnAdminUpdated(CpsEventArgs<Farm, ObjectChangedEventArgs> args) { if (this.AdminUpdated != null) this.AdminUpdated(this, args); }

		/// <summary>
		/// Alert args reach this method through a direct cast in DispatchEvent and do not go
		/// through an EventType switch.
		/// </summary>
		private void OnAlerted(CpsAlertEventArgs args) { if (this.Alerted != null) this.Alerted(this, args); }

		// Properties
		internal ThreadState EventQueueState { get { return (m_dispatchThread.ThreadState & (~ThreadState.Background)); } }

		/// <summary>
		/// Counts events waiting in the queue, not events already being dispatched.
		/// </summary>
		internal int QueuedEventCount {get {return m_eventQueue.Count;}}

		// Other methods

		internal void Enqueue(CpsEventArgs changedEvent)
		{
			// Events are queued here from other threads and handled later, in queue order, by the
			// dispatch thread.
			m_eventQueue.Enqueue(changedEvent);
		}

		// IDispose

		protected virtual void Dispose(bool disposing)
		{
			// All cleanup happens in this branch, so the finalizer's Dispose(false) call does no
			// work.
			if (disposing)
			{
				// Dispose of managed resources
				lock (m_farms)
				{
					// Listeners hold the shared queue, so they are disposed before the queue
					// itself.
					foreach (FarmEventListener farmListener in m_farms.Values)
					{
						farmListener.Dispose();
					}
					m_farms.Clear();
				}

				m_eventQueue.Dispose();
				
				// only join if the thread isn't me
				if (Thread.CurrentThread != m_dispatchThread)
				{
					// Join blocks until the dispatch loop returns. When Dispose is called from a
					// subscriber on the dispatch thread, joining itself would never return, so
					// that case skips the wait.
					m_dispatchThread.Join();
				}
          
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Runs only if Dispose() was never called, because Dispose suppresses finalization.
		/// </summary>
		~EventDispatcher()
		{
			this.Dispose(false);
		}

        internal CpsEventQueue EventQueue
        {
            get { return m_eventQueue; }
        }
	}


}
