using System;

namespace Obrotro.ObtaNo.Loader
{
    /// <summary>
    /// The values here must map to MessageLevel:
    /// 
    /// basdb.MESSAGE_TYPE->obrotro.common.messageType
    /// 
    /// </summary>
    internal sealed class DbMessageType
    {
        // values for MESSAGE_TYPE

        // 'TYPE_ERROR', 'Error'
        public const string Error = "TYPE_ERROR";

        // 'TYPE_WARNING', 'Warning'
        public const string Warning = "TYPE_WARNING";

        // 'TYPE_INFO', 'Informational'
        public const string Informational = "TYPE_INFO";

        // 'TYPE_NEW_DEVICE', 'New Device'
        public const string NewDevice = "TYPE_NEW_DEVICE";
    }

    /// <summary>
    /// The values here must map to MessageSource:
    /// 
    /// basdb.MESSAGE_SOURCE->Com object.MessageSource Property
    /// 
    /// </summary>
    internal sealed class DbMessageSource
    {
        // values for MESSAGE_SOURCE
        // 'Agent', 'Agent'
        public const string Agent = "Agent";

        // 'New Device', 'New Device'
        public const string NewDevice = "New Device";

        // 'Data Upload', 'Data Upload'
        public const string DataUpload = "Data Upload";

        // 'Fault Report Upload', 'Fault Report Upload'
        public const string FaultReportUpload = "Fault Report Upload";

        // 'Licensing', 'Licensing'
        public const string Licensing = "Licensing";

        // 'Email', 'Email'
        public const string Email = "Email";

        // 'Grooming', 'Grooming'
        public const string Grooming = "Grooming";

        // 'Crash Viewer', 'Crash Viewer'
        public const string CrashViewer = "Crash Viewer";

        // 'Performance Monitor', 'Active Monitoring'
        public const string PerformanceMonitor = "Active Monitoring";

        // 'Alert Action', 'Alert Action'
        public const string AlertAction = "Alert Action";

        // 'Alert', 'Alert'
        public const string Alert = "Alert";
    }
}
