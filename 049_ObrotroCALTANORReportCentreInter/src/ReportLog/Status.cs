namespace Obrotro.CMI.ReportCentre.Interface.ReportLog
{
	/// <summary>
	/// Summary description for Status.
	/// </summary>
	public enum Status
	{
		/// <summary>
		/// Success is 0, the default value of an unset Status.
		/// </summary>
		Success,
		Warning,
		Error
	}
}
