using Obrotro.CMI.ReportCentre.Interface;
using System.IO;

namespace ServerAvailability
{
	/// <summary>
	/// The implementation of an object for this interface defines the way
	/// in wich the data gathered by the report is rendered.
	/// </summary>
	public interface IServerAvailabilityFormat
	{
		/// <summary>
		/// Render the ServerAvailability
		/// </summary>
		/// <param name="dataSet">The ServerAvailability XML dataset</param>
		/// <param name="path">The temporary output path</param>
		/// <param name="report">The report</param>
		/// <returns>The file name of the resulting file</returns>
		string RenderServerAvailability(Stream dataSet, string path, ServerAvailability report);

	}
}
