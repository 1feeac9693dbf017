using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  Specifies the minute-based recurrence pattern expression that specifies when a
	/// <see cref="RPSchedule"/> runs. 
	/// </summary>
	public class RPMinuteRecurrence : RPRecurrencePattern
	{
		
		/// <summary>
		///  The interval between minutes. For example, if the value is set to 15, a
		/// <see cref="RPSchedule"/> that uses the <see cref="RPMinuteRecurrence"/> recurrence
		/// pattern runs every 15 minutes.
		/// </summary>
		private int _minutesInterval;

		/// <summary>
		///  Retrieves or sets the interval between minutes.
		/// </summary>
		/// <value>For example, if the value is set to 15, a <see cref="RPSchedule" /> that uses
		///  the <see cref="RPMinuteRecurrence"/> recurrence pattern runs every 15 minutes.
		/// </value>
		public int MinutesInterval
		{
			// Stored as given; zero and negative values are not rejected here.
			get { return _minutesInterval; }
			set { _minutesInterval = value; }
		}
	}
}
