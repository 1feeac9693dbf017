using System.IO;

namespace PolicyReport
{
	/// <summary>
	/// Returns the written file's name. The HTML and CSV formats return null after logging a
	/// failure.
	/// </summary>
	public interface IPolicyReportFormat
	{
		//  render DataSet using XSLT
		string RenderPolicyReport(Stream dataSet, string path, PolicyReport report);
	}
}
