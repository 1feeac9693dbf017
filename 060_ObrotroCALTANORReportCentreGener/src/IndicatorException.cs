/*
 * Defines the exceptions the file-based status indicator throws. A shared base lets callers catch
 * either kind. The permanent variant signals errors that retrying will not cure. The temporary
 * variant signals errors that may clear, such as a status file held open by another writer.
 */
namespace Obrotro.CMI.ReportCentre.GenerateReport.JobStatus
{
	using System;

	public class IndicatorException : ApplicationException
	{
		public IndicatorException() : base()
		{
		}

		public IndicatorException(string message) : base(message)
		{
		}

		public IndicatorException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	public class PermanentIndicatorException : IndicatorException
	{
		public PermanentIndicatorException() : base()
		{
		}

		public PermanentIndicatorException(string message) : base(message)
		{
		}

		public PermanentIndicatorException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	public class TemporaryIndicatorException : IndicatorException
	{
		public TemporaryIndicatorException() : base()
		{
		}

		public TemporaryIndicatorException(string message) : base(message)
		{
		}

		public TemporaryIndicatorException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
