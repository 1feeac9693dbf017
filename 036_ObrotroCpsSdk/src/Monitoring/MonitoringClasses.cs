using System;
using System.Collections.Generic;
using RMCOMPIA;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Base;
using SMACOMPIA;
using System.Globalization;
using ObrotroRADECOM;

namespace Obrotro.CpsSdk.Monitoring
{
    /// <summary>
    /// Holds new metric value for single server perfmon metric.
    /// </summary>
    public class ServerMetricUpdateEventArgs : EventArgs, IPropertyObject
    {
        private MetricValue m_metricValue;

        /// <summary>
        /// Initializes a new instance of the ServerMetricUpdateEventArgs class for give server and new metric value.
        /// </summary>
        /// <param name="metricValue">New metric value.</param>
        public ServerMetricUpdateEventArgs(MetricValue metricValue)
        {
            m_metricValue = metricValue;
        }

        /// <summary>
        /// Gets new metric value.
        /// </summary>
        public MetricValue MetricValue
        {
            get { return m_metricValue; }
        }

        #region IPropertyObject Members

        /// <summary>
        /// Gives COM clients access to properties by name. Each member passes the property name and
        /// the expected result type to ComInvokeHelper. GetInt32CollProp asks for object, so that
        /// collection comes back untyped.
        /// </summary>
        string IPropertyObject.GetStringProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
        }

