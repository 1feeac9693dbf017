/*
 * Application exception whose numeric code selects its localised message and becomes the event log
 * id, which GenerateReport's LogError reads back through EventLogID.
 */
namespace Obrotro.CMI.ReportCentre.GenerateReport 
{
	using System;
	using System.Resources;
	using Obrotro.CMI.ReportCentre.GenerateReport.Localisation;

	public class ReportGenerationException : System.ApplicationException
	{
		/// <summary>
		/// Each code maps to a resource id of "$" plus the number under the EventID_ prefix, so
		/// changing a value changes both the message and the event id.
		/// </summary>
		public const int REPORT_DIR_NOT_FOUND              =  1;
		public const int REPORT_DIR_NOT_ACCESSIBLE         =  2;
		public const int REPORT_DIR_BAD_PATH               =  3;
		public const int REPORT_DIR_PATH_TOO_LONG          =  4;
	
		public const int SPEC_FILE_NOT_FOUND               =  5;
		public const int SPEC_FILE_PATH_TOO_LONG           =  6;
		public const int SPEC_FILE_IO_ERROR                =  7;
		public const int SPEC_FILE_NOT_ACCESSIBLE          =  8;
		public const int SPEC_FILE_UNAUTHORISED_ACCESS     =  9;

		public const int DISSEMINATION_FAILED              = 10;

		public const int OUTPUT_DIR_PATH_TOO_LONG          = 11;
		public const int OUTPUT_DIR_BAD_PATH               = 12;
		public const int OUTPUT_DIR_PERMISSION_DENIED      = 13;
		public const int OUTPUT_DIR_IO_ERROR               = 14;
		
		public const int UNEXPECTED_EXCEPTION              = 15;
		public const int UNEXPECTED_UNHANDLED_EXCEPTION    = 16;

		/// <summary>
		/// For example, code 13 with a directory and a reason loads EventID_ with "$13" and passes
		/// both as arguments.
		/// </summary>
		private static string _loc(int logEntryId, params object[] parameters)
		{
			return LocalisedString.Load(LocalisedString.EVENTLOG, "$" + logEntryId.ToString(), parameters);
		}

		/// <summary>
		/// Stays -1 for the constructors that take a ready-made message.
		/// </summary>
		private int m_logEntryId = -1;

		public ReportGenerationException() {}

		public ReportGenerationException(string message) : base(message) {}
		
		public ReportGenerationException(string message, Exception innerException) : base(message, innerException) {}

		public ReportGenerationException(int logEntryId) : base(_loc(logEntryId))
		{ m_logEntryId = logEntryId; }

		/// <summary>
		/// The string array converts to object[] and is passed on as the whole argument list, so
		/// its elements become the message arguments.
		/// </summary>
		public ReportGenerationException(int logEntryId, params string[] parameters) : base(_loc(logEntryId, parameters))
		{ m_logEntryId = logEntryId; }

		public ReportGenerationException(int logEntryId, Exception innerException) : base(_loc(logEntryId), innerException)
		{ m_logEntryId = logEntryId; }

		public ReportGenerationException(int logEntryId, Exception innerException, params string[] parameters) : base(_loc(logEntryId, parameters), innerException)
		{ m_logEntryId = logEntryId; }

		public int EventLogID
		{
			get { return m_logEntryId; }
		}
	}
}
