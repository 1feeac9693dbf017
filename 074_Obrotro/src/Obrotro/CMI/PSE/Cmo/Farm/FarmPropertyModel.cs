/*
 * Presents farm-wide settings to callers by forwarding nearly every property to the Farm object
 * supplied by the base class, so reads and writes go straight through and the model keeps no copy
 * of its own. Instances come only from CreateInstance, which runs the private constructor and then
 * Initialize, and Initialize starts a thread-pool load of offline users without waiting for it. A
 * few properties translate between enumerations, or stored hour and minute fields, and the
 * zero-based indexes or DateTime values exposed here. Saving and cancelling go through the
 * memento, commit and refresh overrides, which drive the farm's transaction state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.Cmo.Farm.Dialogs;
using Obrotro.CMI.PSE.Core.Interfaces;
using ccl = Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Cmo.Farm
{
    /// <summary>
    /// Sealed, with a private constructor, so CreateInstance is the only way to get an instance;
    /// Farm, used by every member, comes from the base class.
    /// </summary>
    public sealed class FarmPropertyModel : BaseClasses.UseFarmSettingsPropertyModelBase
    {
        #region CLI Interface

        /// <summary>
        /// Factory that makes sure Initialize has run before the model is returned; a model built
        /// any other way would skip both the base setup and the offline-user load.
        /// </summary>
        public static FarmPropertyModel CreateInstance(ccl.CollectionOfICmo cmos)
        {
            FarmPropertyModel result = new FarmPropertyModel(cmos);
            result.Initialize();

            return result;
        }

        #endregion

        #region Constructors

        private FarmPropertyModel(ccl.CollectionOfICmo cmos) : base(cmos)
        {
        }

        #endregion

        #region Members

        /// <summary>
        /// Runs base setup, then queues Farm.LoadOfflineUsers(true) on a thread-pool thread and
        /// returns at once. Nothing waits for or observes that work item, so OfflineUsers can be
        /// read before the load has finished.
        /// </summary>
        public override void Initialize()
        {
            // Base setup comes first, so the background load is queued only after it has
            // completed.
            base.Initialize();

            System.Threading.ThreadPool.QueueUserWorkItem(delegate(object unused)
            {
                Farm.LoadOfflineUsers(true);
            });
        }

        #region Config Log Settings

        /// <summary>
        /// True only when the farm reports the AdminTasksLogView permission; the logging setters
        /// below do not consult it themselves.
        /// </summary>
        public bool CanEditConfigurationLogSettings
        {
            get { return Farm.HasPermission(Obrotro.CpsSdk.Common.AdminTask.AdminTasksLogView); }
        }

        public bool ConfigurationLoggingEnabled
        {
            get { return Farm.LogAdminTasksEnabled; }
            set { Farm.LogAdminTasksEnabled = value; }
        }

        public bool RequireCredentialsOnClearLog
        {
            get { return Farm.RequireCredentialsOnClearLog; }
            set { Farm.RequireCredentialsOnClearLog = value; }
        }

        #endregion

        #region Access Control

        public bool AllowChangesWhileDisconnected
        {
            get { return Farm.AllowChangesWhileDisconnected; }
            set { Farm.AllowChangesWhileDisconnected = value; }
        }

        public IConfigurationLoggingInfo ConfigurationLoggingInfo
        {
            get { return Farm.ConfigurationLoggingInfo; }
            set { Farm.ConfigurationLoggingInfo = value; }
        }

        [CLSCompliant(false)]
        public MetaFrameCOM.MFConnectionAccessControl ConnectionAccessControl
        {
            get { return Farm.ConnectionAccessControl; }
            set { Farm.ConnectionAccessControl = value; }
        }

        #endregion

        #region Limits

        /// <summary>
        /// Derived from MaxConnectionsPerUser, where -1 is the only value that yields false.
        /// Example: a limit of 5 or of 0 gives true, and -1 gives false.
        /// </summary>
        public bool AllowMaxConnections
        {
            get { return MaxConnectionsPerUser != -1; }
        }

        public int MaxConnectionsPerUser
        {
            get { return Farm.MaxConnectionsPerUser; }
            set { Farm.MaxConnectionsPerUser = value; }
        }

        public bool EnforceLimitOnAdmins
        {
            get { return Farm.EnforceLimitOnAdmins; }
            set { Farm.EnforceLimitOnAdmins = value; }
        }

        public bool LogOverLimitDenials
        {
            get { return Farm.LogOverLimitDenials; }
            set { Farm.LogOverLimitDenials = value; }
        }

        public int HCAPercentMaxOfflineServers
        {
            get { return Farm.HCAPercentMaxOfflineServers; }
            set { Farm.HCAPercentMaxOfflineServers = value; }
        }

        /// <summary>
        /// Counts Farm.Servers on each read; nothing is cached here.
        /// </summary>
        public int ServerCount
        {
            get { return Farm.Servers.Count; }
        }

        #endregion

        #region Memory Optimization

        /// <summary>
        /// Returned as Farm supplies it, with no copy made in this class and no setter, so changes
        /// can only be made through the returned collection.
        /// </summary>
        public Collection<string> MemoryOptAppExclusionList
        {
            get { return Farm.MemoryOptAppExclusionList; }
        }

        public MemoryOptimizationInterval MemoryOptimizationInterval
        {
            get { return Farm.MemoryOptimizationInterval; }
            set { Farm.MemoryOptimizationInterval = value; }
        }

        /// <summary>
        /// Combines the stored hour and minute into a DateTime with a fixed date part and zero
        /// seconds. If Farm holds an hour outside 0-23 or a minute outside 0-59, the DateTime
        /// constructor throws.
        /// </summary>
        public DateTime MemoryOptimizationTime
        {
            get { return new DateTime(1900, 1, 1, Farm.MemoryOptimizationHour, Farm.MemoryOptimizationMinute, 0); }
            // Only Hour and Minute are kept; the date, seconds and milliseconds of the value are
            // dropped. Example: assigning 14:37:52 on any day stores hour 14 and minute 37, and
            // reading back gives 14:37:00 on the fixed date.
            set
            {
                DateTime v = value;
                Farm.MemoryOptimizationHour = v.Hour;
                Farm.MemoryOptimizationMinute = v.Minute;
            }
        }

        /// <summary>
        /// Exposes the weekday as an index from 0 to 6 with Sunday as 0, translating to and from
        /// the MemoryOptimizationWeekDays enumeration.
        /// </summary>
        public int MemoryOptimizationWeekDay
        {
            get
            {
                switch (Farm.MemoryOptimizationWeekDay)
                {
                    case MemoryOptimizationWeekDays.Sunday:
                        return 0;
                    case MemoryOptimizationWeekDays.Monday:
                        return 1;
                    case MemoryOptimizationWeekDays.Tuesday:
                        return 2;
                    case MemoryOptimizationWeekDays.Wednesday:
                        return 3;
                    case MemoryOptimizationWeekDays.Thursday:
                        return 4;
                    case MemoryOptimizationWeekDays.Friday:
                        return 5;
                    case MemoryOptimizationWeekDays.Saturday:
                        return 6;
                    // Unused, and any other value, lands here and reads as Sunday, so a -1 written
                    // through the setter comes back as 0.
                    default:
                        return 0;
                }
            }
            set
            {
                // Starts as Unused, so -1 and every integer outside 0-6 store Unused. Example:
                // setting 7 stores Unused, and the getter then returns 0.
                MemoryOptimizationWeekDays day = MemoryOptimizationWeekDays.Unused;
                switch (value)
                {
                    case -1:
                        day = MemoryOptimizationWeekDays.Unused;
                        break;
                    case 0:
                        day = MemoryOptimizationWeekDays.Sunday;
                        break;
                    case 1:
                        day = MemoryOptimizationWeekDays.Monday;
                        break;
                    case 2:
                        day = MemoryOptimizationWeekDays.Tuesday;
                        break;
                    case 3:
                        day = MemoryOptimizationWeekDays.Wednesday;
                        break;
                    case 4:
                        day = MemoryOptimizationWeekDays.Thursday;
                        break;
                    case 5:
                        day = MemoryOptimizationWeekDays.Friday;
                        break;
                    case 6:
                        day = MemoryOptimizationWeekDays.Saturday;
                        break;
                }
                Farm.MemoryOptimizationWeekDay = day;
            }
        }

        public int MemoryOptimizationDayofMonth
        {
            get { return Farm.MemoryOptimizationDayofMonth; }
            set { Farm.MemoryOptimizationDayofMonth = value; }
        }

        public bool MemoryOptimizationUseLocalSystem
        {
            get { return Farm.MemoryOptimizationUseLocalSystem; }
            set { Farm.MemoryOptimizationUseLocalSystem = value; }
        }

        public SimpleUser MemoryOptimizationUser
        {
            get { return Farm.MemoryOptimizationUser; }
            set { Farm.MemoryOptimizationUser = value; }
        }

        public SecureString MemoryOptimizationPassword
        {
            get { return Farm.MemoryOptimizationPassword; }
            set { Farm.MemoryOptimizationPassword = value; }
        }

        #endregion

        #region Offline User Settings

        /// <summary>
        /// Builds a new collection on every read, wrapping each SimpleUser in a UserAccount
        /// switched to its full name. Adding to or removing from the returned collection does not
        /// change Farm until it is assigned back through the setter. Because the load queued by
        /// Initialize may still be running, an early read can return fewer users.
        /// </summary>
        public ccl.CollectionOfIIdentity OfflineUsers
        {
            get
            {
                ccl.CollectionOfIIdentity users = new ccl.CollectionOfIIdentity();

                foreach (SimpleUser user in Farm.OfflineUsers)
                {
                    UserAccount userAccount = new UserAccount(user);
                    userAccount.UseFullName();
                    users.Add(userAccount);
                }

                return users;
            }
            // A null value is treated as an empty list, so Farm always receives a collection and
            // never null.
            set
            {
                List<SimpleUser> users = new List<SimpleUser>();
                if (null != value)
                {
                    foreach (ccl.IIdentity user in value)
                    {
                        // Each identity is converted back to a SimpleUser, undoing the UserAccount
                        // wrapping done by the getter.
                        users.Add(new SimpleUser(user));
                    }
                }

                // The list is wrapped in a ReadOnlyCollection, which offers no way to add or
                // remove entries.
                Farm.OfflineUsers = new System.Collections.ObjectModel.ReadOnlyCollection<SimpleUser>(users);
            }
        }

        public int OfflineLicensePeriod
        {
            get { return Farm.OfflineLicensePeriod; }
            set { Farm.OfflineLicensePeriod = value; }
        }

        /// <summary>
        /// These bounds come from Farm; the OfflineLicensePeriod setter does not check values
        /// against them here.
        /// </summary>
        public int OfflineLicensePeriodMin
        {
            get { return Farm.OfflineLicensePeriodMin; }
        }

        public int OfflineLicensePeriodMax
        {
            get { return Farm.OfflineLicensePeriodMax; }
        }

        public bool LicenseServerOk
        {
            get { return Farm.LicenseServerOk; }
        }

        #endregion

        #region Reliability Settings

        public bool SessionReliabilityEnabled
        {
            get { return Farm.SessionReliabilityEnabled; }
            set { Farm.SessionReliabilityEnabled = value; }
        }

        public int SessionReliabilityPort
        {
            get { return Farm.SessionReliabilityPort; }
            set { Farm.SessionReliabilityPort = value; }
        }

        public int SessionReliabilityTimeout
        {
            get { return Farm.SessionReliabilityTimeout; }
            set { Farm.SessionReliabilityTimeout = value; }
        }

        #endregion

        #region Shadowing

        public bool MergeShadowPolicies
        {
            get { return Farm.MergeShadowPolicies; }
            set { Farm.MergeShadowPolicies = value; }
        }

        #endregion

        #region Network

        public bool EnableDNSAddressResolution
        {
            get { return Farm.EnableDNSAddressResolution; }
            set { Farm.EnableDNSAddressResolution = value; }
        }

        public string NDSPreferredTree
        {
            get { return Farm.NDSPreferredTree; }
            set { Farm.NDSPreferredTree = value; }
        }

        public bool DataCollectorsRespondToClientBroadcast
        {
            get { return Farm.DataCollectorsRespondToClientBroadcast; }
            set { Farm.DataCollectorsRespondToClientBroadcast = value; }
        }

        public bool RASRespondToClientBroadcast
        {
            get { return Farm.RASRespondToClientBroadcast; }
            set { Farm.RASRespondToClientBroadcast = value; }
        }

        public bool UseClientLocalTime
        {
            get { return Farm.UseClientLocalTime; }
            set { Farm.UseClientLocalTime = value; }
        }

        public bool DisableClientLocalTimeEstimation
        {
            get { return Farm.DisableClientLocalTimeEstimation; }
            set { Farm.DisableClientLocalTimeEstimation = value; }
        }

        public bool Enable32BitIconColorDepth
        {
            get { return Farm.Enable32BitIconColorDepth; }
            set { Farm.Enable32BitIconColorDepth = value; }
        }

        #endregion

        #region Application Secure

        public bool LogTarponApplicationEvents
        {
            get { return Farm.LogTarponApplicationEvents; }
            set { Farm.LogTarponApplicationEvents = value; }
        }

        public bool TrustTarponClients
        {
            get { return Farm.TrustTarponClients; }
            set { Farm.TrustTarponClients = value; }
        }

        #endregion

        #region Virtual IP

        public Collection<string> VirtualIPProcesses
        {
            get { return Farm.VirtualIPProcesses; }
        }

        public Collection<string> VirtualLoopbackProcesses
        {
            get { return Farm.VirtualLoopbackProcesses; }
        }

        public Collection<long> VirtualLoopbackServerIds
        {
            get { return Farm.VirtualLoopbackServerIds; }
        }

        public ReadOnlyCollection<VirtualIPRange> VirtualIPRanges
        {
            get { return Farm.VirtualIPRanges; }
            set { Farm.VirtualIPRanges = value; }
        }

        #endregion

        #region Server Reboot

        public bool SendRebootWarning
        {
            get { return Farm.SendRebootWarning; }
            set { Farm.SendRebootWarning = value; }
        }

        public string RebootAdditionalWarningText
        {
            get { return Farm.RebootAdditionalWarningText; }
            set { Farm.RebootAdditionalWarningText = value; }
        }

        public bool DisableLogonsBeforeReboot
        {
            get { return Farm.DisableLogonsBeforeReboot; }
            set { Farm.DisableLogonsBeforeReboot = value; }
        }

        /// <summary>
        /// Maps the logon-disable lead time to a five-step index: Five is 0, Ten is 1, Fifteen is
        /// 2, Thirty is 3 and Sixty is 4.
        /// </summary>
        public int NumMinutesToDisableLogonsBeforeReboot
        {
            get
            {
                switch (Farm.NumMinutesToDisableLogonsBeforeReboot)
                {
                    case Obrotro.CpsSdk.Reboot.DisableLogons.Five:
                        return 0;
                    case Obrotro.CpsSdk.Reboot.DisableLogons.Ten:
                        return 1;
                    case Obrotro.CpsSdk.Reboot.DisableLogons.Fifteen:
                        return 2;
                    case Obrotro.CpsSdk.Reboot.DisableLogons.Thirty:
                        return 3;
                    case Obrotro.CpsSdk.Reboot.DisableLogons.Sixty:
                        return 4;
                    // Any unrecognised enumeration value reads as index 4, the same index as
                    // Sixty.
                    default:
                        return 4;
                }
            }
            set
            {
                // Starts at Sixty, so any index outside 0-4 stores Sixty. Example: setting 7
                // stores Sixty, and the getter then returns 4.
                Obrotro.CpsSdk.Reboot.DisableLogons setting = Obrotro.CpsSdk.Reboot.DisableLogons.Sixty;
                switch (value)
                {
                    case 0:
                        setting = Obrotro.CpsSdk.Reboot.DisableLogons.Five;
                        break;
                    case 1:
                        setting = Obrotro.CpsSdk.Reboot.DisableLogons.Ten;
                        break;
                    case 2:
                        setting = Obrotro.CpsSdk.Reboot.DisableLogons.Fifteen;
                        break;
                    case 3:
                        setting = Obrotro.CpsSdk.Reboot.DisableLogons.Thirty;
                        break;
                    case 4:
                        setting = Obrotro.CpsSdk.Reboot.DisableLogons.Sixty;
                        break;
                }

                Farm.NumMinutesToDisableLogonsBeforeReboot = setting;
            }
        }

        /// <summary>
        /// Uses the same five-step index scheme and the same fallback to Sixty as
        /// NumMinutesToDisableLogonsBeforeReboot, applied to the first reboot message lead time.
        /// </summary>
        public int NumMinutesToSendMessageBeforeReboot
        {
            get
            {
                switch (Farm.NumMinutesToSendMessageBeforeReboot)
                {
                    case Obrotro.CpsSdk.Reboot.FirstRebootMessage.Five:
                        return 0;
                    case Obrotro.CpsSdk.Reboot.FirstRebootMessage.Ten:
                        return 1;
                    case Obrotro.CpsSdk.Reboot.FirstRebootMessage.Fifteen:
                        return 2;
                    case Obrotro.CpsSdk.Reboot.FirstRebootMessage.Thirty:
                        return 3;
                    case Obrotro.CpsSdk.Reboot.FirstRebootMessage.Sixty:
                        return 4;
                    default:
                        return 4;
                }
            }
            set
            {
                // Starts at Sixty, so any index outside 0-4 stores Sixty, which reads back as 4.
                Obrotro.CpsSdk.Reboot.FirstRebootMessage setting = Obrotro.CpsSdk.Reboot.FirstRebootMessage.Sixty;
                switch (value)
                {
                    case 0:
                        setting = Obrotro.CpsSdk.Reboot.FirstRebootMessage.Five;
                        break;
                    case 1:
                        setting = Obrotro.CpsSdk.Reboot.FirstRebootMessage.Ten;
                        break;
                    case 2:
                        setting = Obrotro.CpsSdk.Reboot.FirstRebootMessage.Fifteen;
                        break;
                    case 3:
                        setting = Obrotro.CpsSdk.Reboot.FirstRebootMessage.Thirty;
                        break;
                    case 4:
                        setting = Obrotro.CpsSdk.Reboot.FirstRebootMessage.Sixty;
                        break;
                }

                Farm.NumMinutesToSendMessageBeforeReboot = setting;
            }
        }

        /// <summary>
        /// Index order here is One, Three, Five, Ten, Fifteen, and the fallback differs from the
        /// two properties above: it is Three, not the last step.
        /// </summary>
        public int ReminderRebootMessageIntervalInMinutes
        {
            get
            {
                switch (Farm.ReminderRebootMessageIntervalInMinutes)
                {
                    case Obrotro.CpsSdk.Reboot.ReminderRebootMessage.One:
                        return 0;
                    case Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Three:
                        return 1;
                    case Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Five:
                        return 2;
                    case Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Ten:
                        return 3;
                    case Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Fifteen:
                        return 4;
                    // An unrecognised enumeration value reads as index 1, the index of Three.
                    default:
                        return 1;
                }
            }
            set
            {
                // Starts at Three, so any index outside 0-4 stores Three. Example: setting 9
                // stores Three, and the getter then returns 1.
                Obrotro.CpsSdk.Reboot.ReminderRebootMessage setting = Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Three;
                switch (value)
                {
                    case 0:
                        setting = Obrotro.CpsSdk.Reboot.ReminderRebootMessage.One;
                        break;
                    case 1:
                        setting = Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Three;
                        break;
                    case 2:
                        setting = Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Five;
                        break;
                    case 3:
                        setting = Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Ten;
                        break;
                    case 4:
                        setting = Obrotro.CpsSdk.Reboot.ReminderRebootMessage.Fifteen;
                        break;
                }
                Farm.ReminderRebootMessageIntervalInMinutes = setting;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Reading the memento snapshots the farm through Farm.SaveState, and writing one hands it
        /// back to Farm.RestoreState, so assigning an earlier snapshot restores the farm to that
        /// state.
        /// </summary>
        protected override Interfaces.IMemento Memento
        {
            get { return Farm.SaveState(); }
            set { Farm.RestoreState(value); }
        }

        /// <summary>
        /// When not rolling back, the model's own SaveState runs before Farm.CommitTransaction, so
        /// the save happens before the commit. On rollback nothing is saved or committed, and the
        /// farm's transaction status is set to false.
        /// </summary>
        protected override void CommitMemento(bool rollingBack)
        {
            if (false == rollingBack)
            {
                SaveState();
                Farm.CommitTransaction();
            }
            else
            {
                Farm.TransactionStatus(false);
            }
        }

        /// <summary>
        /// Sets the farm's transaction status to true; CommitMemento sets it to false on rollback.
        /// </summary>
        protected override void CommitedSuccessfully()
        {
            Farm.TransactionStatus(true);
        }

        /// <summary>
        /// Returns immediately and reloads the farm on a thread-pool thread through Refresh, so
        /// values read right after cancelling may not yet reflect the reload.
        /// </summary>
        public override void DialogCanceled()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(Refresh);
        }

        /// <summary>
        /// Has the WaitCallback signature required by QueueUserWorkItem; the state argument is
        /// ignored.
        /// </summary>
        private void Refresh(object unused)
        {
            Farm.Refresh();
        }

        /// <summary>
        /// Comes straight from Farm, unlike CanEditConfigurationLogSettings, which checks one
        /// specific permission.
        /// </summary>
        public override bool CanEditSettings
        {
            get { return Farm.CanEditSettings; }
        }
    }
}
