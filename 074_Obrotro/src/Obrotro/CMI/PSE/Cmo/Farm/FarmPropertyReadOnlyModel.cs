/*
 * Exposes a farm's settings as read-only display values, mostly Yes/No, Enabled/Disabled or
 * resource-formatted strings, each tagged with FarmDisplayableProperty and DependsOn attributes
 * that give it a category and the conditions it is tied to. Initialize must run first: it
 * initializes the base with the Cmo, reloads the farm, and then builds a SQL Server or Oracle
 * sub-model from the farm's configuration logging info. Every other getter reads the current
 * FarmCmo through the Farm property each time it is called. So values reflect the farm object as
 * it is when read, and only the two database sub-models are fixed at Initialize.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;

using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Cmo.Farm.CustomTypes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Utils.CustomTypes;
using Obrotro.WinFormsControls.PropertyGrid;

using Obrotro.CMI.PSE.Cmo.Server;

namespace Obrotro.CMI.PSE.Cmo.Farm
{
    /// <summary>
    /// sets up the read only presentation model for the farm properties
    /// </summary>
    [ReadOnly(true)]
    public class FarmPropertyReadOnlyModel : UseFarmReadOnlyPropertyModel
    {
        /// <summary>
        /// Holds the SQL Server sub-model. Initialize sets it only when the farm's logging database
        /// type is Sql; otherwise it stays null and SQLServerProperties returns null.
        /// </summary>
        private SQLServerReadOnlyPropertyModel m_sqlDB;
        /// <summary>
        /// Oracle counterpart of m_sqlDB, set by Initialize only when the logging database type is
        /// Oracle.
        /// </summary>
        private OracleReadOnlyPropertyModel m_oracleDB;

        public FarmPropertyReadOnlyModel()
            : base(true)
        {
        }

        /// <summary>
        /// Must be called before the database sub-models are read. The base call comes first
        /// because Farm casts the Cmo property, and every later step reads the farm through it.
        /// </summary>
        public override void Initialize(ICmo cmo)
        {
            base.Initialize(cmo);

            try
            {
                // This runs before the database sub-models are created, so those models are built
                // from the logging info this load reads.
                Farm.CpsFarm.Load(true);
            }
            catch (Exception e)
            {
                // A failed load is only logged. Initialization goes on and builds the sub-model
                // from whatever logging info the farm already holds.
                Core.ServiceManager.Services.Exception.DumpException(e);
            }

            // The same info object is handed to whichever sub-model gets built. ConnectionType
            // below reads its DatabaseType again through the farm.
            IConfigurationLoggingInfo loggingInfo = Farm.ConfigurationLoggingInfo;

            // Only Sql and Oracle get a sub-model. For Db2, None or any other type neither field
            // is assigned, so on a Db2 farm both expandable properties return null even though
            // IsLoggingEnabled is true.
            switch (ConnectionType)
            {
                case DatabaseType.Sql:
                    {
                        m_sqlDB = new SQLServerReadOnlyPropertyModel(loggingInfo);
                    }
                    break;

                case DatabaseType.Oracle:
                    {
                        m_oracleDB = new OracleReadOnlyPropertyModel(loggingInfo);
                    }
                    break;
            }
        }

        #region FW Read only properties

        /// <summary>
        /// True for every database type except None, Db2 included. Several DependsOn attributes
        /// below name this private property by its string, so a rename must be made in those
        /// strings too.
        /// </summary>
        private bool IsLoggingEnabled
        {
            get { return !(ConnectionType == DatabaseType.None); }
        }

        [DependsOn("LicensableFeature:AdministratorAuditLogging")]
        [FarmDisplayableProperty("ConfigurationLogging", "ConfigurationLogging", IsDynamic = true)]
        public string ConfigurationLogging
        {
            get
            {
                // Uses the same None test as IsLoggingEnabled, so the Yes/No shown here always
                // matches that flag.
                return (IsLoggingEnabled) ? Yes : No;
            }
        }

        [FarmDisplayableProperty("DatabaseProvider", "ConfigurationLogging", IsDynamic = true)]
        [DependsOn("LicensableFeature:AdministratorAuditLogging")]
        [DependsOn("IsLoggingEnabled")]
        public string DatabaseProvider
        {
            get
            {
                // Reads the type straight from the farm's logging info, the same source
                // ConnectionType uses. None and any unlisted value fall through to the Unknown
                // text.
                switch (Farm.ConfigurationLoggingInfo.DatabaseType)
                {
                    case DatabaseType.Sql:
                        return ResString.Get(PSESubsystem.UI, "$DatabaseType_Sql");

                    case DatabaseType.Oracle:
                        return ResString.Get(PSESubsystem.UI, "$DatabaseType_Oracle");

                    case DatabaseType.Db2:
                        return ResString.Get(PSESubsystem.UI, "$DatabaseType_DB2");

                    default:
                        return ResString.Get(PSESubsystem.UI, "$DatabaseType_Unknown");
                }
            }
        }

        [FarmDisplayableProperty("LogAdminTasksEnabled", "ConfigurationLogging", IsDynamic = true)]
        [DependsOn("LicensableFeature:AdministratorAuditLogging")]
        [DependsOn("IsLoggingEnabled")]
        public string LogAdminTasksEnabled
        {
            // Like the other Yes/No getters here, this maps the farm's boolean directly: true
            // shows Yes and false shows No.
            get { return (Farm.LogAdminTasksEnabled) ? Yes : No; }
        }

        [FarmDisplayableProperty("RequireCredentialsOnClearLog", "ConfigurationLogging", IsDynamic = true)]
        [DependsOn("LicensableFeature:AdministratorAuditLogging")]
        [DependsOn("IsLoggingEnabled")]
        public string RequireCredentialsOnClearLog
        {
            get { return (Farm.RequireCredentialsOnClearLog) ? Yes : No; }
        }

        [FarmDisplayableProperty("AllowChangesWhileDisconnected", "ConfigurationLogging", IsDynamic = true)]
        [DependsOn("LicensableFeature:AdministratorAuditLogging")]
        [DependsOn("IsLoggingEnabled")]
        public string AllowChangesWhileDisconnected
        {
            get { return (Farm.AllowChangesWhileDisconnected) ? Yes : No; }
        }

        [FarmDisplayableProperty("SQLServerProperties", "ConfigurationLogging", Expandable = true, IsDynamic = true)]
        [DependsOn("LicensableFeature:AdministratorAuditLogging")]
        [DependsOn("IsLoggingEnabled")]
        [DependsOn("ConnectionType", DatabaseType.Sql)]
        public SQLServerReadOnlyPropertyModel SQLServerProperties
        {
            // Returns the instance built in Initialize. It is null if Initialize has not run or
            // the farm's logging type was not Sql.
            get { return m_sqlDB; }
        }

        [FarmDisplayableProperty("OracleReadOnlyProperties", "ConfigurationLogging", Expandable = true, IsDynamic = true)]
        [DependsOn("LicensableFeature:AdministratorAuditLogging")]
        [DependsOn("IsLoggingEnabled")]
        [DependsOn("ConnectionType", DatabaseType.Oracle)]
        public OracleReadOnlyPropertyModel OracleReadOnlyProperties
        {
            // Returns the instance built in Initialize. It is null unless the logging type was
            // Oracle at that time.
            get { return (m_oracleDB); }
        }

        [FarmDisplayableProperty("ConnectionAccessControl", "ConnectionAccessControl", IsDynamic = true)]
        [DependsOn("LicensableFeature:ConnectionAccessControl")]
        public string ConnectionAccessControl
        {
            get
            {
                // Only the three listed access modes have their own text. Every other value is
                // shown as the None text.
                switch (Farm.ConnectionAccessControl)
                {
                    case MFConnectionAccessControl.ACC_Any:
                        return ResString.Get(PSESubsystem.UI, "$ConnectionAccess_Any");

                    case MFConnectionAccessControl.ACC_MSAMLATER:
                        return ResString.Get(PSESubsystem.UI, "$ConnectionAccess_MSAMLater");

                    case MFConnectionAccessControl.ACC_MSAMPNAWI:
                        return ResString.Get(PSESubsystem.UI, "$ConnectionAccess_MSAMPNAWI");

                    default:
                        return ResString.Get(PSESubsystem.UI, "$ConnectionAccess_None");
                }
            }
        }

        /// <summary>
        /// A MaxConnectionsPerUser of -1 marks that there is no per-user limit.
        /// MaxConnectionsPerUser and EnforceLimitOnAdmins name this flag in their DependsOn
        /// attributes.
        /// </summary>
        public bool IsAllowMaxConnections
        {
            get
            {
                return Farm.MaxConnectionsPerUser != -1;
            }
        }

        [FarmDisplayableProperty("AllowMaxConnections", "ConnectionLimits", IsDynamic = true)]
        [DependsOn("LicensableFeature:ConnectionLimits")]
        public string AllowMaxConnections
        {
            get
            {
                // Same -1 test as IsAllowMaxConnections, turned into display text: -1 shows No,
                // and any other value, 0 included, shows Yes.
                return (Farm.MaxConnectionsPerUser == -1) ? No : Yes;
            }
        }

        [FarmDisplayableProperty("MaxConnectionsPerUser", "ConnectionLimits", IsDynamic = true)]
        [DependsOn("IsAllowMaxConnections")]
        [DependsOn("LicensableFeature:ConnectionLimits")]
        public int MaxConnectionsPerUser
        {
            get
            {
                // Returns the raw value, so a farm without a limit reports -1 here.
                return Farm.MaxConnectionsPerUser;
            }
        }

        [FarmDisplayableProperty("EnforceLimitOnAdmins", "ConnectionLimits", IsDynamic = true)]
        [DependsOn("LicensableFeature:ConnectionLimits")]
        [DependsOn("IsAllowMaxConnections")]
        public string EnforceLimitOnAdmins
        {
            get { return (Farm.EnforceLimitOnAdmins) ? Yes : No; }
        }

        [FarmDisplayableProperty("LogOverLimitDenials", "ConnectionLimits", IsDynamic = true)]
        [DependsOn("LicensableFeature:ConnectionLimits")]
        public string LogOverLimitDenials
        {
            get { return (Farm.LogOverLimitDenials) ? Yes : No; }
        }

        [FarmDisplayableProperty("MemoryOptAppExclusionList", "FW_Maloo", IsDynamic = true)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
        public StringGridCollection MemoryOptAppExclusionList
        {
            // A new collection is built from the farm's list on every read, so the grid sees the
            // list as it is at that moment.
            get { return new StringGridCollection(Farm.MemoryOptAppExclusionList, PSESubsystem.UI, "$MemoryOptAppExclusionList_Count", "$MemoryOptAppExclusionList_Title", ""); }
        }

        [FarmDisplayableProperty("MemoryOptimizationSchedule", "FW_Maloo", IsDynamic = true)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
        public string MemoryOptimizationSchedule
        {
            get
            {
                // Stays empty only for OnlyAtStartup, the one interval that skips the time
                // formatting.
                string sText = String.Empty;

                // check if specific time fields are valid       
                if (Farm.MemoryOptimizationInterval != MemoryOptimizationInterval.OnlyAtStartup)
                {
                    // applying a dummy data to time-only field.
                    // as we don't really use the date field.
                    DateTime dummyData = new DateTime(1753, 1, 1,
                                                         Farm.MemoryOptimizationHour,
                                                         Farm.MemoryOptimizationMinute,
                                                         0);
                    // ToShortTimeString follows the current culture: hour 14 and minute 5 give
                    // 2:05 PM under en-US and 14:05 under de-DE. The DateTime constructor throws
                    // ArgumentOutOfRangeException if the hour is outside 0 to 23 or the minute
                    // outside 0 to 59.
                    sText = dummyData.ToShortTimeString();
                }

                // Each interval fills its own resource string. Monthly passes the day of month and
                // the time, Weekly the localized day name and the time, and Daily only the time.
                switch (Farm.MemoryOptimizationInterval)
                {
                    case MemoryOptimizationInterval.Monthly:
                        return ResString.Get(PSESubsystem.UI, "$MemoryOptimizationInterval_Monthly", Farm.MemoryOptimizationDayofMonth, sText);
                    case MemoryOptimizationInterval.Weekly:
                        return ResString.Get(PSESubsystem.UI, "$MemoryOptimizationInterval_Weekly", DayOfWeek, sText);
                    case MemoryOptimizationInterval.Daily:
                        return ResString.Get(PSESubsystem.UI, "$MemoryOptimizationInterval_Daily", sText);
                    // Reached for OnlyAtStartup and for any interval value not listed above; both
                    // show the startup-only text.
                    default: // only at startup
                        break;
                }
                return ResString.Get(PSESubsystem.UI, "$MemoryOptimizationInterval_OnlyAtStartup");
            }
        }

        /// <summary>
        /// Gives the localized weekday name for the weekly schedule, using global resources rather
        /// than the UI subsystem. An unlisted weekday value yields String.Empty. Inside this class,
        /// this name hides the System.DayOfWeek type.
        /// </summary>
        private string DayOfWeek
        {
            get
            {
                switch (Farm.MemoryOptimizationWeekDay)
                {
                    case MemoryOptimizationWeekDays.Sunday:
                        return ResString.GetGlobal("$DayOfWeek_Sunday");
                    case MemoryOptimizationWeekDays.Monday:
                        return ResString.GetGlobal("$DayOfWeek_Monday");
                    case MemoryOptimizationWeekDays.Tuesday:
                        return ResString.GetGlobal("$DayOfWeek_Tuesday");
                    case MemoryOptimizationWeekDays.Wednesday:
                        return ResString.GetGlobal("$DayOfWeek_Wednesday");
                    case MemoryOptimizationWeekDays.Thursday:
                        return ResString.GetGlobal("$DayOfWeek_Thursday");
                    case MemoryOptimizationWeekDays.Friday:
                        return ResString.GetGlobal("$DayOfWeek_Friday");
                    case MemoryOptimizationWeekDays.Saturday:
                        return ResString.GetGlobal("$DayOfWeek_Saturday");
                    default:
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// Return true if Memory Optimisation uses the LOCAL SYSTEM account, false otherwise
        /// </summary>
        public bool IsMemoryOptimizationUseLocalSystem
        {
            // Backs both the Yes/No text below and the DependsOn condition on
            // MemoryOptimizationUser, which is tied to the false value.
            get { return Farm.MemoryOptimizationUseLocalSystem; }
        }

        [FarmDisplayableProperty("MemoryOptimizationUseLocalSystem", "FW_Maloo", IsDynamic = true)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
        public string MemoryOptimizationUseLocalSystem
        {
            get { return (IsMemoryOptimizationUseLocalSystem) ? Yes : No; }
        }

        [FarmDisplayableProperty("MemoryOptimizationUser", "FW_Maloo", IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
        [DependsOn("IsMemoryOptimizationUseLocalSystem", false)]
        public string MemoryOptimizationUser
        {
            // Joins the AAName part and the account name with a single backslash between them.
            get { return Farm.MemoryOptimizationUser.AAName + "\\" + Farm.MemoryOptimizationUser.AccountName; }
        }

        [FarmDisplayableProperty("HCAPercentMaxOfflineServers", "Hca", IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:HealthCheckAgent")]
        public string HCAPercentMaxOfflineServers
        {
            // Formatted with the current UI culture, while SessionReliabilityPort uses the current
            // culture.
            get { return Farm.HCAPercentMaxOfflineServers.ToString(CultureInfo.CurrentUICulture); }
        }

        [FarmDisplayableProperty("OfflineLicensePeriod", "Offline", IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:ApplicationStreaming")]
        public string OfflineLicensePeriod
        {
            // The period value goes in as a format argument, so its wording and units come from
            // the resource string.
            get { return ResString.Get(PSESubsystem.UI, "$OfflineLicensePeriod", Farm.OfflineLicensePeriod); }
        }

        public bool IsSessionReliabilityEnabled
        {
            get { return Farm.SessionReliabilityEnabled; }
        }

        [FarmDisplayableProperty("SessionReliabilityEnabled", "SessionReliability", IsDynamic = true)]
        [DependsOn("IsCps")]
        public string SessionReliabilityEnabled
        {
            // Shows Enabled/Disabled text rather than Yes/No. The boolean property above is the
            // one SessionReliabilityPort and SessionReliabilityTimeout name in their DependsOn
            // attributes.
            get { return IsSessionReliabilityEnabled ? Enabled : Disabled; }
        }

        [FarmDisplayableProperty("SessionReliabilityPort", "SessionReliability", IsDynamic = true)]
        [DependsOn("IsCps")]
        [DependsOn("IsSessionReliabilityEnabled")]
        public string SessionReliabilityPort
        {
            get { return Farm.SessionReliabilityPort.ToString(CultureInfo.CurrentCulture); }
        }

        [FarmDisplayableProperty("SessionReliabilityTimeout", "SessionReliability", IsDynamic = true)]
        [DependsOn("IsCps")]
        [DependsOn("IsSessionReliabilityEnabled")]
        public string SessionReliabilityTimeout
        {
            // The timeout is passed as a format argument, so its wording comes from the resource
            // string.
            get { return ResString.Get(PSESubsystem.UI, "$SessionReliabilityTimeout", Farm.SessionReliabilityTimeout); }
        }

        [FarmDisplayableProperty("MergeShadowPolicies", "ShadowPolicies", IsDynamic = true)]
        [DependsOn("IsCps")]
        public string MergeShadowPolicies
        {
            get { return (Farm.MergeShadowPolicies) ? Yes : No; }
        }

        [FarmDisplayableProperty("EnableDNSAddressResolution", "GeneralPage")]
        public string EnableDNSAddressResolution
        {
            // This property and NDSPreferredTree carry no DependsOn attribute, unlike most
            // properties in this class.
            get { return (Farm.EnableDNSAddressResolution) ? Enabled : Disabled; }
        }

        [FarmDisplayableProperty("NDSPreferredTree", "GeneralPage")]
        public string NDSPreferredTree
        {
            // Returned as the farm holds it, with no localization or formatting.
            get { return Farm.NDSPreferredTree; }
        }

        [FarmDisplayableProperty("DCRespondToClientBroadcast", "GeneralPage", IsDynamic = true)]
        [DependsOn("IsCps")]
        public string DataCollectorsRespondToClientBroadcast
        {
            get { return (Farm.DataCollectorsRespondToClientBroadcast) ? Yes : No; }
        }

        [FarmDisplayableProperty("RASRespondToClientBroadcast", "GeneralPage", IsDynamic = true)]
        [DependsOn("IsCps")]
        public string RASRespondToClientBroadcast
        {
            get { return (Farm.RASRespondToClientBroadcast) ? Yes : No; }
        }

        public bool IsUsingClientLocalTime
        {
            get { return Farm.UseClientLocalTime; }
        }

        [FarmDisplayableProperty("UseClientLocalTime", "GeneralPage", IsDynamic = true)]
        [DependsOn("IsCps")]
        public string UseClientLocalTime
        {
            get { return (IsUsingClientLocalTime) ? Yes : No; }
        }

        [FarmDisplayableProperty("DisableClientLocalTimeEstimation", "GeneralPage", IsDynamic = true)]
        [DependsOn("IsCps")]
        [DependsOn("IsUsingClientLocalTime")]
        public string DisableClientLocalTimeEstimation
        {
            // The display is inverted: a true DisableClientLocalTimeEstimation shows No and false
            // shows Yes.
            get { return (Farm.DisableClientLocalTimeEstimation) ? No : Yes; }
        }

        [FarmDisplayableProperty("Enable32BitIconColorDepth", "GeneralPage", IsDynamic = true)]
        [DependsOn("ComServerBuildSupports32BitIconColorDepth")]
        public string Enable32BitIconColorDepth
        {
            get { return (Farm.Enable32BitIconColorDepth) ? Yes : No; }
        }

        /// <summary>
        /// Named in the DependsOn of Enable32BitIconColorDepth, which ties that property to what
        /// the farm reports about its COM server build.
        /// </summary>
        public bool ComServerBuildSupports32BitIconColorDepth
        {
            get { return Farm.ComServerBuildSupports32BitIconColorDepth; }
        }

        [FarmDisplayableProperty("LogTarponApplicationEvents", "Tarpon", IsDynamic = true)]
        [DependsOn("LicensableFeature:ApplicationStreaming")]
        public string LogTarponApplicationEvents
        {
            get { return (Farm.LogTarponApplicationEvents) ? Yes : No; }
        }

        [FarmDisplayableProperty("TrustTarponClients", "Tarpon", IsDynamic = true)]
        [DependsOn("LicensableFeature:ApplicationStreaming")]
        public string TrustTarponClients
        {
            get { return (Farm.TrustTarponClients) ? Yes : No; }
        }

        [FarmDisplayableProperty("VirtualIPProcesses", "VirtualIP", IsExpandable.No, IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        public StringGridCollection VirtualIPProcesses
        {
            // Like the other string grids, a fresh collection wraps the farm's current list on
            // each read.
            get { return new StringGridCollection(Farm.VirtualIPProcesses, PSESubsystem.UI, "$VipProcessesCount_Desc", "$VipProcessItem_DisplayName", "$VipProcessItem_DisplayDesc"); }
        }

        [FarmDisplayableProperty("VirtualLoopbackProcesses", "VirtualIP", IsExpandable.No, IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        public StringGridCollection VirtualLoopbackProcesses
        {
            get { return new StringGridCollection(Farm.VirtualLoopbackProcesses, PSESubsystem.UI, "$VLoopbackProcessesCount_Desc", "$VLoopbackProcessItem_DisplayName", "$VLoopbackProcessItem_DisplayDesc"); }
        }

        [FarmDisplayableProperty("VirtualLoopbackServerNames", "VirtualIP", IsExpandable.No, IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        public StringGridCollection VirtualLoopbackServerNames
        {
            get
            {
                List<string> loopbackServerNames = new List<string>();
                ServerCmo serverCmo;
                // Each stored ID is looked up in the farm's servers, and IDs whose lookup gives
                // null are skipped. With IDs 7 and 9 where only 7 resolves, the grid lists one
                // name.
                foreach (Int64 loopbackServerID in Farm.VirtualLoopbackServerIds)
                {
                    serverCmo = Farm.Servers[loopbackServerID];
                    if (serverCmo != null) loopbackServerNames.Add(serverCmo.Name);
                }
                return new StringGridCollection(loopbackServerNames, PSESubsystem.UI, "$VLoopbackServerCount_Desc", "$VLoopbackServerItem_DisplayName", "$VLoopbackServerItem_DisplayDesc");
            }
        }

        [FarmDisplayableProperty("VirtualIPRanges", "VirtualIP", IsExpandable.No, IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        public VipRangesGridCollection VirtualIPRanges
        {
            // A new collection wraps the farm's ranges on every read.
            get { return new VipRangesGridCollection(Farm.VirtualIPRanges); }
        }

        /// <summary>
        /// Otherwise the farm's own CanViewRebootSettings decides. All five reboot properties below
        /// name this in their DependsOn attributes.
        /// </summary>
        protected bool IsUserAbleToViewFarmRebootSettings
        {
            // there will be no farm, when creating a new process
            get { return (Farm == null || Farm.CanViewRebootSettings); }
        }

        [DependsOn("IsUserAbleToViewFarmRebootSettings")]
        [FarmDisplayableProperty("RebootSendMessage", "Reboot", IsDynamic = true)]
        public string RebootSendMessage
        {
            get { return (Farm.SendRebootWarning) ? Enabled : Disabled; }
        }

        [DependsOn("IsUserAbleToViewFarmRebootSettings")]
        [FarmDisplayableProperty("RebootTimeForFirstMessage", "Reboot", IsDynamic = true)]
        public string RebootTimeForFirstMessage
        {
            // The minute count is cast to int before formatting. RebootFrequencyOfReminderMessage
            // uses the same resource key, so both values appear in one minute format.
            get { return ResString.Get(PSESubsystem.UI, "$RebootOptionFrequencyMinute", (int)Farm.NumMinutesToSendMessageBeforeReboot); }
        }

        [DependsOn("IsUserAbleToViewFarmRebootSettings")]
        [FarmDisplayableProperty("RebootFrequencyOfReminderMessage", "Reboot", IsDynamic = true)]
        public string RebootFrequencyOfReminderMessage
        {
            get { return ResString.Get(PSESubsystem.UI, "$RebootOptionFrequencyMinute", (int)Farm.ReminderRebootMessageIntervalInMinutes); }
        }

        [DependsOn("IsUserAbleToViewFarmRebootSettings")]
        [FarmDisplayableProperty("RebootMessageSummary", "Reboot", IsDynamic = true)]
        public string RebootMessageSummary
        {
            // Nests the fixed warning message text and the farm's additional warning text as the
            // two arguments of the summary format.
            get { return ResString.Get(PSESubsystem.UI, "$ReadOnlyRebootMessage",ResString.Get(PSESubsystem.UI, "$RebootWarningMessage"), Farm.RebootAdditionalWarningText); }
        }

        [DependsOn("IsUserAbleToViewFarmRebootSettings")]
        [FarmDisplayableProperty("RebootLogonSummary", "Reboot", IsDynamic = true)]
        public string RebootLogonSummary
        {
            // When logons are not disabled before reboot this shows plain No. Otherwise the minute
            // count, cast to int, goes into the minutes format.
            get { return (Farm.DisableLogonsBeforeReboot) ? ResString.Get(PSESubsystem.UI, "$RebootDisableLogonMinutes", (int) Farm.NumMinutesToDisableLogonsBeforeReboot) : No; }
        }

        #endregion FW Read only properties

        protected FarmCmo Farm
        {
            // A direct cast, so a Cmo that is not a FarmCmo throws InvalidCastException, and a
            // null Cmo gives null.
            get { return (FarmCmo)Cmo; }
        }

        private DatabaseType ConnectionType
        {
            // Read from the farm on each call rather than stored at Initialize.
            get { return Farm.ConfigurationLoggingInfo.DatabaseType; }
        }
    }
}
