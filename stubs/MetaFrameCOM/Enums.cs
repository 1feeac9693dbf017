// Stands in for the enumerations of the farm's COM automation library (MetaFrameCOM): the names
// the suite uses, several spellings of one value where the callers of different versions differ.
namespace MetaFrameCOM
{
    [System.Flags]
    public enum MFAccessControlFlag
    {
        ACCESS_SESSION_FLAG = 1,
        AFCF_ALWAYS = 2,
        AFCF_ICASESSION = 4,
        AFCF_MATCH_SESSION = 8,
        AFCF_NOT_ICASESSION = 16,
        AGE_ACCESS_FLAG = 32,
        OVER_LOAD_FLAG = 64,
    }
    public enum MFAccountAuthorityType
    {
        External = 0,
        Local = 1,
        MFAAT_DONT_SUPPORT = 2,
        MFAAT_OBROTRO = 3,
        MFACCT_AUTHORITY_BUILTIN = 4,
        MFACCT_NDS = 5,
        MFACCT_NDS_ALIAS = 6,
        MFACCT_NT = 7,
        MFADSAA = 8,
        MFAT_Default = 9,
        MFCOM_LocalNTAA = 10,
        MFCOM_NDSAA = 11,
        MFCOM_NTAA = 12,
        MFCOM_UNKOWN = 13,
        MFNTDomainAA = 14,
        MFNTUserAA = 15,
        MF_AA_TYPE_CMS = 16,
        MetaFrame = 17,
        MetaFrameResource = 18,
        NetWare = 19,
        mfAATypeWindowsNT = 20,
        mfaatAuthorityFromID = 21,
        ncDomainAccount = 22,
    }
    public enum MFAccountConnectionType
    {
        MFACCOUNT_TYPE_EXPLICIT = 0,
    }
    public enum MFBoolValueType
    {
        MFBOOLV_FALSE = 0,
        MFBOOLV_TRUE = 1,
    }
    public enum MFConnectionAccessControl
    {
        ACC_Any = 0,
        ACC_MSAMLATER = 1,
        ACC_MSAMPNAWI = 2,
        AccessAny = 3,
        AccessMsamOnly = 4,
        AccessMsamOrPnnaOrWi = 5,
    }
    public enum MFStreamedAppCachingOption
    {
        MFSAP_CACHEALL = 0,
        MFSAP_NONE = 1,
    }
    [System.Flags]
    public enum MFWinAppAttributes
    {
        WINAPP_HIDETITLEBAR_FLAG = 1,
        WINAPP_MAXONSTARTUP_FLAG = 2,
    }
    public enum MFWinAppCPUPriorityLevel
    {
        MFWinAppCPUPriorityLevel_AboveNormal = 0,
        MFWinAppCPUPriorityLevel_BelowNormal = 1,
        MFWinAppCPUPriorityLevel_High = 2,
        MFWinAppCPUPriorityLevel_Low = 3,
        MFWinAppCPUPriorityLevel_Normal = 4,
        WINAPP_CPUPRI_HIGH = 5,
        WINAPP_CPUPRI_HIGHEST = 6,
        WINAPP_CPUPRI_LOW = 7,
        WINAPP_CPUPRI_LOWEST = 8,
        WINAPP_CPUPRI_NORMAL = 9,
    }
    [System.Flags]
    public enum MFWinAppDesktopIntegrate
    {
        WINAPP_DESKTOP_INTEGRATE_DESKTOP = 1,
        WINAPP_DESKTOP_INTEGRATE_SM = 2,
    }
    [System.Flags]
    public enum MFWinAppMFAttribute
    {
        MFWinApp_HideTitleBar = 1,
        MFWinApp_StartMaximized = 2,
    }
    [System.Flags]
    public enum MFWinAppPNAttribute
    {
        MFWinAppPNAttribute_Audio = 1,
        MFWinAppPNAttribute_Encryption = 2,
        PNFLAG_PSEUDODESKTOP = 4,
        WINAPP_PNATTR_ADVANCED_PN = 8,
    }
    [System.Flags]
    public enum MFWinAppProgDescriptionFlags
    {
        WINAPP_BROWSER_DESCRIPTION = 1,
        WINAPP_PN_DESCRIPTION = 2,
    }
    public enum MFWinEncryptionLevel
    {
        MFWinEncryptionLevel_128Bit = 0,
        MFWinEncryptionLevel_40Bit = 1,
        MFWinEncryptionLevel_56Bit = 2,
        MFWinEncryptionLevel_Basic = 3,
        MFWinEncryptionLevel_Logon = 4,
        WINAPP_ENCRYPT_128 = 5,
        WINAPP_ENCRYPT_40 = 6,
        WINAPP_ENCRYPT_56 = 7,
        WINAPP_ENCRYPT_BASIC = 8,
        WINAPP_ENCRYPT_LOGON = 9,
        mfEncryptionBasic = 10,
        mfEncryptionRC5128Bit = 11,
        mfEncryptionRC5128BitLL = 12,
        mfEncryptionRC540Bit = 13,
        mfEncryptionRC556Bit = 14,
    }
    public enum MFWinSoundType
    {
        MFWinSoundType_ClientComp = 0,
        MFWinSoundType_Disabled = 1,
        MF_BEST_QUALITY_SOUND = 2,
        MF_STANDARD_QUALITY_SOUND = 3,
        WINAPP_DEDICATED = 4,
        WINAPP_NONE = 5,
    }
    public enum MFWinWindowColor
    {
        MFWinWindowColor_16Color = 0,
        MFWinWindowColor_16MColor = 1,
        MFWinWindowColor_256Color = 2,
        MFWinWindowColor_65KColor = 3,
    }
    public enum MFWinWindowType
    {
        MFWinWindowType_Custom = 0,
        MFWinWindowType_FullScreen = 1,
        MFWinWindowType_Percent = 2,
        MFWinWindowType_Std1024x768 = 3,
        MFWinWindowType_Std1280x1024 = 4,
        MFWinWindowType_Std1600x1200 = 5,
        MFWinWindowType_Std640x480 = 6,
        MFWinWindowType_Std800x600 = 7,
        WINAPP_CW_FULLSCREEN = 8,
        WINAPP_CW_RES_1024_768 = 9,
        WINAPP_CW_RES_1280_1024 = 10,
        WINAPP_CW_RES_1600_1200 = 11,
        WINAPP_CW_RES_640_480 = 12,
        WINAPP_CW_RES_800_600 = 13,
        WINAPP_CW_SCALE = 14,
    }
    public enum MetaFrameACCPDeviceType
    {
        mfACCPAll = 0,
        mfACCPPrinterDefault = 1,
        mfACCPPrinterLocal = 2,
    }
    public enum MetaFrameACCPDriverClass
    {
        mfPDCNativeFirst = 0,
        mfPDCNativeOnly = 1,
        mfPDCUpdriverOnly = 2,
    }
    public enum MetaFrameAccountType
    {
        AT_MICROSOFT_WIN_USER = 0,
        AT_OBROTRO_WIN_GROUP = 1,
        AT_OBROTRO_WIN_USER = 2,
        AT_UD_USERSGROUP_CONT = 3,
        AT_UNKNOWN = 4,
        AccountAlias = 5,
        AccountGroup = 6,
        AccountOrganizationalUnit = 7,
        AccountSystemAlias = 8,
        AccountSystemGroup = 9,
        AccountSystemUser = 10,
        AccountUser = 11,
        MFACCT_USER_NETBIOS = 12,
        metaFrameTypeDomainLocalGroup = 13,
        metaFrameTypeFolder = 14,
        metaFrameTypeGlobalGroup = 15,
        metaFrameTypeGlobalUser = 16,
        metaFrameTypeLocalGroup = 17,
        metaFrameTypeLocalUser = 18,
        metaFrameTypeUniversalGroup = 19,
        metaFrameTypeUnknown = 20,
        mfAccountTypeLocal = 21,
        mfatUserNameOnly = 22,
        ncWin = 23,
    }
    /// <summary>
    /// One type under the names its callers use: 074 (Custom, FullAdmin, ViewOnly; it counts full administrators as 3),
    /// 046 (MetaFrameAdminPermissionType_*, petFullAdmin) and 096 (METAFRAME_ADMIN_TYPE_*).
    /// </summary>
    public enum MetaFrameAdminPermissionType
    {
        Custom = 0,
        METAFRAME_ADMIN_TYPE_CUSTOM = Custom,
        ViewOnly = 1,
        MetaFrameAdminPermissionType_ViewAdministrator = ViewOnly,
        Unknown = 2,
        FullAdmin = 3,
        MetaFrameAdminPermissionType_Administrator = FullAdmin,
        petFullAdmin = FullAdmin,
        METAFRAME_ADMIN_TYPE_NOACCESS = 4,
    }
    public enum MetaFrameAdminPrivilege
    {
        AdmPrivFram_WriteADMAndFarm = 0,
        AllowAccessToConsole = 1,
        AllowAccessToDshadow = 2,
        AllowAppCfgLight = 3,
        AllowAssignLoadManager = 4,
        AllowAssignPolicies = 5,
        AllowCpmaChgPsw = 6,
        AllowCpmaList = 7,
        AllowCpmaTransAu = 8,
        AllowCreatePolicies = 9,
        AllowDisconnectSessions = 10,
        AllowEditApps = 11,
        AllowEditCheckpointSettings = 12,
        AllowEditFarm = 13,
        AllowEditInstallationManager = 14,
        AllowEditLicensing = 15,
        AllowEditLoadManager = 16,
        AllowEditPolicies = 17,
        AllowEditResourceManager = 18,
        AllowEditZones = 19,
        AllowEndDisconnectedSessions = 20,
        AllowIcaCfgFull = 21,
        AllowLogOffSessions = 22,
        AllowLogOnConsole = 23,
        AllowLogOnWebConsole = 24,
        AllowManagePrinterDrivers = 25,
        AllowManagePrinters = 26,
        AllowPublishApps = 27,
        AllowRdpCfg = 28,
        AllowReconnectSessions = 29,
        AllowResetSessions = 30,
        AllowRoleBasedAssistance = 31,
        AllowServerDrain = 32,
        AllowServerLogon = 33,
        AllowServerUnregister = 34,
        AllowShowFullTree = 35,
        AllowShowObjectsInTree = 36,
        AllowSidebarAlert = 37,
        AllowSidebarVisible = 38,
        AllowStartsubSchedDlg = 39,
        AllowSwitchPassword = 40,
        AllowTerminateServerProcesses = 41,
        AllowTerminateSessionProcesses = 42,
        AllowViewAdmins = 43,
        AllowViewApps = 44,
        AllowViewCertificateMappingRules = 45,
        AllowViewClientInfo = 46,
        AllowViewConfigLog = 47,
        AllowViewFarm = 48,
        AllowViewInstallationManager = 49,
        AllowViewLicensing = 50,
        AllowViewLoadManager = 51,
        AllowViewOnConfiguredCsw = 52,
        AllowViewPolicies = 53,
        AllowViewResourceManager = 54,
        AllowViewServerConfig = 55,
        AllowViewSessionDetails = 56,
        AllowViewSessionProcesses = 57,
        AllowViewZones = 58,
        METAFRAME_PRIV_MANAGE_ALERTS_AND_NOTIFICATIONS = 59,
        METAFRAME_PRIV_VIEW_ALERTS_AND_NOTIFICATIONS = 60,
        METRAME_LIC_KNOWLEDGECENTER_ALL = 61,
        MetaFrameAdminPrivilege_Alert_General_Configuration = 62,
        MetaFrameAdminPrivilege_CopyDBConfiguration = 63,
        MetaFrameAdminPrivilege_ReadAlertConfiguration = 64,
        MetaFrameAdminPrivilege_ReadDBConfiguration = 65,
        MetaFrameAdminPrivilege_WriteDBConfiguration = 66,
        TASK_ON_LICENSE_MANAGEMENT = 67,
        mfAdminPrivilegeHasMaintenanceMode = 68,
    }
    public enum MetaFrameAppProtocol
    {
        MFSAP_STREAMEDAPP = 0,
        MFSAP_STREAMTOSERVER = 1,
        MFSAP_WINDOWSAPP = 2,
    }
    public enum MetaFrameApplicationLoadLevel
    {
        mfAppLoad64HigherAccuracy = 0,
    }
    public enum MetaFrameCPUType
    {
        cpuIA64 = 1,
        cpuX64 = 2,
    }
    public enum MetaFrameCompressionLevel
    {
        mfClidentCompHigh = 0,
        mfClidentCompLow = 1,
        mfClidentCompMedium = 2,
    }
    public enum MetaFrameFarmLoadLevel
    {
        mfFarmLoadAll = 0,
    }
    public enum MetaFrameFilterAccessControlSpecified
    {
        mfFilterAccessControlOnlyViaAnyAccessGateway = 0,
        mfFilterAccessControlOnlyViaSpecifiedAccessGateway = 1,
        mfFilterAccessControlSpecified = 2,
    }
    public enum MetaFrameIMAppLoadLevel
    {
        mfIMAppAppID = 0,
    }
    public enum MetaFrameIMConfigLoadLevel
    {
        mfIMConfigLoadAll = 0,
    }
    public enum MetaFrameIMJobMode
    {
        mfIMJobModeDigital = 0,
    }
    public enum MetaFrameIMPackageGroupsLoadLevel
    {
        mfIMPkgDisplayNames = 0,
    }
    public enum MetaFrameIMPackageLoadLevel
    {
        mfIMPkgPackageID = 0,
    }
    public enum MetaFrameIMServerJobStatus
    {
        MF_IM_CLIENT_REPORTED_COMPLETE = 0,
        MF_IM_IDENTIFIED = 1,
        MF_IM_INSTALLING = 2,
        MF_IM_INSTALL_COMPLETE = 3,
        MF_IM_PENDING_REBOOT = 4,
        MF_IM_REBOOTING = 5,
        MF_IM_REBOOT_COMPLETE = 6,
    }
    public enum MetaFrameInterval
    {
        mfIntervalOnce = 0,
    }
    public enum MetaFrameLoadEvaluatorLoadLevel
    {
        mfLEAll = 0,
    }
    public enum MetaFrameModifiedPrinterProperties
    {
        mfMPRetainInUserProfile = 0,
        mfMPSaveOnClient = 1,
    }
    public enum MetaFrameObjectType
    {
        Application = 0,
        FolderAll = 1,
        FolderApp = 2,
        FolderServer = 3,
        METAFRAME_APPLICATION_FOLDER = 4,
        METAFRAME_FARM = 5,
        METAFRAME_SERVER_FOLDER = 6,
        MFOT_CONTENT = 7,
        MFOT_RESOURCE = 8,
        MFOT_WINDOWSAPP = 9,
        MetaFrameObjectType_MonitorProfileFolder = 10,
        MetaFrameObjectType_None = 11,
        MetaFrameObjectType_Server = 12,
        MetaFrameSrvFolder = 13,
        MetaFrameUnknownObject = 14,
        MetaFrameWinFarmObject = 15,
        WinApp = 16,
        WinStreamedApp = 17,
        jmoFarm = 18,
        jmoServerFolder = 19,
        metaFrameObjectTypeLocalFarm = 20,
        metaFrameObjectTypeLocalServer = 21,
        metaFrameObjectTypeServer = mfObjServer,
        mfObjFarm = 23,
        mfObjNone = 24,
        mfObjServer = 25,
        mfObjUnknown = 26,
        mfObjectFarm = 27,
        mfObjectPolicy = 28,
        mfObjectServer = 29,
        mftServer = 30,
        otCONDENSED_FILE = 31,
        otFARM = 32,
        otFOLDER = 33,
        otWINAPP_PACKAGE = 34,
    }
    public enum MetaFramePolicyConfig
    {
        mfPolicyConfigDisabled = 0,
        mfPolicyConfigEnabled = 1,
        mfPolicyConfigNotConfigured = 2,
        mfPolicyConfigUnknown = 3,
    }
    public enum MetaFrameSessionProtocolType
    {
        mfsptICA = 0,
    }
    public enum MetaFrameSoundQuality
    {
        mfHighSoundOn = 0,
        mfLowSoundOn = 1,
        mfMedSoundOn = 2,
    }
    public enum MetaFrameSpeedScreenLoadLevel
    {
        mfSSLoadAllData = 0,
    }
    public enum MetaFrameTriValue
    {
        TRIVALUE_ENABLED = 1,
    }
    public enum MetaFrameVCClass
    {
        mfAudioVCClass = 0,
        mfCDVCClass = 1,
        mfClipboardVCClass = 2,
        mfComVCClass = 3,
        mfCpmVCClass = 4,
        mfLptVCClass = 5,
        mfOemVCClass = 6,
        mfTWAINVCClass = 7,
    }
    public enum MetaFrameVCMapping
    {
        mfVCMappingDisabled = 0,
        mfVCMappingEnabled = 1,
        mfVCMappingReadOnly = 2,
    }
    public enum MetaFrameVIPRangeLoadLevel
    {
        mfRangeLoadNameAndID = 0,
    }
}
