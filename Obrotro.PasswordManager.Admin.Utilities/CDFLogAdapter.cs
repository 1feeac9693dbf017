/*
 * Writes log entries to System.Diagnostics.Trace. Each entry is categorised by the traced type's
 * simple name plus its severity, and entries whose severity the filter excludes are dropped.
 */
using System;
using System.Diagnostics;

namespace Obrotro.PasswordManager.Admin.Utilities
{
	/// <summary>
	/// Writes log entries to the diagnostic trace, each tagged with the trace module's name.
	/// </summary>
	public class CDFLogAdapter : IEnhancedLogAdapter
	{
		private readonly string moduleName;
		private int lcid = System.Globalization.CultureInfo.CurrentCulture.LCID;
		private SeverityFilter severityFilter = SeverityFilter.All;

		public CDFLogAdapter(Type traceModule)
		{
			moduleName = traceModule.Name;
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
			// This is a bitwise test: with filter Warning|Error (6), an Information entry (1)
			// gives 6&1=0 and is skipped, and a filter of None drops everything.
			if ((severityFilter & severity) != 0)
				Trace.WriteLine(message, moduleName + " " + severity);
		}
	}
}
