using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  Specifies the recurrence pattern expression that determines when a
	/// <see cref="RPSchedule"/> runs based on a month and a day in the month.
	/// </summary>
	public class RPMonthlyRecurrence : RPRecurrencePattern
	{
		
		/// <summary>
		///  The day in the month to run the <see cref="RPSchedule" />.
		/// </summary>
		private string _days;
		
		/// <summary>
		///  The month in the year that the <see cref="RPSchedule" /> runs. Combine the months
		/// you want using the Or operator.
		/// </summary>
		private RPMonthsOfYearSelector _monthsOfYear;

		
		/// <summary>
		///  Retrieves or sets the day in the month to run the <see cref="RPSchedule" />.
		/// </summary>
		/// <value>
		///  If <see cref="RPSchedule"/> is running during a month in which the day
		/// does not exist, such as day 31 in a 30 day month, the <see cref="RPSchedule" />
		/// runs on the last day of the month.
		/// </value>
		public string Days
		{
			// Kept as text. It is not parsed or range-checked here.
			get { return _days; }
			set { _days = value; }
		}

		/// <summary>
		///  Retrieves or sets the set of months that the <see cref="RPSchedule" /> runs.
		/// </summary>
		public RPMonthsOfYearSelector MonthsOfYear
		{
			// A null selector and a selector with no months set are both possible; nothing here
			// tells them apart.
			get { return _monthsOfYear; }
			set { _monthsOfYear = value; }
		}
	}
}
