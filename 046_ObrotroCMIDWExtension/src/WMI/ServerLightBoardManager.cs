using System;
using System.Management;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;
using Obrotro.CMI.DWExtension.Types;

namespace Obrotro.CMI.DWExtension.WMI
{
	/// <summary>
	/// Keeps a live list of a server's metric alarm states. It combines a one-off snapshot call
	/// with a WMI event subscription and orders them by sequence number.
	/// </summary>
	internal class ServerLightBoardManager : WMIBase
	{
		/// <summary>
		/// Result of TestEventSubscription. The non-error values name the cause inferred from an
		/// access-denied result.
		/// </summary>
		public enum EventSubscriptionResult
		{
			UnknownError=0,
			NoError=1,
			HotFixNotInstalled=2,
			UsingLocalUserAccount=3
		}

		public delegate void MetricsChangedEventHandler(object sender, MetricsChangedEventArgs e) ;
		private const string c_ServerLightBoardClass = "ServerMetricLightboardEvent";
		private const string c_MetricsSnapShotFunction = "GetMetricSnapshot";
		private const int PLATFORM_ID_NT	= 500;
		private const int NO_ERROR			= 0;
		private const int ERROR_ACCESS_DENIED = 5;
		private const uint WBEM_E_ACCESS_DENIED = 0x80041003;

		private struct WKSTA_INFO_100 {
			public int      wki100_platform_id;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string   wki100_computername;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string   wki100_langroup;
			public int      wki100_ver_major;
			public int      wki100_ver_minor;
		}

