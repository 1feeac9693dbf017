using System;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// The settings of a schedule: its name, when it starts and ends, and how it recurs.
	/// </summary>
	public class RPScheduleDefinition
	{
		private string _name;
		private DateTime _startDateTime;
		private DateTime _endDate;
		private bool _endDateSpecified;
		private RPRecurrencePattern _item;

		/// <summary>
		/// The name the schedule is created or updated under.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public DateTime StartDateTime
		{
			get { return _startDateTime; }
			set { _startDateTime = value; }
		}

		/// <summary>
		/// Only counts when <see cref="EndDateSpecified"/> is true.
		/// </summary>
		public DateTime EndDate
		{
			get { return _endDate; }
			set { _endDate = value; }
		}

		public bool EndDateSpecified
		{
			get { return _endDateSpecified; }
			set { _endDateSpecified = value; }
		}

		/// <summary>
		/// The recurrence pattern; null for a schedule that runs once.
		/// </summary>
		public RPRecurrencePattern Item
		{
			get { return _item; }
			set { _item = value; }
		}
	}
}
