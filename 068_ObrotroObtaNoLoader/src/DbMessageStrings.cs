/*
 * Gives fixed integer identifiers to message texts in two internal enumerations, one for licensing
 * and one for data upload and loading. Each enum numbers from 1 on its own, so the same number
 * names a different message depending on which enum it is read through.
 */
namespace Obrotro.ObtaNo.Loader
{
    /// <summary>
    /// Values run from 1 to 3 with no member at 0, so a default-initialized variable of this type
    /// matches no named message.
    /// </summary>
    internal enum DbMessageTextIdLicensing
    {
        GracePeriod_Violation                                       = 1,
        StartupLicenceMail                                          = 2,
        Loader_LicenseAuditFailure                                  = 3,
    }

    /// <summary>
    /// Values run without gaps from 1 to 21 and none repeats, so a new member keeps the sequence by
    /// taking 22.
    /// </summary>
    internal enum DbMessageTextIdDataUpload
    {
        SaveDataPayload_InvalidDataUploadPayload_MissingInstanceInfo            = 1,
        SaveDataPayload_DataUploadFailure_BadSPECT_LOADER_PATH                  = 2,
        SaveDataPayload_DataUploadFailure_BadErrorSavingPayload                 = 3,
        SaveDataPayload_DataUploadFailure_GenericException                      = 4,
        AgentVersion                                                            = 5,
        Loader_BulkLoadOnly                                                     = 6,
        Loader_BulkLoadOnlyAndLicenseFailure                                    = 7,
        Loader_GenericException                                                 = 8,
        Loader_FileErrorMailReport                                              = 9,
        Loader_PresentationServerSupportNotAvailable                            = 10,
        Loader_EndpointSupportNotAvailable                                      = 11,
        Loader_ErrorLoadingPayloadGenericContinue                               = 12,
        Sql_IncompatibleAgentVersion                                            = 13,
        Loader_LicenseErrorMailReport                                           = 14,
        Loader_PayloadErrorMailReport                                           = 15,
        CheckPayload_BadPayloadCount                                            = 16,
        CheckPayload_DataUploadQueueGrowing                                     = 17,
        CheckPayload_GeneralException                                           = 18,
        OpenPayload_GeneralException                                            = 19,

        /// <summary>
        /// The blank line above does not start a new sequence: these members continue at 20 and 21
        /// in the same enum.
        /// </summary>
        Loader_XenDesktopSupportNotAvailable                                    = 20,
        Loader_XenDesktopPLTLicenseFailure                                      = 21,
    }

}
