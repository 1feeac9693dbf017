using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  Specifies the recurrence pattern expression that determines when a
	/// <see cref="RPSchedule"/> runs based on a month, day of the week, and week.
	/// </summary>
	public class RPMonthlyDOWRecurrence : RPRecurrencePattern
	{
		
		/// <summary>
		///  Identifies the day or days that a <see cref="RPSchedule"/> should be run on each
		/// time period.
		/// </summary>
		private RPDaysOfWeekSelector _daysOfWeek;

		/// <summary>
		///  Identifies a set of months or month that a <see cref="RPSchedule" /> will run.
		/// </summary>
		private RPMonthsOfYearSelector _monthsOfYear;

		/// <summary>
		///  The week on which the schedule will be run.
		/// </summary>
		private RPWeekNumber _whichWeek;

		/// <summary>
		///  Determines whether <see cref="WhichWeek"/> has been set or not.
		/// </summary>
		private bool _whichWeekSpecified;

		/// <summary>
		///  Retrieves or sets the day or days that a <see cref="RPSchedule" /> should be run on each
		/// time period.
		/// </summary>
		public RPDaysOfWeekSelector DaysOfWeek
		{
			get { return _daysOfWeek; }
			set { _daysOfWeek = value; }
		}
		
		/// <summary>
		///  Retrieves or sets the set of months or month that a <see cref="RPSchedule" />
		/// will run.
		/// </summary>
		public RPMonthsOfYearSelector MonthsOfYear
		{
			get { return _monthsOfYear; }
			set { _monthsOfYear = value; }
		}

		/// <summary>
		///  Retrieves or sets the week on which the schedule will be run.
		/// </summary>
		public RPWeekNumber WhichWeek
		{
			// Setting WhichWeek does not set WhichWeekSpecified; the two must be set together.
			get	{ return _whichWeek; }
			set { _whichWeek = value; }
		}

		/// <summary>
		///  Retrieves or sets whether <see cref="WhichWeek"/> has been set or not.
		/// </summary>
		public bool WhichWeekSpecified
		{
			// Under the XmlSerializer "Specified" convention, WhichWeek is left out of serialized
			// output while this is false.
			get{ return _whichWeekSpecified; }
			set { _whichWeekSpecified = value; }
		}
	}
}
