/*
 * Contract for a report. It generates data to a stream, renders it to a path in a default or
 * chosen format, gives a preview, logs through LogMessage and validates itself.
 */
using System.IO;
using System.Drawing;
using Obrotro.CMI.ReportCentre.Interface.ReportLog;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for IReportType.
	/// </summary>
	public interface IReportType
	{
		void Generate(Stream output);
		string Render(Stream dataSet, string outputPath);
		string Render(Stream dataSet, string outputPath, IReportFormat format);
		IReportFormat[] Formats
		{
			get;
		}
		
		IReportFormat DefaultFormat
		{
			get;
		}

		Image Preview
		{
			get;
		}
		event LogMessage LogMessage;
		ValidationError Validate();
	}
}
