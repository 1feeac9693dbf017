/*
 * Carries one log message and its Success, Warning or Error status. Both are set at construction
 * and are read-only afterwards.
 */
using System;

namespace Obrotro.CMI.ReportCentre.Interface.ReportLog
{
	/// <summary>
	/// Summary description for LogMessageArgs.
	/// </summary>
	public class LogMessageArgs : EventArgs
	{
		string m_Message;
		Status m_Status;
		public LogMessageArgs(string message, Status status)
		{
			m_Message = message;
			m_Status = status;
		}

		public string Message
		{
			get
			{
				return m_Message;
			}
		}

		public Status Status
		{
			get
			{
				return m_Status;
			}
		}

	}
}
