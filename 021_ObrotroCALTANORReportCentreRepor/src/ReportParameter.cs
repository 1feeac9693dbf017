namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
	/// <summary>
	/// The ids and grouping under which a report job's parameters are stored in the summary
	/// database's RPT_PARAMETERS (the iParamID and iGrouping of ReportInsertParameter). The report
	/// types use 1 to 3 for the farm and the span, 4 for servers, 5 for alerts and 6 for metrics;
	/// users take the next id.
	/// </summary>
	public class ReportParameter
	{
		public enum ENUMReportParameterID
		{
			USER = 7
		}

		/// <summary>A grouped parameter holds one row per value (one per user, server...).</summary>
		public enum ENUMReportParameterGrouping
		{
			GROUP = 1
		}
	}
}
