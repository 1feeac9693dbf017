/*
 * Presents one server performance counter from the monitoring SDK as a CMO row, owned either by a
 * monitoring profile or by the server default monitoring configuration. Each internal constructor
 * fills one of those parents and leaves the other null, and that choice drives the PLV context,
 * the parent returned to callers, the global identifier and which edit and delete tasks are
 * offered. The public accessors read the SDK object on every call, turn booleans into localised
 * Yes and No text, and pass any exception to the extension's SDK error handler while returning a
 * fallback value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;

using Obrotro.CpsSdk.Monitoring;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    /// <summary>
    /// The SDK object and both parents are marked NonSerialized, so a deserialized instance carries
    /// only what the base type stores, and its SDK object is null.
    /// </summary>
    [Serializable()]
    public class PerfmonMetricCmo : CmoBase, ISerializable
    {
        /// <summary>
        /// Every accessor below reads through this field; only the constructors set it, and no
        /// accessor caches what it reads.
        /// </summary>
        [NonSerialized()]
        private ServerPerformanceMetric m_sdkObject;
        /// <summary>
        /// Null for a server default metric; when set, it wins over m_serverDefaultCmo in
        /// ParentProfileCmo and selects the profile branch everywhere else.
        /// </summary>
        [NonSerialized()]
        private MonitoringProfileCmo m_parentProfileCmo;
        [NonSerialized()]
        private ServerDefaultMonitoringConfigCmo m_serverDefaultCmo;

        /// <summary>
        /// Shared by all instances and filled on first construction; it is internal, so other types
        /// in the assembly can read the same text.
        /// </summary>
        [NonSerialized()]
        static internal string s_allInstancesString;
        [NonSerialized()]
        static private string s_yesString;
        [NonSerialized()]
        static private string s_noString;

        #region Constructors

        /// <summary>
        /// Stores the SDK metric and whichever parent was given, the other being null, then
        /// registers the type and icon and makes sure the shared strings are loaded.
        /// </summary>
        private PerfmonMetricCmo(
            ServerPerformanceMetric metric, 
            ServerDefaultMonitoringConfigCmo serverDefaultCmo,
            MonitoringProfileCmo profileCmo,
            DWCmiExtension ext)
            : base(ext)
        {
            m_parentProfileCmo = profileCmo;
            m_serverDefaultCmo = serverDefaultCmo;
            m_sdkObject = metric;
            // Registers the CMO type and performance metric icon; OnDeserialization repeats this
            // call for a deserialized instance when sender is null.
            base.InitCmoBase(PerfmonMetricCmoType.Instance, true,
                DWIconLibrary.IconId.PERFMON_METRIC);

            // force the strings to load
            if (s_allInstancesString == null)
                s_allInstancesString = Localisation.LocalisedString.Load("$AllInstances");
            // Each string is loaded only while its static is null, so the first construction pays
            // for the lookup and later ones reuse it; a null result from Load is simply tried
            // again on the next construction.
            if (s_yesString == null)
                s_yesString = Localisation.LocalisedString.Load("$Yes");
            if (s_noString == null)
                s_noString = Localisation.LocalisedString.Load("$No");
        }
            
        /// <summary>
        /// Builds a metric belonging to the server default configuration; the profile parent stays
        /// null, so FilterTasks keeps the server default edit and delete tasks.
        /// </summary>
        internal PerfmonMetricCmo(
            ServerPerformanceMetric metric,
            ServerDefaultMonitoringConfigCmo serverDefaultCmo,
            DWCmiExtension ext)
            : this(metric, serverDefaultCmo, (MonitoringProfileCmo)null, ext)
        {
        }

        /// <summary>
        /// Builds a metric belonging to a monitoring profile; the server default parent stays null,
        /// so ParentProfileCmo returns the profile.
        /// </summary>
        internal PerfmonMetricCmo(
            ServerPerformanceMetric metric,
            MonitoringProfileCmo monProfileCmo,
            DWCmiExtension ext)
            : this(metric, (ServerDefaultMonitoringConfigCmo)null, monProfileCmo, ext)
        {
        }

        #endregion

        #region IPLVContextProvider Members

        /// <summary>
        /// Provides the IPLVContext for the performance metric
        /// </summary>
        internal override IPLVContext PLVContext
        {
            // A profile metric passes the profile's folder and farm; a server default metric has
            // no folder and passes only the farm of its default configuration.
            get
            {
                if (m_parentProfileCmo == null)
                {
                    return new PLVContext(m_serverDefaultCmo.FarmCmo);
                }
                else
                {
                    return new PLVContext(m_parentProfileCmo.FolderCmo,
                        m_parentProfileCmo.FarmCmo);
                }
            }
        }

        #endregion

        #region Serialization and deserialization

        // The special constructor is used to deserialize values.
        protected PerfmonMetricCmo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void OnDeserialization(object sender)
        {
            // The base is given this instance, not sender; sender is passed on only to
            // GetDeserializeInfo and to the null test below.
            base.OnDeserialization(this);
            // Deserialize values stored in the base type
            GetDeserializeInfo(sender);

            if (sender == null)
            {
                InitCmoBase(PerfmonMetricCmoType.Instance, true,
                    DWIconLibrary.IconId.PERFMON_METRIC);
            }
        }
        #endregion

        #region Accessors
        /// <summary>
        /// The attribute's first argument numbers these accessors 0 through 22 in declaration
        /// order. Name returns the counter's performance object, not a separate display name.
        /// </summary>
        [CmiDetailColumn(0, 120, "PerfMetricObjectColumn")]
        public override string Name
        {
            get 
            {
                try
                {
                    // On any failure, including a null SDK object on a deserialized instance, the
                    // catch passes the exception to HandleEx and returns an empty string.
                    return m_sdkObject.Object;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The counter within the performance object shown by Name; together with Name and
        /// InstanceName it makes up the text built by MetricName.
        /// </summary>
        [CmiDetailColumn(1, 120, "PerfMetricCounterColumn")]
        public string CounterName
        {
            get 
            {
                try
                {
                    return m_sdkObject.Counter;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return string.Empty;
                }
            }
        }

        [CmiDetailColumn(2, 120, "PerfMetricInstanceColumn")]
        public string InstanceName
        {
            get 
            {
                try
                {
                    // AllInstances wins over any instance name and shows the shared localised
                    // text; otherwise a null instance becomes an empty string.
                    if (m_sdkObject.AllInstances)
                        return s_allInstancesString;
                    else
                    {
                        if (m_sdkObject.Instance == null)
                            return "";
                        else
                            return m_sdkObject.Instance;
                    }
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return string.Empty;
                }
            }
        }

        [CmiDetailColumn(3, 200, "RecordMetricDataInSDBColumn")]
        public string RecordInSdb
        {
            get 
            {
                try
                {
                    // Boolean settings are shown as the cached localised Yes or No; a failed read
                    // shows No, so an error and a real false look the same in the column.
                    return m_sdkObject.Storage.StoreInSummaryDatabase ? s_yesString
                                                                      : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(4, 200, "ConsoleAlertsColumn")]
        public string ConsoleAlertsEnabled
        {
            get 
            {
                try
                {
                    // ConsoleAlertsEnabled and OfflineAlertsEnabled read separate switches under
                    // Alerting; neither getter looks at the other.
                    return m_sdkObject.Alerting.ConsoleAlertsEnabled ? s_yesString
                                                                     : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(5, 200, "OfflineAlertsColumn")]
        public string OfflineAlertsEnabled
        {
            get 
            {
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts.Enabled ? s_yesString
                                                                      : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        /// <summary>
        /// Threshold values fall back to 0.0 and their periods to TimeSpan.Zero on error, so a
        /// failed read cannot be told apart from a configured zero.
        /// </summary>
        [CmiDetailColumn(6, 120, "YellowThresholdColumn")]
        public double YellowThreshold
        {
            get 
            { 
                try
                {
                    // Yellow and red values are returned as the SDK holds them, with no check on
                    // their order.
                    return m_sdkObject.Alerting.Thresholds.Yellow.Value;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return 0.0;
                }
            }
        }

        [CmiDetailColumn(7, 174, "YellowTimeColumn", "T")]
        public TimeSpan YellowTime
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.Thresholds.Yellow.Period;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return TimeSpan.Zero;
                }
            }
        }

        [CmiDetailColumn(8, 120, "RedThresholdColumn")]
        public double RedThreshold
        {
            get 
            {
                try
                {
                    return m_sdkObject.Alerting.Thresholds.Red.Value;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return 0.0;
                }
            }
        }

        [CmiDetailColumn(9, 174, "RedTimeColumn", "T")]
        public TimeSpan RedTime
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.Thresholds.Red.Period;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// The twelve offline alert columns numbered 10 to 21 cover three channels, email, SMS and
        /// SNMP, each with four transitions, all read from Alerting.OfflineAlerts.
        /// </summary>
        [CmiDetailColumn(10, 200, "EmailUpToYellowColumn", false)]
        public string EmailUpToYellow
        {
            get 
            {
                try
                {
                    // Each transition is read without checking OfflineAlerts.Enabled, so a
                    // transition can show Yes while offline alerts as a whole show No.
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionUpToYellow
                                                .SendEmail ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(11, 200, "EmailUpToRedColumn", false)]
        public string EmailUpToRed
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionUpToRed
                                                .SendEmail ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(12, 200, "EmailDownToYellowColumn", false)]
        public string EmailDownToYellow
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionDownToYellow
                                                .SendEmail ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(13, 200, "EmailDownToGreenColumn", false)]
        public string EmailDownToGreen
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionDownToGreen
                                                .SendEmail ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        /// <summary>
        /// The SMS columns repeat the four email transitions, reading SendSms from the same
        /// transition objects.
        /// </summary>
        [CmiDetailColumn(14, 200, "SmsUpToYellowColumn", false)]
        public string SmsUpToYellow
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionUpToYellow
                                                .SendSms ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(15, 200, "SmsUpToRedColumn", false)]
        public string SmsUpToRed
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionUpToRed
                                                .SendSms ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(16, 200, "SmsDownToYellowColumn", false)]
        public string SmsDownToYellow
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionDownToYellow
                                                .SendSms ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(17, 200, "SmsDownToGreenColumn", false)]
        public string SmsDownToGreen
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionDownToGreen
                                                .SendSms ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        /// <summary>
        /// The SNMP columns repeat the same four transitions, reading SendSnmp.
        /// </summary>
        [CmiDetailColumn(18, 200, "SnmpUpToYellowColumn", false)]
        public string SnmpUpToYellow
        {
            get 
            { 
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionUpToYellow
                                                .SendSnmp ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(19, 200, "SnmpUpToRedColumn", false)]
        public string SnmpUpToRed
        {
            get
            {
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionUpToRed
                                                .SendSnmp ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(20, 200, "SnmpDownToYellowColumn", false)]
        public string SnmpDownToYellow
        {
            get 
            {
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionDownToYellow
                                                .SendSnmp ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        [CmiDetailColumn(21, 200, "SnmpDownToGreenColumn", false)]
        public string SnmpDownToGreen
        {
            get 
            {
                try
                {
                    return m_sdkObject.Alerting.OfflineAlerts
                                            .TransitionDownToGreen
                                                .SendSnmp ? s_yesString
                                                           : s_noString;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return s_noString;
                }
            }
        }

        /// <summary>
        /// Shows the script only when running a script on the move up to red is switched on; a dash
        /// is returned both when it is switched off and when the read fails.
        /// </summary>
        [CmiDetailColumn(22, 200, "ScriptColumn", false)]
        public string RedScript
        {
            get 
            { 
                try
                {
                    if (false == m_sdkObject.Alerting.RunScriptOnTransitionUpToRed)
                    {
                        return "-";
                    }

                    return m_sdkObject.Alerting.RedScript;
                }
                catch (Exception ex)
                {
                    HandleEx(ex);
                    return "-";
                }
            }
        }

        /// <summary>
        /// Gives other types in the assembly the wrapped SDK metric; it is null on a deserialized
        /// instance.
        /// </summary>
        internal ServerPerformanceMetric SdkObject
        {
            get { return m_sdkObject; }
        }

        /// <summary>
        /// Returns the profile when there is one, otherwise the server default configuration; both
        /// fit the shared MonitoringProfileCmoBase return type.
        /// </summary>
        internal MonitoringProfileCmoBase ParentProfileCmo
        {
            get
            {
                if (m_parentProfileCmo != null)
                {
                    return m_parentProfileCmo;
                }
                else
                {
                    return m_serverDefaultCmo;
                }
            }
        }

        /// <summary>
        /// Used to identify a performance metric.
        /// </summary>
        internal string MetricName
        {
            get
            {
                // This explicit null check returns an empty string without calling the error
                // handler, unlike the column accessors, which reach the handler through their
                // catch.
                if (m_sdkObject == null)
                {
                    return "";
                }

                try
                {
                    // Builds Object-Counter-Instance. For example, Processor, % Processor Time and
                    // instance _Total give Processor-% Processor Time-_Total; all instances put
                    // the localised all-instances text last; a null or empty instance gives just
                    // Processor-% Processor Time.
                    if (m_sdkObject.AllInstances)
                    {
                        return string.Format("{0}-{1}-{2}",
                                                m_sdkObject.Object,
                                                m_sdkObject.Counter,
                                                s_allInstancesString);
                    }
                    else if ((m_sdkObject.Instance != null)
                        && (m_sdkObject.Instance.Length > 0))
                    {
                        return string.Format("{0}-{1}-{2}",
                                                m_sdkObject.Object,
                                                m_sdkObject.Counter,
                                                m_sdkObject.Instance);
                    }
                    else
                    {
                        return string.Format("{0}-{1}",
                                                m_sdkObject.Object,
                                                m_sdkObject.Counter);
                    }
                }
                catch (Exception ex)
                {
                    // A failure while formatting returns an empty string, the same value as a
                    // missing SDK object.
                    HandleEx(ex);
                    return string.Empty;
                }
            }
        }
        #endregion Accessors

        /// <summary>
        /// Combines the profile Uid, or -1 for a server default metric, with a fresh Guid, so two
        /// calls for the same metric give different identifiers, for example
        /// PERFMON_METRIC:42,&lt;guid&gt;.
        /// </summary>
        internal override string CreateGlobalObjectIdentifier()
        {
            long profileUid = 0;

            if (m_parentProfileCmo != null)
            {
                profileUid = m_parentProfileCmo.Uid;
            }
            else
            {
                // -1 marks the server default case; a profile Uid is used as it is.
                profileUid = -1;
            }

            return string.Format("PERFMON_METRIC:{0},{1}",
                profileUid, Guid.NewGuid());
        }
 
        /// <summary>
        /// Shared by every accessor's catch block; once the extension's SDK error handler returns,
        /// the accessor returns its fallback value.
        /// </summary>
        private void HandleEx(Exception ex)
        {
            Extension.SDKErrorHandler.HandleSdkException(ex);
        }

        /// <summary>
        /// Filters the state-sensitive tasks for this CMO.
        /// </summary>
        /// <param name="allTasks">All tasks in the list.</param>
        /// <returns>A filtered list containing state-sensitive tasks appropriately.</returns>
        protected override CollectionOfICmiTask FilterTasks(CollectionOfICmiTask allTasks)
        {
            // Removals act on this new collection built from allTasks, and the result still passes
            // through the base filter at the end.
            CollectionOfICmiTask tasks = new CollectionOfICmiTask(allTasks);

            // Each parent kind has its own edit and delete tasks. The pair belonging to the other
            // kind is removed, and the Contains checks mean Remove is called only for a task that
            // is present.
            if (m_parentProfileCmo != null)
            {
                // Remove default server perfmon metric tasks, because this perfmon metric
                //  is a member of a monitoring profile.
                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.EditServerDefaultPerfmonMetricTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.EditServerDefaultPerfmonMetricTask.Instance);
                }

                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.DeleteDefaultServerPerfmonMetricTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.DeleteDefaultServerPerfmonMetricTask.Instance);
                }
            }
            else
            {
                // Remove monitoring profile perfmon tasks, because this perfmon is 
                //  a member of the server default profile.
                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.EditPerfmonMetricTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.EditPerfmonMetricTask.Instance);
                }

                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.DeletePerfmonMetricTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.PerfmonMetrics.DeletePerfmonMetricTask.Instance);
                }
            }

            // let the base class do its stuff
            return base.FilterTasks(tasks);
        }

    }

}
