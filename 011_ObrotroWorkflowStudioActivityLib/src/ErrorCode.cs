/*
 * Integer error codes: 1000s for general property problems, 2000s for connection, host, VM and
 * power-state problems.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    class ErrorCode
    {
        public static int UNKNOWN = 1000;
        public static int INVALID_PROPERTY = 1001;

        public static int INVALID_CONNECTION = 2001;
        public static int INVALID_HOST = 2002;
        public static int INVALID_VM = 2003;
        public static int BAD_POWER_STATE = 2004;
        public static int MULTIPLE_HOST = 2005;
    }
}
