/*
 * Fetches a metric's history and its yellow and red thresholds from a server over WMI, using two
 * asynchronous requests, and reports both through one callback. GetHistoricalMetricData starts the
 * GetGraphData method call first and starts the configuration query only if that call started.
 * Both observers feed the same MetricGraphReplyHandler, which sorts each returned object by class
 * name and stores either the axes or the thresholds. The handler counts completions and, after the
 * second one, settles the final state and invokes the delegate. If a request fails to start, the
 * delegate is called at once with null axes and -1 thresholds.
 */
using System;
using System.Management;

namespace Obrotro.CMI.DWExtension.WMI
{
	internal class MetricGraphManager : WMIBase
	{
		public delegate void MetricGraphDataReplyDelegate(Array xAxis,Array yAxis,double yellow,double red, uint settings, State state,uint errorCode,string errorMessage);
		private const string c_MetricConfigQuery	 = "SELECT * FROM Server_Metric_Configuration";
		private const string c_MetricConfigClass     = "Server_Metric_Configuration";
		private const string c_MetricsGraphFunction  = "GetGraphData";

		public MetricGraphManager(string serverName) : base(serverName)
		{
		}

		public void GetHistoricalMetricData(Types.MetricCounter metricCounter, MetricGraphDataReplyDelegate graphDelegate)
		{
			MetricGraphReplyHandler replyHandler = new MetricGraphReplyHandler(metricCounter, graphDelegate);

			State state = ReadHistoricalMetricValuesAsync(metricCounter, replyHandler);
			if(state == State.ConnectedWaiting){
				state = ReadMetricThresholdsAsync(replyHandler);
			}

			if(state != State.ConnectedWaiting) {
				// The error details come from the base fields that DecodeException filled while
				// the failed request was being started.
				graphDelegate(null,null,-1,-1, 0, state, m_LastError, m_ExceptionMessage);
			}
		}

		private State ReadHistoricalMetricValuesAsync(Types.MetricCounter metricCounter, MetricGraphReplyHandler replyHandler)
		{
			State state = State.Unconnected;
			ObjectGetOptions options = new ObjectGetOptions();
			// TimeSpan(0,0,n) reads as hours, minutes and seconds, so the timeout is
			// m_ObjectGetTimeOut seconds.
			options.Timeout = new TimeSpan(0,0, m_ObjectGetTimeOut);
			ManagementClass metricClass = new ManagementClass(m_WmiScope, m_Path, options);
			ManagementOperationObserver observer = new ManagementOperationObserver();
			observer.ObjectReady += new ObjectReadyEventHandler(replyHandler.ReplyHandler);
			observer.Completed += new CompletedEventHandler(replyHandler.DataCompleted);

			try {
				object[] functionParams = new object[]{
													 metricCounter.Object,
													  metricCounter.Counter,
													  metricCounter.Instance
												  };

				// Arguments go in the order Object, Counter, Instance. The call returns right
				// away, and its results arrive later through the observer.
				metricClass.InvokeMethod(observer, c_MetricsGraphFunction, functionParams);
				state = State.ConnectedWaiting;
			}
			catch(Exception e) {
				// The state stays Unconnected unless DecodeException changes it through the ref
				// parameter.
				DecodeException(e, ref state, ref m_LastError, ref m_ExceptionMessage);
			}
			return state;
		}

		private State ReadMetricThresholdsAsync(MetricGraphReplyHandler replyHandler)
		{
			State state = State.Unconnected;
			// Selects every Server_Metric_Configuration instance. ReadMetricConfigData keeps
			// thresholds only from the row that matches the counter.
			SelectQuery uvQuery = new SelectQuery(c_MetricConfigQuery);
			ManagementObjectSearcher query = new ManagementObjectSearcher(m_WmiScope,uvQuery);
			ManagementOperationObserver observer = new ManagementOperationObserver();
			observer.ObjectReady += new ObjectReadyEventHandler(replyHandler.ReplyHandler);
			observer.Completed += new CompletedEventHandler(replyHandler.DataCompleted);

			try {
				query.Get(observer);
				state = State.ConnectedWaiting;
			}
			catch(Exception e) {
				DecodeException(e, ref state, ref m_LastError, ref m_ExceptionMessage);
			}
			return state;
		}

		private class MetricGraphReplyHandler
		{
			private Types.MetricCounter m_MetricCounter;
			private MetricGraphDataReplyDelegate m_ReplyDelegate;

