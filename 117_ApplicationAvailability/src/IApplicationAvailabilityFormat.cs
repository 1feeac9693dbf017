namespace ApplicationAvailability
{
	/// <summary>
	/// Interface that must be supported by output formats
	/// </summary>
	public interface IApplicationAvailabilityFormat
	{
		/// <summary>
		/// Implementations return the report's file name, or null after logging an error.
		/// </summary>
		string RenderApplicationAvailability(System.IO.Stream dataSet, string path, ApplicationAvailability report);
    }
}
