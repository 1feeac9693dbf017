// ========================================================================================
// Enum containing SNMP error types
//
using System;

namespace Obrotro.SNMP.SNMPCommon
{
    /// <summary>
    /// Definition of the SNMP error types
    /// </summary>
    public enum error
    {
        /// <summary>
        /// Each value is cast from an int by SNMPmanager.errorString, which has a case for every
        /// member here, so a number outside 0 to 18 gets the default text with the number appended.
        /// </summary>
        Success = 0,
        TooBig = 1,
        NoSuchName = 2,
        BadValue = 3,
        ReadOnly = 4,
        GeneralError = 5,
        NoAccess = 6,
        WrongType = 7,
        WrongLength = 8,
        WrongEncoding = 9,
        WrongValue = 10,
        NoCreation = 11,
        InconsistentValue = 12,
        ResourceUnavailable = 13,
        CommitFailed = 14,
        UndoFailed = 15,
        AuthorizationError = 16,
        NotWritable = 17,
        /// <summary>
        /// A member added after this one needs its own case in errorString, or it gets the default
        /// text.
        /// </summary>
        InconsistentName = 18
    }
}
