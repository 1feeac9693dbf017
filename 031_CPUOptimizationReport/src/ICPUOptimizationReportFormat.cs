using System.IO;

namespace CPUOptimizationReport
{
	/// <summary>
	/// The implementation of an object for this interface defines the way
	/// in which the data gathered by the report is rendered.
	/// </summary>
	public interface ICPUOptimizationReportFormat
	{
		/// <summary>
		/// Render the CPU optimization report
		/// </summary>
		/// <param name="dataSet">The report's XML dataset</param>
		/// <param name="path">The temporary output path</param>
		/// <param name="report">The report</param>
		/// <returns>The file name of the resulting file</returns>
		string RenderCPUOptimizationReport(Stream dataSet, string path, CPUOptimizationReport report);
	}
}
