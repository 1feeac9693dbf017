/*
 * This is the rendering contract the CSV and HTML formats implement: each writes its output under
 * path and returns the file name, or null after logging an error.
 */
using System.IO;

namespace ConnectionsReport
{

public interface IConnectionsReportFormat
{
	string RenderConnectionsReport(Stream dataSet, string path, ConnectionsReport report); 
}

}