			/// <summary>
			/// Any error state set here stops ReplyHandler from reading more objects. It also
			/// reaches the callback unchanged, because only ConnectedWaiting is ever upgraded.
			/// </summary>
			private State m_State = State.ConnectedWaiting;
			private int m_ReplyCount = 0;
			/// <summary>
			/// These are the handler's own error fields, and they are reported in the final
			/// callback.
			/// </summary>
			protected uint m_LastError = 0;
			protected string m_ExceptionMessage = "";
			private Array m_xAxis;
			private Array m_yAxis;
			/// <summary>
			/// -1 marks a threshold that was never read. If both are still -1 at the end, the
			/// result is WmiDataError.
			/// </summary>
			private double m_YellowThreshold       = -1;
			private double m_RedThreshold          = -1;
			private uint m_Settings;

			public MetricGraphReplyHandler(Types.MetricCounter metricCounter, MetricGraphDataReplyDelegate metricGraphDelegate)
			{
				m_MetricCounter = metricCounter;
				m_ReplyDelegate = metricGraphDelegate;
			}

			public void ReplyHandler(object sender, ObjectReadyEventArgs e)
			{
				if (m_State == State.ConnectedWaiting)
				{
					// Configuration query rows carry the Server_Metric_Configuration class. Any
					// other object is treated as the output parameters of GetGraphData.
					if (e.NewObject.ClassPath.ClassName.Equals(c_MetricConfigClass))
					{
						ReadMetricConfigData(e.NewObject);
					} else {
						ReadGraphData(e.NewObject);
					}
				}
			}

			public void DataCompleted(object sender, CompletedEventArgs e)
			{
				// Serialises the count and the state checks, so the two completions cannot both
				// skip the final report or both trigger it.
				lock (this)
				{
					m_ReplyCount++;

					if (e.Status != ManagementStatus.NoError)
					{
						m_LastError = (uint) e.Status;
						m_State = State.WmiDataError;
					}

					// For example, if the graph call completes first, the count becomes 1 and
					// nothing is reported. When the query completes, the count reaches 2 and the
					// delegate fires once.
					if(m_ReplyCount == 2) {

						if(m_YellowThreshold == -1 && m_RedThreshold == -1) {
							m_State = State.WmiDataError;
						} else {
							// Only a still-waiting state becomes MetricsValid, so an earlier
							// ImaError or WmiDataError wins.
							if (m_State == State.ConnectedWaiting)
								m_State = State.MetricsValid;
						}

						m_ReplyDelegate(m_xAxis, m_yAxis, m_YellowThreshold, m_RedThreshold, m_Settings, m_State, m_LastError, m_ExceptionMessage);
					}
				}
			}

			private void ReadMetricConfigData(ManagementBaseObject mbo)
			{
				try {
					string metricObject		  = mbo.Properties["ObjectName"].Value as string;
					string metricCounter      = mbo.Properties["CounterName"].Value as string;

					// Only Object and Counter are compared; Instance is not, so every instance of
					// a counter uses the same thresholds.
					if(m_MetricCounter.Object.Equals(metricObject) && m_MetricCounter.Counter.Equals(metricCounter)) {
						// If a property has an unexpected type, the cast throws, and the catch
						// below turns this into WmiDataError.
						m_YellowThreshold  = (double)mbo.Properties["YellowThreshold"].Value;
						m_RedThreshold     = (double)mbo.Properties["RedThreshold"].Value;
						m_Settings         = (uint)mbo.Properties["Settings"].Value;
					}
				} catch {
					m_State = State.WmiDataError;
				}
			}

			private void ReadGraphData(ManagementBaseObject mbo)
			{
				try {
					// A non-zero ReturnValue from GetGraphData gives ImaError and leaves both axes
					// null.
					m_LastError			        = (uint) mbo["ReturnValue"];
					if( m_LastError != 0x000 ) {
						m_State = State.ImaError;
						return;
					}
				
					uint numPoints				= (uint) mbo["numPoints"];
					m_xAxis			            = mbo["plotTimes"] as Array;
					m_yAxis					    = mbo["plotValues"] as Array;

					// For example, if numPoints is 10 but plotTimes holds 9 entries, the state
					// becomes WmiDataError. A null array throws on Length, and the catch turns
					// this into WmiDataError too.
					if(numPoints != m_xAxis.Length || numPoints != m_yAxis.Length) {
						m_State = State.WmiDataError;
					}
				} catch {
					m_State = State.WmiDataError;
				}
			}
		}
	}
}
