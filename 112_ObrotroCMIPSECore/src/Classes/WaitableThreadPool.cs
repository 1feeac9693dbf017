using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.Classes
{
/// <summary>
/// Represents a thread pool that has a waitable handle 
/// </summary>
///
/// <remarks> 2/19/2007. </remarks>
public class WaitableThreadPool
{
	/// <summary> The synchronize instance object. </summary>
	private object m_syncInstanceObject = new object();
	/// <summary> The scale factor. </summary>
	private static int m_scaleFactor = 25;

	/// <summary> The pool threads. </summary>
	private static List<ThreadPoolThread> m_poolThreads = new List<ThreadPoolThread>();

	/// <summary> The pending items. </summary>
	private static Queue<UserWorkItem> m_pendingItems = new Queue<UserWorkItem>();

	/// <summary> The synchronize pending object. </summary>
	private static object m_syncPendingObject = new object();

	/// <summary> Gets the maximum threads. </summary>
	///
	/// <value> The maximum threads. </value>
	private static int MaxThreads
	{
		// Cap on pool threads, e.g. ScaleFactor 25 on 4 processors gives 100. The thread list and
		// queue are static, so the cap is shared by every instance.
		get { return WaitableThreadPool.ScaleFactor * Environment.ProcessorCount; }
	}

	/// <summary> The count. </summary>
	private int m_count;

	/// <summary> Gets the exception. </summary>
	///
	/// <value> The exception. </value>
	private System.Exception Exception
	{
		get { return m_exception; }
		set { m_exception = value; }
	}
	/// <summary> The exception. </summary>
	private System.Exception m_exception;
	/// <summary> Gets or sets the scale factor. </summary>
	///
	/// <value> The scale factor. </value>
	public static int ScaleFactor
	{
		get { return m_scaleFactor; }
		set { m_scaleFactor = value; }
	}

	/// <summary> Waits the pool to comlete the executing threads. </summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	///
	/// <exception cref="TargetInvocationException"> Thrown when a Target Invocation error condition
	/// occurs. </exception>
	public void Wait()
	{
		lock (m_syncInstanceObject)
		{
			// Loops because a wake-up does not prove the count reached zero. m_count covers only
			// this instance's items, so work queued by other instances is not waited for.
			while (m_count > 0)
				Monitor.Wait(m_syncInstanceObject);

			// The last callback exception is rethrown wrapped. It is reset first, so later Wait
			// calls on this instance throw only for new failures.
			if (Exception != null)
			{
				System.Exception callbackException = Exception;
				Exception = null;
				throw new TargetInvocationException(callbackException);
			}
		}
	}

	/// <summary> Queue user work item. </summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	///
	/// <param name="callBack"> The call back. </param>
	///
	/// <returns> true if it succeeds, false if it fails. </returns>
	public bool QueueUserWorkItem(WaitCallback callBack)
	{
		return QueueUserWorkItem(callBack, null);
	}

	/// <summary> Queues a user work item and increments the pending items queue. </summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	///
	/// <param name="callBack"> The call back. </param>
	/// <param name="state">	The state. </param>
	///
	/// <returns> true if it succeeds, false if it fails. </returns>
	public bool QueueUserWorkItem(WaitCallback callBack, object state)
	{
		// Counted before the item is queued, so a concurrent Wait cannot see zero while the item
		// is still pending.
		Increment();

		Monitor.Enter(m_syncPendingObject);
		try
		{
			// A thread is added only below the cap and only when no thread is idle. At the cap,
			// items wait in the queue for an existing thread.
			if (m_poolThreads.Count < MaxThreads)
			{
				bool threadExists = false;
				foreach (ThreadPoolThread poolThread in m_poolThreads)
				{
					if (poolThread.Busy == false)
					{
						threadExists = true;
						break;
					}
				}

				if (threadExists == false)
				{
					ThreadPoolThread poolThread = new ThreadPoolThread();
					m_poolThreads.Add(poolThread);

					Tracer.Main.Info("Threadpool size is now " + m_poolThreads.Count);
				}

			}

			m_pendingItems.Enqueue(new UserWorkItem(this, callBack, state));
			// Wakes one idle thread blocked on the queue.
			Monitor.Pulse(m_syncPendingObject);
		}
		finally
		{
			Monitor.Exit(m_syncPendingObject);
		}

		// Always true; the item is queued even when no new thread was started.
		return true;
	}

	/// <summary> Executes the given callBack and decrements the pending items queue. </summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	///
	/// <param name="callBack"> [in,out] The call back. </param>
	/// <param name="state">	[in,out] The state. </param>
	private void Execute(WaitCallback callBack, object state)
	{
		try
		{
			callBack(state);
		}
		catch (System.Exception ex)
		{
			// When several callbacks fail, only the last exception is kept.
			Exception = ex;
		}
		finally
		{
			// In finally so that a failing callback still lets Wait finish.
			Decrement();
		}
	}

	/// <summary> Increments the thread pool. that contains the executing threads.</summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	private void Increment()
	{
		lock (m_syncInstanceObject)
		{
			m_count++;
		}
	}

	/// <summary> Decrements the thread pool that contains the executing threads.</summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	private void Decrement()
	{
		lock (m_syncInstanceObject)
		{
			m_count--;

			// PulseAll wakes every thread blocked in Wait once the count reaches zero.
			if (m_count == 0)
				Monitor.PulseAll(m_syncInstanceObject);
		}
	}

	/// <summary> Thread pool thread. </summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	private class ThreadPoolThread
	{
		/// <summary> true to busy. </summary>
		private bool m_busy;
		/// <summary> Thread Of The Pool. </summary>
		private Thread m_thread;

		/// <summary> Initializes a new instance of the ThreadPoolThread class. </summary>
		///
		/// <remarks> 2/19/2007. </remarks>
		public ThreadPoolThread()
		{
			// new Thread creates a foreground thread by default, so a running item keeps the
			// process alive. An idle thread ends after its 5 second timeout.
			m_thread = new Thread(Start);
			m_thread.Start();
		}

		/// <summary> Starts this object. </summary>
		///
		/// <remarks> 2/19/2007. </remarks>
		private void Start()
		{
			while (true)
			{
				UserWorkItem workItem;

				lock (m_syncPendingObject)
				{
					// Busy is changed under the same lock QueueUserWorkItem holds while scanning
					// for an idle thread.
					Busy = false;
					while (m_pendingItems.Count < 1)
					{
						// Monitor.Wait returns false on timeout. A thread idle for 5 seconds
						// removes itself from the pool and exits.
						if (Monitor.Wait(m_syncPendingObject, 5000) == false)
						{
							m_poolThreads.Remove(this);
							Tracer.Main.Info("Threadpool size is now " + m_poolThreads.Count);
							return;
						}
					}

					workItem = m_pendingItems.Dequeue();
					Busy = true;
				}

				// Runs outside the lock so other threads can take items meanwhile.
				workItem.Execute();
			}
		}

		/// <summary> Gets or sets a value indicating whether this object is busy. </summary>
		///
		/// <value> true if busy, false if not. </value>
		public bool Busy
		{
			get { return m_busy; }
			private set { m_busy = value; }
		}
	}

	/// <summary> User work item. </summary>
	///
	/// <remarks> 2/19/2007. </remarks>
	private class UserWorkItem
	{
		/// <summary> The thread pool instance. </summary>
		private WaitableThreadPool m_threadPoolInstance;

		/// <summary> Initializes a new instance of the UserWorkItem class. </summary>
		///
		/// <remarks> 2/19/2007. </remarks>
		///
		/// <param name="threadPoolInstance">	[in,out] The thread pool instance. </param>
		/// <param name="callback">				[in,out] The callback. </param>
		/// <param name="state">				[in,out] The state. </param>
		public UserWorkItem(WaitableThreadPool threadPoolInstance, WaitCallback callback, object state)
		{
			m_threadPoolInstance = threadPoolInstance;
			m_callback = callback;
			m_state = state;
		}

		/// <summary> Executes this object. </summary>
		///
		/// <remarks> 2/19/2007. </remarks>
		public void Execute()
		{
			// Runs through the owning pool so the count and any exception land on the instance
			// that queued the item.
			m_threadPoolInstance.Execute(m_callback, m_state);
		}

		/// <summary> The callback. </summary>
		private WaitCallback m_callback;
		/// <summary> The state. </summary>
		private object m_state;
	}
}
}