		[DllImport("netapi32.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private static extern int NetWkstaGetInfo([In, MarshalAs(UnmanagedType.LPWStr)] string servername, int level, out IntPtr bufptr); 

		[DllImport("netapi32.dll")] 
		private static extern int NetApiBufferFree(IntPtr buffer);
 
		/// <summary>
		/// Events that arrive while the snapshot is outstanding. They are replayed onto the
		/// snapshot once its sequence number is known.
		/// </summary>
		private ArrayList m_TempMetricSequenceList = new ArrayList();

		private ArrayList m_MetricsList = new ArrayList();
		private ManagementEventWatcher m_MetricEventWatcher;
		private State m_WMIState;
		private event MetricsChangedEventHandler MetricsChanged;

		public ServerLightBoardManager(string serverName) : base(serverName)
		{
		}
		/// <summary>
		/// m_WMIState is set to ConnectedWaiting before the worker starts, so early events are
		/// buffered rather than dropped. The watcher and snapshot run on a background thread, which
		/// keeps the remote connection off the caller's thread.
		/// </summary>
		public void StartMetricReader(MetricsChangedEventHandler eventHandler)
		{
			MetricsChanged += eventHandler;
			m_WMIState = State.ConnectedWaiting;

			WqlEventQuery query = new WqlEventQuery(c_EventQuery);
			m_MetricEventWatcher = new ManagementEventWatcher(m_WmiScope, query);
			m_MetricEventWatcher.EventArrived+= new EventArrivedEventHandler(MetricSubscriptionEventReply);
			
			Thread thread = new Thread(new ThreadStart(LigthBoardReaderThreadWorker));
			thread.IsBackground = true;
			thread.Start();
		}
		/// <summary>
		/// The handler is removed first, so this caller gets no more notifications. Stop and
		/// dispose then run on a background thread.
		/// </summary>
		public void StopMetricReader(MetricsChangedEventHandler eventHandler)
		{
			MetricsChanged -= eventHandler;
			Thread thread = new Thread(new ThreadStart(StopLightBoardReaderThreadWorker));
			thread.IsBackground = true;
			thread.Start();
		}
		public void LigthBoardReaderThreadWorker()
		{
			try
			{
				// The watcher starts before the snapshot is requested, so changes made in between
				// arrive as events and are buffered.
				m_MetricEventWatcher.Start();
				ManagementOperationObserver observer = new ManagementOperationObserver();
				observer.ObjectReady+= new ObjectReadyEventHandler(ReadMetricsSnapShotAsyncReply);
				ManagementClass metricClass = new ManagementClass(m_WmiScope,m_Path,null);
				metricClass.InvokeMethod(observer, c_MetricsSnapShotFunction, null, null);
			}
			catch (Exception e)
			{
				DecodeException(e,ref m_WMIState, ref m_LastError, ref m_ExceptionMessage);
				// A failed start is reported as a non-full change, with the current list and the
				// decoded error.
				OnMetricsChanged(new MetricsChangedEventArgs(m_MetricsList,false,m_WMIState, m_LastError, m_ExceptionMessage));
			}
		}
		public void StopLightBoardReaderThreadWorker()
		{
			if (m_MetricEventWatcher != null)
			{
				try
				{
					m_MetricEventWatcher.Stop();
				}
				catch (Exception)
				{
					// someone has beaten us to it
				}
				finally
				{
					// Runs even when Stop throws, so the watcher is always disposed.
					m_MetricEventWatcher.Dispose(); 
				}
			}
		}

		private void ReadMetricsSnapShotAsyncReply(object sender, ObjectReadyEventArgs e)
		{
			lock (this)
			{
				bool isFullMetricSetEvent = true;
				ArrayList sequenceMetricList = ReadMetrics(e.NewObject, false, ref isFullMetricSetEvent);
				
				/*
				 * Fix for bug # A7203 and DCSC-43533
				 *
				 * There is a possibility that when the user first starts the Dw web console, 
				 * before we have even processed the response for the GetMetrics() we may receive 
				 * events for the metrics that could change the state of those metrics. Those events 
				 * would have their own sequence number that is always higher than the one that was 
				 * received in the response for the GetMetrics().
				 * So if we extract the alarm state of a metric from this response we might end up 
				 * erasing the update the we received for that metric through some Metric
				 * Subscription event.
				 * To fix this, we just store the update received from metric subscriptions which
				 * come before this response was processed and store it in a latest to oldest list.
				 * Later after we have processed the response because we then know the seq number
				 * of the response, we go through the list that stores all the updated events received
				 * before the GetMetrics() and filter out the updates that will happen due to those
				 * events.
				 */
				if( sequenceMetricList.Count>0
					&& m_TempMetricSequenceList.Count > 0)
				{
				   // Every entry of one reply carries the same sequence number, so the first
				   // stands for the whole snapshot. Example: with a snapshot at 10, buffered
				   // events at 11 and 12 override its alarm states, and one at 9 is ignored.
				   ulong u64SequenceNum = ((MetricCounterState)sequenceMetricList[0]).SequenceNumber;
				   foreach( MetricCounterState mc in m_TempMetricSequenceList )
				   {
					   if( u64SequenceNum < mc.SequenceNumber )
					   {
							foreach( MetricCounterState mcs in sequenceMetricList )
							{
						      if( mcs.CounterEquals(mc) )
						      {
						 	    mcs.MetricAlarm.State = mc.MetricAlarm.State;
						 	    break;
						      }
							}
					   }
				   }
					m_TempMetricSequenceList.Clear();
				}

				// Only a clean wait becomes MetricsValid. An error state stays, and later events
				// are then not applied.
				if (m_WMIState == State.ConnectedWaiting)
					m_WMIState = State.MetricsValid;
				
				m_MetricsList.Clear();
				m_MetricsList.AddRange(sequenceMetricList);
				// The snapshot is always reported as a full set.
				OnMetricsChanged(new MetricsChangedEventArgs(m_MetricsList,true,m_WMIState, m_LastError, m_ExceptionMessage));
			}
		}
		private void MetricSubscriptionEventReply(object sender, EventArrivedEventArgs e)
		{
			lock (this)
			{
				if (e.NewEvent.ClassPath.ClassName.Equals(c_ServerLightBoardClass))
				{
					bool isFullMetricSetEvent = false;
					ArrayList sequenceMetricList = ReadMetrics(e.NewEvent,true, ref isFullMetricSetEvent);
					if( sequenceMetricList.Count > 0)
					{ 
					   if(m_WMIState == State.ConnectedWaiting)//So the snapshot hasnt completed ...store out of sequence events in a seperate list that will later be processed
					   {
					      m_TempMetricSequenceList.AddRange(sequenceMetricList);
					   }
					   else if(m_WMIState == State.MetricsValid)
						{
							// Events not newer than the current list are ignored. With an empty
							// list the current value is 0, so any event above 0 applies.
							ulong u64NewSequenceNum = ((MetricCounterState)sequenceMetricList[0]).SequenceNumber;
							ulong u64CurrentSequenceNum = 0;
							if (m_MetricsList.Count>0)
							{
								u64CurrentSequenceNum = ((MetricCounterState)m_MetricsList[0]).SequenceNumber;
							}

							if( u64NewSequenceNum > u64CurrentSequenceNum )
							{
								// A full-set event replaces the list. Otherwise only counters
								// already in the list get the new alarm state, and unknown
								// counters are skipped.
								if(isFullMetricSetEvent)
								{
									m_MetricsList.Clear();
									m_MetricsList.AddRange(sequenceMetricList);
								}
								else
								{
									foreach(MetricCounterState mc in sequenceMetricList)
									{
										foreach(MetricCounterState mcs in m_MetricsList)
										{
											if(mcs.CounterEquals(mc))
											{
												mcs.MetricAlarm.State = mc.MetricAlarm.State;
												break;
											}
										}
									}
								}
								// Listeners receive the event's own entries, not the merged list.
								OnMetricsChanged(new MetricsChangedEventArgs(sequenceMetricList,isFullMetricSetEvent,m_WMIState, m_LastError, m_ExceptionMessage));
							}
						}
					}
				}
			} // lock (this)
		}
		/// <summary>
		/// Converts a snapshot reply or subscription event into entries that share one sequence
		/// number. On any error it sets m_WMIState and returns an empty list. Only snapshot replies
		/// are checked for ReturnValue, and a snapshot always counts as a full set.
		/// </summary>
		private ArrayList ReadMetrics(ManagementBaseObject wmiData, bool isSubscriptionEvent, ref bool fullSet)
		{
			ArrayList metricList = new ArrayList();
			ulong sequenceNum = 0;
			uint metricLength = 0;

			try
			{
				if (!isSubscriptionEvent)
					m_LastError					= (uint) wmiData["ReturnValue"];
				else
					m_LastError						= 0;

				if (m_LastError != 0)
				{
					m_WMIState = State.ImaError;
					return metricList;
				}

				sequenceNum						= (ulong) wmiData["Sequence"];
				metricLength					= (uint) wmiData["NumberMetrics"];
				Array objectNames				= wmiData["ObjectNames"] as Array;
				Array counterNames				= wmiData["CounterNames"] as Array;
				Array instanceNames				= wmiData["InstanceNames"] as Array;
				Array alarmStates				= wmiData["AlarmStates"] as Array;

				if (isSubscriptionEvent)
					fullSet = (bool) wmiData["Full"];
				else
					fullSet = true;

				// The four arrays are parallel, so any length mismatch rejects the whole reply. A
				// missing array throws and is decoded below.
				if ((metricLength != objectNames.Length) || 
					(metricLength != counterNames.Length) ||
					(metricLength != instanceNames.Length) || 
					(metricLength != alarmStates.Length)) 
				{
					m_WMIState = State.WmiDataError;
					return metricList;
				}

				for (int i=0; i<metricLength; i++)
				{
					MetricCounterState metricCounter = new MetricCounterState(objectNames.GetValue(i) as string,
													 counterNames.GetValue(i) as string,
													 instanceNames.GetValue(i) as string,
													 (uint) alarmStates.GetValue(i),
													 sequenceNum);
					metricList.Add(metricCounter);
				}
			}
			catch(Exception e) 
			{
				DecodeException(e,ref m_WMIState, ref m_LastError, ref m_ExceptionMessage);
			}
			return metricList;
		}
		protected virtual void OnMetricsChanged(MetricsChangedEventArgs e)
		{
			if (MetricsChanged != null)	
				MetricsChanged(this, e);
		}

		/// <summary>
		/// Returns the NetWkstaGetInfo result code. isW2K is true only for platform id 500 with
		/// version 5.0.
		/// </summary>
		private int GetServerIsW2K(out bool isW2K)
		{
			isW2K = false;
			int res = 0;

			try
			{
				IntPtr buffPtr = new System.IntPtr();
				// Level 100 selects the WKSTA_INFO_100 layout marshalled below.
				res = NetWkstaGetInfo(m_WmiScope.Path.Server, 100, out buffPtr);
				if(res == 0) 
				{ 
					WKSTA_INFO_100 wksta_info = (WKSTA_INFO_100)Marshal.PtrToStructure(buffPtr,typeof(WKSTA_INFO_100));
					isW2K = (wksta_info.wki100_platform_id == PLATFORM_ID_NT &&
							 wksta_info.wki100_ver_major == 5 && 
							 wksta_info.wki100_ver_minor == 0);
				}
				NetApiBufferFree(buffPtr);
			}
			catch(Exception e) 
			{
				throw e;
			}
			
			return res;
		}
		/// <summary>
		/// Only servers that GetServerIsW2K flags are probed further, and any other readable server
		/// reports NoError. Access denied while the machine name equals the user domain name is
		/// reported as a local-account problem.
		/// </summary>
		public EventSubscriptionResult TestEventSubscription()
		{
			// First find out if the server is Windows2000
			bool isW2K;
			int res = GetServerIsW2K(out isW2K);
			if( res == NO_ERROR) 
			{
				if( isW2K ) 
				{
					DwTrace.WriteLine("TestStaticFunctionCallForPermissions on server:"+m_WmiScope.Path.Server);
					// The snapshot method must succeed before the event subscription is tried.
					EventSubscriptionResult staticFunctionCallErrorCode = TestStaticFunctionCallForPermissions();
					if(staticFunctionCallErrorCode == EventSubscriptionResult.NoError) 
					{
						return TestLightboardEventSubscription();
					} 
					return staticFunctionCallErrorCode;
				}
				
				return EventSubscriptionResult.NoError;
			} 
			else if(res == ERROR_ACCESS_DENIED && Environment.MachineName.Equals(Environment.UserDomainName)) {
				return EventSubscriptionResult.UsingLocalUserAccount;
			}
			// if you cant get it from Server stop lightboard reader try everything with a client
			return EventSubscriptionResult.UnknownError;
		}

		/// <summary>
		/// Starts and stops a throwaway watcher. AccessDenied from the subscription is reported as
		/// HotFixNotInstalled, and other ManagementException codes as UnknownError.
		/// </summary>
		private EventSubscriptionResult TestLightboardEventSubscription()
		{
			WqlEventQuery query = new WqlEventQuery(c_EventQuery);
			ManagementEventWatcher watcher = new ManagementEventWatcher(m_WmiScope, query);
			watcher.EventArrived+= new EventArrivedEventHandler(DummySubscriptionEventReply);
			try
			{
				watcher.Start();
				watcher.Stop();
				return EventSubscriptionResult.NoError;
			}
			catch (ManagementException e) 
			{
				if(e.ErrorCode.Equals(ManagementStatus.AccessDenied)) 
				{
					return EventSubscriptionResult.HotFixNotInstalled;
				}
			}
			finally {
				try {
					watcher.Dispose();
					watcher = null;
				} catch {}
			}
			// if you cant get it from Server stop lightboard reader try everything with a client
			return EventSubscriptionResult.UnknownError;
		}

		private void DummySubscriptionEventReply(object sender, EventArrivedEventArgs e)
		{
			//Eat the event
		}

		/// <summary>
		/// Calls the snapshot method synchronously with the method timeout. Access denied under a
		/// local account, whether returned or thrown, gives UsingLocalUserAccount, and any other
		/// failure gives UnknownError.
		/// </summary>
		private EventSubscriptionResult TestStaticFunctionCallForPermissions()
		{
			ManagementClass metricClass = new ManagementClass(m_WmiScope,m_Path,null);
			try
			{
				InvokeMethodOptions options = new InvokeMethodOptions();
				options.Timeout = new TimeSpan(0,0, m_MethodInvokeTimeOut);
				ManagementBaseObject result = metricClass.InvokeMethod(c_MetricsSnapShotFunction,null,options);;
				uint lastError	= (uint) result["ReturnValue"];
				if (lastError != 0) 
				{
					if(lastError == WBEM_E_ACCESS_DENIED &&
						Environment.MachineName.Equals(Environment.UserDomainName)) {
						return EventSubscriptionResult.UsingLocalUserAccount;
					}
					return EventSubscriptionResult.UnknownError;
				}

				return EventSubscriptionResult.NoError;
			}
			catch (ManagementException e)
			{
				if (e.ErrorCode == ManagementStatus.AccessDenied && Environment.MachineName.Equals(Environment.UserDomainName)) {
					return EventSubscriptionResult.UsingLocalUserAccount;
				}
			}
			catch (UnauthorizedAccessException) {
				if(Environment.MachineName.Equals(Environment.UserDomainName)) {
					return EventSubscriptionResult.UsingLocalUserAccount;
				}
			}
			catch (Exception e)
			{
				DwTrace.Exception(e);
			}
			finally {
				try {
					metricClass.Dispose();
					metricClass = null;
				} catch {}
			}
			return EventSubscriptionResult.UnknownError;
		}
	}
}
