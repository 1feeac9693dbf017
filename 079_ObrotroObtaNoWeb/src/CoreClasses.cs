/*
 * Holds the fixed string codes for the type and source columns of database messages; FileMonitor
 * passes them to DBAddMessageLocale when it logs errors.
 */
using System;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// These type codes are the stored values, so renaming a constant is safe but changing its
    /// string is not.
    /// </summary>
    public sealed class DbMessageType
    {
        public const String Error = "TYPE_ERROR";
        public const String Warning = "TYPE_WARNING";
        public const String Informational = "TYPE_INFO";
        public const String NewDevice = "TYPE_NEW_DEVICE";
        public const String Alert = "TYPE_ALERT";
    }

    /// <summary>
    /// Each source is stored by its string value rather than its name; for example CrashViewer
    /// writes "Crash Reporter".
    /// </summary>
    public sealed class DbMessageSource
    {
        public const String Agent = "Agent";
        public const String NewDevice = "New Device";
        public const String DataUpload = "Data Upload";
        public const String FaultReportUpload = "Fault Report Upload";
        public const String Licensing = "Licensing";
        public const String Email = "Email";
        public const String Grooming = "Grooming";
        public const String CrashViewer = "Crash Reporter";
        public const String ActiveMonitoring = "Active Monitoring";
        public const String AlertAction = "Alert Action";
        public const String Alert = "Alert";
        public const String ConfigUpdate = "Config Update";
        public const String FileMonitor = "File Monitor";
        public const String LicenseServerMonitor = "License Server Monitor";
    }
}
