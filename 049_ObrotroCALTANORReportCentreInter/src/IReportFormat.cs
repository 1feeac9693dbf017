namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// IReportFormat is intended for categories of a problem. It is used to describe the rendering of
	/// string objects.
	/// 
	/// Used in a IReportType
	/// </summary>
	public interface IReportFormat
	{
		/// <summary>
		/// Default Directory to render a file of this output type to.
		/// </summary>
		string DirectoryName
		{
			get;
		}

		/// <summary>
		/// Extension to use when generating the output.
		/// </summary>
		string ToString();

	}
}
