/*
 * Numbered parse error codes, one enum for each settings area, plus two default request file names
 * for the PNAgent client. Each enum starts at 1 and numbers its later members implicitly, so the
 * same integer stands for a different error in each group.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    // The codes the WebInterface.conf parser records with each parse error, one set per group of
    // settings (ErrorRecorder.RecordWIParseError takes the code as an int).

    internal enum FarmParseErr
    {
        /// <summary>
        /// Later members take the next integer in order, so DuplicateOption is 2 and
        /// InvalidLegacyOption is 11. Adding a member anywhere but the end renumbers every member
        /// after it.
        /// </summary>
        MissingEssentialOption = 1,
        DuplicateOption,
        InvalidXMLPort,
        InvalidTransport,
        InvalidSSLRelayPort,
        InvalidFailedServerBypassDuration,
        InvalidLoadBalance,
        InvalidTicketTimeToLive,
        InvalidRadeTicketTimeToLive,
        InvalidAuthenticationTickets,
        InvalidLegacyOption,
    }

    internal enum RoutingAndProxyParamErrorCodes
    {
        /// <summary>
        /// No member has the value 0 here or in any other group, so a default-initialised value of
        /// these enums names no error.
        /// </summary>
        InvalidBoolean = 1,
        InvalidInt,
        InvalidMap,
        InvalidMapTargetAddressFormat,
        InvalidRoutingTypeInAddressMap,
        InvalidAddressMaskPatternInAddressMap,
        InvalidAlternateAddress,
        InvalidProxyTypeInClientProxyPolicy,
        InvalidProxyAddressInClientProxyPolicy,
        MissingProxyAddressInClientProxyPolicy,
        /// <summary>
        /// By implicit numbering this last member is 11, counting on from InvalidBoolean at 1.
        /// </summary>
        InvalidAddressMaskPatternInClientProxyPolicy,
    }

    internal enum ClientAddrTranslationParseError
    {
        /// <summary>
        /// This is the only member, so this group can record only code 1.
        /// </summary>
        MisMatchedClientAddressMap = 1,
    }

    internal enum SGParameterError
    {
        UnspecifiedGatewayAddress = 1,
        MissingGatewayPort,
        InvalidStaUrlConfiguration,
    }

    internal enum AuthenticationSettingsError
    {
        MalformedAuthenticationMethods = 1,
        MismatchedLoginType,
        MalformedAllowUserChangePassword,
        MalformedPasswordExpiryWarningPeriod,
        MalformedCredentialFormat,
        MalformedNDSLookupServerList,
        MissingRadiusServers,
        MalformedRadiusBackupServers,
        TooManyRadiusBackupServers,
    }

    internal enum ClientSettingsError
    {
        MalformedJavaPackagesList = 1,
        MalformedInstallCaptionString,
    }

    internal enum LaunchSettingsError
    {
        MalformedLaunchMethod = 1,
        MalformedInstallCaption,
    }

    internal enum PresentationServerParameterError
    {
        MalformedAdressResolutionType = 1,
        MalformedMultiFarmAuthMode,
    }

    internal enum ClientConnectionError
    {
        MalformedTransparentKeyPassthrough = 1,
        MalformedTriState,
    }

    internal enum WorkspaceControlError
    {
        MalformedReconnectOption = 1,
    }

    internal enum UINavigationError
    {
        MalformedUINavigation = 1,
    }
}

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient
{
    /// <summary>
    /// Default file names of the PNAgent requests that have no literal in Requests.
    /// </summary>
    internal static class defFilenames
    {
        /// <summary>
        /// The bracketed token is part of the literal as written, and the two names differ only in
        /// their prefix.
        /// </summary>
        internal const string smartcardChangePasswordFile = "smartcard_change_password.[FILE_FORMAT]";
        internal const string integratedChangePasswordFile = "integrated_change_password.[FILE_FORMAT]";
    }
}
