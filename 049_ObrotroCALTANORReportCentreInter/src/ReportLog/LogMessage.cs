namespace Obrotro.CMI.ReportCentre.Interface.ReportLog
{
	/// <summary>
	/// Summary description for LogMessage.
	/// </summary>
	public delegate void LogMessage (object sender, LogMessageArgs args);
}