        int IPropertyObject.GetInt32Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        long IPropertyObject.GetInt64Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Int64>(this, propertyName);
        }

        bool IPropertyObject.GetBoolProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
        }

        object IPropertyObject.GetVarProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        void IPropertyObject.SetVarProp(string propertyName, object value)
        {
            ComInvokeHelper.InvokeSetProp<object>(this, propertyName, value);
        }

        IStringCollection IPropertyObject.GetStringCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
        }

        object IPropertyObject.GetInt32CollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        IPropertyObject IPropertyObject.GetObjectProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
        }

        void IPropertyObject.SetStringProp(string propertyName, string value)
        {
            ComInvokeHelper.InvokeSetProp<string>(this, propertyName, value);
        }

        void IPropertyObject.SetInt32Prop(string propertyName, int value)
        {
            ComInvokeHelper.InvokeSetProp<int>(this, propertyName, value);
        }

        void IPropertyObject.SetBoolProp(string propertyName, bool value)
        {
            ComInvokeHelper.InvokeSetProp<bool>(this, propertyName, value);
        }

        IPropertyObjectCollection IPropertyObject.GetObjectCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
        }

        IValueCollection IPropertyObject.GetValueCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
        }

        /// <summary>
        /// Calls by method name go through the same helper, with the arguments passed on as given.
        /// </summary>
        object IPropertyObject.ExecMethod(string methodName, params object[] args)
        {
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
        }

        #endregion
    }

    /// <summary>
    /// Represents set of new metrics values for single server.
    /// </summary>
    public class ServerMetricCollectorUpdate
    {
        private Server m_server = null;
        private MetricValueCollection metricValues;

        /// <summary>
        /// server must not be null. ServerKey and ServerTypedKey read it on every call instead of
        /// caching the key.
        /// </summary>
        internal ServerMetricCollectorUpdate(Server server)
        {
            m_server = server;
            metricValues = new MetricValueCollection();
        }

        internal void AddMetricValue(MetricValue mValue)
        {
            // Appends to the same collection that Metrics returns, so callers holding it see
            // values added later.
            metricValues.Add(mValue);
        }

        /// <summary>
        /// Gets server typed key.
        /// </summary>
        [ComVisible(false)]
        public TypedKey<Server> ServerTypedKey
        {
            get
            {
                return m_server.TypedKey;
            }
        }

        /// <summary>
        /// Gets server key.
        /// </summary>
        public string ServerKey
        {
            get
            {
                return m_server.Key;
            }
        }

        /// <summary>
        /// Gets collection of metrics updates.
        /// </summary>
        public MetricValueCollection Metrics
        {
            get
            {
                return metricValues;
            }
        }
    }

    /// <summary>
    /// Provides farm-wide monitoring related information and setup.
    /// </summary>
    [Serializable]
    public class FarmMonitoring : PropertyObject, ISerializable
    {
        private TypedKey<MonitoringProfile> m_serverDefaultProfileKey;
        private TypedKey<MonitoringProfile> m_factoryDefaultProfileKey;
        private TypedKey<MonitoringProfileFolder> m_rootMonitoringProfileFolderKey;
        private TypedKey<Server> m_primaryFmsServerKey;
        private TypedKey<Server> m_backupFmsServerKey;
        private StringCollection m_SmsGatewayNames;

        /// <summary>
        /// Initializes a new instance of the FarmMonitoring class. Non-public constructor.
        /// </summary>
        /// <remarks>
        /// This constructor is protected because objects of this type 
        /// can only be constructed as part of deserialization.
        /// </remarks>
        protected internal FarmMonitoring()
        {
            // The gateway list is read-only from construction, so SDK callers cannot edit it. The
            // internal setter keeps this rule for any replacement list.
            m_SmsGatewayNames = new StringCollection();
            m_SmsGatewayNames.SetReadOnly(true);
        }

        /// <summary>
        /// Initializes a new instance of the FarmMonitoring class from serialization information.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected FarmMonitoring(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        /// <summary>
        /// Gets primary FMS server.
        /// </summary>
        [PropertyGroup(PropertyGroups.General)]
        public virtual string PrimaryFmsServerKey
        {
            get
            {
                OnPropertyAccessed("PrimaryFmsServerKey");
                // The string form reads through the typed-key property, so one read raises access
                // notifications for both property names. The other string key properties here
                // follow the same pattern.
                return TypedKeyBase.NullableToString(PrimaryFmsServerTypedKey);
            }
        }

        /// <summary>
        /// Gets primary FMS server uid.
        /// </summary>
        [PropertyGroup(PropertyGroups.General)]
        [ComVisible(false)]
        public virtual TypedKey<Server> PrimaryFmsServerTypedKey
        {
            get
            {
                OnPropertyAccessed("PrimaryFmsServerTypedKey");
                return m_primaryFmsServerKey;
            }
            internal set
            {
                m_primaryFmsServerKey = value;
            }
        }

        /// <summary>
        /// Gets backup FMS server.
        /// </summary>
        [PropertyGroup(PropertyGroups.General)]
        public virtual string BackupFmsServerKey
        {
            get
            {
                OnPropertyAccessed("BackupFmsServerKey");
                return TypedKeyBase.NullableToString(BackupFmsServerTypedKey);
            }
        }

        /// <summary>
        /// Gets backup FMS server.
        /// </summary>
        [ComVisible(false)]
        [PropertyGroup(PropertyGroups.General)]
        public virtual TypedKey<Server> BackupFmsServerTypedKey
        {
            get
            {
                OnPropertyAccessed("BackupFmsServerTypedKey");
                return m_backupFmsServerKey;
            }
            internal set
            {
                m_backupFmsServerKey = value;
            }
        }


        /// <summary>
        /// Gets default server monitoring profile.  This property is read-only.
        /// </summary>
        [PropertyGroup(PropertyGroups.General)]
        public virtual string ServerDefaultMonitoringProfileKey
        {
            get
            {
                OnPropertyAccessed("ServerDefaultMonitoringProfileKey");
                return TypedKeyBase.NullableToString(ServerDefaultMonitoringProfileTypedKey);
            }
        }


        /// <summary>
        /// Gets default server monitoring profile.  This property is read-only.
        /// </summary>
        [PropertyGroup(PropertyGroups.General)]
        [ComVisible(false)]
        public virtual TypedKey<MonitoringProfile> ServerDefaultMonitoringProfileTypedKey
        {
            get
            {
                OnPropertyAccessed("ServerDefaultMonitoringProfileTypedKey");
                return m_serverDefaultProfileKey;
            }
            internal set
            {
                m_serverDefaultProfileKey = value;
            }
        }

        /// <summary>
        /// Gets root monitoring profile folder.
        /// </summary>
        /// <remarks>
        /// Use this folder to enumerate all existing profiles and to create new profiles and profile folders.
        /// </remarks>
        [PropertyGroup(PropertyGroups.General)]
        public virtual string RootMonitoringProfileFolderKey
        {
            get
            {
                OnPropertyAccessed("RootMonitoringProfileFolderKey");
                return TypedKeyBase.NullableToString(RootMonitoringProfileFolderTypedKey);
            }
        }

        /// <summary>
        /// Gets root monitoring profile folder.
        /// </summary>
        /// <remarks>
        /// Use this folder to enumerate all existing profiles and to create new profiles and profile folders.
        /// </remarks>
        [PropertyGroup(PropertyGroups.General)]
        [ComVisible(false)]
        public virtual TypedKey<MonitoringProfileFolder> RootMonitoringProfileFolderTypedKey
        {
            get
            {
                OnPropertyAccessed("RootMonitoringProfileFolderTypedKey");
                return m_rootMonitoringProfileFolderKey;
            }
            internal set
            {
                m_rootMonitoringProfileFolderKey = value;
            }
        }

        /// <summary>
        /// Gets factory default server monitoring profile.  
        /// This property is read-only.
        /// </summary>
        [PropertyGroup(PropertyGroups.General)]
        public virtual string FactoryDefaultMonitoringProfileKey
        {
            get
            {
                OnPropertyAccessed("FactoryDefaultMonitoringProfileKey");
                return TypedKeyBase.NullableToString(FactoryDefaultMonitoringProfileTypedKey);
            }
        }

        /// <summary>
        /// Gets factory default server monitoring profile.  
        /// This property is read-only.
        /// </summary>
        [ComVisible(false)]
        [PropertyGroup(PropertyGroups.General)]
        public virtual TypedKey<MonitoringProfile> FactoryDefaultMonitoringProfileTypedKey
        {
            get
            {
                OnPropertyAccessed("FactoryDefaultMonitoringProfileTypedKey");
                return m_factoryDefaultProfileKey;
            }
            internal set
            {
                m_factoryDefaultProfileKey = value;
            }
        }

        /// <summary>
        /// Gets a collection of SMS gateway DNS names.
        /// </summary>
        [PropertyGroup(PropertyGroups.General)]
        public virtual StringCollection SmsGatewayNames
        {
            get
            {
                return m_SmsGatewayNames;
            }
            internal set
            {
                // The assigned collection itself is marked read-only. So value must not be null,
                // and the instance that was passed in becomes read-only as well.
                m_SmsGatewayNames = value;
                m_SmsGatewayNames.SetReadOnly(true);
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Gets object data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }

    /// <summary>
    /// Provides monitoring-related configuration for a server in a farm.
    /// </summary>
    [Serializable]
    public class ServerMonitoring : PropertyObject, ISerializable
    {
        private TypedKey<MonitoringProfile> m_monitoringProfileKey;
        private bool m_rmServer;
        private bool m_isLicensed;
        /// <summary>
        /// Snooze length in ticks (100-nanosecond units). Within this class it is set only by
        /// SnoozeAlerts.
        /// </summary>
        private ulong m_snoozeTimeTicks;
        private AlertsState m_alertsState;
        /// <summary>
        /// Stays at DateTime.MinValue until a snooze sets it. It goes back to MinValue whenever
        /// alerts are enabled or disabled.
        /// </summary>
        private DateTime m_snoozedAlertsWakeUpTime = DateTime.MinValue;

        /// <summary>
        /// Initializes a new instance of the ServerMonitoring class. Non-public constructor.
        /// </summary>
        /// <remarks>
        /// This constructor is protected because objects of this type 
        /// can only be constructed as part of deserialization.
        /// </remarks>
        protected internal ServerMonitoring()
        { }

        /// <summary>
        /// Initializes a new instance of the ServerMonitoring class from serialization information.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected ServerMonitoring(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        /// <summary>
        /// Gets a value indicating whether the server is a RM serer or not.
        /// </summary>
        [PropertyGroup(PropertyGroups.Configuration)]
        public bool IsRmServer
        {
            get
            {
                OnPropertyAccessed("IsRmServer");
                return m_rmServer;
            }
            internal set
            {
                m_rmServer = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the server is licensed or not.
        /// </summary>
        [PropertyGroup(PropertyGroups.Licensing)]
        public virtual bool IsLicensed
        {
            get
            {
                OnPropertyAccessed("IsLicensed");
                return m_isLicensed;
            }
            internal set
            {
                m_isLicensed = value;
            }
        }

        /// <summary>
        /// Gets or sets server monitoring profile key.
        /// </summary>
        [NoCopy]
        [PropertyGroup(PropertyGroups.MonitoringMetrics)]
        public string AssociatedMonitoringProfileKey
        {
            get
            {
                OnPropertyAccessed("AssociatedMonitoringProfileKey");
                return TypedKeyBase.NullableToString(AssociatedMonitoringProfileTypedKey);
            }
            set
            {
                OnPropertyAccessed("AssociatedMonitoringProfileKey");
                // The string is wrapped in a new TypedKey and stored through the typed property.
                // One assignment therefore reports access and modification for both property
                // names.
                this.AssociatedMonitoringProfileTypedKey = new TypedKey<MonitoringProfile>(value);
                OnPropertyModified("AssociatedMonitoringProfileKey");
            }
        }

        /// <summary>
        /// Gets time when snoozed alerts will be shown. This field make sense only if AlertsState is set to Snoozed.
        /// </summary>
        [PropertyGroup(PropertyGroups.Alerts)]
        public DateTime SnoozedAlertsWakeUpTime
        {
            get
            {
                OnPropertyAccessed("SnoozedAlertsWakeUpTime");
                return m_snoozedAlertsWakeUpTime;
            }
            internal set
            {
                OnPropertyAccessed("SnoozedAlertsWakeUpTime");
                m_snoozedAlertsWakeUpTime = value;
                OnPropertyModified("SnoozedAlertsWakeUpTime");
            }
        }

        /// <summary>
        /// Gets alerts snooze time.
        /// </summary>
        internal ulong SnoozeTime
        {
            get
            {
                return m_snoozeTimeTicks;
            }
        }

        /// <summary>
        /// Gets server alerts state.
        /// </summary>
        [PropertyGroup(PropertyGroups.Alerts)]
        [System.CLSCompliant(false)]
        public AlertsState AlertsState
        {
            get
            {
                OnPropertyAccessed("AlertsState");
                return m_alertsState;
            }
            internal set
            {
                OnPropertyAccessed("AlertsState");
                m_alertsState = value;
                OnPropertyModified("AlertsState");
            }
        }

        /// <summary>
        /// Enables alerting for server.
        /// </summary>
        public void EnableAlerts()
        {
            // The state is written locally first and then saved, because the save reads it back
            // from this object. Enabling also cancels any active snooze.
            SetServerAlertsState(true);
            UpdateAlertsData();
        }

        /// <summary>
        /// Disables alerting for server.
        /// </summary>
        public void DisableAlerts()
        {
            // Same order as EnableAlerts. Disabling also cancels any active snooze.
            SetServerAlertsState(false);
            UpdateAlertsData();
        }

        /// <summary>
        /// Snoozes server alerts for the specified number of seconds.
        /// </summary>
        public void SnoozeAlerts(int seconds)
        {
            // The state is set to Snoozed first because ServerAlertsHelper.SaveAlerts, reached
            // through UpdateAlertsData, chooses the snooze call only when AlertsState is Snoozed.
            // If this moved after the save, an enable or disable call would be sent instead.
            this.AlertsState = AlertsState.Snoozed;
            // The seconds become a TimeSpan so one value drives both the local wake-up time and
            // the tick count sent to the server. For example, 300 seconds gives a wake-up time
            // five minutes from now and 3,000,000,000 ticks (100-nanosecond units).
            TimeSpan snoozeTime = new TimeSpan(0, 0, seconds);
            // DateTime.Now is local time, so SnoozedAlertsWakeUpTime is a local clock value worked
            // out on the calling machine.
            DateTime wakeup = DateTime.Now.Add(snoozeTime);
            this.SnoozedAlertsWakeUpTime = wakeup;
            // The server gets the snooze length, not the wake-up time. SnoozeTime exposes these
            // ticks to SaveAlerts, so they must be stored before UpdateAlertsData runs.
            m_snoozeTimeTicks = (ulong)snoozeTime.Ticks;
            UpdateAlertsData();
        }

        /// <summary>
        /// Gets server monitoring profile key.
        /// </summary>
        [ComVisible(false)]
        [PropertyGroup(PropertyGroups.MonitoringMetrics)]
        public TypedKey<MonitoringProfile> AssociatedMonitoringProfileTypedKey
        {
            get
            {
                OnPropertyAccessed("AssociatedMonitoringProfileTypedKey");
                return m_monitoringProfileKey;
            }
            set
            {
                OnPropertyAccessed("AssociatedMonitoringProfileTypedKey");
                m_monitoringProfileKey = value;
                OnPropertyModified("AssociatedMonitoringProfileTypedKey");
            }
        }

        /// <summary>
        /// Queries list of performance metrics available from this server.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public ValueCollection<AvailablePerformanceMetric> QueryAvailablePerfmonMetrics()
        {
            string[] objectNames;
            // Parent must be a Server, or the explicit cast throws InvalidCastException.
            Server server = ((Server)(Parent));

            // The interface is released as soon as the enumeration returns. The result collection
            // is built afterwards from the returned array.
            using (InterfaceWrapper<IMonitorSubsystemSAL7Interop> wrapper = server.FarmConnection.RmConnection.GetInterface<IMonitorSubsystemSAL7Interop>())
            {
                wrapper.Interface.EnumeratePerfmonObjects(
                    ImaUtil.ConvertUidToHostId(server.Uid),
                    out objectNames);
            }
            ValueCollection<AvailablePerformanceMetric> availableMetrics = new ValueCollection<AvailablePerformanceMetric>();
            foreach (string objectName in objectNames)
            {
                // Each entry keeps only the connection, server uid and object name. Its counters
                // and instances are fetched later, with one server call per query.
                availableMetrics.Add(new AvailablePerformanceMetric(server.FarmConnection, server.Uid, objectName));
            }
            // Returned read-only, so callers cannot change the list of objects the server
            // reported.
            availableMetrics.SetReadOnly(true);
            return availableMetrics;
        }

        /// <summary>
        /// Gets the available performance metric for the given performance object on this server.
        /// </summary>
        public AvailablePerformanceMetric QueryAvailablePerfmonMetric(string obj)
        {
            Server server = ((Server)(Parent));
            // No server call is made here, so the object name is not checked. An unknown name only
            // comes to light when QueryCounters or QueryInstances runs.
            return new AvailablePerformanceMetric(server.FarmConnection, server.Uid, obj);
        }

        /// <summary>
        /// Acquires a server monitor for the server and metric id associated with this object.
        /// </summary>
        /// <param name="objectName">Metric PerfMon object (Processor, Memory, Logical disk, etc).</param>
        /// <param name="counterName">Metric counter name (%Processor time, System Up Time, etc).</param>
        /// <param name="instanceName">Metric Instance name.</param>
        /// <remarks>
        /// Servers may not necessarily support all metrics. To find what metrics are supported by upto date servers
        /// uses QueryAvailableMetrics method which returns collection of performance metrics. Once you located metric
        /// that you are interested in, create new metric id from one returned in perfmon metric using MetricId.FromPerfmonMetric static method
        /// and pass as an argument to GetMetricMonitor.
        /// </remarks>
        /// <returns>Reference to &lt;see cref="ServerMetricMonitor"/&gt; object on success</returns>
        /// <exception cref="ArgumentNullException">The argument 'objectName' is null</exception>
        /// <exception cref="ArgumentNullException">The argument 'counterName' is null</exception>
        /// <exception cref="ArgumentNullException">The argument 'instanceName' is null</exception>
        public ServerMetricMonitor GetMetricMonitor(string objectName, string counterName, string instanceName)
        {
            // Each argument is checked on its own so the exception names the missing one. Empty
            // strings are accepted and passed on to MetricId.
            if (objectName == null)
            {
                throw new ArgumentNullException("objectName");
            }
            if (counterName == null)
            {
                throw new ArgumentNullException("counterName");
            }
            if (instanceName == null)
            {
                throw new ArgumentNullException("instanceName");
            }
            return GetMetricMonitor(new MetricId(objectName, counterName, instanceName));
        }

        /// <summary>
        /// Acquires a server monitor for the server and metric id provided.
        /// </summary>
        /// <param name="metricID">Server metric id.</param>
        /// <remarks>
        /// Servers may not necessarily support all metrics. To find what metrics are supported by upto date servers
        /// uses QueryAvailableMetrics method which returns collection of performance metrics. Once you located metric
        /// that you are interested in, create new metric id from one returned in perfmon metric using MetricId.FromPerfmonMetric static method
        /// and pass as an argument to GetMetricMonitor.
        /// </remarks>
        /// <returns>Reference to &lt;see cref="ServerMetricMonitor"/&gt; object on success</returns>
        /// <exception cref="ArgumentNullException">The argument 'metricID' is null</exception>
        [ComVisible(false)]
        public ServerMetricMonitor GetMetricMonitor(MetricId metricID)
        {
            if (metricID == null)
            {
                throw new ArgumentNullException("metricID");
            }
            Server server = ((Server)(Parent));

            // A new monitor object is returned on every call; monitors are not cached here.
            return new ServerMetricMonitor(server, metricID);
        }

        #region ISerializable Members

        /// <summary>
        /// Gets object data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion

        private void SetServerAlertsState(bool enabled)
        {
            // Leaving the snoozed state also resets the wake-up time to DateTime.MinValue, so
            // SnoozedAlertsWakeUpTime never shows an old snooze after alerts are enabled or
            // disabled. The stored snooze ticks stay as they were; SaveAlerts reads them only
            // while the state is Snoozed.
            AlertsState = enabled ? AlertsState.Enabled : AlertsState.Disabled;
            SnoozedAlertsWakeUpTime = DateTime.MinValue;
        }

        /// <summary>
        /// Sends the state already stored in this object to the Server that owns it.
        /// </summary>
        private void UpdateAlertsData()
        {
            Server srv = this.Parent as Server;
            ServerAlertsHelper.SaveAlerts(srv);
        }
    }

    /// <summary>
    /// Provides information about an <see cref="System.Diagnostics.PerformanceCounter"/> that is available on a server.
    /// </summary>
    /// <remarks>
    /// This class is an interop wrapper around the RM monitoring subsystem SAL.
    /// </remarks>
    public class AvailablePerformanceMetric
    {
        private FarmConnection m_farmConnection;
        private long m_serverUid;
        private string m_objectName;

        /// <summary>
        /// Holds identifiers only, not an open interface.
        /// </summary>
        internal AvailablePerformanceMetric(FarmConnection farmConnection, long serverUid, string objectName)
        {
            m_farmConnection = farmConnection;
            m_serverUid = serverUid;
            m_objectName = objectName;
        }

        /// <summary>
        /// Queries list of available counters for the performance object.
        /// </summary>
        public StringCollection QueryCounters()
        {
            string[] counters;

            // Each query acquires its own interface from the connection and releases it before the
            // result is built.
            using (InterfaceWrapper<IMonitorSubsystemSAL7Interop> wrapper = m_farmConnection.RmConnection.GetInterface<IMonitorSubsystemSAL7Interop>())
            {
                wrapper.Interface.EnumeratePerfmonCounters(
                    ImaUtil.ConvertUidToHostId(m_serverUid),
                    m_objectName,
                    out counters);
            }
            StringCollection result = new StringCollection();
            foreach (string counter in counters)
            {
                result.Add(counter);
            }
            // The returned collection is a read-only copy of the server's answer.
            result.SetReadOnly(true);
            return result;
        }

        /// <summary>
        /// Queries list of available instances for the PerformanceCounter.
        /// </summary>
        /// <param name="hasInstances">Indicates whether PerformanceCounter has instances. If this property is true, name of the Performance object has instances shown in Windows Performance Monitor.</param>
        public StringCollection QueryInstances(out bool hasInstances)
        {
            string[] instances;

            using (InterfaceWrapper<IMonitorSubsystemSAL7Interop> wrapper = m_farmConnection.RmConnection.GetInterface<IMonitorSubsystemSAL7Interop>())
            {
                wrapper.Interface.EnumeratePerfmonInstances(
                    ImaUtil.ConvertUidToHostId(m_serverUid),
                    m_objectName,
                    out hasInstances,
                    out instances);
            }
            StringCollection result = new StringCollection();
            foreach (string instance in instances)
            {
                result.Add(instance);
            }
            // Read-only like the counter list. hasInstances carries whatever the server call
            // reported.
            result.SetReadOnly(true);
            return result;
        }

        /// <summary>
        /// Gets the object name associated with the PerformanceCounter.
        /// </summary>
        public string Object
        {
            get
            {
                return m_objectName;
            }
        }
    }


    /// <summary>
    /// Pushes the alert state held in a server's ServerMonitoring object to the farm.
    /// </summary>
    internal static class ServerAlertsHelper
    {
        internal static void SaveAlerts(Server server)
        {
            // One interface wrapper is acquired per save, and the using block releases it even if
            // the server call throws.
            using (InterfaceWrapper<ISmaSal2Interop> wrapper = server.FarmConnection.RmConnection.GetInterface<ISmaSal2Interop>())
            {
                // The branch follows the state already stored on server.Monitoring. Callers must
                // update AlertsState, and SnoozeTime for a snooze, before calling this method.
                if (server.Monitoring.AlertsState == AlertsState.Snoozed)
                {
                    // A snooze sends only the duration in ticks. The locally computed wake-up time
                    // is not sent.
                    wrapper.Interface.SnoozeServerAlerts(
                        ImaUtil.ConvertUidToHostId(server.Uid),
                        server.Monitoring.SnoozeTime);
                }
                else
                {
                    // Every state other than Snoozed maps to one flag, and it is true only for
                    // Disabled. Any other state clears the disabled flag on the server.
                    wrapper.Interface.SetServerAlertsDisabledState(
                        ImaUtil.ConvertUidToHostId(server.Uid),
                        server.Monitoring.AlertsState == AlertsState.Disabled);
                }

            }
        }
    }

    /// <summary>
    /// Configures alert threshold.
    /// </summary>
    [Serializable]
    public class AlertThreshold : PropertyObject, ISerializable
    {
        private double m_threshold;
        private TimeSpan m_period;

        internal AlertThreshold()
        { }

        /// <summary>
        /// Initializes a new instance of the AlertThreshold class from serialization information.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected AlertThreshold(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        /// <summary>
        /// Gets or sets threshold value.
        /// </summary>
        public double Value
        {
            get
            {
                OnPropertyAccessed("Value");
                return m_threshold;
            }
            set
            {
                OnPropertyAccessed("Value");
                m_threshold = value;
                OnPropertyModified("Value");
            }
        }

        /// <summary>
        /// Gets or sets alert threshold period.
        /// </summary>
        [ComVisible(false)]
        public TimeSpan Period
        {
            get
            {
                OnPropertyAccessed("Period");
                return m_period;
            }
            set
            {
                OnPropertyAccessed("Period");
                m_period = value;
                OnPropertyModified("Period");
            }
        }

        /// <summary>
        /// Gets or sets period in seconds. Backs Period property.
        /// </summary>
        [NoCopy]
        public long PeriodSeconds
        {
            get
            {
                // Convert.ToInt64 rounds to the nearest whole second, with halves going to the
                // even number. So 90.4 s reads as 90, 2.5 s as 2 and 3.5 s as 4.
                return Convert.ToInt64(this.Period.TotalSeconds);
            }
            set
            {
                // Convert.ToInt32 throws OverflowException for values outside the Int32 range.
                // Otherwise the value becomes whole seconds, so 3600 sets Period to one hour.
                // Writing through Period raises its notifications; this property raises none of
                // its own.
                this.Period = new TimeSpan(0, 0, Convert.ToInt32(value));
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Gets object data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }

    /// <summary>
    /// Configures alert thresholds for a monitored performance metric.
    /// </summary>
    [Serializable]
    public class AlertThresholds : PropertyObject, ISerializable
    {
        private bool m_poorPerformanceIndicatedByHighValues;
        /// <summary>
        /// Both thresholds are created along with the object and exposed through get-only
        /// properties. Callers therefore edit the existing Red and Yellow instances in place and
        /// cannot replace them.
        /// </summary>
        private AlertThreshold m_redAlertThreshold = new AlertThreshold();
        private AlertThreshold m_yellowAlertThreshold = new AlertThreshold();

        internal AlertThresholds()
        { }

        /// <summary>
        /// Initializes a new instance of the AlertThresholds class from serialization information.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected AlertThresholds(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        /// <summary>
        /// Gets or sets whether high numeric values indicate poor performance or not.
        /// </summary>
        public bool PoorPerformanceIndicatedByHighValues
        {
            get
            {
                OnPropertyAccessed("PoorPerformanceIndicatedByHighValues");
                return m_poorPerformanceIndicatedByHighValues;
            }
            set
            {
                OnPropertyAccessed("PoorPerformanceIndicatedByHighValues");
                m_poorPerformanceIndicatedByHighValues = value;
                OnPropertyModified("PoorPerformanceIndicatedByHighValues");
            }
        }

        /// <summary>
        /// Gets red alert threshold settings.
        /// </summary>
        public AlertThreshold Red
        {
            get
            {
                OnPropertyAccessed("Red");
                return m_redAlertThreshold;
            }
        }

        /// <summary>
        /// Gets yellow alert threshold settings.
        /// </summary>
        public AlertThreshold Yellow
        {
            get
            {
                OnPropertyAccessed("Yellow");
                return m_yellowAlertThreshold;
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Gets object data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }

    /// <summary>
    /// Configures which processes are ignored for CPU monitoring.
    /// </summary>
    [Serializable]
    public class IgnoredProcesses : PropertyObject, ISerializable
    {
        /// <summary>
        /// Maximum length of a process name.
        /// </summary>
        private const int c_MaxProcessNameLength = 255;
        /// <summary>
        /// Maximum number of processes that can be ignored.
        /// </summary>
        private const int c_MaxIgnoredProcesses = 2000;
        private bool m_ignoreSystemProcesses;
        private bool m_ignoreRecommendedProcesses;
        private StringCollection m_additionalProcesses;
        private StringCollection m_recommendedProcesses;

        internal IgnoredProcesses()
        {
            // Both collections start empty.
            m_additionalProcesses = new StringCollection();
            m_recommendedProcesses = new StringCollection();
        }

        internal IgnoredProcesses(
            bool ignoreSystemProcesses,
            bool ignoreRecommendedProcesses,
            string[] defaultProcesses,
            string[] additionalProcesses
            )
        {
            m_ignoreSystemProcesses = ignoreSystemProcesses;
            m_ignoreRecommendedProcesses = ignoreRecommendedProcesses;
            // Copy default processes.
            m_recommendedProcesses = new StringCollection();
            // Neither array may be null, because foreach over a null array throws
            // NullReferenceException.
            foreach (string process in defaultProcesses)
            {
                m_recommendedProcesses.Add(process);
            }
            // Recommended processes are copied from the supplied defaults and then frozen as
            // read-only and fixed-size. The additional processes below stay editable.
            m_recommendedProcesses.SetReadOnly(true);
            m_recommendedProcesses.SetFixedSize(true);
            // Copy additional processes.
            m_additionalProcesses = new StringCollection();
            foreach (string process in additionalProcesses)
            {
                m_additionalProcesses.Add(process);
            }
        }

        /// <summary>
        /// Initializes a new instance of the IgnoredProcesses class from serialization information.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected IgnoredProcesses(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        /// <summary>
        /// Gets or sets value indicating whether system processes are ignored or not.
        /// </summary>
        [PropertyGroup(PropertyGroups.Configuration)]
        public bool IgnoreSystemProcesses
        {
            get
            {
                OnPropertyAccessed("IgnoreSystemProcesses");
                return m_ignoreSystemProcesses;
            }
            set
            {
                OnPropertyAccessed("IgnoreSystemProcesses");
                m_ignoreSystemProcesses = value;
                OnPropertyModified("IgnoreSystemProcesses");
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether recommended processes are ignored or not.
        /// </summary>
        [PropertyGroup(PropertyGroups.Configuration)]
        public bool IgnoreRecommendedProcesses
        {
            get
            {
                OnPropertyAccessed("IgnoreRecommendedProcesses");
                return m_ignoreRecommendedProcesses;
            }
            set
            {
                OnPropertyAccessed("IgnoreRecommendedProcesses");
                m_ignoreRecommendedProcesses = value;
                OnPropertyModified("IgnoreRecommendedProcesses");
            }
        }

        /// <summary>
        /// Gets additional collection of processes that will be ignored.
        /// </summary>
        [PropertyGroup(PropertyGroups.Configuration)]
        public StringCollection AdditionalProcesses
        {
            get
            {
                OnPropertyAccessed("AdditionalProcesses");
                return m_additionalProcesses;
            }
        }

        /// <summary>
        /// Gets collection of recommended processes that will be ignored.
        /// </summary>
        [PropertyGroup(PropertyGroups.Configuration)]
        public StringCollection RecommendedProcesses
        {
            get
            {
                OnPropertyAccessed("RecommendedProcesses");
                return m_recommendedProcesses;
            }
        }

        /// <summary>
        /// Fills this object from the wrapper and applies the name validation, duplicate and size
        /// limits to the additional processes.
        /// </summary>
        internal void Load(IgnoredProcessesWrapper wrapper)
        {
            // Assigned through the properties so that access and modification notifications fire,
            // just as they do for a caller's edit.
            this.IgnoreSystemProcesses = wrapper.IgnoreSystemProcesses;
            this.IgnoreRecommendedProcesses = wrapper.IgnoreRecommendedProcesses;
            // Load replaces rather than merges, so the existing additional processes are cleared
            // first.
            this.AdditionalProcesses.Clear();
            // Used as a set of lower-cased names; its values are never read.
            Dictionary<string, string> uniqueProcesses = new Dictionary<string, string>();
            foreach (string process in wrapper.AdditionalProcesses)
            {
                // The conditions run left to right. ValidateProcessName rejects null and empty
                // names before ToLower is called on them, and the count check stops growth at
                // c_MaxIgnoredProcesses. A name that fails any test is dropped silently, with no
                // error.
                if (ValidateProcessName(process) &&
                    this.AdditionalProcesses.Count < c_MaxIgnoredProcesses &&
                    !uniqueProcesses.ContainsKey(process.ToLower(CultureInfo.CurrentCulture)))
                {
                    // Duplicates are found case-insensitively through the lower-cased key, and the
                    // first spelling is kept. Loading "Notepad.exe" and then "NOTEPAD.EXE" keeps
                    // only "Notepad.exe". Lower-casing uses the current culture, so the comparison
                    // follows the locale of the calling machine.
                    uniqueProcesses[process.ToLower(CultureInfo.CurrentCulture)] = null;
                    this.AdditionalProcesses.Add(process);
                }
            }
        }

        /// <summary>
        /// A valid name is non-empty, at most 255 characters long and free of every character
        /// returned by Path.GetInvalidFileNameChars, so path separators are rejected. For example,
        /// "svc.exe" passes and "bin\svc.exe" fails.
        /// </summary>
        internal static bool ValidateProcessName(string name)
        {
            return !String.IsNullOrEmpty(name) && name.Length <= c_MaxProcessNameLength &&
                   name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// The same cap of 2000 that Load enforces.
        /// </summary>
        internal static int MaxIgnoredProcesses
        {
            get
            {
                return c_MaxIgnoredProcesses;
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Gets object data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
