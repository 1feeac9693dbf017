/*
 * Converts monitoring settings between SDK objects and COM interop structs for XML serialization,
 * and runs two kinds of live metric monitoring over a farm's RM connection. The wrapper structs
 * copy fields in from COM structs or SDK objects and build COM structs back out;
 * MetricConfigurationWrapper packs its boolean alert options into one int bit field.
 * ServerMetricCollector subscribes a set of servers and metrics, then a background thread polls at
 * the refresh interval and raises Update with one entry per server. ServerMetricMonitor starts a
 * server track graph and forwards the farm's MetricUpdate events whose graph id matches its own.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.Events;

namespace Obrotro.CpsSdk.Monitoring
{
	#region MetricIdWrapper struct - used for serializing MetricId
	/// <summary>
	/// Serializable form of a COM metric id; the two conversion directions are meant to round-trip
	/// the object, counter, instance and all-instances values.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public struct MetricIdWrapper
	{
		[XmlAttribute("Object")]
		public string	 obj;
		[XmlAttribute("Counter")]
		public string	counter;
		[XmlAttribute("Instance")]
		public string	instance;
		/// <summary>
		/// Stored as a .NET bool here, while the COM struct holds a variant bool; the constructor
		/// and ConstructMetricIdStruct convert between them through ComUtil.
		/// </summary>
		[XmlAttribute("AllInstances")]
		public bool allInstance;

		public MetricIdWrapper(SMACOMPIA.COMMetricID metricId)
		{
			this.obj	  = metricId.objectName;
			this.counter  = metricId.counterName;
			this.instance = metricId.instanceName;
			// The COM field is a variant bool, not a .NET bool, so it goes through ComUtil rather
			// than being assigned directly.
			this.allInstance = ComUtil.FromVariantBool(metricId.allInstances);
		}

		/// <summary>
		/// Builds a fresh COM struct on each call, so changes to the returned struct do not feed
		/// back into this wrapper.
		/// </summary>
		public SMACOMPIA.COMMetricID ConstructMetricIdStruct()
		{
			SMACOMPIA.COMMetricID newStruct = new SMACOMPIA.COMMetricID();

			newStruct.objectName   = this.obj;
			newStruct.counterName  = this.counter;
			newStruct.instanceName = this.instance;
			newStruct.allInstances = ComUtil.ToVariantBool(this.allInstance);

			return newStruct;
		}
	}
	#endregion


	#region MetricConfigurationWrapper struct - used for serializing Metrics
	/// <summary>
	/// Serializable form of a server metric's alert configuration: two thresholds, a script path,
	/// the metric id and a private flags word that every boolean property reads and writes.
	/// </summary>
	[XmlRoot("ServerPerformanceMetric")]
	[CLSCompliant(false)]
	[ComVisible(false)]
	public struct MetricConfigurationWrapper
	{
		/// <summary>
		/// Bit masks for the flags word, each a distinct power of two, so any combination can be
		/// set or cleared without disturbing the others.
		/// </summary>
		private struct MetricConfigFlags
		{
			public const int SERVER_METRIC_INCREMENTAL         = 1;
			public const int SERVER_METRIC_HISTORICAL_LOCAL    = 2;
			public const int SERVER_METRIC_HISTORICAL_COMMON   = 4;
			public const int SERVER_METRIC_EXEC_SCRIPT_RED     = 8;
			/// <summary>
			/// This bit has inverted meaning in GenerateConsoleAlerts: when it is set the property
			/// reads false.
			/// </summary>
			public const int SERVER_METRIC_NO_CONFIGURATION    = 16;
			public const int SERVER_METRIC_G_Y_EMAIL			= 32;
			public const int SERVER_METRIC_R_Y_EMAIL			= 64;
			public const int SERVER_METRIC_Y_R_EMAIL			= 128;
			public const int SERVER_METRIC_Y_G_EMAIL			= 256;
			public const int SERVER_METRIC_R_G_EMAIL			= 512;
			public const int SERVER_METRIC_G_R_EMAIL			= 1024;
			public const int SERVER_METRIC_G_Y_SNMP				= 2048;
			public const int SERVER_METRIC_R_Y_SNMP				= 4096;
			public const int SERVER_METRIC_Y_R_SNMP				= 8192;
			public const int SERVER_METRIC_Y_G_SNMP				= 16384;
			public const int SERVER_METRIC_R_G_SNMP				= 32768;
			public const int SERVER_METRIC_G_R_SNMP				= 65536;
			public const int SERVER_METRIC_G_Y_SMS				= 131072;
			public const int SERVER_METRIC_R_Y_SMS				= 262144;
			public const int SERVER_METRIC_Y_R_SMS				= 524288;
			public const int SERVER_METRIC_Y_G_SMS				= 1048576;
			public const int SERVER_METRIC_R_G_SMS				= 2097152;
			public const int SERVER_METRIC_G_R_SMS				= 4194304;
			public const int SERVER_METRIC_OFFLINE_ALERTS		= 8388608;
		}

		[XmlElement("RedThreshold")]
		public ThresholdWrapper red;
		[XmlElement("YellowThreshold")]
		public ThresholdWrapper yellow;
		/// <summary>
		/// Not serialized directly because it is private; the public boolean properties are the
		/// only way to see or change it, and ConstructMetricConfigurationStruct passes it to COM as
		/// uint.
		/// </summary>
		private int flags;
		[XmlElement("ScriptPath")]
		public string scriptPath;
	    [XmlElement("MetricId")]
		public MetricIdWrapper metricId;

        /// <summary>
        /// Gives a new metric with zero thresholds and periods, an empty script path and only
        /// HISTORICAL_LOCAL set; since the NO_CONFIGURATION bit is clear, GenerateConsoleAlerts
        /// reads true and every other flag property reads false.
        /// </summary>
        public MetricConfigurationWrapper(string obj, string counter, string instance)
        {
            this.metricId.obj = obj;
            this.metricId.counter = counter;
            this.metricId.instance = instance;
            this.metricId.allInstance = false;

            this.red = new ThresholdWrapper(0.0, new TimeSpan(0));
            this.yellow = new ThresholdWrapper(0.0, new TimeSpan(0));
            this.flags = MetricConfigFlags.SERVER_METRIC_HISTORICAL_LOCAL;
            this.scriptPath = "";
        }

		public MetricConfigurationWrapper(SMACOMPIA.COMMetricConfiguration metricConfig)
		{
			// The COM flags are uint; the cast keeps the bit pattern, so every bit, including ones
			// no property covers, survives a round trip through
			// ConstructMetricConfigurationStruct.
			this.flags   = (int) metricConfig.flags;
			this.metricId = new MetricIdWrapper(metricConfig.metricID);
			this.red	  = new ThresholdWrapper(metricConfig.red);
			this.yellow   = new ThresholdWrapper(metricConfig.yellow);
			this.scriptPath = metricConfig.scriptPath;
		}

        /// <summary>
        /// Throws ArgumentNullException for a null metric; otherwise it rebuilds the flags word
        /// from the metric's alerting and storage settings.
        /// </summary>
        public MetricConfigurationWrapper(ServerPerformanceMetric metric)
        {
            if (metric == null)
            {
                throw new ArgumentNullException("metric");
            }

            this.metricId.obj = metric.Object;
            this.metricId.counter = metric.Counter;
            this.metricId.instance = metric.Instance;
            this.metricId.allInstance = metric.AllInstances;

            this.red = new ThresholdWrapper(metric.Alerting.Thresholds.Red.Value, metric.Alerting.Thresholds.Red.Period);
            this.yellow = new ThresholdWrapper(metric.Alerting.Thresholds.Yellow.Value, metric.Alerting.Thresholds.Yellow.Period);
            this.scriptPath = metric.Alerting.RedScript;

            // Flags must be cleared before the property setters below run, since each setter only
            // ORs in or masks out its own bits and would otherwise leave stray bits from the
            // default struct value.
            this.flags = 0;
            this.ThresholdsIncremental = metric.Alerting.Thresholds.PoorPerformanceIndicatedByHighValues;
            this.GenerateConsoleAlerts = metric.Alerting.ConsoleAlertsEnabled;
            this.GenerateOffLineNotifications = metric.Alerting.OfflineAlerts.Enabled;
            this.ExecuteScriptOnTransitionToRed = metric.Alerting.RunScriptOnTransitionUpToRed;
            this.StoreDataInSummaryDatabase = metric.Storage.StoreInSummaryDatabase;

            // The up-to-red and down-to-green setters also set a second bit, so for example
            // EmailOnTransitionUpToRed = true sets both Y_R_EMAIL (64) and G_R_EMAIL (1024),
            // adding 1088 to flags.
            this.EmailOnTransitionUpToYellow = metric.Alerting.OfflineAlerts.TransitionUpToYellow.SendEmail;
            this.EmailOnTransitionUpToRed = metric.Alerting.OfflineAlerts.TransitionUpToRed.SendEmail;
            this.EmailOnTransitionDownToYellow = metric.Alerting.OfflineAlerts.TransitionDownToYellow.SendEmail;
            this.EmailOnTransitionDownToGreen = metric.Alerting.OfflineAlerts.TransitionDownToGreen.SendEmail;

            this.SmsOnTransitionUpToYellow = metric.Alerting.OfflineAlerts.TransitionUpToYellow.SendSms;
            this.SmsOnTransitionUpToRed = metric.Alerting.OfflineAlerts.TransitionUpToRed.SendSms;
            this.SmsOnTransitionDownToYellow = metric.Alerting.OfflineAlerts.TransitionDownToYellow.SendSms;
            this.SmsOnTransitionDownToGreen = metric.Alerting.OfflineAlerts.TransitionDownToGreen.SendSms;

            this.SnmpOnTransitionUpToYellow = metric.Alerting.OfflineAlerts.TransitionUpToYellow.SendSnmp;
            this.SnmpOnTransitionUpToRed = metric.Alerting.OfflineAlerts.TransitionUpToRed.SendSnmp;
            this.SnmpOnTransitionDownToYellow = metric.Alerting.OfflineAlerts.TransitionDownToYellow.SendSnmp;
            this.SnmpOnTransitionDownToGreen = metric.Alerting.OfflineAlerts.TransitionDownToGreen.SendSnmp;
        }

		public SMACOMPIA.COMMetricConfiguration ConstructMetricConfigurationStruct()
		{
			SMACOMPIA.COMMetricConfiguration newStruct = new SMACOMPIA.COMMetricConfiguration();

			newStruct.flags = (uint) this.flags;
			newStruct.metricID = this.metricId.ConstructMetricIdStruct();
			newStruct.red = this.red.ConstructThresholdStruct();
			newStruct.yellow = this.yellow.ConstructThresholdStruct();
			newStruct.scriptPath = this.scriptPath;

			return newStruct;
		}

		/// <summary>
		/// Each setter ORs the mask in when true and ANDs with its complement when false, then
		/// assigns the result back to flags; the getter tests the bit with a bitwise AND.
		/// </summary>
		public bool ThresholdsIncremental
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_INCREMENTAL) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_INCREMENTAL : this.flags &= ~MetricConfigFlags.SERVER_METRIC_INCREMENTAL; }
		}

		/// <summary>
		/// Inverted flag: true clears NO_CONFIGURATION and false sets it, so with flags = 16 this
		/// reads false and with flags = 0 it reads true.
		/// </summary>
		public bool GenerateConsoleAlerts
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_NO_CONFIGURATION) <= 0); }
			set { this.flags = value ? this.flags &= ~MetricConfigFlags.SERVER_METRIC_NO_CONFIGURATION : this.flags |= MetricConfigFlags.SERVER_METRIC_NO_CONFIGURATION; }
		}

		public bool GenerateOffLineNotifications
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_OFFLINE_ALERTS) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_OFFLINE_ALERTS : this.flags &= ~MetricConfigFlags.SERVER_METRIC_OFFLINE_ALERTS; }
		}

		public bool ExecuteScriptOnTransitionToRed
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_EXEC_SCRIPT_RED) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_EXEC_SCRIPT_RED : this.flags &= ~MetricConfigFlags.SERVER_METRIC_EXEC_SCRIPT_RED; }
		}

		public bool StoreDataInSummaryDatabase
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_HISTORICAL_COMMON) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_HISTORICAL_COMMON : this.flags &= ~MetricConfigFlags.SERVER_METRIC_HISTORICAL_COMMON; }
		}

		public bool EmailOnTransitionUpToYellow
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_G_Y_EMAIL) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_G_Y_EMAIL : this.flags &= ~MetricConfigFlags.SERVER_METRIC_G_Y_EMAIL; }
		}
		/// <summary>
		/// Setting this writes both the yellow-to-red and green-to-red bits, but the getter reads
		/// only the yellow-to-red bit (64).
		/// </summary>
		public bool EmailOnTransitionUpToRed
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_Y_R_EMAIL) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_Y_R_EMAIL | MetricConfigFlags.SERVER_METRIC_G_R_EMAIL : this.flags &= ~(MetricConfigFlags.SERVER_METRIC_Y_R_EMAIL | MetricConfigFlags.SERVER_METRIC_G_R_EMAIL); }
		}
		public bool EmailOnTransitionDownToYellow
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_R_Y_EMAIL) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_R_Y_EMAIL : this.flags &= ~MetricConfigFlags.SERVER_METRIC_R_Y_EMAIL;	 }
		}
		/// <summary>
		/// Setting this writes both the yellow-to-green and red-to-green bits; the getter reads
		/// only the yellow-to-green bit (256).
		/// </summary>
		public bool EmailOnTransitionDownToGreen
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_Y_G_EMAIL) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_Y_G_EMAIL | MetricConfigFlags.SERVER_METRIC_R_G_EMAIL : this.flags &= ~(MetricConfigFlags.SERVER_METRIC_Y_G_EMAIL | MetricConfigFlags.SERVER_METRIC_R_G_EMAIL); }
		}

		public bool SmsOnTransitionUpToYellow
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_G_Y_SMS) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_G_Y_SMS : this.flags &=  ~MetricConfigFlags.SERVER_METRIC_G_Y_SMS; }
		}
		/// <summary>
		/// Same two-bit pattern as the email property: the setter covers Y_R_SMS and G_R_SMS, while
		/// the getter reads only Y_R_SMS.
		/// </summary>
		public bool SmsOnTransitionUpToRed
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_Y_R_SMS) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_Y_R_SMS | MetricConfigFlags.SERVER_METRIC_G_R_SMS : this.flags &= ~(MetricConfigFlags.SERVER_METRIC_Y_R_SMS | MetricConfigFlags.SERVER_METRIC_G_R_SMS); }
		}
		public bool SmsOnTransitionDownToYellow
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_R_Y_SMS) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_R_Y_SMS : this.flags &= ~MetricConfigFlags.SERVER_METRIC_R_Y_SMS; }
		}
		/// <summary>
		/// The setter covers Y_G_SMS and R_G_SMS together; the getter reads only Y_G_SMS.
		/// </summary>
		public bool SmsOnTransitionDownToGreen
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_Y_G_SMS) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_Y_G_SMS | MetricConfigFlags.SERVER_METRIC_R_G_SMS : this.flags &= ~(MetricConfigFlags.SERVER_METRIC_Y_G_SMS | MetricConfigFlags.SERVER_METRIC_R_G_SMS); }
		}

		public bool SnmpOnTransitionUpToYellow
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_G_Y_SNMP) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_G_Y_SNMP : this.flags &= ~MetricConfigFlags.SERVER_METRIC_G_Y_SNMP; }
		}
		/// <summary>
		/// The setter covers Y_R_SNMP and G_R_SNMP together; the getter reads only Y_R_SNMP.
		/// </summary>
		public bool SnmpOnTransitionUpToRed
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_Y_R_SNMP) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_Y_R_SNMP | MetricConfigFlags.SERVER_METRIC_G_R_SNMP : this.flags &= ~(MetricConfigFlags.SERVER_METRIC_Y_R_SNMP | MetricConfigFlags.SERVER_METRIC_G_R_SNMP); }
		}
		public bool SnmpOnTransitionDownToYellow
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_R_Y_SNMP) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_R_Y_SNMP : this.flags &= ~MetricConfigFlags.SERVER_METRIC_R_Y_SNMP; }
		}
		/// <summary>
		/// The setter covers Y_G_SNMP and R_G_SNMP together; the getter reads only Y_G_SNMP.
		/// </summary>
		public bool SnmpOnTransitionDownToGreen
		{
			get { return ((this.flags & MetricConfigFlags.SERVER_METRIC_Y_G_SNMP) > 0); }
			set { this.flags = value ? this.flags |= MetricConfigFlags.SERVER_METRIC_Y_G_SNMP | MetricConfigFlags.SERVER_METRIC_R_G_SNMP : this.flags &= ~(MetricConfigFlags.SERVER_METRIC_Y_G_SNMP | MetricConfigFlags.SERVER_METRIC_R_G_SNMP); }
		}
	}
	#endregion

	#region IgnoredProcessesWrapper struct - used for serializing IgnoredProcesses
	/// <summary>
	/// Serializable snapshot of the ignored-process settings, holding the two lists as ArrayLists
	/// so XmlSerializer can write them as arrays.
	/// </summary>
	[Serializable]
	[XmlRoot("IgnoredProcesses")]
	[ComVisible(false)]
	public struct IgnoredProcessesWrapper
	{
		public bool IgnoreSystemProcesses;
		public bool IgnoreRecommendedProcesses;
		[XmlArray()]
		public ArrayList AdditionalProcesses;
		[XmlArray()]
		public ArrayList RecommendedProcesses;

        /// <summary>
        /// Throws ArgumentNullException for null; each list is copied into a new ArrayList, so
        /// later changes to the source lists do not show up in this snapshot.
        /// </summary>
        public IgnoredProcessesWrapper(IgnoredProcesses ignoredProcesses)
        {
            if (ignoredProcesses == null)
            {
                throw new ArgumentNullException("ignoredProcesses");
            }

            this.IgnoreSystemProcesses = ignoredProcesses.IgnoreSystemProcesses;
            this.IgnoreRecommendedProcesses = ignoredProcesses.IgnoreRecommendedProcesses;
            this.RecommendedProcesses = new ArrayList(ignoredProcesses.RecommendedProcesses);
            this.AdditionalProcesses = new ArrayList(ignoredProcesses.AdditionalProcesses);
        }
	}
	#endregion

	#region MetricSummaryScheduleWrapper struct - used for serializing Summary Schedule
	/// <summary>
	/// Serializable form of a summary schedule, one int per weekday, each produced by
	/// ScheduleDay.ToInt from the schedule's Days lookup.
	/// </summary>
	[XmlRoot("MetricSummarySchedule")]
	[Serializable]
	[ComVisible(false)]
	public struct MetricSummaryScheduleWrapper
	{
		public int Monday;
		public int Tuesday;
		public int Wednesday;
		public int Thursday;
		public int Friday;
		public int Saturday;
		public int Sunday;

		/// <summary>
		/// Throws ArgumentNullException for null; the schedule's Days lookup must have an entry for
		/// every one of the seven days.
		/// </summary>
		public MetricSummaryScheduleWrapper(MetricSummarySchedule schedule)
		{
            if (schedule == null)
            {
                throw new ArgumentNullException("schedule");
            }

			this.Monday    = ScheduleDay.ToInt(schedule.Days[DayOfWeek.Monday]);
			this.Tuesday   = ScheduleDay.ToInt(schedule.Days[DayOfWeek.Tuesday]);
			this.Wednesday = ScheduleDay.ToInt(schedule.Days[DayOfWeek.Wednesday]);
			this.Thursday  = ScheduleDay.ToInt(schedule.Days[DayOfWeek.Thursday]);
			this.Friday    = ScheduleDay.ToInt(schedule.Days[DayOfWeek.Friday]);
			this.Saturday  = ScheduleDay.ToInt(schedule.Days[DayOfWeek.Saturday]);
			this.Sunday    = ScheduleDay.ToInt(schedule.Days[DayOfWeek.Sunday]);
		}
	}
	#endregion


	#region MetricId - Used for identifying a metric
	/// <summary>
	/// MetricId class is just a holder for the identification fields of a metric
	/// </summary>
	public class MetricId
	{
 		private string m_object;
		private string m_counter;
		private string m_instance;
 	
		/// <summary>
		/// Immutable holder for a metric's identity; values are stored as given, with no null or
		/// empty checks.
		/// </summary>
		public MetricId(string obj, string counter, string instance)
		{
			m_object	 = obj;
			m_counter	 = counter;
			m_instance	 = instance;
		}

        /// <summary>
        /// Uses String.Empty as the instance, for counters that have no instance.
        /// </summary>
        public MetricId(string obj, string counter)
            : this(obj, counter, String.Empty)
        {

        }

		public string Object
		{
			get { return m_object; }
		}

		public string Counter
		{
			get { return m_counter; }
		}

		public string Instance
		{
			get { return m_instance; }
		}
	}
	#endregion

	#region ServerMetricCollector
	/// <summary>
	/// ServerMetricCollectorUpdateEventArgs
	/// </summary>
	public class ServerMetricCollectorUpdateEventArgs : EventArgs
	{
		/// <summary>
		/// The update collection is stored as handed in and exposed through Updates without
		/// copying.
		/// </summary>
		private ServerMetricCollectorUpdateCollection m_Updates;

		internal ServerMetricCollectorUpdateEventArgs(ServerMetricCollectorUpdateCollection updates)
		{
			m_Updates = updates;
		}

		public ServerMetricCollectorUpdateCollection Updates
		{
			get { return m_Updates; }
		}
    }

	/// <summary>
	/// ServerMetricCollector class
	/// </summary>
	/// <remarks>
	/// Provides support for polling (IMA/RM) metric values for a collection of machines
	/// </remarks>
	public class ServerMetricCollector
	{
		/// <summary>
		/// event delegate required for creation of .NET Events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void ServerMetricCollectorUpdateEventHandler(object sender, ServerMetricCollectorUpdateEventArgs e);

		/// <summary>
		/// Private event over the same delegate field as Update, but it serializes on the instance
		/// monitor through MethodImplOptions.Synchronized rather than on m_EventLock.
		/// </summary>
		event ServerMetricCollectorUpdateEventHandler m_Update
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_updateHandler += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_updateHandler = (ServerMetricCollectorUpdateEventHandler) Delegate.Remove(this.m_updateHandler, value);
			}
		}

		/// <summary>
		/// The Update event signals the collection of metric update responses from the machines in the collection 
		/// </summary>
		public event ServerMetricCollectorUpdateEventHandler Update
		{
			// Add and remove take m_EventLock, which OnServerCollectionMetricUpdate also holds
			// while calling handlers, so subscribing or unsubscribing from another thread waits
			// until any current raise has finished.
			add
			{
				lock (m_EventLock)
				{
					this.m_updateHandler += value;
				}
			}

			remove
			{
				lock (m_EventLock)
				{
					this.m_updateHandler -= value;
				}
			}
		}

		#region Private Members
		/// <summary>
		/// Result code placed in every metric value of servers that the subscription reported as
		/// inaccessible; see BuildUpdate.
		/// </summary>
		private const int	IMA_RESULT_ACCESS_DENIED			= unchecked((int)0x80000016);
		/// <summary>
		/// Milliseconds the worker waits before its first fetch and again after a successful
		/// reconnect.
		/// </summary>
		private const int	METRIC_PROPEGATION_DELAY			= 5000;
		private const int	DEFAULT_REFRESH_INTERVAL_MINUTES	= 1;
		/// <summary>
		/// Milliseconds Stop waits for the worker thread to exit before giving up with a
		/// TimeoutException.
		/// </summary>
		private const int	METRIC_THREAD_TEARDOWN_TIMEOUT		= 5000;

 		private ServerMetricCollectorUpdateEventHandler	m_updateHandler;    //please use accessors: m_Update, Update

		private FarmConnection			m_farmConnection;
		/// <summary>
		/// Subscribe removes inaccessible servers from this collection, so after Start it holds
		/// only servers whose values come back from the subscription.
		/// </summary>
		private ServerCollection		m_servers;				//servers in need of metrics
		private ServerCollection		m_serversWithoutAccess;	//servers that we don't have access to  
		private MetricIdCollection		m_metrics;

		/// <summary>
		/// Bounded by the setter to 1..35791 minutes, because the worker sleeps for this value
		/// times 60000 ms as an int.
		/// </summary>
		private uint					m_refreshIntervalMinutes = DEFAULT_REFRESH_INTERVAL_MINUTES;	

		// IMA Metric subscription info
		private uint					m_hostid;
		/// <summary>
		/// Subscription ids filled in by Subscribe and then used for every fetch and for the
		/// unsubscribe call.
		/// </summary>
		private ulong					m_subsid; 

		// Thread management
		private Thread					m_collectorThread;		
		/// <summary>
		/// Set true by Start under m_Lock and cleared by the worker thread as it exits, which is
		/// how Stop knows the thread has finished.
		/// </summary>
		private bool					m_collecting;

		// First time fetch
		private bool					m_firstUpdate;

		// synchronization members
		private object					m_Lock		= new object(); 
		/// <summary>
		/// Guards the handler delegate both while it is being changed and while it is being raised.
		/// </summary>
		private object					m_EventLock	= new object(); 
		#endregion

		#region constructor / destructor
		// internal constructor 
		internal ServerMetricCollector(ServerCollection servers, FarmConnection farmConnection)
		{
			// The server collection is kept by reference rather than copied, so Subscribe removes
			// inaccessible servers from the caller's collection.
			m_servers		 = servers;
			m_metrics		 = new MetricIdCollection();
			m_farmConnection = farmConnection;
			m_firstUpdate	 = true;
			m_serversWithoutAccess = new ServerCollection();
		}

		// Abort the collector thread incase Dispose Stop() has not been called
		~ServerMetricCollector()
		{
			try
			{
				// Aborts the worker if it is still alive when the collector is finalized; any
				// exception from the abort is swallowed, since nothing can catch it in a
				// finalizer.
				if (m_collectorThread != null)
				{
					m_collectorThread.Abort();
				}
			}
			catch {};
		}
		#endregion

		public MetricIdCollection Metrics
		{
			// The getter returns the live collection, so callers add metrics to it directly before
			// calling Start.
			[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
            get { return m_metrics; }
		} 

		public bool IsStarted
		{
			get { return m_collecting; }
		}

		public int	RefreshIntervalInMinutes
		{
			get
			{
				return (int) m_refreshIntervalMinutes;
			}
 
			set
			{
                // The upper bound keeps the sleep length in range: 35791 × 60000 = 2,147,460,000
                // ms fits in an int, while 35792 × 60000 = 2,147,520,000 would overflow.
                if (value > 0 && value <= 35791)
				{
				// The interval is passed to the subscription, so it cannot change while collection
				// is running; an out-of-range value raises ArgumentException whether or not
				// collection is running.
				if(IsStarted)
				{
						throw new System.InvalidOperationException(LocalisedStrings.GetString("ERROR_METRICCOLLECTOR_ALREADY_STARTED"));
					}
					else
				{
						m_refreshIntervalMinutes = (uint) value;
					}
				}
				else
				{
					throw new ArgumentException(LocalisedStrings.GetString("ERROR_METRICCOLLECTOR_INVALID_REFRESHINTERVAL"));
			}
		}
		}

		/// <summary>
		/// Does nothing if collection is already running; with no metrics it throws
		/// InvalidOperationException before subscribing.
		/// </summary>
		public void Start()
		{
			lock (m_Lock)
			{
				if (false == m_collecting)
				{
					if (m_metrics.Count==0)
					{
						throw new System.InvalidOperationException(LocalisedStrings.GetString("ERROR_METRICCOLLECTOR_STARTED_NO_METRICS"));
					}

					// Subscribe runs before the flag and the thread are set up, so if it throws,
					// the collector stays stopped and no thread exists.
					Subscribe();

					m_collecting = true;
					m_collectorThread = new Thread(new ThreadStart(CollectMetrics));
					// A background thread does not keep the process alive on exit.
					m_collectorThread.IsBackground = true;
					m_collectorThread.Start();
				}
			}
		}

		/// <summary>
		/// Interrupt wakes the worker from Thread.Sleep with ThreadInterruptedException, after
		/// which it unsubscribes and clears m_collecting; if the flag is still set after the join
		/// timeout, Stop throws TimeoutException and keeps the thread reference.
		/// </summary>
		public void Stop()
		{
			lock (m_Lock)
			{
				if (m_collecting)
				{
					m_collectorThread.Interrupt();
					m_collectorThread.Join(METRIC_THREAD_TEARDOWN_TIMEOUT);
					if (m_collecting)
					{
						throw new TimeoutException(LocalisedStrings.GetString("ERROR_METRICCOLLECTOR_STOP_TIMEOUT"));
					}
					else
					{
						m_collectorThread = null;
					}
				}
			}
		}

		#region Private Methods
		#region Subscription Util
		/// <summary>
		/// Throws if monitoring is unsupported, subscribes all current servers to all metrics at
		/// the refresh interval, then moves any server reported as inaccessible out of m_servers
		/// into m_serversWithoutAccess.
		/// </summary>
		private void Subscribe()
		{
			m_farmConnection.RaiseExceptionIfMonitoringNotSupported();

			// The uid array follows m_servers order; the values returned later are laid out server
			// by server in this same order, which BuildUpdate relies on.
			ulong[] uids = new ulong[m_servers.Count];
			ulong[] InvalidUids = null;

			for (int i = 0; i < uids.Length; i++)
			{
				uids[i] = ImaUtil.ConvertToUnsignedUid(m_servers[i].Uid);
			}

			// The interface wrapper is disposed as soon as the subscribe call returns; the worker
			// thread opens its own wrapper for fetching.
			using(InterfaceWrapper<RMCOMPIA.IMonitorSubsystemSAL7Interop> wrapper = m_farmConnection.RmConnection.GetInterface<RMCOMPIA.IMonitorSubsystemSAL7Interop>())
			{
				wrapper.Interface.ACMetricsRequestSubscribe(uids,
															m_metrics.Objects,
															m_metrics.Counters,
															m_metrics.Instances,
															m_refreshIntervalMinutes, 
															ref InvalidUids, 
															ref m_subsid, 
															ref m_hostid); 
			}

			//remove and store the servers that we don't have access to
			foreach(ulong uid in InvalidUids)
			{
				// Matches each returned uid against the servers by converted uid; the break stops
				// at the first match, so each uid moves at most one server.
				foreach(Server server in m_servers)
				{
					if(ImaUtil.ConvertToUnsignedUid(server.Uid) == uid)
					{
						m_serversWithoutAccess.Add(server);
						break;
					}
				}
			}

			// Removal is a separate pass because removing from m_servers inside the loop above
			// would change the collection while it is being enumerated.
			foreach(Server server in m_serversWithoutAccess)
			{
				m_servers.Remove(server);
			}
		}

		/// <summary>
		/// Errors are traced and not rethrown, so this can be called from the worker's catch blocks
		/// without replacing the exception already being handled.
		/// </summary>
		private void Unsubscribe(InterfaceWrapper<RMCOMPIA.IMonitorSubsystemSAL7Interop> wrapper)
		{
			try
			{
				wrapper.Interface.ACMetricsRequestUnsubscribe(m_hostid, m_subsid);
			}
			catch(Exception ex)
			{
				Tracer.Instance.TraceErr("Server metric collector unsubscribe failed: " + ex.Message);
				
				//swallow exceptions - the monitoring service is hopefully going
				//to clean up on its own even if we can't
			}
		}
		#endregion

		/// <summary>
		/// CollectMetrics - main method for the worker thread
		/// </summary>
		private void CollectMetrics()
		{
			// Reused across iterations, filled through the ref parameter on each successful fetch
			// and replaced with an error-filled array on a ServerException.
			RMCOMPIA.ACMetricValue[]	metricValues = null;

			try
			{
				// This wrapper lives for the whole collection loop and is passed to Unsubscribe on
				// every way out of the loop except a failed reconnect.
				using(InterfaceWrapper<RMCOMPIA.IMonitorSubsystemSAL7Interop> wrapper = m_farmConnection.RmConnection.GetInterface<RMCOMPIA.IMonitorSubsystemSAL7Interop>())
				{
					try
					{
						//pause briefly to allow metrics to propegate through the subsystem
						Thread.Sleep(METRIC_PROPEGATION_DELAY);

						
						// The flag is read without m_Lock; Stop relies on Interrupt to end a
						// sleeping loop rather than on this check.
						while (m_collecting)
						{
							try
							{
								wrapper.Interface.ACMetricsGetMetricValues(m_hostid, m_subsid, ref metricValues);
							}
							catch(Obrotro.CpsSdk.Exceptions.ConnectionException ex)
							{
								Tracer.Instance.TraceErr("Server metric collector - fetch failed: " + ex.Message);

								//this means we lost the connection to the farm - somehow - most likely
								//some kind of recovery failed.  In either case we should try and
								//reconnect and retry the operation

								if (this.AttemptReconnect())
								{
									//reconnected ok - retry
									Thread.Sleep(METRIC_PROPEGATION_DELAY);
									// Skips building an update and the refresh-interval sleep, so
									// the fetch is retried right after the propagation delay.
									continue;
								}
								else
								{
									//reconnection failed - stop
									lock (this.m_Lock)
									{
										this.m_collecting = false;	//important so Stop doesn't wait for us.
										return;	//just die
									}
								}
							}
							catch(ServerException ex)
							{
								//build metric array that contains the relevant exceptions
								int érrCode = unchecked((int)0x80000001);
								// Uses the IMA error code from the inner exception when there is
								// one, otherwise the default code set just above.
								Obrotro.CpsSdk.Exceptions.ImaException ima = ex.InnerException as Obrotro.CpsSdk.Exceptions.ImaException;
								if (ima != null) 
								{
									érrCode = ima.ErrorCode;
								} 

						// Sized to the current servers times metrics so BuildUpdate finds one
						// error entry for every pair; for example 3 servers and 2 metrics give 6
						// entries, each with value 0.
						int arraySize = m_servers.Count * m_metrics.Count;
								metricValues = new RMCOMPIA.ACMetricValue[arraySize];
						for (int i = 0; i < arraySize; ++i) 
						{
									metricValues[i].value = 0;
									metricValues[i].imaresult = érrCode;
						}
							}

							// Builds and raises an update even after a failed fetch, so
							// subscribers see the error codes instead of silence.
							ServerMetricCollectorUpdateCollection updates = this.BuildUpdate(metricValues);

							this.OnServerCollectionMetricUpdate(new ServerMetricCollectorUpdateEventArgs(updates));
							
							//Sleep untill it is time for next sample
							Thread.Sleep((int)m_refreshIntervalMinutes * 60000);
						}
					}
					catch(ThreadInterruptedException)
					{
						// Unsubscribes while the wrapper is still open, then rethrows so the
						// wrapper is disposed and the outer catch clears m_collecting.
						Unsubscribe(wrapper);
						throw;
					}
					catch(Exception ex)
					{
						// Any other failure ends collection: it is traced, the subscription is
						// released and the flag is cleared, and the thread then exits normally.
						Tracer.Instance.TraceErr("Server metric collector - collection aborted: " + ex.Message);
						Unsubscribe(wrapper);
						m_collecting = false;	//important so Stop doesn't wait for us.
					}
				}
			}
			catch(ThreadInterruptedException) 
			{
				// Cleared only after the using block has disposed the wrapper, so when Stop's Join
				// sees this, teardown is finished.
				m_collecting	 = false;
			}
		}

		/// <summary>
		/// Handlers run on the worker thread while m_EventLock is held; an exception from a handler
		/// is caught by CollectMetrics' general catch and stops collection.
		/// </summary>
		protected void OnServerCollectionMetricUpdate(ServerMetricCollectorUpdateEventArgs args)
		{
			lock (m_EventLock)
			{
				if (this.m_updateHandler != null)
					this.m_updateHandler(this, args);
			}
		}

		/// <summary>
		/// Expects values laid out server-major: the value for server s and metric m is at s ×
		/// metric count + m, so with 3 metrics, server 1's metric 0 is at index 3.
		/// </summary>
		private ServerMetricCollectorUpdateCollection BuildUpdate(RMCOMPIA.ACMetricValue[] metricValues)
		{
			ServerMetricCollectorUpdateCollection updates = new ServerMetricCollectorUpdateCollection();

			//collect the update information for the servers that we do have access to
			int metricIndex = 0;
			foreach (Server server in m_servers)
			{
				ServerMetricCollectorUpdate update = new ServerMetricCollectorUpdate(server);

				for (int metric = 0; metric < m_metrics.Count; ++metric)
				{
					// Each value is stamped with the current UTC time at build, not with a time
					// from the server.
					update.AddMetricValue(new MetricValue(DateTime.UtcNow, metricValues[metricIndex].value, metricValues[metricIndex].imaresult));
					++metricIndex;
				}

				updates.Add(update);
			}

			//on first update we need to build the updates for the servers that we don't have access to
			if (m_firstUpdate)
			{
				foreach (Server server in m_serversWithoutAccess)
				{
					ServerMetricCollectorUpdate update = new ServerMetricCollectorUpdate(server);

					for (int metric = 0; metric < m_metrics.Count; ++metric)
					{
						update.AddMetricValue(new MetricValue(DateTime.UtcNow, 0, IMA_RESULT_ACCESS_DENIED));
					}

					updates.Add(update);
				}

				m_firstUpdate = false;
			}

			return updates;
		}

		/// <summary>
		/// Returns false only for ConnectionException; any other exception from Subscribe
		/// propagates to CollectMetrics' general catch, which ends collection.
		/// </summary>
		private bool AttemptReconnect()
		{
			try
			{
				this.Subscribe();
				return true;
			}
			catch (Obrotro.CpsSdk.Exceptions.ConnectionException)
			{
				Tracer.Instance.TraceErr("Server metric collector: Reconnect attempt failed, metric collection aborted.");
				return false;
			}
		}
		#endregion
	}
	#endregion 

	#region ServerMetricMonitor
	/// <summary>
	/// ServerMetricMonitor - monitors a server metric (ServerTrackGraph).
	/// </summary>
	[ComSourceInterfaces(typeof(ComInterop.IServerMetricMonitorEventsDispatch), typeof(ComInterop.IServerMetricMonitorEvents))]
	public class ServerMetricMonitor : IDisposable
    {
		/// <summary>
		/// Watches one metric on one server through a server track graph, and raises Update for
		/// each value pushed by the farm's monitoring events that carries this monitor's graph id.
		/// </summary>
		private Server m_server;
		private MetricId m_metricID;
		/// <summary>
		/// Host id derived once from the server uid and used for the track-graph and historic-data
		/// calls.
		/// </summary>
		private uint m_hostID;
		/// <summary>
		/// Set by StartServerTrackGraph_v2 and used both to stop the graph and to filter incoming
		/// metric values.
		/// </summary>
		private uint m_graphID;
		private bool m_updating;
		/// <summary>
		/// Opened lazily by Start or Stop, kept across restarts, and released only by Dispose.
		/// </summary>
		private InterfaceWrapper<RMCOMPIA.IMonitorSubsystemSAL7Interop> m_iWrapper;

		private object m_lock = new object();
		private bool m_disposed;
		private ServerMetricUpdateEventHandler m_serverMetricUpdate;

        internal ServerMetricMonitor(Server server, MetricId metricID)
        {
  		    // Throws before any field is set if the farm does not support monitoring.
  		    server.FarmConnection.RaiseExceptionIfMonitoringNotSupported();

            m_server = server;
            m_metricID = metricID;

			m_hostID = ImaUtil.ConvertUidToHostId(m_server.Uid);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Stops updates, then releases the wrapper and handlers when disposing; any exception is
        /// swallowed, and m_disposed is set only if every step before it succeeded.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (m_disposed) return;

				// Runs before m_disposed is set, so Stop's disposed check does not throw here.
				this.Stop();

                if (disposing)
                {
                    // Free then nullify managed objects...
					if (m_iWrapper != null)
					{
						m_iWrapper.Dispose();
						m_iWrapper = null;
					}
     				m_server = null;
					m_serverMetricUpdate = null;
                }

                m_disposed = true;
            }
            catch { }
        }

        /// <summary>
        /// Add and remove are not locked, unlike Start and Stop.
        /// </summary>
        public event ServerMetricUpdateEventHandler Update
        {
            add
            {
                m_serverMetricUpdate += value;
            }
            remove
            {
                m_serverMetricUpdate -= value;
            }
        }

        public MetricId Metric
        {
            get { return m_metricID; }
        }

        /// <summary>
        /// Throws ObjectDisposedException after Dispose and ServerException on a null response;
        /// otherwise it returns the graph points with each x taken as UTC ticks and each y as the
        /// value.
        /// </summary>
        public void QueryHistoricData(out MetricValueCollection data, out double yellowThreshold, out double redThreshold)
        {
            if (m_disposed) throw new ObjectDisposedException("ServerMetricMonitor");

			m_server.FarmConnection.RaiseExceptionIfMonitoringNotSupported();

            data = new MetricValueCollection();

			RMCOMPIA.GraphDataPoint[] valueOut = null;

			using (InterfaceWrapper<RMCOMPIA.IRMAnalysisComSal1Interop> wrapper = m_server.FarmConnection.RmConnection.GetInterface<RMCOMPIA.IRMAnalysisComSal1Interop>())
			{
				// The COM call returns red before yellow; the out parameters are bound by name, so
				// each reaches the matching output of this method.
				wrapper.Interface.GetTrackGraphData_v2(m_hostID,  m_metricID.Object, m_metricID.Counter, m_metricID.Instance, out redThreshold, out yellowThreshold, out valueOut);
			}

			if (valueOut == null)
			{
				throw new ServerException(LocalisedStrings.GetString("ERROR_UNEXPECTED_RESPONSE_FROM_SERVER"));
			}

			foreach (RMCOMPIA.GraphDataPoint p in valueOut)
			{
				data.Add(new MetricValue(new DateTime(p.x, DateTimeKind.Utc), p.y));
			}
        }

        /// <summary>
        /// Does nothing if already updating; otherwise it starts the track graph, which yields
        /// m_graphID, and then attaches OnMetricUpdate to the farm's monitoring events.
        /// </summary>
        public void Start()
        {
 			if (m_disposed) throw new ObjectDisposedException("ServerMetricMonitor");

			m_server.FarmConnection.RaiseExceptionIfMonitoringNotSupported();

			lock (m_lock)
			{
				if (false == m_updating)
				{
					Tracer.Instance.TraceMsg("Starting metric updates");

					if (m_iWrapper == null)
					{
						m_iWrapper = m_server.FarmConnection.RmConnection.GetInterface<RMCOMPIA.IMonitorSubsystemSAL7Interop>();
					}

					m_iWrapper.Interface.StartServerTrackGraph_v2(m_hostID, 
																m_metricID.Object, 
																m_metricID.Counter, 
																m_metricID.Instance,
																ref m_graphID);

					// Attached after the graph id is known, so the filter in OnMetricUpdate
					// compares against the id of this graph.
					m_server.FarmConnection.MonitoringEvents.MetricUpdate += new EventHandler<MetricUpdateEventArgs>(OnMetricUpdate);
					m_updating = true;
				}
			}
        }

        /// <summary>
        /// Acts only while updating and while the farm connection is open; if the connection is
        /// closed, m_updating stays true and neither the handler nor the graph is touched.
        /// </summary>
        public void Stop()
        {
            if (m_disposed) throw new ObjectDisposedException("ServerMetricMonitor");

			lock (m_lock)
			{
				if (m_updating && m_server.FarmConnection.IsOpen)
				{
					Tracer.Instance.TraceMsg("Stopping metric updates"); 

					if (m_iWrapper == null)
					{
						m_iWrapper = m_server.FarmConnection.RmConnection.GetInterface<RMCOMPIA.IMonitorSubsystemSAL7Interop>();
					}

					// A newly created delegate still removes the earlier one, because delegate
					// removal matches on target and method.
					m_server.FarmConnection.MonitoringEvents.MetricUpdate -= new EventHandler<MetricUpdateEventArgs>(OnMetricUpdate);
					m_iWrapper.Interface.StopServerTrackGraph_v2(m_hostID, m_graphID);

					m_updating = false;
				} 
            }
        }

		/// <summary>
		/// Does nothing when there are no subscribers; otherwise it raises Update once for each
		/// value in the event whose graph id matches this monitor.
		/// </summary>
		internal void OnMetricUpdate(object sender, MetricUpdateEventArgs args)
		{
			if (m_serverMetricUpdate != null)
			{
				foreach (MetricValue newValue in args.DecodedEvent.MetricValues)
				{
					//check this event has been generated from obtaining information for this specific metric.
					if (newValue.ServerSpecificGraphID == m_graphID)
					{
						// Each handler exception is traced and ignored, so later matching values
						// in the same event are still delivered.
						try
						{
							ServerMetricUpdateEventArgs metricArgs = new ServerMetricUpdateEventArgs(newValue);
							m_serverMetricUpdate(this, metricArgs);
						}
						catch (Exception ex)
						{
							Tracer.Instance.TraceMsg("OnMetricUpdate: Exception raised in event handler. Ignored. Event: " + ex);
						}
					}
				}
			}
		}
	}
	#endregion
}
