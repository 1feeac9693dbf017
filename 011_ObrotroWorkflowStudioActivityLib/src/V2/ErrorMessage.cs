/*
 * Holds shared message texts for the XenServer activities. The entries containing {0} are
 * String.Format patterns that take a name, as ShutdownHost does when it fills
 * INVALID_PROPERTY_TYPE with the HostInput display name.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    #pragma warning disable 1591
    class ErrorMessage
    {
        static public string UNKNOWN = "Unknown error.";
        static public string INVALID_PROPERTY_TYPE = "The \"{0}\" property provided is not of the proper type.";
        static public string NO_CONNECTION = "No XenServer connection.";
        static public string INVALID_HOST = "Invalid host supplied. Name:{0}";
        static public string INVALID_VM = "Invalid VM supplied. Name:{0}";
        static public string BAD_POWER_STATE = "Invalid VM powerstate. Name:{0}";
        static public string INVALID_MEDIA_NAME = "Invalid media name supplied. Media name:{0}";
    }
    #pragma warning restore 1591
}
