/*
 * Event ids for the security helper's trace messages, one integer per message. They run
 * consecutively from 8400 to 8412.
 */
namespace ADSecurityHelper
{
    /// <summary>
    /// Event ids of the security helper service's trace messages (EVENTID_&lt;id&gt; in the
    /// helpers' resources).
    /// </summary>
    internal static class ResourceIdConstants
    {
        /// <summary>
        /// Each value is tied to the resource named EVENTID_ followed by the number. Changing a
        /// number therefore detaches its messages from their text, and a new id would take 8413.
        /// </summary>
        internal const int UNKNOWN_ERROR = 8400;
        internal const int FAILURE_CHANGING_ROLE_CONNECTION_STRING = 8401;
        internal const int ENUMERATION_ERROR = 8402;
        internal const int COULD_NOT_FIND_ROLE_STORE_FROM_CONFIG = 8403;
        internal const int RUNTIME_USING_ROLE_STORE = 8404;
        internal const int FAILURE_INITIALIZING_LOCAL_ROLE_CACHE = 8405;
        internal const int UNEXPECTED_ERROR_INITIALIZING_PREPEND_HELPER = 8406;
        internal const int WARNING_FAILED_TO_CHECK_FOR_ROLE_CACHE_REBUILD = 8407;
        internal const int INFO_REBUILDING_AZMAN_CACHE_ROLE_STORE = 8408;
        internal const int UNABLE_TO_REBUILD_AZMAN_CACHE = 8409;
        internal const int COULD_NOT_ACL_INTERMEDIATE_AUTHORIZATION_STORE = 8410;
        internal const int ACCESS_DENIED = 8411;
        internal const int FAILURE_PUBLISHING_CONNECTION_POINTS = 8412;
    }
}
