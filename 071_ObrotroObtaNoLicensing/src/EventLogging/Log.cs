using System.Text;
using System.Diagnostics;
using System.Resources;
using System.Reflection;

namespace Obrotro.ObtaNo.Licensing.EventLogging
{
    class Log
    {
        /// <summary>
        /// Every entry uses this source. If the source is not yet registered, EventLog.WriteEntry
        /// tries to create it, which needs administrative rights.
        /// </summary>
        public const string SourceName = "ObrotroMSGLicensing";

        /// <summary>
        /// License Notification event names. These names are used to lookup event strings from a resource file.
        /// </summary>
        public enum EventName : int
        {
            /// <summary>
            /// Each number is written as the event ID and also picks the entry type in
            /// WriteToEventLog. Member names must match keys in the resource file.
            /// </summary>
            NoServerContext = 101,
            InvalidLicenseServer = 102,
            LpeLoadFailed = 103,
            LpeInvalid = 104,
            LpeStartFailed = 105,
            LpeRestartFailed = 110,
            LpeGetLicFailed = 111,
            LpeReleaseLicFailed = 112,
            LpeGracePeriodFailed = 113,
            NoAccess = 114,
            NotInitialized = 115,
            NotStarted = 116,
            NoValidLicense = 120,
            LSDown = 121,       // License Server is not running

            ODLicenseGranted = 251,
            GPHoursRemain = 252,

            LSUp = 361
        };

        ResourceManager _resxManager;
        public Log()
        {
            // Initialize internal Resource Manager
            _resxManager = new ResourceManager("Obrotro.ObtaNo.Licensing.LPELicensing.EventLogging.EventLogMessages", Assembly.GetExecutingAssembly());

        }

        /// <summary>
        /// Abstracts the process of writing the log message to the event log.
        /// </summary>
        /// <param name="message">Message to write to the event log.</param>
        public void WriteToEventLog(string message)
        {
            EventLogEntryType type = EventLogEntryType.Information;

            // This overload always logs Information with a fixed event ID, whatever the message.
            EventLog.WriteEntry(SourceName, message, type, 333);
        }

        /// <summary>
        /// Abstracts the process of writing the log message to the event log.
        /// </summary>
        /// <param name="key">Stringtable key used to lookup message content.</param>
        /// <param name="param">Optional format string used to format the message.</param>
        public void WriteToEventLog(EventName key, string param)
        {
            if (_resxManager == null)
                return;

            // Looks up by member name, e.g. EventName.LSDown reads the resource key "LSDown".
            string message = _resxManager.GetString(key.ToString());
            if (message == null || message.Length == 0)
                return; //Do NOT write log; this is a fail-safe log mechanism
            // Only {0} is supplied, so a message with a higher placeholder throws FormatException.
            // A null param leaves the text unformatted.
            if (param != null)
                message = string.Format(message, param);

            int eventid = (int)key;

            // Determine log type
            EventLogEntryType type = EventLogEntryType.Error;
            // Up to 200 is Error, 201 to 300 is Warning, and above 300 is Information. For
            // example, 121 is Error, 252 is Warning and 361 is Information.
            if (eventid > 200)
                if (eventid > 300)
                    type = EventLogEntryType.Information;
                else
                    type = EventLogEntryType.Warning;
            EventLog.WriteEntry(SourceName, message, type, eventid);
        }
    }
}
