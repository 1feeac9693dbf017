/*
 * Contract that UsageReport.Render casts each format to before rendering.
 */
using System.IO;
namespace UsageReport
{
	public interface IUsageReportFormat
	{
		string RenderUsageReport(Stream dataSet, string path, UsageReport report);
	}
}
