/*
 * Assigns each administrative task an integer code and tags the base tasks, numbered 0 to 60, with
 * PermissionCategory attributes that group them. Further names are aliases defined by name on a
 * base task, so they share its value and compile to the same constant. Distinct codes follow in
 * three runs: 61 to 83 with 115, then 84 to 103, then 104 to 114, so every number from 0 to 115 is
 * taken. Categories sit on the declared field, so turning a value back into a name can land on an
 * alias with no attributes: ToString on 1 may yield FarmView rather than ViewFarm, since the name
 * chosen among equal values is unspecified.
 */
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// Aliases refer to base members by name, so renumbering a base member moves all its aliases
    /// with it; changing ViewFarm from 1 would carry FarmView, FarmViewMMC, ListZone, QueryFarm and
    /// ReadFarm along.
    /// </summary>
    public enum AdminTask
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown task</summary>
        Unknown = 0,

        /// <summary>
        /// Stacking several PermissionCategory attributes on one member compiles only if that
        /// attribute allows multiple use; ViewFarm carries three, Farm, TaskBased and ViewOnly.
        /// </summary>
        [PermissionCategory("Farm")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewFarm = 1,

        /// <summary>
        /// The edit tasks of this group keep Farm and TaskBased but drop ViewOnly; ZonesEdit below
        /// equals this value 2, whereas ZonesView has its own code 103.
        /// </summary>
        [PermissionCategory("Farm")]
        [PermissionCategory("TaskBased")]
        EditZone = 2,

        /// <summary>
        /// ModifyConfigurationLoggingOnObject and SetServerLogging below both equal 3, so at run
        /// time they cannot be told apart from EditLoggingConfig.
        /// </summary>
        [PermissionCategory("Farm")]
        [PermissionCategory("TaskBased")]
        EditLoggingConfig = 3,

        [PermissionCategory("Farm")]
        [PermissionCategory("TaskBased")]
        EditFarmOther = 4,

        [PermissionCategory("Administrators")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewAdmins = 5,

        [PermissionCategory("Administrators")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        LogonCpsConsole = 6,

        [PermissionCategory("Administrators")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        LogonWIConsole = 7,

        [PermissionCategory("IM")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewIM = 8,

        /// <summary>
        /// EditIM is tagged IM alone, without TaskBased, unlike ViewIM above;
        /// InstallationManagerEdit shares its value 9.
        /// </summary>
        [PermissionCategory("IM")]
        EditIM = 9,

        [PermissionCategory("RM")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewResources = 10,

        [PermissionCategory("RM")]
        [PermissionCategory("TaskBased")]
        EditResources = 11,

        [PermissionCategory("AIE")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewIE = 12,

        [PermissionCategory("AIE")]
        [PermissionCategory("TaskBased")]
        EditIE = 13,

        [PermissionCategory("LM")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewLoadEvaluators = 14,

        /// <summary>
        /// Four alias names below all equal 15: FarmServerLoadManagementModify, LoadManagerAssign,
        /// ManageLoadEvaluatorAssignments and ServerLoadManagementWrite.
        /// </summary>
        [PermissionCategory("LM")]
        [PermissionCategory("TaskBased")]
        AssignLoadEvaluators = 15,

        [PermissionCategory("LM")]
        [PermissionCategory("TaskBased")]
        EditLoadEvaluators = 16,

        [PermissionCategory("Monitoring")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewAlertsConfig = 17,

        [PermissionCategory("Monitoring")]
        [PermissionCategory("TaskBased")]
        EditAlertsConfig = 18,

        [PermissionCategory("Monitoring")]
        [PermissionCategory("TaskBased")]
        EditMyKnowlegeConfig = 19,

        [PermissionCategory("Monitoring")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewMyKnowledgeConfig = 20,

        /// <summary>
        /// The category text 'Monitoring Profiles' contains a space, so it must be matched exactly
        /// as written; neither monitoring profile task carries TaskBased.
        /// </summary>
        [PermissionCategory("Monitoring Profiles")]
        [PermissionCategory("ViewOnly")]
        ViewMonProfiles = 21,

        [PermissionCategory("Monitoring Profiles")]
        EditMonProfiles = 22,

        [PermissionCategory("Policies")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewUserPolicies = 23,

        [PermissionCategory("Policies")]
        [PermissionCategory("TaskBased")]
        EditUserPolicies = 24,

        /// <summary>
        /// ViewPrintersAndDrivers is TaskBased yet has no ViewOnly tag, unlike every other
        /// TaskBased view task; the printer tasks 25 to 29 all share PrinterManagement and
        /// TaskBased.
        /// </summary>
        [PermissionCategory("PrinterManagement")]
        [PermissionCategory("TaskBased")]
        ViewPrintersAndDrivers = 25,

        [PermissionCategory("PrinterManagement")]
        [PermissionCategory("TaskBased")]
        EditPrinterDrivers = 26,

        [PermissionCategory("PrinterManagement")]
        [PermissionCategory("TaskBased")]
        EditPrinters = 27,

        [PermissionCategory("PrinterManagement")]
        [PermissionCategory("TaskBased")]
        EditOtherPrinterSettings = 28,

        [PermissionCategory("PrinterManagement")]
        [PermissionCategory("TaskBased")]
        ReplicatePrinterDrivers = 29,

        /// <summary>
        /// ViewRMConfig is ViewOnly without TaskBased, the reverse of ConfigRM below;
        /// ResourceManagerView equals its 30.
        /// </summary>
        [PermissionCategory("RM")]
        [PermissionCategory("ViewOnly")]
        ViewRMConfig = 30,

        [PermissionCategory("RM")]
        [PermissionCategory("TaskBased")]
        ConfigRM = 31,

        [PermissionCategory("RM")]
        [PermissionCategory("TaskBased")]
        BillingReports = 32,

        [PermissionCategory("RM")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        CurrentAndSummaryReports = 33,

        [PermissionCategory("RM")]
        [PermissionCategory("TaskBased")]
        RMAlerts = 34,

        [PermissionCategory("RM")]
        [PermissionCategory("TaskBased")]
        RMNotifications = 35,

        /// <summary>
        /// None of the Applications-only tasks 36 to 40 and 60 carries TaskBased; ViewApps and
        /// ViewRMApps add ViewOnly.
        /// </summary>
        [PermissionCategory("Applications")]
        [PermissionCategory("ViewOnly")]
        ViewApps = 36,

        [PermissionCategory("Applications")]
        EditApps = 37,

        /// <summary>
        /// TerminateProcessApplication is declared between 37 and 38, so declaration order is not
        /// numeric order; its 60 is the highest base code, and TerminateApplicationProcess is its
        /// alias.
        /// </summary>
        [PermissionCategory("Applications")]
        TerminateProcessApplication = 60,

        [PermissionCategory("Applications")]
        [PermissionCategory("ViewOnly")]
        ViewRMApps = 38,

        [PermissionCategory("Applications")]
        EditRMApps = 39,

        [PermissionCategory("Applications")]
        RMAppAlerts = 40,

        /// <summary>
        /// ViewSessions is the only member with four categories; QuerySession, QuerySessions,
        /// QueryUserDetails, ReadSessions and SessionsViewProcesses all equal its 41.
        /// </summary>
        [PermissionCategory("Applications")]
        [PermissionCategory("Servers")]
        [PermissionCategory("TaskBased")]
        [PermissionCategory("ViewOnly")]
        ViewSessions = 41,

        /// <summary>
        /// The session actions 42 to 46 belong to both Applications and Servers. RemoteControl and
        /// SessionsShadow equal ConnectSessions (42), but SessionsConnect (95) and
        /// ServersRemoteControl (94) have their own codes and compare unequal to it.
        /// </summary>
        [PermissionCategory("Applications")]
        [PermissionCategory("Servers")]
        ConnectSessions = 42,

        [PermissionCategory("Applications")]
        [PermissionCategory("Servers")]
        DisconnectSessions = 43,

        [PermissionCategory("Applications")]
        [PermissionCategory("Servers")]
        LogoffSessions = 44,

        [PermissionCategory("Applications")]
        [PermissionCategory("Servers")]
        ResetSessions = 45,

        [PermissionCategory("Applications")]
        [PermissionCategory("Servers")]
        SendMessages = 46,

        /// <summary>
        /// Server tasks 47 to 59 carry Servers only, with ViewOnly added on ViewRMInfo and
        /// ViewServerInfo.
        /// </summary>
        [PermissionCategory("Servers")]
        InstallAndUninstallPackages = 47,

        [PermissionCategory("Servers")]
        AssignApps = 48,

        [PermissionCategory("Servers")]
        [PermissionCategory("ViewOnly")]
        ViewRMInfo = 49,

        [PermissionCategory("Servers")]
        EditRMInfo = 50,

        [PermissionCategory("Servers")]
        RMServerAlerts = 51,

        [PermissionCategory("Servers")]
        AssignRMApps = 52,

        [PermissionCategory("Servers")]
        AssignMonitoringProfiles = 53,

        [PermissionCategory("Servers")]
        [PermissionCategory("ViewOnly")]
        ViewServerInfo = 54,

        [PermissionCategory("Servers")]
        EditLicenseServer = 55,

        [PermissionCategory("Servers")]
        EditServerSnmpSettings = 56,

        /// <summary>
        /// Eight alias names resolve to EditOtherServerSettings (57), among them Schedules and
        /// ServersDisableLogons; ServersEnableLogons keeps 93, so enabling and disabling logons are
        /// different codes.
        /// </summary>
        [PermissionCategory("Servers")]
        EditOtherServerSettings = 57,

        [PermissionCategory("Servers")]
        RemoveServer = 58,

        [PermissionCategory("Servers")]
        TerminateProcess = 59,

        // The same tasks under the names that other versions of the farm extension use. They carry no
        // PermissionCategory, so the permission lists still show each task once.
        AccessesRMReports = CurrentAndSummaryReports,
        AddOrRemoveAppIsolation = EditIE,
        AdministratorsLogOnConsole = LogonCpsConsole,
        AdministratorsLogOnWebConsole = LogonWIConsole,
        AdministratorsView = ViewAdmins,
        /// <summary>
        /// A switch over AdminTask can hold only one case label for EditApps' value 37, since this
        /// name and seven other aliases are that same constant; a second label does not compile.
        /// </summary>
        AppPermission__AssignApplicationToServers = EditApps,
        ApplicationManageApplications = EditApps,
        ApplicationsView = ViewApps,
        ApplyPolicies = EditUserPolicies,
        CanManageApplication = EditApps,
        CreateEditApplications = EditApps,
        CreateEditRMApplications = EditRMApps,
        Deleteserver = RemoveServer,
        DisconnectSession = DisconnectSessions,
        EditLicenseSources = EditLicenseServer,
        FarmAppModify = EditApps,
        // Asked of a server (its folder's permissions): publishing on it, and reading its configuration.
        FarmConfigEdit = AssignApps,
        ChangeAppSettings = AssignApps,
        FarmConfigRead = ViewServerInfo,
        FarmEdit = EditFarmOther,
        FarmManageServers = EditOtherServerSettings,
        FarmServerLoadManagementModify = AssignLoadEvaluators,
        FarmServerModify = EditOtherServerSettings,
        FarmView = ViewFarm,
        FarmViewMMC = ViewFarm,
        InstallationManagerEdit = EditIM,
        InstallationManagerView = ViewIM,
        LicensingEdit = EditLicenseServer,
        LicensingView = ViewServerInfo,
        ListLocalApps = ViewApps,
        ListPolicy = ViewUserPolicies,
        ListServer = ViewServerInfo,
        ListZone = ViewFarm,
        LoadManagerAssign = AssignLoadEvaluators,
        LoadManagerEdit = EditLoadEvaluators,
        LoadManagerView = ViewLoadEvaluators,
        LogoffSession = LogoffSessions,
        ManageLoadEvaluatorAssignments = AssignLoadEvaluators,
        ManageServers = EditOtherServerSettings,
        ManageSnmp = EditServerSnmpSettings,
        ManageThresholds = EditAlertsConfig,
        MessagesCreate = SendMessages,
        MessagesDisableAlerts = EditAlertsConfig,
        MgmtFarmPolicy = EditUserPolicies,
        ModifyApp = EditApps,
        ModifyConfigurationLoggingOnObject = EditLoggingConfig,
        ModifyLMObjects = EditLoadEvaluators,
        ModifyServerProperties = EditOtherServerSettings,
        /// <summary>
        /// NoRelatedTasks is 0, like Unknown and like default(AdminTask), so a field that was never
        /// assigned reads as either name.
        /// </summary>
        NoRelatedTasks = Unknown,
        Policies = ViewUserPolicies,
        PoliciesCreate = EditUserPolicies,
        PoliciesView = ViewUserPolicies,
        PrintersDrivers = EditPrinterDrivers,
        PrintersManagedUpload = ReplicatePrinterDrivers,
        PrintersViewConfig = ViewPrintersAndDrivers,
        /// <summary>
        /// ProcessesMgmt, ProcessesMgmtLocal and ServersTerminateProcesses all equal
        /// TerminateProcess (59), while SessionsTerminateProcesses keeps 98.
        /// </summary>
        ProcessesMgmt = TerminateProcess,
        ProcessesMgmtLocal = TerminateProcess,
        PublishNewApplication = EditApps,
        PublishedContentApplicationFilters = EditApps,
        QueryFarm = ViewFarm,
        QueryServers = ViewServerInfo,
        QuerySession = ViewSessions,
        QuerySessions = ViewSessions,
        QueryUserDetails = ViewSessions,
        ReadAppIsolation = ViewIE,
        ReadApplications = ViewApps,
        ReadFarm = ViewFarm,
        ReadLMObjects = ViewLoadEvaluators,
        ReadMonitoringProfiles = ViewMonProfiles,
        ReadPrinters = ViewPrintersAndDrivers,
        ReadRMApplications = ViewRMApps,
        ReadRMServers = ViewRMInfo,
        ReadResources = ViewResources,
        ReadServersRMData = ViewRMInfo,
        ReadSessions = ViewSessions,
        ReadThresholds = ViewAlertsConfig,
        RemoteControl = ConnectSessions,
        RenameServer = EditOtherServerSettings,
        ResetSession = ResetSessions,
        ResourceManagerEdit = ConfigRM,
        ResourceManagerView = ViewRMConfig,
        // Asked of a server (its folder's permissions) below version 5.0: editing and viewing its reboot schedule.
        Schedules = EditOtherServerSettings,
        /// <summary>
        /// SendMessage, SendMessageToSessions and MessagesCreate all equal SendMessages (46), while
        /// SessionsSendMessage keeps its own 97.
        /// </summary>
        SendMessage = SendMessages,
        SendMessageToSessions = SendMessages,
        ServerAppConfiguration = AssignApps,
        ServerLoadManagementWrite = AssignLoadEvaluators,
        ServerPermission__PublishApplication = AssignApps,
        ServersDisableLogons = EditOtherServerSettings,
        ServersTerminateProcesses = TerminateProcess,
        ServersUnregister = RemoveServer,
        SessionsDisconnect = DisconnectSessions,
        SessionsLogOff = LogoffSessions,
        SessionsReset = ResetSessions,
        SessionsShadow = ConnectSessions,
        SessionsViewProcesses = ViewSessions,
        SetServerLogging = EditLoggingConfig,
        SettingPrinterProperties = EditOtherPrinterSettings,
        TerminateApplicationProcess = TerminateProcessApplication,
        UpdateFarm = EditFarmOther,
        UpdateServer = EditOtherServerSettings,
        ViewPolicyComputerResultant = ViewUserPolicies,
        ViewPolicyEvents = ViewUserPolicies,
        ViewPolicyUserResultant = ViewUserPolicies,
        ViewPublishedApplications = ViewApps,
        ViewSchedules = ViewServerInfo,
        WriteMonitoringProfiles = EditMonProfiles,
        WriteThresholds = EditAlertsConfig,
        ZonesEdit = EditZone,
        // Tasks of other versions of the farm extension that this farm has no task for.
        AccountPermissions = 115,
        /// <summary>
        /// Of the codes above 60, only AdminTasksLogView (62) carries a PermissionCategory. The
        /// codes 61 to 83 follow declaration order, and AccountPermissions comes first at 115.
        /// </summary>
        AddOrRemoveConfiguredProduct = 61,
        // A full administrator's: the farm's configuration logging settings are edited with it.
        [PermissionCategory("Farm")]
        AdminTasksLogView = 62,
        AdministratorsViewConfigLog = 63,
        ApplyServerManager = 64,
        ControlPointsAuthenticate = 65,
        ControlPointsChangePassword = 66,
        ControlPointsList = 67,
        ControlPointsSwitchPasswords = 68,
        CreateCustomAccounts = 69,
        FarmAdministratorOptions = 70,
        GetRights = 71,
        GrantFarmAccess = 72,
        ListWorkerGroup = 73,
        ManagePermissions = 74,
        ManageServerLog = 75,
        MgmtSRESettings = 76,
        MoveToOtherFolder = 77,
        ReadConfiguredProducts = 78,
        RevokeGrantFarmAccess = 79,
        Save = 80,
        SetPriorities = 81,
        UtilsBroker = 82,
        UtilsSOM = 83,

        // Names that other versions of the farm extension switch on beside one of the names above,
        // so each keeps its own value.
        ApplicationsEdit = 84,
        /// <summary>
        /// ApplicationsPublish (85) and ApplicationsEdit (84) are distinct from
        /// PublishNewApplication and ModifyApp, which equal EditApps (37).
        /// </summary>
        ApplicationsPublish = 85,
        /// <summary>
        /// PoliciesAssign (86) and PoliciesEdit (87) differ from PoliciesCreate, MgmtFarmPolicy and
        /// ApplyPolicies, which all equal EditUserPolicies (24).
        /// </summary>
        PoliciesAssign = 86,
        PoliciesEdit = 87,
        PublishedContentCertRules = 88,
        PublishedContentDesktopAppearance = 89,
        ServerConfigEditorIcaConnections = 90,
        ServerConfigEditorRdpConnections = 91,
        ServerConfigEditorView = 92,
        ServersEnableLogons = 93,
        ServersRemoteControl = 94,
        SessionsConnect = 95,
        SessionsEndDisconnect = 96,
        SessionsSendMessage = 97,
        SessionsTerminateProcesses = 98,
        SessionsViewClientInfo = 99,
        SessionsViewDetails = 100,
        SmartCardsAppSettings = 101,
        SmartCardsViewApps = 102,
        /// <summary>
        /// ZonesView (103) differs from ListZone, which equals ViewFarm (1).
        /// </summary>
        ZonesView = 103,

        // Tasks that the permission tree shows beside one another (a folder's resource manager, resource, printer, load
        // evaluator and alert tasks), so each keeps its own value and name.
        ReadRMEventLog = 104,
        ReadRMIpData = 105,
        ToggleResources = 106,
        AddResources = 107,
        DeleteResources = 108,
        UpdateResources = 109,
        AddPrinters = 110,
        RemovePrinters = 111,
        /// <summary>
        /// DeleteLMObjects (112) stands apart from ModifyLMObjects and ReadLMObjects, which equal
        /// EditLoadEvaluators (16) and ViewLoadEvaluators (14).
        /// </summary>
        DeleteLMObjects = 112,
        /// <summary>
        /// ReadAlertConditions (113) and WriteAlertConditions (114) are separate from
        /// ReadThresholds and WriteThresholds, which equal ViewAlertsConfig (17) and
        /// EditAlertsConfig (18).
        /// </summary>
        ReadAlertConditions = 113,
        /// <summary>
        /// 115 is the highest code in use and every number below it is taken, so a new distinct
        /// task needs 116 or more; reusing a number would make it an alias.
        /// </summary>
        WriteAlertConditions = 114
    }
}
