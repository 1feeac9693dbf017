using System.IO;

namespace Alerts
{
	/// <summary>
	/// Allows the alerts to render to another IO stream to make the HTML version
	/// </summary>
	/// <returns>The filename (without directory information (i.e. file.html, and not c:\temp\file.html) of the HTML Render</returns>
	public interface IAlertsFormat
	{
		/// <summary>
		/// Returns the file name only. Both formats return null on failure.
		/// </summary>
		string RenderAlerts(Stream dataSet, string path, Alerts report);
	}
}
