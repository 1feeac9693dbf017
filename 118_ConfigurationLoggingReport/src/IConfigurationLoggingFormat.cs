/*
 * Contract for rendering the report's data stream, given a path, into a string.
 */
namespace ConfigurationLoggingReport
{
	public interface IConfigurationLoggingFormat
	{
		string RenderConfigurationLogging( System.IO.Stream dataSet, string path, ConfigurationLogging report );
	}
}
