/*
 * Describes one monitored performance counter, identified by object, counter and instance names or
 * by an all-instances flag, together with its alerting and storage settings. It is built either
 * from the COM metric configuration, through a MetricConfigurationWrapper and Load, or from the
 * four identity values, which is how ServerPerformanceMetricCollection creates and copies entries.
 * The identity properties have getters only, so they change only through a constructor or Load,
 * and MetricId turns them back into the COM identifier structure.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;

using SMACOMPIA;

namespace Obrotro.CpsSdk.Monitoring
{
	#region Class : ServerPerformanceMetric

    /// <summary> 
    /// Represents a server performance metric.
	/// </summary>
    [Serializable]
    public class ServerPerformanceMetric : PropertyObject, ISerializable
	{
        private string m_object;
        private string m_counter;
        private string m_instance;
        private bool m_allInstances;
        /// <summary>
        /// Both child objects exist from construction, and Load writes into them rather than
        /// replacing them.
        /// </summary>
        private ServerPerformanceAlerting m_alerting = new ServerPerformanceAlerting();
        private Storage m_storage = new Storage();

        #region Ctors

        /// <summary>
        /// Wraps the COM configuration and reads it through the same Load path as the other entry
        /// points.
        /// </summary>
        internal ServerPerformanceMetric( SMACOMPIA.COMMetricConfiguration metricConfig )
        {
            Load( new MetricConfigurationWrapper( metricConfig ) );
        }

		/// <summary> 
		/// Default Ctor.
		/// </summary>
		internal ServerPerformanceMetric()
		{
        }

        /// <summary>
        /// When allInstances is true the instance name is dropped and Instance stays null, so an
        /// all-instances metric carries no single instance name.
        /// </summary>
        internal ServerPerformanceMetric( string obj, string counter, string instance, bool allInstances ) {
            this.m_object = obj;
            this.m_counter = counter;
            if( !allInstances )
            {
                this.m_instance = instance;
            }
            this.m_allInstances = allInstances;
        }

        #endregion

        protected ServerPerformanceMetric( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

        /// <summary>
        /// Copies every field from the configuration, overwriting identity, storage and all alert
        /// settings; unlike the four-value constructor it keeps the instance name even when
        /// allInstance is set. Alert values go through the public setters of the child objects, so
        /// each is reported as modified there.
        /// </summary>
        internal void Load( MetricConfigurationWrapper metricConfig ) {
            m_object = metricConfig.metricId.obj;
            m_counter = metricConfig.metricId.counter;
            m_instance = metricConfig.metricId.instance;
            m_allInstances = metricConfig.metricId.allInstance;

            m_storage.StoreInSummaryDatabase = metricConfig.StoreDataInSummaryDatabase;

            m_alerting.RedScript = metricConfig.scriptPath;
            m_alerting.RunScriptOnTransitionUpToRed = metricConfig.ExecuteScriptOnTransitionToRed;
            m_alerting.Thresholds.PoorPerformanceIndicatedByHighValues = metricConfig.ThresholdsIncremental;
            // Each threshold takes its period from the configuration's time field and its value
            // from its limit field.
            m_alerting.Thresholds.Red.Period = metricConfig.red.time;
            m_alerting.Thresholds.Red.Value = metricConfig.red.limit;
            m_alerting.Thresholds.Yellow.Period = metricConfig.yellow.time;
            m_alerting.Thresholds.Yellow.Value = metricConfig.yellow.limit;
            m_alerting.ConsoleAlertsEnabled = metricConfig.GenerateConsoleAlerts;
            m_alerting.OfflineAlerts.Enabled = metricConfig.GenerateOffLineNotifications;
            // Each of the four transition formats gets its email, SMS and SNMP flags from the
            // matching configuration fields.
            m_alerting.OfflineAlerts.TransitionDownToGreen.SendEmail = metricConfig.EmailOnTransitionDownToGreen;
            m_alerting.OfflineAlerts.TransitionDownToGreen.SendSms = metricConfig.SmsOnTransitionDownToGreen;
            m_alerting.OfflineAlerts.TransitionDownToGreen.SendSnmp = metricConfig.SnmpOnTransitionDownToGreen;

            m_alerting.OfflineAlerts.TransitionDownToYellow.SendEmail = metricConfig.EmailOnTransitionDownToYellow;
            m_alerting.OfflineAlerts.TransitionDownToYellow.SendSms = metricConfig.SmsOnTransitionDownToYellow;
            m_alerting.OfflineAlerts.TransitionDownToYellow.SendSnmp = metricConfig.SnmpOnTransitionDownToYellow;

            m_alerting.OfflineAlerts.TransitionUpToRed.SendEmail = metricConfig.EmailOnTransitionUpToRed;
            m_alerting.OfflineAlerts.TransitionUpToRed.SendSms = metricConfig.SmsOnTransitionUpToRed;
            m_alerting.OfflineAlerts.TransitionUpToRed.SendSnmp = metricConfig.SnmpOnTransitionUpToRed;

            m_alerting.OfflineAlerts.TransitionUpToYellow.SendEmail = metricConfig.EmailOnTransitionUpToYellow;
            m_alerting.OfflineAlerts.TransitionUpToYellow.SendSms = metricConfig.SmsOnTransitionUpToYellow;
            m_alerting.OfflineAlerts.TransitionUpToYellow.SendSnmp = metricConfig.SnmpOnTransitionUpToYellow;
        }

		#region SFarmAlertingExtensions

        /// <summary>
        /// Reads through the public getters, so building the identifier reports an access for each
        /// of the four properties; the flag is converted by ComUtil.ToVariantBool.
        /// </summary>
        internal SMACOMPIA.COMMetricID MetricId {
            get {
                SMACOMPIA.COMMetricID id = new SMACOMPIA.COMMetricID() {
                    objectName = Object,
                    counterName = Counter,
                    instanceName = Instance,
                    allInstances = Connections.ComUtil.ToVariantBool( AllInstances )
                };

                return id;
            }
        }

        public string Object
        {
            get
            {
                OnPropertyAccessed( "Object" );
                return m_object;
            }
        }

        public string Counter
        {
            get
            {
                OnPropertyAccessed( "Counter" );
                return m_counter;
            }
        }

        public string Instance
        {
            get
            {
                OnPropertyAccessed( "Instance" );
                return m_instance;
            }
        }

        /// <summary>
        /// True means Instance is null for metrics made by the four-value constructor.
        /// </summary>
        public bool AllInstances
        {
            get
            {
                OnPropertyAccessed( "AllInstances" );
                return m_allInstances;
            }
        }

        /// <summary>
        /// Returns the contained object itself, so edits through it change this metric's settings.
        /// </summary>
        public ServerPerformanceAlerting Alerting
        {
            get
            {
                OnPropertyAccessed( "Alerting" );
                return m_alerting;
            }
        }

        public Storage Storage
        {
            get
            {
                OnPropertyAccessed( "Storage" );
                return m_storage;
            }
        }

        #endregion

        /// <summary>
        /// Writes only the base class data; identity, alerting and storage get no entries here.
        /// </summary>
        [ComVisible( false )]
        [SecurityPermission( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
        [SecurityPermission( System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
        }
    }

	#endregion
}
