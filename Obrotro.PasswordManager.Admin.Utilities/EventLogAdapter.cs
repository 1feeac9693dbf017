/*
 * Forwards log messages to a Windows event log, drops those whose severity the filter excludes,
 * and maps the rest onto the three event entry types.
 */
using System.Diagnostics;

namespace Obrotro.PasswordManager.Admin.Utilities
{
	/// <summary>
	/// Writes log entries to a Windows event log (logName on machineName, under source).
	/// </summary>
	public class EventLogAdapter : IEnhancedLogAdapter
	{
		private readonly EventLog eventLog;
		private int lcid = System.Globalization.CultureInfo.CurrentCulture.LCID;
		private SeverityFilter severityFilter = SeverityFilter.All;

		public EventLogAdapter(string logName, string machineName, string source)
		{
			eventLog = new EventLog(logName, machineName, source);
		}

		public int LCID
		{
			get { return lcid; }
			set { lcid = value; }
		}

		public SeverityFilter SeverityFilter
		{
			get { return severityFilter; }
			set { severityFilter = value; }
		}

		public void Write(SeverityFilter severity, string message)
		{
			// A message passes when its severity shares at least one flag bit with SeverityFilter,
			// so a combined filter admits each of its parts.
			if ((severityFilter & severity) == 0)
				return;
			// Only an exact Error or Warning maps to its own entry type; any other value,
			// including a combination, is written as Information.
			EventLogEntryType type = severity == SeverityFilter.Error ? EventLogEntryType.Error
				: severity == SeverityFilter.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
			eventLog.WriteEntry(message, type);
		}
	}
}
