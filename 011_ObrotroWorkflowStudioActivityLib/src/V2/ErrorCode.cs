/*
 * Numeric error codes for the XenServer activities: 1000 and 1001 are command errors, and codes
 * from 2001 cover connection, host, VM, power-state and multiple-host failures.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    internal class ErrorCode
    {
        // Command Internal Errors
        public static int UNKNOWN = 1000;

        // Command External
        public static int INVALID_PROPERTY = 1001;

        // Non Command Activities - Start at 2001
        public static int INVALID_CONNECTION = 2001;
        public static int INVALID_HOST = 2002;
        public static int INVALID_VM = 2003;
        public static int BAD_POWER_STATE = 2004;
        public static int MULTIPLE_HOST = 2005;
    }
}
