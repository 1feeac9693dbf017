/*
 * Shared message texts for XenServer activity errors. Entries with {0} are format strings, e.g.
 * INVALID_PROPERTY_TYPE is filled with a property display name through string.Format.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    class ErrorMessage
    {
        public static string UNKNOWN = "Unknown error.";
        public static string INVALID_PROPERTY_TYPE = "The \"{0}\" property provided is not of the proper type.";
        public static string NO_CONNECTION = "No XenServer connection.";
        public static string INVALID_HOST = "Invalid host supplied. Name:{0}";
        public static string INVALID_VM = "Invalid VM supplied. Name:{0}";
        public static string BAD_POWER_STATE = "Invalid VM powerstate. Name:{0}";
    }
}
