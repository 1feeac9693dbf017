/*
 * Defines integer codes for stored messages. DbMessageSourceId names the area that raised a
 * message, DbMessageTypeId its kind, and text-id enums named after most of those areas number the
 * individual message texts. Each text enum counts only its own members, so the same integer recurs
 * across enums and a code means something only alongside its enum. Most enums pin their first
 * member at 1 and let the rest increment implicitly, which means inserting or reordering members
 * changes the integer of every later name.
 */
namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Its only member is implicitly 0, the same as default(DbMessageFileMonitoringTextId), unlike
    /// the enums here that start at 1.
    /// </summary>
    public enum DbMessageFileMonitoringTextId
    {
        EmailText
    }

    /// <summary>
    /// Starting at Agent = 1 and counting up, LicenseServerMonitor ends at 14, so 0 matches no
    /// source.
    /// </summary>
    public enum DbMessageSourceId
    {
        Agent = 1,
        NewDevice,
        DataUpload,
        FaultReportUpload,
        Licensing,
        Email,
        Grooming,
        CrashViewer,
        ActiveMonitoring,
        AlertAction,
        Alert,
        ConfigUpdate,
        FileMonitor,
        LicenseServerMonitor
    }

    public enum DbMessageTextIdActiveMonitoring
    {
        ActiveMonitoring_ClientTestFailed = 1
    }

    /// <summary>
    /// There is no pinned start, so Pre50_OperationalAlert is 0 and FileMonitoringServiceTimeout is
    /// 7. EmailText is fixed at 0x10000000 (268435456), well above that run, so members inserted
    /// before it continue from 8 without reaching it.
    /// </summary>
    public enum DbMessageTextIdAgent
    {
        Pre50_OperationalAlert,
        FatalDbErrorShuttingDownAgent,
        CommunicationFailureWithDriverShuttingDownAgent,
        InvalidSecurityCertificateInStartupComponent,
        UnableToRecoverFromDbFailure,
        SystemIntegrity,
        FileMonitoringServiceStartFailure,
        FileMonitoringServiceTimeout,
        EmailText = 0x10000000
    }

    public enum DbMessageTextIdAlert
    {
        AddAlert_OperationalAlertOnMachine = 1
    }

    public enum DbMessageTextIdAlertAction
    {
        AlertAction_TestError = 1,
        AlertAction_ActionError,
        AlertAction_TestProcessTimedOut,
        AlertAction_ProcessTimedOut,
        AlertAction_TestSuccess
    }

    /// <summary>
    /// OpenPayload_GeneralException is 1 here, 19 in DbMessageTextIdDataUpload and 11 in
    /// DbMessageTextIdFaultReportUpload, so the same name cannot be compared by number across
    /// enums.
    /// </summary>
    public enum DbMessageTextIdConfigUpdate
    {
        OpenPayload_GeneralException = 1,
        CheckForTransactionalUpdates_NoInstanceVariables,
        CheckForTransactionalUpdates_GeneralException
    }

    public enum DbMessageTextIdCrashViewer
    {
        UnableToLocateArchiveFileXForCrashY = 1,
        ReportMissingFileOfTypeXForCrashY,
        UnableToLocateArchiveXForCrashY,
        ReportForCrashXExpired
    }

    /// <summary>
    /// The values run from 1 to 20 implicitly, with Loader_XenDesktopSupportNotAvailable as 20.
    /// </summary>
    public enum DbMessageTextIdDataUpload
    {
        SaveDataPayload_InvalidDataUploadPayload_MissingInstanceInfo = 1,
        SaveDataPayload_DataUploadFailure_BadSPECT_LOADER_PATH,
        SaveDataPayload_DataUploadFailure_BadErrorSavingPayload,
        SaveDataPayload_DataUploadFailure_GenericException,
        AgentVersion,
        Loader_BulkLoadOnly,
        Loader_BulkLoadOnlyAndLicenseFailure,
        Loader_GenericException,
        Loader_FileErrorMailReport,
        Loader_PresentationServerSupportNotAvailable,
        Loader_EndpointSupportNotAvailable,
        Loader_ErrorLoadingPayloadGenericContinue,
        Sql_IncompatibleAgentVersion,
        Loader_LicenseErrorMailReport,
        Loader_PayloadErrorMailReport,
        CheckPayload_BadPayloadCount,
        CheckPayload_DataUploadQueueGrowing,
        CheckPayload_GeneralException,
        OpenPayload_GeneralException,
        Loader_XenDesktopSupportNotAvailable
    }

    public enum DbMessageTextIdEmail
    {
        NewInstanceMail_GeneralException = 1,
        GracePeriod_GeneralException,
        StartupLicenceMail_GeneralException,
        AgentVersion_GeneralException,
        Loader_CannotSendUploadEmail,
        OpAlertMail_GeneralException,
        OpAlertMail_UnknownOpAlertID,
        FileMonitorMail_GeneralException,
        FileMonitorMail_UnknownMessageTextID
    }

    public enum DbMessageTextIdFaultReportUpload
    {
        FaultReportSaveFailedTooManyFiles = 1,
        FaultReportSaveFailedTooManyFilesOrTooBig,
        SaveCrashPayload_DataUploadFailure_BadSPECT_LOADER_PATH,
        SaveCrashPayload_DataUploadFailure_FolderException,
        SaveCrashPayload_DataUploadFailure_PayloadOpenFailure,
        SaveCrashPayload_DataUploadFailure_EmptyPayload,
        SaveCrashPayload_DataUploadFailure_MissingInstanceInfo,
        SaveCrashPayload_DataUploadFailure_MissingAlertID,
        SaveCrashPayload_DataUploadFailure_SavePayloadError,
        SaveCrashPayload_DataUploadFailure_GenericException,
        OpenPayload_GeneralException,
        RSSH_DoPayloadLoad_ErrorDeterminingIfCrashPayloadShouldBeArchived
    }

    /// <summary>
    /// SJob_ErrorStartingJob and SJob_ErrorStartingJob2 are separate codes, 4 and 5, and the last
    /// member, Sql_ErrorGroomingTable_NoDateField, is 25.
    /// </summary>
    public enum DbMessageTextIdGrooming
    {
        JobFailure_InvalidScriptArgs = 1,
        JobFailure_CantCreateQueryObject,
        RecordMaintStatus_Error,
        SJob_ErrorStartingJob,
        SJob_ErrorStartingJob2,
        SJob_ErrorNoJobScriptShell,
        RunJobByName_JobNotInJobList,
        JobRun_InvalidArguments,
        JobRun_PostingToIPCJobFailed,
        JobRun_UnexpectedError,
        JobRun_FailureToInstantiateQuery,
        JobRun_CantGetJobSteps,
        JobRun_on_fail_step_id,
        JobRun_on_success_step_id,
        JobRun_NoJobStepsReturned,
        JobRun_Success,
        Sql_UnableToExecuteGroomingSProc,
        Sql_NullQuery,
        Sql_ErrorCode,
        Sql_CannotDeleteCrashInstanceDataWithPurgedReports,
        Sql_CannotDeleteCrashInstanceDataWithNoReports,
        Sql_CannotDeleteCrashInstanceDataWithMissingReports,
        Sql_CannotMarkCrashInstanceForPurge,
        Sql_CannotMarkCrashInstanceFor90PercentGuard,
        Sql_ErrorGroomingTable_NoDateField
    }

    /// <summary>
    /// The codes run implicitly from Poll_Success = 1 to LSMonGeneralException = 16.
    /// </summary>
    public enum DbMessageTextIdLicenseServerMonitor
    {
        Poll_Success = 1,
        Poll_Error,
        NoLicensesRetrieved,
        NewFeatureCodeRetrieved,
        LicenseServerDeleted,
        LicenseServerAdded,
        LicenseServerDisabled,
        LicenseServerReEnabled,
        LicenseServerNameInvalid,
        LicenseServerPortInvalid,
        LicenseServerNameTooLong,
        LSMonNewJobFailed,
        LSMonSetAttributeFailed,
        LSMonNoDataRetrieved,
        LSMonErrorCallingAPI,
        LSMonGeneralException
    }

    public enum DbMessageTextIdLicensing
    {
        GracePeriod_Violation = 1,
        StartupLicenceMail,
        Loader_LicenseAuditFailure
    }

    public enum DbMessageTextIdNewDevice
    {
        NewInstanceMail_Company = 1,
        NewInstanceMail_NoCompany
    }

    /// <summary>
    /// Error is 1 and Alert is 5, so an unset value of 0 names no type.
    /// </summary>
    public enum DbMessageTypeId
    {
        Error = 1,
        Warning,
        Informational,
        NewDevice,
        Alert
    }
}
