namespace ServerPerformance
{
	/// <summary>
	/// The PARAMID values under which Database stores this job's rows in RPT_PARAMETERS: the
	/// farm (1) and the servers (4) use the ids that the other report types use, the folders
	/// that the servers were selected through get an id of their own.
	/// </summary>
	public class ReportFormatParameterInfo
	{
		public enum ParameterIDValue
		{
			ParamFarm = 1,
			ParamFolder = 2,
			ParamServer = 4
		}
	}
}
