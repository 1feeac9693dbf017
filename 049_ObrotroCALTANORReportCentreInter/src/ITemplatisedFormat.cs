namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for ITemplatisedFormat.
	/// </summary>
	public interface ITemplatisedFormat : IReportFormat
	{
		/// <summary>
		/// Both readable and writable, so the template can change after creation.
		/// </summary>
		string Template
		{
			get; set;
		}
	}
}
