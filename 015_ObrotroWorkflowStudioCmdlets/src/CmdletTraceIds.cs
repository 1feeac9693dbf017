namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using Obrotro.WorkflowStudio.Helpers;

    // Trace event ids of the cmdlets, under the names the commands use. TraceHelper turns each id
    // into the resource key "EVENTID_<id>" of the helpers' resources: activities are 15xx, errors
    // 103xx, information 110xx. 1503/1504 (entering/leaving an activity) and 1513 (transfer) are
    // the helpers' own.

    internal enum CmdletTraceTags
    {
        TAG_STARTCMDLETADDWFSROLEASSIGNMENT = 1593,
        TAG_STARTCMDLETGETDATASET = 1594,
        TAG_STARTCMDLETNEWADROLESERVICE = 1595,
        TAG_STARTCMDLETREMOVEWFSRULEASSIGNMENT = 1596,
    }

    internal enum TracePoints
    {
        CMDLETS_GETWFSROLEASSGMT_BEGINPROC = 1597,
        CMDLETS_NEWADROLESTORE_BEGINPROC = 1598,
        CMDLETS_STARTWORKFLOW_BEGINPROC = 1599,
        CMDLET_NEW_AD_ROLESTORE_LOGON_FAILED = 10306,
    }

    internal enum TraceCodesCmdLet
    {
        PROCESS_SETRUNTIMELOGGING = 1600,
        PARAM_NORUNTIME_SETRUNTIME_LOGGING = 10305,
    }

    /// <summary>
    /// An event id that passes wherever TraceHelper takes an int.
    /// </summary>
    internal struct CmdletEventId
    {
        public static readonly CmdletEventId GET_AZMAN_ROOT = new CmdletEventId(1601);
        public static readonly CmdletEventId APP_START = new CmdletEventId(1602);
        public static readonly CmdletEventId IMPORT_WF = new CmdletEventId(1603);
        public static readonly CmdletEventId SUSPEND_WF = new CmdletEventId(1604);

        private readonly int id;

        private CmdletEventId(int id)
        {
            this.id = id;
        }

        public static implicit operator int(CmdletEventId eventId)
        {
            return eventId.id;
        }

        public static explicit operator CmdletEventId(int id)
        {
            return new CmdletEventId(id);
        }
    }

    internal static class TraceEvent
    {
        public const int GetDeployedWorkflowCommand = 1605;
        public const int ApproveWorkflowCommand = 1606;
    }

    internal static class EVENTID
    {
        internal static class CMDLETS
        {
            internal static class GetWFSMode
            {
                public const int BeginProcessing = 1607;
                public const int SettingActivityId = 1513;
                public const int NewActivityId = 1503;
                public const int RecoveryActivityId = 1504;
            }

            internal static class GetWorkflow
            {
                public const int BeginProcessing = 1608;
                // Read from this assembly's own resources.
                public const int InvalidRuntime = 10304;
                public const int BindingWorkflowClient = 11018;
            }

            internal static class SetADRoleService
            {
                public const int BeginProcessing = 1609;
                public const int SettingActivityId = 1513;
                public const int NewActivityId = 1503;
                public const int RecoveryActivityId = 1504;
                public const int AzmanHelperAssignException = 10307;
            }
        }
    }

    internal static class TraceEventID
    {
        public const int GetWorkflowRuntimeCommandActivity = 1610;
        public const int StopWorkflowCommandActivity = 1611;
        public const int GetWorkflowRuntimeCommandTransfer = 1513;
        public const int ProcessRecordActivityBegin = 1503;
        public const int ProcessRecordActivityEnd = 1504;
        public const int HostServerUnspecified = 11019;
        public const int ContactingServer = 11020;
        public const int ServerExecutionMessage = 11021;
    }

    /// <summary>
    /// Constants of the LogonUser call.
    /// </summary>
    internal static class Impersonate
    {
        public const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        public const int LOGON32_PROVIDER_DEFAULT = 0;
    }

    internal static class TraceExceptionHelper
    {
        /// <summary>
        /// Traces a failed Win32 call as an error of the cmdlets' source: the call's name and the
        /// system's text for the error code.
        /// </summary>
        public static void TraceWin32Error(TracePoints id, string call, int win32Error)
        {
            TraceHelper.TraceError(SourceNameConstants.CMDLETS, (int)id, call, new Win32Exception(win32Error).Message);
        }
    }
}
