namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// The type of an item in the report server catalog. The numbering is that of the web
	/// service's ItemTypeEnum: RSReportingProviderConvert casts between the two by value.
	/// </summary>
	public enum RPItemType
	{
		Unknown,
		Folder,
		Report,
		Resource,
		LinkedReport,
		DataSource,
		Model
	}

	/// <summary>
	/// The state of a schedule's execution cycle, numbered as the web service's ScheduleStateEnum.
	/// </summary>
	public enum RPScheduleState
	{
		Ready,
		Running,
		Paused,
		Expired,
		Failing
	}

	/// <summary>
	/// The week of the month a monthly day-of-week schedule runs in, numbered as the web
	/// service's WeekNumberEnum.
	/// </summary>
	public enum RPWeekNumber
	{
		FirstWeek,
		SecondWeek,
		ThirdWeek,
		FourthWeek,
		LastWeek
	}
}
