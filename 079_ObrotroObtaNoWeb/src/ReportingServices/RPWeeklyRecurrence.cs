namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// Provides properties that define a weekly schedule recurrence.
	/// </summary>
	public class RPWeeklyRecurrence : RPRecurrencePattern
	{
		private int _weeksInterval;
		private bool _weeksIntervalSpecified;
		private RPDaysOfWeekSelector _daysOfWeek;

		/// <summary>
		/// The number of weeks between runs; only sent when <see cref="WeeksIntervalSpecified"/> is true.
		/// </summary>
		public int WeeksInterval
		{
			get { return _weeksInterval; }
			set { _weeksInterval = value; }
		}

		public bool WeeksIntervalSpecified
		{
			get { return _weeksIntervalSpecified; }
			set { _weeksIntervalSpecified = value; }
		}

		public RPDaysOfWeekSelector DaysOfWeek
		{
			get { return _daysOfWeek; }
			set { _daysOfWeek = value; }
		}
	}
}
